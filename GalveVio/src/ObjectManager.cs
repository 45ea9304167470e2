namespace GalveVio
{
    /// <summary>
    /// Factory that turns an ElementTypes value into a newly built data object. It keeps no state,
    /// so one instance can serve any number of calls.
    /// </summary>
    class CObjectManager
    {
        public CObjectManager() { }
        ~CObjectManager() { }
        /// <summary>
        /// Each call returns a new object typed as CDatabaseData, so callers never share instances.
        /// nCount matters only for nozzles and is ignored for every other type. For example,
        /// GetObject(ElementTypes.NOZZLE, 3) gives new CNozzleDB(3), while
        /// GetObject(ElementTypes.LEG, 3) gives new CLegDB().
        /// </summary>
        public CDatabaseData GetObject(ElementTypes id, int nCount = 0)
        {
            // Starts as null, so an id with no matching case reaches the return unchanged.
            CDatabaseData pObj = null;
            switch (id)
            {
                case ElementTypes.UNIT:
                    pObj = new UnitDB();
                    break;
                case ElementTypes.GLOBALDATA:
                    pObj = new GlobalDataDB();
                    break;
                case ElementTypes.ELEMENTDATA:
                    pObj = new ElementDataDB();
                    break;
                case ElementTypes.BODYFLANGE:
                    pObj = new BodyFlangeDB();
                    break;
                case ElementTypes.SKIRTDATA:
                    pObj = new CSkirtDB();
                    break;
                // This is the only case that passes nCount on. The default of 0 applies when the
                // caller leaves it out.
                case ElementTypes.NOZZLE:
                    pObj = new CNozzleDB(nCount);
                    break;
                case ElementTypes.SETUP:
                    pObj = new SetupDataDB();
                    break;
                case ElementTypes.SADDLE:
                    pObj = new CSaddleDB();
                    break;
                case ElementTypes.INSULATION:
                    pObj = new CInsulationDB();
                    break;
                case ElementTypes.RING:
                    pObj = new CRingDB();
                    break;
                case ElementTypes.TRAY:
                    pObj = new CTrayDB();
                    break;
                case ElementTypes.LEG:
                    pObj = new CLegDB();
                    break;
                case ElementTypes.LINING:
                    pObj = new CLiningDB();
                    break;
                case ElementTypes.CLIP:
                    pObj = new CClipDB();
                    break;
                case ElementTypes.LIFTINGLUG:
                    pObj = new CLiftingLugDB();
                    break;
                case ElementTypes.HALFPIPE:
                    pObj = new CHalfPipeJacketDB();
                    break;
                case ElementTypes.LUG:
                    pObj = new CLugDB();
                    break;
                case ElementTypes.PLATFORM:
                    pObj = new CPlatformDB();
                    break;
                case ElementTypes.APPENDIX9:
                    pObj = new CAppendix_9_JacketDB();
                    break;
                case ElementTypes.BASERING:
                    pObj = new CBaseRingDB();
                    break;
                // Any ElementTypes value not listed above leaves pObj null, so callers must check
                // the result before using it.
                default:
                    break;
            };
            return pObj;
        }
    }
    /// <summary>
    /// Holds one material's properties in public fields that callers read and write directly.
    /// Nothing checks their ranges or names.
    /// </summary>
    public class CMat
    {
        public string m_strName;
        public int m_nOccurrence;
        public float m_fAmbientStress;
        public float m_fOperatingStress;
        public float m_fHydrotestStress;
        public float m_fDensity;
        public float m_fPNumThkness;
        public float m_fYieldStress;
        public int m_nUCS;
        public int m_nTEMA;
        public int m_nCoefNum;
        public string m_strChart;

        /// <summary>
        /// Leaves both strings null and every number zero, so code reading a default-built instance
        /// has to handle those values.
        /// </summary>
        public CMat() { }
        /// <summary>
        /// Copies each argument to its field one to one. The trailing order strChart, nOccurrence,
        /// nCoefNum differs from the field declaration order, so positional calls must follow this
        /// parameter list, not the field list.
        /// </summary>
        public CMat(string strName, float fAmbientStress, float fOperatingStress, float fHydrotestStress, float fDensity,
            float fPNumThkness, float fYieldStress, int nUCS, int nTEMA, string strChart, int nOccurrence, int nCoefNum)
        {
            m_strName = strName;
            m_fAmbientStress = fAmbientStress;
            m_fOperatingStress = fOperatingStress;
            m_fHydrotestStress = fHydrotestStress;
            m_fDensity = fDensity;
            m_fPNumThkness = fPNumThkness;
            m_fYieldStress = fYieldStress;
            m_nUCS = nUCS;
            m_nTEMA = nTEMA;
            m_strChart = strChart;
            m_nOccurrence = nOccurrence;
            m_nCoefNum = nCoefNum;
        }
        ~CMat() { }
    }

    /// <summary>
    /// Holds a separate material record with its own set of properties. It shares no base type or
    /// code with CMat.
    /// </summary>
    public class CBSMat
    {
        public string m_strName;
        public float m_fMinTensileStrength;
        public float m_fMinYieldStrength;
        /// <summary>
        /// Thickness is kept as a string, unlike the numeric fields, so it is stored as given with
        /// no parsing.
        /// </summary>
        public string m_strThkness;
        public float m_fDesignTime;
        public float m_fAmbientStress;
        public float m_fOperatingStress;
        public float m_fDensity;
        public float m_fYieldStress;
        public float m_fFactor;

        /// <summary>
        /// Leaves strings null and floats zero until the fields are assigned.
        /// </summary>
        public CBSMat() { }
        /// <summary>
        /// Copies every argument straight into the field of the same name, in declaration order.
        /// Nothing checks that values are positive or that names are non-empty.
        /// </summary>
        public CBSMat(string strName, float fMinTensileStrength, float fMinYieldStrength,
            string strThkness, float fDesignTime, float fAmbientStress, float fOperatingStress,
            float fDensity, float fYieldStress, float fFactor)
        {
            m_strName = strName;
            m_fMinTensileStrength = fMinTensileStrength;
            m_fMinYieldStrength = fMinYieldStrength;
            m_strThkness = strThkness;
            m_fDesignTime = fDesignTime;
            m_fAmbientStress = fAmbientStress;
            m_fOperatingStress = fOperatingStress;
            m_fDensity = fDensity;
            m_fYieldStress = fYieldStress;
            m_fFactor = fFactor;
        }
        ~CBSMat() { }
    }
}
