/*
 * Defines ring details that sit on shell or cone elements. CRing is the base: it registers its
 * valid parent types, works out the sideways offset of a ring on an eccentric cone, and lists
 * orientation and location as properties. CBarBSRing carries section and geometry data with a
 * CBSMat material, and CBarRing carries diameters, thickness, weld size and a CMat material.
 * CBarRing builds on the base property list by adding unit-scaled dimensions and, for design codes
 * below 2, material data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalveVio 
{
    /// <summary>
    /// Both constructors register Shell and Cone as the element types a ring may be placed on.
    /// </summary>
    public class CRing : CDetail
    {
        public float m_fThkness;
        public int m_orientation;
        public int m_nRingLocation;

        public CRing(int nFromNode, string strDetailID, float fDistance, float fThkness = 0.0f)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_validParents.Add(Element.elementType.Shell);
            m_validParents.Add(Element.elementType.Cone);
        }

        public CRing()
        {
            m_validParents.Add(Element.elementType.Shell);
            m_validParents.Add(Element.elementType.Cone);
        }
        ~CRing()
        {
        }

        /// <summary>
        /// Sets X, Y and Z only for a cone parent whose m_chIsConcentric is 'N'. For any other
        /// parent, for a concentric cone, or for a cone shorter than 0.001, the three values are
        /// left as passed in.
        /// </summary>
        public void GetExtraDeltaAdjustment(Element pParent, ref float X, ref float Y, ref float Z)
        {
            if (pParent.type() == Element.elementType.Cone)
            {
                CCone pCone = (CCone)pParent;
                // Sorting the two diameters into major and minor keeps the half-angle non-negative
                // whichever end is larger.
                float major = pCone.m_fInsideDiameter >= pCone.m_fToEndDiameter ? pCone.m_fInsideDiameter : pCone.m_fToEndDiameter;
                float minor = pCone.m_fInsideDiameter >= pCone.m_fToEndDiameter ? pCone.m_fToEndDiameter : pCone.m_fInsideDiameter;
                float length;
                // A cone flagged as a shell measures its length as m_fDistance scaled by 12;
                // otherwise m_fConeLength is used directly.
                if (pCone.m_chIsShell == 'y' || pCone.m_chIsShell == 'Y')
                    length = pCone.m_fDistance * 12;
                else
                    length = pCone.m_fConeLength;
                float x = 0.0f;
                float y = 0.0f;
                float angle;
                float mx = 1;
                float my = 1;
                // Guards the division in the angle below; returns before any output is written.
                if (length <= 0.001f)
                    return;
                // Half-angle from half the diameter difference over the length. For example,
                // diameters 60 and 48 over length 120 give atan(6 / 120), that is atan(0.05).
                angle = (float)Math.Atan(0.5f * (major - minor) / length);
                if (pCone.m_chIsConcentric == 'N')
                {
                    // The X sign flips when the cone widens toward its far end, and the Y sign
                    // flips when it narrows. With equal diameters the angle is 0, so both offsets
                    // come out 0.
                    if (pCone.m_fToEndDiameter > pCone.m_fInsideDiameter)
                    {
                        mx = -1;
                    }

                    if (pCone.m_fToEndDiameter < pCone.m_fInsideDiameter)
                    {
                        my = -1;
                    }

                    // Orientation 1 to 4 picks the axis and direction of the offset, the ring's
                    // distance scaled by 12 times tan(angle). For example, with the cone above, a
                    // ring at distance 2 and orientation 2 gives x = 24 × 0.05 = 1.2. Any other
                    // orientation leaves x and y at 0.
                    switch (pCone.m_nOrientation)
                    {
                        case 1:
                            x = -m_fDistance * 12.0f * (float)Math.Tan(angle);
                            break;
                        case 2:
                            x = m_fDistance * 12.0f * (float)Math.Tan(angle);
                            break;
                        case 3:
                            y = -m_fDistance * 12 * (float)Math.Tan(angle);
                            break;
                        case 4:
                            y = m_fDistance * 12 * (float)Math.Tan(angle);
                            break;
                    }
                    X = mx * x;
                    Y = my * y;
                    Z = 0;
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws if a key is already present, so this must run on a property set
        /// that does not yet hold these keys.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            Dictionary<string, string> prop = GetProperties();
            string strValue = m_orientation + "";
            string strItem = Properties.Resources.RingOrientation;
            prop.Add(strItem, strValue ?? "");
            strValue = m_nRingLocation + "";
            strItem = Properties.Resources.RingLocation;
            prop.Add(strItem, strValue ?? "");
        }
    }

    /// <summary>
    /// Bar ring used with CBSMat materials; it holds precomputed section values such as areas,
    /// inertias and centroid distances alongside the ring geometry.
    /// </summary>
    public class CBarBSRing : CRing
    {
        public float m_fWidth;
        public CBSMat m_bsMat;
        public float m_fIc;
        public float m_fRadius;
        public float m_fArea;
        public float m_fWebArea;
        public float m_fInertia;
        public float m_fWebInertia;
        public float m_fXs1;
        public float m_fXs2;
        public float m_fXf;
        public float m_fXw;
        public float m_fRingInertia;
        public float m_fRingArea;
        public float m_fRingDistance;
        public string m_strSectionID;
        public float m_fDimLc;
        public float m_fInsideDiameter;
        public float m_fRingThkness;
        public float m_fOutsideDiameter;
        public string[] m_cCWEData;

        public CBarBSRing(int nFromNode, string strDetailID, float fDistance, float fWidth, CBSMat bsMat, float fIc,
            float fRadius, float fArea, float fThkness, float fWebArea, float fInertia, float fWebInertia, float fXs1,
            float fXs2, float fXf, float fXw, float fInsideDiameter, float fRingThkness,
            float fOutsideDiameter, float fDimLc, string[] cCWEData)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_cCWEData = new string[48];
            m_fThkness = fRingThkness;
            m_fWidth = fWidth;
            m_bsMat = bsMat;
            m_fIc = fIc;
            m_fRadius = fRadius;
            m_fArea = fArea;
            m_fWebArea = fWebArea;
            m_fInertia = fInertia;
            m_fWebInertia = fWebInertia;
            m_fXs1 = fXs1;
            m_fXs2 = fXs2;
            m_fXf = fXf;
            m_fXw = fXw;
            m_fInsideDiameter = fInsideDiameter;
            m_fRingThkness = fRingThkness;
            m_fOutsideDiameter = fOutsideDiameter;
            m_fDimLc = fDimLc;
        }
        ~CBarBSRing()
        {
        }
    }

    /// <summary>
    /// Bar ring used with CMat materials. Its m_nRingLocation hides the CRing field of the same
    /// name, so code holding the object as a CRing reads the base field, not this one.
    /// </summary>
    public class CBarRing : CRing
    {
        public CMat m_mat;
        public float m_fInsideDiameter;
        public float m_fOutsideDiameter;
        public bool m_bJunctionRing;
        public float m_fWeldSize;
        public int m_nRingLocation;
        public int m_nRingAttachment;
        public string[] m_cCWEData;

        public CBarRing(int nFromNode, string strDetailID, float fDistance, CMat mat, float fInsideDiameter,
            float fThkness, float fOutsideDiameter, bool bJunctionRing, float fWeldSize, int nRingLocation, int nRingAttachment, string[] cCWEData)
            : base(nFromNode, strDetailID, fDistance)
        {
            // Keeps the caller's array reference rather than a copy of it.
            m_cCWEData = cCWEData;
            m_fThkness = fThkness;
            m_mat = mat;
            m_fInsideDiameter = fInsideDiameter;
            m_fOutsideDiameter = fOutsideDiameter;
            m_bJunctionRing = bJunctionRing;
            m_fWeldSize = fWeldSize;
            m_nRingLocation = nRingLocation;
            m_nRingAttachment = nRingAttachment;
        }

        /// <summary>
        /// Runs the base listing first, then adds bar-ring entries. Lengths are multiplied by the
        /// unit factors and labelled with the unit text. For example, an inside diameter of 24 with
        /// a diameter factor of 25.4 is listed as 609.6.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        { 
            base.UpdateiProperties(unit, unitLabel);
            Dictionary<string, string> prop = GetProperties();
            prop.Add("Ring Type", "Bar Ring");
            prop.Add(Properties.Resources.ElementDescription, m_strDetailID);
            prop.Add(Properties.Resources.FromNode, m_nFromNode + "");
            string strValue = (m_fInsideDiameter * unit.m_fDiameter) + "";
            string strItem = Properties.Resources.BaseRingInsideDiameter + " " + unitLabel.m_strDiameter;
            prop.Add(strItem, strValue ?? "");
            strValue = (m_fOutsideDiameter * unit.m_fDiameter) + "";
            strItem = Properties.Resources.BaseRingOutSideDiameter + " " + unitLabel.m_strDiameter;
            prop.Add(strItem, strValue ?? "");
            strValue = (m_fThkness * unit.m_fThkness) + "";
            strItem = Properties.Resources.BaseRingThickness + " " + unitLabel.m_strThkness;
            prop.Add(strItem, strValue ?? "");
            strValue = (m_fWeldSize* unit.m_fThkness) + "";
            strItem = Properties.Resources.BaseRingWeldSize + " " + unitLabel.m_strThkness;
            prop.Add(strItem, strValue ?? "");
            string strRingLocation = "";
            // 0 is shown as ID; any other value is shown as OD.
            if (m_nRingLocation == 0)
                strRingLocation = "ID";
            else
                strRingLocation = "OD";
            strItem = Properties.Resources.BaseRingRingLocation;
            // Removing the key first lets the following Add succeed even when a ring-location
            // entry under that key is already present.
            prop.Remove(strItem);
            prop.Add(strItem, strRingLocation ?? "");
            // Material name and density are listed only for design codes below 2, and only when a
            // material with a non-empty name is set.
            if (Global.g_nDesignCode < 2)
            {
                if (m_mat != null && m_mat.m_strName.CompareTo("") != 0)
                {
                    strValue = "" + m_mat.m_strName;
                    strItem = Properties.Resources.MaterialName;
                    prop.Add(strItem, strValue ?? "");
                    prop.Add(Properties.Resources.MaterialDensity, m_mat.m_fDensity + "");
                }
            }
        }
    }
}
