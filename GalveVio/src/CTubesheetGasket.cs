//
// CTubesheetGasket
//
namespace GalveVio
{
    /// <summary>
    /// Holds the bolting, flange, gasket and partition inputs for a tubesheet joint. It has no
    /// behaviour beyond its constructors and does not check ranges or relations between the
    /// dimensions.
    /// </summary>
    public class CTubesheetGasket 
    {
	
	    /// <summary>
	    /// The gasket area is held as text, unlike the numeric dimensions around it.
	    /// </summary>
	    public string m_strGasketArea;
        public float m_fBoltCircleDiameter;
        public float m_fBoltDiameter;
        public string m_strBoltMaterial;
        public int m_nGasketColumn;
        public float m_fFilletWeldSize;
        public float m_fFlangeFaceID;
        public float m_fFlangeFaceOD;
        public float m_fFlangeID;
        public float m_fFlangeOD;
        public float m_fGasketID;
        public float m_fGasketMFactor;
        public float m_fGasketOD;
        public float m_fGasketFactorY;
        public float m_fNubbinWidth;
		public int m_nNumBolts;
		public int m_nPartColumn;
	    public float m_fPartitionLength;
        public float m_fPartMFactor;
        public int m_nPartitionSketch;
        public float m_fPartitionWidth;
        public float m_fPartitionYFactor;
        public float m_fRootArea;
		public int m_nGasketSketch;
	    public float m_fGasketThickness;
        /// <summary>
        /// This unit is stored as text next to m_fGasketThickness. Nothing in this class converts
        /// the thickness with it.
        /// </summary>
        public string m_strThicknessUnit;
		public int m_nThreadSeries;
        public float m_fWM1;
        public float m_fWM2;
        public float m_fW;
		public float m_fBoltTemp;
		/// <summary>
		/// Both the ASME and the BS bolt material are kept side by side. Nothing here chooses
		/// between them, and either one may be null.
		/// </summary>
		public CMat m_boltMat; //!< Bolt materials
		public CBSMat m_BSBoltMat;
		public bool m_bUseFullBoltLoad; // whether use full bolt area in ASME 2015 including 2019 codes

		/// <summary>
		/// Assigns every parameter to the field of the same name, with no validation or unit
		/// conversion.
		/// </summary>
		public CTubesheetGasket(string strGasketArea, float fBoltCircleDiameter, float fBoltDiameter, string strBoltMaterial, int nGasketColumn,	float fFilletWeldSize,
		float fFlangeFaceID, float fFlangeFaceOD, float fFlangeID, float fFlangeOD, float fGasketID, float fGasketMFactor, float fGasketOD, float fGasketFactorY,
		float fNubbinWidth, int nNumBolts, int nPartColumn, float fPartitionLength, float fPartMFactor, int nPartitionSketch, float fPartitionWidth,
		float fPartitionYFactor, float fRootArea, int nGasketSketch, float fGasketThickness, string strThicknessUnit, int nThreadSeries, float fWM1,
		float fWM2, float fW, float fBoltTemp, CMat boltMat, CBSMat BSBoltMat, bool bUseFullBoltLoad)
		{
			m_strGasketArea = strGasketArea;
			m_fBoltCircleDiameter = fBoltCircleDiameter;
			m_fBoltDiameter = fBoltDiameter;
			m_strBoltMaterial = strBoltMaterial;
			m_nGasketColumn = nGasketColumn;
			m_fFilletWeldSize= fFilletWeldSize;
			m_fFlangeFaceID = fFlangeFaceID;
			m_fFlangeFaceOD = fFlangeFaceOD;
			m_fFlangeID = fFlangeID;
			m_fFlangeOD = fFlangeOD;
			m_fGasketID = fGasketID;
			m_fGasketMFactor = fGasketMFactor;
			m_fGasketOD = fGasketOD;
			m_fGasketFactorY = fGasketFactorY;
			m_fNubbinWidth    = fNubbinWidth;
			m_nNumBolts = nNumBolts;
			m_nPartColumn = nPartColumn;
			m_fPartitionLength= fPartitionLength;
			m_fPartMFactor= fPartMFactor;
			m_nPartitionSketch = nPartitionSketch;
			m_fPartitionWidth = fPartitionWidth;
			m_fPartitionYFactor = fPartitionYFactor;
			m_fRootArea = fRootArea;
			m_nGasketSketch = nGasketSketch;
			m_fGasketThickness= fGasketThickness;
			m_strThicknessUnit= strThicknessUnit;
			m_nThreadSeries	= nThreadSeries;
			m_fWM1 = fWM1;
			m_fWM2 = fWM2;
			m_fW = fW;
			m_fBoltTemp = fBoltTemp;
			m_boltMat = boltMat;
			m_BSBoltMat = BSBoltMat;
			m_bUseFullBoltLoad = bUseFullBoltLoad;
		}
		/// <summary>
		/// Leaves numbers at zero, strings and materials null, and m_bUseFullBoltLoad false, so
		/// readers must null-check before using the materials.
		/// </summary>
		public CTubesheetGasket()
        {
        }
		~CTubesheetGasket()
        {
        }
    }
}
