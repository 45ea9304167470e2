/*
 * Builds Autodesk Inventor solids for an elliptical vessel head and places nozzle bodies on it.
 * Draw3D revolves a quarter-ellipse ring profile into the head wall, DrawOuter3D builds a hidden
 * pad shell over it, and DrawInsulation3D and DrawLining3D add insulation and lining layers
 * through IMyCreateSphere. placeNozzle computes a point on the ellipse and moves the nozzle bodies
 * there in one move feature. The element's distance is multiplied by 12, and every sketch
 * coordinate is scaled by InchtoCmMultiplier before it reaches Inventor. Draw3D must run first on
 * an instance, because it stores the input object that the other methods read.
 */
using System;
using System.Windows.Forms;
using Inventor;
using System.Reflection;

namespace VelleTra
{
    /// <summary>
    /// Ellipse-head renderer built on IElement. Each drawing method casts the generic element to
    /// GalveVio.CEllipse, so passing any other element type fails at the cast.
    /// </summary>
    public class IEllipse : IElement
    {
        /// <summary>
        /// Set only by Draw3D. placeNozzle reads its nozzle database flag without a null check, and
        /// DrawInsulation3D logs through it, so Draw3D must have been called on this instance
        /// beforehand.
        /// </summary>
        public GalveVio.CInput m_active_inp = null;
        public IEllipse()
        {
        }

        ~IEllipse()
        { }

        /// <summary>
        /// Draws the head wall as a revolved solid, colours it, and returns the new body plus
        /// whatever the base Draw3D adds. It writes the computed heights back into the ellipse and
        /// advances center by the straight-flange length so the next element starts beyond this
        /// head. On any exception it logs and returns whatever bodyCollection holds at that point:
        /// null if the failure came before the collection was created, otherwise a partial
        /// collection.
        /// </summary>
        public ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, GalveVio.CInput active_inp, GalveVio.CEllipse ellipse)
        {
            
            // Stored so that later placeNozzle and DrawInsulation3D calls on this instance can
            // reach the log handler and the unit settings.
            m_active_inp = active_inp;
            ObjectCollection bodyCollection = null;

            try
            {
                // y is the length of the straight flange between the sketch start point and the
                // ellipse centre. When it is 0, the profile closes directly across the arc ends
                // below.
                float y = ellipse.m_fDistance * 12;
                double radianStep = Math.PI / 24;                

                float r, X;

                // r is the inner radius and X the outer radius, using the larger of the finished
                // and nominal thickness. Example: diameter 60 with thicknesses 0.5 and 0.75 gives
                // r = 29.25 and X = 30 when m_bOD is set, or r = 30 and X = 30.75 when it is not.
                if (ellipse.m_bOD)
                    r = ellipse.m_fInsideDiameter / 2 - Math.Max(ellipse.m_fFinishedThkness, ellipse.m_fNominalThkness);
                else
                    r = ellipse.m_fInsideDiameter / 2;

                X = r + Math.Max(ellipse.m_fFinishedThkness, ellipse.m_fNominalThkness);
                double p;
                double innerHeight = 0;
                double radiusX = X;
                // Each pass overwrites innerHeight, so only the last pass with j = 0 counts: p = 0
                // and innerHeight = X / m_fHeadFactor. Example: X = 30 and a factor of 2 give 15.
                for (int j = 12; j >= 0; j--)
                {
                    p = radiusX * Math.Sin(j * radianStep);
                    innerHeight = (1 / ellipse.m_fHeadFactor) * Math.Sqrt(radiusX * radiusX - p * p);
                }
                
                // height is the minor semi-axis of the inner arc, which is the outer height less
                // the wall thickness. Example: an outer height of 15 and a thickness of 0.75 give
                // 14.25. The variable named innerHeight is the one written to m_fOuterHeight.
                double height = innerHeight - Math.Max(ellipse.m_fFinishedThkness, ellipse.m_fNominalThkness);
                ellipse.m_fInnerHeight = (float)height;
                ellipse.m_fOuterHeight = (float)innerHeight;          

                Inventor.Application oApplication = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
                TransientGeometry geom = oApplication.TransientGeometry;

                PlanarSketch oSketch = null;
                // The profile is sketched on the third work plane of the part, and every
                // coordinate below lies in that plane.
                oSketch = oPartDef.Sketches.Add(oPartDef.WorkPlanes[3], false);

                UnitVector2d ouVector = null;
                SketchPoint oCenterPoint = null;
                SketchPoint oBigArcCenterPoint = null;
                SketchPoint oSmallArcCenterPoint = null;

                SketchLine oLine = null;
                SketchLine oSketchLineDistance = null;

                SketchLine oSketchLine_Link1 = null;
                SketchLine oSketchLine_Link2 = null;
                SketchEllipticalArc oSketchBigArc = null;
                SketchEllipticalArc oSketchSmallArc = null;
                
                double centerX = center.X,
                       centerY = center.Y,
                       centerZ = center.Z;
                // The orientation picks the direction of the major axis and where the ellipse
                // centre and flange points sit. Cases 1 and 2 run the axis along x, in the
                // positive and negative directions. Cases 3 and 4 run it along y. Any other value
                // leaves the vector and points null for the arc and line calls below.
                switch (ellipse.m_nOrientation)
                {
                    // The ellipse centre is raised by y above center. The two flange points sit at
                    // the outer and inner radius level with center, so the straight flange runs
                    // from center up to the ellipse.
                    case 1:
                        ouVector = geom.CreateUnitVector2d(1, 0);
                        oCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + y) * IGlobalRenderer.InchtoCmMultiplier), true);
                        oBigArcCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d((center.X  + X) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        oSmallArcCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d((center.X  + r) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        break;

                    // Mirror of case 1: the centre stays at center, and the flange points lie y
                    // beyond it on the negative x side.
                    case 2:
                        ouVector = geom.CreateUnitVector2d(-1, 0);
                        oCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        oBigArcCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d((center.X - X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + y) * IGlobalRenderer.InchtoCmMultiplier), true);
                        oSmallArcCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d((center.X - r) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + y) * IGlobalRenderer.InchtoCmMultiplier), true);
                        break;

                    // Axis along +y, with the flange offset applied to x instead. The flange
                    // points are at center.X + y, radius X or r along y.
                    case 3:
                        ouVector = geom.CreateUnitVector2d(0, 1);
                        oCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        oBigArcCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d((center.X  + y) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + X) * IGlobalRenderer.InchtoCmMultiplier), true);
                        oSmallArcCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d((center.X + y) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + r) * IGlobalRenderer.InchtoCmMultiplier), true);
                        break;

                    // The ellipse centre is shifted y along x, and the flange points sit at
                    // center.X on the negative y side, at radii X and r.
                    case 4:
                        ouVector = geom.CreateUnitVector2d(0, -1);
                        oCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d((center.X + y) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                        oBigArcCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - X) * IGlobalRenderer.InchtoCmMultiplier), true);
                        oSmallArcCenterPoint = oSketch.SketchPoints.Add(geom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - r) * IGlobalRenderer.InchtoCmMultiplier), true);

                        break;
                }

                // Each arc spans 0 to π/2, a quarter ellipse. It starts on the major axis and ends
                // on the minor axis. The outer arc uses semi-axes X and innerHeight, and the inner
                // arc uses r and height. Both share one centre point.
                oSketchBigArc = oSketch.SketchEllipticalArcs.Add(oCenterPoint, ouVector, X * IGlobalRenderer.InchtoCmMultiplier, innerHeight * IGlobalRenderer.InchtoCmMultiplier, 0, Math.PI / 2);
                oSketchSmallArc = oSketch.SketchEllipticalArcs.Add(oCenterPoint, ouVector, r * IGlobalRenderer.InchtoCmMultiplier, height * IGlobalRenderer.InchtoCmMultiplier, 0, Math.PI / 2);

                // Both arc end points lie on the line through the shared centre perpendicular to
                // the major axis. This segment therefore becomes the revolve axis below and also
                // closes that side of the profile.
                oSketchLineDistance = oSketch.SketchLines.AddByTwoPoints(oSketchBigArc.EndSketchPoint, oSketchSmallArc.EndSketchPoint);
                // With a flange, two lines run from the arc starts out to the flange points and a
                // third line joins their far ends. Otherwise a single line joins the two arc
                // starts, so the profile is still a closed region.
                if (y > 0)
                {
                    oSketchLine_Link1 = oSketch.SketchLines.AddByTwoPoints(oSketchBigArc.StartSketchPoint, oBigArcCenterPoint);
                    oSketchLine_Link2 = oSketch.SketchLines.AddByTwoPoints(oSketchSmallArc.StartSketchPoint, oSmallArcCenterPoint);
                    oLine = oSketch.SketchLines.AddByTwoPoints(oSketchLine_Link1.EndSketchPoint, oSketchLine_Link2.EndSketchPoint);                    
                }
                else
                    oLine = oSketch.SketchLines.AddByTwoPoints(oSketchBigArc.StartSketchPoint, oSketchSmallArc.StartSketchPoint);

                // The closed region between the two arcs and the connecting lines becomes the
                // solid profile. The revolve around oSketchLineDistance by 2π then turns it into a
                // full dish, created as a new body.
                Profile oProfile = oSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
                PartFeatures oPartFeatures = oPartDef.Features;

                RevolveFeatures oRevolveFeatures = oPartFeatures.RevolveFeatures;
                RevolveFeature oRevolveFeature = oRevolveFeatures.AddByAngle(oProfile, oSketchLineDistance, 2 * Math.PI, PartFeatureExtentDirectionEnum.kPositiveExtentDirection, PartFeatureOperationEnum.kNewBodyOperation);

                System.Drawing.Color color = IGlobalRenderer.GetRegistrySetting().EllipseColor;
                RenderStyle oEllipseRender = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B,"Ellipse Color");

                // Takes the last feature in the part, with indices starting at 1, as the revolve
                // just added. Any feature created between the revolve and this line would be
                // coloured instead.
                PartFeature createdFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                createdFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oEllipseRender);

                int countBodies = oRevolveFeature.SurfaceBodies.Count;
                // Only the first body of the revolve goes into the returned collection.
                SurfaceBody surface = oRevolveFeature.SurfaceBodies[1];

                bodyCollection = oApplication.TransientObjects.CreateObjectCollection(Missing.Value);
                bodyCollection.Add(surface);

                // The base class result is appended after this head's own body, and a null result
                // is ignored.
                ObjectCollection items = base.Draw3D(ref center, oPartDoc, active_inp, ellipse);
                if (items != null)
                {
                    foreach (object item in items)
                        bodyCollection.Add(item);
                }

                // Orientations 3 and 4 lay the flange along x, so the start point moves along x.
                // Orientations 1 and 2 move it along y. Example: y = 24 with orientation 1 turns
                // (0, 0, 0) into (0, 24, 0) for the caller.
                if (ellipse.m_nOrientation > 2)
                    center = oApplication.TransientGeometry.CreatePoint(center.X + y, center.Y, center.Z);
                else
                    center = oApplication.TransientGeometry.CreatePoint(center.X, center.Y + y, center.Z);

            }
            catch
            {
                // Write to log file for exception case
                active_inp.GetLogHandler().WriteLog(ellipse.m_nType, ellipse.m_strDesc);
            } 
            // Null when the exception came before the collection was created.
            return bodyCollection;
        }

        /// <summary>
        /// Builds a single move definition over bodyCollection, lets the nozzle helper add its
        /// hillside and nozzle rotations, then adds a drag to a point on the head surface and a
        /// rotation by the layout angle. It creates one move feature and returns every body of that
        /// feature. Coordinates are computed in inches, relative to the ellipse centre, and
        /// converted to centimetres only when passed to Inventor.
        /// </summary>
        public override ObjectCollection placeNozzle(PartDocument oPartDoc, Point center, GalveVio.CNozzleBase pNozzle, INozzleBase iNozzle, ObjectCollection bodyCollection, GalveVio.Element pElement, bool bIsPad = false)
        {
            

            GalveVio.Element pJacketHead = null;
            GalveVio.CEllipse pEllipse = (GalveVio.CEllipse)pElement;
            // headTangentDistance is the ratio of minor to major semi-axis. headLineTangentDist is
            // the ellipse height for centralRadius. Example: factor 2 and inside diameter 60 give
            // 0.5 and 15.
            float headAspectRatio = pEllipse.m_fHeadFactor;
            float headTangentDistance = 1 / headAspectRatio;
            float centralRadius = (pElement.m_fInsideDiameter) / 2;

            // A quadratic in the head factor. Example: factor 2 gives 0.16 + 0.62 + 0.12 = 0.9, so
            // an inside diameter of 60 gives headInsideHeight = 54.
            float depthFactor = (0.16f + (0.31f * pEllipse.m_fHeadFactor) + (0.03f * pEllipse.m_fHeadFactor * pEllipse.m_fHeadFactor));
            float headInsideHeight = depthFactor * pEllipse.m_fInsideDiameter;
            float headLineTangentDist = headTangentDistance * centralRadius;

            // The layout angle is converted to degrees by the global helper, then to radians for
            // the Cos and Sin calls used in the small-head branches.
            float nozzleAngle = GalveVio.Global.ConvertLayoutAngle(pNozzle.m_fLayoutAngle, 0, this.m_active_inp);
            float nozzleAngleRad = (float)(nozzleAngle * (Math.PI / 180));
            float layoutDistance = pNozzle.m_fDistance;

            float nozzleRotateRadius = 0;
            float headOutsideRadius = 0.5f * pEllipse.GetOutsideDiameter(0);

            float jackedHeadHeight = 0.0f;
            IPoint tangentPoint = new IPoint();
            IPoint nozzleEnd = new IPoint();
            tangentPoint.Set(0, 0, 0);
            nozzleEnd.Set(0, 0, 0);
            float nozzleEndX, nozzleEndY, nozzleEndZ;

            // When the nozzle database flag is positive, the nominal diameter is divided by 25.4,
            // the millimetres per inch. A nominal diameter of 0 or less falls back to the actual
            // diameter. If both are negative, the radius stays 0.
            float diameter = pNozzle.m_fNominalDiameter;
            if(m_active_inp.m_nNozzleDataBase>0)
                diameter = diameter / 25.4f;
            if (diameter > 0)
                nozzleRotateRadius = diameter / 2;
            else if (pNozzle.m_fActualDiameter >= 0)
                nozzleRotateRadius = pNozzle.m_fActualDiameter / 2;
            // jackedHeadHeight is how far the head surface drops between the apex and the nozzle's
            // radius. It is the head depth less the ellipse height at that radius, plus the
            // finished thickness. A nozzle as wide as the head or wider leaves it at 0.
            if (nozzleRotateRadius < headOutsideRadius)
            {
                jackedHeadHeight = (float)(pEllipse.GetHeadDepth() - Math.Sqrt(headOutsideRadius * headOutsideRadius - nozzleRotateRadius * nozzleRotateRadius) / pEllipse.m_fHeadFactor + pElement.m_fFinishedThkness);
            }
            // A jacket head, unless the nozzle is a pad, replaces every head dimension with the
            // jacket's. GetJacketHeadProperties may also change centralRadius through the ref
            // argument before the jacket thickness is added.
            if (pEllipse.GetJacketHeadProperties(ref centralRadius, pNozzle.m_fDistance, ref pJacketHead) && !bIsPad)
            {
                centralRadius = centralRadius + pJacketHead.m_pAppendix9HeadJacket.m_fHeadThckness;
                headAspectRatio = pJacketHead.m_pAppendix9HeadJacket.m_fHeadAspectRatio;
                // Jacket head type 1 forces an aspect ratio of 1.8 and type 2 forces 1. Any other
                // type keeps the jacket's own ratio.
                if (pJacketHead.m_pAppendix9HeadJacket.m_nJacketHeadNumActual == 1)
                    headAspectRatio = 1.8f;
                else if (pJacketHead.m_pAppendix9HeadJacket.m_nJacketHeadNumActual == 2)
                    headAspectRatio = 1f;
                headTangentDistance = 1 / headAspectRatio;
                depthFactor = (0.16f + (0.31f * headAspectRatio) + (0.03f * headAspectRatio * headAspectRatio));
                // Same formulas as above, but in terms of the jacket radius. depthFactor × 2 ×
                // radius matches depthFactor × diameter for the plain head.
                headInsideHeight = depthFactor * centralRadius  * 2;
                headLineTangentDist = headTangentDistance * centralRadius;
                // The outside radius is the updated central radius plus the jacket thickness.
                headOutsideRadius = centralRadius + pJacketHead.m_pAppendix9HeadJacket.m_fHeadThckness;
                if (nozzleRotateRadius < headOutsideRadius)
                {
                    // Example: centralRadius 32, ratio 2, outside radius 33, nozzle radius 6 and
                    // jacket thickness 1 give 16 − √1053 / 2 + 1 ≈ 16 − 16.22 + 1 = 0.78.
                    jackedHeadHeight = centralRadius / headAspectRatio - (float)Math.Sqrt((Math.Pow(headOutsideRadius, 2) - Math.Pow(nozzleRotateRadius, 2))) /
                            headAspectRatio + pJacketHead.m_pAppendix9HeadJacket.m_fHeadThckness;
                }
            }
            // A negative result, which is possible when the nozzle lies close to the rim, is
            // clamped so the drag never moves the nozzle away from the head.
            jackedHeadHeight = (float)Math.Max(jackedHeadHeight, 0);
            // Always reset to 0 here. Nothing later in this method sets it.
            pEllipse.m_fNozDistanceFromTangent = 0.0f;
            bool bSmallHead = false;

           

            float nozzleBrlAngle = pNozzle.m_fReferenceAngle;
            PartComponentDefinition partDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
              
            // Every later move operation is appended to this one definition and applied together
            // by MoveFeatures.Add. The order of the calls below therefore sets the order of the
            // transformations.
            MoveDefinition moveDef = partDef.Features.MoveFeatures.CreateMoveDefinition(bodyCollection);
            // bSmallHead is passed by reference, so the hillside rotation can switch the rest of
            // the method onto its small-head branches.
            iNozzle.rotateHillside(oPartDoc, moveDef, ref bSmallHead, pNozzle, pElement, nozzleBrlAngle);
        

            // Orientation 1: the head axis points along +y. The nozzle sits at x = layout
            // distance, and its end is on the ellipse above the flange.
            if (pEllipse.m_nOrientation == 1)
            {
                nozzleEndX = layoutDistance;
                // Point on the inner ellipse at the layout offset. Example: radius 30, factor 2,
                // offset 18 and distance 2 give 24 + 0.5 × √(900 − 324) = 36. An offset beyond the
                // radius makes Math.Sqrt return NaN.
                nozzleEndY = pEllipse.m_fDistance * 12 + headTangentDistance * (float)Math.Sqrt((Math.Pow(centralRadius, 2) - Math.Pow(nozzleEndX, 2)));
                nozzleEndZ = 0;
                float nozzleCenterLineY;
                if (!bSmallHead)
                {
                    // Reference point on the head axis, below the ellipse-height level by
                    // headInsideHeight. It is passed as the tangent point to rotateNozzle.
                    nozzleCenterLineY = pEllipse.m_fDistance * 12 + headLineTangentDist - headInsideHeight;

                    // For a radial nozzle, center.X becomes the offset used for the tangent point.
                    // A layout distance near 0 gives the layout distance itself, a positive
                    // center.X gives layout distance minus center.X, and otherwise it is 0.
                    if (pNozzle.m_bRadialNozzle)
                    {
                        if (pNozzle.m_fDistance <= .001f)
                        {
                            center.X = nozzleEndX;
                        }
                        else
                        {
                            if (center.X > .001f)
                            {
                                center.X = nozzleEndX - center.X;
                          
                            }
                            else
                            {
                                center.X = 0;
                         
                            }
                        }
                    }
                    // Both points must be set before rotateNozzle, which receives them together
                    // with center and the orientation.
                    tangentPoint.Set(center.X, nozzleCenterLineY, center.Z);
                    nozzleEnd.Set(nozzleEndX, nozzleEndY, nozzleEndZ);
                    iNozzle.rotateNozzle(oPartDoc, center, moveDef, pNozzle, tangentPoint, nozzleEnd, pEllipse.m_nOrientation);
                    // Moves the nozzle onto the surface, lowered by jackedHeadHeight so its edge
                    // meets the curved head. It then spins it about the helper's Y axis by the
                    // layout angle.
                    moveDef.AddFreeDrag(nozzleEndX * IGlobalRenderer.InchtoCmMultiplier, (nozzleEndY - jackedHeadHeight) * IGlobalRenderer.InchtoCmMultiplier, nozzleEndZ * IGlobalRenderer.InchtoCmMultiplier);                    
                    moveDef.AddRotateAboutAxis(iNozzle.m_oYAxis, true, GalveVio.Global.DegreeToRadian(nozzleAngle));
                 
                  
                }
                else
                {
                    // Small head: the nozzle is placed around the axis at the layout distance,
                    // using the angle's cosine for x and sine for z. Its height is taken on the
                    // outside radius, reduced by the finished thickness in the drag.
                    float x = layoutDistance * (float)Math.Cos(nozzleAngleRad);
                    float y = pEllipse.m_fDistance * 12 + headTangentDistance * (float)Math.Sqrt((Math.Pow(headOutsideRadius, 2) - Math.Pow(nozzleEndX, 2)));
                    float z = layoutDistance * (float)Math.Sin(nozzleAngleRad);
                    // tangentPoint and nozzleEnd still hold (0, 0, 0) in this branch when they are
                    // passed to rotateNozzle.
                    if (pNozzle.m_bLateralNozzle)
                    {
                        iNozzle.rotateNozzle(oPartDoc, center, moveDef, pNozzle, tangentPoint, nozzleEnd, pEllipse.m_nOrientation);
                    }
                    moveDef.AddFreeDrag(x * IGlobalRenderer.InchtoCmMultiplier, (-pEllipse.m_fFinishedThkness + y) * IGlobalRenderer.InchtoCmMultiplier, -z * IGlobalRenderer.InchtoCmMultiplier);
                }
            }

            else if (pEllipse.m_nOrientation == 2)
            {
                // Orientation 2 mirrors orientation 1 about the tangent line: no flange offset, a
                // negative end height, and the drag raised rather than lowered by
                // jackedHeadHeight.
                nozzleEndX = layoutDistance;
                nozzleEndY = -(headTangentDistance * (float)Math.Sqrt((Math.Pow(centralRadius, 2) - Math.Pow(nozzleEndX, 2))));
                nozzleEndZ = 0;
                float nozzleCenterLineY;
                if (!bSmallHead)
                {
                    // The reference point is the mirror of orientation 1's, measured from the
                    // centre without the flange offset.
                    nozzleCenterLineY = -headLineTangentDist + headInsideHeight;
                    tangentPoint.Set(0, nozzleCenterLineY, 0);
                    nozzleEnd.Set(nozzleEndX, nozzleEndY, nozzleEndZ);

                    iNozzle.rotateNozzle(oPartDoc, center, moveDef, pNozzle, tangentPoint, nozzleEnd, pEllipse.m_nOrientation);
                    moveDef.AddFreeDrag(nozzleEndX * IGlobalRenderer.InchtoCmMultiplier, (nozzleEndY + jackedHeadHeight) * IGlobalRenderer.InchtoCmMultiplier, nozzleEndZ * IGlobalRenderer.InchtoCmMultiplier);
                   
                    moveDef.AddRotateAboutAxis(iNozzle.m_oYAxis, true, GalveVio.Global.DegreeToRadian(nozzleAngle));
                }
                else
                {
                    float x = layoutDistance * (float)Math.Cos(nozzleAngleRad);
                    // Height on the outside radius, negated for the downward-facing head. The
                    // thickness is then added in the drag rather than subtracted.
                    float y = -headTangentDistance * (float)Math.Sqrt((Math.Pow(headOutsideRadius, 2) - Math.Pow(nozzleEndX, 2)));
                    float z = layoutDistance * (float)Math.Sin(nozzleAngleRad);
                    if (pNozzle.m_bLateralNozzle)
                    {
                        iNozzle.rotateNozzle(oPartDoc, center, moveDef, pNozzle, tangentPoint, nozzleEnd, pEllipse.m_nOrientation);
                    }
                    moveDef.AddFreeDrag(x * IGlobalRenderer.InchtoCmMultiplier, (pEllipse.m_fFinishedThkness + y) * IGlobalRenderer.InchtoCmMultiplier, -z * IGlobalRenderer.InchtoCmMultiplier);
                }
            }
            else if (pEllipse.m_nOrientation == 3)
            {
                // Orientation 3: the head axis points along −x. The layout distance is applied to
                // y, and the surface point is found on the negative x side.
                nozzleEndZ = 0;
                nozzleEndY = layoutDistance;
                nozzleEndX = -(headTangentDistance * (float)Math.Sqrt((Math.Pow(centralRadius, 2) - Math.Pow(nozzleEndY, 2))));
                float nozzleCenterLineX;
                // Computed before the branch, but only the non-small-head branch uses it.
                nozzleCenterLineX = -headLineTangentDist + headInsideHeight;
                if (!bSmallHead)
                {
                    tangentPoint.Set(nozzleCenterLineX, 0, 0);
                    nozzleEnd.Set(nozzleEndX, nozzleEndY, nozzleEndZ);

                    iNozzle.rotateNozzle(oPartDoc, center, moveDef, pNozzle, tangentPoint, nozzleEnd, pEllipse.m_nOrientation);
                    moveDef.AddFreeDrag((nozzleEndX + jackedHeadHeight) * IGlobalRenderer.InchtoCmMultiplier, nozzleEndY * IGlobalRenderer.InchtoCmMultiplier, nozzleEndZ * IGlobalRenderer.InchtoCmMultiplier);

                    // Rotation is about the helper's X axis, with the angle negated, because the
                    // axis of this orientation lies along x.
                    moveDef.AddRotateAboutAxis(iNozzle.m_oXAxis, true, -GalveVio.Global.DegreeToRadian(nozzleAngle));
                 }
                else
                {
                    float x = -headTangentDistance * (float)Math.Sqrt((Math.Pow(headOutsideRadius, 2) - Math.Pow(nozzleEndY, 2)));
                    float y = layoutDistance * (float)Math.Cos(nozzleAngleRad);
                    float z = layoutDistance * (float)Math.Sin(nozzleAngleRad);
                    if (pNozzle.m_bLateralNozzle)
                    {
                        iNozzle.rotateNozzle(oPartDoc, center, moveDef, pNozzle, tangentPoint, nozzleEnd, pEllipse.m_nOrientation);
                    }
                    // Small head: the layout distance is spread over y and z by cosine and sine.
                    // The finished thickness pulls x back toward the centre.
                    moveDef.AddFreeDrag((pEllipse.m_fFinishedThkness + x) * IGlobalRenderer.InchtoCmMultiplier, y * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
                }

            }
            else if (pEllipse.m_nOrientation == 4)
            {
                nozzleEndZ = 0;
                nozzleEndY = layoutDistance;
                // Orientation 4: the head axis points along +x, past the flange offset, with the
                // layout distance on y.
                nozzleEndX = pEllipse.m_fDistance * 12 + headTangentDistance * (float)Math.Sqrt((Math.Pow(centralRadius, 2) - Math.Pow(nozzleEndY, 2)));
                float nozzleCenterLineX;
                nozzleCenterLineX = pEllipse.m_fDistance * 12 + headLineTangentDist - headInsideHeight;
                if (!bSmallHead)
                {
                    if (pNozzle.m_bRadialNozzle)
                    {
                        if (pNozzle.m_fDistance <= .001f)
                        {
                            center.Y = nozzleEndY;
                        }
                        else
                        {
                            // A radial nozzle with a positive center.Y also moves the tangent
                            // point back to the flange offset, instead of the inside-height
                            // reference.
                            if (center.Y > .001f)
                            {
                                center.Y = nozzleEndY - center.Y;
                                nozzleCenterLineX = pEllipse.m_fDistance * 12;
                            }
                            else
                            {
                                center.Y = 0;
                            }
                        }
                    }

                    tangentPoint.Set(nozzleCenterLineX, 0, 0);
                    nozzleEnd.Set(nozzleEndX, nozzleEndY, nozzleEndZ);

                    iNozzle.rotateNozzle(oPartDoc, center, moveDef, pNozzle, tangentPoint, nozzleEnd, pEllipse.m_nOrientation);
                    // The drag pulls x back by jackedHeadHeight, the x-axis form of the lowering
                    // used in orientation 1.
                    moveDef.AddFreeDrag((nozzleEndX - jackedHeadHeight) * IGlobalRenderer.InchtoCmMultiplier, nozzleEndY * IGlobalRenderer.InchtoCmMultiplier, nozzleEndZ * IGlobalRenderer.InchtoCmMultiplier);

                    moveDef.AddRotateAboutAxis(iNozzle.m_oXAxis, true, -GalveVio.Global.DegreeToRadian(nozzleAngle));
                  
                }
                else
                {
                    float x = pEllipse.m_fDistance * 12 + headTangentDistance * (float)Math.Sqrt((Math.Pow(headOutsideRadius, 2) - Math.Pow(nozzleEndY, 2)));
                    float y = layoutDistance * (float)Math.Cos(nozzleAngleRad);
                    float z = layoutDistance * (float)Math.Sin(nozzleAngleRad);
                    if (pNozzle.m_bLateralNozzle)
                    {
                        iNozzle.rotateNozzle(oPartDoc, center, moveDef, pNozzle, tangentPoint, nozzleEnd, pEllipse.m_nOrientation);
                    }
                    moveDef.AddFreeDrag((-pEllipse.m_fFinishedThkness + x) * IGlobalRenderer.InchtoCmMultiplier, y * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
                }
            }
          
            // Any orientation outside 1–4 adds no drag or layout rotation, so only what the nozzle
            // helper added is applied.
            MoveFeature moveFeature = partDef.Features.MoveFeatures.Add(moveDef);
            TransientObjects transientobjects = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection items = transientobjects.CreateObjectCollection(Missing.Value);

            // Surface bodies use indices from 1, so the loop runs from 1 to Count inclusive.
            for (int nbody = 1; nbody <= moveFeature.SurfaceBodies.Count; nbody++)
                items.Add(moveFeature.SurfaceBodies[nbody]);
           
            return items;
        }

        /// <summary>
        /// Builds a hidden solid shell from the outer surface of the head wall out to the pad
        /// thickness. It uses the same quarter-ellipse sketch and revolve as Draw3D, but the arcs
        /// sit on the wall's outer surface and the pad surface. There is no exception handling, so
        /// Inventor errors reach the caller. The returned body is the first body of the revolve,
        /// already set invisible.
        /// </summary>
        public override SurfaceBody DrawOuter3D(PartDocument oPartDoc, Point Center, GalveVio.Element pElement, GalveVio.CDetail pDetail)
        {
            GalveVio.CEllipse pEllipse = (GalveVio.CEllipse)pElement;
            float X, r;
            float y = pElement.m_fDistance * 12;
            double radianStep = Math.PI / 24;
            double k;
            double minorHgt = 0;
            double height = 0;            
            // The pad thickness comes from the detail. Only the thickness is used to size the
            // shell.
            float padThickness = pDetail.GetPadThickness();
            if (pElement.m_bOD)
                r = pElement.m_fInsideDiameter / 2 - Math.Max(pElement.m_fFinishedThkness, pElement.m_fNominalThkness);
            else
                r = pElement.m_fInsideDiameter / 2;
            // r becomes the outside radius of the wall, and X adds the pad thickness to it.
            // Example: diameter 60 without m_bOD, thickness 0.5 and pad 1 give r = 30.5 and X =
            // 31.5.
            r = r + Math.Max(pElement.m_fFinishedThkness, pElement.m_fNominalThkness);
            X = r + padThickness;
            float outside = r;
            // As in Draw3D, only the j = 0 pass survives, so the height equals r divided by the
            // head factor.
            for (int j = 12; j >= 0; j--)
            {
                k = outside * Math.Sin(j * radianStep);
                minorHgt = (1 / pEllipse.m_fHeadFactor) * Math.Sqrt(outside * outside - k * k);
            }
            // With factor 2 and r = 30.5, height is 15.25 for the inner arc and minorHgt is 16.25
            // for the outer one. The pad thickness is added to both semi-axes.
            height = minorHgt;
            minorHgt = minorHgt + padThickness;
        
            Inventor.Application objApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientBRep objTransBRep = IGlobalRenderer.GetApplication().TransientBRep;
            TransientGeometry geom = objApp.TransientGeometry;

            PlanarSketch oSketch = null;
            oSketch = oPartDef.Sketches.Add(oPartDef.WorkPlanes[3], false);

            UnitVector2d ouVector = null;
            SketchPoint oSketchPointCenter = null;
            SketchPoint oSketchPointBigArc = null;
            SketchPoint oSketchPointSmallArc = null;

            SketchLine oSketchLineDistance = null;
            SketchLine oSketchLine = null;
            SketchLine oSketchLine1 = null;
            SketchLine oSketchLine2 = null;

            SketchEllipticalArc oSketchBigArc = null;
            SketchEllipticalArc oSketchSmallArc = null;
            
            

            float PadDiameter = pDetail.GetPadDiameter() / 2;

            switch (pElement.m_nOrientation)
            {
                case 1:
                    ouVector = geom.CreateUnitVector2d(1, 0);
                    oSketchPointCenter = oSketch.SketchPoints.Add(geom.CreatePoint2d(Center.X * IGlobalRenderer.InchtoCmMultiplier, (Center.Y + y) * IGlobalRenderer.InchtoCmMultiplier), true);
                    oSketchPointBigArc = oSketch.SketchPoints.Add(geom.CreatePoint2d((Center.X + X) * IGlobalRenderer.InchtoCmMultiplier, Center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    oSketchPointSmallArc = oSketch.SketchPoints.Add(geom.CreatePoint2d((Center.X + r) * IGlobalRenderer.InchtoCmMultiplier, Center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    break;

                case 2:
                    ouVector = geom.CreateUnitVector2d(-1, 0);
                    oSketchPointCenter = oSketch.SketchPoints.Add(geom.CreatePoint2d(Center.X * IGlobalRenderer.InchtoCmMultiplier, Center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    oSketchPointBigArc = oSketch.SketchPoints.Add(geom.CreatePoint2d((Center.X - X) * IGlobalRenderer.InchtoCmMultiplier, (Center.Y + y) * IGlobalRenderer.InchtoCmMultiplier), true);
                    oSketchPointSmallArc = oSketch.SketchPoints.Add(geom.CreatePoint2d((Center.X - r) * IGlobalRenderer.InchtoCmMultiplier, (Center.Y + y) * IGlobalRenderer.InchtoCmMultiplier), true);
                    break;

                case 3:
                    ouVector = geom.CreateUnitVector2d(0, 1);
                    oSketchPointCenter = oSketch.SketchPoints.Add(geom.CreatePoint2d(Center.X * IGlobalRenderer.InchtoCmMultiplier, Center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    oSketchPointBigArc = oSketch.SketchPoints.Add(geom.CreatePoint2d((Center.X + y) * IGlobalRenderer.InchtoCmMultiplier, (Center.Y + X) * IGlobalRenderer.InchtoCmMultiplier), true);
                    oSketchPointSmallArc = oSketch.SketchPoints.Add(geom.CreatePoint2d((Center.X + y) * IGlobalRenderer.InchtoCmMultiplier, (Center.Y + r) * IGlobalRenderer.InchtoCmMultiplier), true);
                    break;

                case 4:
                    ouVector = geom.CreateUnitVector2d(0, -1);
                    oSketchPointCenter = oSketch.SketchPoints.Add(geom.CreatePoint2d((Center.X + y) * IGlobalRenderer.InchtoCmMultiplier, Center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                    oSketchPointBigArc = oSketch.SketchPoints.Add(geom.CreatePoint2d(Center.X * IGlobalRenderer.InchtoCmMultiplier, (Center.Y - X) * IGlobalRenderer.InchtoCmMultiplier), true);
                    oSketchPointSmallArc = oSketch.SketchPoints.Add(geom.CreatePoint2d(Center.X * IGlobalRenderer.InchtoCmMultiplier, (Center.Y - r) * IGlobalRenderer.InchtoCmMultiplier), true);
                    
                    break;
            }
                       
            // The outer arc spans the pad surface and the inner arc spans the wall's outer
            // surface. The profile between them is closed the same way as in Draw3D.
            oSketchBigArc = oSketch.SketchEllipticalArcs.Add(oSketchPointCenter, ouVector, X * IGlobalRenderer.InchtoCmMultiplier, minorHgt * IGlobalRenderer.InchtoCmMultiplier, 0, Math.PI / 2);
            oSketchSmallArc = oSketch.SketchEllipticalArcs.Add(oSketchPointCenter, ouVector, r * IGlobalRenderer.InchtoCmMultiplier, height * IGlobalRenderer.InchtoCmMultiplier, 0, Math.PI / 2);

            oSketchLineDistance = oSketch.SketchLines.AddByTwoPoints(oSketchBigArc.EndSketchPoint, oSketchSmallArc.EndSketchPoint);
            if (y > 0)
            {
                oSketchLine1 = oSketch.SketchLines.AddByTwoPoints(oSketchBigArc.StartSketchPoint, oSketchPointBigArc);
                oSketchLine2 = oSketch.SketchLines.AddByTwoPoints(oSketchSmallArc.StartSketchPoint, oSketchPointSmallArc);
                oSketchLine = oSketch.SketchLines.AddByTwoPoints(oSketchLine1.EndSketchPoint, oSketchLine2.EndSketchPoint);               
            }
            else
                oSketchLine = oSketch.SketchLines.AddByTwoPoints(oSketchBigArc.StartSketchPoint, oSketchSmallArc.StartSketchPoint);

            Profile oProfile = oSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
            PartFeatures oPartFeatures = oPartDef.Features;

            RevolveFeatures oRevolveFeatures = oPartFeatures.RevolveFeatures;
            // Revolved as a new body, so the shell stays a separate body from the head wall.
            RevolveFeature oRevolveFeature = oRevolveFeatures.AddByAngle(oProfile, oSketchLineDistance, 2 * Math.PI, PartFeatureExtentDirectionEnum.kPositiveExtentDirection, PartFeatureOperationEnum.kNewBodyOperation);
            
            // Hidden before it is returned, so the shell does not show in the model.
            oRevolveFeature.SurfaceBodies[1].Visible = false;

            return oRevolveFeature.SurfaceBodies[1];
        }

        /// <summary>
        /// Draws the insulation layer over the head and colours it. It returns the bodies from
        /// InsertHead, or null when there is no insulation, when the user declines the default
        /// thickness, or when an exception is logged.
        /// </summary>
        public override ObjectCollection DrawInsulation3D(PartDocument oPartDoc, GalveVio.Element pElement, Point center)
        {
            GalveVio.CEllipse pEllipse = (GalveVio.CEllipse)pElement;
            ObjectCollection items = null;
            try
            {
                
                // An ellipse without insulation returns null without any drawing or dialog.
                if (pEllipse.m_pInsulation != null)
                {
                    string sWarningMsg; 
                    // A thickness of 0 or less prompts the user. Answering Yes writes 0.01 into
                    // the insulation object, so later calls see that value without asking again.
                    if (pEllipse.m_pInsulation.m_fThkness <= 0)
                    {
                        // The element description is used when it is non-blank after trimming.
                        // Otherwise the word "Ellipse" names it in the message.
                        sWarningMsg = "Insulation Thickness for " + 
                            ((pEllipse.m_strDesc != null && pEllipse.m_strDesc.Trim().Length > 0) ?
                             pEllipse.m_strDesc : "Ellipse") +
                            " is 0.";
                        if (MessageBox.Show(sWarningMsg + "\nDo you want to continue with default thickness = 0.1 inch?", "Insulation Thickness", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            pEllipse.m_pInsulation.m_fThkness = .01f;
                            sWarningMsg += " is 0. So drawn with default thickness 0.01";
                            m_active_inp.GetLogHandler().WriteLog("\t" + sWarningMsg);
                        }
                        else
                        {
                            sWarningMsg += " You choosed to skip drawing with default thickness.";
                            m_active_inp.GetLogHandler().WriteLog("\t" + sWarningMsg);
                            // Returns before anything is drawn, and the thickness is left
                            // unchanged.
                            return null;
                        }
                    }
                    float thk = Math.Max(pEllipse.m_fFinishedThkness, pEllipse.m_fNominalThkness);
                    float ID;
                    if (pEllipse.m_bOD)
                        ID = pEllipse.m_fInsideDiameter - 2 * thk;
                    else
                        ID = pEllipse.m_fInsideDiameter;
                    // h1 is the outside radius of the wall and h2 adds the insulation on top.
                    // Example: inside diameter 60, thickness 0.5 and insulation 2 give h1 = 30.5
                    // and h2 = 32.5.
                    float h1 = (ID + 2 * thk) / 2;
                    float h2 = h1 + pEllipse.m_pInsulation.m_fThkness;
                    
                    float y = pElement.m_fDistance * 12;

                    IMyCreateSphere mySphere = new IMyCreateSphere();
                    // The final false flag, together with h1 and h2 as inner and outer radii,
                    // builds the layer outside the wall. DrawLining3D passes true with radii
                    // inside the wall.
                    items = mySphere.InsertHead(oPartDoc, center, pEllipse, h1, h2, pEllipse.m_fHeadFactor, pEllipse.m_pInsulation.m_fThkness, y, pEllipse.m_nOrientation, false);
                  
                    System.Drawing.Color color = IGlobalRenderer.GetRegistrySetting().InsulationColor;

                    RenderStyle oCyineder_Ins = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Insulation");

                    // As in Draw3D, the last feature in the part is taken to be the one InsertHead
                    // just created.
                    PartFeature createdFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    createdFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oCyineder_Ins);

                    // The iProperties update is skipped when Draw3D never set the input on this
                    // instance.
                    if (this.m_active_inp != null)
                    {
                        pEllipse.m_pInsulation.UpdateiProperties(m_active_inp.m_unit, m_active_inp.m_unitLabel);
                        IGlobalRenderer.UpdateiPropertes(pEllipse.m_pInsulation.GetProperties(), oPartDoc);
                    }
                }
            }
            catch
            {
                // Write to log file for exception case
                m_active_inp.GetLogHandler().WriteLog(pElement.m_nType, pEllipse.m_strDesc, "Insulation", pEllipse.m_pInsulation.m_strDetailID);
            }

            return items;
            
        }

        /// <summary>
        /// Draws a lining layer inside the head wall and colours it. Nothing happens when the
        /// ellipse has no lining, and there is no exception handling.
        /// </summary>
        public override void DrawLining3D(PartDocument oPartDoc, GalveVio.Element pElement, Point center)
        {
             GalveVio.CEllipse pEllipse = (GalveVio.CEllipse)pElement;
            if (pEllipse.m_pLining != null)
            {
                float thk = Math.Max(pEllipse.m_fFinishedThkness, pEllipse.m_fNominalThkness);

                float ID;
                if (pEllipse.m_bOD)
                    ID = pEllipse.m_fInsideDiameter - 2 * thk;
                else
                    ID = pEllipse.m_fInsideDiameter;
                
                // OD is the inside radius of the wall and ID1 is that radius less the lining
                // thickness. Example: inside diameter 60 and lining 0.25 give 30 and 29.75.
                float OD = ID / 2;
                float ID1 = OD - pEllipse.m_pLining.m_fThkness;

                float y = pElement.m_fDistance * 12;

                IMyCreateSphere mySphere = new IMyCreateSphere();
                // The bodies InsertHead returns are discarded. Only the feature colouring below
                // refers to the result.
                mySphere.InsertHead(oPartDoc, center, pEllipse, ID1, OD, pEllipse.m_fHeadFactor, pEllipse.m_pLining.m_fThkness, y, pEllipse.m_nOrientation, true);

                System.Drawing.Color color = IGlobalRenderer.GetRegistrySetting().LiningColor;
                RenderStyle oCyineder_Lin = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Lining");

                // Colours the last feature in the part, which is taken to be the lining just
                // inserted.
                PartFeature createdFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                createdFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oCyineder_Lin);
               
               
            }
         }
    }
}
