/*
 * Builds the 3D solids for a cylindrical shell element inside an Inventor part. Draw3D turns the
 * element's diameter, thickness and length into a hollow body along the Y axis for orientations
 * 1–2, or along the X axis above 2. It then may build a separate tubesheet part, save it as an
 * .ipt and close it, and finally moves the caller's centre past the shell. placeNozzle and
 * DrawOuter3D read the input that Draw3D stores, so Draw3D must run first. Two static fields carry
 * the tubesheet span from one call to later ones. Lengths arrive in feet, are worked in inches and
 * scaled by IGlobalRenderer.InchtoCmMultiplier for Inventor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Inventor;
using GalveVio;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PV_Elite.Properties;
using Microsoft.Win32;
using System.Reflection;

namespace VelleTra
{
    /// <summary>
    /// Renders one shell element. The inherited IElement supplies base.Draw3D and the overridden
    /// hooks this class fills in for nozzles, pads, insulation and lining.
    /// </summary>
    public class ICylinder : IElement
    {
        /// <summary>
        /// Holds the element given to the element constructor. The drawing methods take their
        /// element as a parameter instead of reading this field.
        /// </summary>
        private Element m_Cylinder;
        /// <summary>
        /// Input set on each Draw3D call. placeNozzle, DrawOuter3D and the log paths of
        /// InsertPVExpJoint and DrawInsulation3D read it, so it stays null for them until Draw3D
        /// has run on this instance.
        /// </summary>
        private CInput m_Active_Inp = null;
        /// <summary>
        /// Inventor application cached by Draw3D and DrawInsulation3D. DrawTubesheetAssembly,
        /// DrawUBend and InsertPVExpJoint read this field instead of calling
        /// IGlobalRenderer.GetApplication, so one of the caching methods must run first.
        /// </summary>
        private Inventor.Application m_ThisApplication = null;

        /// <summary>
        /// Axial start, in inches, of the span covered by the last tubesheet assembly drawn. The
        /// field is static, so every ICylinder shares it and it survives between calls.
        /// DrawTubesheetAssembly writes it after drawing an assembly. It reads it when a later
        /// cylinder, with a higher from-node than the tubesheet's, decides whether to add the
        /// tubesheet thickness.
        /// </summary>
        private static float fTubeSheetStartPositionBL = 0;
        /// <summary>
        /// Axial end of that span: start plus tube span length minus tubesheet thickness. Both
        /// fields stay 0 until the first assembly has been recorded.
        /// </summary>
        private static float fTubeSheetStartPositionTR = 0;

        #region Constructors
        public ICylinder() : base() { }

        /// <summary>
        /// Keeps the element and also hands it to the IElement constructor.
        /// </summary>
        public ICylinder(Element cylinder)
            : base(cylinder)
        {
            m_Cylinder = cylinder;
        }

        ~ICylinder() { }

        #endregion

        #region Draw functions
        /// <summary>
        /// Draws the shell body, then the base-class parts, then the tubesheet assembly. On success
        /// it moves center (passed by ref, in inches) to the far end of the shell plus any
        /// tubesheet thickness, so the next element starts there. Any exception is logged against
        /// the element's type and description, and center keeps its old value.
        /// </summary>
        public void Draw3D(ref Point center, PartDocument oPartDoc, CInput active_inp, Element cylinder)
        {
            try
            {
                // Stored first, so later calls on this instance (nozzles, pads) see the same
                // input.
                m_Active_Inp = active_inp;

                float B_innerRadius;
                float length = cylinder.m_fDistance * 12;   //convert to inch
                // Stays 0 unless DrawTubesheetAssembly sets it. It feeds only the final centre
                // advance.
                float tubesheetThk = 0;

                #region Create 3D Shell
                // With m_bOD, the value in m_fInsideDiameter is treated as an outside diameter,
                // and the larger of the finished and nominal thickness is taken off. Example: 48
                // with thicknesses 0.5 and 0.625 gives an inner radius of 24 - 0.625 = 23.375 and
                // an outer radius of 24. Without the flag, the same inputs give 24 and 24.625.
                if (cylinder.m_bOD)
                    B_innerRadius = cylinder.m_fInsideDiameter / 2 -
                                    Math.Max(cylinder.m_fFinishedThkness, cylinder.m_fNominalThkness);
                else
                    B_innerRadius = cylinder.m_fInsideDiameter / 2;

                float B_outerRadius = B_innerRadius + Math.Max(cylinder.m_fFinishedThkness, cylinder.m_fNominalThkness);

                // Cached in m_ThisApplication for the tubesheet helpers called below, which read
                // the field.
                Inventor.Application ThisApplication = IGlobalRenderer.GetApplication();
                m_ThisApplication = ThisApplication;
                PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                Point toolBottomPoint = null;
                Point toolTopPoint = null;

                // The axis starts at center, converted to centimetres. It runs for the full shell
                // length along +X when the orientation is above 2, and along +Y otherwise.
                toolBottomPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, 
                                                                                center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                center.Z * IGlobalRenderer.InchtoCmMultiplier);

                if (cylinder.m_nOrientation > 2)
                    toolTopPoint = ThisApplication.TransientGeometry.CreatePoint((center.X + length) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                 center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                 center.Z * IGlobalRenderer.InchtoCmMultiplier);
                else
                    toolTopPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                (center.Y + length) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                center.Z * IGlobalRenderer.InchtoCmMultiplier);

                // Adds the ring as a base feature in the cylinder colour. The body it returns is
                // not kept here.
                Insert_Cylinder(ThisApplication, oPartDoc, oCompDef, toolBottomPoint, toolTopPoint, B_outerRadius, B_innerRadius);
                // Runs after the shell exists and before the tubesheet, with center still at the
                // shell start.
                base.Draw3D(ref center, oPartDoc, active_inp, cylinder);

                // Builds and saves the separate tubesheet part. tubesheetThk comes back as the
                // extra length to add past this shell, or 0.
                DrawTubesheetAssembly(center, active_inp, cylinder, ref tubesheetThk);

                //filling in the center
                if (cylinder.m_nOrientation > 2)
                    center = ThisApplication.TransientGeometry.CreatePoint(center.X + length + tubesheetThk, center.Y, center.Z);
                else
                    center = ThisApplication.TransientGeometry.CreatePoint(center.X, center.Y + length + tubesheetThk, center.Z);
                #endregion
            }
            catch
            {
                // Logs only the type and description. The exception itself is dropped and nothing
                // is rethrown, so the caller's centre is not advanced.
                active_inp.GetLogHandler().WriteLog(cylinder.m_nType, cylinder.m_strDesc);
            }
            
        }

        /// <summary>
        /// Makes a solid cylinder of outerRadius between two points already in centimetres. When
        /// innerRadius is positive it subtracts a coaxial cylinder of that radius; at 0 or below
        /// the result is a solid rod. The body becomes a non-parametric base feature with solid
        /// output. That feature, the last in the part, gets the cylinder colour, and callers that
        /// want another colour override it afterwards. Radii are in inches. Returns the first body
        /// of the new feature.
        /// </summary>
        private SurfaceBody Insert_Cylinder(Inventor.Application ThisApplication, PartDocument oPartDoc, PartComponentDefinition oCompDef, Point toolBottomPoint, Point toolTopPoint, float outerRadius, float innerRadius)
        {
            TransientBRep oTransBREP = ThisApplication.TransientBRep;
            // Major, minor and top radius are equal, which gives a straight circular cylinder
            // rather than a cone.
            SurfaceBody oCylinderSurfaceBody = ThisApplication.TransientBRep.CreateSolidCylinderCone(toolBottomPoint, 
                                                                             toolTopPoint, 
                                                                             outerRadius * IGlobalRenderer.InchtoCmMultiplier, 
                                                                             outerRadius * IGlobalRenderer.InchtoCmMultiplier, 
                                                                             outerRadius * IGlobalRenderer.InchtoCmMultiplier, 
                                                                             Missing.Value);

            SurfaceBody oJackSurfaceBody;
            if (innerRadius > 0)
            {
                oJackSurfaceBody = ThisApplication.TransientBRep.CreateSolidCylinderCone(toolBottomPoint,
                                                                         toolTopPoint,
                                                                         innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                         innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                         innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                         Missing.Value);
                // The difference is applied to the outer body itself, turning it into a tube. The
                // inner body serves only as the cutting tool.
                oTransBREP.DoBoolean(oCylinderSurfaceBody, oJackSurfaceBody, BooleanTypeEnum.kBooleanTypeDifference);
            }

            NonParametricBaseFeatures oBaseFeatures = oCompDef.Features.NonParametricBaseFeatures;
            NonParametricBaseFeatureDefinition oBaseFeatureDef = oBaseFeatures.CreateDefinition();
            TransientObjects transientObjects = ThisApplication.TransientObjects;
            // The transient body reaches Inventor through an object collection set as the
            // definition's B-rep entities.
            ObjectCollection boxCollection = transientObjects.CreateObjectCollection(Missing.Value);
            boxCollection.Add(oCylinderSurfaceBody);
            oBaseFeatureDef.BRepEntities = boxCollection;

            oBaseFeatureDef.OutputType = BaseFeatureOutputTypeEnum.kSolidOutputType;
            NonParametricBaseFeature oBaseFeat;
            oBaseFeat = oBaseFeatures.AddByDefinition(oBaseFeatureDef);

            System.Drawing.Color oRegColor = IGlobalRenderer.GetRegistrySetting().CylinderColor;
            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oRegColor.R, oRegColor.G, oRegColor.B, "Cylinder Color");

            // Takes the feature at index Count, Inventor collections being 1-based. This is the
            // base feature AddByDefinition has just appended.
            PartFeature oCylPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            oCylPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

            return oBaseFeat.SurfaceBodies[1];
        }

        /// <summary>
        /// Positions nozzle bodies on this shell and returns the moved bodies. It works out a
        /// radial distance: the shell's inside radius, or the jacket value when the nozzle sits
        /// inside a jacket. It lets the nozzle apply any hillside rotation, then queues rotations
        /// and a drag on one move definition and applies them as a single move feature. The axial
        /// offset is the nozzle distance in inches. Requires m_Active_Inp from an earlier Draw3D.
        /// </summary>
        public override ObjectCollection placeNozzle(PartDocument oPartDoc, Point center, CNozzleBase pNozzle, INozzleBase iNozzle, ObjectCollection bodyCollection, Element pElement, bool bIsPad = false)
        {
            Element cElement = null;

            // Layout angle in degrees, as returned by Global.ConvertLayoutAngle. The same value
            // drives the rotation about the shell axis and, as angleRad, the hillside position.
            float angle = Global.ConvertLayoutAngle(pNozzle.m_fLayoutAngle, 0, m_Active_Inp);
            double xPos, yPos, zPos;

            //inclination value
            double angleRad = angle * (Math.PI / 180);
            float Length = pNozzle.m_fDistance * 12;    // convert to inch

            // Radial distance of the nozzle base: half the element's inside diameter, unless the
            // jacket check below replaces it.
            float SheetRad = (0.5f * pElement.GetInsideDiameter());

            float dfrom = pNozzle.m_fReferenceAngle;   //reference angle from nozzle
            float jacketDia = 0;

            // Receives jacketDia and cElement by reference. cElement is then tested against null
            // to tell whether a jacket applies.
            pElement.GetJacketProperties(ref jacketDia, pNozzle.m_fDistance, ref cElement, m_Active_Inp);

            if (cElement != null && !bIsPad)    //if jacket exists and nozzle is not a pad nozzle
            {
                // The jacket counts only when it starts from the same node as this element and the
                // nozzle distance, in feet, lies strictly between the jacket's start and end.
                // Example: start 2 ft and a 36 in length (3 ft) give an end of 5 ft. A nozzle at 4
                // ft then uses jacketDia, while one at exactly 2 or 5 ft keeps the shell radius.
                var nElementFrom = pElement.m_nFromNode;
                var nJacketFrom = cElement.m_pAppendix9Jacket.m_nFromNode;

                var fJacketFrom = cElement.m_pAppendix9Jacket.m_fDistance;
                var fJacketLength = cElement.m_pAppendix9Jacket.m_fLengthAlongShell / 12;           //converting length to feet
                var fJacketTo = fJacketFrom + fJacketLength;

                if (nElementFrom == nJacketFrom && pNozzle.m_fDistance > fJacketFrom && pNozzle.m_fDistance < fJacketTo)
                {
                    SheetRad = jacketDia;
                }
            }

            PartComponentDefinition oPartComponentDefinition = null;
            oPartComponentDefinition = oPartDoc.ComponentDefinition;

            // Every step is queued on this one definition, in the order added. Nothing moves until
            // the move feature is added at the end.
            MoveDefinition oMoveDefinition = oPartComponentDefinition.Features.MoveFeatures.CreateMoveDefinition(bodyCollection);

            #region Rotate Hillside

            bool hillsideNozzle = false;

            // The nozzle may add its own rotation here. It also sets hillsideNozzle, which decides
            // below whether the body is swung into place by rotation or dragged straight to a
            // point on the circle.
            iNozzle.rotateHillside(oPartDoc, oMoveDefinition, ref hillsideNozzle, pNozzle, pElement, dfrom);

            #endregion

            float inclination = 0;
            #region Lateral Nozzle
            // A lateral nozzle is tilted by the negative of its shell-to-nozzle angle; any other
            // nozzle keeps inclination at 0.
            if (pNozzle.m_bLateralNozzle)
            {
                inclination = -pNozzle.m_fAngleShlNoz;

            }
            #endregion

            #region Draw at horizontal
            // Orientations 1 and 2 put the shell axis along Y, so the axial offset goes to Y and
            // the radial one to X and Z.
            if (pElement.m_nOrientation <= 2)
            {
                xPos = SheetRad;
                yPos = Length;
                zPos = 0;

                // Non-hillside path. The nozzle is first tipped about its Z axis, by the lateral
                // inclination or by -90° for a plain nozzle. It is then dragged to SheetRad on +X
                // at height Length. Last, it is rotated about its Y axis by the layout angle,
                // which swings the dragged body round the shell.
                if (hillsideNozzle == false)
                {
                    if (pNozzle.m_bLateralNozzle)
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(inclination));
                    else
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(-90));
                    oMoveDefinition.AddFreeDrag(xPos * IGlobalRenderer.InchtoCmMultiplier, yPos * IGlobalRenderer.InchtoCmMultiplier, zPos * IGlobalRenderer.InchtoCmMultiplier);
                    oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oYAxis, true, Global.DegreeToRadian(angle));         
                }
                else
                {
                    // Hillside path: the point on the circle is computed directly. Example: angle
                    // 90° with SheetRad 24 gives x ≈ 0 and z = 24. The drag below negates z, so
                    // the nozzle lands at z = -24.
                    xPos = SheetRad * Math.Cos(angleRad);
                    yPos = Length;
                    zPos = SheetRad * Math.Sin(angleRad);

                    // The cast truncates, so inclinations strictly between -1° and 1° count as
                    // none and no tilt is added.
                    if ((int)inclination != 0)
                    {
                        // The reference angle picks the axis and amount of tilt. The tests run in
                        // order, so 45 lands in this branch, and the final else takes only 225 to
                        // 315, both ends excluded. Example: reference 180 with a shell angle of 60
                        // rotates 330° about Z; with a shell angle of 120 the rotation is 30°.
                        if (pNozzle.m_fReferenceAngle >= 315 || pNozzle.m_fReferenceAngle <= 45)
                        {
                            oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(inclination + 90));
                        }   
                        else if (pNozzle.m_fReferenceAngle > 135 && pNozzle.m_fReferenceAngle <= 225)
                        {
                            if (pNozzle.m_fAngleShlNoz <= 90)
                                oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(270 + pNozzle.m_fAngleShlNoz));
                            else
                                oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(pNozzle.m_fAngleShlNoz - 90));
                        }
                        else if (pNozzle.m_fReferenceAngle >= 45 && pNozzle.m_fReferenceAngle <= 135)
                        {
                            // Example for reference 90: a shell angle of 60 gives 30° about X, and
                            // one of 120 gives 450 - 120 = 330°.
                            if (pNozzle.m_fAngleShlNoz <= 90)
                                oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oXAxis, true, Global.DegreeToRadian(90 - pNozzle.m_fAngleShlNoz));
                            else
                                oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oXAxis, true, Global.DegreeToRadian(450 - pNozzle.m_fAngleShlNoz));
                             
                        }
                        else
                        {
                            oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oXAxis, true, Global.DegreeToRadian(pNozzle.m_fAngleShlNoz - 90));
                        }
                    }

                    oMoveDefinition.AddFreeDrag(xPos * IGlobalRenderer.InchtoCmMultiplier, yPos * IGlobalRenderer.InchtoCmMultiplier, -zPos * IGlobalRenderer.InchtoCmMultiplier);
                }
            }
            #endregion

            #region Draw at vertical
            else
            {
                // Orientations above 2 put the shell axis along X, so the axial offset goes to X
                // and the radial one to Y and Z.
                xPos = Length;
                yPos = SheetRad;
                zPos = 0;

                if (hillsideNozzle == false)
                {
                    if (pNozzle.m_bLateralNozzle)
                    {
                        // A lateral nozzle is tilted about Z by 90° minus its shell angle; a shell
                        // angle of 60 gives 30°. A plain nozzle gets a zero rotation.
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, -Global.DegreeToRadian(pNozzle.m_fAngleShlNoz - 90));
                    }
                    else
                    {
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, -Global.DegreeToRadian(0));
                    }

                    oMoveDefinition.AddFreeDrag(xPos * IGlobalRenderer.InchtoCmMultiplier, yPos * IGlobalRenderer.InchtoCmMultiplier, zPos * IGlobalRenderer.InchtoCmMultiplier);
                    // Rotating about the nozzle's X axis by the negative layout angle swings the
                    // dragged body round the shell axis.
                    oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oXAxis, true, -Global.DegreeToRadian(angle));
                }
                else
                {
                    xPos = Length;
                    // The angle is negated here and z is negated again in the drag, so z ends at
                    // SheetRad·sin(angle). Example: 90° with 24 gives y ≈ 0 and z = 24.
                    yPos = SheetRad * Math.Cos(-angleRad);
                    zPos = SheetRad * Math.Sin(-angleRad);

                    oMoveDefinition.AddFreeDrag(xPos * IGlobalRenderer.InchtoCmMultiplier, yPos * IGlobalRenderer.InchtoCmMultiplier, -zPos * IGlobalRenderer.InchtoCmMultiplier);
                }
            }
            #endregion

            #region Apply Moves
            // Adding the move applies every queued step. The feature's bodies, indexed from 1, are
            // copied into a fresh collection so the caller receives the moved bodies.
            MoveFeature oMoveFeature = oPartComponentDefinition.Features.MoveFeatures.Add(oMoveDefinition);
            Inventor.Application ThisApplication = IGlobalRenderer.GetApplication();
            TransientObjects transientObjects = ThisApplication.TransientObjects;
            ObjectCollection oCollection = transientObjects.CreateObjectCollection();

            for (int i = 1; i <= (oMoveFeature.SurfaceBodies.Count); i++)
            {
                oCollection.Add(oMoveFeature.SurfaceBodies[i]);
            }
            #endregion

            return oCollection;
        }



        /// <summary>
        /// Builds a pad ring around this element as a transient body and returns it without adding
        /// a feature. Its bore is the element's outside radius and its wall is the pad thickness.
        /// Its length is the element length, extended by half the pad diameter at each end that
        /// borders a CCylinder in the input's element list. Requires m_Active_Inp.
        /// </summary>
        public override SurfaceBody DrawOuter3D(PartDocument oPartDoc, Point Center, Element pElement, CDetail pDetail)
        {
            List<Element> lElementList = m_Active_Inp.GetElementList();
            Element tmpElement = null;
            int nElementIndex = -1;
            bool bAboveCyli = false;
            bool bBelowCyli = false;

            // Finds the first element sharing pElement's from-node; its neighbours in the list
            // decide the extensions. The type test is exact, so a subclass of CCylinder does not
            // count.
            for (int i = 0; i < lElementList.Count; i++)
            {
                tmpElement = lElementList[i];

                if (tmpElement.m_nFromNode == pElement.m_nFromNode)
                {
                    nElementIndex = i;
                    break;
                }
            }

            if (nElementIndex > 0)
            {
                if (lElementList[nElementIndex - 1].GetType() == typeof(CCylinder))
                    bAboveCyli = true;
            }
            if (nElementIndex < lElementList.Count - 1)
            {
                if (lElementList[nElementIndex + 1].GetType() == typeof(CCylinder))
                    bBelowCyli = true;
            }

            Point bottomCenter = null;
            Point topCenter = null;
            float padRad = pDetail.GetPadDiameter() / 2;
            float bottomExtended = 0;
            float topExtended = 0;

            // Example: a pad diameter of 10 with cylinders on both sides adds 5 in at each end, so
            // a 10 ft element yields a 130 in ring.
            if(bAboveCyli)
                bottomExtended = padRad;

            if(bBelowCyli)
                topExtended = padRad;

            // Orientations 1–2 run the ring along Y and 3–4 along X; any other value leaves both
            // points null.
            switch (pElement.m_nOrientation)
            {
                case 1:
                case 2:
                    bottomCenter = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint((Center.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  (Center.Y - (bottomExtended)) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  (Center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                    topCenter = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint((Center.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               (Center.Y + pElement.m_fDistance * 12 + topExtended) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               (Center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                    break;
                case 3:
                case 4:
                    bottomCenter = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint((Center.X - (bottomExtended)) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  (Center.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  (Center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                    topCenter = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint((Center.X + pElement.m_fDistance * 12 + topExtended) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               (Center.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               (Center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                    break;
            }

            float padThk = pDetail.GetPadThickness();

            // The ring wraps the outside: OD 48 with a 0.5 pad gives radii 24 and 24.5.
            float B_outerRadius = pElement.GetOutsideDiameter() / 2 + padThk;
            float B_innerRadius = pElement.GetOutsideDiameter() / 2;

            SurfaceBody padSurfaceBody = IGlobalRenderer.GetApplication().TransientBRep.CreateSolidCylinderCone(bottomCenter,
                                                                             topCenter,
                                                                             B_outerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             B_outerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             B_outerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             Missing.Value);

            SurfaceBody cylSurfaceBody = IGlobalRenderer.GetApplication().TransientBRep.CreateSolidCylinderCone(bottomCenter,
                                                                             topCenter,
                                                                             B_innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             B_innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             B_innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             Missing.Value);
            TransientBRep oTransBREP = IGlobalRenderer.GetApplication().TransientBRep;
            // The difference hollows padSurfaceBody itself, and that body is what the method
            // returns.
            oTransBREP.DoBoolean(padSurfaceBody, cylSurfaceBody, BooleanTypeEnum.kBooleanTypeDifference);

            return padSurfaceBody;
        }

        /// <summary>
        /// Builds, in a new invisible part, a tubesheet with its tubes, U-bends, bands, backing
        /// rings, floating-end parts and expansion joint. It moves them to the tubesheet's axial
        /// position, records the span in the static fields and saves the part as an .ipt. It draws
        /// only for the cylinder whose from-node matches the tubesheet's; later cylinders may only
        /// set fTubesheetThk. fTubesheetThk returns the extra length Draw3D adds to the centre.
        /// Errors are logged.
        /// </summary>
        private void DrawTubesheetAssembly(Point center, CInput pDoc, Element cylinder, ref float fTubesheetThk)
        {
            float fTubesheetRad = 0;
            float Length = 0;
            float fTubeRad = 0;
            float fPatternRad = 0;

            float fBackThkness = 0;
            float fBackRad = 0;
            float fBackID = 0;
            float fBackOD = 0;
            bool bImmersHeater = false;

            int nTube = 0;
            int idx = 0;
            int nTubesheetType = 0;

            #region Preliminary checks
            // A missing input, or any missing one of the three tubesheet records, means nothing to
            // draw. fTubesheetThk keeps the caller's value.
            if (pDoc == null)
                return;

            if (pDoc.m_pTubesheetMain == null ||
                pDoc.m_pTubesheet == null ||
                pDoc.m_pTube == null)
            {
                return;
            }
            #endregion

            #region Drawing assembly
            PartDocument oMDiA = null;
            try
            {
                // The part is opened before any of the checks below. Every early return inside the
                // try therefore relies on the finally block to close it.
                oMDiA = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                                                                    IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(
                                                                                              DocumentTypeEnum.kPartDocumentObject,
                                                                                              SystemOfMeasureEnum.kEnglishSystemOfMeasure,
                                                                                              DraftingStandardEnum.kDefault_DraftingStandard,
                                                                                              Missing.Value),
                                                                                    false);

                // Only the cylinder starting at the tubesheet's from-node draws the assembly. A
                // cylinder with a higher from-node may still set fTubesheetThk when the main type
                // is 1 and the tubesheet type is 0, so that Draw3D steps past the tubesheet. Every
                // other non-matching cylinder leaves with the value unchanged.
                int fTubesheetFrom = pDoc.m_pTubesheet.m_nFromNode;
                if (cylinder.m_nFromNode != fTubesheetFrom)
                {
                    if (cylinder.m_nFromNode > fTubesheetFrom)
                    {
                        if (cylinder.m_nOrientation > 2)
                        {
                            if (pDoc.m_pTubesheetMain.m_nTubeSheetType == 1 &&
                                pDoc.m_pTubesheet.m_nTubesheetType == 0)
                            {
                                fTubesheetThk = pDoc.m_pTubesheet.m_fTubesheetThk;
                                // Gives zero thickness when the cylinder lies inside the recorded
                                // span, with small tolerances. Example: with BL 100 and TR 300, a
                                // start of 120 and a length of 10 ft (end 240) is inside. A start
                                // past TR also gives 0. A cylinder that straddles TR, such as
                                // start 250 and end 370, keeps the thickness.
                                if ((center.X * 1.01f) > fTubeSheetStartPositionBL &&
                                    (int)(1.001f * (center.X + cylinder.m_fDistance * 12)) < (int)fTubeSheetStartPositionTR)
                                {
                                    // do not draw tubesheet at this location
                                    fTubesheetThk = 0;
                                    return;
                                }
                                if ((int)center.X > (int)fTubeSheetStartPositionTR)
                                {
                                    fTubesheetThk = 0;
                                    return;
                                }
                            }

                        }
                        else
                        {
                            if (pDoc.m_pTubesheetMain.m_nTubeSheetType == 1 &&
                                pDoc.m_pTubesheet.m_nTubesheetType == 0)
                            {
                                fTubesheetThk = pDoc.m_pTubesheet.m_fTubesheetThk;
                                // Same span tests as above, applied to Y for orientations 1 and 2.
                                if ((center.Y * 1.01f) > fTubeSheetStartPositionBL &&
                                        (int)(1.001f * (center.Y + cylinder.m_fDistance * 12)) < (int)fTubeSheetStartPositionTR)
                                {
                                    // do not draw tubesheet at this location
                                    fTubesheetThk = 0;
                                    return;
                                }
                                if ((int)center.Y > (int)fTubeSheetStartPositionTR)
                                {
                                    fTubesheetThk = 0;
                                    return;
                                }
                            }
                        }
                    }
                    // Every non-matching cylinder stops here, whatever was decided above.
                    return;
                }

                bImmersHeater = false;
                #region Set variables
                // Dimensions come straight from the records, in inches.
                fTubesheetRad = pDoc.m_pTubesheet.m_fTubesheetOD / 2;
                fBackThkness = pDoc.m_pTubesheet.m_fBackThk;
                fBackID = pDoc.m_pTubesheet.m_fBackID;
                fBackOD = pDoc.m_pTubesheet.m_fBackOD;
                bImmersHeater = pDoc.m_pTubesheetMain.m_bElecImmHtr;
                fBackRad = fBackID / 2;
                fBackRad = fBackOD / 2;

                nTube = pDoc.m_pTube.m_nNumHoles;
                fTubeRad = pDoc.m_pTube.m_fTubeOD / 2;
                // Radius of the outer tube circle. The loop below shrinks it to 90% for the inner
                // circle.
                fPatternRad = pDoc.m_pTube.m_fTubeRadiusOuter;

                nTubesheetType = pDoc.m_pTubesheetMain.m_nTubeSheetType;

                // No tubes, or a tube OD of 0.001 or less, means no assembly is drawn, and
                // fTubesheetThk stays as passed in.
                if (nTube == 0 ||
                    pDoc.m_pTube.m_fTubeOD <= 0.001f)
                {
                    return;     //no tubesheet
                }


                // Only tubesheet types 0, 1 and 2 are drawn.
                if (nTubesheetType < 0 || nTubesheetType > 2)
                {
                    return;
                }

                fTubesheetThk = pDoc.m_pTubesheet.m_fTubesheetThk;
                // Length is the axial extent of the tubes. Type 0 adds one tubesheet thickness and
                // types 1 and 2 add two; a tube length basis of 1 takes them off again. Example:
                // tube length 100 and thickness 2 give 102 for type 0, 104 for types 1 and 2, and
                // 100 with basis 1.
                if (nTubesheetType == 0)
                {
                    Length = pDoc.m_pTube.m_fTubeLength + fTubesheetThk;
                    if (pDoc.m_pTube.m_nTubeLenBasis == 1)
                    {
                        Length = Length - fTubesheetThk;
                    }
                }
                else
                {
                    Length = pDoc.m_pTube.m_fTubeLength + 2 * fTubesheetThk;
                    if (pDoc.m_pTube.m_nTubeLenBasis == 1)
                    {
                        Length = Length - 2 * fTubesheetThk;
                    }
                }
                #endregion

                Inventor.Application ThisApplication = IGlobalRenderer.GetApplication();
                PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oMDiA);

                TransientObjects transientObjects = IGlobalRenderer.GetApplication().TransientObjects;
                ObjectCollection oSurfaceBodyCollection = transientObjects.CreateObjectCollection(Missing.Value);

                #region Drawing Tubesheet
                WorkPlane aWorkPlane = null;
                SurfaceBody aSurfaceBody = null;
                Point oPosition = null;
                // Both cases give the same point, in inches. InsertCylinder does the unit change
                // and picks the axis from the orientation.
                switch (cylinder.m_nOrientation)
                {
                    case 1:
                    case 2:
                        oPosition = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint(center.X,
                                                      center.Y,
                                                      center.Z);
                        break;
                    case 3:
                    case 4:
                        oPosition = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint(center.X,
                                                      center.Y,
                                                      center.Z);
                        break;
                }

                //base surface body
                aSurfaceBody = InsertCylinder(oMDiA, oPosition, fTubesheetThk, 0, fTubesheetRad, cylinder, true);
                // The tubesheet itself is a solid disc, one tubesheet thickness long, starting at
                // the centre. It is collected so the final move carries it.
                oSurfaceBodyCollection.Add(aSurfaceBody);

                #region Render Styles

                System.Drawing.Color oRegColor = IGlobalRenderer.GetRegistrySetting().TubeSheetColor;
                RenderStyle oSheetRenderStyle = IGlobalRenderer.GetRenderStyle(oMDiA, oRegColor.R, oRegColor.G, oRegColor.B, "Tubesheet Color");

                // Colours whichever feature is last in the part, here the disc just created.
                // Nothing may be added between the two steps.
                PartFeature oSheetPartFeat = oMDiA.ComponentDefinition.Features[oMDiA.ComponentDefinition.Features.Count];
                oSheetPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oSheetRenderStyle);

                #endregion

                #region Shell Band

                // The band is modelled as thin shells with a 0.1 in wall at both ends. Near end: a
                // straight band of length L1 just past the tubesheet, then a cone three band
                // thicknesses long. Far end: the mirror image, with a band of length L1p ending
                // one tubesheet thickness before Length.
                if (pDoc.m_pTubesheet.m_bShellBand)
                {
                    float fBandThk = pDoc.m_pTubesheet.m_fShellBandAdjThk;
                    float fBandAlongLength = pDoc.m_pTubesheet.m_fShellBandL1;
                    float fBandAlongLengthPrev = pDoc.m_pTubesheet.m_fShellBandL1p;
                    float fBandInnerRad, fBandOuterRad, fBandSlantedThk;

                    fBandInnerRad = cylinder.GetInsideDiameter() * 0.5f;
                    fBandOuterRad = fBandInnerRad + fBandThk;
                    // The helper receives both radii by reference from the first shell-side
                    // element. Their difference becomes fBandSlantedThk, and the outer radius is
                    // then reset to the inner radius plus the band thickness.
                    Global.GetOuterRadiusOfFirstorLastShellSideElement(pDoc, ref fBandOuterRad, ref fBandInnerRad, false);
                    fBandSlantedThk = fBandOuterRad - fBandInnerRad;
                    fBandOuterRad = fBandInnerRad + fBandThk;

                    switch (cylinder.m_nOrientation)
                    {
                        case 1:
                        case 2:
                            oPosition = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint(center.X,
                                                        center.Y + fTubesheetThk,
                                                        center.Z);
                            break;
                        case 3:
                        case 4:
                            oPosition = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint(center.X + fTubesheetThk,
                                                        center.Y,
                                                        center.Z);
                            break;
                    }
                    // Band ring: outer radius fBandOuterRad, inner radius 0.1 less, so only a thin
                    // skin is modelled.
                    InsertCylinder(oMDiA, oPosition, fBandAlongLength, fBandOuterRad - 0.1f, fBandOuterRad, cylinder, true);

                    switch (cylinder.m_nOrientation)
                    {
                        case 1:
                            oPosition.Y = oPosition.Y + fBandAlongLength;
                            break;
                        case 2:
                            break;
                        case 3:
                            oPosition.X = oPosition.X + fBandAlongLength;
                            break;
                    }
                    // Transition cone after the band. Its outer radius goes from fBandOuterRad at
                    // the start to fBandInnerRad + fBandSlantedThk at the end, each with a 0.1
                    // skin. Example: band outer radius 25, inner 24 and slanted thickness 0.5 give
                    // a cone from 25 down to 24.5.
                    InsertCone(oMDiA, cylinder, oPosition, 3 * fBandThk, fBandOuterRad - 0.1f, fBandInnerRad + fBandSlantedThk - 0.1f, fBandOuterRad, fBandInnerRad + fBandSlantedThk, true);

                    // Same radii, now taken from the last shell-side element, for the far end.
                    Global.GetOuterRadiusOfFirstorLastShellSideElement(pDoc, ref fBandOuterRad, ref fBandInnerRad, true);
                    fBandSlantedThk = fBandOuterRad - fBandInnerRad;
                    fBandOuterRad = fBandInnerRad + fBandThk;

                    switch (cylinder.m_nOrientation)
                    {
                        case 1:
                            // The far band ends at center + Length - fTubesheetThk. Example:
                            // centre 0, Length 104, thickness 2 and L1p 6 put it from 96 to 102.
                            oPosition.Y = center.Y + Length - fTubesheetThk - fBandAlongLengthPrev;
                            break;
                        case 2:
                            break;
                        case 3:
                            oPosition.X = center.X + Length - fTubesheetThk - fBandAlongLengthPrev;
                            break;
                    }
                    InsertCylinder(oMDiA, oPosition, fBandAlongLengthPrev, fBandOuterRad - 0.1f, fBandOuterRad, cylinder, true);

                    switch (cylinder.m_nOrientation)
                    {
                        case 1:
                            // The far cone sits just before that band, and its radius rises back
                            // to the band radius. With band thickness 1 in the example above, it
                            // runs from 93 to 96.
                            oPosition.Y = center.Y + Length - fBandAlongLengthPrev - fTubesheetThk - 3 * fBandThk;
                            break;
                        case 2:
                            break;
                        case 3:
                            oPosition.X = center.X + Length - fBandAlongLengthPrev - fTubesheetThk - 3 * fBandThk;
                            break;
                    }
                    InsertCone(oMDiA, cylinder, oPosition, 3 * fBandThk, fBandInnerRad + fBandSlantedThk - 0.1f, fBandOuterRad - 0.1f, fBandInnerRad + fBandSlantedThk , fBandOuterRad, true);
                }
                #endregion

                Point Pos = null;
                // A backing ring is drawn only when its thickness and ID are positive and its OD
                // exceeds its ID. Type 1 places it right after the tubesheet and type 3 right
                // before the centre; other types draw none. It is modelled as a solid disc of
                // radius OD/2.
                if (fBackThkness > 0 && fBackID > 0 && fBackOD > fBackID)
                {
                    int nBackingType = pDoc.m_pTubesheet.m_nTubesheetType;
                    Pos = null;
                    if (nBackingType == 1 ||
                        nBackingType == 3)
                    {
                        if (nBackingType == 1)
                        {
                            switch (cylinder.m_nOrientation)
                            {
                                case 1:
                                case 2:
                                    Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X,
                                                                                          center.Y + fTubesheetThk,
                                                                                          center.Z);
                                    break;
                                case 3:
                                case 4:
                                    Pos = m_ThisApplication.TransientGeometry.CreatePoint((center.X + fTubesheetThk),
                                                                                          center.Y,
                                                                                          center.Z);
                                    break;
                            }
                            InsertCylinder(oMDiA, Pos, fBackThkness, 0, fBackOD / 2, cylinder, true);
                        }
                        else
                        {
                            switch (cylinder.m_nOrientation)
                            {
                                case 1:
                                case 2:
                                    Pos = m_ThisApplication.TransientGeometry.CreatePoint((center.X),
                                                                                           (center.Y - fBackThkness),
                                                                                           (center.Z));
                                    break;
                                case 3:
                                case 4:
                                    Pos = m_ThisApplication.TransientGeometry.CreatePoint((center.X - fBackThkness),
                                                                                          center.Y,
                                                                                          center.Z);
                                    break;
                            }
                            InsertCylinder(oMDiA, Pos, fBackThkness, 0, fBackOD / 2, cylinder, true);
                        }
                    }
                }

                #region Draw based upon Circle
                float dx, dy;
                float teta = 0.087265f;//5°
                float deltaTeta = 0.174530f;// 10° = 2*pi/36
                
                idx = 0;

                // Draws 72 tubes on two circles of 36: idx 0–35 on fPatternRad and idx 36–71 on
                // 90% of it. Each tube is a cylinder with a 0.01 in wall, Length long, starting at
                // the tubesheet plane.
                for (; idx < 72; idx++)
                {
                    // At the second circle the radius shrinks once and the angle restarts, so the
                    // inner tubes sit at 0°, 10° … 350°.
                    if (idx == 36)
                    {
                        fPatternRad = fPatternRad * 0.9f;
                        teta = 0;
                    }

                    // dx lies across the shell axis and dy along Z. Example: radius 10 at idx 18
                    // gives 185°, so dx ≈ -0.87 and dy ≈ -9.96.
                    dx = fPatternRad * (float)Math.Sin(teta);
                    dy = fPatternRad * (float)Math.Cos(teta);

                    teta = teta + deltaTeta;
                    Pos = null;
                    switch (cylinder.m_nOrientation)
                    {
                        case 1:
                        case 2:
                            Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X + dx,
                                                                                          center.Y,
                                                                                          center.Z + dy);
                            break;
                        case 3:
                        case 4:
                            Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X,
                                                                                          center.Y + dx,
                                                                                          center.Z + dy);
                            break;
                    }
                    aSurfaceBody = InsertCylinder(oMDiA, Pos, Length, fTubeRad - 0.01f, fTubeRad, cylinder, true);
                    oSurfaceBodyCollection.Add(aSurfaceBody);

                    // U-bends are drawn only for type 0 without an immersion heater, on tubes
                    // 18–36 and 54–71. This is the half of each circle where dx is at most zero;
                    // the loop ends at 71.
                    if (nTubesheetType == 0 && (idx >= 18 && idx <= 36 || idx >= 54 && idx <= 72))
                    {
                        if (bImmersHeater == false)
                        {
                            Point pnt = null;
                            double dRadius = Math.Abs(dx);
                            switch (cylinder.m_nOrientation)
                            {
                                case 1:
                                case 2:
                                    // The bend sketch plane is created once, at idx 18, and reused
                                    // by all later bends. It is offset to the tube ends along Y
                                    // from the XZ base plane here, and along X from the YZ base
                                    // plane for orientations 3–4.
                                    if (idx == 18)
                                        aWorkPlane = oMDiA.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(oMDiA.ComponentDefinition.WorkPlanes[2], 
                                                                                                              (center.Y + Length) * IGlobalRenderer.InchtoCmMultiplier, 
                                                                                                              true);
                                    
                                    // The bend starts at the free end of the tube, Length past the
                                    // centre.
                                    pnt = m_ThisApplication.TransientGeometry.CreatePoint(center.X + dx, 
                                                                                          center.Y + Length, 
                                                                                          center.Z + dy);
                                    break;
                                case 3:
                                case 4:
                                    if (idx == 18)
                                        aWorkPlane = oMDiA.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(oMDiA.ComponentDefinition.WorkPlanes[1], 
                                                                                                              (center.X + Length) * IGlobalRenderer.InchtoCmMultiplier, 
                                                                                                              true);

                                    pnt = m_ThisApplication.TransientGeometry.CreatePoint(center.X + Length, 
                                                                                          center.Y + dx, 
                                                                                          center.Z + dy);
                                    break;
                            }
                            
                            // dRadius = |dx| is half the distance to the mirror tube at -dx. When
                            // it is not larger than the tube radius, no bend is made. Example:
                            // |dx| 0.87 with tube radius 0.375 gets a bend; the 0° and 180° tubes,
                            // with dx about 0, do not.
                            if (dRadius > fTubeRad)
                            {
                                aSurfaceBody = DrawUBend(oMDiA, pnt, cylinder, dRadius, fTubeRad, aWorkPlane);
                                oSurfaceBodyCollection.Add(aSurfaceBody);
                            }
                        }
                    }
                }
                #endregion

                //draw the covering sheet part to pipe heads at the end
                if (nTubesheetType > 0  && nTubesheetType <= 2)
                {
                    // Type 2 with floating data puts the floating tubesheet beyond the tube ends,
                    // starting at Length. Otherwise the main tubesheet's size is used and the
                    // sheet ends at Length. fTubesheetThk and fTubesheetRad are overwritten here
                    // and keep these values for the rest of the method.
                    if (nTubesheetType == 2 && pDoc.m_pTubesheetFloating != null)
                    {
                        fTubesheetThk = pDoc.m_pTubesheetFloating.m_fTubesheetThk;
                        fTubesheetRad = pDoc.m_pTubesheetFloating.m_fTubesheetOD / 2;

                        Pos = null;
                        switch (cylinder.m_nOrientation)
                        {
                            case 1:
                            case 2:
                                Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X,
                                                              center.Y + Length,
                                                              center.Z);
                                break;
                            case 3:
                            case 4:
                                Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X + Length,
                                                              center.Y,
                                                              center.Z);
                                break;
                        }
                        aSurfaceBody = InsertCylinder(oMDiA, Pos, fTubesheetThk, 0, fTubesheetRad, cylinder, true);
                        oSurfaceBodyCollection.Add(aSurfaceBody);
                    }
                    else
                    {
                        fTubesheetThk = pDoc.m_pTubesheet.m_fTubesheetThk;
                        fTubesheetRad = pDoc.m_pTubesheet.m_fTubesheetOD / 2;

                        Pos = null;
                        switch (cylinder.m_nOrientation)
                        {
                            case 1:
                            case 2:
                                Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X,
                                                              center.Y + Length - fTubesheetThk,
                                                              center.Z);

                                break;
                            case 3:
                            case 4:
                                Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X + Length - fTubesheetThk,
                                                              center.Y,
                                                              center.Z);
                                break;
                        }

                        aSurfaceBody = InsertCylinder(oMDiA, Pos, fTubesheetThk,0, fTubesheetRad, cylinder , true);
                        oSurfaceBodyCollection.Add(aSurfaceBody);
                    }
                    // Colours the far tubesheet just added, again through the last feature.
                    System.Drawing.Color oHeadRegColor = IGlobalRenderer.GetRegistrySetting().TubeSheetColor;
                    RenderStyle oHeadRenderStyle = IGlobalRenderer.GetRenderStyle(oMDiA, oHeadRegColor.R, oHeadRegColor.G, oHeadRegColor.B, "Tubesheet Color");
                    PartFeature oHeadPartFeat = oMDiA.ComponentDefinition.Features[oMDiA.ComponentDefinition.Features.Count];
                    oHeadPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oHeadRenderStyle);

                    // For a floating end (type 2) with floating tubesheet type 1 or 2 and
                    // floating-head data, a backing ring is drawn inside the tube span, ending at
                    // Length, with a radius of half the ring OD.
                    if (nTubesheetType == 2 && pDoc.m_pTubesheetFloating != null)
                    {
                        if (pDoc.m_pTubesheetFloating.m_nTubesheetType == 2 || pDoc.m_pTubesheetFloating.m_nTubesheetType == 1)
                        {
                            if ((object)pDoc.m_pFloatingHead != null)
                            {
                                fBackThkness = pDoc.m_pFloatingHead.m_fBackingRingThickness;
                                fBackID = pDoc.m_pFloatingHead.m_fBackingRingID;
                                fBackOD = pDoc.m_pFloatingHead.m_fBackingRingOD;
                                fBackRad = fBackID / 2;
                                fBackRad = fBackOD / 2;

                                Pos = null;
                                switch (cylinder.m_nOrientation)
                                {
                                    case 1:
                                    case 2:
                                        Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X,
                                                                                            center.Y + Length - fBackThkness,
                                                                                            center.Z);
                                        break;
                                    case 3:
                                    case 4:
                                        Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X + Length - fBackThkness,
                                                                                    center.Y,
                                                                                    center.Z);
                                        break;
                                }

                                aSurfaceBody = InsertCylinder(oMDiA, Pos, fBackThkness, 0, fBackRad, cylinder, true);
                                oSurfaceBodyCollection.Add(aSurfaceBody);

                                // Head type 2 with right-end gasket data adds a flange ring after
                                // the floating tubesheet and an elliptical head beyond it.
                                if (pDoc.m_pFloatingHead.m_nFloHeadType == 2 && (object)pDoc.m_pGasketRightEnd != null)
                                {
                                    float fFlangeThk, fFlangeID, fFlangeOD, fFlangeInnerRad, fFlangeRad, fHeadThk;
                                    fFlangeThk = pDoc.m_pFloatingHead.m_fFlangeThk;
                                    fFlangeID = pDoc.m_pGasketRightEnd.m_fFlangeID;
                                    fFlangeOD = pDoc.m_pGasketRightEnd.m_fFlangeOD;
                                    fFlangeInnerRad = fFlangeID / 2;
                                    fFlangeRad = fFlangeOD / 2;
                                    
                                    switch (cylinder.m_nOrientation)
                                    {
                                        case 1:
                                        case 2:
                                            Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X,
                                                                                                          center.Y + Length + fTubesheetThk,
                                                                                                          center.Z);
                                            break;
                                        case 3:
                                        case 4:
                                            Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X + Length + fTubesheetThk,
                                                                                                          center.Y,
                                                                                                          center.Z);
                                            break;
                                    }

                                    aSurfaceBody = InsertCylinder(oMDiA, Pos, fFlangeThk, fFlangeInnerRad, fFlangeRad, cylinder, true);
                                    oSurfaceBodyCollection.Add(aSurfaceBody);

                                    fHeadThk = pDoc.m_pFloatingHead.m_fHeadThickness;
                                    // Head position: tube end plus tubesheet thickness plus half
                                    // the flange thickness plus m_fHR. Example: Length 104,
                                    // tubesheet 2, flange 3 and m_fHR 4 give 111.5 in from the
                                    // centre.
                                    float fHeadLen = Length + fTubesheetThk + (fFlangeThk / 2) + pDoc.m_pFloatingHead.m_fHR;
                                    Pos = null;
                                    switch (cylinder.m_nOrientation)
                                    {
                                        case 1:
                                        case 2:
                                            Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X,
                                                                                                          center.Y + fHeadLen,
                                                                                                          center.Z);
                                            break;
                                        case 3:
                                        case 4:
                                            Pos = m_ThisApplication.TransientGeometry.CreatePoint(center.X + fHeadLen,
                                                                                                          center.Y,
                                                                                                          center.Z);
                                            break;
                                    }

                                    // The head bore is the flange inner radius plus 0.25. Factor 2
                                    // makes the depth half the outer radius, and orientation 4
                                    // sets the arc direction.
                                    aSurfaceBody = InsertHead(oMDiA, Pos, fFlangeInnerRad + 0.25f, 2, -1, fHeadThk, 4);
                                    oSurfaceBodyCollection.Add(aSurfaceBody);
                                }
                            }
                        }
                    }//end three Sheet Exchanger

                    if (nTubesheetType == 1)
                    {
                        
                        #region Drawing Expansion Joints in Floating Tubesheet
                        // The expansion joint is drawn only for type 1 with joint data. Its bodies
                        // join the collection so the final move carries them.
                        if ((object)pDoc.m_pTubesheetExpJt != null)
                        {
                            // The knuckle radius falls back from the outer to the inner knuckle
                            // radius, then to 0.25. linCyl becomes the gap between ridges and
                            // drawLen the ridge width; a knuckle of 1 gives 2 and 2.5.
                            float fKnRad = pDoc.m_pTubesheetExpJt.m_fKnuRadOut;
                            if (fKnRad <= 0.001f)
                                fKnRad = pDoc.m_pTubesheetExpJt.m_fKnuRadIn;

                            if (fKnRad <= 0.001f)
                                fKnRad = 0.25f;

                            float linCyl = 2 * fKnRad;
                            float drawLen = 1.25f * linCyl;

                            // Axial distance in inches between the joint and the tubesheet. Less
                            // one knuckle radius, it becomes the ridge start offset. Example: 8 ft
                            // and 5 ft give 36 in, so b1 = 35 with a knuckle of 1.
                            float dRange = Math.Abs(pDoc.m_pTubesheetExpJt.m_fDfrom * 12 - pDoc.m_pTubesheet.m_fDfrom * 12);

                            float a1 = 0, b1 = dRange - fKnRad, c1 = 0;
                            float a2 = 0, b2 = b1 + drawLen, c2 = 0;

                            // (n + 1) / 2 in integer arithmetic: 1 or 2 elements give one ridge, 3
                            // or 4 give two. A single ridge gets no gap, hence linCyl 0.
                            int nRidgeCount = (pDoc.m_pTubesheetExpJt.m_nNumElements + 1) / 2;
                            float dRidgeThk = pDoc.m_pTubesheetExpJt.m_fJtID;

                            if (nRidgeCount == 1)
                                linCyl = 0;

                            float shellrad = pDoc.m_pTubesheetExpJt.m_fKnuRadOut;
                            float fOuterRad, fInnerRad;
                            fInnerRad = fOuterRad = 0;
                            // Both radii are filled by reference from the first shell-side
                            // element. If fOuterRad comes back below 0.001, it becomes half the
                            // cylinder diameter and fInnerRad that plus the finished thickness.
                            // Only fInnerRad reaches the joint.
                            Global.GetOuterRadiusOfFirstorLastShellSideElement(pDoc, ref fInnerRad, ref fOuterRad, false);

                            if (fOuterRad < 0.001)
                            {
                                fOuterRad = 0.5f * cylinder.m_fInsideDiameter;
                                fInnerRad = fOuterRad + cylinder.m_fFinishedThkness;
                            }

                            // Type 1 takes knuckle size and ridge count from the thin-joint record
                            // when present, with a knuckle of at least 0.25 and a quarter of the
                            // pitch. Pitch 2 gives 0.5, so gap and width are both 1. Counts
                            // outside 1–12 become 1. Type 2 uses the joint OD for the outer arc,
                            // and a width of twice the inner knuckle plus the outer cylinder
                            // length when that is checked. Other types draw nothing.
                            switch (pDoc.m_pTubesheetMain.m_nExpJtType)
                            {
                                case 1:
                                    if (pDoc.m_pTubesheetThinJt != null)
                                    {
                                        fKnRad = Math.Max(pDoc.m_pTubesheetThinJt.m_fConPitch * 0.25f, 0.25f);
                                        nRidgeCount = pDoc.m_pTubesheetThinJt.m_NumConvolutions;

                                        drawLen = 2 * fKnRad;
                                        linCyl = drawLen;

                                        a1 = 0; b1 = dRange - fKnRad; c1 = 0; a2 = 0; b2 = b1 + drawLen; c2 = 0;
                                    }

                                    nRidgeCount = (nRidgeCount < 1) || (nRidgeCount > 12) ? 1 : nRidgeCount;
                                    ObjectCollection knuckleCollection = InsertPVExpJoint(oMDiA, center, cylinder
                                                                                   , nRidgeCount, a1, b1, c1, a2, b2, c2, fInnerRad, dRidgeThk / 2, fKnRad, shellrad
                                                                                   , linCyl, drawLen);

                                    foreach (object knuckle in knuckleCollection)
                                        oSurfaceBodyCollection.Add(knuckle);

                                    break;
                                case 2:
                                    dRidgeThk = pDoc.m_pTubesheetExpJt.m_fJtOd;
                                    if (linCyl <= 0.001f && nRidgeCount > 1)
                                    {
                                        linCyl = Math.Max(1, 2 * fKnRad);
                                    }

                                    if (pDoc.m_pTubesheetExpJt.m_bOuterCylChk)
                                        drawLen = (2 * pDoc.m_pTubesheetExpJt.m_fKnuRadIn) + pDoc.m_pTubesheetExpJt.m_fOuterCylLen;
                                    else
                                        drawLen = (2 * pDoc.m_pTubesheetExpJt.m_fKnuRadIn);

                                    knuckleCollection = InsertPVExpJoint(oMDiA, center, cylinder
                                                                                   , nRidgeCount, a1, b1, c1, a2, b2, c2, fInnerRad, dRidgeThk / 2, fKnRad, shellrad
                                                                                   , linCyl, drawLen);

                                    foreach (object knuckle in knuckleCollection)
                                        oSurfaceBodyCollection.Add(knuckle);
                                    break;
                            }

                            //update iProperties data
                            pDoc.m_pTubesheetExpJt.UpdateiProperties(pDoc.m_unit, pDoc.m_unitLabel);
                            // The joint's properties are written to the part even when its joint
                            // type drew nothing.
                            IGlobalRenderer.UpdateiPropertes(pDoc.m_pTubesheetExpJt.GetProperties(), oMDiA);
                            
                        }

                        #endregion
                    }
                }
                
                #endregion

                float xCord = 0;
                // Every collected body is moved together, as one feature, along the shell axis by
                // the tubesheet distance: feet × 12, then centimetres.
                MoveDefinition oMoveDefinition = oCompDef.Features.MoveFeatures.CreateMoveDefinition(oSurfaceBodyCollection);
                if (cylinder.m_nOrientation > 2)
                {
                    if (pDoc.m_pTubesheet.m_bDownTSVector)
                    {
                        xCord = pDoc.m_pTubesheet.m_fTubesheetThk;
                    }
                    oMoveDefinition.AddFreeDrag(pDoc.m_pTubesheet.m_fDfrom * 12 * IGlobalRenderer.InchtoCmMultiplier, 0, 0);
                }
                else
                {
                    float yCord = pDoc.m_pTubesheet.m_fDfrom * 12;
                    if (pDoc.m_pTubesheet.m_bDownTSVector)
                    {
                        // For orientations 1–2 with a downward vector, type 2 with tubesheet type
                        // 0 moves one more tubesheet thickness. fTubesheetThk holds what the
                        // far-end step last assigned, which is the floating sheet's thickness when
                        // that branch ran.
                        if (nTubesheetType == 2 && pDoc.m_pTubesheet.m_nTubesheetType == 0)
                        {
                            yCord += fTubesheetThk;
                        }
                    }
                    oMoveDefinition.AddFreeDrag(0, yCord * IGlobalRenderer.InchtoCmMultiplier, 0);
                }
                MoveFeature oMoveFeature = oCompDef.Features.MoveFeatures.Add(oMoveDefinition);

                // xCord is non-zero only when horizontal with a downward vector. It shifts a copy
                // of the centre used for the span recorded below, not the drawn geometry nor the
                // caller's centre.
                center = m_ThisApplication.TransientGeometry.CreatePoint(center.X + xCord, center.Y, center.Z);

                #region start and end coordinate for dimension
                // Unless the type is 1 or the tubesheet type is 0, Draw3D gets no extra length.
                // Otherwise the span is recorded for later cylinders: with centre 0, distance 5
                // ft, Length 102 and thickness 2, BL = 60 and TR = 160.
                if (nTubesheetType != 1 && pDoc.m_pTubesheet.m_nTubesheetType != 0)
                {
                    fTubesheetThk = 0;
                }
                else
                {
                    if (cylinder.m_nOrientation > 2)
                    {
                        fTubeSheetStartPositionBL = (float)(center.X + pDoc.m_pTubesheet.m_fDfrom * 12);
                        fTubeSheetStartPositionTR = (float)(center.X + Length + pDoc.m_pTubesheet.m_fDfrom * 12 - fTubesheetThk);
                    }
                    else
                    {
                        fTubeSheetStartPositionBL = (float)(center.Y + pDoc.m_pTubesheet.m_fDfrom * 12);
                        fTubeSheetStartPositionTR = (float)(center.Y + Length + pDoc.m_pTubesheet.m_fDfrom * 12 - fTubesheetThk);
                    }
                }
                #endregion

                #region Saving assembly

                // The resource string names both the subfolder and the default file stem.
                string strDefTubesheetAssembly = Resources.DetailTubesheetAssembly;

                string strTempFolderPath = IGlobalRenderer.GetTempFolderPath(pDoc.m_strFilename, false);

                //get detail description
                string strFileName = pDoc.m_pTubesheet.m_Description;

                // An empty description gets the default stem plus the shared IElement counter. The
                // counter is then incremented, so the next default name differs.
                if (strFileName.CompareTo("") == 0)
                {
                    strFileName = strDefTubesheetAssembly + "_" + IElement.index;
                    IElement.index++;
                }
                // Cleaned once here, so the display name, the dictionary value and the saved file
                // name all match.
                strFileName = IGlobalRenderer.CheckforValidFileName(strFileName);

                oMDiA.DisplayName = strFileName;                                          //this step is required to set the file name of the saved part
                oMDiA.SetThumbnailSaveOption(ThumbnailSaveOptionEnum.kActiveWindowOnSave, "");


                // Path: temp folder, then the resource-named subfolder, then the cleaned name with
                // .ipt.
                string strFileFullPath = strTempFolderPath + "\\" + strDefTubesheetAssembly + "\\" + strFileName + ".ipt";


                KeyValuePair<string, string> dicValue = new KeyValuePair<string, string>(Resources.DetailTubesheetAssembly, strFileName);
                pDoc.GetOccurrenceDictionary().Add(dicValue);                             //to make the $tall_Nomenclature as the key value which stores the name of IPT saved


                // Tubesheet and tube iProperties go into the part before it is saved, so the file
                // carries them.
                pDoc.m_pTubesheet.UpdateiProperties(pDoc.GetUnit(), pDoc.GetUnitLabel());
                IGlobalRenderer.UpdateiPropertes(pDoc.m_pTubesheet.GetProperties(), oMDiA);

                pDoc.m_pTube.UpdateiProperties(pDoc.GetUnit(), pDoc.GetUnitLabel());
                IGlobalRenderer.UpdateiPropertes(pDoc.m_pTube.GetProperties(), oMDiA);


                // The second argument true saves a copy to the full path.
                oMDiA.SaveAs(strFileFullPath, true);

                //clean up function to close the document
                oMDiA.Close(false);
                // Cleared so the finally block does not close the document a second time.
                oMDiA = null;

                #endregion
            }
            catch
            {
                // Logs with the tubesheet description. If the part is still open, the finally
                // block closes it.
                pDoc.GetLogHandler().WriteLog(cylinder.m_nType, 
                                              cylinder.m_strDesc, 
                                              Resources.DetailTubesheetAssembly, 
                                              pDoc.m_pTubesheet.m_Description);
            }
            finally
            {
                // An assembly part still open after an early return or a failure is closed unsaved.
                if (oMDiA != null)
                    oMDiA.Close(true);
            }
            #endregion
        }

        /// <summary>
        /// Adds a cylinder or tube of the given height starting at center (inches): along Y for
        /// orientations 1–2, along X for 3–4. IGlobalRenderer.CreateSolid turns it into a feature,
        /// and its first body is returned. An innerRadius above 0 hollows it; 0 gives a solid disc.
        /// Colouring is left to the caller.
        /// </summary>
        public SurfaceBody InsertCylinder(PartDocument oPartDoc, Point center, float height, float innerRadius, float outerRadius, Element cylinder, bool bIsTubesheetAssembly)
        {
            // Height exactly 0 returns null before any geometry is made.
            if (height == 0)
                return null;
            Inventor.Application ThisApplication = null;
            try
            {
                // The application the add-in was activated with; null before Activate.
                ThisApplication = IGlobalRenderer.GetApplication();
            }
            catch { }

            PartComponentDefinition oCompDef = null;
            oCompDef = oPartDoc.ComponentDefinition;
            TransientBRep oTransBREP = ThisApplication.TransientBRep;

            Point toolBottomPoint = null;
            Point toolTopPoint = null;
            SurfaceBody oCylinderSurfaceBody = null;
            SurfaceBody oJackSurfaceBody = null;

            switch (cylinder.m_nOrientation)
            {
                case 1:
                case 2:
                    toolBottomPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    toolTopPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + height) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;
                case 3:
                case 4:
                    toolBottomPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    toolTopPoint = ThisApplication.TransientGeometry.CreatePoint((center.X + height) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;
            }

            oCylinderSurfaceBody = oTransBREP.CreateSolidCylinderCone(toolBottomPoint,
                                                                             toolTopPoint,
                                                                             outerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             outerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             outerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                             Missing.Value);
            if (innerRadius > 0)
            {
                oJackSurfaceBody = ThisApplication.TransientBRep.CreateSolidCylinderCone(toolBottomPoint,
                                                                         toolTopPoint,
                                                                         innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                         innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                         innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                         Missing.Value);
                // The inner cylinder is subtracted from the outer body in place, so the outer body
                // becomes the tube handed to CreateSolid.
                oTransBREP.DoBoolean(oCylinderSurfaceBody, oJackSurfaceBody, BooleanTypeEnum.kBooleanTypeDifference);
            }


            // CreateSolid turns the transient body into a feature of the part; the first body of
            // that feature is returned.
            NonParametricBaseFeature oBaseFeat = IGlobalRenderer.CreateSolid(oPartDoc, oCylinderSurfaceBody);      

            return oBaseFeat.SurfaceBodies[1];
        }

        /// <summary>
        /// Draws a 180° tube bend on oWorkPlane. A circle of the tube radius at Ctr is revolved
        /// half a turn about an axis through the midpoint between Ctr and the point 2·bendRad
        /// further on. That point lies along X for orientations 1–2 and along Y for 3–4, so the
        /// bend ends on the mirror tube. Ctr is in inches, and the sketch uses two of its
        /// coordinates. Needs m_ThisApplication. Returns the new body.
        /// </summary>
        public SurfaceBody DrawUBend(PartDocument oPartDoc, Point Ctr, Element cylinder, double bendRad, float fTubeRadius, WorkPlane oWorkPlane)
        {
            double Cx = Ctr.X;
            double Cy = Ctr.Y;
            double Cz = Ctr.Z;
            double Dx = 0;
            double Dy = 0;
            double Dz = 0;
            double Ex = 0;
            double Ey = 0;
            double Ez = 0;

            PartComponentDefinition oCompDef = null;
            oCompDef = oPartDoc.ComponentDefinition;
            TransientBRep oTransBREP = m_ThisApplication.TransientBRep;

            PlanarSketch oPlanarSketch = null;
            oPlanarSketch = oCompDef.Sketches.Add(oWorkPlane, false);

            TransientGeometry transientGeometry = m_ThisApplication.TransientGeometry;

            SketchPoint oCenterSketchPoint = null;
            SketchPoint oEndSketchPoint = null;
            SketchPoint oMidPoint = null;

            switch (cylinder.m_nOrientation)
            {
                case 1:
                case 2:
                    Dx = Ctr.X + (2 * bendRad);
                    Dy = Ctr.Y;
                    Dz = Ctr.Z;

                    // E is the midpoint between the two tube ends. Example: Ctr.X 10 with bendRad
                    // 0.87 puts D at 11.74 and E at 10.87.
                    Ex = (Cx + Dx) / 2;
                    Ey = (Cy + Dy) / 2;
                    Ez = (Cz + Dz) / 2;

                    oCenterSketchPoint = oPlanarSketch.SketchPoints.Add(transientGeometry.CreatePoint2d(Ctr.X * IGlobalRenderer.InchtoCmMultiplier, Ctr.Z * IGlobalRenderer.InchtoCmMultiplier), true);
                    // The end point sits 2 in from E along the sketch's second coordinate. With E
                    // it defines the revolve axis; only its direction matters.
                    oEndSketchPoint = oPlanarSketch.SketchPoints.Add(transientGeometry.CreatePoint2d(Ex * IGlobalRenderer.InchtoCmMultiplier, (Ez + 2) * IGlobalRenderer.InchtoCmMultiplier), true);
                    oMidPoint = oPlanarSketch.SketchPoints.Add(transientGeometry.CreatePoint2d(Ex * IGlobalRenderer.InchtoCmMultiplier, Ez * IGlobalRenderer.InchtoCmMultiplier), true);

                    break;
                case 3:
                case 4:
                    Dx = Ctr.X;
                    Dy = Ctr.Y + (2 * bendRad);
                    Dz = Ctr.Z;

                    Ex = (Cx + Dx) / 2;
                    Ey = (Cy + Dy) / 2;
                    Ez = (Cz + Dz) / 2;

                    oCenterSketchPoint = oPlanarSketch.SketchPoints.Add(transientGeometry.CreatePoint2d(Ctr.Y * IGlobalRenderer.InchtoCmMultiplier, Ctr.Z * IGlobalRenderer.InchtoCmMultiplier), true);
                    oEndSketchPoint = oPlanarSketch.SketchPoints.Add(transientGeometry.CreatePoint2d(Ey * IGlobalRenderer.InchtoCmMultiplier, (Ez + 2) * IGlobalRenderer.InchtoCmMultiplier), true);
                    oMidPoint = oPlanarSketch.SketchPoints.Add(transientGeometry.CreatePoint2d(Ey * IGlobalRenderer.InchtoCmMultiplier, Ez * IGlobalRenderer.InchtoCmMultiplier), true);

                    break;
            }

            SketchCircle oSketchCircle = oPlanarSketch.SketchCircles.AddByCenterRadius(oCenterSketchPoint,fTubeRadius* IGlobalRenderer.InchtoCmMultiplier);
            SketchLine oAxis = oPlanarSketch.SketchLines.AddByTwoPoints(oMidPoint, oEndSketchPoint);

            // The tube circle is the closed loop the solid profile is built from; the axis line is
            // open.
            Inventor.Profile oPipeProfile = oPlanarSketch.Profiles.AddForSolid();

            PartFeatures oPartFeatures = oCompDef.Features;
            RevolveFeatures oRevolveFeatures = oPartFeatures.RevolveFeatures;
            // Half a turn (π) in the positive direction, as a new body, sweeps the circle from one
            // tube end to the other.
            RevolveFeature oRevolveFeature= oRevolveFeatures.AddByAngle(oPipeProfile,
                                                               oAxis,
                                                               Math.PI, PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                                                               PartFeatureOperationEnum.kNewBodyOperation);

            return oRevolveFeature.SurfaceBodies[1];
        }

        /// <summary>
        /// Draws NumberRidges convolution rings. Each is a profile of three circular arcs of radius
        /// rad joined by three lines, revolved a full turn about the Y work axis (orientations 1–2)
        /// or the X work axis (above 2). Ridges are widthRidge long and distBwRidges apart along
        /// the shell axis. dia1 and dia2 set the radial positions of the arcs. Each ridge gets the
        /// expansion-joint colour. Returns the bodies made, even after a failure.
        /// </summary>
        public ObjectCollection InsertPVExpJoint(PartDocument oPartDoc, Point Center, Element cylinder
                                          , int NumberRidges, float x1, float y1, float z1, float x2, float y2, float z2, float dia1, float dia2, float rad
                                          , float distToFirstRidge, float distBwRidges, float widthRidge)
        {
            float CordX1 = x1;
            float CordY1 = y1;
            float CordZ1 = z1;

            // Orientations 2 and 4 start one whole joint length earlier, so the ridges run back
            // from the given offset. Orientations 3 and 4 swap x1 and y1 so the axial offset goes
            // to X. Example: 3 ridges of width 2.5 with a gap of 2 shift by 3·2.5 + 2·2 = 11.5.
            switch (cylinder.m_nOrientation)
            {
                case 1:
                    break;
                case 2:
                    CordY1 -= ((NumberRidges * widthRidge) + ((NumberRidges - 1) * distBwRidges));
                    break;
                case 3:
                    CordX1 = y1;
                    CordY1 = x1;
                    CordZ1 = z1;
                    break;
                case 4:
                    CordX1 = y1;
                    CordY1 = x1;
                    CordZ1 = z1;

                    CordX1 -= (NumberRidges * widthRidge) + ((NumberRidges - 1) * distBwRidges);
                    break;
            }

            PartComponentDefinition oPartComponentDefinition = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            // All ridges are sketched on the XY base plane, which contains both the X and Y work
            // axes used for the revolves.
            PlanarSketch oPlanarSketch = oPartComponentDefinition.Sketches.Add(oPartComponentDefinition.WorkPlanes[3], false);

            TransientObjects transientObjects = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection oObjectCollection = transientObjects.CreateObjectCollection();

            TransientGeometry oTransGeo = null;
            oTransGeo = m_ThisApplication.TransientGeometry;

            Point ribCenter = null;
            UnitVector2d unitVecRight = null;
            UnitVector2d unitVecDown = null;
            UnitVector2d unitVecUp = null;

            SketchPoint oNewSketchPoint = null;
            SketchEllipticalArc ellipArc1 = null;
            SketchEllipticalArc ellipArc2 = null;
            SketchEllipticalArc ellipArc3 = null;

            SketchPoint centerTop = null;
            SketchPoint centerExp = null;
            SketchLine oNewSketchLine1 = null;
            SketchLine oNewSketchLine2 = null;
            SketchLine oNewSketchLine3 = null;
            Inventor.Profile ribProfile = null;
            PartFeatures oPartFeatures = null;
            RevolveFeatures oRevolveFeatures = null;
            RevolveFeature oRevolveFeature = null;

            // Fetched once, before the loop and outside the try.
            System.Drawing.Color oRegColor = IGlobalRenderer.GetRegistrySetting().expJointColor;
            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oRegColor.R, oRegColor.G, oRegColor.B, "Expansion Joint Color");

            try
            {

                for (int i = 0; i < NumberRidges; i++)
                {
                    /*
                     * 1-------------------4
                     *                    /  \
                     *                  |      |
                     *  |            /          2----------------3
                     *  |          |			|
                     *  ------------|         |
                     *              |          \              /       
                     *              |            |          | 
                     *              \              \     / / 
                     *                --------------------
                     */

                    ribCenter = m_ThisApplication.TransientGeometry.CreatePoint(Center.X + CordX1,
                                                Center.Y + CordY1,
                                                Center.Z + CordZ1);

                    // The three sketch points are the centres of two quarter arcs and one half
                    // arc. The unit vectors set each arc's start direction and are turned a
                    // quarter turn for orientations above 2, where the shell axis is X.
                    switch (cylinder.m_nOrientation)
                    {
                        case 1:
                        case 2:
                            unitVecRight = oTransGeo.CreateUnitVector2d(1, 0);
                            unitVecDown = oTransGeo.CreateUnitVector2d(0, 1);
                            unitVecUp = oTransGeo.CreateUnitVector2d(0, -1);

                            //start - bottom left
                            oNewSketchPoint = oPlanarSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((ribCenter.X - dia1 - rad) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                            (ribCenter.Y - rad) * IGlobalRenderer.InchtoCmMultiplier), true);

                            //center Expansion joint - bottom right
                            centerExp = oPlanarSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((ribCenter.X - dia2 + rad) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                (ribCenter.Y + rad) * IGlobalRenderer.InchtoCmMultiplier), true);

                            //center top
                            centerTop = oPlanarSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((ribCenter.X - dia1 - rad) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                    (ribCenter.Y + widthRidge + rad) * IGlobalRenderer.InchtoCmMultiplier), true);

                            break;
                        case 3:
                        case 4:
                            unitVecRight = oTransGeo.CreateUnitVector2d(0, -1);
                            unitVecDown = oTransGeo.CreateUnitVector2d(1, 0);
                            unitVecUp = oTransGeo.CreateUnitVector2d(-1, 0);


                            oNewSketchPoint = oPlanarSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((ribCenter.X - rad) * IGlobalRenderer.InchtoCmMultiplier,
                                                                          (ribCenter.Y + dia1 + rad) * IGlobalRenderer.InchtoCmMultiplier), true);
                            centerExp = oPlanarSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((ribCenter.X + rad) * IGlobalRenderer.InchtoCmMultiplier,
                                                                  (ribCenter.Y + dia2 - rad) * IGlobalRenderer.InchtoCmMultiplier), true);
                            centerTop = oPlanarSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((ribCenter.X + widthRidge + rad) * IGlobalRenderer.InchtoCmMultiplier,
                                                                      (ribCenter.Y + dia1 + rad) * IGlobalRenderer.InchtoCmMultiplier), true);

                            break;
                    }
                    ellipArc1 = oPlanarSketch.SketchEllipticalArcs.Add(oNewSketchPoint,
                                                       unitVecRight,
                                                       rad * IGlobalRenderer.InchtoCmMultiplier,
                                                       rad * IGlobalRenderer.InchtoCmMultiplier,
                                                       0,
                                                       Math.PI / 2);

                    ellipArc2 = oPlanarSketch.SketchEllipticalArcs.Add(centerExp,
                                                           unitVecDown,
                                                            rad * IGlobalRenderer.InchtoCmMultiplier,
                                                            rad * IGlobalRenderer.InchtoCmMultiplier,
                                                           0,
                                                           Math.PI);

                    ellipArc3 = oPlanarSketch.SketchEllipticalArcs.Add(centerTop,
                                                         unitVecUp,
                                                         rad * IGlobalRenderer.InchtoCmMultiplier,
                                                         rad * IGlobalRenderer.InchtoCmMultiplier,
                                                         0,
                                                         Math.PI / 2);

                    // The lines join arc ends, so the three arcs and three lines close into one
                    // profile.
                    oNewSketchLine1 = oPlanarSketch.SketchLines.AddByTwoPoints(ellipArc1.EndSketchPoint,ellipArc2.EndSketchPoint);
                    oNewSketchLine2 = oPlanarSketch.SketchLines.AddByTwoPoints(ellipArc2.StartSketchPoint, ellipArc3.StartSketchPoint);
                    oNewSketchLine3 = oPlanarSketch.SketchLines.AddByTwoPoints(ellipArc1.StartSketchPoint, ellipArc3.EndSketchPoint);
                    

                    ribProfile = oPlanarSketch.Profiles.AddForSolid();

                    oPartFeatures = oPartComponentDefinition.Features;
                    oRevolveFeatures = oPartFeatures.RevolveFeatures;
                    // A full-turn revolve as a new body, about the work axis that matches the
                    // shell axis.
                    if (cylinder.m_nOrientation > 2)
                        oRevolveFeature = oRevolveFeatures.AddByAngle(ribProfile,
                                                    oPartComponentDefinition.WorkAxes[1],
                                                    Math.PI * 2, PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                                                    PartFeatureOperationEnum.kNewBodyOperation);
                    else
                        oRevolveFeature = oRevolveFeatures.AddByAngle(ribProfile,
                                                    oPartComponentDefinition.WorkAxes[2],
                                                    Math.PI * 2, PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                                                    PartFeatureOperationEnum.kNewBodyOperation);

                    // Colours the revolve just added, the last feature in the part.
                    PartFeature oRibPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oRibPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                    // Advances to the next ridge by one width plus one gap.
                    switch (cylinder.m_nOrientation)
                    {
                        case 1:
                        case 2:
                            CordY1 += widthRidge + distBwRidges;
                            break;
                        case 3:
                        case 4:
                            CordX1 += widthRidge + distBwRidges;
                            break;
                    }
                    oObjectCollection.Add(oRevolveFeature.SurfaceBodies[1]);
                }

            }
            catch
            {
                // On failure the shared sketch is deleted, a message box is shown and the error is
                // logged against m_Active_Inp's tubesheet description. The bodies collected so far
                // are still returned.
                oPlanarSketch.Delete();
                MessageBox.Show("Unable to draw Expansion joint on cylinder..");
                m_Active_Inp.GetLogHandler().WriteLog(cylinder.m_nType, cylinder.m_strDesc, "Expansion Joint", m_Active_Inp.m_pTubesheet.m_Description);
            }
            return oObjectCollection;
        }

        /// <summary>
        /// Revolves a thick quarter-ellipse profile into a dished head. The profile is sketched on
        /// the XY base plane, so only center.X and center.Y are used. orientation 1–4 points the
        /// major axis along +X, -X, +Y or -Y; other values leave it null. The outer radius divided
        /// by headFactor gives the depth. The head gets the tubesheet colour, and its first body is
        /// returned.
        /// </summary>
        public SurfaceBody InsertHead(PartDocument oPartDoc, Point center, float radius, float headFactor, float radiusLimit, float thickness, int orientation)
        {
            double ang = Math.PI / 24;
            double height = 0;
            double dist;
            double Hd;

            float radiusTot = radius + thickness;
            // Only the last pass (i = 0, 0°) determines the height. For example, a total radius
            // of 10 and a factor of 2 give 10 / 2 = 5 in.
            for (int i = 12; i >= 0; i--)
            {
                double ang2 = i * ang;
                dist = radiusTot * Math.Sin(ang2);
                Hd = Math.Sqrt((radiusTot * radiusTot) - (dist * dist));

                height = 1 / headFactor * Hd;
            }

            Inventor.Application ThisApplication = IGlobalRenderer.GetApplication();
            PartComponentDefinition oComponentDefinition = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            TransientGeometry transGeom = ThisApplication.TransientGeometry;
            PlanarSketch oPlanarSketch = null;
            oPlanarSketch = oComponentDefinition.Sketches.Add(oComponentDefinition.WorkPlanes[3], false);
            UnitVector2d oUnitVec = null;

            SketchPoint tmpSketchPoint = null;
            tmpSketchPoint = oPlanarSketch.SketchPoints.Add(transGeom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                    center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
            switch(orientation)
            {
                case 1:
                    oUnitVec = transGeom.CreateUnitVector2d(1, 0);
                    break;
                case 2:
                    oUnitVec = transGeom.CreateUnitVector2d(-1, 0);
                    break;
                case 3:
                    oUnitVec = transGeom.CreateUnitVector2d(0, 1);
                    break;
                case 4:
                    oUnitVec = transGeom.CreateUnitVector2d(0, -1);
                    break;
            }

            // Outer arc: semi-axes radius plus thickness and height. Inner arc: radius and height
            // minus thickness. Both are quarter arcs from the same centre. Example: radius 10.25,
            // thickness 0.5 and factor 2 give 10.75 by 5.375 outside and 10.25 by 4.875 inside.
            SketchEllipticalArc lrgEllipArc = oPlanarSketch.SketchEllipticalArcs.Add(tmpSketchPoint,
                                                               oUnitVec,
                                                               (radius + thickness) * IGlobalRenderer.InchtoCmMultiplier,
                                                               height * IGlobalRenderer.InchtoCmMultiplier,
                                                               0,
                                                               Math.PI / 2);
            SketchEllipticalArc smallEllipArc = oPlanarSketch.SketchEllipticalArcs.Add(tmpSketchPoint,
                                                       oUnitVec,
                                                        radius * IGlobalRenderer.InchtoCmMultiplier,
                                                        (height - thickness) * IGlobalRenderer.InchtoCmMultiplier,
                                                       0,
                                                       Math.PI / 2);

            // The two lines close the gaps between the arcs at both ends. line2, joining the end
            // points, also serves as the revolve axis.
            SketchLine line1 = oPlanarSketch.SketchLines.AddByTwoPoints(lrgEllipArc.StartSketchPoint, smallEllipArc.StartSketchPoint);
            SketchLine line2 = oPlanarSketch.SketchLines.AddByTwoPoints(lrgEllipArc.EndSketchPoint, smallEllipArc.EndSketchPoint);

            Inventor.Profile oEllipProfile = oPlanarSketch.Profiles.AddForSolid();

            PartFeatures oPartFeatures = oComponentDefinition.Features;
            RevolveFeatures oRevolveFeatures = oPartFeatures.RevolveFeatures;
            RevolveFeature oRevolveFeature = oRevolveFeatures.AddByAngle(oEllipProfile,
                                                     line2,
                                                     Math.PI * 2, PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                                                     PartFeatureOperationEnum.kNewBodyOperation);

            System.Drawing.Color oRegColor = IGlobalRenderer.GetRegistrySetting().TubeSheetColor;
            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oRegColor.R, oRegColor.G, oRegColor.B, "Tubesheet Color");

            PartFeature oRibPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            oRibPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

            return oRevolveFeature.SurfaceBodies[1];
        }
        
        /// <summary>
        /// Adds an insulation ring from the wall's outside radius outward by the insulation
        /// thickness. It runs for the insulation height from center along the shell axis and is
        /// added to the part as a feature. A thickness of 0 or less asks the user whether to use a
        /// default; declining logs and returns. Every return is null. The cast to CCylinder runs
        /// before the try, so it is not covered by the logging catch.
        /// </summary>
        public override ObjectCollection DrawInsulation3D(PartDocument oPartDoc, Element pElement, Point center)
        {
            CCylinder cyli = (CCylinder)pElement;
            string strMsg;

            try
            {
                if (cyli.m_pInsulation != null)
                {
                    if (cyli.m_pInsulation.m_fThkness <= 0.0f)
                    {
                        strMsg = "Insulation Thickness for " + (cyli.m_strDesc == null || cyli.m_strDesc.Trim().Length <= 0 ? "Cylinder" : cyli.m_strDesc) + " is 0.";

                        // Yes writes the default into the element's own insulation record, so the
                        // record itself is changed, not just this drawing.
                        if (MessageBox.Show(strMsg + "\nDo you want to continue with default thickness = 0.1 inch?", "Insulation Thickness", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            cyli.m_pInsulation.m_fThkness = 0.010f;
                            strMsg = strMsg + " is 0. So drawn with default thickness 0.01";

                            m_Active_Inp.GetLogHandler().WriteLog("\t" + strMsg);
                        }
                        else
                        {
                            strMsg = strMsg + " You choosed to skip drawing with default thickness.";

                            m_Active_Inp.GetLogHandler().WriteLog("\t" + strMsg);
                            return null;
                        }
                    }

                    float fMetalThk = Math.Max(cyli.m_fFinishedThkness, cyli.m_fNominalThkness);
                    float fRadius;

                    // fRadius ends up holding the inside diameter: with the OD flag, two wall
                    // thicknesses are taken off the stored value.
                    if (cyli.m_bOD)
                        fRadius = cyli.m_fInsideDiameter - 2 * fMetalThk;
                    else
                        fRadius = cyli.m_fInsideDiameter;


                    // Adding the wall back gives the outside radius. Example: diameter 48 without
                    // the flag and a 0.5 wall give 24.5, and 2 in of insulation makes the outer
                    // radius 26.5.
                    float B_innerRadius = (fRadius + 2 * fMetalThk) / 2;
                    float B_outerRadius = B_innerRadius + cyli.m_pInsulation.m_fThkness;
                    // Insulation height in feet, converted to inches. It starts at center, with no
                    // axial offset.
                    float length = cyli.m_pInsulation.m_fHeight * 12;

                    Inventor.Application ThisApplication = IGlobalRenderer.GetApplication();
                    m_ThisApplication = ThisApplication;
                    PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                    Point toolBottomPoint = null;
                    Point toolTopPoint = null;

                    toolBottomPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    center.Z * IGlobalRenderer.InchtoCmMultiplier);

                    if (cyli.m_nOrientation > 2)
                        toolTopPoint = ThisApplication.TransientGeometry.CreatePoint((center.X + length) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                     center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                     center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    else
                        toolTopPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    (center.Y + length) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    center.Z * IGlobalRenderer.InchtoCmMultiplier);

                    // Insert_Cylinder colours the ring with the cylinder colour; the lines below
                    // override that with the insulation colour on the same, last, feature.
                    Insert_Cylinder(ThisApplication, oPartDoc, oCompDef, toolBottomPoint, toolTopPoint, B_outerRadius, B_innerRadius);

                    System.Drawing.Color oRegColor = IGlobalRenderer.GetRegistrySetting().InsulationColor;
                    RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oRegColor.R, oRegColor.G, oRegColor.B, "Insulation");

                    PartFeature oRibPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oRibPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                    // iProperties are written only when an input is stored.
                    if (m_Active_Inp != null)
                    {
                        cyli.m_pInsulation.UpdateiProperties(m_Active_Inp.m_unit, m_Active_Inp.m_unitLabel);
                        IGlobalRenderer.UpdateiPropertes(cyli.m_pInsulation.GetProperties(), oPartDoc);
                    }
                }
            }
            catch
            {
                // Logs the element type, description and insulation detail ID. Nothing is rethrown
                // and null is returned.
                m_Active_Inp.GetLogHandler().WriteLog(pElement.m_nType, cyli.m_strDesc, "Insulation", cyli.m_pInsulation.m_strDetailID);
            }

            return null;
        }

        /// <summary>
        /// Adds a frustum of the given height along the shell axis, with separate bottom and top
        /// outer radii. It is hollowed by an inner frustum when both inner radii are non-zero and
        /// added as a solid feature. With bIsTubesheetAssembly it takes the tubesheet colour.
        /// Returns the first body.
        /// </summary>
        public SurfaceBody InsertCone(PartDocument oPartDoc, Element pElement, Point center, float height, float B_innerRadius, float T_innerRadius, float B_outerRadius,float T_outerRadius, bool bIsTubesheetAssembly)
        {
            Inventor.Application ThisApplication = IGlobalRenderer.GetApplication();
            PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientBRep oTransBREP = ThisApplication.TransientBRep;

            Point toolBottomPoint = null;
            Point toolTopPoint = null;
            SurfaceBody oCylinderSurfaceBody = null;
            SurfaceBody oJackSurfaceBody = null;
      
            switch (pElement.m_nOrientation)
            {
                case 1:
                case 2:
                    toolBottomPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    toolTopPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + height) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;
                case 3:
                case 4:
                    toolBottomPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    toolTopPoint = ThisApplication.TransientGeometry.CreatePoint((center.X + height) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;
            }

            // The bottom major and minor radii are equal, so the cross-section is circular; the
            // top radius makes it taper.
            oCylinderSurfaceBody = oTransBREP.CreateSolidCylinderCone(toolBottomPoint, 
                                                                      toolTopPoint, 
                                                                      B_outerRadius * IGlobalRenderer.InchtoCmMultiplier, 
                                                                      B_outerRadius* IGlobalRenderer.InchtoCmMultiplier, 
                                                                      T_outerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                      Missing.Value);

            // If either inner radius is 0, the frustum stays solid.
            if (B_innerRadius!=0 && T_innerRadius != 0)
            {
                oJackSurfaceBody = oTransBREP.CreateSolidCylinderCone(toolBottomPoint,
                                                                      toolTopPoint,
                                                                      B_innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                      B_innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                                                                      T_innerRadius* IGlobalRenderer.InchtoCmMultiplier,
                                                                      Missing.Value);
                oTransBREP.DoBoolean(oCylinderSurfaceBody, oJackSurfaceBody, BooleanTypeEnum.kBooleanTypeDifference);
            }


            // CreateSolid adds the feature that the colouring below then finds as the last one.
            NonParametricBaseFeature oBaseFeat = IGlobalRenderer.CreateSolid(oPartDoc, oCylinderSurfaceBody);
        
            if (bIsTubesheetAssembly)
            {
                System.Drawing.Color oRegColor = IGlobalRenderer.GetRegistrySetting().TubeSheetColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oRegColor.R, oRegColor.G, oRegColor.B, "Tubesheet Color");

                PartFeature oRibPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oRibPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
            }
            
            return oBaseFeat.SurfaceBodies[1];
        }


        /// <summary>
        /// Adds a lining ring just inside the wall: its outer radius is the inside radius and its
        /// inner radius is that minus the lining thickness. It starts m_fDistance feet from center
        /// along the shell axis, runs m_fHeight feet, and gets the lining colour. Does nothing when
        /// the element has no lining.
        /// </summary>
        public override void DrawLining3D(PartDocument oPartDoc, Element pElement, Point center)
        {
            CCylinder cyli = (CCylinder)pElement;

            if ((object)cyli.m_pLining != null)
            {
                float length;
                float metalThk = Math.Max(cyli.m_fFinishedThkness, cyli.m_fNominalThkness);
                float iDia;

                // Example: diameter 48 without the OD flag and a 0.25 lining give a ring from
                // 23.75 to 24. With the flag and a 0.5 wall, the stored 48 becomes 47 and the ring
                // runs from 23.25 to 23.5.
                if (cyli.m_bOD)
                    iDia = cyli.m_fInsideDiameter - 2 * metalThk;
                else
                    iDia = cyli.m_fInsideDiameter;

                float innerRadius = iDia / 2;
                float outerRad = innerRadius - cyli.m_pLining.m_fThkness;
                length = cyli.m_pLining.m_fHeight * 12;

                float dist = cyli.m_pLining.m_fDistance * 12;   //convert to inch

                Inventor.Application ThisApplication = IGlobalRenderer.GetApplication();
                PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                Point toolBottomPoint = null;
                Point toolTopPoint = null;

                // The lining offset is added to both ends, so the ring spans dist to dist + length
                // from the centre.
                if (cyli.m_nOrientation > 2)
                {
                    toolBottomPoint = ThisApplication.TransientGeometry.CreatePoint((center.X + dist) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    toolTopPoint = ThisApplication.TransientGeometry.CreatePoint((center.X + length + dist) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                 center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                 center.Z * IGlobalRenderer.InchtoCmMultiplier);
                }
                else
                {
                    toolBottomPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    (center.Y + dist) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    toolTopPoint = ThisApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                (center.Y + length + dist) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                center.Z * IGlobalRenderer.InchtoCmMultiplier);
                }

                // Arguments follow Insert_Cylinder's outer-then-inner order: innerRadius is the
                // ring's outside and outerRad its inside. A lining at least as thick as the inside
                // radius leaves outerRad at or below 0, and the result is a solid rod.
                Insert_Cylinder(ThisApplication, oPartDoc, oCompDef, toolBottomPoint, toolTopPoint, innerRadius, outerRad);

                System.Drawing.Color oRegColor = IGlobalRenderer.GetRegistrySetting().LiningColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oRegColor.R, oRegColor.G, oRegColor.B, "Lining");

                // Overrides the cylinder colour that Insert_Cylinder applied with the lining
                // colour, on the same last feature.
                PartFeature oRibPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oRibPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
            } 
        }
        #endregion
    }
}
