/*
 * Holds the input data for a tubesheet expansion joint and turns it into a table of display names
 * and values. An instance is built from all its values at once, or left empty by the default
 * constructor. UpdateiProperties then multiplies each stored dimension by a factor from the CUnit
 * it is given. Each key is a resource label with the matching CUnitLabel text appended.
 * GetProperties hands out the resulting dictionary. The dictionary is kept in the instance, and
 * entries are only ever added to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
//
//CTubesheetExpJt
namespace GalveVio
{
    public class CTubesheetExpJt
    {
        public float m_fJtCorrAll;	//!< Expansion joint corrosion allowance
        public float m_fCycles;	//!< Number of cycles for the expansion joint bellow
        public int m_nDesignOption;	//!< Design option to identify whether keeper plate, outer cylinder are used, and which to calculate the required bellow thickness
        public float m_fDfrom;	//!< Distance from the front end of the exchanger
        public float m_fJtID;	//!< Expansion joint inner diameter
        public float m_fKnuOffIn;	//!< Offset Dimension Inside Knuckle
        public float m_fKnuOffOut;	//!< Offset Dimension Outside Knuckle
        public float m_fKnuRadIn;	//!< Knuckle Radius Inside
        public float m_fKnuRadOut;	//!< Knuckle Radius Outside
        public float m_fLi;	//!< Shell cylinder length
        public int m_nNumElements;	//!< Number of guide elements evenly distributed between two tubesheets

        public float m_fJtOd;	// the outer diameter in app.26
        public bool m_bOuterCylChk; // whether using outer cylinder
        public float m_fOuterCylCA; // outer cylinder corrosion allowance
        public float m_fOuterCylLen; // outer cylinder length
        public string m_strOuterMatl; // outer cylinder matl
        public float m_fOuterCylThk; // outer cylinder thickness
     	public float m_fSpringCorr; //!< Corroded spring
        public float m_fSpringNew; //!< Un-currosed spring
        public int m_nJtType; // expansion joint type: 1 - bellow type, 2 - U-tube type

        public float m_fJtThickness; // Expansion joint bellow uncorroded thickness
        public float m_fOuterCylTemp; // outer cylinder temperature ( used for app.26 calculation )
        public CMat m_OuterCylMat;	//ASME II outer cylinder matl
        public CBSMat m_BSOuterCylMat;	//BS5500 outer cylinder matl
        public bool m_bCalcApp26;	//Expansion joint bellow calculation for APP26 specified thickness
        public int m_nThkCalcType;	//Expansion joint bellow calculation for APP26 one ply, two ply, three ply analysis
        public float m_fElasticMod; 	// Doing axial stiffness calculation, App 26
        public float m_fPoissonRat;	// Doing axial stiffness calculation, App 26
        public int m_nRunOpt; // Run operation mode, Allowable cycle calculation(0), Bellow thickness calculation(1)

        /// <summary>
        /// Filled only by UpdateiProperties and returned by GetProperties. Nothing shown here
        /// clears it, so entries from one call stay for the life of the object.
        /// </summary>
        private Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Assigns each argument to its field in the order given, with no range checks or unit
        /// conversion. The two material objects may be null; UpdateiProperties checks for that
        /// before reading them.
        /// </summary>
        public CTubesheetExpJt(float fJtCorrAll, float fCycles, int nDesignOption, float fDfrom, float fJtID, float fKnuOffIn,
            float fKnuOffOut, float fKnuRadIn, float fKnuRadOut, float fLi, int nNumElements,
            float fJtOd, bool bOuterCylChk, float fOuterCylCA, float fOuterCylLen, string strOuterMatl, float fOuterCylThk, float fSpringCorr,
            float fSpringNew, int nJtType,
            float fJtThickness, float fOuterCylTemp, CMat OuterCylMat, CBSMat BSOuterCylMat, bool bCalcApp26, int nThkCalcType,
            float fElasticMod, float fPoissonRat, int nRunOpt)
        {
            m_fJtCorrAll = fJtCorrAll;
            m_fCycles = fCycles;
            m_nDesignOption = nDesignOption;
            m_fDfrom = fDfrom;
            m_fJtID = fJtID;
            m_fKnuOffIn = fKnuOffIn;
            m_fKnuOffOut = fKnuOffOut;
            m_fKnuRadIn = fKnuRadIn;
            m_fKnuRadOut = fKnuRadOut;
            m_fLi = fLi;
            m_nNumElements = nNumElements;

            m_fJtOd = fJtOd;
            m_bOuterCylChk = bOuterCylChk;
            m_fOuterCylCA = fOuterCylCA;
            m_fOuterCylLen = fOuterCylLen;
            m_strOuterMatl = strOuterMatl;
            m_fOuterCylThk = fOuterCylThk;
            m_fSpringCorr = fSpringCorr;
            m_fSpringNew = fSpringNew;
            m_nJtType = nJtType;
            m_fJtThickness = fJtThickness;
            m_fOuterCylTemp = fOuterCylTemp;
            m_OuterCylMat = OuterCylMat;
            m_BSOuterCylMat = BSOuterCylMat;
            m_bCalcApp26 = bCalcApp26;
            m_nThkCalcType = nThkCalcType;
            m_fElasticMod = fElasticMod;
            m_fPoissonRat = fPoissonRat;
            m_nRunOpt = nRunOpt;
        }
        /// <summary>
        /// Leaves all fields at their defaults (zero, false, null). UpdateiProperties then writes
        /// zeros and a count of "0".
        /// </summary>
        public CTubesheetExpJt()
        {

        }
        ~CTubesheetExpJt()
        {

        }

        /// <summary>
        /// Returns the field itself, so the caller sees entries added later and can change the
        /// contents. It is empty until UpdateiProperties has run.
        /// </summary>
        public Dictionary<string, string> GetProperties()
        {
            return propertyDictionary;
        }
        /// <summary>
        /// Uses Dictionary.Add, which throws on a duplicate key. A second call on the same object
        /// therefore fails at the first key, and the catch leaves the dictionary as the first call
        /// filled it. Numbers are formatted with float.ToString(), so the decimal separator follows
        /// the current culture.
        /// </summary>
        public void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            // Any exception (null unit or unitLabel, duplicate key, null material name) stops
            // filling at that entry. Entries added before it remain, and the caller is not told.
            try
            {
                // The stored count is written as is, so 3 becomes "3".
                string strVal = m_nNumElements.ToString();
                string strName = Properties.Resources.ExpJtNumElements;
                propertyDictionary.Add(strName, strVal ?? "");

                // This is the first use of unit, so with a null unit only the element count has
                // been added when the exception is caught. Example: m_fDfrom 2 with m_fLength 25.4
                // gives "50.8".
                strVal = (m_fDfrom * unit.m_fLength).ToString();
                strName = (Properties.Resources.ExpJtDistFromFromNode + " " + unitLabel.m_strLength);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_nDesignOption).ToString();
                strName = (Properties.Resources.ExpJtDesignOption);
                propertyDictionary.Add(strName, strVal ?? "");

                // The inner and outer diameters use the diameter factor and label, not the length
                // ones.
                strVal = (m_fJtID * unit.m_fDiameter).ToString();
                strName = (Properties.Resources.ExpJtID + " " + unitLabel.m_strDiameter);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fJtOd * unit.m_fDiameter).ToString();
                strName = (Properties.Resources.ExpJtOD + " " + unitLabel.m_strDiameter);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fJtThickness * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtWallThck + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fJtCorrAll * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtCorrAllow + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                // The knuckle radii and the knuckle offsets that follow are scaled with the
                // thickness factor and labelled with the thickness unit.
                strVal = (m_fKnuRadIn * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtKnIN + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fKnuRadOut * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtKNout + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fKnuOffIn * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtKnOffDimInside + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fKnuOffOut * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtKnOffDimOutside + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                // The shell cylinder length is scaled with the thickness factor and labelled with
                // the thickness unit.
                strVal = (m_fLi * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtShellCylinderLength + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                // The cycle count is written unscaled, and its key ends with the fixed text "
                // Cycles" rather than a unit label.
                strVal = (m_fCycles).ToString();
                strName = (Properties.Resources.ExpJtDesiredCycleLife + " Cycles");
                propertyDictionary.Add(strName, strVal ?? "");

                // The Poisson ratio has no unit, so it is written unscaled and its key has no
                // suffix.
                strVal = (m_fPoissonRat).ToString();
                strName = (Properties.Resources.ExpJtPoissonRation);
                propertyDictionary.Add(strName, strVal ?? "");

                // The material text is written as stored; a null becomes an empty value.
                strVal = (m_strOuterMatl ?? "");
                strName = (Properties.Resources.ExpJtOuterCylinderMat);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fOuterCylThk * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtOuterCylinderThck + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fOuterCylCA * unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtOuterCylinderCorrAllow + " " + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                // The outer cylinder length is scaled with the diameter factor and labelled with
                // the diameter unit.
                strVal = (m_fOuterCylLen * unit.m_fDiameter).ToString();
                strName = (Properties.Resources.ExpJtOuterCylinderLength + " " + unitLabel.m_strDiameter);
                propertyDictionary.Add(strName, strVal ?? "");

                // The conversion is a scale followed by an offset. Example: a factor of 1.8 and an
                // offset of 32 turn a stored 100 into "212".
                strVal = (m_fOuterCylTemp * unit.m_fTemperature + unit.m_fOffset).ToString();
                strName = (Properties.Resources.ExpJtOuterCylinderTemp + " " + unitLabel.m_strTemperature);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fElasticMod * unit.m_fModulus).ToString();
                strName = (Properties.Resources.ExptJtElasticModulus + " " + unitLabel.m_strModulus);
                propertyDictionary.Add(strName, strVal ?? "");

                // Spring rates
                strVal = (m_fSpringCorr * unit.m_fForce / unit.m_fThkness).ToString();
                // The value is converted by the force factor divided by the thickness factor, and
                // the key ends in "force/thickness". Example: 100 with factors 4.448 and 25.4
                // gives about 17.51. Float division does not throw, so a zero thickness factor
                // yields an infinite or NaN string instead of an exception.
                strName = (Properties.Resources.ExpJtUserInputSpringRateCorroded + " " + unitLabel.m_strForce + "/" + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                strVal = (m_fSpringNew * unit.m_fForce / unit.m_fThkness).ToString();
                strName = (Properties.Resources.ExpJtUserInputSpringRateUnCorroded + " " + unitLabel.m_strForce + "/" + unitLabel.m_strThkness);
                propertyDictionary.Add(strName, strVal ?? "");

                // Material iProperties for outer cylinder
                if (Global.g_nDesignCode < 2)
                {
                    // Design codes below 2 read the ASME II material; other codes read the BS
                    // material. A pair of entries is added only when the material exists and has a
                    // non-empty name. A null m_strName throws here and is swallowed by the catch.
                    if (m_OuterCylMat != null && m_OuterCylMat.m_strName.CompareTo("") != 0)
                    {
                        strVal = (m_OuterCylMat.m_strName ?? "");
                        strName = (Properties.Resources.MaterialName);
                        propertyDictionary.Add(strName, strVal ?? "");

                        // The density is written unscaled, and neither fixed key carries a unit
                        // label.
                        propertyDictionary.Add(Properties.Resources.MaterialDensity, (m_OuterCylMat.m_fDensity).ToString());
                    }
                }
                else
                {
                    // Same check and output as the ASME branch, applied to the BS5500 material.
                    if (m_BSOuterCylMat != null && m_BSOuterCylMat.m_strName.CompareTo("") != 0)
                    {
                        strVal = (m_BSOuterCylMat.m_strName ?? "");
                        strName = (Properties.Resources.MaterialName);
                        propertyDictionary.Add(strName, strVal ?? "");

                        propertyDictionary.Add(Properties.Resources.MaterialDensity, (m_BSOuterCylMat.m_fDensity).ToString());
                    }
                }

            }
            catch
            {

            }
        }
    }
}
