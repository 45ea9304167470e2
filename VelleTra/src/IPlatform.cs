/*
 * Builds the 3D solid model of a platform attached to a parent element inside an Inventor part
 * document, along with its railing and an optional ladder. Draw3D is the entry point. It reads the
 * CPlatform detail, creates work axes at the centre point, picks a render style, and works out the
 * radii and rotation. It then hands off to InsertRoundRailing or InsertSquarePlatform, and to
 * InsertLadder when ladder elevations are set. Each helper adds features to the document and
 * styles the newest one through Features[Count], so every styling call has to follow its insertion
 * directly. Related bodies are gathered into ObjectCollections and turned by move features about
 * the shared work axes. Some methods write defaults or swapped values back into the detail. Each
 * method returns null, so all results come back as features in the document.
 */
using System;
using System.Collections.Generic;
using Inventor;
using GalveVio;
using System.Drawing;
using Point = Inventor.Point;
using Color = System.Drawing.Color;

namespace VelleTra
{
    /// <summary>
    /// Renderer for a platform detail. It overrides IDetail.Draw3D and keeps no state of its own;
    /// all inputs come from the detail, the parent element and the CInput document.
    /// </summary>
    public class IPlatform:IDetail
    {
        public IPlatform()
        {
        }

        ~IPlatform()
        {
        }

        /// <summary>
        /// Adds the platform's features to oPartDoc and always returns null. Inside the try block,
        /// any exception is logged against the parent element and the detail ID. Features already
        /// created before the failure stay in the part.
        /// </summary>
        public override ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail, IElement IParent)
        {

            // The cast sits outside the try block, so a detail that is not a CPlatform throws to
            // the caller instead of being logged.
            CPlatform pPlat = (CPlatform)pDetail;
           try
           {

            Inventor.Application invApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPart = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            // create the work axes
            WorkAxis xaxis = null, yaxis = null, zaxis = null;
            // The three work axes are filled in by ref. Every later move feature, including those
            // in the helper methods, rotates about these axes.
            IGlobalRenderer.CreateElementAxes(oPartDoc, center, ref xaxis, ref yaxis, ref zaxis);
            // Overwrites the railing side count on the shared detail object on every call,
            // whatever the input held.
            pPlat.m_nRailingSides = 16;

             float startAngle = Global.ConvertLayoutAngle(pPlat.m_fStartAngle, 0, pDoc);
             float endAngle = Global.ConvertLayoutAngle(pPlat.m_fEndAngle, 0, pDoc);

             // Equal start and end angles (within 0.001) are treated as a full ring. For example,
             // 90/90 becomes 0..360, which makes the span exactly 360 in the checks below.
             if (Math.Abs(startAngle - endAngle) <= 0.001f)
             {
                 startAngle = 0.0f;
                 endAngle = 360.0f;
             }

             Color cColor = new Color();
             RenderStyle renderStyle=null;
             // Platforms flagged for analysis take the registry tray colour and a style named
             // "Tray"; the rest take the platform colour and "Platform". The same choice is
             // repeated in each helper so they all style their features alike.
             if (pPlat.m_bIncludeInAnalysis)
             {
                 cColor = IGlobalRenderer.GetRegistrySetting().TrayColor;
                 renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc,
                  cColor.R, cColor.G, cColor.B, "Tray");
             }
             else
             {
                 cColor= IGlobalRenderer.GetRegistrySetting().PlatformColor;
                 renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc,
                    cColor.R, cColor.G, cColor.B, "Platform");
             }

            // For a parent of type 5, which is cast to CCone, the diameter at the platform's
            // distance replaces the plain outside diameter, so the ring follows the cone's taper.
            float parentOD = pParent.GetOutsideDiameter(0f);
            if (pParent.type() == 5)
                parentOD = ((CCone)pParent).ConeDiameter(pPlat.m_fDistance);

            // Non-positive clearance and width fall back to 3 and 36. InsertLadder applies the
            // same clearance default on its own.
            float fClearance = (pPlat.m_fClearance <= 0)? 3.0f: pPlat.m_fClearance;
            float fWidth = (pPlat.m_fWidth <= 0) ? 36.0f : pPlat.m_fWidth;
            // The platform distance is scaled by 12 to give the Y offset of the floor, e.g. 10
            // becomes 120.
            float elevation = pPlat.m_fDistance * 12.0f;



            float rotateAngle = 0.0f, ZRotation = 0.0f, parentRadiusPlatformStart = 0.0f, platformOuterDiameter = 0.0f;
            float fTotalRotation = 0.0f;
            // A full 360 ring on a head, placed beyond the head depth, gets inner radius 0, making
            // a solid disc. Any other case leaves a hole of OD/2 + clearance. The span test is an
            // exact float compare, which holds for the 0..360 substitution above. Example: OD 48,
            // clearance 3 gives 27.
            if (pParent.IsHead() && pPlat.m_fDistance * 12.0f > pParent.GetHeadDepth()
                 && Math.Abs(startAngle - endAngle) == 360.0f)
                parentRadiusPlatformStart = 0.0f;
            else
                parentRadiusPlatformStart = parentOD / 2.0f + fClearance;

             // Despite its name, this holds the inner radius plus the width, e.g. 27 + 36 = 63. It
             // is passed on wherever an outer radius is expected.
             platformOuterDiameter = parentRadiusPlatformStart + fWidth;

             float angle = 0.0f, orientation = 0, angleSpan = 0.0f;
             angleSpan = Math.Abs(startAngle - endAngle);
             orientation = startAngle;
             // A start greater than the end means the arc wraps through zero. Example: start 300,
             // end 60 gives a raw span of 240, which becomes 360 - 240 = 120, with orientation and
             // rotateAngle at -60.
             if (startAngle > endAngle)
             {
                 orientation = startAngle - 360;
                 angleSpan = 360 - angleSpan;
                 rotateAngle = orientation;
             }
             else
             {
                 rotateAngle = startAngle;
             }

             // angle is still 0 here, so ZRotation reduces to angleSpan - 360. Span 120 with
             // rotateAngle -60 gives a total of -240 + -60 = -300. A non-wrapping 30..120 gives
             // -270 + 30 = -240.
             ZRotation = -(360 - 2 * angle - angleSpan);

             fTotalRotation = ZRotation + rotateAngle;


            // The helper's rotation fields are set below and read back when the move feature is
            // built. Only the Y angle is set; the X and Z angles keep the helper's own values.
            IMyCreateCylinder myPlatForm = new IMyCreateCylinder();

            ObjectCollection geometrySetPlate = null;
            bool bIncludeLadder = false;
            // A ladder is drawn when either ladder elevation is non-zero. The order of the two
            // values does not matter because InsertLadder swaps them if needed.
            if (pPlat.m_fLadderStartElevation != 0.0f || pPlat.m_fLadderStopElevation != 0.0f)
            {
                bIncludeLadder = true;
            }

           


             // Only a parent orientation below 3 that is not a top-head platform gets the round
             // floor and railing. Every other case goes to the rectangular platform.
             if(pParent.m_nOrientation < 3)
             {
                 if(!pPlat.m_bTopHeadPlatform)
                 {
                   
                    myPlatForm.m_bNeedToRotate = true;
                    myPlatForm.m_fRotationAngle = fTotalRotation;


                    IPoint p1 = new IPoint();
                    // Floor base point: the centre raised by the elevation along Y.
                    p1.Set(center.X, center.Y + elevation, center.Z);

                    // For a partial ring the values are rewritten before use: the span becomes 180
                    // and angle becomes 180 minus the real span. Span 120 gives angle 60 and span
                    // 180. Both rewritten values also go to InsertRoundRailing, where they measure
                    // out the same 120 degrees.
                    if (angleSpan < 360.0f)
                    {
                        float ang = angleSpan;
                        angleSpan = 180.0f;
                        angle = 180.0f - ang;

                        // Partial floor, 1 thick, between the inner and outer radii, using the
                        // global side count.
                        geometrySetPlate = myPlatForm.CreatePartialCylinder(oPartDoc,
                                        p1, parentRadiusPlatformStart, platformOuterDiameter, 1.0f,
                                        Global.m_gnSides, 1, angle, angleSpan);
                        // The newest feature is assumed to be the floor just created, so the style
                        // must be set before any other feature is added.
                        PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
                            oPartDoc.ComponentDefinition.Features.Count];
                        _PartFeature.SetRenderStyle(
                            StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                        if (myPlatForm.m_bNeedToRotate)
                        {
                            // The returned floor bodies are rotated about X, then Y, then Z by the
                            // helper's three angles, with Y carrying the total rotation worked out
                            // above.
                            MoveDefinition platformMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(geometrySetPlate);
                            platformMoveDef.AddRotateAboutAxis(
                                                  xaxis,
                                                  true,
                                                  Global.DegreeToRadian((double)myPlatForm.m_fRotationAngleX));
                            platformMoveDef.AddRotateAboutAxis(
                                                  yaxis,
                                                  true,
                                                  Global.DegreeToRadian((double)myPlatForm.m_fRotationAngle));
                            platformMoveDef.AddRotateAboutAxis(
                                                  zaxis,
                                                  true,
                                                  Global.DegreeToRadian((double)myPlatForm.m_fRotationAngleZ));

                            MoveFeature platformMoveFeature = oPart.Features.MoveFeatures.Add(platformMoveDef);
                        }
                    }
                    else
                    {
                        // Full-ring floor: the start and end points lie 1 unit apart along Y and
                        // are scaled by InchtoCmMultiplier before going into Inventor geometry.
                        // The outer radius is passed before the inner one.
                        Point platformStartPoint = invApp.TransientGeometry.CreatePoint(
                        p1.X * IGlobalRenderer.InchtoCmMultiplier,
                        p1.Y * IGlobalRenderer.InchtoCmMultiplier,
                        p1.Z * IGlobalRenderer.InchtoCmMultiplier);


                        Point platformEndPoint = invApp.TransientGeometry.CreatePoint(
                            p1.X * IGlobalRenderer.InchtoCmMultiplier,
                            (p1.Y+1) * IGlobalRenderer.InchtoCmMultiplier,
                            p1.Z * IGlobalRenderer.InchtoCmMultiplier);

                        SurfaceBody platformCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                            platformStartPoint, platformEndPoint,
                            platformOuterDiameter, parentRadiusPlatformStart);

                        PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
                           oPartDoc.ComponentDefinition.Features.Count];
                        _PartFeature.SetRenderStyle(
                            StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
                    }

                    IPoint pt1 = new IPoint();
                    IPoint pt2 = new IPoint();
                    // A non-positive railing height defaults to 1, and that value is written back
                    // into the detail.
                    if (pPlat.m_fHeight <= 0) pPlat.m_fHeight = 1.0f;

                    // These railing points hold the elevation only. InsertRoundRailing adds the
                    // centre itself.
                    pt1.Set(0.0f, elevation, 0.0f);
                    pt2.Set(0.0f, elevation + pPlat.m_fHeight, 0.0f);
                    // The start and end passed here are the rewritten angle and span: 60/180 for a
                    // partial ring, 0/360 for a full one. InsertRoundRailing decides between
                    // partial and full geometry from these values.
                    this.InsertRoundRailing(center, oPartDoc, pDoc, pDetail, pt1, pt2, platformOuterDiameter, parentRadiusPlatformStart, Global.m_gnSides,
                        angle, angleSpan, xaxis, yaxis, zaxis);

                    
                }
                else
                {
                    this.InsertSquarePlatform(oPartDoc, pDetail, pParent, center, xaxis, yaxis, zaxis);
                }
             }
             else
             {
                 this.InsertSquarePlatform(oPartDoc, pDetail, pParent, center, xaxis, yaxis, zaxis);
             }

             // The ladder receives half the parent diameter and the platform's total rotation. It
             // uses the same work axes.
             if (bIncludeLadder)
                 this.InsertLadder(oPartDoc, pDetail, center, pDoc, parentOD / 2, fTotalRotation, xaxis, yaxis, zaxis);
            }
           catch
           {
               // Any failure inside the try block is only logged with the parent's type,
               // description and the detail ID. The method then still returns null.
               pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Platform", pDetail.m_strDetailID);
           }
            return null;
        }

        /// <summary>
        /// Draws three thin rings at floor, middle and top heights, then vertical posts spaced
        /// along the outer arc. For a partial arc it also adds end posts and radial bars that close
        /// the open ends. startAngle and endAngle are the values Draw3D rewrote; absolute positions
        /// come from the detail's own angles.
        /// </summary>
        public ObjectCollection InsertRoundRailing(
              Point center, PartDocument oPartDoc, CInput pDoc, 
              CDetail pDetail, IPoint pt1, IPoint pt2,
              float outerRadius, float innerRadius,
              int numsides, float startAngle, float endAngle,
              WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            CPlatform pPlat = (CPlatform)pDetail;
             IMyCreateCylinder myRailingCyl = new IMyCreateCylinder();
             IMyCreateBox myBox = new IMyCreateBox();
             PartComponentDefinition oPart = IGlobalRenderer.GetComponentDefinition(oPartDoc);
             Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
             // kits gathers the three ring bodies so they can be turned together by a single move
             // feature.
             ObjectCollection kits = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);
             ObjectCollection surface1 = null;
             Color cColor = new Color();
             RenderStyle renderStyle = null;
             if (pPlat.m_bIncludeInAnalysis)
             {
                 cColor = IGlobalRenderer.GetRegistrySetting().TrayColor;
                 renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc,
                  cColor.R, cColor.G, cColor.B, "Tray");
             }
             else
             {
                 cColor = IGlobalRenderer.GetRegistrySetting().PlatformColor;
                 renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc,
                    cColor.R, cColor.G, cColor.B, "Platform");
             }
             myBox.m_Style = renderStyle;

             // The arc covered, in radians. Partial values 60/180 give 120 degrees, about 2.094;
             // 0/360 gives about 6.283.
             float totalRadian = (float)Math.Abs(endAngle - startAngle) * 0.017453292f;
             float totalArc = outerRadius * totalRadian;
             // One post per 36 units of outer arc, truncated. Outer radius 63 over a full ring is
             // about 395.8, giving 10 posts; over 120 degrees it is about 131.9, giving 3.
             int numLengthBar = (int)(totalArc / 36);
             // With railing height 42, gap 4 and pt1.Y 120, the three ring bases are 120, 120 + 21
             // - 2 = 139 and 120 + 42 - 4 = 158.
             float railHeight = (float)(pt2.Y - pt1.Y),
                    railHeightGap = 4,
                   railHeight1 = (float)pt1.Y,
                      railHeight2 = (float)pt1.Y + railHeight / 2 - railHeightGap / 2,
                        railHeight3 = (float)pt1.Y + railHeight - railHeightGap;


             // Absolute angles are re-read from the detail, because the startAngle and endAngle
             // parameters are rewritten offsets, not layout angles.
             float startAng = Global.ConvertLayoutAngle(pPlat.m_fStartAngle, 0, pDoc);
             float endAng = Global.ConvertLayoutAngle(pPlat.m_fEndAngle, 0, pDoc);
             float offsetrad = startAng * 0.01745f;
             float endrad = offsetrad + totalRadian;

             myRailingCyl.m_bNeedToRotate = true;
             // Y rotation of the rings is the layout start plus the arc, e.g. 30 + 120 = 150.
             myRailingCyl.m_fRotationAngle = startAng + (float)(Math.Abs(endAngle - startAngle));

             Inventor.Application invApp = IGlobalRenderer.GetApplication();
             Inventor.Point platformStartPoint=null;
             Inventor.Point platformEndPoint=null;

             //** add floor
             IPoint p1 = new IPoint();
             p1.X = center.X + pt1.X;
             p1.Y = center.Y + railHeight1;
             p1.Z = center.Z + pt1.Z;

             if (endAngle < 360.0f) //** there is a gap on the floor
             {
                 // Each ring is 0.1 thick just inside the outer radius and railHeightGap (4) tall.
                 surface1 = myRailingCyl.CreatePartialCylinder(oPartDoc, p1, outerRadius - 0.1f, outerRadius,
                     railHeightGap, numsides, 1, startAngle, endAngle);
                 foreach (dynamic item in surface1)
                     kits.Add(item);
             }
             else
             {
                  platformStartPoint = invApp.TransientGeometry.CreatePoint(
                                 p1.X * IGlobalRenderer.InchtoCmMultiplier,
                                 p1.Y * IGlobalRenderer.InchtoCmMultiplier,
                                 p1.Z * IGlobalRenderer.InchtoCmMultiplier);


                  platformEndPoint = invApp.TransientGeometry.CreatePoint(
                                         p1.X * IGlobalRenderer.InchtoCmMultiplier,
                                         (p1.Y + railHeightGap) * IGlobalRenderer.InchtoCmMultiplier,
                                         p1.Z * IGlobalRenderer.InchtoCmMultiplier);

                 SurfaceBody floorCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                     platformStartPoint, platformEndPoint, outerRadius, outerRadius - 0.1f);
                 kits.Add(floorCylinder);

             }

             // Styles only the newest feature, so this must run directly after the ring insertion
             // above.
             PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
       oPartDoc.ComponentDefinition.Features.Count];
             _PartFeature.SetRenderStyle(
                 StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

             //** add  railing bar 1. add closest to floor
             p1.Y = center.Y + railHeight2;

             if (endAngle < 360.0f) //** there is a gap on the floor
             {
                 surface1 = myRailingCyl.CreatePartialCylinder(oPartDoc, p1, outerRadius - 0.1f, outerRadius,
                     railHeightGap, numsides, 1, startAngle, endAngle);
                 foreach (dynamic item in surface1)
                     kits.Add(item);
             }
             else
             {
                  platformStartPoint = invApp.TransientGeometry.CreatePoint(
                                p1.X * IGlobalRenderer.InchtoCmMultiplier,
                                p1.Y * IGlobalRenderer.InchtoCmMultiplier,
                                p1.Z * IGlobalRenderer.InchtoCmMultiplier);


                   platformEndPoint = invApp.TransientGeometry.CreatePoint(
                                        p1.X * IGlobalRenderer.InchtoCmMultiplier,
                                        (p1.Y + railHeightGap) * IGlobalRenderer.InchtoCmMultiplier,
                                        p1.Z * IGlobalRenderer.InchtoCmMultiplier);

                 SurfaceBody floorCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                     platformStartPoint, platformEndPoint, outerRadius, outerRadius - 0.1f);
                 kits.Add(floorCylinder);

             }

             _PartFeature = oPartDoc.ComponentDefinition.Features[
   oPartDoc.ComponentDefinition.Features.Count];
             _PartFeature.SetRenderStyle(
                 StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

             //** add  railing bar 2
             p1.Y = center.Y + railHeight3;
             if (endAngle < 360.0f) //** there is a gap on the floor
             {
                 surface1 = myRailingCyl.CreatePartialCylinder(oPartDoc, p1, outerRadius - 0.1f, outerRadius,
                     railHeightGap, numsides, 1, startAngle, endAngle);
                 foreach (dynamic item in surface1)
                     kits.Add(item);
             }
             else
             {
                  platformStartPoint = invApp.TransientGeometry.CreatePoint(
                                p1.X * IGlobalRenderer.InchtoCmMultiplier,
                                p1.Y * IGlobalRenderer.InchtoCmMultiplier,
                                p1.Z * IGlobalRenderer.InchtoCmMultiplier);


                   platformEndPoint = invApp.TransientGeometry.CreatePoint(
                                        p1.X * IGlobalRenderer.InchtoCmMultiplier,
                                        (p1.Y + railHeightGap) * IGlobalRenderer.InchtoCmMultiplier,
                                        p1.Z * IGlobalRenderer.InchtoCmMultiplier);

                 SurfaceBody floorCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                     platformStartPoint, platformEndPoint, outerRadius, outerRadius - 0.1f);
                 kits.Add(floorCylinder);

             }

             _PartFeature = oPartDoc.ComponentDefinition.Features[
   oPartDoc.ComponentDefinition.Features.Count];
             _PartFeature.SetRenderStyle(
                 StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

             // Always true here because it was set above. All three rings are rotated together
             // about X, Y and Z.
             if (myRailingCyl.m_bNeedToRotate)
             {
                 MoveDefinition platformMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(kits);
                 platformMoveDef.AddRotateAboutAxis(
                                       oWorkAxisX,
                                       true,
                                       Global.DegreeToRadian((double)myRailingCyl.m_fRotationAngleX));
                 platformMoveDef.AddRotateAboutAxis(
                                       oWorkAxisY,
                                       true,
                                       Global.DegreeToRadian((double)myRailingCyl.m_fRotationAngle));
                 platformMoveDef.AddRotateAboutAxis(
                                       oWorkAxisZ,
                                       true,
                                       Global.DegreeToRadian((double)myRailingCyl.m_fRotationAngleZ));

                 MoveFeature platformMoveFeature = oPart.Features.MoveFeatures.Add(platformMoveDef);
             }

             //*************************
             float radius = 1.5f;
             float ang2Rad = startAng * 0.01745f;
             float ang1Rad = endAng * 0.01745f;

             float cutRodDrawX1 = 0, cutRodDrawZ1 = 0;

             //*****  add the end plates and side bars 
             float railAngle = 0;
             // Posts and bars are placed by InsertBox using their own angles, so the cylinder
             // helper's rotation flag is cleared.
             myRailingCyl.m_bNeedToRotate = false;

             // p1 goes back to the centre because the box coordinates below are relative to it.
             p1.X = center.X;
             p1.Y = center.Y;
             p1.Z = center.Z;


             // Posts sit on the outer radius at X = r·cos and Z = -r·sin. The step is the arc
             // divided by (count - 1), so the first and last posts land on the two ends. Three
             // posts over 120 degrees fall at +0, +60 and +120 from the start. With a single post,
             // only the start position is used.
             for (int i = 0; i < numLengthBar; i++)
             {
                 cutRodDrawX1 = outerRadius * (float)Math.Cos(ang2Rad);
                 cutRodDrawZ1 = -outerRadius * (float)Math.Sin(ang2Rad);

                 // The post's angle is converted back to degrees to become the box's final
                 // rotation, which turns each post to face along the arc.
                 railAngle = ang2Rad * 57.295f;
                 ang2Rad += totalRadian / (numLengthBar - 1);

                 myBox.InsertBox(oPartDoc, p1,
                     cutRodDrawX1, railHeight1, cutRodDrawZ1,
                     cutRodDrawX1, railHeight1 + railHeight, cutRodDrawZ1, 1.0f, railHeightGap, 0.0f,
                     oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, railAngle);
             }

             // Runs only when the arc is open. Full rings arrive as 0/360 and skip the end posts
             // and radial bars.
             if (!(Math.Abs(startAngle - endAngle) == 360.0f))
             {
                 // Radial bars run from 1.5 outside the inner radius out to the outer radius, at
                 // both ends of the arc.
                 float cutRodDistX1 = innerRadius + radius;
                 float cutRodDistX2 = outerRadius;
                 ang1Rad = startAng * 0.01745f;

                 ang2Rad = ang1Rad + totalRadian;
                 float drawX1Start = cutRodDistX1 * (float)Math.Cos(ang1Rad);
                 float drawY1Start = (float)pt1.Y;
                 float drawZ1Start = -cutRodDistX1 * (float)Math.Sin(ang1Rad);


                 float drawX2Start = cutRodDistX1 * (float)Math.Cos(ang2Rad);
                 float drawY2Start = (float)pt1.Y;
                 float drawZ2Start = -cutRodDistX1 * (float)Math.Sin(ang2Rad);


                 float drawXEnd = cutRodDistX2 * (float)Math.Cos(ang1Rad);
                 float drawYEnd = (float)pt1.Y;
                 float drawZEnd = -cutRodDistX2 * (float)Math.Sin(ang1Rad);

                 float drawXEnd2 = cutRodDistX2 * (float)Math.Cos(ang2Rad);
                 float drawYEnd2 = (float)pt1.Y;
                 float drawZEnd2 = -cutRodDistX2 * (float)Math.Sin(ang2Rad);

                 // End post at the arc start, rotated by the layout start angle.
                 myBox.InsertBox(oPartDoc, p1,
                       drawX1Start, drawY1Start, drawZ1Start,
                       drawX1Start, drawY1Start + railHeight, drawZ1Start, 1.0f, railHeightGap, 0.0f,
                       oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, startAng);
                 _PartFeature = oPartDoc.ComponentDefinition.Features[
                       oPartDoc.ComponentDefinition.Features.Count];
                 _PartFeature.SetRenderStyle(
                     StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                 // End post at the far end of the arc, rotated by the detail's end angle.
                 myBox.InsertBox(oPartDoc, p1,
                           drawX2Start, drawY2Start, drawZ2Start,
                           drawX2Start, drawY2Start + railHeight, drawZ2Start, 1.0f, railHeightGap, 0.0f,
                           oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, endAng);

                 _PartFeature = oPartDoc.ComponentDefinition.Features[
                       oPartDoc.ComponentDefinition.Features.Count];
                 _PartFeature.SetRenderStyle(
                     StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                 // These rotation settings stay on myBox for all the radial bars that follow.
                 myBox.m_xRotation = 90.0f;
                 myBox.m_zRotation = 0.0f;

                 float faceOrientation1 = 0.0f;
                 float faceOrientation2 = 0.0f;
                 // Both branches give 90 plus the angle in degrees: 30 degrees gives 120 and -30
                 // gives 60. Each radial bar therefore lies along its own radius.
                 if (ang1Rad > 0)
                     faceOrientation1 = 90.0f + Math.Abs(ang1Rad) * 57.295f;
                 else
                     faceOrientation1 = 90.0f - Math.Abs(ang1Rad) * 57.295f;

                 if (ang2Rad > 0)
                     faceOrientation2 = 90.0f + Math.Abs(ang2Rad) * 57.295f;
                 else
                     faceOrientation2 = 90.0f - Math.Abs(ang2Rad) * 57.295f;

                 //** 1 podium
                 myBox.InsertBox(oPartDoc, p1,
                           drawX1Start, railHeight1 + railHeightGap / 2, drawZ1Start,
                           drawXEnd, railHeight1 + railHeightGap / 2, drawZEnd, 1.0f, railHeightGap, 0.0f,
                           oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, faceOrientation1);
                 _PartFeature = oPartDoc.ComponentDefinition.Features[
                           oPartDoc.ComponentDefinition.Features.Count];
                 _PartFeature.SetRenderStyle(
                     StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
                 //** 2.
                 myBox.InsertBox(oPartDoc, p1,
                           drawX1Start, railHeight2 + railHeightGap / 2, drawZ1Start,
                           drawXEnd, railHeight2 + railHeightGap / 2, drawZEnd, 1.0f, railHeightGap, 0.0f,
                           oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, faceOrientation1);
                 _PartFeature = oPartDoc.ComponentDefinition.Features[
                           oPartDoc.ComponentDefinition.Features.Count];
                 _PartFeature.SetRenderStyle(
                     StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
                 //** 3.
                 myBox.InsertBox(oPartDoc, p1,
                           drawX1Start, railHeight3 + railHeightGap / 2, drawZ1Start,
                           drawXEnd, railHeight3 + railHeightGap / 2, drawZEnd, 1.0f, railHeightGap, 0.0f,
                           oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, faceOrientation1);
                 _PartFeature = oPartDoc.ComponentDefinition.Features[
                           oPartDoc.ComponentDefinition.Features.Count];
                 _PartFeature.SetRenderStyle(
                     StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                 // The same three bar heights are repeated at the far end of the arc, using that
                 // end's corner points and orientation.
                 myBox.InsertBox(oPartDoc, p1,
                           drawX2Start, railHeight1 + railHeightGap / 2, drawZ2Start,
                           drawXEnd2, railHeight1 + railHeightGap / 2, drawZEnd2, 1.0f, railHeightGap, 0.0f,
                           oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, faceOrientation2);
                 _PartFeature = oPartDoc.ComponentDefinition.Features[
                           oPartDoc.ComponentDefinition.Features.Count];
                 _PartFeature.SetRenderStyle(
                     StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                 myBox.InsertBox(oPartDoc, p1,
                           drawX2Start, railHeight2 + railHeightGap / 2, drawZ2Start,
                           drawXEnd2, railHeight2 + railHeightGap / 2, drawZEnd2, 1.0f, railHeightGap, 0.0f,
                           oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, faceOrientation2);
                 _PartFeature = oPartDoc.ComponentDefinition.Features[
                           oPartDoc.ComponentDefinition.Features.Count];
                 _PartFeature.SetRenderStyle(
                     StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                 myBox.InsertBox(oPartDoc, p1,
                           drawX2Start, railHeight3 + railHeightGap / 2, drawZ2Start,
                           drawXEnd2, railHeight3 + railHeightGap / 2, drawZEnd2, 1.0f, railHeightGap, 0.0f,
                           oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, faceOrientation2);
                 _PartFeature = oPartDoc.ComponentDefinition.Features[
                           oPartDoc.ComponentDefinition.Features.Count];
                 _PartFeature.SetRenderStyle(
                     StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
             }
             return null;

        }
        
    /// <summary>
    /// Builds a ladder outside the parent at the ladder layout angle. It has two rail cylinders
    /// running the height between the ladder elevations and rungs every 18 units. A caged ladder
    /// also gets hoops every 30 units plus a vertical strap box. Always returns null; any exception
    /// reaches Draw3D's catch.
    /// </summary>
    public ObjectCollection InsertLadder(
                   Inventor.PartDocument oPartDoc, CDetail pDetail, Inventor.Point center, CInput pDoc,
                   float parentOD, float fTotalRotation,
                     WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
    {

        
        CPlatform pPlat = (CPlatform)pDetail;

        float pWallSaddleAngle = Global.ConvertLayoutAngle(pPlat.m_fLadderLayoutAngle, 0, pDoc);

        Color cColor = new Color();
        RenderStyle renderStyle = null;
        if (pPlat.m_bIncludeInAnalysis)
        {
            cColor = IGlobalRenderer.GetRegistrySetting().TrayColor;
            renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc,
             cColor.R, cColor.G, cColor.B, "Tray");
        }
        else
        {
            cColor = IGlobalRenderer.GetRegistrySetting().PlatformColor;
            renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc,
               cColor.R, cColor.G, cColor.B, "Platform");
        }


        float ladderOffsetX = 0.0f, ladderSaddleOffsetX = 0.0f;
        List<Element> elementList = pDoc.GetElementList();
        Element pElement = null;
        List<dynamic> saddleList = null;

        float fClearance = (pPlat.m_fClearance <= 0) ? 3.0f : pPlat.m_fClearance;
        int idx = 0;
        // Walks the element list in order and skips type-8 elements with orientation 2. The first
        // type-1 element in a non-vertical document supplies the saddle offset. The walk stops at
        // the element whose from-node matches the platform. If there is no match, pElement ends as
        // the last element. An empty list leaves it null, and the later dereference throws.
        for (idx = 0; idx < elementList.Count; idx++)
        {
            pElement = elementList[idx];
            if (pElement.type() == 8 &&
                pElement.m_nOrientation == 2 )  
                continue;

            if (pElement.type() == 1 && pDoc.m_bVertical == false &&
                ladderSaddleOffsetX == 0.0f)
            {
                saddleList = pElement.GetSaddleList();
                // Only the first saddle entry is examined, because the break runs whether or not
                // that entry is null. The offset is |inside diameter - saddle height|.
                for (int i = 0; i < saddleList.Count; i++)
                {
                    CSaddle saddle = saddleList[i];
                    if (saddle != null)
                    {
                        ladderSaddleOffsetX = Math.Abs(pElement.m_fInsideDiameter -
                            saddle.m_fHeight);
                    }
                    break;
                }
            }
            if (pElement.m_nFromNode == pPlat.m_nFromNode)
                break;
            else
            {
                ladderOffsetX += pElement.m_fDistance;
                continue;
            }
        }
        ladderOffsetX += pPlat.m_fDistance;

        float ladderStartEle = 0.0f;
        float ladderHeight = 2.0f;


        // Puts the elevations in ascending order and writes the swap back into the detail, so
        // later reads see the sorted pair.
        if (pPlat.m_fLadderStartElevation > pPlat.m_fLadderStopElevation)
        {
            ladderStartEle = pPlat.m_fLadderStartElevation;
            pPlat.m_fLadderStartElevation = pPlat.m_fLadderStopElevation;
            pPlat.m_fLadderStopElevation = ladderStartEle;
        }

        // Ladder height: elevations 10 and 30 give (30 - 10) × 12 = 240.
        float elevationDistance = (pPlat.m_fLadderStopElevation - pPlat.m_fLadderStartElevation) * 12;
        IPoint offsetPoint = new IPoint();
        offsetPoint.Set(0.0, 0.0, 0.0);
        IPoint transUpdateStartPoint = new IPoint();
        IPoint transUpdateEndPoint = new IPoint();

        float drawLadderOffset;

        // Radial distance of the ladder. The caller passes half the parent diameter, so 48/2 with
        // clearance 3 gives 27; top-head platforms use +8 instead.
        if (pPlat.m_bTopHeadPlatform)
            drawLadderOffset = parentOD + 8;
        else drawLadderOffset = parentOD + fClearance;


        float ladderOffsetZ, ladderEndOffsetZ;
        // In a vertical document the ladder's base Y is the platform elevation minus the ladder
        // height. Otherwise it sits below the matched element by half its inside diameter plus the
        // saddle offset.
        if (pDoc.m_bVertical)
        {
            ladderOffsetZ = -elevationDistance +
                     pPlat.m_fDistance * 12;
            ladderEndOffsetZ = ladderOffsetZ;
        }
        else
        {
            ladderOffsetZ = -pElement.m_fInsideDiameter / 2.0f - ladderSaddleOffsetX;
            ladderEndOffsetZ = ladderOffsetZ;
        }


        // The half-angle that places the two rails either side of the layout angle. At a radius of
        // 27, atan(9/27) is about 18.4 degrees, which puts the rails about 17 units apart.
        float deltaAngle = (float)Math.Atan(9.0f / drawLadderOffset);

        float startAngle = pWallSaddleAngle * 0.01745f - deltaAngle;
        float endAngle = pWallSaddleAngle * 0.01745f + deltaAngle;
        // Rail positions use X = r·cos and Z = -r·sin, the same convention as the railing posts.
        ladderOffsetX = drawLadderOffset * (float)Math.Cos(startAngle);
        ladderSaddleOffsetX = -drawLadderOffset * (float)Math.Sin(startAngle);
        float ladderEndOffsetX = drawLadderOffset * (float)Math.Cos(endAngle);
        float ladderEndSaddleOffsetX = -drawLadderOffset * (float)Math.Sin(endAngle);

        transUpdateStartPoint.Set(ladderOffsetX, ladderOffsetZ, ladderSaddleOffsetX);
        transUpdateEndPoint.Set(ladderEndOffsetX, ladderEndOffsetZ, ladderEndSaddleOffsetX);

        // Rungs every 18 units, truncated: a height of 240 gives 13 rungs, at 18 through 234.
        int ladderNum = (int)(elevationDistance / 18);
        int cageRodNum = 0, circleRodNum = 0;
        float circleRodEle = 30.0f;
        // Cage hoop count is the height divided by 30, so 240 gives 8.
        if (pPlat.m_bCagedLadder)
        {
            cageRodNum = (int)(elevationDistance / circleRodEle);
            circleRodNum = 1;
        }
        float wallDistance = pDetail.m_fDistance;
        float orientationAngle = pWallSaddleAngle - fTotalRotation - 90;
        float elevationAngle = 0.0f;
        float wallDistanceAngle = 0.0f;
        if (pElement.m_nOrientation > 2)
        {
            wallDistance =  parentOD + pPlat.m_fClearance;
            wallDistance = wallDistance / 12.0f;

            wallDistanceAngle = -90.0f;


        }
        // iPlant input reads entries 0 and 2 of the CWE data. TryParse leaves 0 on bad text, but
        // Int32.Parse throws, and that throw is logged by Draw3D.
        if (Convert.ToBoolean(pDoc.m_nIplant))
        {
            //**  this is for iPlant format
        
           wallDistance = pPlat.m_fLadderStartElevation;
           float.TryParse(pPlat.m_cCWEData[0], out elevationAngle);
           int postDist = Int32.Parse(pPlat.m_cCWEData[2]);
           if (postDist == 1)
           {
               // then it needs to create a diagonal ladder
               wallDistanceAngle = 90.0f;                
           }
        }
        float railRadius = 16;
        float railNumBarStep = circleRodEle;

        float railHeight = railRadius - 2 * ladderHeight;

        float circleRodRadius = 4;

        // For orientation above 2, both rails shift by parentOD in Z, and the second rail sits
        // 2·startZ + 4 along X instead of at the mirrored angle.
        float horizontalOffsetZ = 0.0f, horizontalOffsetX = 0.0f;
        if (pElement.m_nOrientation > 2)
        {
            horizontalOffsetZ = parentOD;
            horizontalOffsetX = 2 * (float)transUpdateStartPoint.Z + 4;
        }

        Inventor.Application invApp = IGlobalRenderer.GetApplication();
        PartComponentDefinition oPart = IGlobalRenderer.GetComponentDefinition(oPartDoc);
        Inventor.TransientGeometry tg = invApp.TransientGeometry;
        Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
        ObjectCollection kits = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);

        SurfaceBody rodCylinder = null;
        ObjectCollection surface1 = null;
        Inventor.Point rodStartPoint=null;
        Inventor.Point rodEndPoint=null;
        IMyCreateCylinder myLadderCyl = new IMyCreateCylinder();
        // The rails are radius-2 tubes with a 0.01 wall, running from the base up by the full
        // ladder height. Each one is styled and added to kits.
        if (pElement.m_nOrientation > 2)
        {
            rodStartPoint = invApp.TransientGeometry.CreatePoint((center.X + transUpdateStartPoint.X) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Y + transUpdateStartPoint.Y) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Z + transUpdateStartPoint.Z + horizontalOffsetZ) * IGlobalRenderer.InchtoCmMultiplier);
            rodEndPoint = invApp.TransientGeometry.CreatePoint((center.X + transUpdateStartPoint.X) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Y + transUpdateStartPoint.Y + elevationDistance) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Z + transUpdateStartPoint.Z + horizontalOffsetZ) * IGlobalRenderer.InchtoCmMultiplier);
            rodCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                rodStartPoint, rodEndPoint, ladderHeight, ladderHeight - 0.01f);
            PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            kits.Add(rodCylinder);

            rodStartPoint = invApp.TransientGeometry.CreatePoint((center.X + transUpdateStartPoint.X +
                horizontalOffsetX) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Y + transUpdateStartPoint.Y) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Z + transUpdateStartPoint.Z + horizontalOffsetZ) * IGlobalRenderer.InchtoCmMultiplier);
            rodEndPoint = invApp.TransientGeometry.CreatePoint((center.X + transUpdateStartPoint.X +
                horizontalOffsetX) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Y + transUpdateStartPoint.Y + elevationDistance) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Z + transUpdateStartPoint.Z + horizontalOffsetZ) * IGlobalRenderer.InchtoCmMultiplier);
            rodCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                rodStartPoint, rodEndPoint, ladderHeight, ladderHeight - 0.01f);
            _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            kits.Add(rodCylinder);
        }
        else
        {
            rodStartPoint = invApp.TransientGeometry.CreatePoint((center.X + transUpdateStartPoint.X) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Y + transUpdateStartPoint.Y) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Z + transUpdateStartPoint.Z) * IGlobalRenderer.InchtoCmMultiplier);
            rodEndPoint = invApp.TransientGeometry.CreatePoint((center.X + transUpdateStartPoint.X) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Y + transUpdateStartPoint.Y + elevationDistance) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Z + transUpdateStartPoint.Z) * IGlobalRenderer.InchtoCmMultiplier);
            rodCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                rodStartPoint, rodEndPoint, ladderHeight, ladderHeight - 0.01f);
            PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            kits.Add(rodCylinder);

            rodStartPoint = invApp.TransientGeometry.CreatePoint((center.X + transUpdateEndPoint.X) * IGlobalRenderer.InchtoCmMultiplier,
                   (center.Y + transUpdateEndPoint.Y) * IGlobalRenderer.InchtoCmMultiplier,
                   (center.Z + transUpdateEndPoint.Z) * IGlobalRenderer.InchtoCmMultiplier);
            rodEndPoint = invApp.TransientGeometry.CreatePoint((center.X + transUpdateEndPoint.X) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Y + transUpdateEndPoint.Y + elevationDistance) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Z + transUpdateEndPoint.Z) * IGlobalRenderer.InchtoCmMultiplier);
            rodCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                rodStartPoint, rodEndPoint, ladderHeight, ladderHeight - 0.01f);
            _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            kits.Add(rodCylinder);
        }

        // Rungs are radius-1 tubes at (idx + 1) × 18 above the base, spanning between the two rail
        // positions of whichever layout is active.
        for (idx = 0; idx < ladderNum; idx++)
        {

            IPoint circlePt1 = new IPoint();
            IPoint circlePt2 = new IPoint();

            if (pElement.m_nOrientation > 2)
            {
                circlePt1.Set(transUpdateStartPoint.X, transUpdateStartPoint.Y + (idx + 1) * 18.0f, transUpdateStartPoint.Z + horizontalOffsetZ);
                circlePt2.Set(transUpdateStartPoint.X + horizontalOffsetX, transUpdateStartPoint.Y + (idx + 1) * 18.0f, transUpdateStartPoint.Z + horizontalOffsetZ);

                rodStartPoint = invApp.TransientGeometry.CreatePoint((center.X + circlePt1.X) * IGlobalRenderer.InchtoCmMultiplier,
                      (center.Y + circlePt1.Y) * IGlobalRenderer.InchtoCmMultiplier,
                      (center.Z + circlePt1.Z) * IGlobalRenderer.InchtoCmMultiplier);
                rodEndPoint = invApp.TransientGeometry.CreatePoint((center.X + circlePt2.X) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Y + circlePt2.Y) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Z + circlePt2.Z) * IGlobalRenderer.InchtoCmMultiplier);
            }
            else
            {
                circlePt1.Set(transUpdateStartPoint.X, transUpdateStartPoint.Y + (idx +1) * 18.0f, transUpdateStartPoint.Z);
                circlePt2.Set(transUpdateEndPoint.X, transUpdateEndPoint.Y + (idx + 1) * 18.0f, transUpdateEndPoint.Z);
                rodStartPoint = invApp.TransientGeometry.CreatePoint((center.X + circlePt1.X) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Y + circlePt1.Y) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Z + circlePt1.Z) * IGlobalRenderer.InchtoCmMultiplier);
                rodEndPoint = invApp.TransientGeometry.CreatePoint((center.X + circlePt2.X) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Y + circlePt2.Y) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Z + circlePt2.Z) * IGlobalRenderer.InchtoCmMultiplier);
            }
            rodCylinder = IGlobalRenderer.Insert_Cylinder(oPartDoc,
                rodStartPoint, rodEndPoint, ladderHeight / 2, ladderHeight / 2 - 0.01f);
            PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            kits.Add(rodCylinder);

        }
        // Rails and rungs are turned about Y by the raw start angle only for orientation above 2
        // or a top-head platform.
        if (pElement.m_nOrientation > 2 || pPlat.m_bTopHeadPlatform)
        {
            MoveDefinition platformMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(kits);
            platformMoveDef.AddRotateAboutAxis(
                                  oWorkAxisY,
                                  true,
                                  Global.DegreeToRadian((double)pPlat.m_fStartAngle));
            MoveFeature platformMoveFeature = oPart.Features.MoveFeatures.Add(platformMoveDef);
        }

        if (pPlat.m_bCagedLadder)
        {
            ladderHeight = 1;
            myLadderCyl.m_bNeedToRotate = true;
            myLadderCyl.m_fRotationAngle = pWallSaddleAngle;
            IPoint p2 = new IPoint();
            // The cage centre sits 10 beyond the ladder radius along the layout angle.
            ladderOffsetX = (drawLadderOffset + 10) * (float)Math.Cos(pWallSaddleAngle * 0.01745f);
            ladderSaddleOffsetX = -(drawLadderOffset + 10) * (float)Math.Sin(pWallSaddleAngle * 0.01745f);
            if (pElement.m_nOrientation > 2)
                p2.Set(ladderOffsetX, elevationDistance + transUpdateStartPoint.Y - 2, ladderSaddleOffsetX + horizontalOffsetZ + railRadius + 3);
            else
                p2.Set(ladderOffsetX, elevationDistance + transUpdateStartPoint.Y - 2, ladderSaddleOffsetX);
            p2.X += center.X;
            p2.Y += center.Y;
            p2.Z += center.Z;

            //** Add new work plane
            WorkPlane oPlane = oPart.WorkPlanes.AddByPlaneAndOffset(oPart.WorkPlanes[3], p2.Z * IGlobalRenderer.InchtoCmMultiplier, true);

            //** Add new sketch
            PlanarSketch oSketch = oPart.Sketches.Add(oPlane, false);
            // Inside a sketch on a plane offset from work plane 3 by the cage's Z, a vertical line
            // through the cage centre becomes the revolveAxis. The hoops are spun about it. The
            // sketch is then hidden.
            SketchPoint point1 = oSketch.SketchPoints.Add(tg.CreatePoint2d(p2.X * IGlobalRenderer.InchtoCmMultiplier, p2.Y * IGlobalRenderer.InchtoCmMultiplier), true);
            SketchPoint point2 = oSketch.SketchPoints.Add(tg.CreatePoint2d(p2.X * IGlobalRenderer.InchtoCmMultiplier, (p2.Y + 1) * IGlobalRenderer.InchtoCmMultiplier), true);
            SketchLine line1 = oSketch.SketchLines.AddByTwoPoints(point1, point2);
            WorkAxis revolveAxis = oPart.WorkAxes.AddByLine(line1, true);
            oSketch.Visible = false;

            if (pElement.m_nOrientation > 2)
            {
                // The top hoop sits 2 below the top of the ladder. Its X is the negated cage
                // offset minus centre.X, while Y and Z add the centre.
                p2.Set(-ladderOffsetX, elevationDistance + transUpdateStartPoint.Y - 2, ladderSaddleOffsetX + horizontalOffsetZ + railRadius + 3);
                p2.X -= center.X;
                p2.Y += center.Y;
                p2.Z += center.Z;
                // Hoop: a ring 0.1 thick at radius 16 and 2 tall. This layout passes 135 and 405
                // where the other passes 45 and 315.
                surface1 = myLadderCyl.CreatePartialCylinder(oPartDoc, p2, railRadius - 0.1f, railRadius,
                    2,
                    Global.m_gnSides, 1, 135.0f, 405.0f);
                PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
            oPartDoc.ComponentDefinition.Features.Count];
                _PartFeature.SetRenderStyle(
                    StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                MoveDefinition ladderMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(surface1);
                if (myLadderCyl.m_bNeedToRotate)
                {
                    // This layout turns the hoop by the layout angle plus 180 about revolveAxis,
                    // then always by the start angle about Y.
                    ladderMoveDef.AddRotateAboutAxis(
                                          revolveAxis,
                                          true,
                                          Global.DegreeToRadian((double)((float)myLadderCyl.m_fRotationAngle + 180.0f)));
                }
                ladderMoveDef.AddRotateAboutAxis(
                                      oWorkAxisY,
                                      true,
                                      Global.DegreeToRadian((double)pPlat.m_fStartAngle));

                MoveFeature ladderMoveFeature = oPart.Features.MoveFeatures.Add(ladderMoveDef);

            }
            else
            {
                p2.Set(-ladderOffsetX, elevationDistance + transUpdateStartPoint.Y - 2, ladderSaddleOffsetX);
                p2.X -= center.X;
                p2.Y += center.Y;
                p2.Z += center.Z;
                surface1 = myLadderCyl.CreatePartialCylinder(oPartDoc, p2, railRadius - 0.1f, railRadius,
                     2,
                     Global.m_gnSides, 1, 45.0f, 315.0f);
                PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
            oPartDoc.ComponentDefinition.Features.Count];
                _PartFeature.SetRenderStyle(
                    StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                MoveDefinition ladderMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(surface1);
                if (myLadderCyl.m_bNeedToRotate)
                {
                    // This layout turns the hoop by the layout angle alone. The extra Y rotation
                    // is added only for top-head platforms.
                    ladderMoveDef.AddRotateAboutAxis(
                                          revolveAxis,
                                          true,
                                          Global.DegreeToRadian((double)(float)myLadderCyl.m_fRotationAngle));
                }
                if (pPlat.m_bTopHeadPlatform)
                {
                    ladderMoveDef.AddRotateAboutAxis(
                                        oWorkAxisY,
                                        true,
                                        Global.DegreeToRadian((double)pPlat.m_fStartAngle));
                }
                MoveFeature ladderMoveFeature = oPart.Features.MoveFeatures.Add(ladderMoveDef);

            }

            // Further hoops start 30 above the base and repeat every 30: a height of 240 gives 8
            // hoops at 30 through 240, in addition to the top hoop.
            float nextY = railNumBarStep;

            for (idx = 0; idx < cageRodNum; idx++)
            {
                if (pElement.m_nOrientation > 2)
                {
                    p2.Set(-ladderOffsetX, nextY + transUpdateStartPoint.Y, ladderSaddleOffsetX + horizontalOffsetZ + railRadius + 3);
                    p2.X -= center.X;
                    p2.Y += center.Y;
                    p2.Z += center.Z;
                    surface1 = myLadderCyl.CreatePartialCylinder(oPartDoc, p2, railRadius - 0.1f, railRadius,
                        2,
                        Global.m_gnSides, 1, 135.0f, 405.0f);
                    PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
                oPartDoc.ComponentDefinition.Features.Count];
                    _PartFeature.SetRenderStyle(
                        StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);

                    MoveDefinition ladderMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(surface1);
                    if (myLadderCyl.m_bNeedToRotate)
                    {
                        ladderMoveDef.AddRotateAboutAxis(
                                              revolveAxis,
                                              true,
                                              Global.DegreeToRadian((double)((float)myLadderCyl.m_fRotationAngle + 180.0f)));
                    }
                    ladderMoveDef.AddRotateAboutAxis(
                                          oWorkAxisY,
                                          true,
                                          Global.DegreeToRadian((double)pPlat.m_fStartAngle));

                    MoveFeature ladderMoveFeature = oPart.Features.MoveFeatures.Add(ladderMoveDef);
                   


                }
                else
                {
                    p2.Set(-ladderOffsetX, nextY + transUpdateStartPoint.Y, ladderSaddleOffsetX);
                    p2.X -= center.X;
                    p2.Y += center.Y;
                    p2.Z += center.Z;
                    surface1 = myLadderCyl.CreatePartialCylinder(oPartDoc, p2, railRadius - 0.1f, railRadius,
                        2,
                        Global.m_gnSides, 1, 45.0f, 315.0f);
                    PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
                oPartDoc.ComponentDefinition.Features.Count];
                    _PartFeature.SetRenderStyle(
                        StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
                    MoveDefinition ladderMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(surface1);
                    if (myLadderCyl.m_bNeedToRotate)
                    {
                        ladderMoveDef.AddRotateAboutAxis(
                                              revolveAxis,
                                              true,
                                              Global.DegreeToRadian((double)(float)myLadderCyl.m_fRotationAngle));
                    }
                    if (pPlat.m_bTopHeadPlatform)
                    {
                        ladderMoveDef.AddRotateAboutAxis(
                                            oWorkAxisY,
                                            true,
                                            Global.DegreeToRadian((double)pPlat.m_fStartAngle));
                    }
                    MoveFeature ladderMoveFeature = oPart.Features.MoveFeatures.Add(ladderMoveDef);

                }

                nextY += circleRodEle;
            }
            nextY -= circleRodEle;

            IMyCreateBox myLadderBox = new IMyCreateBox();
            myLadderBox.m_Style = renderStyle;

            float faceOrientation = pWallSaddleAngle;
            // The strap box stands 26 beyond the ladder radius along the layout angle. It runs
            // from 30 above the base to the top, with width 4.
            ladderOffsetX =  (drawLadderOffset + 26) * (float)Math.Cos(faceOrientation * 0.01745f);
            ladderSaddleOffsetX = -(drawLadderOffset + 26) * (float)Math.Sin(faceOrientation * 0.01745f);
            p2.Set(center.X, center.Y, center.Z);

            if (pElement.m_nOrientation > 2)
            { 
                surface1 = myLadderBox.InsertBox(oPartDoc, p2,
                    ladderOffsetX - railRadius, 30 + (float)transUpdateStartPoint.Y,
                    ladderSaddleOffsetX + horizontalOffsetZ + railRadius + railRadius + 3,
                    ladderOffsetX - railRadius, elevationDistance + (float)transUpdateStartPoint.Y,
                    ladderSaddleOffsetX + horizontalOffsetZ + railRadius + railRadius + 3,
                     1.0f, circleRodRadius, 0.0f,
                    oWorkAxisX, oWorkAxisY, oWorkAxisZ,
                    0.0f, 0.0f, faceOrientation + 90.0f);
            }
            else
            {
                surface1 = myLadderBox.InsertBox(oPartDoc, p2,
                     ladderOffsetX, 30 + (float)transUpdateStartPoint.Y, ladderSaddleOffsetX,
                     ladderOffsetX, elevationDistance + (float)transUpdateStartPoint.Y, ladderSaddleOffsetX,
                      1.0f, circleRodRadius, 0.0f,
                     oWorkAxisX, oWorkAxisY, oWorkAxisZ,
                     0.0f, 0.0f, faceOrientation);
            }
            // The strap gets the same start-angle turn about Y as the rails, under the same
            // condition.
            if (pElement.m_nOrientation > 2 || pPlat.m_bTopHeadPlatform)
            {
                MoveDefinition platformMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(surface1);
                platformMoveDef.AddRotateAboutAxis(
                                      oWorkAxisY,
                                      true,
                                      Global.DegreeToRadian((double)pPlat.m_fStartAngle));

                MoveFeature platformMoveFeature = oPart.Features.MoveFeatures.Add(platformMoveDef);
            }
        }

        return null;
    }

        /// <summary>
        /// Draws a rectangular platform: a deck and three rails on each long side. It also adds
        /// three cross rails at each end and four corner posts, then turns everything about Y by
        /// the raw start angle. The variables named angle and orientation hold the starting X and
        /// the deck's Y level, not angles.
        /// </summary>
        public ObjectCollection InsertSquarePlatform(PartDocument oPartDoc, CDetail pDetail, Element pParent,
            Point center, WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            CPlatform pPlat = (CPlatform)pDetail;

            float angle = 0.0f, orientation = 0.0f;

            Inventor.Application invApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPart = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Inventor.Point platformStartPoint = null;
            Inventor.Point platformEndPoint = null;
            Inventor.TransientObjects transientObject = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection kits = transientObject.CreateObjectCollection(System.Reflection.Missing.Value);

            SurfaceBody platformCylinder = null;
            ObjectCollection surface1 = null;
            Color cColor = new Color();
            RenderStyle renderStyle = null;
            if (pPlat.m_bIncludeInAnalysis)
            {
                cColor = IGlobalRenderer.GetRegistrySetting().TrayColor;
                renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc,
                 cColor.R, cColor.G, cColor.B, "Tray");
            }
            else
            {
                cColor= IGlobalRenderer.GetRegistrySetting().PlatformColor;
                renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc,
                   cColor.R, cColor.G, cColor.B, "Platform");
            }

            // Orientation below 3 starts X at minus the clearance, with the deck at the parent
            // distance × 12 plus head depth. Otherwise X starts at the platform distance × 12 and
            // the deck sits at half the inside diameter plus clearance. The finished thickness is
            // added when m_bOD is false: 48/2 + 3 + 0.5 = 27.5.
            if (pParent.m_nOrientation < 3)
            {
                angle = -pPlat.m_fClearance;
                orientation = pParent.m_fDistance * 12 + pParent.GetHeadDepth();
            }
            else
            {
                angle = pPlat.m_fDistance * 12;
                orientation = pParent.m_fInsideDiameter / 2 + pPlat.m_fClearance;
                if ((pParent.m_bOD))
                    orientation = pParent.m_fInsideDiameter / 2 + pPlat.m_fClearance;
                else orientation = pParent.m_fInsideDiameter / 2 + pPlat.m_fClearance + pParent.m_fFinishedThkness;


            }

            float zCoordinateStart = 0, zCoordinateEnd = angle + pPlat.m_fPlatformLength;
            float rodRadius = 1;
            float triRadius = 1;
            float wide = 1.0f;
            // Rail levels above the deck Y: deck 27 with height 42 gives 29, 27 + 2 + 21 - 0.5 =
            // 49.5 and 27 + 2 + 42 - 1 = 68.
            float offsetForCircleRod = orientation + 2 * triRadius;
            float offsetForMiddleRod = orientation + 2 * triRadius + pPlat.m_fHeight / 2 - rodRadius / 2;
            float offsetForTopRod = orientation + 2 * triRadius + pPlat.m_fHeight - rodRadius;
            float fWidth = (pPlat.m_fWidth <= 0) ? 36.0f : pPlat.m_fWidth;
            // The long rails sit at Z of plus and minus half the width, e.g. ±18 for the default
            // 36.
            float beginOffsetForVerticalRod = zCoordinateStart - fWidth / 2;
            float endOffsetForVerticalRod = zCoordinateStart + fWidth / 2;
            float circleRodRadius = 1;

            IMyCreateBox myBox = new IMyCreateBox();
            IMyCreateCylinder myCylinder = new IMyCreateCylinder();
            myBox.m_Style = renderStyle;

            //** add the four sides 
            myBox.m_xRotation = 90.0f;
            IPoint p1 = new IPoint();
            p1.Set(center.X, center.Y, center.Z);
            // Deck box running along X from the start to start plus length, fWidth wide and 1
            // thick.
            surface1 = myBox.InsertBox(oPartDoc, p1,
              angle, orientation,
              zCoordinateStart, angle + pPlat.m_fPlatformLength,
              orientation,
              zCoordinateStart, fWidth, wide, 0.0f,
              oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 90.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            // Resets the box's rotation and move state so the six long rails are oriented
            // differently from the deck.
            myBox.m_xRotation = 0.0f;
            myBox.m_xMove = 0.0f;
            myBox.m_zMove = 0.0f;
            myBox.m_zRotation = -90.0f;
            surface1 =  myBox.InsertBox(oPartDoc,p1,
                angle, offsetForCircleRod, beginOffsetForVerticalRod,
                zCoordinateEnd, offsetForCircleRod, beginOffsetForVerticalRod,
                wide,  triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 = myBox.InsertBox(oPartDoc,p1,
                angle, offsetForMiddleRod, beginOffsetForVerticalRod,
                zCoordinateEnd, offsetForMiddleRod, beginOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 = myBox.InsertBox(oPartDoc,p1,
                angle, offsetForTopRod, beginOffsetForVerticalRod,
                zCoordinateEnd, offsetForTopRod, beginOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 = myBox.InsertBox(oPartDoc,p1,
                angle, offsetForCircleRod, endOffsetForVerticalRod,
                zCoordinateEnd, offsetForCircleRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 =   myBox.InsertBox(oPartDoc,p1,
                angle, offsetForMiddleRod, endOffsetForVerticalRod,
                zCoordinateEnd, offsetForMiddleRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 =  myBox.InsertBox(oPartDoc,p1,
                angle, offsetForTopRod, endOffsetForVerticalRod,
                zCoordinateEnd, offsetForTopRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            // Cross rails at the start X run in Z between the two long sides. The same three
            // levels are repeated at the end X below.
            myBox.m_xRotation = 90.0f;

            surface1 =  myBox.InsertBox(oPartDoc,p1,
                angle, offsetForCircleRod, beginOffsetForVerticalRod,
                angle, offsetForCircleRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 =  myBox.InsertBox(oPartDoc,p1,
                angle, offsetForMiddleRod, beginOffsetForVerticalRod,
                angle, offsetForMiddleRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 =  myBox.InsertBox(oPartDoc,p1,
                angle, offsetForTopRod, beginOffsetForVerticalRod,
                angle, offsetForTopRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            myBox.m_xRotation = 90.0f;
            surface1 =  myBox.InsertBox(oPartDoc,p1,
                zCoordinateEnd, offsetForCircleRod, beginOffsetForVerticalRod,
                zCoordinateEnd, offsetForCircleRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 = myBox.InsertBox(oPartDoc,p1,
                zCoordinateEnd, offsetForMiddleRod, beginOffsetForVerticalRod,
                zCoordinateEnd, offsetForMiddleRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);
            surface1 =  myBox.InsertBox(oPartDoc,p1,
                zCoordinateEnd, offsetForTopRod, beginOffsetForVerticalRod,
                zCoordinateEnd, offsetForTopRod, endOffsetForVerticalRod,
                wide, triRadius, 0.0f,
                oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0.0f, 0.0f, 0.0f);
            foreach (dynamic item in surface1)
                kits.Add(item);


            //*****************************************************
            platformStartPoint = invApp.TransientGeometry.CreatePoint((center.X + angle) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Y + orientation) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Z + beginOffsetForVerticalRod) * IGlobalRenderer.InchtoCmMultiplier);
            // Four corner posts: radius-1 tubes with a 0.1 wall, rising by the railing height from
            // the deck level at each corner, in cm via InchtoCmMultiplier.
            platformEndPoint = invApp.TransientGeometry.CreatePoint((center.X + angle) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Y + orientation + pPlat.m_fHeight) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Z + beginOffsetForVerticalRod) * IGlobalRenderer.InchtoCmMultiplier);
            platformCylinder = myCylinder.Insert_Cylinder(oPartDoc,
                platformStartPoint, platformEndPoint,
                circleRodRadius, circleRodRadius - 0.1f);
            kits.Add(platformCylinder);
            PartFeature _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            platformStartPoint = invApp.TransientGeometry.CreatePoint((center.X + angle) * IGlobalRenderer.InchtoCmMultiplier,
                   (center.Y + orientation) * IGlobalRenderer.InchtoCmMultiplier,
                   (center.Z + endOffsetForVerticalRod) * IGlobalRenderer.InchtoCmMultiplier);
            platformEndPoint = invApp.TransientGeometry.CreatePoint((center.X + angle) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Y + orientation + pPlat.m_fHeight) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Z + endOffsetForVerticalRod) * IGlobalRenderer.InchtoCmMultiplier);
            platformCylinder = myCylinder.Insert_Cylinder(oPartDoc,
                platformStartPoint, platformEndPoint,
                circleRodRadius, circleRodRadius - 0.1f);
            kits.Add(platformCylinder);
            _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            platformStartPoint = invApp.TransientGeometry.CreatePoint((center.X + zCoordinateEnd) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Y + orientation) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Z + beginOffsetForVerticalRod) * IGlobalRenderer.InchtoCmMultiplier);
            platformEndPoint = invApp.TransientGeometry.CreatePoint((center.X + zCoordinateEnd) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Y + orientation + pPlat.m_fHeight) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Z + beginOffsetForVerticalRod) * IGlobalRenderer.InchtoCmMultiplier);
            platformCylinder = myCylinder.Insert_Cylinder(oPartDoc,
                platformStartPoint, platformEndPoint,
                circleRodRadius, circleRodRadius - 0.1f);
            kits.Add(platformCylinder);
            _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            platformStartPoint = invApp.TransientGeometry.CreatePoint((center.X + zCoordinateEnd) * IGlobalRenderer.InchtoCmMultiplier,
                   (center.Y + orientation) * IGlobalRenderer.InchtoCmMultiplier,
                   (center.Z + endOffsetForVerticalRod) * IGlobalRenderer.InchtoCmMultiplier);
            platformEndPoint = invApp.TransientGeometry.CreatePoint((center.X + zCoordinateEnd) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Y + orientation + pPlat.m_fHeight) * IGlobalRenderer.InchtoCmMultiplier,
                 (center.Z + endOffsetForVerticalRod) * IGlobalRenderer.InchtoCmMultiplier);
            platformCylinder = myCylinder.Insert_Cylinder(oPartDoc,
                platformStartPoint, platformEndPoint,
                circleRodRadius, circleRodRadius - 0.1f);
            kits.Add(platformCylinder);
            _PartFeature = oPartDoc.ComponentDefinition.Features[
oPartDoc.ComponentDefinition.Features.Count];
            _PartFeature.SetRenderStyle(
                StyleSourceTypeEnum.kPartOverrideStyle, renderStyle);
            // Every body gathered in kits turns about Y by the detail's start angle as stored.
            // Draw3D, by contrast, passes angles through ConvertLayoutAngle.
            MoveDefinition platformMoveDef = oPart.Features.MoveFeatures.CreateMoveDefinition(kits);
            platformMoveDef.AddRotateAboutAxis(
                                  oWorkAxisY,
                                  true,
                                  Global.DegreeToRadian((double)pPlat.m_fStartAngle));

            MoveFeature platformMoveFeature = oPart.Features.MoveFeatures.Add(platformMoveDef);

            return null;
        }
    }
}
