/*
 * Builds a half pipe jacket solid in an Inventor part. Draw3D reads the jacket's length, pitch,
 * distance and start angle from the detail and the shell radius from the parent element, then
 * calls CreateJacketHelix to produce the bodies. CreateJacketHelix samples a helix of whole coils
 * on the shell's outside radius and joins the samples in a 3D sketch. It sweeps a ring
 * cross-section along that curve and subtracts a cylinder of the shell's outside diameter, so only
 * the part outside the shell remains. Draw3D then colours the newest feature and moves the
 * returned bodies into place by rotations and a drag chosen by the parent's orientation.
 */
using System;
using System.Drawing.Imaging;
using Inventor;
using GalveVio;

namespace VelleTra
{
    /// <summary>
    /// Renders a half pipe jacket.
    /// </summary>
    public class IHalfPipeJacket : IDetail
    {
        public IHalfPipeJacket()
            : base()
        {
        }
		~IHalfPipeJacket()
		{
		}
		public ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc,CInput pDoc,Element pParent, CDetail pDetail)
		{
            // The cast runs outside the try block, so a detail that is not a CHalfPipeJacket
            // throws to the caller instead of being logged.
            CHalfPipeJacket pHalfPipeJacket = (CHalfPipeJacket)pDetail;//reference is better than recast
			try
			{
                Application oApplication = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
                WorkAxis XAxis = null;
                WorkAxis YAxis = null;
                WorkAxis ZAxis = null;

                // The three work axes returned here are the ones the move definition below rotates
                // about.
                IGlobalRenderer.CreateElementAxes(oPartDoc, center, ref XAxis, ref YAxis, ref ZAxis);//this function draws the ws axes for supports.
               
                System.Drawing.Color halfPipeJacketColor = IGlobalRenderer.GetRegistrySetting().HalfPipeJacketColor;
                // The style is built from the jacket colour stored in the registry settings and is
                // applied to the helix feature once it exists.
                RenderStyle dimpleStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, halfPipeJacketColor.R, halfPipeJacketColor.G, halfPipeJacketColor.B, "Half Pipe Jacket");

                // set up jacket  physical dimnesions
                float fJacketLength = pHalfPipeJacket.m_fLengthAlongShell * GalveVio.Global.FEETTOINCH;//length of half pipe jacket along shell in feet

                //modify the vertical distance in order
                float fDistanceInch = (float)(pDetail.m_fDistance * GalveVio.Global.FEETTOINCH);

                float fInsideDiameter = pParent.m_fInsideDiameter;
                float fRadius;// radius from center of the pipe
                int fH = 50;
                int fSweepStep = 10;
                // Half the parent's outside diameter puts the helix centreline on the outer
                // surface of the shell, which is what lets the later cylinder subtraction cut the
                // swept tube in half.
                fRadius = (float)(pParent.GetOutsideDiameter(0) * 0.5);

                // Define properties of the helix.
                int iNumberOfCoils = (int)Math.Ceiling(fJacketLength / pHalfPipeJacket.m_fPitch);
                // Coils are rounded up so the helix covers the full length, e.g. length 30 and
                // pitch 12 give Ceiling(2.5) = 3; the Max keeps at least one coil when the length
                // is zero or negative.
                iNumberOfCoils = Math.Max(iNumberOfCoils, 1);

                // The height passed is one pitch more than the jacket length, matching the extra
                // 360 degrees CreateJacketHelix adds to its rise divisor; fH only sizes the point
                // buffer there.
                ObjectCollection szSurfaceBodies = CreateJacketHelix(oPartDoc, center, fJacketLength + pHalfPipeJacket.m_fPitch, fRadius, fH, fSweepStep, iNumberOfCoils, pParent, pDetail);

                // Inventor collections are 1-based, so indexing by Count takes the last feature in
                // the part.
                PartFeature oHelixFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oHelixFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, dimpleStyle);

                MoveDefinition oMoveDefinition = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(szSurfaceBodies);

                // The helix is built around the Z axis; orientation values below 3 turn it -90
                // degrees about X, spin it about Z to the start angle and shift it along Y by the
                // distance, while other values turn it about Z, spin it about X and shift it along
                // X.
                if (pParent.m_nOrientation < 3)
                {
                    oMoveDefinition.AddRotateAboutAxis(XAxis, true, Global.DegreeToRadian(-90));
                    oMoveDefinition.AddRotateAboutAxis(ZAxis, true, Global.DegreeToRadian(Global.ConvertLayoutAngle(pHalfPipeJacket.m_fStartAngle, 0, pDoc)));
                    oMoveDefinition.AddFreeDrag(0.0f, (float)(fDistanceInch * VelleTra.IGlobalRenderer.InchtoCmMultiplier), 0.0f);
                }
                else
                {
                    oMoveDefinition.AddRotateAboutAxis(ZAxis, true, Global.DegreeToRadian(90));
                    oMoveDefinition.AddRotateAboutAxis(XAxis, true, Global.DegreeToRadian(Global.ConvertLayoutAngle(pHalfPipeJacket.m_fStartAngle, 0, pDoc)));
                    oMoveDefinition.AddFreeDrag((float)(fDistanceInch * VelleTra.IGlobalRenderer.InchtoCmMultiplier), 0.0f, 0.0f);
                }
               
                // The rotations and the drag in the one definition become a single move feature on
                // the returned bodies.
                MoveFeature oMovefeat = oPartCompDef.Features.MoveFeatures.Add(oMoveDefinition);
           }
			catch
			{
                // Any failure while drawing is logged with the parent's type and description and
                // the detail ID, and the method still returns normally.
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Half Jacket", pDetail.m_strDetailID);
			}
		
			// Null is returned in every case; the jacket exists only as features in the part
			// document.
			return null;
		}
        // Function that creates a helical curve.
        public  ObjectCollection CreateJacketHelix(
            PartDocument oPartDoc,
            Point center,
            float height,
            float radius,
            int iResolution,
            int iSweepStep,
            int nCoils,
            Element pParent,//host pipe to make sure we have the inside and outside diameter
            CDetail pDetail)
        {
            CHalfPipeJacket pHalfPipeJacket = (CHalfPipeJacket)pDetail;

            float y, r;
            int sweepResolution = iSweepStep;
            int sweepBegin = 0;
            int sweepEnd = 360 * nCoils;
            int tempangle;
            int angleStep = sweepBegin;
            int angleEnd = angleStep + sweepEnd;
            // With 3 coils and a 10 degree step the sweep is 1080 degrees and angleSteps is
            // 1080/10 + 1 = 109, one sample per step including both ends.
            int angleSteps = System.Math.Abs((angleEnd - angleStep) / sweepResolution) + 1;
            int totalCoilStep = iResolution;

            float y1, z1, alpha_d, x_d, y_d;
            // The buffer is also scaled by iResolution, so it is larger than the points the loop
            // fills; only the first n entries are used.
            IPoint[] xPointsOut = new IPoint[angleSteps*(totalCoilStep+1)*2];

            for (int j = 0; j < angleSteps * (totalCoilStep + 1) * 2; j++) xPointsOut[j] = new IPoint();

            // Determine the coordinates of the 3D point
            angleEnd -= angleStep;
            angleStep = 0;

            y = 0;
            // Vertical rise per sample point: height covers one coil more than the sweep, so each
            // step of sweepResolution degrees climbs height over (sweep + 360) degrees. Example:
            // 3 coils, height 40, step 10 gives 10*(40/1440) ≈ 0.278 per point.
            float avgPitch = sweepResolution * (height / (angleEnd - angleStep + 360));
            int n = 0;

            // radius of the jacket cross-section
            float fNominalSize = (float)pHalfPipeJacket.m_nNominalSize / 2;
            // A positive inner radius replaces half the nominal size as the outer radius of the
            // cross-section.
            if (pHalfPipeJacket.m_fInnerRadius > 0.0f) fNominalSize = pHalfPipeJacket.m_fInnerRadius;

            r = radius;
            n = 0;
            tempangle = angleStep;

            //keep looping until end condition reached
            while (tempangle <= angleEnd)
            {

                // 0.01745 is pi/180 rounded, turning degrees into radians.
                alpha_d = 0.01745f * tempangle;//angle in radians
                y1 = (float)Math.Sin(alpha_d);
                z1 = (float)Math.Cos(alpha_d);

                x_d = r * z1;
                y_d = r * y1;

                // The rise is added before the point is stored, so the first sample sits one step
                // above the centre's height rather than at it.
                y += avgPitch;

                xPointsOut[n].X = (float)(x_d * IGlobalRenderer.InchtoCmMultiplier);//outside x in general coordinates.  

                xPointsOut[n].Y = (float)(y_d * IGlobalRenderer.InchtoCmMultiplier);

                xPointsOut[n].Z = (float)((y)*IGlobalRenderer.InchtoCmMultiplier);//outside z in general coordinates.  

                n++;

                tempangle += (int)sweepResolution;
            }

            int steps = n;

            Application oApplication = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry transGeo = oApplication.TransientGeometry;
            TransientObjects oTO = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection partsToMerge = oTO.CreateObjectCollection();
            TransientBRep oTB = oApplication.TransientBRep;

            WorkPoint[] workPointColl = new WorkPoint[steps];
            // Each fixed work point is a sample shifted by the centre; the centre is in inches and
            // is converted here, while the samples are already in centimetres.
            for (int kk = 0; kk < steps; kk++) workPointColl[kk] = oPartCompDef.WorkPoints.AddFixed(transGeo.CreatePoint(xPointsOut[kk].X + (center.X * IGlobalRenderer.InchtoCmMultiplier), xPointsOut[kk].Y + (center.Y * IGlobalRenderer.InchtoCmMultiplier), xPointsOut[kk].Z + (center.Z * IGlobalRenderer.InchtoCmMultiplier)), true);

            // create the 3D sketch which we want to sweep later.

            Sketch3D oSketch3D = oPartDoc.ComponentDefinition.Sketches3D.Add();
            SketchLine3D oSketchLine3D = null;

            //create the curve by triggering the addbytwopoints in Sketch3D.
            for (n = 1; n < steps-1; n++) oSketchLine3D = oSketch3D.SketchLines3D.AddByTwoPoints((object)workPointColl[n], (object)workPointColl[n + 1], true, (radius * IGlobalRenderer.InchtoCmMultiplier));
            // Lines join consecutive points with a bend of the helix radius; the segment from
            // point 0 to 1 is added after the loop, so oSketchLine3D holds that segment when the
            // path is created from it.
            oSketchLine3D = oSketch3D.SketchLines3D.AddByTwoPoints((object)workPointColl[0], (object)workPointColl[1], true, (radius * IGlobalRenderer.InchtoCmMultiplier));

            Path oPathObject = oPartCompDef.Features.CreatePath(oSketchLine3D);

            // The first work plane is offset by the first sample's X so the helper sketch passes
            // through the start of the helix.
            WorkPlane pWorkPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1],
            xPointsOut[0].X + (center.X * IGlobalRenderer.InchtoCmMultiplier),
                true);

            PlanarSketch oPlanarSketch = oPartCompDef.Sketches.Add(pWorkPlane, false);

            Point2d p1, p2;
            p1 = oPlanarSketch.ModelToSketchSpace(transGeo.CreatePoint(xPointsOut[0].X + (center.X * IGlobalRenderer.InchtoCmMultiplier),
                    xPointsOut[0].Y + (center.Y * IGlobalRenderer.InchtoCmMultiplier),
                    xPointsOut[0].Z + (center.Z * IGlobalRenderer.InchtoCmMultiplier)));

            // p2 takes the first sample's model Y, nudged by 0.0001, and its Z as sketch
            // coordinates; the end point of the short line to it is mapped back to model space as
            // p3, which centres the cross-section circles.
            p2 = transGeo.CreatePoint2d((double)xPointsOut[0].Y + (double)center.Y * IGlobalRenderer.InchtoCmMultiplier + .0001f,
                    xPointsOut[0].Z + (center.Z * IGlobalRenderer.InchtoCmMultiplier));

            SketchLine oSketchLine = oPlanarSketch.SketchLines.AddByTwoPoints(p1,p2);
            Point p3;
            p3 = oPlanarSketch.SketchToModelSpace(oSketchLine.EndSketchPoint.Geometry);

            // The circles go on a plane offset by the first sample's Y; at angle 0 that Y is zero,
            // so the plane passes through the centre's Y.
            pWorkPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2],
            xPointsOut[0].Y + (center.Y * IGlobalRenderer.InchtoCmMultiplier),
                   true);

            oPlanarSketch = oPartCompDef.Sketches.Add(pWorkPlane, false);
            oPlanarSketch.SketchCircles.AddByCenterRadius(oPlanarSketch.ModelToSketchSpace(p3),(double)(fNominalSize * IGlobalRenderer.InchtoCmMultiplier));

            // c_thickness
            float jacketThickness = pHalfPipeJacket.m_fJacketThickness;
            // A zero or negative thickness would put the inner circle on or outside the outer one,
            // so 0.1 inch is used instead.
            if (jacketThickness <= 0.0f) jacketThickness = 0.1f;//fool proof

            //draw the inner circle.
            oPlanarSketch.SketchCircles.AddByCenterRadius(oPlanarSketch.ModelToSketchSpace(p3), (double)((fNominalSize-jacketThickness) * IGlobalRenderer.InchtoCmMultiplier));

            // The outer and inner circles form a ring profile, e.g. nominal size 4 and thickness
            // 0.25 give radii 2 and 1.75 inches.
            Profile oProfile = oPlanarSketch.Profiles.AddForSolid();

            PartFeatures oPartFeatures = oPartCompDef.Features;
            SweepFeatures oLoftFeatures = oPartFeatures.SweepFeatures;
            SweepDefinition oLoftDef = oLoftFeatures.CreateSweepDefinition(
                SweepTypeEnum.kPathSweepType,
                oProfile,
                oPathObject,
                PartFeatureOperationEnum.kNewBodyOperation);

            // The sweep is made as a new body rather than joined to existing ones, so it can be
            // copied and cut on its own below.
            SweepFeature oLoftFeature = oLoftFeatures.Add(oLoftDef);

            // Cut

            Point point1 = null;
            Point point2 = null;
            //define the cylinder of the host shell to subtract.
            point1 = oApplication.TransientGeometry.CreatePoint(
                center.X * IGlobalRenderer.InchtoCmMultiplier,
                center.Y * IGlobalRenderer.InchtoCmMultiplier,
                (center.Z- fNominalSize)*IGlobalRenderer.InchtoCmMultiplier+xPointsOut[0].Z
                );
            // The cylinder runs from one cross-section radius below the first sample's height to
            // one above the last, so it spans the whole swept tube.
            point2 = oApplication.TransientGeometry.CreatePoint(
                center.X * IGlobalRenderer.InchtoCmMultiplier,
                center.Y * IGlobalRenderer.InchtoCmMultiplier,
                (center.Z + fNominalSize) * IGlobalRenderer.InchtoCmMultiplier+xPointsOut[steps-1].Z
                );

            // Its radius equals the helix radius, so subtracting it removes the half of the tube
            // inside the shell and leaves the half pipe.
            SurfaceBody oSpoolBody = oTB.CreateSolidCylinderCone(point1, point2, (double)((pParent.GetOutsideDiameter(0) / 2) * IGlobalRenderer.InchtoCmMultiplier),
                (double)((pParent.GetOutsideDiameter(0) / 2) * IGlobalRenderer.InchtoCmMultiplier),
                (double)((pParent.GetOutsideDiameter(0) / 2) * IGlobalRenderer.InchtoCmMultiplier)
                );
           
            //find the surface body
            SurfaceBody oCylinderBody1 = oTB.Copy(oLoftFeature.SurfaceBodies[1]);

            // The original sweep body is hidden and only a transient copy is cut, so the visible
            // result is the base feature built from that copy.
            oLoftFeature.SurfaceBodies[1].Visible = false;
            oTB.DoBoolean(oCylinderBody1, oSpoolBody, BooleanTypeEnum.kBooleanTypeDifference);

            NonParametricBaseFeature oSolidBaseFeature = IGlobalRenderer.CreateSolid(oPartDoc, oCylinderBody1);

            // Bodies are gathered with 1-based indexes and returned for Draw3D to move.
            for (int i = 1; i <= oSolidBaseFeature.SurfaceBodies.Count; i++) partsToMerge.Add(oSolidBaseFeature.SurfaceBodies[i]);
            return partsToMerge;
        }
	}
}
