/*
 * Holds the input for a set of support legs on a parent element: leg geometry and section, pad
 * sizes, base plate and anchor bolt data, and flags for the extra checks. Objects come from the
 * full constructor, which copies each argument into its matching field, or from the short
 * constructor, which fills only the base detail data. GetLegDimArray looks up the section
 * dimensions for m_strSectionIdentifier in the shape table chosen by m_nDatabase and keeps them in
 * m_fdata. UpdateiProperties converts the stored values to display units and adds them to the
 * property dictionary from GetProperties.
 */
using System.Data.Sql;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace GalveVio
{
    /// <summary>
    /// Inherits the from-node, detail ID and distance from CDetail; everything else is public
    /// fields set by the constructors or assigned directly by callers.
    /// </summary>
    public class CLeg : CDetail
    {
        public float m_fCenterlineDiameter;
        public int m_nOrientation;
        public int m_nNumber;
        public string m_strSectionIdentifier;
        public float m_fLength; //Legs Length
        /// <summary>
        /// Kept as a single character flag rather than a bool; the reader in CLegDB takes the first
        /// character of its field, which throws if that field is empty.
        /// </summary>
        public char m_chPipe;  //Pipe Leg?
        public float m_fInsideDiameter;
        public float m_fOutsideDiameter;
        public float m_fYield;
        /// <summary>
        /// Values at or below 0.001 are replaced by 1.5 when CLegDB reads the leg.
        /// </summary>
        public float m_fK;      //slenderness
        public char m_chBraced;
        public float m_fPadWidth;
        public float m_fPadThickness;
        public float m_fPadLength;
        public char m_chRun107;
        public float m_fStartAngle;
        /// <summary>
        /// CLegDB sets this when the column count packed into field 19 is nonzero.
        /// </summary>
        public bool m_bTranslates;
        public int m_nDatabase;  // 0 for Steel Manual, 1 for AISC - W, M, S, HP, C, MC

        //CWE4.2: Base Plate Analysis
        public bool m_bAdvChk;
        /// <summary>
        /// CLegDB replaces values at or below 0.001 with 1.33 after building the leg.
        /// </summary>
        public float m_fOccLoadFactor;
        /// <summary>
        /// Shown in the property list scaled by the length factor, the same as m_fLength, so both
        /// are held in the same internal length units.
        /// </summary>
        public float m_fEffectiveLength;
        public bool m_bPerformBasePlate;
        public float m_fBoltCorrosion;
        public float m_fBoltDiameter;
        public float m_fEdgeDistance;
        public float m_fBoltArea;
        public float m_fConcreteStrength;
        public float m_fBasePlateLength;
        public float m_fThickness;
        public float m_fBasePlateWidth;
        public int m_nBoltNumber;
        public int m_nBoltNumberTen;
        public string m_strBasePlateMaterial;
        public string m_strBoltMaterial;
        public float m_fBasePlateStress;
        public float m_fBoltStress;
        public int m_nThreads;

        /// <summary>
        /// Text copy of the document's detail data taken when the leg is read; nothing in this
        /// class parses it.
        /// </summary>
        public string m_cCWEData;
        /// <summary>
        /// Pairs a section name with the dimension array filled by GetLegDimArray; szName stays
        /// null when the lookup gives a first value that is not positive.
        /// </summary>
        public struct Matrecord
        {
            public string szName;
            public float[] fArray;
 
        }
        public CLeg.Matrecord m_fdata;  //record of the material datebase

        /// <summary>
        /// Copies every argument into the field of the same name. Callers pass arguments by
        /// position, so the parameter order here decides which field each value from CLegDB lands
        /// in.
        /// </summary>
        public CLeg(int nFromNode
                    , string strDetailID
                    , float fDistance
                    , float fCenterlineDiameter
                    , int nOrientation
                    , int nNumber
                    , string strSectionIdentifier
                    , float fLength
                    , char chPipe
                    , float fInsideDiameter
                    , float fOutsideDiameter
                    , float fYield
                    , float fK
                    , char chBraced
                    , float fPadWidth
                    , float fPadThickness
                    , float fPadLength
                    , char chRun107
                    , float fStartAngle
                    , bool  bPerformBasePlate
                    , float fBoltCorrosion
                    , float fBoltDiameter
                    , float fEdgeDistance
                    , float fBoltArea
                    , float fConcreteStrength
                    , float fBasePlateLength
                    , float fThickness
                    , float fBasePlateWidth
                    , int   nBoltNumber
                    , int   nBoltNumberTen
                    , string strBasePlateMaterial
                    , string strBoltMaterial
                    , float fBasePlateStress
                    , float fBoltStress
                    , int   nThreads
                    , bool bTranslates
                    , int nDatabase
                    , bool bAdvChk
                    , string cCWEData
                    , float fOccLoadFactor
                    , float fEffectiveLength)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_fCenterlineDiameter = fCenterlineDiameter;
            m_nOrientation = nOrientation;
            m_nNumber = nNumber;
            m_strSectionIdentifier = strSectionIdentifier;
            m_fLength = fLength;
            m_chPipe = chPipe;
            m_fInsideDiameter = fInsideDiameter;
            m_fOutsideDiameter = fOutsideDiameter;
            m_fYield = fYield;
            m_fK = fK;
            m_chBraced = chBraced;
            m_fPadWidth = fPadWidth;
            m_fPadThickness = fPadThickness;
            m_fPadLength = fPadLength;
            m_chRun107 = chRun107;
            m_fStartAngle = fStartAngle;

            m_bPerformBasePlate =  bPerformBasePlate;
            m_fBoltCorrosion = fBoltCorrosion ;
            m_fBoltDiameter = fBoltDiameter ;
            m_fEdgeDistance = fEdgeDistance ;
            m_fBoltArea = fBoltArea ;
            m_fConcreteStrength = fConcreteStrength ;
            m_fBasePlateLength = fBasePlateLength ;
            m_fThickness = fThickness ;
            m_fBasePlateWidth = fBasePlateWidth ;
            m_nBoltNumber = nBoltNumber ;
            m_nBoltNumberTen = nBoltNumberTen ;
            m_strBasePlateMaterial = strBasePlateMaterial ;
            m_strBoltMaterial = strBoltMaterial ;
            m_fBasePlateStress = fBasePlateStress ;
            m_fBoltStress = fBoltStress ;
            m_nThreads = nThreads;

            m_bTranslates = bTranslates;
            m_nDatabase = nDatabase;
            m_bAdvChk = bAdvChk;
            m_fOccLoadFactor = fOccLoadFactor;
            m_fEffectiveLength = fEffectiveLength;
            
            m_cCWEData = cCWEData;
            // Registers parent codes 1 through 5 in the base list m_validParents; both
            // constructors add the same set, so a leg built either way accepts the same parents.
            m_validParents.Add(1);
            m_validParents.Add(2);
            m_validParents.Add(3);
            m_validParents.Add(4);
            m_validParents.Add(5);
        }

        /// <summary>
        /// Leaves every leg-specific field at its default (zero, null, '\0' or false) and only
        /// fills the base detail data and the parent codes.
        /// </summary>
        public CLeg(int nFromNode, string strDetailID, float fDistance)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_validParents.Add(1);
            m_validParents.Add(2);
            m_validParents.Add(3);
            m_validParents.Add(4);
            m_validParents.Add(5);
        }

        /// <summary>
        /// Replaces m_fdata on every call with a new record and a fresh 28-element array, so any
        /// earlier lookup result is discarded. Global.GetShapeDimArray fills the array by reference
        /// from the shape table picked by m_nDatabase.
        /// </summary>
        public void GetLegDimArray()
        {
            m_fdata = new Matrecord();
            m_fdata.fArray = new float[28];
            Global.GetShapeDimArray(m_nDatabase , m_strSectionIdentifier, ref m_fdata.fArray);
            // The section name is kept only when the first dimension comes back positive; with 0
            // or a negative value szName stays null, so a null name marks a lookup that gave no
            // positive first value.
            if (m_fdata.fArray[0] > 0)
            {
                m_fdata.szName = m_strSectionIdentifier;// save shape name in real material 
            }
    }

        /// <summary>
        /// Adds one entry per displayed value to the dictionary from GetProperties using
        /// Dictionary.Add, which throws if a key already exists, so every description built here
        /// must differ and must not already be present. Each number is the stored value times the
        /// matching factor in unit, labelled with the matching text from unitLabel; for example
        /// m_fLength 10 with unit.m_fLength 2.5 is listed as 25 under the length label.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            Dictionary<string , string> dicProperties = GetProperties ();
            dicProperties.Add( Properties.Resources.ElementDescription , m_strDetailID);
            dicProperties.Add( Properties.Resources.FromNode , m_nFromNode.ToString());

            string szValue;
            szValue = ((float)(m_fCenterlineDiameter * unit.m_fDiameter)).ToString();
            string szDescription = Properties.Resources.LegCenterLineDiameter + " " + unitLabel.m_strDiameter;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((int)m_nNumber).ToString();
            szDescription = Properties.Resources.LegNumberOfLegs;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((string)m_strSectionIdentifier) ?? "";
            szDescription = Properties.Resources.LegSectionIdentifier;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fLength * unit.m_fLength)).ToString();
            szDescription = Properties.Resources.LegLengthOfLegs + " " + unitLabel.m_strLength;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fInsideDiameter * unit.m_fDiameter)).ToString();
            szDescription = Properties.Resources.LegInsideDiameter + " " + unitLabel.m_strDiameter;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fOutsideDiameter * unit.m_fDiameter)).ToString();
            szDescription = Properties.Resources.LegOutSideDiameter + " " + unitLabel.m_strDiameter;
            dicProperties.Add(szDescription, szValue ?? "");
            // Pad width, thickness and length, like the bolt sizes, edge distance and base plate
            // sizes further down, use the thickness factor and label rather than the length ones.
            szValue = ((float)(((float)m_fPadWidth) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegPadWidth + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fPadThickness) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegPadThck + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fPadLength) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegPadLen + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            // The start angle is listed as stored, with a fixed degree label and no unit
            // conversion.
            szValue = ((float)(((float)m_fStartAngle))).ToString();
            szDescription = Properties.Resources.LegStartAngle + " deg.";
            dicProperties.Add(szDescription, szValue ?? "");
            // The database selector is listed as its raw integer code.
            szValue = ((int)m_nDatabase).ToString();
            szDescription = Properties.Resources.LegDatabase;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fEffectiveLength) * unit.m_fLength)).ToString();
            szDescription = Properties.Resources.LegEffectiveLen + " " + unitLabel.m_strLength;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fBoltCorrosion) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegBoltCorr + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fBoltDiameter) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegBoltDia + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fEdgeDistance) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegEdgeDistance + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            // Bolt area and concrete strength use the area and stress factors instead of a length
            // factor.
            szValue = ((float)(((float)m_fBoltArea) * unit.m_fArea)).ToString();
            szDescription = Properties.Resources.LegBoltArea + " " + unitLabel.m_strArea;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fConcreteStrength) * unit.m_fStress)).ToString();
            szDescription = Properties.Resources.LegConcreteStrength + " " + unitLabel.m_strStress;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fBasePlateLength) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegBasePlateLength + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fThickness) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegBasePlateThickness + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(((float)m_fBasePlateWidth) * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LegBasePlateWidth + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((int)m_nBoltNumber ).ToString();
            szDescription = Properties.Resources.LegBoltNumbe;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((string)m_strBoltMaterial) ?? "";
            szDescription = Properties.Resources.LegBoltMat;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((string)m_strBasePlateMaterial) ?? "";
            szDescription = Properties.Resources.LegBasePlateMat;
            dicProperties.Add(szDescription, szValue ?? "");
            // szValue is not reassigned before this entry, so it lists the base plate material
            // text again under the material name label.
            szDescription = Properties.Resources.MaterialName; 
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((int)m_nThreads).ToString();
            szDescription = Properties.Resources.LegThreads; 
            dicProperties.Add (szDescription , szValue ?? "");
        }
      
    }
}
