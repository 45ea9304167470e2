using System;
using Inventor;
using GalveVio;
using System.Reflection;

namespace VelleTra
{
    //This Class draws the Body Flange 3D element from data stored in the vessel
    //file: a flange ring, its hub and its bolt holes when the element has flange data,
    //otherwise a plain shell ring one element length long.
    //This Class inherits IElement class, as it processes Body Flange special attributes like
    //the flange dimensions, and its orientations: Vertical(Up/Down) or Horizontal(In/Out)
    public class IBodyFlange : IElement
    {
        /// <summary>
        /// Input context of the most recent Draw3D call. DrawInsulation3D logs through it.
        /// </summary>
        private CInput m_active_inp;
        public IBodyFlange()
        {
            m_active_inp = null;
        }

        ~IBodyFlange()
        {
        }

        //Draws 3D Body Flange member and returns its bodies (flange first, then the bodies
        //of the base class), or null when drawing fails.
        public ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, CBodyFlange bodyFlange)
        {
            m_active_inp = pDoc;
            ObjectCollection bodyCollection = null;

            try
            {
                //All dimensions are in inch as read from the vessel file; the element length is in feet.
                float fLength = bodyFlange.m_fDistance * 12;
                float fInnerRadius = bodyFlange.GetInsideDiameter(0f) / 2.0f;

                Inventor.Application _oInvApplication = IGlobalRenderer.GetApplication();
                TransientBRep oTransBRep = _oInvApplication.TransientBRep;
                bodyCollection = _oInvApplication.TransientObjects.CreateObjectCollection(Missing.Value);
                System.Drawing.Color oColorPref = IGlobalRenderer.GetRegistrySetting().BodyFlangeColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oColorPref.R, oColorPref.G, oColorPref.B, "Body Flange Color");

                CFlange pFlange = bodyFlange.m_pFlange;
                SurfaceBody oRingBody = null;
                SurfaceBody oHubBody = null;

                if (pFlange == null)
                {
                    // No flange design: a shell ring one finished thickness thick over the element length.
                    oRingBody = CreateRing(bodyFlange, center, 0, fLength, fInnerRadius, fInnerRadius + bodyFlange.m_fFinishedThkness, fInnerRadius + bodyFlange.m_fFinishedThkness);
                }
                else
                {
                    // The flange ring runs from center one flange thickness along the axis, from the
                    // element's inside radius to the flange outside radius.
                    float fFlangeThk = pFlange.m_fThkness;
                    oRingBody = CreateRing(bodyFlange, center, 0, fFlangeThk, fInnerRadius, pFlange.m_fOutsideDiameter / 2.0f, pFlange.m_fOutsideDiameter / 2.0f);

                    // Bolt holes of the bolt diameter, evenly spaced on the bolt circle.
                    if (pFlange.m_nBoltNumber > 0 && pFlange.m_fBoltDiameter > 0 && pFlange.m_fBoltCircleDiameter > 0)
                    {
                        float fBoltRadius = pFlange.m_fBoltCircleDiameter / 2.0f;
                        for (int i = 0; i < pFlange.m_nBoltNumber; i++)
                        {
                            double dAngle = 2 * Math.PI * i / pFlange.m_nBoltNumber;
                            float fA = (float)(fBoltRadius * Math.Cos(dAngle));
                            float fB = (float)(fBoltRadius * Math.Sin(dAngle));
                            SurfaceBody oHoleBody = oTransBRep.CreateSolidCylinderCone(
                                CreateAxisPoint(bodyFlange, center, 0, fA, fB), CreateAxisPoint(bodyFlange, center, fFlangeThk, fA, fB),
                                (pFlange.m_fBoltDiameter / 2.0f) * IGlobalRenderer.InchtoCmMultiplier, (pFlange.m_fBoltDiameter / 2.0f) * IGlobalRenderer.InchtoCmMultiplier,
                                (pFlange.m_fBoltDiameter / 2.0f) * IGlobalRenderer.InchtoCmMultiplier, Missing.Value);
                            oTransBRep.DoBoolean(oRingBody, oHoleBody, BooleanTypeEnum.kBooleanTypeDifference);
                        }
                    }

                    // The hub follows the ring, tapering from the large-end hub thickness at the ring
                    // to the small-end hub thickness over the hub length.
                    if (pFlange.m_fHubLength > 0 && pFlange.m_fLargeHubThkness > 0)
                    {
                        oHubBody = CreateRing(bodyFlange, center, fFlangeThk, fFlangeThk + pFlange.m_fHubLength, fInnerRadius,
                            fInnerRadius + pFlange.m_fLargeHubThkness, fInnerRadius + pFlange.m_fSmallHubThkness);
                    }
                }

                // Each body becomes a solid feature of its own, in the body flange colour.
                foreach (SurfaceBody oBody in new SurfaceBody[] { oRingBody, oHubBody })
                {
                    if (oBody == null)
                        continue;
                    NonParametricBaseFeature oBaseFeat = IGlobalRenderer.CreateSolid(oPartDoc, oBody);
                    PartFeature oPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                    bodyCollection.Add(oBaseFeat.SurfaceBodies[1]);
                }

                ObjectCollection items = base.Draw3D(ref center, oPartDoc, pDoc, bodyFlange);
                if (items != null)
                {
                    foreach (object item in items)
                        bodyCollection.Add(item);
                }

                // center is handed back by ref, advanced in inches by the element length, to where
                // the next element begins.
                if (bodyFlange.m_nOrientation > 2)
                    center = _oInvApplication.TransientGeometry.CreatePoint(center.X + fLength, center.Y, center.Z);
                else
                    center = _oInvApplication.TransientGeometry.CreatePoint(center.X, center.Y + fLength, center.Z);
            }
            catch
            {
                pDoc.GetLogHandler().WriteLog(bodyFlange.m_nType, bodyFlange.m_strDesc);
            }
            return bodyCollection;
        }

        //Returns the point (in cm) fAxial inch along the element axis from center, offset by fA and fB
        //inch across it. A vertical element runs along +Y (offsets in X and Z), a horizontal one along +X
        //(offsets in Y and Z).
        private Point CreateAxisPoint(Element pElement, Point center, float fAxial, float fA, float fB)
        {
            TransientGeometry oTG = IGlobalRenderer.GetApplication().TransientGeometry;
            switch (pElement.m_nOrientation)
            {
                case (int)GalveVio.Global.HorizontalOrientation.IN:
                case (int)GalveVio.Global.HorizontalOrientation.OUT:
                    return oTG.CreatePoint((center.X + fAxial) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Y + fA) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Z + fB) * IGlobalRenderer.InchtoCmMultiplier);
                default:
                    return oTG.CreatePoint((center.X + fA) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Y + fAxial) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Z + fB) * IGlobalRenderer.InchtoCmMultiplier);
            }
        }

        //Builds a transient hollow ring (or cone frustum) between fFrom and fTo inch along the axis:
        //inner radius fInnerRadius, outer radius fOuterFrom at fFrom and fOuterTo at fTo.
        private SurfaceBody CreateRing(Element pElement, Point center, float fFrom, float fTo, float fInnerRadius, float fOuterFrom, float fOuterTo)
        {
            TransientBRep oTransBRep = IGlobalRenderer.GetApplication().TransientBRep;
            Point oStartPoint = CreateAxisPoint(pElement, center, fFrom, 0, 0);
            Point oEndPoint = CreateAxisPoint(pElement, center, fTo, 0, 0);
            SurfaceBody oBody = oTransBRep.CreateSolidCylinderCone(oStartPoint, oEndPoint,
                fOuterFrom * IGlobalRenderer.InchtoCmMultiplier, fOuterFrom * IGlobalRenderer.InchtoCmMultiplier,
                fOuterTo * IGlobalRenderer.InchtoCmMultiplier, Missing.Value);
            if (fInnerRadius > 0)
            {
                SurfaceBody oBore = oTransBRep.CreateSolidCylinderCone(oStartPoint, oEndPoint,
                    fInnerRadius * IGlobalRenderer.InchtoCmMultiplier, fInnerRadius * IGlobalRenderer.InchtoCmMultiplier,
                    fInnerRadius * IGlobalRenderer.InchtoCmMultiplier, Missing.Value);
                oTransBRep.DoBoolean(oBody, oBore, BooleanTypeEnum.kBooleanTypeDifference);
            }
            return oBody;
        }

        //Draws the insulation around the Body Flange: from the flange (or shell) outside radius outward
        //by the insulation thickness, over the insulation height from center.
        public override ObjectCollection DrawInsulation3D(PartDocument oPartDoc, Element pElement, Point center)
        {
            CBodyFlange pBodyFlange = (CBodyFlange)pElement;
            if (pBodyFlange.m_pInsulation != null)
            {
                try
                {
                    if (pBodyFlange.m_pInsulation.m_fThkness <= 0)
                    {
                        m_active_inp.GetLogHandler().WriteLog("\tInsulation Thickness for " + pBodyFlange.m_strDesc + " is 0. Not drawn.");
                        return null;
                    }
                    float fInnerRadius = (pBodyFlange.m_pFlange != null) ? pBodyFlange.m_pFlange.m_fOutsideDiameter / 2.0f : pBodyFlange.GetOutsideDiameter(0f) / 2.0f;
                    IGlobalRenderer.Insert_Cylinder(oPartDoc, CreateAxisPoint(pElement, center, 0, 0, 0),
                        CreateAxisPoint(pElement, center, pBodyFlange.m_pInsulation.m_fHeight * 12, 0, 0),
                        fInnerRadius + pBodyFlange.m_pInsulation.m_fThkness, fInnerRadius);

                    System.Drawing.Color oColorPref = IGlobalRenderer.GetRegistrySetting().InsulationColor;
                    RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oColorPref.R, oColorPref.G, oColorPref.B, "Insulation");
                    PartFeature oPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                    if (m_active_inp != null)
                    {
                        pBodyFlange.m_pInsulation.UpdateiProperties(m_active_inp.m_unit, m_active_inp.m_unitLabel);
                        IGlobalRenderer.UpdateiPropertes(pBodyFlange.m_pInsulation.GetProperties(), oPartDoc);
                    }
                }
                catch
                {
                    m_active_inp.GetLogHandler().WriteLog(pElement.m_nType, pBodyFlange.m_strDesc, "Insulation", pBodyFlange.m_pInsulation.m_strDetailID);
                }
            }
            return null;
        }

        //Draws the lining inside the Body Flange bore: from the inside radius inward by the lining
        //thickness, over the lining height, starting at the lining distance from center.
        public override void DrawLining3D(PartDocument oPartDoc, Element pElement, Point center)
        {
            CBodyFlange pBodyFlange = (CBodyFlange)pElement;
            if (pBodyFlange.m_pLining != null)
            {
                float fInnerRadius = pBodyFlange.GetInsideDiameter(0f) / 2.0f;
                float fDist = pBodyFlange.m_pLining.m_fDistance * 12;
                IGlobalRenderer.Insert_Cylinder(oPartDoc, CreateAxisPoint(pElement, center, fDist, 0, 0),
                    CreateAxisPoint(pElement, center, fDist + pBodyFlange.m_pLining.m_fHeight * 12, 0, 0),
                    fInnerRadius, fInnerRadius - pBodyFlange.m_pLining.m_fThkness);

                System.Drawing.Color oColorPref = IGlobalRenderer.GetRegistrySetting().LiningColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oColorPref.R, oColorPref.G, oColorPref.B, "Lining");
                PartFeature oPartFeat = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oPartFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
            }
        }
    }
}
