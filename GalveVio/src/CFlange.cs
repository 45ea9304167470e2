/*
 * Holds the data that describes one flange: dimensions, hub, bolting, gasket, materials, loads and
 * ANSI class data. It carries no behaviour beyond construction. The constructor copies each
 * parameter into its matching public field with no checks, so zero, negative or null inputs are
 * kept as given. m_faceThk is the only field not taken from a parameter; it is fixed at 0.0625 for
 * every instance. All fields are public and mutable, so any holder of the object can change them
 * after construction.
 */
namespace GalveVio
{
    public class CFlange
    {
        public int m_nType;
        public string m_strDescription;
        public float m_fInsideDiameter;
        public float m_fOutsideDiameter;
        public float m_fFaceInsideDiameter;
        public float m_fFaceOutsideDiameter;
        public float m_fGasketInsideDiameter;
        public float m_fGasketOutsideDiameter;
        public float m_fLargeHubThkness;
        public float m_fSmallHubThkness;
        public float m_fHubLength;
        public CMat m_boltMat;
        public CBSMat m_bsboltMat;
        public float m_fBoltCircleDiameter;
        public float m_fBoltDiameter;
        public int m_nThreadType;
        public int m_nBoltNumber;
        public float m_fGasketFactor;
        public float m_fGasketStress;
        public int m_nSketch;
        public int m_nColumn;
        public float m_fThkness;
        public float m_fNubbinWidth;
        public char m_chIncludeCorrosion;
        public float m_fMatOperating;
        public float m_fMatSeating;
        public float m_fMatDesign;
        public float m_fAxialForce;
        public float m_fBendMoment;
        public float m_fGasketLength;
        public float m_fGasketWidth;
        public float m_fGasketFactorPart;
        public float m_fGasketStressPart;
        public int m_nSketchPart;
        public int m_nColumnPart;
        public float m_fRootArea;
        public int m_nNumSplits;
        public float m_fWeldLeg;
        public float m_fLapInsideDiameter;
        public float m_fLapOutsideDiameter;
        public char m_chIsCover;
        public float m_fLongDiameter;
        public float m_fShortDiameter;
        public float m_fDeflection;
        public float m_fPerimeter;
        public bool m_bFlangeShellMat;
        public float m_fAttShellThk;
        public bool m_bFullBoltLoad;
        public bool m_bSeatingRigidity;
        public string m_strClass;
        public string m_strGrade;
        public bool m_bIsANSIFlange;
        public int m_nSeries;
        public float m_fNominalSize;
        /// <summary>
        /// This is the only double field, and its value never depends on the constructor arguments.
        /// </summary>
        public double m_faceThk;

        /// <summary>
        /// Callers must pass arguments by position in this exact order. Many float parameters sit
        /// next to each other, so two swapped values still compile and are stored in the wrong
        /// fields. The parameter order does not follow the field order; bsboltMat, for example,
        /// comes near the end even though m_bsboltMat is declared next to m_boltMat.
        /// </summary>
        public CFlange(int nType, string strDescription, float fInsideDiameter, float fOutsideDiameter, float fFaceInsideDiameter,
                       float fFaceOutsideDiameter, float fGasketInsideDiameter, float fGasketOutsideDiameter,
                       float fLargeHubThkness, float fSmallHubThkness, float fHubLength, CMat boltMat, float fBoltCircleDiameter,
                       float fBoltDiameter, int nThreadType, int nBoltNumber, float fGasketFactor,
                       float fGasketStress, int nSketch, int nColumn, float fThkness, float fNubbinWidth,
                       char chIncludeCorrosion, float fMatOperating, float fMatSeating, float fMatDesign,
                       float fAxialForce, float fBendMoment, float fGasketLength, float fGasketWidth,
                       float fRootArea, int nNumSplits, float fWeldLeg, float fLapInsideDiameter, float fLapOutsideDiameter,
                       char chIsCover, float fLongDiameter, float fShortDiameter, float fDeflection,
                       float fPerimeter, CBSMat bsboltMat, float fGasketFactorPart, float fGasketFactorStressPart,
                       int nSketchPart, int nColumnPart, bool bFlangeShellMat,
                       float fAttShellThk, bool bFullBoltLoad, bool bSeatingRigidity, string strClass, string strGrade, bool bIsANSIFlange,
                       int nSeries, float fNominalSize)
        {
            m_nType = nType;
            m_strDescription = strDescription;
            m_fInsideDiameter = fInsideDiameter;
            m_fOutsideDiameter = fOutsideDiameter;
            m_fFaceInsideDiameter = fFaceInsideDiameter;
            m_fFaceOutsideDiameter = fFaceOutsideDiameter;
            m_fGasketInsideDiameter = fGasketInsideDiameter;
            m_fGasketOutsideDiameter = fGasketOutsideDiameter;
            m_fLargeHubThkness = fLargeHubThkness;
            m_fSmallHubThkness = fSmallHubThkness;
            m_fHubLength = fHubLength;
            m_boltMat = boltMat;
            m_fBoltCircleDiameter = fBoltCircleDiameter;
            m_fBoltDiameter = fBoltDiameter;
            m_nThreadType = nThreadType;
            m_nBoltNumber = nBoltNumber;
            m_fGasketFactor = fGasketFactor;
            m_fGasketStress = fGasketStress;
            m_nSketch = nSketch;
            m_nColumn = nColumn;
            m_fThkness = fThkness;
            m_fNubbinWidth = fNubbinWidth;
            // The char flags m_chIncludeCorrosion and m_chIsCover are stored as given, without
            // limiting them to particular characters.
            m_chIncludeCorrosion = chIncludeCorrosion;
            m_fMatOperating = fMatOperating;
            m_fMatSeating = fMatSeating;
            m_fMatDesign = fMatDesign;
            m_fAxialForce = fAxialForce;
            m_fBendMoment = fBendMoment;
            m_fGasketLength = fGasketLength;
            m_fGasketWidth = fGasketWidth;
            m_fRootArea = fRootArea;
            m_nNumSplits = nNumSplits;
            m_fWeldLeg = fWeldLeg;
            m_fLapInsideDiameter = fLapInsideDiameter;
            m_fLapOutsideDiameter = fLapOutsideDiameter;
            m_chIsCover = chIsCover;
            m_fLongDiameter = fLongDiameter;
            m_fShortDiameter = fShortDiameter;
            m_fDeflection = fDeflection;
            m_fPerimeter = fPerimeter;
            // This is assigned from a late parameter, away from m_boltMat, so an instance carries
            // both bolt material objects side by side.
            m_bsboltMat = bsboltMat;
            m_fGasketFactorPart = fGasketFactorPart;
            // The parameter named fGasketFactorStressPart feeds m_fGasketStressPart, not
            // m_fGasketFactorPart, which was set from fGasketFactorPart just above.
            m_fGasketStressPart = fGasketFactorStressPart;
            m_nSketchPart = nSketchPart;
            m_nColumnPart = nColumnPart;
            m_bFlangeShellMat = bFlangeShellMat;
            m_fAttShellThk = fAttShellThk;
            m_bFullBoltLoad = bFullBoltLoad;
            m_bSeatingRigidity = bSeatingRigidity;
            m_strClass = strClass;
            m_strGrade = strGrade;
            m_bIsANSIFlange = bIsANSIFlange;
            m_nSeries = nSeries;
            m_fNominalSize = fNominalSize;
            // This constant is set regardless of m_bIsANSIFlange, m_nSeries or any other argument.
            m_faceThk = 0.0625;
        }
    }
}
