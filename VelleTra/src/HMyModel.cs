/*
 * Builds a host assembly from the elements of a loaded input. BuildModel lays the element end
 * points along the vessel axis and has DrawHeightScale write datum-relative from and to distances
 * back into the input. It then draws each element except sump heads into a part of its own, saved
 * in a folder named after its type. Last, it adds every part to a new assembly and gives each
 * folder a level-of-detail and a design-view representation. SetElementList must run before
 * BuildModel, since it supplies the element list, design data and units. After the build,
 * selection events map a picked part back to its element to show that element's properties; part
 * names made from the static geomIndex counter tie the two together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Inventor;
using System.Windows.Forms;

using GalveVio;

using PV_Elite.Properties;

using System.IO;
using System.Reflection;

namespace VelleTra
{
    public class HMyModel
    {
        /// <summary>
        /// Set at the start of BuildModel; the representation generation and the activation handler
        /// use it, so they must not run before BuildModel.
        /// </summary>
        private Inventor.Application ThisApplication = null;
        public CInput m_activeInput;
        /// <summary>
        /// The event sources are kept in fields so the handlers that BuildModel attaches stay tied
        /// to objects this instance still references.
        /// </summary>
        Inventor.UserInputEvents mEventsObj;
        Inventor.RepresentationEvents mRepresentationEventsObj;

        /// <summary>
        /// Copied from the design data in BuildModel. DrawHeightScale divides it by 12, as it does
        /// the end points, and subtracts it so heights are measured from the datum.
        /// </summary>
        private float m_fDatumDistance;

        private List<Element> m_lstElement;
        private List<Element> m_pElementList;
        private CDesignData m_pDesignData;
        private CUnit m_pUnit;
        private CUnitLabel m_pUnitLabel;

        private AssemblyDocument m_modelDoc;
        private PV_Elite.Loading m_ProgressDialog;

        /// <summary>
        /// Cumulative end points for each element, indexed like the element list; with 125 entries,
        /// a list of more than 125 elements throws IndexOutOfRangeException in BuildModel.
        /// </summary>
        private float[] m_fElementEndPointsX;
        private float[] m_fElementEndPointsY;

        /// <summary>
        /// Static, so the count is shared by every instance. It rises by one for each drawn part,
        /// which makes part names unique, and it also names the assembly snapshots saved during
        /// representation generation.
        /// </summary>
        public static int geomIndex = 1;

        public HMyModel(CInput inp)
        {
            this.m_activeInput = inp;
            m_fDatumDistance = 0.0f;

            m_fElementEndPointsX = new float[125];
            m_fElementEndPointsY = new float[125];
        }

        public void OnActivateLevelOfDetailRepresentation(Inventor.Document Document, Inventor.LevelOfDetailRepresentation lodr, 
          Inventor.EventTimingEnum BeforeOrAfter, Inventor.NameValueMap Context,Inventor.HandlingCodeEnum HandlingCode)
        {
         
        }


        private void OnGenerateLODRepresentaion(string folderName, AssemblyDocument oDoc)
        {
            //Get the component Definition
            ComponentOccurrences mcompOccs = oDoc.ComponentDefinition.Occurrences;
            AssemblyComponentDefinition compDoc = oDoc.ComponentDefinition;

            // Every part is inserted with this identity transform, that is, at the assembly origin
            // with no rotation.
            TransientGeometry TG = ThisApplication.TransientGeometry;
            Matrix mtrxOriginPart = TG.CreateMatrix();
            mtrxOriginPart.SetTranslation(TG.CreateVector(0.0, 0.0, 0.0), false);

            //Level of Design....
            Dictionary<ComponentOccurrence, string> occurrenceDictionary = new Dictionary<ComponentOccurrence, string>();

            //Iterator1  - Directory listing
            DirectoryInfo topDirectory = new DirectoryInfo(folderName);
            // Each subfolder is one part type; its name becomes a representation name and is
            // recorded against every occurrence added from it.
            foreach (DirectoryInfo dir in topDirectory.GetDirectories())
            {
                //Construct a fileInfo for the representation folder
                DirectoryInfo repDirInfo = dir;

                //All the directory need to be sorted based on Date created to make sure that the old files are added the last
                FileInfo[] fileInfoList = repDirInfo.GetFiles();
                // The comparison is reversed, so the newest file comes first; for example, a file
                // created at 10:05 is added before one created at 10:00.
                Array.Sort(fileInfoList, new Comparison<FileInfo>(
                                 delegate(FileInfo f1, FileInfo f2)
                                 { return f2.CreationTime.CompareTo(f1.CreationTime); }
                                  ));

                //Get the individual files and their directory
                foreach (FileInfo file in fileInfoList)
                {
                    //If a valid inventor file is found in the directory, then added it to the Level of Detial representation4
                    if (file.Name.Contains(".ipt"))
                    {
                       
                        ComponentOccurrence oCompOcc = mcompOccs.Add((file.DirectoryName+"\\" + file.Name), mtrxOriginPart);
                        occurrenceDictionary.Add(oCompOcc, repDirInfo.Name);
                    }

                }

            }



            //Construct a list of representations for level of detail and design and link them to the directory information
            Dictionary<LevelOfDetailRepresentation, string> lodDictionary = new Dictionary<LevelOfDetailRepresentation, string>();
            Dictionary<DesignViewRepresentation, string> viewDictionary = new Dictionary<DesignViewRepresentation, string>();

            //Get the Level of Detail and design Representations
            LevelOfDetailRepresentations lodcollection = compDoc.RepresentationsManager.LevelOfDetailRepresentations;
            DesignViewRepresentations viewcollection = compDoc.RepresentationsManager.DesignViewRepresentations;

            //Iterator2 - Get the list of representation folder
            List<string> lodList = new List<string>();
            List<string> viewList = new List<string>();

            //Get the level of detail Representation list and save it to a list for iteration
            foreach (LevelOfDetailRepresentation rep in lodcollection)
            {
                lodList.Add(rep.Name);
            }

            //Get the design view view representation list and save it to a list for iteration
            foreach (DesignViewRepresentation rep in viewcollection)
            {
                viewList.Add(rep.Name);
            }

            //Copy the values in the list to a new list
            List<string> repListLOD = new List<string>(lodList);
            List<string> repListView = new List<string>(viewList);

            //Add new representation, if the representation is not present
            foreach (DirectoryInfo dir in topDirectory.GetDirectories())
            {
                //Construct a file info
                DirectoryInfo repDir = dir;

                //Get the Level of Design
                if (!lodList.Contains(repDir.Name))
                {
                    LevelOfDetailRepresentation lod = compDoc.RepresentationsManager.LevelOfDetailRepresentations.Add(repDir.Name);
                    lodDictionary.Add(lod, repDir.Name);
                }

                //Get the design View
                if (!viewList.Contains(repDir.Name))
                {
                    DesignViewRepresentation view = compDoc.RepresentationsManager.DesignViewRepresentations.Add(repDir.Name, false);
                    viewDictionary.Add(view, repDir.Name);
                }
            }

            //Get the level of detail collection
            lodcollection = compDoc.RepresentationsManager.LevelOfDetailRepresentations;

            //Iterate through the level of detail collection to show the visibily
            foreach (LevelOfDetailRepresentation rep in lodcollection)
            {

                // Only representations created by this run are configured; those that existed
                // before are left as they are.
                if (!repListLOD.Contains(rep.Name))
                {
                    // The name is matched against each type name from the resources, and every
                    // branch passes that same name on; a new representation whose name matches
                    // none of them is saved without being configured.
                    if (rep.Name.CompareTo(Resources.ElementCylinder) == 0)
                    {
                        OnSetLODRepresentation(Resources.ElementCylinder, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.ElementCone) == 0)
                    {
                        OnSetLODRepresentation(Resources.ElementCone, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.ElementEllipse) == 0)
                    {
                        OnSetLODRepresentation(Resources.ElementEllipse, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.ElementSkirt) == 0)
                    {
                        OnSetLODRepresentation(Resources.ElementSkirt, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.ElementTorisphere) == 0)
                    {
                        OnSetLODRepresentation(Resources.ElementTorisphere, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.ElementSphere) == 0)
                    {
                        OnSetLODRepresentation(Resources.ElementSphere, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.ElementWeldedFlat) == 0)
                    {
                        OnSetLODRepresentation(Resources.ElementWeldedFlat, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.ElementBodyFlange) == 0)
                    {
                        OnSetLODRepresentation(Resources.ElementBodyFlange, lodDictionary, occurrenceDictionary);
                    }

                    else if (rep.Name.CompareTo(Resources.DetailNozzle) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailNozzle, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailSaddle) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailSaddle, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailBarRing) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailBarRing, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailBarBSRing) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailBarBSRing, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailSectionRing) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailSectionRing, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailSectionBSRing) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailSectionBSRing, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailStructuralLeg) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailStructuralLeg, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailLug) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailLug, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailLiftingLug) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailLiftingLug, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailPlatform) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailPlatform, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailTubesheetAssembly) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailTubesheetAssembly, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailLining) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailLining, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailClip) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailClip, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailTray) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailTray, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailInsulation) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailInsulation, lodDictionary, occurrenceDictionary);
                    }
                    else if (rep.Name.CompareTo(Resources.DetailAppendix9Jacket) == 0)
                    {
                        OnSetLODRepresentation(Resources.DetailAppendix9Jacket, lodDictionary, occurrenceDictionary);
                    }

                    // geomIndex does not change inside this method, so every save here writes the
                    // same file; for example, after five parts built from a starting value of 1 it
                    // is "Test 6.iam".
                    string path = folderName + "\\Test " + geomIndex + ".iam";
                    oDoc.SaveAs(path,true); //save the update for every case - avoid re-generation if a crash has occured
                }

               
            }

            //Enable Display of the full design to show the entire model
            foreach (LevelOfDetailRepresentation rep in lodcollection)
            {
                // Configuring leaves the last one processed active, so the master level of detail
                // is activated again once every new one is set up.
                if (rep.LevelOfDetail == LevelOfDetailEnum.kMasterLevelOfDetailRepresentation)
                {
                    rep.Activate(false);
                    break;
                }

            }
       


            //Handle the view representaion
            foreach (DesignViewRepresentation view in viewcollection)
            {

                // Views follow the same pattern as the levels of detail: only the views added in
                // this run are configured, and each is matched to its type by name.
                if (!repListView.Contains(view.Name))
                {
                    if (view.Name.CompareTo(Resources.ElementCylinder) == 0)
                    {
                        OnSetViewRepresentation(Resources.ElementCylinder, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.ElementCone) == 0)
                    {
                        OnSetViewRepresentation(Resources.ElementCone, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.ElementEllipse) == 0)
                    {
                        OnSetViewRepresentation(Resources.ElementEllipse, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.ElementSkirt) == 0)
                    {
                        OnSetViewRepresentation(Resources.ElementSkirt, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.ElementTorisphere) == 0)
                    {
                        OnSetViewRepresentation(Resources.ElementTorisphere, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.ElementSphere) == 0)
                    {
                        OnSetViewRepresentation(Resources.ElementSphere, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.ElementWeldedFlat) == 0)
                    {
                        OnSetViewRepresentation(Resources.ElementWeldedFlat, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.ElementBodyFlange) == 0)
                    {
                        OnSetViewRepresentation(Resources.ElementBodyFlange, viewDictionary, occurrenceDictionary);
                    }

                    else if (view.Name.CompareTo(Resources.DetailNozzle) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailNozzle, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailSaddle) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailSaddle, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailBarRing) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailBarRing, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailBarBSRing) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailBarBSRing, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailSectionRing) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailSectionRing, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailSectionBSRing) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailSectionBSRing, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailStructuralLeg) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailStructuralLeg, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailLug) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailLug, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailLiftingLug) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailLiftingLug, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailPlatform) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailPlatform, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailTubesheetAssembly) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailTubesheetAssembly, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailLining) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailLining, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailClip) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailClip, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailTray) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailTray, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailInsulation) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailInsulation, viewDictionary, occurrenceDictionary);
                    }
                    else if (view.Name.CompareTo(Resources.DetailAppendix9Jacket) == 0)
                    {
                        OnSetViewRepresentation(Resources.DetailAppendix9Jacket, viewDictionary, occurrenceDictionary);
                    }

                    string path = folderName + "\\Test " + geomIndex + ".iam";
                    oDoc.SaveAs(path, true);
                }
            }

            //Enable Display of the full design to show the entire model
            foreach (DesignViewRepresentation view in viewcollection)
            {
                // The master design view is activated again so the document does not stay in the
                // last view that was configured.
                if (view.DesignViewType == DesignViewTypeEnum.kMasterDesignViewType)
                {
                    view.Activate();
                    break;
                }
            }
        }

        /// <summary>
        /// Activates the level of detail that was created for the type elementStr and suppresses
        /// the parts of every other type, so that representation keeps only its own parts.
        /// </summary>
        private void OnSetLODRepresentation(string elementStr, Dictionary<LevelOfDetailRepresentation, string> repElement, Dictionary<ComponentOccurrence, string> representationDict)
        {
            LevelOfDetailRepresentation lod = null;

            //Get the specific level of detail representation
            foreach (KeyValuePair<LevelOfDetailRepresentation, string> lodpair in repElement)
            {
                // Only the representations added in this run are searched; if none carries
                // elementStr, lod stays null and the Activate call below throws
                // NullReferenceException.
                if (lodpair.Value.CompareTo(elementStr) == 0)
                {
                    lod = lodpair.Key;
                    break;
                }

            }

            //Activate the LOD
            lod.Activate(true);
            foreach (KeyValuePair<ComponentOccurrence, string> kvp in representationDict)
            {
                // Occurrences are matched by the folder they were loaded from; for example, while
                // the cylinder representation is active, only the parts from the cylinder folder
                // stay unsuppressed.
                if (kvp.Value.CompareTo(elementStr) != 0)
                    kvp.Key.Suppress(false);

            }
        }


        /// <summary>
        /// The view counterpart of OnSetLODRepresentation: it activates the view created for the
        /// type and hides the occurrences of every other type instead of suppressing them.
        /// </summary>
        private void OnSetViewRepresentation(string elementStr, Dictionary<DesignViewRepresentation, string> viewElement, Dictionary<ComponentOccurrence, string> representationDict)
        {
            DesignViewRepresentation view = null;

            //Get the specific level of detail representation
            foreach (KeyValuePair<DesignViewRepresentation, string> representation in viewElement)
            {
                // As with the levels of detail, a missing entry leaves view null, and the Activate
                // call below then throws.
                if (representation.Value.CompareTo(elementStr) == 0)
                {
                    view = representation.Key;
                    break;
                }

            }

            //Activate the LOD
            view.Activate();
            foreach (KeyValuePair<ComponentOccurrence, string> kvp in representationDict)
            {
                if (kvp.Value.CompareTo(elementStr) != 0)
                    kvp.Key.Visible = false;

            }

        }

 #region Inherited Memebers Functions
        /// <summary>
        /// This overload takes HandlingCode as out, which makes it the one that matches the event
        /// BuildModel attaches; the public method of the same name does nothing. Only the call
        /// after activation refits the view, and the event is always reported as not handled, so
        /// the host carries on as usual.
        /// </summary>
        private void OnActivateLevelOfDetailRepresentation(_Document DocumentObject, LevelOfDetailRepresentation Representation, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            if (EventTimingEnum.kAfter == BeforeOrAfter)
            {
                ThisApplication.ActiveView.Fit(true);
            }
            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }
        #endregion

        /// <summary>
        /// Lists the properties of the element whose part the user selected. The element parts,
        /// named type plus geomIndex by SavePartDocument, enter the occurrence dictionary in the
        /// order of the drawn elements (sump heads are not drawn).
        /// </summary>
        private void OnSelect(ObjectCollection JustSelectedEntities, NameValueMap Context)
        {
            foreach (object entity in JustSelectedEntities)
            {
                // Only component occurrences are processed; any other selected entity is skipped.
                ComponentOccurrence occurrence = entity as ComponentOccurrence;
                if (occurrence == null)
                    continue;
                // The display name was set by SavePartDocument to the type name followed by
                // geomIndex.
                string displayName = ((Document)occurrence.Definition.Document).DisplayName;

                //Find the position of the part among the element parts: the type followed by digits
                int index = -1;
                int count = 0;
                foreach (KeyValuePair<string, string> kvp in m_activeInput.GetOccurrenceDictionary())
                {
                    // An entry counts as an element part only when its value is its key followed
                    // by one or more digits; with key "X", the value "X12" counts, while "X" and
                    // "X12a" do not.
                    bool isElementPart = kvp.Value.StartsWith(kvp.Key) && kvp.Value.Length > kvp.Key.Length;
                    for (int i = kvp.Key.Length; isElementPart && i < kvp.Value.Length; i++)
                        isElementPart = char.IsDigit(kvp.Value[i]);
                    if (!isElementPart)
                        continue;
                    // count is the position among element parts, and the loop stops at the first
                    // match; index stays -1 when nothing matches.
                    if (kvp.Value.CompareTo(displayName) == 0)
                    {
                        index = count;
                        break;
                    }
                    count++;
                }

                //Update the properties of the element drawn at that position
                foreach (Element pElem in m_pElementList)
                {
                    if (pElem.IsSumpHead())
                        continue;
                    // index counts down over the elements that are not sump heads; with elements
                    // [cylinder, sump, ellipse, cone] and index 2, the cylinder takes it to 1, the
                    // sump is skipped, the ellipse takes it to 0, and the cone is shown. With -1,
                    // no element is ever matched.
                    if (index == 0)
                    {
                        UpdatePropertyGridView(pElem);
                        break;
                    }
                    index--;
                }
            }
        }

        /// <summary>
        /// Update the properties to the list of elments
        /// </summary>
        /// <param name="c">element to which we want to update the property set</param>
        public void UpdatePropertyGridView(Element c)
        {
            // The form comes from GetInstance rather than being constructed here, and it receives
            // the element's property dictionary.
            PV_Elite.PVEProperties form = PV_Elite.PVEProperties.GetInstance();

            form.UpdatePropertyDataGridView(c.GetProperties());
          
        }
 
        /// <summary>
        /// Update the visibility for the elements based on the grid
        /// </summary>
        public void OnUpdateElementVisibiltyForm()
        {
            // The colour settings form is obtained with this model and reset, so it reflects the
            // elements of the newly built model.
            PVEColorSetting form = PVEColorSetting.GetInstance(this);
            form.ResetForm();
           
        }

        /// <summary>
        /// Writes each element's datum-relative from and to distances into the input's distance
        /// arrays and into the element's start and end coordinates. It reads the end-point arrays,
        /// so BuildModel must fill them first.
        /// </summary>
        private void DrawHeightScale(CInput pDoc)
        {
            float dEndCoord = 0.0f;

            float dLeaderLine = ComputeLeaderLineEndPoint();

            int nFromNode = 0;
            int nToNode = 0;

            float dHeightFromNode = 0.0f;
            float dHeightToNode = 0.0f;
            float dDiameter = 0.0f;
            string strNode = "";
            string strNumberWithLabelTan = "";

            float dDatumDistance = m_fDatumDistance;

            // The height of the first node: the negated datum divided by 12 and scaled by the unit
            // length. Results between -0.0001 and 0.00001 are set to 0 so the label shows no
            // leftover float noise.
            float tangentZero =  -1.0f * (dDatumDistance / 12.0f) * m_pUnit.m_fLength;
            if (tangentZero > -0.0001f && tangentZero < 0.00001f)
                tangentZero = 0;

            // The counter moves with i, sump heads included, so every array is indexed by position
            // in the full element list.
            int iElementCounter = -1 ;
            for (int i = 0; i < m_pElementList.Count; i++)
            {
                Element pElem = (Element)m_pElementList[i];

                iElementCounter++;


                // On a vertical vessel the element first gets its end point and the end-point
                // difference to the previous element. These values are replaced below: a sump head
                // gets zeros, and every other element gets its datum-relative distances.
                if (pDoc.m_bVertical)
                {
                     dEndCoord = m_fElementEndPointsY[iElementCounter];
                     pElem.SetEndCoordinate(dEndCoord);
                     pElem.SetStartCoordinate(dEndCoord - m_fElementEndPointsY[Math.Max(iElementCounter-1, 0)]);
                }
                else 
                {
                    dEndCoord = m_fElementEndPointsX[iElementCounter]; 
                }

                // A sump head gets zero coordinates, and no distances are written at its index;
                // the next element's from distance still copies the to distance stored at that
                // index.
                if (pElem.IsSumpHead())
                {
                    pElem.SetEndCoordinate(0.0f);
                    pElem.SetStartCoordinate(0.0f);
                    continue;
                }

                nFromNode = pElem.m_nFromNode;
                nToNode = pElem.m_nToNode;



                strNode = string.Format("    {0} {1}  [{2}]", tangentZero, m_pUnitLabel.m_strLength, nFromNode);

                // Example: elements 10 and 10 long give end points 120 and 240; with datum 24 and
                // unit length 1, the second element gets 240/12 - 24/12 = 18.
                dHeightFromNode = dEndCoord;
                dHeightToNode = dHeightFromNode / 12.0f;
                dHeightToNode -= dDatumDistance / 12.0f;
                dHeightToNode *= m_pUnit.m_fLength;

                strNumberWithLabelTan = string.Format("    {0} {1}  [{2}] ", dHeightToNode, m_pUnitLabel.m_strLength, nToNode);


                // Dividing by the unit length undoes the scaling above, so the stored distance is
                // 18 in the example; a zero unit length gives an infinite or NaN result instead.
                pDoc.m_fToDistances[iElementCounter] = dHeightToNode / m_pUnit.m_fLength;

                // Each from distance is the previous element's to distance, so the elements form a
                // chain; the first one starts at minus the datum over 12, which is -2 for datum
                // 24.
                if (iElementCounter > 0)
                    pDoc.m_fFromDistances[iElementCounter] = pDoc.m_fToDistances[iElementCounter - 1];
                else
                    pDoc.m_fFromDistances[iElementCounter] = (-dDatumDistance) / 12.0f;

                pElem.SetEndCoordinate(pDoc.m_fToDistances[iElementCounter]);
                pElem.SetStartCoordinate(pDoc.m_fFromDistances[iElementCounter]);

                dDiameter = pElem.GetOutsideDiameter(0.0f) * 0.5f;

                if (pElem.type() == (long)ELEMENTTYPE.CONE)
                    dDiameter = ((CCone)pElem).ConeDiameter(pElem.m_fDistance) * 0.5f;

                const float offsetFactor = 1.025f;
                dDiameter *= offsetFactor;


            }

        }

        /// <summary>
        /// Returns the largest outside diameter plus a tenth of it; for example, a largest diameter
        /// of 60 gives 66. An empty list gives 0.
        /// </summary>
        private float ComputeLeaderLineEndPoint()
        {
            //If node info does not exist - the it is a seperate section of elements
            if (m_pElementList == null)
                m_pElementList = GetElementList();

            float dMaxDiameter = 0.0f;
            int i = 0;

            for (; i < m_pElementList.Count; i++)
            {
                Element pElem = (Element)m_pElementList[i];
                float dDiameter = pElem.GetOutsideDiameter(0.0f);
                
                if (dDiameter > dMaxDiameter)
                    dMaxDiameter = dDiameter;
            }

            float dSpacer = dMaxDiameter / 10.0f;
            float dNewStartPoint = dMaxDiameter + dSpacer;

            return dNewStartPoint;
        }

        private List<Element> GetElementList()
        {
            return m_lstElement;
        }

        /// <summary>
        /// Create 3d Model for the passed PV Elite file
        /// </summary>
        /// <param name="pDoc"></param>
        public void SetElementList(CInput pDoc)
        {
            // Only references are copied from the input. BuildModel and DrawHeightScale read all
            // four, so this call must come first.
            m_pElementList = pDoc.GetElementList();
            m_pDesignData = pDoc.GetDesignData();
            m_pUnit = pDoc.GetUnit();
            m_pUnitLabel = pDoc.GetUnitLabel();
        }

        public AssemblyDocument GetAssemblyDocument()
        {
            // Null until BuildModel has created the assembly.
            return m_modelDoc;
        }

        /// <summary>
        /// Builds the model of the active input: each element into a part of its own, saved with
        /// its details in the per-type folders under the temp folder, then the assembly of all
        /// the parts with one representation per type. SetElementList must have run first. The
        /// run is logged beside the input file and its progress shown in the loading dialog.
        /// </summary>
        public void BuildModel()
        {
            // Every later host call in the build goes through this application object.
            ThisApplication = IGlobalRenderer.GetApplication();

            // The log is created and started under the input file name before any work, and it is
            // finished only at the end of a build that succeeds.
            LogHandler logHandler = m_activeInput.GetLogHandler();
            logHandler.CreateLogFile();
            logHandler.StartLog(m_activeInput.m_strFilename);

            // The temp folder is emptied here, once; each part type is saved into a folder of
            // its own, named after the type.
            string folderPath = IGlobalRenderer.GetTempFolderPath(m_activeInput.m_strFilename);
            // Every resource whose key starts with Element or Detail gives a folder named by its
            // value. CreateDirectory leaves existing folders alone, and representation generation
            // later makes one representation for each folder, whether or not it holds parts.
            foreach (System.Collections.DictionaryEntry entry in Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true))
            {
                string key = (string)entry.Key;
                if (key.StartsWith("Element") || key.StartsWith("Detail"))
                    Directory.CreateDirectory(folderPath + "\\" + entry.Value);
            }

            // Element end points are cumulative lengths in inches, along Y for a vertical vessel
            // and along X for a horizontal one.
            m_fDatumDistance = m_pDesignData.m_fDatumDistance;
            // Example: element distances 10 and 5 give end points 120 and 180.
            float fEndPoint = 0.0f;
            for (int i = 0; i < m_pElementList.Count; i++)
            {
                fEndPoint += m_pElementList[i].m_fDistance * 12.0f;
                m_fElementEndPointsX[i] = fEndPoint;
                m_fElementEndPointsY[i] = fEndPoint;
            }
            // Must follow the loop above, because DrawHeightScale reads the end-point arrays.
            DrawHeightScale(m_activeInput);

            m_ProgressDialog = new PV_Elite.Loading();
            m_ProgressDialog.Show();

            // center is passed by ref, so any change a Draw3D call makes to it carries over to the
            // next element.
            Point center = ThisApplication.TransientGeometry.CreatePoint(0, 0, 0);
            for (int i = 0; i < m_pElementList.Count; i++)
            {
                Element elem = m_pElementList[i];
                // Integer percent; element 3 of 8 shows 100*3/8 = 37, and sump heads advance the
                // bar as well.
                UpdateProgress(100 * i / m_pElementList.Count, elem.m_strDesc);

                // A sump head is drawn by the nozzle it belongs to.
                if (elem.IsSumpHead())
                    continue;

                // Parts are created hidden (last argument false), while the assembly below is
                // created visible.
                PartDocument oPartDoc = (PartDocument)ThisApplication.Documents.Add(DocumentTypeEnum.kPartDocumentObject,
                    ThisApplication.FileManager.GetTemplateFile(DocumentTypeEnum.kPartDocumentObject, SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                        DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), false);
                string component = null;
                // The type codes 1 to 8 pick the drawing class; every case except the cylinder
                // casts the element, and that cast throws InvalidCastException if the code and the
                // class disagree. Any other code leaves component null.
                switch (elem.m_nType)
                {
                    case 1:
                        new ICylinder().Draw3D(ref center, oPartDoc, m_activeInput, elem);
                        component = Resources.ElementCylinder;
                        break;
                    case 2:
                        new IEllipse().Draw3D(ref center, oPartDoc, m_activeInput, (CEllipse)elem);
                        component = Resources.ElementEllipse;
                        break;
                    case 3:
                        new IToriSphere().Draw3D(ref center, oPartDoc, m_activeInput, (CToriSphere)elem);
                        component = Resources.ElementTorisphere;
                        break;
                    case 4:
                        new ISphere().Draw3D(ref center, oPartDoc, m_activeInput, (CSphere)elem);
                        component = Resources.ElementSphere;
                        break;
                    case 5:
                        new ICone().Draw3D(ref center, oPartDoc, m_activeInput, (CCone)elem);
                        component = Resources.ElementCone;
                        break;
                    case 6:
                        new IWeldFlat().Draw3D(ref center, oPartDoc, m_activeInput, (CWeldFlat)elem);
                        component = Resources.ElementWeldedFlat;
                        break;
                    case 7:
                        new IBodyFlange().Draw3D(ref center, oPartDoc, m_activeInput, (CBodyFlange)elem);
                        component = Resources.ElementBodyFlange;
                        break;
                    case 8:
                        new ISkirt().Draw3D(ref center, oPartDoc, m_activeInput, (CSkirt)elem);
                        component = Resources.ElementSkirt;
                        break;
                }
                SavePartDocument(ref oPartDoc, elem.GetProperties(), folderPath, component);
                // geomIndex is raised only after the save, so each part's name uses the value
                // current when it was saved.
                geomIndex++;
            }

            UpdateProgress(100, Resources.PVELiteDataImport);
            m_modelDoc = (AssemblyDocument)ThisApplication.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject,
                ThisApplication.FileManager.GetTemplateFile(DocumentTypeEnum.kAssemblyDocumentObject, SystemOfMeasureEnum.kDefaultSystemOfMeasure,
                    DraftingStandardEnum.kDefault_DraftingStandard, Missing.Value), true);
            // Reads the type folders filled by SavePartDocument, so it must come after the part
            // loop.
            OnGenerateLODRepresentaion(folderPath, m_modelDoc);
            // The vessel summary report sits beside the input file, under its name.
            IGlobalRenderer.UpdateAssemblyiPropertes(System.IO.Path.ChangeExtension(m_activeInput.m_strFilename, ".sum"), m_modelDoc);

            // These are application-level events that are not tied to m_modelDoc; each call of
            // BuildModel attaches the handlers again.
            mRepresentationEventsObj = ThisApplication.RepresentationEvents;
            mRepresentationEventsObj.OnActivateLevelOfDetailRepresentation += OnActivateLevelOfDetailRepresentation;
            m_modelDoc.DocumentEvents.OnClose += OnAssemblyClose;
            mEventsObj = ThisApplication.CommandManager.UserInputEvents;
            mEventsObj.OnSelect += OnSelect;

            // If any step above throws, the dialog stays open and the log is not finished.
            m_ProgressDialog.Close();
            logHandler.FinishLog();

            OnUpdateElementVisibiltyForm();
        }

        public void SavePartDocument(ref PartDocument oPartDoc, System.Collections.Generic.Dictionary<string, string> properties,
            string folderPath,string component)
        {
            // SavePartDocument expects a part that is still open; it saves it under the type
            // folder, records it for selection lookup, and then closes it.
            oPartDoc.SetThumbnailSaveOption(ThumbnailSaveOptionEnum.kActiveWindow, "");
            
            //Update the properties
            IGlobalRenderer.UpdateiPropertes(properties, oPartDoc);

            //Save the part file
            oPartDoc.DisplayName = component + geomIndex;
            // Example: with geomIndex 4 the part is saved as folderPath\<type>\<type>4.ipt, where
            // <type> is the resource value passed in.
            string path = folderPath + "\\" + component + "\\" + oPartDoc.DisplayName + ".ipt";

            oPartDoc.SaveAs(path, true);

            //Link the component names in Occurrence to a dictionary
            KeyValuePair<string, string> occurrenceComponentTuple = new KeyValuePair<string, string>(component, oPartDoc.DisplayName);
            (m_activeInput.GetOccurrenceDictionary()).Add(occurrenceComponentTuple);

            //Close the part document
            oPartDoc.Close(true);
        }

        public void UpdateProgress(decimal progress, string progessText)
        {
            // m_ProgressDialog exists only once BuildModel has created it; calling this earlier
            // throws NullReferenceException.
            m_ProgressDialog.SetProgress(progress, progessText);
            m_ProgressDialog.Update();
        }

        private void OnAssemblyClose(Inventor.EventTimingEnum eventTimingEnum,NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            // When the assembly closes, the colour settings form for this model is closed too; the
            // event is reported as not handled, so the close goes ahead.
            PVEColorSetting colorDefaultForm = PVEColorSetting.GetInstance(this);

            colorDefaultForm.CloseForm();

            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        public void OpenLogFile(string fileName)
        {
            // Nothing happens when the file is absent; otherwise Process.Start opens it.
            if (System.IO.File.Exists(fileName))
                System.Diagnostics.Process.Start(fileName);

        }
   
    }
}
