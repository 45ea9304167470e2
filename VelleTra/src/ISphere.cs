/*
 * Builds the solid model of a spherical vessel element in Inventor. Each drawing method sketches
 * one closed profile on the part's third work plane and revolves it a full turn into a new body: a
 * quarter ring plus a straight band. The shell, the outer pad shell, the insulation and the lining
 * differ mainly in the two radii that bound that ring. The sphere's orientation value, 1 to 4,
 * chooses where the arc centre and the band go and which way the arcs start. Draw3D also gathers
 * nozzle bodies from the base class and advances the caller's center point by the sphere's
 * straight length, while placeNozzle queues the transforms that set nozzle bodies onto the inner
 * spherical surface as one move feature. Draw3D stores the input context that placeNozzle and
 * DrawInsulation3D read, so Draw3D must run on an instance before either of them.
 */
using System;
using System.Windows.Forms;
using GalveVio;
using Inventor;

namespace VelleTra
{
	/// <summary>
	/// Revolve-based renderer for CSphere elements. Every override receives a general Element and
	/// casts it to CSphere, so passing any other element type fails at that cast.
	/// </summary>
	internal class ISphere : IElement
	{
		/// <summary>
		/// Input context captured by Draw3D. placeNozzle reads its nozzle database flag without a
		/// null check, and DrawInsulation3D uses its log handler, so both depend on Draw3D having
		/// set it first.
		/// </summary>
		public CInput m_active_inp;
		public ISphere()
		{
			m_active_inp = null;
		}
		~ISphere()
		{
		}
	
	
		/// <summary>
		/// Draws the sphere shell, appends the nozzle bodies returned by the base class, and moves
		/// center past the sphere. It returns the shell body followed by those bodies. On any
		/// exception it logs the element and returns whatever was collected, which is null if the
		/// failure came before the collection was created.
		/// </summary>
		public ObjectCollection Draw3D(ref Inventor.Point center, PartDocument oPartDoc,
			CInput active_inp,CSphere sphere)
		{
			// Each call replaces the stored context, so later placeNozzle and DrawInsulation3D
			// calls see the context from the most recent Draw3D.
			m_active_inp = active_inp;
			float fHalfIDMinusCorrosion, fHalfODPlusThicness, cDistance;
			// The factor of 12 turns the sphere's straight length from feet into inches, and Max
			// keeps at least 0.001 so the band lines in the sketch never collapse to zero length.
			// For example, m_fDistance 0.5 gives 6, and 0 gives 0.001.
			cDistance = Math.Max(sphere.m_fDistance * 12f, 0.001f);  // previous it was 0.1 inch. It was also not taking into account Maximum side allowance for nozzle orientation = 1.0 inch.
			ObjectCollection colSurfaceBodyColl = null;
			// The inner radius is half the inside diameter, and the outer radius adds the finished
			// thickness. An inside diameter of 20 with thickness 0.5 gives a ring from 10 to 10.5
			// inches.
			fHalfIDMinusCorrosion = 0.5f * (sphere.GetInsideDiameter(0f));
			fHalfODPlusThicness = fHalfIDMinusCorrosion + sphere.m_fFinishedThkness;
			try
			{
				Inventor.Application oApp = IGlobalRenderer.GetApplication();

				PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
				// New Plane i.e. UC
				PlanarSketch oSketch_NewUC = (PlanarSketch)(oPartCompDef.Sketches.Add(oPartCompDef.WorkPlanes[3], false));	//	ZX Plane
				UnitVector2d oUnitVect=null;
				SketchPoint YAxis_stPoint=null,OuterDia_stPoint=null, InnerDia_stPoint=null;
				
				// Each case places three sketch points: the arc centre, and the outer and inner
				// ends of the straight band, which runs cDistance from the arc start points. The
				// unit vector is the direction the arcs start in. In case 1, with center at (0,0),
				// cDistance 6 and radii 10 and 10.5, the arc centre is (0,6) and the band ends at
				// (10.5,0) and (10,0), all scaled from inches to the sketch's centimetres.
				switch(sphere.m_nOrientation)
				{
				case 1:
					oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(1,0);
					YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true); 
					OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + fHalfODPlusThicness) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
					InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
					break;
				// Case 2 puts the arc centre on center itself, with the arcs starting toward
				// negative X. The band runs from the arc starts up to center.Y + cDistance, so the
				// straight part still spans center.Y to center.Y + cDistance, but the arcs sit at
				// its lower end instead of its upper one.
				case 2:
					oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(-1, 0);
					YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
					OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - fHalfODPlusThicness) * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true);
					InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true);
					break;
				// Cases 3 and 4 repeat the layout along X. The band spans center.X - cDistance to
				// center.X in case 3, and center.X to center.X + cDistance in case 4. The switch
				// covers only values 1 to 4; any other value leaves the points and the vector
				// null.
				case 3:
					oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(0, 1);
					YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - cDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
					OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + fHalfODPlusThicness) * IGlobalRenderer.InchtoCmMultiplier)), true);
					InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier)), true);
					break;
				case 4:
					oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(0, -1);
					YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + cDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
					OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - fHalfODPlusThicness) * IGlobalRenderer.InchtoCmMultiplier)), true);
					InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier)), true);
					break;
				}
				// Equal major and minor radii make both elliptical arcs circular quarter arcs
				// about the same centre, each sweeping π/2 from the unit vector direction. Their
				// end points therefore lie on the line through the centre at right angles to that
				// vector.
				SketchEllipticalArc oArcOD = oSketch_NewUC.SketchEllipticalArcs.Add(YAxis_stPoint, oUnitVect, fHalfODPlusThicness* IGlobalRenderer.InchtoCmMultiplier, (fHalfODPlusThicness * IGlobalRenderer.InchtoCmMultiplier), 0, Math.PI / 2);			// Circular Arc
				SketchEllipticalArc oArcID = oSketch_NewUC.SketchEllipticalArcs.Add(YAxis_stPoint, oUnitVect, fHalfIDMinusCorrosion*IGlobalRenderer.InchtoCmMultiplier, (fHalfIDMinusCorrosion*IGlobalRenderer.InchtoCmMultiplier), 0, Math.PI / 2);		//  Circular Arc
				
				// This segment joins the two arc end points, which both lie on that perpendicular
				// line, and it serves as the revolve axis below.
				SketchLine SketchLine_Line_Closed = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.EndSketchPoint, oArcID.EndSketchPoint);
				// The two band lines run from the arc start points to the outer and inner band
				// ends, and the next line crosses between those ends. Together with the arcs and
				// the axis line they close a single loop.
				SketchLine SketchLine_Line_Open1 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.StartSketchPoint, OuterDia_stPoint);
				SketchLine SketchLine_Line_Open2 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcID.StartSketchPoint, InnerDia_stPoint);
				SketchLine SketchLine_Line_Closed1 = oSketch_NewUC.SketchLines.AddByTwoPoints(SketchLine_Line_Open1.EndSketchPoint, SketchLine_Line_Open2.EndSketchPoint);
				// AddForSolid needs the loop closed to pick it up as a profile; a gap between any
				// of the six entities would leave no solid profile to revolve.
				Profile SketchProfile = oSketch_NewUC.Profiles.AddForSolid(true, Type.Missing, Type.Missing);
				PartFeatures oFeatures = oPartCompDef.Features;
				RevolveFeatures oRevolveFeatures = oFeatures.RevolveFeatures;
				// A full 2π turn about the axis line turns the quarter ring into a hemispherical
				// shell and the band into a cylindrical shell of length cDistance. Both come out
				// as one new body, separate from existing bodies.
				RevolveFeature RevolveFeature = oRevolveFeatures.AddByAngle(SketchProfile,
					SketchLine_Line_Closed, (6.283185307179586), PartFeatureExtentDirectionEnum.kPositiveExtentDirection, PartFeatureOperationEnum.kNewBodyOperation);
				System.Drawing.Color skSphereColor = IGlobalRenderer.GetRegistrySetting().SphereColor;
				RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, skSphereColor.R, skSphereColor.G, skSphereColor.B, "Sphere Color");
				// Features is 1-based and the revolve was just added, so indexing by Count returns
				// that revolve. The sphere colour from the stored settings then overrides its
				// appearance.
				PartFeature partFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
				partFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
				// The shell body goes first in the collection, ahead of any nozzle bodies.
				colSurfaceBodyColl = oApp.TransientObjects.CreateObjectCollection(Type.Missing);
				colSurfaceBodyColl.Add(RevolveFeature.SurfaceBodies[1]);
				// The base class receives center while it still marks this sphere's start point,
				// before it is advanced below. A null result simply adds nothing.
				ObjectCollection NozzleFlanges = base.Draw3D(ref center, oPartDoc, active_inp, sphere);
				if (NozzleFlanges != null)
					foreach (Object nFlange in NozzleFlanges)
						colSurfaceBodyColl.Add(nFlange);

				// Center advances by the straight length along X for any orientation above 2 and
				// along Y otherwise, staying in inches, unlike the sketch coordinates. For
				// example, center (0,0,0) with orientation 1 and cDistance 6 becomes (0,6,0).
				if (sphere.m_nOrientation > 2)	//	ZX Plane
					center = (oApp.TransientGeometry.CreatePoint(center.X + cDistance, center.Y, center.Z));
				else						//	XY Plane		 Default
					center = (oApp.TransientGeometry.CreatePoint(center.X, center.Y + cDistance, center.Z));
			}
			catch
			{
				// Any failure is only logged with the element type and description. Center is then
				// left where it was, and the returned collection may be null or hold only some
				// bodies.
				active_inp.GetLogHandler().WriteLog(sphere.m_nType, sphere.m_strDesc);
			}
			return colSurfaceBodyColl;
		}

		/// <summary>
		/// Moves the nozzle bodies onto the sphere. It builds one move definition for
		/// bodyCollection and lets iNozzle add its hillside and direction transforms. It then adds
		/// a drag to the surface point and a rotation by the layout angle, commits everything as a
		/// single move feature, and returns that feature's bodies. Setting bIsPad skips the jacket
		/// head radius substitution.
		/// </summary>
		public override ObjectCollection placeNozzle(PartDocument oPartDoc, Inventor.Point center, CNozzleBase pNozzle, INozzleBase iNozzle, ObjectCollection bodyCollection, Element pElement, bool bIsPad = false)
		{
			Element pHeadJacketDetail = null;
			CSphere sphere = (CSphere)pElement;

			// Convert angle as per Length to be set by PVElite convention (Which is along bottom U axis). 
			float dAngleDeg = Global.ConvertLayoutAngle(pNozzle.m_fLayoutAngle, 0, m_active_inp);
			float x, y, z, xLateral, yLateral, zLateral;
			// Degrees to radians: 90 degrees gives about 1.5708. Only the lateral branches use
			// this value; the other branches convert through Global.DegreeToRadian.
			float dAngleRad = dAngleDeg * 0.017453292f;

			float fNozzleDistance = pNozzle.m_fDistance;

			// 12 = 1 ft
			float cDistance = Math.Max(sphere.m_fDistance * 12f, 0.001f);
			float fHalfIDMinusCorrosion = 0.5f * (sphere.GetInsideDiameter(0f));

			// rotateHillside receives this flag by reference and may change it. Its final value
			// picks between the drag-and-rotate branches and the lateral offset branches below.
			bool bprotrudingInward = false;
			IPoint tmp1 = new IPoint();
			IPoint tmp2 = new IPoint();
			// Both points start at the origin. Only the non-lateral branches set them to the
			// sphere centre and the surface point; the lateral branches pass them to rotateNozzle
			// still at the origin.
			tmp1.Set(0, 0, 0); tmp2.Set(0, 0, 0);
			float dRefAngle = pNozzle.m_fReferenceAngle;

			PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
			// Every later transform is queued on this one definition and takes effect together
			// when MoveFeatures.Add runs at the end.
			MoveDefinition oMoveDef = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(bodyCollection);
			iNozzle.rotateHillside(oPartDoc, oMoveDef, ref bprotrudingInward, pNozzle, pElement, dRefAngle);

			float dNzlRadius = 0;
			// Here the outer radius comes straight from the outside diameter, not from the inner
			// radius plus thickness as in Draw3D.
			float fHalfODPlusThicness = 0.5f * (sphere.GetOutsideDiameter(0f));
			float dDistanceFromInsideSurface = 0;

			float fNominalDiameter = pNozzle.m_fNominalDiameter;
			// A positive nozzle database flag marks the nominal diameter as millimetres, so 101.6
			// becomes 4 inches.
			if (m_active_inp.m_nNozzleDataBase > 0)
				fNominalDiameter /= 25.4f;	// mm to inch
			// A positive nominal diameter takes priority, then a non-negative actual diameter. If
			// neither applies, the radius stays 0 and so does the depth computed next.
			if (fNominalDiameter > 0)
				dNzlRadius = fNominalDiameter / 2.0f;
			else if (pNozzle.m_fActualDiameter >= 0)
				dNzlRadius = pNozzle.m_fActualDiameter / 2.0f;

			// This is the depth of the spherical cap across the nozzle radius, R minus the square
			// root of R² - r². With R 10 and r 6 it is 10 - 8 = 2. Each drag below shifts the
			// nozzle toward the sphere centre by this depth. A nozzle radius at or above the inner
			// radius leaves the depth at 0.
			if (dNzlRadius < fHalfIDMinusCorrosion)
				dDistanceFromInsideSurface = fHalfODPlusThicness - (float)Math.Sqrt(fHalfODPlusThicness * fHalfODPlusThicness - dNzlRadius * dNzlRadius);

			float dSphereHeadRad = 0.0f;
			// A jacket head found at the nozzle's distance, for a non-pad placement, is checked
			// here. An actual head number of 2 replaces both radii with the jacket head radius and
			// that radius plus the head thickness, and the depth is recomputed from them.
			if (sphere.GetJacketHeadProperties(ref dSphereHeadRad, pNozzle.m_fDistance, ref pHeadJacketDetail) && !bIsPad)
			{
				if (pHeadJacketDetail.m_pAppendix9HeadJacket.m_nJacketHeadNumActual == 2) // Jacket Stiffner
				{
					fHalfIDMinusCorrosion = dSphereHeadRad;
					fHalfODPlusThicness = fHalfIDMinusCorrosion +
						pHeadJacketDetail.m_pAppendix9HeadJacket.m_fHeadThckness;
					if (dNzlRadius < fHalfIDMinusCorrosion)
						dDistanceFromInsideSurface = fHalfODPlusThicness - (float)Math.Sqrt(fHalfODPlusThicness * fHalfODPlusThicness - dNzlRadius * dNzlRadius);
				}
			}
			// A negative depth is clamped to 0, so the drags never push the nozzle outward.
			dDistanceFromInsideSurface = Math.Max(dDistanceFromInsideSurface, 0f);
			// This writes to the shared sphere object, resetting its tangent distance to 0 on
			// every nozzle placement.
			sphere.m_fNozDistanceFromTangent = 0f;

			// Orientation 1 puts the sphere centre at (0, straight length) using the unclamped
			// length. x is the nozzle offset, and y is the height of the inner surface at that
			// offset. With length 6, inner radius 10 and offset 6, y = 6 + 8 = 14. An offset
			// larger than the inner radius makes the square root NaN.
			if (sphere.m_nOrientation == 1)
			{
				x = fNozzleDistance;
				y = sphere.m_fDistance * 12f + (float)Math.Sqrt(fHalfIDMinusCorrosion * fHalfIDMinusCorrosion - x * x);
				z = 0;
				// On the non-lateral path, rotateNozzle gets the sphere centre as tmp1 and the
				// surface point as tmp2. The drag then moves the nozzle to that point less the cap
				// depth along Y, and the layout angle is applied about the nozzle's Y axis.
				if (!bprotrudingInward)
				{
					tmp1.Set(0, sphere.m_fDistance * 12f, 0);
					tmp2.Set(x, y, z);
					iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, tmp1, tmp2, sphere.m_nOrientation);
					oMoveDef.AddFreeDrag(x * IGlobalRenderer.InchtoCmMultiplier, (y - dDistanceFromInsideSurface) * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
					oMoveDef.AddRotateAboutAxis(iNozzle.m_oYAxis, true, Global.DegreeToRadian(dAngleDeg));
				}
				else
				{
					// Inward-protruding nozzles are instead spread around the axis by the layout
					// angle, with no cap depth and no extra rotation. An angle of 90 degrees and
					// offset 6 give x ≈ 0 and z = 6, which is dragged to -6 along Z.
					xLateral = fNozzleDistance * (float)Math.Cos(dAngleRad);
					yLateral = y;
					zLateral = fNozzleDistance * (float)Math.Sin(dAngleRad);
					if (pNozzle.m_bLateralNozzle)
						iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, tmp1, tmp2, sphere.m_nOrientation);
					oMoveDef.AddFreeDrag(xLateral * IGlobalRenderer.InchtoCmMultiplier, yLateral * IGlobalRenderer.InchtoCmMultiplier, -zLateral * IGlobalRenderer.InchtoCmMultiplier);
				}
			}
			else if (sphere.m_nOrientation == 2)
			{
				// For orientation 2, the sphere centre is the origin and the point lies below it,
				// so y is negative. Both drags subtract the clamped cDistance along Y. With inner
				// radius 10, offset 6, depth 2 and cDistance 6, the Y drag is -8 + 2 - 6 = -12.
				x = fNozzleDistance;
				y = -(float)Math.Sqrt(fHalfIDMinusCorrosion * fHalfIDMinusCorrosion - x * x);
				z = 0;
				if (!bprotrudingInward)
				{
					tmp1.Set(0, 0, 0);
					tmp2.Set(x, y, z);
					iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, tmp1, tmp2, sphere.m_nOrientation);
					oMoveDef.AddFreeDrag(x * IGlobalRenderer.InchtoCmMultiplier, (y + dDistanceFromInsideSurface - cDistance) * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
					oMoveDef.AddRotateAboutAxis(iNozzle.m_oYAxis, true, Global.DegreeToRadian(dAngleDeg));
				}
				else
				{
					xLateral = fNozzleDistance * (float)Math.Cos(dAngleRad);
					yLateral = y;
					zLateral = fNozzleDistance * (float)Math.Sin(dAngleRad);
					if (pNozzle.m_bLateralNozzle)
						iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, tmp1, tmp2, sphere.m_nOrientation);
					oMoveDef.AddFreeDrag(xLateral * IGlobalRenderer.InchtoCmMultiplier, (yLateral - cDistance) * IGlobalRenderer.InchtoCmMultiplier, -zLateral * IGlobalRenderer.InchtoCmMultiplier);
				}
			}
			else if (sphere.m_nOrientation == 3)
			{
				// Orientation 3 swaps the roles: y carries the offset and x the negative surface
				// coordinate. The depth is added along X, and the layout angle is negated and
				// applied about the nozzle's X axis.
				z = 0;
				y = fNozzleDistance;
				x = -(float)Math.Sqrt(fHalfIDMinusCorrosion * fHalfIDMinusCorrosion - y * y);
				if (!bprotrudingInward)
				{
					tmp1.Set(0, 0, 0);
					tmp2.Set(x, y, z);
					iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, tmp1, tmp2, sphere.m_nOrientation);
					oMoveDef.AddFreeDrag((x + dDistanceFromInsideSurface) * IGlobalRenderer.InchtoCmMultiplier, y * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
					oMoveDef.AddRotateAboutAxis(iNozzle.m_oXAxis, true, -Global.DegreeToRadian(dAngleDeg));
				}
				else
				{
					// Lateral offsets here go into Y and Z around the X axis, and z is not
					// negated, unlike the lateral branches of orientations 1 and 2.
					xLateral = x;
					yLateral = fNozzleDistance * (float)Math.Cos(dAngleRad);
					zLateral = fNozzleDistance * (float)Math.Sin(dAngleRad);
					if (pNozzle.m_bLateralNozzle)
						iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, tmp1, tmp2, sphere.m_nOrientation);
					oMoveDef.AddFreeDrag(xLateral * IGlobalRenderer.InchtoCmMultiplier, yLateral * IGlobalRenderer.InchtoCmMultiplier, zLateral * IGlobalRenderer.InchtoCmMultiplier);
				}
			}
			else if (sphere.m_nOrientation == 4)
			{
				// Orientation 4 mirrors orientation 1 along X. The sphere centre is at (straight
				// length, 0, 0), passed as tmp1, and the depth is subtracted from x.
				z = 0;
				y = fNozzleDistance;
				x = sphere.m_fDistance * 12f + (float)Math.Sqrt(fHalfIDMinusCorrosion * fHalfIDMinusCorrosion - y * y);
				if (!bprotrudingInward)
				{
					tmp1.Set(sphere.m_fDistance * 12f, 0, 0);
					tmp2.Set(x, y, z);
					iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, tmp1, tmp2, sphere.m_nOrientation);
					oMoveDef.AddFreeDrag((x - dDistanceFromInsideSurface) * IGlobalRenderer.InchtoCmMultiplier, y * IGlobalRenderer.InchtoCmMultiplier, z * IGlobalRenderer.InchtoCmMultiplier);
					oMoveDef.AddRotateAboutAxis(iNozzle.m_oXAxis, true, -Global.DegreeToRadian(dAngleDeg));
				}
				else
				{
					xLateral = x;
					yLateral = fNozzleDistance * (float)Math.Cos(dAngleRad);
					zLateral = fNozzleDistance * (float)Math.Sin(dAngleRad);
					if (pNozzle.m_bLateralNozzle)
						iNozzle.rotateNozzle(oPartDoc, center, oMoveDef, pNozzle, tmp1, tmp2, sphere.m_nOrientation);
					oMoveDef.AddFreeDrag(xLateral * IGlobalRenderer.InchtoCmMultiplier, yLateral * IGlobalRenderer.InchtoCmMultiplier, zLateral * IGlobalRenderer.InchtoCmMultiplier);
				}
			}
			// All queued transforms are committed as one feature. An orientation outside 1 to 4
			// commits only what rotateHillside added.
			MoveFeature oMoveFeature = oPartCompDef.Features.MoveFeatures.Add(oMoveDef);

			TransientObjects oTransClientGeom;
			oTransClientGeom = IGlobalRenderer.GetApplication().TransientObjects;
			ObjectCollection resultSrfBodyCol = oTransClientGeom.CreateObjectCollection(Type.Missing);
			// SurfaceBodies is 1-based, so the loop runs from 1 to Count inclusive.
			for( int i =1;i<= oMoveFeature.SurfaceBodies.Count;++i)
			{
				resultSrfBodyCol.Add(oMoveFeature.SurfaceBodies[i]);
			}
			return resultSrfBodyCol;
		}


		/// <summary>
		/// Builds a revolved ring from the shell's outer radius out to that radius plus the
		/// detail's pad thickness, hides it, and returns that body. Unlike Draw3D, it applies no
		/// colour, has no exception handling and does not move center.
		/// </summary>
		public override SurfaceBody DrawOuter3D(PartDocument oPartDoc, Inventor.Point center, Element pElement, CDetail pDetail)
		{
			CSphere sphere = (CSphere)pElement;
			float fHalfIDMinusCorrosion, fHalfODPlusThicness, cDistance;
			cDistance = Math.Max(sphere.m_fDistance * 12f, 0.001f);	// previous it was 0.1 inch. It was also not taking into account Maximum side allowance for nozzle orientation = 1.0 inch.

			fHalfIDMinusCorrosion = 0.5f * (sphere.GetInsideDiameter(0f));
			fHalfODPlusThicness = fHalfIDMinusCorrosion + sphere.m_fFinishedThkness;
			Inventor.Application oApp = IGlobalRenderer.GetApplication();
			// Creation of Outer Solid Object
			TransientBRep oTransientBRep_27 = IGlobalRenderer.GetApplication().TransientBRep;
			TransientObjects oTransClientGeom;
			oTransClientGeom = oApp.TransientObjects;
			ObjectCollection oObjCol = oTransClientGeom.CreateObjectCollection(Type.Missing);


			PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
			// New Plane i.e. UC
			PlanarSketch oSketch_NewUC = (PlanarSketch)(oPartCompDef.Sketches.Add(oPartCompDef.WorkPlanes[3], false));	//	ZX Plane
			UnitVector2d oUnitVect=null;
			SketchPoint YAxis_stPoint = null,OuterDia_stPoint=null, InnerDia_stPoint=null;
			
			float fRadius = pDetail.GetPadDiameter() / 2.0f;
			// The pad thickness sets the ring width. An outer radius of 10.5 with pad thickness
			// 0.25 gives a ring from 10.5 to 10.75.
			float fThickness = pDetail.GetPadThickness();
			
			switch(sphere.m_nOrientation)
			{
			case 1:
				oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(1,0);
				YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true); 
				OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + fHalfODPlusThicness + fThickness) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
				InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + fHalfODPlusThicness) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
				break;
			// In this method's case 2, the arc centre sits cDistance below center and the band
			// rises from the arc starts to center.Y. The straight part therefore spans center.Y -
			// cDistance to center.Y, where Draw3D's case 2 spans center.Y to center.Y + cDistance.
			case 2:
				oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(-1, 0);
				YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true); 
				OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - fHalfODPlusThicness - fThickness) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
				InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - fHalfODPlusThicness) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
				break;
			case 3:
				oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(0, 1);
				YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - cDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
				OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + fHalfODPlusThicness + fThickness) * IGlobalRenderer.InchtoCmMultiplier)), true);
				InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + fHalfODPlusThicness) * IGlobalRenderer.InchtoCmMultiplier)), true);
				break;
			case 4:
				oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(0, -1);
				YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + cDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
				OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - fHalfODPlusThicness - fThickness) * IGlobalRenderer.InchtoCmMultiplier)), true);
				InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - fHalfODPlusThicness) * IGlobalRenderer.InchtoCmMultiplier)), true);
				break;
			}
			// The profile has the same shape as in Draw3D, with the pad's outer radius on the
			// outer arc and the shell's outer radius on the inner arc.
			SketchEllipticalArc oArcOD = oSketch_NewUC.SketchEllipticalArcs.Add(YAxis_stPoint, oUnitVect, (fHalfODPlusThicness + fThickness) * IGlobalRenderer.InchtoCmMultiplier, ((fHalfODPlusThicness + fThickness) * IGlobalRenderer.InchtoCmMultiplier), 0, Math.PI / 2);			// Circular Arc
			SketchEllipticalArc oArcID = oSketch_NewUC.SketchEllipticalArcs.Add(YAxis_stPoint, oUnitVect, fHalfODPlusThicness*IGlobalRenderer.InchtoCmMultiplier, fHalfODPlusThicness*IGlobalRenderer.InchtoCmMultiplier, 0, Math.PI / 2);		//  Circular Arc
				
			SketchLine SketchLine_Line_Closed = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.EndSketchPoint, oArcID.EndSketchPoint);
			SketchLine SketchLine_Line_Open1 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.StartSketchPoint, OuterDia_stPoint);
			SketchLine SketchLine_Line_Open2 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcID.StartSketchPoint, InnerDia_stPoint);
			SketchLine SketchLine_Line_Closed1 = oSketch_NewUC.SketchLines.AddByTwoPoints(SketchLine_Line_Open1.EndSketchPoint, SketchLine_Line_Open2.EndSketchPoint);
			Profile SketchProfile = oSketch_NewUC.Profiles.AddForSolid(true, Type.Missing, Type.Missing);
			PartFeatures oFeatures = oPartCompDef.Features;
			RevolveFeatures oRevolveFeatures = oFeatures.RevolveFeatures;
			RevolveFeature RevolveFeature = oRevolveFeatures.AddByAngle(SketchProfile, 
				SketchLine_Line_Closed, (6.283185307179586), PartFeatureExtentDirectionEnum.kPositiveExtentDirection, PartFeatureOperationEnum.kNewBodyOperation);
			// The body is hidden before it is returned, so it is not shown while the caller holds
			// the reference.
			RevolveFeature.SurfaceBodies[1].Visible = false;

			return RevolveFeature.SurfaceBodies[1];
		}

		/// <summary>
		/// Draws the insulation as a revolved ring outside the shell and returns it in a
		/// collection. With no insulation it returns an empty collection. It returns null when the
		/// thickness is not positive and the user declines the default.
		/// </summary>
		public override ObjectCollection DrawInsulation3D(PartDocument oPartDoc, Element pElement, Inventor.Point center)
		{
			CSphere sphere = (CSphere)pElement;
			Inventor.Application oApp = IGlobalRenderer.GetApplication();
			TransientObjects oTransClientGeom;
			oTransClientGeom = oApp.TransientObjects;
			ObjectCollection oObjSrfBodyCol = oTransClientGeom.CreateObjectCollection(Type.Missing);
			try
			{
				if(sphere.m_pInsulation != null)
				{
					// A zero or negative thickness raises a modal Yes/No dialog. Yes writes a new
					// thickness into the sphere's insulation detail, so later calls see it too. No
					// logs the choice and returns null.
					if( sphere.m_pInsulation.m_fThkness <= 0)
					{
						string strMsg ="Insulation Thickness for "+ ((sphere.m_strDesc==null || (sphere.m_strDesc.Trim().Length<=0)) ? "Sphere" : sphere.m_strDesc) + " is 0.";
						if( MessageBox.Show( strMsg + "\nDo you want to continue with default thickness = 0.1 inch?",
								"Insulation Thickness",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
						{
							sphere.m_pInsulation.m_fThkness = 0.01f;
							strMsg += " is 0. So drawn with default thickness 0.01";
							m_active_inp.GetLogHandler().WriteLog("\t" + strMsg);
						}
						else
						{
							strMsg += " You choosed to skip drawing with default thickness.";
							m_active_inp.GetLogHandler().WriteLog("\t" + strMsg);
							return null;
						}
					}

					float fHalfIDMinusCorrosion, fHalfODPlusThicness, fInsulationThickness, cDistance;
					// The insulation's inner radius is the shell's outside: inside diameter plus
					// twice the finished thickness, halved. Inputs of 20 and 0.5 give 10.5, and an
					// insulation thickness of 2 puts the outer radius at 12.5. It reads the
					// m_fInsideDiameter field rather than calling GetInsideDiameter.
					fHalfIDMinusCorrosion = (sphere.m_fInsideDiameter + (2.0f*(sphere.m_fFinishedThkness ))) / 2.0f;
					fInsulationThickness = (fHalfIDMinusCorrosion + sphere.m_pInsulation.m_fThkness);
					// Unlike Draw3D, the length is not clamped here, so a length of zero or less
					// takes the branch below that leaves out the band lines.
					cDistance = (float)sphere.m_fDistance * 12f;


					Inventor.Application oApplication = IGlobalRenderer.GetApplication();
					PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
					// New Plane i.e. UC
					PlanarSketch oSketch_NewUC = (PlanarSketch)(oPartCompDef.Sketches.Add(oPartCompDef.WorkPlanes[3], false));	// ZX Plane
					UnitVector2d oUnitVect = null;
					SketchPoint YAxis_stPoint = null,OuterDia_stPoint=null, InnerDia_stPoint=null;

					switch(sphere.m_nOrientation)
					{
					case 1:
						oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(1,0);
						YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true); 
						OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + fInsulationThickness) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
						InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
						break;
					case 2:
						oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(-1, 0);
						YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
						OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - fInsulationThickness) * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true);
						InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true);
						break;
					case 3:
						oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(0, 1);
						YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - cDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
						OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + fInsulationThickness) * IGlobalRenderer.InchtoCmMultiplier)), true);
						InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier)), true);
						break;
					case 4:
						oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(0, -1);
						YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + cDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
						OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - fInsulationThickness) * IGlobalRenderer.InchtoCmMultiplier)), true);
						InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier)), true);
						break;

					}

					Inventor.SketchEllipticalArc oArcOD = oSketch_NewUC.SketchEllipticalArcs.Add(YAxis_stPoint, oUnitVect, fInsulationThickness * IGlobalRenderer.InchtoCmMultiplier, (fInsulationThickness * IGlobalRenderer.InchtoCmMultiplier), 0, Math.PI / 2);			// Circular Arc
					Inventor.SketchEllipticalArc oArcID = oSketch_NewUC.SketchEllipticalArcs.Add(YAxis_stPoint, oUnitVect, fHalfIDMinusCorrosion * IGlobalRenderer.InchtoCmMultiplier, ((fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier), 0, Math.PI / 2);		//  Circular Arc
				
					Inventor.SketchLine SketchLine_Line_Closed = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.EndSketchPoint, oArcID.EndSketchPoint);
					Inventor.SketchLine SketchLine_Line_Open1 = null;
					Inventor.SketchLine SketchLine_Line_Open2 = null;
					Inventor.SketchLine SketchLine_Line_Closed1 = null;
					// With a band, two band lines and a cross line close the profile. Without one,
					// the arc start points are joined directly, because band lines of zero length
					// could not form the loop.
					if (cDistance > 0)
					{
						SketchLine_Line_Open1 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.StartSketchPoint, OuterDia_stPoint);
						SketchLine_Line_Open2 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcID.StartSketchPoint, InnerDia_stPoint);
						SketchLine_Line_Closed1 = oSketch_NewUC.SketchLines.AddByTwoPoints(SketchLine_Line_Open1.EndSketchPoint, SketchLine_Line_Open2.EndSketchPoint);
					}
					else
					{
						SketchLine_Line_Closed1 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.StartSketchPoint, oArcID.StartSketchPoint);
					}
					Inventor.Profile SketchProfile = oSketch_NewUC.Profiles.AddForSolid(true, Type.Missing, Type.Missing);
					Inventor.PartFeatures oFeatures = oPartCompDef.Features;
					Inventor.RevolveFeatures oRevolveFeatures = oFeatures.RevolveFeatures;
					Inventor.RevolveFeature RevolveFeature = oRevolveFeatures.AddByAngle(SketchProfile, 
						SketchLine_Line_Closed, (6.283185307179586), Inventor.PartFeatureExtentDirectionEnum.kPositiveExtentDirection, 
						Inventor.PartFeatureOperationEnum.kNewBodyOperation);

					System.Drawing.Color skInsulationColor = IGlobalRenderer.GetRegistrySetting().InsulationColor;
					RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, skInsulationColor.R, skInsulationColor.G, skInsulationColor.B, "Insulation");
					// The revolve just added is the last feature, and it receives the insulation
					// colour.
					PartFeature partFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
					partFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

					oObjSrfBodyCol.Add(RevolveFeature.SurfaceBodies[1]);

					// The insulation detail's iProperties are refreshed in the active units and
					// copied to the part document only when an input context exists.
					if(m_active_inp != null)
					{
						CDetail pInsulationDet = (CDetail)sphere.m_pInsulation;
						pInsulationDet.UpdateiProperties(m_active_inp.m_unit, m_active_inp.m_unitLabel);
						IGlobalRenderer.UpdateiPropertes(pInsulationDet.GetProperties(), oPartDoc);
					}
				}
			}
			catch
			{
				// Failures are logged with the insulation's detail ID, and the collection,
				// possibly still empty, is returned anyway.
				m_active_inp.GetLogHandler().WriteLog(pElement.m_nType,sphere.m_strDesc, "Insulation", sphere.m_pInsulation.m_strDetailID);
			}
			return oObjSrfBodyCol;
		}

		/// <summary>
		/// Draws the lining as a revolved ring just inside the shell and returns no body. It draws
		/// nothing when the sphere has no lining, and it has no exception handling, so failures
		/// reach the caller.
		/// </summary>
		public override void DrawLining3D(PartDocument oPartDoc, Element pElement, Inventor.Point center)
		{
			CSphere sphere = (CSphere)pElement;
			if(sphere.m_pLining != null)
			{
				float fHalfIDMinusCorrosion, fHalfIDMinusThicness, cDistance;
				fHalfIDMinusCorrosion = (sphere.m_fInsideDiameter) / 2.0f;
				// The lining runs inward from half the inside diameter by its own thickness. An
				// inside diameter of 20 with lining thickness 0.25 gives a ring from 9.75 to 10.
				fHalfIDMinusThicness = fHalfIDMinusCorrosion - sphere.m_pLining.m_fThkness;
				// The length is not clamped, as in DrawInsulation3D, so a zero length takes the
				// single closing line branch below.
				cDistance = (float)sphere.m_fDistance * 12f;

				Inventor.Application oApp = IGlobalRenderer.GetApplication();
				PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
				// New Plane i.e. UC
				PlanarSketch oSketch_NewUC = (PlanarSketch)(oPartCompDef.Sketches.Add(oPartCompDef.WorkPlanes[3], false));	// ZX Plane
				UnitVector2d oUnitVect=null;
				SketchPoint YAxis_stPoint=null,OuterDia_stPoint=null, InnerDia_stPoint=null;

				switch(sphere.m_nOrientation)
				{
				case 1:
					oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(1,0);
					YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true); 
					OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
					InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + fHalfIDMinusThicness) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
					break;
				case 2:
					oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(-1, 0);
					YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
					OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true);
					InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - fHalfIDMinusThicness) * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + cDistance) * IGlobalRenderer.InchtoCmMultiplier)), true);
					break;
				case 3:
					oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(0, 1);
					YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X - cDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
					OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier)), true);
					InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y + fHalfIDMinusThicness) * IGlobalRenderer.InchtoCmMultiplier)), true);
					break;
				case 4:
					oUnitVect = oApp.TransientGeometry.CreateUnitVector2d(0, -1);
					YAxis_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d((center.X + cDistance) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true); 
					OuterDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - fHalfIDMinusCorrosion) * IGlobalRenderer.InchtoCmMultiplier)), true);
					InnerDia_stPoint = oSketch_NewUC.SketchPoints.Add(oApp.TransientGeometry.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, ((center.Y - fHalfIDMinusThicness) * IGlobalRenderer.InchtoCmMultiplier)), true);
					break;
				}

				SketchEllipticalArc oArcOD;
				SketchEllipticalArc oArcID;
				//	SphereCenter (SketchPoint), SpecifyAxisDirection (UnitVect), MajorRadius(double), MinorRadius (double), StartAngle(double), SweepAngle(double).
				oArcOD = oSketch_NewUC.SketchEllipticalArcs.Add(YAxis_stPoint, oUnitVect, fHalfIDMinusCorrosion * IGlobalRenderer.InchtoCmMultiplier, (fHalfIDMinusCorrosion * IGlobalRenderer.InchtoCmMultiplier), 0, Math.PI / 2);			// Circular Arc
				oArcID  = oSketch_NewUC.SketchEllipticalArcs.Add(YAxis_stPoint, oUnitVect, fHalfIDMinusThicness*IGlobalRenderer.InchtoCmMultiplier, fHalfIDMinusThicness*IGlobalRenderer.InchtoCmMultiplier, 0, Math.PI / 2);		//  Circular Arc
				
				SketchLine SketchLine_Line_Closed = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.EndSketchPoint, oArcID.EndSketchPoint);
				SketchLine SketchLine_Line_Open1 = null;
				SketchLine SketchLine_Line_Open2 = null;
				SketchLine SketchLine_Line_Closed1 = null;
				// As in DrawInsulation3D, the band lines are added only when there is a positive
				// straight length; otherwise one line joins the arc start points.
				if (cDistance > 0)
				{
					SketchLine_Line_Open1 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.StartSketchPoint, OuterDia_stPoint);
					SketchLine_Line_Open2 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcID.StartSketchPoint, InnerDia_stPoint);
					SketchLine_Line_Closed1 = oSketch_NewUC.SketchLines.AddByTwoPoints(SketchLine_Line_Open1.EndSketchPoint, SketchLine_Line_Open2.EndSketchPoint);
				}
				else
				{
					SketchLine_Line_Closed1 = oSketch_NewUC.SketchLines.AddByTwoPoints(oArcOD.StartSketchPoint, oArcID.StartSketchPoint);
				}
				Profile SketchProfile = oSketch_NewUC.Profiles.AddForSolid(true, Type.Missing, Type.Missing);
				PartFeatures oFeatures = oPartCompDef.Features;
				RevolveFeatures oRevolveFeatures = oFeatures.RevolveFeatures;
				RevolveFeature RevolveFeature = oRevolveFeatures.AddByAngle(SketchProfile, 
					SketchLine_Line_Closed, (6.283185307179586), PartFeatureExtentDirectionEnum.kPositiveExtentDirection, PartFeatureOperationEnum.kNewBodyOperation);
				System.Drawing.Color skLiningColor = IGlobalRenderer.GetRegistrySetting().LiningColor;
				RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, skLiningColor.R, skLiningColor.G, skLiningColor.B, "Lining");
				// The last feature is the lining revolve just added, and it receives the lining
				// colour from the stored settings.
				PartFeature partFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
				partFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
			}
		}
	}
}
