/*
 * Builds the 3D solids for a cone section in an Inventor part document, along with its pad
 * outline, insulation and lining, and places nozzles on it. Draw3D is the entry point for the
 * wall. It turns the cone's diameters and thickness into inner and outer radii and picks one of
 * three build paths: two lofted sketches subtracted from each other for an eccentric shell,
 * InsertCone for a concentric shell, or InsertCone2 for a non-shell cone joined to a straight
 * cylinder. It then moves the shared center point to the far end of the section. Draw3D also
 * stores the input object in m_active_inp, which placeNozzle and DrawInsulation3D read later, so
 * it has to run before them. Lengths arrive in inches and are multiplied by
 * IGlobalRenderer.InchtoCmMultiplier before reaching Inventor, whose API works in centimetres;
 * colouring restyles whichever feature is last in the part, so each style call depends on the
 * solid just created being the newest feature.
 */
using System;
using System.Linq;
using Inventor;
using System.Windows.Forms;
using GalveVio;
using System.Drawing;
using System.Reflection;
using Point = Inventor.Point;
using Color = System.Drawing.Color;



namespace VelleTra
{
    /// <summary>
    /// Cone renderer. Every public method casts the incoming element to CCone, so it is only meant
    /// to be called with cone elements. Orientation values 1 to 4 choose the build axis: 1 and 2
    /// build along +Y, 3 and 4 along +X. Any other orientation leaves the far-end points null in
    /// the switch statements below.
    /// </summary>
    public class ICone : IElement
    {
        /// <summary>
        /// Input object captured by the most recent Draw3D call. placeNozzle reads its
        /// m_nNozzleDataBase without a null check, and DrawInsulation3D writes to its log. Both
        /// therefore rely on Draw3D having run on this instance first. The constructor sets it to
        /// null.
        /// </summary>
        private CInput m_active_inp;
        public ICone()
        {
            m_active_inp = null;
        }
        ~ICone()
        {
        }
        /// <summary>
        /// Draws the cone wall and then advances center, passed by ref and in inches, to the far
        /// end so the next element starts there. The radii are derived from cone.m_bOD and the
        /// finished thickness. The shell and concentric flags choose how the solid is built, and
        /// base.Draw3D runs once the wall exists. Any exception in these steps is caught and
        /// logged, and center is then left where it was.
        /// </summary>
        public void Draw3D(ref Point center, PartDocument oPartDoc, CInput active_inp,CCone cone)
        {
            m_active_inp = active_inp;
            try
            {
                Inventor.Application oInventorApplication = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartCompDef = (IGlobalRenderer.GetComponentDefinition(oPartDoc));

                float lDisanceToCone = 0.0f;
                // Axial length of the section in the same inch units as center: m_fDistance scaled
                // by 12. For m_fDistance = 2 this gives 24, and the far end then lies 24 units
                // along the build axis.
                lDisanceToCone = (cone.m_fDistance * 12);

                float irFrom, ior, orFrom, oor;

                // With m_bOD set, the given diameters are the outer face of the wall, so the
                // thickness is subtracted to get the inner radius. Example: inside diameter 48 and
                // thickness 0.5 give irFrom = 23.5 and ior = 24. Otherwise the diameters are the
                // inner face: irFrom = 24 and ior = 24.5. The same pattern applies to the far-end
                // pair orFrom and oor, taken from m_fToEndDiameter.
                if (cone.m_bOD)
                {
                    irFrom = (cone.m_fInsideDiameter / 2.0f) - (cone.m_fFinishedThkness);
                    ior = irFrom + (cone.m_fFinishedThkness);
                    orFrom = (cone.m_fToEndDiameter / 2.0f) - (cone.m_fFinishedThkness);
                    oor = orFrom + (cone.m_fFinishedThkness);
                }
                else
                {
                    irFrom = cone.m_fInsideDiameter / 2.0f;
                    ior = irFrom + (cone.m_fFinishedThkness);
                    orFrom = cone.m_fToEndDiameter / 2.0f;
                    oor = orFrom + (cone.m_fFinishedThkness);
                }

                // All four radii are rounded to 4 decimal places before use (for example 23.45678
                // becomes 23.4568). Sketch circles, lofts and InsertCone2 all receive these
                // rounded values.
                irFrom = (float)Math.Round(irFrom, 4);
                ior = (float)Math.Round(ior, 4);
                orFrom = (float)Math.Round(orFrom, 4);
                oor = (float)Math.Round(oor, 4);

                Point bOuterCenterPoint = null;
                Point bInnerCenterPoint = null;

                // ecenter is half the diameter change from start to far end, with a sign. Example:
                // inside diameter 48 and far-end diameter 36 give -6. Only an eccentric cone (flag
                // 'N' or 'n') uses it as sMove. That shifts the far-end axis sideways so one side
                // of the wall stays in line. A concentric cone gets 0.
                float ecenter = (cone.m_fToEndDiameter - cone.m_fInsideDiameter) / 2.0f;
                float sMove = ((cone.m_chIsConcentric == 'N' || cone.m_chIsConcentric == 'n') ? ecenter : 0.0f);

                // Start-end axis point, converted from inches to centimetres for Inventor. It
                // stays at the unmoved center.
                bOuterCenterPoint = oInventorApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                         center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                         center.Z * IGlobalRenderer.InchtoCmMultiplier);

                // Far-end axis point in centimetres. Orientations 1 and 2 move +Y by the section
                // length and -sMove in X. Orientations 3 and 4 move +X by the length and +sMove in
                // Y. Example, orientation 1 with center (0,0,0), length 24 and sMove -6: the point
                // is (6, 24, 0) before scaling. The closing switch after base.Draw3D repeats the
                // same offsets in inches, so the two must stay in step.
                switch (cone.m_nOrientation)
                {

                    case 1:

                        bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X - sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                (center.Y + lDisanceToCone) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;
                    case 2:



                        bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X - sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              (center.Y + lDisanceToCone) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;

                    case 3:



                        bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + lDisanceToCone) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              (center.Y + sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;

                    case 4:


                        bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + lDisanceToCone) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              (center.Y + sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;
                }

                TransientBRep oTransBRep;
                WorkPlane oWorkPlaneOuter, oWorkPlaneInner;
                SketchPoint osketchPointout, osketchPointin, osketchPointout1, osketchPointin1;
                PlanarSketch osketchOuter, osketchInner, osketchOuter1, osketchInner1;
                TransientGeometry oTG;
                SketchCircle osketchCircleOut;
                Profile aProfileOut;
                SketchCircle osketchCircleIn;
                Profile aProfileIn;
                ObjectCollection oLoftProfiles;
                LoftDefinition oLoftDef;
                LoftFeature oLoftFeature;
                SketchCircle osketchCircleOut1;
                Profile aProfileOut1;
                SketchCircle osketchCircleIn1;
                Profile aProfileIn1;
                ObjectCollection oLoftProfiles1;
                LoftDefinition oLoftDef1;
                LoftFeature oLoftFeature1;
                SurfaceBody resultSurfaceBody, resultSurfaceBody1;
                NonParametricBaseFeature nonParaSolid;
                System.Drawing.Color color;
                Inventor.RenderStyle renderStyle;
                PartFeature oPF;
                // Shell cones ('Y' or 'y') build here. A non-shell cone goes to InsertCone2
                // instead, which receives irFrom and orFrom as the inner start and end radii and
                // ior and oor as the outer ones. There, lDisanceToCone is passed as height, but
                // InsertCone2 takes its lengths from the cone's own fields.
                if (cone.m_chIsShell == 'Y' || cone.m_chIsShell == 'y')
                {
                    // Eccentric shell: the start and end circles do not share an axis, so a solid
                    // of revolution cannot be used. The wall is built as two lofts between circles
                    // sketched on planes at each end, one for the outer surface and one for the
                    // inner, and the inner is then subtracted from the outer.
                    if (cone.m_chIsConcentric == 'N' || cone.m_chIsConcentric == 'n')
                    {
                        oTransBRep = oInventorApplication.TransientBRep;
                        oWorkPlaneOuter = null;
                        oWorkPlaneInner = null;
                        // Adds two offset work planes to the part, one through each end of the
                        // section. WorkPlanes[2] is offset along Y for orientations 1 and 2, and
                        // WorkPlanes[1] along X for 3 and 4. The offsets are already in
                        // centimetres. The last argument, true, makes them construction planes;
                        // DrawOuter3D passes false.
                        switch (cone.m_nOrientation)
                        {
                            case 1://up
                                oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], (center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                                oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], bInnerCenterPoint.Y, true);
                                break;
                            case 2://Down
                                oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], (center.Y * IGlobalRenderer.InchtoCmMultiplier), true);
                                oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], bInnerCenterPoint.Y, true);
                                break;
                            case 3://Right
                                oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], (bOuterCenterPoint.X), true);
                                oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], bInnerCenterPoint.X, true);
                                break;
                            case 4://Left
                                oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], (bOuterCenterPoint.X), true);
                                oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], bInnerCenterPoint.X, true);
                                break;
                        }
                        osketchPointout = null;
                        osketchPointin = null;
                        osketchPointout1 = null;
                        osketchPointin1 = null;

                        osketchOuter = null;
                        // Two sketches are made on each plane, so the outer-surface loft and the
                        // inner-surface loft each get their own start and end profile. Keeping
                        // them separate lets AddForSolid pick up a single circle per sketch
                        // instead of an annulus.
                        osketchOuter = oPartCompDef.Sketches.Add(oWorkPlaneOuter);
                        osketchInner = null;
                        osketchInner = oPartCompDef.Sketches.Add(oWorkPlaneInner);
                        osketchOuter1 = null;
                        osketchOuter1 = oPartCompDef.Sketches.Add(oWorkPlaneOuter);
                        osketchInner1 = null;
                        osketchInner1 = oPartCompDef.Sketches.Add(oWorkPlaneInner);

                        oTG = oInventorApplication.TransientGeometry;
                        // Each sketch gets a center point from the axis point's X for orientations
                        // 1 and 2, or its Y for 3 and 4, with the second sketch coordinate 0. The
                        // circles below are centred on these points. This is how the eccentric
                        // shift sMove reaches the geometry.
                        switch (cone.m_nOrientation)
                        {
                            case 1:
                                osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                                osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                                osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                                osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                                break;
                            case 2:
                                osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                                osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                                osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                                osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);

                                break;
                            case 3:
                                osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                                osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                                osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                                osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                                break;
                            case 4:
                                osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                                osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                                osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                                osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                                break;
                        }

                        // Outer loft: a circle of radius ior at the start plane and one of radius
                        // oor at the far plane, both converted to centimetres. Each sketch is
                        // turned into a solid profile right after its circle is drawn.
                        osketchCircleOut = osketchOuter.SketchCircles.AddByCenterRadius(osketchPointout, ior * IGlobalRenderer.InchtoCmMultiplier);
                        aProfileOut = osketchOuter.Profiles.AddForSolid(true, Missing.Value, Missing.Value);


                        osketchCircleIn = osketchInner.SketchCircles.AddByCenterRadius(osketchPointin, oor * IGlobalRenderer.InchtoCmMultiplier);
                        aProfileIn = osketchInner.Profiles.AddForSolid(true, Missing.Value, Missing.Value);

                        oLoftProfiles = null;
                        oLoftProfiles = oInventorApplication.TransientObjects.CreateObjectCollection();
                        oLoftProfiles.Add(aProfileOut);
                        oLoftProfiles.Add(aProfileIn);
                        // The loft is a new body rather than a join, so the outer and inner solids
                        // stay separate and can be copied and subtracted below.
                        oLoftDef = oPartCompDef.Features.LoftFeatures.CreateLoftDefinition(oLoftProfiles, PartFeatureOperationEnum.kNewBodyOperation);
                        oLoftFeature = oPartCompDef.Features.LoftFeatures.Add(oLoftDef);




                        // Inner loft: a circle of radius irFrom at the start and orFrom at the far
                        // end. This is the hollow that the difference below removes from the outer
                        // solid.
                        osketchCircleOut1 = osketchOuter1.SketchCircles.AddByCenterRadius(osketchPointout1, irFrom * IGlobalRenderer.InchtoCmMultiplier);
                        aProfileOut1 = osketchOuter1.Profiles.AddForSolid(true, Missing.Value, Missing.Value);


                        osketchCircleIn1 = osketchInner1.SketchCircles.AddByCenterRadius(osketchPointin1, orFrom * IGlobalRenderer.InchtoCmMultiplier);
                        aProfileIn1 = osketchInner1.Profiles.AddForSolid(true, Missing.Value, Missing.Value);

                        oLoftProfiles1 = null;
                        oLoftProfiles1 = oInventorApplication.TransientObjects.CreateObjectCollection();
                        oLoftProfiles1.Add(aProfileOut1);
                        oLoftProfiles1.Add(aProfileIn1);
                        oLoftDef1 = oPartCompDef.Features.LoftFeatures.CreateLoftDefinition(oLoftProfiles1, PartFeatureOperationEnum.kNewBodyOperation);
                        oLoftFeature1 = oPartCompDef.Features.LoftFeatures.Add(oLoftDef1);


                        // Transient copies of the two loft bodies are taken, and the inner copy is
                        // subtracted from the outer copy. DoBoolean changes its first argument in
                        // place, so resultSurfaceBody ends up holding just the wall. The loft
                        // features themselves are left untouched.
                        resultSurfaceBody = oTransBRep.Copy(oLoftFeature.SurfaceBodies[1]);
                        resultSurfaceBody1 = oTransBRep.Copy(oLoftFeature1.SurfaceBodies[1]);
                        oTransBRep.DoBoolean(resultSurfaceBody, resultSurfaceBody1, BooleanTypeEnum.kBooleanTypeDifference);

                        // Turns the transient wall body into a real, non-parametric solid feature
                        // in the part.
                        nonParaSolid = IGlobalRenderer.CreateSolid(oPartDoc, resultSurfaceBody);

                        color = IGlobalRenderer.GetRegistrySetting().ConeColor;
                        renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Cone Color");
                        // Takes the last feature in the part, which is expected to be the solid
                        // just created, and gives it the cone colour read from the registry
                        // settings.
                        oPF = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        oPF.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, renderStyle);

                        // Hides the two loft bodies so that only the wall solid is visible. The
                        // work planes stay visible here, unlike in DrawOuter3D and
                        // DrawInsulation3D.
                        oLoftFeature.SurfaceBodies[1].Visible = false;
                        oLoftFeature1.SurfaceBodies[1].Visible = false;
                    }
                    else
                    {
                        // Concentric shell: InsertCone gets the two axis points, ior and oor as
                        // the outer start and end radii, and irFrom and orFrom as the inner ones.
                        // It may take the toriconical path if the cone has a toricone.
                        this.InsertCone(oPartDoc, bOuterCenterPoint, bInnerCenterPoint, ior, oor, irFrom, orFrom, cone, cone.m_fFinishedThkness);
                    }
                }
                else
                    this.InsertCone2(ref center, oPartDoc, lDisanceToCone, irFrom, orFrom, ior, oor, cone, false);


                // The base element drawing runs with center still at the start of the section.
                // Neither InsertCone2 nor the shell path above assigns to center. The returned
                // collection is not used here.
                ObjectCollection coll = base.Draw3D(ref center, oPartDoc, active_inp, cone);

                // Moves center, in inches, to the far end of the section, ready for the next
                // element. Each case matches the far-end point bInnerCenterPoint above. Keep both
                // in step if either is changed.
                switch (cone.m_nOrientation)
                {

                    case 1:
                        center = oInventorApplication.TransientGeometry.CreatePoint(center.X - sMove, center.Y + lDisanceToCone, center.Z);
                        break;
                    case 2:
                        center = oInventorApplication.TransientGeometry.CreatePoint(center.X - sMove, center.Y + lDisanceToCone, center.Z);
                        break;
                    case 3:
                        center = oInventorApplication.TransientGeometry.CreatePoint(center.X + lDisanceToCone, center.Y + sMove, center.Z);
                        break;
                    case 4:
                        center = oInventorApplication.TransientGeometry.CreatePoint(center.X + lDisanceToCone, center.Y + sMove, center.Z);
                        break;
                }
            }
            catch
            {
                // Any failure above, including an orientation outside 1 to 4 that leaves
                // bInnerCenterPoint null, is logged with the cone's type and description. No
                // exception is rethrown and center is not advanced.
                active_inp.GetLogHandler().WriteLog(  cone.m_nType, cone.m_strDesc);
            }
        }
        /// <summary>
        /// Builds a non-shell cone as a straight cylinder joined to a conical frustum and returns
        /// the joined body. The cylinder uses the start radii captured before any swap. The
        /// frustum's ends and radii depend on whether the cone narrows (inside diameter larger than
        /// far-end diameter) and on the orientation. IsDummy is passed through so that outline
        /// bodies are hidden rather than coloured. The height parameter is not read; lengths come
        /// from cone.m_fDistance and cone.m_fConeLength.
        /// </summary>
        public SurfaceBody InsertCone2(ref Point center, PartDocument oPartDoc, float height, float irFrom, float irTo, float orFrom, float orTo, CCone cone,bool IsDummy=false)
        {
            Inventor.Application oApp = IGlobalRenderer.GetApplication();
            TransientObjects oTransObjs = oApp.TransientObjects;
            TransientBRep oTransBRep = IGlobalRenderer.GetApplication().TransientBRep;
            // Cylinder length in inches, scaled by InchtoCmMultiplier wherever it offsets a point,
            // because bCenterPoint is already in centimetres.
            float dColumnDistance = cone.m_fDistance * 12;
            Inventor.Point bCenterPointBotTo = null, bCenterPointTopTo = null, bNew = null;
            Inventor.Point bCenterPoint = oApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                center.Z * IGlobalRenderer.InchtoCmMultiplier);
            // The cylinder radii are captured here, before case 2 below swaps the from and to
            // values. So the cylinder always uses the caller's irFrom as its inner radius and
            // orFrom as its outer radius.
            float rFrom = 0, coneBase_Radius = 0, coneTopRadius = 0;
            coneBase_Radius = irFrom;
            coneTopRadius = orFrom;
            // Narrowing cone (starting diameter larger than far-end diameter). Each case places
            // the cylinder between bCenterPoint and bNew, and places the frustum between
            // bCenterPointBotTo and bCenterPointTopTo.
            if (cone.m_fInsideDiameter > cone.m_fToEndDiameter)//big bottom
            {
                switch (cone.m_nOrientation)
                {

                    // Cylinder runs up from the start by dColumnDistance. The frustum's bottom is
                    // at the start and its top is m_fConeLength below it, so the cone sits on the
                    // opposite side from the cylinder.
                    case 1:
                        bNew = oApp.TransientGeometry.CreatePoint(bCenterPoint.X, bCenterPoint.Y + dColumnDistance * IGlobalRenderer.InchtoCmMultiplier, bCenterPoint.Z);
                        bCenterPointBotTo = oApp.TransientGeometry.CreatePoint(bCenterPoint.X, bCenterPoint.Y, bCenterPoint.Z);
                        bCenterPointTopTo = oApp.TransientGeometry.CreatePoint(bCenterPointBotTo.X, bCenterPointBotTo.Y - cone.m_fConeLength * IGlobalRenderer.InchtoCmMultiplier, bCenterPointBotTo.Z);
                        break;
                    // Cylinder runs down from the start. The frustum's top is at the cylinder's
                    // far end and its bottom is a further cone length down. The inner and outer
                    // from/to radii are swapped so each radius stays with the same physical end
                    // once the point order is reversed.
                    case 2:
                        bNew = oApp.TransientGeometry.CreatePoint(bCenterPoint.X, bCenterPoint.Y - dColumnDistance * IGlobalRenderer.InchtoCmMultiplier, bCenterPoint.Z);
                        bCenterPointTopTo = oApp.TransientGeometry.CreatePoint(bNew.X, bNew.Y, bNew.Z);
                        bCenterPointBotTo = oApp.TransientGeometry.CreatePoint(bCenterPointTopTo.X, bCenterPointTopTo.Y - cone.m_fConeLength * IGlobalRenderer.InchtoCmMultiplier, bCenterPointTopTo.Z);
                        rFrom = orFrom;
                        orFrom = orTo;
                        orTo = rFrom;
                        rFrom = irFrom;
                        irFrom = irTo;
                        irTo = rFrom;
                        break;
                    // Cylinder runs in -X. The frustum starts at the start point and its top lies
                    // a cone length in +X.
                    case 3:
                        bNew = oApp.TransientGeometry.CreatePoint(bCenterPoint.X - dColumnDistance * IGlobalRenderer.InchtoCmMultiplier, bCenterPoint.Y, bCenterPoint.Z);
                        bCenterPointBotTo = oApp.TransientGeometry.CreatePoint(bCenterPoint.X, bCenterPoint.Y, bCenterPoint.Z);
                        bCenterPointTopTo = oApp.TransientGeometry.CreatePoint(bCenterPointBotTo.X + cone.m_fConeLength * IGlobalRenderer.InchtoCmMultiplier, bCenterPointBotTo.Y, bCenterPointBotTo.Z);
                        break;
                    // Cylinder runs in +X. The frustum starts at the start point and its top lies
                    // a cone length in -X.
                    case 4:
                        bNew = oApp.TransientGeometry.CreatePoint(bCenterPoint.X + dColumnDistance * IGlobalRenderer.InchtoCmMultiplier, bCenterPoint.Y, bCenterPoint.Z);
                        bCenterPointBotTo = oApp.TransientGeometry.CreatePoint(bCenterPoint.X, bCenterPoint.Y, bCenterPoint.Z);
                        bCenterPointTopTo = oApp.TransientGeometry.CreatePoint(bCenterPointBotTo.X - cone.m_fConeLength * IGlobalRenderer.InchtoCmMultiplier, bCenterPointBotTo.Y, bCenterPointBotTo.Z);
                        break;
                }
            }
            else
            {
                // Widening or straight cone (starting diameter not larger than the far-end
                // diameter). Radii are never swapped in this branch.
                switch (cone.m_nOrientation)
                {
                    // Cylinder runs up by dColumnDistance, and the frustum continues from its top
                    // for another cone length in +Y.
                    case 1:
                        bNew = oApp.TransientGeometry.CreatePoint(bCenterPoint.X, bCenterPoint.Y + dColumnDistance * IGlobalRenderer.InchtoCmMultiplier, bCenterPoint.Z);
                        bCenterPointBotTo = oApp.TransientGeometry.CreatePoint(bNew.X, bNew.Y, bNew.Z);
                        bCenterPointTopTo = oApp.TransientGeometry.CreatePoint(bCenterPointBotTo.X, bCenterPointBotTo.Y + cone.m_fConeLength * IGlobalRenderer.InchtoCmMultiplier, bCenterPointBotTo.Z);
                        break;
                    // The frustum's bottom is one cone length above center and its top is at
                    // center. bCenterPoint is then moved to that bottom, so the cylinder starts
                    // there and runs a further dColumnDistance in +Y.
                    case 2:
                        bCenterPointBotTo = oApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, (center.Y + cone.m_fConeLength) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        bCenterPointTopTo = oApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        bCenterPoint = oApp.TransientGeometry.CreatePoint(bCenterPointBotTo.X, bCenterPointBotTo.Y, bCenterPointBotTo.Z);
                        bNew = oApp.TransientGeometry.CreatePoint(bCenterPoint.X, bCenterPoint.Y + dColumnDistance * IGlobalRenderer.InchtoCmMultiplier, bCenterPoint.Z);
                        break;
                    // Same layout as case 2 but along X. The frustum spans center to center + cone
                    // length, and the cylinder continues in +X from the frustum's far end.
                    case 3:
                        bCenterPointBotTo = oApp.TransientGeometry.CreatePoint((center.X + cone.m_fConeLength) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        bCenterPointTopTo = oApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        bCenterPoint = oApp.TransientGeometry.CreatePoint(bCenterPointBotTo.X, bCenterPointBotTo.Y, bCenterPointBotTo.Z);
                        bNew = oApp.TransientGeometry.CreatePoint(bCenterPoint.X + dColumnDistance * IGlobalRenderer.InchtoCmMultiplier, bCenterPoint.Y, bCenterPoint.Z);
                        break;
                    // Cylinder runs in +X, and the frustum continues from its end for another cone
                    // length in +X.
                    case 4:
                        bNew = oApp.TransientGeometry.CreatePoint(bCenterPoint.X + dColumnDistance * IGlobalRenderer.InchtoCmMultiplier, bCenterPoint.Y, bCenterPoint.Z);
                        bCenterPointBotTo = oApp.TransientGeometry.CreatePoint(bNew.X, bNew.Y, bNew.Z);
                        bCenterPointTopTo = oApp.TransientGeometry.CreatePoint(bCenterPointBotTo.X + cone.m_fConeLength * IGlobalRenderer.InchtoCmMultiplier, bCenterPointBotTo.Y, bCenterPointBotTo.Z);
                        break;
                }
            }
            // Straight section at the starting radii: outer coneTopRadius, inner coneBase_Radius.
            SurfaceBody cyl = Insert_Cylinder(oPartDoc, bCenterPoint, bNew, coneTopRadius, coneBase_Radius,IsDummy);

            // Frustum between the chosen points with the (possibly swapped) radii. Its first body
            // becomes b.
            SurfaceBody b = InsertCone(oPartDoc, bCenterPointBotTo, bCenterPointTopTo, orFrom, orTo, irFrom, irTo, cone, cone.m_fFinishedThkness,IsDummy);
            // b is turned into a further solid feature, and its first body is the tool that is
            // joined to the cylinder below.
            NonParametricBaseFeature npbfCone = IGlobalRenderer.CreateSolid(oPartDoc, b);


            ObjectCollection oColl = oTransObjs.CreateObjectCollection();

            oColl.Add(npbfCone.SurfaceBodies[1]);

            PartFeatures oPartFeatures = IGlobalRenderer.GetComponentDefinition(oPartDoc).Features;

            CombineFeatures oCombineFeatures = oPartFeatures.CombineFeatures;

            CombineFeature oComBinFeature;

            // Joins the frustum body onto the cylinder body with a combine feature, without
            // keeping the tool body. The first body of the combine is the single result returned
            // to the caller.
            oComBinFeature = oCombineFeatures.Add(cyl, oColl, PartFeatureOperationEnum.kJoinOperation, false);
            return oComBinFeature.SurfaceBodies[1];

        }
        /// <summary>
        /// Creates a hollow frustum whose axis runs from coneBottom to coneTop, with outer radii
        /// orFrom to orTo and inner radii irFrom to irTo, all in inches. It returns the first body
        /// of the feature that is created. A toriconical cone is handed to IToriCone instead, which
        /// gets the inner radii, the half-apex angle, the cone length and fThickness. Otherwise the
        /// code builds two solid cones and subtracts one from the other.
        /// </summary>
        public SurfaceBody InsertCone(PartDocument oPartDoc, Point coneBottom, Point coneTop, float orFrom, float orTo, float irFrom, float irTo, CCone cone,float fThickness, bool IsDummy = false)
        {
            Inventor.Application oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientBRep oTransBRep = oApp.TransientBRep;
            ///PROCESS TORICONE
            SurfaceBody resultSurfaceBody = null;
            // If the half-apex angle is still at or near zero (0.001 or less), it is computed
            // first, because the toricone test and IToriCone.Draw both need it. If it is still at
            // or below 0.001 afterwards, the plain frustum path is used.
            if (cone.m_fComputedAngle <= 0.001f)
            {
                cone.ComputeHalfApexAngle();
            }
            // Only upper-case 'Y' is matched for both the toriconical and concentric flags here. A
            // toricone object must be present, and the angle must be positive.
            if (cone.m_chIsToriconical == 'Y' && cone.m_pToricone != null && cone.m_fComputedAngle > 0.001f && cone.m_chIsConcentric == 'Y')
            {
                IToriCone itcone = new IToriCone();
                resultSurfaceBody = itcone.Draw(oPartDoc, coneBottom, coneTop, irFrom, irTo, cone.m_fComputedAngle, cone.m_fConeLength, 1,fThickness,cone,IsDummy);
            }
            else
            {
                // Outer solid. The start radius is given twice, as the major and minor radius of
                // the base, so the base is a circle. The top radius is orTo. Values are converted
                // to centimetres.
                SurfaceBody resultSurfaceBodyOut = oTransBRep.CreateSolidCylinderCone(coneBottom, coneTop,
                    orFrom * IGlobalRenderer.InchtoCmMultiplier, orFrom * IGlobalRenderer.InchtoCmMultiplier, orTo * IGlobalRenderer.InchtoCmMultiplier);
                SurfaceBody resultSurfaceBodyIn = oTransBRep.CreateSolidCylinderCone(coneBottom, coneTop,
                    irFrom * IGlobalRenderer.InchtoCmMultiplier, irFrom * IGlobalRenderer.InchtoCmMultiplier, irTo * IGlobalRenderer.InchtoCmMultiplier);
                // Subtracts the inner cone from the outer cone in place, leaving
                // resultSurfaceBodyOut as the wall. That body is then made into a solid feature.
                oTransBRep.DoBoolean(resultSurfaceBodyOut, resultSurfaceBodyIn, BooleanTypeEnum.kBooleanTypeDifference);
                NonParametricBaseFeature oCone = IGlobalRenderer.CreateSolid(oPartDoc, resultSurfaceBodyOut);

                // A real body gets the cone colour on the newest feature. A dummy body, used for
                // outlines by DrawOuter3D and InsertCone2, is hidden instead.
                if (!IsDummy)
                {
                    Color color;
                    Inventor.RenderStyle renderStyle;
                    PartFeature oPF;
                    color = IGlobalRenderer.GetRegistrySetting().ConeColor;
                    renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Cone Color");
                    oPF = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPF.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, renderStyle);
                }
                else
                    oCone.SurfaceBodies[1].Visible = false;
                resultSurfaceBody = oCone.SurfaceBodies[1];
            }
            return resultSurfaceBody;
        }
        /// <summary>
        /// Creates a hollow straight cylinder between two points, with outer radius orFrom and
        /// inner radius irFrom given in inches. It uses the same subtract, create solid, then
        /// colour or hide steps as the frustum path in InsertCone, and returns the first body of
        /// the new feature.
        /// </summary>
        public SurfaceBody Insert_Cylinder(PartDocument oPartDoc, Point cylinder_bottom, Point cylinder_top, float orFrom, float irFrom, bool IsDummy=false)
        {
            Inventor.Application oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientBRep oTransBRep = oApp.TransientBRep;
            SurfaceBody resultSurfaceBodyOut = oApp.TransientBRep.CreateSolidCylinderCone(cylinder_bottom, cylinder_top,
                    orFrom * IGlobalRenderer.InchtoCmMultiplier, orFrom * IGlobalRenderer.InchtoCmMultiplier, orFrom * IGlobalRenderer.InchtoCmMultiplier);
            SurfaceBody resultSurfaceBodyIn = oApp.TransientBRep.CreateSolidCylinderCone(cylinder_bottom, cylinder_top,
                irFrom * IGlobalRenderer.InchtoCmMultiplier, irFrom * IGlobalRenderer.InchtoCmMultiplier, irFrom * IGlobalRenderer.InchtoCmMultiplier);
            oTransBRep.DoBoolean(resultSurfaceBodyOut, resultSurfaceBodyIn, BooleanTypeEnum.kBooleanTypeDifference);
            NonParametricBaseFeature oCone = IGlobalRenderer.CreateSolid(oPartDoc, resultSurfaceBodyOut);

            if (!IsDummy)
            {
                Color color;
                Inventor.RenderStyle renderStyle;
                PartFeature oPF;
                color = IGlobalRenderer.GetRegistrySetting().ConeColor;
                renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Cone Color");
                oPF = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPF.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, renderStyle);
            }
            else
                oCone.SurfaceBodies[1].Visible = false;

            return oCone.SurfaceBodies[1];
        }
        /// <summary>
        /// Moves the nozzle bodies in bodyCollection onto the cone surface with one move feature
        /// and returns every body of that feature. The move definition is built as an ordered list
        /// of rotations about the nozzle's own axes and free drags, so the order of the Add calls
        /// below sets the final pose. rotateHillside runs first and may add its own tilt and set
        /// bSkipTilt. When bSkipTilt is set, the code only drags the nozzle to a point on a circle
        /// and applies no other rotation.
        /// </summary>
        public override ObjectCollection placeNozzle(PartDocument oPartDoc, Point center, CNozzleBase pNozzle, INozzleBase iNozzle, ObjectCollection bodyCollection, Element pElement,bool bIsPad=false)
        {
            CCone cone = (CCone)pElement;
            // The nozzle's layout angle, after Global.ConvertLayoutAngle, in degrees. It is also
            // converted to radians below for the sine and cosine offsets.
            float nozzleLayoutAngle = Global.ConvertLayoutAngle(pNozzle.m_fLayoutAngle, 0, m_active_inp);

            
            float c;
            float a;
            float tempMoveDistance;
            float aExtraLengthPartA = 0.0f, aExtraLengthPartB = 0.0f;
            float rMajor = (cone.m_fToEndDiameter > cone.m_fInsideDiameter) ? (cone.m_fToEndDiameter) : (cone.m_fInsideDiameter);
            float rMinor = (cone.m_fToEndDiameter > cone.m_fInsideDiameter) ? (cone.m_fInsideDiameter) : (cone.m_fToEndDiameter);
            float lCenterAngle = nozzleLayoutAngle * ((float)Math.PI / 180.0f);
            float ExtraRadialRise = 0.00f;
            // Total axial extent in inches: the cone length plus the section length (m_fDistance
            // scaled by 12). A rotated non-shell radial nozzle placed at or beyond this height is
            // treated as sitting on the end.
            float lReducingHeigth = (cone.m_fConeLength + (cone.m_fDistance * 12));


            // A shell cone passes the nozzle distance to ConeDiameter unchanged, while a non-shell
            // cone passes it divided by 12. Half of the resulting diameter is the radius used by
            // the skipped-tilt offsets and by ComputeExtraLength.
            if (cone.m_chIsShell == 'Y')
            {

  
                ExtraRadialRise = cone.ConeDiameter(pNozzle.m_fDistance) ;
     
            }
            else
            {
     
                ExtraRadialRise = cone.ConeDiameter(pNozzle.m_fDistance / 12);
            }
           



            float NozzleConeRadius = ExtraRadialRise / 2;


            // Axial distance to the nozzle. For a shell it is the nozzle distance times 12; for a
            // non-shell ('N') it is the distance as given. This value becomes a below.
            float dColumnDistance = pNozzle.m_fDistance * 12;
           
            if(cone.m_chIsShell=='N')
            {
                dColumnDistance = pNozzle.m_fDistance;
            }


            bool bIsRotated = false;
            bool bIsInverted = false;
            bool bSkipTilt = false;
            float initialTiltAngle = pNozzle.m_fReferenceAngle;
            PartComponentDefinition oCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            // The move definition works on all of the nozzle bodies at once. Its operations are
            // only applied when MoveFeatures.Add runs at the end.
            MoveDefinition oMoveDefinition = oCompDef.Features.MoveFeatures.CreateMoveDefinition(bodyCollection);
            iNozzle.rotateHillside(oPartDoc, oMoveDefinition, ref bSkipTilt, pNozzle, pElement, initialTiltAngle);
            float parallel_length_ExtraLength = 0.0f;
            float cone_diameter_ExtraLength = 0.0f, cone_diameter_ExtraLength_A = 0.0f;
            float nozzleDiameter0 = pNozzle.m_fNominalDiameter;
            // When m_nNozzleDataBase is positive, the nominal diameter is divided by 25.4 before
            // it is passed to ComputeExtraLength.
            if (m_active_inp.m_nNozzleDataBase > 0)
            {
                nozzleDiameter0 = nozzleDiameter0 / 25.4f;
            }
            // Fills cone_diameter_ExtraLength, aExtraLengthPartA and aExtraLengthPartB through
            // ref. cone_diameter_ExtraLength is later passed to DegreeToRadian, so the code treats
            // it as an angle in degrees. Parts A and B become the c offset and the third drag
            // component.
            cone.ComputeExtraLength((float)Math.Abs(pNozzle.m_fOffset), dColumnDistance, nozzleLayoutAngle, nozzleDiameter0, ref cone_diameter_ExtraLength, NozzleConeRadius, ref aExtraLengthPartA, ref aExtraLengthPartB);

       
            float angleToRotateOnLocalZAxisToMakeItAlongCenterLineOfCone = 0;
            if (pNozzle.m_fAngleShlNoz <= 90.001f && pNozzle.m_fAngleShlNoz > 0) // less than 90.001 and greater than zero
            {
                angleToRotateOnLocalZAxisToMakeItAlongCenterLineOfCone = 90 - pNozzle.m_fAngleShlNoz + cone_diameter_ExtraLength;
            }
            else if (pNozzle.m_fAngleShlNoz >= 90.001f && pNozzle.m_fAngleShlNoz <= 180.0001f) // between 90 and 180;
            {
                angleToRotateOnLocalZAxisToMakeItAlongCenterLineOfCone = 180 - pNozzle.m_fAngleShlNoz + cone_diameter_ExtraLength;
            }

            

            


            



            // Orientations up to 2 build along Y: a is the drag along Y, c the sideways drag and
            // tempMoveDistance the out-of-plane drag. For a non-shell cone ('N'), orientation 2
            // marks the nozzle inverted and any other value here marks it rotated. These flags
            // change the tilt angle and add extra drags.
            if (cone.m_nOrientation <= 2)
            {
                c = aExtraLengthPartA;
                a = dColumnDistance;
                
                tempMoveDistance = aExtraLengthPartB;

                if(cone.m_chIsShell=='N')
                {
                    if(cone.m_nOrientation==2)
                    {
                        bIsInverted = true;
                    }
                    else
                    {
                        bIsRotated = true;
                    }
                }

                if (!bSkipTilt)
                {
                    // Eccentric cone: the nozzle is first turned -90 degrees about its Z axis and
                    // then swung by the layout angle about Y. It is then dragged in by half the
                    // inside diameter and placed with c, a and -tempMoveDistance. The sign of c is
                    // flipped for orientations other than 1.
                    if (cone.m_chIsConcentric == 'N')
                    {
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(-90.00));
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oYAxis, true, Global.DegreeToRadian(nozzleLayoutAngle));
                        if (cone.m_nOrientation == 1)
                        {
                            oMoveDefinition.AddFreeDrag(-((float)cone.m_fInsideDiameter / 2) * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                            oMoveDefinition.AddFreeDrag(c * IGlobalRenderer.InchtoCmMultiplier, a * IGlobalRenderer.InchtoCmMultiplier, -tempMoveDistance * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        else
                        {
                            oMoveDefinition.AddFreeDrag(-((float)cone.m_fInsideDiameter / 2) * IGlobalRenderer.InchtoCmMultiplier, 0.0, 0.0);
                            oMoveDefinition.AddFreeDrag(-c * IGlobalRenderer.InchtoCmMultiplier, a * IGlobalRenderer.InchtoCmMultiplier, -tempMoveDistance * IGlobalRenderer.InchtoCmMultiplier);
                        }
                    }
                    else
                    {
                        
                        float AngleForReducingHeight = 0.0f;

                        // A radial nozzle tilts to follow the cone wall. Example with
                        // cone_diameter_ExtraLength = 10: on a narrowing, non-inverted,
                        // non-rotated cone the tilt is -80 degrees; on a widening one it is -100.
                        // Inverted always uses -(extra + 90) and rotated uses -(90 - extra). A
                        // non-radial nozzle simply uses the negated shell-to-nozzle angle.
                        if(pNozzle.m_bRadialNozzle)
                        {
                            if(!bIsInverted && !bIsRotated)
                            {
                                if(cone.m_fToEndDiameter < cone.m_fInsideDiameter)
                                {
                                    AngleForReducingHeight = -(90 - cone_diameter_ExtraLength); 
                                }
                                else
                                {
                                    AngleForReducingHeight = -(cone_diameter_ExtraLength + 90); 
                                }
                            }
                            else
                            {
                                if (bIsInverted)
                                {
                                    AngleForReducingHeight = -(cone_diameter_ExtraLength + 90);
                                }
                                else
                                {
                                    AngleForReducingHeight = -(90 - cone_diameter_ExtraLength);
                                }
                            }
                            // An inverted nozzle at an axial distance of about zero (0.001 or
                            // less) points straight along the axis (180 degrees), and both
                            // sideways offsets are cleared so it sits on the axis.
                            if(bIsInverted && (a <= 0.001f))
                            {
                                AngleForReducingHeight = 180;
                                c = 0.0f;
                                tempMoveDistance = 0.0f;
                            }
                            // A rotated nozzle at or beyond the full reducing height points along
                            // the axis the other way (0 degrees), again with both sideways offsets
                            // cleared.
                            if (bIsRotated && (a >= (lReducingHeigth - 0.001f)))
                            {
                                AngleForReducingHeight = 0;
                                c = 0.0f;
                                tempMoveDistance = 0.0f;
                            }
                        }
                        else
                        {
                            AngleForReducingHeight = -pNozzle.m_fAngleShlNoz;
                        }
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(AngleForReducingHeight));
                        // An inverted nozzle is dragged down by one cone length first, with the
                        // out-of-plane offset, and then gets the normal drag. The layout rotation
                        // about Y comes last, so it sweeps the already offset nozzle around the
                        // cone.
                        if (bIsInverted)
                        {

                            oMoveDefinition.AddFreeDrag(0, (-cone.m_fConeLength * IGlobalRenderer.InchtoCmMultiplier), tempMoveDistance * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        

                        oMoveDefinition.AddFreeDrag(c * IGlobalRenderer.InchtoCmMultiplier, a * IGlobalRenderer.InchtoCmMultiplier, tempMoveDistance * IGlobalRenderer.InchtoCmMultiplier);

                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oYAxis, true, Global.DegreeToRadian(nozzleLayoutAngle));
                       
                    }
                }
                else
                {
                    // Skipped tilt: the nozzle is only dragged to a point on a circle of radius
                    // NozzleConeRadius at the layout angle, at height dColumnDistance. Example:
                    // radius 10 at 90 degrees gives about 0 in X and -10 in Z.
                    // cone_diameter_ExtraLength is reused here as the axial drag.
                    parallel_length_ExtraLength = (float)(NozzleConeRadius * Math.Cos(lCenterAngle));
                    
                    cone_diameter_ExtraLength = dColumnDistance;
                    cone_diameter_ExtraLength_A = NozzleConeRadius * (float)(Math.Sin(lCenterAngle));
                    oMoveDefinition.AddFreeDrag(parallel_length_ExtraLength * IGlobalRenderer.InchtoCmMultiplier,
                             cone_diameter_ExtraLength * IGlobalRenderer.InchtoCmMultiplier,
                             -cone_diameter_ExtraLength_A * IGlobalRenderer.InchtoCmMultiplier);


                    if (bIsInverted)
                    {
                        oMoveDefinition.AddFreeDrag(0, (-cone.m_fConeLength * IGlobalRenderer.InchtoCmMultiplier), tempMoveDistance * IGlobalRenderer.InchtoCmMultiplier);
                    }
                    if(bIsRotated)
                    {
                        oMoveDefinition.AddFreeDrag(0, (0) * IGlobalRenderer.InchtoCmMultiplier, tempMoveDistance * IGlobalRenderer.InchtoCmMultiplier);
                    }

                }
            }
            else
            {
                // Orientations 3 and 4 build along X, so a drags along X and c along Y. The layout
                // rotation uses the nozzle's X axis instead of Y.
                a = dColumnDistance;
                c = aExtraLengthPartA;
                tempMoveDistance = aExtraLengthPartB;
                if (!bSkipTilt)
                {
                    // Eccentric cone: swing by the negated layout angle about X, push out by half
                    // the inside diameter in Y, then place with a, c and tempMoveDistance.
                    if (cone.m_chIsConcentric == 'N')
                    {
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oXAxis, true, Global.DegreeToRadian(-nozzleLayoutAngle));

                        oMoveDefinition.AddFreeDrag(0, ((float)cone.m_fInsideDiameter / 2) * IGlobalRenderer.InchtoCmMultiplier, 0.0);
                        oMoveDefinition.AddFreeDrag(a * IGlobalRenderer.InchtoCmMultiplier, c * IGlobalRenderer.InchtoCmMultiplier, tempMoveDistance * IGlobalRenderer.InchtoCmMultiplier);
                    }
                    else
                    {
                        // A radial nozzle on a concentric cone tilts by the extra angle about Z:
                        // negative when the cone narrows, positive when it widens. A non-radial
                        // nozzle is turned -90 degrees and then by the shell-to-nozzle angle.
                        if (pNozzle.m_bRadialNozzle)
                        {
                            if (cone.m_fToEndDiameter < cone.m_fInsideDiameter)
                            {
                                oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(-cone_diameter_ExtraLength));
                            }
                            else
                            {
                                oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(cone_diameter_ExtraLength));
                            }
                        }
                        else
                        {
                            oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(-90));
                            oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oZAxis, true, Global.DegreeToRadian(pNozzle.m_fAngleShlNoz));
                        }
                        // The drag comes before the layout rotation about X, so the offset nozzle
                        // is swept around the cone's axis by the layout angle.
                        oMoveDefinition.AddFreeDrag(a * IGlobalRenderer.InchtoCmMultiplier, c * IGlobalRenderer.InchtoCmMultiplier, tempMoveDistance * IGlobalRenderer.InchtoCmMultiplier);
                        oMoveDefinition.AddRotateAboutAxis(iNozzle.m_oXAxis, true, Global.DegreeToRadian(-nozzleLayoutAngle));
                    }
                }
                else
                {
                    // Skipped tilt along X: the axial drag is a, and the cone radius is split by
                    // the cosine and sine of the layout angle into the Y and Z drags.
                    parallel_length_ExtraLength = a;
                    
                    cone_diameter_ExtraLength = (float)(NozzleConeRadius * Math.Cos(lCenterAngle));
                    
                    cone_diameter_ExtraLength_A =  NozzleConeRadius * (float)(Math.Sin(lCenterAngle));
                   
                    oMoveDefinition.AddFreeDrag(parallel_length_ExtraLength * IGlobalRenderer.InchtoCmMultiplier,
                                    cone_diameter_ExtraLength * IGlobalRenderer.InchtoCmMultiplier,
                                    cone_diameter_ExtraLength_A * IGlobalRenderer.InchtoCmMultiplier);
                }
            }
            // Adding the move feature applies all the queued operations at once. The part's
            // collections are 1-based, so the loop copies bodies 1 to Count into a new collection
            // for the caller.
            MoveFeature oMoveFeature = oCompDef.Features.MoveFeatures.Add(oMoveDefinition);
            TransientObjects oTObjs = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection oResultantCollection = oTObjs.CreateObjectCollection();
            for (int i = 1; i <= oMoveFeature.SurfaceBodies.Count; i++)
                oResultantCollection.Add(oMoveFeature.SurfaceBodies[i]);
            return oResultantCollection;
        }
        /// <summary>
        /// Builds the outline body that a pad would occupy on the cone wall and returns it without
        /// colouring it. Its inner radius is the outer face of the wall and its thickness is the
        /// pad thickness. It reuses Draw3D's three build paths, but here the eccentric path leaves
        /// a transient body, and the other paths create hidden dummy solids. padRadius is read but
        /// the outline covers the whole section length.
        /// </summary>
        public override SurfaceBody DrawOuter3D(PartDocument oPartDoc, Point center, Element pElement, CDetail pDetail)
        {
            CCone cone = (CCone)pElement;
           
            Inventor.Application oInventorApplication = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef = (IGlobalRenderer.GetComponentDefinition(oPartDoc));
            TransientObjects oTransObjs = oInventorApplication.TransientObjects;
            ObjectCollection oResultantProfiles = oTransObjs.CreateObjectCollection();
            float lDisanceToCone = 0.0f;
            SurfaceBody oSurfaceBody=null;
            float padRadius = (pDetail.GetPadDiameter()/2);
            // Pad thickness added on top of the wall's outer face to give the outline's outer
            // radius.
            float padHeight = (pDetail.GetPadThickness());
            lDisanceToCone = (cone.m_fDistance * 12);

            float irFrom, ior, orFrom, oor;

            // irFrom is the wall's outer face in both branches. With m_bOD the given diameter is
            // already that face. Otherwise the thickness is added: inside diameter 48, thickness
            // 0.5 and pad 0.75 give irFrom = 24.5 and ior = 25.25. Unlike Draw3D, these radii are
            // not rounded.
            if (cone.m_bOD)
            {
                irFrom = (cone.m_fInsideDiameter / 2.0f);
                ior = irFrom + padHeight;
                orFrom = (cone.m_fToEndDiameter / 2.0f);
                oor = orFrom + padHeight;
            }
            else
            {
                irFrom = cone.m_fInsideDiameter / 2.0f + cone.m_fFinishedThkness;
                ior = irFrom + padHeight;
                orFrom = cone.m_fToEndDiameter / 2.0f + cone.m_fFinishedThkness;
                oor = orFrom + padHeight;
            }

            Point bOuterCenterPoint = null;
            Point bInnerCenterPoint = null;

            float ecenter = (cone.m_fToEndDiameter - cone.m_fInsideDiameter) / 2.0f;
            float sMove = ((cone.m_chIsConcentric == 'N' || cone.m_chIsConcentric == 'n') ? ecenter : 0.0f);
            bOuterCenterPoint = oInventorApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                        center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                        center.Z * IGlobalRenderer.InchtoCmMultiplier);
            // Same far-end point rule as Draw3D: +Y with -sMove for orientations 1 and 2, and +X
            // with +sMove for 3 and 4, at the section length. Other orientation values leave it
            // null.
            switch (cone.m_nOrientation)
            {
                case 1:
                    bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X - sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                          (center.Y + lDisanceToCone) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                          center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;
                case 2:
                    bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X - sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                          (center.Y + lDisanceToCone) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                          center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;
                case 3:
                    bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + lDisanceToCone) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                           (center.Y + sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                           center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;
                case 4:
                    bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + lDisanceToCone) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                           (center.Y + sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                           center.Z * IGlobalRenderer.InchtoCmMultiplier);
                    break;
            }
          
            if (cone.m_chIsShell == 'Y' || cone.m_chIsShell == 'y')
            {
                // Eccentric shell outline: the same two-loft difference as Draw3D, but the work
                // planes are not construction planes (false). The result stays a transient body,
                // with no solid feature created from it.
                if (cone.m_chIsConcentric == 'N' || cone.m_chIsConcentric == 'n')
                {
                    TransientBRep oTransBRep = oInventorApplication.TransientBRep;
                    WorkPlane oWorkPlaneOuter=null, oWorkPlaneInner=null;

                    switch (cone.m_nOrientation)
                    {
                        case 1://up
                            oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], (center.Y * IGlobalRenderer.InchtoCmMultiplier), false);
                            oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], bInnerCenterPoint.Y, false);
                            break;
                        case 2://Down
                            oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], (center.Y * IGlobalRenderer.InchtoCmMultiplier), false);
                            oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], bInnerCenterPoint.Y, false);
                            break;
                        case 3://Right
                            oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], (bOuterCenterPoint.X), false);
                            oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], bInnerCenterPoint.X, false);
                            break;
                        case 4://Left
                            oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], (bOuterCenterPoint.X), false);
                            oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], bInnerCenterPoint.X, false);
                            break;
                    }
                    SketchPoint osketchPointout=null, osketchPointin=null, osketchPointout1=null, osketchPointin1=null;
                    PlanarSketch osketchOuter = null; osketchOuter = oPartCompDef.Sketches.Add(oWorkPlaneOuter);
                    PlanarSketch osketchInner=null; osketchInner = oPartCompDef.Sketches.Add(oWorkPlaneInner);
                    PlanarSketch osketchOuter1=null; osketchOuter1 = oPartCompDef.Sketches.Add(oWorkPlaneOuter);
                    PlanarSketch osketchInner1=null; osketchInner1 = oPartCompDef.Sketches.Add(oWorkPlaneInner);


                    TransientGeometry oTG = oInventorApplication.TransientGeometry;
                    switch (cone.m_nOrientation)
                    {
                        case 1:
                            osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                            osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                            osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                            osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                            break;
                        case 2:
                            osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                            osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                            osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                            osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);

                            break;
                        case 3:
                            osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                            osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                            osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                            osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                            break;
                        case 4:
                            osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                            osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                            osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                            osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                            break;
                    }

                    SketchCircle osketchCircleOut = osketchOuter.SketchCircles.AddByCenterRadius(osketchPointout, ior * IGlobalRenderer.InchtoCmMultiplier);
                    Profile aProfileOut = osketchOuter.Profiles.AddForSolid(true);


                    SketchCircle osketchCircleIn = osketchInner.SketchCircles.AddByCenterRadius(osketchPointin, oor * IGlobalRenderer.InchtoCmMultiplier);
                    Profile aProfileIn = osketchInner.Profiles.AddForSolid(true);

                    ObjectCollection oLoftProfiles = null;
                    oLoftProfiles = oInventorApplication.TransientObjects.CreateObjectCollection();
                    oLoftProfiles.Add(aProfileOut);
                    oLoftProfiles.Add(aProfileIn);
                    LoftDefinition oLoftDef = oPartCompDef.Features.LoftFeatures.CreateLoftDefinition(oLoftProfiles, PartFeatureOperationEnum.kNewBodyOperation);
                    LoftFeature oLoftFeature = oPartCompDef.Features.LoftFeatures.Add(oLoftDef);




                    SketchCircle osketchCircleOut1 = osketchOuter1.SketchCircles.AddByCenterRadius(osketchPointout1, irFrom * IGlobalRenderer.InchtoCmMultiplier);
                    Profile aProfileOut1 = osketchOuter1.Profiles.AddForSolid(true);


                    SketchCircle osketchCircleIn1 = osketchInner1.SketchCircles.AddByCenterRadius(osketchPointin1, orFrom * IGlobalRenderer.InchtoCmMultiplier);
                    Profile aProfileIn1 = osketchInner1.Profiles.AddForSolid(true);


                    ObjectCollection oLoftProfiles1 = null;
                    oLoftProfiles1 = oInventorApplication.TransientObjects.CreateObjectCollection();
                    oLoftProfiles1.Add(aProfileOut1);
                    oLoftProfiles1.Add(aProfileIn1);
                    LoftDefinition oLoftDef1 = oPartCompDef.Features.LoftFeatures.CreateLoftDefinition(oLoftProfiles1, PartFeatureOperationEnum.kNewBodyOperation);
                    LoftFeature oLoftFeature1 = oPartCompDef.Features.LoftFeatures.Add(oLoftDef1);

                    // Subtracts the inner loft copy from the outer loft copy, then hides the lofts
                    // and both work planes. The returned oTemp exists only as a transient body.
                    SurfaceBody oTemp = oTransBRep.Copy(oLoftFeature.SurfaceBodies[1]);
                    SurfaceBody oTemp1 = oTransBRep.Copy(oLoftFeature1.SurfaceBodies[1]);
                    oTransBRep.DoBoolean(oTemp, oTemp1, BooleanTypeEnum.kBooleanTypeDifference);
                    oLoftFeature.SurfaceBodies[1].Visible = false;
                    oLoftFeature1.SurfaceBodies[1].Visible = false;
                    oWorkPlaneOuter.Visible = false;
                    oWorkPlaneInner.Visible = false;
                    oSurfaceBody = oTemp;
                }
                else
                {
                    // Concentric shell outline via InsertCone with IsDummy true, so the solid is
                    // created but hidden and not coloured.
                    oSurfaceBody = InsertCone(oPartDoc, bOuterCenterPoint, bInnerCenterPoint, ior, oor, irFrom, orFrom, cone, cone.m_fFinishedThkness,true);
                }
            }
            else
            {
                // Non-shell outline via InsertCone2 with IsDummy true. The cylinder and cone parts
                // are hidden, and their join is returned.
                oSurfaceBody = InsertCone2(ref center, oPartDoc, lDisanceToCone, irFrom, orFrom, ior, oor, cone,true);
            }
            return oSurfaceBody;
        }
        /// <summary>
        /// Draws insulation around the cone and always returns null. It does nothing when the cone
        /// has no insulation. A zero or negative thickness asks the user whether to continue: Yes
        /// sets the thickness to 0.01 and logs it, and No logs and returns without drawing. The
        /// insulation's inner radius is the wall's outer face, and its thickness is the insulation
        /// thickness. The body is built by the same three paths as Draw3D and then restyled with
        /// the insulation colour. Exceptions are logged with the insulation detail id.
        /// </summary>
        public  override ObjectCollection DrawInsulation3D(PartDocument oPartDoc, Element pElement, Point center)
        {
            CCone pCone = (CCone)pElement;
            try
            {
                if (pCone.m_pInsulation != null)
                {
                    if (pCone.m_pInsulation.m_fThkness <= 0)
                    {
                        string notes = "Insulation Thickness for " + (pCone.m_strDesc != null && pCone.m_strDesc.Trim().Length > 0 ? pCone.m_strDesc : "Cone") + " is 0.";
                        if (MessageBox.Show("Insulation Thickness for " + (pCone.m_strDesc != null && pCone.m_strDesc.Trim().Length > 0 ? pCone.m_strDesc : "Cone") + " is 0.\nDo you want to continue with default thickness = 0.1 inch?",
                       "Insulation Thickness", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The default written back into the insulation object is 0.01, so
                            // later draws of the same cone no longer prompt.
                            pCone.m_pInsulation.m_fThkness = 0.01f;
                            notes += " is 0. So drawn with default thickness 0.01";
                            m_active_inp.GetLogHandler().WriteLog( "\t" + notes);
                        }
                        else
                        {
                            notes += " You choosed to skip drawing with default thickness.";
                            m_active_inp.GetLogHandler().WriteLog("\t" + notes);
                           
                            return null;
                        }
                    }
                    float irFrom, ior, orFrom, oor;
                    // With m_bOD, the thickness terms cancel, so irFrom is half the given
                    // diameter, which is the wall's outer face. Otherwise the thickness is added
                    // to reach that face. The insulation thickness is then added for the outer
                    // radii: inside diameter 48 and insulation 2 give irFrom = 24 and ior = 26.
                    if (pCone.m_bOD)
                    {
                        irFrom = pCone.m_fInsideDiameter / 2 - pCone.m_fFinishedThkness + pCone.m_fFinishedThkness;
                        orFrom = pCone.m_fToEndDiameter / 2 - pCone.m_fFinishedThkness + pCone.m_fFinishedThkness;
                        ior = irFrom + pCone.m_pInsulation.m_fThkness;
                        oor = orFrom + pCone.m_pInsulation.m_fThkness;
                    }
                    else
                    {
                        irFrom = pCone.m_fInsideDiameter / 2 + pCone.m_fFinishedThkness;
                        orFrom = pCone.m_fToEndDiameter / 2 + pCone.m_fFinishedThkness;
                        ior = irFrom + pCone.m_pInsulation.m_fThkness;
                        oor = orFrom + pCone.m_pInsulation.m_fThkness;
                    }
                    // Insulation length along the axis, scaled by 12 like the cone's own distance.
                    // The far-end point uses this length instead of the section length.
                    float lnewHeight = pCone.m_pInsulation.m_fHeight * 12;
                    float dColumnDistance = pCone.m_pInsulation.m_fDistance * 12;
                    Inventor.Application oInventorApplication = IGlobalRenderer.GetApplication();
                    PartComponentDefinition oPartCompDef = (IGlobalRenderer.GetComponentDefinition(oPartDoc));


                    Point bOuterCenterPoint = null;
                    Point bInnerCenterPoint = null;


                    float ecenter = (pCone.m_fToEndDiameter - pCone.m_fInsideDiameter) / 2;
                    float sMove = ((pCone.m_chIsConcentric == 'N' || pCone.m_chIsConcentric == 'n') ? ecenter : 0);
                    bOuterCenterPoint = oInventorApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                center.Z * IGlobalRenderer.InchtoCmMultiplier);

                    switch (pCone.m_nOrientation)
                    {

                        case 1:

                            bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X - sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                    (center.Y + lnewHeight) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                    center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;
                        case 2:



                            bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X - sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  (center.Y + lnewHeight) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;

                        case 3:



                            bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + lnewHeight) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  (center.Y + sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;

                        case 4:


                            bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + lnewHeight) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  (center.Y + sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                  center.Z * IGlobalRenderer.InchtoCmMultiplier);
                            break;
                    }

                    

                    // Shell paths match Draw3D, with the insulation radii: an eccentric shell gets
                    // a lofted difference made into a solid with its planes hidden, and a
                    // concentric shell goes to InsertCone with the insulation thickness. The
                    // non-shell path calls InsertCone2, which takes its lengths from the cone
                    // fields rather than lnewHeight.
                    if (pCone.m_chIsShell == 'Y' || pCone.m_chIsShell == 'y')
                    {
                        if (pCone.m_chIsConcentric == 'N' || pCone.m_chIsConcentric == 'n')
                        {
                            TransientBRep oTransBRep = oInventorApplication.TransientBRep;
                            WorkPlane oWorkPlaneOuter=null, oWorkPlaneInner=null;

                            switch (pCone.m_nOrientation)
                            {
                                case 1://up
                                    oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], (center.Y * IGlobalRenderer.InchtoCmMultiplier), false);
                                    oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], bInnerCenterPoint.Y, false);
                                    break;
                                case 2://Down
                                    oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], (center.Y * IGlobalRenderer.InchtoCmMultiplier), false);
                                    oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[2], bInnerCenterPoint.Y, false);
                                    break;
                                case 3://Right
                                    oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], (bOuterCenterPoint.X), false);
                                    oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], bInnerCenterPoint.X, false);
                                    break;
                                case 4://Left
                                    oWorkPlaneOuter = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], (bOuterCenterPoint.X), false);
                                    oWorkPlaneInner = oPartCompDef.WorkPlanes.AddByPlaneAndOffset(oPartCompDef.WorkPlanes[1], bInnerCenterPoint.X, false);
                                    break;
                            }
                            SketchPoint osketchPointout, osketchPointin, osketchPointout1, osketchPointin1;

                            osketchPointout = null;
                            osketchPointin = null;
                            osketchPointout1 = null;
                            osketchPointin1 = null;
                            PlanarSketch osketchOuter = null; osketchOuter = oPartCompDef.Sketches.Add(oWorkPlaneOuter);
                            PlanarSketch osketchInner = null; osketchInner = oPartCompDef.Sketches.Add(oWorkPlaneInner);
                            PlanarSketch osketchOuter1 = null; osketchOuter1 = oPartCompDef.Sketches.Add(oWorkPlaneOuter);
                            PlanarSketch osketchInner1 = null; osketchInner1 = oPartCompDef.Sketches.Add(oWorkPlaneInner);


                            TransientGeometry oTG = oInventorApplication.TransientGeometry;
                            switch (pCone.m_nOrientation)
                            {
                                case 1:
                                    osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                                    osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                                    osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                                    osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                                    break;
                                case 2:
                                    osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                                    osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                                    osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.X, 0), true);
                                    osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.X, 0), true);
                                    break;
                                case 3:
                                    osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                                    osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                                    osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                                    osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                                    break;
                                case 4:
                                    osketchPointout = osketchOuter.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                                    osketchPointin = osketchInner.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                                    osketchPointout1 = osketchOuter1.SketchPoints.Add(oTG.CreatePoint2d(bOuterCenterPoint.Y, 0), true);
                                    osketchPointin1 = osketchInner1.SketchPoints.Add(oTG.CreatePoint2d(bInnerCenterPoint.Y, 0), true);
                                    break;
                            }

                            SketchCircle osketchCircleOut = osketchOuter.SketchCircles.AddByCenterRadius(osketchPointout, ior * IGlobalRenderer.InchtoCmMultiplier);
                            Profile aProfileOut = osketchOuter.Profiles.AddForSolid(true);


                            SketchCircle osketchCircleIn = osketchInner.SketchCircles.AddByCenterRadius(osketchPointin, oor * IGlobalRenderer.InchtoCmMultiplier);
                            Profile aProfileIn = osketchInner.Profiles.AddForSolid(true);

                            ObjectCollection oLoftProfiles = null;
                            oLoftProfiles = oInventorApplication.TransientObjects.CreateObjectCollection();
                            oLoftProfiles.Add(aProfileOut);
                            oLoftProfiles.Add(aProfileIn);
                            LoftDefinition oLoftDef = oPartCompDef.Features.LoftFeatures.CreateLoftDefinition(oLoftProfiles, PartFeatureOperationEnum.kNewBodyOperation);
                            LoftFeature oLoftFeature = oPartCompDef.Features.LoftFeatures.Add(oLoftDef);




                            SketchCircle osketchCircleOut1 = osketchOuter1.SketchCircles.AddByCenterRadius(osketchPointout1, irFrom * IGlobalRenderer.InchtoCmMultiplier);
                            Profile aProfileOut1 = osketchOuter1.Profiles.AddForSolid(true);


                            SketchCircle osketchCircleIn1 = osketchInner1.SketchCircles.AddByCenterRadius(osketchPointin1, orFrom * IGlobalRenderer.InchtoCmMultiplier);
                            Profile aProfileIn1 = osketchInner1.Profiles.AddForSolid(true);


                            ObjectCollection oLoftProfiles1 = null;
                            oLoftProfiles1 = oInventorApplication.TransientObjects.CreateObjectCollection();
                            oLoftProfiles1.Add(aProfileOut1);
                            oLoftProfiles1.Add(aProfileIn1);
                            LoftDefinition oLoftDef1 = oPartCompDef.Features.LoftFeatures.CreateLoftDefinition(oLoftProfiles1, PartFeatureOperationEnum.kNewBodyOperation);
                            LoftFeature oLoftFeature1 = oPartCompDef.Features.LoftFeatures.Add(oLoftDef1);


                            SurfaceBody resultSurfaceBody = oTransBRep.Copy(oLoftFeature.SurfaceBodies[1]);
                            SurfaceBody resultSurfaceBody1 = oTransBRep.Copy(oLoftFeature1.SurfaceBodies[1]);
                            oTransBRep.DoBoolean(resultSurfaceBody, resultSurfaceBody1, BooleanTypeEnum.kBooleanTypeDifference);


                            NonParametricBaseFeature npBaseFeatures = IGlobalRenderer.CreateSolid(oPartDoc, resultSurfaceBody);

                            oLoftFeature.SurfaceBodies[1].Visible = false;
                            oLoftFeature1.SurfaceBodies[1].Visible = false;
                            oWorkPlaneOuter.Visible = false;
                            oWorkPlaneInner.Visible = false;
                                                       
                        }
                        else
                        {
                            InsertCone(oPartDoc, bOuterCenterPoint, bInnerCenterPoint, ior, oor, irFrom, orFrom, pCone, pCone.m_pInsulation.m_fThkness);
                        }
                    }
                    else
                        InsertCone2(ref center, oPartDoc, lnewHeight, irFrom, orFrom, ior, oor, pCone);


                    Color color;
                    Inventor.RenderStyle renderStyle;
                    PartFeature oPF;
                    // Restyles the newest feature with the insulation colour. This overrides the
                    // cone colour that InsertCone or InsertCone2 may have just applied to the same
                    // feature.
                    color = IGlobalRenderer.GetRegistrySetting().InsulationColor;
                    renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Insulation");
                    oPF = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPF.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, renderStyle);
                    // Writes the insulation's properties into the part document, using the input's
                    // units, but only when an input object is present.
                    if (m_active_inp != null)
                    {
                        pCone.m_pInsulation.UpdateiProperties(m_active_inp.m_unit, m_active_inp.m_unitLabel);

                        IGlobalRenderer.UpdateiPropertes(pCone.m_pInsulation.GetProperties(), oPartDoc);
                    }
                }
            }
            catch 
            {
                // Logs the failure with the element type, the cone description and the insulation
                // detail id. The method still returns null.
                m_active_inp.GetLogHandler().WriteLog(pElement.m_nType, pCone.m_strDesc, "Insulation", pCone.m_pInsulation.m_strDetailID);

            }
            return null;
        }
        /// <summary>
        /// Draws a lining inside the cone wall and colours it with the lining colour. The lining's
        /// outer radius follows the cone surface at the lining's start and end distances, and it is
        /// thinned inward by the lining thickness. The solid spans from the lining distance to that
        /// distance plus its height along the axis. There is no try/catch, so failures here reach
        /// the caller.
        /// </summary>
        public override void DrawLining3D(PartDocument oPartDoc, Element pElement, Point center)
        {
            CCone pCone = (CCone)pElement;
            if (pCone.m_pLining != null)
            {
                float cbackup;
                if (pCone.m_bOD)
                    cbackup = pCone.m_fInsideDiameter - 2 * pCone.m_fFinishedThkness;
                else
                    cbackup = pCone.m_fInsideDiameter;
                
                // Radii from ConeDiameter at the lining's far end (irFrom) and near end (orFrom),
                // each pulled in by 0.001. The inner radii subtract the thickness and another
                // 0.001. Example: a diameter of 40 and thickness 0.25 give irFrom = 19.999 and ior
                // = 19.748.
                float irFrom = pCone.ConeDiameter(pCone.m_pLining.m_fDistance + pCone.m_pLining.m_fHeight) / 2 - 0.001f;
                float  ior = irFrom - pCone.m_pLining.m_fThkness - 0.001f;
                float  orFrom = pCone.ConeDiameter(pCone.m_pLining.m_fDistance) / 2 - 0.001f;
                float  oor = orFrom - pCone.m_pLining.m_fThkness - 0.001f;
                float lnewHeight = pCone.m_pLining.m_fHeight * 12;
                float dColumnDistance = pCone.m_pLining.m_fDistance * 12;
                // A non-shell cone replaces these radii. The far-end radius comes from
                // ConeDiameter at the smaller of the scaled height and the cone length, divided
                // back by 12. The near-end radius is half the far-end diameter m_fToEndDiameter.
                if (pCone.m_chIsShell == 'N')
                {
                    irFrom = pCone.ConeDiameter(Math.Abs(Math.Min(lnewHeight, pCone.m_fConeLength)/12))/2;
                    ior = irFrom- pCone.m_pLining.m_fThkness;
                    orFrom = pCone.m_fToEndDiameter / 2;
                    oor = orFrom - pCone.m_pLining.m_fThkness;
                }

                Inventor.Application oInventorApplication = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartCompDef = (IGlobalRenderer.GetComponentDefinition(oPartDoc));



                Point bOuterCenterPoint = null;
                Point bInnerCenterPoint = null;

                float ecenter = (pCone.m_fToEndDiameter - pCone.m_fInsideDiameter) / 2;
                float sMove = ((pCone.m_chIsConcentric == 'N' || pCone.m_chIsConcentric == 'n') ? ecenter : 0);

                // Both axis points are shifted along the build axis by the lining distance, and
                // the far point by distance plus height. The far point also gets the eccentric
                // shift sMove, following the same signs as Draw3D.
                switch (pCone.m_nOrientation)
                {
                    case 1:
                        bOuterCenterPoint = oInventorApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                           (center.Y + dColumnDistance) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X - sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                (center.Y + dColumnDistance + lnewHeight) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                                center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;




                    case 2:


                        bOuterCenterPoint = oInventorApplication.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               (center.Y + dColumnDistance) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X - sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              (center.Y + dColumnDistance + lnewHeight) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;

                    case 3:

                        bOuterCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + dColumnDistance) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + dColumnDistance + lnewHeight) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              (center.Y + sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;

                    case 4:

                        bOuterCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + dColumnDistance) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               center.Y * IGlobalRenderer.InchtoCmMultiplier,
                                                                                               center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        bInnerCenterPoint = oInventorApplication.TransientGeometry.CreatePoint((center.X + dColumnDistance + lnewHeight) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              (center.Y + sMove) * IGlobalRenderer.InchtoCmMultiplier,
                                                                                              center.Z * IGlobalRenderer.InchtoCmMultiplier);
                        break;
                }

                // Argument order maps to InsertCone's orFrom, orTo, irFrom, irTo. So the outer
                // surface runs from orFrom at the near end to irFrom at the far end, and the
                // hollow runs from oor to ior. A toriconical, concentric cone is routed through
                // IToriCone here as well.
                InsertCone(oPartDoc, bOuterCenterPoint, bInnerCenterPoint, orFrom, irFrom, oor, ior, pCone,pCone.m_pLining.m_fThkness);


                Color color;
                Inventor.RenderStyle renderStyle;
                PartFeature oPF;
                // InsertCone has already given the newest feature the cone colour; this replaces
                // it with the lining colour.
                color = IGlobalRenderer.GetRegistrySetting().LiningColor;
                renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Lining");
                oPF = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPF.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, renderStyle);
            }
        }
    }
}
