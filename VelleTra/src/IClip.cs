/*
 * Builds the solid bodies of a clip, optionally with a backing pad, on a parent element inside an
 * Inventor part document, and then moves them into place. The parent can be a pipe, a conical
 * reducer, a torispherical head, or any other type, which is cast to CEllipse. Draw3D works out
 * radii and arc angles from the parent's type and diameters and creates the bodies with InsertClip
 * (sketch-and-extrude wedges), a partial cylinder or a round cylinder. It collects them in one
 * collection and positions that collection with a final move feature chosen by the parent's
 * orientation code. InsertClip reads two CClip flags that Draw3D sets just before each call and
 * clears afterwards, and PlacePad repeats Draw3D's placement moves for a single sphere body. Model
 * lengths are multiplied by IGlobalRenderer.InchtoCmMultiplier before they reach Inventor.
 */
using System;
using Inventor;
using GalveVio;

namespace VelleTra
{
    /// <summary>
    /// Renderer for CClip details; the three public methods share no instance state, and all
    /// coordination runs through flags on the CClip object and the part document's feature list.
    /// </summary>
    public class IClip : IDetail
    {
        #region //Implementation

        /// <summary>
        /// Codes compared with pParent.type(); any other type code falls through to the CEllipse
        /// branches in Draw3D and PlacePad.
        /// </summary>
        private const long PIPE = 1;
        private const long TORISPHERE = 3;
        private const long CONICAL_REDUCER = 4;

        /// <summary>
        /// Codes compared with pParent.m_nOrientation; some tests use ranges, so "&lt;
        /// PARALLEL_TO_RUN_D" means codes 1 and 2 and "&gt; PARALLEL_TO_LINE_B" means 3 and above.
        /// </summary>
        private const int PARALLEL_TO_LINE_A = 1;
        private const int PARALLEL_TO_LINE_B = 2;
        private const int PARALLEL_TO_RUN_D = 3;
        private const int PARALLEL_TO_RUN_U = 4;

        public IClip() { }

        ~IClip() { }

        /// <summary>
        /// Creates every clip and pad body as features in oPartDoc, then adds one move feature that
        /// places the collected bodies around the parent. Any exception inside the try is logged
        /// and swallowed, so on every path the method returns null and the caller gets nothing
        /// back; the result lives only in the part document.
        /// </summary>
        public override ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail, IElement IParent)
        {
            // The cast is outside the try block, so a detail that is not a CClip throws
            // InvalidCastException to the caller instead of being logged.
            CClip pClip = (CClip)pDetail;
            // Set for every parent except a plain pipe; it makes body offsets centre on the local
            // origin (−length/2) instead of on the clip's distance along the pipe.
            bool bExpand = false;

            try
            {
                float fLipOutDistance = 0f;
                float fVerticalOffset = 0f;
                float fSideOffset = 0f;
                float fDistance = 0f;

                float fContourLength = 0f;
                float fRotateZAngle = 0f;
                float fClipAngle = 0f;
                float fPointX = 0f;

                IPoint ip_delta_pad_move = new IPoint();
                ip_delta_pad_move.Set(0.0, 0.0, 0.0);

                Application m_App = IGlobalRenderer.GetApplication();
                PartComponentDefinition m_CompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                TransientObjects oTransObject = m_App.TransientObjects;
                // Every clip, pad and plate body is added here, because the final move feature at
                // the end of the try moves exactly this collection.
                ObjectCollection FinalCollection = oTransObject.CreateObjectCollection(System.Reflection.Missing.Value);
                ObjectCollection PlacePadBodyCollection = null;
                SurfaceBody surfacebody = null;

                TransientBRep TransientBRep = IGlobalRenderer.GetApplication().TransientBRep;
                TransientGeometry oTransGeom = m_App.TransientGeometry;
                Point oPointMiddle = null;
                Point oPointEnd = null;
                WorkAxis oWorkAxisX = null;
                WorkAxis oWorkAxisY = null;
                WorkAxis oWorkAxisZ = null;

                // The three work axes pass through center and serve as the rotation axes for the
                // placement moves below and in PlacePad.
                IGlobalRenderer.CreateElementAxes(oPartDoc, center, ref oWorkAxisX, ref oWorkAxisY, ref oWorkAxisZ);

                // The clip colour comes from the registry settings and is applied as an override
                // render style to each feature right after it is created.
                System.Drawing.Color color = IGlobalRenderer.GetRegistrySetting().ClipColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Clip");
                PartFeature oPartFeature = null;

                // For a pipe the distance stays as given and the layout angle is kept; for any
                // other parent the distance is divided by 12 and the angle is zeroed, so the later
                // "fDistance * 12" brings it back to m_fDistance. Both values are reset at the end
                // before placement.
                fDistance = pDetail.m_fDistance;
                fRotateZAngle = Global.ConvertLayoutAngle(pClip.m_fLayoutAngle, 0, pDoc);
                if (pParent.type() != PIPE)
                {
                    fDistance = pDetail.m_fDistance / 12.0f;
                    fRotateZAngle = 0.0f;
                }

                float bp_arc_head_angle_start = 0.0f;
                float bp_arc_head_angle_end = 0.0f;
                float tp_arc_head_angle_start = 0.0f;
                float tp_arc_head_angle_end = 0.0f;

                // Pipe example: m_fDistance 2 and m_fLongLengthPad 6 give fOffset = 24 − 3 = 21
                // and fLongLengthEnd = 27, so the pad is centred at 24 along the run. Every
                // non-pipe branch below overwrites both values.
                float fOffset = fDistance * 12 - pClip.m_fLongLengthPad / 2;
                float fLongLengthEnd = fOffset + pClip.m_fLongLengthPad;
                float fFlangeRadius = 0.0f;
                float fArcRadius = 0.0f;
                float fCornerRadius = 0.0f;
                float fTorusSphereHeight = 0.0f;
                float fPlateRadius, fMainBodyRadius, fNeckRadius;
                float fHeadFactor = 2.0f;

                // fNeckRadius drives the head arc radius and the circular clip's chord depth; both
                // diameters are read with a 0 argument.
                fNeckRadius = 0.5f * pParent.GetOutsideDiameter(0f);
                fMainBodyRadius = 0.5f * pParent.GetInsideDiameter(0f);

                if ((pClip.m_fCircLengthPad * pClip.m_fLongLengthPad) > 0.01)
                {
                    fContourLength = 0.5f * Math.Max(pClip.m_fCircLengthPad, pClip.m_fLongLengthPad);
                }
                else
                {
                    fContourLength = 0.5f * Math.Max(pClip.m_fCircLength, pClip.m_fLongLength);
                }
               
                    // Dividing the pad's circumferential length by the inside diameter gives half
                    // the pad angle in radians, and 57.295 converts it to degrees. Example: pad 6
                    // on diameter 24 gives 14.32°, so the top span is fRotateZAngle ± 14.32 and
                    // the bottom span mirrors it around 360 − fRotateZAngle.
                    if (pParent.type() == PIPE || pParent.type() == CONICAL_REDUCER)
                    {
                        bp_arc_head_angle_start = 360.0f - fRotateZAngle - pClip.m_fCircLengthPad / pParent.m_fInsideDiameter * 57.295f;
                        bp_arc_head_angle_end = 360.0f - fRotateZAngle + pClip.m_fCircLengthPad / pParent.m_fInsideDiameter * 57.295f;
                        tp_arc_head_angle_start = fRotateZAngle - pClip.m_fCircLengthPad / pParent.m_fInsideDiameter * 57.295f;
                        tp_arc_head_angle_end = fRotateZAngle + pClip.m_fCircLengthPad / pParent.m_fInsideDiameter * 57.295f;

                        // With m_bOD set, the inside diameter value is used directly; otherwise
                        // twice the finished thickness is added before halving. Example: 24 and
                        // thickness 0.5 give a radius of 12.5.
                        if (pParent.m_bOD == true)
                        {
                            fFlangeRadius = pParent.m_fInsideDiameter;
                        }
                        else
                        {
                            fFlangeRadius = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
                        }
                        fFlangeRadius = fFlangeRadius / 2.0f;

                        // For a reducer the arc radius is set equal to the lip-out distance, so
                        // the later fVerticalOffset (arc radius minus lip-out) is zero, and the
                        // offsets are re-centred on the origin.
                        if (pParent.type() == CONICAL_REDUCER)
                        {
                            bExpand = true;
                            //Reduset Radius value
                            fArcRadius = fFlangeRadius + pParent.m_fFinishedThkness;
                            fLipOutDistance = fArcRadius;
                            fOffset = -pClip.m_fLongLengthPad / 2.0f;
                            fLongLengthEnd = fOffset + pClip.m_fLongLengthPad;
                        }
                    }
                    else if (pParent.type() == TORISPHERE)
                    {
                        // Torispherical head: the pad and clip sit on an arc whose radius is
                        // derived from the head factor and the neck radius instead of from the
                        // inside diameter.
                        bExpand = true;
                        fOffset = -pClip.m_fLongLengthPad / 2.0f;
                        fLongLengthEnd = fOffset + pClip.m_fLongLengthPad;

                        fHeadFactor = (float)((CToriSphere)pParent).m_headFactor;
                        // Example with head factor 2: 0.16 + 0.62 + 0.12 = 0.90; with neck radius
                        // 30 this gives fArcRadius = 0.90 · 2 · 30 = 54 and fCornerRadius = 108.
                        fTorusSphereHeight = (0.16f + 0.31f * fHeadFactor + 0.03f * fHeadFactor * fHeadFactor);
                        fArcRadius = fTorusSphereHeight * 2 * fNeckRadius;
                        fCornerRadius = 2 * fArcRadius;
                        // Because fCornerRadius is twice fArcRadius, dividing the full pad length
                        // by it equals half the pad length over the arc radius, which matches the
                        // half-angle used for pipes.
                        bp_arc_head_angle_start = 360.0f - fRotateZAngle - pClip.m_fCircLengthPad / fCornerRadius * 57.295f;
                        bp_arc_head_angle_end = 360.0f - fRotateZAngle + pClip.m_fCircLengthPad / fCornerRadius * 57.295f;
                        tp_arc_head_angle_start = fRotateZAngle - pClip.m_fCircLengthPad / fCornerRadius * 57.295f;
                        tp_arc_head_angle_end = fRotateZAngle + pClip.m_fCircLengthPad / fCornerRadius * 57.295f;

                        fFlangeRadius = fArcRadius;
                        // Example: neck radius 30 and head factor 2 give a lip-out of 15; with arc
                        // radius 54 the later vertical offset is 39.
                        fLipOutDistance = fNeckRadius / fHeadFactor;
                        fSideOffset = 0.35f ;
                    }
                    else
                    {
                        // Any parent type other than 1, 3 or 4 is cast to CEllipse; a parent that
                        // is not one throws here, and the exception is caught and logged below.
                        // This branch uses the same arc formulas as the torisphere branch, but
                        // fSideOffset stays 0.
                        bExpand = true;
                        fOffset = -pClip.m_fLongLengthPad / 2.0f;
                        fLongLengthEnd = fOffset + pClip.m_fLongLengthPad;

                        fHeadFactor = ((CEllipse)pParent).m_fHeadFactor;
                        fTorusSphereHeight = (0.16f + 0.31f * fHeadFactor + 0.03f * fHeadFactor * fHeadFactor);
                        fArcRadius = fTorusSphereHeight * 2 * fNeckRadius;
                        fCornerRadius = 2 * fArcRadius;
                        bp_arc_head_angle_start = 360.0f - fRotateZAngle - pClip.m_fCircLengthPad / fCornerRadius * 57.295f;
                        bp_arc_head_angle_end = 360.0f - fRotateZAngle + pClip.m_fCircLengthPad / fCornerRadius * 57.295f;
                        tp_arc_head_angle_start = fRotateZAngle - pClip.m_fCircLengthPad / fCornerRadius * 57.295f;
                        tp_arc_head_angle_end = fRotateZAngle + pClip.m_fCircLengthPad / fCornerRadius * 57.295f;

                        fFlangeRadius = fArcRadius;
                        fLipOutDistance = fNeckRadius / fHeadFactor;
                    }

                // Outer radius of the pad, used only as the outer wall of the partial cylinder.
                fPlateRadius = fFlangeRadius + pClip.m_fPadThickness;

                IMyCreateCylinder oCylinderMetho = new IMyCreateCylinder();

                // Segment count passed to CreatePartialCylinder.
                int iNumberOfEdges = 72;
                // Both flags steer InsertClip's shape choice, so they are cleared before any call
                // in case an earlier draw left them set.
                pClip.m_bDrawingPadAsBlock = false;
                pClip.m_bDrawingVerticalPlates = false;

                // fPadRadius is used only as the radius of the sphere pad on circular clips.
                float fPadThickness = pDetail.GetPadThickness();
                float fPadDiameter = pDetail.GetPadDiameter();
                float fPadRadius = 0.5f * fPadDiameter;
                // Rectangular pad path: all three pad dimensions must give a product above 0.01
                // and the clip must not be circular. Otherwise the clip is drawn without a
                // rectangular pad.
                if ((pClip.m_fCircLengthPad * pClip.m_fLongLengthPad * pClip.m_fPadThickness) > 0.01f && !pClip.m_bCircularClip)
                {
                    // The ratio is the pad's full angle in radians. Pad 6 on radius 12 gives 0.5
                    // and takes the curved-shell path; pad 6 on radius 100 gives 0.06 and falls to
                    // the block path below.
                    if((pClip.m_fCircLengthPad / fFlangeRadius) >= 0.086f)
                    {
                        IPoint ip_cylinder_center = new IPoint();
                        ip_cylinder_center.Set(center.X, center.Y + fOffset, center.Z);
                        float startAngle = bp_arc_head_angle_start;
                        float endAngle = bp_arc_head_angle_end;
                        // The bottom angles are reflected through 180°: with rotate R and
                        // half-angle h the shell runs from 180 + R − h to 180 + R + h. For
                        // example, R = 0 and h = 14.32 give 165.68° to 194.32°.
                        endAngle = 360.0f - (startAngle - 180.0f);
                        startAngle = 360.0f - (bp_arc_head_angle_end - 180.0f);
                        // The shell spans radially from fFlangeRadius to fPlateRadius and is
                        // fLongLengthEnd − fOffset long, which equals m_fLongLengthPad.
                        oCylinderMetho.CreatePartialCylinder(oPartDoc, ip_cylinder_center, fFlangeRadius, fPlateRadius, fLongLengthEnd - fOffset, iNumberOfEdges, 1, startAngle, endAngle);

                        // Inventor collections are 1-based, so indexing by Count picks the feature
                        // just created.
                        oPartFeature = oPartDoc.ComponentDefinition.Features[(int)(oPartDoc.ComponentDefinition.Features.Count)];
                        oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                        FinalCollection.Add(oPartFeature.SurfaceBodies[1]);

                        // With this flag set, InsertClip draws a sliver only 0.001° wide, which is
                        // used here as an end plate at each edge of the shell.
                        pClip.m_bDrawingVerticalPlates = true;
                        if (bExpand == true)
                        {
                            fOffset = -pClip.m_fLongLengthPad / 2.0f;
                        }
                        else
                        {
                            fOffset = (float)(fDistance * 12 - pClip.m_fLongLengthPad / 2);
                        }
                        // The first plate sits at the shell's lower edge. The angle is converted
                        // to radians, the pad half-angle is subtracted, and the result is
                        // converted back. Example: R = 0, pad 6, radius 12 gives 360° − 14.32° =
                        // 345.68°.
                        fClipAngle = (360.0f - fRotateZAngle) * 3.14159f / 180.0f - pClip.m_fCircLengthPad / 2.0f / fFlangeRadius;
                        fClipAngle = fClipAngle * 180.0f / 3.14159f;
                        PlacePadBodyCollection = InsertClip(oPartDoc, center, pParent, pDetail, fFlangeRadius, fFlangeRadius, fClipAngle, fOffset);
                        foreach (object body in PlacePadBodyCollection)
                        {
                            FinalCollection.Add(body);
                        }

                        // The second plate is at the opposite edge, 360° + 14.32° = 374.32° for
                        // the same numbers.
                        fClipAngle = (360.0f - fRotateZAngle) * 3.14159f / 180.0f + pClip.m_fCircLengthPad / 2.0f / fFlangeRadius;
                        fClipAngle = fClipAngle * 180.0f / 3.14159f;
                        PlacePadBodyCollection = InsertClip(oPartDoc, center, pParent, pDetail, fFlangeRadius, fFlangeRadius, fClipAngle, fOffset);
                        foreach (object body in PlacePadBodyCollection)
                        {
                            FinalCollection.Add(body);
                        }
                    }
                    else
                    {
                        // Narrow pad: with this flag InsertClip extrudes one straight-sided block
                        // across the full pad angle instead of a shell with plates.
                        pClip.m_bDrawingPadAsBlock = true;
                        if (bExpand == true)
                        {
                            fOffset = -pClip.m_fLongLengthPad / 2;
                        }
                        else
                        {
                            fOffset = (float)(fDistance * 12 - pClip.m_fLongLengthPad / 2);
                        }
                        fClipAngle = 360.0f - fRotateZAngle;

                        PlacePadBodyCollection = InsertClip(oPartDoc, center, pParent, pDetail, fFlangeRadius, fFlangeRadius, fClipAngle, fOffset);
                        foreach (object body in PlacePadBodyCollection)
                        {
                            FinalCollection.Add(body);
                        }
                        // Cleared right after the call so that the clip body drawn next uses
                        // InsertClip's default shape.
                        pClip.m_bDrawingPadAsBlock = false;
                    }

                    pClip.m_bDrawingVerticalPlates = false;

                    // The clip body itself is centred on m_fLongLength, not on the pad length, so
                    // the clip and the pad are each centred on the same point along the run.
                    if (bExpand == true)
                    {
                        fOffset = -pClip.m_fLongLength / 2;
                    }
                    else
                    {
                        fOffset = (float)(fDistance * 12 - pClip.m_fLongLength / 2);
                    }

                    // Drawn with both flags clear: InsertClip's default wedge, which reaches out
                    // by pad thickness plus clip thickness and spans the clip's circumferential
                    // length.
                    PlacePadBodyCollection = InsertClip(oPartDoc, center, pParent, pDetail, fFlangeRadius, fFlangeRadius, 360.0f - fRotateZAngle, fOffset);
                    foreach (object body in PlacePadBodyCollection)
                    {
                        FinalCollection.Add(body);
                    }
                }
                else
                {
                    // No rectangular pad: either the clip is circular (a round bar, optionally
                    // with a sphere pad) or it is a plain wedge drawn by InsertClip.
                    if (bExpand == true)
                    {
                        fOffset = -pClip.m_fLongLength / 2;
                    }
                    else
                    {
                        fOffset = (float)(fDistance * 12 - pClip.m_fLongLength / 2);
                    }

                    float halfcirclength;

                    if (pClip.m_bCircularClip == true)
                    {
                        // A circular clip has diameter m_fCircLength, so the bar radius is half of
                        // it.
                        halfcirclength = 0.5f * pClip.m_fCircLength;
                        if (halfcirclength < fNeckRadius)
                        {
                            // Depth by which a chord of the bar's width cuts into a circle of the
                            // neck radius. Example: neck 12 and half-width 3 give 12 − √135 ≈
                            // 0.381. It stays 0 when the bar is as wide as the neck or wider.
                            fPointX = fNeckRadius - (float)Math.Sqrt(fNeckRadius * fNeckRadius - halfcirclength * halfcirclength);
                        }
                        // The bar starts fPointX inside the flange radius, so its total length is
                        // m_fLongLength + 2·fPointX (for example L + 0.762).
                        fLongLengthEnd = pClip.m_fLongLength + fFlangeRadius + fPointX;

                        // Orientations 1 and 2 lay the bar along X from the point computed below;
                        // this branch applies to any parent type.
                        if (pParent.m_nOrientation < PARALLEL_TO_RUN_D)
                        {
                            oPointMiddle = m_App.TransientGeometry.CreatePoint((center.X + fFlangeRadius - fPointX) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            oPointEnd = m_App.TransientGeometry.CreatePoint((center.X + fLongLengthEnd) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            // Insert_Cylinder receives points already converted to centimetres,
                            // while the radius halfcirclength is passed in model units.
                            surfacebody = oCylinderMetho.Insert_Cylinder(oPartDoc, oPointMiddle, oPointEnd, halfcirclength, 0.0f);

                            FinalCollection.Add(surfacebody);

                            oPartFeature = oPartDoc.ComponentDefinition.Features[(int)(oPartDoc.ComponentDefinition.Features.Count)];
                            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                            // Sphere pad, only when both pad length and thickness exceed 0.001.
                            // The parent's outer body is built first so that it can serve as the
                            // intersection partner below.
                            if (pClip.m_bCircularClip == true && pClip.m_fCircLengthPad > 0.001f && pClip.m_fPadThickness > 0.001f)
                            {
                                // create the sphere
                                SurfaceBody oMainBodySurface = IParent.DrawOuter3D(oPartDoc, center, pParent, pDetail);

                                // The sphere is centred on the bar's inner end, and its radius is
                                // half of GetPadDiameter, scaled to centimetres.
                                SurfaceBody surfacebodySphere = TransientBRep.CreateSolidSphere(oPointMiddle, (double)(fPadRadius * IGlobalRenderer.InchtoCmMultiplier));
                                NonParametricBaseFeature Ssphere = IGlobalRenderer.CreateSolid(oPartDoc, surfacebodySphere);
                                ObjectCollection oColl = oTransObject.CreateObjectCollection(System.Reflection.Missing.Value);
                                oColl.Add(Ssphere.SurfaceBodies[1]);

                                // PlacePad moves the sphere at once with the same placement the
                                // final move below applies to FinalCollection. The sphere is never
                                // added to FinalCollection, so it is moved exactly once.
                                PlacePadBodyCollection = PlacePad(oPartDoc, center, oColl, pParent, pDetail, pDoc, oWorkAxisX, oWorkAxisY, oWorkAxisZ);

                                // The full sphere is hidden; only the part of it that remains
                                // after intersection stays visible.
                                Ssphere.SurfaceBodies[1].Visible = false;


                                if (PlacePadBodyCollection != null)
                                {
                                    //then create the intersect with the clip body.
                                    surfacebody = (SurfaceBody)oColl[1];
                                    // oColl[1] is the same sphere body, now in its placed
                                    // position; a transient copy keeps the feature body unchanged
                                    // by the boolean.
                                    SurfaceBody surfacebodyCopy = TransientBRep.Copy(surfacebody);
    
                                    // Intersect leaves the copy holding only the volume that the
                                    // sphere and the parent's outer body share.
                                    TransientBRep.DoBoolean(surfacebodyCopy, oMainBodySurface, BooleanTypeEnum.kBooleanTypeIntersect);
                                    // The trimmed sphere becomes its own solid feature. It is not
                                    // added to FinalCollection, so the final move leaves it where
                                    // it is.
                                    Ssphere = IGlobalRenderer.CreateSolid(oPartDoc, surfacebodyCopy);

                                    oPartFeature = oPartDoc.ComponentDefinition.Features[(int)(oPartDoc.ComponentDefinition.Features.Count)];
                                    oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                                }
                            }
                            ip_delta_pad_move.Set(fFlangeRadius - fPointX, 0.0, 0.0);
                        }
                        else if (pParent.type() == PIPE)
                        {
                            // Pipe with orientation 3 or higher: the bar is laid along Y instead
                            // of X, starting exactly at the flange radius with no fPointX shift.
                            oPointMiddle = m_App.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fFlangeRadius) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            oPointEnd = m_App.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + fLongLengthEnd) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            surfacebody = oCylinderMetho.Insert_Cylinder(oPartDoc, oPointMiddle, oPointEnd, halfcirclength, 0.0f);

                            FinalCollection.Add(surfacebody);

                            oPartFeature = oPartDoc.ComponentDefinition.Features[(int)(oPartDoc.ComponentDefinition.Features.Count)];
                            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                            if (pClip.m_bCircularClip == true && pClip.m_fCircLengthPad > 0.001f && pClip.m_fPadThickness > 0.001f)
                            {
                                // create the sphere
                                SurfaceBody oMainBodySurface = IParent.DrawOuter3D(oPartDoc, center, pParent, pDetail);

                                SurfaceBody surfacebodySphere = TransientBRep.CreateSolidSphere(oPointMiddle, (double)(fPadRadius * IGlobalRenderer.InchtoCmMultiplier));
                                NonParametricBaseFeature Ssphere = IGlobalRenderer.CreateSolid(oPartDoc, surfacebodySphere);

                                ObjectCollection oColl = oTransObject.CreateObjectCollection(System.Reflection.Missing.Value);
                                oColl.Add(Ssphere.SurfaceBodies[1]);

                                PlacePadBodyCollection = PlacePad(oPartDoc, center, oColl, pParent, pDetail, pDoc, oWorkAxisX, oWorkAxisY, oWorkAxisZ);

                                Ssphere.SurfaceBodies[1].Visible = false;


                                if (PlacePadBodyCollection != null)
                                {
                                    //then create the intersect with the clip body.
                                    surfacebody = (SurfaceBody)oColl[1];
                                    SurfaceBody surfacebodyCopy = TransientBRep.Copy(surfacebody);

                                    TransientBRep.DoBoolean(surfacebodyCopy, oMainBodySurface, BooleanTypeEnum.kBooleanTypeIntersect);
                                    Ssphere = IGlobalRenderer.CreateSolid(oPartDoc, surfacebodyCopy);

                                    oPartFeature = oPartDoc.ComponentDefinition.Features[(int)(oPartDoc.ComponentDefinition.Features.Count)];
                                    oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                                }
                            }
                            ip_delta_pad_move.Set(0.0, fFlangeRadius, 0.0);
                        }
                        else
                        {
                            // Other parents with orientation 3 or higher: same as the first branch
                            // but starting at fFlangeRadius without the fPointX shift.
                            oPointMiddle = m_App.TransientGeometry.CreatePoint((center.X + fFlangeRadius) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            oPointEnd = m_App.TransientGeometry.CreatePoint((center.X + fLongLengthEnd) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            surfacebody = oCylinderMetho.Insert_Cylinder(oPartDoc, oPointMiddle, oPointEnd, halfcirclength, 0.0f);

                            FinalCollection.Add(surfacebody);

                            oPartFeature = oPartDoc.ComponentDefinition.Features[(int)(oPartDoc.ComponentDefinition.Features.Count)];
                            oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                            if (pClip.m_bCircularClip == true && pClip.m_fCircLengthPad > 0.001f && pClip.m_fPadThickness > 0.001f)
                            {
                                // create the sphere
                                SurfaceBody oMainBodySurface = IParent.DrawOuter3D(oPartDoc, center, pParent, pDetail);

                                SurfaceBody surfacebodySphere = TransientBRep.CreateSolidSphere(oPointMiddle, (double)(fPadRadius * IGlobalRenderer.InchtoCmMultiplier));
                                NonParametricBaseFeature Ssphere = IGlobalRenderer.CreateSolid(oPartDoc, surfacebodySphere);

                                ObjectCollection oColl = oTransObject.CreateObjectCollection(System.Reflection.Missing.Value);
                                oColl.Add(Ssphere.SurfaceBodies[1]);

                                PlacePadBodyCollection = PlacePad(oPartDoc, center, oColl, pParent, pDetail, pDoc, oWorkAxisX, oWorkAxisY, oWorkAxisZ);

                                Ssphere.SurfaceBodies[1].Visible = false;


                                if (PlacePadBodyCollection != null)
                                {
                                    //then create the intersect with the clip body.
                                    surfacebody = (SurfaceBody)oColl[1];
                                    SurfaceBody surfacebodyCopy = TransientBRep.Copy(surfacebody);

                                    TransientBRep.DoBoolean(surfacebodyCopy, oMainBodySurface, BooleanTypeEnum.kBooleanTypeIntersect);
                                    Ssphere = IGlobalRenderer.CreateSolid(oPartDoc, surfacebodyCopy);

                                    oPartFeature = oPartDoc.ComponentDefinition.Features[(int)(oPartDoc.ComponentDefinition.Features.Count)];
                                    oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                                }
                            }
                            ip_delta_pad_move.Set(fFlangeRadius, 0.0, 0.0);
                        }
                    }
                    else
                    {
                        // Plain clip wedge with no pad, drawn by InsertClip's default branch.
                        PlacePadBodyCollection = InsertClip(oPartDoc, center, pParent, pDetail, fFlangeRadius, fFlangeRadius, 360.0f - fRotateZAngle, fOffset);

                        foreach (object body in PlacePadBodyCollection)
                        {
                            FinalCollection.Add(body);
                        }
                    }
                }

                float fTiltAngle = 0;
                float bc_degree = 0;

                // Restores the raw distance and the real layout angle, which the non-pipe setup
                // above had divided and zeroed, because the placement uses them directly.
                fDistance = pDetail.m_fDistance;
                fContourLength = pDetail.m_fDistance * 12.0f;
                fRotateZAngle = Global.ConvertLayoutAngle(pClip.m_fLayoutAngle, 0, pDoc);

                // Pipe placement: a circular bar is dragged along the run and spun about the run
                // axis by the layout angle. A non-circular clip in orientations 1 and 2 gets no
                // move here, because its offset already includes the distance.
                if (pParent.type() == PIPE)
                {
                    if (pClip.m_bCircularClip == true)
                    {
                        if (pParent.m_nOrientation == PARALLEL_TO_LINE_A || pParent.m_nOrientation == PARALLEL_TO_LINE_B)
                        {
                            // Orientations 1 and 2 run along Y, so the drag is along Y and the
                            // rotation is about the Y work axis.
                            MoveDefinition oMyMoveDefinition = m_CompDef.Features.MoveFeatures.CreateMoveDefinition(FinalCollection);
                            oMyMoveDefinition.AddFreeDrag(0.0f, fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                            oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(fRotateZAngle));
                            MoveFeature oMyMoveFeature = m_CompDef.Features.MoveFeatures.Add(oMyMoveDefinition);
                        }
                        else
                        {
                            // Other orientations run along X, so the drag and the rotation use X.
                            MoveDefinition oMyMoveDefinition = m_CompDef.Features.MoveFeatures.CreateMoveDefinition(FinalCollection);
                            oMyMoveDefinition.AddFreeDrag(fDistance * 12.0f * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                            oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(fRotateZAngle));
                            MoveFeature oMyMoveFeature = m_CompDef.Features.MoveFeatures.Add(oMyMoveDefinition);
                        }
                    }
                    else if (pParent.m_nOrientation > PARALLEL_TO_LINE_B)
                    {
                        // A non-circular pipe clip in orientation 3 or higher is turned from the
                        // Y-built layout onto the X axis by −90° about Z and then flipped 180°
                        // about X.
                        MoveDefinition oMyMoveDefinition = m_CompDef.Features.MoveFeatures.CreateMoveDefinition(FinalCollection);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(-90));
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(180));
                        MoveFeature oMyMoveFeature = m_CompDef.Features.MoveFeatures.Add(oMyMoveDefinition);
                    }
                }
                else
                {
                    // Head and reducer placement. The square root needs fDistance no larger than
                    // fArcRadius, otherwise Math.Sqrt returns NaN. Example: parent distance 0, arc
                    // radius 54 and distance 10 give 0 + √2816 ≈ 53.07.
                    fContourLength = pParent.m_fDistance * 12.0f + (float)Math.Sqrt(fArcRadius * fArcRadius - fDistance * fDistance);
                    if (fContourLength != 0)
                    {
                        // The tilt in degrees for the same example is atan(10 / 53.07) ≈ 10.67°;
                        // it stays 0 when the contour length is 0.
                        fTiltAngle = (float)Math.Atan(Math.Abs(fDistance / fContourLength)) * 57.295f;
                    }

                    // Zero for a reducer, because its lip-out equals its arc radius there.
                    fVerticalOffset = fArcRadius - fLipOutDistance;
                    if (pParent.m_nOrientation == PARALLEL_TO_LINE_A)
                    {
                        // Inventor MoveDefinition operations run in the order they are added, and
                        // rotations about fixed axes do not commute with drags, so the sequence
                        // matters. First the bodies are drawn back by the arc radius, turned
                        // upright and tilted, then slid along the new Y by the offsets.
                        MoveDefinition oMyMoveDefinition = m_CompDef.Features.MoveFeatures.CreateMoveDefinition(FinalCollection);
                        oMyMoveDefinition.AddFreeDrag(-fArcRadius * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(90));
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(fTiltAngle));
                        oMyMoveDefinition.AddFreeDrag(0.0f, -fVerticalOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                        oMyMoveDefinition.AddFreeDrag(0.0f, fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                        oMyMoveDefinition.AddFreeDrag(0.0f, -fSideOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f);

                        // The body is then swung about Y by the layout angle plus 180° and dragged
                        // by fDistance along the horizontal direction given by that swing.
                        bc_degree = fRotateZAngle + 180.0f;
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(bc_degree));
                        // Example: with a layout angle of 0, bc_degree is 180, so the drag is
                        // (+fDistance, 0, 0) because −cos 180° = 1 and sin 180° = 0.
                        oMyMoveDefinition.AddFreeDrag(-fDistance * IGlobalRenderer.cosd(bc_degree) * IGlobalRenderer.InchtoCmMultiplier, 0.0f, fDistance * IGlobalRenderer.sind(bc_degree) * IGlobalRenderer.InchtoCmMultiplier);
                        MoveFeature oMyMoveFeature = m_CompDef.Features.MoveFeatures.Add(oMyMoveDefinition);
                    }
                    else if (pParent.m_nOrientation == PARALLEL_TO_LINE_B)
                    {
                        // Mirror of line A: the turn is −90°, the parent distance is applied
                        // before the tilt, and the tilt and offsets take the opposite signs.
                        MoveDefinition oMyMoveDefinition = m_CompDef.Features.MoveFeatures.CreateMoveDefinition(FinalCollection);
                        oMyMoveDefinition.AddFreeDrag(-fArcRadius * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(-90));
                        oMyMoveDefinition.AddFreeDrag(0.0f, pParent.m_fDistance * 12.0f * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, -Global.DegreeToRadian(fTiltAngle));
                        oMyMoveDefinition.AddFreeDrag(0.0f, fVerticalOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                        oMyMoveDefinition.AddFreeDrag(0.0f, -fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                        oMyMoveDefinition.AddFreeDrag(0.0f, fSideOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f);

                        bc_degree = fRotateZAngle + 180.0f;
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(bc_degree));
                        oMyMoveDefinition.AddFreeDrag(-fDistance * IGlobalRenderer.cosd(bc_degree) * IGlobalRenderer.InchtoCmMultiplier, 0.0f, fDistance * IGlobalRenderer.sind(bc_degree) * IGlobalRenderer.InchtoCmMultiplier);
                        MoveFeature oMyMoveFeature = m_CompDef.Features.MoveFeatures.Add(oMyMoveDefinition);
                    }
                    else if (pParent.m_nOrientation == PARALLEL_TO_RUN_D)
                    {
                        // Run orientation D: the bodies are turned 180° about Z and shifted along
                        // X. The final lift along Y and the spin about the X axis by the layout
                        // angle replace the Y-axis swing used for lines.
                        MoveDefinition oMyMoveDefinition = m_CompDef.Features.MoveFeatures.CreateMoveDefinition(FinalCollection);
                        oMyMoveDefinition.AddFreeDrag(-fArcRadius * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(180));
                        oMyMoveDefinition.AddFreeDrag(pParent.m_fDistance * 12.0f * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, -Global.DegreeToRadian(fTiltAngle));
                        oMyMoveDefinition.AddFreeDrag(fVerticalOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                        oMyMoveDefinition.AddFreeDrag(-fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                        oMyMoveDefinition.AddFreeDrag(fSideOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                        oMyMoveDefinition.AddFreeDrag(0.0, fDistance * IGlobalRenderer.InchtoCmMultiplier, 0.0);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(fRotateZAngle));
                        MoveFeature oMyMoveFeature = m_CompDef.Features.MoveFeatures.Add(oMyMoveDefinition);
                    }
                    else if (pParent.m_nOrientation == PARALLEL_TO_RUN_U)
                    {
                        // Run orientation U: no half-turn and no parent-distance drag; the tilt
                        // and offsets have the opposite signs to D.
                        MoveDefinition oMyMoveDefinition = m_CompDef.Features.MoveFeatures.CreateMoveDefinition(FinalCollection);
                        oMyMoveDefinition.AddFreeDrag(-fArcRadius * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(fTiltAngle));
                        oMyMoveDefinition.AddFreeDrag(-fVerticalOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                        oMyMoveDefinition.AddFreeDrag(fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                        oMyMoveDefinition.AddFreeDrag(-fSideOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                        oMyMoveDefinition.AddFreeDrag(0.0f, fDistance * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(fRotateZAngle));
                        MoveFeature oMyMoveFeature = m_CompDef.Features.MoveFeatures.Add(oMyMoveDefinition);
                    }
                }
            }
            catch
            {
                // Every failure inside the try ends here. It is logged with the parent's type and
                // description, the literal "Clip" and the detail ID, and drawing stops partway,
                // keeping whatever features were already added.
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Clip", pDetail.m_strDetailID);
            }

            // Draw3D returns null on every path.
            return null;
        }

        #region //Insert a pad piece by pad thickness, pad diameter, clip thickness, and the other measures in _drawClip

        /// <summary>
        /// Builds one solid wedge by sketching a four-sided section on a plane perpendicular to Y
        /// and extruding it along +Y. It returns a new collection that holds only that body.
        /// bpRadius and tpRadius are the inner radii at the bottom and the top; angle is the wedge
        /// centre in degrees; bpHeight is the Y start relative to center.
        /// </summary>
        public ObjectCollection InsertClip(PartDocument oPartDoc, Point center, Element pElement, CDetail pDetail, float bpRadius, float tpRadius, float angle, float bpHeight)
        {
            // The CClip flags set by Draw3D choose among three shapes; when both are clear, the
            // default clip wedge is drawn.
            CClip pClip = (CClip)pDetail;

            try
            {
                // Half the clip's angle in degrees. Example: length 4 on radius 12 gives 0.1667
                // rad ≈ 9.55°.
                float eachHalfAngle = pClip.m_fCircLength / 2.0f / bpRadius;
                eachHalfAngle = eachHalfAngle * 180.0f / 3.14159f;

                IPoint bp_center = new IPoint();
                IPoint tp_center = new IPoint();

                // Points 0–3 lie on the +half-angle side and 4–7 on the −half-angle side. Within
                // each side, the points are bottom inner, bottom outer, top inner and top outer.
                IPoint[] ip_rbs_point = new IPoint[8];
                int i = 0;
                for (i = 0; i < 8; i++) ip_rbs_point[i] = new IPoint();

                float fFlangeThickness = pClip.m_fClipThickness;

                // Block pad: the height and half-angle come from the pad dimensions, and the
                // radial depth is the pad thickness only.
                if (pClip.m_bDrawingPadAsBlock == true)
                {
                    bp_center.Set(0.0, bpHeight, 0.0);
                    tp_center.Set(0.0, bpHeight + pClip.m_fLongLengthPad, 0.0);
                    eachHalfAngle = pClip.m_fCircLengthPad / 2.0f / bpRadius;
                    eachHalfAngle = eachHalfAngle * 180.0f / 3.14159f;

                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[0], bp_center, bpRadius, 1, angle + eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[1], bp_center, bpRadius + pClip.m_fPadThickness, 1, angle + eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[2], tp_center, tpRadius, 1, angle + eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[3], tp_center, tpRadius + pClip.m_fPadThickness, 1, angle + eachHalfAngle);

                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[4], bp_center, bpRadius, 1, angle - eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[5], bp_center, bpRadius + pClip.m_fPadThickness, 1, angle - eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[6], tp_center, tpRadius, 1, angle - eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[7], tp_center, tpRadius + pClip.m_fPadThickness, 1, angle - eachHalfAngle);
                }
                else if (pClip.m_bDrawingVerticalPlates == true)
                {
                    // Vertical plate: the pad's height and thickness, and an angular width of
                    // 0.001°, giving a thin radial plate at angle.
                    bp_center.Set(0.0, bpHeight, 0.0);
                    tp_center.Set(0.0, bpHeight + pClip.m_fLongLengthPad, 0.0);

                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[0], bp_center, bpRadius, 1, angle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[1], bp_center, bpRadius + pClip.m_fPadThickness, 1, angle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[2], tp_center, tpRadius, 1, angle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[3], tp_center, tpRadius + pClip.m_fPadThickness, 1, angle);

                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[4], bp_center, bpRadius, 1, angle + 0.001f);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[5], bp_center, bpRadius + pClip.m_fPadThickness, 1, angle + 0.001f);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[6], tp_center, tpRadius, 1, angle + 0.001f);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[7], tp_center, tpRadius + pClip.m_fPadThickness, 1, angle + 0.001f);
                }
                else
                {
                    // Default clip: the height is m_fLongLength and the radial depth is pad
                    // thickness plus clip thickness, so the clip reaches past the pad.
                    bp_center.Set(0.0, bpHeight, 0.0);
                    tp_center.Set(0.0, bpHeight + pClip.m_fLongLength, 0.0);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[0], bp_center, bpRadius, 1, angle + eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[1], bp_center, bpRadius + pClip.m_fPadThickness + fFlangeThickness, 1, angle + eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[2], tp_center, tpRadius, 1, angle + eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[3], tp_center, tpRadius + pClip.m_fPadThickness + fFlangeThickness, 1, angle + eachHalfAngle);

                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[4], bp_center, bpRadius, 1, angle - eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[5], bp_center, bpRadius + pClip.m_fPadThickness + fFlangeThickness, 1, angle - eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[6], tp_center, tpRadius, 1, angle - eachHalfAngle);
                    IGlobalRenderer.GeneratePointOnCircle(ref ip_rbs_point[7], tp_center, tpRadius + pClip.m_fPadThickness + fFlangeThickness, 1, angle - eachHalfAngle);
                }

                //Draw Lower Parts

                // set a reference to the inventor application
                Application m_inventorApplication = IGlobalRenderer.GetApplication();
                PartComponentDefinition cmpDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                // get the transient geometry object        
                TransientGeometry tg = m_inventorApplication.TransientGeometry;

                TransientObjects transObjects = IGlobalRenderer.GetApplication().TransientObjects;
                ObjectCollection oCollection = transObjects.CreateObjectCollection(System.Reflection.Missing.Value);

                // heres are some variables that will be used.
                WorkPlane lowerWorkPlane;
                PlanarSketch lowerSketch;
                SketchPoint[] ip_sketchPoints = new SketchPoint[4];

                // The sketch plane is offset from the second work plane by the bottom points' Y.
                // In Inventor's default order that is the XZ origin plane, which the Y-based
                // offset fits.
                lowerWorkPlane = cmpDef.WorkPlanes.AddByPlaneAndOffset((WorkPlane)cmpDef.WorkPlanes[2], (center.Y + ip_rbs_point[0].Y) * IGlobalRenderer.InchtoCmMultiplier, true);
                lowerSketch = cmpDef.Sketches.Add(lowerWorkPlane, false);

                // starting at the top going counterclockwise
                ip_sketchPoints[0] = lowerSketch.SketchPoints.Add(tg.CreatePoint2d(-(center.X + ip_rbs_point[0].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + ip_rbs_point[0].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                // Only the four bottom points 0, 1, 5 and 4 are sketched, in an order that forms a
                // closed loop. The model X is negated for the sketch's 2D X, and the model Z is
                // used for its Y.
                ip_sketchPoints[1] = lowerSketch.SketchPoints.Add(tg.CreatePoint2d(-(center.X + ip_rbs_point[1].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + ip_rbs_point[1].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                ip_sketchPoints[2] = lowerSketch.SketchPoints.Add(tg.CreatePoint2d(-(center.X + ip_rbs_point[5].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + ip_rbs_point[5].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                ip_sketchPoints[3] = lowerSketch.SketchPoints.Add(tg.CreatePoint2d(-(center.X + ip_rbs_point[4].X) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + ip_rbs_point[4].Z) * IGlobalRenderer.InchtoCmMultiplier), true);

                // lets sketch a rectangle by adding some lines
                lowerSketch.SketchLines.AddByTwoPoints(ip_sketchPoints[0], ip_sketchPoints[1]);
                // The straight lines turn the wedge's arc sides into chords, so the section is a
                // quadrilateral and not a true annular sector.
                lowerSketch.SketchLines.AddByTwoPoints(ip_sketchPoints[1], ip_sketchPoints[2]);
                lowerSketch.SketchLines.AddByTwoPoints(ip_sketchPoints[2], ip_sketchPoints[3]);
                lowerSketch.SketchLines.AddByTwoPoints(ip_sketchPoints[3], ip_sketchPoints[0]);
                //Make an extrusion
                Profile lowerProfile = lowerSketch.Profiles.AddForSolid(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                // The profile is extruded as a new body in the positive direction by tp_center.Y −
                // bp_center.Y, which is either m_fLongLengthPad or m_fLongLength.
                PartFeatures cmpFeatures = cmpDef.Features;
                ExtrudeFeatures extrudFeatures = cmpFeatures.ExtrudeFeatures;

                // Create a definition
                ExtrudeDefinition extrudeDef = extrudFeatures.CreateExtrudeDefinition(lowerProfile, PartFeatureOperationEnum.kNewBodyOperation);
                // Create distance
                extrudeDef.SetDistanceExtent((tp_center.Y - bp_center.Y) * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
                // Create the extrusion feature
                ExtrudeFeature lewyrFeature = extrudFeatures.Add(extrudeDef);

                // The render style is applied to the last feature, which is the extrusion just
                // added.
                System.Drawing.Color color = IGlobalRenderer.GetRegistrySetting().ClipColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Clip");
                PartFeature oPartFeature = oPartDoc.ComponentDefinition.Features[(int)(oPartDoc.ComponentDefinition.Features.Count)];
                oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                // The collection holds the extrusion's first body; Draw3D copies it into its own
                // collection.
                oCollection.Add(lewyrFeature.SurfaceBodies[1]);
                return oCollection;
            }
            catch
            {
                // Rethrows with the original stack trace, so the error reaches Draw3D's catch,
                // which logs it.
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Moves BodyCollection with one move feature that reproduces Draw3D's final placement for
        /// the same parent and clip, and returns that feature's bodies. In Draw3D it is called only
        /// for circular clips, to place the sphere before it is intersected with the parent's outer
        /// body.
        /// </summary>
        public ObjectCollection PlacePad(PartDocument oPartDoc, Point center,
            ObjectCollection BodyCollection, Element pParent, CDetail pDetail, CInput pDoc, WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            CClip pClip = (CClip)pDetail;
            PartComponentDefinition m_CompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            float fVerticalOffset = 0.0f;
            float fTiltAngle = 0.0f;
            // The same starting values that Draw3D restores before its own placement, so both
            // moves stay in step.
            float fDistance = pDetail.m_fDistance;
            float fLipOutDistance = 0.0f;
            float fContourLength = pDetail.m_fDistance * 12.0f;
            float fRotateAngle = Global.ConvertLayoutAngle(pClip.m_fLayoutAngle, 0, pDoc);

            float fRotate_BC_Angle = 0;
            float fFlangeRadius = 0.0f;
            float fArcRadius = 0.0f;
            float fSideOffset = 0.0f;
            float fTorusSphereHeight = 0.0f;
            float fMainBodyRadius, fNeckRadius;
            float fHeadFactor = 2.0f;

            // These radii are derived exactly as in Draw3D. A change to the formulas there needs
            // the same change here, or the sphere pad and the clip will land in different places.
            fNeckRadius = 0.5f * pParent.GetOutsideDiameter(0f);
            fMainBodyRadius = 0.5f * pParent.GetInsideDiameter(0f);

            if (pParent.type() == PIPE || pParent.type() == CONICAL_REDUCER)
            {
                if (pParent.m_bOD == true)
                {
                    fFlangeRadius = pParent.m_fInsideDiameter;
                }
                else
                {
                    fFlangeRadius = pParent.m_fInsideDiameter + 2 * pParent.m_fFinishedThkness;
                }
                fFlangeRadius = fFlangeRadius / 2.0f;

                if (pParent.type() == CONICAL_REDUCER)
                {
                    //Reduset Radius value
                    fArcRadius = fFlangeRadius + pParent.m_fFinishedThkness;

                    fLipOutDistance = fArcRadius;
                }
            }
            else if (pParent.type() == TORISPHERE)
            {
                // Same arc radius and lip-out as Draw3D's torisphere branch; the 0.35 side offset
                // also matches.
                fHeadFactor = (float)((CToriSphere)pParent).m_headFactor;

                fTorusSphereHeight = (0.16f + 0.31f * fHeadFactor + 0.03f * fHeadFactor * fHeadFactor);

                fArcRadius = fTorusSphereHeight * 2 * fNeckRadius;
                fLipOutDistance = fNeckRadius / fHeadFactor;
                fSideOffset = 0.35f;
            }
            else
            {
                // As in Draw3D, any other parent type is cast to CEllipse. The cast is not inside
                // a try here, so a failure propagates to Draw3D's catch.
                fHeadFactor = ((CEllipse)pParent).m_fHeadFactor;
                fTorusSphereHeight = (0.16f + 0.31f * fHeadFactor + 0.03f * fHeadFactor * fHeadFactor);
                fArcRadius = fTorusSphereHeight * 2 * fNeckRadius;
                fLipOutDistance = fNeckRadius / fHeadFactor;
            }

            // A single definition collects all the operations below and is added as one move
            // feature at the end.
            MoveDefinition oMyMoveDefinition = m_CompDef.Features.MoveFeatures.CreateMoveDefinition(BodyCollection);

            // For a pipe only the circular-clip moves are reproduced; a non-circular pipe clip
            // adds no operation to the definition.
            if (pParent.type() == PIPE)
            {
                if (pClip.m_bCircularClip == true)
                {
                    if (pParent.m_nOrientation == PARALLEL_TO_LINE_A || pParent.m_nOrientation == PARALLEL_TO_LINE_B)
                    {
                        oMyMoveDefinition.AddFreeDrag(0.0f, fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(fRotateAngle));
                    }
                    else
                    {
                        oMyMoveDefinition.AddFreeDrag(fDistance * 12.0f * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                        oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(fRotateAngle));
                    }
                }
            }
            else
            {
                // Same contour length and tilt as in Draw3D; the same square-root condition on
                // fDistance and fArcRadius applies.
                fContourLength = pParent.m_fDistance * 12.0f + (float)Math.Sqrt(fArcRadius * fArcRadius - fDistance * fDistance);
                if (fContourLength != 0)
                {
                    fTiltAngle = (float)Math.Atan(Math.Abs(fDistance / fContourLength)) * 57.295f;
                }

                fVerticalOffset = fArcRadius - fLipOutDistance;
                if (pParent.m_nOrientation == PARALLEL_TO_LINE_A)
                {
                    oMyMoveDefinition.AddFreeDrag(-fArcRadius * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(90));
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(fTiltAngle));
                    oMyMoveDefinition.AddFreeDrag(0.0f, -fVerticalOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                    oMyMoveDefinition.AddFreeDrag(0.0f, fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                    oMyMoveDefinition.AddFreeDrag(0.0f, -fSideOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f);

                    fRotate_BC_Angle = fRotateAngle + 180.0f;
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(fRotate_BC_Angle));
                    oMyMoveDefinition.AddFreeDrag(-fDistance * IGlobalRenderer.cosd(fRotate_BC_Angle) * IGlobalRenderer.InchtoCmMultiplier, 0.0f, fDistance * IGlobalRenderer.sind(fRotate_BC_Angle) * IGlobalRenderer.InchtoCmMultiplier);
                }
                else if (pParent.m_nOrientation == PARALLEL_TO_LINE_B)
                {
                    oMyMoveDefinition.AddFreeDrag(-fArcRadius * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(-90));
                    oMyMoveDefinition.AddFreeDrag(0.0f, pParent.m_fDistance * 12.0f * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, -Global.DegreeToRadian(fTiltAngle));
                    oMyMoveDefinition.AddFreeDrag(0.0f, fVerticalOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                    oMyMoveDefinition.AddFreeDrag(0.0f, -fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                    oMyMoveDefinition.AddFreeDrag(0.0f, fSideOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                    fRotate_BC_Angle = fRotateAngle + 180.0f;
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(fRotate_BC_Angle));
                    oMyMoveDefinition.AddFreeDrag(-fDistance * IGlobalRenderer.cosd(fRotate_BC_Angle) * IGlobalRenderer.InchtoCmMultiplier, 0.0f, fDistance * IGlobalRenderer.sind(fRotate_BC_Angle) * IGlobalRenderer.InchtoCmMultiplier);
                }
                else if (pParent.m_nOrientation == PARALLEL_TO_RUN_D)
                {
                    oMyMoveDefinition.AddFreeDrag(-fArcRadius * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);

                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(180));
                    oMyMoveDefinition.AddFreeDrag(pParent.m_fDistance * 12.0f * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, -Global.DegreeToRadian(fTiltAngle));
                    oMyMoveDefinition.AddFreeDrag(fVerticalOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                    oMyMoveDefinition.AddFreeDrag(-fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                    oMyMoveDefinition.AddFreeDrag(fSideOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                    oMyMoveDefinition.AddFreeDrag(0.0, fDistance * IGlobalRenderer.InchtoCmMultiplier, 0.0);
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(fRotateAngle));
                }
                else if (pParent.m_nOrientation == PARALLEL_TO_RUN_U)
                {
                    oMyMoveDefinition.AddFreeDrag(-fArcRadius * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisZ, true, Global.DegreeToRadian(fTiltAngle));
                    oMyMoveDefinition.AddFreeDrag(-fVerticalOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                    oMyMoveDefinition.AddFreeDrag(fContourLength * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                    oMyMoveDefinition.AddFreeDrag(-fSideOffset * IGlobalRenderer.InchtoCmMultiplier, 0.0f, 0.0f);
                    oMyMoveDefinition.AddFreeDrag(0.0f, fDistance * IGlobalRenderer.InchtoCmMultiplier, 0.0f);
                    oMyMoveDefinition.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(fRotateAngle));
                }
            }

            // The feature is added even when no operation was queued.
            MoveFeature oMyMoveFeature = m_CompDef.Features.MoveFeatures.Add(oMyMoveDefinition);
            TransientObjects transObjects = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection PlacePadBodyCollection = transObjects.CreateObjectCollection(System.Reflection.Missing.Value);

            // Inventor collections are 1-based, hence the loop runs from 1 through Count.
            for (int i = 1; i <= oMyMoveFeature.SurfaceBodies.Count; i++) PlacePadBodyCollection.Add(oMyMoveFeature.SurfaceBodies[i]);

            return PlacePadBodyCollection;
        }
        #endregion
    }
}
