/*
 * Builds the Inventor geometry for a welded flat head read from a PV Elite model, then places
 * nozzles, insulation and lining relative to it. Draw3D scales inch dimensions to centimetre
 * points along Y for vertical orientations or along X for horizontal ones. It builds either a
 * plain disk or, when a large-opening object is present, hub rings cut out by Boolean differences,
 * and adds them as non-parametric base features coloured from registry settings. It then calls the
 * base Draw3D and moves the caller's center past the head so the next element starts there. Draw3D
 * also stores the active input that the nozzle, insulation and lining methods later read, so it
 * has to run first on an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Inventor;
using GalveVio;
using IEnum = System.Collections.IEnumerator;

namespace VelleTra
{
    //This Class draws the Weld Flat 3D element from data stored in PVElite
    //file.
    //This Class inherits IElement class, as it processes Weld Flat special attributes like
    //Wall thickness, and its shape orientations: Vertical(Up/Down or OD)
    public class IWeldFlat : IElement
    {
        /// <summary>
        /// Input of the model being drawn. Each Draw3D call sets it, and placeNozzle,
        /// DrawInsulation3D and the catch blocks read it for layout angle conversion, units and
        /// logging. Until Draw3D has run once on this instance it is null.
        /// </summary>
        private CInput m_active_inp;
        /// <summary>
        /// Starts with no active input; the other drawing methods depend on a Draw3D call having
        /// stored one.
        /// </summary>
        public IWeldFlat()
        {
            m_active_inp = null;
        }

        /// <summary>
        /// The finalizer has an empty body and releases nothing.
        /// </summary>
        ~IWeldFlat()
        {
        }

        //Draws 3D Weld Flat member
        public void Draw3D(ref Point center, PartDocument oPartDoc, CInput active_inp, CWeldFlat weldFlat)
        {
            // Stored before any geometry is made, so the catch block below and the later nozzle,
            // insulation and lining calls log through the same input.
            m_active_inp = active_inp;

            // An exception anywhere in this block skips the remaining geometry and also the center
            // advance at the end, so the caller's center stays where it was.
            try
            {
                //All dimensions are converted to inch Since it was pulled from
                //PVElite, but for the software it requires centimeter.
                float fLargeOpeningInsideDiameter = 0;
                // Half of the stored inside diameter, used as the radius of every head cylinder
                // below. An inside diameter of 48 gives 24, which is then scaled like every other
                // length.
                float fInsideDiameter = (float)(weldFlat.m_fInsideDiameter) / 2.0f;
                // Finished thickness, in the same units as center, sets the axial length of the
                // plain disk and of the thickness steps in the hub stack.
                float fWeldFlatThk = (float)(weldFlat.m_fFinishedThkness);

                // All hub sizes stay 0 unless the large-opening data is read below, so every point
                // offset that adds them reduces to the thickness terms alone.
                float fBn = 0, fShellHubLen = 0, fNozHubLen = 0, fLargeEndHubThkNoz = 0, fLargeEndHubThkShell = 0, fSmallEndHubThkShell = 0, fSmallEndHubThkNozzle = 0;

                // Hub sizes are read only when both the flag and the large-opening object are
                // present. The geometry branch further down tests the object alone.
                if (weldFlat.m_bLargeOpening)
                {
                    if (weldFlat.m_pLargeOpening != null)
                    {
                        fBn = (float)(weldFlat.m_pLargeOpening.m_fBn);
                        fShellHubLen = (float)(weldFlat.m_pLargeOpening.m_fShellHubLen);
                        fNozHubLen = (float)(weldFlat.m_pLargeOpening.m_fNozHubLen);
                        fLargeEndHubThkNoz = (float)(weldFlat.m_pLargeOpening.m_fNozzleLargeEndHubThk);
                        fLargeEndHubThkShell = (float)(weldFlat.m_pLargeOpening.m_fLargeEndHubThkShell);
                        fSmallEndHubThkShell = (float)(weldFlat.m_pLargeOpening.m_fSmallEndHubThkShell);
                        fSmallEndHubThkNozzle = (float)(weldFlat.m_pLargeOpening.m_fSmallEndHubThkNozzle);
                        // Half of Bn, used as the radius of the opening bore and as the inner base
                        // of the nozzle hub taper. Bn 20 gives 10.
                        fLargeOpeningInsideDiameter = (float)(weldFlat.m_pLargeOpening.m_fBn) / 2.0f;
                    }
                }

                // Application handle for transient geometry, B-rep and object collections. Nothing
                // enters the part until a feature definition is submitted below.
                Inventor.Application _oInvApplication = IGlobalRenderer.GetApplication();

                // Component definition whose feature list receives the base features and is
                // indexed later to recolour them.
                PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                Point oStartPoint = null;
                Point oEndPoint = null;

                // Base of the plain disk at the element center, scaled with InchtoCmMultiplier
                // like every point in this file.
                oStartPoint = _oInvApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                        center.Y * IGlobalRenderer.InchtoCmMultiplier,
                        center.Z * IGlobalRenderer.InchtoCmMultiplier);

                // Both vertical cases put the end point one thickness along +Y and both horizontal
                // cases one thickness along +X. An orientation matching no case leaves oEndPoint
                // null.
                switch (weldFlat.m_nOrientation)
                {
                    case (int)GalveVio.Global.VerticalOrientation.UP:
                    case (int)GalveVio.Global.VerticalOrientation.DOWN:
                        oEndPoint = _oInvApplication.TransientGeometry.CreatePoint(
                           center.X * IGlobalRenderer.InchtoCmMultiplier,
                           (center.Y + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                           center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;

                    case (int)GalveVio.Global.HorizontalOrientation.IN:
                    case (int)GalveVio.Global.HorizontalOrientation.OUT:

                        oEndPoint = _oInvApplication.TransientGeometry.CreatePoint(
                           (center.X + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                           center.Y * IGlobalRenderer.InchtoCmMultiplier,
                           center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;
                }

                TransientBRep oTransBRep = _oInvApplication.TransientBRep;
                PartFeature oPartFeat;
                // Colour from the stored registry settings becomes a render style named "Flat Head
                // Color", shared by every feature this method adds.
                System.Drawing.Color oColorPref = IGlobalRenderer.GetRegistrySetting().WeldedFlatColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oColorPref.R, oColorPref.G, oColorPref.B, "Flat Head Color");

                // Hub path, chosen by the presence of the large-opening object alone. All five
                // points lie on one axis. Worked for UP with center.Y 0, shell hub 2, thickness 1
                // and nozzle hub 3: Start1 is 0, Start2 is 2, Start3 and End1 are 3, and End3 is 3
                // + 3 + 1 = 7.
                if (weldFlat.m_pLargeOpening != null)
                {
                    Point oStartPoint1 = null;
                    Point oEndPoint1 = null;
                    Point oStartPoint2 = null;
                    Point oStartPoint3 = null;
                    Point oEndPoint3 = null;

                    // UP and OUT start the shell hub at the center, while DOWN and IN reverse the
                    // stack so it sits at the far end. With the same numbers DOWN gives Start1 3 +
                    // 1 + 1 + 2 = 7, Start2 5, Start3 and End1 4, End3 0. An unmatched orientation
                    // leaves all five points null.
                    switch (weldFlat.m_nOrientation)
                    {
                        case (int)GalveVio.Global.VerticalOrientation.UP:
                            oStartPoint1 = _oInvApplication.TransientGeometry.CreatePoint(
                            center.X * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oStartPoint2 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + fShellHubLen) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oStartPoint3 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + fShellHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oEndPoint1 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + fShellHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oEndPoint3 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + fShellHubLen + fWeldFlatThk + fNozHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;

                        case (int)GalveVio.Global.VerticalOrientation.DOWN:
                            oStartPoint1 = _oInvApplication.TransientGeometry.CreatePoint(
                            center.X * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + fNozHubLen + fWeldFlatThk + fWeldFlatThk + fShellHubLen) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oStartPoint2 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + fNozHubLen + fWeldFlatThk + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oStartPoint3 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + fNozHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oEndPoint1 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + fNozHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oEndPoint3 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;

                        case (int)GalveVio.Global.HorizontalOrientation.IN:
                            oStartPoint1 = _oInvApplication.TransientGeometry.CreatePoint(
                            (center.X + fNozHubLen + fWeldFlatThk + fWeldFlatThk + fShellHubLen) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oStartPoint2 = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + fNozHubLen + fWeldFlatThk + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oStartPoint3 = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + fNozHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oEndPoint1 = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + fNozHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oEndPoint3 = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;

                        case (int)GalveVio.Global.HorizontalOrientation.OUT:
                            oStartPoint1 = _oInvApplication.TransientGeometry.CreatePoint(
                            center.X * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oStartPoint2 = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + fShellHubLen) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oStartPoint3 = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + fShellHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oEndPoint1 = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + fShellHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oEndPoint3 = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + fShellHubLen + fWeldFlatThk + fNozHubLen + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                            center.Y * IGlobalRenderer.InchtoCmMultiplier,
                            center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            break;
                    }

                    // Body A is a solid cylinder of the head radius from Start3 to End3.
                    // CreateSolidCylinderCone takes a base major radius, base minor radius and top
                    // radius, so three equal values give a straight cylinder.
                    SurfaceBody oTransSurfaceBodyA = _oInvApplication.TransientBRep.CreateSolidCylinderCone(oStartPoint3, oEndPoint3,
                        (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier),
                                (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), System.Reflection.Missing.Value);

                    // Body B is the opening bore of radius Bn/2 over the same span. Subtracting it
                    // leaves A as a ring.
                    SurfaceBody oTransSurfaceBodyB = _oInvApplication.TransientBRep.CreateSolidCylinderCone(oStartPoint3, oEndPoint3,
                        (fLargeOpeningInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), (fLargeOpeningInsideDiameter * IGlobalRenderer.InchtoCmMultiplier),
                                (fLargeOpeningInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), System.Reflection.Missing.Value);

                    // DoBoolean changes its first body in place, which is why A, C and G are cut
                    // again later instead of new bodies being kept.
                    oTransBRep.DoBoolean(oTransSurfaceBodyA, oTransSurfaceBodyB, BooleanTypeEnum.kBooleanTypeDifference);

                    // Body C runs from Start1 to Start3 at the full head radius, covering the
                    // shell hub length plus one thickness.
                    SurfaceBody oTransSurfaceBodyC = _oInvApplication.TransientBRep.CreateSolidCylinderCone(oStartPoint1, oStartPoint3,
                            (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier),
                                (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), System.Reflection.Missing.Value);

                    // Body D is a cone from Start1 to Start2 whose radius goes from the head
                    // radius minus the small-end shell hub thickness to the head radius minus the
                    // large-end one. Removing it from C leaves the tapered shell hub wall. With
                    // radius 24, small end 1 and large end 2, the cone runs from 23 to 22.
                    SurfaceBody oTransSurfaceBodyD = _oInvApplication.TransientBRep.CreateSolidCylinderCone(oStartPoint1, oStartPoint2,
                      ((fInsideDiameter - fSmallEndHubThkShell) * IGlobalRenderer.InchtoCmMultiplier), ((fInsideDiameter - fSmallEndHubThkShell) * IGlobalRenderer.InchtoCmMultiplier),
                                ((fInsideDiameter - fLargeEndHubThkShell) * IGlobalRenderer.InchtoCmMultiplier), System.Reflection.Missing.Value);

                    oTransBRep.DoBoolean(oTransSurfaceBodyC, oTransSurfaceBodyD, BooleanTypeEnum.kBooleanTypeDifference);

                    // Body E is the bore of radius Bn/2 between Start2 and Start3. Cutting it from
                    // C turns the thickness section past the shell hub into a ring.
                    SurfaceBody oTransSurfaceBodyE = _oInvApplication.TransientBRep.CreateSolidCylinderCone(oStartPoint2, oStartPoint3,
                          (fLargeOpeningInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), (fLargeOpeningInsideDiameter * IGlobalRenderer.InchtoCmMultiplier),
                                (fLargeOpeningInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), System.Reflection.Missing.Value);

                    oTransBRep.DoBoolean(oTransSurfaceBodyC, oTransSurfaceBodyE, BooleanTypeEnum.kBooleanTypeDifference);

                    // Body F is a cone from End1 to End3 whose radius runs from Bn/2 plus the
                    // large-end nozzle hub thickness to Bn/2 plus the small-end nozzle thickness.
                    // With Bn/2 of 10 and thicknesses 2 and 1, it runs from 12 to 11.
                    SurfaceBody oTransSurfaceBodyF = _oInvApplication.TransientBRep.CreateSolidCylinderCone(oEndPoint1, oEndPoint3,
                    (fLargeOpeningInsideDiameter + fLargeEndHubThkNoz) * IGlobalRenderer.InchtoCmMultiplier, (fLargeOpeningInsideDiameter + fLargeEndHubThkNoz) * IGlobalRenderer.InchtoCmMultiplier,
                              (fLargeOpeningInsideDiameter + fSmallEndHubThkNozzle) * IGlobalRenderer.InchtoCmMultiplier, System.Reflection.Missing.Value);

                    // Body G is the full head radius over the same span. After F is removed from
                    // it, G keeps only the material outside the nozzle hub taper.
                    SurfaceBody oTransSurfaceBodyG = _oInvApplication.TransientBRep.CreateSolidCylinderCone(oEndPoint1, oEndPoint3,
                    (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier),
                              (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), System.Reflection.Missing.Value);

                    oTransBRep.DoBoolean(oTransSurfaceBodyG, oTransSurfaceBodyF, BooleanTypeEnum.kBooleanTypeDifference);

                    // Removing G from A strips that outer material, so A ends as the ring between
                    // the bore and the nozzle hub's outer taper, from Start3 to End3.
                    oTransBRep.DoBoolean(oTransSurfaceBodyA, oTransSurfaceBodyG, BooleanTypeEnum.kBooleanTypeDifference);

                    // Body C becomes its own non-parametric base feature with surface output,
                    // built from a one-item collection.
                    NonParametricBaseFeatures oFeatures = oPartCompDef.Features.NonParametricBaseFeatures;
                    NonParametricBaseFeatureDefinition oNonParametricBaseFeatureDefinition;
                    oNonParametricBaseFeatureDefinition = oFeatures.CreateDefinition();

                    TransientObjects oTransObj = _oInvApplication.TransientObjects;
                    ObjectCollection oBodyCollection = oTransObj.CreateObjectCollection(System.Reflection.Missing.Value);

                    oBodyCollection.Add(oTransSurfaceBodyC);
                    oNonParametricBaseFeatureDefinition.BRepEntities = oBodyCollection;
                    oNonParametricBaseFeatureDefinition.OutputType = BaseFeatureOutputTypeEnum.kSurfaceOutputType;
                    NonParametricBaseFeature oNPCulinderFeat = oFeatures.AddByDefinition(oNonParametricBaseFeatureDefinition);

                    // Inventor feature collections are indexed from 1, so the item at Count is the
                    // feature just added, and it receives the flat head render style.
                    oPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                    // Body A is added the same way as a second feature. The large-opening head
                    // therefore yields two features, the shell hub part from C and the nozzle hub
                    // ring from A, each coloured separately.
                    NonParametricBaseFeatures oFeatures3 = oPartCompDef.Features.NonParametricBaseFeatures;
                    NonParametricBaseFeatureDefinition oNonParametricBaseFeatureDefinition3;
                    oNonParametricBaseFeatureDefinition3 = oFeatures3.CreateDefinition();

                    TransientObjects oTransObj3 = _oInvApplication.TransientObjects;
                    ObjectCollection oBodyCollection3 = oTransObj3.CreateObjectCollection(System.Reflection.Missing.Value);

                    oBodyCollection3.Add(oTransSurfaceBodyA);
                    oNonParametricBaseFeatureDefinition3.BRepEntities = oBodyCollection3;
                    oNonParametricBaseFeatureDefinition3.OutputType = BaseFeatureOutputTypeEnum.kSurfaceOutputType;
                    NonParametricBaseFeature oNPCulinderFeat3 = oFeatures3.AddByDefinition(oNonParametricBaseFeatureDefinition3);

                    oPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                }
                else
                {
                    switch (weldFlat.m_nOrientation)
                    {
                        case (int)GalveVio.Global.VerticalOrientation.UP:
                        case (int)GalveVio.Global.VerticalOrientation.DOWN:
                            oEndPoint = _oInvApplication.TransientGeometry.CreatePoint(
                               center.X * IGlobalRenderer.InchtoCmMultiplier,
                               (center.Y + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                               center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;

                        case (int)GalveVio.Global.HorizontalOrientation.IN:
                        case (int)GalveVio.Global.HorizontalOrientation.OUT:

                            oEndPoint = _oInvApplication.TransientGeometry.CreatePoint(
                               (center.X + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                               center.Y * IGlobalRenderer.InchtoCmMultiplier,
                               center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;
                    }

                    // Plain head: one solid disk of the head radius whose length is the finished
                    // thickness, added as a single surface-output base feature with the same
                    // colour.
                    SurfaceBody oTransSO = oTransBRep.CreateSolidCylinderCone(oStartPoint, oEndPoint,
                        (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier),
                                (fInsideDiameter * IGlobalRenderer.InchtoCmMultiplier), System.Reflection.Missing.Value);

                    NonParametricBaseFeatures oFeatures = oPartCompDef.Features.NonParametricBaseFeatures;
                    NonParametricBaseFeatureDefinition oNonParametricBaseFeatureDefinition;
                    oNonParametricBaseFeatureDefinition = oFeatures.CreateDefinition();

                    TransientObjects oTransObj = _oInvApplication.TransientObjects;
                    ObjectCollection oBodyCollection = oTransObj.CreateObjectCollection(System.Reflection.Missing.Value);

                    oBodyCollection.Add(oTransSO);
                    oNonParametricBaseFeatureDefinition.BRepEntities = oBodyCollection;
                    oNonParametricBaseFeatureDefinition.OutputType = BaseFeatureOutputTypeEnum.kSurfaceOutputType;
                    NonParametricBaseFeature oNPCulinderFeat = oFeatures.AddByDefinition(oNonParametricBaseFeatureDefinition);

                    oPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                }

                // The base class is called with the center as it is before the advance below.
                ObjectCollection bodyCollection = base.Draw3D(ref center, oPartDoc, active_inp, weldFlat);

                // Moves the caller's center, still in inches and unscaled, to where the next
                // element starts. Because center is passed by ref, the caller sees the new point.
                switch (weldFlat.m_nOrientation)
                {
                    case (int)GalveVio.Global.VerticalOrientation.UP:
                        // An upward large-opening head advances by shell hub, one thickness and
                        // nozzle hub. Shell hub 2, thickness 1 and nozzle hub 3 raise the center
                        // by 6.
                        if (weldFlat.m_pLargeOpening != null)
                        {
                            center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                 center.Y + fShellHubLen + fWeldFlatThk + fNozHubLen, center.Z);
                        }
                        else
                        {
                            // Without an opening, the center moves by one thickness only when
                            // m_bOD is set. Otherwise the new point repeats the old coordinates.
                            if (weldFlat.m_bOD == true)
                            {
                                center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                    center.Y + fWeldFlatThk, center.Z);
                            }
                            else
                            {
                                center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                     center.Y,
                                     center.Z);
                            }
                        }
                        break;

                    case (int)GalveVio.Global.VerticalOrientation.DOWN:
                        // A downward large-opening head advances by one thickness only. Thickness
                        // 1 moves center.Y from 0 to 1.
                        if (weldFlat.m_pLargeOpening != null)
                        {
                            center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                 center.Y + fWeldFlatThk, center.Z);
                        }
                        else
                        {
                            if (weldFlat.m_bOD == true)
                            {
                                center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                    center.Y + fWeldFlatThk, center.Z);
                            }
                            else
                            {
                                center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                     center.Y,
                                     center.Z);
                            }
                        }
                        break;

                    case (int)GalveVio.Global.HorizontalOrientation.IN:
                        // A large-opening head facing IN moves along X by two thicknesses plus
                        // both hub lengths. With the numbers above that is 2 + 2 + 3 = 7.
                        if (weldFlat.m_pLargeOpening != null)
                        {
                            center = _oInvApplication.TransientGeometry.CreatePoint(center.X + 2 * fWeldFlatThk + fShellHubLen + fNozHubLen,
                                 center.Y, center.Z);
                        }
                        else
                        {
                            if (weldFlat.m_bOD == true)
                            {
                                center = _oInvApplication.TransientGeometry.CreatePoint(center.X + fWeldFlatThk,
                                    center.Y, center.Z);
                            }
                            else
                            {
                                center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                     center.Y,
                                     center.Z);
                            }
                        }
                        break;

                    case (int)GalveVio.Global.HorizontalOrientation.OUT:
                        if (weldFlat.m_pLargeOpening != null)
                        {
                            // A large-opening head facing OUT leaves the center in place, because
                            // the new point is built from the same coordinates.
                            center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                 center.Y, center.Z);
                        }
                        else
                        {
                            if (weldFlat.m_bOD == true)
                            {
                                center = _oInvApplication.TransientGeometry.CreatePoint(center.X + fWeldFlatThk,
                                    center.Y, center.Z);
                            }
                            else
                            {
                                center = _oInvApplication.TransientGeometry.CreatePoint(center.X,
                                     center.Y,
                                     center.Z);
                            }
                        }
                        break;
                }
            }
            catch
            {
                // The entry records only the element type and description. The exception itself is
                // discarded and the method returns normally.
                m_active_inp.GetLogHandler().WriteLog(weldFlat.m_nType, weldFlat.m_strDesc);
            }
        }

        //This functions places multiple nozzles on multiple wall surfaces of Weld Flat
        //using "Move Feature" of inventor API.
        //This functions put nozzle on the axis of the centerline of the Weld Flat( either vertical: Up/Down or OD)
        //Based on the offset measured from "Weld Flat's face to nozzle's centerline".
        public override ObjectCollection placeNozzle(PartDocument oPartDoc, Point center,
            CNozzleBase pNozzle, INozzleBase iNozzle, ObjectCollection bodyCollection, Element pElement, bool bIsPad = false)
        {
            // The cast throws if pElement is not a CWeldFlat. No try block surrounds it, so that
            // error reaches the caller.
            CWeldFlat pWeldFlat = (CWeldFlat)pElement;

            // The larger of distance and offset is the radial distance from the head axis.
            // Distance 0 with offset 8 gives 8.
            double fDistance = Math.Max(pNozzle.m_fDistance, pNozzle.m_fOffset);
            // Layout angle after ConvertLayoutAngle with the active input from the last Draw3D. It
            // later feeds cos and sin to split the radial distance between the two in-plane axes.
            double nAngle = Global.ConvertLayoutAngle(pNozzle.m_fLayoutAngle, 0, m_active_inp);
            // Radial nozzles get a shell-to-nozzle angle of 0, so only non-radial nozzles are
            // tilted by the angle rotations below.
            float fAngle = pNozzle.m_fAngleShlNoz;
            if (pNozzle.m_bRadialNozzle)
            {
                fAngle = 0;
            }

            //Get Component Definition from PartDocument as "Move feature" belongs to Component Definition
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            //Move Definition Object: The Move feature moves the selected body/component.
            MoveDefinition oMoveDef = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(bodyCollection);

            //Vertical Orientation
            if (pWeldFlat.m_nOrientation <= (int)GalveVio.Global.VerticalOrientation.DOWN)
            {
                // Orientation values at or below DOWN reach this branch; the rest are horizontal.
                // DOWN turns a radial nozzle half a turn about the nozzle Z axis before the tilt.
                if (pWeldFlat.m_nOrientation == (int)GalveVio.Global.VerticalOrientation.DOWN)
                {
                    if (pNozzle.m_bRadialNozzle)
                    {
                        oMoveDef.AddRotateAboutAxis(iNozzle.m_oZAxis, true, GalveVio.Global.DegreeToRadian(180));//FY
                    }
                    // The drag that follows moves the nozzle along X and Z by distance times cos
                    // and minus sin of the angle, and along Y by the finished thickness. The
                    // 0.01745 factor turns degrees into radians. Distance 10 at angle 90 gives
                    // roughly X 0, Z -10.
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oZAxis, true, GalveVio.Global.DegreeToRadian(-fAngle));//FY-n

                    //Adding offset and angle w.r.t to Act on the cylinder to determine the plane where the nozzle is to be placed.
                    oMoveDef.AddFreeDrag(fDistance * Math.Cos(nAngle * 0.01745f) * IGlobalRenderer.InchtoCmMultiplier,
                        pWeldFlat.m_fFinishedThkness * IGlobalRenderer.InchtoCmMultiplier,
                            -fDistance * Math.Sin(nAngle * 0.01745f) * IGlobalRenderer.InchtoCmMultiplier);
                }

                else
                {
                    // An upward head gets the same tilt and in-plane offset but no Y shift.
                    // Distance 10 at angle 0 gives X 10 and Z 0.
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oZAxis, true, GalveVio.Global.DegreeToRadian(-fAngle));

                    oMoveDef.AddFreeDrag(fDistance * Math.Cos(nAngle * 0.01745f) * IGlobalRenderer.InchtoCmMultiplier,
                        0f, -fDistance * Math.Sin(nAngle * 0.01745f) * IGlobalRenderer.InchtoCmMultiplier);
                }
            }

            //Horizontal Orientation
            else
            {
                // Orientations that are not vertical and not IN all follow the OUT branch below.
                if (pWeldFlat.m_nOrientation == (int)GalveVio.Global.HorizontalOrientation.IN)
                {
                    // Turns the nozzle a quarter turn about its Z axis. The drag then shifts X by
                    // the finished thickness and splits the distance over Y and Z with cos and
                    // sin, both positive.
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oZAxis, true, GalveVio.Global.DegreeToRadian(90));

                    if (!pNozzle.m_bRadialNozzle)
                    {
                        // Only non-radial nozzles get this second turn, by their shell angle plus
                        // half a turn.
                        oMoveDef.AddRotateAboutAxis(iNozzle.m_oZAxis, true, GalveVio.Global.DegreeToRadian(fAngle + 180));
                    }
                    oMoveDef.AddFreeDrag(pWeldFlat.m_fFinishedThkness * IGlobalRenderer.InchtoCmMultiplier,
                        fDistance * Math.Cos(nAngle * 0.01745f) * IGlobalRenderer.InchtoCmMultiplier,
                            fDistance * Math.Sin(nAngle * 0.01745f) * IGlobalRenderer.InchtoCmMultiplier);
                }

                else
                {
                    // Turns the nozzle a quarter turn the other way, then by the negative shell
                    // angle. For radial nozzles that angle is 0, so the second rotation adds
                    // nothing.
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oZAxis, true, GalveVio.Global.DegreeToRadian(-90));
                    oMoveDef.AddRotateAboutAxis(iNozzle.m_oZAxis, true, GalveVio.Global.DegreeToRadian(-fAngle));

                    // Facing OUT has no X shift, and the distance splits over Y and Z as in the IN
                    // case.
                    oMoveDef.AddFreeDrag(0f,
                        fDistance * Math.Cos(nAngle * 0.01745f) * IGlobalRenderer.InchtoCmMultiplier,
                            fDistance * Math.Sin(nAngle * 0.01745f) * IGlobalRenderer.InchtoCmMultiplier);
                }
            }

            //Moves the bodies in the MoveDefinition by their specified amounts
            MoveFeature oMoveFeature = oPartCompDef.Features.MoveFeatures.Add(oMoveDef);
            // Bodies of the move feature are copied into a new collection, indexed from 1, and
            // returned to the caller.
            TransientObjects oTransObj = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection oBodyCollection = oTransObj.CreateObjectCollection(System.Reflection.Missing.Value);
            for (int i = 1; i <= oMoveFeature.SurfaceBodies.Count; ++i)
                oBodyCollection.Add(oMoveFeature.SurfaceBodies[i]);

            return oBodyCollection;
        }

        //Draws the insulation on the Weld Flat head
        //Draws insulation in the 4 directions : IN/OUT or UP/DOWN
        public override ObjectCollection DrawInsulation3D(PartDocument oPartDoc, Element pElement, Point center)
        {
            // Nothing is drawn when the element has no insulation. Every path that returns gives
            // null.
            CWeldFlat pWeldFlat = (CWeldFlat)pElement;
            if (pWeldFlat.m_pInsulation != null)
            {
                // Errors inside are logged with the insulation detail ID and then swallowed.
                try
                {
                    //If the Insulation thickness is 0
                    if (pWeldFlat.m_pInsulation.m_fThkness <= 0)
                    {
                        // The message names the element by its description, or by a generic label
                        // when the description is null or blank.
                        string strError = "Insulation Thickness for " + ((pWeldFlat.m_strDesc == null || pWeldFlat.m_strDesc.Trim().Length <= 0) ? "Weld Flat head" : pWeldFlat.m_strDesc) + " is 0.";
                        // Yes writes the fallback thickness into the element's own insulation
                        // object, so later reads of this element see it. No logs the skip and
                        // returns null before any geometry is built.
                        if (System.Windows.Forms.MessageBox.Show(strError + "\nDo you want to continue with default thickness = 0.1 inch?",
                            "Insulation Thickness", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            pWeldFlat.m_pInsulation.m_fThkness = 0.01f;
                            strError = strError + " is 0. So drawn with default thickness 0.01";
                            m_active_inp.GetLogHandler().WriteLog("\t" + strError);
                        }
                        else
                        {
                            strError = strError + " You choosed to skip drawing with default thickness.";
                            m_active_inp.GetLogHandler().WriteLog("\t" + strError);
                            return null;
                        }
                    }
                    //Initializes the fInsulationOffset to 0
                    float fInsulationOffset = 0;
                    //Insulation's outer radius is calculated as:
                    //Inside radius + Insulation Thickness
                    float fInsulationOuterDiameter = 0.5f * pWeldFlat.m_fInsideDiameter + pWeldFlat.m_pInsulation.m_fThkness;
                    // The axial length of the insulation cylinder equals the insulation thickness.
                    // With inside diameter 48 and thickness 2, the outer radius is 0.5 × 48 + 2 =
                    // 26 and the length is 2.
                    float fInsulationInnerDiameter = pWeldFlat.m_pInsulation.m_fThkness;

                    Inventor.Application _oInvApplication = IGlobalRenderer.GetApplication();
                    PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
                    TransientBRep oTransBRep = _oInvApplication.TransientBRep;
                    Point oLargeRadiusCenter = null, oSmallRadiusCenter = null;
                    // UP runs from center plus finished thickness outward by the insulation
                    // thickness, and OUT does the same along X. DOWN runs from the center down by
                    // the thickness, and IN from the center minus the thickness back to the
                    // center. Any other orientation leaves both points null.
                    switch (pWeldFlat.m_nOrientation)
                    {
                        case (int)GalveVio.Global.VerticalOrientation.UP:
                            oLargeRadiusCenter = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Y + pWeldFlat.m_fFinishedThkness) * IGlobalRenderer.InchtoCmMultiplier,
                                center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oSmallRadiusCenter = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                              (center.Y + pWeldFlat.m_fFinishedThkness + fInsulationInnerDiameter) * IGlobalRenderer.InchtoCmMultiplier,
                                center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            break;

                        case (int)GalveVio.Global.VerticalOrientation.DOWN:
                            oLargeRadiusCenter = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                              center.Y * IGlobalRenderer.InchtoCmMultiplier,
                              center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oSmallRadiusCenter = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                              (center.Y - fInsulationInnerDiameter) * IGlobalRenderer.InchtoCmMultiplier,
                              center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            break;

                        case (int)GalveVio.Global.HorizontalOrientation.IN:
                            oLargeRadiusCenter = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X - fInsulationInnerDiameter) * IGlobalRenderer.InchtoCmMultiplier,
                              center.Y * IGlobalRenderer.InchtoCmMultiplier,
                              center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oSmallRadiusCenter = _oInvApplication.TransientGeometry.CreatePoint(
                                center.X * IGlobalRenderer.InchtoCmMultiplier,
                             center.Y * IGlobalRenderer.InchtoCmMultiplier,
                               center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            break;

                        case (int)GalveVio.Global.HorizontalOrientation.OUT:
                            oLargeRadiusCenter = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + pWeldFlat.m_fFinishedThkness) * IGlobalRenderer.InchtoCmMultiplier,
                              center.Y * IGlobalRenderer.InchtoCmMultiplier,
                              center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            oSmallRadiusCenter = _oInvApplication.TransientGeometry.CreatePoint(
                                (center.X + pWeldFlat.m_fFinishedThkness + fInsulationInnerDiameter) * IGlobalRenderer.InchtoCmMultiplier,
                              center.Y * IGlobalRenderer.InchtoCmMultiplier,
                              center.Z * IGlobalRenderer.InchtoCmMultiplier);

                            break;
                    }

                    // Draws the insulation cylinder between the two axis points with the outer
                    // radius from above and zero offset.
                    IGlobalRenderer.Insert_Cylinder(oPartDoc, oLargeRadiusCenter, oSmallRadiusCenter,
                           fInsulationOuterDiameter, fInsulationOffset);

                    // The insulation colour is applied to the last feature in the list, which
                    // relies on the cylinder being the feature added last.
                    System.Drawing.Color oColorPref = IGlobalRenderer.GetRegistrySetting().InsulationColor;
                    RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oColorPref.R, oColorPref.G, oColorPref.B, "Insulation");
                    PartFeature oPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                    // Unit and label for the insulation's iProperties come from the active input,
                    // so this step runs only after Draw3D has set one.
                    if (m_active_inp != null)
                    {
                        pWeldFlat.m_pInsulation.UpdateiProperties(m_active_inp.m_unit, m_active_inp.m_unitLabel);
                        IGlobalRenderer.UpdateiPropertes(pWeldFlat.m_pInsulation.GetProperties(), oPartDoc);
                    }
                }
                catch
                {
                    // The log entry names the element type, its description, the "Insulation" part
                    // and the insulation detail ID.
                    m_active_inp.GetLogHandler().WriteLog(pElement.m_nType, pWeldFlat.m_strDesc, "Insulation", pWeldFlat.m_pInsulation.m_strDetailID);
                }
            }
            return null;
        }

        public override void DrawLining3D(PartDocument oPartDoc, Element pElement, Point center)
        {
            CWeldFlat pWeldFlat = (CWeldFlat)pElement;
            // Lining is drawn only when the element has one. No try block surrounds this method,
            // so an error reaches the caller.
            if (pWeldFlat.m_pLining != null)
            {
                //For weld flat the inner diameter should be equal to the user input field value
                float fWeldFlatInsideThkness = pWeldFlat.m_fInsideDiameter / 2;
                float fLiningOffset = 0;
                // The lining height is multiplied by 12 to give the axial span used below. A
                // height of 0.25 gives 3.
                float fLiningThkness = pWeldFlat.m_pLining.m_fHeight * 12;
                // Head thickness offsets the start of the lining span for vertical and OUT
                // orientations.
                float fWeldFlatThk = pWeldFlat.m_fFinishedThkness; //Weld Flat thickness (for all the directions)

                Inventor.Application _oInvApplication = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

                Point oStartPointLining = null;
                Point oEndPointLining = null;
                // Both vertical orientations share one span, from center plus head thickness back
                // by the lining thickness. With center.Y 0, thickness 1 and lining 3, it runs from
                // 1 to -2.
                if (pWeldFlat.m_nOrientation <= (int)GalveVio.Global.VerticalOrientation.DOWN)
                {
                    oStartPointLining = _oInvApplication.TransientGeometry.CreatePoint(
                        center.X * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Y + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                        center.Z * IGlobalRenderer.InchtoCmMultiplier);

                    oEndPointLining = _oInvApplication.TransientGeometry.CreatePoint(
                         center.X * IGlobalRenderer.InchtoCmMultiplier,
                         (center.Y + fWeldFlatThk - fLiningThkness) * IGlobalRenderer.InchtoCmMultiplier,
                        center.Z * IGlobalRenderer.InchtoCmMultiplier);
                }

                // IN runs from the center along +X by the lining thickness. OUT starts at center
                // plus head thickness and runs back along X. An orientation outside these cases
                // leaves both points null for the cylinder call.
                if (pWeldFlat.m_nOrientation == (int)GalveVio.Global.HorizontalOrientation.IN)
                {
                    oStartPointLining = _oInvApplication.TransientGeometry.CreatePoint(
                        center.X * IGlobalRenderer.InchtoCmMultiplier,
                        center.Y * IGlobalRenderer.InchtoCmMultiplier,
                        center.Z * IGlobalRenderer.InchtoCmMultiplier);

                    oEndPointLining = _oInvApplication.TransientGeometry.CreatePoint(
                          (center.X + fLiningThkness) * IGlobalRenderer.InchtoCmMultiplier,
                         center.Y * IGlobalRenderer.InchtoCmMultiplier,
                        center.Z * IGlobalRenderer.InchtoCmMultiplier);
                }

                else if (pWeldFlat.m_nOrientation == (int)GalveVio.Global.HorizontalOrientation.OUT)
                {
                    oStartPointLining = _oInvApplication.TransientGeometry.CreatePoint(
                      (center.X + fWeldFlatThk) * IGlobalRenderer.InchtoCmMultiplier,
                      center.Y * IGlobalRenderer.InchtoCmMultiplier,
                      center.Z * IGlobalRenderer.InchtoCmMultiplier);

                    oEndPointLining = _oInvApplication.TransientGeometry.CreatePoint(
                          (center.X + fWeldFlatThk - fLiningThkness) * IGlobalRenderer.InchtoCmMultiplier,
                         center.Y * IGlobalRenderer.InchtoCmMultiplier,
                          center.Z * IGlobalRenderer.InchtoCmMultiplier);
                }

                // A new IMyCreateCylinder instance draws the lining with zero offset. The feature
                // added last then gets the lining colour from the registry settings.
                IMyCreateCylinder oMyCreateCylinder = new IMyCreateCylinder();
                oMyCreateCylinder.Insert_Cylinder(oPartDoc, oStartPointLining, oEndPointLining,
                       fWeldFlatInsideThkness, fLiningOffset);

                System.Drawing.Color oColorPref = IGlobalRenderer.GetRegistrySetting().LiningColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oColorPref.R, oColorPref.G, oColorPref.B, "Lining");
                PartFeature oPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
            }
        }
    }
}
