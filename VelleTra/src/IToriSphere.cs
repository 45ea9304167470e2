/*
 * Builds Inventor solid bodies for a torispherical vessel head and moves nozzle bodies onto it.
 * Draw3D, DrawOuter3D and DrawInsulation3D each sketch a half cross-section on the part's third
 * work plane and revolve it a full turn about the line joining the crown arcs' ends. That section
 * is made from a crown pair and a knuckle pair of concentric arcs, closed with lines. DrawLining3D
 * hands the same job to IMyCreateSphere. Draw3D stores m_active_inp on this instance and writes
 * m_headFactor and m_headHeight on the element. placeNozzle reads all three, so it relies on
 * Draw3D having run first.
 */
using System;
using System.Linq;

using GalveVio;
using System.Windows.Forms;
using System.Drawing;

using Inventor;
using System.Reflection;

namespace VelleTra
{
    /// <summary>
    /// Renderer for CToriSphere elements. Every method casts its Element argument to CToriSphere,
    /// so an element of another type throws InvalidCastException.
    /// </summary>
    public class IToriSphere : IElement
    {
        /// <summary>
        /// Input context from the most recent Draw3D call. placeNozzle passes it to
        /// Global.ConvertLayoutAngle and reads its m_nNozzleDataBase, and DrawInsulation3D logs
        /// through it, so both need it to be set.
        /// </summary>
        public CInput m_active_inp;

        /// <summary>
        /// Starts with no input; m_active_inp stays null until Draw3D assigns it.
        /// </summary>
        public IToriSphere()
        {
            m_active_inp = null;
        }
        ~IToriSphere()
        {

        }

        /// <summary>
        /// Draws the Torisphere head in the part document
        /// </summary>
        public Inventor.ObjectCollection Draw3D(ref Inventor.Point center, PartDocument oPartDoc, CInput active_inp, CToriSphere tori)
        {
            // Kept on the instance so that later placeNozzle and DrawInsulation3D calls on this
            // renderer use the same input.
            m_active_inp = active_inp;
            //Updated for side load torisphere
            tori.m_headFactor = tori.CalculateTorisphereHeadFactor(tori.m_fCrownRadius, tori.m_fKnuckleRadius, ((Element)tori).GetInsideDiameter(0f));
            // Stays null if an exception is thrown before the collection is created near the end,
            // so the catch path can return null.
            ObjectCollection oCylCol = null;
            float fInsideDiameter, fHalfOuterDiameter;
            // Axial shift is m_fDistance times 12, floored at 0.001 so a zero or negative distance
            // still gives a tiny positive shift. Example: 2.5 gives 30, and 0 gives 0.001.
            float fDistance = System.Math.Max((((Element)tori).m_fDistance * 12.0f), 0.001f);
            try
            {                
                // With m_bOD set, m_fInsideDiameter is treated as an outer diameter and the larger
                // of finished and nominal thickness is taken off its half. Example: 60 with
                // thickness 0.5 gives an inside radius of 29.5; without m_bOD the same 60 gives
                // 30.
                if (((Element)tori).m_bOD)
                {
                    fInsideDiameter = ((Element)tori).m_fInsideDiameter / 2.0f - System.Math.Max(((Element)tori).m_fFinishedThkness, ((Element)tori).m_fNominalThkness);
                }
                else
                {
                    fInsideDiameter = ((Element)tori).m_fInsideDiameter / 2.0f;
                }

                // Outer radius of the wall, inside radius plus thickness. The knuckle center, the
                // flange end point and the angle calculation are all placed from it.
                fHalfOuterDiameter = fInsideDiameter + System.Math.Max(((Element)tori).m_fFinishedThkness, ((Element)tori).m_fNominalThkness);
                double fKnuckleRadius = tori.m_fKnuckleRadius;
                double fCrownRadius = tori.m_fCrownRadius;

                // The knuckle center sits at outer radius minus knuckle radius, so a value of
                // zero, or one at or beyond the outer radius, is replaced by 0.12 times the outer
                // radius. The replacement is also written back to the element. Example: outer
                // radius 30 gives 3.6.
                if ((fKnuckleRadius == 0) || (fKnuckleRadius >= fHalfOuterDiameter))
                {
                    MessageBox.Show("Knuckle radius should not be 0 or grater than Cyliner radius... Drawing Torisphere with Kr = 6% of D");
                    fKnuckleRadius = 0.12 * fHalfOuterDiameter;
                    tori.m_fKnuckleRadius = (float)fKnuckleRadius;
                }
                // A zero crown radius is replaced by twice the outer radius and written back to
                // the element; negative values pass through unchanged.
                if (fCrownRadius == 0)
                {
                    MessageBox.Show("Crown radius should not be 0... Drawing Torisphere with Cr = D");
                    fCrownRadius = 2.0f * fHalfOuterDiameter;
                    tori.m_fCrownRadius = (float)fCrownRadius;
                }

                // Head depth to the outer surface. The product under the root equals (Cr − Kr)² −
                // (R − Kr)², the squared axial distance from the crown center to the knuckle
                // center's plane. Example: R 30, Cr 60, Kr 6 gives (−30)(−78) = 2340, whose root
                // is about 48.37, so fTemp is about 11.63. The result is stored in m_headHeight
                // for placeNozzle.
                double fTemp = fCrownRadius - System.Math.Sqrt((fHalfOuterDiameter - fCrownRadius) * (fKnuckleRadius - (fHalfOuterDiameter - fKnuckleRadius) - fCrownRadius));
                tori.m_headHeight = (float)fTemp;

                Inventor.Application oInventorApp = IGlobalRenderer.GetApplication();
                PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                TransientGeometry oTransGeo = oInventorApp.TransientGeometry;

                PlanarSketch Sketch1 = null;
                // Sketch goes on WorkPlanes[3] of a 1-based collection. Every sketch coordinate
                // below is multiplied by IGlobalRenderer.InchtoCmMultiplier first.
                Sketch1 = oCompDef.Sketches.Add(oCompDef.WorkPlanes[3], false);

                UnitVector2d oUnitVector = null;
                SketchPoint CenterPoint = null;
                SketchPoint TangentCenter = null;
                SketchPoint ArcStartingPoint = null;
                SketchPoint InnerArcStartingPoint = null;
                SketchPoint ArcEndingPoint = null;

                // Orientations 1 and 2 put the head axis along sketch Y at center.X, with (1,0) or
                // (−1,0) as the arcs' zero-angle direction. Orientations 3 and 4 put the axis
                // along X. Any other value leaves all points and the vector null.
                switch (((Element)tori).m_nOrientation)
                {
                    case 1:
                        oUnitVector = oTransGeo.CreateUnitVector2d(1, 0);
                        CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        // Case 1 places the knuckle center R − Kr out and fDistance up. The crown
                        // center is on the axis, Cr − fTemp below the shifted level, so the crown
                        // apex lands at center.Y + fDistance + fTemp. The two flange points sit at
                        // inside and outer radius on center.Y.
                        TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fHalfOuterDiameter - fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                        ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - (fCrownRadius - fTemp) + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                        InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fInsideDiameter) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fHalfOuterDiameter) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        break;
                    case 2:
                        oUnitVector = oTransGeo.CreateUnitVector2d(-1, 0);
                        CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        // Case 2 mirrors case 1 toward −X. The crown center is Cr − fTemp above
                        // center.Y, and the fDistance shift goes on the flange points rather than
                        // on the knuckle center.
                        TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fHalfOuterDiameter + fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + (fCrownRadius - fTemp)) * IGlobalRenderer.InchtoCmMultiplier), true);
                        InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fInsideDiameter) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                        ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fHalfOuterDiameter) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);

                        break;
                    case 3:
                        oUnitVector = oTransGeo.CreateUnitVector2d(0, 1);
                        CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        // Case 3 is case 2's layout turned onto the X axis. The knuckle center is
                        // offset in +Y by R − Kr, the crown center is Cr − fTemp along +X, and
                        // fDistance is added to the flange points.
                        TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fHalfOuterDiameter - fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                        ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + (fCrownRadius - fTemp)) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fInsideDiameter) * IGlobalRenderer.InchtoCmMultiplier), true);
                        ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fHalfOuterDiameter) * IGlobalRenderer.InchtoCmMultiplier), true);

                        break;
                    case 4:
                        oUnitVector = oTransGeo.CreateUnitVector2d(0, -1);
                        CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        // Case 4 is case 1's layout turned onto the X axis. fDistance is added to
                        // the knuckle and crown centers, and the flange points lie at −inside and
                        // −outer radius on center.X.
                        TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fHalfOuterDiameter + fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                        ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - (fCrownRadius - fTemp) + fDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fInsideDiameter) * IGlobalRenderer.InchtoCmMultiplier), true);
                        ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fHalfOuterDiameter) * IGlobalRenderer.InchtoCmMultiplier), true);
                        break;
                }                
               
                
                // phi and psi both reduce to −(R − Kr) and z to 0, so center cancels out. theta_2
                // is 0, and theta_1 is atan((Cr − fTemp)/(R − Kr)), the slope of the line from
                // knuckle center to crown center. Example: 48.37/24 gives about 63.6°. A zero
                // denominator falls back to about π/2.
                double phi = (float)(center.X - (center.X + fHalfOuterDiameter - fKnuckleRadius));
                double z = (float)(center.Y - center.Y);
                double psi =  (float)(center.X - (center.X + fHalfOuterDiameter - fKnuckleRadius));
                double x =  (float)(center.Y - (fCrownRadius - fTemp) - center.Y);

                double theta_2, theta_1;
                if ( phi != 0 ) theta_2 = System.Math.Atan(z / phi); else theta_2 = (float)(3.14159f / 2.0f);
                if ( psi != 0 ) theta_1 = System.Math.Atan(x / psi); else theta_1 = (float)(3.14159f / 2.0f);

                // Converted to degrees using 3.14159. sp_angle ends up equal to theta_c and
                // ep_angle to 90 − theta_c, and both are then turned back into radians with
                // Math.PI. Example: 63.6° and 26.4°.
                double theta_c = System.Math.Abs(theta_1 - theta_2);
                theta_c = (theta_c * 180.0f) / 3.14159f;
                double sp_angle = 90.0f - (90.0f - theta_c);
                double ep_angle = 90.0f - sp_angle;
                sp_angle = (System.Math.PI * sp_angle) / 180.00f;
                ep_angle = (System.Math.PI * ep_angle) / 180.00f;

                // All four arcs are circular because each gets equal major and minor radii. The
                // knuckle pair takes 0 and sp_angle as start and sweep, and the crown pair takes
                // sp_angle and ep_angle, so the crown picks up where the knuckle stops and
                // together they span 90°. Inner radii are the outer ones minus the wall thickness.
                SketchEllipticalArc centerArc = Sketch1.SketchEllipticalArcs.Add(ArcStartingPoint, oUnitVector, fCrownRadius * IGlobalRenderer.InchtoCmMultiplier, fCrownRadius * IGlobalRenderer.InchtoCmMultiplier, sp_angle, ep_angle);
                SketchEllipticalArc innerArc = Sketch1.SketchEllipticalArcs.Add(ArcStartingPoint, oUnitVector, (fCrownRadius - System.Math.Max(((Element)tori).m_fFinishedThkness, ((Element)tori).m_fNominalThkness)) * IGlobalRenderer.InchtoCmMultiplier, (fCrownRadius - System.Math.Max(((Element)tori).m_fFinishedThkness, ((Element)tori).m_fNominalThkness)) * IGlobalRenderer.InchtoCmMultiplier, sp_angle, ep_angle);
                SketchEllipticalArc centerArc2 = Sketch1.SketchEllipticalArcs.Add(TangentCenter, oUnitVector, fKnuckleRadius * IGlobalRenderer.InchtoCmMultiplier, fKnuckleRadius * IGlobalRenderer.InchtoCmMultiplier, 0, sp_angle);
                SketchEllipticalArc innerArc2 = Sketch1.SketchEllipticalArcs.Add(TangentCenter, oUnitVector, (fKnuckleRadius - System.Math.Max(((Element)tori).m_fFinishedThkness, ((Element)tori).m_fNominalThkness)) * IGlobalRenderer.InchtoCmMultiplier, (fKnuckleRadius - System.Math.Max(((Element)tori).m_fFinishedThkness, ((Element)tori).m_fNominalThkness)) * IGlobalRenderer.InchtoCmMultiplier, 0, sp_angle);
                // TempLine1 joins the crown arcs' ends on the axis and becomes the revolve axis.
                // TempLine2 and TempLine3 bridge knuckle to crown on each surface. TempLine4 and
                // TempLine5 run from the knuckle starts to the flange points, and TempLine6 closes
                // the flange edge.
                SketchLine TempLine1 = Sketch1.SketchLines.AddByTwoPoints(centerArc.EndSketchPoint, innerArc.EndSketchPoint);
                SketchLine TempLine2 = Sketch1.SketchLines.AddByTwoPoints(centerArc2.EndSketchPoint, centerArc.StartSketchPoint);
                SketchLine TempLine3 = Sketch1.SketchLines.AddByTwoPoints(innerArc2.EndSketchPoint, innerArc.StartSketchPoint);
                SketchLine TempLine4 = Sketch1.SketchLines.AddByTwoPoints(centerArc2.StartSketchPoint, ArcEndingPoint);
                SketchLine TempLine5 = Sketch1.SketchLines.AddByTwoPoints(innerArc2.StartSketchPoint, InnerArcStartingPoint);
                SketchLine TempLine6 = Sketch1.SketchLines.AddByTwoPoints(TempLine4.EndSketchPoint, TempLine5.EndSketchPoint);

                // Profile is taken from the closed loop these arcs and lines form.
                Profile oProfile = Sketch1.Profiles.AddForSolid();

                PartFeatures features = oCompDef.Features;
                RevolveFeatures revolveFeatures = features.RevolveFeatures;
                // Full 2π revolve about TempLine1 into a new body. With a whole turn, the
                // symmetric direction gives the same solid as a one-sided one.
                RevolveFeature revolveFeature = revolveFeatures.AddByAngle(oProfile, TempLine1, 2.0f * System.Math.PI, PartFeatureExtentDirectionEnum.kSymmetricExtentDirection, PartFeatureOperationEnum.kNewBodyOperation);
                System.Drawing.Color objColor = IGlobalRenderer.GetRegistrySetting().TorisphereColor;
                RenderStyle objRstyle = IGlobalRenderer.GetRenderStyle(oPartDoc, objColor.R, objColor.G, objColor.B, "Torisphere Color");
                // Features is 1-based, so index Count is the revolve just added. It gets the
                // torisphere color read from the registry settings.
                PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kAssetBrowserStyleSource, objRstyle);

                oCylCol = oInventorApp.TransientObjects.CreateObjectCollection(Missing.Value);
                // Only the first surface body of the revolve is collected.
                oCylCol.Add(revolveFeature.SurfaceBodies[1]);

                // Bodies from the base Draw3D for the same element are appended after the head
                // body; a null result adds nothing.
                ObjectCollection oCyl2Col = base.Draw3D(ref center, oPartDoc, active_inp, tori);
                if (oCyl2Col != null)
                {
                    foreach (Object col in oCyl2Col) oCylCol.Add(col);
                }

                // Moves the ref parameter center by fDistance along the head axis, X for
                // orientations 3 and 4 and Y otherwise, so the caller receives the shifted point.
                if (((Element)tori).m_nOrientation > 2) center = oInventorApp.TransientGeometry.CreatePoint(center.X + fDistance, center.Y, center.Z);
                else center = oInventorApp.TransientGeometry.CreatePoint(center.X, center.Y + fDistance, center.Z);

            }
            catch
            {
                // Any failure in the try block is logged with the element type and description
                // rather than rethrown. Whatever oCylCol holds is then returned, which is null if
                // its creation was not reached.
                active_inp.GetLogHandler().WriteLog(((Element)tori).m_nType, ((Element)tori).m_strDesc);
            }
            return oCylCol;
        }

        /// <summary>
        /// Overrided method to place the nozzle on Torisphere
        /// </summary>
        public override ObjectCollection placeNozzle(PartDocument oPartDoc, Inventor.Point center, CNozzleBase pNozzle, INozzleBase iNozzle, ObjectCollection bodyCollection, Element pElement, bool bIsPad = false)
        {
            CToriSphere elem = (CToriSphere)pElement;

            //recalculate aspect ratio if side load is there
            float aspectRatio = (float)((Element)elem).CalculateTorisphereHeadFactor(elem.m_fCrownRadius, elem.m_fKnuckleRadius, elem.m_headHeight, elem.GetInsideDiameter(0f));
            float TorisphereHeadDepth = 1.0f / aspectRatio;
            float fHalfInsId = elem.m_fInsideDiameter / 2;
            // Quadratic in the aspect ratio, then scaled by m_fInsideDiameter. Example: ratio 2
            // gives 0.16 + 0.62 + 0.12 = 0.90, and with a diameter of 60 totalTangentLength_in is
            // 54.
            float totalTangentLength = (0.16f + 0.31f * aspectRatio + 0.03f * aspectRatio * aspectRatio);
            float totalTangentLength_in = totalTangentLength * elem.m_fInsideDiameter;

            // Layout angle comes from Global.ConvertLayoutAngle with m_active_inp, which Draw3D
            // must have set. The radian copy is used only by the skipped-nozzle branches.
            float nozzle_angle_deg = Global.ConvertLayoutAngle(pNozzle.m_fLayoutAngle,0,m_active_inp);
            float fNozHeight = elem.m_headHeight;
            float x, y, z;
            float nozzle_angle_rad = nozzle_angle_deg * (float)(System.Math.PI / 180.0f);
            float dist = pNozzle.m_fDistance;

            // Both positions start at the origin and are filled only in the non-skipped branches.
            // Skipped lateral nozzles therefore hand them to rotateNozzle still at the origin.
            IPoint nozzlePosition = new IPoint();
            IPoint nozzleLocalPosition = new IPoint();
            nozzlePosition.Set(0, 0, 0);
            nozzleLocalPosition.Set(0, 0, 0);
            bool skipNozzle = false;
            //Hillside
            float ReferenceAngle = pNozzle.m_fReferenceAngle;
            Inventor.PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            // One MoveDefinition over all of bodyCollection collects the hillside step, nozzle
            // rotation, drag and axis rotation, and becomes a single move feature at the end.
            Inventor.MoveDefinition oMoveDef = oCompDef.Features.MoveFeatures.CreateMoveDefinition(bodyCollection);
            // rotateHillside may set skipNozzle, which selects the simpler polar placement in each
            // orientation branch below.
            iNozzle.rotateHillside(oPartDoc, oMoveDef, ref skipNozzle, pNozzle, pElement, ReferenceAngle);

            // Distance of the Tangent line from XZ plane is Half the Shell outside Diameter.
            float OD1;
            float InnerId1 = 0.0f;
            float a = 0.0f;

            // Get the outer radius of the shell
            OD1 = 0.5f * elem.GetOutsideDiameter(0f);

            // Divided by 25.4 when the input's m_nNozzleDataBase is positive. The value is still a
            // diameter and is halved below.
            float nozzle_radius = pNozzle.m_fNominalDiameter;
            if (m_active_inp.m_nNozzleDataBase > 0)
                nozzle_radius /= 25.4f;

            // InnerId1 is half the nominal value when that is positive, else half the actual
            // diameter when that is zero or more. If neither applies it stays 0.
            if (nozzle_radius > 0)
                InnerId1 = nozzle_radius / 2; // IDsh in Appendix 1-4(a) .Radius of the cut in head.
            else if (pNozzle.m_fActualDiameter >= 0)
                InnerId1 = pNozzle.m_fActualDiameter / 2;

            // Only a cut narrower than the inside radius gets an offset. It is the inside radius
            // minus sqrt(OD1² − InnerId1²), divided by m_headFactor, plus the finished thickness.
            // Example: half ID 30, OD1 30.5, InnerId1 3, factor 2, thickness 0.5 gives (30 −
            // 30.35)/2 + 0.5 ≈ 0.32.
            if (InnerId1 < fHalfInsId)
            {
                //Get other points for Mh distance of other points from Tangent line where it meets the torroidal part of torisphere
                a = (float)(fHalfInsId / elem.m_headFactor - (float)System.Math.Sqrt((OD1 * OD1) - (InnerId1 * InnerId1)) / elem.m_headFactor + elem.m_fFinishedThkness);
            }
            // Reset on every call and set again only by orientation 2, so the other orientations
            // leave it 0.
            elem.m_fNozDistanceFromTangent = 0f;
            float InnerId = 0.5f * elem.GetInsideDiameter(0f);

            //If the nozzle manager has jacket then we need to recalculate the parameters for the calculation of the nozzle position
            float aspectRatioJkt;
            float OD1Jkt;

            Element jacket = null;
            // GetJacketHeadProperties runs before the bIsPad test, so it may replace fHalfInsId
            // even for pads. Only non-pad nozzles with a found jacket switch to the jacket
            // geometry.
            if (elem.GetJacketHeadProperties(ref fHalfInsId, (pNozzle.m_fDistance), ref jacket) && !bIsPad)
            {
                float fCrownRadiusJkt = jacket.m_pAppendix9HeadJacket.m_fHeadCrownRadius;
                float fKnuckleRadiusJkt = jacket.m_pAppendix9HeadJacket.m_fHeadKnuckleRadius;
                // Ratio comes from the jacket's crown and knuckle radii. It is replaced by the
                // jacket's m_fHeadAspectRatio when m_nJacketHeadNumActual is 0, and forced to 1
                // when it is 2.
                aspectRatioJkt = (float)((Element)elem).CalculateTorisphereHeadFactor(fCrownRadiusJkt, fKnuckleRadiusJkt, elem.m_headHeight, jacket.m_pAppendix9HeadJacket.m_fInsideDiameter);
                
                if     (jacket.m_pAppendix9HeadJacket.m_nJacketHeadNumActual == 0) aspectRatioJkt = jacket.m_pAppendix9HeadJacket.m_fHeadAspectRatio;
                else if(jacket.m_pAppendix9HeadJacket.m_nJacketHeadNumActual == 2) aspectRatioJkt = 1;

                // Head quantities are rebuilt from the jacket values. fNozHeight becomes half
                // inside diameter over the ratio (30 with ratio 2 gives 15) in place of
                // m_headHeight, and the tangent length now scales by 2·fHalfInsId.
                aspectRatio = aspectRatioJkt;
                TorisphereHeadDepth = 1.0f / aspectRatio;
                totalTangentLength = (0.16f + 0.31f * aspectRatio + 0.03f * aspectRatio * aspectRatio);
                fNozHeight = TorisphereHeadDepth * fHalfInsId;
                totalTangentLength_in = totalTangentLength * 2.0f * fHalfInsId;

                // Outer radius becomes jacket radius plus jacket head thickness. The offset a is
                // recomputed with the jacket ratio and thickness in place of m_headFactor and the
                // finished thickness.
                OD1Jkt = fHalfInsId + jacket.m_pAppendix9HeadJacket.m_fHeadThckness;
                OD1 = OD1Jkt;
                InnerId = OD1Jkt - jacket.m_pAppendix9HeadJacket.m_fHeadThckness;
                if (InnerId1 < fHalfInsId)
                {
                    a = (float)(fHalfInsId / aspectRatio - (float)Math.Sqrt((OD1Jkt * OD1Jkt) - (InnerId1 * InnerId1)) / aspectRatio + jacket.m_pAppendix9HeadJacket.m_fHeadThckness);
                }
            }
            
            // Negative offsets become 0, so a only ever pulls the nozzle toward the head.
            a = System.Math.Max(a, 0.0f);

            //Rotate the nozzle
            float x1, y1, z1;
            // Orientation 1 runs dist along X. remaining_total simplifies to Cr − sqrt(Cr² − x²),
            // the drop of the crown surface at offset x. Example: Cr 60 and x 12 give about 1.21,
            // so with m_fDistance 0 and head height 11.63, y is about 10.42. An x beyond Cr makes
            // the root NaN.
            if (((Element)elem).m_nOrientation == 1)
            {
                x = dist;
                z = 0.0f;
                y = ((Element)elem).m_fDistance * 12.0f;
                float remaining_total = elem.m_fCrownRadius - (float)Math.Sqrt((elem.m_fCrownRadius * elem.m_fCrownRadius) - 2 * x * (2 * x) / 4.0f);
                y = ((Element)elem).m_fDistance * 12.0f + fNozHeight - remaining_total;
                if (!skipNozzle)
                {
                    // y1 is the head level minus the tangent length. It goes only into
                    // nozzlePosition, not into the drag.
                    y1 = ((Element)elem).m_fDistance * 12.0f + fNozHeight - totalTangentLength_in;
                    // Radial nozzles rewrite center.X. With dist at most 0.001 it becomes x;
                    // otherwise it becomes x minus the current center.X when that exceeds 0.001,
                    // else 0.
                    if (pNozzle.m_bRadialNozzle)
                    {
                        if (pNozzle.m_fDistance <= 0.001f)
                        {
                            center.X = x;
                        }
                        else
                        {
                            if (center.X > 0.001f)
                            {
                                center.X = x - center.X;
                            }
                            else
                            {
                                center.X = 0;
                            }
                        }
                    }
                    nozzlePosition.Set(center.X, y1, center.Z);
                    nozzleLocalPosition.Set(x, y, z);

                    // Steps are added to the definition in this order: rotateNozzle, a drag to (x,
                    // y − a, z), then a rotation about iNozzle.m_oYAxis by the layout angle.
                    iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, nozzlePosition, nozzleLocalPosition, ((Element)elem).m_nOrientation);
                    oMoveDef.AddFreeDrag(x * IGlobalRenderer.InchtoCmMultiplier, (y - a) * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oYAxis, true, Global.DegreeToRadian((float)(nozzle_angle_deg)));
                }
                else
                {
                    // Skipped nozzles are placed by polar offset, with dist split by the layout
                    // angle into X and Z, Z negated in the drag, at surface height y. No offset a
                    // and no axis rotation are applied, and rotateNozzle runs only for lateral
                    // nozzles.
                    x1 = dist * (float)Math.Cos(nozzle_angle_rad);
                    y1 = y;
                    z1 = dist * (float)Math.Sin(nozzle_angle_rad);
                    if (pNozzle.m_bLateralNozzle)
                    {
                        iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, nozzlePosition, nozzleLocalPosition, ((Element)elem).m_nOrientation);
                    }
                    oMoveDef.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier, y1 * IGlobalRenderer.InchtoCmMultiplier, -z1 * IGlobalRenderer.InchtoCmMultiplier);
                }
            }
            else if (((Element)elem).m_nOrientation == 2)
            {
                x = dist;
                z = 0;
                y = 0;

                float remaining_total = elem.m_fCrownRadius - (float)System.Math.Sqrt((elem.m_fCrownRadius * elem.m_fCrownRadius) - 2 * x * (2 * x) / 4.0f);
                // Orientation 2 measures downward from center, ignoring m_fDistance. Its magnitude
                // is stored as m_fNozDistanceFromTangent. Example: −11.63 + 1.21 = −10.42, stored
                // as 10.42.
                y = -fNozHeight + remaining_total;
                elem.m_fNozDistanceFromTangent = Math.Abs(y);

                if (!skipNozzle)
                {
                    // Signs flip relative to orientation 1: the tangent length is added and a is
                    // added in the drag, and center is not adjusted for radial nozzles.
                    y1 = -fNozHeight + totalTangentLength_in;
                    nozzlePosition.Set(center.X, y1, center.Z);
                    nozzleLocalPosition.Set(x, y, z);

                    iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, nozzlePosition, nozzleLocalPosition, ((Element)elem).m_nOrientation);
                    oMoveDef.AddFreeDrag(x * IGlobalRenderer.InchtoCmMultiplier, (y + a) * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oYAxis, true, Global.DegreeToRadian((float)(nozzle_angle_deg)));
                }
                else
                {
                    x1 = dist * (float)Math.Cos(nozzle_angle_rad);
                    y1 = y;
                    z1 = dist * (float)Math.Sin(nozzle_angle_rad);
                    if (pNozzle.m_bLateralNozzle)
                    {
                        iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, nozzlePosition, nozzleLocalPosition, ((Element)elem).m_nOrientation);
                    }
                    oMoveDef.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier, y1 * IGlobalRenderer.InchtoCmMultiplier, -z1 * IGlobalRenderer.InchtoCmMultiplier);
                }
            }
            else if (((Element)elem).m_nOrientation == 3)
            {
                z = 0.0f;
                y = dist;
                x = 0.0f;

                float remaining_total = elem.m_fCrownRadius - (float)Math.Sqrt((elem.m_fCrownRadius * elem.m_fCrownRadius) - 2 * y * (2 * y) / 4.0f);
                // Orientation 3 puts dist along Y and the depth along X. a is added in X, and the
                // layout angle rotates about m_oXAxis with its sign negated.
                x = -fNozHeight + remaining_total;
                if (!skipNozzle)
                {
                    x1 = -fNozHeight + totalTangentLength_in;
                    nozzlePosition.Set(x1, center.Y, center.Z);
                    nozzleLocalPosition.Set(x, y, z);

                    iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, nozzlePosition, nozzleLocalPosition, ((Element)elem).m_nOrientation);
                    oMoveDef.AddFreeDrag((x + a) * IGlobalRenderer.InchtoCmMultiplier, y * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oXAxis, true, -Global.DegreeToRadian((float)(nozzle_angle_deg)));
                }
                else
                {
                    // Skipped nozzles keep x on the surface. The cosine part of dist goes to the
                    // drag's Y argument and the sine part to Z, so the drag receives (x1, z1, y1).
                    x1 = x;
                    z1 = dist * (float)Math.Cos(nozzle_angle_rad);
                    y1 = dist * (float)Math.Sin(nozzle_angle_rad);
                    if (pNozzle.m_bLateralNozzle)
                    {
                        iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, nozzlePosition, nozzleLocalPosition, ((Element)elem).m_nOrientation);
                    }
                    oMoveDef.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier, z1 * IGlobalRenderer.InchtoCmMultiplier, y1 * IGlobalRenderer.InchtoCmMultiplier);
                }
            }
            else if (((Element)elem).m_nOrientation == 4)
            {
                z = 0;
                y = dist;
                float remaining_total = elem.m_fCrownRadius - (float)Math.Sqrt((elem.m_fCrownRadius * elem.m_fCrownRadius) - 2 * y * (2 * y) / 4.0f);
                // Orientation 4 mirrors orientation 1 onto X: depth is m_fDistance times 12 plus
                // head height minus crown drop, and a is subtracted in X.
                x = ((Element)elem).m_fDistance * 12.0f + fNozHeight - remaining_total;
                if (!skipNozzle)
                {
                    x1 = ((Element)elem).m_fDistance * 12.0f + fNozHeight - totalTangentLength_in;
                    if (pNozzle.m_bRadialNozzle)
                    {
                        if (pNozzle.m_fDistance <= 0.001f)
                        {
                            center.Y = y;
                        }
                        else
                        {
                            if (center.Y > 0.001f)
                            {
                                // When center.Y is positive for a radial nozzle, x1 also drops
                                // head height and tangent length, leaving only m_fDistance times
                                // 12.
                                center.Y = y - center.Y;
                                x1 = ((Element)elem).m_fDistance * 12.0f;
                            }
                            else
                            {
                                center.Y = 0.0f;
                            }
                        }
                    }
                    nozzlePosition.Set(x1, center.Y, center.Z);
                    nozzleLocalPosition.Set(x, y, z);

                    iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, nozzlePosition, nozzleLocalPosition, ((Element)elem).m_nOrientation);
                    oMoveDef.AddFreeDrag((x - a) * IGlobalRenderer.InchtoCmMultiplier, y * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oXAxis, true, -Global.DegreeToRadian((float)(nozzle_angle_deg)));
                }
                else
                {
                    x1 = x;
                    z1 = dist * (float)Math.Cos(nozzle_angle_rad);
                    y1 = dist * (float)Math.Sin(nozzle_angle_rad);
                    if (pNozzle.m_bLateralNozzle)
                    {
                        iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, nozzlePosition, nozzleLocalPosition, ((Element)elem).m_nOrientation);
                    }
                    oMoveDef.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier, z1 * IGlobalRenderer.InchtoCmMultiplier, y1 * IGlobalRenderer.InchtoCmMultiplier);
                }
            }

            // Applies all collected steps as one feature, even when no orientation branch matched.
            MoveFeature moveFeature = oCompDef.Features.MoveFeatures.Add(oMoveDef);

            TransientObjects transObj = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection oColGeom = transObj.CreateObjectCollection(Missing.Value);
            // Returns the move feature's bodies, collected from 1-based indices, in a new
            // collection rather than bodyCollection itself.
            for (int i = 1; i <= moveFeature.SurfaceBodies.Count; ++i)
                oColGeom.Add(moveFeature.SurfaceBodies[i]);

            return oColGeom;
        }

        /// <summary>
        /// Overrided method to Draw the Outer Surface of Pad
        /// </summary>
        public override SurfaceBody DrawOuter3D(PartDocument oPartDoc, Inventor.Point center, Element pElement, CDetail pDetail)
        {
            // Pad is drawn as its own shell: the shell's outer surface becomes its inner surface,
            // and pad thickness is added to outer radius, knuckle and crown. Example: outer radius
            // 30, Kr 6, Cr 60 and pad 1 give 31, 7 and 61. There is no try block, so Inventor
            // errors reach the caller.
            CToriSphere oElement = (CToriSphere)pElement;
            float fHalfInsideDiameter, fHalfOuterDiameter;
            // Same floor as Draw3D: m_fDistance times 12, at least 0.001.
            float fDistance = System.Math.Max((oElement.m_fDistance * 12.0f), 0.001f);
            float fPadOD = pDetail.GetPadDiameter() / 2.0f;
            float fPadThickness = pDetail.GetPadThickness();
            if (oElement.m_bOD)
            {
                fHalfInsideDiameter = oElement.m_fInsideDiameter / 2.0f - System.Math.Max(oElement.m_fFinishedThkness, oElement.m_fNominalThkness);
            }
            else
            {
                fHalfInsideDiameter = oElement.m_fInsideDiameter / 2.0f;
            }
            fHalfOuterDiameter = fHalfInsideDiameter + System.Math.Max(oElement.m_fFinishedThkness, oElement.m_fNominalThkness);

            fHalfInsideDiameter = fHalfOuterDiameter;
            fHalfOuterDiameter = fHalfOuterDiameter + fPadThickness;
            double fKnuckleRadius = oElement.m_fKnuckleRadius;
            double fCrownRadius = oElement.m_fCrownRadius;
            fKnuckleRadius = fKnuckleRadius + fPadThickness;
            fCrownRadius = fCrownRadius + fPadThickness;

            // Same fallbacks as Draw3D, tested on the padded values, but nothing is written back
            // to the element.
            if ((fKnuckleRadius == 0) || (fKnuckleRadius >= fHalfOuterDiameter))
            {
                MessageBox.Show("Knuckle radius should not be 0 or grater than Cyliner radius... Drawing Torisphere with Kr = 6% of D");
                fKnuckleRadius = 0.12 * fHalfOuterDiameter;
            }
            if (fCrownRadius == 0)
            {
                MessageBox.Show("Crown radius should not be 0... Drawing Torisphere with Cr = D");
                fCrownRadius = 2.0f * fHalfOuterDiameter;
            }

            double fTemp = fCrownRadius - System.Math.Sqrt((fHalfOuterDiameter - fCrownRadius) * (fKnuckleRadius - (fHalfOuterDiameter - fKnuckleRadius) - fCrownRadius));
            // Overwrites m_headHeight with the padded depth, so a later placeNozzle reads the
            // pad's depth rather than the shell's.
            oElement.m_headHeight = (float)fTemp;

            Inventor.Application oInventorApp = IGlobalRenderer.GetApplication();

            PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            TransientGeometry oTransGeo = oInventorApp.TransientGeometry;

            PlanarSketch Sketch1 = null;
            Sketch1 = oCompDef.Sketches.Add(oCompDef.WorkPlanes[3], false);

            UnitVector2d oUnitVector = null;
            SketchPoint CenterPoint = null;
            SketchPoint TangentCenter = null;
            SketchPoint ArcStartingPoint = null;
            SketchPoint InnerArcStartingPoint = null;
            SketchPoint ArcEndingPoint = null;

            switch (((Element)oElement).m_nOrientation)
            {
                case 1:
                    oUnitVector = oTransGeo.CreateUnitVector2d(1, 0);
                    CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fHalfOuterDiameter - fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                    ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - (fCrownRadius - fTemp) + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                    InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fHalfInsideDiameter) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fHalfOuterDiameter) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    break;
                case 2:
                    oUnitVector = oTransGeo.CreateUnitVector2d(-1, 0);
                    CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fHalfOuterDiameter + fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + (fCrownRadius - fTemp)) * IGlobalRenderer.InchtoCmMultiplier), true);
                    InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fHalfInsideDiameter) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                    ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fHalfOuterDiameter) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);

                    break;
                case 3:
                    oUnitVector = oTransGeo.CreateUnitVector2d(0, 1);
                    CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fHalfOuterDiameter - fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                    ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + (fCrownRadius - fTemp)) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fHalfInsideDiameter) * IGlobalRenderer.InchtoCmMultiplier), true);
                    ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fHalfOuterDiameter) * IGlobalRenderer.InchtoCmMultiplier), true);

                    break;
                case 4:
                    oUnitVector = oTransGeo.CreateUnitVector2d(0, -1);
                    CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fHalfOuterDiameter + fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                    ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - (fCrownRadius - fTemp) + fDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fHalfInsideDiameter) * IGlobalRenderer.InchtoCmMultiplier), true);
                    ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fHalfOuterDiameter) * IGlobalRenderer.InchtoCmMultiplier), true);
                    break;
            }

            double phi = (float)(center.X - (center.X + fHalfOuterDiameter - fKnuckleRadius));
            double z = (float)(center.Y - center.Y);
            double psi = (float)(center.X - (center.X + fHalfOuterDiameter - fKnuckleRadius));
            double x = (float)(center.Y - (fCrownRadius - fTemp) - center.Y);

            double theta_2, theta_1;
            if (phi != 0) theta_2 = System.Math.Atan(z / phi); else theta_2 = (float)(3.14159f / 2.0f);
            if (psi != 0) theta_1 = System.Math.Atan(x / psi); else theta_1 = (float)(3.14159f / 2.0f);

            double theta_c = System.Math.Abs(theta_1 - theta_2);
            theta_c = (theta_c * 180.0f) / 3.14159f;
            double sp_angle = 90.0f - (90.0f - theta_c);
            double ep_angle = 90.0f - sp_angle;
            sp_angle = (System.Math.PI * sp_angle) / 180.00f;
            ep_angle = (System.Math.PI * ep_angle) / 180.00f;

            SketchEllipticalArc centerArc = Sketch1.SketchEllipticalArcs.Add(ArcStartingPoint, oUnitVector, fCrownRadius * IGlobalRenderer.InchtoCmMultiplier, fCrownRadius * IGlobalRenderer.InchtoCmMultiplier, sp_angle, ep_angle);
            // Inner arcs are offset by the pad thickness, which puts them back on the shell's
            // knuckle and crown radii.
            SketchEllipticalArc innerArc = Sketch1.SketchEllipticalArcs.Add(ArcStartingPoint, oUnitVector, (fCrownRadius - fPadThickness) * IGlobalRenderer.InchtoCmMultiplier, (fCrownRadius - fPadThickness) * IGlobalRenderer.InchtoCmMultiplier, sp_angle, ep_angle);
            SketchEllipticalArc centerArc2 = Sketch1.SketchEllipticalArcs.Add(TangentCenter, oUnitVector, fKnuckleRadius * IGlobalRenderer.InchtoCmMultiplier, fKnuckleRadius * IGlobalRenderer.InchtoCmMultiplier, 0, sp_angle);
            SketchEllipticalArc innerArc2 = Sketch1.SketchEllipticalArcs.Add(TangentCenter, oUnitVector, (fKnuckleRadius - fPadThickness) * IGlobalRenderer.InchtoCmMultiplier, (fKnuckleRadius - fPadThickness) * IGlobalRenderer.InchtoCmMultiplier, 0, sp_angle);
            SketchLine TempLine1 = Sketch1.SketchLines.AddByTwoPoints(centerArc.EndSketchPoint, innerArc.EndSketchPoint);
            SketchLine TempLine2 = Sketch1.SketchLines.AddByTwoPoints(centerArc2.EndSketchPoint, centerArc.StartSketchPoint);
            SketchLine TempLine3 = Sketch1.SketchLines.AddByTwoPoints(innerArc2.EndSketchPoint, innerArc.StartSketchPoint);
            SketchLine TempLine4 = Sketch1.SketchLines.AddByTwoPoints(centerArc2.StartSketchPoint, ArcEndingPoint);
            SketchLine TempLine5 = Sketch1.SketchLines.AddByTwoPoints(innerArc2.StartSketchPoint, InnerArcStartingPoint);
            SketchLine TempLine6 = Sketch1.SketchLines.AddByTwoPoints(TempLine4.EndSketchPoint, TempLine5.EndSketchPoint);

            Profile oProfile = Sketch1.Profiles.AddForSolid();

            PartFeatures features = oCompDef.Features;
            RevolveFeatures revolveFeatures = features.RevolveFeatures;
            RevolveFeature revolveFeature = revolveFeatures.AddByAngle(oProfile, TempLine1, 2.0f * System.Math.PI, PartFeatureExtentDirectionEnum.kSymmetricExtentDirection, PartFeatureOperationEnum.kNewBodyOperation);
            // Pad body is hidden and returned as is, with no render style applied.
            revolveFeature.SurfaceBodies[1].Visible = false;

            return revolveFeature.SurfaceBodies[1];
        }

        /// <summary>
        /// Overrided method to draw the Insulation 
        /// </summary>
        public override Inventor.ObjectCollection DrawInsulation3D(Inventor.PartDocument oPartDoc, Element pElement, Inventor.Point center)
        {
            CToriSphere oElement = (CToriSphere)pElement;
            TransientObjects tranObj =  IGlobalRenderer.GetApplication().TransientObjects;
            // Three outcomes: no insulation returns this empty collection, declining the
            // zero-thickness prompt returns null, and success returns it holding one body.
            ObjectCollection retCol = tranObj.CreateObjectCollection(Missing.Value);

            if (oElement.m_pInsulation != null)
            {
                try
                {
                    string szErrorMessage;
                    // A zero or negative thickness prompts the user. Yes writes 0.01 into the
                    // insulation object and logs. No logs and returns null.
                    if (oElement.m_pInsulation.m_fThkness <= 0.0)
                    {
                        szErrorMessage = "Insulation Thickness for " + (!(oElement.m_strDesc != null && oElement.m_strDesc.Trim().Length > 0) ? "Torisphere" : oElement.m_strDesc) + " is 0.";
                        if (MessageBox.Show(szErrorMessage + "\nDo you want to continue with default thickness = 0.1 inch?",
                            "Insulation Thickness", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            oElement.m_pInsulation.m_fThkness = 0.01f;
                            szErrorMessage = szErrorMessage + " is 0. So drawn with default thickness 0.01";
                            m_active_inp.GetLogHandler().WriteLog("\t" + szErrorMessage);
                        }
                        else
                        {
                            szErrorMessage = szErrorMessage + " You choosed to skip drawing with default thickness.";
                            m_active_inp.GetLogHandler().WriteLog("\t" + szErrorMessage);
                            return null;
                        }
                    }

                    //Get inside and out radius
                    float fInsideDiameter;
                    // fHalfInsId always ends up as the shell's outer radius, because with m_bOD
                    // the thickness subtracted is added back. Example: 60 and 0.5 give 30 with
                    // m_bOD and 30.5 without.
                    float finishedThkness = System.Math.Max(oElement.m_fFinishedThkness, oElement.m_fNominalThkness);
                    if (oElement.m_bOD)
                        fInsideDiameter = oElement.m_fInsideDiameter - (2 * finishedThkness);
                    else
                        fInsideDiameter = oElement.m_fInsideDiameter;
                    float fHalfInsId = (fInsideDiameter + 2 * finishedThkness) / 2;
                    // Insulation's outer radius. Knuckle and crown radii grow by the same
                    // thickness, with no zero or range checks like Draw3D's.
                    float fHalfOutId = fHalfInsId + oElement.m_pInsulation.m_fThkness;

                    //Get other dimensions and properties
                    float fDistance = System.Math.Max((oElement.m_fDistance * 12.0f), 0.001f);
                    double fKnuckleRadius = oElement.m_fKnuckleRadius + oElement.m_pInsulation.m_fThkness;
                    double fCrownRadius = oElement.m_fCrownRadius + oElement.m_pInsulation.m_fThkness;
                    // Same depth formula as Draw3D on the insulated radii; the result is not
                    // stored on the element.
                    double fTemp = fCrownRadius - System.Math.Sqrt((fHalfOutId - fCrownRadius) * (fKnuckleRadius - (fHalfOutId - fKnuckleRadius) - fCrownRadius));

                    //Do the drawing of the shape chape
                    Inventor.Application oInventorApp = IGlobalRenderer.GetApplication();
                    PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                    TransientGeometry oTransGeo = oInventorApp.TransientGeometry;

                    PlanarSketch Sketch1 = null;
                    Sketch1 = oCompDef.Sketches.Add(oCompDef.WorkPlanes[3], false);

                    UnitVector2d oUnitVector = null;
                    SketchPoint CenterPoint = null;
                    SketchPoint TangentCenter = null;
                    SketchPoint ArcStartingPoint = null;
                    SketchPoint InnerArcStartingPoint = null;
                    SketchPoint ArcEndingPoint = null;

                    switch (((Element)oElement).m_nOrientation)
                    {
                        case 1:
                            oUnitVector = oTransGeo.CreateUnitVector2d(1, 0);
                            CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fHalfOutId - fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                            ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - (fCrownRadius - fTemp) + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                            InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fHalfInsId) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fHalfOutId) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            break;
                        case 2:
                            oUnitVector = oTransGeo.CreateUnitVector2d(-1, 0);
                            CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fHalfOutId + fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + (fCrownRadius - fTemp)) * IGlobalRenderer.InchtoCmMultiplier), true);
                            InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fHalfInsId) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);
                            ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - fHalfOutId) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fDistance) * IGlobalRenderer.InchtoCmMultiplier), true);

                            break;
                        case 3:
                            oUnitVector = oTransGeo.CreateUnitVector2d(0, 1);
                            CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fHalfOutId - fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                            ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + (fCrownRadius - fTemp)) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fHalfInsId) * IGlobalRenderer.InchtoCmMultiplier), true);
                            ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fHalfOutId) * IGlobalRenderer.InchtoCmMultiplier), true);

                            break;
                        case 4:
                            oUnitVector = oTransGeo.CreateUnitVector2d(0, -1);
                            CenterPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            TangentCenter = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + fDistance) * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fHalfOutId + fKnuckleRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                            ArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X - (fCrownRadius - fTemp) + fDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                            InnerArcStartingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fHalfInsId) * IGlobalRenderer.InchtoCmMultiplier), true);
                            ArcEndingPoint = Sketch1.SketchPoints.Add(oTransGeo.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - fHalfOutId) * IGlobalRenderer.InchtoCmMultiplier), true);
                            break;
                    }

                    double phi = (float)(center.X - (center.X + fHalfOutId - fKnuckleRadius));
                    double z = (float)(center.Y - center.Y);
                    double psi = (float)(center.X - (center.X + fHalfOutId - fKnuckleRadius));
                    double x = (float)(center.Y - (fCrownRadius - fTemp) - center.Y);

                    double theta_2, theta_1;
                    if (phi != 0) theta_2 = System.Math.Atan(z / phi); else theta_2 = (float)(3.14159f / 2.0f);
                    if (psi != 0) theta_1 = System.Math.Atan(x / psi); else theta_1 = (float)(3.14159f / 2.0f);

                    double theta_c = System.Math.Abs(theta_1 - theta_2);
                    theta_c = (theta_c * 180.0f) / 3.14159f;
                    double sp_angle = 90.0f - (90.0f - theta_c);
                    double ep_angle = 90.0f - sp_angle;
                    sp_angle = (System.Math.PI * sp_angle) / 180.00f;
                    ep_angle = (System.Math.PI * ep_angle) / 180.00f;

                    SketchEllipticalArc outerArc = Sketch1.SketchEllipticalArcs.Add(ArcStartingPoint, oUnitVector, fCrownRadius * IGlobalRenderer.InchtoCmMultiplier, fCrownRadius * IGlobalRenderer.InchtoCmMultiplier, sp_angle, ep_angle);
                    // Inner arcs are offset by the insulation thickness, which puts them back on
                    // the element's knuckle and crown radii.
                    SketchEllipticalArc innerArc = Sketch1.SketchEllipticalArcs.Add(ArcStartingPoint, oUnitVector, (fCrownRadius - oElement.m_pInsulation.m_fThkness) * IGlobalRenderer.InchtoCmMultiplier, (fCrownRadius - oElement.m_pInsulation.m_fThkness) * IGlobalRenderer.InchtoCmMultiplier, sp_angle, ep_angle);
                    SketchEllipticalArc outerArc2 = Sketch1.SketchEllipticalArcs.Add(TangentCenter, oUnitVector, fKnuckleRadius * IGlobalRenderer.InchtoCmMultiplier, fKnuckleRadius * IGlobalRenderer.InchtoCmMultiplier, 0, sp_angle);
                    SketchEllipticalArc innerArc2 = Sketch1.SketchEllipticalArcs.Add(TangentCenter, oUnitVector, (fKnuckleRadius - oElement.m_pInsulation.m_fThkness) * IGlobalRenderer.InchtoCmMultiplier, (fKnuckleRadius - oElement.m_pInsulation.m_fThkness) * IGlobalRenderer.InchtoCmMultiplier, 0, sp_angle);
                    SketchLine TempLine1 = Sketch1.SketchLines.AddByTwoPoints(outerArc.EndSketchPoint, innerArc.EndSketchPoint);
                    SketchLine TempLine2 = Sketch1.SketchLines.AddByTwoPoints(outerArc2.EndSketchPoint, outerArc.StartSketchPoint);
                    SketchLine TempLine3 = Sketch1.SketchLines.AddByTwoPoints(innerArc2.EndSketchPoint, innerArc.StartSketchPoint);
                    SketchLine TempLine4 = Sketch1.SketchLines.AddByTwoPoints(outerArc2.StartSketchPoint, ArcEndingPoint);
                    SketchLine TempLine5 = Sketch1.SketchLines.AddByTwoPoints(innerArc2.StartSketchPoint, InnerArcStartingPoint);
                    SketchLine TempLine6 = Sketch1.SketchLines.AddByTwoPoints(TempLine4.EndSketchPoint, TempLine5.EndSketchPoint);

                    Profile oProfile = Sketch1.Profiles.AddForSolid();

                    PartFeatures features = oCompDef.Features;
                    RevolveFeatures revolveFeatures = features.RevolveFeatures;
                    RevolveFeature revolveFeature = revolveFeatures.AddByAngle(oProfile, TempLine1, 2.0f * System.Math.PI, PartFeatureExtentDirectionEnum.kSymmetricExtentDirection, PartFeatureOperationEnum.kNewBodyOperation);
                    System.Drawing.Color objColor = IGlobalRenderer.GetRegistrySetting().InsulationColor;
                    RenderStyle objRstyle = IGlobalRenderer.GetRenderStyle(oPartDoc, objColor.R, objColor.G, objColor.B, "Insulation");
                    // Last feature is the revolve just added, styled with the registry insulation
                    // color.
                    PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kAssetBrowserStyleSource, objRstyle);

                    retCol.Add(revolveFeature.SurfaceBodies[1]);

                    //Insert Insulation iProperties properties
                    if (m_active_inp != null)
                    {
                        // iProperties are refreshed only when m_active_inp is set, using its unit
                        // and unit label.
                        oElement.m_pInsulation.UpdateiProperties(m_active_inp.m_unit, m_active_inp.m_unitLabel);
                        IGlobalRenderer.UpdateiPropertes(oElement.m_pInsulation.GetProperties(), oPartDoc);
                    }
                }
                catch
                {
                    // Failures are logged with the detail ID, and the collection is returned
                    // whether empty or not. This logging goes through m_active_inp, so it must be
                    // set here.
                    m_active_inp.GetLogHandler().WriteLog(pElement.m_nType, oElement.m_strDesc, "Insulation", oElement.m_pInsulation.m_strDetailID);
                }
            }
            return retCol;
        }

        /// <summary>
        /// Overrided method to draw the Lining 
        /// </summary>
        public override void DrawLining3D(Inventor.PartDocument oPartDoc, Element pElement, Inventor.Point center)
        {
            CToriSphere oElement = (CToriSphere)pElement;
            // Nothing is drawn when the element has no lining.
            if (oElement.m_pLining != null)
            {
                IMyCreateSphere pvecsphere = new IMyCreateSphere();
                float finishedThkness = System.Math.Max(oElement.m_fFinishedThkness, oElement.m_fNominalThkness);
                float fInsideDiameter;
                if (oElement.m_bOD)
                    fInsideDiameter = oElement.m_fInsideDiameter - (2 * finishedThkness);
                else
                    fInsideDiameter = oElement.m_fInsideDiameter;

                //Get inside and outside radius
                float fHalfInsId = fInsideDiameter / 2;
                // Lining sits inside the wall: fHalfInsId is the shell's inside radius and
                // fHalfOutId is smaller by the lining thickness. Example: 29.5 with a 0.25 lining
                // gives 29.25.
                float fHalfOutId = fHalfInsId - oElement.m_pLining.m_fThkness;

                //Get other dimensions and properties
                float fDistance = oElement.m_fDistance * 12.0f;
                // Crown and knuckle radii are reduced by the wall thickness. Unlike the other
                // drawers, fDistance here has no 0.001 floor.
                float fCrownRadius = oElement.m_fCrownRadius - finishedThkness;
                float fKnuckleRadius = oElement.m_fKnuckleRadius - finishedThkness;

                //Draw it;
                pvecsphere.InsertTorisphereHead(oPartDoc, center, oElement, fHalfOutId, fHalfInsId, fKnuckleRadius, fCrownRadius, oElement.m_pLining.m_fThkness, fDistance, ((Element)oElement).m_nOrientation,null);

                // Styles whatever feature is last after InsertTorisphereHead returns, using the
                // registry lining color. There is no try block around the drawing.
                System.Drawing.Color objColor = IGlobalRenderer.GetRegistrySetting().LiningColor;
                RenderStyle objRstyle = IGlobalRenderer.GetRenderStyle(oPartDoc, objColor.R, objColor.G, objColor.B, "Lining");
                PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kAssetBrowserStyleSource, objRstyle);
            }
        }
    }
}
