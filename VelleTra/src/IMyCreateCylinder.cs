/*
 * Creates cylindrical solids in an Inventor part. CreatePartialCylinder approximates an annular
 * sector with straight segments: it samples inner and outer arcs through
 * IGlobalRenderer.GeneratePointsOnPartialCircle, sketches the closed outline on a new offset work
 * plane and extrudes it as a new body. Insert_Cylinder builds exact transient cylinders instead,
 * subtracts the inner one when a bore is requested, and adds the result to the part through
 * IGlobalRenderer.CreateSolid. Radii, heights and sketch coordinates are multiplied by
 * IGlobalRenderer.InchtoCmMultiplier before they reach Inventor.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Inventor;

namespace VelleTra
{
    public class IMyCreateCylinder
    {
        public float m_fRotationAngle;
        public float m_fRotationAngleX;
        public float m_fRotationAngleZ;
        public bool m_bNeedToRotate = false;

        public IMyCreateCylinder()
        {
            m_fRotationAngle = 0f;
            m_fRotationAngleX = 0f;
            m_fRotationAngleZ = 0f;
            m_bNeedToRotate = false;
        }

        ~IMyCreateCylinder()
        {

        }

        public Inventor.ObjectCollection CreatePartialCylinder(
            PartDocument oPartDoc, IPoint center, float innerradius, float outerradius, float height,
            int numSides, int plane, float startAngle, float endAngle)
        {
            IPoint o_center = center;
            IPoint o_endOfAxis = new IPoint();

            // plane selects the axis direction: 1 is along Y, 2 is along X, and any other value is
            // along Z.
            if (plane == 1)
                o_endOfAxis.Set(o_center.X, o_center.Y + height, o_center.Z);
            else if (plane == 2)
                o_endOfAxis.Set(o_center.X + height, o_center.Y, o_center.Z);
            else
                o_endOfAxis.Set(o_center.X, o_center.Y, o_center.Z + height);

            // The angles are in degrees. 0.017453292 converts them to radians and 6.2831855 is a
            // full turn, so arc_percent is the fraction of a circle covered, whichever angle is
            // larger.
            float arc_rad = (float)Math.Abs(endAngle - startAngle) * 0.017453292f;
            float arc_percent = arc_rad / 6.2831855f;
            // The point count scales numSides for a full circle down to the arc, plus one for the
            // closing point, with a minimum of 3. For example, 0 to 90 degrees with numSides 36
            // gives 0.25 * 36 + 1 = 10 points, while 0 to 5 degrees gives 1.5, truncated to 1 and
            // raised to 3.
            int arc_num = Math.Max(3, (int)(arc_percent * numSides + 1));
            IPoint[] arrPointsInner = new IPoint[arc_num];
            IPoint[] arrPointsOuter = new IPoint[arc_num];

            for (int i = 0; i < arc_num; i++)
            {
                arrPointsInner[i] = new IPoint();
                arrPointsOuter[i] = new IPoint();
            }

            // Both arcs are generated with the same count, center, plane and angles; the sketch
            // below pairs their points by index.
            IGlobalRenderer.GeneratePointsOnPartialCircle(ref arrPointsInner, o_center, innerradius, plane, arc_num, startAngle, endAngle);
            IGlobalRenderer.GeneratePointsOnPartialCircle(ref arrPointsOuter, o_center, outerradius, plane, arc_num, startAngle, endAngle);


            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition pComponentDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientGeometry oTG = oInvApp.TransientGeometry;
            Inventor.TransientObjects o_transientObjs = IGlobalRenderer.GetApplication().TransientObjects;
            Inventor.ObjectCollection o_sourceObjsCollection = o_transientObjs.CreateObjectCollection(System.Reflection.Missing.Value);

            WorkPlane working_plane = null;

            // For plane 1 the sketch lies on a plane offset from the second default work plane by
            // center.Y and uses X and Z. For any other value, including 2, it lies on the third
            // default work plane offset by center.Z and uses X and Y.
            if (plane == 1)
                working_plane = pComponentDef.WorkPlanes.AddByPlaneAndOffset(
                    pComponentDef.WorkPlanes[2], center.Y * IGlobalRenderer.InchtoCmMultiplier, true);
            else
                working_plane = pComponentDef.WorkPlanes.AddByPlaneAndOffset(
                    pComponentDef.WorkPlanes[3], center.Z * IGlobalRenderer.InchtoCmMultiplier, true);

            PlanarSketch sketch = pComponentDef.Sketches.Add(working_plane);

            SketchPoint[] arrSketchPointsInner = new SketchPoint[arc_num];
            SketchPoint[] arrSketchPointsOuter = new SketchPoint[arc_num];
            SketchLine[] arrSketchLines = new SketchLine[arc_num * 2];

            for (int i = 0; i < arc_num; i++)
            {
                if (plane == 1)
                {
                    arrSketchPointsInner[i] = sketch.SketchPoints.Add(oTG.CreatePoint2d(
                        (arrPointsInner[i].X) * IGlobalRenderer.InchtoCmMultiplier,
                        (arrPointsInner[i].Z) * IGlobalRenderer.InchtoCmMultiplier), true);

                    arrSketchPointsOuter[i] = sketch.SketchPoints.Add(oTG.CreatePoint2d(
                        (arrPointsOuter[i].X) * IGlobalRenderer.InchtoCmMultiplier,
                        (arrPointsOuter[i].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                }
                else
                {
                    arrSketchPointsInner[i] = sketch.SketchPoints.Add(oTG.CreatePoint2d(
                        (arrPointsInner[i].X) * IGlobalRenderer.InchtoCmMultiplier,
                        (arrPointsInner[i].Y) * IGlobalRenderer.InchtoCmMultiplier), true);

                    arrSketchPointsOuter[i] = sketch.SketchPoints.Add(oTG.CreatePoint2d(
                        (arrPointsOuter[i].X) * IGlobalRenderer.InchtoCmMultiplier,
                        (arrPointsOuter[i].Y) * IGlobalRenderer.InchtoCmMultiplier), true);
                }
            }

            // The outline is closed so that AddForSolid below finds one annular-sector loop. A
            // radial line joins the first inner and outer points, both arcs are drawn as
            // polylines, and a second radial line joins the last points.
            sketch.SketchLines.AddByTwoPoints(arrSketchPointsInner[0], arrSketchPointsOuter[0]);

            for (int i = 0; i < arc_num - 1; i++)
            {
                sketch.SketchLines.AddByTwoPoints(arrSketchPointsInner[i], arrSketchPointsInner[i + 1]);
                sketch.SketchLines.AddByTwoPoints(arrSketchPointsOuter[i], arrSketchPointsOuter[i + 1]);
            }

            sketch.SketchLines.AddByTwoPoints(arrSketchPointsInner[arc_num - 1], arrSketchPointsOuter[arc_num - 1]);

            Profile oProfile = sketch.Profiles.AddForSolid(
                true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

            Inventor.PartFeatures featuresCollection = pComponentDef.Features;
            Inventor.ExtrudeFeatures oExtrudFDs = featuresCollection.ExtrudeFeatures;
            Inventor.ExtrudeDefinition uExtrudeDef = oExtrudFDs.CreateExtrudeDefinition(
            oProfile, PartFeatureOperationEnum.kNewBodyOperation);

            // The extrusion runs height along the positive side of the sketch plane as a new body,
            // and its first body is returned in a collection.
            uExtrudeDef.SetDistanceExtent(height * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kPositiveExtentDirection);

            Inventor.ExtrudeFeature uExtrudeFDs = oExtrudFDs.Add(uExtrudeDef);
            o_sourceObjsCollection.Add(uExtrudeFDs.SurfaceBodies[1]);

            return o_sourceObjsCollection;
        }
        /// <summary>
        /// StartPoint and EndPoint are passed to Inventor unchanged, whereas the radii are
        /// converted with InchtoCmMultiplier.
        /// </summary>
        public Inventor.SurfaceBody Insert_Cylinder(Inventor.PartDocument oPartDoc, Inventor.Point StartPoint, Inventor.Point EndPoint, float outerRadius, float innerRadius)
        {
            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition pComponentDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientBRep oTransientBRep = oInvApp.TransientBRep;

            // The same radius is given for both base radii and for the top radius, so the result
            // is a straight cylinder rather than a cone.
            Inventor.SurfaceBody cylinder = oInvApp.TransientBRep.CreateSolidCylinderCone(StartPoint, EndPoint,
                outerRadius * IGlobalRenderer.InchtoCmMultiplier, outerRadius * IGlobalRenderer.InchtoCmMultiplier,
                outerRadius * IGlobalRenderer.InchtoCmMultiplier, System.Reflection.Missing.Value);

            Inventor.SurfaceBody cylinder_2 = null;

            // Only a positive innerRadius hollows the cylinder; zero or a negative value leaves it
            // solid.
            if (innerRadius > 0)
            {
                cylinder_2 = oInvApp.TransientBRep.CreateSolidCylinderCone(StartPoint, EndPoint,
                innerRadius * IGlobalRenderer.InchtoCmMultiplier, innerRadius * IGlobalRenderer.InchtoCmMultiplier,
                innerRadius * IGlobalRenderer.InchtoCmMultiplier, System.Reflection.Missing.Value);

                // DoBoolean changes its first argument in place, so cylinder becomes the tube.
                oTransientBRep.DoBoolean(cylinder, cylinder_2, Inventor.BooleanTypeEnum.kBooleanTypeDifference);
            }

            // The transient body becomes part geometry only through IGlobalRenderer.CreateSolid;
            // the first (1-based) body of the resulting feature is returned.
            Inventor.NonParametricBaseFeature returnFeature = IGlobalRenderer.CreateSolid(oPartDoc, cylinder);

            return returnFeature.SurfaceBodies[1];
        }
    }
}
