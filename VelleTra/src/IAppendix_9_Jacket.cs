/*
 * Builds the 3D solid model of a jacket attached to a parent element inside an Inventor part
 * document, with optional insulation around it. Draw3D reads the jacket detail and picks one of
 * two layouts by figure number: a dished head with cylinders, or a riser with closure bars. It
 * then calls DrawJacketInsulation3D when insulation thickness and density are both positive. Every
 * body goes through CreateHoles, which draws an element's nozzles, subtracts them from a copy of
 * the body and saves the result as a new base feature. After each such step the newest feature in
 * the part gets the jacket or insulation render style, so the order in which features are created
 * matters.
 */
using Inventor;
using GalveVio;
using System.Collections.Generic;
using System.Drawing;
using Point = Inventor.Point;
using Color = System.Drawing.Color;

namespace VelleTra
{
    /// <summary>
    /// Renderer for a CAppendix_9_Jacket detail; it keeps no state of its own, and every method
    /// works only on the documents and objects passed in.
    /// </summary>
    public class IAppendix_9_Jacket : IDetail
    {
        public IAppendix_9_Jacket()
        {
        }
        ~IAppendix_9_Jacket()
        {
        }

        /// <summary>
        /// Adds the jacket solids to oPartDoc and always returns null; callers see the result only
        /// as new features in the part. Any exception inside the try is written to the input's log
        /// rather than thrown.
        /// </summary>
        public ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail, IElement IParent)
        {
            // The cast sits before the try block, so a detail of any other type throws to the
            // caller instead of being logged.
            CAppendix_9_Jacket detail = (CAppendix_9_Jacket)pDetail;
            try
            {
                int i = 0;
                // The detail's distance is multiplied by 12 here and for neighbouring elements
                // below, so that both values are measured the same way before use.
                float offset_from_centerline = pDetail.m_fDistance * 12.0f;
                float length_along_shell = detail.m_fLengthAlongShell;

                List<Element> element_list = pDoc.GetElementList();
                Element element;
                float shell_id = pParent.m_fInsideDiameter;
                float offset = offset_from_centerline;
                // Half the detail's inside diameter; for example, an inside diameter of 10 gives
                // an inner radius of 5 and, with a jacket thickness of 0.25, an outer radius of
                // 5.25.
                float riser_inner_radius = (0.5f) * detail.m_fInsideDiameter;
                float riser_outer_radius = riser_inner_radius + detail.m_fJacketThickness;
                // Despite its name, this value is later passed as a cylinder radius for the figure
                // 1 riser and closure bar: inner radius plus head thickness.
                float dished_head_height = riser_inner_radius + detail.m_fHeadThckness;
                // Outer radius of the parent, evaluated at position 0; the closure bars reach out
                // to this radius.
                float shell_radius_near_riser = 0.5f * pParent.GetOutsideDiameter(0f);

                // Define drawing objects.
                Application oApp = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
                IMyCreateCylinder oMyCreateCylinder = new IMyCreateCylinder();
                IMyCreateSphere oMyCreateSphere = new IMyCreateSphere();
                Color color = IGlobalRenderer.GetRegistrySetting().Appendix9JacketColor;
                RenderStyle oRenderStyle_Jacket = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Appendix 9 Jacket");
                PartFeature pf = null;
                Element adjacent_interfering_element = null;

                {
                    // Figure 1 places a head at the node and starts the cylinders at the node
                    // itself; any other figure number uses the plain riser with two closure bars.
                    if (detail.m_nJacketFigNumActual == 1)
                    {
                        // Cylinders for figure 1 start at the node point, so the detail's own
                        // distance is ignored.
                        offset = 0;
                        float adjacent_elevation = 0.0f;
                        int adjacent_orientation = 0;

                        // find the riser to riser connection when feed to feed and set elevation
                        for (i = 0; i < element_list.Count; i++)
                        {
                            element = element_list[i];
                            // Each nozzle, BS nozzle or jacket on a lower from-node overwrites the
                            // values, so the last match in list order decides the elevation and
                            // orientation handed to the head builders; with no match both stay 0.
                            if ((element.type() == (long)ElementType.Nozzle || element.type() == (long)ElementType.BSNozzle || element.type() == (long)ElementType.Appendix_9_Jacket) && pDetail.m_nFromNode > element.m_nFromNode)
                            {
                                adjacent_elevation = element.m_fDistance * 12.0f;
                                adjacent_orientation = element.m_nOrientation;
                            }
                            // The element just before any element sharing this detail's from-node
                            // becomes the interfering element; later matches overwrite earlier
                            // ones, and a match at index 0 is skipped because it has no
                            // predecessor.
                            if (pDetail.m_nFromNode == element.m_nFromNode && i > 0)
                                adjacent_interfering_element = element_list[i - 1];
                        }
                        dished_head_height = riser_inner_radius + detail.m_fHeadThckness;

                        // Dished Head
                        if (detail.m_nJacketHeadNumActual == (int)JacketHead.Elliptical)
                        {
                            // A fresh point with the same raw coordinates as center, not scaled by
                            // InchtoCmMultiplier, is used for the elliptical head and its hole
                            // cutting.
                            Point configured_element_node_point = (Point)IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint(center.X, center.Y, center.Z);
                            // The inner radius and the head-height value are passed as the head's
                            // two radii, together with the aspect ratio, head thickness and the
                            // neighbour's elevation and orientation found above.
                            ObjectCollection head_object_collection = oMyCreateSphere.InsertHead(oPartDoc, configured_element_node_point, pParent, riser_inner_radius, dished_head_height, detail.m_fHeadAspectRatio, detail.m_fHeadThckness, adjacent_elevation, adjacent_orientation, false);
                            SurfaceBody head_body = null;
                            foreach (SurfaceBody element_body in head_object_collection)
                            {
                                head_body = element_body;
                                // When an interfering neighbour exists, its nozzles are cut first,
                                // using a throwaway IEllipse tied to the input as the parent
                                // shape. The body returned from that cut then gets the parent's
                                // own nozzle holes.
                                if (adjacent_interfering_element != null)
                                {
                                    IEllipse oIEllipse = new IEllipse();
                                    oIEllipse.m_active_inp = pDoc;
                                    // Create Holes for Ellipse Head
                                    head_body = this.CreateHoles(oPartDoc, configured_element_node_point, adjacent_interfering_element, pDoc, element_body, oIEllipse);
                                }

                                // This call adds the final head feature; any intermediate body
                                // from the neighbour cut stays in the part, hidden by CreateHoles.
                                this.CreateHoles(oPartDoc, center, pParent, pDoc, head_body, IParent);
                            }
                            // Inventor feature collections are 1-based, so index Count is the
                            // newest feature, which is the base feature made by the last
                            // CreateHoles call. If the head collection held several bodies, only
                            // the last one gets the jacket style here.
                            pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                            pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Jacket);
                        }
                        else if (detail.m_nJacketHeadNumActual == (int)JacketHead.TorisphericalBump)//torispherical Head
                        {
                            // The torispherical head uses the knuckle and crown radii and receives
                            // the input document itself; hole cutting mirrors the elliptical case
                            // but uses center directly.
                            ObjectCollection oBody_ObjCol = oMyCreateSphere.InsertTorisphereHead(oPartDoc, center, pParent, riser_inner_radius, dished_head_height, detail.m_fHeadKnuckleRadius, detail.m_fHeadCrownRadius, detail.m_fHeadThckness, adjacent_elevation, adjacent_orientation, pDoc);
                            SurfaceBody oBody = null;
                            foreach (SurfaceBody body in oBody_ObjCol)
                            {
                                oBody = body;
                                if (adjacent_interfering_element != null)
                                {
                                    IToriSphere oToriSph = new IToriSphere();
                                    oToriSph.m_active_inp = pDoc;
                                    oBody = this.CreateHoles(oPartDoc, center, adjacent_interfering_element, pDoc, body, oToriSph);
                                }

                                this.CreateHoles(oPartDoc, center, pParent, pDoc, oBody, IParent);
                            }
                            pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                            pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Jacket);
                        }
                        // This is a separate if rather than else-if, but it tests a different head
                        // value, so at most one of the three head branches runs.
                        if (detail.m_nJacketHeadNumActual == (int)JacketHead.Hemispherical)
                        {
                            // A hemispherical head is built as an elliptical head with aspect
                            // ratio 1.0.
                            ObjectCollection oBody_ObjCol = oMyCreateSphere.InsertHead(oPartDoc, center, pParent, riser_inner_radius, dished_head_height, 1.0f, detail.m_fHeadThckness, adjacent_elevation, adjacent_orientation, false);
                            SurfaceBody oBody = null;
                            foreach (SurfaceBody body in oBody_ObjCol)
                            {
                                oBody = body;
                                if (adjacent_interfering_element != null)
                                {
                                    ISphere oSph = new ISphere();
                                    oSph.m_active_inp = pDoc;
                                    //Create Holes for Hemisperical Head
                                    oBody = this.CreateHoles(oPartDoc, center, adjacent_interfering_element, pDoc, body, oSph);
                                }
                                this.CreateHoles(oPartDoc, center, pParent, pDoc, oBody, IParent);
                            }
                            pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                            pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Jacket);
                        }
                        Point start_point = null;
                        Point end_point = null;


                        // Orientation values up to 2 lay the cylinder axis along Y; any larger
                        // value lays it along X. Coordinates are scaled by InchtoCmMultiplier only
                        // here, when points are created.
                        if (pParent.m_nOrientation <= 2)
                        {
                            // The axis runs from center plus offset to center plus offset plus
                            // length; in figure 1 offset is 0, so with a length of 20 the axis
                            // spans 0 to 20 from center.
                            start_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        else
                        {
                            start_point = oApp.TransientGeometry.CreatePoint((center.X + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        // A shell along the full length, bounded by the head-height value and the
                        // inner radius.
                        SurfaceBody riser_body = oMyCreateCylinder.Insert_Cylinder(oPartDoc, start_point, end_point, dished_head_height, riser_inner_radius);
                        this.CreateHoles(oPartDoc, center, pParent, pDoc, riser_body, IParent);
                        pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Jacket);
                        if (pParent.m_nOrientation <= 2)
                        {
                            // The closure bar sits at the far end: with length 20 and bar
                            // thickness 0.5 it spans 19.5 to 20 from the start.
                            start_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + length_along_shell - detail.m_fClosureBarThk) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        else
                        {
                            start_point = oApp.TransientGeometry.CreatePoint((center.X + offset + length_along_shell - detail.m_fClosureBarThk) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }

                        // The bar is a ring between the head-height value and the parent's outer
                        // radius.
                        riser_body = oMyCreateCylinder.Insert_Cylinder(oPartDoc, start_point, end_point, dished_head_height, shell_radius_near_riser);
                        this.CreateHoles(oPartDoc, center, pParent, pDoc, riser_body, IParent);
                        pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Jacket);
                    }
                    else
                    {
                        // For other figures offset keeps the detail's scaled distance, so the
                        // riser starts away from center along the axis.
                        Point start_point = null;
                        Point end_point = null;

                        if (pParent.m_nOrientation <= 2)
                        {
                            start_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        else
                        {
                            start_point = oApp.TransientGeometry.CreatePoint((center.X + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        // The riser shell lies between the jacket's inner and outer radii over the
                        // full length along the shell.
                        SurfaceBody riser_body = oMyCreateCylinder.Insert_Cylinder(oPartDoc, start_point, end_point, riser_outer_radius, riser_inner_radius);
                        this.CreateHoles(oPartDoc, center, pParent, pDoc, riser_body, IParent);
                        pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Jacket);

                        if (pParent.m_nOrientation <= 2)
                        {
                            // The first closure bar starts where the riser starts and is as thick
                            // as m_fClosureBarThk; for offset 24 and thickness 0.5 it spans 24 to
                            // 24.5.
                            start_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + detail.m_fClosureBarThk) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        else
                        {
                            start_point = oApp.TransientGeometry.CreatePoint((center.X + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X + offset + detail.m_fClosureBarThk) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }

                        // Both closure bars are rings from the riser's outer radius to the
                        // parent's outer radius.
                        riser_body = oMyCreateCylinder.Insert_Cylinder(oPartDoc, start_point, end_point, riser_outer_radius, shell_radius_near_riser);
                        this.CreateHoles(oPartDoc, center, pParent, pDoc, riser_body, IParent);
                        pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Jacket);

                        if (pParent.m_nOrientation <= 2)
                        {
                            // The second closure bar ends where the riser ends; for offset 24,
                            // length 10 and thickness 0.5 it spans 33.5 to 34.
                            start_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + length_along_shell - detail.m_fClosureBarThk) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }
                        else
                        {
                            start_point = oApp.TransientGeometry.CreatePoint((center.X + offset + length_along_shell - detail.m_fClosureBarThk) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                            end_point = oApp.TransientGeometry.CreatePoint((center.X + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        }

                        riser_body = oMyCreateCylinder.Insert_Cylinder(oPartDoc, start_point, end_point, riser_outer_radius, shell_radius_near_riser);
                        this.CreateHoles(oPartDoc, center, pParent, pDoc, riser_body, IParent);
                        pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Jacket);
                    }

                    //Jacket Data has flag for Render Insulationonly
                    if (detail.m_fInsulationThk > 0.0f && detail.m_fInsulationDen > 0.0f)
                        DrawJacketInsulation3D(oPartDoc, center, pDoc, pParent, pDetail, IParent);
                }
            }
            catch
            {
                // Reached by any exception in the jacket or insulation drawing. It logs the
                // parent's type and description with the detail ID, and the method still returns
                // null. Features added before the failure stay in the part.
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Appendix 9 Jacket", pDetail.m_strDetailID);
            }

            return null;
        }

        /// <summary>
        /// Adds an insulation layer around the jacket, styled with the insulation colour, and
        /// returns null. It has no try block, so exceptions go to its caller. It follows the same
        /// figure 1 versus other split and the same neighbour search as Draw3D, but it draws no
        /// closure bars.
        /// </summary>
        public ObjectCollection DrawJacketInsulation3D(PartDocument oPartDoc, Point center, CInput pDoc, Element pParent, CDetail pDetail, IElement IParent)
        {
            // The cast throws if the detail is not a CAppendix_9_Jacket.
            CAppendix_9_Jacket detail = (CAppendix_9_Jacket)pDetail;
            float offset_from_centerline = pDetail.m_fDistance * 12.0f;
            float length_along_shell = detail.m_fLengthAlongShell;

            List<Element> element_list = pDoc.GetElementList();
            Element element;
            float shell_id = pParent.m_fInsideDiameter;
            float offset = offset_from_centerline;
            // The jacket's outside radius, which is where the insulation starts; for example, an
            // inside diameter of 10 and jacket thickness 0.25 give (10 + 0.5) / 2 = 5.25, and
            // insulation of 2 makes the outer radius 7.25.
            float riser_inner_radius = (detail.m_fInsideDiameter + 2.0f * detail.m_fJacketThickness) / 2.0f;
            float riser_outer_radius = riser_inner_radius + detail.m_fInsulationThk;
            // This variable carries the elevation handed to the head builders; it starts at the
            // detail's own scaled distance rather than 0.
            float dished_head_height = offset_from_centerline;

            // Define drawing objects.
            Application oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            IMyCreateCylinder oMyCreateCylinder = new IMyCreateCylinder();
            IMyCreateSphere oMyCreateSphere = new IMyCreateSphere();
            Color color = IGlobalRenderer.GetRegistrySetting().InsulationColor;
            RenderStyle oRenderStyle_Insulation = IGlobalRenderer.GetRenderStyle(oPartDoc, color.R, color.G, color.B, "Insulation");
            PartFeature pf = null;

            Element adjacent_interfering_element = null;
            {
                // For figure 1 the insulation starts at the node, matching the jacket's placement.
                if (detail.m_nJacketFigNumActual == 1)
                {
                    offset = 0;
                    float adjacent_elevation = 0.0f;
                    int adjacent_orientation = 0;

                    // find the riser to riser connection when feed to feed and set elevation
                    int i = 0;
                    for (i = 0; i < element_list.Count; i++)
                    {
                        element = element_list[i];
                        if ((element.type() == (long)ElementType.Nozzle || element.type() == (long)ElementType.BSNozzle || element.type() == (long)ElementType.Appendix_9_Jacket) && pDetail.m_nFromNode > element.m_nFromNode)
                        {
                            // As in Draw3D, the last qualifying nozzle or jacket on a lower
                            // from-node sets the elevation and orientation. With no match, the
                            // elevation stays at this detail's own scaled distance.
                            dished_head_height = element.m_fDistance * 12.0f;
                            adjacent_orientation = element.m_nOrientation;
                        }
                        if (pDetail.m_nFromNode == element.m_nFromNode && i > 0)
                            adjacent_interfering_element = element_list[i - 1];
                    }
                    // This gives the same value as at declaration, inner radius plus insulation
                    // thickness.
                    riser_outer_radius = riser_inner_radius + detail.m_fInsulationThk;

                    // Dished Head
                    if (detail.m_nJacketHeadNumActual == (int)JacketHead.Elliptical)
                    {
                        Point configured_element_node_point = (Point)IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint(center.X, center.Y, center.Z);
                        // Unlike the jacket head, the insulation head is given the insulation's
                        // inner and outer radii as its two radii.
                        ObjectCollection head_object_collection = oMyCreateSphere.InsertHead(oPartDoc, configured_element_node_point, pParent, riser_inner_radius, riser_outer_radius, detail.m_fHeadAspectRatio, detail.m_fHeadThckness, dished_head_height, adjacent_orientation, false);

                        SurfaceBody head_body = null;
                        foreach (SurfaceBody body in head_object_collection)
                        {
                            head_body = body;
                            if (adjacent_interfering_element != null)
                            {
                                IEllipse oIEllipse = new IEllipse();
                                oIEllipse.m_active_inp = pDoc;
                                // Create Holes for Ellipse Head
                                head_body = this.CreateHoles(oPartDoc, configured_element_node_point, adjacent_interfering_element, pDoc, body, oIEllipse);
                            }
                            this.CreateHoles(oPartDoc, center, pParent, pDoc, head_body, IParent);
                        }
                        pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Insulation);
                    }
                    else if (detail.m_nJacketHeadNumActual == (int)JacketHead.TorisphericalBump)//torispherical Head
                    {
                        // The torispherical insulation head keeps the jacket's knuckle and crown
                        // radii and head thickness, with the insulation radii.
                        ObjectCollection oBody_ObjCol = oMyCreateSphere.InsertTorisphereHead(oPartDoc, center, pParent, riser_inner_radius, riser_outer_radius, detail.m_fHeadKnuckleRadius, detail.m_fHeadCrownRadius, detail.m_fHeadThckness, dished_head_height, adjacent_orientation, pDoc);
                        SurfaceBody oBody = null;
                        foreach (SurfaceBody body in oBody_ObjCol)
                        {
                            oBody = body;
                            if (adjacent_interfering_element != null)
                            {
                                IToriSphere oToriSph = new IToriSphere();
                                oToriSph.m_active_inp = pDoc;
                                oBody = this.CreateHoles(oPartDoc, center, adjacent_interfering_element, pDoc, body, oToriSph);
                            }

                            this.CreateHoles(oPartDoc, center, pParent, pDoc, oBody, IParent);
                        }
                        pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Insulation);
                    }
                    if (detail.m_nJacketHeadNumActual == (int)JacketHead.Hemispherical)//Hemisperical Head
                    {
                        // The hemispherical case again uses aspect ratio 1.0.
                        ObjectCollection oBody_ObjCol = oMyCreateSphere.InsertHead(oPartDoc, center, pParent, riser_inner_radius, riser_outer_radius, 1.0f, detail.m_fHeadThckness, dished_head_height, adjacent_orientation, false);

                        SurfaceBody oBody = null;
                        foreach (SurfaceBody body in oBody_ObjCol)
                        {
                            oBody = body;
                            if (adjacent_interfering_element != null)
                            {
                                ISphere oSph = new ISphere();
                                oSph.m_active_inp = pDoc;
                                oBody = this.CreateHoles(oPartDoc, center, adjacent_interfering_element, pDoc, body, oSph);
                            }
                            this.CreateHoles(oPartDoc, center, pParent, pDoc, oBody, IParent);
                        }
                        pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Insulation);
                    }
                    Point start_point = null;
                    Point end_point = null;

                    if (pParent.m_nOrientation <= 2)
                    {
                        // The same axis rule as the jacket: orientation up to 2 means along Y,
                        // otherwise along X, with offset 0 in figure 1.
                        start_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        end_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                    }
                    else
                    {
                        start_point = oApp.TransientGeometry.CreatePoint((center.X + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        end_point = oApp.TransientGeometry.CreatePoint((center.X + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                    }

                    // A single insulation shell covers the full length; its holes are cut for the
                    // parent's nozzles only, not the neighbour's.
                    SurfaceBody riser_body = oMyCreateCylinder.Insert_Cylinder(oPartDoc, start_point, end_point, riser_outer_radius, riser_inner_radius);
                    this.CreateHoles(oPartDoc, center, pParent, pDoc, riser_body, IParent);
                    pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Insulation);
                }
                else
                {
                    // For other figures the shell starts at the detail's scaled distance from
                    // center.
                    Point start_point = null;
                    Point end_point = null;

                    if (pParent.m_nOrientation <= 2)
                    {
                        start_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        end_point = oApp.TransientGeometry.CreatePoint((center.X) * IGlobalRenderer.InchtoCmMultiplier, (center.Y + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                    }
                    else
                    {
                        start_point = oApp.TransientGeometry.CreatePoint((center.X + offset) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        end_point = oApp.TransientGeometry.CreatePoint((center.X + offset + length_along_shell) * IGlobalRenderer.InchtoCmMultiplier, (center.Y) * IGlobalRenderer.InchtoCmMultiplier, (center.Z) * IGlobalRenderer.InchtoCmMultiplier);
                    }

                    // Again one shell between the insulation's inner and outer radii over the full
                    // length, with no closure bars and no head.
                    SurfaceBody riser_body = oMyCreateCylinder.Insert_Cylinder(oPartDoc, start_point, end_point, riser_outer_radius, riser_inner_radius);
                    this.CreateHoles(oPartDoc, center, pParent, pDoc, riser_body, IParent);
                    pf = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    pf.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle_Insulation);
                }
            }
            // Always null; the insulation exists only as features added to the part.
            return null;
        }

        /// <summary>
        /// Cuts nozzle openings into Body and returns the resulting body, which belongs to a new
        /// non-parametric base feature. It draws each qualifying nozzle of pElement, subtracts
        /// every nozzle body from a transient copy of Body and hides the input. Callers then read
        /// the newest feature in the part to style this result.
        /// </summary>
        public SurfaceBody CreateHoles(PartDocument oPartDoc, Point center, Element pElement, CInput pDoc, SurfaceBody Body, IElement IParent)
        {
            TransientObjects oTransientObjects = IGlobalRenderer.GetApplication().TransientObjects;
            TransientBRep oTransientBrep = IGlobalRenderer.GetApplication().TransientBRep;

            SurfaceBody copy_body = null;
            SurfaceBody original_base = null;

            // Nozzle bodies are gathered here first, so that every subtraction works on the same
            // copy.
            ObjectCollection oCol = oTransientObjects.CreateObjectCollection(System.Reflection.Missing.Value);

            // Collect nozzle bodies to cut holes with
            int conn_count = pElement.m_details.Count;
            // m_details holds one list per connection; null lists are skipped.
            for (int i = 0; i < conn_count; i++)
            {
                List<object> curr_conn = pElement.m_details[i];
                if (curr_conn != null)
                {
                    for (int j = 0; j < curr_conn.Count; j++)
                    {
                        CDetail d_1 = (CDetail)curr_conn[j];
                        // Only details that accept pElement as parent are considered.
                        if (d_1.IsValidParent(pElement))
                        {
                            // Exact type equality is used, so only CNozzle and CBSNozzle objects
                            // themselves qualify, not types derived from them.
                            if (d_1.GetType() == typeof(CNozzle) || d_1.GetType() == typeof(CBSNozzle))
                            {
                                // A sump head gets no nozzle cuts, so its body passes through
                                // unchanged.
                                if (!pElement.IsSumpHead())
                                {
                                    INozzleBase oN = new INozzleBase();
                                    // The nozzle is drawn with the final flag set to true, and its
                                    // returned bodies are used as cutting tools.
                                    ObjectCollection oCol1 = oN.Draw3D(ref center, oPartDoc, pDoc, pElement, d_1, IParent, true);
                                    // A nozzle placed on another nozzle does not cut this body,
                                    // even though it was drawn.
                                    if (!((CNozzleBase)d_1).m_bNozzleOnNozzle)
                                    {
                                        if (oCol1 != null)
                                        {
                                            foreach (SurfaceBody oSB in oCol1)
                                            {
                                                oCol.Add(oSB);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Subtractions happen on a transient copy; the original body is only hidden, so with
            // no nozzles the result is a plain copy saved as a new feature.
            copy_body = oTransientBrep.Copy(Body);
            Body.Visible = false;

            // Subtract Nozzle from Riser/Head
            foreach (SurfaceBody oCurrentSB in oCol)
            {
                // Each tool body is hidden and copied, and the difference is taken against the
                // copy, leaving the drawn nozzle geometry untouched.
                oCurrentSB.Visible = false;
                original_base = oTransientBrep.Copy(oCurrentSB);
                oTransientBrep.DoBoolean(copy_body, original_base, BooleanTypeEnum.kBooleanTypeDifference);
            }

            // The cut transient body becomes a new base feature, which is the newest feature that
            // callers then style.
            NonParametricBaseFeature npbf = IGlobalRenderer.CreateSolid(oPartDoc, copy_body);
            // SurfaceBodies is 1-based, so index 1 is the feature's first body.
            return npbf.SurfaceBodies[1];
        }
    }
}
