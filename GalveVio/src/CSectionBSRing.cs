/*
 * Describes a ring given by section data with a CBSMat material, as a CRing at a node and
 * distance. The constructor stores every argument and passes 0 as CRing's fourth argument.
 * UpdateiProperties first runs the CRing version. It then adds a fixed ring-type entry and this
 * ring's scaled dimensions to the dictionary from GetProperties. Material name and density are
 * added only when a named material is present.
 */
using System;
using System.Collections.Generic;

namespace GalveVio
{
    public class CSectionBSRing : CRing
    {
        #region Attributes

        public float m_fWidth;
        /// <summary>
        /// May be null; UpdateiProperties then leaves out the material entries.
        /// </summary>
        public CBSMat m_bsMat; // BSMaterial
        public float m_fIc;
        public float m_fRadius;
        /// <summary>
        /// Scaled by unit.m_fArea when displayed.
        /// </summary>
        public float m_fArea;
        public float m_fThkness;
        public float m_fWebArea;
        public float m_fInertia;
        public float m_fWebInertia;
        public float m_fXs1;
        public float m_fXs2;
        public float m_fXf;

        public float m_fRingHeight;
        public float m_fRingInertia;
        public float m_fRingArea;
        /// <summary>
        /// Displayed with the diameter factor and label rather than the length ones.
        /// </summary>
        public float m_fRingDistance;
        public String m_strSectionID;
        /// <summary>
        /// Also displayed with the diameter factor and label.
        /// </summary>
        public float m_fDimLc;
        public int m_nRingDatabase;
        /// <summary>
        /// Holds the caller's array itself after construction.
        /// </summary>
        public String[] m_cCWEData;

        #endregion
        #region Constructor and Destructor

        /// <summary>
        /// Stores each argument unchanged, with no checks. Fields such as m_fIc, m_fRadius,
        /// m_fInertia and the X values are kept but not displayed.
        /// </summary>
        public CSectionBSRing(int nFromNode, String strDetailID, float fDistance, float fWidth,
                        CBSMat bsMat, float fIc, float fRadius, float fArea, float fThkness,
                        float fWebArea, float fInertia, float fWebInertia, float fXs1, float fXs2, float fXf,
                        float fRingHeight, float fRingInertia,
                        float fRingArea, float fRingDistance, String strSectionID,
                        float fDimLc, int nRingDatabase, String[] cCWEData)
            : base(nFromNode, strDetailID, fDistance, 0.0f)
        {

            m_cCWEData = new string[(int)CUtilityClassDefine.CWE_INFO.CWEDataSize];// Total number of CWEDATA is 48
            // The caller's array is what the field keeps, so this ring and the caller share the
            // same entries.
            m_cCWEData = cCWEData;
            m_fWidth = fWidth;
            m_bsMat = bsMat;
            m_fIc = fIc;
            m_fRadius = fRadius;
            m_fArea = fArea;
            m_fThkness = fThkness;
            m_fWebArea = fWebArea;
            m_fInertia = fInertia;
            m_fWebInertia = fWebInertia;
            m_fXs1 = fXs1;
            m_fXs2 = fXs2;
            m_fXf = fXf;
            m_fRingHeight = fRingHeight;
            m_fRingInertia = fRingInertia;
            m_fRingArea = fRingArea;
            m_fRingDistance = fRingDistance;
            m_strSectionID = strSectionID;
            m_fDimLc = fDimLc;
            m_nRingDatabase = nRingDatabase;
        }
        #endregion
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            // The base entries go in first; Dictionary.Add throws on a duplicate key, so none of
            // the keys added below may already have been added by the base.
            base.UpdateiProperties(unit, unitLabel);

            Dictionary<String, String> propertyList = GetProperties();

            // The key and value are fixed English text, not taken from resources.
            propertyList.Add("Ring Type", "Section BS Ring");

            propertyList.Add(Properties.Resources.ElementDescription, m_strDetailID);
            propertyList.Add(Properties.Resources.FromNode, m_nFromNode.ToString());

            String sValue = (m_fWidth * unit.m_fThkness).ToString();
            String sKey = global::GalveVio.Properties.Resources.SectionBSRingWidth + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");

            sValue = (m_fArea * unit.m_fArea).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionBSRingArea + " " + unitLabel.m_strArea;
            propertyList.Add(sKey, sValue ?? "");

            sValue = (m_fThkness * unit.m_fThkness).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionBSRingThckness + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");

            sValue = (m_fWebArea * unit.m_fArea).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionBSRingWebArea + " " + unitLabel.m_strArea;
            propertyList.Add(sKey, sValue ?? "");

            // Ring height uses the thickness factor.
            sValue = (m_fRingHeight * unit.m_fThkness).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionBSRingHeight + " " + unitLabel.m_strThkness;
            propertyList.Add(sKey, sValue ?? "");

            sValue = (m_fRingDistance * unit.m_fDiameter).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionBSRingDistance + " " + unitLabel.m_strDiameter;
            propertyList.Add(sKey, sValue ?? "");

            // A null section ID is added as an empty string.
            sValue = (m_strSectionID);
            sKey = global::GalveVio.Properties.Resources.SectionBSRingSectionId;
            propertyList.Add(sKey, sValue ?? "");

            sValue = (m_fDimLc * unit.m_fDiameter).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionBSRingDimLC + " " + unitLabel.m_strDiameter;
            propertyList.Add(sKey, sValue ?? "");

            // The database selector is shown as its raw integer.
            sValue = (m_nRingDatabase).ToString();
            sKey = global::GalveVio.Properties.Resources.SectionBSRingDatabase;
            propertyList.Add(sKey, sValue ?? "");

            // Material entries need a non-null m_bsMat whose name differs from the empty string;
            // m_strName itself must not be null, since CompareTo is called on it.
            if (m_bsMat != null && m_bsMat.m_strName.CompareTo("") != 0)
            {
                sValue = (m_bsMat.m_strName);
                sKey = global::GalveVio.Properties.Resources.MaterialName;
                propertyList.Add(sKey, sValue ?? "");

                // Density is shown without any unit factor.
                sValue = (m_bsMat.m_fDensity).ToString();
                sKey = global::GalveVio.Properties.Resources.MaterialDensity;
                propertyList.Add(sKey, sValue ?? "");
            }
        }
    }
}
