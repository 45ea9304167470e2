/*
 * Models trays as solid cylinders added to an Inventor part document, one cylinder per tray count.
 * Draw3D takes its sizes from the parent element's inside diameter and the tray's distance,
 * spacing and liquid height. It alternates the cylinders either side of the centre, stepping each
 * one further along Y, and colours each with a tray render style built from a registry colour. It
 * returns null on every path, so its only output is the features added to oPartDoc.
 */
using Inventor;
using GalveVio;

namespace VelleTra
{
    public class ITray : IDetail
    {
        public ITray()
        {
        }

        ~ITray()
        {
        }

        public override ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent,
            CDetail pDetail, IElement IParent)
        {
            CTray pTray = (CTray)pDetail;
            float fWorkLevel = 1.0f;

            // A liquid height of zero or less falls back to a cylinder length of 1.
            if (pTray.m_fLiquidHeight > 0.0f)
                fWorkLevel = pTray.m_fLiquidHeight;
            if(pTray.m_nNumber <= 0)
                return null;

            IMyCreateCylinder pMyCrateCylinder = new IMyCreateCylinder();
            // Example: inside diameter 48 gives radius 24-4=20, and offset 24-20-2=2, so each
            // cylinder reaches 22 from centre.
            float fCylinderRadius = pParent.m_fInsideDiameter / 2.0f - 4.0f;
            float fRadiusFromCenter = pParent.m_fInsideDiameter / 2.0f - fCylinderRadius - 2.0f;
            // Only the starting distance is multiplied by 12; the spacing added per tray below is
            // not.
            float fActualDistance = ((CDetail) pTray).m_fDistance * 12.0f;

            IPoint pPoint = new IPoint();

            Inventor.Application invApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Point oPt1 = null;
            Point oPt2 = null;
            System.Drawing.Color oColor = IGlobalRenderer.GetRegistrySetting().TrayColor;

            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, oColor.R, oColor.G, oColor.B, "Tray");
            
            
            
            for (int i = 0; i < pTray.m_nNumber; i++)
            {
                // Even indices sit at negative X, odd at positive X.
                float fPositionX = (i % 2 == 0) ? -fRadiusFromCenter : fRadiusFromCenter;
                pPoint.Set(fPositionX, fActualDistance, 0.0);

                oPt1 =
                    invApp.TransientGeometry.CreatePoint((center.X + pPoint.X)*IGlobalRenderer.InchtoCmMultiplier,
                        (center.Y + pPoint.Y)*IGlobalRenderer.InchtoCmMultiplier, (center.Z + pPoint.Z)*IGlobalRenderer.InchtoCmMultiplier);

                // An orientation above 2 extends the cylinder along X, otherwise along Y.
                if (pParent.m_nOrientation > 2) //horizontal
                {
                    oPt2 =
                        invApp.TransientGeometry.CreatePoint((center.X + pPoint.X + fWorkLevel)*IGlobalRenderer.InchtoCmMultiplier,
                           (center.Y + pPoint.Y)*IGlobalRenderer.InchtoCmMultiplier, (center.Z + pPoint.Z)*IGlobalRenderer.InchtoCmMultiplier);
                }

                else
                {
                    oPt2 =
                        invApp.TransientGeometry.CreatePoint((center.X + pPoint.X)*IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + pPoint.Y + fWorkLevel)*IGlobalRenderer.InchtoCmMultiplier, (center.Z + pPoint.Z)*IGlobalRenderer.InchtoCmMultiplier);
                }

                pMyCrateCylinder.Insert_Cylinder(oPartDoc, oPt1, oPt2, fCylinderRadius, 0.0f);
                // Inventor collections are 1-based, so index Count selects the last feature.
                PartFeature oFeature2 = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oFeature2.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);


                // Tray i therefore sits at distance*12 + i*spacing.
                fActualDistance += pTray.m_fSpacing;
            }

            return null;
        }
    }
}
