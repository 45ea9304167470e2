/*
 * Builds Inventor solid bodies for a nozzle and for what hangs on it. createNozzle works out
 * flange sizes, hillside length and reinforcement limits, and writes several results back onto the
 * nozzle detail. It then fills the shared station arrays m_XYZpts/m_radii and revolves them into
 * the part; instead it makes a plain cylinder for hole cutting, or adds a pipe run with a bend
 * when piping is attached. Draw handles a whole nozzle: it builds it in the caller's part, cuts
 * and saves each child nozzle and any sump head as separate .ipt files in a temp folder, places
 * the main bodies through the parent's placeNozzle and may add a reinforcing pad, while Draw3D
 * runs Draw and logs failures instead of throwing. Every createNozzle call replaces the member
 * work axes with new ones in the part it draws into, so Draw saves and restores them around child
 * and sump-head work, and m_activeInp must be set by Draw before createNozzle runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Reflection.Emit;
using System.Security;
using System.IO;
using System.Runtime.InteropServices;

using GalveVio;
using Inventor;

namespace VelleTra
{
    /// <summary>
    /// Calls on one instance share the station arrays and work axes, so each createNozzle
    /// overwrites what the previous call left behind.
    /// </summary>
    public class INozzleBase : IDetail
    {
        /// <summary>
        /// Counter shared by every instance for generated part names; it grows each time a fallback
        /// name or a clash suffix is used and is not reset anywhere here.
        /// </summary>
        static int index = 0;
        //
        CInput m_activeInp;
        /// <summary>
        /// Axial profile stations: X is the distance along the nozzle from its inner end, while Y
        /// and Z are only used by the piping run. createNozzle fills them, and DrawNozzleByRevolve
        /// and DrawNozzleOnBend read them by index, paired with m_radii.
        /// </summary>
        IPoint[] m_XYZpts;
        /// <summary>
        /// Radius for the station of m_XYZpts at the same index; it has 36 slots although at most
        /// 20 stations exist.
        /// </summary>
        double[] m_radii;
        //
        public WorkAxis m_oXAxis;
        /// <summary>
        /// m_oXAxis, m_oYAxis and m_oZAxis are work axes through the current center in whichever
        /// part createNozzle last drew into. Draw, CreateHoleOnNozzle, rotateHillside and
        /// rotateNozzle build their moves around them, so they are only usable for that part.
        /// </summary>
        public WorkAxis m_oYAxis;
        public WorkAxis m_oZAxis;
        /// <summary>
        /// Set by Draw from m_radii[1] right after the main nozzle is built.
        /// </summary>
        public float m_fPadHoleRad;
        /// <summary>
        /// Set by createNozzle when an attachment-type-6 FVC size overrides the nominal diameter;
        /// Draw3D reads it to choose its failure message.
        /// </summary>
        private bool m_bFalseDia;
        //
        public INozzleBase()
        {
            // Every station is allocated once here, so later code can call Set on any slot without
            // a null check.
            m_XYZpts = new IPoint[20];
            for (int i = 0; i < m_XYZpts.Length; i++)
            {

                m_XYZpts[i] = new IPoint();
            }

            m_radii = new double[36];

            // Stays null until Draw sets it; createNozzle dereferences it without a check, so
            // calling createNozzle before any Draw throws a NullReferenceException.
            m_activeInp = null;
        }

        ~INozzleBase()
        {
        }

        /// <summary>
        /// Draws pDetail and everything attached to it, and returns what the parent's placeNozzle
        /// returns for the main nozzle bodies. Order matters: the main nozzle is built first so its
        /// axes exist, then child nozzles and the sump head are built in their own temporary parts,
        /// then the saved axes are restored, and only then is the main nozzle placed and the pad
        /// added. A detail flagged m_bNozzleOnNozzle returns null at once.
        /// </summary>
        public ObjectCollection Draw(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CNozzleBase pDetail, IElement IParent, bool bHoleGeom = false)
        {
            // createNozzle and the sump-head Draw3D calls read m_activeInp, so it is set before
            // anything is built.
            m_activeInp = pDoc;

            ObjectCollection oReturnColl = null;

            if (pDetail.m_bNozzleOnNozzle)
            {
                return null;
            }

            List<Object> detailCollDetails = new System.Collections.Generic.List<Object>();

            //
            float fSaveAngle = pDetail.m_fLayoutAngle;
            // fSaveNominalDia is only used in the sump-head diameter check below. With any nozzle
            // database above 0 it is divided by 25.4, the millimetres in an inch, so 250 becomes
            // about 9.84.
            float fSaveNominalDia = pDetail.m_fNominalDiameter;

            // FindChildNozzle appends the nozzles sitting on pDetail to detailCollDetails. Each of
            // them gets a hole cut in this nozzle and its own saved part in the loop below.
            pParent.FindChildNozzle(pDetail, pDoc, ref detailCollDetails);

            //
            List<Element> oElementList = pDoc.GetElementList();

            //
            if (pDoc != null)
            {
                if (pDoc.m_nNozzleDataBase > 0)
                    fSaveNominalDia /= 25.4f;
            }


            if (pDoc != null)
            {
                // The sump head is looked up by the nozzle's detail id. A non-null result triggers
                // the sump-head block further down and changes how createNozzle treats blind and
                // body-flange cases.
                pDetail.m_pSumpHead = pDoc.FindSumpHead(((CDetail)pDetail).m_strDetailID);
            }
            else
            {
                pDetail.m_pSumpHead = null;
            }


            // A nozzle with piping attached and a distance of at most 0.0001 has its layout angle
            // forced to 90 on pDetail itself; the change is not undone afterwards.
            if ((((CDetail)pDetail).m_fDistance <= 0.0001f) && (pDetail.m_bPipingAttached == true))
            {
                pDetail.m_fLayoutAngle = 90;
            }

            // Builds the main nozzle in the caller's part and leaves the member axes pointing at
            // axes in oPartDoc. They are saved just below because every later createNozzle call
            // replaces them.
            oReturnColl = this.createNozzle(oPartDoc, center, pParent, pDetail, null, bHoleGeom);

            // m_radii[1] is the second station radius as createNozzle left it: the outer tube
            // radius in the plain case, bore plus hub thickness for attachment type 6, or the pipe
            // radius when piping is attached.
            m_fPadHoleRad = (float)m_radii[1];

            //
            WorkAxis oSaveXAxis = m_oXAxis; WorkAxis oSaveYAxis = m_oYAxis; WorkAxis oSaveZAxis = m_oZAxis;

            //
            int nCount = detailCollDetails.Count;
            PartComponentDefinition oPartCompDef = null;
            oPartCompDef = oPartDoc.ComponentDefinition;
            TransientGeometry oTransGeo = IGlobalRenderer.GetApplication().TransientGeometry;
            ObjectCollection oNozzleBodyCollection = null;

            MoveDefinition oMDef;
            MoveDefinition oMDefCone;
            MoveDefinition oMDefFlange;

            TransientObjects oTransObj = IGlobalRenderer.GetApplication().TransientObjects;
            // Child nozzles and the sump head are only built for real geometry; a hole-geometry
            // call goes straight to placing the nozzle.
            if (bHoleGeom == false)
            {
                for (int i = 0; i < nCount; i++)
                {
                    // Entries are cast to CNozzleBase, so detailCollDetails must hold only nozzle
                    // details; a null entry is skipped.
                    CNozzleBase pNozzle = (CNozzleBase)detailCollDetails[i];

                    if (pNozzle != null)
                    {
                        // CreateHoleOnNozzle builds the child as a plain cylinder inside oPartDoc
                        // and returns this nozzle's bodies with the cylinder subtracted; those
                        // bodies join the collection placed for the main nozzle. It also
                        // re-creates the member axes in oPartDoc.
                        ObjectCollection oChildNozzleCollection = CreateHoleOnNozzle(oPartDoc, center, pNozzle, pDetail, pParent);

                        foreach (object oMyBody in oChildNozzleCollection)
                        {
                            oReturnColl.Add(oMyBody);
                        }

                        // Each child gets a fresh part from the default part template, so its
                        // features never land in the caller's part; the final false argument asks
                        // for no visible window.
                        PartDocument oTempPartDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                SystemOfMeasureEnum.kDefaultSystemOfMeasure, DraftingStandardEnum.kDefault_DraftingStandard, System.Reflection.Missing.Value), false);

                        // pDetail is passed as the parent nozzle, so createNozzle sizes the
                        // child's height and hillside from this nozzle's wall instead of an
                        // element. The call also moves the member axes into oTempPartDoc, which
                        // the rotations below rely on.
                        oNozzleBodyCollection = createNozzle(oTempPartDoc, center, null, pNozzle, pDetail);

                        oMDef = IGlobalRenderer.GetComponentDefinition(oTempPartDoc).Features.MoveFeatures.CreateMoveDefinition(oNozzleBodyCollection);
                        ((CDetail)pNozzle).m_pParent = pParent;

                        double fDistFromCenterline;
                        // Distance from the centreline is the child's distance plus this nozzle's
                        // inside projection, the parent's finished thickness and this nozzle's
                        // hillside length. For parent types 1 and 5 the distance is multiplied by
                        // 12 first: 1.5 with 0.5, 0.75 and 0.2 gives 18 + 1.45 = 19.45.
                        if (pParent.type() == 1 || pParent.type() == 5)
                        {
                            fDistFromCenterline = (((CDetail)pNozzle).m_fDistance * 12) + pDetail.m_fInsideProjection + pParent.m_fFinishedThkness + pDetail.m_fExtraLen;
                        }
                        else
                        {
                            fDistFromCenterline = ((CDetail)pNozzle).m_fDistance + pDetail.m_fInsideProjection + pParent.m_fFinishedThkness + pDetail.m_fExtraLen;
                        }

                        // Orientations below 3 and the others use different move sequences. Each
                        // step is appended to oMDef and applied in order when the move feature is
                        // created, so reordering the steps changes the result.
                        if (pParent.m_nOrientation < 3)
                        {
                            oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian(90));
                            if (pNozzle.m_bLateralNozzle)
                            {
                                oMDef.AddRotateAboutAxis(m_oYAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fAngleShlNoz));
                            }
                            // Inventor's API works in centimetres, so every drag is scaled by
                            // InchtoCmMultiplier. The Z component shifts the child by minus half
                            // of this nozzle's OD.
                            oMDef.AddFreeDrag(fDistFromCenterline * IGlobalRenderer.InchtoCmMultiplier, 0, -(pDetail.m_fOD / 2.0f * IGlobalRenderer.InchtoCmMultiplier));
                            // The child's layout angle is applied last, so it turns the already
                            // offset child about the X axis.
                            oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fLayoutAngle));
                        }
                        else
                        {
                            float fDegree = 90.0f;
                            oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian(180));
                            oMDef.AddFreeDrag(fDistFromCenterline * IGlobalRenderer.InchtoCmMultiplier, -pDetail.m_fOD / 2.0f * IGlobalRenderer.InchtoCmMultiplier, 0);

                            // The head-specific correction applies only to a non-radial nozzle
                            // with a positive distance and no shell angle; every other case
                            // rotates by the plain layout angle.
                            if ((pDetail.m_bRadialNozzle == false) && ((CDetail)pDetail).m_fDistance > 0.001f && pDetail.m_fAngleShlNoz <= 0.001f)
                            {
                                if (pParent.IsHead() == true)
                                {
                                    // Head orientations 3 and 2 give -90, and 4 and 1 give +90;
                                    // any other orientation keeps the default 90. The rotation is
                                    // the negated sum, so layout angle 30 on orientation 3 turns
                                    // by -(30 - 90) = +60 degrees.
                                    switch (pParent.m_nOrientation)
                                    {
                                        case 3:
                                            fDegree = -90.0f;
                                            break;
                                        case 4:
                                            fDegree = 90.0f;
                                            break;
                                        case 1:
                                            fDegree = 90.0f;
                                            break;
                                        case 2:
                                            fDegree = -90.0f;
                                            break;
                                    }

                                    oMDef.AddRotateAboutAxis(m_oXAxis, true, -GalveVio.Global.DegreeToRadian(((double)pNozzle.m_fLayoutAngle + fDegree)));
                                }
                                else
                                {
                                    oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fLayoutAngle));
                                }
                            }
                            else
                            {
                                oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fLayoutAngle));
                            }

                        }

                        // Both branches end with the same pattern as createNozzle's own final
                        // move: a 90 degree turn about Z followed by a drag along Y.
                        oMDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian(90));

                        // On a head, a radial nozzle is pulled back only by its inside projection;
                        // otherwise the hillside length m_fExtraLen is added to it.
                        if (((pParent != null) && (pParent.IsHead() == true)) && (pDetail.m_bRadialNozzle == true))
                        {
                            oMDef.AddFreeDrag(0f, -pDetail.m_fInsideProjection * IGlobalRenderer.InchtoCmMultiplier, 0f);
                        }
                        else
                        {
                            oMDef.AddFreeDrag(0f, (-pDetail.m_fExtraLen - pDetail.m_fInsideProjection) * IGlobalRenderer.InchtoCmMultiplier, 0f);
                        }

                        // Creating the move feature is the step that applies the queued rotations
                        // and drags to the child bodies in the temporary part.
                        MoveFeature oNozzleMF = IGlobalRenderer.GetComponentDefinition(oTempPartDoc).Features.MoveFeatures.Add(oMDef);

                        ObjectCollection conecollection = oTransObj.CreateObjectCollection(System.Reflection.Missing.Value);
                        // SurfaceBodies is 1-based, like Inventor collections generally, so the
                        // loop runs from 1 to Count.
                        for (int l = 1; l <= oNozzleMF.SurfaceBodies.Count; l++)
                            conecollection.Add(oNozzleMF.SurfaceBodies[l]);

                        // The moved child bodies go to the parent element's placeNozzle, together
                        // with pDetail and this instance.
                        ObjectCollection oNozzleCollection = IParent.placeNozzle(oTempPartDoc, center, pDetail, this, conecollection, pParent);
                        oTempPartDoc.SetThumbnailSaveOption(ThumbnailSaveOptionEnum.kActiveWindow, "");
                        string strDetailType = PV_Elite.Properties.Resources.DetailNozzle;
                        string strNozzleName = ((CDetail)pDetail).m_strDetailID;
                        // Child parts are written to a per-input temporary folder, inside a
                        // sub-folder named by the detail-type resource string.
                        string strTempFolder = IGlobalRenderer.GetTempFolderPath(pDoc.m_strFilename, false);

                        char[] charsToTrim = { ' ' };
                        // Trailing spaces are trimmed. An id that ends up empty becomes the detail
                        // type, an underscore and the static counter; counter 3 gives <type>_3 and
                        // moves the counter to 4.
                        strNozzleName = strNozzleName.TrimEnd(charsToTrim);
                        if (strNozzleName.CompareTo("") == 0)
                        {
                            strNozzleName = strDetailType + "_" + index;
                            index++;
                        }

                        // The name goes through CheckforValidFileName before it is used as both
                        // display name and file name.
                        strNozzleName = IGlobalRenderer.CheckforValidFileName(strNozzleName);
                        oTempPartDoc.DisplayName = strNozzleName;
                        string tempiptfilename = strTempFolder + "\\" + strDetailType + "\\" + strNozzleName + ".ipt";
                        // If a file of that name already exists, the counter is appended once (N1
                        // with counter 4 becomes N14) and then incremented; the new path is not
                        // checked again.
                        if (System.IO.File.Exists(tempiptfilename))
                        {
                            strNozzleName = strNozzleName + index.ToString();
                            tempiptfilename = strTempFolder + "\\" + strDetailType + "\\" + strNozzleName + ".ipt";
                            index++;
                            oTempPartDoc.DisplayName = strNozzleName;
                        }

                        ((CDetail)pNozzle).UpdateiProperties(pDoc.m_unit, pDoc.m_unitLabel);
                        // The child's iProperties are refreshed with the input's unit and unit
                        // label before being copied into the temporary part, so the saved file
                        // carries them.
                        IGlobalRenderer.UpdateiPropertes(((CDetail)pNozzle).GetProperties(), oTempPartDoc);

                        KeyValuePair<string, string> kp = new KeyValuePair<string, string>(PV_Elite.Properties.Resources.DetailNozzle, strNozzleName);
                        // Each saved part is recorded as a (detail type, name) pair in the input's
                        // occurrence dictionary; pDoc is dereferenced here, so it must be
                        // non-null.
                        pDoc.GetOccurrenceDictionary().Add(kp);

                        // The part is saved and closed before the next child, so no temporary
                        // document is left open by this loop.
                        oTempPartDoc.SaveAs(tempiptfilename, true);
                        oTempPartDoc.Close(false);
                    }
                }

                //Create Sump Head
                if (pDetail.m_pSumpHead != null)
                {
                    // nRotation is the turn about Z applied to the sump head before it is dragged
                    // out: 90 for curved heads and 270 for any other kind.
                    int nRotation = 0;
                    // The sump head's orientation is forced to 2 while it is drawn and put back
                    // once its move is set up.
                    int nOrientationSave = pDetail.m_pSumpHead.m_nOrientation;

                    if (pDetail.m_pSumpHead.IsCurvedHead(pDetail.m_pSumpHead))
                    {
                        // A curved sump head whose inside diameter lies more than 20 percent from
                        // the saved nominal diameter is resized to the nozzle: its OD or ID is
                        // picked by m_bOD, and its thickness comes from the nozzle. Nominal 10
                        // accepts 8 to 12, so an ID of 13 is replaced.
                        if ((pDetail.m_pSumpHead.m_fInsideDiameter > (1.2f * fSaveNominalDia)) || (pDetail.m_pSumpHead.m_fInsideDiameter < (0.8f * fSaveNominalDia)))
                        {
                            pDetail.m_pSumpHead.m_fInsideDiameter = (float)(pDetail.m_pSumpHead.m_bOD ? pDetail.m_fOD : pDetail.m_fID);
                            pDetail.m_pSumpHead.m_fFinishedThkness = pDetail.m_fActualThkness;
                        }

                        nRotation = 90;
                    }
                    else
                    {
                        nRotation = 270;
                    }
                    // The sump head gets its own fresh part from the default template, like the
                    // child nozzles.
                    PartDocument oNewPartDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                SystemOfMeasureEnum.kDefaultSystemOfMeasure, DraftingStandardEnum.kDefault_DraftingStandard, System.Reflection.Missing.Value), false);

                    pDetail.m_pSumpHead.m_nOrientation = 2;
                    // The head is drawn at a new copy of center because each Draw3D takes the
                    // point by reference.
                    Point oPoint = oTransGeo.CreatePoint(center.X, center.Y, center.Z);

                    ObjectCollection oBodyColl = null;

                    // The sump head's type selects the drawer: 2 ellipse, 3 torisphere, 4 sphere,
                    // 7 body flange; any other type leaves oBodyColl null.
                    switch (pDetail.m_pSumpHead.m_nType)
                    {
                        case 2:
                            IEllipse iEllipse = new IEllipse();
                            oBodyColl = iEllipse.Draw3D(ref oPoint, oNewPartDoc, this.m_activeInp, (CEllipse)pDetail.m_pSumpHead);
                            break;
                        case 3:
                            IToriSphere iTori = new IToriSphere();
                            oBodyColl = iTori.Draw3D(ref oPoint, oNewPartDoc, this.m_activeInp, (CToriSphere)pDetail.m_pSumpHead);
                            break;
                        case 4:
                            ISphere iSphere = new ISphere();
                            oBodyColl = iSphere.Draw3D(ref oPoint, oNewPartDoc, this.m_activeInp, (CSphere)pDetail.m_pSumpHead);
                            break;
                        case 7:
                            IBodyFlange iFlange = new IBodyFlange();
                            oBodyColl = iFlange.Draw3D(ref oPoint, oNewPartDoc, this.m_activeInp, (CBodyFlange)pDetail.m_pSumpHead);
                            break;
                        default:
                            break;
                    }

                    WorkAxis oXAxis = null; WorkAxis oYAxis = null; WorkAxis oZAxis = null;
                    // Fresh axes are created in oNewPartDoc; they drive the head's move here and
                    // are swapped into the members later for placeNozzle.
                    CreateElementAxes(oNewPartDoc, center, ref oXAxis, ref oYAxis, ref oZAxis);

                    oMDef = IGlobalRenderer.GetComponentDefinition(oNewPartDoc).Features.MoveFeatures.CreateMoveDefinition(oBodyColl);
                    // The move turns about Z by nRotation, then drags along X by the nozzle
                    // height, plus the head's distance times 12 unless it is a body flange. It
                    // then turns 90 more about Z and drags along Y like the nozzle. Height 10 and
                    // distance 0.5 drag 16 inches.
                    oMDef.AddRotateAboutAxis(oZAxis, true, GalveVio.Global.DegreeToRadian((double)nRotation));

                    if (pDetail.m_pSumpHead.type() == 7)
                    {
                        oMDef.AddFreeDrag(pDetail.m_height * IGlobalRenderer.InchtoCmMultiplier, 0, 0);
                    }
                    else
                    {
                        oMDef.AddFreeDrag((pDetail.m_height + (pDetail.m_pSumpHead.m_fDistance * 12.0f)) * IGlobalRenderer.InchtoCmMultiplier, 0, 0);
                    }

                    oMDef.AddRotateAboutAxis(oZAxis, true, GalveVio.Global.DegreeToRadian(90));



                    if (((pParent != null) && (pParent.IsHead() == true)) && (pDetail.m_bRadialNozzle == true))
                    {
                        oMDef.AddFreeDrag(0f, -pDetail.m_fInsideProjection * IGlobalRenderer.InchtoCmMultiplier, 0f);
                    }
                    else
                    {
                        oMDef.AddFreeDrag(0f, (-pDetail.m_fExtraLen - pDetail.m_fInsideProjection) * IGlobalRenderer.InchtoCmMultiplier, 0f);
                    }

                    MoveFeature oNozzleMF = IGlobalRenderer.GetComponentDefinition(oNewPartDoc).Features.MoveFeatures.Add(oMDef);


                    ObjectCollection conecollection = IGlobalRenderer.GetApplication().TransientObjects.CreateObjectCollection(System.Reflection.Missing.Value);

                    foreach (object o in oBodyColl)
                        conecollection.Add(o);

                    // The head's own orientation is restored now that its bodies exist and its
                    // move is queued.
                    pDetail.m_pSumpHead.m_nOrientation = nOrientationSave;

                    Element pParentHead = null;
                    float fHillsideLength = (float)pDetail.m_height;
                    int nFromNode = -1;
                    float fSumpHeadHillsideVisibleLength = 0;
                    ObjectCollection oCScolection = null;
                    // For a body-flange sump head whose flange type is below 7, the element list
                    // is searched for an element that IsSumpHead matches to the head's
                    // parent-nozzle name at a different from-node. Only the first such element is
                    // drawn; the loop then breaks.
                    if (pDetail.m_pSumpHead.type() == 7)
                    {

                        fSumpHeadHillsideVisibleLength = (pDetail.m_pSumpHead.m_fDistance * 12.0f);
                        nFromNode = pDetail.m_pSumpHead.m_nFromNode;

                        if (((CBodyFlange)pDetail.m_pSumpHead).m_pFlange != null)
                        {

                            if (((CBodyFlange)pDetail.m_pSumpHead).m_pFlange.m_nType < 7)
                            {
                                string strParent = ((CBodyFlange)pDetail.m_pSumpHead).m_strParentNozzle;

                                for (int i = 0; i < oElementList.Count; i++)
                                {
                                    pParentHead = oElementList[i];
                                    int nSaveOrientation = 270;
                                    oPoint = oTransGeo.CreatePoint(center.X, center.Y, center.Z);



                                    if (pParentHead.IsSumpHead(strParent) == true)
                                    {
                                        if (pParentHead.m_nFromNode != nFromNode)
                                        {
                                            int nSaveHeadOrientation = pParentHead.m_nOrientation;
                                            pParentHead.m_nOrientation = 2;

                                            // When the sump flange is type 1 and the matching
                                            // element has a flange not of type 7, the mate turns
                                            // -90 with orientation 1, and the hillside length
                                            // grows by the head's distance times 12.
                                            if (((CBodyFlange)pDetail.m_pSumpHead).m_pFlange.m_nType == 1)
                                            {
                                                if (((CBodyFlange)pParentHead).m_pFlange != null)
                                                {
                                                    if (((CBodyFlange)pParentHead).m_pFlange.m_nType != 7)
                                                    {
                                                        nSaveOrientation = -90;
                                                        pParentHead.m_nOrientation = 1;
                                                    }
                                                }
                                                fHillsideLength = (float)pDetail.m_height + fSumpHeadHillsideVisibleLength;
                                            }
                                            IBodyFlange iFlange = new IBodyFlange();
                                            oCScolection = iFlange.Draw3D(ref oPoint, oNewPartDoc, this.m_activeInp, (CBodyFlange)pParentHead);

                                            // The mate is moved with the same four steps as the
                                            // head, with fHillsideLength as the X drag; its bodies
                                            // then join conecollection.
                                            MoveDefinition oMDef2 = IGlobalRenderer.GetComponentDefinition(oNewPartDoc).Features.MoveFeatures.CreateMoveDefinition(oCScolection);
                                            oMDef2.AddRotateAboutAxis(oZAxis, true, GalveVio.Global.DegreeToRadian((double)nSaveOrientation));
                                            oMDef2.AddFreeDrag((fHillsideLength) * IGlobalRenderer.InchtoCmMultiplier, 0, 0);
                                            oMDef2.AddRotateAboutAxis(oZAxis, true, GalveVio.Global.DegreeToRadian(90));



                                            if ((pParent != null) && (pParent.IsHead() == true) && (pDetail.m_bRadialNozzle == true))
                                            {
                                                oMDef2.AddFreeDrag(0f, -pDetail.m_fInsideProjection * IGlobalRenderer.InchtoCmMultiplier, 0f);
                                            }
                                            else
                                            {
                                                oMDef2.AddFreeDrag(0f, (-pDetail.m_fExtraLen - pDetail.m_fInsideProjection) * IGlobalRenderer.InchtoCmMultiplier, 0f);
                                            }

                                            MoveFeature oCSNozzleMF = IGlobalRenderer.GetComponentDefinition(oNewPartDoc).Features.MoveFeatures.Add(oMDef2);

                                            foreach (object o in oCScolection)
                                                conecollection.Add(o);

                                            // The matching element's orientation is put back
                                            // before leaving the search.
                                            pParentHead.m_nOrientation = nSaveHeadOrientation;
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                    }


                    //Create Nozzle on Body flange
                    WorkAxis oSaveXAxis2 = m_oXAxis;
                    WorkAxis oSaveYAxis2 = m_oYAxis;
                    WorkAxis oSaveZAxis2 = m_oZAxis;

                    // placeNozzle receives this instance, so for that one call the member axes are
                    // pointed at the sump-head part's axes and restored right after.
                    m_oXAxis = oXAxis;
                    m_oYAxis = oYAxis;
                    m_oZAxis = oZAxis;

                    oNozzleBodyCollection = IParent.placeNozzle(oNewPartDoc, center, pDetail, this, conecollection, pParent);

                    m_oXAxis = oSaveXAxis2;
                    m_oYAxis = oSaveYAxis2;
                    m_oZAxis = oSaveZAxis2;

                    oNewPartDoc.SetThumbnailSaveOption(ThumbnailSaveOptionEnum.kActiveWindow, "");
                    // The sump-head part is named from the head description, with the same trim,
                    // fallback, validation and clash rules used for child nozzles.
                    string strDetailType = PV_Elite.Properties.Resources.DetailSumpHead;
                    string strNozzleName = pDetail.m_pSumpHead.m_strDesc;
                    string strTempFolder = IGlobalRenderer.GetTempFolderPath(pDoc.m_strFilename, false);

                    char[] charsToTrim = { ' ' };
                    strNozzleName = strNozzleName.TrimEnd(charsToTrim);
                    if (strNozzleName.CompareTo("") == 0)
                    {
                        strNozzleName = strDetailType + "_" + index;
                        index++;
                    }

                    strNozzleName = IGlobalRenderer.CheckforValidFileName(strNozzleName);
                    oNewPartDoc.DisplayName = strNozzleName;
                    string tempiptfilename = strTempFolder + "\\" + strDetailType + "\\" + strNozzleName + ".ipt";
                    if (System.IO.File.Exists(tempiptfilename))
                    {
                        strNozzleName = strNozzleName + index.ToString();
                        tempiptfilename = strTempFolder + "\\" + strDetailType + "\\" + strNozzleName + ".ipt";
                        index++;
                        oNewPartDoc.DisplayName = strNozzleName;
                    }

                    KeyValuePair<string, string> kp = new KeyValuePair<string, string>(PV_Elite.Properties.Resources.DetailSumpHead, strNozzleName);
                    pDoc.GetOccurrenceDictionary().Add(kp);

                    oNewPartDoc.SaveAs(tempiptfilename, true);
                    oNewPartDoc.Close(false);
                }
            }

            //Reset Nozzle Attributes
            m_oXAxis = oSaveXAxis;
            // Restores the axes that the first createNozzle made in oPartDoc, which the child and
            // sump-head work replaced, before the main nozzle is placed.
            m_oYAxis = oSaveYAxis;
            m_oZAxis = oSaveZAxis;
            // The main nozzle is placed last, with the child-hole bodies included in oReturnColl;
            // its result is what Draw returns.
            ObjectCollection rcol = IParent.placeNozzle(oPartDoc, center, pDetail, this, oReturnColl, pParent);

            bool bExit = false;
            if (bExit == false)
            {
                int j = 0;
                // Replaces up to five double-quote characters in the detail id with in.: the quote
                // becomes a space, in. is inserted before it and the space removed, so 4"-N1
                // becomes 4in.-N1. This runs after all files are saved, and the new id stays on
                // pDetail.
                for (j = 0; j < 5; j++)
                {
                    int idx = ((CDetail)pDetail).m_strDetailID.IndexOf('"');
                    if (idx > -1)
                    {
                        StringBuilder sb = new StringBuilder(((CDetail)pDetail).m_strDetailID);
                        sb[idx] = ' ';
                        ((CDetail)pDetail).m_strDetailID = sb.ToString();
                        ((CDetail)pDetail).m_strDetailID = ((CDetail)pDetail).m_strDetailID.Insert(idx, "in.");
                        ((CDetail)pDetail).m_strDetailID = ((CDetail)pDetail).m_strDetailID.Remove(idx + 3, 1);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            int idx2 = ((CDetail)pDetail).m_strDetailID.IndexOf('"');
            // bExit becomes true only when no quote is left, so an id with more than five quotes
            // gets no reinforcing pad.
            if (idx2 < 0)
            {
                bExit = true;
            }

            //for reinforcing pad
            if ((pDetail.m_nAttachmentType == 1 || pDetail.m_nAttachmentType == 4) &&
                    pDetail.m_bPipingAttached == false && bHoleGeom == false)
            {
                // A pad is only added for attachment types 1 and 4, without piping, outside
                // hole-geometry calls, and with a pad diameter above 1 and a thickness above 0.01.
                // CreateReinforcingPad receives a fresh point at center.
                if ((pDetail.m_fPadDiameter > 1.0f) && (pDetail.m_fPadThkness > 0.01f) && (bExit == true))
                {
                    Point oCenterInHandler = oTransGeo.CreatePoint(center.X, center.Y, center.Z);
                    CreateReinforcingPad(oPartDoc, oCenterInHandler, pDetail, pParent, m_activeInp, IParent, this);
                }
            }

            return rcol;
        }

        /// <summary>
        /// Entry point for callers that hold a CDetail. It casts the detail to CNozzleBase and runs
        /// Draw, catching every exception. On failure nothing is rethrown: a log line is written
        /// and null is returned. m_bFalseDia, as left by the most recent createNozzle call, selects
        /// the FVC conflict warning over the generic log entry.
        /// </summary>
        public ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc, CInput pDoc, Element pParent, CDetail pDetail, IElement IParent, bool bHoleGeom = false)
        {
            ObjectCollection oReturnColl = null;

            try
            {
                oReturnColl = Draw(ref center, oPartDoc, pDoc, pParent, (CNozzleBase)pDetail, IParent, bHoleGeom);

            }
            catch
            {
                if (m_bFalseDia)
                {
                    string message = string.Format("\tWarning – The nozzle {0}, could not be drawn properly due to conflicting information in the FVC dialog and the Nozzle dialog for this nozzle.  Please correct the information in the FVC dialog for this nozzle, save the file, and re-attempt the import.", pDetail.m_strDetailID);
                    pDoc.GetLogHandler().WriteLog(message);

                }
                else
                    pDoc.GetLogHandler().WriteLog(pParent.m_nType, pParent.m_strDesc, "Nozzle", pDetail.m_strDetailID);
            }

            return oReturnColl;
        }

        /// <summary>
        /// Computes the nozzle's dimensions and writes ID, OD, height, extra length, displacement
        /// and calc method back onto pDetail, sometimes zeroing its pad thickness. It builds a
        /// revolved profile in oPartDoc and returns the new bodies after a 90 degree turn about the
        /// new Z axis and a drag along Y. Pass pParent for a nozzle on an element, or pParentNozzle
        /// for a nozzle on a nozzle. bHolegeom instead gives a plain solid cylinder for hole
        /// cutting.
        /// </summary>
        public ObjectCollection createNozzle(PartDocument oPartDoc, Point center, Element pParent, CNozzleBase pDetail, CNozzleBase pParentNozzle = null, bool bHolegeom = false)
        {
            // Fractional nominal sizes indexed by the FVC size number. Both lookups below accept
            // indices 1 to 19 only, so entry 0 is never read; index 3 gives 1.0.
            float[] m_flNomDiaBuffer = new float[20]{.5f, .75f, 1.25f, 1.0f, 1.5f, 2.0f, 2.5f, 3.0f, 3.5f, 4.0f,
                            5.0f, 6.0f, 8.0f, 10.0f, 12.0f, 14.0f, 16.0f, 18.0f, 20.0f, 24.0f};

            float m_flNozzleClass = (float)pDetail.m_nNozzleClass;
            //
            double[] x = new double[14];
            float fNominalDia = 0.0f;

            m_bFalseDia = false;

            // Nominal diameters above 0.995 are truncated to whole numbers, so 6.0 stays 6 and 2.5
            // becomes 2; smaller values are kept as they are.
            if (pDetail.m_fNominalDiameter > 0.995f)
            {
                fNominalDia = (int)pDetail.m_fNominalDiameter;
            }
            else
            {
                fNominalDia = pDetail.m_fNominalDiameter;
            }

            // For attachment type 6, an FVC size number from 1 to 19 overrides the nominal
            // diameter and sets m_bFalseDia.
            if (pDetail.m_nAttachmentType == 6)
            {
                if ((pDetail.m_nFVCNomDia > 0) && (pDetail.m_nFVCNomDia < m_flNomDiaBuffer.Length))
                {
                    fNominalDia = m_flNomDiaBuffer[pDetail.m_nFVCNomDia];
                    m_bFalseDia = true;
                }
            }

            //
            bool bCheckConstraints;
            bool bIsNozzleOnBlindFlange, bIsNozzleOn315Head;
            float fBoltAngle = 0.0f, fBoltAngleStep = 0.0f;
            double r1 = 0, r2 = 0;
            int nCount = 0; int nPipingAllowance315 = 0; int nRepairOption = 0;
            float fPipingAllowance = 0.375f, fHoleDiameter = 0.0f;
            bool bFlangeOnHead = false;
            int nFlangeCount = 1;
            int nFlangeOption = 0;
            //
            bIsNozzleOnBlindFlange = false;
            bIsNozzleOn315Head = false;

            // A body-flange sump head sets two flags. Its flange of type 7 marks a nozzle on a
            // blind flange, and any other flange type marks a nozzle on a 315 head. Both flags
            // suppress bolt holes, and the 315 flag also drops the flange profile.
            if (pDetail.m_pSumpHead != null && pDetail.m_pSumpHead.type() == 7)
            {
                if (((CBodyFlange)(pDetail.m_pSumpHead)).m_pFlange != null)
                {
                    if (((CBodyFlange)(pDetail.m_pSumpHead)).m_pFlange.m_nType == 7)
                    {
                        bIsNozzleOnBlindFlange = true;
                    }
                    else
                    {
                        bIsNozzleOn315Head = true;
                    }
                }
            }

            // The inside projection is increased by dht further down and restored from this copy
            // just before returning; the final move in between uses the increased value.
            double fSaveInsideProjection = pDetail.m_fInsideProjection;
            bCheckConstraints = m_activeInp.m_bDiameterLimits;
            // First flange lookup. It takes the nominal diameter and nozzle class by reference, so
            // either may come back changed, and it fills x.
            IGlobalRenderer.GET_ANSI_FLANGE_DIMS(ref fNominalDia, ref pDetail.m_nNozzleClass, ref bFlangeOnHead, x,
                    ref nFlangeCount, ref fHoleDiameter, ref fPipingAllowance, ref nPipingAllowance315, ref nRepairOption, ref nFlangeOption);
            //
            pDetail.GetActualSize(m_activeInp);
            // ID and OD from the actual size: with diameter basis 1 the actual diameter is the ID,
            // and with basis 2 it is the OD. Actual 4.5 with thickness 0.237 and basis 2 gives ID
            // 4.5 - 0.474 = 4.026 and OD 4.5.
            pDetail.m_fID = pDetail.m_fActualDiameter - ((pDetail.m_nDiameterBasis) - 1) * pDetail.m_fActualThkness * 2.0f;
            pDetail.m_fOD = pDetail.m_fID + 2.0f * pDetail.m_fActualThkness;
            //
            if (m_activeInp != null)
            {
                // For nozzle database 1, the whole-number sizes in the switch map to the listed
                // inch sizes, so 50 gives 2.0; unlisted sizes go through the range table below.
                if (m_activeInp.m_nNozzleDataBase == 1)
                {
                    bool bFound = true;

                    switch ((int)fNominalDia)
                    {
                        case 6: fNominalDia = .125f; break;
                        case 8: fNominalDia = .25f; break;
                        case 10: fNominalDia = .375f; break;
                        case 15: fNominalDia = .5f; break;
                        case 20: fNominalDia = .75f; break;
                        case 25: fNominalDia = 1.0f; break;
                        case 32: fNominalDia = 1.25f; break;
                        case 40: fNominalDia = 1.5f; break;
                        case 50: fNominalDia = 2.0f; break;
                        case 65: fNominalDia = 2.5f; break;
                        case 80: fNominalDia = 3.0f; break;
                        case 90: fNominalDia = 3.5f; break;
                        case 100: fNominalDia = 4.0f; break;
                        case 125: fNominalDia = 5.0f; break;
                        case 150: fNominalDia = 6.0f; break;
                        case 200: fNominalDia = 8.0f; break;
                        case 250: fNominalDia = 10.0f; break;
                        case 300: fNominalDia = 12.0f; break;
                        default: bFound = false;
                            break;
                    }

                    if (pDetail.m_nAttachmentType == 6)
                    {
                        if ((pDetail.m_nFVCNomDia > 0) && (pDetail.m_nFVCNomDia < m_flNomDiaBuffer.Length))
                        {
                            fNominalDia = m_flNomDiaBuffer[pDetail.m_nFVCNomDia];
                            bFound = true;
                        }
                    }
                    //
                    if (bFound == false)
                    {
                        // Unlisted sizes are divided by 25.4 and snapped to the inch size whose
                        // band contains them; 60 gives 2.362, which lies between 1.901 and 2.376,
                        // so 2.0. A value exactly on a band edge, or above 12.751, reaches the
                        // last branch and takes the nozzle OD.
                        fNominalDia = fNominalDia / 25.4f;

                        if (fNominalDia < .406)
                            fNominalDia = .125f;
                        else if (fNominalDia > .406 && fNominalDia < .541)
                            fNominalDia = .25f;
                        else if (fNominalDia > .541 && fNominalDia < .676)
                            fNominalDia = .375f;
                        else if (fNominalDia > .676 && fNominalDia < .841)
                            fNominalDia = .5f;
                        else if (fNominalDia > .841 && fNominalDia < 1.051)
                            fNominalDia = 0.75f;
                        else if (fNominalDia > 1.051 && fNominalDia < 1.316)
                            fNominalDia = 1.0f;
                        else if (fNominalDia > 1.316 && fNominalDia < 1.661)
                            fNominalDia = 1.25f;
                        else if (fNominalDia > 1.661 && fNominalDia < 1.901)
                            fNominalDia = 1.5f;
                        else if (fNominalDia > 1.901 && fNominalDia < 2.376)
                            fNominalDia = 2.0f;
                        else if (fNominalDia > 2.376 && fNominalDia < 2.876)
                            fNominalDia = 2.5f;
                        else if (fNominalDia > 2.876 && fNominalDia < 3.501)
                            fNominalDia = 3.0f;
                        else if (fNominalDia > 3.501 && fNominalDia < 3.93)
                            fNominalDia = 3.5f;
                        else if (fNominalDia > 3.93 && fNominalDia < 4.501)
                            fNominalDia = 4.0f;
                        else if (fNominalDia > 4.501 && fNominalDia < 5.564)
                            fNominalDia = 5.0f;
                        else if (fNominalDia > 5.564 && fNominalDia < 6.626)
                            fNominalDia = 6.0f;
                        else if (fNominalDia > 6.626 && fNominalDia < 8.626)
                            fNominalDia = 8.0f;
                        else if (fNominalDia > 8.626 && fNominalDia < 10.751)
                            fNominalDia = 10.0f;
                        else if (fNominalDia > 10.751 && fNominalDia < 12.751)
                            fNominalDia = 12.0f;
                        else
                            fNominalDia = (float)pDetail.m_fOD;
                    }

                    // Second lookup with the converted size; it overwrites x and the other outputs
                    // of the first lookup.
                    IGlobalRenderer.GET_ANSI_FLANGE_DIMS(ref fNominalDia, ref pDetail.m_nNozzleClass, ref bFlangeOnHead, x,
                    ref nFlangeCount, ref fHoleDiameter, ref fPipingAllowance, ref nPipingAllowance315, ref nRepairOption, ref nFlangeOption);

                }
            }

            // For databases 2 and 3, a nominal size over twice the OD forces the derived
            // dimensions. A -1 in x[0], however it got there, also divides the size by 25.4.
            if (m_activeInp.m_nNozzleDataBase == 2 || m_activeInp.m_nNozzleDataBase == 3)
            {
                if (fNominalDia > 2 * pDetail.m_fOD)
                {
                    x[0] = -1;
                }

                if (x[0] == -1)
                {
                    fNominalDia = fNominalDia / 25.4f;
                }
            }
            //
            double bore = pDetail.m_fID / 2.0, bushOD = pDetail.m_fOD / 2.0;

            // bore and bushOD are the inner and outer radii used for the hillside and the limits;
            // for attachment type 6, bushOD is the bore plus the hub thickness.
            if (pDetail.m_nAttachmentType == 6)
            {
                bushOD = bore + pDetail.m_fHubThkness;
            }

            // Derived flange proportions from the bore diameter x[0]. For x[0] = 4: x[1] = 0.6,
            // x[6] = 5, x[8] = 6.32, x[11] = 1.08, x[3] = 0.5 × (6.32 + 5) = 5.66 and x[5] = 0.15
            // × 1.32 = 0.198.
            if (x[0] == -1)
            {
                if (pDetail.m_nDiameterBasis == 1)
                {
                    x[0] = pDetail.m_fActualDiameter;
                }
                else
                {
                    x[0] = pDetail.m_fActualDiameter - 2.0f * pDetail.m_fActualThkness;
                }

                if (pDetail.m_nAttachmentType == 6)
                {
                    x[0] = 2.0f * bushOD;
                }

                x[1] = 0.15f * x[0];
                x[2] = 150; x[4] = 12;
                x[7] = x[0] * 1.08f; x[8] = x[0] * 1.58f;
                x[6] = x[0] * 1.25f; x[9] = pDetail.m_fActualThkness;
                x[10] = x[9] * 1.2f;
                x[11] = x[0] * .27f;
                x[3] = 0.5f * (x[8] + x[6]); x[5] = 0.15f * (x[8] - x[6]);

                // The bolt count comes from flange diameter x[8]: under 6 gives 4, under 20 gives
                // 8, and anything larger gives 12; x[8] = 6.32 gives 8.
                if (x[8] < 6)
                {
                    x[4] = 4;
                }
                else if (x[8] < 20)
                {
                    x[4] = 8;
                }
                else
                {
                    x[4] = 12;
                }
            }

            // Flange types other than 0 and 11 set x[10] to the wall thickness x[9], so the radius
            // at the hub end matches the plain wall.
            if (pDetail.m_nFlangeType != 0 && pDetail.m_nFlangeType != 11)
            {
                x[10] = x[9];
            }
            //
            nCount = (int)x[4];
            // r1 is the bolt-hole radius, half of x[5] plus 0.0625; x[5] = 0.198 gives 0.1615.
            r1 = x[5] * .5 + 0.0625;
            //
            pDetail.m_height = 0;
            double dHillsideLengthmm = 0, dht = 0.0;
            float flChamberLinerThkness = 0.0f, flChamberCA = 0.0f;
            double fAngleLength = 0.0;
            float fInsideBO = 0.0f;

            if (pParent != null)
            {
                // For a nozzle on an element, the starting height spans outside projection, inside
                // projection and the element's finished thickness. ComputeExtraHillsideLength may
                // change it through the ref argument and returns the hillside length.
                pDetail.m_height = pDetail.m_fOutsideProjection + pDetail.m_fInsideProjection + pParent.m_fFinishedThkness;

                // The offset used for the hillside is the nozzle's offset on shells, its distance
                // on heads, and zero for a radial nozzle on a head.
                float fOffsetToUse = Math.Abs(pDetail.m_fOffset);

                if (pParent.IsHead() == true)
                {
                    fOffsetToUse = Math.Abs(((CDetail)pDetail).m_fDistance);
                    if (pDetail.m_bRadialNozzle)
                    {
                        fOffsetToUse = 0;
                    }
                }

                // A parent of type 5 whose m_chIsShell is 'N' is given the distance divided by 12;
                // every other parent gets it unchanged.
                if (pParent.type() == 5 && ((CCone)pParent).m_chIsShell == 'N')
                {
                    dHillsideLengthmm = pParent.ComputeExtraHillsideLength(fOffsetToUse, bushOD,
                            ref pDetail.m_height, ((CDetail)pDetail).m_fDistance / 12.0f);
                }
                else
                {
                    dHillsideLengthmm = pParent.ComputeExtraHillsideLength(fOffsetToUse, bushOD,
                            ref pDetail.m_height, ((CDetail)pDetail).m_fDistance);
                }

                fAngleLength = Math.Abs(dHillsideLengthmm - pDetail.m_height);

                // An angled nozzle, with a shell angle between 0.01 and 180.001 degrees, gets
                // extra depth dht = diameter × |cos angle|, added to both height and inside
                // projection. Diameter 4 at 60 degrees adds 2.
                if (pDetail.m_fAngleShlNoz > 0.01f && pDetail.m_fAngleShlNoz < 180.001f)
                {
                    dht = pDetail.m_fActualDiameter * Math.Abs(Math.Cos(Math.Abs(pDetail.m_fAngleShlNoz * 3.14159f / 180.0f)));
                }

                pDetail.m_height = pDetail.m_height + dht;
                pDetail.m_fInsideProjection += dht;

                //
                flChamberLinerThkness = pParent.m_fFinishedThkness - pParent.m_fCorrosionAllowance - pParent.m_fExternalCA;
                // flChamberLinerThkness, set just above, is the element thickness less both
                // corrosion allowances; flChamberCA is their sum.
                flChamberCA = pParent.m_fCorrosionAllowance + pParent.m_fExternalCA;
                //
                fInsideBO = pParent.m_fFinishedThkness;
            }
            else if (pParentNozzle != null)
            {
                if (pDetail.m_fAngleShlNoz > 0.01f && pDetail.m_fAngleShlNoz < 180.001f)
                {
                    dht = pDetail.m_fActualDiameter * Math.Abs(Math.Cos(Math.Abs(pDetail.m_fAngleShlNoz * 3.14159f / 180.0f)));
                }

                // For a nozzle on a nozzle, the parent nozzle's wall takes the place of the
                // element thickness, and only its single corrosion allowance is used.
                pDetail.m_height = pDetail.m_fOutsideProjection + pDetail.m_fInsideProjection + pParentNozzle.m_fActualThkness + dht;
                pDetail.m_fInsideProjection += dht;

                //
                flChamberLinerThkness = pParentNozzle.m_fActualThkness - pParentNozzle.m_fCorrosionAllowance;
                flChamberCA = pParentNozzle.m_fCorrosionAllowance;
                //
                fInsideBO = pParentNozzle.m_fActualThkness;

                // On a nozzle parent, the hillside is the depth of the parent's circle at the
                // child's outer radius plus its wall: R - sqrt(R² - r²) + t. R 6 and r 2 give 6 -
                // 5.657 = 0.343 plus t. When the child is at least as wide as the parent, the
                // hillside stays 0.
                float fRadius = pParentNozzle.m_fActualDiameter / 2.0f;
                if (fRadius > bushOD)
                {
                    dHillsideLengthmm = fRadius - Math.Sqrt(((fRadius * fRadius) - (bushOD * bushOD)));
                    dHillsideLengthmm += pParentNozzle.m_fActualThkness;
                }
            }

            //
            pDetail.m_fExtraLen = dHillsideLengthmm;
            //
            double r4 = 0.0;
            float fFlangeOffset = 0.0f;
            double r3 = 0.0, r6 = 0.0, r7 = 0.0;
            string strNozPos = ((CDetail)pDetail).m_strDetailID;

            // Attachment types 2, 3, 5 and 6 carry no pad, so their pad thickness is zeroed on
            // pDetail before any limit or pad test reads it.
            if (pDetail.m_nAttachmentType == 2)
            {
                pDetail.m_fPadThkness = 0;
            }

            if (pDetail.m_nAttachmentType == 3)
            {
                pDetail.m_fPadThkness = 0;
            }


            if (pDetail.m_nAttachmentType == 5)
            {
                pDetail.m_fPadThkness = 0;
            }

            if (pDetail.m_nAttachmentType == 6)
            {
                pDetail.m_fPadThkness = 0;
            }
            //

            float fPadBuildUp = 0.0f;
            // Pad build-up is the radial width of pad beyond the nozzle OD, 0.5 × (pad diameter -
            // (D + 2t)). Pad 10 with D 4.5 and t 0.237 gives 2.513. It stays 0 unless thickness ×
            // diameter exceeds 0.01.
            if ((pDetail.m_fPadThkness * pDetail.m_fPadDiameter) > 0.01f)
            {
                fPadBuildUp = 0.5f * (pDetail.m_fPadDiameter - (pDetail.m_fActualDiameter + (2.0f * pDetail.m_fActualThkness)));
            }

            // Without a parent element the parent type defaults to 1, which later also resets the
            // calculation method.
            int nParentType = 1;
            if (pParent != null)
            {
                nParentType = (int)pParent.type();
            }

            // Design code 0: r3 and r6 take the smallest of the listed thickness multiples, and r6
            // is floored at 0. r7, the limit radius along the wall, is chosen below.
            if (m_activeInp.m_nDesignCode == 0)
            {
                r3 = Math.Min(2.5f * flChamberLinerThkness,
                        (2.5f * (pDetail.m_fActualThkness - pDetail.m_fCorrosionAllowance)) + pDetail.m_fPadThkness);

                r6 = Math.Min(pDetail.m_fInsideProjection - pDetail.m_fCorrosionAllowance,
                        (double)(2.5f * flChamberLinerThkness));

                r6 = Math.Min(r6, (double)(2.5f * (pDetail.m_fActualThkness - (2.0f * pDetail.m_fCorrosionAllowance))));
                r6 = Math.Max(r6, 0);

                CDesignData pDesignData = m_activeInp.GetDesignData();
                // With the 1_10 option on parent type 1 or 5, r7 is a multiple of the liner
                // thickness picked by pad thickness and build-up, plus bushOD. Liner 0.5, pad
                // 0.375 and build-up 3 fail the first test; since 3 < 8 × 0.875 = 7, r7 = 5 +
                // bushOD.
                if ((pParent != null) && pDesignData.m_bUse1_10 && (pParent.type() == 1 || pParent.type() == 5))
                {
                    if (fPadBuildUp > 0.1f)
                    {
                        if (pDetail.m_fPadThkness < 0.5f * flChamberLinerThkness || fPadBuildUp < 2.0f * flChamberLinerThkness)
                        {
                            r7 = 8.0f * flChamberLinerThkness;
                        }
                        else if (pDetail.m_fPadThkness >= 0.5f * flChamberLinerThkness && fPadBuildUp < 8.0f * (flChamberLinerThkness + pDetail.m_fPadThkness))
                        {
                            r7 = 10.0f * flChamberLinerThkness;
                        }
                        else if (pDetail.m_fPadThkness >= 0.5f * flChamberLinerThkness && fPadBuildUp >= 8.0f * (flChamberLinerThkness + pDetail.m_fPadThkness))
                        {
                            r7 = 8.0f * (flChamberLinerThkness + pDetail.m_fPadThkness);
                        }
                    }
                    else
                    {
                        r7 = 8.0f * flChamberLinerThkness;
                    }

                    r7 += bushOD;
                }
                else
                {
                    // Otherwise r7 is the larger of the bore diameter plus two corrosion
                    // allowances and bore + wall + liner; attachment type 6 uses the hub thickness
                    // in place of the wall for both r3 and r7.
                    r7 = Math.Max(bore * 2.0 + 2.0f * pDetail.m_fCorrosionAllowance,
                            bore + pDetail.m_fActualThkness + flChamberLinerThkness);

                    if ((m_activeInp.m_nDesignCode == 0) && (pDetail.m_nAttachmentType == 6))
                    {
                        r3 = Math.Min(2.5f * flChamberLinerThkness, (2.5f * (pDetail.m_fHubThkness - pDetail.m_fCorrosionAllowance)));
                        r7 = Math.Max(bore * 2.0 + 2.0f * pDetail.m_fCorrosionAllowance,
                                bore + pDetail.m_fHubThkness + flChamberLinerThkness);
                    }
                }
            }
            else if (m_activeInp.m_nDesignCode == 1)
            {
                float fPadCorAllow = 0, fFlangeReqThk = 0, fFlangeOD = 0, fZDist = 0, fFlangeThk = 0, fFlangeID = 0, fNozzleAngle = 0, fChamberDia;
                int IgnoreVInPreData = 1;
                int IgnoreVInPreDataLength = 15;
                fNozzleAngle = 90;

                // fActualThkness holds the same expression as m_fID above and serves as the inside
                // diameter when the parent is a nozzle.
                float fActualThkness = pDetail.m_fActualDiameter - ((pDetail.m_nDiameterBasis) - 1) * pDetail.m_fActualThkness * 2.0f;
                float fInsideDiameter = 0;
                float fAddlWeldMetal = 0;

                if (pParent != null)
                {
                    fInsideDiameter = pParent.m_fInsideDiameter;
                    fAddlWeldMetal = pParent.m_fFinishedThkness - flChamberCA;
                }
                else if (pParentNozzle != null)
                {
                    fInsideDiameter = fActualThkness;
                    fAddlWeldMetal = flChamberLinerThkness - flChamberCA;
                }

                int nPreDataOption = 2;
                fChamberDia = 0;
                // m_nPre07D2a chooses between two routines. With NOZTDLD2_07 the Z distance is
                // then computed here. With NOZTDLD2 the routine returns the Z distance and flange
                // thickness itself.
                if (m_activeInp.m_nPre07D2a == 0)
                {
                    float fActualPipeWallThkness = pDetail.m_fActualThkness;
                    if (pDetail.m_nAttachmentType == 6)
                    {
                        fActualPipeWallThkness = pDetail.m_fHubThkness;
                    }
                    IGlobalRenderer.NOZTDLD2_07(ref nPreDataOption, ref pDetail.m_fPadThkness, ref fAddlWeldMetal, ref fPadBuildUp, ref nParentType, ref pDetail.m_fActualDiameter, ref fActualPipeWallThkness, ref fChamberDia, ref pDetail.m_nAttachmentType, ref pDetail.m_fMaxDiameterLimit, ref fInsideDiameter, ref flChamberCA, ref pDetail.m_fCorrosionAllowance);
                    //
                    double dblSq = fAddlWeldMetal + pDetail.m_fPadThkness + Math.Sqrt((double)(0.5f * pDetail.m_fActualDiameter * pDetail.m_fActualThkness));
                    // Z distance = min(weld + pad + sqrt(0.5 × D × t), outside projection + weld,
                    // 8 × (weld + pad)), and it doubles as the flange thickness.
                    double dblOutsideProj = pDetail.m_fOutsideProjection + fAddlWeldMetal;
                    double dblPadDia = 8.0f * (fAddlWeldMetal + pDetail.m_fPadThkness);
                    fZDist = (float)Math.Min(dblSq, dblOutsideProj);
                    fZDist = (float)Math.Min((double)fZDist, dblPadDia);
                    fFlangeThk = fZDist;
                }
                else
                {
                    // NOZTDLD2 takes the nozzle id as a 15-character buffer padded with spaces;
                    // ids of 15 or more characters leave the buffer at its default nul characters.
                    char[] stringUCArray = strNozPos.ToCharArray();
                    char[] actualLengthArray = new char[15];
                    if (strNozPos.Length < IgnoreVInPreDataLength)
                    {
                        for (int i = 0; i < IgnoreVInPreDataLength; i++)
                        {
                            if (i < stringUCArray.Length)
                                actualLengthArray[i] = stringUCArray[i];
                            else
                                actualLengthArray[i] = ' ';
                        }
                    }
                    IGlobalRenderer.NOZTDLD2(ref fNozzleAngle, ref pDetail.m_fShellThkness, ref flChamberCA, ref pDetail.m_fPadDiameter, ref fInsideDiameter, ref fPadCorAllow,
                            pDetail.m_fActualDiameter, ref pDetail.m_fActualThkness, ref pDetail.m_fCorrosionAllowance, ref pDetail.m_fPadThkness, ref pDetail.m_fMaxDiameterLimit,
                            ref pDetail.m_fMaxThknessLimit, ref pDetail.m_fOuterLeg, ref fFlangeReqThk, ref fChamberDia, ref fFlangeOD,
                            ref fZDist, ref fFlangeThk, ref IgnoreVInPreData, ref pDetail.m_nAttachmentType, ref pDetail.m_fHubThkness, ref pDetail.m_fHubHeight, ref fFlangeID, ref pDetail.m_fOutsideProjection,
                            actualLengthArray, IgnoreVInPreDataLength, ref pDetail.m_fBevelHeight);
                }
                // Limits from the chamber diameter and Z distance; when there is no inside
                // projection, r6 is 0.
                r7 = fChamberDia / 2.0f;
                r3 = Math.Max(fFlangeThk, fZDist);
                r6 = r3;
                if (pDetail.m_fInsideProjection == 0.0)
                {
                    r6 = 0;
                }
            }

            //
            if (pDetail.m_fMaxDiameterLimit > 0.001f && pDetail.m_fMaxDiameterLimit < 2 * r7)
            {
                // A positive maximum diameter limit caps r7 at half that limit; a limit of 8 with
                // r7 = 5 gives 4.
                r7 = pDetail.m_fMaxDiameterLimit / 2.0f;
            }

            double fHillsideLength2;
            double fHillsideLength;

            fHillsideLength2 = 0;
            fHillsideLength = 0;

            // With diameter limits on and design code 0 or 1, the hillside and the angled depth
            // are worked out again at the limit radius r7.
            if (bCheckConstraints && (m_activeInp.m_nDesignCode < 2))
            {
                if (pParent != null)
                {
                    fHillsideLength2 = pParent.ComputeExtraHillsideLength(pDetail.m_fOffset, r7,
                            ref fHillsideLength, ((CDetail)pDetail).m_fDistance);
                }

                if (pDetail.m_fAngleShlNoz > 0.01f && pDetail.m_fAngleShlNoz < 180.001f)
                {
                    dht = 2.0 * r7 * Math.Abs(Math.Cos(Math.Abs(pDetail.m_fAngleShlNoz * 3.14159f / 180.0f)));
                }
            }
            //
            int nCylinderIndex = -1, nRadiusIndex = -1;
            int nEdgeTurned = 0;
            bool bCheckOnlyForBlind = false;
            // Blind handling applies for 'Y', or for 'y' only when there is no sump head.
            if (pDetail.m_chIsBlind == 'Y' || (pDetail.m_chIsBlind == 'y' && pDetail.m_pSumpHead == null))
            {
                bCheckOnlyForBlind = true;
            }

            // Attachment type 6 builds a hub profile by appending stations with ++, so the count
            // varies. The stations run from the inner end, along the hub to hub height plus inside
            // projection plus hillside, and bevel out to the OD. A straight run is added only when
            // the bevel does not already reach full length, compared to 4 decimals. nEdgeTurned
            // ends as the last index written.
            if (pDetail.m_nAttachmentType == 6)
            {
                m_XYZpts[++nCylinderIndex].Set(0, 0, 0);
                m_XYZpts[++nCylinderIndex].Set(0, 0, 0);
                m_XYZpts[++nCylinderIndex].Set(pDetail.m_fHubHeight + pDetail.m_fInsideProjection + dHillsideLengthmm, 0, 0);
                m_XYZpts[++nCylinderIndex].Set(m_XYZpts[2].X + pDetail.m_fBevelHeight, 0, 0);
                if (Math.Round(m_XYZpts[2].X + pDetail.m_fBevelHeight, 4) != Math.Round(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + dHillsideLengthmm, 4))
                    m_XYZpts[++nCylinderIndex].Set(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + dHillsideLengthmm, 0, 0);
                //
                m_radii[++nRadiusIndex] = pDetail.m_fID / 2.0f;
                m_radii[++nRadiusIndex] = pDetail.m_fID / 2.0f + pDetail.m_fHubThkness;
                m_radii[++nRadiusIndex] = pDetail.m_fID / 2.0f + pDetail.m_fHubThkness;
                m_radii[++nRadiusIndex] = pDetail.m_fOD / 2.0f;
                if (Math.Round(m_XYZpts[2].X + pDetail.m_fBevelHeight, 4) != Math.Round(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + dHillsideLengthmm, 4))
                    m_radii[++nRadiusIndex] = pDetail.m_fOD / 2.0f;

                // Unless flange type 7, piping or a 315 head applies, a flange is appended: hub
                // end, face out to x[8]/2 over thickness x[1], step to x[6]/2 over 0.0625, then
                // back to the bore. r2 records the face that the bolt holes start from.
                if (pDetail.m_nFlangeType != 7 && pDetail.m_bPipingAttached == false)
                {
                    if (bIsNozzleOn315Head == false)
                    {
                        x[10] = x[9];
                        x[11] = 0;
                        m_XYZpts[++nCylinderIndex].Set(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + dHillsideLengthmm, 0, 0);
                        m_XYZpts[++nCylinderIndex].Set(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + dHillsideLengthmm, 0, 0);
                        m_XYZpts[++nCylinderIndex].Set(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + x[1] + dHillsideLengthmm, 0, 0);
                        m_XYZpts[++nCylinderIndex].Set(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + x[1] + dHillsideLengthmm, 0, 0);
                        m_XYZpts[++nCylinderIndex].Set(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + x[1] + dHillsideLengthmm + 0.0625, 0, 0);
                        m_XYZpts[++nCylinderIndex].Set(pDetail.m_fInsideProjection + pDetail.m_fOutsideProjection + x[1] + dHillsideLengthmm + 0.0625, 0, 0);
                        r2 = m_XYZpts[nCylinderIndex].X;
                        if (bCheckOnlyForBlind == false)
                        {
                            nCylinderIndex++;
                            nCylinderIndex++;
                        }

                        m_radii[++nRadiusIndex] = pDetail.m_fOD / 2.0f + x[10];
                        m_radii[++nRadiusIndex] = x[8] / 2.0;
                        m_radii[++nRadiusIndex] = x[8] / 2.0;
                        m_radii[++nRadiusIndex] = x[6] / 2.0;
                        m_radii[++nRadiusIndex] = x[6] / 2.0;
                        m_radii[++nRadiusIndex] = pDetail.m_fID / 2.0f;
                        if (bCheckOnlyForBlind == false)
                            m_radii[++nRadiusIndex] = pDetail.m_fID / 2.0f;

                        // A blind disc is appended by copying positions and radii from stations 7
                        // to 14 by absolute index.
                        if (bCheckOnlyForBlind == true)
                        {
                            m_XYZpts[++nCylinderIndex].Set(m_XYZpts[9].X, 0, 0);
                            m_XYZpts[++nCylinderIndex].Set(m_XYZpts[11].X + x[1], 0, 0);
                            r2 = m_XYZpts[nCylinderIndex].X;
                            m_XYZpts[++nCylinderIndex].Set(m_XYZpts[12].X, 0, 0);
                            m_XYZpts[++nCylinderIndex].Set(m_XYZpts[8].X, 0, 0);
                            m_XYZpts[++nCylinderIndex].Set(m_XYZpts[14].X, 0, 0);

                            m_radii[++nRadiusIndex] = m_radii[7];
                            m_radii[++nRadiusIndex] = m_radii[11];
                            m_radii[++nRadiusIndex] = 0;
                            m_radii[++nRadiusIndex] = 0;
                            m_radii[++nRadiusIndex] = pDetail.m_fID / 2.0f;
                        }
                    }
                }
                else
                {
                    // Flange type 7 or piping: one closing station at the origin, and nCount 0 so
                    // no bolt holes are cut.
                    m_XYZpts[++nCylinderIndex].Set(0, 0, 0);
                    m_radii[++nRadiusIndex] = pDetail.m_fID / 2.0f;
                    nCylinderIndex++;
                    nCount = 0;
                }

                nEdgeTurned = nCylinderIndex;
            }
            else
            {
                // Plain pipe profile with five stations, (0, ID/2), (0, OD/2), (h, OD/2), (h,
                // ID/2) and back to (0, ID/2), a rectangle revolved into a tube. ID 4.026, t 0.237
                // and h 10 span radii 2.013 to 2.25 over 0 to 10.
                m_XYZpts[0].Set(0, 0, 0);
                m_XYZpts[1].Set(0, 0, 0);
                m_XYZpts[2].Set(pDetail.m_height, 0, 0);
                m_XYZpts[3].Set(pDetail.m_height, 0, 0);
                //
                m_XYZpts[4].Set(0, 0, 0);
                //
                m_radii[0] = pDetail.m_fID / 2.0f;
                m_radii[1] = (pDetail.m_fID / 2.0f) + pDetail.m_fActualThkness;
                m_radii[2] = m_radii[1];
                m_radii[3] = m_radii[0];
                m_radii[4] = m_radii[0];
                //
                nEdgeTurned = 5;

                // Flange type 6 with no sump head, when blind: a 0.125 step at the bore, then a
                // disc of radius x[8]/2 and thickness x[1] closed down to the axis, nine stations
                // in all.
                if (pDetail.m_nFlangeType == 6 && pDetail.m_pSumpHead == null)
                {
                    if (bCheckOnlyForBlind == true)
                    {
                        m_XYZpts[4].Set(m_XYZpts[3].X + .125, 0, 0);
                        m_XYZpts[5].Set(m_XYZpts[4].X, 0, 0);
                        m_XYZpts[6].Set(m_XYZpts[5].X + x[1], 0, 0);
                        m_XYZpts[7].Set(m_XYZpts[6].X, 0, 0);
                        m_XYZpts[8].Set(m_XYZpts[7].X, 0, 0);

                        m_radii[4] = pDetail.m_fID / 2.0f;
                        m_radii[5] = x[8] / 2.0;
                        m_radii[6] = m_radii[5];
                        m_radii[7] = 0;
                        m_radii[8] = 0;

                        nEdgeTurned = 9;
                        r2 = m_XYZpts[6].X;
                    }
                }
                //

                if (pDetail.m_nFlangeType != 7 && pDetail.m_nFlangeType != 6 && pDetail.m_bPipingAttached == false)
                {
                    // Any flange type except 7 and 6, without piping and not on a 315 head,
                    // replaces stations 3 onward with a flange. It runs along a hub taper over
                    // x[11], out to x[8]/2 for thickness x[1], down to x[6]/2 for 0.0625, and back
                    // to the bore and origin. With the derived example and h 10, the stations sit
                    // at 11.08, 11.68 and 11.7425.
                    if (bIsNozzleOn315Head == false)
                    {
                        m_XYZpts[3].Set(m_XYZpts[2].X + x[11], 0, 0);
                        m_XYZpts[4].Set(m_XYZpts[3].X, 0, 0);
                        m_XYZpts[5].Set(m_XYZpts[4].X + x[1], 0, 0);
                        m_XYZpts[6].Set(m_XYZpts[5].X, 0, 0);
                        m_XYZpts[7].Set(m_XYZpts[6].X + 0.0625, 0, 0);
                        m_XYZpts[8].Set(m_XYZpts[7].X, 0, 0);
                        m_XYZpts[9].Set(0, 0, 0);

                        //
                        m_radii[3] = (pDetail.m_fID / 2.0f) + x[10];
                        m_radii[4] = x[8] / 2.0;
                        m_radii[5] = x[8] / 2.0;
                        m_radii[6] = x[6] / 2.0;
                        m_radii[7] = x[6] / 2.0;
                        m_radii[8] = pDetail.m_fID / 2.0f;
                        m_radii[9] = pDetail.m_fID / 2.0f;

                        // r2 = X5 is the flange face the bolt holes are cut back from; ten
                        // stations are used.
                        r2 = m_XYZpts[5].X;
                        nEdgeTurned = 10;

                        // A blind adds a disc of radius x[8]/2 and thickness x[1] starting at the
                        // raised face, giving 14 stations that the two-pass branch below draws as
                        // two solids; r2 moves to the disc's far face.
                        if (bCheckOnlyForBlind == true)
                        {
                            m_XYZpts[9].Set(m_XYZpts[8].X, 0, 0);
                            m_XYZpts[10].Set(m_XYZpts[9].X + x[1], 0, 0);
                            m_XYZpts[11].Set(m_XYZpts[10].X, 0, 0);
                            m_XYZpts[12].Set(m_XYZpts[9].X, 0, 0);
                            m_XYZpts[13].Set(m_XYZpts[12].X, 0, 0);

                            m_radii[9] = m_radii[4];
                            m_radii[10] = m_radii[9];
                            m_radii[11] = 0;
                            m_radii[12] = 0;
                            m_radii[13] = pDetail.m_fID / 2.0f;

                            nEdgeTurned = 14;
                            r2 = m_XYZpts[10].X;
                        }
                    }
                }
                else
                {
                    // Flange type 7 or 6, or piping attached: no bolt holes.
                    nCount = 0;
                }
            }
            //
            Application oApp;
            oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef;
            oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry oTransGeo;
            oTransGeo = oApp.TransientGeometry;
            // The profile sketch goes on the part's third base work plane, the XY plane in a
            // standard Inventor part, with the station X along the sketch's first axis and the
            // radius added to Y.
            PlanarSketch oSketch = oPartCompDef.Sketches.Add(oPartCompDef.WorkPlanes[3],
                    false);

            // The member axes are rebuilt in oPartDoc on every call, replacing whatever an earlier
            // call left; the final move here and the callers' later moves use these.
            m_oXAxis = null;
            m_oYAxis = null;
            m_oZAxis = null;

            CreateElementAxes(oPartDoc, center, ref m_oXAxis, ref m_oYAxis, ref m_oZAxis);
            //
            SketchPoint oPoint1 = null, oPoint2 = null, oPoint3 = null;
            SketchLine oSketchLine1 = null;
            Profile oNozzleProfile = null;

            PartFeatures nozzleFeatures = null;
            RevolveFeatures oRevolve = null;
            RevolveFeature nozzleRevFeature = null;
            RevolveFeature nozzleRevFeature2 = null;
            SurfaceBody oNozSurfaceBody = null;
            //
            SketchPoint[] oPointsArr = new SketchPoint[14];

            SurfaceBody oPadBody = null;
            SurfaceBody oNozzleSurfbody = null;
            SurfaceBody oNozzleWithHoles = null;

            // Hole geometry skips the profile: it builds a solid cylinder the callers subtract
            // from a parent nozzle.
            if (bHolegeom) //Using ipt library
            {
                Point oPt1 = null, oPt2 = null;
                // The cylinder runs from center along +X for the nozzle height with radius
                // m_radii[1]; the final move then turns it like a real nozzle.
                oPt1 = oTransGeo.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);
                oPt2 = oTransGeo.CreatePoint((center.X + pDetail.m_height) * IGlobalRenderer.InchtoCmMultiplier, center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);

                IMyCreateCylinder oMyCyl = new IMyCreateCylinder();
                oNozSurfaceBody = oMyCyl.Insert_Cylinder(oPartDoc, oPt1, oPt2, (float)(m_radii[1]), 0);
            }
            else
            {
                System.Drawing.Color piColor = new System.Drawing.Color();
                RenderStyle oRenderStyle = null;

                // The render colour comes from the registry settings: the saddle colour for
                // lateral nozzles and the nozzle colour otherwise.
                if (pDetail.m_bRadialNozzle == false && pDetail.m_bLateralNozzle == false)
                {
                    piColor = IGlobalRenderer.GetRegistrySetting().NozzleColor;
                    oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, piColor.R, piColor.G, piColor.B, "Nozzle");
                }
                else if (pDetail.m_bLateralNozzle == true)
                {
                    piColor = IGlobalRenderer.GetRegistrySetting().SaddleColor;
                    oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, piColor.R, piColor.G, piColor.B, "Saddle");
                }
                else
                {
                    piColor = IGlobalRenderer.GetRegistrySetting().NozzleColor;
                    oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, piColor.R, piColor.G, piColor.B, "Nozzle");
                }

                // Fourteen stations mean a flanged nozzle with a blind. Pass 1 closes stations 0
                // to 8 into the nozzle and flange, and pass 2 closes 9 to 13 into the blind; each
                // is revolved a full turn about m_oXAxis as a new body.
                if (nEdgeTurned == 14)
                {
                    SketchPoint[] arrPoints = new SketchPoint[nEdgeTurned];
                    try
                    {
                        for (int i = 0; i < nEdgeTurned; i++)
                        {
                            arrPoints[i] = oSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + m_XYZpts[i].X) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Y + m_XYZpts[i].Y + m_radii[i]) * IGlobalRenderer.InchtoCmMultiplier), true);
                        }

                        //
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[0], arrPoints[1]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[1], arrPoints[2]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[2], arrPoints[3]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[3], arrPoints[4]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[4], arrPoints[5]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[5], arrPoints[6]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[6], arrPoints[7]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[7], arrPoints[8]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[8], arrPoints[0]);

                        oNozzleProfile = oSketch.Profiles.AddForSolid(true);

                        //
                        nozzleFeatures = oPartCompDef.Features;
                        oRevolve = nozzleFeatures.RevolveFeatures;
                        nozzleRevFeature = oRevolve.AddByAngle(oNozzleProfile, m_oXAxis, 2 * Math.PI,
                            PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                            PartFeatureOperationEnum.kNewBodyOperation);

                        // When bolt holes will be cut the revolved body is hidden, because a
                        // drilled copy replaces it below.
                        if (nCount > 0 && bIsNozzleOnBlindFlange == false && bIsNozzleOn315Head == false)
                        {
                            nozzleRevFeature.SurfaceBodies[1].Visible = false;
                        }

                        //PASS 2
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[9], arrPoints[10]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[10], arrPoints[11]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[11], arrPoints[12]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[12], arrPoints[13]);
                        oSketch.SketchLines.AddByTwoPoints(arrPoints[13], arrPoints[9]);

                        oNozzleProfile = oSketch.Profiles.AddForSolid(true);

                        //
                        nozzleFeatures = oPartCompDef.Features;
                        oRevolve = nozzleFeatures.RevolveFeatures;
                        nozzleRevFeature = oRevolve.AddByAngle(oNozzleProfile, m_oXAxis, 2 * Math.PI,
                                PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                                PartFeatureOperationEnum.kNewBodyOperation);

                        if (nCount > 0 && bIsNozzleOnBlindFlange == false && bIsNozzleOn315Head == false)
                        {
                            nozzleRevFeature.SurfaceBodies[1].Visible = false;
                        }

                        // Only the pass-2 body is kept as oNozSurfaceBody, and only it goes into
                        // the bolt-hole cut and the returned collection.
                        oNozSurfaceBody = nozzleRevFeature.SurfaceBodies[1];
                    }
                    catch (Exception ex)
                    {
                        // A failed sketch is deleted before rethrowing, so no half-built sketch
                        // stays in the part.
                        oSketch.Delete();
                        throw ex;
                    }
                }
                else if (nEdgeTurned == 15 && pDetail.m_chIsBlind == 'Y')//non-drag nozzle -- proj geom not visible to user.
                {
                    // Fifteen stations with a blind 'Y': the arrays are copied, the first 12
                    // stations are revolved as one body, stations 10 to 14 are moved to the front
                    // and revolved as the nozzle body, and then the copies are restored so later
                    // code sees the full profile.
                    IPoint[] pip1 = new IPoint[15];
                    double[] rad_tmp = new double[15];
                    try
                    {
                        for (int i = 0; i < 15; i++)
                        {
                            pip1[i] = new IPoint();
                            pip1[i].X = m_XYZpts[i].X;
                            pip1[i].Y = m_XYZpts[i].Y;
                            pip1[i].Z = m_XYZpts[i].Z;
                            rad_tmp[i] = m_radii[i];
                        }

                        // DrawNozzleByRevolve reads the member arrays, so the five-station shift
                        // has to happen between the two calls.
                        oPadBody = DrawNozzleByRevolve(oPartDoc, center, 12);

                        PartFeature f1 = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                        f1.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                        m_XYZpts[0].X = pip1[10].X;
                        m_XYZpts[0].Y = pip1[10].Y;
                        m_XYZpts[0].Z = pip1[10].Z;
                        m_XYZpts[1].X = pip1[11].X;
                        m_XYZpts[1].Y = pip1[11].Y;
                        m_XYZpts[1].Z = pip1[11].Z;
                        m_XYZpts[2].X = pip1[12].X;
                        m_XYZpts[2].Y = pip1[12].Y;
                        m_XYZpts[2].Z = pip1[12].Z;
                        m_XYZpts[3].X = pip1[13].X;
                        m_XYZpts[3].Y = pip1[13].Y;
                        m_XYZpts[3].Z = pip1[13].Z;
                        m_XYZpts[4].X = pip1[14].X;
                        m_XYZpts[4].Y = pip1[14].Y;
                        m_XYZpts[4].Z = pip1[14].Z;
                        m_radii[0] = rad_tmp[10];
                        m_radii[1] = rad_tmp[11];
                        m_radii[2] = rad_tmp[12];
                        m_radii[3] = rad_tmp[13];
                        m_radii[4] = rad_tmp[14];
                        //
                        oNozSurfaceBody = DrawNozzleByRevolve(oPartDoc, center, 5);
                        if (nCount > 0 && bIsNozzleOnBlindFlange == false && bIsNozzleOn315Head == false)
                        {
                            oNozSurfaceBody.Visible = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        oSketch.Delete();
                        throw ex;
                    }
                    //
                    for (int i = 0; i < 15; i++)
                    {
                        m_XYZpts[i].X = pip1[i].X;
                        m_XYZpts[i].Y = pip1[i].Y;
                        m_XYZpts[i].Z = pip1[i].Z;
                        m_radii[i] = rad_tmp[i];
                    }
                }
                else //Creates polygon
                {
                    // Any other count draws a single closed profile of nEdgeTurned stations.
                    oNozSurfaceBody = DrawNozzleByRevolve(oPartDoc, center, nEdgeTurned);

                    if (nCount > 0 && bIsNozzleOnBlindFlange == false && bIsNozzleOn315Head == false)
                    {
                        oNozSurfaceBody.Visible = false;
                    }
                }


                // Parents other than types 5, 6 and 7, including the default type 1 when there is
                // no parent, reset the calculation method to 0.
                switch (nParentType)
                {
                    case 5:
                    case 6:
                    case 7:
                        break;
                    default:
                        pDetail.m_nCalcMethod = 0;
                        break;
                }

                //Bolt holes
                float fHalfBoltAngle = 0;
                IPoint boltPt = new IPoint();
                Point oBoltStart = null;
                Point oBoltEnd = null;
                SurfaceBody oBoltBody = null;
                //
                if (nCount > 0 && bIsNozzleOnBlindFlange == false && bIsNozzleOn315Head == false)
                {
                    // Bolt holes: the body is copied into transient B-rep, nCount cylinders of
                    // radius r1 are subtracted from the copy, and the result becomes a base
                    // feature that stands in for the hidden revolve.
                    oNozSurfaceBody = oApp.TransientBRep.Copy(oNozSurfaceBody);

                    // Holes sit half a step past each multiple of 360/nCount, on radius x[3]/2 in
                    // the Y-Z plane. With 8 bolts and x[3] = 5.66, the first hole is at 22.5
                    // degrees, Y = 2.83 × cos 22.5 = 2.615 and Z = 1.083.
                    fBoltAngle = 360.0f / nCount;
                    fBoltAngleStep = fBoltAngle;
                    fHalfBoltAngle = fBoltAngle * 0.5f;
                    fBoltAngle = 0;
                    for (int i = 0; i < nCount; i++)
                    {
                        boltPt.Y = Math.Cos(GalveVio.Global.DegreeToRadian((double)(fBoltAngle + fHalfBoltAngle))) * x[3] / 2.0;
                        // Each cylinder starts 0.002 past r2 and runs back by x[1] + 0.0625 +
                        // 0.004, so it spans the flange thickness with a small margin.
                        boltPt.X = r2 + 0.002f;
                        boltPt.Z = Math.Sin(GalveVio.Global.DegreeToRadian((double)(fBoltAngle + fHalfBoltAngle))) * x[3] / 2.0;
                        fBoltAngle += fBoltAngleStep;

                        oBoltStart = oApp.TransientGeometry.CreatePoint((center.X + boltPt.X) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Y + boltPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + boltPt.Z) * IGlobalRenderer.InchtoCmMultiplier);
                        oBoltEnd = oApp.TransientGeometry.CreatePoint((center.X + boltPt.X - x[1] - 0.004f - 0.0625) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Y + boltPt.Y) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + boltPt.Z) * IGlobalRenderer.InchtoCmMultiplier);

                        TransientBRep oTransBRep = oApp.TransientBRep;
                        oBoltBody = oApp.TransientBRep.CreateSolidCylinderCone(oBoltStart, oBoltEnd, r1 * IGlobalRenderer.InchtoCmMultiplier,
                                r1 * IGlobalRenderer.InchtoCmMultiplier, r1 * IGlobalRenderer.InchtoCmMultiplier, System.Reflection.Missing.Value);
                        oTransBRep.DoBoolean(oNozSurfaceBody, oBoltBody, BooleanTypeEnum.kBooleanTypeDifference);
                    }

                    // CreateSolid turns the drilled transient body into a part feature, whose body
                    // becomes the nozzle body that is returned.
                    NonParametricBaseFeature oNPFeature = IGlobalRenderer.CreateSolid(oPartDoc, oNozSurfaceBody);
                    oNozSurfaceBody = oNPFeature.SurfaceBodies[1];
                }

                // The last feature added, whether revolve or base feature, receives the render
                // style.
                PartFeature oFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                oFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                float fTangentDist = 0;
                // Piping attached adds a straight run, a bend and a horizontal run with its own
                // flange. pParent is dereferenced here, so it must be non-null; on heads the
                // straight length is reduced by the distance from the tangent.
                if (pDetail.m_bPipingAttached)
                {
                    int nXDir = 0, nYDir = 0, nZDir = 0;
                    if (pParent.IsHead())
                    {
                        fTangentDist = pParent.GetDistanceFromTangent(((CDetail)pDetail).m_fDistance);
                    }

                    // fStraightLength is what remains of the centreline-to-tangent distance after
                    // the tangent distance and the outside projection.
                    float fStraightLength = pDetail.m_fCenterlineTangentDistance - (fTangentDist + pDetail.m_fOutsideProjection);
                    double dX1 = 0, dY1 = 0, dZ1 = 0;
                    double dX2 = 0, dY2 = 0, dZ2 = 0;
                    double dX3 = 0, dY3 = 0, dZ3 = 0;
                    double dX4 = 0, dY4 = 0, dZ4 = 0;
                    // The pipe radius is the outer radius less 0.1, and the bend radius is
                    // m_fBendRadMult pipe diameters.
                    float fPipeRadius = (float)pDetail.m_fID / 2.0f + pDetail.m_fActualThkness - 0.1f;
                    float fBendRadius = pDetail.m_fBendRadMult * fPipeRadius * 2.0f;
                    double dDirY, dDirZ;

                    // The exit direction lies in the Y-Z plane. Vertical inputs shift the exit
                    // angle by 90, except for heads at distance up to 0.01; horizontal inputs use
                    // it unchanged. Both components are negated, so exit 0 unshifted gives (-1,
                    // 0).
                    if (m_activeInp.m_bVertical)
                    {
                        if (pParent.IsHead())
                        {
                            if (((CDetail)pDetail).m_fDistance > 0.01f)
                            {
                                dDirY = -Math.Cos((pDetail.m_fExitAngle + 90.0f) * Math.PI / 180.0);
                                dDirZ = -Math.Sin((pDetail.m_fExitAngle + 90.0f) * Math.PI / 180.0);
                            }
                            else
                            {
                                dDirY = -Math.Cos(pDetail.m_fExitAngle * Math.PI / 180.0);
                                dDirZ = -Math.Sin(pDetail.m_fExitAngle * Math.PI / 180.0);
                            }
                        }
                        else
                        {
                            dDirY = -Math.Cos((pDetail.m_fExitAngle + 90.0f) * Math.PI / 180.0);
                            dDirZ = -Math.Sin((pDetail.m_fExitAngle + 90.0f) * Math.PI / 180.0);
                        }
                    }
                    else
                    {
                        dDirY = -Math.Cos(pDetail.m_fExitAngle * Math.PI / 180.0);
                        dDirZ = -Math.Sin(pDetail.m_fExitAngle * Math.PI / 180.0);
                    }

                    // P1 sits at the nozzle end, with the element thickness left out for type 6.
                    // P2 lies further along X by 0.707 bend radii plus the straight length, P3
                    // equals P2, and P4 is one bend radius from P2 in the exit direction. HCalBend
                    // returns the bend angle from these points.
                    dX1 = pDetail.m_fOutsideProjection + dHillsideLengthmm + pParent.m_fFinishedThkness;
                    if (pDetail.m_nAttachmentType == 6)
                    {
                        dX1 = pDetail.m_fOutsideProjection + dHillsideLengthmm;
                    }
                    dY1 = 0;
                    dZ1 = 0;
                    dX2 = dX1 + fBendRadius * 0.707f + fStraightLength;
                    dY2 = dY1;
                    dZ2 = 0;
                    dX3 = dX2;
                    dY3 = dY2;
                    dZ3 = dZ2;
                    dX4 = dX2;
                    dY4 = fBendRadius * dDirY;
                    dZ4 = fBendRadius * dDirZ;

                    float fBendAngle = 0;
                    HCalBend oBend = new HCalBend();
                    oBend.CalculateBend(dX1, dY1, dZ1, dX2, dY2, dZ2, dX3, dY3, dZ3, dX4, dY4, dZ4, fPipeRadius, fBendRadius, ref fBendAngle);

                    Point oRunStart = null, oRunEnd = null;
                    oRunStart = oApp.TransientGeometry.CreatePoint((center.X + dX1) * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + dY1) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + dZ1) * IGlobalRenderer.InchtoCmMultiplier);
                    // The straight run stops one bend radius short of P2, where the bend starts.
                    oRunEnd = oApp.TransientGeometry.CreatePoint((center.X + dX2 - fBendRadius) * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + dY2) * IGlobalRenderer.InchtoCmMultiplier, (center.Z + dZ2) * IGlobalRenderer.InchtoCmMultiplier);
                    // IGlobalRenderer.Insert_Cylinder makes the straight run of radius
                    // fPipeRadius; it is kept in oPadBody so it joins the returned collection.
                    oPadBody = IGlobalRenderer.Insert_Cylinder(oPartDoc, oRunStart, oRunEnd, fPipeRadius, 0f);

                    oFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);

                    IPoint oDirection = new IPoint();
                    // The signs of the exit direction, rounded to 4 decimals, pick the bend axis
                    // and revolve direction; a component that rounds to zero gives sign 0.
                    oDirection.Set((float)(dX4 - dX3), (float)(dY4 - dY3), (float)(dZ4 - dZ3));
                    if (Math.Round(oDirection.Y, 4) < 0)
                        nYDir = -1;
                    else if (Math.Round(oDirection.Y, 4) > 0)
                        nYDir = 1;

                    if (Math.Round(oDirection.Z, 4) < 0)
                        nZDir = -1;
                    else if (Math.Round(oDirection.Z, 4) > 0)
                        nZDir = 1;

                    // The bend sketch lies on a plane normal to X at the run's end. It holds the
                    // pipe circle at (Y2, Z2) and an axis line one bend radius away, 2 inches
                    // long.
                    WorkPlane oBendPlane = oPartDoc.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(
                            oPartDoc.ComponentDefinition.WorkPlanes[1], (center.X + dX2 - fBendRadius) * IGlobalRenderer.InchtoCmMultiplier, true);
                    PlanarSketch oBendSketch = oPartCompDef.Sketches.Add(oBendPlane, false);

                    oPoint1 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2) * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Z + dZ2) * IGlobalRenderer.InchtoCmMultiplier), true);

                    if (nYDir == -1)
                    {
                        oPoint2 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2 - fBendRadius) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + dZ2) * IGlobalRenderer.InchtoCmMultiplier), true);
                        oPoint3 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2 - fBendRadius) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + dZ2 + 2.0) * IGlobalRenderer.InchtoCmMultiplier), true);
                    }
                    else if (nYDir == 1)
                    {
                        oPoint2 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2 + fBendRadius) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + dZ2) * IGlobalRenderer.InchtoCmMultiplier), true);
                        oPoint3 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2 + fBendRadius) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + dZ2 + 2.0) * IGlobalRenderer.InchtoCmMultiplier), true);
                    }

                    // When both the Y and Z signs are nonzero, the Z block runs second and its
                    // axis points replace the Y ones.
                    if (nZDir == -1)
                    {
                        oPoint2 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + dZ2 - fBendRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                        oPoint3 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2 + 2.0) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + dZ2 - fBendRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                    }
                    else if (nZDir == 1)
                    {
                        oPoint2 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + dZ2 + fBendRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                        oPoint3 = oBendSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + dY2 + 2.0) * IGlobalRenderer.InchtoCmMultiplier,
                                (center.Z + dZ2 + fBendRadius) * IGlobalRenderer.InchtoCmMultiplier), true);
                    }

                    SketchCircle oBendCircle = oBendSketch.SketchCircles.AddByCenterRadius(oPoint1, fPipeRadius * IGlobalRenderer.InchtoCmMultiplier);
                    oSketchLine1 = oBendSketch.SketchLines.AddByTwoPoints(oPoint2, oPoint3);
                    Profile oBendProfile = oBendSketch.Profiles.AddForSolid(true);

                    nozzleFeatures = oPartCompDef.Features;
                    oRevolve = nozzleFeatures.RevolveFeatures;
                    // The revolve direction follows the signs: positive for Z -1 or Y +1, negative
                    // for Y -1 or Z +1.
                    if (nZDir == -1 || nYDir == 1)
                    {
                        nozzleRevFeature2 = oRevolve.AddByAngle(oBendProfile, oSketchLine1, GalveVio.Global.DegreeToRadian((double)fBendAngle),
                                PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                                PartFeatureOperationEnum.kNewBodyOperation);
                    }
                    else if (nYDir == -1 || nZDir == 1)
                    {
                        nozzleRevFeature2 = oRevolve.AddByAngle(oBendProfile, oSketchLine1, GalveVio.Global.DegreeToRadian((double)fBendAngle),
                                PartFeatureExtentDirectionEnum.kNegativeExtentDirection,
                                PartFeatureOperationEnum.kNewBodyOperation);
                    }

                    oFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                    oNozzleSurfbody = nozzleRevFeature2.SurfaceBodies[1];

                    // The station arrays are cleared and refilled with the horizontal run that
                    // starts where the bend ends, for DrawNozzleOnBend.
                    for (int i = 0; i < 20; i++)
                    {
                        m_XYZpts[i].X = 0;
                        m_XYZpts[i].Y = 0;
                        m_XYZpts[i].Z = 0;
                    }

                    for (int i = 0; i < 36; i++)
                    {
                        m_radii[i] = 0;
                    }

                    dZ2 = fBendRadius * dDirZ;
                    dY2 = fBendRadius * dDirY;
                    nEdgeTurned = 2;
                    // The run goes from the bend end, one bend radius along the exit direction,
                    // for m_fHorizontalRunLength less one bend radius. All stations share X = dX2,
                    // so only Y and Z matter.
                    m_XYZpts[0].Set(dX2, dY2, dZ2);
                    m_XYZpts[1].Set(dX2, dY2 + (pDetail.m_fHorizontalRunLength - fBendRadius) * dDirY, dZ2 + (pDetail.m_fHorizontalRunLength - fBendRadius) * dDirZ);
                    m_radii[0] = fPipeRadius;
                    m_radii[1] = m_radii[0];

                    // Unless the flange type is 7 or 6, the same flange profile as the straight
                    // nozzle is laid out along the exit direction, giving 10 stations.
                    if (pDetail.m_nFlangeType != 7 && pDetail.m_nFlangeType != 6)
                    {
                        float fRunEndY = (float)(dY2 + (pDetail.m_fHorizontalRunLength - fBendRadius) * dDirY);
                        float fRunEndZ = (float)(dZ2 + (pDetail.m_fHorizontalRunLength - fBendRadius) * dDirZ);
                        m_XYZpts[2].Set(dX2, fRunEndY, fRunEndZ);
                        m_XYZpts[3].Set(dX2, fRunEndY + dDirY * x[11], fRunEndZ + dDirZ * x[11]);
                        m_XYZpts[4].Set(dX2, fRunEndY + dDirY * x[11], fRunEndZ + dDirZ * x[11]);
                        m_XYZpts[5].Set(dX2, fRunEndY + dDirY * (x[11] + x[1]), fRunEndZ + dDirZ * (x[11] + x[1]));
                        m_XYZpts[6].Set(dX2, fRunEndY + dDirY * (x[11] + x[1]), fRunEndZ + dDirZ * (x[11] + x[1]));
                        m_XYZpts[7].Set(dX2, fRunEndY + dDirY * (x[11] + x[1] + 0.0625), fRunEndZ + dDirZ * (x[11] + x[1] + 0.0625));
                        m_XYZpts[8].Set(dX2, fRunEndY + dDirY * (x[11] + x[1] + 0.0625), fRunEndZ + dDirZ * (x[11] + x[1] + 0.0625));
                        m_XYZpts[9].Set(dX2, fRunEndY, fRunEndZ);

                        m_radii[2] = (float)pDetail.m_fOD / 2.0f;
                        m_radii[3] = (float)pDetail.m_fID / 2.0f + x[10];
                        m_radii[4] = x[8] / 2.0;
                        m_radii[5] = x[8] / 2.0;
                        m_radii[6] = x[6] / 2.0;
                        m_radii[7] = x[6] / 2.0;
                        m_radii[8] = (float)pDetail.m_fID / 2.0f;
                        m_radii[9] = (float)pDetail.m_fID / 2.0f;
                        nEdgeTurned = 10;
                    }

                    // nXDir stays 0; the Y and Z signs choose the axis and radius directions in
                    // DrawNozzleOnBend.
                    oNozzleWithHoles = DrawNozzleOnBend(oPartDoc, center, nEdgeTurned, nXDir, nYDir, nZDir);
                    oFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                    oFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                }
            }

            //add bodies for clip and pad
            ObjectCollection collection = oApp.TransientObjects.CreateObjectCollection(System.Reflection.Missing.Value);
            // The returned collection holds the main body first, then the optional first-pass or
            // run body, the bend body and the horizontal run body.
            collection.Add(oNozSurfaceBody);

            if (oPadBody != null)
                collection.Add(oPadBody);

            if (oNozzleSurfbody != null)
                collection.Add(oNozzleSurfbody);

            if (oNozzleWithHoles != null)
                collection.Add(oNozzleWithHoles);
            //END
            MoveDefinition oMoveDef;
            // The profile was built along X from the inner end. The 90 degree turn about Z lays it
            // along Y, and the drag pulls the inner end back by inside projection plus hillside,
            // or only the inside projection for a radial nozzle on a head. The inside projection
            // used still includes dht.
            oMoveDef = oPartCompDef.Features.MoveFeatures.CreateMoveDefinition(collection);
            oMoveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian(90));

            if (pParent != null && pParent.IsHead() == true && pDetail.m_bRadialNozzle == true)
            {
                oMoveDef.AddFreeDrag(0f, -pDetail.m_fInsideProjection * IGlobalRenderer.InchtoCmMultiplier, 0f);
            }
            else
            {
                oMoveDef.AddFreeDrag(0f, (-dHillsideLengthmm - pDetail.m_fInsideProjection) * IGlobalRenderer.InchtoCmMultiplier, 0f);
            }
            //
            MoveFeature oNozzleMF;
            oNozzleMF = oPartCompDef.Features.MoveFeatures.Add(oMoveDef);
            //
            bool bAddFlange = false;
            if (pParent != null)
            {
                if (pParent.IsHead() == true)
                {
                    if (pParent.m_nOrientation == 1)
                    {
                        if (pDetail.m_nFlangeType != 7 && pDetail.m_pSumpHead == null)
                        {
                            if ((((CDetail)pDetail).m_fDistance <= 0.001f) && (pDetail.m_chIsBlind == 'N'))
                            {
                                bAddFlange = true;
                            }
                        }
                    }
                }
            }

            // For attachment types up to 6, the displacement is the height less inside projection
            // and hillside (fFlangeOffset is 0); h 8, inside 1.5 and hillside 0.3 give 6.2. Type 6
            // then resets the height to outside projection plus hillside.
            if (pDetail.m_nAttachmentType <= 6)
            {
                r4 = pDetail.m_height + fFlangeOffset;
                pDetail.m_displacement = r4 - pDetail.m_fInsideProjection - dHillsideLengthmm;

                if (pDetail.m_nAttachmentType == 6)
                {
                    pDetail.m_height = pDetail.m_fOutsideProjection + dHillsideLengthmm;
                }
            }
            else
            {
                r4 = 0;
                pDetail.m_displacement = 0;
            }
            double fBoltSpace = 1.85f;
            double fFlangePt = 0.0; double fTempDisp = 0.0;
            if (pParent != null)
            {
                fFlangePt = pParent.m_fFinishedThkness + pDetail.m_fOutsideProjection + x[1] + x[11] + dHillsideLengthmm + 1.0;
            }
            else
            {
                fFlangePt = 1.0f + pDetail.m_fOutsideProjection + x[1] + x[11] + dHillsideLengthmm + 1.0;
            }

            if (pDetail.m_chIsBlind == 'Y' || ((pDetail.m_chIsBlind == 'y') && pDetail.m_pSumpHead == null))
            {
                fFlangePt += x[1];
                fTempDisp = -x[8] * .55f;
            }
            //

            pDetail.m_fInsideProjection = fSaveInsideProjection;

            // On a blind flange the height grows by the flange thickness and hub length, x[1] +
            // x[11].
            if (bIsNozzleOnBlindFlange)
            {
                pDetail.m_height += x[1] + x[11];
            }

            return collection;
        }

        /// <summary>
        /// Sketches the first nPoints stations of m_XYZpts/m_radii on the third base plane as
        /// (center.X + X, center.Y + Y + radius). It joins them into a closed outline and revolves
        /// it a full turn about the part's fourth work axis into a new body. nPoints must be at
        /// least 3 and at most 20. On failure the sketch is deleted and the exception rethrown.
        /// </summary>
        public SurfaceBody DrawNozzleByRevolve(PartDocument oPartDoc, Point center, int nPoints)
        {
            Application oApp;
            oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef;
            oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry oTransGeo;
            oTransGeo = oApp.TransientGeometry;
            PlanarSketch oSketch = null;

            oSketch = oPartCompDef.Sketches.Add(oPartCompDef.WorkPlanes[3], false);
            //
            SketchPoint[] oPointsArr = new SketchPoint[nPoints];
            SketchLine[] oSketchLineArr = new SketchLine[nPoints - 1];
            Profile oNozzleProfile1 = null;
            PartFeatures nozzleFeatures1 = null;
            RevolveFeatures oRevolve1 = null;
            RevolveFeature oRevR1 = null;
            try
            {
                // A point is placed for every station, whether or not a line ends up using it.
                for (int i = 0; i < nPoints; i++)
                {
                    //
                    oPointsArr[i] = oSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X + m_XYZpts[i].X) * IGlobalRenderer.InchtoCmMultiplier,
                            (center.Y + m_XYZpts[i].Y + m_radii[i]) * IGlobalRenderer.InchtoCmMultiplier), true);
                }

                int nSlIndex = 0;
                for (int i = 0; i < nPoints - 1; i++)
                {
                    // At i = nPoints-2 the outline is closed from the last line's end back to
                    // station 0, so station nPoints-1 gets a point but no line; with five stations
                    // the lines are 0-1, 1-2, 2-3 and 3-0.
                    if (i == nPoints - 2)
                    {
                        oSketchLineArr[nSlIndex] = oSketch.SketchLines.AddByTwoPoints(oSketchLineArr[nSlIndex - 1].EndSketchPoint, oPointsArr[0]);
                        nSlIndex++;
                    }
                    else
                    {
                        if (i > 0)
                        {
                            // A station equal to the next one in X and radius adds no line, and
                            // the next line starts from the previous line's end, so duplicate
                            // stations never make a zero-length line.
                            if (m_XYZpts[i].X != m_XYZpts[i + 1].X || m_radii[i] != m_radii[i + 1])
                            {
                                oSketchLineArr[nSlIndex] = oSketch.SketchLines.AddByTwoPoints(oSketchLineArr[nSlIndex - 1].EndSketchPoint, oPointsArr[i + 1]);
                                nSlIndex++;
                            }
                        }
                        else
                        {
                            oSketchLineArr[nSlIndex] = oSketch.SketchLines.AddByTwoPoints(oPointsArr[i], oPointsArr[i + 1]);
                            nSlIndex++;
                        }

                    }
                }


                //
                oNozzleProfile1 = oSketch.Profiles.AddForSolid(true);

                //
                nozzleFeatures1 = oPartCompDef.Features;
                oRevolve1 = nozzleFeatures1.RevolveFeatures;
                // The revolve creates a new body, and its first surface body is returned to the
                // caller.
                oRevR1 = oRevolve1.AddByAngle(oNozzleProfile1, oPartCompDef.WorkAxes[4], 2 * Math.PI,
                    PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                    PartFeatureOperationEnum.kNewBodyOperation);
                SurfaceBody oSurfaceBody1 = oRevR1.SurfaceBodies[1];
                return oSurfaceBody1;
            }
            catch (Exception ex)
            {
                oSketch.Delete();
                throw ex;
            }
        }

        /// <summary>
        /// Revolves the first nPoints stations about an axis through station 0, on a plane normal
        /// to X at station 0's X. A nonzero y_dir puts the axis along the sketch's first coordinate
        /// and the radius on the second; otherwise a nonzero z_dir swaps them. Every station is
        /// joined to the next and the last back to station 0, with no skipping. x_dir is not read,
        /// and callers must pass a nonzero y_dir or z_dir.
        /// </summary>
        public SurfaceBody DrawNozzleOnBend(PartDocument oPartDoc, Point center, int nPoints, int x_dir, int y_dir, int z_dir)
        {
            Inventor.Application oApp;
            oApp = IGlobalRenderer.GetApplication();
            PartComponentDefinition oPartCompDef;
            oPartCompDef = (PartComponentDefinition)oPartDoc.ComponentDefinition;
            TransientGeometry oTransGeo;
            oTransGeo = oApp.TransientGeometry;

            WorkPlane oPlane = null;

            // Both branches create the same plane; only the axis and radius directions differ
            // below.
            if ((y_dir == -1) || (y_dir == 1))
                oPlane = oPartDoc.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(
                    oPartDoc.ComponentDefinition.WorkPlanes[1], (center.X + m_XYZpts[0].X) * IGlobalRenderer.InchtoCmMultiplier, true);

            else if ((z_dir == -1) || (z_dir == 1))
                oPlane = oPartDoc.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(
                    oPartDoc.ComponentDefinition.WorkPlanes[1], (center.X + m_XYZpts[0].X) * IGlobalRenderer.InchtoCmMultiplier, true);

            PlanarSketch oAxSketch = oPartCompDef.Sketches.Add(oPlane, false);

            SketchPoint point2 = null, point3 = null;
            if ((y_dir == -1) || (y_dir == 1))
            {
                point2 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + m_XYZpts[0].Y) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Z + m_XYZpts[0].Z) * IGlobalRenderer.InchtoCmMultiplier), true);

                // The axis line is 2 centimetres long, because the 2 is added after the
                // inch-to-centimetre conversion.
                point3 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + m_XYZpts[0].Y) * IGlobalRenderer.InchtoCmMultiplier + 2,
                    (center.Z + m_XYZpts[0].Z) * IGlobalRenderer.InchtoCmMultiplier), true);

            }
            else if ((z_dir == -1) || (z_dir == 1))
            {
                point2 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + m_XYZpts[0].Y) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Z + m_XYZpts[0].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                point3 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + m_XYZpts[0].Y) * IGlobalRenderer.InchtoCmMultiplier,
                    (center.Z + m_XYZpts[0].Z) * IGlobalRenderer.InchtoCmMultiplier + 2), true);
            }
            SketchLine oAxSketchLine1 = oAxSketch.SketchLines.AddByTwoPoints(point2, point3);

            WorkAxis oRevAxis1 = oPartDoc.ComponentDefinition.WorkAxes.AddByLine(oAxSketchLine1, true);
            // The helper sketch is hidden once the work axis has been taken from its line.
            oAxSketch.Visible = false;


            PlanarSketch oSketch = oPartCompDef.Sketches.Add(oPlane, false);

            SketchPoint[] newPointsArr = new SketchPoint[nPoints];
            SketchLine[] sketchLines = new SketchLine[nPoints];

            Profile nozzleProfile1 = null;
            PartFeatures nozzleFeatures1 = null;
            RevolveFeatures oRevolve1 = null;
            RevolveFeature oRevR1 = null;


            for (int i = 0; i < nPoints; i++)
            {
                if (z_dir == 1 || z_dir == -1)
                {
                    newPointsArr[i] = oSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + m_XYZpts[i].Y + m_radii[i]) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Z + m_XYZpts[i].Z) * IGlobalRenderer.InchtoCmMultiplier), true);
                }
                else if (y_dir == 1 || y_dir == -1)
                {
                    newPointsArr[i] = oSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y + m_XYZpts[i].Y) * IGlobalRenderer.InchtoCmMultiplier,
                        (center.Z + m_XYZpts[i].Z + m_radii[i]) * IGlobalRenderer.InchtoCmMultiplier), true);
                }
            }
            // Unlike DrawNozzleByRevolve, duplicate stations are not skipped here, so each
            // consecutive pair gets a line.
            for (int i = 0; i < nPoints; i++)
            {
                if (i == nPoints - 1)
                {
                    sketchLines[i] = oSketch.SketchLines.AddByTwoPoints(newPointsArr[i], newPointsArr[0]);
                }
                else
                {
                    sketchLines[i] = oSketch.SketchLines.AddByTwoPoints(newPointsArr[i], newPointsArr[i + 1]);
                }
            }

            nozzleProfile1 = oSketch.Profiles.AddForSolid(true);


            //
            nozzleFeatures1 = oPartCompDef.Features;
            oRevolve1 = nozzleFeatures1.RevolveFeatures;
            oRevR1 = oRevolve1.AddByAngle(nozzleProfile1, oRevAxis1, 2 * Math.PI,
                PartFeatureExtentDirectionEnum.kPositiveExtentDirection,
                PartFeatureOperationEnum.kNewBodyOperation);
            SurfaceBody oSurfaceBody1 = oRevR1.SurfaceBodies[1];
            return oSurfaceBody1;
        }

        /// <summary>
        /// Appends the extra turns a hillside nozzle needs to moveDef and sets bHillside to true
        /// when they apply; otherwise both are left unchanged. On a head, a non-radial nozzle with
        /// positive distance and no shell angle counts as hillside. On parent types 1 and 5, a
        /// non-radial nozzle with an offset of at least 0.001 either way counts. The member axes
        /// are used, so a createNozzle on the same part must come first.
        /// </summary>
        public void rotateHillside(PartDocument oPartDoc, MoveDefinition moveDef, ref bool bHillside, CNozzleBase pNozzle, Element pParent, float fRefAngle)
        {
            bool bSwitchAttach = false;
            if (pParent.IsHead() == true)
            {
                if (pNozzle.m_bRadialNozzle == false && ((CDetail)pNozzle).m_fDistance > 0.001f && pNozzle.m_fAngleShlNoz <= 0.001f)
                {
                    bSwitchAttach = true;
                }
            }
            else if ((pParent.type() == 1) || (pParent.type() == 5))
            {
                if ((pNozzle.m_bRadialNozzle == false) && (pNozzle.m_fOffset > 0.001f || pNozzle.m_fOffset <= -0.001f))
                {
                    bSwitchAttach = true;
                }
            }

            if (bSwitchAttach == true)
            {
                bHillside = true;

                if ((pParent.type() == 1) || (pParent.type() == 5))
                {
                    // For types 1 and 5 the reference angle is converted with ConvertLayoutAngle.
                    // Orientations up to 2 turn by +fLayAngle about X, since the two negations
                    // cancel, and then by -90 about Z; higher orientations turn by -fLayAngle
                    // about X.
                    float fLayAngle = GalveVio.Global.ConvertLayoutAngle(fRefAngle, 0, m_activeInp);

                    if (pParent.m_nOrientation <= 2)
                    {
                        moveDef.AddRotateAboutAxis(m_oXAxis, true, -GalveVio.Global.DegreeToRadian((double)(-fLayAngle)));
                        moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian(-90));
                    }
                    else
                    {
                        moveDef.AddRotateAboutAxis(m_oXAxis, true, -GalveVio.Global.DegreeToRadian((double)fLayAngle));
                    }
                }
                else
                switch (pParent.m_nOrientation)
                {
                    // Other parents turn about Z by orientation: 1 none, 2 by 180, 3 by 90, 4 by
                    // -90; any other value adds nothing.
                    case 1:
                        break;
                    case 2:
                        moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian(180));
                        break;
                    case 3:
                        moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian(90));
                        break;
                    case 4:
                        moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian(-90));
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards to the parent's placeNozzle with the same arguments, including bIsPad, and
        /// returns its result.
        /// </summary>
        public override ObjectCollection PlaceDetail(PartDocument oPartDoc, Point center, CNozzleBase pNozzle, INozzleBase iNozzle,
                ObjectCollection bodyCollection, Element pElement, IElement iParent, bool bIsPad = false)
        {
            ObjectCollection oCollection = iParent.placeNozzle(oPartDoc, center, pNozzle, iNozzle, bodyCollection, pElement, bIsPad);
            return oCollection;
        }

        /// <summary>
        /// Appends the turns that orient a nozzle to moveDef. A lateral nozzle with a shell angle
        /// between 0.001 and 180.001 turns about Z only: by minus the angle for orientations up to
        /// 2, or by the angle minus 90 otherwise. A lateral nozzle with a negative angle turns by
        /// orientation. Any other nozzle turns -90 about X and then about a new fixed axis through
        /// center, using the angle and normal CVector3D reports for the segment pt1 to pt2.
        /// </summary>
        public void rotateNozzle(PartDocument oPartDoc, Point center, MoveDefinition moveDef, CNozzleBase pNozzle, IPoint pt1,
                IPoint pt2, int nOrientation)
        {
            TransientGeometry oTransGeo;
            oTransGeo = null;
            oTransGeo = IGlobalRenderer.GetApplication().TransientGeometry;
            float fAngle1 = 0, fAngle2 = 0;
            PartComponentDefinition oPartCompDef;
            oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);

            if (pNozzle.m_bLateralNozzle == true)
            {
                if (pNozzle.m_fAngleShlNoz < 180.001f && pNozzle.m_fAngleShlNoz > 0.001f)
                {
                    if (nOrientation <= 2)
                    {
                        moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian((double)(-pNozzle.m_fAngleShlNoz)));
                    }
                    else
                    {
                        moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian((double)(pNozzle.m_fAngleShlNoz - 90)));
                    }

                    return;
                }

                // A negative shell angle turns about X for orientations 1 and 2 (by minus the
                // angle, then by the angle) and about Z for 3 and 4 (by the angle, then by minus
                // it); other orientations add nothing.
                if (pNozzle.m_fAngleShlNoz < 0)
                {
                    switch (nOrientation)
                    {
                        case 1:
                            {
                                moveDef.AddRotateAboutAxis(m_oXAxis, true, -GalveVio.Global.DegreeToRadian((double)pNozzle.m_fAngleShlNoz));
                                break;
                            }
                        case 2:
                            {
                                moveDef.AddRotateAboutAxis(m_oXAxis, true, -GalveVio.Global.DegreeToRadian((double)(-pNozzle.m_fAngleShlNoz)));
                                break;
                            }
                        case 3:
                            {
                                moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fAngleShlNoz));
                                break;
                            }
                        case 4:
                            {
                                moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian((double)(-pNozzle.m_fAngleShlNoz)));
                                break;
                            }
                        default:
                            break;
                    }

                    return;
                }
            }

            // fAngle2 is 0, so the Z turn adds nothing and the final turn is f_theta alone.
            fAngle1 = 90;
            fAngle2 = 0;
            moveDef.AddRotateAboutAxis(m_oXAxis, true, -GalveVio.Global.DegreeToRadian((double)fAngle1));
            moveDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian((double)fAngle2));
            //

            CVector3D vec2 = new CVector3D((double)center.X + pt1.X, (double)center.Y + pt1.Y, (double)center.Z + pt1.Z, center.X + pt2.X, center.Y + pt2.Y, center.Z + pt2.Z);
            // Both segment ends are offset by center, and theta is negated before it is used as
            // the turn.
            float f_theta = -vec2.GetTheta();
            float nx = vec2.GetNormalX();
            float ny = vec2.GetNormalY();
            float nz = vec2.GetNormalZ();

            Vector oVector1 = null;
            oVector1 = oTransGeo.CreateVector(nx, ny, nz);
            UnitVector oVec1 = oVector1.AsUnitVector();

            Inventor.Point point = IGlobalRenderer.GetApplication().TransientGeometry.CreatePoint(center.X * IGlobalRenderer.InchtoCmMultiplier,
                    center.Y * IGlobalRenderer.InchtoCmMultiplier, center.Z * IGlobalRenderer.InchtoCmMultiplier);

            // AddFixed creates a new work axis in the part on every call.
            WorkAxis oRevAxis = IGlobalRenderer.GetComponentDefinition(oPartDoc).WorkAxes.AddFixed(point, oVec1, true);
            moveDef.AddRotateAboutAxis(oRevAxis, true, GalveVio.Global.DegreeToRadian((double)(f_theta - fAngle2)));
        }

        /// <summary>
        /// Creates three work axes through center in oPartDoc and returns them by reference; center
        /// is in inches and converted to centimetres. X comes from a 2 cm line on a plane offset
        /// from base plane 2 by center.Y. Y and Z come from lines along the two sketch directions
        /// on a plane offset from base plane 1 by center.X. Each call adds new planes, sketches and
        /// axes, and the helper sketches are hidden.
        /// </summary>
        public static void CreateElementAxes(PartDocument oPartDoc, Point center, ref WorkAxis oWorkAxisX, ref WorkAxis oWorkAxisY, ref WorkAxis oWorkAxisZ)
        {
            Application oApp = null;
            oApp = IGlobalRenderer.GetApplication();

            PartComponentDefinition oPartCompDef;
            oPartCompDef = IGlobalRenderer.GetComponentDefinition(oPartDoc);
            TransientGeometry oTransGeo;
            oTransGeo = oApp.TransientGeometry;
            // Work planes through the center point, offset from the base planes.
            WorkPlane oXPlane = oPartDoc.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(
                    oPartDoc.ComponentDefinition.WorkPlanes[1], (center.X * IGlobalRenderer.InchtoCmMultiplier), true);

            WorkPlane oPlane = oPartDoc.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(
                    oPartDoc.ComponentDefinition.WorkPlanes[2], (center.Y * IGlobalRenderer.InchtoCmMultiplier), true);

            WorkPlane oPlane2 = oPartDoc.ComponentDefinition.WorkPlanes.AddByPlaneAndOffset(
                    oPartDoc.ComponentDefinition.WorkPlanes[3], (center.Z * IGlobalRenderer.InchtoCmMultiplier), true);

            PlanarSketch oAxSketch = oPartCompDef.Sketches.Add(oPlane, false);

            // Sketch points are given as (X, Z) for the X axis and as (Y, Z) for the other two;
            // the +2 on one coordinate sets each axis's direction.
            SketchPoint point2 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X * IGlobalRenderer.InchtoCmMultiplier), (center.Z * IGlobalRenderer.InchtoCmMultiplier)), true);
            SketchPoint point3 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.X * IGlobalRenderer.InchtoCmMultiplier) + 2, (center.Z * IGlobalRenderer.InchtoCmMultiplier)), true);

            SketchLine oAxSketchLine1 = oAxSketch.SketchLines.AddByTwoPoints(point2, point3);
            oWorkAxisX = oPartDoc.ComponentDefinition.WorkAxes.AddByLine(oAxSketchLine1, true);
            oAxSketch.Visible = false;

            oAxSketch = oPartCompDef.Sketches.Add(oXPlane, false);
            //

            point2 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y * IGlobalRenderer.InchtoCmMultiplier), (center.Z * IGlobalRenderer.InchtoCmMultiplier)), true);
            point3 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y * IGlobalRenderer.InchtoCmMultiplier) + 2, (center.Z * IGlobalRenderer.InchtoCmMultiplier)), true);

            oAxSketchLine1 = oAxSketch.SketchLines.AddByTwoPoints(point2, point3);
            oWorkAxisY = oPartDoc.ComponentDefinition.WorkAxes.AddByLine(oAxSketchLine1, true);
            oAxSketch.Visible = false;

            oAxSketch = oPartCompDef.Sketches.Add(oXPlane, false);
            //

            point2 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y * IGlobalRenderer.InchtoCmMultiplier), (center.Z * IGlobalRenderer.InchtoCmMultiplier)), true);
            point3 = oAxSketch.SketchPoints.Add(oTransGeo.CreatePoint2d((center.Y * IGlobalRenderer.InchtoCmMultiplier), (center.Z * IGlobalRenderer.InchtoCmMultiplier) + 2), true);

            oAxSketchLine1 = oAxSketch.SketchLines.AddByTwoPoints(point2, point3);
            oWorkAxisZ = oPartDoc.ComponentDefinition.WorkAxes.AddByLine(oAxSketchLine1, true);
            oAxSketch.Visible = false;
        }

        /// <summary>
        /// Cuts child nozzle pNozzle out of the bodies already in oPartDoc and returns the cut
        /// copies. The child is built by createNozzle in hole mode with pParentNozzle as its
        /// parent, which also resets the member axes to new ones in oPartDoc. It is moved with the
        /// same sequence Draw uses for child parts. Each feature with a visible first body is then
        /// copied, hidden, cut by every cylinder and re-added as a solid styled like the parent
        /// nozzle.
        /// </summary>
        public ObjectCollection CreateHoleOnNozzle(PartDocument oPartDoc, Point center, CNozzleBase pNozzle,
            CNozzleBase pParentNozzle, Element pParent)
        {
            TransientObjects oTransObj = IGlobalRenderer.GetApplication().TransientObjects;
            TransientBRep oTransBRep = IGlobalRenderer.GetApplication().TransientBRep;
            SurfaceBody NozBodyCopy = null; SurfaceBody inputBody = null;

            ObjectCollection bodyCollection = oTransObj.CreateObjectCollection(System.Reflection.Missing.Value);
            System.Drawing.Color piColor = new System.Drawing.Color();
            RenderStyle oRenderStyle = null;
            if (pParentNozzle.m_bRadialNozzle == false && pParentNozzle.m_bLateralNozzle == false)
            {
                piColor = IGlobalRenderer.GetRegistrySetting().NozzleColor;
                oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, piColor.R, piColor.G, piColor.B, "Nozzle");
            }
            else if (pParentNozzle.m_bLateralNozzle == true)
            {
                piColor = IGlobalRenderer.GetRegistrySetting().SaddleColor;
                oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, piColor.R, piColor.G, piColor.B, "Saddle");
            }
            else
            {
                piColor = IGlobalRenderer.GetRegistrySetting().NozzleColor;
                oRenderStyle = IGlobalRenderer.GetRenderStyle(oPartDoc, piColor.R, piColor.G, piColor.B, "Nozzle");
            }
            ObjectCollection oNozzleBodyCollection = createNozzle(oPartDoc, center, null, pNozzle, pParentNozzle, true);
            MoveDefinition oMDef = IGlobalRenderer.GetComponentDefinition(oPartDoc).Features.MoveFeatures.CreateMoveDefinition(oNozzleBodyCollection);
            ((CDetail)pNozzle).m_pParent = pParent;

            double fDistFromCenterline;
            // Same distance rule as the child placement in Draw, but the inside projection and
            // hillside come from pParentNozzle.
            if (pParent.type() == 1 || pParent.type() == 5)
            {
                fDistFromCenterline = (((CDetail)pNozzle).m_fDistance * 12) + pParentNozzle.m_fInsideProjection + pParent.m_fFinishedThkness + pParentNozzle.m_fExtraLen;
            }
            else
            {
                fDistFromCenterline = ((CDetail)pNozzle).m_fDistance + pParentNozzle.m_fInsideProjection + pParent.m_fFinishedThkness + pParentNozzle.m_fExtraLen;
            }

            if (pParent.m_nOrientation < 3)
            {
                oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian(90));
                if (pNozzle.m_bLateralNozzle)
                {
                    oMDef.AddRotateAboutAxis(m_oYAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fAngleShlNoz));
                }

                oMDef.AddFreeDrag(fDistFromCenterline * IGlobalRenderer.InchtoCmMultiplier, 0,
                     (-pParentNozzle.m_fOD / 2.0f * IGlobalRenderer.InchtoCmMultiplier));

                oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fLayoutAngle));
            }
            else
            {
                float fDegree = 90.0f;
                oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian(180));

                oMDef.AddFreeDrag(fDistFromCenterline * IGlobalRenderer.InchtoCmMultiplier,
                        -pParentNozzle.m_fOD / 2.0f * IGlobalRenderer.InchtoCmMultiplier, 0);

                if ((pParentNozzle.m_bRadialNozzle == false) && ((CDetail)pParentNozzle).m_fDistance > 0.001f && pParentNozzle.m_fAngleShlNoz <= 0.001f)
                {
                    if (pParent.IsHead() == true)
                    {
                        switch (pParent.m_nOrientation)
                        {
                            case 3:
                                fDegree = -90.0f;
                                break;
                            case 4:
                                fDegree = 90.0f;
                                break;
                            case 1:
                                fDegree = 90.0f;
                                break;
                            case 2:
                                fDegree = -90.0f;
                                break;
                        }

                        oMDef.AddRotateAboutAxis(m_oXAxis, true, -GalveVio.Global.DegreeToRadian(((double)pNozzle.m_fLayoutAngle + fDegree)));
                    }
                    else
                    {
                        oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fLayoutAngle));
                    }
                }
                else
                {
                    oMDef.AddRotateAboutAxis(m_oXAxis, true, GalveVio.Global.DegreeToRadian((double)pNozzle.m_fLayoutAngle));
                }
            }

            oMDef.AddRotateAboutAxis(m_oZAxis, true, GalveVio.Global.DegreeToRadian(90));

            if (((pParent != null) && (pParent.IsHead() == true)) && (pParentNozzle.m_bRadialNozzle == true))
            {
                oMDef.AddFreeDrag(0f, -pParentNozzle.m_fInsideProjection * IGlobalRenderer.InchtoCmMultiplier, 0f);
            }
            else
            {
                oMDef.AddFreeDrag(0f, (-pParentNozzle.m_fExtraLen - pParentNozzle.m_fInsideProjection) * IGlobalRenderer.InchtoCmMultiplier, 0f);
            }

            MoveFeature oNozzleMF = IGlobalRenderer.GetComponentDefinition(oPartDoc).Features.MoveFeatures.Add(oMDef);
            PartFeature oFeature2 = null;
            // The feature count is taken before the loop, so solids created inside it are not
            // visited again.
            int nFeatureCnt2 = oPartDoc.ComponentDefinition.Features.Count;
            if (oNozzleBodyCollection != null)
            {
                if (oNozzleBodyCollection.Count > 0)
                {
                    for (int i = 1; i <= nFeatureCnt2; i++)
                    {
                        oFeature2 = oPartDoc.ComponentDefinition.Features[i];
                        // Features whose first body is already hidden are left alone, and the
                        // cylinder bodies are hidden as they are used.
                        if (oFeature2.SurfaceBodies[1].Visible)
                        {
                            NozBodyCopy = (SurfaceBody)oTransBRep.Copy(oFeature2.SurfaceBodies[1]);
                            oFeature2.SurfaceBodies[1].Visible = false;
                            foreach (SurfaceBody sbody in oNozzleBodyCollection)
                            {
                                sbody.Visible = false;
                                // Each subtraction uses a transient copy of the cylinder, so the
                                // cylinder body itself is not altered by DoBoolean.
                                inputBody = (SurfaceBody)oTransBRep.Copy(sbody);
                                oTransBRep.DoBoolean(NozBodyCopy, inputBody, BooleanTypeEnum.kBooleanTypeDifference);
                            }

                            NonParametricBaseFeature oNPFeature = IGlobalRenderer.CreateSolid(oPartDoc, NozBodyCopy);
                            bodyCollection.Add(oNPFeature.SurfaceBodies[1]);
                            PartFeature oFeature = oPartDoc.ComponentDefinition.Features[oPartDoc.ComponentDefinition.Features.Count];
                            oFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                        }
                    }
                }
            }

            return bodyCollection;
        }
    }
}
