/*
 * Stores the geometry and option values of one tubesheet element in public fields and exports part
 * of them as display strings. The full constructor copies each argument into its field.
 * UpdateiProperties then adds the description, the from-node number and fourteen dimensions, each
 * multiplied by a length, thickness or diameter factor from CUnit and keyed by resource text plus
 * the CUnitLabel unit. GetProperties hands out that dictionary. The step dimensions, side flags
 * and several other fields are set by the constructor but not written to the dictionary.
 */
using System.Collections.Generic;//for Dictionary


namespace GalveVio
{
    public class CTubesheet
    {
        /// <summary>
        /// UpdateiProperties writes the four shell band entries whatever this flag holds.
        /// </summary>
        public bool m_bShellBand;
        /// <summary>
        /// m_fCass and m_fCats are exported scaled by the thickness factor under the shell-side and
        /// channel-side corrosion allowance keys.
        /// </summary>
        public float m_fCass;
        public float m_fCats;
        public int m_nClamped;
        /// <summary>
        /// The only reference-type field; it stays null after the parameterless constructor and is
        /// passed to the dictionary as it is.
        /// </summary>
        public string m_Description;
        /// <summary>
        /// The only value in this class scaled by unit.m_fLength.
        /// </summary>
        public float m_fDfrom;
        /// <summary>
        /// Exported scaled by the diameter factor, alongside the backing ring inner and outer
        /// diameters.
        /// </summary>
        public float m_fDimG;
        public float m_fExtThk;
        public bool m_bExtended;
        public float m_fGrooveDepth;
        public int m_nGasketSide;
        public bool m_bLoadsTrans;
        public float m_fTubesheetOD;
        public float m_fShellBandAdjThk;
        public float m_fShellBandCa;
        /// <summary>
        /// m_fShellBandL1 and m_fShellBandL1p are both exported scaled by the thickness factor.
        /// </summary>
        public float m_fShellBandL1;
        public float m_fTubesheetThk;
        public int m_nTubesheetType;
        public float m_fShellBandL1p;

        /// <summary>
        /// Exported as a plain integer, with no unit factor or label.
        /// </summary>
        public int m_nFromNode;
        public float m_fBackID;
        public float m_fBackOD;
        public float m_fBackThk;
        public float m_fWeldLeg;
        public float m_fLaneArea;
        public bool m_bDownTSVector;
        public float m_fTrOvrT;
        /// <summary>
        /// This group of dimensions is stored by the constructor and is not among the entries
        /// UpdateiProperties writes.
        /// </summary>
        public float m_fdt1;
        public float m_fht1;
        public float m_fdt2;
        public float m_fht2;
        public float m_fds1;
        public float m_fhs1;
        public float m_fds2;
        public float m_fhs2;
        public float m_fComputedValue;
        public bool m_bIsSteppedTubeSheet;

        public bool m_bFlatonTubeSide;
        public bool m_bFlatonShellSide;
        public bool m_bTubeStep1;
        public bool m_bTubeStep2;
        public bool m_bShellStep1;
        public bool m_bShellStep2;

        /// <summary>
        /// Empty until UpdateiProperties runs; keys must be unique because entries go in through
        /// Add.
        /// </summary>
        private Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();


        /// <summary>
        /// Copies each argument unchanged into the matching field, with no checks. The last two
        /// parameters are bIsSteppedTubeSheet then fComputedValue, so callers must follow the
        /// parameter order. Many adjacent float parameters mean swapped arguments still compile.
        /// </summary>
        public CTubesheet(
            bool bShellBand,
            float fCass,
            float fCats,
            int nClamped,
            string Description,
            float fDfrom,
            float fDimG,
            float fExtThk,
            bool bExtended,
            float fGrooveDepth,
            int nGasketSide,
            bool bLoadsTrans,
            float fTubesheetOD,
            float fShellBandAdjThk,
            float fShellBandCa, 
            float fShellBandL1,
            float fTubesheetThk, 
            int nTubesheetType,
            float fShellBandL1p,

            int nFromNode, 
            float fBackID, 
            float fBackOD, 
            float fBackThk, 
            float fWeldLeg, 
            float fLaneArea, 
            bool bDownTSVector, 
            float fTrOvrT, 
            float fdt1, 
            float fht1, 
            float fdt2, 
            float fht2, 
            float fds1, 
            float fhs1, 
            float fds2, 
            float fhs2,
            bool bFlatonTubeSide, 
            bool bFlatonShellSide, 
            bool bTubeStep1, 
            bool bTubeStep2, 
            bool bShellStep1, 
            bool bShellStep2, 
            bool bIsSteppedTubeSheet, 
            float fComputedValue)
        {
            m_bShellBand = bShellBand;
            m_fCass = fCass;
            m_fCats = fCats;
            m_nClamped = nClamped;
            m_Description = Description;
            m_fDfrom = fDfrom;
            m_fDimG = fDimG ;
            m_fExtThk = fExtThk ;
            m_bExtended = bExtended ;
            m_fGrooveDepth = fGrooveDepth ;
            m_nGasketSide = nGasketSide;
            m_bLoadsTrans = bLoadsTrans ;
            m_fTubesheetOD = fTubesheetOD ;
            m_fShellBandAdjThk = fShellBandAdjThk ;
            m_fShellBandCa = fShellBandCa;
            m_fShellBandL1 = fShellBandL1;
            m_fTubesheetThk = fTubesheetThk ;
            m_nTubesheetType = nTubesheetType ;
            m_fShellBandL1p = fShellBandL1p ;
            m_nFromNode = nFromNode ;
            m_fBackID = fBackID;
            m_fBackOD = fBackOD ;
            m_fBackThk = fBackThk ;
            m_fWeldLeg = fWeldLeg ;
            m_fLaneArea = fLaneArea ;
            m_bDownTSVector = bDownTSVector ;
            m_fTrOvrT = fTrOvrT ;
            m_fdt1 = fdt1 ;
            m_fht1 = fht1 ;
            m_fdt2 = fdt2 ;
            m_fht2 = fht2 ;
            m_fds1 = fds1 ;
            m_fhs1 = fhs1 ;
            m_fds2 = fds2 ;
            m_fhs2 = fhs2 ;
            m_fComputedValue = fComputedValue;
            m_bIsSteppedTubeSheet = bIsSteppedTubeSheet;
            m_bFlatonTubeSide = bFlatonTubeSide ;
            m_bFlatonShellSide = bFlatonShellSide ;
            m_bTubeStep1 = bTubeStep1 ;
            m_bTubeStep2 = bTubeStep2 ;
            m_bShellStep1 = bShellStep1 ;
            m_bShellStep2 = bShellStep2 ;
        }

        /// <summary>
        /// Fields keep their defaults and m_Description stays null; the dictionary still exists, so
        /// GetProperties returns an empty dictionary.
        /// </summary>
        public CTubesheet()
        {
        }

        ~CTubesheet()
        {
        }

        public Dictionary<string, string> GetProperties()
        {
            // Returns the same instance on each call, so callers see later additions and share any
            // changes they make.
            return propertyDictionary;
        }

        /// <summary>
        /// Adds sixteen entries in a fixed order: two unscaled ones, then fourteen values computed
        /// as field times unit factor, whose keys are resource text plus a space plus the unit
        /// label. Calling it twice on one instance throws ArgumentException at the first Add,
        /// because the key already exists. A null unit throws only after the description and node
        /// entries have been added.
        /// </summary>
        public void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            // Dictionary permits a null value, so a null m_Description is stored as null rather
            // than as an empty string.
            propertyDictionary.Add(GalveVio.Properties.Resources.ElementDescription, m_Description);
            //from node
            propertyDictionary.Add(GalveVio.Properties.Resources.FromNode, "" + m_nFromNode);          
 
            //Dist From Node
            string strTubesheetDistFromNode = "" + m_fDfrom * unit.m_fLength;

            string strTubesheetDistFromNodeKey = GalveVio.Properties.Resources.TubesheetDistFromNode
                                                + " " + unitLabel.m_strLength;
            propertyDictionary.Add(strTubesheetDistFromNodeKey, strTubesheetDistFromNode != null ? strTubesheetDistFromNode : "");
            
            //Tubesheet Thickness
            string strTubesheetThickness = "" + m_fTubesheetThk * unit.m_fThkness;

            string strTubesheetThicknessKey = GalveVio.Properties.Resources.TubesheetThickness
                                            + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetThicknessKey, strTubesheetThickness != null ? strTubesheetThickness : "");
            

            //Tubesheet CorrAllowShellSide
            string strTubesheetCorrAllowShellSide = "" + m_fCass * unit.m_fThkness;

            string strTubesheetCorrAllowShellSideKey = GalveVio.Properties.Resources.TubesheetCorrAllowShellSide
                                                        + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetCorrAllowShellSideKey, strTubesheetCorrAllowShellSide != null ? strTubesheetCorrAllowShellSide : "");

            //Tubesheet CorrAllowChannelSide
            string strTubesheetCorrAllowChannelSide = "" + m_fCats * unit.m_fThkness;

            string strTubesheetCorrAllowChannelSideKey = GalveVio.Properties.Resources.TubesheetCorrAllowChannelSide
                                                        + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetCorrAllowChannelSideKey, strTubesheetCorrAllowChannelSide != null ? strTubesheetCorrAllowChannelSide : "");


            //Tubesheet DepthOfGroove
            string strTubesheetDepthOfGroove = "" + m_fGrooveDepth * unit.m_fThkness;

            string strTubesheetDepthOfGrooveKey = GalveVio.Properties.Resources.TubesheetDepthOfGroove
                                                + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetDepthOfGrooveKey, strTubesheetDepthOfGroove != null ? strTubesheetDepthOfGroove : "");

            //Tubesheet Weld Leg Back
            string strTubesheetWeldLegBack = "" + m_fWeldLeg * unit.m_fThkness;

            string strTubesheetWeldLegBackKey = GalveVio.Properties.Resources.TubesheetWeldLegBack
                                                + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetWeldLegBackKey, strTubesheetWeldLegBack != null ? strTubesheetWeldLegBack : "");


            //Tubesheet BackingRingThck
            string strTubesheetBackingRingThck = "" + m_fBackThk * unit.m_fThkness;

            string strTubesheetBackingRingThckKey = GalveVio.Properties.Resources.TubesheetBackingRingThck
                                                        + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetBackingRingThckKey, strTubesheetBackingRingThck != null ? strTubesheetBackingRingThck : "");

            //Tubesheet BackingRingID
            string strTubesheetBackingRingID = "" + m_fBackID * unit.m_fDiameter;

            string strTubesheetBackingRingIDKey = GalveVio.Properties.Resources.TubesheetBackingRingID
                                                        + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubesheetBackingRingIDKey, strTubesheetBackingRingID != null ? strTubesheetBackingRingID : "");

            //Tubesheet BackingRingOD
            string strTubesheetBackingRingODThck = "" + m_fBackOD * unit.m_fDiameter;

            string strTubesheetBackingRingODThckKey = GalveVio.Properties.Resources.TubesheetBackingRingOD
                                                        + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubesheetBackingRingODThckKey, strTubesheetBackingRingODThck != null ? strTubesheetBackingRingODThck : "");

            //Tubesheet BackingRingGDimension
            string strTubesheetBackingRingGDimension = "" + m_fDimG * unit.m_fDiameter;

            string strTubesheetBackingRingGDimensionKey = GalveVio.Properties.Resources.TubesheetBackingRingGDimension
                                                            + " " + unitLabel.m_strDiameter;
            propertyDictionary.Add(strTubesheetBackingRingGDimensionKey, strTubesheetBackingRingGDimension != null ? strTubesheetBackingRingGDimension : "");


            //ShellBandAdjThk
            string strTubesheetShellBandAdjThk = "" + m_fShellBandAdjThk * unit.m_fThkness;
            string strTubesheetShellBandAdjThkKey = GalveVio.Properties.Resources.TubesheetShellThck
                                                            + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetShellBandAdjThkKey, strTubesheetShellBandAdjThk != null ? strTubesheetShellBandAdjThk : "");


            //ShellBandCa
            string strTubesheetShellBandCorrAllow = "" + m_fShellBandCa * unit.m_fThkness;

            string strTubesheetShellBandCorrAllowKey = GalveVio.Properties.Resources.TubesheetShellBandCorrAllow
                                                                + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetShellBandCorrAllowKey, strTubesheetShellBandCorrAllow != null ? strTubesheetShellBandCorrAllow : "");


            //ShellBandL1
            string strTubesheetShellBandFrontEndL1 = "" + m_fShellBandL1 * unit.m_fThkness;

            string strTubesheetShellBandFrontEndL1Key = GalveVio.Properties.Resources.TubesheetShellBandFrontEndL1
                                                                + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetShellBandFrontEndL1Key, strTubesheetShellBandFrontEndL1 != null ? strTubesheetShellBandFrontEndL1 : "");

            //ShellBandL1p
            string strTubesheetShellBandRearEndL1 = "" + m_fShellBandL1p * unit.m_fThkness;

            string strTubesheetShellBandRearEndL1Key = GalveVio.Properties.Resources.TubesheetShellBandRearEndL1
                                                                + " " + unitLabel.m_strThkness;
            propertyDictionary.Add(strTubesheetShellBandRearEndL1Key, strTubesheetShellBandRearEndL1 != null ? strTubesheetShellBandRearEndL1 : "");


        }

    }

}
