using System;
using System.Linq;

//
// CTubesheetFloating
namespace GalveVio
{
    /// <summary>
    /// Floating tubesheet inputs held as read. Nothing here validates them or converts units.
    /// </summary>
    public class CTubesheetFloating 
    {

	    public float m_fCass;  //!< Associated shell segment length
	    public float m_fCats;	//!< Clear distance between tubesheets
        public int m_nClamped;	//!< Clamp option
        public string m_Description;	//!< Tubesheet description
        public float m_fExtThk;	//!< Shell extension thickness
        public bool m_bExtended;	//!< Extension only on shell element
        public float m_fGrooveDepth;	//!< Groove depth in on tubesheet to fit floating tubesheet
        /// <summary>
        /// m_nGasketSide and m_nTubesheetType are raw integer codes. This class maps none of their
        /// values.
        /// </summary>
        public int m_nGasketSide;	//!< Gasket side
        public bool m_bLoadsTrans;	//!< Load transfer
        public float m_fTubesheetOD;	//!< Tubesheet outer diameter
        public int m_nTubesheetType;	//!< Tubesheet type
        public float m_fTubesheetThk;	//!< Tubesheet thickness
        public float m_fTc;	//!< Distance from tubesheet to head tangent

        public string m_strChannelMat;
		public CMat m_ChannelMat; //!< ChannelMat Object - usually the ASME II material associated with the tubesheet


		/// <summary>
		/// Copies arguments as given, with no range checks.
		/// </summary>
		public CTubesheetFloating(float fCass, float fCats, int nClamped, string Description, float fExtThk, bool bExtended, float fGrooveDepth, int nGasketSide, bool bLoadsTrans,
			float fTubesheetOD, int nTubesheetType, float fTubesheetThk, float fTc, CMat ChannelMat, string strChannelMat)
        {
            m_fCass = fCass;
            m_fCats = fCats;
            m_nClamped = nClamped;
            m_Description = Description;
            m_fExtThk = fExtThk;
            m_bExtended = bExtended;
            m_fGrooveDepth = fGrooveDepth;
            m_nGasketSide = nGasketSide;
            m_bLoadsTrans = bLoadsTrans;
            m_fTubesheetOD = fTubesheetOD;
            m_nTubesheetType = nTubesheetType;
            m_fTubesheetThk = fTubesheetThk;
            m_fTc = fTc;
			m_strChannelMat = strChannelMat;
			m_ChannelMat = ChannelMat;
        }
		/// <summary>
		/// Leaves every field at its default: zero, false or null.
		/// </summary>
		public CTubesheetFloating() 
		{
		}
		~CTubesheetFloating()
		{
		}
    }


}
