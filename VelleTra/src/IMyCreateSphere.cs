/*
 * Builds solid head bodies in an Inventor part by sketching a half cross-section on the third work
 * plane and revolving it a full turn. InsertHead takes the inner and outer head heights from the
 * parent ellipse for detail requests, or from radius / headFactor otherwise. It then draws two
 * quarter elliptical arcs on one center and closes them with lines, adding a cylindrical strip
 * when cylHeight is positive. InsertTorisphereHead first swaps a zero or oversized knuckle radius
 * and a zero crown radius for defaults, logging and showing each warning. It then draws crown and
 * knuckle arcs for both surfaces and joins them. Both methods multiply every sketch coordinate and
 * radius by IGlobalRenderer.InchtoCmMultiplier and return a new ObjectCollection holding the
 * revolve's first surface body.
 */
using System;

namespace VelleTra
{
	/// <summary>
	/// Keeps no fields; both methods work only from their parameters, so one instance can serve any
	/// number of calls.
	/// </summary>
	public class IMyCreateSphere
	{

		public IMyCreateSphere()
		{
		}

		~IMyCreateSphere()
		{
		}

		//This method used for creating a Semiellipsoidal and Hemispherical heads.
		public Inventor.ObjectCollection InsertHead ( Inventor.PartDocument	oPartDoc,
														Inventor.Point		center,
														GalveVio.Element	pParent,
														float				innerRadius,
														float				outerRadius,
														float				headFactor,
														float				thickness,
														float				cylHeight,
														int					nOrientation,
														bool				bIsInnerDetail = false )
		{
			// 7.5 degrees in radians, so i * angle for i from 12 down to 0 runs from 90 degrees
			// (12 * 7.5) to 0 degrees.
			double				angle = 7.5 * (System.Math.PI / 180.0);
			float				radius;
			int					i;
			double				y, y2;
			double				x2;


			y = 0.0;
			y2 = 0.0;
			x2 = 0.0;

			//if request came from detail design only then
			//it will pass this m_fInnerHeight value through function param
			if ((bIsInnerDetail) && (pParent.GetType() == typeof(GalveVio.CEllipse)))
			{
				// The cast cannot fail because GetType must equal CEllipse exactly, so subclasses
				// of CEllipse fall to the else branch. y2 is y less the wall (outerRadius -
				// innerRadius): for a height of 24 and radii 48 and 47.5 it is 23.5.
				GalveVio.CEllipse pEllipse = (GalveVio.CEllipse)pParent;
				y = pEllipse.m_fInnerHeight;
				y2 = y - (outerRadius-innerRadius);
			}//if
			else
			{
				//Find inner y
				radius = outerRadius;
				// Each pass overwrites y, so only i = 0 (0 degrees) counts: y = radius /
				// headFactor. For radius 48 and headFactor 2, x2 is 0 and y is 24. A headFactor
				// of 0 makes 1/headFactor infinite.
				for (i = 12; i >= 0; i--)
				{
					x2 = radius * System.Math.Sin(i * angle);
					y = 1/headFactor * System.Math.Sqrt((radius * radius) - (x2*x2));
				}//for

				//Find outer y
				radius = innerRadius;
				// As above, y2 keeps only the i = 0 result, here taken from innerRadius.
				for (i = 12; i >= 0; i--)
				{
					x2 = radius * System.Math.Sin(i * angle);
					y2 = 1/headFactor * System.Math.Sqrt((radius * radius) - (x2*x2));
				}//for
			}//else

			Inventor.Application		oInvApp			=	IGlobalRenderer.GetApplication();
			Inventor.PartComponentDefinition oCompDef	=	IGlobalRenderer.GetComponentDefinition(oPartDoc);

			Inventor.TransientGeometry  oTransGeom = oInvApp.TransientGeometry;

			Inventor.PlanarSketch		oSketch = null;
			// Inventor collections are 1-based, so WorkPlanes[3] is the third work plane; both
			// heads are sketched on it.
			oSketch = oCompDef.Sketches.Add(oCompDef.WorkPlanes[3], false);

			//Base Axis of the Revolve Feature will be on xy Surface
			//Following Axis will be used for further sketching.
			//This will vary from case to case.

			//			Axis of Rotation 

			Inventor.UnitVector2d		uHorizontalAxis	= null;
			Inventor.SketchPoint		sCenterPoint	= null;
			Inventor.SketchPoint		sOuterCornerPoint = null;	
			Inventor.SketchPoint		sInnerCornerPoint = null;
			Inventor.SketchLine			sAxisLine		= null;
			Inventor.SketchLine			LeftEnd			= null;	
			Inventor.SketchLine			PlaceCylHeight	= null;
			Inventor.SketchLine			BottomEnd		= null;	
			Inventor.SketchEllipticalArc sOuterArc		= null;
			Inventor.SketchEllipticalArc sInnerArc		= null;

			// nOrientation sets the arcs' major-axis direction and where the cylHeight offset
			// goes. Only values 1 to 4 set uHorizontalAxis and the three points; any other value
			// leaves them null when they reach SketchEllipticalArcs.Add.
			switch (nOrientation)
			{
				case 1 :		//90	degrees
					uHorizontalAxis = oTransGeom.CreateUnitVector2d(1,0);

					// The center is lifted by cylHeight while the corners stay at center.Y. For
					// center (0,0), radii 48 and 47.5 and cylHeight 10, the center is (0,10) and
					// the corners are (48,0) and (47.5,0), before scaling.
					sCenterPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + cylHeight) * IGlobalRenderer.InchtoCmMultiplier), true);

					sOuterCornerPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + outerRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier), true);

					sInnerCornerPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + innerRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier), true);
					break;

				case 2 :		//180	degrees
					// Mirror of case 1: the major axis points along -X, the center stays put and
					// the corners are raised by cylHeight on the negative X side.
					uHorizontalAxis = oTransGeom.CreateUnitVector2d(-1,0);

					sCenterPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);

					sOuterCornerPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - outerRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + cylHeight) *IGlobalRenderer.InchtoCmMultiplier), true);

					sInnerCornerPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - innerRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + cylHeight)*IGlobalRenderer.InchtoCmMultiplier), true);
					break;

				case 3 :		//270	degrees
		
					// The major axis runs along +Y, and the corners are moved along X by cylHeight
					// instead of along Y.
					uHorizontalAxis = oTransGeom.CreateUnitVector2d(0,1);
					sCenterPoint = oSketch.SketchPoints.Add( oTransGeom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y* IGlobalRenderer.InchtoCmMultiplier), true);
	
					sOuterCornerPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + cylHeight)*IGlobalRenderer.InchtoCmMultiplier, (center.Y + outerRadius)*IGlobalRenderer.InchtoCmMultiplier), true);
					sInnerCornerPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + cylHeight)*IGlobalRenderer.InchtoCmMultiplier, (center.Y + innerRadius)*IGlobalRenderer.InchtoCmMultiplier), true);
					break;

				case 4 :		//0	degrees
					// The major axis runs along -Y, the center is moved by +cylHeight in X, and
					// the corners sit below center.Y at each radius.
					uHorizontalAxis = oTransGeom.CreateUnitVector2d(0,-1);

					sCenterPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + cylHeight) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);

					sOuterCornerPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y - outerRadius) * IGlobalRenderer.InchtoCmMultiplier), true);

					sInnerCornerPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y - innerRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
					break;

				default :
					break;
			}//switch

		
			// Start angle 0 with sweep π/2 makes each arc run from the end of its major radius
			// (the rim) to the end of its minor radius on the centreline. The outer arc uses
			// outerRadius with height y, and the inner arc uses innerRadius with height y2.
			sOuterArc = oSketch.SketchEllipticalArcs.Add(sCenterPoint, uHorizontalAxis,
														(double)(outerRadius * IGlobalRenderer.InchtoCmMultiplier),	
														(double)(y * IGlobalRenderer.InchtoCmMultiplier), 0, Math.PI/2);

			sInnerArc = oSketch.SketchEllipticalArcs.Add(sCenterPoint, uHorizontalAxis,
														(double)(innerRadius * IGlobalRenderer.InchtoCmMultiplier),
														(double)(y2 * IGlobalRenderer.InchtoCmMultiplier), 0, Math.PI/2);

			//Draw an Axis of Rotation for Spinning around the desired Axis
			sAxisLine = oSketch.SketchLines.AddByTwoPoints(sOuterArc.EndSketchPoint, sInnerArc.EndSketchPoint);

			// With a positive cylHeight, the arc starts sit cylHeight away from the corners. In
			// case 1 above, the outer arc starts at (48,10), LeftEnd runs down to (48,0), and
			// PlaceCylHeight closes across the corners. Otherwise one line joins the two arc
			// starts directly, and the corner points go unused.
			if (cylHeight > 0)
			{
				LeftEnd = oSketch.SketchLines.AddByTwoPoints(sOuterArc.StartSketchPoint, sOuterCornerPoint); 
				BottomEnd = oSketch.SketchLines.AddByTwoPoints(sInnerArc.StartSketchPoint, sInnerCornerPoint);
				PlaceCylHeight = oSketch.SketchLines.AddByTwoPoints(LeftEnd.EndSketchPoint, BottomEnd.EndSketchPoint);
			}//if
			else
				PlaceCylHeight = oSketch.SketchLines.AddByTwoPoints(sOuterArc.StartSketchPoint, sInnerArc.StartSketchPoint);

			// The outer arc, axis line, inner arc and closing lines form one closed loop; Missing
			// for the optional arguments leaves curve selection to Inventor. That profile is then
			// revolved 2π around sAxisLine as a new body.
			Inventor.Profile			oProfile		= oSketch.Profiles.AddForSolid(true, 
																						System.Reflection.Missing.Value, 
																						System.Reflection.Missing.Value );

			//Get features
			Inventor.PartFeatures		oFeatures = oCompDef.Features;

			//Get revolve features
			Inventor.RevolveFeatures		oRevFeatures = oFeatures.RevolveFeatures;

			//Revolve feature to create new solid
			Inventor.RevolveFeature			oRevFeature = oRevFeatures.AddByAngle(oProfile, sAxisLine,
				2 * Math.PI, 
				Inventor.PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
				Inventor.PartFeatureOperationEnum.kNewBodyOperation );

			//Get Transient Objects
			Inventor.TransientObjects		oTransientObjects;
			oTransientObjects = IGlobalRenderer.GetApplication().TransientObjects;

			Inventor.ObjectCollection		oObjectCollection;
			oObjectCollection = oTransientObjects.CreateObjectCollection(System.Reflection.Missing.Value);
			// The collection is 1-based, so index 1 is the revolve's first surface body; each call
			// returns a new collection.
			oObjectCollection.Add(oRevFeature.SurfaceBodies[1]);

			return oObjectCollection;
		}//End of InsertHead

		//This function will create a torispherical Head. This function will
		//be used for both the inner as well as the outer gl heads. Passing
		//the inner radius and then the 
		public Inventor.ObjectCollection InsertTorisphereHead ( Inventor.PartDocument	oPartDoc,
																Inventor.Point			center,
																GalveVio.Element	pParent,
																float					innerRadius,
																float					outerRadius,
																float					knuckleRadius,
																float					crownRadius,
																float					thickness,
																float					cylHeight,
																int						nOrientation,	/*ePositionAngle*/
																GalveVio.CInput		pDoc)
		{

			string			logmessageString;

			// A knuckle radius of 0, or one that reaches outerRadius, becomes 12% of outerRadius;
			// for outerRadius 48 that is 5.76. The log is written only when pDoc is not null, but
			// the modal message box always appears and blocks until it is dismissed.
			if (knuckleRadius== 0.0F || knuckleRadius>=outerRadius)
			{
				knuckleRadius = 0.12F*outerRadius;
				logmessageString = "Knuckle radius should not be 0 or greater than Cylinder radius. Drawing Torisphere with Knuckle radius = 6% of Outer radius * 2 i.e. " + knuckleRadius;

				//log also
				if (pDoc != null)
					pDoc.GetLogHandler().WriteLog("\n\t" + logmessageString);

				System.Windows.Forms.MessageBox.Show(logmessageString, "Warning");
			}//if

			if (crownRadius == 0.0F)
			{
				// For outerRadius 48 the crown radius becomes 96.
				crownRadius = (float)(2.0*outerRadius);
				logmessageString = "Crown radius should not be 0. Drawing Torisphere with Crown radius = Outer radius * 2 i.e. " + crownRadius;

				//log also
				if (pDoc != null)
					pDoc.GetLogHandler().WriteLog("\n\t" + logmessageString);

				System.Windows.Forms.MessageBox.Show(logmessageString, "Warning");
			}//if

			// With outer 48, knuckle 5.76 and crown 96, the product is (-48) * (5.76 - 42.24 - 96)
			// = 6359.04. Its root is about 79.74, so newcrownRadius is about 16.26. crownRadius -
			// newcrownRadius (79.74) is how far the crown arc's center sits from the head center
			// along the axis, so a 96 radius reaches 16.26 past it. A negative product makes
			// Math.Sqrt return NaN.
			double newcrownRadius = crownRadius - System.Math.Sqrt((double)((outerRadius - crownRadius) * (knuckleRadius - (outerRadius - knuckleRadius) - crownRadius)));

			Inventor.Application		oInvApp = IGlobalRenderer.GetApplication();
			Inventor.PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

			Inventor.TransientGeometry  oTransGeom = oInvApp.TransientGeometry;

			Inventor.PlanarSketch		oSketch = null;
			oSketch = oCompDef.Sketches.Add(oCompDef.WorkPlanes[3], false);

			//Base Axis of the Revolve Feature will be on xy Surface
			//Following Axis will be used for further sketching.
			//This will vary from case to case.

			//			Axis of Rotation 

			Inventor.UnitVector2d		uHorizontalAxis	= null;
			Inventor.SketchPoint		sCenterPoint	= null;
			Inventor.SketchPoint		sKnuckleCenter	= null;
			Inventor.SketchPoint		sInnerCrownCorner = null;	
			Inventor.SketchPoint		sInnerKnuckleCorner = null;	
			Inventor.SketchPoint		sInnerConnectingSideCorner = null;	

			// As in InsertHead, nOrientation sets the major-axis direction and the cylHeight
			// shift. sKnuckleCenter sits outerRadius - knuckleRadius off the axis, and
			// sInnerCrownCorner is the crown arc's center on the axis. In case 1 with cylHeight 0
			// and the numbers above, these are (42.24,0) and (0,-79.74), and the corners are
			// (innerRadius,0) and (outerRadius,0).
			switch (nOrientation)
			{
			case 1 :		//90	degrees
				uHorizontalAxis = oTransGeom.CreateUnitVector2d(1,0);
				sCenterPoint	= oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);

				sKnuckleCenter	= oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + outerRadius - knuckleRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + cylHeight) * IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerCrownCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y - (crownRadius - newcrownRadius) + cylHeight) * IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerKnuckleCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + innerRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerConnectingSideCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + outerRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier), true);
				break;

			case 2 :		//180	degrees
				uHorizontalAxis = oTransGeom.CreateUnitVector2d(-1,0);
				sCenterPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y - cylHeight) * IGlobalRenderer.InchtoCmMultiplier), true);

				sKnuckleCenter = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - outerRadius + knuckleRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y - cylHeight) * IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerCrownCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + (crownRadius - newcrownRadius) - cylHeight) * IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerKnuckleCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - innerRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y)* IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerConnectingSideCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - outerRadius) * IGlobalRenderer.InchtoCmMultiplier, (center.Y)* IGlobalRenderer.InchtoCmMultiplier), true);
				break;

			case 3 :		//270	degrees
				uHorizontalAxis = oTransGeom.CreateUnitVector2d(0,1);

				sCenterPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - cylHeight) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier), true);

				sKnuckleCenter = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - cylHeight) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + outerRadius - knuckleRadius) * IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerCrownCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - cylHeight + (crownRadius - newcrownRadius))* IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerKnuckleCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X)* IGlobalRenderer.InchtoCmMultiplier, (center.Y + innerRadius)* IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerConnectingSideCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X)* IGlobalRenderer.InchtoCmMultiplier, (center.Y + outerRadius) * IGlobalRenderer.InchtoCmMultiplier), true);

				break;

			case 4 :		//0	degrees
				uHorizontalAxis = oTransGeom.CreateUnitVector2d(0,-1);

				sCenterPoint = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier), true);

				sKnuckleCenter = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X + cylHeight) * IGlobalRenderer.InchtoCmMultiplier, (center.Y - outerRadius + knuckleRadius) * IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerCrownCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X - (crownRadius - newcrownRadius) + cylHeight)* IGlobalRenderer.InchtoCmMultiplier, (center.Y)* IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerKnuckleCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X)* IGlobalRenderer.InchtoCmMultiplier, (center.Y - innerRadius)* IGlobalRenderer.InchtoCmMultiplier), true);

				sInnerConnectingSideCorner = oSketch.SketchPoints.Add(oTransGeom.CreatePoint2d((center.X)* IGlobalRenderer.InchtoCmMultiplier, (center.Y - outerRadius)* IGlobalRenderer.InchtoCmMultiplier), true);

				break;

			default :
				break;
			}//switch

			// Get angle for drawing arc from connecting side to top
			//Find sin,cos,tan to solve outer torispherical arc
			double xOuterRadius;
			double yOuterRadius;
			double yInnerRadius;	
			double xInnerRadius;

			// center.X and center.Y cancel, so both angles depend only on the radii. yOuterRadius
			// is 0, so angleOuter is atan(0) = 0 whenever outerRadius differs from knuckleRadius.
			xOuterRadius = (float)(center.X - (center.X + outerRadius - knuckleRadius));
			yOuterRadius = (float)(center.Y - center.Y);


			xInnerRadius = (float)(center.X - (center.X + outerRadius - knuckleRadius));
			// xInnerRadius and yInnerRadius are both negative, so angleInner = atan(79.74 /
			// 42.24), about 62.09 degrees, for the numbers above.
			yInnerRadius = (float)(center.Y - (crownRadius - newcrownRadius) - center.Y);

			double angleOuter;
			if (xOuterRadius != 0.0)
				angleOuter = Math.Atan(yOuterRadius/xOuterRadius);
			else
				angleOuter = 3.14159F/2.0;	//pi/2 

			double angleInner;
			if (xInnerRadius != 0.0)
				angleInner = Math.Atan(yInnerRadius/xInnerRadius);
			else
				angleInner = 3.14159F/2.0;	//pi/2 

			// Converted to degrees with 3.14159; in the example newAngle is about 62.09.
			double newAngle = Math.Abs(angleInner - angleOuter);
		
			newAngle = (newAngle * 180)/ (3.14159F);
	
			// 90 - (90 - newAngle) equals newAngle, and modAngle is its complement, about 27.91
			// degrees. The two add up to 90, so the crown arcs end on the axis perpendicular to
			// the major axis.
			double modifiedAngle = 90.0 - (90.0 - newAngle);

			double modAngle = 90.0 - modifiedAngle;

			modifiedAngle = (Math.PI) * modifiedAngle/ 180;
			// In radians these are about 1.084 and 0.487. The crown arcs start at modifiedAngle
			// and sweep modAngle, while the knuckle arcs sweep from 0 to modifiedAngle, so both
			// arcs meet the same angle line.
			modAngle = (Math.PI) * modAngle/ 180;



			//Torispherical radii arc for outer radius
			Inventor.SketchEllipticalArc sOuterArc = oSketch.SketchEllipticalArcs.Add(sInnerCrownCorner, uHorizontalAxis,
																	(double)(crownRadius * IGlobalRenderer.InchtoCmMultiplier),	
																	(double)(crownRadius * IGlobalRenderer.InchtoCmMultiplier),
																	modifiedAngle,
																	modAngle);

			//Torispherical radii arc for inner radius
			Inventor.SketchEllipticalArc sInnerArc = oSketch.SketchEllipticalArcs.Add(sInnerCrownCorner, uHorizontalAxis,
				(double)((crownRadius - thickness) * IGlobalRenderer.InchtoCmMultiplier),
				(double)((crownRadius - thickness) * IGlobalRenderer.InchtoCmMultiplier),
				modifiedAngle,
				modAngle);


			//Now define the Arc for Knuckle

			Inventor.SketchEllipticalArc sKnuckleOuterArc = oSketch.SketchEllipticalArcs.Add(sKnuckleCenter, uHorizontalAxis, 
																(double)(knuckleRadius * IGlobalRenderer.InchtoCmMultiplier),
																(double)(knuckleRadius * IGlobalRenderer.InchtoCmMultiplier),
																0.0,	/*0 Degrees*/
																modifiedAngle);

			// The inner knuckle and inner crown arcs use the outer radii reduced by thickness and
			// keep the outer arcs' centers. That makes them offsets of the outer surface, whereas
			// the inner corner uses innerRadius.
			Inventor.SketchEllipticalArc sKnuckleInnerArc = oSketch.SketchEllipticalArcs.Add(sKnuckleCenter, uHorizontalAxis,
				(double)((knuckleRadius - thickness) * IGlobalRenderer.InchtoCmMultiplier),
				(double)((knuckleRadius - thickness) * IGlobalRenderer.InchtoCmMultiplier),
				0.0,  /*0 Degrees*/
				modifiedAngle);


			//Draw an Axis of Rotation for Spinning around the desired Axis
			Inventor.SketchLine sAxisLine = oSketch.SketchLines.AddByTwoPoints(sOuterArc.EndSketchPoint, sInnerArc.EndSketchPoint);

			// The outer pair and inner pair each take a line from the knuckle arc's end to the
			// crown arc's start, bridging any gap between arcs drawn from different centers.
			Inventor.SketchLine sInnerCurve = oSketch.SketchLines.AddByTwoPoints(sKnuckleOuterArc.EndSketchPoint, 
				sOuterArc.StartSketchPoint);
			Inventor.SketchLine sInnerCurve1 = oSketch.SketchLines.AddByTwoPoints(sKnuckleInnerArc.EndSketchPoint, 
				sInnerArc.StartSketchPoint);

			// The knuckle arcs start along the major axis from sKnuckleCenter. In case 1 the outer
			// one starts at (outerRadius, cylHeight) and drops to (outerRadius, 0), and the inner
			// one starts at (outerRadius - thickness, cylHeight) and runs to (innerRadius, 0).
			Inventor.SketchLine sConnectingOuterSide = oSketch.SketchLines.AddByTwoPoints(sKnuckleOuterArc.StartSketchPoint, sInnerConnectingSideCorner);
			Inventor.SketchLine sConnectingInnerSide = oSketch.SketchLines.AddByTwoPoints(sKnuckleInnerArc.StartSketchPoint, sInnerKnuckleCorner);

			// Closes the open edge between the two corners so the profile is one closed loop.
			Inventor.SketchLine sConnectingSidesForProfile = oSketch.SketchLines.AddByTwoPoints(sConnectingOuterSide.EndSketchPoint, sConnectingInnerSide.EndSketchPoint);


			// This closed loop is revolved 2π around sAxisLine as a new body, as in InsertHead.
			Inventor.Profile			oProfile = oSketch.Profiles.AddForSolid(true, 
																							System.Reflection.Missing.Value, 
																							System.Reflection.Missing.Value );


			//Get feautres
			Inventor.PartFeatures		oFeatures = oCompDef.Features;

			//Get revolve features
			Inventor.RevolveFeatures		oRevFeatures = oFeatures.RevolveFeatures;

			//Revolve feature to create new solid
			Inventor.RevolveFeature			oRevFeature = oRevFeatures.AddByAngle(oProfile, sAxisLine,
				2 * Math.PI, 
				Inventor.PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
				Inventor.PartFeatureOperationEnum.kNewBodyOperation );

			//Get Transient Objects
			Inventor.TransientObjects		oTransientObjects;
			oTransientObjects = IGlobalRenderer.GetApplication().TransientObjects;

			Inventor.ObjectCollection		oObjectCollection;
			oObjectCollection = oTransientObjects.CreateObjectCollection(System.Reflection.Missing.Value);
			// As in InsertHead, only the first surface body goes into a new collection.
			oObjectCollection.Add(oRevFeature.SurfaceBodies[1]);

			return oObjectCollection;
		}//End of InsertTorisphereHead

	}//class IMyCreateSphere
}//namespace VelleTra
