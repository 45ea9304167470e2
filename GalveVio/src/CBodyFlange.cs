/*
 * Models a vessel element that is also a flange. The constructor passes the general element
 * parameters unchanged to the base Element constructor and keeps the flange-specific data in
 * public fields. Those fields are the ANSI type, weight, class, grade, opening diameters, edge
 * distances and pitch. The detailed CFlange starts unset, and the sump-head state starts off. The
 * overrides answer fixed type queries: the element is always a head, and it is a sump head only
 * when m_bSumpHead is set. The nozzle-specific query also needs the parent nozzle identifier to
 * match.
 */
using System;

namespace GalveVio
{
    public class CBodyFlange : Element
    {
        public char m_chPerformFlange;
        public int m_nAnsiFlangeType;
        public float m_fWeight;
        public string m_strClass;
        public string m_strGrade;
        public CFlange m_pFlange;
        public bool m_bMultipleOpenings;
        public float m_fDiameterD1;
        public float m_fDiameterD2;
        public float m_fD1DisToEdge;
        public float m_fD2DisToEdge;
        public float m_fPitch;
        public float m_fAttachedCylinderIR;
        public float m_flgDefaultOR;
        public Global m_global;
        public bool m_bSumpHead;
        public string m_strParentNozzle;
        private CInput m_active_inp;
        private Inventor.Application m_ThisApplication;

        public CBodyFlange(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter, float fDistance,
                       float fFinishedThkness, float fCorrosionAllowance, float fWindLoadDiameter,
                       float fLongSeamEfficiency, float fCircSeamEfficiency, float fInternalPressure,
                       float fTempForInPressure, float fExternalPressure, float fTempForExPressure, CMat mat, CBSMat bsMat, bool bOD,
                       string strDesc, bool bFatigue, bool bPWHT, bool bPreHeated, int nLongEffSel, int nCircEffSel,
                       float fExternalCA, float fNominalThkness, ref string[] cCWEData, float fVortex_Sif,
                       char chPerformFlange, float fWeight, string strClass, string strGrade, int nAnsiFlangeType, 
                       bool bMultipleOpenings, float fDiameterD1, float fDiameterD2, float fD1DisToEdge, float fD2DisToEdge,
                       float fPitch) :
        base(nType, nFromNode, nToNode, nOrientation, fInsideDiameter, fDistance, fFinishedThkness, fCorrosionAllowance, fWindLoadDiameter,
            fLongSeamEfficiency, fCircSeamEfficiency, fInternalPressure, fTempForInPressure, fExternalPressure, fTempForExPressure, mat, bsMat, bOD,
            strDesc, bFatigue, bPWHT, bPreHeated, nLongEffSel, nCircEffSel, fExternalCA, fNominalThkness, ref cCWEData, fVortex_Sif)
        {
            m_chPerformFlange = chPerformFlange;
            m_fWeight = fWeight;
            m_strClass = strClass;
            m_strGrade = strGrade;
            // No CFlange is built here, so code reading m_pFlange must allow for null until one is
            // assigned to the public field.
            m_pFlange = null;
            m_nAnsiFlangeType = nAnsiFlangeType;
            m_bMultipleOpenings = bMultipleOpenings;
            m_fDiameterD1 = fDiameterD1;
            m_fDiameterD2 = fDiameterD2;
            m_fD1DisToEdge = fD1DisToEdge;
            m_fD2DisToEdge = fD2DisToEdge;
            m_fPitch = fPitch;
            // Every new body flange starts as a non-sump head. Only an assignment to the public
            // fields m_bSumpHead and m_strParentNozzle changes what the IsSumpHead overloads
            // return.
            m_bSumpHead = false;
            // Each instance creates its own Global object rather than sharing one with other
            // elements.
            m_global = new Global();

        }

        /// <summary>
        /// The nozzle identifier is compared without regard to case, so "n1" matches a parent
        /// nozzle of "N1". string.Equals treats two nulls as equal, so a null identifier matches a
        /// parent nozzle that was never set. Even on a match, the result stays false unless
        /// m_bSumpHead is true.
        /// </summary>
        public override bool IsSumpHead(string strNozzleID)
        {
            return string.Equals(m_strParentNozzle, strNozzleID, StringComparison.OrdinalIgnoreCase)
                && m_bSumpHead;
        }

        /// <summary>
        /// Unlike the overload above, this one ignores the parent nozzle and reports only the flag.
        /// </summary>
        public override bool IsSumpHead()
        {
            return m_bSumpHead;
        }

        /// <summary>
        /// Returns true for every body flange, whatever its fields hold.
        /// </summary>
        public override bool IsHead()
        {
            return true;
        }
    }
}
