/*
 * Stores the input values for one tube definition in public fields and turns a subset of them into
 * display strings keyed by localized labels. The full constructor copies each argument into its
 * matching field, while the parameterless one leaves every field at zero or false.
 * UpdateiProperties reads the fields, multiplies measured values by a factor taken from a CUnit,
 * appends the matching CUnitLabel text to each resource key, and adds the pairs to a private
 * dictionary. GetProperties hands that dictionary out, so callers set the fields, call
 * UpdateiProperties once, and then read GetProperties.
 */
using System.Collections.Generic;//for Dictionary

namespace GalveVio
{
    public class CTube
    {
        /// <summary>
        /// Exported scaled by unit.m_fArea; it is the only field in this class that uses the area
        /// factor.
        /// </summary>
        public float m_fTubeArea;
        /// <summary>
        /// Exported scaled by the thickness factor and labelled with the thickness unit.
        /// </summary>
        public float m_fTubeCA;
        /// <summary>
        /// m_fDist1Supt, m_fDist2Supt and m_fDistInnerMost are exported scaled by the diameter
        /// factor, not a length factor.
        /// </summary>
        public float m_fDist1Supt;
        public float m_fDist2Supt;
        public float m_fDistInnerMost;
        public float m_fTubeFillet;
        /// <summary>
        /// m_nNumGrooves and m_nNumHoles are exported as plain integers, with no unit factor and no
        /// unit text in the key.
        /// </summary>
        public int m_nNumGrooves;
        public float m_fHoleDiaDh;
        public int m_nNumHoles;
        public int m_nJointType;
        public float m_fEndCondK;
        public float m_fLenExpPortion;
        public float m_fTubeLength;
        public int m_nTubeLoadMethod;
        public float m_fTubeOD;
        /// <summary>
        /// Shown as "Triangular" when 0 and as "Square" for any other value, including negative
        /// ones.
        /// </summary>
        public int m_nTubePattern;
        public float m_fPerimeter;
        public float m_fTubePitch;
        public float m_fTubePresPo;
        public float m_fTubePresPt;
        public float m_fTubeRadiusOuter;
        public float m_fTubeReliabilty;
        public float m_fSl;
        public float m_fTubeStrength;
        public bool m_bTested;
        public float m_fTubeThickness;
        /// <summary>
        /// Shown as "Full Strength" for 0, "Partial Strength" for 1 and "Seal/No Weld" for every
        /// other value.
        /// </summary>
        public int m_nWeldJointType;
        public bool m_bWeldedTube;
        public float m_fTubeGrooveWeld;
        public int m_nTubeLenBasis;
        public float m_fTubeSideSpecificGravity;
        public float m_fChannelSide_ltx;
        public float m_fShellSide_ltx;
        public bool m_bUseAltltxInput;

        /// <summary>
        /// Created by the field initializer, so both constructors get an empty dictionary; only
        /// UpdateiProperties adds to it, and keys must be unique because entries go in through Add.
        /// </summary>
        private Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Assigns every argument unchanged to the field of the same name, with no range checks or
        /// unit conversion; it does not fill the property dictionary. Many neighbouring parameters
        /// share a type, so arguments passed in the wrong order still compile and land in the wrong
        /// fields.
        /// </summary>
        public CTube(
            float fTubeArea,
             float fTubeCA,
             float fDist1Supt,
             float fDist2Supt,
             float fDistInnerMost, 
             float fTubeFillet, 
             int nNumGrooves, 
             float fHoleDiaDh, 
             int nNumHoles, 
             int nJointType, 
             float fEndCondK, 
             float fLenExpPortion, 
             float fTubeLength, 
             int nTubeLoadMethod, 
             float fTubeOD, 
             int nTubePattern, 
             float fPerimeter, 
             float fTubePitch, 
             float fTubePresPo, 
             float fTubePresPt, 
             float fTubeRadiusOuter, 
             float fTubeReliabilty, 
             float fSl, 
             float fTubeStrength, 
             bool bTested, 
             float fTubeThickness, 
             int nWeldJointType, 
             bool bWeldedTube, 
             float fTubeGrooveWeld,
             int nTubeLenBasis, 
             float fTubeSideSpecificGravity,
             float fChannelSide_ltx, 
             float fShellSide_ltx, 
             bool bUseAltltxInput)
        {
            m_fTubeArea = fTubeArea ;
            m_fTubeCA = fTubeCA ;
            m_fDist1Supt = fDist1Supt ;
            m_fDist2Supt = fDist2Supt ;
            m_fDistInnerMost = fDistInnerMost;
            m_fTubeFillet = fTubeFillet ;
            m_nNumGrooves = nNumGrooves ;
            m_fHoleDiaDh = fHoleDiaDh ;
            m_nNumHoles = nNumHoles ;
            m_nJointType = nJointType ;
            m_fEndCondK = fEndCondK ;
            m_fLenExpPortion = fLenExpPortion ;
            m_fTubeLength = fTubeLength ;
            m_nTubeLoadMethod = nTubeLoadMethod ;
            m_fTubeOD = fTubeOD ;
            m_nTubePattern = nTubePattern ;
            m_fPerimeter = fPerimeter ;
            m_fTubePitch = fTubePitch ;
            m_fTubePresPo = fTubePresPo ;
            m_fTubePresPt = fTubePresPt ;
            m_fTubeRadiusOuter = fTubeRadiusOuter ;
            m_fTubeReliabilty = fTubeReliabilty ;
            m_fSl = fSl ;
            m_fTubeStrength = fTubeStrength ;
            m_bTested = bTested ;
            m_fTubeThickness = fTubeThickness ;
            m_nWeldJointType = nWeldJointType ;
            m_bWeldedTube = bWeldedTube ;
            m_fTubeGrooveWeld = fTubeGrooveWeld ;
            m_nTubeLenBasis = nTubeLenBasis ;
            m_fTubeSideSpecificGravity = fTubeSideSpecificGravity;
            m_fChannelSide_ltx = fChannelSide_ltx ;
            m_fShellSide_ltx = fShellSide_ltx ;
            m_bUseAltltxInput = bUseAltltxInput ;
        }

        /// <summary>
        /// Leaves all fields at their defaults; the dictionary still exists, so GetProperties
        /// returns an empty dictionary rather than null.
        /// </summary>
        public CTube()
        {
        }

        ~CTube()
        {
        }

        public Dictionary<string, string> GetProperties()
        {
            // Returns the same dictionary instance on every call, not a copy, so entries added
            // later by UpdateiProperties and any changes a caller makes are seen by every holder.
            return propertyDictionary;
        }

        /// <summary>
        /// Adds twenty entries, one per exported field, in a fixed order. Each measured value is
        /// field times unit factor, turned into text by string concatenation. Each key is the
        /// resource text plus a space plus the unit label. A second call on the same instance
        /// throws ArgumentException at the first Add, because Dictionary.Add rejects an existing
        /// key. If unit is null, the hole-count and pattern entries are already in place when the
        /// thickness line throws.
        /// </summary>
        public void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            
            //num
            string strNumHoles = "" + m_nNumHoles;
            string strNumHolesKey = GalveVio.Properties.Resources.TubeNumberOfHoles;
            propertyDictionary.Add(strNumHolesKey, strNumHoles != null ? strNumHoles : "");

                       
            //pattern
            string strPattern = "";
            // Only an exact 0 selects the triangular text; there is no separate case for
            // out-of-range codes.
            if (m_nTubePattern == 0)
                strPattern = "Triangular";
            else
                strPattern = "Square";

            string strTubePattern = GalveVio.Properties.Resources.TubePattern;
            propertyDictionary.Add(strTubePattern, strPattern != null ? strPattern : "");
            
            //Thickness
            string strTubeThickness = "" + m_fTubeThickness * unit.m_fThkness;
            string strTubeThicknessKey = GalveVio.Properties.Resources.TubeWallThickness 
                                            + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubeThicknessKey, strTubeThickness != null ? strTubeThickness : "");
            
            //Corrosion Allowance
            string strTubeCorrossionAllow = "" + m_fTubeCA * unit.m_fThkness;
            string strTubeCorrossionAllowKey = GalveVio.Properties.Resources.TubeCorrossionAllow 
                                            + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubeCorrossionAllowKey, strTubeCorrossionAllow != null ? strTubeCorrossionAllow : "");

            //Dia
            string strTubeOD = "" + m_fTubeOD * unit.m_fDiameter;
            string strTubeODKey = GalveVio.Properties.Resources.TubeOutDia
                                + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubeODKey, strTubeOD != null ? strTubeOD : "");

            //Pitch
            string strTubePitch = "" + m_fTubePitch * unit.m_fThkness;
            string strTubePitchKey = GalveVio.Properties.Resources.TubePitch
                                + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubePitchKey, strTubePitch != null ? strTubePitch : "");

            //Length
            string strTubeLengthOfExpandedPortion = "" + m_fLenExpPortion * unit.m_fThkness;
            string strTubeLengthOfExpandedPortionKey = GalveVio.Properties.Resources.TubeLengthOfExpandedPortion + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubeLengthOfExpandedPortionKey, strTubeLengthOfExpandedPortion != null ? strTubeLengthOfExpandedPortion : "");

            //DistInnerMost
            string strTubeDistanceBetInnermostTubeCenter = "" + m_fDistInnerMost * unit.m_fDiameter;
            string strTubeDistanceBetInnermostTubeCenterKey = GalveVio.Properties.Resources.TubeDistanceBetInnermostTubeCenter
                                                            + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubeDistanceBetInnermostTubeCenterKey, strTubeDistanceBetInnermostTubeCenter != null ? strTubeDistanceBetInnermostTubeCenter : "");

            //Dist1Supt
            string strTubeDist1Supt = "" + m_fDist1Supt * unit.m_fDiameter;
            string strTubeDist1SuptKey = GalveVio.Properties.Resources.Tube1stTubeSupport
                                        + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubeDist1SuptKey, strTubeDist1Supt != null ? strTubeDist1Supt : "");

            //Dist2Supt
            string strTubeDist2Supt = "" + m_fDist2Supt * unit.m_fDiameter;
            string strTubeDist2SuptKey = GalveVio.Properties.Resources.Tube2ndTubeSupport
                                        + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubeDist2SuptKey, strTubeDist2Supt != null ? strTubeDist2Supt : "");

            //Hole Diameter
            string strTubeHoleDia = "" + m_fHoleDiaDh * unit.m_fDiameter;
            string strTubeHoleDiaKey = GalveVio.Properties.Resources.TubeHoleDia
                                + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubeHoleDiaKey, strTubeHoleDia != null ? strTubeHoleDia : "");



            //Grooves
            string strTubeNumberofGroovesInHole = "" + m_nNumGrooves;
            string strTubeNumberofGroovesInHoleKey = GalveVio.Properties.Resources.TubeNumberofGroovesInHole;
            propertyDictionary.Add(strTubeNumberofGroovesInHoleKey, strTubeNumberofGroovesInHole != null ? strTubeNumberofGroovesInHole : "");

            //Tube Expansion PO
            string strTubeExpansionPO = "" + m_fTubePresPo * unit.m_fPressure;
            string strTubeExpansionPOKey = GalveVio.Properties.Resources.TubeExpansionPO
                                        + " " + unitLabel.m_strPressure;
            propertyDictionary.Add(strTubeExpansionPOKey, strTubeExpansionPO != null ? strTubeExpansionPO : "");

            //Tube Differential Thermal Expansion
            string strTubeDiffThermalExpanasion = "" + m_fTubePresPt * unit.m_fPressure;
            string strTubeDiffThermalExpanasionKey = GalveVio.Properties.Resources.TubeDiffThermalExpanasion
                                                    + " " + unitLabel.m_strPressure;
            propertyDictionary.Add(strTubeDiffThermalExpanasionKey, strTubeDiffThermalExpanasion != null ? strTubeDiffThermalExpanasion : "");

            //Tube Area 
            string strTubeArea = "" + m_fTubeArea * unit.m_fArea;
            string strTubeAreaKey = GalveVio.Properties.Resources.TubeArea + " " + unitLabel.m_strArea;
            propertyDictionary.Add(strTubeAreaKey, strTubeArea != null ? strTubeArea : "");

            //Tube Perimeter 
            string strTubePerimeter = "" + m_fPerimeter * unit.m_fDiameter;
            string strTubePerimeterKey = GalveVio.Properties.Resources.TubePerimeter
                                        + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubePerimeterKey, strTubePerimeter != null ? strTubePerimeter : "");

            //Tube Weld Joint Type
            string strTubeFullStrength = "";
            // The three-way choice shown on the field; the resulting text is stored without a
            // unit.
            if (m_nWeldJointType == 0)
                strTubeFullStrength = "Full Strength";
            else if (m_nWeldJointType == 1)
                strTubeFullStrength = "Partial Strength";
            else
                strTubeFullStrength = "Seal/No Weld";
            string strTubeWeldJointType = GalveVio.Properties.Resources.TubeWeldJointType;
            propertyDictionary.Add(strTubeWeldJointType, strTubeFullStrength != null ? strTubeFullStrength : "");

            //Tube Reliabilty factor
            string strTubeReliabilty = "" + m_fTubeReliabilty;
            string strTubeReliabiltyKey = GalveVio.Properties.Resources.TubeRealibilityFactor;
            propertyDictionary.Add(strTubeReliabiltyKey, strTubeReliabilty != null ? strTubeReliabilty : "");

            //Tube Groove Weld
            string strTubeGrooveWeld = "" + m_fTubeGrooveWeld * unit.m_fThkness;

            string strTubeGrooveWeldKey = GalveVio.Properties.Resources.TubeGorrveWeld
                + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubeGrooveWeldKey, strTubeGrooveWeld != null ? strTubeGrooveWeld : "");


            //Spec Gravity
            string strTubeSpecGravity = "" + m_fTubeSideSpecificGravity;
            string strTubeSpecGravityKey = GalveVio.Properties.Resources.TubeSpecificGravity;
            propertyDictionary.Add(strTubeSpecGravityKey, strTubeSpecGravity != null ? strTubeSpecGravity : "");

        }




    }
}
