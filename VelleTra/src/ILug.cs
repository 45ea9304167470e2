/*
 * Builds the solid geometry for a ring of lugs around the parent element in an Inventor part.
 * Draw3D sizes the bottom plates, top plates, gussets and optional pads from the CLug detail and
 * the parent's diameter. InsertGusset lofts each gusset-shaped block between two four-sided
 * sketches. Draw3D tells InsertGusset which kind of block it wants through the CLug flags
 * m_bDrawingPad, m_bDrawingBottomPlateEdges and m_bDrawingTopPlateEdges, so each flag must be set
 * before its group of calls and cleared after it. Every body made is gathered into one collection,
 * which a final move feature rotates about an axis parallel to Y through center by the lug angle.
 */
using System;
using System.Reflection;
using GalveVio;
using Inventor;

namespace VelleTra
{
    /// <summary>
    /// Holds no fields of its own: every dimension and flag it reads lives on the CLug passed in,
    /// so one instance can draw any number of lugs.
    /// </summary>
    public class ILug : VelleTra.IDetail
    {
        public ILug()
        { }
        ~ILug()
        { }

        //創造一個肋座零件
        public ObjectCollection Draw3D(ref Inventor.Point center, Inventor.PartDocument oPartDoc,CInput pDoc, Element pParent, CDetail pDetail)
        {
            // pDetail must be a CLug. The cast sits outside the try, so a wrong type throws to the
            // caller rather than reaching the log below.
            CLug oLug = (CLug)pDetail;
            // Segment count passed to CreatePartialCylinder for bottom plates; top plates pass
            // twice this, and pads pass a fixed 72.
            int Ngon = 40;
            try
            {
                Inventor.Application oApp = IGlobalRenderer.GetApplication();
                Inventor.PartComponentDefinition oPartDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
                TransientObjects oTransObjs = IGlobalRenderer.GetApplication().TransientObjects;
                // Collects every body made below so that the final move feature can rotate them
                // all together.
                ObjectCollection oRetObjColl = oTransObjs.CreateObjectCollection(Missing.Value);
                Inventor.SurfaceBody oSurfCyln;
                ObjectCollection oSurfColl = null;
                Inventor.Point vertex1;
                Inventor.Point vertex2;

                //For pad and gusset connecting pad 
                float padInnerRadius = 0;
                float padOuterRadius = 0;
                float startAngle = 0;
                float endAngle = 0;

                float gussetAngleStart = 0;
                float gussetAngleEnd = 0;

                // Angular pitch between lugs in radians; with m_nNumber 4 it is π/2, which puts
                // lug i at 90·i degrees. A count of 0 gives float infinity here, and every per-lug
                // loop then runs zero times.
                float angleScale = 2 * (float)Math.PI / oLug.m_nNumber;
                float radApadScale = 0;

                int i;
                // All three flags are cleared first because InsertGusset reads them. A flag left
                // true by an earlier call would send the main gussets down a different branch, and
                // the pad flag is never cleared later in this method.
                oLug.m_bDrawingPad = false;
                oLug.m_bDrawingBottomPlateEdges = false;
                oLug.m_bDrawingTopPlateEdges = false;
                // The pad counts only when the product of its dimensions exceeds 0.01, so any zero
                // dimension skips it; the pad loop below repeats the same test. The pad's inner
                // radius starts from the parent's outer diameter: m_fInsideDiameter as-is when
                // m_bOD is set, otherwise plus twice m_fFinishedThkness.
                if ((oLug.m_fPadThickness * oLug.m_fPadWidth * oLug.m_fPadLength) > 0.01f)
                {
                    if (pParent.m_bOD == true)
                        padInnerRadius = pParent.m_fInsideDiameter;
                    else
                        padInnerRadius = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
                    padInnerRadius /= 2.0f;
                    padOuterRadius = padInnerRadius + oLug.m_fPadThickness;
                    // The pad's angular width in radians, taken as arc length m_fPadWidth at the
                    // inner radius. A width of 12 on radius 48 gives 0.25 rad, about 14.3 degrees.
                    radApadScale = oLug.m_fPadWidth / padInnerRadius;
                }

                IMyCreateCylinder oMyCylinder = new IMyCreateCylinder();
                // Heights are measured from center along Y. bpHeight places the bottom plate so
                // the gusset midpoint sits at m_fDistance times 12. Example: distance 10, gusset
                // height 8 and bottom thickness 1 give bpHeight 115, gussets from 116 to 124, and
                // tpHeight 124.
                float bpHeight = pDetail.m_fDistance*12f - oLug.m_fGussetHeight/2.0f - oLug.m_fBottomThkness;
                float tpHeight = bpHeight + oLug.m_fBottomThkness + oLug.m_fGussetHeight;
                
                float bpDia;
                float tpDia;
                // Parent type 5 is cast to CCone and type 8 to CSkirt. Their diameters are looked
                // up at each plate's height divided back by 12, so top and bottom radii can differ
                // on a tapered parent. Pad thickness is added only in the constant-diameter case.
                if (pParent.type() == 5)
                {
                    CCone pCone = (CCone)pParent;
                    bpDia = pCone.ConeDiameter(bpHeight/12);
                    tpDia = pCone.ConeDiameter(tpHeight/12);
                }
                else if (pParent.type() == 8)
                {
                    CSkirt pSkirt = (CSkirt)pParent;
                    bpDia = pSkirt.SkirtDiameter(bpHeight/12);
                    tpDia = pSkirt.SkirtDiameter(tpHeight/12);
                }
                else
                {
                    if (pParent.m_bOD == true)
                        bpDia = pParent.m_fInsideDiameter;
                    else
                        bpDia = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
                    bpDia += 2 * oLug.m_fPadThickness;
                    tpDia = bpDia;
                }

                // Plates run radially outward from the shell: inner radius bpRadius, outer radius
                // bpRadius plus m_fBottomWidth. Top plates follow the same pattern with
                // m_fTopWidth.
                float bpRadius = bpDia/2;
                float bpOutterRadius = bpRadius + oLug.m_fBottomWidth;


                float tpRadius = tpDia/2;
                float tpOutterRadius = tpRadius + oLug.m_fTopWidth;


                // Same pitch as angleScale. This variable is reassigned below to the gusset
                // half-spacing, so both plate loops must run before that point.
                float tempAngle = 2* (float)Math.PI/ oLug.m_nNumber;

                float angleLugScale, angleLugStart, angleLugEnd, angleDegreeStart, angleDegreeEnd;
                IPoint tempPoint;
                float gussetAngleStartGusset, gussetAngleEndGusset, tempHeight;
                ObjectCollection retval;
                TransientGeometry oTG;
                WorkPlane oBottomWP;
                PlanarSketch oPlanarSketch;
                SketchPoint pt1, pt2;
                SketchLine oSkLines;
                WorkAxis oWorkAxis;
                MoveDefinition oMoveDef;
                MoveFeature oMoveFeatColl;

                // Type 3 draws full rings instead of per-lug plates: one annular cylinder for the
                // bottom plate and one for the top, each spanning its thickness along Y.
                // Coordinates are scaled by InchtoCmMultiplier into Inventor's internal
                // centimetres. No edge blocks are drawn in this case, but the main gussets below
                // still are.
                if (oLug.m_nType == 3)
                {
                    vertex1 = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + bpHeight) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    vertex2 = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + bpHeight + oLug.m_fBottomThkness) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    oSurfCyln = oMyCylinder.Insert_Cylinder(oPartDoc, vertex1, vertex2, bpOutterRadius, bpRadius);
                    if (oSurfCyln != null)
                        oRetObjColl.Add(oSurfCyln);
                    vertex1 = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + tpHeight) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    vertex2 = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + tpHeight + oLug.m_fTopThkness) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    oSurfCyln = oMyCylinder.Insert_Cylinder(oPartDoc, vertex1, vertex2, tpOutterRadius, tpRadius);
                    if (oSurfCyln != null)
                        oRetObjColl.Add(oSurfCyln);
                }
                else
                {
                    angleLugScale = 0 ;
                    angleLugStart = 0;
                    for (i = 0 ; i < oLug.m_nNumber ; i++)
                    {
                        //Draw BottomPlate
                        angleLugScale = oLug.m_fBottomLength / 2f;
                        // Half the plate's arc length divided by its radius gives the half-angle
                        // in radians, which is then converted to degrees for
                        // CreatePartialCylinder. A length of 10 on radius 50 gives 0.1 rad, so
                        // with four lugs, lug 1 spans about 84.27 to 95.73 degrees.
                        angleLugStart = angleLugScale / bpRadius ;
                        angleDegreeStart = (i * tempAngle - angleLugStart) / (float)(Math.PI / 180);
                        angleDegreeEnd = (i * tempAngle + angleLugStart) / (float)(Math.PI / 180);
                        tempPoint = new IPoint();
                        tempPoint.Set(center.X, center.Y + bpHeight, center.Z);
                        retval = oMyCylinder.CreatePartialCylinder(oPartDoc, tempPoint,
                                                         bpRadius, bpOutterRadius, oLug.m_fBottomThkness, Ngon, 1, angleDegreeStart, angleDegreeEnd);
                        if (retval != null)
                        {
                            foreach (object oSurf in retval)
                                oRetObjColl.Add(oSurf);
                        }

                        // The flag must be true while the two edge blocks are inserted, so that
                        // InsertGusset sizes them to the plate's thickness and width rather than
                        // the gusset's. It is cleared again before any other call.
                        oLug.m_bDrawingBottomPlateEdges = true;

                        // insert the gusset connecting the bottom plate
                        gussetAngleStartGusset = angleDegreeStart;
                        // Passing bpRadius as both radii makes the block straight-sided. One block
                        // goes at each end angle of this plate.
                        retval = InsertGusset(oPartDoc, center, pDetail, bpRadius, bpRadius, gussetAngleStartGusset, bpHeight);
                        if (retval != null)
                        {
                            foreach (object oSurf in retval)
                                oRetObjColl.Add(oSurf);
                        }

                        gussetAngleEndGusset = angleDegreeEnd;
                        retval = InsertGusset(oPartDoc, center, pDetail, bpRadius, bpRadius, gussetAngleEndGusset, bpHeight);
                        if (retval != null)
                        {
                            foreach (object oSurf in retval)
                                oRetObjColl.Add(oSurf);
                        }
                        oLug.m_bDrawingBottomPlateEdges = false;
                    }

                    //Draw TopPlate
                    if (oLug.m_nType == 2)
                    {
                        // Type 2 adds top plates. Their arc width is at least the gusset spacing
                        // plus both gusset thicknesses plus 0.25; spacing 6 and thickness 0.5 give
                        // a half-width of 3.625. When that minimum wins, it is written back into
                        // m_fTopPlateCircWidth, which changes the detail object.
                        if (oLug.m_fTopPlateCircWidth > oLug.m_fGussetDistance)
                        {
                            angleLugScale = oLug.m_fTopPlateCircWidth / 2f;
                        }
                        else
                        {
                            angleLugScale = (float)((oLug.m_fGussetDistance + 2f * oLug.m_fGussetThkness + 0.25) / 2f);
                            oLug.m_fTopPlateCircWidth = 2f * angleLugScale;
                        }

                        // Half-angle in radians at the top radius, then one plate per lug centred
                        // on i times the pitch, the same way as the bottom plates.
                        angleLugStart = angleLugScale / tpRadius;
                        for (i = 0; i < oLug.m_nNumber; i++)
                        {
                            angleDegreeStart = (i * tempAngle - angleLugStart) / (float)(Math.PI / 180);
                            angleDegreeEnd = (i * tempAngle + angleLugStart) / (float)(Math.PI / 180);
                            tempPoint = new IPoint();
                            tempPoint.Set(center.X, center.Y + tpHeight, center.Z);
                            retval = oMyCylinder.CreatePartialCylinder(oPartDoc, tempPoint,
                                                             tpRadius, tpOutterRadius, oLug.m_fTopThkness, Ngon * 2, 1, angleDegreeStart, angleDegreeEnd);
                            if (retval != null)
                            {
                                foreach (object oSurf in retval)
                                    oRetObjColl.Add(oSurf);
                            }

                            oLug.m_bDrawingTopPlateEdges = true;
                            // insert the gusset
                            gussetAngleStart = angleDegreeStart;
                            // The height passed is bpHeight, not tpHeight. The top-edge branch of
                            // InsertGusset adds m_fBottomThkness and m_fGussetHeight itself, which
                            // lands the block at tpHeight.
                            retval = InsertGusset(oPartDoc, center, pDetail, tpRadius, tpRadius, gussetAngleStart, bpHeight);
                            if (retval != null)
                            {
                                foreach (object oSurf in retval)
                                    oRetObjColl.Add(oSurf);

                            }


                            gussetAngleEnd = angleDegreeEnd;
                            retval = retval = InsertGusset(oPartDoc, center, pDetail, tpRadius, tpRadius, gussetAngleEnd, bpHeight);
                            if (retval != null)
                            {
                                foreach (object oSurf in retval)
                                    oRetObjColl.Add(oSurf);
                            }
                            oLug.m_bDrawingTopPlateEdges = false;
                        }
                    }

                }

               
                //Draw Gussets
                
                tempAngle = ((oLug.m_fGussetDistance/2)/bpRadius); 

                float height = (bpRadius-tpRadius)/2 ;

                // Each lug gets two main gussets, m_fGussetDistance apart as arc length at
                // bpRadius, centred on the lug angle; tempAngle now holds half that spacing in
                // radians. Spacing 6 on radius 50 gives 0.06 rad, so lug 1 of four gets gussets at
                // about 86.56 and 93.44 degrees. No flag is set here, so InsertGusset uses its
                // default branch.
                for (i = 0 ; i < oLug.m_nNumber ; i++)
                {
                    // Multiplying by 57.2958 converts radians to degrees. The gusset starts on top
                    // of the bottom plate and runs from bpRadius up to tpRadius.
                    retval = InsertGusset(oPartDoc, center, pDetail, bpRadius, tpRadius, (i * angleScale - tempAngle) * 57.2958f, bpHeight + oLug.m_fBottomThkness);
                    
                    if (retval != null)
                    {
                        foreach (object oSurf in retval)
                            oRetObjColl.Add(oSurf);
                    }
                    
                    retval = InsertGusset(oPartDoc, center, pDetail, bpRadius, tpRadius, (i * angleScale + tempAngle) * 57.2958f, bpHeight + oLug.m_fBottomThkness);
                    
                    if (retval != null)
                    {
                        foreach (object oSurf in retval)
                            oRetObjColl.Add(oSurf);
                    }
                  
                }

                

                if (oLug.m_fPadThickness * oLug.m_fPadWidth * oLug.m_fPadLength > 0.01f)
                {
                    // Each pad starts 1 below the bottom plate's underside and extends
                    // m_fPadLength upward, between padInnerRadius and padOuterRadius, centred on
                    // the lug angle.
                    for (i = 0 ; i < oLug.m_nNumber ; i++)
                    {
                        //Draw Pad 
                        tempHeight = pDetail.m_fDistance * 12f - oLug.m_fGussetHeight / 2f - oLug.m_fBottomThkness - 1f;
                        // Converts to degrees. With the 0.25 rad pad above, lug 1 of four spans
                        // about 82.84 to 97.16 degrees.
                        startAngle = 57.295f * (i*angleScale - radApadScale/2);
                        endAngle = 57.295f * (i*angleScale + radApadScale/2);
                        tempPoint = new IPoint();
                        tempPoint.Set(center.X, center.Y + tempHeight, center.Z);
                        retval = oMyCylinder.CreatePartialCylinder(oPartDoc, tempPoint,
                                                         padInnerRadius, padOuterRadius, oLug.m_fPadLength, 72, 1, startAngle, endAngle);
                        if (retval != null)
                        {
                            foreach (object oSurf in retval)
                                oRetObjColl.Add(oSurf);
                        }

                        // Set after the pad is drawn, so both edge blocks take the pad branch: pad
                        // length tall and pad thickness deep. The flag stays true after the loop
                        // and is cleared only at the start of the next Draw3D.
                        oLug.m_bDrawingPad = true;

                        //Insert Gusset
                        gussetAngleStartGusset = startAngle;
                        retval = InsertGusset(oPartDoc, center, pDetail, padInnerRadius, padInnerRadius, gussetAngleStartGusset, tempHeight);
                        if (retval != null)
                        {
                            foreach (object oSurf in retval)
                                oRetObjColl.Add(oSurf);
                        }

                        gussetAngleEndGusset = endAngle;
                        retval = InsertGusset(oPartDoc, center, pDetail, padInnerRadius, padInnerRadius, gussetAngleEndGusset, tempHeight);
                        if (retval != null)
                        {
                            foreach (object oSurf in retval)
                                oRetObjColl.Add(oSurf);
                        }
                    }
                    
                }

                
                // Builds the rotation axis. A sketch sits on a plane offset by center.Z from the
                // third default work plane, and a unit line runs from (center.X, center.Y) along
                // the sketch's second axis. That line becomes a work axis.
                oTG = oApp.TransientGeometry;
                oBottomWP = oPartDef.WorkPlanes.AddByPlaneAndOffset(oPartDef.WorkPlanes[3], (center.Z) * IGlobalRenderer.InchtoCmMultiplier, true);
                oPlanarSketch = oPartDef.Sketches.Add(oBottomWP, false);
                pt1 = oPlanarSketch.SketchPoints.Add(oTG.CreatePoint2d(((center.X)) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier), true);
                pt2 = oPlanarSketch.SketchPoints.Add(oTG.CreatePoint2d(((center.X)) * IGlobalRenderer.InchtoCmMultiplier, (center.Y  + 1.0)*IGlobalRenderer.InchtoCmMultiplier), true);
                oSkLines = oPlanarSketch.SketchLines.AddByTwoPoints(pt1, pt2);

                oWorkAxis = oPartDef.WorkAxes.AddByLine(oSkLines, true);

                // Only the sketch is hidden; its line still defines the axis.
                oPlanarSketch.Visible = false;

                
                // One move feature rotates every collected body together. The lug angle is passed
                // through Global.ConvertLayoutAngle, converted to radians and negated before it is
                // applied.
                oMoveDef = oPartDef.Features.MoveFeatures.CreateMoveDefinition (oRetObjColl);
                oMoveDef.AddRotateAboutAxis(oWorkAxis, true, -Global.DegreeToRadian(Global.ConvertLayoutAngle(oLug.m_fLugAngle, 0, pDoc)));
                oMoveFeatColl = oPartDef.Features.MoveFeatures.Add(oMoveDef);
            }
            catch
            {
                // Any exception in the steps above is logged with the parent's type, its
                // description and the lug's ID. Bodies already added to the part stay there.
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Lug", oLug.m_strDetailID);
                return null;
            }

            // The success path also returns null. The bodies exist only in the part document,
            // rotated by the move feature.
            return null;
        }

        

        /// <summary>
        /// Lofts one gusset-shaped block between a four-sided sketch at the bottom height and
        /// another at the top. Returns the loft's bodies, or null if either sketch fails. Callers
        /// pass angle in degrees. bpRadius and tpRadius are the inner radii at bottom and top, and
        /// the CLug flags pick which of four size sets applies.
        /// </summary>
        public Inventor.ObjectCollection InsertGusset(Inventor.PartDocument oPartDoc, Inventor.Point center, CDetail pDetail, float bpRadius, float tpRadius, float angle, float bpHeight)
        {
            CLug oLug = (CLug)pDetail;

            Inventor.Application oApp = IGlobalRenderer.GetApplication();
            Inventor.PartComponentDefinition oPartDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry oTG = oApp.TransientGeometry;
            TransientObjects oTransObjs = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection oRetObjColl = oTransObjs.CreateObjectCollection(Missing.Value);

            // This is half the gusset thickness as an arc angle in degrees. Thickness 0.5 on
            // radius 20 gives 0.0125 rad, about 0.716 degrees. Each branch uses it to offset its
            // two faces.
            float gussetAngle = oLug.m_fGussetThkness / 2 / bpRadius;
            gussetAngle = gussetAngle * 57.2958f;
            IPoint tempPoint = new IPoint();
            IPoint tempHeight = new IPoint();

            // Points 0 to 3 lie on the angle plus gussetAngle face and points 4 to 7 on the angle
            // minus gussetAngle face. Within each face the order is bottom inner, bottom outer,
            // top inner, top outer. The points are relative to the origin, and center is added
            // when sketching. The angular offset is computed at bpRadius but also used at
            // tpRadius, so on a tapered call the top face's thickness scales by tpRadius over
            // bpRadius.
            IPoint[] gussetPoints = new IPoint[8];


            // Gusset for Pad
            if (oLug.m_bDrawingPad)
            {
                // The pad branch is checked first, so it takes priority over the plate flags. The
                // block is m_fPadLength tall and m_fPadThickness deep at both ends.
                tempPoint.Set(0, bpHeight, 0);
                tempHeight.Set(0, bpHeight + oLug.m_fPadLength, 0);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[0], tempPoint, bpRadius, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[1], tempPoint, bpRadius + oLug.m_fPadThickness, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[2], tempHeight, tpRadius, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[3], tempHeight, tpRadius + oLug.m_fPadThickness, 1, angle + gussetAngle);

                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[4], tempPoint, bpRadius, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[5], tempPoint, bpRadius + oLug.m_fPadThickness, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[6], tempHeight, tpRadius, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[7], tempHeight, tpRadius + oLug.m_fPadThickness, 1, angle - gussetAngle);
            }
            else if (oLug.m_bDrawingBottomPlateEdges)
            {
              

                // Bottom-plate edge: the block is the bottom plate's thickness tall and
                // m_fBottomWidth deep, so it covers the plate's cross-section at that angle.
                tempPoint.Set(0, bpHeight, 0);
                tempHeight.Set(0, bpHeight + oLug.m_fBottomThkness, 0);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[0], tempPoint, bpRadius, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[1], tempPoint, bpRadius + oLug.m_fBottomWidth, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[2], tempHeight, tpRadius, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[3], tempHeight, tpRadius + oLug.m_fBottomWidth, 1, angle + gussetAngle);

                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[4], tempPoint, bpRadius, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[5], tempPoint, bpRadius + oLug.m_fBottomWidth, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[6], tempHeight, tpRadius, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[7], tempHeight, tpRadius + oLug.m_fBottomWidth, 1, angle - gussetAngle);
            }
            else if (oLug.m_bDrawingTopPlateEdges)
            {
                // Top-plate edge: the block is shifted up from the given height by the bottom
                // thickness plus the gusset height, which is why Draw3D passes bpHeight here.
                tempPoint.Set(0, bpHeight + oLug.m_fBottomThkness + oLug.m_fGussetHeight, 0);
                tempHeight.Set(0, bpHeight + oLug.m_fBottomThkness + oLug.m_fGussetHeight + oLug.m_fTopThkness, 0);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[0], tempPoint, bpRadius, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[1], tempPoint, bpRadius + oLug.m_fTopWidth, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[2], tempHeight, tpRadius, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[3], tempHeight, tpRadius + oLug.m_fTopWidth, 1, angle + gussetAngle);

                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[4], tempPoint, bpRadius, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[5], tempPoint, bpRadius + oLug.m_fTopWidth, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[6], tempHeight, tpRadius, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[7], tempHeight, tpRadius + oLug.m_fTopWidth, 1, angle - gussetAngle);
            }
            else
            {
                // Default main gusset: m_fGussetHeight tall, m_fBottomWidth deep at the bottom and
                // m_fTopWidth deep at the top, so unequal widths give a sloped outer edge.
                tempPoint.Set(0, bpHeight, 0);
                tempHeight.Set(0, bpHeight + oLug.m_fGussetHeight, 0);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[0], tempPoint, bpRadius, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[1], tempPoint, bpRadius + oLug.m_fBottomWidth, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[2], tempHeight, tpRadius, 1, angle + gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[3], tempHeight, tpRadius + oLug.m_fTopWidth, 1, angle + gussetAngle);

                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[4], tempPoint, bpRadius, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[5], tempPoint, bpRadius + oLug.m_fBottomWidth, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[6], tempHeight, tpRadius, 1, angle - gussetAngle);
                IGlobalRenderer.GeneratePointOnCircle(ref gussetPoints[7], tempHeight, tpRadius + oLug.m_fTopWidth, 1, angle - gussetAngle);
            }


            // The bottom sketch sits on a plane offset from the second default work plane by the
            // bottom Y, and its 2D coordinates are world X and Z scaled to centimetres.
            WorkPlane oWP1 = oPartDef.WorkPlanes.AddByPlaneAndOffset(oPartDef.WorkPlanes[2], (center.Y + gussetPoints[0].Y) * IGlobalRenderer.InchtoCmMultiplier, true);
            PlanarSketch oPlnSketch = oPartDef.Sketches.Add(oWP1, false);
            SketchPoint[] oSkPts1 = new SketchPoint[4];
            SketchLine[] oSkLines1 = new SketchLine[4];
            Profile oProfile1 = null;
            try
            {
                // Points are added in the order 0, 1, 5, 4, so the four lines run inner, outer,
                // outer, inner around the quadrilateral without crossing.
                oSkPts1[0] = oPlnSketch.SketchPoints.Add(oTG.CreatePoint2d((center.X + gussetPoints[0].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + gussetPoints[0].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oSkPts1[1] = oPlnSketch.SketchPoints.Add(oTG.CreatePoint2d((center.X + gussetPoints[1].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + gussetPoints[1].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oSkPts1[2] = oPlnSketch.SketchPoints.Add(oTG.CreatePoint2d((center.X + gussetPoints[5].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + gussetPoints[5].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oSkPts1[3] = oPlnSketch.SketchPoints.Add(oTG.CreatePoint2d((center.X + gussetPoints[4].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + gussetPoints[4].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oSkLines1[0] = oPlnSketch.SketchLines.AddByTwoPoints(oSkPts1[0], oSkPts1[1]);
                oSkLines1[1] = oPlnSketch.SketchLines.AddByTwoPoints(oSkPts1[1], oSkPts1[2]);
                oSkLines1[2] = oPlnSketch.SketchLines.AddByTwoPoints(oSkPts1[2], oSkPts1[3]);
                oSkLines1[3] = oPlnSketch.SketchLines.AddByTwoPoints(oSkPts1[3], oSkPts1[0]);

                // AddForSolid needs the closed loop. Any exception while drawing it deletes this
                // sketch and returns null, so the caller adds nothing for this gusset.
                oProfile1 = oPlnSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
            }
            catch
            {
                oPlnSketch.Delete();
                return null;
            }
            // The top sketch repeats the pattern with points 2, 3, 7, 6, so its corners line up
            // with the bottom corners for the loft.
            WorkPlane oWP2 = oPartDef.WorkPlanes.AddByPlaneAndOffset(oPartDef.WorkPlanes[2], (center.Y + gussetPoints[2].Y) * IGlobalRenderer.InchtoCmMultiplier, true);
            PlanarSketch oPlnSketch1 = oPartDef.Sketches.Add(oWP2, false);
            SketchPoint[] oSkPts2 = new SketchPoint[4];
            SketchLine[] oSkLines2 = new SketchLine[4];
            try
            {
                oSkPts2[0] = oPlnSketch1.SketchPoints.Add(oTG.CreatePoint2d((center.X + gussetPoints[2].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + gussetPoints[2].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oSkPts2[1] = oPlnSketch1.SketchPoints.Add(oTG.CreatePoint2d((center.X + gussetPoints[3].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + gussetPoints[3].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oSkPts2[2] = oPlnSketch1.SketchPoints.Add(oTG.CreatePoint2d((center.X + gussetPoints[7].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + gussetPoints[7].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oSkPts2[3] = oPlnSketch1.SketchPoints.Add(oTG.CreatePoint2d((center.X + gussetPoints[6].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + gussetPoints[6].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                oSkLines2[0] = oPlnSketch1.SketchLines.AddByTwoPoints(oSkPts2[0], oSkPts2[1]);
                oSkLines2[1] = oPlnSketch1.SketchLines.AddByTwoPoints(oSkPts2[1], oSkPts2[2]);
                oSkLines2[2] = oPlnSketch1.SketchLines.AddByTwoPoints(oSkPts2[2], oSkPts2[3]);
                oSkLines2[3] = oPlnSketch1.SketchLines.AddByTwoPoints(oSkPts2[3], oSkPts2[0]);

                Profile oProfile2 = oPlnSketch1.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
                ObjectCollection oObjColl = null;
                oObjColl = oApp.TransientObjects.CreateObjectCollection(Missing.Value);
                oObjColl.Add(oProfile1);
                oObjColl.Add(oProfile2);
                // kNewBodyOperation makes each gusset its own body, which Draw3D can then collect
                // and move.
                LoftDefinition oLoftDef = oPartDef.Features.LoftFeatures.CreateLoftDefinition(oObjColl, PartFeatureOperationEnum.kNewBodyOperation);
                LoftFeature oLoftFeat = oPartDef.Features.LoftFeatures.Add(oLoftDef);
                // Inventor collections are indexed from 1, hence the loop bounds.
                for (int ii = 1; ii <= oLoftFeat.SurfaceBodies.Count; ii++)
                {

                    oRetObjColl.Add(oLoftFeat.SurfaceBodies[ii]);
                }


            }
            catch
            {
                // A failure here deletes only the top sketch; the bottom sketch and its profile
                // stay in the part.
                oPlnSketch1.Delete();
                return null;
            }
           
            return oRetObjColl;
        }
    }
}
