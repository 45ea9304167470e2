/*
 * Models one segment of a vessel element list. Each segment holds its geometry, its design
 * conditions, its material and its attachments. Each instance keeps typed lists of attached items
 * and single references to jacket, insulation, leg and lug objects. Callers set the start and end
 * coordinates along the vessel before the jacket lookup runs. GetJacketProperties and
 * GetElementNumberEx walk the shared element list from CInput, matching segments by their
 * from-node, so the from-node serves as the key that identifies a segment.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;

namespace GalveVio
{
    /// <summary>
    /// Base segment type; the head lookups, sump checks and hillside length are virtual and return
    /// false or zero here until a derived type replaces them.
    /// </summary>
    public class Element
    {
        /// <summary>Element type codes (record field 2) under the names the readers use.</summary>
        public static class elementType
        {
            public const int Shell = 1;
            public const int Elliptical = 2;
            public const int EndCap = 3;
            public const int Cone = 5;
            public const int ConicalSection = 5;
        }

        /// <summary>
        /// Product type codes; only the cylinder code exists here.
        /// </summary>
        public static class ProductType
        {
            public const int T_CYLINDER = 1;
        }

        /// <summary>Cone parents of a detail; a top cone is not a type of its own in the file.</summary>
        public static class ClassTypes
        {
            public const int iCconeClass = 5;
            public const int iCconeTopClass = -5;
        }

        public Element()
        {
        }
        /// <summary>
        /// Copies every argument into its matching field and creates empty attachment lists. The
        /// cCWEData array is stored as the caller's own reference, so later writes through either
        /// name affect both. m_details gets the two nozzle lists by reference, so nozzles added to
        /// m_lstNozzle or m_lstBSNozzle show up there as well. The saddle, ring, tray, clip and
        /// platform lists are not in m_details.
        /// </summary>
        public Element(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter, float fDistance,
            float fFinishedThkness, float fCorrosionAllowance, float fWindLoadDiameter, float fLongSeamEfficiency, float fCircSeamEfficiency,
            float fInternalPressure, float fTempForInPressure, float fExternalPressure, float fTempForExPressure,
            CMat mat, CBSMat bsMat, bool bOD, string strDesc, bool bFatigue, bool bPWHT,bool bPreHeated, int nLongEffSel, int nCircEffSel,
            float fExternalCA, float fNominalThkness, ref string[] cCWEData, float fVortex_Sif)
        {
            this.m_nType = nType;
            this.m_nFromNode = nFromNode;
            this.m_nToNode = nToNode;
            this.m_nOrientation = nOrientation;
            this.m_fInsideDiameter = fInsideDiameter;
            this.m_fDistance = fDistance;
            this.m_fFinishedThkness = fFinishedThkness;
            this.m_fCorrosionAllowance = fCorrosionAllowance;
            this.m_fWindLoadDiameter = fWindLoadDiameter;
            this.m_fLongSeamEfficiency = fLongSeamEfficiency;
            this.m_fCircSeamEfficiency = fCircSeamEfficiency;
            this.m_fInternalPressure = fInternalPressure;
            this.m_fTempForInPressure = fTempForInPressure;
            this.m_fExternalPressure = fExternalPressure;
            this.m_fTempForExPressure = fTempForExPressure;
            this.m_bOD = bOD;
            this.m_strDesc = strDesc;
            this.m_bFatigue = bFatigue;
            this.m_bIsPostWeldHeatTreated = bPWHT;
            this.m_bPreHeated = bPreHeated;
            this.m_nLongEffSel = nLongEffSel;
            this.m_nCircEffSel = nCircEffSel;
            this.m_fExternalCA = fExternalCA;
            this.m_fNominalThkness = fNominalThkness;
            this.m_cCWEData = new string[96];
            this.m_cCWEData = cCWEData;
            this.m_fVortex_Sif = fVortex_Sif;
            this.m_mat = mat;
            this.m_bsMat = bsMat;
            this.m_lstNozzle = new List<object>();
            this.m_details = new List<List<object>>();
            this.m_lstBSNozzle = new List<object>();
            this.m_lstSaddle = new List<object>();
            m_lstRing = new List<object>();
            this.m_lstTray = new List<object>();
            this.m_lstClip = new List<object>();
            this.m_lstPlatform = new List<object>();
            this.m_details.Add(m_lstNozzle);
            this.m_details.Add(m_lstBSNozzle);
            this.propertyDictionary = new Dictionary<string, string>();

        }

        ~Element()
        {
        }

        private Dictionary<string, string> propertyDictionary;

        public long type()
        {
            return m_nType;
        }

        /// <summary>
        /// When m_bOD is set, m_fInsideDiameter already holds the outside diameter and is returned
        /// unchanged. Otherwise twice the finished thickness is added; for example, 48 with a
        /// thickness of 0.5 gives 49.
        /// </summary>
        public virtual float GetOutsideDiameter(float distFromEnd = 0.0f)
        {
            if (m_bOD)
            {
                return m_fInsideDiameter;
            }
            else
            {
                return m_fInsideDiameter + (2f * m_fFinishedThkness);
            }
        }

        /// <summary>
        /// Mirror of GetOutsideDiameter: when m_bOD is set, twice the finished thickness is
        /// subtracted (48 with 0.5 gives 47); otherwise the stored value is returned.
        /// </summary>
        public virtual float GetInsideDiameter(float distFromEnd = 0.0f)
        {
            if (m_bOD)
            {
                return m_fInsideDiameter - (2f * m_fFinishedThkness);
            }
            else
            {
                return m_fInsideDiameter;
            }
        }
        /// <summary>
        /// Returns inside diameter divided by twice the head depth; for example, 60 and 15 give
        /// 2.0. A zero depth produces float infinity rather than an exception.
        /// </summary>
        public double CalculateTorisphereHeadFactor(float fTCR, float fTKR, float fHeadDepth, float fInsideDiameter)
        {
            double h = fInsideDiameter / (2 * fHeadDepth);

            return h;

        }

        /// <summary>
        /// The design code chooses the list: values below 2 read m_lstNozzle, all other values read
        /// m_lstBSNozzle. Only nozzles flagged as nozzle-on-nozzle whose parent name matches
        /// pParentNozzle's detail ID, ignoring case, are appended. pChildList is never cleared, so
        /// results from repeated calls pile up.
        /// </summary>
        public void FindChildNozzle(CNozzleBase pParentNozzle, CInput active_inp, ref List<object> pChildList)
        {
            List<object> lstNozzles = null;

            if (active_inp.m_nDesignCode < 2)
                lstNozzles = m_lstNozzle;
            else
                lstNozzles = m_lstBSNozzle;

            if (lstNozzles != null)
            {
                for (int i = 0; i < lstNozzles.Count; i++)
                {
                    // Items are stored as object, so each one is cast through dynamic before its
                    // fields are read.
                    CNozzleBase pNozzle = (dynamic)lstNozzles[i];
                    if (pNozzle != null)
                    {
                        if (pNozzle.m_bNozzleOnNozzle)
                        {
                            if (String.Equals(pNozzle.m_strParentNozzle, pParentNozzle.m_strDetailID, StringComparison.CurrentCultureIgnoreCase))
                                pChildList.Add(pNozzle);
                        }
                    }
                }
            }
        }

        public List<Object> GetNozzleList()
        {
            return m_lstNozzle;
        }
        public List<Object> GetBSNozzleList()
        {
            return m_lstBSNozzle;
        }
        public List<Object> GetSaddleList()
        {
            return m_lstSaddle;
        }
        public List<Object> GetPlatformList()
        {
            return m_lstPlatform;
        }

        public List<Object> GetRingList()
        {
            return m_lstRing;
        }

        public  List<Object> GetTrayList()
        {
            return m_lstTray;
        }

        public List<Object> GetClipList()
        {
            return m_lstClip;
        }

        public virtual bool IsSumpHead(string strNozzleID)
        {
            return false;
        }

        public virtual bool IsSumpHead()
        {
            return false;
        }

        public virtual bool IsHead()
        {
            return false;
        }

        /// <summary>
        /// Tests the element passed in, not this instance; cone, ellipsoidal and torispherical
        /// types count as curved.
        /// </summary>
        public bool IsCurvedHead(Element pElement)
        {
            if (pElement.type() == (int)ELEM_TYPE.ELEM_CONE ||
               pElement.type() == (int)ELEM_TYPE.ELEM_ELLIPSOIDAL_HEAD ||
               pElement.type() == (int)ELEM_TYPE.ELEM_TORISPHERICAL_HEAD)
                return true;
            else
                return false;

        }
        
        public virtual double ComputeExtraHillsideLength(double offset, double outerRadius, ref double height, double fDfrom)
        {
            return 0.0;
        }

        public virtual float GetDistanceFromTangent(float fDistance)
        {
            return 0.0f;
        }

        public virtual float GetHeadDepth()
        {
            return 0.0f;
        }

        public Dictionary<string, string> GetProperties()
        {
            return propertyDictionary;
        }

        /// <summary>
        /// Returns the 1-based position of the first element in the input's list whose from-node
        /// equals pElementIn's. For example, a match at index 2 returns 3. It returns -1 when
        /// active_inp is null or when nothing matches.
        /// </summary>
        public int GetElementNumberEx(CInput active_inp, ref Element pElementIn)
        {
            if (active_inp == null)
            {
                return -1;
            }

            int eleNumber = 0;
            List<Element> vElements = active_inp.GetElementList();

            for (int i = 0; i < vElements.Count; i++)
            {
                eleNumber++;

                Element pElement = vElements[i];

                if (pElement.m_nFromNode == pElementIn.m_nFromNode)
                {
                    return eleNumber;
                }
            }

            return -1;
        }
        public void SetStartCoordinate(float fStartDistance)
        {
            m_fStartPosition = fStartDistance;
        }
        public void SetEndCoordinate(float fEndDistance)
        {
            m_fEndPosition = fEndDistance;
        }

        /// <summary>
        /// Private, but GetJacketProperties calls it on other Element instances, which C# allows
        /// within the same class.
        /// </summary>
        private float GetStartCoordinate()
        {
            return m_fStartPosition;
        }
        private float GetEndCoordinate()
        {
            return m_fEndPosition;
        }
        /// <summary>
        /// True for both the tall vertical and the short vertical orientation codes.
        /// </summary>
        public bool IsVertical()
        {
            if ((this.m_nOrientation == (int)ORIENTATION.TallVertical) || (this.m_nOrientation == (int)ORIENTATION.ShortVertical))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public void SetInsulation(CInsulation pInsulation)
        {
            this.m_pInsulation = pInsulation;
        }
        public void SetLining(CLining pLining)
        {
            this.m_pLining = pLining;
        }

        public void SetLiftingLug(CLiftingLug pLiftingLug)
        {
            this.m_pLiftingLug = pLiftingLug;
        }
        public void SetHalfPipeJacket(CHalfPipeJacket pHalfPipeJacket)
        {
            this.m_pHalfPipeJacket = pHalfPipeJacket;
        }
        public CHalfPipeJacket GetHalfPipeJacket()
        {
            return this.m_pHalfPipeJacket;
        }
        public void SetLeg(CLeg pLeg)
        {
            this.m_pLeg = pLeg;
        }
        public void SetLug(CLug pLug)
        {
            this.m_pLug = pLug;
        }
        public CLeg GetLeg()
        {
            return this.m_pLeg;
        }
        public CLug GetLug()
        {
            return this.m_pLug;
        }
        public CLiftingLug GetLiftingLug()
        {
            return this.m_pLiftingLug;
        }
        public void SetAppendix9Jacket(CAppendix_9_Jacket pAppendix9Jacket)
        {
            this.m_pAppendix9Jacket = pAppendix9Jacket;
        }
        public CAppendix_9_Jacket GetAppendix9Jacket()
        {
            return this.m_pAppendix9Jacket;
        }
        public void SetAppendix9HeadJacket(CAppendix_9_Jacket pAppendix9Jacket)
        {
            this.m_pAppendix9HeadJacket = pAppendix9Jacket;
        }
        public CAppendix_9_Jacket GetAppendix9HeadJacket()
        {
            return this.m_pAppendix9HeadJacket;
        }
        /// <summary>
        /// Returns true when the nozzle position falls under an Appendix 9 jacket. It reports the
        /// jacket's inside radius and the element that carries the jacket. The element's own jacket
        /// is checked first, in local distances, and the search then moves to every pipe element in
        /// global coordinates.
        /// </summary>
        public bool GetJacketProperties(ref float fInsideRadius, float fNozzleDistance,
            ref Element pJacketElement, CInput pDoc)
        {
            // pJacketElement is reset first, so a false result leaves it null unless a jacketed
            // pipe was met during the loop.
            pJacketElement = null;
            m_pAppendix9Jacket = this.GetAppendix9Jacket();
            float start, end;
            if (m_pAppendix9Jacket != null)
            {
                start = m_pAppendix9Jacket.m_fDistance;
                // The jacket length is divided by 12 before being added to its start distance. The
                // same conversion is applied in the loop below.
                end = start + m_pAppendix9Jacket.m_fLengthAlongShell / 12.0f;
                // The radius is written as soon as this element has a jacket, even when the nozzle
                // then falls outside the range and the search goes on.
                fInsideRadius = 0.5f * m_pAppendix9Jacket.m_fInsideDiameter;

                if (fNozzleDistance >= start && fNozzleDistance < end)
                {
                    fInsideRadius = 0.5f * m_pAppendix9Jacket.m_fInsideDiameter;
                    pJacketElement = this;
                    return true;
                }
            }
            List<Element> vElements = pDoc.GetElementList();
            float startDistance = 0.0f,endDistance=0.0f,fInsideDia=0.0f;
            float fNozzleWithPipeDistance = 0.0f;
            // This element's stored jacket range is cleared so that a stale range cannot survive a
            // call that returns false.
            m_fJacketStartDistance = 0.0f;
            m_fJacketEndDistance = 0.0f;
            for (int i=0; i<vElements.Count;i++)
            {
                Element element = vElements[i];
                if (element.m_nFromNode == m_nFromNode)
                {
                    // The nozzle's global position is only known once the loop reaches the element
                    // sharing this from-node. Pipes listed earlier are tested with a position of
                    // 0.
                    fNozzleWithPipeDistance = element.GetStartCoordinate() + fNozzleDistance;
                }
                if (element.type() == (int)ELEM_TYPE.ELEM_PIPE)
                {
                    if (element.m_pAppendix9Jacket != null)
                    {
                        // startDistance, endDistance and fInsideDia keep the values of the last
                        // jacketed pipe. A pipe without a jacket is therefore tested against that
                        // earlier range. For example, a pipe starting at 10 with a jacket at 2 and
                        // a length of 24 gives a range from 12.001 to 14.001, and a nozzle at 13
                        // falls inside it.
                        startDistance = element.GetStartCoordinate() + element.m_pAppendix9Jacket.m_fDistance + 0.001f;

                        endDistance = startDistance + element.m_pAppendix9Jacket.m_fLengthAlongShell / 12.0f;
                        fInsideDia = element.m_pAppendix9Jacket.m_fInsideDiameter;
                        pJacketElement = element;
                    }
                    if (fNozzleWithPipeDistance > startDistance && fNozzleWithPipeDistance < endDistance)
                    {
                        // A range with an inside diameter of 0.01 or less is not accepted, so no
                        // radius is returned from it.
                        if (fInsideDia > 0.01f)
                        {
                            fInsideRadius = 0.5f * fInsideDia;
                            m_fJacketStartDistance = startDistance;
                            m_fJacketEndDistance = endDistance;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only checks whether a head jacket is set; the nozzle distance is not compared. On a
        /// false result fInsideRadius and pJacketElement are left as the caller passed them.
        /// </summary>
        public bool GetJacketHeadProperties(ref float fInsideRadius, float fNozzleDistance, ref Element pJacketElement)
        {
            m_pAppendix9HeadJacket = this.GetAppendix9HeadJacket();

            if (m_pAppendix9HeadJacket != null)
            {
                fInsideRadius = 0.5f * m_pAppendix9HeadJacket.m_fInsideDiameter;
                pJacketElement = this;
                return true;
            }
            return false;
        }

        public int m_nType;
        public int m_nFromNode;
        public int m_nToNode;
        public int m_nOrientation;
        public float m_fInsideDiameter;
        public float m_fDistance;
        public float m_fFinishedThkness;
        public float m_fCorrosionAllowance;
        public float m_fWindLoadDiameter;
        public float m_fLongSeamEfficiency;
        public float m_fCircSeamEfficiency;
        public float m_fInternalPressure;
        public float m_fTempForInPressure;
        public float m_fExternalPressure;
        public float m_fTempForExPressure;
        /// <summary>
        /// When true, m_fInsideDiameter holds an outside diameter; both diameter getters rely on
        /// this flag.
        /// </summary>
        public bool m_bOD;
        public string m_strDesc;
        public bool m_bFatigue;
        public bool m_bIsPostWeldHeatTreated;
        public bool m_bPreHeated;
        public int m_nLongEffSel;
        public int m_nCircEffSel;
        public float m_fExternalCA;
        public float m_fNominalThkness;
        public string[] m_cCWEData;
        public float m_fVortex_Sif;
        public CMat m_mat;
        public CBSMat m_bsMat;
        public List<Object> m_lstRing;
        public List<Object> m_lstNozzle;
        /// <summary>
        /// Holds only the standard and BS nozzle lists, as the same objects that the two nozzle
        /// fields point to.
        /// </summary>
        public List<List<object>> m_details;
        public List<Object> m_lstBSNozzle;
        public List<Object> m_lstSaddle;
        public List<Object> m_lstTray;
        public List<Object> m_lstClip;
        public List<Object> m_lstPlatform;
        public bool m_bReverseTorus;
        /// <summary>
        /// Global start and end positions along the vessel, filled by SetStartCoordinate and
        /// SetEndCoordinate and read by the jacket search.
        /// </summary>
        public float m_fStartPosition;
        public float m_fEndPosition;
        public CInsulation m_pInsulation;
        public CLining m_pLining;
        public CLiftingLug m_pLiftingLug;
        public CHalfPipeJacket m_pHalfPipeJacket;
        public CLeg m_pLeg;
        public CLug m_pLug;
        public CAppendix_9_Jacket m_pAppendix9Jacket;
        public CAppendix_9_Jacket m_pAppendix9HeadJacket;
        /// <summary>
        /// Jacket range found by the last successful pipe search of GetJacketProperties; it is
        /// reset to zero at the start of each call.
        /// </summary>
        public float m_fJacketStartDistance;
        public float m_fJacketEndDistance;
    }

}
