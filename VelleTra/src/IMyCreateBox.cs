/*
 * Builds a four-sided solid in an Inventor part and places it. Create_Faceted_BoxEx sketches a
 * closed quadrilateral on a new work plane, extrudes it by the height as a new body and returns
 * that body in a collection. InsertBox takes the height from the two given points and calls
 * Create_Faceted_BoxEx. It then optionally overrides the render style of the newest feature and
 * wraps the body in a move feature that rotates and drags it into place. InsertBox reads the
 * public move and rotation fields, so they must be set before the call to have any effect. Lengths
 * are multiplied by IGlobalRenderer.InchtoCmMultiplier before they reach Inventor.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using Inventor;
using GalveVio;

namespace VelleTra
{
    public class IMyCreateBox
    {
        /// <summary>
        /// Extra translation added by a second free drag in InsertBox, after the drag to (x1, y1,
        /// z1); it is multiplied by InchtoCmMultiplier there.
        /// </summary>
        public float m_xMove;
        public float m_zMove;
        public float m_yMove;

        /// <summary>
        /// Extra rotations in degrees. InsertBox applies the X one about the X work axis after the
        /// fixed -90 degree turn, and the Z one about the Z work axis after the Y turn.
        /// </summary>
        public float m_xRotation;
        public float m_zRotation;

        /// <summary>
        /// When this is not null, InsertBox sets it as an override render style on the feature just
        /// created; when it is null, the default style stays.
        /// </summary>
        public Inventor.RenderStyle m_Style;


        public IMyCreateBox()
        {
            m_xMove = 0f;
            m_zMove = 0f;
            m_yMove = 0f;

            m_xRotation = 0f;
            m_zRotation = 0f;
        }

        ~IMyCreateBox()
        {
        }

        public Inventor.ObjectCollection InsertBox(
             PartDocument oPartDoc,
             IPoint center,
             float x1, float y1, float z1, float x2, float y2, float z2,
             float width, float thickness, float fStartAngle,
             WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ,
             float topWidthOffset = 0f, float angle = 0f, float fRotAngle = 0f)
        {
            // Only the height comes from the two points here; x1, y1, z1 are reused below as the
            // drag target.
            CVector3D v = new CVector3D(x1, y1, z1, x2, y2, z2);
            float height = v.GetHeight();

            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition pComponentDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientObjects o_transientObjs = IGlobalRenderer.GetApplication().TransientObjects;

            Inventor.ObjectCollection result_objs = Create_Faceted_BoxEx(
                oPartDoc, center, width, height, thickness, topWidthOffset, angle);
            //---------------Style

            if (this.m_Style != null)
            {
                // Features is 1-based, so index Count is the most recently added feature: the
                // extrude just made by Create_Faceted_BoxEx. This step must run before the move
                // feature is added, or the style would land on the move feature instead.
                Inventor.PartFeature pPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                pPartFeature.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideRenderStyle, this.m_Style);
            }
            //---------------Style End


            Inventor.MoveDefinition moveDef = pComponentDef.Features.MoveFeatures.CreateMoveDefinition(result_objs);

            // Move steps apply in the order they are added: a fixed -90 degree turn about X, then
            // the caller's X, Y (fRotAngle) and Z rotations. All of these come before any drag, so
            // they act on the body before it is moved.
            moveDef.AddRotateAboutAxis(oWorkAxisX, true, GalveVio.Global.DegreeToRadian(-90));
            moveDef.AddRotateAboutAxis(oWorkAxisX, true, GalveVio.Global.DegreeToRadian(m_xRotation));
            moveDef.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fRotAngle));
            moveDef.AddRotateAboutAxis(oWorkAxisZ, true, GalveVio.Global.DegreeToRadian(m_zRotation));


            // The first drag moves the rotated body to (x1, y1, z1) and the second adds the
            // m_xMove/m_yMove/m_zMove offset; both are converted with InchtoCmMultiplier.
            moveDef.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier,
                                y1 * IGlobalRenderer.InchtoCmMultiplier,
                                z1 * IGlobalRenderer.InchtoCmMultiplier);

            moveDef.AddFreeDrag(m_xMove * IGlobalRenderer.InchtoCmMultiplier,
                                m_yMove * IGlobalRenderer.InchtoCmMultiplier,
                                m_zMove * IGlobalRenderer.InchtoCmMultiplier);


            // This turn is added after the drags, so fStartAngle swings the already placed body
            // about the Y work axis, orbiting it rather than spinning it in place. Moving this
            // step before the drags would change the final position.
            moveDef.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fStartAngle));


            // The returned collection holds the move feature's bodies, not the collection from
            // Create_Faceted_BoxEx.
            Inventor.MoveFeature moveFeature = pComponentDef.Features.MoveFeatures.Add(moveDef);

            Inventor.ObjectCollection surfs = o_transientObjs.CreateObjectCollection(System.Reflection.Missing.Value);

            // SurfaceBodies is 1-based, hence i runs from 1 to Count inclusive.
            for (int i = 1; i <= moveFeature.SurfaceBodies.Count; i++)
                surfs.Add(moveFeature.SurfaceBodies[i]);

            return surfs;
        }
        /// <summary>
        /// angle goes straight into Math.Cos and Math.Sin, so it is in radians, unlike the degree
        /// values used in InsertBox.
        /// </summary>
        public Inventor.ObjectCollection Create_Faceted_BoxEx(
            PartDocument oPartDoc,
            IPoint center,
            float width, float height, float thickness,
            float topWidthOffset, float angle)
        {
            int numPoints = 8;
            IPoint[] points = new IPoint[numPoints];

            for (int i = 0; i < numPoints; i++)
                points[i] = new IPoint();

            // The corners lie on two parallel lines, half the thickness either side of the X axis,
            // each reaching half the width along the direction given by angle. For example, width
            // 4, thickness 2 and angle 0 give points 0, 1, 5, 4 at (-2, 1), (2, 1), (2, -1), (-2,
            // -1).
            float half_thickness = thickness / 2;
            float half_width = width / 2;
            float bottomwidth = half_width;
            float topwidth = half_width + topWidthOffset;

            var center_1 = new IPoint();
            var center_2 = new IPoint();

            center_1.Set(0, half_thickness, 0);
            center_2.Set(0, -half_thickness, 0);

            points[0].Set((float)(center_1.X - bottomwidth * Math.Cos(angle)), (float)(center_1.Y - bottomwidth * Math.Sin(angle)), center.Z);
            points[1].Set((float)(center_1.X + bottomwidth * Math.Cos(angle)), (float)(center_1.Y + bottomwidth * Math.Sin(angle)), center.Z);
            points[2].Set((float)(center_1.X + bottomwidth * Math.Cos(angle)), (float)(center_1.Y + bottomwidth * Math.Sin(angle)), center.Z + height);
            points[3].Set((float)(center_1.X - topwidth * Math.Cos(angle)), (float)(center_1.Y - topwidth * Math.Sin(angle)), center.Z + height);

            points[4].Set((float)(center_2.X - bottomwidth * Math.Cos(angle)), (float)(center_2.Y - bottomwidth * Math.Sin(angle)), center.Z);
            points[5].Set((float)(center_2.X + bottomwidth * Math.Cos(angle)), (float)(center_2.Y + bottomwidth * Math.Sin(angle)), center.Z);
            points[6].Set((float)(center_2.X + bottomwidth * Math.Cos(angle)), (float)(center_2.Y + bottomwidth * Math.Sin(angle)), center.Z + height);
            points[7].Set((float)(center_2.X - topwidth * Math.Cos(angle)), (float)(center_2.Y - topwidth * Math.Sin(angle)), center.Z + height);

            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition pComponentDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientGeometry oTG = oInvApp.TransientGeometry;
            Inventor.TransientObjects o_transientObjs = IGlobalRenderer.GetApplication().TransientObjects;
            Inventor.ObjectCollection o_sourceObjsCollection = o_transientObjs.CreateObjectCollection(System.Reflection.Missing.Value);

            // A new work plane at zero offset from the third default work plane holds the sketch,
            // so each call gets its own sketch plane.
            WorkPlane working_plane = pComponentDef.WorkPlanes.AddByPlaneAndOffset(
                pComponentDef.WorkPlanes[3], 0f, true);
            PlanarSketch sketch = pComponentDef.Sketches.Add(working_plane);

            SketchPoint[] pSketchPoints = new SketchPoint[4];
            SketchLine[] pSketchLines = new SketchLine[4];

            // Sketch corners are the computed points shifted by center.X and center.Y and then
            // converted. The order 0, 1, 5, 4 walks around the quadrilateral, so the four lines
            // below close it without crossing.
            pSketchPoints[0] = sketch.SketchPoints.Add(oTG.CreatePoint2d(
                (center.X + points[0].X) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Y + points[0].Y) * IGlobalRenderer.InchtoCmMultiplier),
                true);
            pSketchPoints[1] = sketch.SketchPoints.Add(oTG.CreatePoint2d(
                (center.X + points[1].X) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Y + points[1].Y) * IGlobalRenderer.InchtoCmMultiplier),
                true);
            pSketchPoints[2] = sketch.SketchPoints.Add(oTG.CreatePoint2d(
                (center.X + points[5].X) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Y + points[5].Y) * IGlobalRenderer.InchtoCmMultiplier),
                true);
            pSketchPoints[3] = sketch.SketchPoints.Add(oTG.CreatePoint2d(
                (center.X + points[4].X) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Y + points[4].Y) * IGlobalRenderer.InchtoCmMultiplier),
                true);

            pSketchLines[0] = sketch.SketchLines.AddByTwoPoints(pSketchPoints[0], pSketchPoints[1]);
            pSketchLines[1] = sketch.SketchLines.AddByTwoPoints(pSketchPoints[1], pSketchPoints[2]);
            pSketchLines[2] = sketch.SketchLines.AddByTwoPoints(pSketchPoints[2], pSketchPoints[3]);
            pSketchLines[3] = sketch.SketchLines.AddByTwoPoints(pSketchPoints[3], pSketchPoints[0]);

            // AddForSolid builds the solid profile from the closed loop of four lines.
            Profile oProfile = sketch.Profiles.AddForSolid(
                true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

            Inventor.PartFeatures featuresCollection = pComponentDef.Features;
            Inventor.ExtrudeFeatures oExtrudFDs = featuresCollection.ExtrudeFeatures;
            // kNewBodyOperation keeps the extrusion as a separate body rather than merging it with
            // existing ones, so InsertBox can move it on its own. The extrusion grows by height on
            // the positive side of the sketch plane.
            Inventor.ExtrudeDefinition uExtrudeDef = oExtrudFDs.CreateExtrudeDefinition(
            oProfile, PartFeatureOperationEnum.kNewBodyOperation);

            uExtrudeDef.SetDistanceExtent(height * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kPositiveExtentDirection);

            Inventor.ExtrudeFeature uExtrudeFDs = oExtrudFDs.Add(uExtrudeDef);
            // The new body is returned in a collection so InsertBox can pass it straight to
            // CreateMoveDefinition.
            o_sourceObjsCollection.Add(uExtrudeFDs.SurfaceBodies[1]);

            return o_sourceObjsCollection;
        }

    }
}
