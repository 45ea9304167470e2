/*
 * Builds the 3D model of one vessel element and its attached details in Inventor, splitting the
 * accessories into separate saved part files. Draw3D is the entry point: it draws lugs, lifting
 * lugs, insulation, lining, legs, half-pipe and Appendix 9 jackets, walks the element's detail
 * lists handing each detail to its matching drawer class, and cuts nozzle holes into the element's
 * own part. For most elements each accessory gets a new part document that SavePartFile names,
 * tags with iProperties, saves into a description subfolder of the temp folder, records in the
 * input's occurrence collection and closes. For a sump head no per-detail documents are opened,
 * nothing is saved to its own file, and nozzle, insulation and hole geometry goes into the
 * caller's part instead. The static index counter is shared by every instance and feeds default
 * and de-duplicated names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GalveVio;
using Inventor;
using PV_Elite;
using System.IO;
using System.Drawing;
using System.Reflection;
using Point = Inventor.Point;
using Color = System.Drawing.Color;


namespace VelleTra
{
    /// <summary>
    /// Abstract base for element renderers: a subclass supplies DrawInsulation3D and DrawLining3D,
    /// which InsertInsulation and InsertLining call, while Draw3D and its helpers drive the rest of
    /// the element's model.
    /// </summary>
    public abstract class IElement
    {
        /// <summary>
        /// Element handed to the second constructor; the drawing methods here work from their own
        /// pElement parameter rather than this field.
        /// </summary>
        public Element m_pElement;

        /// <summary>
        /// Draws the insulation bodies for pElement into oPartDoc around center and returns them;
        /// InsertInsulation passes them back up only for a sump head, where Draw3D merges them into
        /// its result.
        /// </summary>
        public abstract ObjectCollection DrawInsulation3D(PartDocument oPartDoc, Element pElement, Point center);
        /// <summary>
        /// Draws the lining into oPartDoc; InsertLining afterwards walks that part's features to
        /// cut nozzle holes, so the lining has to exist as features in that document.
        /// </summary>
        public abstract void DrawLining3D(PartDocument oPartDoc, Element pElement, Point center);

        public IElement() { }
        public IElement(Element pElement)
        {
            this.m_pElement = pElement;
        }

        ~IElement() { }

        //Member Functions

        public static int index = 1;
        /// <summary>
        /// Order of work: accessories with their own parts first, then insulation, lining, legs and
        /// jackets, then the detail loop, with the hole pass before the loop for a sump head and
        /// after it otherwise. Returns bodies for the caller: nozzle drawer results, hole-cut
        /// solids, and for a sump head also the insulation bodies. center is passed by reference to
        /// every detail drawer, so any change one makes carries into the later drawers and the hole
        /// pass.
        /// </summary>
        public ObjectCollection Draw3D(ref Point center, PartDocument oPartDoc1, CInput active_inp, Element pElement)
        {
            // Root folder under which SavePartFile and the insulation and lining code place each
            // part, inside a subfolder named after the part's description.
            string folderPath = IGlobalRenderer.GetTempFolderPath(active_inp.m_strFilename, false);

            // Each accessory helper returns without effect when the element has no such accessory;
            // Draw3D passes the same CInput as both pDoc and active_inp.
            DrawLug3D(active_inp, pElement, center, active_inp, folderPath);
            DrawLiftingLug3D(active_inp, pElement, center, active_inp, folderPath);

            ObjectCollection oInsulationCollection = null;
            ObjectCollection oLutCollection = null;
            TransientObjects oTransObjects = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection bodycollection = oTransObjects.CreateObjectCollection(Missing.Value);
            // m_details is cast to a list of lists; each inner list holds CDetail objects and may
            // itself be null, which the loops skip.
            int nDetailListCount = ((List<List<object>>)pElement.m_details).Count;
            TransientBRep oTB = IGlobalRenderer.GetApplication().TransientBRep;

            // Insulation is built only when the element carries an insulation object;
            // InsertInsulation's result holds bodies only for a sump head, so the copy into the
            // result is limited to that case.
            if (pElement.m_pInsulation != null)
            {
                oInsulationCollection = InsertInsulation(center, oPartDoc1, active_inp, pElement);
                if (pElement.IsSumpHead())
                {
                    foreach (object surfaceBody in oInsulationCollection)
                    {
                        bodycollection.Add(surfaceBody);
                    }
                }
            }

            // The lining is drawn, cut and saved as its own part; nothing comes back to merge into
            // the result.
            if (pElement.m_pLining != null)
            {
                InsertLining(center, oPartDoc1, active_inp, pElement);
            }

            #region Legs
            DrawLeg3D(active_inp, pElement, center, active_inp, folderPath);
            #endregion Legs

            DrawHalfPipeJackets3D(active_inp, pElement, center, active_inp, folderPath);

            DrawAppendix9Jacket3D(active_inp, pElement, center, active_inp, folderPath);

            #region Holes
            // For a sump head the nozzle holes are cut into the caller's part before any detail is
            // drawn, and the cut solids join the result; other elements get their hole pass after
            // the detail loop.
            if (pElement.IsSumpHead())
            {
                ObjectCollection holesInBasePlate = DrawHoles(oPartDoc1, center, pElement, active_inp);
                foreach (object surfaceBody in holesInBasePlate)
                {
                    bodycollection.Add(surfaceBody);
                }
            }
            #endregion Holes

            // Holds the latest nozzle drawer's return value; the empty collection made here is
            // replaced by the first nozzle call.
            ObjectCollection oHorizontalCollection = oTransObjects.CreateObjectCollection(Missing.Value);

            #region Nozzles and Details

            for (int i = 0; i < nDetailListCount; i++)
            {
                List<object> pdetailList = ((List<List<object>>)pElement.m_details)[i];
                if (pdetailList != null)
                {
                    bool activePlaced = false;
                    for (int j = 0; j < pdetailList.Count; j++)
                    {
                        CDetail pDetail = (CDetail)pdetailList[j];

                        PartDocument oPartDoc = null;
                        // For a non-sump element each detail gets a fresh part document, except
                        // CNozzle or CBSNozzle entries flagged as nozzle-on-nozzle, which keep a
                        // null document. For a sump head oPartDoc stays null for every detail;
                        // nozzles there are drawn into oPartDoc1 instead.
                        if (pElement.IsSumpHead() == false)
                        {
                            // Type tests use exact GetType equality, so a subclass of CNozzle or
                            // CBSNozzle would match neither this test nor the nozzle branch below.
                            if ((((pDetail.GetType() == typeof(CNozzle)) || (pDetail.GetType() == typeof(CBSNozzle))) && ((CNozzleBase)pDetail).m_bNozzleOnNozzle == true) == false)
                            {
                                oPartDoc = (PartDocument)IGlobalRenderer.GetApplication().
                                           Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                               IGlobalRenderer.GetApplication().FileManager.
                                               GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                                   SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                                   DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
                            }
                        }
                        string strPDetailId = IGlobalRenderer.CheckforValidFileName(pDetail.m_strDetailID);

                        // Only details whose parent check passes for this element are drawn; for
                        // the rest, a document opened above is closed unsaved in the else branch.
                        if (pDetail.IsValidParent(pElement))
                        {
                            // Ordinary nozzles on this element: for a non-sump element the nozzle
                            // is drawn into its own part and saved; for a sump head it is drawn
                            // into oPartDoc1 and not saved separately. Returned bodies join the
                            // result either way. Nozzle-on-nozzle entries match no branch in this
                            // chain and are passed over.
                            if (((pDetail.GetType() == typeof(CNozzle)) || (pDetail.GetType() == typeof(CBSNozzle))) && ((CNozzleBase)pDetail).m_bNozzleOnNozzle == false)//noz on shel & base
                            {
                                INozzleBase pNozzleObj = new INozzleBase();
                                string detailDesc = PV_Elite.Properties.Resources.DetailNozzle;
                                #region Nozzle
                                if (pElement.IsSumpHead() == false)
                                {
                                    oHorizontalCollection = pNozzleObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);
                                    activePlaced = true;
                                    SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, detailDesc, activePlaced);
                                }
                                else
                                    oHorizontalCollection = pNozzleObj.Draw3D(ref center, oPartDoc1, active_inp, pElement, pDetail, this);
                                if (oHorizontalCollection != null)
                                {
                                    foreach (object surfaceBody in oHorizontalCollection)
                                    {
                                        bodycollection.Add(surfaceBody);
                                    }
                                }

                                #endregion Nozzle
                            }
                            else if (((pDetail.GetType() == typeof(CSaddle))))//saddle
                            {
                                #region Saddle
                                // Every remaining branch follows one pattern: build the drawer for
                                // that exact type, draw into the detail's own document, set
                                // activePlaced and save under the type's resource description,
                                // which also names the subfolder.
                                ISaddle pSaddleObj = new ISaddle();
                                pSaddleObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);

                                activePlaced = true;
                                SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, PV_Elite.Properties.Resources.DetailSaddle, activePlaced);
                                #endregion Saddle
                            }
                            else if (((pDetail.GetType() == typeof(CBarRing))))//BarRing
                            {
                                #region Bar Ring
                                IBarRing pBarRingObj = new IBarRing();
                                pBarRingObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);
                                activePlaced = true;
                                SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, PV_Elite.Properties.Resources.DetailBarRing, activePlaced);
                                #endregion Bar Ring
                            }
                            else if (((pDetail.GetType() == typeof(CBarBSRing))))//Bar Reinf Ring
                            {
                                #region Bar Reinf Ring
                                IBarBSRing pBarRingObj = new IBarBSRing();
                                pBarRingObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);
                                activePlaced = true;
                                SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, PV_Elite.Properties.Resources.DetailBarBSRing, activePlaced);
                                #endregion Bar Reinf Ring
                            }
                            else if (((pDetail.GetType() == typeof(CSectionRing))))//SectionRing
                            {
                                #region Section Ring
                                ISectionRing pSectionRingObj = new ISectionRing();
                                pSectionRingObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);
                                activePlaced = true;
                                SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, PV_Elite.Properties.Resources.DetailSectionRing, activePlaced);
                                #endregion Section Ring
                            }
                            else if (((pDetail.GetType() == typeof(CSectionBSRing))))//SectionBSRing
                            {
                                #region Section Ring
                                ISectionBSRing pSectionBSRingObj = new ISectionBSRing();
                                pSectionBSRingObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);
                                activePlaced = true;
                                SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, PV_Elite.Properties.Resources.DetailSectionBSRing, activePlaced);
                                #endregion Section Ring
                            }
                            else if (((pDetail.GetType() == typeof(CPlatform))))//Platform
                            {
                                #region Platform
                                IPlatform pPlatformObj = new IPlatform();
                                pPlatformObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);
                                activePlaced = true;
                                SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, PV_Elite.Properties.Resources.DetailPlatform, activePlaced);
                                #endregion Platform
                            }
                            else if (((pDetail.GetType() == typeof(CClip))))//Clips
                            {
                                #region Clips
                                // Clip drawing and saving sit in a try with an empty catch, so any
                                // exception is swallowed and the loop moves to the next detail; a
                                // failure before SavePartFile leaves that document open, since
                                // closing happens inside SavePartFile.
                                try
                                {
                                    IClip pClipObj = new IClip();
                                    pClipObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);
                                    activePlaced = true;
                                    SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, PV_Elite.Properties.Resources.DetailClip, activePlaced);
                                }
                                catch { }
                                #endregion Clips
                            }
                            else if (((pDetail.GetType() == typeof(CTray))))//Tray
                            {
                                #region Trays
                                ITray pTrayObj = new ITray();
                                pTrayObj.Draw3D(ref center, oPartDoc, active_inp, pElement, pDetail, this);
                                activePlaced = true;
                                SavePartFile(active_inp, pElement, pDetail, oPartDoc, folderPath, PV_Elite.Properties.Resources.DetailTray, activePlaced);
                                #endregion Trays
                            }
                        }
                        // A detail not drawn on this element leaves its document unsaved; it is
                        // closed here.
                        else if (oPartDoc != null)
                            oPartDoc.Close(false);
                    }
                }
            }
            #endregion Nozzles & Details
            // Non-sump elements get their nozzle holes cut into oPartDoc1 only after every detail
            // has been drawn and saved; the cut solids join the result.
            if (pElement.IsSumpHead() == false)
            {
                ObjectCollection holesInShell = DrawHoles(oPartDoc1, center, pElement, active_inp);
                foreach (object surfaceBody in holesInShell)
                {
                    bodycollection.Add(surfaceBody);
                }
            }
            return bodycollection;
        }


        /// <summary>
        /// The base version does nothing and returns null; a caller reaching it through this class
        /// must handle null unless the concrete class overrides it.
        /// </summary>
        public virtual ObjectCollection placeNozzle(PartDocument oPartDoc, Point center, CNozzleBase pNozzle, INozzleBase iNozzle, ObjectCollection bodycollection, Element pElement, bool bIsPad = false)
        {
          
            return null;
        }

        /// <summary>
        /// The base version returns null; callers must handle null unless the concrete class
        /// supplies the outer body.
        /// </summary>
        public virtual SurfaceBody DrawOuter3D(PartDocument oPartDoc, Point Center, Element pElement, CDetail pDetail)
        {
         
            return null;
        }

        #region Document Saving

        /// <summary>
        /// Draws the leg returned by GetLeg, if any, into a new part (null for a sump head) and
        /// saves it. The pipe flag picks the description and subfolder: 'Y' or 'y' files it as a
        /// pipe leg, any other character as a structural leg.
        /// </summary>
        public void DrawLeg3D (CInput pDoc, Element pElement, Point center, CInput active_inp, string folderPath)
        {
            CLeg pLeg = pElement.GetLeg();
            if (pLeg != null)
            {
                PartDocument oPartLegDoc = null;
                if (!pElement.IsSumpHead())
                    oPartLegDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                                   IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                                       SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                                       DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
                ILeg iLeg = new ILeg();
                iLeg.Draw3D(ref center, oPartLegDoc, pDoc, pElement, pLeg);
                if (pLeg.m_chPipe == 'Y' || pLeg.m_chPipe == 'y')
                {
                    SavePartFile(active_inp, pElement, pLeg, oPartLegDoc, folderPath, PV_Elite.Properties.Resources.DetailPipeLeg, true);
                }
                else
                {
                    SavePartFile(active_inp, pElement, pLeg, oPartLegDoc, folderPath, PV_Elite.Properties.Resources.DetailStructuralLeg, true);
                }
            }
        }

        /// <summary>
        /// Same pattern for the lug: new part unless sump head, draw, then SavePartFile under the
        /// lug description.
        /// </summary>
        public void DrawLug3D(CInput pDoc, Element pElement, Point center, CInput active_inp, string folderPath)
        {
            CLug pLug = pElement.GetLug();
            if (pLug != null)
            {
                PartDocument oPartLegDoc = null;

                if (!pElement.IsSumpHead())
                    oPartLegDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                                   IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                                       SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                                       DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
                ILug iLug = new ILug();
                iLug.Draw3D(ref center, oPartLegDoc, pDoc, pElement, pLug);
                SavePartFile(active_inp, pElement, pLug, oPartLegDoc, folderPath, PV_Elite.Properties.Resources.DetailLug, true);

            }
        }



        /// <summary>
        /// Same pattern for the lifting lug; the document is opened only for a non-sump element and
        /// closed inside SavePartFile.
        /// </summary>
        public void DrawLiftingLug3D(CInput pDoc, Element pElement, Point center, CInput active_inp, string folderPath)
        {
            CLiftingLug pLiftingLug = pElement.GetLiftingLug();
            if (pLiftingLug != null)
            {
                PartDocument oPartLegDoc = null;

                if (!pElement.IsSumpHead())
                    oPartLegDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                                   IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                                       SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                                       DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
                ILiftingLug iLiftingLug = new ILiftingLug();
                iLiftingLug.Draw3D(ref center, oPartLegDoc, pDoc, pElement, pLiftingLug);
                SavePartFile(active_inp, pElement, pLiftingLug, oPartLegDoc, folderPath, PV_Elite.Properties.Resources.DetailLiftingLug, true);

            }
        }
        /// <summary>
        /// Same pattern for the Appendix 9 jacket, except this renderer is also handed to the
        /// drawer.
        /// </summary>
        public void DrawAppendix9Jacket3D(CInput pDoc, Element pElement, Point center, CInput active_inp, string folderPath)
        {
            CAppendix_9_Jacket pAppendix9Jacket = pElement.GetAppendix9Jacket();
            if (pAppendix9Jacket != null)
            {
                PartDocument oPartAppendix9JacketDoc = null;

                if (!pElement.IsSumpHead())
                    oPartAppendix9JacketDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                                   IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                                       SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                                       DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
                IAppendix_9_Jacket iAppendix_9_Jacket = new IAppendix_9_Jacket();
                iAppendix_9_Jacket.Draw3D(ref center, oPartAppendix9JacketDoc, pDoc, pElement, pAppendix9Jacket, this);
                SavePartFile(active_inp, pElement, pAppendix9Jacket, oPartAppendix9JacketDoc, folderPath, PV_Elite.Properties.Resources.DetailAppendix9Jacket, true);

            }
        }
        /// <summary>
        /// Same pattern for the half-pipe jacket, saved under its own description subfolder.
        /// </summary>
        public void DrawHalfPipeJackets3D(CInput pDoc, Element pElement, Point center, CInput active_inp, string folderPath)
        {
            CHalfPipeJacket pHalfPipeJacket = pElement.GetHalfPipeJacket();
            if (pHalfPipeJacket != null)
            {
                PartDocument oPartLegDoc = null;

                if (!pElement.IsSumpHead())
                    oPartLegDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                                   IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                                       SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                                       DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
                IHalfPipeJacket iHalfPipeJacket = new IHalfPipeJacket();
                iHalfPipeJacket.Draw3D(ref center, oPartLegDoc, pDoc, pElement, pHalfPipeJacket);
                SavePartFile(active_inp, pElement, pHalfPipeJacket, oPartLegDoc, folderPath, PV_Elite.Properties.Resources.DetailHalfPipeJacket, true);

            }
        }

        /// <summary>
        /// Names, tags, records, saves and closes one detail part. Naming example with detailDesc
        /// "D", an empty detail ID and index 3: the ID becomes "D_3" and index 4; if
        /// folder\D\D_3.ipt already exists the ID becomes "D_34" and index 5. For a sump head
        /// oPartDoc may be null, so the thumbnail, display name, save and close steps are skipped.
        /// </summary>
        public void SavePartFile(CInput active_inp, Element pElement, CDetail pDetail, PartDocument oPartDoc, string folderPath, string detailDesc, bool createPartFile)
        {
            // The thumbnail is taken from the active window when the file is saved. A sump head's
            // details have no document of their own.
            if (!pElement.IsSumpHead())
                oPartDoc.SetThumbnailSaveOption(ThumbnailSaveOptionEnum.kActiveWindowOnSave, "");
            string strPDetailId = pDetail.m_strDetailID;
            // CompareTo("") == 0 holds only for an empty ID; a supplied ID is kept as is and just
            // made file-name safe below.
            if (strPDetailId.CompareTo("") == 0)
            {
                strPDetailId = detailDesc + "_" + index;
                index++;
            }
            // Runs after any default name is built, so both supplied and generated IDs go through
            // the file-name check before they are used in the path.
            strPDetailId = IGlobalRenderer.CheckforValidFileName(strPDetailId);
            if (!pElement.IsSumpHead())
                oPartDoc.DisplayName = strPDetailId;
            string strModelPartFile = folderPath + "\\" + detailDesc + "\\" + strPDetailId + ".ipt";
            // Only one collision check is made: the current index is appended with no separator
            // and the new path is not checked again.
            if (System.IO.File.Exists(strModelPartFile))
            {
                strPDetailId = strPDetailId + index;
                strModelPartFile = folderPath + "\\" + detailDesc + "\\" + strPDetailId + ".ipt";
                index++;
                if (!pElement.IsSumpHead())
                    oPartDoc.DisplayName = strPDetailId;
            }
            // The detail's iProperties are refreshed in the input's units first, then copied onto
            // the part document.
            pDetail.UpdateiProperties(active_inp.m_unit, active_inp.m_unitLabel);
            IGlobalRenderer.UpdateiPropertes(pDetail.GetProperties(), oPartDoc);
            // Every detail passing through here is recorded as a (description, ID) pair in the
            // input's occurrence collection, including sump-head details that get no file.
            KeyValuePair<string, string> detail_id = new KeyValuePair<string, string>(detailDesc, strPDetailId);
            active_inp.GetOccurrenceDictionary().Add(detail_id);

            if (!pElement.IsSumpHead())
            {
                // With createPartFile false the part would be closed without saving; every call in
                // this class passes true.
                if (createPartFile)
                {
                    oPartDoc.SaveAs(strModelPartFile, true);
                }
                oPartDoc.Close(false);
            }
        }

        #endregion Document Saving

        /// <summary>
        /// Builds the insulation. For a non-sump element it opens a new part, has the subclass draw
        /// into it, cuts ordinary nozzle holes, saves it under a GUID name, records it and closes
        /// it, returning an empty collection. For a sump head it draws straight into oPartDoc1 with
        /// no holes and no file, and returns the insulation bodies.
        /// </summary>
        public ObjectCollection InsertInsulation(Point center, PartDocument oPartDoc1, CInput active_inp, Element pElement)
        {
            ObjectCollection oInsulationCollection = null;
            TransientObjects oTransObjects = IGlobalRenderer.GetApplication().TransientObjects;
            ObjectCollection bodycollection = oTransObjects.CreateObjectCollection(Missing.Value);
            TransientBRep oTB = IGlobalRenderer.GetApplication().TransientBRep;
            SurfaceBody pInsulationBodyCopy = null;
            SurfaceBody oSurfaceBodyTobeIterated = null;
            PartDocument oInsPartDoc = null;
            int nDetailListCount = ((List<List<object>>)pElement.m_details).Count;
            string folderPath = IGlobalRenderer.GetTempFolderPath(active_inp.m_strFilename, false);
            string insStrModelPartFile = "";
            string strPDetailIdIns = "";
            string detailDescIns = "";
            if (!pElement.IsSumpHead())
            {
                detailDescIns = PV_Elite.Properties.Resources.DetailInsulation;
                oInsPartDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                                   IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                       SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                       DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
                oInsulationCollection = DrawInsulation3D(oInsPartDoc, pElement, center);
                // Cutters: each CNozzle or CBSNozzle whose parent is this element is drawn into
                // the insulation part with the trailing true flag; its bodies are kept only when
                // it is not nozzle-on-nozzle.
                ObjectCollection holesInInsulation = oTransObjects.CreateObjectCollection(Missing.Value); ;
                #region Holes

                for (int i = 0; i < nDetailListCount; i++)
                {
                    List<object> pdetailList = ((List<List<object>>)pElement.m_details)[i];
                    if (pdetailList != null)
                    {
                        for (int j = 0; j < pdetailList.Count; j++)
                        {
                            CDetail pDetail = (CDetail)pdetailList[j];


                            if (pDetail.IsValidParent(pElement))
                            {
                                if (((pDetail.GetType() == typeof(CNozzle)) || (pDetail.GetType() == typeof(CBSNozzle))))//noz on shel & base
                                {
                                    if (pElement.IsSumpHead() == false)
                                    {
                                        INozzleBase pNozzleObj = new INozzleBase();
                                        ObjectCollection oHorizontalCollection = pNozzleObj.Draw3D(ref center, oInsPartDoc, active_inp, pElement, pDetail, this, true);
                                        if (((CNozzleBase)pDetail).m_bNozzleOnNozzle == false && oHorizontalCollection != null)
                                        {
                                            foreach (object surfaceBody in oHorizontalCollection)
                                            {
                                                holesInInsulation.Add(surfaceBody);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion Holes


                // The insulation colour comes from the stored registry settings and is turned into
                // a render style named "Insulation" in this part.
                Color insulationColor = IGlobalRenderer.GetRegistrySetting().InsulationColor;
                RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oInsPartDoc, insulationColor.R, insulationColor.G, insulationColor.B, "Insulation");

                PartFeature oFeature = null;
                // The feature count is read before the loop, so solids added by CreateSolid inside
                // the loop sit beyond nFeat and are not revisited; Inventor's feature and body
                // collections are indexed from 1.
                int nFeat = oInsPartDoc.ComponentDefinition.Features.Count;
                if (pElement.IsSumpHead() == false && holesInInsulation != null)
                {
                    if (holesInInsulation.Count > 0)
                    {
                        for (int i = 1; i <= nFeat; i++)
                        {
                            oFeature = oInsPartDoc.ComponentDefinition.Features[i];
                            // Only features whose first body is still visible are cut: that body
                            // is copied to a transient body and the original hidden, then each
                            // cutter is hidden, copied afresh and subtracted from the copy.
                            // DoBoolean's result is not assigned, so the subtraction is taken to
                            // change pInsulationBodyCopy in place.
                            if (oFeature.SurfaceBodies[1].Visible == true)
                            {
                                pInsulationBodyCopy = oTB.Copy(oFeature.SurfaceBodies[1]);
                                oFeature.SurfaceBodies[1].Visible = false;

                                foreach (SurfaceBody oSrfBody in holesInInsulation)
                                {
                                    oSrfBody.Visible = false;
                                    oSurfaceBodyTobeIterated = oTB.Copy(oSrfBody);


                                    oTB.DoBoolean(pInsulationBodyCopy, oSurfaceBodyTobeIterated, BooleanTypeEnum.kBooleanTypeDifference);
                                }
                                // The cut copy becomes a new solid, which is then the last feature
                                // in the part and so receives the insulation render style.
                                IGlobalRenderer.CreateSolid(oInsPartDoc, pInsulationBodyCopy);
                                PartFeature oFeat = oInsPartDoc.ComponentDefinition.Features[oInsPartDoc.ComponentDefinition.Features.Count];
                                oFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                            }
                        }
                    }
                }

                // A GUID in the name keeps each insulation file distinct, so no existence check is
                // made; the shared index is still advanced.
                strPDetailIdIns = detailDescIns + "_" + System.Guid.NewGuid();
                insStrModelPartFile = folderPath + "\\" + detailDescIns + "\\" + strPDetailIdIns + ".ipt";
                index++;
                oInsPartDoc.SetThumbnailSaveOption(ThumbnailSaveOptionEnum.kActiveWindowOnSave, "");
                oInsPartDoc.DisplayName = strPDetailIdIns;
                oInsPartDoc.SaveAs(insStrModelPartFile, true);
                // The occurrence entry uses DisplayName, which was just set to the GUID-based ID.
                KeyValuePair<string, string> ins_detail_id = new KeyValuePair<string, string>(detailDescIns, oInsPartDoc.DisplayName);
                active_inp.GetOccurrenceDictionary().Add(ins_detail_id);
                oInsPartDoc.Close(false);
            }
            else
                oInsulationCollection = DrawInsulation3D(oPartDoc1, pElement, center);

            if (pElement.IsSumpHead())
            {
                foreach (object surfaceBody in oInsulationCollection)
                {
                    bodycollection.Add(surfaceBody);
                }
            }
            return bodycollection;
        }

        /// <summary>
        /// Builds, cuts, saves and records the lining. Unlike insulation it always gets its own
        /// part, even for a sump head; the nozzle hole cut is skipped for a sump head because of
        /// the guard below.
        /// </summary>
        public void InsertLining(Point center, PartDocument oPartDoc1, CInput active_inp, Element pElement)
        {
            TransientObjects oTransObjects = IGlobalRenderer.GetApplication().TransientObjects;

            TransientBRep oTB = IGlobalRenderer.GetApplication().TransientBRep;
            SurfaceBody pLiningBodyCopy = null;
            SurfaceBody oSurfaceBodyTobeIterated = null;
            int nDetailListCount = ((List<List<object>>)pElement.m_details).Count;
            string folderPath = IGlobalRenderer.GetTempFolderPath(active_inp.m_strFilename, false);
            string liningStrModelPartFile = "";
            string strPDetailIdLining = "";

            string detailDescLining = PV_Elite.Properties.Resources.DetailLining;

            PartDocument oLiningPartDoc = null;
            oLiningPartDoc = (PartDocument)IGlobalRenderer.GetApplication().Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                               IGlobalRenderer.GetApplication().FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject,
                                   SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                                   DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
            DrawLining3D(oLiningPartDoc, pElement, center);
            ObjectCollection holesInLining = oTransObjects.CreateObjectCollection(Missing.Value); ;
            #region Holes
            for (int i = 0; i < nDetailListCount; i++)
            {
                List<object> pdetailList = ((List<List<object>>)pElement.m_details)[i];
                if (pdetailList != null)
                {
                    for (int j = 0; j < pdetailList.Count; j++)
                    {
                        CDetail pDetail = (CDetail)pdetailList[j];


                        if (pDetail.IsValidParent(pElement))
                        {
                            if (((pDetail.GetType() == typeof(CNozzle)) || (pDetail.GetType() == typeof(CBSNozzle))))//noz on shel & base
                            {
                                if (pElement.IsSumpHead() == false)
                                {
                                    INozzleBase pNozzleObj = new INozzleBase();
                                    // Cutters are drawn into the lining part with the trailing
                                    // true flag; nozzle-on-nozzle entries are drawn but their
                                    // bodies are not kept.
                                    ObjectCollection oHorizontalCollection = pNozzleObj.Draw3D(ref center, oLiningPartDoc, active_inp, pElement, pDetail, this, true);
                                    if (((CNozzleBase)pDetail).m_bNozzleOnNozzle == false && oHorizontalCollection != null)
                                    {
                                        foreach (object surfaceBody in oHorizontalCollection)
                                        {
                                            holesInLining.Add(surfaceBody);
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            #endregion Holes

            Color liningColor = IGlobalRenderer.GetRegistrySetting().LiningColor;
            RenderStyle oRenderStyle = IGlobalRenderer.GetRenderStyle(oLiningPartDoc, liningColor.R, liningColor.G, liningColor.B, "Lining");

            PartFeature oFeature = null;
            // Same cut as for insulation: count fixed before the loop, first visible body of each
            // original feature copied, hidden, cut by every cutter, rebuilt as a new solid and
            // given the lining render style.
            int nFeat = oLiningPartDoc.ComponentDefinition.Features.Count;
            if (pElement.IsSumpHead() == false && holesInLining != null)
            {
                if (holesInLining.Count > 0)
                {
                    for (int i = 1; i <= nFeat; i++)
                    {
                        oFeature = oLiningPartDoc.ComponentDefinition.Features[i];
                        if (oFeature.SurfaceBodies[1].Visible == true)
                        {
                            pLiningBodyCopy = oTB.Copy(oFeature.SurfaceBodies[1]);
                            oFeature.SurfaceBodies[1].Visible = false;

                            foreach (SurfaceBody oSrfBody in holesInLining)
                            {
                                oSrfBody.Visible = false;
                                oSurfaceBodyTobeIterated = oTB.Copy(oSrfBody);


                                oTB.DoBoolean(pLiningBodyCopy, oSurfaceBodyTobeIterated, BooleanTypeEnum.kBooleanTypeDifference);
                            }
                            IGlobalRenderer.CreateSolid(oLiningPartDoc, pLiningBodyCopy);
                            PartFeature oFeat = oLiningPartDoc.ComponentDefinition.Features[oLiningPartDoc.ComponentDefinition.Features.Count];
                            oFeat.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, oRenderStyle);
                        }
                    }
                }
            }

            // GUID-based name, so no collision check; index advances as elsewhere.
            strPDetailIdLining = detailDescLining + "_" + System.Guid.NewGuid();
            liningStrModelPartFile = folderPath + "\\" + detailDescLining + "\\" + strPDetailIdLining + ".ipt";
            index++;
            oLiningPartDoc.SetThumbnailSaveOption(ThumbnailSaveOptionEnum.kActiveWindowOnSave, "");
            ((CDetail)pElement.m_pLining).UpdateiProperties(active_inp.m_unit, active_inp.m_unitLabel);
            // The iProperties come from the element's lining object, which the cast requires to be
            // a CDetail; a non-CDetail lining would make the cast throw.
            IGlobalRenderer.UpdateiPropertes(((CDetail)pElement.m_pLining).GetProperties(), oLiningPartDoc);
            oLiningPartDoc.DisplayName = strPDetailIdLining;
            oLiningPartDoc.SaveAs(liningStrModelPartFile, true);
            KeyValuePair<string, string> lining_detail_id = new KeyValuePair<string, string>(detailDescLining, oLiningPartDoc.DisplayName);
            active_inp.GetOccurrenceDictionary().Add(lining_detail_id);
            oLiningPartDoc.Close(false);
        }

        /// <summary>
        /// Cuts the element's own part. Each ordinary nozzle whose parent is this element is drawn
        /// into oPartDoc1 with the trailing true flag; the bodies of non-nozzle-on-nozzle ones
        /// become cutters. Every original feature with a visible first body is copied, hidden, cut
        /// by every cutter and rebuilt as a new solid coloured with the element's style. Returns
        /// the first body of each new solid, or an empty collection when there are no cutters.
        /// </summary>
        public ObjectCollection DrawHoles(PartDocument oPartDoc1, Point center, Element pElement, CInput active_inp)
        {
            int nDetailListCount = ((List<List<object>>)pElement.m_details).Count;
            TransientObjects oTransObjects = IGlobalRenderer.GetApplication().TransientObjects;
            TransientBRep oTB = IGlobalRenderer.GetApplication().TransientBRep;
            SurfaceBody pHolesBodyCopy = null;
            SurfaceBody oSurfaceBodyTobeIterated = null;
            ObjectCollection bodycollection = oTransObjects.CreateObjectCollection(Missing.Value);
            ObjectCollection holesCollection = oTransObjects.CreateObjectCollection(Missing.Value);
            for (int i = 0; i < nDetailListCount; i++)
            {
                List<object> pdetailList = ((List<List<object>>)pElement.m_details)[i];
                if (pdetailList != null)
                {
                    for (int j = 0; j < pdetailList.Count; j++)
                    {
                        CDetail pDetail = (CDetail)pdetailList[j];


                        if (pDetail.IsValidParent(pElement))
                        {
                            if (((pDetail.GetType() == typeof(CNozzle)) || (pDetail.GetType() == typeof(CBSNozzle))))//noz on shel & base
                            {
                                INozzleBase pNozzleObj = new INozzleBase();
                                ObjectCollection oHorizontalCollection = pNozzleObj.Draw3D(ref center, oPartDoc1, active_inp, pElement, pDetail, this, true);
                                if (((CNozzleBase)pDetail).m_bNozzleOnNozzle == false && oHorizontalCollection != null)
                                {
                                    foreach (object surfaceBody in oHorizontalCollection)
                                    {
                                        bodycollection.Add(surfaceBody);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            PartFeature oFeat = null;
            int nfeat = oPartDoc1.ComponentDefinition.Features.Count;
            // bodycollection is created above, so the Count test is what skips the cut when no
            // nozzle produced a body.
            if (bodycollection != null)
            {
                if (bodycollection.Count > 0)
                {
                    for (int i = 1; i <= nfeat; i++)
                    {
                        oFeat = oPartDoc1.ComponentDefinition.Features[i];

                        if (oFeat.SurfaceBodies[1].Visible == true)
                        {
                            pHolesBodyCopy = oTB.Copy(oFeat.SurfaceBodies[1]);
                            oFeat.SurfaceBodies[1].Visible = false;

                            foreach (SurfaceBody oSrfBody in bodycollection)
                            {
                                oSrfBody.Visible = false;
                                oSurfaceBodyTobeIterated = oTB.Copy(oSrfBody);
                                oTB.DoBoolean(pHolesBodyCopy, oSurfaceBodyTobeIterated, BooleanTypeEnum.kBooleanTypeDifference);
                            }
                            NonParametricBaseFeature features = IGlobalRenderer.CreateSolid(oPartDoc1, pHolesBodyCopy);
                            // The new solid's first body is returned so Draw3D can merge it into
                            // its own result.
                            holesCollection.Add(features.SurfaceBodies[1]);
                            // Get the Element render styles for applying it to the created solid 
                            RenderStyle renderStyle = null;
                            // The render style is looked up from the element type number and
                            // applied to the last feature, which is the solid just created.
                            IGlobalRenderer.GetElementRenderStyle(oPartDoc1, pElement.m_nType, ref renderStyle);
                            PartFeature oFeature = oPartDoc1.ComponentDefinition.Features[oPartDoc1.ComponentDefinition.Features.Count];
                            oFeature.SetRenderStyle(StyleSourceTypeEnum.kOverrideRenderStyle, renderStyle);
                        }
                    }
                }
            }
            return holesCollection;
        }
    }
}
