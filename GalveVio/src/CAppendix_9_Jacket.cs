/*
 * Holds the design inputs for a jacket detail attached to a vessel element: jacket pressure,
 * temperature, thickness and corrosion allowance, closure bar and jacket head geometry, external
 * pressure, insulation, and materials in two sets (CMat and CBSMat). The full constructor passes
 * the node, ID and distance to CDetail, copies every other argument into a public field, and
 * registers parent element types 1 to 4 as valid. UpdateiProperties then publishes the
 * description, the node and one material's name and density, choosing between the two material
 * sets by Global.g_nDesignCode.
 */
namespace GalveVio
{
    using System;
    using System.Collections.Generic;

    public class CAppendix_9_Jacket : CDetail
    {
        /// <summary>
        /// Only nFromNode, strDetailID and fDistance go to the base class; every other argument
        /// lands in the same-named public field. ExtPLength and Alpha are assigned in the reverse
        /// order of their parameter positions, so callers must match the signature, not the field
        /// order.
        /// </summary>
        public CAppendix_9_Jacket(int nFromNode, string strDetailID, float fDistance, float fLengthAlongShell, float fTemperature, float fPressure, CMat mat, float fJacketCA, float fThickness, float fSpecificGravity, float fJacketLongEff, float fInsideDiameter, CMat ClosureBarMat, float fClosureBarThk, int nJacketFigNum, int nClosureFigNum, float fClosureBarCA, bool bVaporBelt, float ExtPLength, float Alpha, float fExtPress, float fExtTemp, CBSMat bsMat, CBSMat BSClosureBarMat, int nJacketHeadType, float fHeadAspectRatio, float fHeadCrownRadius, float fHeadKnuckleRadius, float fHeadJointEff, float fHeadThckness, float fHeadCA, int nClosureFigNumActual, int nJacketFigNumActual, int nJacketHeadNumActual, float fInsulationThk, float fInsulationDen) : base(nFromNode, strDetailID, fDistance)
        {
            this.m_fLengthAlongShell = fLengthAlongShell;
            this.m_fJacketTemperature = fTemperature;
            this.m_fJacketPressure = fPressure;
            this.m_mat = mat;
            this.m_fJacketCA = fJacketCA;
            this.m_fJacketThickness = fThickness;
            this.m_fSpecificGravity = fSpecificGravity;
            this.m_fJacketLongEff = fJacketLongEff;
            this.m_fInsideDiameter = fInsideDiameter;
            this.m_ClosureBarMat = ClosureBarMat;
            this.m_fClosureBarThk = fClosureBarThk;
            this.m_nJacketFigNum = nJacketFigNum;
            this.m_nClosureFigNum = nClosureFigNum;
            this.m_fClosureBarCA = fClosureBarCA;
            this.m_bVaporBelt = bVaporBelt;
            this.m_fAlpha = Alpha;
            this.m_fExtPLength = ExtPLength;
            this.m_fExtPress = fExtPress;
            this.m_fExtTemp = fExtTemp;
            this.m_bsMat = bsMat;
            this.m_bsClosureBarMat = BSClosureBarMat;
            this.m_nJacketHeadType = nJacketHeadType;
            this.m_fHeadAspectRatio = fHeadAspectRatio;
            this.m_fHeadCrownRadius = fHeadCrownRadius;
            this.m_fHeadKnuckleRadius = fHeadKnuckleRadius;
            this.m_fHeadJointEff = fHeadJointEff;
            this.m_fHeadThckness = fHeadThckness;
            this.m_fHeadCA = fHeadCA;
            this.m_nClosureFigNumActual = nClosureFigNumActual;
            this.m_nJacketFigNumActual = nJacketFigNumActual;
            this.m_nJacketHeadNumActual = nJacketHeadNumActual;
            this.m_fInsulationThk = fInsulationThk;
            this.m_fInsulationDen = fInsulationDen;
            // Parent element type codes 1 through 4 are accepted for this detail; other type codes
            // are not added here.
            this.m_validParents.Add(1);
            this.m_validParents.Add(2);
            this.m_validParents.Add(3);
            this.m_validParents.Add(4);
        }

        /// <summary>
        /// Leaves every field at its default (zero, false or null) and adds nothing to
        /// m_validParents, so an instance built this way has no valid parent types until the caller
        /// fills them in.
        /// </summary>
        public CAppendix_9_Jacket()
        {
        }

        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            // Uses Dictionary.Add, which throws if a key is already present, so the dictionary
            // returned by GetProperties must not already contain the description, node or material
            // keys.
            Dictionary<string, string> properties = base.GetProperties();
            properties.Add(GalveVio.Properties.Resources.ElementDescription, this.m_strDetailID);
            properties.Add(GalveVio.Properties.Resources.FromNode, this.m_nFromNode.ToString());
            // Design codes below 2 report the CMat material in m_mat; any other code reports the
            // CBSMat material in m_bsMat. The closure bar materials are never reported. If the
            // chosen material is null or has an empty name, no material rows are added.
            if (Global.g_nDesignCode < 2)
            {
                if ((this.m_mat != null) && (this.m_mat.m_strName.CompareTo("") != 0))
                {
                    string str = (this.m_mat.m_strName == null) ? "" : this.m_mat.m_strName;
                    string str2 = GalveVio.Properties.Resources.MaterialName;
                    properties.Add(str2, (str == null) ? "" : str);
                    // Density is formatted with float.ToString(), so the text follows the current
                    // culture's number format.
                    properties.Add(GalveVio.Properties.Resources.MaterialDensity, this.m_mat.m_fDensity.ToString());
                }
            }
            else if ((this.m_bsMat != null) && (this.m_bsMat.m_strName.CompareTo("") != 0))
            {
                string str2 = (this.m_bsMat.m_strName == null) ? "" : this.m_bsMat.m_strName;
                string str3 = GalveVio.Properties.Resources.MaterialName;
                properties.Add(str3, (str2 == null) ? "" : str2);
                properties.Add(GalveVio.Properties.Resources.MaterialDensity, this.m_bsMat.m_fDensity.ToString());
            }
        }

        public float m_fLengthAlongShell;
        public float m_fJacketTemperature;
        public float m_fJacketPressure;
        public float m_fJacketCA;
        public float m_fClosureBarCA;
        public float m_fJacketThickness;
        public float m_fSpecificGravity;
        public float m_fJacketLongEff;
        public float m_fInsideDiameter;
        public float m_fClosureBarThk;
        public int m_nJacketFigNum;
        public int m_nClosureFigNum;
        public bool m_bVaporBelt;
        public float m_fExtPLength;
        public float m_fAlpha;
        public float m_fExtPress;
        public float m_fExtTemp;
        public int m_nJacketHeadType;
        public float m_fHeadAspectRatio;
        public float m_fHeadCrownRadius;
        public float m_fHeadKnuckleRadius;
        public float m_fHeadJointEff;
        public float m_fHeadThckness;
        public float m_fHeadCA;
        public float m_fInsulationThk;
        public float m_fInsulationDen;
        public int m_nClosureFigNumActual;
        public int m_nJacketFigNumActual;
        public int m_nJacketHeadNumActual;
        public CMat m_mat;
        public CMat m_ClosureBarMat;
        public CBSMat m_bsMat;
        public CBSMat m_bsClosureBarMat;
    }
}
