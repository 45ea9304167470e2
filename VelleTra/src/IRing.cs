using System;
using System.Windows;
using System.Windows.Forms;
using GalveVio;
using Inventor;

namespace VelleTra
{
    /// <summary>
    /// This class draws one stiffening ring at a time into the given part document. Each solid is
    /// an Inventor cylinder from Insert_Cylinder, recoloured from the registry settings right after
    /// it is created.
    /// </summary>
    public class IRing : IDetail
    {
        #region Constructors
        public IRing()
        { }

        /// <summary>
        /// The finalizer does nothing and holds no resources.
        /// </summary>
        ~IRing()
        {
        }
        
        #endregion

        #region Functions
        /// <summary>
        /// innerRadius and outerRadius are radii in the same units as center. The result is a
        /// single cylinder whose axial width is the ring thickness.
        /// </summary>
        public void DrawBarRing3D(ref Inventor.Point center,CInput pDoc, Inventor.PartDocument oPartDoc, CDetail pDetail, 
         Element pParent, float innerRadius, float outerRadius)
        {
            string inDetail = "";
            CRing pRing = null;
            
            // the thickness has been set prior to entering this function
            try
            {
                // These tests use exact type equality, so a subclass of these ring types is not
                // matched and the method returns without drawing.
                if (pDetail.GetType() == typeof(CBarRing))
                {
                    pRing = (CBarRing)pDetail;
                    inDetail += "Bar Ring";
                }
                else if (pDetail.GetType() == typeof(CSectionRing))
                {
                    pRing = (CSectionRing)pDetail;
                    inDetail += "Section Ring";
                }
                else if (pDetail.GetType() == typeof(CBarBSRing))
                {
                    pRing = (CBarBSRing)pDetail;
                    inDetail += "Bar BS Ring";
                }
                else if (pDetail.GetType() == typeof(CSectionBSRing))
                {
                    pRing = (CSectionBSRing)pDetail;
                    inDetail += "Section BS Ring";
                }

                if (pRing == null)
                    return;
                // CBarring or CSection BarRing or CSectionBar BS ring

                Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
                Inventor.Point start = null;
                Inventor.Point end = null;

                // The ring distance is scaled by 12 into the same units as center. Half the
                // thickness is then subtracted so the bar is centred on that position. Example:
                // distance 2 and thickness 1 give x = 23.5, so the bar spans 23.5 to 24.5.
                float x = (pRing.m_fDistance * 12) - pRing.m_fThkness / 2;
                float y = pRing.m_fThkness;

                float deltaAdjustX = 0F; // extra movement
                float deltaAdjustY = 0F;
                float deltaAdjustZ = 0F;
                // The parent may add an offset on any axis. It is applied to both the start and
                // end points, so it moves the ring without changing its length.
                pRing.GetExtraDeltaAdjustment(pParent, ref deltaAdjustX, ref deltaAdjustY, ref deltaAdjustZ);

                /*
                 * In inventor 
                 * example : X = 0, Y = 0, Z = depth
                 * means that the X width is 0, but the height is infinite
                 * so basically the structure disappears 
                 * Constraints : X = 1e-10 to more, Y = 1e-10 to more
                 * 
                 * In Inventor, when struture is created in STU, structure is shown 
                 * in invertor with STU orientation -90 degree in Z axis. 
                 */
                switch (pParent.m_nOrientation)
                {
                    case 1: // horizontal, placed along Y axis
                    case 2:
                        start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaAdjustX) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + x + deltaAdjustY) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + deltaAdjustZ) * IGlobalRenderer.InchtoCmMultiplier);
                        end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaAdjustX) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + x + y + deltaAdjustY) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + deltaAdjustZ) * IGlobalRenderer.InchtoCmMultiplier);
                        break;

                    case 3:  // vertical, placed across X axis
                    case 4:
                        start = oInvApp.TransientGeometry.CreatePoint((center.X + x + deltaAdjustX) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaAdjustY) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + deltaAdjustZ) * IGlobalRenderer.InchtoCmMultiplier);
                        end = oInvApp.TransientGeometry.CreatePoint((center.X + x + y + deltaAdjustX) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaAdjustY) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + deltaAdjustZ) * IGlobalRenderer.InchtoCmMultiplier);
                        break;

                    default:
                        // exception - it was not a valid value
                        break;
                }//end switch

                // Insert_Cylinder takes the outer radius before the inner radius. Every call in
                // this file follows that order.
                IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, outerRadius, innerRadius);

                /* Set piece color */
                System.Drawing.Color rColor = IGlobalRenderer.GetRegistrySetting().BarRingColor;
                RenderStyle oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Bar Ring");

                /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
                PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                // last in collection
                oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);
            }
            catch
            {
                // Any failure, including a style or feature lookup failure, is only logged under
                // the ring type and ID and is not rethrown. pRing is non-null here because the
                // null case returned before the try.
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, inDetail, pRing.m_strDetailID);
                
            }
           
        }

        //---***Section ring***-- 
        public void DrawSectionRing3D(ref Inventor.Point center,CInput pDoc, Inventor.PartDocument oPartDoc, CDetail pDetail, 
            Element pParent, float ringDistance, string sectionID,int nRingDatabase, int nRingLocation)
        {
            string inDetail = "";
            CRing pRing = null;
            if (pDetail.GetType() == typeof(CSectionRing))
            {
                pRing = (CSectionRing)pDetail;
                inDetail += "Section Ring";
            }
            if (pDetail.GetType() == typeof(CSectionBSRing))
            {
                pRing = (CSectionBSRing)pDetail;
                inDetail += "Section Ring BS";
            }
            
            if (pRing == null) return;
            
            // The location must be stored before an Insert method runs, since each one reads
            // m_nRingLocation from the ring to choose inside or outside placement.
            pRing.m_nRingLocation = nRingLocation;
            
            float dia;
            if (pParent.GetType() == typeof(CCone))
            {
                CCone pCone = (CCone)pParent;
                // ConeDiameter is evaluated at the ring's distance, so a cone ring follows the
                // local diameter. Halving it makes dia a radius, which matches the cylinder branch
                // below.
                dia = pCone.ConeDiameter(pRing.m_fDistance) / 2;
            }
            else
            {
                // This is the radius to the outside of the shell: (ID + 2*thickness)/2. Example:
                // 60 and 0.5 give 30.5.
                dia = (pParent.m_fInsideDiameter + pParent.m_fFinishedThkness * 2) / 2;
            }
            pRing.m_orientation = pParent.m_nOrientation;

            // 28 slots are allocated for the table lookup. The shift below only touches indices 0
            // through 26.
            float[] shapeData = new float[28]; // 25 dimensions and some control
            Global.GetShapeDimArray(nRingDatabase, sectionID, ref shapeData);

            // The subtype is read from index 21 before the shift below. After the shift, index 21
            // holds what was at index 22.
            int subType = (int)shapeData[21];
            // remove the type, since we are done
            for (int nIndex = 0; nIndex < 26; nIndex++)
                shapeData[nIndex] = shapeData[nIndex + 1];

            // The subtype must be 1 to 6 and a section ID must be given. Anything else, including
            // a table lookup that left a zero subtype, falls through to a plain bar ring.
            if (subType > 0 && subType < 7 && sectionID.Length > 0)
            {
                //insert the shape

                if (subType == 1) // Ibeam
                {
                    try
                    {
                                InsertIBeam(ref center, oPartDoc, pDetail, pParent, shapeData);
                    }
                    catch
                    {
                        inDetail += " IBeam";
                        // Each shape has its own catch, so a failed shape is logged with its name
                        // and the remaining work in this call still finishes.
                        pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, inDetail, pRing.m_strDetailID);
                    }
                    
                }
                else if (subType == 2) // Channel
                {
                    try
                    {
                                 InsertChannel(ref center, oPartDoc, pDetail, pParent, shapeData);
                    }
                    catch
                    {
                        inDetail += " Channel";
                        pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, inDetail, pRing.m_strDetailID);
                    }
                    

                }
                else if (subType == 3) // Tee
                {
                    try
                    {
                           InsertTee(ref center, oPartDoc, pDetail, pParent, shapeData);
                    }
                    catch
                    {
                        inDetail += " Tee";
                        pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, inDetail, pRing.m_strDetailID);
                    }
                    

                }
                else if (subType == 4) // Single Angle
                {
                    try
                    {
                        InsertAngle(ref center, oPartDoc, pDetail, pParent, shapeData);
                    }
                    catch
                    {
                        inDetail += " Single Angle";
                        pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, inDetail, pRing.m_strDetailID);
                    }
                    

                }
                else if (subType == 5) // Double Angle
                {
                    try
                    {
                     InsertDAngle(ref center, oPartDoc, pDetail, pParent, shapeData);
                    }
                    catch
                    {
                        inDetail += " Double Angle";
                        pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, inDetail, pRing.m_strDetailID);
                    }
                    

                }
                else if (subType == 6) // Circular
                {
                   
                }

            }
            else // no insertable shape
            {
                // dia is already a radius here, so it becomes the inner radius and the outer
                // radius is 6 larger. Example: inside diameter 60 and thickness 0.5 give dia =
                // 30.5, with radii 30.5 to 36.5.
                float outerD = dia + 6;
                // This writes a thickness of 1 onto the ring detail itself, because DrawBarRing3D
                // reads m_fThkness for the axial width. The value stays on the detail after this
                // call.
                pRing.m_fThkness = 1;

                DrawBarRing3D(ref center,pDoc, oPartDoc, pDetail, pParent, dia, (float)outerD);
            }
        }

        //---***Insert Tee***---
        public void InsertTee(ref Inventor.Point center, Inventor.PartDocument oPartDoc, 
            CDetail pDetail, Element pParent, float[] values)
        {
            CRing pRing = null;
            
            if (pDetail.GetType() == typeof(CSectionRing))
            {
                pRing = (CSectionRing)pDetail;
            }
            if (pDetail.GetType() == typeof(CSectionBSRing))
            {
                pRing = (CSectionBSRing)pDetail;
            }

            float x = 0.0F;
            float y = 0.0F;
            float z = 0.0F;

            float dia = 0.0F;

            if (pParent.GetType() == typeof(CCylinder))
                dia = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
            else if (pParent.GetType() == typeof(CCone))
            {
                CCone pCone = (CCone)pParent;
                dia = pCone.ConeDiameter(pRing.m_fDistance) + 2 * pParent.m_fFinishedThkness;
            }
            // When the shell is dimensioned on the OD, the thickness added above is removed again.
            // The ring then starts from the stated diameter.
            if (pParent.m_bOD)
            {
                dia -= 2 * pParent.m_fFinishedThkness;
            }

            // dia is a full diameter here. On the inside it is reduced by the outstand and twice
            // the shell thickness, so the tee sits inside the shell.
            if (pRing.m_nRingLocation == 0) // inside the shell
            {
                dia = dia - values[0] - 2 * pParent.m_fFinishedThkness;
                // Values are diameters and are halved at Insert_Cylinder. Example outside, with
                // dia 60, values[0] = 4 and values[3] = 0.5: x = y = 63.5 and z = 64. The first
                // cylinder has radii 31.75 to 30 and length values[1]. The second has radii 32 to
                // 31.75 and length values[2].
                x = dia + values[0];
                y = dia - values[3];
                z = y + values[3];
            }
            else
            {
                x = dia + values[0] - values[3];
                y = x;
                z = y + values[3];
            }
           
            float deltaY = pRing.m_fDistance * 12;
            // This centres the values[2]-long piece on the values[1]-long piece. Example: deltaY
            // 24, values[1] 6 and values[2] 4 give deltaX = 25.
            float deltaX = deltaY + values[1] / 2 - values[2] / 2;


            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            Inventor.Point start = null;
            Inventor.Point end = null;

            /*
             * In inventor 
             * example : X = 0, Y = 0, Z = depth
             * means that the X width is 0, but the height is infinite
             * so basically the structure disappears 
             * Constraints : X = 1e-10 to more, Y = 1e-10 to more
             * 
             * In Inventor, when structure is created in STU, structure is shown 
             * in invertor with STU orientation -90 degree in Z axis. 
             */
            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY + values[1]) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY + values[1]) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            // The radii are half of the diameters computed above. The outer radius comes first.
            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, x / 2, dia / 2);

            /* Set piece color */
            System.Drawing.Color rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            RenderStyle oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);

            //------------------------------------

            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaX + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaX + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, z / 2, y / 2);

            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);
        }

        //---***Insert I-Beam***--- 
        public void InsertIBeam(ref Inventor.Point center, Inventor.PartDocument oPartDoc, CDetail pDetail, 
            Element pParent, float[] values)
        {
            CRing pRing = null;
            if (pDetail.GetType() == typeof(CSectionRing))
            {
                pRing = (CSectionRing)pDetail;
            }
            if (pDetail.GetType() == typeof(CSectionBSRing))
            {
                pRing = (CSectionBSRing)pDetail;
            }

            float x = 0.0F;
            float y = 0.0F;
            float z = 0.0F;
            float w = 0.0F;
            float v = 0.0F;

            float dia = 0.0F;
            if (pParent.GetType() == typeof(CCylinder))
                dia = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
            else if (pParent.GetType() == typeof(CCone)) 
            {
                CCone pCone = (CCone)pParent;
                dia = pCone.ConeDiameter(pRing.m_fDistance) + 2 * pParent.m_fFinishedThkness;
            }
            if (pParent.m_bOD)
            {
                dia -= 2 * pParent.m_fFinishedThkness;
            }

            if (pRing.m_nRingLocation == 0) // inside the shell
            {
                dia = dia - values[0] - 2 * pParent.m_fFinishedThkness;
                // There are three diameter bands: dia to y for the inner flange, z to x for the
                // web, and w to v for the outer flange. Example with dia 60, values[0] 10 and
                // values[3] 0.5: 60–60.5, 60.5–69.5 and 69.5–70. These are halved when drawn.
                y = dia + values[3];
                z = y;
                x = z + values[0] - values[3] * 2;
                w = x;
                v = w + values[3];
            }
            else
            {
                y = dia + values[3];
                z = y;
                x = z + values[0] - values[3] * 2;
                w = x;
                v = w + values[3];
            }

            // Both offsets centre their pieces on the ring position. The values[2] pieces start
            // half their length before it, and deltaX centres the values[1] web on them. Example:
            // position 24, values[2] 8 and values[1] 2 give deltaY 20 and deltaX 23.
            float deltaY = pRing.m_fDistance * 12 - values[2] / 2;
            float deltaX = deltaY + values[2] / 2 - values[1] / 2;


            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            Inventor.Point start = null;
            Inventor.Point end = null;

            /*  In inventor 
             * example : X = 0, Y = 0, Z = depth
             * means that the X width is 0, but the height is infinite
             * so basically the structure disappears 
             * Constraints : X = 1e-10 to more, Y = 1e-10 to more
             * 
             * In Inventor, when structure is created in STU, structure is shown 
             * in invertor with STU orientation -90 degree in Z axis. 
             */
            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            // The inner flange is drawn first, then the web, then the outer flange. Each one is
            // styled right after it is created, because the style lookup takes the last feature.
            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, y / 2, dia / 2);

            /* Set piece color */
            System.Drawing.Color rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            RenderStyle oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);

            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaX + values[1]) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaX + values[1]) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, x / 2, z / 2);

            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);


            // The outer flange reuses the same axial span as the inner flange.
            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, v / 2, w / 2);

            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);
        }

        //---***Insert Channel***---
        public void InsertChannel(ref Inventor.Point center, Inventor.PartDocument oPartDoc, 
            CDetail pDetail, Element pParent, float[] values)
        {
            CRing pRing = null;
            if (pDetail.GetType() == typeof(CSectionRing))
            {
                pRing = (CSectionRing)pDetail;
            }
            if (pDetail.GetType() == typeof(CSectionBSRing))
            {
                pRing = (CSectionBSRing)pDetail;
            }
            float x = 0.0F;
            float y = 0.0F;
            float z = 0.0F;
            float w = 0.0F;
            float v = 0.0F;

            float dia = 0.0F;
            if (pParent.GetType() == typeof(CCylinder))
                dia = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
            else if (pParent.GetType() == typeof(CCone)) 
            {
                CCone pCone = (CCone)pParent;
                dia = pCone.ConeDiameter(pRing.m_fDistance) + 2 * pParent.m_fFinishedThkness;
            }
            if (pParent.m_bOD)
            {
                dia -= 2 * pParent.m_fFinishedThkness;
            }

            // The diameter bands are the same as for the I-beam. The pieces are not centred,
            // though: all three start at deltaY, so the channel is flush on one side of the ring
            // position.
            if (pRing.m_nRingLocation == 0) // inside the shell
            {
                dia = dia - values[0] - 2 * pParent.m_fFinishedThkness;
                y = dia + values[3];
                z = y;
                x = z + values[0] - values[3] * 2;
                w = x;
                v = w + values[3];
            }
            else
            {
                y = dia + values[3];
                z = y;
                x = z + values[0] - values[3] * 2;
                w = x;
                v = w + values[3];
            }

            float deltaY = pRing.m_fDistance * 12;
           

            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            Inventor.Point start = null;
            Inventor.Point end = null;

            /*
             * In inventor 
             * example : X = 0, Y = 0, Z = depth
             * means that the X width is 0, but the height is infinite
             * so basically the structure disappears 
             * Constraints : X = 1e-10 to more, Y = 1e-10 to more
             * 
             * In Inventor, when structure is created in STU, structure is shown 
             * in invertor with STU orientation -90 degree in Z axis. 
             */
            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, y / 2, dia / 2);

            /* Set piece color */
            System.Drawing.Color rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            RenderStyle oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);

            // The web is values[1] long from the same start, while the flanges are values[2] long.
            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY + values[1]) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY + values[1]) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, x / 2, z / 2);

            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);

            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY + values[2]) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, v / 2, w / 2);

            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);
        }

        //---***Insert Angle***---
        public void InsertAngle(ref Inventor.Point center, Inventor.PartDocument oPartDoc, 
            CDetail pDetail, Element pParent, float[] values)
        {
            CRing pRing = null;
            if (pDetail.GetType() == typeof(CSectionRing))
            {
                pRing = (CSectionRing)pDetail;
            }
            if (pDetail.GetType() == typeof(CSectionBSRing))
            {
                pRing = (CSectionBSRing)pDetail;
            }

            float dia = 0.0F;  
            if (pParent.GetType() == typeof(CCylinder))
                dia = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
            else if (pParent.GetType() == typeof(CCone)) 
            {
                CCone pCone = (CCone)pParent;
                dia = pCone.ConeDiameter(pRing.m_fDistance) + 2 * pParent.m_fFinishedThkness;
            }
            if (pParent.m_bOD)
            {
                dia -= 2 * pParent.m_fFinishedThkness;
            }
         
            
            float deltaY = pRing.m_fDistance * 12 ;
            if (pRing.m_nRingLocation == 0) // inside the shell
            {
                // For the inside case the diameter is reduced by twice the leg plus twice the
                // shell thickness. The resulting x is then the inner radius of the leg.
                dia = dia - values[0] * 2  - 2 * pParent.m_fFinishedThkness;

            }

            // Here dia is halved once, so x, y, z and w are already radii and are passed to
            // Insert_Cylinder without halving. Example outside with dia 60 and values[0] 4: x = 30
            // and y = 34.
            float x = dia / 2;
            float y = x + values[0];
            float z = 0;
            float w = 0;

            if (pRing.m_nRingLocation == 0) // inside the shell
            {
                // The second piece is values[5] thick radially. On the inside it runs from x to
                // x + values[5]. On the outside it runs from y - values[5] to y.
                z = x;
                w = x + values[5];

            }
            else
            {
                z = y - values[5];
                w = y;
            }

            // The radial leg ends at deltaY + values[2] and is values[1] long. Example: deltaY 24,
            // values[2] 4 and values[1] 0.5 give 27.5 to 28.
            float deltaX = deltaY + values[2] - values[1];
            float endX = deltaX + values[1];


            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            Inventor.Point start = null;
            Inventor.Point end = null;

            /*
             * In inventor 
             * example : X = 0, Y = 0, Z = depth
             * means that the X width is 0, but the height is infinite
             * so basically the structure disappears 
             * Constraints : X = 1e-10 to more, Y = 1e-10 to more
             * 
             * In Inventor, when structure is created in STU, structure is shown 
             * in invertor with STU orientation -90 degree in Z axis. 
             */
            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, y, x);



            /* Set piece color */
            System.Drawing.Color rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            RenderStyle oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);
            //------------------------------------
            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    // The second piece spans from the ring position to the same end as the leg,
                    // which gives the angle its L shape.
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, w, z);

            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);
        }

        //---***Insert Double Angle***---
        public void InsertDAngle(ref Inventor.Point center, Inventor.PartDocument oPartDoc, 
            CDetail pDetail, Element pParent, float[] values)
        {
            CRing pRing = null;
            if (pDetail.GetType() == typeof(CSectionRing))
            {
                pRing = (CSectionRing)pDetail;
            }
            if (pDetail.GetType() == typeof(CSectionBSRing))
            {
                pRing = (CSectionBSRing)pDetail;
            }

            float dia = 0.0F;

            if (pParent.GetType() == typeof(CCylinder))
                dia = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
            else if (pParent.GetType() == typeof(CCone)) 
            {
                CCone pCone = (CCone)pParent;
                dia = pCone.ConeDiameter(pRing.m_fDistance) + 2 * pParent.m_fFinishedThkness;
            }
            if (pParent.m_bOD)
            {
                dia -= 2 * pParent.m_fFinishedThkness;
            }

            // radius is computed here but is not read anywhere below in this method.
            float radius = dia + values[5];

            float deltaY = pRing.m_fDistance * 12;

            // The double angle has no inside/outside branch. m_nRingLocation is not read in this
            // method, so it is always placed from the outer diameter.
            float x = dia / 2;
            float y = x + values[0];
            float z = y;
            // The 0.25 radial depth of this piece matches its axial length in the pieces below.
            float w = y - 0.25F;

            float deltaX = deltaY + values[2];
            float endX = deltaX;
            // At this point endX still equals deltaX, so 0.25 is always added and this first piece
            // spans exactly 0.25 along the axis. Example: deltaY = 24 and values[2] = 3 give
            // deltaX = 27 and endX = 27.25.
            if (endX == deltaX)
            {
                endX += 0.25F;
            }

            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            Inventor.Point start = null;
            Inventor.Point end = null;

            /*
             * In inventor 
             * example : X = 0, Y = 0, Z = depth
             * means that the X width is 0, but the height is infinite
             * so basically the structure disappears 
             * Constraints : X = 1e-10 to more, Y = 1e-10 to more
             * 
             * In Inventor, when structure is created in STU, structure is shown 
             * in invertor with STU orientation -90 degree in Z axis. 
             */
            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, y, x);

            /* Set piece color */
            System.Drawing.Color rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            RenderStyle oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);

            ////-------------------------------------

            float adjust = 0.625F;

            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    // This is the same 0.25-long piece as the one above, shifted 0.625 further
                    // along the axis. The radii are unchanged.
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + (deltaX + adjust)) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + (endX + adjust)) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + (deltaX + adjust)) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + (endX + adjust)) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, y, x);

            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);

            /////--------------------------------------

            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            // This piece runs from deltaY to endX. Its outer radius z equals y, and its inner
            // radius w is 0.25 smaller.
            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, z, w);

            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);

            /////-----------------------------------

            deltaY += Math.Abs(deltaY - endX) + (float)0.3125;
            deltaX = deltaY + values[2] - values[1];
            endX = deltaX + values[1];
            // The 0.3125 fallback only applies when values[1] is zero. Without it the piece would
            // have zero length.
            if (endX == deltaX)
            {
                endX += 0.3125F;
            }

            switch (pParent.m_nOrientation)
            {
                case 1: // horizontal, placed along Y axis
                case 2:
                    start = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

                case 3: // vertical, placed across X axis
                case 4:
                    start = oInvApp.TransientGeometry.CreatePoint((center.X + deltaY) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    end = oInvApp.TransientGeometry.CreatePoint((center.X + endX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;

            }//end switch

            IGlobalRenderer.Insert_Cylinder(oPartDoc, start, end, z, w);
            /* Set piece color */
            rColor = IGlobalRenderer.GetRegistrySetting().StructuralRingsColor;
            oRStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, rColor.R, rColor.G, rColor.B, "Structural Rings");

            /* As render style is already exsisting, get the last feature added which is CUT, and set render style using it (feature) */
            oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            // last in collection
            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRStyle);
        }
        #endregion
    }
}
