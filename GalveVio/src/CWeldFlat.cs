/*
 * Defines an Element subtype that keeps extra attachment, opening, pitch, sketch and
 * weld-thickness values alongside the base element data and always reports itself as a head.
 */
namespace GalveVio
{
    public class CWeldFlat : Element
    {
        public float m_fAttachFactor;
        public float m_fSmallDiameter;
        /// <summary>
        /// Both flags are stored exactly as passed in and are not checked against m_pLargeOpening
        /// here.
        /// </summary>
        public bool m_bLargeOpening;
        public bool m_bMultipleOpenings;
        public float m_fDiameterD1;
        public float m_fDiameterD2;
        public float m_fD1DisToEdge;
        public float m_fD2DisToEdge;
        public float m_fPitch;
        public int m_nSketch;
        public float m_fMaxWeldThickness;
        /// <summary>
        /// The constructor does not assign this field, so it holds null after construction until
        /// other code sets it.
        /// </summary>
        public CLargeOpening m_pLargeOpening;


        /// <summary>
        /// Parameters up to fVortex_Sif go unchanged to the Element constructor, with cCWEData
        /// passed by ref so the base may replace the caller's array; the eleven after it are copied
        /// into the matching fields without validation.
        /// </summary>
        public CWeldFlat(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter, float fDistance,
            float fFinishedThkness, float fCorrosionAllowance, float fWindLoadDiameter, float fLongSeamEfficiency,
            float fCircSeamEfficiency, float fInternalPressure, float fTempForInPressure, float fExternalPressure,
            float fTempForExPressure, CMat mat, CBSMat bsMat, bool bOD, string strDesc, bool bFatigue, bool bPWHT, bool bPreHeated,
            int nLongEffSel, int nCircEffSel, float fExternalCA, float fNominalThkness,
            ref string[] cCWEData, float fVortex_Sif, float fAttachFactor, float fSmallDiameter, bool bLargeOpening, bool bMultipleOpenings, float fDiameterD1 ,
            float fDiameterD2 , float fD1DisToEdge, float fD2DisToEdge, float fPitch , int nSketch, float fMaxWeldThickness ) 
            : base(nType, nFromNode, nToNode, nOrientation, fInsideDiameter, fDistance, fFinishedThkness, fCorrosionAllowance, fWindLoadDiameter, fLongSeamEfficiency, fCircSeamEfficiency,
                  fInternalPressure, fTempForInPressure, fExternalPressure, fTempForExPressure, mat, bsMat, bOD, strDesc, bFatigue, bPWHT, bPreHeated, nLongEffSel, nCircEffSel, fExternalCA, fNominalThkness, ref cCWEData, fVortex_Sif)
        {
            m_fAttachFactor = fAttachFactor;
            m_fSmallDiameter = fSmallDiameter;
            m_bLargeOpening = bLargeOpening;
            m_bMultipleOpenings = bMultipleOpenings;
            m_fDiameterD1 = fDiameterD1;
            m_fDiameterD2 = fDiameterD2;
            m_fD1DisToEdge = fD1DisToEdge;
            m_fD2DisToEdge = fD2DisToEdge;
            m_fPitch = fPitch;
            m_nSketch = nSketch;
            m_fMaxWeldThickness = fMaxWeldThickness;
        }

        /// <summary>
        /// Returns true whatever the field values are, so every instance of this type counts as a
        /// head.
        /// </summary>
        public override bool IsHead()
        {
            return true;
        }
    }
}
