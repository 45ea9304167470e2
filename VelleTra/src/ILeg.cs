/*
 * Builds the 3D legs of a vessel-like element inside an Inventor part document, one solid per leg,
 * spaced evenly around a centerline circle. Draw3D picks a builder from the leg detail: a pipe
 * flag or the section class code in m_fdata.fArray[21] selects a pipe, channel/wide-channel, tee,
 * angle or square-box leg. Each builder loops over m_nNumber legs, places each at an angle step of
 * 2π/m_nNumber, and can add a base plate box under each leg and a curved pad (partial cylinder) at
 * each leg. Work axes made once in Draw3D are handed to every builder, and each builder applies
 * the layout start angle through ConvertLayoutAngle.
 */
using System;
using Inventor;
using System.Windows;
using GalveVio;

namespace VelleTra
{
    /// <summary>
    /// Leg renderer for IDetail; it keeps no state of its own, so every input comes through the
    /// method parameters and every result is a set of new features in the given part document.
    /// </summary>
    public class ILeg: IDetail
    {
        public ILeg()
        {
        }
        ~ILeg()
        {
        }
        /// <summary>
        /// Entry point: creates the element's X/Y/Z work axes at center, then sends the CLeg detail
        /// to one builder; any exception inside the try is caught and written to the document log
        /// rather than passed to the caller.
        /// </summary>
        public ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail)
        {
            // The cast sits outside the try, so a detail that is not a CLeg throws to the caller
            // instead of being logged.
            CLeg pLeg = (CLeg)pDetail;
            try
            {
                ObjectCollection Result = null;
                Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
                WorkAxis oWorkAxisX = null;
                WorkAxis oWorkAxisY = null;
                WorkAxis oWorkAxisZ = null;
                // These axes are built once here and passed to every builder, which uses them for
                // placing inserts and rotating pads.
                IGlobalRenderer.CreateElementAxes(oPartDoc, center, ref oWorkAxisX, ref oWorkAxisY, ref oWorkAxisZ);
                // The pipe flag wins over the section class: 'Y' or 'y' builds pipe legs without
                // reading the dimension array.
                if (pLeg.m_chPipe == 'Y' || pLeg.m_chPipe == 'y')
                {
                    CreatePipeLeg(oPartDoc, ref center, pDoc, pParent, pDetail, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                }
                else
                {
                    string strClass = pLeg.m_strSectionIdentifier;
                    // GetLegDimArray must run before fArray is read, since the class code and all
                    // section dimensions the builders use come from m_fdata.
                    pLeg.GetLegDimArray();
                    int iClass = (int)pLeg.m_fdata.fArray[21];
                    // A class code outside 1..7 (including 0 or a negative value) is replaced:
                    // every dimension becomes 0.5 and the leg is drawn as a square box (class 6).
                    if (iClass <= 0 || iClass > 7)
                    {
                        for (int i = 0; i < pLeg.m_fdata.fArray.Length; i++)
                        {
                            pLeg.m_fdata.fArray[i] = 0.5f;
                        }
                        iClass = 6;
                    }
                    // After the fallback above, iClass is always in 1..7, so this check always
                    // passes and one branch below always runs.
                    if (iClass > 0 && iClass < 8)
                    {
                        if (iClass == 1)
                        {
                            // Class 1 uses the wide-channel path (bIbeam true); class 2 below uses
                            // the plain channel path.
                            Result = CreateStrChannelLeg(oPartDoc, ref center, pDoc, true, pParent, pDetail, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                        }
                        else if (iClass == 2)
                        {
                            Result = CreateStrChannelLeg(oPartDoc, ref center, pDoc, false, pParent, pDetail, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                        }
                        else if (iClass == 3 || iClass == 5)
                        {
                            // Classes 3 and 5 share the tee builder, which reads its dimensions
                            // differently for each code.
                            CreateStrTeeLeg(oPartDoc, ref center, pDoc, iClass, pParent, pDetail, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                        }
                        else if (iClass == 4)
                        {
                            CreateStrAngleLeg(oPartDoc, ref center, pDoc, 3, pParent, pDetail, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                        }
                        else if (iClass == 6)
                        {
                            // Class 6 is also where any invalid class code ends up, with all
                            // dimensions at 0.5.
                            CreateSquareBoxLeg(oPartDoc, ref center, pDoc, pParent, pDetail, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                        }
                        else if (iClass == 7)
                        {
                            CreatePipeLeg(oPartDoc, ref center, pDoc, pParent, pDetail, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                        }
                    }
                }
            }
            catch
            {
                // The log entry records the parent element's type and description, the word "Leg"
                // and the leg's detail ID; the exception itself is dropped.
                pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Leg", pLeg.m_strDetailID);
            }
            return null;
        }
        /// <summary>
        /// Inserts one channel per leg (wide channel when bIbeam is true), plus an optional base
        /// plate and pad per leg; Result holds only the collection from the last wide-channel
        /// insert.
        /// </summary>
        public ObjectCollection CreateStrChannelLeg(PartDocument oPartDoc, ref Point center, CInput pDoc, bool bIbeam, Element pParent, CDetail pDetail,
                                               WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            CLeg pLeg = (CLeg)pDetail;
            ObjectCollection Result = null;
            // Angular step between legs in radians; for 4 legs it is π/2, so leg i sits at i·90°.
            // With m_nNumber of zero or less the loop below never runs.
            float fAngle = (2 * (float)System.Math.PI) / pLeg.m_nNumber;
            float fRad = (pLeg.m_fCenterlineDiameter) / 2;
            // Distance and length are both multiplied by 12 so they share the unit that
            // InchtoCmMultiplier later converts.
            float fYOffset = pLeg.m_fDistance * 12;
            // Note the shape order: web thickness is A, flange width B, flange thickness C and
            // flange height D, which differs from the array index order.
            float shapeA = pLeg.m_fdata.fArray[4]; //Web Thickness 
            float shapeB = pLeg.m_fdata.fArray[2]; //Flange width
            float shapeC = pLeg.m_fdata.fArray[3]; //Flange Thickness
            float shapeD = pLeg.m_fdata.fArray[1]; //Flange height
            float x, y;
            float leg_Length = (pLeg.m_fLength) * 12;
            float angle = (float)(2 * System.Math.PI);
            float theta = angle / pLeg.m_nNumber;
            float Start_Angle = 0;
            float betta = 0;
            float PCD = 0;
            float LEG_Angle_Start = 0;
            float LEG_Angle_End = 0;
            // Start_Angle is passed to every insert and also used as the Y-axis rotation of the
            // pads, so it is in degrees.
            Start_Angle = Global.ConvertLayoutAngle(pLeg.m_fStartAngle, 0, pDoc);
            float fYOffsetBasePlate = 0;
            ICreateStructure oICreateStructure = new ICreateStructure();
            Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            // One render style from the registry color is shared by the base plate boxes and the
            // pads of all legs.
            System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
            Inventor.RenderStyle style = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Structural Leg");
            IMyCreateBox oCreateBox = new IMyCreateBox();
            oCreateBox.m_Style = style;
            for (int i = 0; i < pLeg.m_nNumber; i++)
            {
                // A pad is built only when its length, width and thickness are all above 0.001;
                // PCD and the pad angles are set only then.
                if (pLeg.m_fPadLength > .001 && pLeg.m_fPadWidth > .001 && pLeg.m_fPadThickness > .001)
                {
                    PCD = pParent.GetOutsideDiameter(0) * .5f;
                    betta = PCD + pLeg.m_fPadThickness;
                    // Pad width over the shell radius gives the pad's arc in radians; e.g. an
                    // outside diameter of 60 gives PCD 30, and a width of 6 gives chord 0.2.
                    float chord = pLeg.m_fPadWidth / PCD;
                    // Converts to degrees around leg i's angle; with 4 legs and chord 0.2, leg 1
                    // spans 57.295·(1.5708 ∓ 0.1), about 84.27° to 95.73°.
                    LEG_Angle_Start = (float)(57.295 * ((i * theta) - (chord / 2)));
                    LEG_Angle_End = (float)(57.295 * ((i * theta) + (chord / 2)));
                }
                // Leg position on the centerline circle; e.g. a diameter of 48 gives fRad 24, so
                // leg 1 of 4 lands at x≈0, y=-24.
                x = fRad * (float)System.Math.Cos(i * fAngle);
                y = -fRad * (float)System.Math.Sin(i * fAngle);
                if (bIbeam)
                {
                    // Orientation 1 turns the section a further 90°; otherwise the wide channel
                    // keeps the leg's own angle (leg 1 of 4: 180° or 90°).
                    if (pLeg.m_nOrientation == 1)
                        angle = i * fAngle * (float)Global.RADIAN_TO_DEGREE + 90;
                    else
                        angle = i * fAngle * (float)Global.RADIAN_TO_DEGREE;
                    // The last section size passed is the flange height minus twice the web
                    // thickness, not the full height.
                    Result = oICreateStructure.InsertWideChannel(oPartDoc, center, x, fYOffset, y, x, 0, y, shapeA, shapeB, shapeC, shapeD - (2 * shapeA), leg_Length, angle, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                }
                else
                {
                    if (pLeg.m_nOrientation == 1)
                    {
                        angle = i * fAngle * (float)Global.RADIAN_TO_DEGREE + 90;
                    }
                    else
                    {
                        // For the plain channel, orientations other than 1 add 180° to face the
                        // section the other way.
                        angle = i * fAngle * (float)Global.RADIAN_TO_DEGREE + 180;
                    }
                    oICreateStructure.InsertChannel(oPartDoc, center, x, fYOffset, y, x, 0, y, shapeA, shapeB, shapeC, shapeD, leg_Length, angle, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                }
                if (pLeg.m_bPerformBasePlate)
                {
                    // Base plate top is the leg bottom; e.g. length 10 gives 120, distance 2 gives
                    // 24, so the plate runs from -96 down to -97 for thickness 1.
                    fYOffsetBasePlate = -(leg_Length - fYOffset); // Translate to active Y displacement 
                    float fYOffsetBasePlate_1 = fYOffsetBasePlate - pLeg.m_fThickness;
                    IPoint _oCenter = new IPoint();
                    _oCenter.Set(center.X, center.Y, center.Z);
                    // The last argument turns the plate by the same angle as the channel, so plate
                    // and section stay aligned.
                    oCreateBox.InsertBox(oPartDoc, _oCenter, x, fYOffsetBasePlate, y, x, fYOffsetBasePlate_1, y, pLeg.m_fBasePlateWidth, pLeg.m_fBasePlateLength, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0, 0, angle);
                }
                if (pLeg.m_fPadLength > .001 && pLeg.m_fPadWidth > .001 && pLeg.m_fPadThickness > .001)
                {
                    // The pad is built at the origin as a partial cylinder from radius PCD to
                    // betta (PCD plus pad thickness), spanning LEG_Angle_Start to LEG_Angle_End,
                    // then moved into place.
                    IMyCreateCylinder oCreatePartCyl = new IMyCreateCylinder();
                    // This code moves the daisy pad to centered under base plate(at the X/Z origin)
                    float _YPAD = fYOffset - (pLeg.m_fPadLength * (float).8); // Translate to active Y displacement 
                    IPoint _oCenter1 = new IPoint();
                    _oCenter1.Set(center.X, center.Y, center.Z);
                    ObjectCollection oPartCyl = oCreatePartCyl.CreatePartialCylinder(oPartDoc, _oCenter1, PCD, betta, pLeg.m_fPadLength, 72, 0, LEG_Angle_Start, LEG_Angle_End);
                    // The last entry of the 1-based Features collection is the feature just
                    // created by CreatePartialCylinder, so the style override lands on the pad.
                    Inventor.PartFeature oInventorPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oInventorPartFeature.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideMaterialStyle, style);
                    // center it under the base plate along Y axis
                    MoveDefinition oMoveDef = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(oPartCyl);
                    // The order matters: the pad is stood upright about X first, then turned about
                    // Y by Start_Angle, then lifted.
                    oMoveDef.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(90));
                    oMoveDef.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(Start_Angle));// Rotate to Angle of Base Plate
                    // Lift is _YPAD plus pad length, i.e. the distance plus 0.2 times pad length;
                    // distance 24 and pad length 10 give 16 + 10 = 26, then converted to cm.
                    oMoveDef.AddFreeDrag(0f, (_YPAD + pLeg.m_fPadLength) * IGlobalRenderer.InchtoCmMultiplier, 0f);
                    MoveFeature oMoveFeature = oPartCompDef.Features.MoveFeatures.Add(oMoveDef);
                }
            }
            return Result;
        }

        /// <summary>
        /// Builds one hollow cylinder per leg between two points on the Y axis, with an optional
        /// base plate per leg; no pad is built for pipe legs.
        /// </summary>
        public ObjectCollection CreatePipeLeg(PartDocument oPartDoc, ref Point center, CInput pDoc, Element pParent, CDetail pDetail, 
                                              WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            CLeg pLeg = (CLeg)pDetail;

            float x, y;
            float leg_Length = (pLeg.m_fLength) * 12;
            float angle = (float)(2 * System.Math.PI);
            float theta = angle / pLeg.m_nNumber;

            float Start_Angle = 0;

            Start_Angle = Global.ConvertLayoutAngle(pLeg.m_fStartAngle, 0, pDoc);

            System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().PipeLegColor;
            Inventor.RenderStyle style = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Pipe Leg");
            for (int i=0; i<pLeg.m_nNumber;i++)
            {
                // The halves of the stored diameters are passed to Insert_Cylinder; a non-positive
                // half falls back to 6 (inner) or 8 (outer).
                float fInsideDiameter = (pLeg.m_fInsideDiameter / 2);
                float fOutsideDiameter = (pLeg.m_fOutsideDiameter / 2);
                float fPipeLength = (float)(pLeg.m_fLength * 12);
                float fAngle = (2 * (float)System.Math.PI) / pLeg.m_nNumber;
                float fRadious = (pLeg.m_fCenterlineDiameter) / 2;
                float _YOffset = pLeg.m_fDistance * 12;
                if (fInsideDiameter <= 0)
                    fInsideDiameter = 6;
                if (fOutsideDiameter <= 0)
                    fOutsideDiameter = 8;
                // Unlike the structural builders, the Z offset here uses +sin, so for the same
                // index the pipe lands on the opposite side in Z; e.g. leg 1 of 4 with radius 24
                // sits at y=+24.
                x = fRadious * (float)System.Math.Cos(i * fAngle);
                y = fRadious * (float)System.Math.Sin(i * fAngle);
                Inventor.Application oInvApp = IGlobalRenderer.GetApplication();
                PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
                Point oPoint1 = null;
                Point oPoint2 = null;
                IMyCreateCylinder oCreateCylinder = new IMyCreateCylinder();

                // Points are built directly in cm; the pipe runs from distance minus length up to
                // distance, e.g. center.Y-96 to center.Y+24 for length 10 and distance 2.
                oPoint1 = oInvApp.TransientGeometry.CreatePoint(((center.X + x) * IGlobalRenderer.InchtoCmMultiplier),
                                                                  ((center.Y + _YOffset - fPipeLength) * IGlobalRenderer.InchtoCmMultiplier),
                                                                  (center.Z + y) * IGlobalRenderer.InchtoCmMultiplier);
                oPoint2 = oInvApp.TransientGeometry.CreatePoint(((center.X + x) * IGlobalRenderer.InchtoCmMultiplier),
                                                                  ((center.Y + _YOffset) * IGlobalRenderer.InchtoCmMultiplier),
                                                                  (center.Z + y) * IGlobalRenderer.InchtoCmMultiplier);
                float fOutD = fOutsideDiameter;
                float fInD = fInsideDiameter;
                oCreateCylinder.Insert_Cylinder(oPartDoc, oPoint1, oPoint2, fOutD, fInD);
                // The newest feature in the 1-based collection is the cylinder just inserted, so
                // only it gets the pipe color.
                Inventor.PartFeature oInventorPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oInventorPartFeature.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideMaterialStyle, style);
                if (pLeg.m_bPerformBasePlate)
                {
                    IMyCreateBox oCreateBox = new IMyCreateBox();
                    oCreateBox.m_Style = style;
                    // Same placement as the other builders, so the plate top meets the pipe bottom
                    // at -96 in the example above.
                    float fYOffsetBasePlate = -(fPipeLength - _YOffset); // Translate to active Y displacement 

                    float fYOffsetBasePlate_1 = fYOffsetBasePlate - pLeg.m_fThickness;
                    IPoint _oCenter = new IPoint();
                    _oCenter.Set(center.X, center.Y, center.Z);
                    // The final rotation is 0 here, so the plate is not turned with the leg angle
                    // the way the structural builders turn it.
                    oCreateBox.InsertBox(oPartDoc, _oCenter, x, fYOffsetBasePlate, y, x, fYOffsetBasePlate_1, y, pLeg.m_fBasePlateWidth, pLeg.m_fBasePlateLength, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0, 0, 0);
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts one angle section per leg with placement values chosen by m_nOrientation, plus
        /// optional base plate and pad; Draw3D calls it only for class 4.
        /// </summary>
        public ObjectCollection CreateStrAngleLeg(PartDocument oPartDoc, ref Point center, CInput pDoc, int type, Element pParent, CDetail pDetail,
                                                  WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            CLeg pLeg = (CLeg)pDetail;

            float fAngle = (2 * (float)System.Math.PI) / pLeg.m_nNumber;
            float fRad = (pLeg.m_fCenterlineDiameter) / 2;
            float fYOffset = pLeg.m_fDistance * 12;

            float shapeA = pLeg.m_fdata.fArray[1]; //LEg
            float shapeB = pLeg.m_fdata.fArray[2]; //Thickness
            float shapeC = pLeg.m_fdata.fArray[3]; //B
            float shapeD = 0;
            float baseY = 0;
            float tempD = 0;
            // Dividing by 0.707 (about 1/√2) scales fArray[7] along the 45° diagonal used by
            // orientation 3; e.g. 1 becomes about 1.414.
            float offset = pLeg.m_fdata.fArray[7] / 0.707F;
            float x, y;
            float leg_Length = (pLeg.m_fLength) * 12;
            float angle = (float)(2 * System.Math.PI);
            float theta = angle / pLeg.m_nNumber;
            float Start_Angle = 0;
            float Shim_Plate = 0;
            float R_Shim_Scaller = 0;
            float betta = 0;
            float LEG_Angle_Start = 0;
            float LEG_Angle_End = 0;
            float PCD = 0;

            Start_Angle = Global.ConvertLayoutAngle(pLeg.m_fStartAngle, 0, pDoc);
            ICreateStructure oICreateStructure = new ICreateStructure();
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            for (int i = 0; i < pLeg.m_nNumber; i++)
            {
                if (pLeg.m_fPadLength > .001 && pLeg.m_fPadWidth > .001 && pLeg.m_fPadThickness > .001)
                {
                    PCD = pParent.GetOutsideDiameter(0) * .5f;
                    betta = PCD + pLeg.m_fPadThickness;
                    float chord = pLeg.m_fPadWidth / PCD;
                    LEG_Angle_Start = (float)(57.295 * ((i * theta) - (chord / 2)));
                    LEG_Angle_End = (float)(57.295 * ((i * theta) + (chord / 2)));
                }
                //---------------  Start of Structural_Angle_CREATION ------------------
                if (pLeg.m_nOrientation <= 2)
                {
                    // Orientations up to 2 offset the section by leg size minus fArray[7] and set
                    // the base Y to half the leg, with no extra rotation.
                    tempD = shapeA - pLeg.m_fdata.fArray[7];
                    baseY = shapeA / 2;
                    shapeD = 0;
                }
                else if (pLeg.m_nOrientation == 3)
                {
                    // Orientation 3 rotates 135° and shifts along the diagonal; e.g. A=4, B=0.5,
                    // fArray[7]=1 gives R 2.4745, tempD -(2.4745+0.5-1.414)=-1.5605 and baseY
                    // -2.828. Orientations above 3 keep whatever these values held before.
                    R_Shim_Scaller = (shapeA - shapeB) * .707f;
                    Shim_Plate = shapeB;
                    tempD = -(R_Shim_Scaller + Shim_Plate - offset);
                    baseY = (float)-(.5 * System.Math.Sqrt(2 * shapeA * shapeA));
                    shapeD = 135;
                }

                angle = i * fAngle * (float)Global.RADIAN_TO_DEGREE;// Structural_Angle_Theta
                x = fRad * (float)System.Math.Cos(i * fAngle);
                y = -fRad * (float)System.Math.Sin(i * fAngle);
                // shapeB is passed twice, as the thickness of both legs of the angle section.
                oICreateStructure.InsertAngle(oPartDoc, center, x, fYOffset, y, x, 0, y, shapeA, shapeB, shapeB, shapeC, leg_Length, angle,
                    tempD, shapeD, baseY, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                if (pLeg.m_bPerformBasePlate)
                {
                    // Style and box are re-created for each leg; each plate is placed as in the
                    // channel builder and turned by the leg angle.
                    System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
                    Inventor.RenderStyle style = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Structural Leg");
                    IMyCreateBox oCreateBox = new IMyCreateBox();
                    oCreateBox.m_Style = style;
                    float fYOffsetBasePlate = -(leg_Length - fYOffset); // Translate to active Y displacement 
                    float fYOffsetBasePlate_1 = fYOffsetBasePlate - pLeg.m_fThickness;
                    IPoint _oCenter = new IPoint();
                    _oCenter.Set(center.X, center.Y, center.Z);
                    oCreateBox.InsertBox(oPartDoc, _oCenter, x, fYOffsetBasePlate, y, x, fYOffsetBasePlate_1, y, pLeg.m_fBasePlateWidth, pLeg.m_fBasePlateLength, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0, 0, angle);
                }
                if (pLeg.m_fPadLength > .001 && pLeg.m_fPadWidth > .001 && pLeg.m_fPadThickness > .001)
                {
                    IMyCreateCylinder oCreatePartCyl = new IMyCreateCylinder();
                    // Same pad lift as the channel builder: distance plus 0.2 times pad length
                    // once _YPAD and the pad length are added.
                    float _YPAD = fYOffset - (pLeg.m_fPadLength * (float).8); // Translate to active Y displacement 
                    IPoint _oCenter1 = new IPoint();
                    _oCenter1.Set(center.X, center.Y, center.Z);
                    ObjectCollection oPartCyl = oCreatePartCyl.CreatePartialCylinder(oPartDoc, _oCenter1, PCD, betta, pLeg.m_fPadLength, 72, 0, LEG_Angle_Start, LEG_Angle_End);
                    System.Drawing.Color cold = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
                    Inventor.RenderStyle styled = IGlobalRenderer.GetRenderStyle(oPartDoc, cold.R, cold.G, cold.B, "Structural Leg");
                    Inventor.PartFeature oInventorPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oInventorPartFeature.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideMaterialStyle, styled);
                    MoveDefinition oMoveDef = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(oPartCyl);
                    oMoveDef.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(90));
                    oMoveDef.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(Start_Angle));// Rotate to Angle of Base Plate
                    oMoveDef.AddFreeDrag(0f, (pLeg.m_fPadLength + _YPAD) * IGlobalRenderer.InchtoCmMultiplier, 0f);
                    MoveFeature oMoveFeature = oPartCompDef.Features.MoveFeatures.Add(oMoveDef);
                }
            }
            return null;
        }
        /// <summary>
        /// Inserts one structural tee per leg for class 3 or 5, plus optional base plate and pad;
        /// the class code changes where the section sizes come from and the leg radius.
        /// </summary>
        public ObjectCollection CreateStrTeeLeg(PartDocument oPartDoc, ref Point center, CInput pDoc, int iClass, Element pParent, CDetail pDetail,
                                                WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            CLeg pLeg = (CLeg)pDetail;

            float fAngle = (2 * (float)System.Math.PI) / pLeg.m_nNumber;
            float fRad = (pLeg.m_fCenterlineDiameter) / 2;
            float fYOffset = pLeg.m_fDistance * 12;
            float shapeA, shapeB, shapeC, shapeD;
            float PCD = 0;
            float betta = 0;
            float LEG_Angle_Start = 0;
            float LEG_Angle_End = 0;

            if (iClass == 3)
            {
                // Class 3 reads the same array slots as the channel, and pushes the leg radius out
                // by half the flange height and pad thickness and in by fArray[9] and the flange
                // width.
                shapeA = pLeg.m_fdata.fArray[4]; //Web Thickness 
                shapeB = pLeg.m_fdata.fArray[2]; //Flange width
                shapeC = pLeg.m_fdata.fArray[3]; //Flange Thickness
                shapeD = pLeg.m_fdata.fArray[1]; //Flange height
                fRad = (pLeg.m_fCenterlineDiameter) / 2 + (.5f * shapeD) - pLeg.m_fdata.fArray[9] - shapeB + pLeg.m_fPadThickness;

            }
            else
            {
                // Class 5 takes the text after the last 'X' of the section identifier; e.g.
                // "ABX2.5" gives Len 3 and "2.5". With no 'X', LastIndexOf is -1 and the whole
                // string is used.
                int Len = pLeg.m_strSectionIdentifier.Length - pLeg.m_strSectionIdentifier.LastIndexOf('X') - 1;
                string strValue = pLeg.m_strSectionIdentifier.Substring(pLeg.m_strSectionIdentifier.Length - Len);
                // If the text does not parse, shapeA is 0, which also makes shapeB 0.
                float.TryParse(strValue, out shapeA);
                shapeB = 2 * shapeA;
                shapeC = 2 * pLeg.m_fdata.fArray[3];
                shapeD = pLeg.m_fdata.fArray[1];
                // For class 5 the only radius change is the pad thickness.
                fRad = fRad + pLeg.m_fPadThickness;
            }
            float x, y;
            float leg_Length = (pLeg.m_fLength) * 12;
            float angle = (float)(2 * System.Math.PI);
            float theta = angle / pLeg.m_nNumber;
            float Start_Angle = 0;
            Start_Angle = Global.ConvertLayoutAngle(pLeg.m_fStartAngle, 0, pDoc);
            float LEG_Angle = 0;

            ICreateStructure oICreateStructure = new ICreateStructure();
            PartComponentDefinition oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            for (int i = 0; i < pLeg.m_nNumber; i++)
            {
                if (pLeg.m_fPadLength > .001 && pLeg.m_fPadWidth > .001 && pLeg.m_fPadThickness > .001)
                {
                    PCD = pParent.GetOutsideDiameter(0) * .5f;
                    betta = PCD + pLeg.m_fPadThickness;
                    float chord = pLeg.m_fPadWidth / PCD;
                    LEG_Angle_Start = (float)(57.295 * ((i * theta) - (chord / 2)));
                    LEG_Angle_End = (float)(57.295 * ((i * theta) + (chord / 2)));
                }

                x = fRad * (float)System.Math.Cos(i * fAngle);
                y = -fRad * (float)System.Math.Sin(i * fAngle);
                float fTeeRotationAngle = 0;
                if (pLeg.m_nOrientation == 1)
                {
                    // Each tee turns with its leg angle in degrees minus 90 for orientation 1 and
                    // plus 90 otherwise; leg 1 of 4 gets 0° or 180°.
                    fTeeRotationAngle = (float)(2 * i * Math.PI * 57.2958f / pLeg.m_nNumber - 90);
                }
                else
                {
                    fTeeRotationAngle = (float)(2 * i * Math.PI * 57.2958 / pLeg.m_nNumber + 90);
                }
                // Argument order differs from the channel insert: C, then A, then B, then D minus
                // twice A.
                oICreateStructure.InsertStructuralTee(oPartDoc, center, x, fYOffset, y, x, 0, y, shapeC, shapeA, shapeB, shapeD - (2 * shapeA), leg_Length, fTeeRotationAngle, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ);
                if (pLeg.m_bPerformBasePlate)
                {
                    System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
                    Inventor.RenderStyle style = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Structural Leg");
                    IMyCreateBox oCreateBox = new IMyCreateBox();
                    oCreateBox.m_Style = style;
                    float fYOffsetBasePlate = -(leg_Length - fYOffset); // Translate to active Y displacement 
                    float fYOffsetBasePlate_1 = fYOffsetBasePlate - pLeg.m_fThickness;
                    IPoint _oCenter = new IPoint();
                    _oCenter.Set(center.X, center.Y, center.Z);
                    // The plate turns by the tee's rotation rather than the plain leg angle, so it
                    // follows the ±90° shift.
                    oCreateBox.InsertBox(oPartDoc, _oCenter, x, fYOffsetBasePlate, y, x, fYOffsetBasePlate_1, y, pLeg.m_fBasePlateWidth, pLeg.m_fBasePlateLength, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0, 0, fTeeRotationAngle);
                }
                // Pad placement and lift match the channel builder: built at the origin, stood up
                // about X, turned by Start_Angle about Y, then lifted.
                if (pLeg.m_fPadLength > 0.001 && pLeg.m_fPadWidth > 0.001 && pLeg.m_fPadThickness > 0.001)
                {
                    IMyCreateCylinder oCreatePartCyl = new IMyCreateCylinder();
                    // This code moves the daisy pad to centered under base plate(at the X/Z origin)
                    float _YPAD = fYOffset - (pLeg.m_fPadLength * (float).8); // Translate to active Y displacement 
                    IPoint _oCenter1 = new IPoint();
                    _oCenter1.Set(center.X, center.Y, center.Z);
                    ObjectCollection oPartCyl = oCreatePartCyl.CreatePartialCylinder(oPartDoc, _oCenter1, PCD, betta, pLeg.m_fPadLength, 72, 0, LEG_Angle_Start, LEG_Angle_End);
                    System.Drawing.Color cold = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
                    Inventor.RenderStyle styled = IGlobalRenderer.GetRenderStyle(oPartDoc, cold.R, cold.G, cold.B, "Structural Leg");
                    Inventor.PartFeature oInventorPartFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oInventorPartFeature.SetRenderStyle(Inventor.StyleSourceTypeEnum.kOverrideMaterialStyle, styled);
                    // center it under the base plate along Y axis
                    MoveDefinition oMoveDef = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(oPartCyl);
                    oMoveDef.AddRotateAboutAxis(oWorkAxisX, true, Global.DegreeToRadian(90));
                    oMoveDef.AddRotateAboutAxis(oWorkAxisY, true, Global.DegreeToRadian(Start_Angle));// Rotate to Angle of Base Plate
                    oMoveDef.AddFreeDrag(0f, (pLeg.m_fPadLength + _YPAD) * IGlobalRenderer.InchtoCmMultiplier, 0f);
                    MoveFeature oMoveFeature = oPartCompDef.Features.MoveFeatures.Add(oMoveDef);

                }
            }
            return null;
        }
        /// <summary>
        /// Draws each leg as a solid box plus an optional base plate box, both through the same
        /// IMyCreateBox; no pad is built here.
        /// </summary>
        public ObjectCollection CreateSquareBoxLeg(PartDocument oPartDoc, ref Point center, CInput pDoc, Element pParent, CDetail pDetail,
                                              WorkAxis oWorkAxisX, WorkAxis oWorkAxisY, WorkAxis oWorkAxisZ)
        {
            CLeg pLeg = (CLeg)pDetail;
            float fAngle = (2 * (float)System.Math.PI) / pLeg.m_nNumber;
            float fRad = (pLeg.m_fCenterlineDiameter) / 2;
            float fYOffset = pLeg.m_fDistance * 12;

            float x, y;
            float leg_Length = (pLeg.m_fLength) * 12;
            float angle = (float)(2 * System.Math.PI);
            float theta = angle / pLeg.m_nNumber;

            float Start_Angle = 0;

            ICreateStructure oICreateStructure = new ICreateStructure();
            IMyCreateBox oCreateBox = new IMyCreateBox();
            System.Drawing.Color col = IGlobalRenderer.GetRegistrySetting().StructuralLegColor;
            Inventor.RenderStyle style = IGlobalRenderer.GetRenderStyle(oPartDoc, col.R, col.G, col.B, "Structural Leg");
            oCreateBox.m_Style = style;

            // The box cross-section is fArray[1] by fArray[3]; after an invalid class code in
            // Draw3D both are 0.5.
            float _sQdim1 = pLeg.m_fdata.fArray[1];
            float _sQdim2 = pLeg.m_fdata.fArray[3];
            Start_Angle = Global.ConvertLayoutAngle(pLeg.m_fStartAngle, 0, pDoc);
            for (int i = 0; i < pLeg.m_nNumber; i++)
            {
                x = fRad * (float)System.Math.Cos(i * fAngle);
                y = -fRad * (float)System.Math.Sin(i * fAngle);
                angle = i * fAngle * (float)Global.RADIAN_TO_DEGREE;

                IPoint _oCenter = new IPoint();
                _oCenter.Set(center.X, center.Y, center.Z);
                // The box runs from distance minus length up to distance, e.g. -96 to 24 for
                // length 10 and distance 2, and turns by the leg angle.
                oCreateBox.InsertBox(oPartDoc, _oCenter, x, fYOffset - leg_Length, y, x, fYOffset, y, _sQdim1, _sQdim2, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0, 0, angle);

                if (pLeg.m_bPerformBasePlate)
                {
                    float fYOffsetBasePlate = -(leg_Length - fYOffset); // Translate to active Y displacement 
                    float fYOffsetBasePlate_1 = fYOffsetBasePlate - pLeg.m_fThickness;
                    IPoint _oCenter1 = new IPoint();
                    _oCenter1.Set(center.X, center.Y, center.Z);
                    // The plate box starts at the leg bottom (-96 in the example) and goes down by
                    // the plate thickness, turned with the leg.
                    oCreateBox.InsertBox(oPartDoc, _oCenter1, x, fYOffsetBasePlate, y, x, fYOffsetBasePlate_1, y, pLeg.m_fBasePlateWidth, pLeg.m_fBasePlateLength, Start_Angle, oWorkAxisX, oWorkAxisY, oWorkAxisZ, 0, 0, angle);

                }
            }
            return null;
        }
    }
}
