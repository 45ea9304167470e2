/*
 * Builds a 3D saddle support under a vessel shell in an Inventor part as a series of joined
 * extrusions: a curved wear pad on the shell, a set of ribs, a web whose top follows the shell
 * arc, and a flat base plate. Draw3D works out each piece in inches from the CSaddle detail and
 * the parent element. It sketches a closed profile on a plane offset from the part's first work
 * plane and extrudes it with a join. InsertRib does the same for one rib. Each piece has its own
 * try block, so a failure there hides that sketch, warns, logs and moves on to the next piece.
 */
using System;
using Inventor;
using System.Windows.Forms;
using System.Drawing;
using GalveVio;
using Application = Inventor.Application;
using Point = Inventor.Point;

namespace VelleTra
{
    public class ISaddle : IDetail
    {
        public ISaddle()
        {
        }//End of function

        ~ISaddle()
        {
        }

        /// <summary>
        /// Adds features to oPartDoc and returns null. Geometry is computed in inches relative to
        /// center and multiplied by IGlobalRenderer.InchtoCmMultiplier only when it is handed to
        /// Inventor.
        /// </summary>
        public override ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc,
                                            Element pParent, CDetail pDetail, IElement IParent)
        {
            Application oInvApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry oTG = oInvApp.TransientGeometry;
            CSaddle oSaddle = (CSaddle)pDetail;

            float vesselInsideRadius = 0.5f * pParent.GetInsideDiameter();
            float vesselOutsideRadius = 0.5f * pParent.GetOutsideDiameter();

            // This call may replace the outside radius at the saddle's distance. The wear pad
            // arcs, rib tops and web arc all derive from the value it leaves.
            Global.ComputeOuterRadiusAtShellBand(pDoc, pDetail.m_fDistance, ref vesselOutsideRadius, pParent);

            float plateLength = Math.Max(oSaddle.m_fPlateWidth, oSaddle.m_fWidth);
            // The wear pad spans the larger of the two contact angles, centred on 180 degrees. For
            // example, contact angles of 120 and 130 give a span from 115 to 245 degrees.
            float startAngle = 180.0f - Math.Max(oSaddle.m_fContactAngle, oSaddle.m_fPlateContactAngle) / 2.0f;
            float endAngle = 180.0f + Math.Max(oSaddle.m_fContactAngle, oSaddle.m_fPlateContactAngle) / 2.0f;
            // The distance is scaled by 12, then the plate is centred on it by backing off half
            // its length. The extrusion below runs plateLength in the negative direction from this
            // plane.
            float xLoc = pDetail.m_fDistance * 12.0f - (plateLength / 2.0f);
            // A plate thickness below 0.25, including zero, is drawn as 0.25, so the pad always
            // has a cross-section.
            float plateThickness = Math.Max(oSaddle.m_fPlateThkness, 0.25f);

            //-----------------------------------
            //      WEAR PAD 
            RenderStyle renderStyle = null;
            PartFeature oPartFeature = null;
            SketchLine oLine1, oLine2;
            PlanarSketch oSketch = null;

            try
            {
                // The plane is the part's first work plane offset by center.X + xLoc in
                // centimetres. Sketch points then take center.Y and center.Z as their 2D
                // coordinates.
                WorkPlane oWP = oCompDef.WorkPlanes.AddByPlaneAndOffset(oCompDef.WorkPlanes[1], (center.X + xLoc) * IGlobalRenderer.InchtoCmMultiplier, true);
                oSketch = oCompDef.Sketches.Add(oWP, false);

                SketchPoint oCenter = null;
                UnitVector2d oDir = null;

                // Both arcs below use this direction and equal major and minor radii, so they are
                // circular arcs around the vessel axis at (center.Y, center.Z).
                oDir = oTG.CreateUnitVector2d(0.0, 1.0);
                oCenter = oSketch.SketchPoints.Add(oTG.CreatePoint2d(center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                    center.Z * IGlobalRenderer.InchtoCmMultiplier), true);

                // The start parameter is startAngle - 90 and the sweep is endAngle - startAngle.
                // For a span of 115 to 245 degrees, that gives a start of 25 degrees and a sweep
                // of 130 degrees. The second arc uses the same two values, so the ends of the two
                // arcs line up radially.
                SketchEllipticalArc oOASketchArc = oSketch.SketchEllipticalArcs.Add(oCenter, oDir,
                    (vesselOutsideRadius) * IGlobalRenderer.InchtoCmMultiplier, (vesselOutsideRadius) * IGlobalRenderer.InchtoCmMultiplier,
                    Global.DegreeToRadian(startAngle - 90.0f), Global.DegreeToRadian(endAngle - startAngle));

                // The second arc lies plateThickness beyond the shell radius, so the pad's inner
                // face sits on the shell surface.
                SketchEllipticalArc oIASketchArc = oSketch.SketchEllipticalArcs.Add(oCenter, oDir,
                    (vesselOutsideRadius + plateThickness) * IGlobalRenderer.InchtoCmMultiplier, (vesselOutsideRadius + plateThickness) * IGlobalRenderer.InchtoCmMultiplier,
                    Global.DegreeToRadian(startAngle - 90.0f), Global.DegreeToRadian(endAngle - startAngle));

                // These two lines join the matching ends of the arcs and close the ring-segment
                // profile that AddForSolid picks up.
                oLine1 = oSketch.SketchLines.AddByTwoPoints(oOASketchArc.EndSketchPoint, oIASketchArc.EndSketchPoint);
                oLine2 = oSketch.SketchLines.AddByTwoPoints(oOASketchArc.StartSketchPoint, oIASketchArc.StartSketchPoint);

                Profile oProf = oSketch.Profiles.AddForSolid();

                PartFeatures SaddlePartFeatures = oCompDef.Features;
                ExtrudeFeatures SaddleExtFeatures = SaddlePartFeatures.ExtrudeFeatures;
                ExtrudeDefinition SaddleExtDef = SaddleExtFeatures.CreateExtrudeDefinition(oProf, PartFeatureOperationEnum.kJoinOperation);
                SaddleExtDef.SetDistanceExtent(plateLength * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kNegativeExtentDirection);
                ExtrudeFeature oExtFeature = SaddleExtFeatures.Add(SaddleExtDef);

                // renderStyle is kept past this block and reused for the web and the base plate.
                Color wearPad = IGlobalRenderer.GetRegistrySetting().SaddleColor;
                renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, wearPad.R, wearPad.G, wearPad.B, "Saddle Color");
                // Features is 1-based, so indexing by Count picks the extrusion just added, and
                // only that feature gets the colour.
                oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kSourcePartFeatureStyle, renderStyle);
            }
            catch (Exception ex)
            {
                oSketch.Visible = false;
                MessageBox.Show("Unable to draw wear pad on Saddle.", "Warning");

                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "wear pad on Saddle", pDetail.m_strDetailID);
            }


            float sr = vesselOutsideRadius; //saddle radius;
            float sra = sr;
            float sw = oSaddle.m_fWidth;
            // The ribs and web use only the saddle's own contact angle, so they can span less than
            // a wider wear pad.
            startAngle = 180.0f - oSaddle.m_fContactAngle / 2.0f;
            endAngle = 180.0f + oSaddle.m_fContactAngle / 2.0f;
            xLoc = pDetail.m_fDistance * 12.0f - (sw / 2.0f);
            // A rib count of zero means four ribs. A web thickness of zero or less means 0.5.
            int nNumOfRibs = oSaddle.m_nNumRib == 0 ? 4 : oSaddle.m_nNumRib;
            float ribWebThk = oSaddle.m_fWebThkness <= 0.0f ? 0.5f : oSaddle.m_fWebThkness;
            // Shifts the rib start along X by m_nWebLocation web thicknesses.
            float startXLoc = ribWebThk * oSaddle.m_nWebLocation;
            // by is the Y level of the bottom of the ribs and web. It lies below the axis by the
            // shell radius plus the saddle height minus the inside radius. For example, sr 30,
            // height 40 and inside radius 29 give -30 - 11 = -41.
            float by = -sra - (oSaddle.m_fHeight - vesselInsideRadius);

            IPoint[] oVector = new IPoint[nNumOfRibs];
            IPoint[] oVectorBase = new IPoint[nNumOfRibs];
            IPoint sc = new IPoint();

            sc.Set(xLoc + startXLoc, 0, 0);
            // For web location 2, the rib start is offset by one rib thickness instead of
            // startXLoc.
            if (oSaddle.m_nWebLocation == 2)
            {
                sc.Set(xLoc + oSaddle.m_fRibThkness, 0, 0);
            }
            // Places one rib-top point per rib on radius sr, between startAngle and endAngle,
            // around sc.
            IGlobalRenderer.GeneratePointsOnPartialCircle(ref oVector, sc, sr, IGlobalRenderer.XY, nNumOfRibs, startAngle, endAngle);

            float force_height = 0.0f;
            // The outermost rib top can lie further out in Z than half the base length, past the
            // edge of the base plate. In that case, force_height = |halfBase - |Z0| - 1|, and the
            // inner ribs are respaced over a narrower span with a half angle of atan(halfBase /
            // sr). For example, base length 40, sr 30 and |Z0| 26 give force_height 7 and a half
            // angle of about 33.7 degrees.
            if ((0.5f * oSaddle.m_fBaseLength < Math.Abs(oVector[0].Z)) && (nNumOfRibs > 1))
            {
                force_height = (float)Math.Abs((0.5f * oSaddle.m_fBaseLength) - Math.Abs(oVector[0].Z) - 1.0f);
                float angle = (float)Math.Atan((0.5f * oSaddle.m_fBaseLength) / sr) * 180.0f / 3.14159f;
                float startAngle1 = 180.0f - angle;
                float endAngle1 = 180.0f + angle;
                IGlobalRenderer.GeneratePointsOnPartialCircle(ref oVectorBase, sc, sr, IGlobalRenderer.XY, nNumOfRibs, startAngle1, endAngle1);
            }

            // A single rib is moved to Y = 0, Z = 0, so its profile runs from the vessel axis down
            // to by.
            if (nNumOfRibs == 1)
            {
                oVector[0].Y = 0.0;
                oVector[0].Z = 0.0;
            }
            for (int i = 0; i < nNumOfRibs; i++)
            {
                float force = 0.0f;

                // The end ribs keep their contact-angle tops and are slanted by force_height,
                // which brings their feet back over the base plate. The other ribs use the
                // respaced tops when force_height is positive, with no slant.
                if (((i == 0 || i == nNumOfRibs - 1) && force_height > 0.0001f))
                {
                    InsertRib(oPartDoc, center, oVector[i], by, oSaddle, pDoc, pParent, force_height);
                }
                else
                {
                    if (force_height > 0.0f)
                    {
                        InsertRib(oPartDoc, center, oVectorBase[i], by, oSaddle, pDoc, pParent, force);
                    }
                    else
                    {
                        InsertRib(oPartDoc, center, oVector[i], by, oSaddle, pDoc, pParent, force);
                    }
                }
            }
            IPoint webCenter = new IPoint(); IPoint webCenter1 = new IPoint();
            // Location 0 centres the web in the saddle width, 1 puts it at xLoc, and any other
            // value puts it one web thickness in from the far edge.
            if (oSaddle.m_nWebLocation == 0)
            {
                webCenter.Set(xLoc + (sw / 2.0f) - (ribWebThk / 2.0f), 0.0, 0.0);
            }
            else if (oSaddle.m_nWebLocation == 1)
            {
                webCenter.Set(xLoc, 0.0, 0.0);
            }
            else
            {
                webCenter.Set(xLoc + sw - ribWebThk, 0.0, 0.0);
            }
            webCenter1.Set(webCenter.X + ribWebThk, webCenter.Y, webCenter.Z);

            // Slots 1 to m_gnSides receive the arc points, shifted up one index. Slots 0 and
            // m_gnSides + 1 become the bottom corners, so the profile is the arc plus two legs
            // down to by.
            IPoint[] webPoints = new IPoint[Global.m_gnSides + 2];
            IPoint[] webPoints1 = new IPoint[Global.m_gnSides + 2];
            for (int j = 0; j < Global.m_gnSides + 2; j++)
            {
                webPoints[j] = new IPoint();
                webPoints1[j] = new IPoint();
            }

            IGlobalRenderer.GeneratePointsOnPartialCircle(ref webPoints1, webCenter, sr, IGlobalRenderer.XY, Global.m_gnSides, startAngle, endAngle);

            for (int j = 1; j < Global.m_gnSides + 2; j++)
                webPoints[j].Set(webPoints1[j - 1].X, webPoints1[j - 1].Y, webPoints1[j - 1].Z);

            // The bottom corners sit at by under the first and last arc points. In Z they are
            // moved by +force_height and -force_height respectively. The last slot's copied arc
            // point is overwritten here.
            webPoints[0].Set(webPoints[1].X, by, webPoints[1].Z + force_height);
            webPoints[Global.m_gnSides + 1].Set(webPoints[Global.m_gnSides].X, by, webPoints[Global.m_gnSides].Z - force_height);

            PlanarSketch oCurrSketch = null;

            try
            {
                WorkPlane oCurrWP = oCompDef.WorkPlanes.AddByPlaneAndOffset(oCompDef.WorkPlanes[1], (center.X + webPoints[0].X) * IGlobalRenderer.InchtoCmMultiplier, true);
                oCurrSketch = oCompDef.Sketches.Add(oCurrWP, false);

                SketchPoint[] oCSketchPointArray = new SketchPoint[Global.m_gnSides + 2];
                SketchLine[] oCSketchLineArray = new SketchLine[Global.m_gnSides + 2];
                for (int i = 0; i < Global.m_gnSides + 2; i++)
                    oCSketchPointArray[i] = oCurrSketch.SketchPoints.Add(oTG.CreatePoint2d((center.Y + webPoints[i].Y) * IGlobalRenderer.InchtoCmMultiplier,
                             (center.Z + webPoints[i].Z) * IGlobalRenderer.InchtoCmMultiplier), true);

                // Lines join consecutive points, and the extra line after the loop returns from
                // the last point to the first, closing the polygon.
                for (int i = 0; i < Global.m_gnSides + 1; i++)
                    oCSketchLineArray[i] = oCurrSketch.SketchLines.AddByTwoPoints(oCSketchPointArray[i], oCSketchPointArray[i + 1]);

                oCSketchLineArray[Global.m_gnSides + 1] = oCurrSketch.SketchLines.AddByTwoPoints(oCSketchPointArray[Global.m_gnSides + 1], oCSketchPointArray[0]);

                Profile oCurrProf = oCurrSketch.Profiles.AddForSolid(true);
                PartFeatures SaddleCurrPartFeatures = oCompDef.Features;
                ExtrudeFeatures SaddleCurrExtFeatures = SaddleCurrPartFeatures.ExtrudeFeatures;
                ExtrudeDefinition SaddleCurrExtDef = SaddleCurrExtFeatures.CreateExtrudeDefinition(oCurrProf, PartFeatureOperationEnum.kJoinOperation);
                // The web profile is extruded by the web thickness.
                SaddleCurrExtDef.SetDistanceExtent(ribWebThk * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kNegativeExtentDirection);
                ExtrudeFeature oCurrExtFeature = SaddleCurrExtFeatures.Add(SaddleCurrExtDef);
                oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kSourcePartFeatureStyle, renderStyle);

            }
            catch (Exception ex)
            {
                oCurrSketch.Visible = false;
                MessageBox.Show("Unable to draw web on Saddle.", "Warning");
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "web on Saddle", pDetail.m_strDetailID);
            }


            PlanarSketch oBaseSketch = null;
            try
            {
                IPoint center_x = new IPoint();
                center_x.Set(pDetail.m_fDistance * 12.0f, 0.0, 0.0);

                // sc is overwritten with the point at angle 0 on radius sr around the saddle's
                // scaled distance. Only its X is used, as the base plate's X centre.
                IGlobalRenderer.GeneratePointOnCircle(ref sc, center_x, sr, IGlobalRenderer.XY, 0.0f);
                // A base width no greater than the saddle width becomes the saddle width plus 1;
                // for example, saddle 8 and base 6 give 9. A base thickness of zero or less
                // becomes 0.5.
                float width = oSaddle.m_fBaseWidth <= oSaddle.m_fWidth ? oSaddle.m_fWidth + 1.0f : oSaddle.m_fBaseWidth;
                float Thickness = oSaddle.m_fBaseThkness <= 0.0f ? 0.5f : oSaddle.m_fBaseThkness;
                float length = oSaddle.m_fBaseLength;
                // my is the plate's underside, one thickness below by, so the plate's top meets
                // the bottom of the ribs and web.
                float my = by - Thickness;
                xLoc = pDetail.m_fDistance * 12.0f - (width / 2.0f);

                IPoint[] BasePoints = new IPoint[8];
                for (int i = 0; i < 8; i++)
                    BasePoints[i] = new IPoint();

                // Eight box corners are set, but only 0, 3, 7 and 4, on the low-X face, are
                // sketched. The extrusion by width supplies the rest.
                BasePoints[0].Set(sc.X - width / 2, my, -(length / 2.0));
                BasePoints[1].Set(sc.X + width / 2, my, -(length / 2.0));
                BasePoints[2].Set(BasePoints[1].X, my, length / 2.0);
                BasePoints[3].Set(BasePoints[0].X, my, length / 2.0);
                BasePoints[4].Set(sc.X - width / 2, my + Thickness, -(length / 2.0));
                BasePoints[5].Set(sc.X + width / 2, my + Thickness, -(length / 2.0));
                BasePoints[6].Set(BasePoints[1].X, my + Thickness, length / 2.0);
                BasePoints[7].Set(BasePoints[0].X, my + Thickness, length / 2.0);

                WorkPlane oBaseWP = oCompDef.WorkPlanes.AddByPlaneAndOffset(
                    oCompDef.WorkPlanes[1], (center.X + BasePoints[0].X) * IGlobalRenderer.InchtoCmMultiplier, true);
                oBaseSketch = oCompDef.Sketches.Add(oBaseWP, false);
                SketchPoint[] oCSketchPointArray = new SketchPoint[4];
                oCSketchPointArray[0] = oBaseSketch.SketchPoints.Add(oTG.CreatePoint2d((center.Y + BasePoints[0].Y) * IGlobalRenderer.InchtoCmMultiplier,
                               (center.Z + BasePoints[0].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oCSketchPointArray[1] = oBaseSketch.SketchPoints.Add(oTG.CreatePoint2d((center.Y + BasePoints[3].Y) * IGlobalRenderer.InchtoCmMultiplier,
                               (center.Z + BasePoints[3].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oCSketchPointArray[2] = oBaseSketch.SketchPoints.Add(oTG.CreatePoint2d((center.Y + BasePoints[7].Y) * IGlobalRenderer.InchtoCmMultiplier,
                               (center.Z + BasePoints[7].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oCSketchPointArray[3] = oBaseSketch.SketchPoints.Add(oTG.CreatePoint2d((center.Y + BasePoints[4].Y) * IGlobalRenderer.InchtoCmMultiplier,
                               (center.Z + BasePoints[4].Z) * IGlobalRenderer.InchtoCmMultiplier), true);

                oLine1 = oBaseSketch.SketchLines.AddByTwoPoints(oCSketchPointArray[0], oCSketchPointArray[1]);
                oLine2 = oBaseSketch.SketchLines.AddByTwoPoints(oCSketchPointArray[1], oCSketchPointArray[2]);
                SketchLine oLine3 = oBaseSketch.SketchLines.AddByTwoPoints(oCSketchPointArray[2], oCSketchPointArray[3]);
                SketchLine oLine4 = oBaseSketch.SketchLines.AddByTwoPoints(oCSketchPointArray[3], oCSketchPointArray[0]);

                Profile oProf = oBaseSketch.Profiles.AddForSolid(true);

                PartFeatures SaddlePartFeatures = oCompDef.Features;
                ExtrudeFeatures SaddleExtFeatures = SaddlePartFeatures.ExtrudeFeatures;
                ExtrudeDefinition SaddleExtDef = SaddleExtFeatures.CreateExtrudeDefinition(oProf, PartFeatureOperationEnum.kJoinOperation);
                SaddleExtDef.SetDistanceExtent(width * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kNegativeExtentDirection);
                ExtrudeFeature oExtFeature = SaddleExtFeatures.Add(SaddleExtDef);
                oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kSourcePartFeatureStyle, renderStyle);

            }
            catch (Exception ex)
            {
                oBaseSketch.Visible = false;
                MessageBox.Show("Unable to draw Baseplate for Saddle.", "Warning");
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Baseplate for Saddle", pDetail.m_strDetailID);
            }

            return null;

        }//End of function Draw3D
        /// <summary>
        /// Sketches one rib as a quadrilateral at X = topCenter.X in the Y-Z plane, ribThk thick in
        /// Z, from topCenter.Y down to baseHeight, and extrudes it by the saddle width minus
        /// webThk. offset shifts the rib's foot in Z to slant it.
        /// </summary>
        private void InsertRib(PartDocument oPartDoc, Point center, IPoint topCenter, float baseHeight, CSaddle saddle,
                                CInput pDoc, Element pParent, float offset)
        {
            IPoint[] oProfilePts = new IPoint[8];
            for (int i = 0; i < 8; i++)
                oProfilePts[i] = new IPoint();

            // Ribs on the positive Z side get the offset negated, so both end ribs lean inward.
            // For example, with offset 7, a top at Z 26 gets its foot centred at 19, and a top at
            // Z -26 gets it at -19.
            if (topCenter.Z > 0.0001f) offset *= -1.0f;
            // A rib thickness of exactly zero means 0.25.
            float ribThk = (saddle.m_fRibThkness == 0.0f ? 0.25f : saddle.m_fRibThkness);
            // webThk is the web thickness times m_nWebLocation. Location 0 therefore shortens
            // nothing, while location 2 with a 0.5 web shortens the rib by 1.0.
            float webThk = (saddle.m_fWebThkness <= 0.0f ? 0.5f : saddle.m_fWebThkness) * saddle.m_nWebLocation;
            oProfilePts[0].Set(topCenter.X, topCenter.Y, topCenter.Z - 0.5f * ribThk);
            oProfilePts[1].Set(topCenter.X + saddle.m_fWidth - webThk, topCenter.Y, topCenter.Z - 0.5f * ribThk);
            oProfilePts[2].Set(topCenter.X + saddle.m_fWidth - webThk, baseHeight, topCenter.Z - 0.5f * ribThk + offset);
            oProfilePts[3].Set(topCenter.X, baseHeight, topCenter.Z - 0.5f * ribThk + offset);

            oProfilePts[4].Set(topCenter.X, topCenter.Y, topCenter.Z + 0.5f * ribThk);
            oProfilePts[5].Set(topCenter.X + saddle.m_fWidth - webThk, topCenter.Y, topCenter.Z + 0.5f * ribThk);
            oProfilePts[6].Set(topCenter.X + saddle.m_fWidth - webThk, baseHeight, topCenter.Z + 0.5f * ribThk + offset);
            oProfilePts[7].Set(topCenter.X, baseHeight, topCenter.Z + 0.5f * ribThk + offset);

            //-----------------------------------
            //      WEAR PAD / RIB
            Application oInvApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry oTG = oInvApp.TransientGeometry;

            WorkPlane oWP = oCompDef.WorkPlanes.AddByPlaneAndOffset(
                oCompDef.WorkPlanes[1], (center.X + topCenter.X) * IGlobalRenderer.InchtoCmMultiplier, true);
            PlanarSketch oSketch1 = oCompDef.Sketches.Add(oWP, false);
            SketchPoint[] oCSketchPointArray = new SketchPoint[4];
            try
            {
                // The sketch takes corners 0, 3, 7 and 4, the top and foot of both Z faces, in
                // that order to form the loop.
                oCSketchPointArray[0] = oSketch1.SketchPoints.Add(oTG.CreatePoint2d((center.Y + oProfilePts[0].Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    (center.Z + oProfilePts[0].Z) * IGlobalRenderer.InchtoCmMultiplier),  true);
                oCSketchPointArray[1] = oSketch1.SketchPoints.Add(oTG.CreatePoint2d((center.Y + oProfilePts[3].Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    (center.Z + oProfilePts[3].Z) * IGlobalRenderer.InchtoCmMultiplier),  true);
                oCSketchPointArray[2] = oSketch1.SketchPoints.Add(oTG.CreatePoint2d((center.Y + oProfilePts[7].Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    (center.Z + oProfilePts[7].Z) * IGlobalRenderer.InchtoCmMultiplier),  true);
                oCSketchPointArray[3] = oSketch1.SketchPoints.Add(oTG.CreatePoint2d((center.Y + oProfilePts[4].Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                    (center.Z + oProfilePts[4].Z) * IGlobalRenderer.InchtoCmMultiplier),  true);

                SketchLine oLine1 = oSketch1.SketchLines.AddByTwoPoints(oCSketchPointArray[0], oCSketchPointArray[1]);
                SketchLine oLine2 = oSketch1.SketchLines.AddByTwoPoints(oCSketchPointArray[1], oCSketchPointArray[2]);
                SketchLine oLine3 = oSketch1.SketchLines.AddByTwoPoints(oCSketchPointArray[2], oCSketchPointArray[3]);
                SketchLine oLine4 = oSketch1.SketchLines.AddByTwoPoints(oCSketchPointArray[3], oCSketchPointArray[0]);

                Profile oProf = oSketch1.Profiles.AddForSolid(true);

                PartFeatures SaddlePartFeatures = oCompDef.Features;
                ExtrudeFeatures SaddleExtFeatures = SaddlePartFeatures.ExtrudeFeatures;
                ExtrudeDefinition SaddleExtDef = SaddleExtFeatures.CreateExtrudeDefinition(oProf, PartFeatureOperationEnum.kJoinOperation);
                SaddleExtDef.SetDistanceExtent((saddle.m_fWidth - webThk) * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kNegativeExtentDirection);
                ExtrudeFeature oExtFeature = SaddleExtFeatures.Add(SaddleExtDef);

                Color saddleColor = IGlobalRenderer.GetRegistrySetting().SaddleColor;
                RenderStyle renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, saddleColor.R, saddleColor.G, saddleColor.B, "Saddle Color");
                PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kSourcePartFeatureStyle, renderStyle);
            }
            catch (Exception ex)
            {
                // Only this rib is skipped; Draw3D goes on to the next rib.
                oSketch1.Visible = false;
                MessageBox.Show("Unable to draw Ribs for Saddle.", "Warning");
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Unable to draw Ribs for Saddle.", saddle.m_strDetailID);
                return;
            }
        }
    }//End of class
}//End of namespace
