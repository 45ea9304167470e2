/*
 * Describes a ring given by section properties (inertia, area, distance and section ID) with a
 * CMat material, plus weld, location, attachment and flange and web dimension data, as a CRing at
 * a node and distance. The constructor stores each argument as given and passes 0 as CRing's
 * fourth argument. UpdateiProperties runs the CRing version first. It then adds a fixed ring-type
 * entry, the scaled section values and an ID or OD location label. For design codes numbered below
 * DL_ASME_VIII_Div_2 it also adds the material name and density.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalveVio
{
    public class CSectionRing : CRing
    {
        #region Attributes
        /// <summary>
        /// May be null; UpdateiProperties then skips the material entries.
        /// </summary>
        public CMat m_mat; //!< Material
        public float m_fInertia;
        public float m_fArea;
        public float m_fRingDistance;
        public String m_strSectionID;
        public bool m_bJunctionRing; //!< true-Junction ring or false-Side ring
        public float m_fWeldSize;
        public int m_nRingLocation; //!< 0-ID or 1-OD
        public int m_nRingAttachment; //!< 0-Inside unwetted or 1-Inside wetted or 2-Outside
        public int m_nRingDatabase; //!< 0-> Load from Detail Data or 1-> Load from Section Table save to PVE to PVE.mdb
        public String[] m_cCWEData; //!< CWE Parameters

        public float m_fRingHeight;
        public Boolean m_bUsingSection; //!< If True  : using existing section with section id m_strSectionId
        //!< If False : getting results from new section to be added.
        public float m_fDimA; //!< Dim A - OD of Flange
        public float m_fDimB; //!< Dim B - Thickness of Flange
        public float m_fDimC; //!< Dim C - Stiffener width
        public float m_fDimD; //!< Dim D - Stiffener Outstand
        public float m_fDimE; //!< Dim E - Web Height
        public float m_fDimF; //!< Dim F - Web Thickness
        #endregion
        #region Constructor and Destructor

        /// <summary>
        /// Assigns the fields directly with no checks. cCWEData is kept as the caller's array, not
        /// copied. The junction flag, attachment, section flag and dimensions A to F are stored but
        /// not displayed by UpdateiProperties.
        /// </summary>
        public CSectionRing(int nFromNode, String strDetailID, float fDistance, CMat mat,
            float fInertia, float fArea, float fRingDistance,
            String strSectionID, bool bJunctionRing, float fWeldSize,
            int nRingLocation, int nRingAttachment, int nRingDatabase, float fRingHeight,
            String[] cCWEData, bool bUsingSection,
            float fDimA, float fDimB, float fDimC, float fDimD, float fDimE, float fDimF)
            : base(nFromNode, strDetailID, fDistance, 0.0f)
        {
            m_cCWEData = cCWEData;
            m_mat = mat;
            m_fInertia = fInertia;
            m_fArea = fArea;
            m_fRingDistance = fRingDistance;
            m_strSectionID = strSectionID;
            m_bJunctionRing = bJunctionRing;
            m_fWeldSize = fWeldSize;
            m_nRingLocation = nRingLocation;
            m_nRingAttachment = nRingAttachment;
            m_nRingDatabase = nRingDatabase;
            m_fRingHeight = fRingHeight;
            m_bUsingSection = bUsingSection;
            m_fDimA = fDimA;
            m_fDimB = fDimB;
            m_fDimC = fDimC;
            m_fDimD = fDimD;
            m_fDimE = fDimE;
            m_fDimF = fDimF;
        }
        #endregion
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            // The base entries go in first; the Add calls below throw if the base has already
            // added the same key, except for the location key, which is removed first.
            base.UpdateiProperties(unit, unitLabel);

            Dictionary<String, String> propertyList = GetProperties();

            // The key and value are fixed English text, not taken from resources.
            propertyList.Add("Ring Type", "Section Ring");

            propertyList.Add(Properties.Resources.ElementDescription, m_strDetailID);
            propertyList.Add(Properties.Resources.FromNode, m_nFromNode.ToString());

            // Inertia uses the inertia factor: for example, 3 with unit.m_fInertia = 2 is shown as
            // "6".
            String sValue = (m_fInertia * unit.m_fInertia).ToString();
            String sKey = global::GalveVio.Properties.Resources.SectionRingInertia + " " + unitLabel.m_strInertia;
            propertyList.Add(sKey, sValue ?? "");

            sValue = (m_fArea * unit.m_fArea).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionRingArea + " " + unitLabel.m_strArea;
            propertyList.Add(sKey, sValue ?? "");

            // Ring distance uses the length factor here.
            sValue = (m_fRingDistance * unit.m_fLength).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionRingDistance + " " + unitLabel.m_strLength;
            propertyList.Add(sKey, sValue ?? "");

            sValue = (m_strSectionID);
            sKey = global::GalveVio.Properties.Resources.SectionRingSectionId;
            propertyList.Add(sKey, sValue ?? "");

            // Weld size uses the thickness factor.
            sValue = (m_fWeldSize * unit.m_fThkness).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionRingWeldSize + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");

            string sLocation = "";
            // Only LOCATION.ID is tested, so any other value, including one out of range, is shown
            // as OD.
            if (m_nRingLocation == (int)CUtilityClassDefine.LOCATION.ID)
                sLocation = "ID";
            else
                sLocation = "OD";
            sKey = global::GalveVio.Properties.Resources.SectionRingLocation;
            // Removing the key first lets the Add below succeed even if an entry with this key is
            // already in the dictionary; Remove does nothing when the key is absent.
            propertyList.Remove(sKey);
            propertyList.Add(sKey, sLocation ?? "");

            // The database selector is shown as its raw integer.
            sValue = (m_nRingDatabase).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionRingDatabase;
            propertyList.Add(sKey, sValue ?? "");

            // Ring height uses the length factor, not the thickness factor.
            sValue = (m_fRingHeight * unit.m_fLength).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionRingHeight + " " + unitLabel.m_strLength;
            propertyList.Add(sKey, sValue ?? "");         

            // The material is shown only for design codes whose DL value is below
            // DL_ASME_VIII_Div_2, so the order of the DL enumeration decides which codes qualify.
            if (Global.g_nDesignCode < (int)CUtilityClassDefine.DL.DL_ASME_VIII_Div_2)
            {
                // This also needs a non-null material whose name differs from the empty string; a
                // null m_strName would throw on CompareTo.
                if (m_mat != null && m_mat.m_strName.CompareTo("") != 0)
                {
                    sValue = (m_mat.m_strName);
                    sKey = global::GalveVio.Properties.Resources.MaterialName;
                    propertyList.Add(sKey, sValue ?? "");

                    // Density is shown without any unit factor.
                    sValue = (m_mat.m_fDensity).ToString();
                    sKey = global::GalveVio.Properties.Resources.MaterialDensity;
                    propertyList.Add(sKey, sValue ?? "");
                }
            }
        }      
    }
}
