/*
 * Models a skirt as an Element with an added base inside diameter, a base-ring flag and an
 * openings flag. It gives the skirt diameter at any height by straight-line interpolation between
 * the top and the base. SkirtDiameter reads the inherited diameter, thickness, length and OD flag
 * set through the Element constructor.
 */
using System;

namespace GalveVio
{
    public class CSkirt : Element
    {
        #region Attributes

        public float m_fBaseInDiameter;
        public char m_chIsBasering;
        public CBasering m_pBasering;
        public CSkirtAccData m_pSkirtAccData;
        // to know wether this skirt has nozzles as attachment
        public Boolean m_bHasOpenings;

        #endregion
        #region Constructor and Destructor

        public CSkirt(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter, float fDistance, float fFinishedThkness,
            float fCorrosionAllowance, float fWindLoadDiameter, float fLongSeamEfficiency, float fCircSeamEfficiency, float fInternalPressure,
            float fTempForInPressure, float fExternalPressure, float fTempForExPressure, CMat mat, CBSMat bsMat, Boolean bOD, String strDesc,
            Boolean bFatigue, Boolean bPWHT, Boolean bPreHeated, int nLongEffSel, int nCircEffSel, float fExternalCA, float fNominalThkness,
            ref String[] cCWEData, float fVortex_Sif, float fBaseInDiameter, char chIsBasering, Boolean bHasOpenings)
            : base(nType, nFromNode, nToNode, nOrientation, fInsideDiameter, fDistance, fFinishedThkness,
            fCorrosionAllowance, fWindLoadDiameter, fLongSeamEfficiency, fCircSeamEfficiency, fInternalPressure,
            fTempForInPressure, fExternalPressure, fTempForExPressure, mat, bsMat, bOD, strDesc,
            bFatigue, bPWHT, bPreHeated, nLongEffSel, nCircEffSel, fExternalCA, fNominalThkness,
            ref cCWEData, fVortex_Sif)
        {
            // Adds the inherited m_lstPlatform collection to the inherited m_details list.
            m_details.Add(m_lstPlatform);
            m_fBaseInDiameter = fBaseInDiameter;
            m_chIsBasering = chIsBasering;
            m_bHasOpenings = bHasOpenings;
            // No base ring object is built here, even when chIsBasering is set.
            m_pBasering = null;
        }
        #endregion

        /// <summary>
        /// Returns the diameter at fDistance measured from the base: fBotDiameter at 0 and
        /// fTopDiameter at m_fDistance, linear in between and extrapolated beyond. For example,
        /// base 100, top 80, m_fDistance 10 and fDistance 5 give 100 - 20 / 10 * 5 = 90.
        /// </summary>
        public float SkirtDiameter(float fDistance)
        {
            // When m_bOD is true the stored diameters are treated as outside values and reduced by
            // twice m_fFinishedThkness; with thickness 1, a top of 80 becomes 78.
            float fTopDiameter; // (in) -> element top diameter
            float fBotDiameter; //in) -> element bot diameter
            
            // Top Diameter
            if (m_bOD)
                fTopDiameter = m_fInsideDiameter - 2 * m_fFinishedThkness;
            else
                fTopDiameter = m_fInsideDiameter;
            
            // Bot Diameter
            if (m_bOD)
                fBotDiameter = m_fBaseInDiameter - 2 * m_fFinishedThkness;
            else
                fBotDiameter = m_fBaseInDiameter;

            float fDiameter = 0.0f;
            // A zero-length skirt returns 0 instead of dividing by zero.
            if (m_fDistance != 0.0)
            {
                fDiameter = fBotDiameter - (fBotDiameter - fTopDiameter) / m_fDistance * fDistance;
            }

            return fDiameter;
        }
    }
}
