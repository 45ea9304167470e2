using System;
using System.Collections.Generic;
using Inventor;
using GalveVio;
using System.IO;
using System.Text.RegularExpressions;


namespace VelleTra
{
    public class IGlobalRenderer
    {
        /// <summary>
        /// Plane codes used by the point-on-circle routines. Any other value makes them return
        /// false.
        /// </summary>
        public const int XY = 0;
        public const int XZ = 1;
        public const int YZ = 2;

        /*************************************************************************
         Sub Name        :NOZTDLD2_07
         Function        :Used for 3D Rendering for Flanged Nozzle
         *************************************************************************/
        [System.Runtime.InteropServices.DllImport("PVEInput_lib.dll", ExactSpelling = false, CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void NOZTDLD2_07(ref int iCode, ref float m_fPadThkness, ref float fShlCorThk,
                                              ref float fPadwidth, ref int ISTYPE,
                                              ref float m_fActualDiameter, ref float fNozzleThickness, ref float DL,
                                              ref int m_nAttachmentType, ref float m_fMaxDiameterLimit,
                                              ref float fShellD, ref float fParentCA, ref float m_fCorrosionAllowance);

        /*************************************************************************
        Sub Name        :NOZTDLD2
        Function        :Used for 3D Rendering for Flanged Nozzle
        *************************************************************************/
        [System.Runtime.InteropServices.DllImport("PVEInput_lib.dll", ExactSpelling = false, CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void NOZTDLD2(ref
        float ANGLE,             /* BetaAngle                        */
        ref float T,             /* Head Thickness                   */
        ref float CAS,           /* Shell Corrosion Allowance        */

        ref float DP,            /* Distance to Nozzle of Reinf.     */
        ref float D,             /* Diameter of Reinf.               */
        ref float TWOTHRDS,      /* Total weld to shell              */

        float DIA,               /*	OD of the Nozzle..................b8 */
        ref float THK,           /*	Thickness of the Nozzle........... */
        ref float CAN,           /*	Corrosion Allowance of the Nozzle.. */
        ref float TP,            /*	Thickness of the Pad............... */

        ref float DMAX,          /*	Max Diameter On Reinf.............. */
        ref float TMAX,          /*	Max. Thick for Reinf............... */
        ref float WOA,           /*	Weld of attachmet at nozzle pad.. */
        ref float SINBETA,       /*	Sine Beta angle................... */
        ref float DL,            /*	Computed diameter limit.........*/
        ref float DLR,           /*	Diameter limit due  to reinforcing				*/
        ref float TLNP,           /*	Total Load due to Press on Nozzle				*/
        ref float TLWP,            /*	Total Load due to Press on Weld				*/
        ref int ICASE,           /* Indicator to DLCALC subroutine to calculate   area reinformencet for this case */
        ref int INOZTYPE,        /* Nozzle attachment type */
        ref float HUBTK,         /* HUb thickness */
        ref float HUBHT,         /* HUb HEIGHT */
        ref float SMALLX,        /* SMALL X for FLANGE NOZZLE */
        ref float HO,            /* Flange Hub taper length */
        char[] DESC,             /* Used in Degign Calculations */
        int Ilen,                /* Length for DESC */
        ref float BEVELH         /* Bevel height */

        );
        /*************************************************************************
        Sub Name        : GET_ANSI_FLANGE_DIMS
        Function        : Used for getting dimensions of flange nozzle based on Nominal Diameter and Nozzle Class
        *************************************************************************/
        [System.Runtime.InteropServices.DllImport("PVEInput_lib.dll", ExactSpelling = false, CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void GET_ANSI_FLANGE_DIMS(ref float fNomDia, ref int m_nNozzleClass, ref bool bError, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] fXdata, ref int iSeries, ref float fPipeID, ref float fPipeThk, ref int isBlind, ref int isSlipOn, ref int ifType);

        ~IGlobalRenderer()
        {
        }

        /// <summary>
        /// To Get the Inventor Component definition
        /// </summary>
        /// <param name="oPartDoc">PartDoc Reference</param>
        /// <returns>Componet definition</returns>
        public static PartComponentDefinition GetComponentDefinition(PartDocument oPartDoc)
        {

            PartComponentDefinition compDef = null;
            compDef = oPartDoc.ComponentDefinition;

            return compDef;
        }


        public static RegistrySetting GetRegistrySetting()
        {

            // The registry is read again on every call, and the shared registrySetting field is
            // replaced each time.
            CAppSetting regAppSettings = new CAppSetting("PVElite", 2017.0f, "Inventor");
            registrySetting = new RegistrySetting();
            registrySetting.GetFromRegistry(regAppSettings);

            return registrySetting;
        }
        /// <summary>
        /// Get Inventor Application
        /// </summary>
        /// <returns></returns>
        public static Application GetApplication()
        {
            // The application that StandardAddInServer.Activate received; null before Activate
            // and after Deactivate.
            return m_application;
        }

        internal static Application m_application;


        /// <summary>
        /// PR # 2017-4788,Part rendered smallar if Vessel Preference set with setup file values
        /// Method used for PVElite.dll mimic in C#
        /// </summary>
        public static float InchtoCmMultiplier = 2.54f;

        private static RegistrySetting registrySetting = null;

        /// <summary>
        /// Regex.Escape keeps the backslash and the other characters literal inside the character
        /// class.
        /// </summary>
        private static Regex regularExp = new Regex(string.Format("[{0}]", Regex.Escape(@"<>:""/\|?*")));

        /// <summary>
        /// Method to insert Cylinderical Body, Cones
        /// </summary>
        /// <param name="oPartDoc"></param>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <param name="outerRadius"></param>
        /// <param name="innerRadius"></param>
        /// <returns></returns>
        public static Inventor.SurfaceBody Insert_Cylinder(PartDocument oPartDoc, Inventor.Point StartPoint, Inventor.Point EndPoint,
                                               float outerRadius, float innerRadius)
        {

            Application inventorApp = GetApplication();

            PartComponentDefinition oPartDef = GetComponentDefinition(oPartDoc);


            TransientBRep oTransBRep = inventorApp.TransientBRep;

            /* PR # 2017-4788,Part rendered smallar if Vessel Preference set with setup file values
     * Method used for PVElite.dll mimic in C#
     */
            Inventor.SurfaceBody Body = inventorApp.TransientBRep.CreateSolidCylinderCone(StartPoint,
                                        EndPoint, outerRadius * InchtoCmMultiplier, outerRadius * InchtoCmMultiplier,
                                                    outerRadius * InchtoCmMultiplier);
            Inventor.SurfaceBody Body2 = null;
            if (innerRadius > 0)
            {
                Body2 = inventorApp.TransientBRep.CreateSolidCylinderCone(StartPoint,
                                       EndPoint, innerRadius * InchtoCmMultiplier, innerRadius * InchtoCmMultiplier,
                                                   innerRadius * InchtoCmMultiplier);
                // The difference is applied to Body, which is then passed to CreateSolid as a
                // hollow shell. When innerRadius is zero or negative, the result stays a solid
                // cylinder.
                oTransBRep.DoBoolean(Body, Body2, BooleanTypeEnum.kBooleanTypeDifference);
            }

            NonParametricBaseFeature oExtCone = CreateSolid(oPartDoc, Body);

            // Inventor collections are 1-based, so this is the first body of the new feature.
            return oExtCone.SurfaceBodies[1];
        }

        /// <summary>
        /// Method to set Render for different Command Elements
        /// </summary>
        /// <param name="oPartDoc"></param>
        /// <param name="R"></param>
        /// <param name="G"></param>
        /// <param name="B"></param>
        /// <param name="stylename"></param>
        /// <returns></returns>
        public static RenderStyle GetRenderStyle(PartDocument oPartDoc, byte R, byte G, byte B, string stylename)
        {
            RenderStyle oRenderStyle = null;


            bool isFound = false;
            for (int i = 1; i <= oPartDoc.RenderStyles.Count; i++)
            {
                RenderStyle existStyle = oPartDoc.RenderStyles[i];
                // The match is case-sensitive and ordinal, so "cylinder" and "Cylinder" are two
                // different styles.
                if (stylename.Equals(existStyle.Name))
                {
                    oRenderStyle = existStyle;
                    isFound = true;
                    break;
                }
            }

            if (!isFound)
            {
                oRenderStyle = oPartDoc.RenderStyles.Add(stylename);
                oRenderStyle.SetDiffuseColor(R, G, B);
            }
            else
            {
                // Update the color, if the style exists.
                oRenderStyle.SetDiffuseColor(R, G, B);
            }

            return oRenderStyle;
        }

        /// <summary>
        /// Opens the Part Document and Returns the reference
        /// </summary>
        /// <param name="oPartDoc">Out parameter to return Part Document</param>
        /// <param name="open">Boolean flag to indicate Open/Close</param>
        public static void OpenClosePartDocument(ref PartDocument oPartDoc, bool open = true)
        {
            if (open)
            {
                Application oInventorApp = IGlobalRenderer.GetApplication();
                // The last argument false creates the document without showing a window.
                oPartDoc = (PartDocument)oInventorApp.Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                     oInventorApp.FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject, SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                                                       DraftingStandardEnum.kDefault_DraftingStandard),
                                                false);
            }
            else
            {
                // true skips saving, so unsaved changes are discarded. oPartDoc must be non-null
                // on this path.
                oPartDoc.Close(true);
            }
        }


        /// <summary>
        /// Updates the Custom iPropertes into Partdoc / Assembly Repositry
        /// </summary>
        /// <param name="propertyDictionary">Info Dictionary</param>
        /// <param name="partDoc">First occurrence of ISDRawNozzlemodel</param>
        public static void UpdateiPropertes(Dictionary<string, string> propertyDictionary, PartDocument partDoc)
        {
            try
            {
                PropertySets oPropSets = partDoc.PropertySets;

                foreach (PropertySet oPropSet in oPropSets)
                {
                    string strSetName = oPropSet.Name;
                    if (strSetName.Equals("Inventor User Defined Properties"))
                    {
                        double doubleValue = 0.0;
                        foreach (KeyValuePair<string, string> entry in propertyDictionary)
                        {
                            string strPropName = entry.Key;
                            string strValue = entry.Value;
                            if (strPropName != null && strValue != null)
                            {
                                // Each property has its own try block, so one failing Add does not
                                // stop the rest.
                                try
                                {
                                    // A value of "True" or "False" is added as a boolean and then
                                    // also goes through the numeric and string branch below, under
                                    // the same name.
                                    if (strValue.CompareTo("True") == 0)
                                        oPropSet.Add(true, strPropName);
                                    else if (strValue.CompareTo("False") == 0)
                                        oPropSet.Add(false, strPropName);

                                    // TryParse follows the current culture, so the decimal
                                    // separator depends on the machine locale. Parsed numbers are
                                    // stored as double, and anything else as text.
                                    bool isNumber = double.TryParse(strValue, out doubleValue);
                                    if (isNumber)
                                        oPropSet.Add(doubleValue, strPropName);
                                    else
                                        oPropSet.Add(strValue, strPropName);
                                }
                                catch
                                {
                                }
                            }
                        }
                        // Only the user-defined property set is written. The loop stops once that
                        // set is found.
                        break;
                    }
                }

            }
            catch
            {
            }


            //These operations are being attempted in try-catch to avoid any issues to model render

            //Update Material ActiveAsset name
            // We need to update only DisplayName, since materials already available in repositry
            try
            {
                string strMaterialName = "";
                // If the key is absent, strMaterialName becomes null and TrimEnd throws. The catch
                // below then leaves the material unchanged.
                propertyDictionary.TryGetValue("Material Name", out strMaterialName);
                strMaterialName = strMaterialName.TrimEnd(' ');

                if (strMaterialName != null && 0 != strMaterialName.CompareTo(""))
                {
                    Application inventorApp = IGlobalRenderer.GetApplication();
                    foreach (MaterialAsset materialAsset in inventorApp.ActiveMaterialLibrary.MaterialAssets)
                    {
                        // The Generic asset is assigned, and then only its display name is
                        // changed. Physical and appearance values stay those of Generic.
                        if (materialAsset.DisplayName.CompareTo("Generic") == 0)//We always have Generic Material available in Materials
                        {
                            partDoc.ActiveMaterial = materialAsset;
                            partDoc.ActiveMaterial.DisplayName = strMaterialName;
                            break;
                        }
                    }

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Updates the custom iProperties of Assembly Occurences/ Parts
        /// </summary>
        /// <param name="filePath">Data File path</param>
        /// <param name="partDoc">Part Document/ Assembly Document Reference</param>
        public static void UpdateAssemblyiPropertes(string filePath, AssemblyDocument partDoc)
        {
            // A single try covers the whole loop here. One failing Add or a failed read ends the
            // update for every property after it.
            try
            {
                VesselSummary vesselSummary = new VesselSummary();
                Dictionary<string, string> infoDictionary = vesselSummary.Read(filePath);
                PropertySets oPropSets = partDoc.PropertySets;

                foreach (PropertySet oPropSet in oPropSets)
                {
                    string strSetName = oPropSet.Name;
                    if (strSetName.Equals("Inventor User Defined Properties"))
                    {
                        double doubleValue = 0.0;
                        foreach (KeyValuePair<string, string> entry in infoDictionary)
                        {
                            string strPropName = entry.Key;
                            string strValue = entry.Value;
                            if (strPropName != null && strValue != null)
                            {
                                if (strValue.CompareTo("True") == 0)
                                    oPropSet.Add(true, strPropName);
                                else if (strValue.CompareTo("False") == 0)
                                    oPropSet.Add(false, strPropName);
                                else
                                {
                                    bool isNumber = double.TryParse(strValue, out doubleValue);
                                    if (isNumber)
                                        oPropSet.Add(doubleValue, strPropName);
                                    else
                                        oPropSet.Add(strValue, strPropName);
                                }
                            }
                        }
                        break;
                    }
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Gets the Temporary Folder Path by using filePath(CommandData.xml)
        /// </summary>
        /// <param name="filePath">CommandData File Path</param>
        /// <param name="createNewFolder">Boolean flag to generate folder structure</param>
        /// <returns>Generated Path</returns>
        public static string GetTempFolderPath(string filePath, bool createNewFolder = true)
        {
            string listingsDirectoryPath = System.IO.Path.GetTempPath();
            string fileName = System.IO.Path.GetFileName(filePath);
            fileName = System.IO.Path.GetFileNameWithoutExtension(fileName);

            // GetTempPath ends with a separator, so plain concatenation gives a valid path. For
            // example, ...\Temp\ plus CommandData gives ...\Temp\CommandData.
            string tempDir = listingsDirectoryPath + fileName;

            if (createNewFolder)
            {
                // Removes any earlier folder of the same name along with all its files. Two data
                // files with the same base name therefore share, and clear, one folder.
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);// recursive delete to remove files
                }
                Directory.CreateDirectory(tempDir);
            }

            return tempDir;
        }
        /// <summary>
        /// check for Invalid File characters in give input name before saving
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static String CheckforValidFileName(string fileName)
        {
             string sValidFileName; 
          
            // Drops < > : " / \ | ? * without replacing them, so "a/b:c" becomes "abc". An input
            // made only of these characters comes back empty.
            sValidFileName =regularExp.Replace(fileName, string.Empty);
            

            return sValidFileName;
        }

        /// <summary>
        /// Creates Non Parametric Base Feature using Surface Body
        /// </summary>
        /// <param name="oPartDoc">PartDocument to create solid body</param>
        /// <param name="Body">Surface Body</param>
        /// <returns>Returns NonParametric Base Feature</returns>
        public static NonParametricBaseFeature CreateSolid(PartDocument oPartDoc, Inventor.SurfaceBody Body)
        {
            TransientObjects oObj = GetApplication().TransientObjects;
            NonParametricBaseFeatures oBaseFeas = GetComponentDefinition(oPartDoc).Features.NonParametricBaseFeatures;
            NonParametricBaseFeatureDefinition oBaseFeaDef = oBaseFeas.CreateDefinition();

            ObjectCollection oObjCol = oObj.CreateObjectCollection();
            oObjCol.Add(Body);
            oBaseFeaDef.BRepEntities = oObjCol;
            // Solid output makes the transient body a solid feature in the part.
            oBaseFeaDef.OutputType = BaseFeatureOutputTypeEnum.kSolidOutputType;
            NonParametricBaseFeature oBaseFea = oBaseFeas.AddByDefinition(oBaseFeaDef);

            return oBaseFea;
        }

        /// <summary>
        /// Generates set of Points on given Circle
        /// </summary>
        /// <param name="points">Points Collection</param>
        /// <param name="center">Center of Circle</param>
        /// <param name="radius">Radius of Circle</param>
        /// <param name="plane">XY/ YZ/XZ etc..</param>
        /// <param name="numPoints">Number of points on Circle</param>
        /// <param name="startAngle">Initial Angle</param>
        /// <param name="endAngle">Final Angle</param>
        /// <returns>SUCCESS/FAILURE</returns>
        public static bool GeneratePointsOnPartialCircle(ref IPoint[] points, IPoint center, float radius, int plane, int numPoints, float startAngle, float endAngle)
        {
            // incrementAngle works out to totalAngle / (numPoints - 1), because radius cancels.
            // numPoints must be at least 2: with 1 the float division gives infinity or NaN rather
            // than throwing, and a zero radius gives NaN. Math.Abs makes the sweep always run
            // forward from startAngle, even when endAngle is smaller.
            float totalAngle = (float)(Math.Abs(endAngle - startAngle) * (Math.PI / 180));

            float arcLength = radius * totalAngle;

            float incrementLength = arcLength / (numPoints - 1);

            float incrementAngle = incrementLength / radius;

            bool bStatus = false;

            float initialAngle = (float)(startAngle * (Math.PI / 180));

            for (int i = 0; i < numPoints; i++)
            {
                int turn = 0;
                switch (plane)
                {
                    case XY:
                        turn = -1;
                        break;
                    case XZ:
                        turn = 1;
                        break;
                    case YZ:
                        turn = -1;
                        break;
                }
                // XY and YZ negate the whole angle, so points run clockwise from -startAngle. XZ
                // runs the other way. Example: XY, start 0, end 90, 4 points gives 0, -30, -60 and
                // -90 degrees. An unknown plane leaves turn at 0, and GeneratePointOnCircle then
                // returns false.
                float currentAngle = turn * (initialAngle + i * incrementAngle);
                // Converts radians back to degrees, because GeneratePointOnCircle takes degrees.
                currentAngle = currentAngle * 57.2958f;
                // points must hold at least numPoints entries. Only the status of the last point
                // reaches the caller.
                bStatus = GeneratePointOnCircle(ref points[i], center, radius, plane, currentAngle);
            }

            return bStatus;
        }


        /// <summary>
        /// Generates a point on given Circle
        /// </summary>
        /// <param name="point">Point on Circle</param>
        /// <param name="center">Center of Circle</param>
        /// <param name="radius">Radius of Circle</param>
        /// <param name="axis">XY/ YZ/XZ etc..</param>
        /// <param name="angle">Angle in Degrees</param>
        /// <returns>SUCCESS/FAILURE</returns>
        public static bool GeneratePointOnCircle(ref IPoint point, IPoint center, float radius, int axis, float angle)
        {
            IPoint coordinates = new IPoint();
            switch (axis)
            {
                case XZ:
                    // XZ puts cosine on X and sine on Z, and keeps Y at the centre.
                    coordinates.Set(center.X + radius * (float)Math.Cos(Global.DegreeToRadian(angle)), center.Y, center.Z + radius * (float)Math.Sin(Global.DegreeToRadian(angle)));
                    break;

                case XY:
                    coordinates.Set(center.X + radius * (float)Math.Cos(Global.DegreeToRadian(angle)), center.Y + radius * (float)Math.Sin(Global.DegreeToRadian(angle)), center.Z);
                    break;

                case YZ:
                    coordinates.Set(center.X, center.Y + radius * (float)Math.Cos(Global.DegreeToRadian(angle)), center.Z + radius * (float)Math.Sin(Global.DegreeToRadian(angle)));
                    break;

                default:
                    // On an unknown plane, point keeps its previous value.
                    return false;
            }
            point = coordinates;
            return true;
        }

        /* PR # 2017-4788,Part rendered smallar if Vessel Preference set with setup file values
         * Method used for PVElite.dll mimic in C#
         */

        /// <summary>
        /// Get the Cosine value for given angle in degree
        /// </summary>
        /// <param name="fAngleInDegrees">Input Angle in Degrees</param>
        /// <returns></returns>
        public static double cosd(float fAngleInDegrees)
        {
            // The pi here is a truncated float, so results differ slightly from
            // Global.DegreeToRadian. For example, cosd(90) gives about 1e-6, not 0.
            return Math.Cos(fAngleInDegrees * 3.14159f / 180f);
        }

        /// <summary>
        /// Get the Sine value for given angle in degree
        /// </summary>
        /// <param name="fAngleInDegrees">Input Angle in Degrees</param>
        /// <returns></returns>
        public static double sind(float fAngleInDegrees)
        {
            // Uses the same truncated pi as cosd, so sind(180) is not exactly 0.
            return Math.Sin(fAngleInDegrees * 3.14159f / 180f);
        }

        /// <summary>
        /// Adds X, Y and Z work axes at input point
        /// </summary>
        /// <param name="oPartDoc">Input part document</param>
        /// <param name="center">Input point for work axes creation</param>
        /// <param name="oWorkAxisX">X Workaxis reference for modification purpose</param>
        /// <param name="oWorkAxisY">Y Workaxis reference for modification purpose</param>
        /// <param name="oWorkAxisZ">Z Workaxis reference for modification purpose</param>
        public static void CreateElementAxes(PartDocument oPartDoc, Inventor.Point center,
                                       ref WorkAxis oWorkAxisX, ref WorkAxis oWorkAxisY, ref WorkAxis oWorkAxisZ)
        {
            Application inventorApp = GetApplication();
            PartComponentDefinition oPartDefn = GetComponentDefinition(oPartDoc);
            TransientGeometry oTransGeo = inventorApp.TransientGeometry;


            // The origin plane at index 3 is offset by center.Z, so the sketch plane passes
            // through the centre point. Sketch coordinates are scaled from inches to centimetres.
            WorkPlane oWorkPlaneXY = oPartDefn.WorkPlanes.AddByPlaneAndOffset(oPartDefn.WorkPlanes[3], center.Z * InchtoCmMultiplier, true);
            PlanarSketch oSketchXY = oPartDefn.Sketches.Add(oWorkPlaneXY, false);
            SketchPoint oStartPoint = oSketchXY.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * InchtoCmMultiplier, center.Y * InchtoCmMultiplier), true);
            // A one-inch line along +X only fixes the direction. The work axis built from it is
            // unbounded.
            SketchPoint oEndPoint = oSketchXY.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + 1) * InchtoCmMultiplier, center.Y * InchtoCmMultiplier), true);
            SketchLine oLine = oSketchXY.SketchLines.AddByTwoPoints(oStartPoint, oEndPoint);
            oWorkAxisX = oPartDefn.WorkAxes.AddByLine(oLine, true);
            oSketchXY.Visible = false;


            // The Y axis reuses the same sketch, so both axes lie on one offset plane.
            oStartPoint = oSketchXY.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * InchtoCmMultiplier, center.Y * InchtoCmMultiplier), true);
            oEndPoint = oSketchXY.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * InchtoCmMultiplier, (center.Y + 1) * InchtoCmMultiplier), true);
            oLine = oSketchXY.SketchLines.AddByTwoPoints(oStartPoint, oEndPoint);
            oWorkAxisY = oPartDefn.WorkAxes.AddByLine(oLine, true);
            oSketchXY.Visible = false;


            // The origin plane at index 1 is offset by center.X. Sketch coordinates on it are
            // taken as (Y, Z), which gives the Z axis direction.
            WorkPlane oWorkPlaneYZ = oPartDefn.WorkPlanes.AddByPlaneAndOffset(oPartDefn.WorkPlanes[1], center.X * InchtoCmMultiplier, true);
            oSketchXY = oPartDefn.Sketches.Add(oWorkPlaneYZ, false);
            oStartPoint = oSketchXY.SketchPoints.Add(oTransGeo.CreatePoint2d(center.Y * InchtoCmMultiplier, center.Z * InchtoCmMultiplier), true);
            oEndPoint = oSketchXY.SketchPoints.Add(oTransGeo.CreatePoint2d(center.Y * InchtoCmMultiplier, (center.Z + 1) * InchtoCmMultiplier), true);
            oLine = oSketchXY.SketchLines.AddByTwoPoints(oStartPoint, oEndPoint);
            oWorkAxisZ = oPartDefn.WorkAxes.AddByLine(oLine, true);

            oSketchXY.Visible = false;



        }

        /// <summary>
        /// Method to get Render style based element type
        /// </summary>
        /// <param name="oPartDoc">Input part document</param>
        /// <param name="type">Type of element (Cylinder/ Cone/etc.)</param>
        /// <param name="oStyle">Rendered Style</param>
        public static void GetElementRenderStyle(PartDocument oPartDoc, int type, ref RenderStyle oStyle)
        {
            System.Drawing.Color color = new System.Drawing.Color();

            // Type codes: 1 cylinder, 2 ellipse, 3 torisphere, 4 sphere, 5 cone, 6 welded flat, 7
            // body flange, 8 skirt. Any other code leaves oStyle as it was passed in. Fixed style
            // names let repeated calls reuse one style per type.
            switch (type)
            {
                case 1://CYLINDER

                    color = GetRegistrySetting().CylinderColor;
                    oStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Cylinder");

                    break;
                case 5://CONE

                    color = GetRegistrySetting().ConeColor;
                    oStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Cone");

                    break;
                case 8://SKIRT

                    color = GetRegistrySetting().SkirtColor;
                    oStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Skirt");

                    break;
                case 2:
                    color = GetRegistrySetting().EllipseColor;
                    oStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Ellipse");

                    break;

                case 4:
                    color = GetRegistrySetting().SphereColor;
                    oStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Sphere");

                    break;

                case 3:
                    color = GetRegistrySetting().TorisphereColor;
                    oStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Torisphere");
                    break;


                case 7:
                    color = GetRegistrySetting().BodyFlangeColor;
                    oStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Body Flange");

                    break;

                case 6:
                    color = GetRegistrySetting().WeldedFlatColor;
                    oStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Welded Flat");

                    break;
                default:

                    break;
            }

        }
    }

}
