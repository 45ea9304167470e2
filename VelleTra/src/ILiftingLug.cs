/*
 * Builds the 3D solids of a lifting-lug detail in an Inventor part document: lug plates with cut
 * holes and, when the detail has a pad, pads under them. Draw3D reads the dimensions from the
 * CLiftingLug detail and picks one of two layouts. Parent orientation 3 or 4 gives two upright
 * lugs at the two rig distances; any other orientation gives a mirrored pair of flat lugs on
 * either side of the parent. Each body is sketched and extruded by CreatePerpendicularLiftingLug,
 * CreateFlatLiftingLug or CreateFlatPad, and holes are cut by subtracting transient cylinders from
 * copies of those extrusions, whose originals are then hidden. Draw3D writes m_bFlat on the shared
 * detail before any pad is made, because CreateFlatPad chooses its shape from that flag.
 */
using System;
using System.Reflection;
using Inventor;
using GalveVio;

namespace VelleTra
{
    /// <summary>
    /// Implements IDetail for lifting lugs and declares no fields, so each call works only from its
    /// arguments and the application that IGlobalRenderer returns.
    /// </summary>
    public class ILiftingLug : IDetail
    {
        public ILiftingLug(){}
        ~ILiftingLug(){}

        /// <summary>
        /// Draws the lug pair into oPartDoc around center and returns null on every path, including
        /// after a logged failure, so the created solids exist only in the part document. pDetail
        /// must be a CLiftingLug; the cast runs before the try block, so a failed cast is thrown,
        /// not logged.
        /// </summary>
        public ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail)
        {
            CLiftingLug pLugDetail = (CLiftingLug)pDetail;

            // Design data supplies the two rig distances used by the upright-lug branch; like the
            // cast above, this call is outside the try.
            CDesignData pDesignData = pDoc.GetDesignData();

            try
            {
                Inventor.Application oApp = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition( oPartDoc);
                TransientBRep oBrep = oApp.TransientBRep;
                TransientObjects oTransObjs = (TransientObjects)IGlobalRenderer.GetApplication().TransientObjects;
                // objCol gathers the bodies that the optional rotation at the end moves; only the
                // flat branch adds to it.
                ObjectCollection objCol = (ObjectCollection)oTransObjs.CreateObjectCollection(Missing.Value);

                Point oHolePt = null, oHolePt1 = null;

                SurfaceBody oSurface = null;
                SurfaceBody oSurface1 = null;
                SurfaceBody oPad = null;

                // Reset before branching: CreateFlatPad reads m_bFlat, so the upright branch must
                // see false, and the flat branch sets it true before making its pads.
                pLugDetail.m_bFlat = false;

                float fContactOffset;
                float fContactOffset1;
                float fRigPlateOffset1;

                float fPadThicknessOffset = 0.0f;

                float fParentRadius = 0.0f;
                // Scaled by 12, so an m_fDistance of 10 gives 120; this X is passed to
                // GetDiameterofParentAtLug, whose first result is halved and added to the pad
                // offset to give fContactOffset1, the Y at which the pad or lug base sits.
                fContactOffset = pDetail.m_fDistance * 12;//Horizontal distance from design centre
                //Vertical distance of the parent pipe at the horz location of lug attachment
                pLugDetail.GetDiameterofParentAtLug(pDoc, fContactOffset, ref fParentRadius, ref fPadThicknessOffset);

                //Contact Point Parent surface at lug location
                fContactOffset1 = 0.5f * fParentRadius + fPadThicknessOffset;

                // Stays zero and is passed as z to every builder, which centres the upright lugs
                // and the block pads on center.Z.
                fRigPlateOffset1 = 0.0f;

                IPoint oPt = new IPoint();

                // The lug colour comes from the registry settings; the one render style made from
                // it overrides every pad and lug feature created below.
                System.Drawing.Color cColor = IGlobalRenderer.GetRegistrySetting().LiftingLugColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, cColor.R, cColor.G, cColor.B, "Lifting Lug");
                PartFeature oPartFeature = null;

                // Orientations 3 and 4 get two upright lugs in the XY plane, at the smaller and
                // the larger rig distance; every other orientation gets the flat pair.
                if (pParent.m_nOrientation == 3 || pParent.m_nOrientation == 4)
                {
                    // Left lug X: the smaller rig distance scaled by 12, made relative to center.X
                    // because the builders add center back. E.g. rig distances 20 and 5 with
                    // center.X 30 give 5 × 12 − 30 = 30, so the lug lands at model X 60.
                    fContactOffset = (float)(Math.Min(pDesignData.m_fRigDistance1, pDesignData.m_fRigDistance2) * 12.0f - center.X);

                    oPt.X = fContactOffset;
                    // Hole height is the lug base (fContactOffset1, derived at m_fDistance × 12)
                    // plus the pad thickness when a pad is present plus m_fHeightToHole.
                    oPt.Y = fContactOffset1 + (pLugDetail.m_bPadPresent ? pLugDetail.m_fPadThickness : 0.0f) + pLugDetail.m_fHeightToHole;
                    // The cylinder runs from 0.01 beyond one lug face to 0.01 beyond the other, so
                    // the subtraction opens both faces of a lug centred on Z 0.
                    oPt.Z = 0.5f * pLugDetail.m_fLugThickness + 0.01f;
                    oPt.Z = 0.5f * pLugDetail.m_fLugThickness + 0.01f;

                    // Coordinates are multiplied by InchtoCmMultiplier because Inventor's
                    // transient geometry works in centimetres.
                    oHolePt = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                 (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                 (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                    oPt.Z = -0.5f * pLugDetail.m_fLugThickness - 0.01f;

                    oHolePt1 = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                         (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                         (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                    // Equal major, minor and top radii make a straight circular cylinder of
                    // diameter m_fHoleDiameter; it stays transient and is only used as a cutting
                    // tool.
                    SurfaceBody opening = oApp.TransientBRep.CreateSolidCylinderCone(oHolePt, oHolePt1, 0.5f * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                                                     0.5f * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                                                     0.5f * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                                                     Missing.Value);

                    // right hole
                    oPt.X = (float)(Math.Max(pDesignData.m_fRigDistance1, pDesignData.m_fRigDistance2) * 12.0f - center.X);
                    // The right lug may meet the parent at a different size, so the parent lookup
                    // is repeated at its X, overwriting fParentRadius and fPadThicknessOffset.
                    pLugDetail.GetDiameterofParentAtLug(pDoc, (float)oPt.X, ref fParentRadius, ref fPadThicknessOffset);
                    // Same height rule as the left hole, rebuilt from the values just looked up at
                    // the right lug's X.
                    oPt.Y = 0.5f * fParentRadius + (pLugDetail.m_bPadPresent ? pLugDetail.m_fPadThickness : 0.0f) + pLugDetail.m_fHeightToHole + fPadThicknessOffset;
                    oPt.Z = 0.5f * pLugDetail.m_fLugThickness + 0.01f;

                    oHolePt = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                    oPt.Z = -0.5f * pLugDetail.m_fLugThickness - 0.01f;

                    oHolePt1 = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                        (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                        (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                    // opening1 is held until the right lug exists and is subtracted from it
                    // further down.
                    SurfaceBody opening1 = oApp.TransientBRep.CreateSolidCylinderCone(oHolePt, oHolePt1, 0.5f * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                                                      0.5f * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                                                       0.5f * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                                                      Missing.Value);

                    if (pLugDetail.m_bPadPresent)
                    {
                        // With m_bFlat false, CreateFlatPad builds a block centred on
                        // fContactOffset whose top sits at fContactOffset1 + m_fPadThickness, the
                        // Y where the lug base is placed below.
                        CreateFlatPad(oPartDoc, center, pParent, pDetail, fContactOffset, fContactOffset1, fRigPlateOffset1);
                        // Features[Count] is the feature the previous call just added; this lookup
                        // must stay directly after that call, or the style lands on another
                        // feature.
                        oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                    }
                    else
                    {
                        // Zeroing the thickness on the shared detail lets the lug Y below add
                        // m_fPadThickness without a check; the detail keeps this zero after Draw3D
                        // returns.
                        pLugDetail.m_fPadThickness = 0.0f;
                    }

                    // surface with hole
                    oSurface = CreatePerpendicularLiftingLug(oPartDoc, center, pParent, pDetail, fContactOffset, fContactOffset1 + pLugDetail.m_fPadThickness ,fRigPlateOffset1);
                    // The extruded body is copied into a transient body so TransientBRep can
                    // subtract the hole; the result becomes a separate solid and the original
                    // extrusion is hidden, not deleted.
                    SurfaceBody oLugSurface = oBrep.Copy(oSurface);
                    oBrep.DoBoolean(oLugSurface, opening, BooleanTypeEnum.kBooleanTypeDifference);

                    // CreateSolid adds the holed body to the part as a new feature, which the next
                    // line then picks up as the last one.
                    IGlobalRenderer.CreateSolid(oPartDoc, oLugSurface);
                    oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                    oSurface.Visible = false;

                    // fContactOffset is reused for the right lug's X, taken from the larger rig
                    // distance.
                    fContactOffset = (float)(Math.Max(pDesignData.m_fRigDistance1, pDesignData.m_fRigDistance2) * 12.0f - center.X);

                    // fContactOffset1 receives the parent value here and is halved on the next
                    // line, the same rule that gave the right hole its Y.
                    pLugDetail.GetDiameterofParentAtLug(pDoc, fContactOffset, ref fContactOffset1, ref fPadThicknessOffset);

                    fContactOffset1 = 0.5f * fContactOffset1 + fPadThicknessOffset;

                    if (pLugDetail.m_bPadPresent)
                    {
                        CreateFlatPad(oPartDoc, center, pParent, pDetail, fContactOffset, fContactOffset1, fRigPlateOffset1);
                        oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                    }

                    // The right lug base again sits on top of its pad, or on the parent line when
                    // m_fPadThickness has been zeroed.
                    oSurface1 = CreatePerpendicularLiftingLug(oPartDoc, center, pParent, pDetail, fContactOffset, fContactOffset1 + pLugDetail.m_fPadThickness, fRigPlateOffset1);

                    SurfaceBody oLugSurface1 = oBrep.Copy(oSurface1);
                    oBrep.DoBoolean(oLugSurface1, opening1, BooleanTypeEnum.kBooleanTypeDifference);
                    IGlobalRenderer.CreateSolid(oPartDoc, oLugSurface1);
                    oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                    oSurface1.Visible = false;

                }
                else
                {
                    // Set before CreateFlatPad is called so it builds a plate beside the lug
                    // instead of a block under it.
                    pLugDetail.m_bFlat = true;

                    // fContactOffset becomes the X from center to the inner face of the +X lug:
                    // half of m_fInsideDiameter, plus m_fFinishedThkness when m_bOD is false, plus
                    // the pad thickness when a pad is present. E.g. diameter 48, m_bOD false,
                    // thickness 0.5, pad 0.5 give 24 + 0.5 + 0.5 = 25.
                    if (pParent.m_bOD)
                        fContactOffset = 0.5f * pParent.m_fInsideDiameter;
                    else
                        fContactOffset = 0.5f * pParent.m_fInsideDiameter + pParent.m_fFinishedThkness;
                    if (pLugDetail.m_bPadPresent)
                        fContactOffset = fContactOffset + pLugDetail.m_fPadThickness;

                    // Lug base Y, placed so the weld length m_fWeldLengthWL is centred on
                    // m_fDistance × 12; e.g. 120 with a weld length of 6 gives 117.
                    fContactOffset1 = pDetail.m_fDistance * 12 - 0.5f * pLugDetail.m_fWeldLengthWL;

                    // +X lug: profile on a YZ plane at X fContactOffset, extruded outward by
                    // m_fLugThickness.
                    oSurface = CreateFlatLiftingLug(oPartDoc, center, pParent, pDetail, fContactOffset, fContactOffset1, fRigPlateOffset1);
                    if (pLugDetail.m_bPadPresent)
                    {
                        // The pad sits one pad thickness inside the lug (24.5 in the example,
                        // extruded out to 25, the lug face) and starts 2 × m_fFilletWeldThickness
                        // below the lug base; pads go into objCol so they rotate with the lugs.
                        oPad = CreateFlatPad(oPartDoc, center, pParent, pDetail, fContactOffset - pLugDetail.m_fPadThickness, fContactOffset1 - 2.0f * pLugDetail.m_fFilletWeldThickness, fRigPlateOffset1);
                        objCol.Add(oPad);

                        oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                    }

                    // Negating mirrors the second lug to −X; with a negative x,
                    // CreateFlatLiftingLug and CreateFlatPad extrude toward −X.
                    fContactOffset = -fContactOffset;
                    oSurface1 = CreateFlatLiftingLug(oPartDoc, center, pParent, pDetail, fContactOffset, fContactOffset1, fRigPlateOffset1);
                    if (pLugDetail.m_bPadPresent)
                    {
                        // Adding the pad thickness gives −24.5 in the example, so this pad again
                        // sits between the parent and the −X lug.
                        oPad = CreateFlatPad(oPartDoc, center, pParent, pDetail, fContactOffset + pLugDetail.m_fPadThickness, fContactOffset1 - 2.0f * pLugDetail.m_fFilletWeldThickness, fRigPlateOffset1);
                        objCol.Add(oPad);

                        oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                    }

					      //Creation of cylinder for creating hole
					      //right side hole
					      #region Hole 1
					      oPt.Y = fContactOffset1 + pLugDetail.m_fHeightToHole;
					      // Math.Abs keeps this hole on the +X lug even though fContactOffset is
					      // now negative; the X span covers the lug thickness with 0.01 of
					      // overshoot at each end.
					      oPt.X =  (float)Math.Abs(fContactOffset) - 0.01f;

					      oHolePt = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
														  (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
														  (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

					      oPt.X = (float)Math.Abs(fContactOffset) + pLugDetail.m_fLugThickness + 0.01f;

					      oHolePt1 = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
														  (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
														  (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

					      // Main hole radius is half of m_fHoleDiameter, with the cylinder axis
					      // along X through the flat plate.
					      SurfaceBody opening = oApp.TransientBRep.CreateSolidCylinderCone(oHolePt, oHolePt1, 0.5d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
															   0.5d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
															   0.5d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
															   Missing.Value);
                    // The hole is cut into a transient copy, and oLugSurface stays transient until
                    // the second, smaller hole has also been cut.
                    SurfaceBody oLugSurface = oBrep.Copy(oSurface);
                    oBrep.DoBoolean(oLugSurface, opening, BooleanTypeEnum.kBooleanTypeDifference);
                    // Hiding the source extrusion leaves only the holed copy visible once it is
                    // made into a solid.
                    oSurface.Visible = false;

					      //left side hole
					      oPt.X = -(float)Math.Abs(fContactOffset) + 0.01f;

					      // Mirror of the first hole for the −X lug: X runs from 0.01 inside its
					      // inner face to 0.01 beyond its outer face.
					      oHolePt = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
														  (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
														  (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

					      oPt.X = -(float)Math.Abs(fContactOffset) - pLugDetail.m_fLugThickness - 0.01f;

					      oHolePt1 = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
														  (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
														  (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

					      // opening is reassigned for the −X lug; the +X cylinder has already been
					      // used.
					      opening = oApp.TransientBRep.CreateSolidCylinderCone(oHolePt, oHolePt1, 0.5d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
															   0.5d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
															   0.5d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
															   Missing.Value);
                    // The −X lug gets its own transient copy, which is kept open for its second
                    // hole.
                    SurfaceBody oLugSurface1 = oBrep.Copy(oSurface1);
                    oBrep.DoBoolean(oLugSurface1, opening, BooleanTypeEnum.kBooleanTypeDifference);
                    oSurface1.Visible = false;
                    #endregion Hole 1

                    //right side hole
                    fContactOffset1 = pDetail.m_fDistance * 12.0f;
                    // The second, smaller hole sits at Y = m_fDistance × 12, the middle of the
                    // weld length (120 in the example, 3 above the lug base at 117).
                    oPt.Y = pDetail.m_fDistance * 12.0f;
                    // Points run from the outer face to the inner one, the reverse of the first
                    // hole; this only flips the cylinder's axis.
                    oPt.X = (float)Math.Abs(fContactOffset) + pLugDetail.m_fLugThickness + 0.01f;

                    oHolePt = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                    oPt.X = (float)Math.Abs(fContactOffset) - 0.01f;

                    oHolePt1 = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                        (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                        (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                    // Radius is 0.125 × m_fHoleDiameter, a quarter of the main hole's radius.
                    opening = oApp.TransientBRep.CreateSolidCylinderCone(oHolePt, oHolePt1, 0.125d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                             0.125d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                             0.125d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                             Missing.Value);

                    // Subtracted from the same oLugSurface, so the +X lug holds both holes before
                    // it becomes a solid.
                    oBrep.DoBoolean(oLugSurface, opening, BooleanTypeEnum.kBooleanTypeDifference);

                    // Every body of the new base feature goes into objCol (Inventor collections
                    // start at 1) so the rotation below moves the lugs along with the pads.
                    var nonParamBaseFeature = IGlobalRenderer.CreateSolid(oPartDoc, oLugSurface);
                    for (int i = 1; i <= nonParamBaseFeature.SurfaceBodies.Count; i++)
                    { objCol.Add(nonParamBaseFeature.SurfaceBodies[i]); }
                    oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                    // Same small hole mirrored to the −X lug, again spanning its thickness with
                    // 0.01 overshoot.
                    oPt.X = -(float)Math.Abs(fContactOffset) - pLugDetail.m_fLugThickness - 0.01f;
                    oHolePt = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                    oPt.X = -(float)Math.Abs(fContactOffset) + 0.01f;

                    oHolePt1 = oApp.TransientGeometry.CreatePoint((center.X + oPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                                        (center.Y + oPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                        (center.Z + oPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                    opening = oApp.TransientBRep.CreateSolidCylinderCone(oHolePt, oHolePt1, 0.125d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                          0.125d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                          0.125d * pLugDetail.m_fHoleDiameter * IGlobalRenderer.InchtoCmMultiplier,
                                                          Missing.Value);

                    // Cuts the small hole into the −X lug copy, which already has its main hole.
                    oBrep.DoBoolean(oLugSurface1, opening, BooleanTypeEnum.kBooleanTypeDifference);

                    // The finished −X lug is added as a solid and its bodies join objCol like
                    // those of the +X lug.
                    nonParamBaseFeature = IGlobalRenderer.CreateSolid(oPartDoc, oLugSurface1);
                    for(int i = 1; i <= nonParamBaseFeature.SurfaceBodies.Count; i++)
                    { objCol.Add(nonParamBaseFeature.SurfaceBodies[i]); }
                    oPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                }

                //Rotate 3D view CCW to Y increases to bottom (in degrees)
                TransientGeometry transGeom = oApp.TransientGeometry;
                //Here we create rotation in current Working view
                WorkPlane oWorkPlane = (WorkPlane)oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[3], center.Z * IGlobalRenderer.InchtoCmMultiplier, true);
                PlanarSketch oPlanarSketch = oPartCompDef.Sketches.Add(oWorkPlane, false);
                SketchPoint oCenterPoint = oPlanarSketch.SketchPoints.Add(transGeom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                    center.Y * IGlobalRenderer.InchtoCmMultiplier), true);

                // A second point one unit above center in Y makes a line, and so a work axis,
                // parallel to Y through the centre.
                SketchPoint o1Point = oPlanarSketch.SketchPoints.Add(transGeom.CreatePoint2d(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                   (center.Y + 1) * IGlobalRenderer.InchtoCmMultiplier), true);

                SketchLine oSketchLine = oPlanarSketch.SketchLines.AddByTwoPoints(oCenterPoint, o1Point);
                WorkAxis oWorkAxis = oPartCompDef.WorkAxes.AddByLine(oSketchLine, true);

                // The sketch is only a construction aid for the axis and is hidden.
                oPlanarSketch.Visible = false;
                // Only vertical layouts rotate: objCol is turned about the Y-parallel axis by
                // m_fLayoutAngle, mapped by Global.ConvertLayoutAngle for this document and then
                // converted from degrees to radians.
                if (pDoc.m_bVertical)
                {
                    MoveDefinition oMoveDef = (MoveDefinition)oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(objCol);
                    oMoveDef.AddRotateAboutAxis(oWorkAxis, true, Global.DegreeToRadian(Global.ConvertLayoutAngle(pLugDetail.m_fLayoutAngle, 0, pDoc)));
                    MoveFeature oMoveFeature = (MoveFeature)oPartCompDef.Features.MoveFeatures.Add(oMoveDef);
                }
            }
            catch
            {
                // Any failure inside the try, Inventor API errors included, is logged against the
                // parent and the detail id and then swallowed; features created before the failure
                // stay in the document.
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Lifting Lug", pDetail.m_strDetailID);
            }

            return null;
        }

        /// <summary>
        /// Extrudes one flat lug plate whose outline lies in a YZ plane at X = x (relative to
        /// center) and returns the extrusion's first body. The outline starts at base y with width
        /// m_fContactWidth, runs straight up for m_fWeldLengthWL, and narrows to ±m_fArcRadius at y
        /// + m_fHeightToHole. It then closes over the top through points at 45° steps on a circle
        /// of m_fArcRadius centred at that height, so the top is a polygon, not a true arc.
        /// </summary>
        public SurfaceBody CreateFlatLiftingLug(PartDocument oPartDoc, Point center,Element pParent, CDetail pDetail, float x, float y, float z )
        {
            CLiftingLug pLugDetail = (CLiftingLug)pDetail;

            float centreOffset = pLugDetail.m_fHeightToHole + pLugDetail.m_fArcRadius + y;

            // Points 0–8 outline the face at x and 9–17 repeat it on the far face; only 0–8 are
            // joined, and the extrusion supplies the thickness.
            IPoint[] vPt = new IPoint[18];
            int i = 0;

            for (i = 0; i < 18; i++)
            {
                vPt[i] = new IPoint();
            }

            float sminusd = pLugDetail.m_fHeightToHole - pLugDetail.m_fWeldLengthWL;

            // E.g. y 117, weld length 6, height to hole 8, arc radius 2, contact width 10: point 0
            // is (117, 5), 1 is (123, 5), 2 is (125, 2), 3 is (126.414, 1.414) and 4 is (127, 0),
            // mirrored in Z for points 5–8.
            vPt[0].Set(x, y, 0.5f * pLugDetail.m_fContactWidth);
            vPt[1].Set(x, y + pLugDetail.m_fWeldLengthWL, 0.5f * pLugDetail.m_fContactWidth);
            vPt[2].Set(x, y + (pLugDetail.m_fHeightToHole), 1.0f * pLugDetail.m_fArcRadius);
            vPt[3].Set(x, y + (pLugDetail.m_fHeightToHole) + 0.707f * pLugDetail.m_fArcRadius, 0.707f * pLugDetail.m_fArcRadius);
            vPt[4].Set(x, y + (pLugDetail.m_fHeightToHole) + pLugDetail.m_fArcRadius, 0.0f);
            vPt[5].Set(x, y + (pLugDetail.m_fHeightToHole) + 0.707f * pLugDetail.m_fArcRadius, -0.707f * pLugDetail.m_fArcRadius);
            vPt[6].Set(x, y + (pLugDetail.m_fHeightToHole), -1.0f * pLugDetail.m_fArcRadius);
            vPt[7].Set(x, y + pLugDetail.m_fWeldLengthWL, -0.5f * pLugDetail.m_fContactWidth);
            vPt[8].Set(x, y, -0.5f * pLugDetail.m_fContactWidth);

            // x moves to the far face while keeping its sign, so the extrude-direction test below
            // still follows the lug's side; an x of zero counts as negative.
            if (x > 0)
                x = x + pLugDetail.m_fLugThickness;
            else
                x = x - pLugDetail.m_fLugThickness;

            vPt[10].Set(x, y, 0.5f * pLugDetail.m_fContactWidth);
            vPt[11].Set(x, y + pLugDetail.m_fWeldLengthWL, 0.5f * pLugDetail.m_fContactWidth);
            vPt[12].Set(x, y + (pLugDetail.m_fHeightToHole), 1.0f * pLugDetail.m_fArcRadius);
            vPt[13].Set(x, y + (pLugDetail.m_fHeightToHole) + 0.707f * pLugDetail.m_fArcRadius, 0.707f * pLugDetail.m_fArcRadius);
            vPt[14].Set(x, y + (pLugDetail.m_fHeightToHole) + pLugDetail.m_fArcRadius, 0.0f);
            vPt[15].Set(x, y + (pLugDetail.m_fHeightToHole) + 0.707f * pLugDetail.m_fArcRadius, -0.707f * pLugDetail.m_fArcRadius);
            vPt[16].Set(x, y + (pLugDetail.m_fHeightToHole), -1.0f * pLugDetail.m_fArcRadius);
            vPt[17].Set(x, y + pLugDetail.m_fWeldLengthWL, -0.5f * pLugDetail.m_fContactWidth);
            vPt[9].Set(x, y, -0.5f * pLugDetail.m_fContactWidth);

            Inventor.Application oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry transGeom = oApp.TransientGeometry;
            // WorkPlanes[1] is the origin YZ plane; the offset uses vPt[0].X, the x before the
            // shift, so the sketch lies on the lug's inner face.
            WorkPlane oWorkPlane = (WorkPlane)oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], (center.X + vPt[0].X) * IGlobalRenderer.InchtoCmMultiplier, true);
            PlanarSketch oPlanarSketch = oPartCompDef.Sketches.Add(oWorkPlane, false);

            #region SketchPoints

            SketchPoint[] vSketchPoints = new SketchPoint[18];
            SketchLine[] oSketchLine = new SketchLine[18];
            for (i = 0; i < 18; i++)
            {
                // Model Y and Z are passed as the sketch's 2D coordinates on this plane.
                vSketchPoints[i] = oPlanarSketch.SketchPoints.Add(transGeom.CreatePoint2d((center.Y + vPt[i].Y) * IGlobalRenderer.InchtoCmMultiplier,
                                              (center.Z + vPt[i].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
            }
            #endregion SketchPoints

            #region SketchLine
            // Nine lines close the loop 0 → 8 → 0, the only closed loop in the sketch, which
            // AddForSolid turns into the profile.
            oSketchLine[0] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[0], vSketchPoints[1]);
            oSketchLine[1] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[1], vSketchPoints[2]);
            oSketchLine[2] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[2], vSketchPoints[3]);
            oSketchLine[3] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[3], vSketchPoints[4]);
            oSketchLine[4] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[4], vSketchPoints[5]);
            oSketchLine[5] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[5], vSketchPoints[6]);
            oSketchLine[6] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[6], vSketchPoints[7]);
            oSketchLine[7] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[7], vSketchPoints[8]);
            oSketchLine[8] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[8], vSketchPoints[0]);
            #endregion SketchLine

            Profile oExtrudeProfile = (Profile)oPlanarSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
            PartFeatures oPartFeatures = (PartFeatures)oPartCompDef.Features;
            ExtrudeFeatures oExtrudeFeatures = oPartFeatures.ExtrudeFeatures;
            ExtrudeDefinition oExtrudeDefinition = oExtrudeFeatures.CreateExtrudeDefinition(oExtrudeProfile, PartFeatureOperationEnum.kNewBodyOperation);
            // Extruding toward the sign of x makes the plate grow away from center on both sides
            // of the parent.
            if (x > 0)
                oExtrudeDefinition.SetDistanceExtent(pLugDetail.m_fLugThickness * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
            else
                oExtrudeDefinition.SetDistanceExtent(pLugDetail.m_fLugThickness * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kNegativeExtentDirection);
            ExtrudeFeature oExtrudeFeature = oExtrudeFeatures.Add(oExtrudeDefinition);
            // A new-body extrude holds its body at index 1 of the 1-based SurfaceBodies.
            return oExtrudeFeature.SurfaceBodies[1];
        }

        /// <summary>
        /// Extrudes one upright lug whose outline lies in an XY plane centred on x and returns the
        /// extrusion's first body. The outline keeps the full m_fContactWidth only up to 0.3 ×
        /// m_fHeightToHole, then narrows to ±m_fArcRadius at m_fHeightToHole and closes with the
        /// same 45° polygon top as the flat lug. Thickness is centred on z: the sketch plane sits
        /// half a thickness below z and the extrusion runs in the positive direction.
        /// </summary>
        public SurfaceBody CreatePerpendicularLiftingLug(PartDocument oPartDoc, Point center, Element pParent,
                                                         CDetail pDetail, float x, float y, float z)
        {
            CLiftingLug pLugDetail = (CLiftingLug)pDetail;

            IPoint[] vPt = new IPoint[18];
            int i = 0;

            for (i = 0; i < 18; i++)
            {
                vPt[i] = new IPoint();
            }

            // E.g. a height to hole of 8 gives a straight section of 2.4 above y before the taper.
            float dminuse = 0.3f * pLugDetail.m_fHeightToHole;

            vPt[0].Set(x - 0.5f * pLugDetail.m_fContactWidth, y, z + 0.5f * pLugDetail.m_fLugThickness);
            vPt[1].Set(x - 0.5f * pLugDetail.m_fContactWidth, y + dminuse, z + 0.5f * pLugDetail.m_fLugThickness);
            vPt[2].Set(x - 1.0f * pLugDetail.m_fArcRadius, y + (pLugDetail.m_fHeightToHole), z + 0.5f * pLugDetail.m_fLugThickness);
            vPt[3].Set(x - 0.707f * pLugDetail.m_fArcRadius, y + (pLugDetail.m_fHeightToHole) + 0.707f * pLugDetail.m_fArcRadius, z + 0.5f * pLugDetail.m_fLugThickness);
            vPt[4].Set(x + 0.0f, y + (pLugDetail.m_fHeightToHole) + pLugDetail.m_fArcRadius, z + 0.5f * pLugDetail.m_fLugThickness);
            vPt[5].Set(x + 0.707f * pLugDetail.m_fArcRadius, y + (pLugDetail.m_fHeightToHole) + 0.707f * pLugDetail.m_fArcRadius, z + 0.5f * pLugDetail.m_fLugThickness);
            vPt[6].Set(x + 1.0f * pLugDetail.m_fArcRadius, y + (pLugDetail.m_fHeightToHole), z + 0.5f * pLugDetail.m_fLugThickness);
            vPt[7].Set(x + 0.5f * pLugDetail.m_fContactWidth, y + dminuse, z + 0.5f * pLugDetail.m_fLugThickness);
            vPt[8].Set(x + 0.5f * pLugDetail.m_fContactWidth, y, z + 0.5f * pLugDetail.m_fLugThickness);

            vPt[10].Set(x - 0.5f * pLugDetail.m_fContactWidth, y, z - 0.5f * pLugDetail.m_fLugThickness);
            vPt[11].Set(x - 0.5f * pLugDetail.m_fContactWidth, y + dminuse, z - 0.5f * pLugDetail.m_fLugThickness);
            vPt[12].Set(x - 1.0f * pLugDetail.m_fArcRadius, y + (pLugDetail.m_fHeightToHole), z - 0.5f * pLugDetail.m_fLugThickness);
            vPt[13].Set(x - 0.707f * pLugDetail.m_fArcRadius, y + (pLugDetail.m_fHeightToHole) + 0.707f * pLugDetail.m_fArcRadius, z - 0.5f * pLugDetail.m_fLugThickness);
            vPt[14].Set(x + 0.0f, y + (pLugDetail.m_fHeightToHole) + pLugDetail.m_fArcRadius, z - 0.5f * pLugDetail.m_fLugThickness);
            vPt[15].Set(x + 0.707f * pLugDetail.m_fArcRadius, y + (pLugDetail.m_fHeightToHole) + 0.707f * pLugDetail.m_fArcRadius, z - 0.5f * pLugDetail.m_fLugThickness);
            vPt[16].Set(x + 1.0f * pLugDetail.m_fArcRadius, y + (pLugDetail.m_fHeightToHole), z - 0.5f * pLugDetail.m_fLugThickness);
            vPt[17].Set(x + 0.5f * pLugDetail.m_fContactWidth, y + dminuse, z - 0.5f * pLugDetail.m_fLugThickness);
            vPt[9].Set(x + 0.5f * pLugDetail.m_fContactWidth, y, z - 0.5f * pLugDetail.m_fLugThickness);

            Inventor.Application oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry transGeom = oApp.TransientGeometry;
            // vPt[17].Z is z − 0.5 × m_fLugThickness, so the sketch plane is the lug's back face.
            WorkPlane oWorkPlane = (WorkPlane)oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[3], (center.Z + vPt[17].Z) * IGlobalRenderer.InchtoCmMultiplier, true);
            PlanarSketch oPlanarSketch = oPartCompDef.Sketches.Add(oWorkPlane, false);

            #region SketchPoints

            SketchPoint[] vSketchPoints = new SketchPoint[18];
            SketchLine[] oSketchLine = new SketchLine[18];
            for (i = 0; i < 18; i++)
            {
                vSketchPoints[i] = oPlanarSketch.SketchPoints.Add(transGeom.CreatePoint2d((center.X + vPt[i].X) * IGlobalRenderer.InchtoCmMultiplier,
                                              (center.Y + vPt[i].Y) * IGlobalRenderer.InchtoCmMultiplier), true);
            }
            #endregion SketchPoints

            #region SketchLine

            // The profile uses points 9–17, the back-face set lying on the sketch plane; 9 is the
            // +X base corner and 10 the −X one, so 9 → 10 is the base edge.
            oSketchLine[0] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[9], vSketchPoints[10]);
            oSketchLine[1] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[10], vSketchPoints[11]);
            oSketchLine[2] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[11], vSketchPoints[12]);
            oSketchLine[3] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[12], vSketchPoints[13]);
            oSketchLine[4] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[13], vSketchPoints[14]);
            oSketchLine[5] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[14], vSketchPoints[15]);
            oSketchLine[6] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[15], vSketchPoints[16]);
            oSketchLine[7] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[16], vSketchPoints[17]);
            oSketchLine[8] = oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[17], vSketchPoints[9]);
            #endregion SketchLine

            Profile oExtrudeProfile = (Profile)oPlanarSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
            PartFeatures oPartFeatures = (PartFeatures)oPartCompDef.Features;
            ExtrudeFeatures oExtrudeFeatures = oPartFeatures.ExtrudeFeatures;
            ExtrudeDefinition oExtrudeDefinition = oExtrudeFeatures.CreateExtrudeDefinition(oExtrudeProfile, PartFeatureOperationEnum.kNewBodyOperation);

            // One thickness in the positive direction from the back face brings the lug to z + 0.5
            // × thickness, the range the hole cylinders in Draw3D overshoot.
            oExtrudeDefinition.SetDistanceExtent(pLugDetail.m_fLugThickness * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
            ExtrudeFeature oExtrudeFeature = oExtrudeFeatures.Add(oExtrudeDefinition);
            return oExtrudeFeature.SurfaceBodies[1];
        }

        /// <summary>
        /// Extrudes one rectangular pad and returns its first body, choosing the shape from
        /// m_bFlat, which Draw3D sets beforehand. When m_bFlat is true it is a plate in a YZ plane
        /// at X = x, m_fLongLengthPad tall from y, m_fCircWidthpad wide in Z and m_fPadThickness
        /// thick away from center. When false it is a block centred on x, m_fLongLengthPad along X,
        /// m_fPadThickness high from y and m_fCircWidthpad deep, centred on center.Z.
        /// </summary>
        public SurfaceBody CreateFlatPad(PartDocument oPartDoc, Point center, Element pParent, CDetail pDetail, float x, float y, float z)
        {
            CLiftingLug pLugDetail = (CLiftingLug)pDetail;
            float centreOffset = pLugDetail.m_fHeightToHole + pLugDetail.m_fArcRadius + y;

            // Each branch fills all eight corners but joins only four into the profile; the
            // extrusion gives the third dimension.
            IPoint[] vPt = new IPoint[8];
            int i = 0;

            for (i = 0; i < 8; i++)
            {
                vPt[i] = new IPoint();
            }

            Inventor.Application oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry transGeom = oApp.TransientGeometry;
            PlanarSketch oPlanarSketch = null;
            ExtrudeFeature oExtrudeFeature = null;
            if (pLugDetail.m_bFlat)
            {
                vPt[0].Set(x, y, 0.5f * pLugDetail.m_fCircWidthpad);
                vPt[1].Set(x, y + pLugDetail.m_fLongLengthPad, 0.5f * pLugDetail.m_fCircWidthpad);
                vPt[2].Set(x, y + pLugDetail.m_fLongLengthPad, -0.5f * pLugDetail.m_fCircWidthpad);
                vPt[3].Set(x, y, -0.5f * pLugDetail.m_fCircWidthpad);

                // As in the flat lug, x moves to the far face keeping its sign, and that sign sets
                // the extrude direction below.
                if (x > 0)
                    x = x + pLugDetail.m_fPadThickness;
                else
                    x = x - pLugDetail.m_fPadThickness;

                vPt[4].Set(x, y, -0.5f * pLugDetail.m_fCircWidthpad);
                vPt[5].Set(x, y, 0.5f * pLugDetail.m_fCircWidthpad);
                vPt[6].Set(x, y + pLugDetail.m_fLongLengthPad, 0.5f * pLugDetail.m_fCircWidthpad);
                vPt[7].Set(x, y + pLugDetail.m_fLongLengthPad, -0.5f * pLugDetail.m_fCircWidthpad);

                // The sketch plane uses vPt[0].X, the x before the shift, so the pad starts on the
                // face nearest center.
                WorkPlane oWorkPlane = (WorkPlane)oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], (center.X + vPt[0].X) * IGlobalRenderer.InchtoCmMultiplier, true);
                oPlanarSketch = oPartCompDef.Sketches.Add(oWorkPlane, false);

                #region SketchPoints

                SketchPoint[] vSketchPoints = new SketchPoint[8];

                for (i = 0; i < 8; i++)
                {
                    vSketchPoints[i] = oPlanarSketch.SketchPoints.Add(transGeom.CreatePoint2d((center.Y + vPt[i].Y) * IGlobalRenderer.InchtoCmMultiplier,
                                                  (center.Z + vPt[i].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                }
                #endregion SketchPoints

                #region SketchLine
                // Only corners 0–3, which lie on the sketch plane, are joined.
                oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[0], vSketchPoints[1]);
                oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[1], vSketchPoints[2]);
                oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[2], vSketchPoints[3]);
                oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[3], vSketchPoints[0]);
                #endregion SketchLine

                Profile oExtrudeProfile = (Profile)oPlanarSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
                PartFeatures oPartFeatures = (PartFeatures)oPartCompDef.Features;
                ExtrudeFeatures oExtrudeFeatures = oPartFeatures.ExtrudeFeatures;
                ExtrudeDefinition oExtrudeDefinition = oExtrudeFeatures.CreateExtrudeDefinition(oExtrudeProfile, PartFeatureOperationEnum.kNewBodyOperation);
                // Positive x extrudes toward +X and zero or negative toward −X, so each pad grows
                // away from center.
                if (x > 0)
                    oExtrudeDefinition.SetDistanceExtent(pLugDetail.m_fPadThickness * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
                else
                    oExtrudeDefinition.SetDistanceExtent(pLugDetail.m_fPadThickness * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kNegativeExtentDirection);
                oExtrudeFeature = oExtrudeFeatures.Add(oExtrudeDefinition);

            }
            else
            {
                // E.g. x 30, y 24, long length 12 and pad thickness 0.5 give profile corners from
                // X 24 to 36 and Y 24 to 24.5.
                vPt[0].Set(x - 0.5f * pLugDetail.m_fLongLengthPad, y, 0.5f * pLugDetail.m_fCircWidthpad);
                vPt[1].Set(x - 0.5f * pLugDetail.m_fLongLengthPad, y + pLugDetail.m_fPadThickness, 0.5f * pLugDetail.m_fCircWidthpad);
                vPt[2].Set(x + 0.5f * pLugDetail.m_fLongLengthPad, y + pLugDetail.m_fPadThickness, 0.5f * pLugDetail.m_fCircWidthpad);
                vPt[3].Set(x + 0.5f * pLugDetail.m_fLongLengthPad, y, 0.5f * pLugDetail.m_fCircWidthpad);
                vPt[4].Set(x + 0.5f * pLugDetail.m_fLongLengthPad, y, -0.5f * pLugDetail.m_fCircWidthpad);
                vPt[5].Set(x - 0.5f * pLugDetail.m_fLongLengthPad, y, -0.5f * pLugDetail.m_fCircWidthpad);
                vPt[6].Set(x - 0.5f * pLugDetail.m_fLongLengthPad, y + pLugDetail.m_fPadThickness, -0.5f * pLugDetail.m_fCircWidthpad);
                vPt[7].Set(x + 0.5f * pLugDetail.m_fLongLengthPad, y + pLugDetail.m_fPadThickness, -0.5f * pLugDetail.m_fCircWidthpad);
                // vPt[7].Z is −0.5 × m_fCircWidthpad, so the plane is the pad's back face and the
                // positive extrude of m_fCircWidthpad centres the pad on center.Z.
                WorkPlane oWorkPlane = (WorkPlane)oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[3], (center.Z + vPt[7].Z) * IGlobalRenderer.InchtoCmMultiplier, true);
                oPlanarSketch = oPartCompDef.Sketches.Add(oWorkPlane, false);

                #region SketchPoints

                SketchPoint[] vSketchPoints = new SketchPoint[8];
                for (i = 0; i < 8; i++)
                {
                    vSketchPoints[i] = oPlanarSketch.SketchPoints.Add(transGeom.CreatePoint2d((center.X + vPt[i].X) * IGlobalRenderer.InchtoCmMultiplier,
                                                  (center.Y + vPt[i].Y) * IGlobalRenderer.InchtoCmMultiplier), true);
                }
                #endregion SketchPoints

                #region SketchLine
                // Lines join corners 4–7, the four at Z −0.5 × width that lie on the sketch plane.
                oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[4], vSketchPoints[5]);
                oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[5], vSketchPoints[6]);
                oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[6], vSketchPoints[7]);
                oPlanarSketch.SketchLines.AddByTwoPoints(vSketchPoints[7], vSketchPoints[4]);
                #endregion SketchLine

                Profile oExtrudeProfile = (Profile)oPlanarSketch.Profiles.AddForSolid(true, Missing.Value, Missing.Value);
                PartFeatures oPartFeatures = (PartFeatures)oPartCompDef.Features;
                ExtrudeFeatures oExtrudeFeatures = oPartFeatures.ExtrudeFeatures;
                ExtrudeDefinition oExtrudeDefinition = oExtrudeFeatures.CreateExtrudeDefinition(oExtrudeProfile, PartFeatureOperationEnum.kNewBodyOperation);

                oExtrudeDefinition.SetDistanceExtent(pLugDetail.m_fCircWidthpad * IGlobalRenderer.InchtoCmMultiplier, PartFeatureExtentDirectionEnum.kPositiveExtentDirection);
                oExtrudeFeature = oExtrudeFeatures.Add(oExtrudeDefinition);
            }
            // Both branches assign oExtrudeFeature, and its single new body sits at index 1.
            return oExtrudeFeature.SurfaceBodies[1];
        }
    }
}
