using System.Linq;
//
// CTubesheetMain
//
namespace GalveVio
{
    /// <summary>
    /// Top-level tubesheet options, pressures and MDMT values held as read. The class does nothing
    /// beyond storing them.
    /// </summary>
    public class CTubesheetMain
    {
		public int m_nMethod;	//!< Two tubesheet calculation method: UHX-9 or floating tubesheet
		public int m_nClass;	//!< Tube sheet calculation class: ASME code class 

		public int m_nExTypeBonnet;	//!< Extension pointer value for the type of construction: extended tubesheet, extended tubesheet with bolts, or extended tubesheet with facing
		public int m_nExTypeShell;	//!< Extension pointer value for the type of construction: extended tubesheet, extended tubesheet with bolts, or extended tubesheet with facing
		public int m_nExTypeEnd;	//!< Extension pointer value for the type of construction: extended tubesheet, extended tubesheet with bolts, or extended tubesheet with facing

	    public int m_nUTubeStressOpt;	//!< U-tube stress option (thermal stress only or with U-bend): nUTubeStressOpt - 0 : Thermal stress only; 1 : With U-Bend
	    public int m_nTubeSheetType;	//!< Tubesheet type
	    public int m_nFloatType;	//!< Tube sheet floating type
	    public int m_nExpJtType;	//!< Expansion joint type
        public char[] m_strShellElements; //!< Selected element stuffs from 0 to 9

        /// <summary>
        /// Pressures and MDMT values are kept in the reader's units. No unit factor is applied in
        /// this class.
        /// </summary>
        public float m_fShellSideMAWP;	//!< Shell side MAWP value for expansion joint calculation
		public float m_fShellSideMAPnc;	//!< Shell side MAPnc value for expansion joint calculation
		public float m_fShellSideHydro;	//!< Shell side hydro test pressure for expansion joint calculation
		public float m_fTubeSideMAWP;	//!< Tube side MAWP value for expansion joint calculation
		public float m_fTubeSideMAPnc;	//!< Tube side MAPnc value for expansion joint calculation
		public float m_fTubeSideHydro;	//!< Tube side hydro test pressure for expansion joint calculation
		/// <summary>
		/// Stored as given. Nothing in this class reads it.
		/// </summary>
		public bool m_bElecImmHtr;
        public float m_fShellSideMDMT;
        public float m_fTubeSideMDMT;

        /// <summary>
        /// Copies arguments as given, with no checks on the option codes.
        /// </summary>
        public CTubesheetMain(int nMethod, int nClass, int nExTypeBonnet, int nExTypeShell, int nExTypeEnd, int nUTubeStressOpt, int nTubeSheetType, int nFloatType, int nExpJtType, string strShellElements, float fShellSideMAWP, float fShellSideMAPnc, float fShellSideHydro, float fTubeSideMAWP, float fTubeSideMAPnc, float fTubeSideHydro, bool bElecImmHtr, float fShellSideMDMT, float fTubeSideMDMT)
        {
            m_nMethod = nMethod;
            m_nClass = nClass;
            m_nExTypeBonnet = nExTypeBonnet;
            m_nExTypeShell = nExTypeShell;
            m_nExTypeEnd = nExTypeEnd;
            m_nUTubeStressOpt = nUTubeStressOpt;
            m_nTubeSheetType = nTubeSheetType;
            m_nFloatType = nFloatType;
            m_nExpJtType = nExpJtType;
            m_strShellElements = strShellElements?.ToCharArray();
            m_fShellSideMAWP = fShellSideMAWP;
            m_fShellSideMAPnc = fShellSideMAPnc;
            m_fShellSideHydro = fShellSideHydro;
            m_fTubeSideMAWP = fTubeSideMAWP;
            m_fTubeSideMAPnc = fTubeSideMAPnc;
            m_fTubeSideHydro = fTubeSideHydro;
            m_bElecImmHtr = bElecImmHtr;
            m_fShellSideMDMT = fShellSideMDMT;
            m_fTubeSideMDMT = fTubeSideMDMT;
        }
		/// <summary>
		/// Leaves every field at its default: zero, false or null.
		/// </summary>
		public CTubesheetMain() 
		{
		}
		~CTubesheetMain() 
		{
		}
    }
}
