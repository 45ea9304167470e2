/*
 * Holds the input values for one thin joint, apparently a bellows, as public fields: counts,
 * dimensions, presence flags, integer codes and material references. The full constructor copies
 * each argument into its matching field and sets every field the class declares, so an object
 * built that way is complete at creation. The parameterless constructor leaves every field at its
 * default, so callers using it must assign each value they need. No method here checks ranges,
 * validates values or computes anything from them.
 */
namespace GalveVio
{
    public class CThinJoint
    {
        public float m_fCycles;
        public float m_fSectionLength;
        public float m_fTorMeanDiameter;
        public float m_fTorAttWeldDis;
        public float m_fTorConMeanRadius;
        public float m_fPoisRatio;
        public float m_fBellowsID;
        public float m_fConDepth;
        public float m_fConPitch;
        public float m_fDeltaQ;
        /// <summary>
        /// The convolution and ply counts are integers, unlike the other geometry values, which are
        /// floats.
        /// </summary>
        public int m_NumConvolutions;
        public float m_fPlyThickness;
        public int m_nPlies;
        public float m_fEndTangentLength;
        public float m_fFatStrRedFactor;
        public int m_nMaterialCond;
        /// <summary>
        /// These four flags are plain stored values; nothing in this class ties the collar, ring or
        /// bolt fields to them, so those fields keep whatever was passed even when the matching
        /// flag is false.
        /// </summary>
        public bool m_bRingPresent;
        public bool m_bFastnerBoltPresent;
        public bool m_bCollarPresent;
        public bool m_bReinfCollarInfo;
        public float m_fRingCrossDia;
        public float m_fWeldEff;
        public float m_fBoltEffLen;
        public float m_fBoltArea;
        public float m_fCollarThk;
        public float m_fCollarCrossSectLen;
        public float m_fCollarWeldEff;
        public int m_nJointType;
        public float m_fSpringNew;
        public float m_fSpringCor;
        public float m_fRBCDesTemp;
        public float m_fDB;
        public bool m_bBellowsInside;
        public float m_fDimLd;
        public float m_fAreaAr;
        public float m_fAreaAtc;
        public float m_fAreaArt;
        public float m_fThktr;
        public float m_fDimLg;
        public float m_fDimLrt;
        public int m_nFormingProcess;
        public int m_nMaterialClass;
        /// <summary>
        /// Two separate sets of material references are kept, CMat and CBSMat; the full constructor
        /// takes both sets and stores them independently, and either may be null.
        /// </summary>
        public CMat m_ReinfRingMat;
        public CMat m_BoltMat;
        public CMat m_CollarMat;



        public CBSMat m_BSReinfRingMat;
        public CBSMat m_BSBoltMat;
        public CBSMat m_BSCollarMat;



        /// <summary>
        /// Arguments are positional and their order differs from the field order, for example
        /// nJointType comes second and fDB follows the CMat arguments, so a caller must follow this
        /// signature exactly; swapping two floats compiles but stores the wrong values.
        /// </summary>
        public CThinJoint(float fCycles, int nJointType, float fSectionLength, float fTorMeanDiameter, float fTorAttWeldDis, float fTorConMeanRadius,
        float fPoisRatio, float fBellowsID, float fConDepth, float fConPitch, float fDeltaQ, int NumConvolutions, float fPlyThickness, int nPlies,
        float fEndTangentLength, float fFatStrRedFactor, int nMaterialCond, bool bRingPresent, bool bFastnerBoltPresent, bool bCollarPresent,
        bool bReinfCollarInfo, float fRingCrossDia, float fWeldEff, float fBoltEffLen, float fBoltArea, float fCollarThk, float fCollarCrossSectLen, float fCollarWeldEff,
        float fSpringNew, float fSpringCor, float fRBCDesTemp, CMat ReinfRingMat, CMat BoltMat, CMat CollarMat,
        float fDB, CBSMat BSReinfRingMat, CBSMat BSBoltMat, CBSMat BSCollarMat,
        int nFormingProcess, int nMaterialClass, bool bBellowsInside, float DimLd, float AreaAr, float AreaAtc, float AreaArt, float Thktr, float DimLg, float DimLrt)
        {
            // Each assignment is independent of the others, so their order has no effect on the
            // result.
            m_fCycles = fCycles;
            m_nJointType = nJointType;
            m_fSectionLength = fSectionLength;
            m_fTorMeanDiameter = fTorMeanDiameter;
            m_fTorAttWeldDis = fTorAttWeldDis;
            m_fTorConMeanRadius = fTorConMeanRadius;
            m_fPoisRatio = fPoisRatio;
            m_fBellowsID = fBellowsID;
            m_fConDepth = fConDepth;
            m_fConPitch = fConPitch;
            m_fDeltaQ = fDeltaQ;
            m_NumConvolutions = NumConvolutions;
            m_fPlyThickness = fPlyThickness;
            m_nPlies = nPlies;
            m_fEndTangentLength = fEndTangentLength;
            m_fFatStrRedFactor = fFatStrRedFactor;
            m_nMaterialCond = nMaterialCond;
            m_bRingPresent = bRingPresent;
            m_bFastnerBoltPresent = bFastnerBoltPresent;
            m_bCollarPresent = bCollarPresent;

            m_bReinfCollarInfo = bReinfCollarInfo;
            m_fRingCrossDia = fRingCrossDia;
            m_fWeldEff = fWeldEff;
            m_fBoltEffLen = fBoltEffLen;
            m_fBoltArea = fBoltArea;
            m_fCollarThk = fCollarThk;
            m_fCollarCrossSectLen = fCollarCrossSectLen;
            m_fCollarWeldEff = fCollarWeldEff;
            m_fSpringNew = fSpringNew;
            m_fSpringCor = fSpringCor;
            m_fRBCDesTemp = fRBCDesTemp;
            m_ReinfRingMat = ReinfRingMat;
            m_BoltMat = BoltMat;
            m_CollarMat = CollarMat;
            m_fDB = fDB;


            m_BSReinfRingMat = BSReinfRingMat;
            m_BSBoltMat = BSBoltMat;
            m_BSCollarMat = BSCollarMat;


            m_nFormingProcess = nFormingProcess;
            m_nMaterialClass = nMaterialClass;
            m_bBellowsInside = bBellowsInside;
            m_fDimLd = DimLd;
            m_fAreaAr = AreaAr;
            m_fAreaAtc = AreaAtc;
            m_fAreaArt = AreaArt;
            m_fThktr = Thktr;
            m_fDimLg = DimLg;
            m_fDimLrt = DimLrt;

        }

        /// <summary>
        /// Numbers start at zero, flags at false and material references at null until a caller
        /// sets them.
        /// </summary>
        public CThinJoint()
        {

        }

        /// <summary>
        /// The finalizer body is empty, so nothing is released when the object is collected.
        /// </summary>
        ~CThinJoint()
        {

        }
    }
}
