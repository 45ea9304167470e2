/*
 * Builds four structural cross-sections as solid bodies in an Inventor part document: an I-shaped
 * section, an angle, a tee and a channel. Each public Insert method calls its private Draw
 * partner. The Draw method sketches a closed outline around center on a work plane offset from the
 * part's third work plane, then extrudes it by the leg length into a new body. The Insert method
 * then colours the newest feature with the registry's structural leg colour. It adds one move
 * feature that rotates, drags and rotates the body into place, and returns every surface body of
 * that move. Outline coordinates and drags are scaled by IGlobalRenderer.InchtoCmMultiplier before
 * they reach Inventor.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Inventor;
using Microsoft.Win32;
using System.Xml.XPath;
using GalveVio;
using System.Xml.Schema;



namespace VelleTra
{
    #region Structrual

    /// <summary>
    /// Holds no fields; every method fetches the application, transient objects and component
    /// definition through IGlobalRenderer on each call, so nothing carries over between calls.
    /// </summary>
    public class ICreateStructure
    {
        public ICreateStructure()
        {
        }

        ~ICreateStructure()
        {
        }

        #region "Structure"

        /// <summary>
        /// Returns the bodies of the move feature that places the new I-section. fLegLength is the
        /// extrusion length, and flangeThickness, flangeWidth, webThickness and webWidth set the
        /// cross-section, with webWidth passed as the web height.
        /// </summary>
        public ObjectCollection InsertWideChannel(PartDocument oPartDoc, Point center, float x1, float y1, float z1, float x2, float y2, float z2, float flangeThickness, float webThickness, float flangeWidth, float webWidth, float fLegLength, float fRotAngle,
            float fStartAngle, WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            Inventor.Application application = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            // This must run before the colour step: it adds the extrude, which then becomes the
            // last feature in the part.
            Inventor.ObjectCollection entities = this.DrawWideChannel(oPartDoc, center, flangeThickness, flangeWidth, webThickness, webWidth, fLegLength);

            //Color Flange Legs            
            System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Structural Leg");
            // Inventor collections are indexed from 1, so Count selects the last feature, the
            // extrude DrawWideChannel just added. This has to happen before MoveFeatures.Add,
            // because after that the last feature would be the move.
            PartFeature oPartFeature2 = oPartDoc.ComponentDefinition.Features[(object)oPartDoc.ComponentDefinition.Features.Count];
            oPartFeature2.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

            Inventor.MoveDefinition moveDefnition;
            // The move steps apply in the order they are added, so the quarter turn about
            // oWorkAxisX and the fRotAngle turn about oWorkAxisY act on the body before it is
            // dragged.
            moveDefnition = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(entities);
            moveDefnition.AddRotateAboutAxis(oWorkAxisX, true, GalveVio.Global.DegreeToRadian(90));
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fRotAngle));
            // Translates by (x1, y1, z1), each scaled like the sketch coordinates; for example, x1
            // = 2 becomes 2 * InchtoCmMultiplier.
            moveDefnition.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier, y1 * IGlobalRenderer.InchtoCmMultiplier, z1 * IGlobalRenderer.InchtoCmMultiplier);
            // Because this rotation comes after the drag, a body dragged away from oWorkAxisY is
            // carried around that axis by fStartAngle rather than only turned in place.
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fStartAngle));
            //At this point we add a new move definition to the part.
            Inventor.MoveFeature finalMove = oPartCompDef.Features.MoveFeatures.Add(moveDefnition);
            Inventor.ObjectCollection objColl = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);

            // Runs from 1 through Count inclusive to match Inventor's 1-based collections, copying
            // every body the move feature reports.
            for (int i = 1; i <= finalMove.SurfaceBodies.Count; i++)
                objColl.Add(finalMove.SurfaceBodies[i]);
            return objColl;
        }

        /// <summary>
        /// Sketches an I-shaped outline centred on (center.X, center.Y) and extrudes it by height
        /// into a new body. Overall depth is webHeight + 2 * flangeThickness, the web is
        /// webThickness wide and each flange is flangeWidth wide.
        /// </summary>
        private ObjectCollection DrawWideChannel(PartDocument oPartDoc, Point center, float flangeThickness, float flangeWidth, float webThickness, float webHeight, float height)
        {
            IPoint[] pdLOC = new IPoint[12];
            int i = 0;
            while (i < 12)
            {
                pdLOC[i] = new IPoint();
                i++;
            }
            // Halved sizes keep the outline symmetric about the centre, and flTh * 2 below
            // restores the full flange thickness. Example: flangeWidth 4, flangeThickness 0.5,
            // webThickness 0.25 and webHeight 6 give flWth 2, flTh 0.25, wWth 0.125 and wH 3.
            float flWth = flangeWidth / 2;
            float flTh = flangeThickness / 2;
            float wWth = webThickness / 2;
            float wH = webHeight / 2;
            // The vertices go round the outline. With the example values: 0 (-2,-3.5), 1 (2,-3.5),
            // 2 (2,-3), 3 (0.125,-3), 4 (0.125,3), 5 (2,3), 6 (2,3.5), 7 (-2,3.5), 8 (-2,3), 9
            // (-0.125,3), 10 (-0.125,-3), 11 (-2,-3).
            pdLOC[0].Set(-flWth, -(wH + (flTh * 2)), 0);
            pdLOC[1].Set(flWth, -(wH + (flTh * 2)), 0);
            pdLOC[2].Set(flWth, -wH, 0);
            pdLOC[3].Set(wWth, -wH, 0);
            pdLOC[4].Set(wWth, wH, 0);
            pdLOC[5].Set(flWth, wH, 0);
            pdLOC[6].Set(flWth, wH + (flTh * 2), 0);
            pdLOC[7].Set(-flWth, wH + (flTh * 2), 0);
            pdLOC[8].Set(-flWth, wH, 0);
            pdLOC[9].Set(-wWth, wH, 0);
            pdLOC[10].Set(-wWth, -wH, 0);
            pdLOC[11].Set(-flWth, -wH, 0);

            

            Inventor.Application application = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientGeometry transGeomObjects = application.TransientGeometry;
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            Inventor.ObjectCollection colEntities = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);
            Inventor.WorkPlane oPlane;
            // The plane is offset from the part's third work plane by center.Z.
            oPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[3], center.Z, true);

            //Create a new sketch.
            Inventor.PlanarSketch oSketch = oPartCompDef.Sketches.Add(oPlane,false);

            //Create some points to marks the end points of the ines.
            Inventor.SketchPoint[] newSketchPoints = new Inventor.SketchPoint[12];
            Inventor.SketchLine[] newSketchLines = new Inventor.SketchLine[12];
            //Return the sketch points created by the Add method when they are added to the sketch. 
            i = 0;
            while (i < 12)
            {
                // Each vertex is offset by center.X and center.Y first and the sum is scaled
                // afterwards, so (center.X + pdLOC[i].X) * InchtoCmMultiplier; the Z of each
                // IPoint is not read here.
                newSketchPoints[i] = oSketch.SketchPoints.Add(transGeomObjects.CreatePoint2d((center.X + pdLOC[i].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + pdLOC[i].Y) * IGlobalRenderer.InchtoCmMultiplier), true);
                i++;
            }
            i = 0;
            // Joins each point to the next, reusing the same SketchPoint objects so consecutive
            // lines share endpoints instead of merely touching.
            while (i < 11)
            {
            newSketchLines[i] = oSketch.SketchLines.AddByTwoPoints(newSketchPoints[i], newSketchPoints[i + 1]);
            i++;
            }
            // Closes the loop from the last point back to the first, so AddForSolid finds one
            // closed region to turn into a solid profile.
            newSketchLines[11] = oSketch.SketchLines.AddByTwoPoints(newSketchPoints[11], newSketchPoints[0]);


            //Find the profile
            Inventor.Profile oProfile;
            oProfile = oSketch.Profiles.AddForSolid(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            //Create an extrude difinition. In this case we create a new feature rather than cutting, joining or intersecting.
            //Add the feature based on the extrude definition.

            Inventor.PartFeatures oPartFeatures = oPartCompDef.Features;
            Inventor.ExtrudeFeatures oExtrudeFeatures = oPartFeatures.ExtrudeFeatures;
            // kNewBodyOperation makes the extrude its own body, which is the body SurfaceBodies[1]
            // picks up below.
            Inventor.ExtrudeDefinition oExtrudeDef = oExtrudeFeatures.CreateExtrudeDefinition(oProfile, Inventor.PartFeatureOperationEnum.kNewBodyOperation);
            // height is the caller's leg length, extruded one way from the sketch plane along its
            // positive direction.
            oExtrudeDef.SetDistanceExtent(height * IGlobalRenderer.InchtoCmMultiplier, Inventor.PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
            Inventor.ExtrudeFeature oExtrudeFeature = oExtrudeFeatures.Add(oExtrudeDef);
            // Only the first body of the extrude is returned; the caller hands this collection to
            // CreateMoveDefinition.
            colEntities.Add(oExtrudeFeature.SurfaceBodies[1]);
            return colEntities;

        }
        /// <summary>
        /// Works like InsertWideChannel but adds a turn and an offset before placement. The body is
        /// turned by fInitRotation about oWorkAxisY, dragged by fXTrans and fZTrans with no Y
        /// shift, and only then turned by fRotAngle and placed. Because the L outline starts with
        /// one leg tip at the sketch centre, this offset sets where the angle sits relative to the
        /// axis.
        /// </summary>
        public ObjectCollection InsertAngle(PartDocument oPartDoc, Point center, float x1, float y1, float z1, float x2, float y2, float z2, float flangewidth, float flgThk, float webThk, float web, float fLegLength, float fRotAngle,
            float fXTrans, float fInitRotation, float fZTrans, float fStartAngle, WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            Inventor.Application application = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            // flgThk, flangewidth, webThk and web map to DrawAngle's flangeThickness, flangeWidth,
            // webThickness and webHeight, and fLegLength is the extrusion length.
            Inventor.ObjectCollection entities = this.DrawAngle(oPartDoc, center, flgThk, flangewidth, webThk, web, fLegLength);


            //Color Flange Legs            
            System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Structural Leg");
            // Same last-feature rule as for the I-section: the colour must be applied before
            // MoveFeatures.Add adds a newer feature.
            PartFeature oPartFeature2 = oPartDoc.ComponentDefinition.Features[(object)oPartDoc.ComponentDefinition.Features.Count];
            oPartFeature2.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

            Inventor.MoveDefinition moveDefnition;
            moveDefnition = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(entities);
            // Full order: quarter turn about oWorkAxisX, fInitRotation about oWorkAxisY, offset
            // drag, fRotAngle about oWorkAxisY, placement drag, then fStartAngle about oWorkAxisY.
            moveDefnition.AddRotateAboutAxis(oWorkAxisX, true, GalveVio.Global.DegreeToRadian(90));
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fInitRotation));
            // Moving the body off its start point here means the fRotAngle turn that follows
            // swings it around oWorkAxisY rather than spinning it where it was.
            moveDefnition.AddFreeDrag(fXTrans * IGlobalRenderer.InchtoCmMultiplier, 0f, fZTrans * IGlobalRenderer.InchtoCmMultiplier);
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fRotAngle));
            moveDefnition.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier, y1 * IGlobalRenderer.InchtoCmMultiplier, z1 * IGlobalRenderer.InchtoCmMultiplier);
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fStartAngle));
            //At this point we add a new move definition to the part.
            Inventor.MoveFeature finalMove = oPartCompDef.Features.MoveFeatures.Add(moveDefnition);
            Inventor.ObjectCollection objColl = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);

            // Collects every body of the move feature, from 1 through Count as Inventor indexes
            // them.
            for (int i = 1; i <= finalMove.SurfaceBodies.Count; i++)
                objColl.Add(finalMove.SurfaceBodies[i]);
            
            return objColl;
        }

        /// <summary>
        /// Sketches an L-shaped outline and extrudes it by height into a new body. One leg runs
        /// along X from (center.X - webHeight, center.Y) to center with thickness webThickness. The
        /// other leg drops along -Y from that outer corner for (webHeight + flangeWidth) / 2, with
        /// thickness flangeThickness.
        /// </summary>
        private ObjectCollection DrawAngle(PartDocument oPartDoc, Point center, float flangeThickness, float flangeWidth, float webThickness, float webHeight, float height)
        {
            IPoint[] pdLOC = new IPoint[12];
            int i = 0;
            while (i < 12)
            {
                pdLOC[i] = new IPoint();
                i++;
            }

            float flWth = flangeWidth;
            float flTh = flangeThickness;
            float wWth = webThickness;
            float wH = webHeight;
            // flHt / 2 sets how far the downward leg reaches; webHeight 4 and flangeWidth 4 give
            // flHt 8, so the leg drops 4 below center.Y.
            float flHt = webHeight + flangeWidth;
            // With webHeight 4, flangeWidth 4, flangeThickness 0.5 and webThickness 0.5, the
            // outline points are (-3.5,-4), (-4,-4), (-4,0), (0,0), (0,-0.5) and (-3.5,-0.5).
            // These are the tip of the down leg, the outer corner, the tip of the flat leg and the
            // inside corner.
            pdLOC[0].Set(-(wH - flTh), -(flHt / 2), 0);
            pdLOC[1].Set(-wH, -(flHt / 2), 0);
            pdLOC[2].Set(-wH, 0, 0);
            pdLOC[3].Set(0, 0, 0);
            pdLOC[4].Set(0, -wWth, 0);
            pdLOC[5].Set(-(wH - flTh), -wWth, 0);
            pdLOC[6].Set(-(wH - flTh), -(flHt / 2), height);
            pdLOC[7].Set(-wH, -(flHt / 2), height);
            pdLOC[8].Set(-wH, 0, height);
            pdLOC[9].Set(0, 0, height);
            pdLOC[10].Set(0, -wWth, height);
            pdLOC[11].Set(-(wH - flTh), -wWth, height);


            Inventor.Application application = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientGeometry transGeomObjects = application.TransientGeometry;
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            Inventor.ObjectCollection colEntities = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);
            Inventor.WorkPlane oPlane;
            oPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[3], center.Z, true);

            //Create a new sketch.
            Inventor.PlanarSketch oSketch = oPartCompDef.Sketches.Add(oPlane, false);

            //Create some points to marks the end points of the ines.
            Inventor.SketchPoint[] newSketchPoints = new Inventor.SketchPoint[6];
            Inventor.SketchLine[] newSketchLines = new Inventor.SketchLine[6];
            //Return the sketch points created by the Add method when they are added to the sketch. 
            i = 0;
            while (i < 6)
            {
                // Only entries 0 to 5 become sketch points, each offset by center and scaled as in
                // the other shapes.
                newSketchPoints[i] = oSketch.SketchPoints.Add(transGeomObjects.CreatePoint2d((center.X + pdLOC[i].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + pdLOC[i].Y) * IGlobalRenderer.InchtoCmMultiplier), true);
                i++;
            }
            i = 0;
            while (i < 5)
            {
                newSketchLines[i] = oSketch.SketchLines.AddByTwoPoints(newSketchPoints[i], newSketchPoints[i + 1]);
                i++;
            }
            // Closes the six-sided loop back to the first point so a solid profile can be found.
            newSketchLines[5] = oSketch.SketchLines.AddByTwoPoints(newSketchPoints[5], newSketchPoints[0]);


            //Find the profile
            Inventor.Profile oProfile;
            oProfile = oSketch.Profiles.AddForSolid(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            //Create an extrude difinition. In this case we create a new feature rather than cutting, joining or intersecting.
            //Add the feature based on the extrude definition.

            Inventor.PartFeatures oPartFeatures = oPartCompDef.Features;
            Inventor.ExtrudeFeatures oExtrudeFeatures = oPartFeatures.ExtrudeFeatures;
            Inventor.ExtrudeDefinition oExtrudeDef = oExtrudeFeatures.CreateExtrudeDefinition(oProfile, Inventor.PartFeatureOperationEnum.kNewBodyOperation);
            // The extrusion, not the Z values stored in pdLOC, gives the angle its length.
            oExtrudeDef.SetDistanceExtent(height * IGlobalRenderer.InchtoCmMultiplier, Inventor.PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
            Inventor.ExtrudeFeature oExtrudeFeature = oExtrudeFeatures.Add(oExtrudeDef);
            colEntities.Add(oExtrudeFeature.SurfaceBodies[1]);
            return colEntities;

        }
        /// <summary>
        /// Follows the same sequence as InsertWideChannel but uses DrawStructuralTee. flange is the
        /// flange width, flgThk its thickness, webThk the stem thickness and web the stem height.
        /// </summary>
        public ObjectCollection InsertStructuralTee(PartDocument oPartDoc, Point center, float x1, float y1, float z1, float x2, float y2, float z2, float flange, float flgThk, float webThk, float web, float fLegLength,
            float fRotAngle, float fStartAngle, WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            Inventor.Application application = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            // Must precede the colour step below so the tee's extrude is the last feature when
            // Features[Count] is read.
            Inventor.ObjectCollection entities = this.DrawStructuralTee(oPartDoc, center, flgThk, flange, webThk, web, fLegLength);

            //Color Flange Legs            
            System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Structural Leg");
            // Colours the extrude just added; after MoveFeatures.Add, the index Count would point
            // at the move instead.
            PartFeature oPartFeature2 = oPartDoc.ComponentDefinition.Features[(object)oPartDoc.ComponentDefinition.Features.Count];
            oPartFeature2.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

            Inventor.MoveDefinition moveDefnition;
            moveDefnition = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(entities);
            moveDefnition.AddRotateAboutAxis(oWorkAxisX, true, GalveVio.Global.DegreeToRadian(90));
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fRotAngle));
            // Placement drag in scaled units, followed by the fStartAngle swing about oWorkAxisY.
            moveDefnition.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier, y1 * IGlobalRenderer.InchtoCmMultiplier, z1 * IGlobalRenderer.InchtoCmMultiplier);
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fStartAngle));
            //At this point we add a new move definition to the part.
            Inventor.MoveFeature finalMove = oPartCompDef.Features.MoveFeatures.Add(moveDefnition);
            Inventor.ObjectCollection objColl = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);

            // 1-based loop over every body of the move feature.
            for (int i = 1; i <= finalMove.SurfaceBodies.Count; i++)
                objColl.Add(finalMove.SurfaceBodies[i]);

            return objColl;
        }
        /// <summary>
        /// Sketches a T-shaped outline, flange on top and stem below, centred on center.X, and
        /// extrudes it by height into a new body.
        /// </summary>
        private ObjectCollection DrawStructuralTee(PartDocument oPartDoc, Point center, float flangeThickness, float flangeWidth, float webThickness, float webHeight, float height)
        {
            int i = 0;
            IPoint[] pdLOC = new IPoint[16];
            i = 0;
            while (i < 16)
            {
                pdLOC[i] = new IPoint();
                i++;
            }
            float flWid = flangeWidth / 2;
            float flThk = flangeThickness;
            float wThk = webThickness / 2;
            float wH = webHeight / 2;
            // totalHeight is webHeight + flangeThickness; the flange top sits at +totalHeight / 2
            // and its underside flThk lower.
            float totalHeight = webHeight + flangeThickness;
            // Example: flange 6, flgThk 0.5, webThk 0.4, web 5 give totalHeight 5.5 and points
            // (-3,2.75), (3,2.75), (3,2.25), (0.2,2.25), (0.2,-3.25), (-0.2,-3.25), (-0.2,2.25),
            // (-3,2.25). The stem runs from 2.25 down to -(totalHeight / 2) - flThk, so the
            // overall depth is 6, spanning 2.75 to -3.25 about center.Y.
            pdLOC[0].Set(-flWid, totalHeight / 2, 0);
            pdLOC[1].Set(flWid, (totalHeight / 2), 0);
            pdLOC[2].Set(flWid, (totalHeight / 2) - flThk, 0);
            pdLOC[3].Set(wThk, (totalHeight / 2) - flThk, 0);
            pdLOC[4].Set(wThk, -(totalHeight / 2) - flThk, 0);
            pdLOC[5].Set(-wThk, -(totalHeight / 2) - flThk, 0);
            pdLOC[6].Set(-wThk, (totalHeight / 2) - flThk, 0);
            pdLOC[7].Set(-flWid, (totalHeight / 2) - flThk, 0);
            pdLOC[8].Set(-flWid, (totalHeight / 2), height);
            pdLOC[9].Set(flWid, (totalHeight / 2), height);
            pdLOC[10].Set(flWid, (totalHeight / 2) - flThk, height);
            pdLOC[11].Set(wThk, (totalHeight / 2) - flThk, height);
            pdLOC[12].Set(wThk, -(totalHeight / 2) - flThk, height);
            pdLOC[13].Set(-wThk, -(totalHeight / 2) - flThk, height);
            pdLOC[14].Set(-wThk, (totalHeight / 2) - flThk, height);
            pdLOC[15].Set(-flWid, (totalHeight / 2) - flThk, height);
            Inventor.Application application = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientGeometry transGeomObjects = application.TransientGeometry;
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            Inventor.ObjectCollection colEntities = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);
            Inventor.WorkPlane oPlane;
            oPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[3], center.Z, true);

            //Create a new sketch.
            Inventor.PlanarSketch oSketch = oPartCompDef.Sketches.Add(oPlane, false);

            //Create some points to marks the end points of the ines.
            Inventor.SketchPoint[] newSketchPoints = new Inventor.SketchPoint[8];
            Inventor.SketchLine[] newSketchLines = new Inventor.SketchLine[8];
            //Return the sketch points created by the Add method when they are added to the sketch. 
            i = 0;
            while (i < 8)
            {
                // Only entries 0 to 7 are turned into sketch points, each offset by center and
                // then scaled.
                newSketchPoints[i] = oSketch.SketchPoints.Add(transGeomObjects.CreatePoint2d((center.X + pdLOC[i].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + pdLOC[i].Y) * IGlobalRenderer.InchtoCmMultiplier), true);
                i++;
            }
            i = 0;
            while (i < 7)
            {
                newSketchLines[i] = oSketch.SketchLines.AddByTwoPoints(newSketchPoints[i], newSketchPoints[i + 1]);
                i++;
            }
            // Closes the eight-sided loop from the last point back to the first.
            newSketchLines[7] = oSketch.SketchLines.AddByTwoPoints(newSketchPoints[7], newSketchPoints[0]);


            //Find the profile
            Inventor.Profile oProfile;
            oProfile = oSketch.Profiles.AddForSolid(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            //Create an extrude difinition. In this case we create a new feature rather than cutting, joining or intersecting.
            //Add the feature based on the extrude definition.

            Inventor.PartFeatures oPartFeatures = oPartCompDef.Features;
            Inventor.ExtrudeFeatures oExtrudeFeatures = oPartFeatures.ExtrudeFeatures;
            Inventor.ExtrudeDefinition oExtrudeDef = oExtrudeFeatures.CreateExtrudeDefinition(oProfile, Inventor.PartFeatureOperationEnum.kNewBodyOperation);
            oExtrudeDef.SetDistanceExtent(height * IGlobalRenderer.InchtoCmMultiplier, Inventor.PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
            Inventor.ExtrudeFeature oExtrudeFeature = oExtrudeFeatures.Add(oExtrudeDef);
            // Returns the extrude's first body for the caller's move definition.
            colEntities.Add(oExtrudeFeature.SurfaceBodies[1]);
            return colEntities;

        }
        /// <summary>
        /// Follows the same sequence as InsertWideChannel but uses DrawChannel, where webWidth is
        /// passed as the web height, that is the outside depth of the channel.
        /// </summary>
        public ObjectCollection InsertChannel(PartDocument oPartDoc, Point center, float x1, float y1, float z1, float x2, float y2, float z2, float flangeThickness, float webThickness, float flangeWidth, float webWidth, float fLegLength, float fRotAngle
            , float fStartAngle, WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            Inventor.Application application = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            // Adds the channel extrude, which must be the last feature when the colour is applied
            // below.
            Inventor.ObjectCollection entities = this.DrawChannel(oPartDoc, center, flangeThickness, flangeWidth, webThickness, webWidth, fLegLength);

            //Color Flange Legs            
            System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Structural Leg");
            // The Count index picks the extrude only because no other feature has been added since
            // DrawChannel returned.
            PartFeature oPartFeature2 = oPartDoc.ComponentDefinition.Features[(object)oPartDoc.ComponentDefinition.Features.Count];
            oPartFeature2.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

            Inventor.MoveDefinition moveDefnition;
            moveDefnition = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(entities);
            moveDefnition.AddRotateAboutAxis(oWorkAxisX, true, GalveVio.Global.DegreeToRadian(90));
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fRotAngle));
            // Placement drag, applied after the two rotations so those rotations act before the
            // body is moved.
            moveDefnition.AddFreeDrag(x1 * IGlobalRenderer.InchtoCmMultiplier, y1 * IGlobalRenderer.InchtoCmMultiplier, z1 * IGlobalRenderer.InchtoCmMultiplier);
            moveDefnition.AddRotateAboutAxis(oWorkAxisY, true, GalveVio.Global.DegreeToRadian(fStartAngle));
            //At this point we add a new move definition to the part.
            Inventor.MoveFeature finalMove = oPartCompDef.Features.MoveFeatures.Add(moveDefnition);
            Inventor.ObjectCollection objColl = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);

            for (int i = 1; i <= finalMove.SurfaceBodies.Count; i++)
                objColl.Add(finalMove.SurfaceBodies[i]);

            return objColl;
        }

        /// <summary>
        /// Sketches a C-shaped outline centred on center, with the web on the -X side and the
        /// flanges reaching toward +X, and extrudes it by height into a new body.
        /// </summary>
        private ObjectCollection DrawChannel(PartDocument oPartDoc, Point center, float flangeThickness, float flangeWidth, float webThickness, float webHeight, float height)
        {
            int i = 0;
            IPoint[] pdLOC = new IPoint[16];
            i = 0;
            while (i < 16)
            {
                pdLOC[i] = new IPoint();
                i++;
            }
            // flWth and wHt are halves so the outer box from -flWth to flWth and from -wHt to wHt
            // is centred, while flTh and wTh stay full thicknesses.
            float flWth = flangeWidth / 2;
            float flTh = flangeThickness;
            float wTh = webThickness;
            float wHt = webHeight / 2;
            // Example: flangeWidth 3, flangeThickness 0.5, webThickness 0.3, webHeight 8 give
            // (1.5,-4), (-1.5,-4), (-1.5,4), (1.5,4), (1.5,3.5), (-1.2,3.5), (-1.2,-3.5),
            // (1.5,-3.5). That traces the outer back, the top flange's inside, the web's inside
            // face and the bottom flange's inside, with an overall depth of 8.
            pdLOC[0].Set(flWth, -wHt, 0);
            pdLOC[1].Set(-flWth, -wHt, 0);
            pdLOC[2].Set(-flWth, wHt, 0);
            pdLOC[3].Set(flWth, wHt, 0);
            pdLOC[4].Set(flWth, wHt - flTh, 0);
            pdLOC[5].Set(-((flWth - wTh)), wHt - flTh, 0);
            pdLOC[6].Set(-((flWth - wTh)), -(wHt - flTh), 0);
            pdLOC[7].Set(flWth, -(wHt - flTh), 0);
            pdLOC[8].Set(flWth, -wHt, height);
            pdLOC[9].Set(-flWth, -wHt, height);
            pdLOC[10].Set(-flWth, wHt, height);
            pdLOC[11].Set(flWth, wHt, height);
            pdLOC[12].Set(flWth, wHt - flTh, height);
            pdLOC[13].Set(-((flWth - wTh)), wHt - flTh, height);
            pdLOC[14].Set(-((flWth - wTh)), -(wHt - flTh), height);
            pdLOC[15].Set(flWth, -(wHt - flTh), height);
           

            Inventor.Application application = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.TransientGeometry transGeomObjects = application.TransientGeometry;
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            Inventor.ObjectCollection colEntities = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);
            Inventor.WorkPlane oPlane;
            oPlane = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[3], center.Z, true);

            //Create a new sketch.
            Inventor.PlanarSketch oSketch = oPartCompDef.Sketches.Add(oPlane, false);

            //Create some points to marks the end points of the ines.
            Inventor.SketchPoint[] newSketchPoints = new Inventor.SketchPoint[8];
            Inventor.SketchLine[] newSketchLines = new Inventor.SketchLine[8];
            //Return the sketch points created by the Add method when they are added to the sketch. 
            i = 0;
            while (i < 8)
            {
                // Offsets the first eight vertices by center and scales them into sketch points.
                newSketchPoints[i] = oSketch.SketchPoints.Add(transGeomObjects.CreatePoint2d((center.X + pdLOC[i].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + pdLOC[i].Y) * IGlobalRenderer.InchtoCmMultiplier), true);
                i++;
            }
            i = 0;
            while (i < 7)
            {
                newSketchLines[i] = oSketch.SketchLines.AddByTwoPoints(newSketchPoints[i], newSketchPoints[i + 1]);
                i++;
            }
            // Closes the loop so AddForSolid gets one closed C-shaped region.
            newSketchLines[7] = oSketch.SketchLines.AddByTwoPoints(newSketchPoints[7], newSketchPoints[0]);


            //Find the profile
            Inventor.Profile oProfile;
            oProfile = oSketch.Profiles.AddForSolid(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            //Create an extrude difinition. In this case we create a new feature rather than cutting, joining or intersecting.
            //Add the feature based on the extrude definition.

            Inventor.PartFeatures oPartFeatures = oPartCompDef.Features;
            Inventor.ExtrudeFeatures oExtrudeFeatures = oPartFeatures.ExtrudeFeatures;
            Inventor.ExtrudeDefinition oExtrudeDef = oExtrudeFeatures.CreateExtrudeDefinition(oProfile, Inventor.PartFeatureOperationEnum.kNewBodyOperation);
            oExtrudeDef.SetDistanceExtent(height * IGlobalRenderer.InchtoCmMultiplier, Inventor.PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
            Inventor.ExtrudeFeature oExtrudeFeature = oExtrudeFeatures.Add(oExtrudeDef);
            // Returns only the new extrude's first body, which InsertChannel then moves.
            colEntities.Add(oExtrudeFeature.SurfaceBodies[1]);
            return colEntities;

        }
        #endregion
    }
    #endregion
}
