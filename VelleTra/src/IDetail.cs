/*
 * Builds reinforcing-pad solids around a nozzle in an Inventor part document, working in inches
 * and converting to centimetres with IGlobalRenderer.InchtoCmMultiplier. IDetail is a base class:
 * Draw3D and PlaceDetail return null here and are meant to be overridden, and CreateReinforcingPad
 * calls PlaceDetail on the iDetail it is given, so that object must supply the placement. Cone
 * parents get a flat cylindrical pad from CreateFlatReinforcingPad. Other parents get a sphere
 * trimmed by a cylinder, positioned by PlaceDetail and then cut by the parent's outer body. Each
 * path styles the newest feature in the part, so the solid must be created just before the style
 * is applied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalveVio;
using Inventor;
using System.IO.Ports;
using VelleTra;
using Application = Inventor.Application;
using Color = System.Drawing.Color;
using Point = Inventor.Point;

namespace VelleTra
{
    /// <summary>
    /// Base type for 3D detail builders; subclasses override Draw3D and PlaceDetail, and the
    /// pad-building methods are shared.
    /// </summary>
    public class IDetail
    {

        public IDetail()
        {
       
        }
        ~IDetail()
        {
        }

        /// <summary>
        /// Base version draws nothing and returns null; callers get geometry only from an override.
        /// </summary>
        public virtual ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail, IElement IParent)
        
        {return null; }

        /// <summary>
        /// Adds a reinforcing pad for the nozzle pDetail to the part, choosing the flat or
        /// spherical construction from the parent's type; iDetail must be an INozzleBase, since it
        /// is cast to one on both paths.
        /// </summary>
        public void CreateReinforcingPad(PartDocument oPartDoc, Point center, CNozzleBase pDetail, Element pParent, CInput pDoc, IElement iParent, IDetail iDetail)
        {
            float fOutDia = pDetail.GetPadDiameter();
            // Sphere radius for the spherical path, in inches; e.g. a pad diameter of 24 gives
            // fOutRad 12, later scaled to cm.
            float fOutRad = .5f * fOutDia;

            float fAngle = Global.ConvertLayoutAngle(pDetail.GetLayoutAngle(), 0, pDoc);

            // Both cone types take the flat path; the body returned by CreateFlatReinforcingPad is
            // not kept here.
            if (pParent.type() == Element.ClassTypes.iCconeClass || pParent.type() == Element.ClassTypes.iCconeTopClass)
            {
                //Cone Reinforcement
                INozzleBase nzl = ((INozzleBase)iDetail);
                CreateFlatReinforcingPad(oPartDoc, center, pDetail, pParent, pDoc, nzl);
            }
            else
            {
                float offset = pParent.m_fDistance;
                float ndist = .5f * pDetail.GetPadDiameter() / 12 + pDetail.m_fDistance;
                float ndist1 = .5f * pDetail.GetPadDiameter() / 12;
                float ndist2 = pDetail.m_fDistance;
                float ntickness = pDetail.GetPadThickness();

                Color color = new Color();
                RenderStyle renderStyle = null;
                // Lateral nozzles get the "Saddle" style and colour; plain and radial nozzles both
                // get the "Nozzle" style.
                if (pDetail.m_bRadialNozzle == false && pDetail.m_bLateralNozzle == false)
                {
                    color = IGlobalRenderer.GetRegistrySetting().NozzleColor;
                    renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Nozzle");
                }
                else if (pDetail.m_bLateralNozzle)
                {
                    color = IGlobalRenderer.GetRegistrySetting().SaddleColor;

                    renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Saddle");
                }
                else
                {
                    color = IGlobalRenderer.GetRegistrySetting().NozzleColor;
                    renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Nozzle");
                }

                Application vInventorApp = IGlobalRenderer.GetApplication();
                PartComponentDefinition vPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
                TransientBRep tBRep = IGlobalRenderer.GetApplication().TransientBRep;
                TransientObjects tObjects = IGlobalRenderer.GetApplication().TransientObjects;

                // Nozzle center converted from inches to cm, the units the transient geometry here
                // is built in.
                Point cpoint = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                    center.Y * IGlobalRenderer.InchtoCmMultiplier,
                    center.Z * IGlobalRenderer.InchtoCmMultiplier);


                // Outer body of the parent, used further down as the tool that cuts the pad.
                SurfaceBody parentBody = iParent.DrawOuter3D(oPartDoc, center, pParent, pDetail);


                //Spherical Reinforcement


                SurfaceBody vSaddle = tBRep.CreateSolidSphere(cpoint, fOutRad * IGlobalRenderer.InchtoCmMultiplier);

                Point padpoint = null;
                Point padpoint2 = null;
                // Ends of a cylinder axis along Y, m_height either side of the center; e.g.
                // center.Y 10 and m_height 3 give ends at Y 7 and 13 inches.
                padpoint = vInventorApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Y - pDetail.m_height) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                padpoint2 = vInventorApp.TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Y + pDetail.m_height) * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);

                IMyCreateCylinder tmpCylinder = new IMyCreateCylinder();
                // Cylinder radius comes from the nozzle's m_fPadHoleRad.
                SurfaceBody padCylinder = tmpCylinder.Insert_Cylinder(oPartDoc, padpoint, padpoint2, (float)((INozzleBase)iDetail).m_fPadHoleRad, 0);
                // The intersection runs on a copy and the original cylinder is hidden, so only the
                // copy is consumed by the boolean.
                SurfaceBody padCylinder2 = tBRep.Copy(padCylinder);
                padCylinder.Visible = false;
                // DoBoolean changes vSaddle in place, leaving it as the part of the sphere inside
                // the cylinder copy.
                tBRep.DoBoolean(vSaddle, padCylinder2, BooleanTypeEnum.kBooleanTypeIntersect);

                // Turns the transient body into a feature in the part; SurfaceBodies is 1-based,
                // so index 1 is its first body.
                NonParametricBaseFeature MypadBase = IGlobalRenderer.CreateSolid(oPartDoc, vSaddle);
                SurfaceBody padsaddle = MypadBase.SurfaceBodies[1];
                ObjectCollection thebodyCollection = tObjects.CreateObjectCollection();
                thebodyCollection.Add(padsaddle);
                // The override positions the pad body; bIsPad true tells it the collection holds a
                // pad.
                ObjectCollection PlacedDetail = iDetail.PlaceDetail(oPartDoc, center, pDetail, (INozzleBase)iDetail, thebodyCollection, pParent, iParent, true);

                SurfaceBody BigSaddle = null;
                // Only a single placed body is used; any other count stops here with no pad built.
                if (PlacedDetail.Count == 1)
                    BigSaddle = (SurfaceBody)PlacedDetail[1];
                else
                    return;
                // Copy of the placed body, cut by the parent's outer body so the pad does not fill
                // the shell it sits on.
                SurfaceBody BigReinforcingPad = tBRep.Copy(BigSaddle);
                tBRep.DoBoolean(BigReinforcingPad, parentBody, BooleanTypeEnum.kBooleanTypeCut);
                NonParametricBaseFeature ptrRings = IGlobalRenderer.CreateSolid(oPartDoc, BigReinforcingPad);

                // Takes the last feature, which is the one CreateSolid just added for the cut pad;
                // adding a feature in between would style the wrong one.
                PartFeature feature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                feature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyleSource, renderStyle);
                // Hides the intermediate saddle body so only the cut pad shows.
                padsaddle.Visible = false;
            }
        }

        /// <summary>
        /// Builds the cone-case pad as a cylinder of pad diameter from PadPoint to PadOutPoint,
        /// offset by pDetail.m_fDistance in the YZ plane at the layout angle, then styles it and
        /// returns its body.
        /// </summary>
        private SurfaceBody CreateFlatReinforcingPad(PartDocument oPartDoc, Point center, CNozzleBase pDetail, Element pParent, CInput pDoc, INozzleBase iNozzle)
        {
            //Reinforcement out point
            IPoint PadOutPoint = new IPoint();
            PadOutPoint.Set(0, 0, 0);

            //Output point
            IPoint PadPoint = new IPoint();
            PadPoint.Set(0, 0, 0);

            float fAngle = Global.ConvertLayoutAngle(pDetail.GetLayoutAngle(), 0, pDoc);
            fAngle = (float)Global.DegreeToRadian(fAngle);
            // Orientation sets the offset's sign and where the pad starts on X; with no matching
            // case both points stay at the origin.
            switch (pParent.m_nOrientation)
            {
                // Left: pad starts at the finished thickness and extends by pad thickness along
                // +X; e.g. thickness 0.5, pad 0.25, distance 5, angle 0 give PadPoint (0.5, 5, 0)
                // and PadOutPoint (0.75, 5, 0).
                case 3: // left 
                    PadPoint.X = pParent.m_fFinishedThkness;
                    PadPoint.Y = (double)pDetail.m_fDistance * System.Math.Cos(fAngle);
                    PadPoint.Z = (double)pDetail.m_fDistance * System.Math.Sin(fAngle);

                    PadOutPoint.X = pParent.m_fFinishedThkness + pDetail.GetPadThickness();
                    PadOutPoint.Y = (double)pDetail.m_fDistance * System.Math.Cos(fAngle);
                    PadOutPoint.Z = (double)pDetail.m_fDistance * System.Math.Sin(fAngle);

                    // For a top cone on the left, the pad starts at X 0 and extends toward
                    // negative X instead.
                    if (pParent.type() == Element.ClassTypes.iCconeTopClass)
                    {
                        PadPoint.X = 0;
                        PadOutPoint.X = -pDetail.GetPadThickness();
                    }
                    break;
                // Right: same as left but with the Y and Z offset negated.
                case 2: // right
                    PadPoint.X = pParent.m_fFinishedThkness;
                    PadPoint.Y = -(double)pDetail.m_fDistance * System.Math.Cos(fAngle);
                    PadPoint.Z = -(double)pDetail.m_fDistance * System.Math.Sin(fAngle);

                    PadOutPoint.X = pParent.m_fFinishedThkness + pDetail.GetPadThickness();
                    PadOutPoint.Y = -(double)pDetail.m_fDistance * System.Math.Cos(fAngle);
                    PadOutPoint.Z = -(double)pDetail.m_fDistance * System.Math.Sin(fAngle);

                    // For a top cone on the right, both X values are mirrored, so the pad lies on
                    // the negative X side.
                    if (pParent.type() == Element.ClassTypes.iCconeTopClass)
                    {
                        PadPoint.X = -PadPoint.X;
                        PadOutPoint.X = -PadOutPoint.X;
                    }
                    break;
                // Top: pad starts at X 0; for a plain cone its outer face flips to negative X.
                case 1: // top
                    PadPoint.Y = -(double)pDetail.m_fDistance * System.Math.Cos(fAngle);
                    PadPoint.Z = -(double)pDetail.m_fDistance * System.Math.Sin(fAngle);

                    PadOutPoint.X = pDetail.GetPadThickness();
                    PadOutPoint.Y = -(double)pDetail.m_fDistance * System.Math.Cos(fAngle);
                    PadOutPoint.Z = -(double)pDetail.m_fDistance * System.Math.Sin(fAngle);

                    if (pParent.type() == Element.ClassTypes.iCconeClass)
                    {
                        PadOutPoint.X = -pDetail.GetPadThickness();
                    }
                    break;
                // Bottom: positive YZ offset as for left, with the same plain-cone flip of the
                // outer face to negative X.
                case 4: // bottom
                    PadPoint.Y = (double)pDetail.m_fDistance * System.Math.Cos(fAngle);
                    PadPoint.Z = (double)pDetail.m_fDistance * System.Math.Sin(fAngle);

                    PadOutPoint.X = pDetail.GetPadThickness();
                    PadOutPoint.Y = (double)pDetail.m_fDistance * System.Math.Cos(fAngle);
                    PadOutPoint.Z = (double)pDetail.m_fDistance * System.Math.Sin(fAngle);

                    if (pParent.type() == Element.ClassTypes.iCconeClass)
                    {
                        PadOutPoint.X = -pDetail.GetPadThickness();
                    }
                    break;
            }

            Application vInventorApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition ptrCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            Point cpoint = null;
            Point padpoint = null;
            // Both ends are shifted by the nozzle center and converted from inches to cm.
            cpoint = vInventorApp.TransientGeometry.CreatePoint((center.X + PadPoint.X) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Y + PadPoint.Y) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Z + PadPoint.Z) * IGlobalRenderer.InchtoCmMultiplier);
            padpoint = vInventorApp.TransientGeometry.CreatePoint((center.X + PadOutPoint.X) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Y + PadOutPoint.Y) * IGlobalRenderer.InchtoCmMultiplier,
                (center.Z + PadOutPoint.Z) * IGlobalRenderer.InchtoCmMultiplier);

            // All radii equal half the pad diameter, so the body is a straight circular cylinder
            // whose length is the pad thickness.
            SurfaceBody Cylinder = vInventorApp.TransientBRep.CreateSolidCylinderCone(cpoint, padpoint,
                (pDetail.GetPadDiameter() * .5f) * IGlobalRenderer.InchtoCmMultiplier,
                (pDetail.GetPadDiameter() * .5f) * IGlobalRenderer.InchtoCmMultiplier,
                (pDetail.GetPadDiameter() * .5f) * IGlobalRenderer.InchtoCmMultiplier);
            NonParametricBaseFeature Mypad = IGlobalRenderer.CreateSolid(oPartDoc, Cylinder);
            Color color = new Color(); ;
            RenderStyle renderStyle = null;
            // Same style choice as the spherical path: "Saddle" for lateral nozzles, "Nozzle"
            // otherwise.
            if (pDetail.m_bRadialNozzle == false && pDetail.m_bLateralNozzle == false)
            {
                color = IGlobalRenderer.GetRegistrySetting().NozzleColor;
                renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Nozzle");
            }
            else if (pDetail.m_bLateralNozzle)
            {
                color = IGlobalRenderer.GetRegistrySetting().SaddleColor;

                renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Saddle");
            }
            else
            {
                color = IGlobalRenderer.GetRegistrySetting().NozzleColor;
                renderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Nozzle");
            }
            // Relies on the pad's base feature being the newest feature in the part.
            PartFeature feature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
            feature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyleSource, renderStyle);

            // On a vertical parent the pad body is rotated 90 degrees about the nozzle's m_oZAxis
            // with a move feature added after the styled base feature.
            if (pParent.IsVertical())
            {
                ObjectCollection excludedSurfaces = vInventorApp.TransientObjects.CreateObjectCollection();
                excludedSurfaces.Add(Mypad.SurfaceBodies[1]);

                MoveDefinition moveDef = default(MoveDefinition);
                moveDef = ptrCompDef.Features.MoveFeatures.CreateMoveDefinition(excludedSurfaces);
                moveDef.AddRotateAboutAxis(iNozzle.m_oZAxis,
                                           true, Global.DegreeToRadian(90));

                MoveFeature resultMoveFeature = default(MoveFeature);
                resultMoveFeature = ptrCompDef.Features.MoveFeatures.Add(moveDef);
            }
            // Returns the pad's first body from the base feature.
            return Mypad.SurfaceBodies[1];
        }

        /// <summary>
        /// Base version returns null; CreateReinforcingPad calls it on the passed detail with
        /// bIsPad true and needs an override that returns exactly one body.
        /// </summary>
        public virtual ObjectCollection PlaceDetail(PartDocument oPartDoc, Point center, CNozzleBase pNozzle, INozzleBase iNozzle, ObjectCollection bodyCollection, Element pElement , IElement iParent,bool bIsPad=false)
        {
            return null;
        }
    }
}
