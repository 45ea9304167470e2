/*
 * Fills the tube-sheet parts of a CInput document from records that have already been split into
 * string fields. Each Set method reads one record kind: main settings, front tubesheet, tube,
 * floating tubesheet, expansion joint, floating head, or the left or right gasket. Each one builds
 * a new object on pDoc, replacing any earlier one, and reads values at fixed array indices. The
 * layout and the derived values depend on pDoc.m_record.m_lKey thresholds and on
 * pDoc.m_nDesignCode, which selects CMat or CBSMat materials. SetExpansionJointData reads
 * pDoc.m_pTubesheetMain, so the main record must be loaded before it for the joint type to be
 * linked. Any field that is not a valid number makes Int32.Parse or Single.Parse throw
 * FormatException, and a short array throws IndexOutOfRangeException.
 */
using System;
using System.Data.SQLite;

namespace GalveVio
{
    public class CTubesheetDataDB
    {
        public CTubesheetDataDB()
        {
        }

        ~CTubesheetDataDB()
        {

        }

        /// <summary>
        /// Reads the main record from fields 2 to 21; fields 0 and 1 are not read here. Every field
        /// is guarded by a length test, so a blank field leaves the default value of the new
        /// CTubesheetMain. Non-blank text must still parse as a number, or the call throws. The two
        /// key checks at the end run after parsing on purpose, because they overwrite values that
        /// were just read.
        /// </summary>
        public void SetTubeSheetMainData(CInput pDoc, string[] szVesEle)
        {
            // A fresh object replaces any earlier one, so calling this twice discards the first
            // result. SetExpansionJointData later reads and may change this same instance.
            pDoc.m_pTubesheetMain = new CTubesheetMain();
            // This is the pattern for every field in this method: a blank field is skipped, and
            // non-blank text goes to Int32.Parse or Single.Parse. Single.Parse without a format
            // provider uses the current culture's decimal separator.
            if (szVesEle[2].Length > 0)
                pDoc.m_pTubesheetMain.m_nClass = Int32.Parse(szVesEle[2]);
            if (szVesEle[3].Length > 0)
                pDoc.m_pTubesheetMain.m_nExTypeBonnet = Int32.Parse(szVesEle[3]);
            if (szVesEle[4].Length > 0)
                pDoc.m_pTubesheetMain.m_nExTypeEnd = Int32.Parse(szVesEle[4]);
            if (szVesEle[5].Length > 0)
                pDoc.m_pTubesheetMain.m_nExTypeShell = Int32.Parse(szVesEle[5]);
            if (szVesEle[6].Length > 0)
                pDoc.m_pTubesheetMain.m_nMethod = Int32.Parse(szVesEle[6]);
            if (szVesEle[7].Length > 0)
                pDoc.m_pTubesheetMain.m_nTubeSheetType = Int32.Parse(szVesEle[7]);
            if (szVesEle[8].Length > 0)
                pDoc.m_pTubesheetMain.m_nUTubeStressOpt = Int32.Parse(szVesEle[8]);
            if (szVesEle[9].Length > 0)
                pDoc.m_pTubesheetMain.m_nFloatType = Int32.Parse(szVesEle[9]);
            if (szVesEle[10].Length > 0)
                pDoc.m_pTubesheetMain.m_nExpJtType = Int32.Parse(szVesEle[10]);

            // The 32-character buffer holds two groups of 16 positions: field 11 starts at offset
            // 0 and field 12 at offset 16. Positions that no field fills keep the default char
            // '\0'.
            pDoc.m_pTubesheetMain.m_strShellElements = new char[32];

            // Field 11 is copied with its full length. A 5-character value fills positions 0 to 4.
            // A value longer than 16 characters runs into the second group, where field 12, if
            // present, then overwrites it. More than 32 characters makes Array.Copy throw
            // ArgumentException.
            if (szVesEle[11].Length > 0)
            {
                char[] temp = szVesEle[11].ToCharArray();
                Array.Copy(temp, 0, pDoc.m_pTubesheetMain.m_strShellElements, 0, temp.Length);
            }
            // Field 12 lands at offset 16, so only 16 positions remain. A value longer than 16
            // characters makes Array.Copy throw ArgumentException because the destination is too
            // short.
            if (szVesEle[12].Length > 0)
            {
                char[] temp = szVesEle[12].ToCharArray();
                Array.Copy(temp, 0, pDoc.m_pTubesheetMain.m_strShellElements, 16, temp.Length);
            }
            if (szVesEle[13].Length > 0)
                pDoc.m_pTubesheetMain.m_fShellSideMAWP = Single.Parse(szVesEle[13]);
            if (szVesEle[14].Length > 0)
                pDoc.m_pTubesheetMain.m_fShellSideMAPnc = Single.Parse(szVesEle[14]);
            if (szVesEle[15].Length > 0)
                pDoc.m_pTubesheetMain.m_fShellSideHydro = Single.Parse(szVesEle[15]);
            if (szVesEle[16].Length > 0)
                pDoc.m_pTubesheetMain.m_fTubeSideMAWP = Single.Parse(szVesEle[16]);
            if (szVesEle[17].Length > 0)
                pDoc.m_pTubesheetMain.m_fTubeSideMAPnc = Single.Parse(szVesEle[17]);
            if (szVesEle[18].Length > 0)
                pDoc.m_pTubesheetMain.m_fTubeSideHydro = Single.Parse(szVesEle[18]);
            // Boolean fields are stored as integers. Convert.ToBoolean gives false for "0" and
            // true for any other integer, so "2" also yields true. Text such as "true" fails in
            // Int32.Parse first.
            if (szVesEle[19].Length > 0)
                pDoc.m_pTubesheetMain.m_bElecImmHtr = Convert.ToBoolean(Int32.Parse(szVesEle[19]));
            if (szVesEle[20].Length > 0)
                pDoc.m_pTubesheetMain.m_fShellSideMDMT = Single.Parse(szVesEle[20]);
            if (szVesEle[21].Length > 0)
                pDoc.m_pTubesheetMain.m_fTubeSideMDMT = Single.Parse(szVesEle[21]);
            
            // for older versions
            if (pDoc.m_record.m_lKey < 1217)
            {
                for (int i = 0; i < pDoc.m_pTubesheetMain.m_strShellElements.Length; i++)
                    pDoc.m_pTubesheetMain.m_strShellElements[i] = '0';
            }
            // For keys below 1240, the stress option is forced by the tubesheet type. The UTube
            // type gets 0 and the FixedTubeSheet type gets 2, overriding field 8. Any other type
            // keeps the parsed value. This block must stay after the parsing of fields 7 and 8.
            if (pDoc.m_record.m_lKey < 1240)
            {
                if (pDoc.m_pTubesheetMain.m_nTubeSheetType == (int)TubeSheetType.UTube)
                {
                    pDoc.m_pTubesheetMain.m_nUTubeStressOpt = 0;
                }
                if (pDoc.m_pTubesheetMain.m_nTubeSheetType == (int)TubeSheetType.FixedTubeSheet)
                {
                    pDoc.m_pTubesheetMain.m_nUTubeStressOpt = 2;
                }
            }
        }

        /// <summary>
        /// Reads the front tubesheet record. Field 2 is the from-node and field 3 the description;
        /// numeric fields run from 4 to 44. Every numeric field is guarded against blanks, so an
        /// empty field keeps the default of the new CTubesheet.
        /// </summary>
        public void SetFrontTubeSheetData(CInput pDoc, string[] szVesEle)
        {
            pDoc.m_pTubesheet = new CTubesheet();
            // The description is stored before any parsing and without a blank test, so an empty
            // field 3 stores an empty string rather than being skipped.
            pDoc.m_pTubesheet.m_Description = szVesEle[3];

            // Field 2 is read after field 3 here. The order does not matter because each
            // assignment reads only its own field.
            if (szVesEle[2].Length > 0)
                pDoc.m_pTubesheet.m_nFromNode = Int32.Parse(szVesEle[2]);
            // Fields 4 to 6 are integer flags turned into booleans: "0" gives false and any other
            // integer gives true.
            if (szVesEle[4].Length > 0)
                pDoc.m_pTubesheet.m_bExtended = Convert.ToBoolean(Int32.Parse(szVesEle[4]));
            if (szVesEle[5].Length > 0)
                pDoc.m_pTubesheet.m_bLoadsTrans = Convert.ToBoolean(Int32.Parse(szVesEle[5]));
            if (szVesEle[6].Length > 0)
                pDoc.m_pTubesheet.m_bShellBand = Convert.ToBoolean(Int32.Parse(szVesEle[6]));
            if (szVesEle[7].Length > 0)
                pDoc.m_pTubesheet.m_fCass = Single.Parse(szVesEle[7]);
            if (szVesEle[8].Length > 0)
                pDoc.m_pTubesheet.m_fCats = Single.Parse(szVesEle[8]);
            if (szVesEle[9].Length > 0)
                pDoc.m_pTubesheet.m_fDfrom = Single.Parse(szVesEle[9]);
            if (szVesEle[10].Length > 0)
                pDoc.m_pTubesheet.m_fDimG = Single.Parse(szVesEle[10]);
            if (szVesEle[11].Length > 0)
                pDoc.m_pTubesheet.m_fExtThk = Single.Parse(szVesEle[11]);
            if (szVesEle[12].Length > 0)
                pDoc.m_pTubesheet.m_fGrooveDepth = Single.Parse(szVesEle[12]);
            if (szVesEle[13].Length > 0)
                pDoc.m_pTubesheet.m_fShellBandAdjThk = Single.Parse(szVesEle[13]);
            if (szVesEle[14].Length > 0)
                pDoc.m_pTubesheet.m_fShellBandCa = Single.Parse(szVesEle[14]);
            if (szVesEle[15].Length > 0)
                pDoc.m_pTubesheet.m_fShellBandL1 = Single.Parse(szVesEle[15]);
            if (szVesEle[16].Length > 0)
                pDoc.m_pTubesheet.m_fShellBandL1p = Single.Parse(szVesEle[16]);
            if (szVesEle[17].Length > 0)
                pDoc.m_pTubesheet.m_fTubesheetThk = Single.Parse(szVesEle[17]);
            if (szVesEle[18].Length > 0)
                pDoc.m_pTubesheet.m_fTubesheetOD = Single.Parse(szVesEle[18]);

            // Fields 19 to 21 are integer settings and are kept as ints, not turned into booleans
            // like fields 4 to 6.
            if (szVesEle[19].Length > 0)
                pDoc.m_pTubesheet.m_nClamped = Int32.Parse(szVesEle[19]);
            if (szVesEle[20].Length > 0)
                pDoc.m_pTubesheet.m_nGasketSide = Int32.Parse(szVesEle[20]);
            if (szVesEle[21].Length > 0)
                pDoc.m_pTubesheet.m_nTubesheetType = Int32.Parse(szVesEle[21]);

            if (szVesEle[22].Length > 0)
                pDoc.m_pTubesheet.m_fBackID = Single.Parse(szVesEle[22]);
            if (szVesEle[23].Length > 0)
                pDoc.m_pTubesheet.m_fBackOD = Single.Parse(szVesEle[23]);
            if (szVesEle[24].Length > 0)
                pDoc.m_pTubesheet.m_fBackThk = Single.Parse(szVesEle[24]);
            if (szVesEle[25].Length > 0)
                pDoc.m_pTubesheet.m_fWeldLeg = Single.Parse(szVesEle[25]);
            if (szVesEle[26].Length > 0)
                pDoc.m_pTubesheet.m_fLaneArea = Single.Parse(szVesEle[26]);
            // Field 27 is another integer flag. Fields 28 to 37 that follow are floats, each
            // parsed only when non-blank.
            if (szVesEle[27].Length > 0)
                pDoc.m_pTubesheet.m_bDownTSVector = Convert.ToBoolean(Int32.Parse(szVesEle[27]));
            if (szVesEle[28].Length > 0)
                pDoc.m_pTubesheet.m_fTrOvrT = Single.Parse(szVesEle[28]);
            if (szVesEle[29].Length > 0)
                pDoc.m_pTubesheet.m_fdt1 = Single.Parse(szVesEle[29]);
            if (szVesEle[30].Length > 0)
                pDoc.m_pTubesheet.m_fht1 = Single.Parse(szVesEle[30]);
            if (szVesEle[31].Length > 0)
                pDoc.m_pTubesheet.m_fdt2 = Single.Parse(szVesEle[31]);
            if (szVesEle[32].Length > 0)
                pDoc.m_pTubesheet.m_fht2 = Single.Parse(szVesEle[32]);
            if (szVesEle[33].Length > 0)
                pDoc.m_pTubesheet.m_fds1 = Single.Parse(szVesEle[33]);
            if (szVesEle[34].Length > 0)
                pDoc.m_pTubesheet.m_fhs1 = Single.Parse(szVesEle[34]);
            if (szVesEle[35].Length > 0)
                pDoc.m_pTubesheet.m_fds2 = Single.Parse(szVesEle[35]);
            if (szVesEle[36].Length > 0)
                pDoc.m_pTubesheet.m_fhs2 = Single.Parse(szVesEle[36]);
            if (szVesEle[37].Length > 0)
                pDoc.m_pTubesheet.m_fComputedValue = Single.Parse(szVesEle[37]);
            // Fields 38 to 44 are all integer flags read the same way. Each blank field leaves its
            // boolean false, the default for a new object.
            if (szVesEle[38].Length > 0)
                pDoc.m_pTubesheet.m_bIsSteppedTubeSheet = Convert.ToBoolean(Int32.Parse(szVesEle[38]));
            if (szVesEle[39].Length > 0)
                pDoc.m_pTubesheet.m_bFlatonTubeSide = Convert.ToBoolean(Int32.Parse(szVesEle[39]));
            if (szVesEle[40].Length > 0)
                pDoc.m_pTubesheet.m_bFlatonShellSide = Convert.ToBoolean(Int32.Parse(szVesEle[40]));
            if (szVesEle[41].Length > 0)
                pDoc.m_pTubesheet.m_bTubeStep1 = Convert.ToBoolean(Int32.Parse(szVesEle[41]));
            if (szVesEle[42].Length > 0)
                pDoc.m_pTubesheet.m_bTubeStep2 = Convert.ToBoolean(Int32.Parse(szVesEle[42]));
            if (szVesEle[43].Length > 0)
                pDoc.m_pTubesheet.m_bShellStep1 = Convert.ToBoolean(Int32.Parse(szVesEle[43]));
            if (szVesEle[44].Length > 0)
                pDoc.m_pTubesheet.m_bShellStep2 = Convert.ToBoolean(Int32.Parse(szVesEle[44]));
        }

        /// <summary>
        /// Reads the tube record. Fields 0 to 3 are not read, so the first value comes from field
        /// 4. Every field is blank-guarded, so an empty field keeps the default of the new CTube.
        /// The array must still have at least 39 elements, or indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void SetTubeData(CInput pDoc, string[] szVesEle)
        {
            pDoc.m_pTube = new CTube();

            if (szVesEle[4].Length > 0)
                pDoc.m_pTube.m_bTested = Convert.ToBoolean(Int32.Parse(szVesEle[4]));
            if (szVesEle[5].Length > 0)
                pDoc.m_pTube.m_bWeldedTube = Convert.ToBoolean(Int32.Parse(szVesEle[5]));
            if (szVesEle[6].Length > 0)
                pDoc.m_pTube.m_nJointType = Int32.Parse(szVesEle[6]);
            if (szVesEle[7].Length > 0)
                pDoc.m_pTube.m_nNumGrooves = Int32.Parse(szVesEle[7]);
            if (szVesEle[8].Length > 0)
                pDoc.m_pTube.m_nNumHoles = Int32.Parse(szVesEle[8]);
            // This assigns m_nNumGrooves again from field 9. When field 9 is non-blank it replaces
            // the value read from field 7; when it is blank, the field 7 value stays.
            if (szVesEle[9].Length > 0)
                pDoc.m_pTube.m_nNumGrooves = Int32.Parse(szVesEle[9]);
            if (szVesEle[10].Length > 0)
                pDoc.m_pTube.m_nTubeLoadMethod = Int32.Parse(szVesEle[10]);
            if (szVesEle[11].Length > 0)
                pDoc.m_pTube.m_nTubePattern = Int32.Parse(szVesEle[11]);
            if (szVesEle[12].Length > 0)
                pDoc.m_pTube.m_nWeldJointType = Int32.Parse(szVesEle[12]);
            if (szVesEle[13].Length > 0)
                pDoc.m_pTube.m_fDist1Supt = Single.Parse(szVesEle[13]);
            if (szVesEle[14].Length > 0)
                pDoc.m_pTube.m_fDist2Supt = Single.Parse(szVesEle[14]);
            if (szVesEle[15].Length > 0)
                pDoc.m_pTube.m_fDistInnerMost = Single.Parse(szVesEle[15]);
            if (szVesEle[16].Length > 0)
                pDoc.m_pTube.m_fEndCondK = Single.Parse(szVesEle[16]);
            if (szVesEle[17].Length > 0)
                pDoc.m_pTube.m_fHoleDiaDh = Single.Parse(szVesEle[17]);
            if (szVesEle[18].Length > 0)
                pDoc.m_pTube.m_fLenExpPortion = Single.Parse(szVesEle[18]);
            if (szVesEle[19].Length > 0)
                pDoc.m_pTube.m_fPerimeter = Single.Parse(szVesEle[19]);
            if (szVesEle[20].Length > 0)
                pDoc.m_pTube.m_fSl = Single.Parse(szVesEle[20]);
            if (szVesEle[21].Length > 0)
                pDoc.m_pTube.m_fTubeArea = Single.Parse(szVesEle[21]);
            if (szVesEle[22].Length > 0)
                pDoc.m_pTube.m_fTubeCA = Single.Parse(szVesEle[22]);
            if (szVesEle[23].Length > 0)
                pDoc.m_pTube.m_fTubeFillet = Single.Parse(szVesEle[23]);
            if (szVesEle[24].Length > 0)
                pDoc.m_pTube.m_fTubeGrooveWeld = Single.Parse(szVesEle[24]);
            if (szVesEle[25].Length > 0)
                pDoc.m_pTube.m_fTubeLength = Single.Parse(szVesEle[25]);
            if (szVesEle[26].Length > 0)
                pDoc.m_pTube.m_fTubeOD = Single.Parse(szVesEle[26]);
            if (szVesEle[27].Length > 0)
                pDoc.m_pTube.m_fTubePitch = Single.Parse(szVesEle[27]);
            if (szVesEle[28].Length > 0)
                pDoc.m_pTube.m_fTubePresPo = Single.Parse(szVesEle[28]);
            if (szVesEle[29].Length > 0)
                pDoc.m_pTube.m_fTubePresPt = Single.Parse(szVesEle[29]);
            if (szVesEle[30].Length > 0)
                pDoc.m_pTube.m_fTubeRadiusOuter = Single.Parse(szVesEle[30]);
            if (szVesEle[31].Length > 0)
                pDoc.m_pTube.m_fTubeReliabilty = Single.Parse(szVesEle[31]);
            if (szVesEle[32].Length > 0)
                pDoc.m_pTube.m_fTubeStrength = Single.Parse(szVesEle[32]);
            if (szVesEle[33].Length > 0)
                pDoc.m_pTube.m_fTubeThickness = Single.Parse(szVesEle[33]);
            // Field 34 is an integer setting placed between float fields, so it uses Int32.Parse.
            // A decimal value such as "1.0" would throw here.
            if (szVesEle[34].Length > 0)
                pDoc.m_pTube.m_nTubeLenBasis = Int32.Parse(szVesEle[34]);
            if (szVesEle[35].Length > 0)
                pDoc.m_pTube.m_fTubeSideSpecificGravity = Single.Parse(szVesEle[35]);
            if (szVesEle[36].Length > 0)
                pDoc.m_pTube.m_fChannelSide_ltx = Single.Parse(szVesEle[36]);
            if (szVesEle[37].Length > 0)
                pDoc.m_pTube.m_fShellSide_ltx = Single.Parse(szVesEle[37]);
            // Field 38 is an integer flag: "0" gives false, any other integer true.
            if (szVesEle[38].Length > 0)
                pDoc.m_pTube.m_bUseAltltxInput = Convert.ToBoolean(Int32.Parse(szVesEle[38]));
        }

        /// <summary>
        /// Reads the floating tubesheet record. Unlike the front tubesheet and tube readers, no
        /// field here has a blank check. Every read field must hold valid numeric text, or the call
        /// throws FormatException. Fields 4 to 8 are integers and flags, fields 10 to 16 are
        /// floats, and field 17 is the channel material name.
        /// </summary>
        public void SetFloatingTubeSheetData(CInput pDoc, string[] szVesEle)
        {
            pDoc.m_pTubesheetFloating = new CTubesheetFloating();
            pDoc.m_pTubesheetFloating.m_Description = szVesEle[3];
            pDoc.m_pTubesheetFloating.m_bExtended = Convert.ToBoolean(Int32.Parse(szVesEle[4]));
            pDoc.m_pTubesheetFloating.m_bLoadsTrans = Convert.ToBoolean(Int32.Parse(szVesEle[5]));
            pDoc.m_pTubesheetFloating.m_nClamped = Int32.Parse(szVesEle[6]);
            pDoc.m_pTubesheetFloating.m_nGasketSide = Int32.Parse(szVesEle[7]);
            pDoc.m_pTubesheetFloating.m_nTubesheetType = Int32.Parse(szVesEle[8]);
            // Index 9 is skipped: the float fields start at 10.
            pDoc.m_pTubesheetFloating.m_fCass = Single.Parse(szVesEle[10]);
            pDoc.m_pTubesheetFloating.m_fCats = Single.Parse(szVesEle[11]);
            pDoc.m_pTubesheetFloating.m_fExtThk = Single.Parse(szVesEle[12]);
            pDoc.m_pTubesheetFloating.m_fGrooveDepth = Single.Parse(szVesEle[13]);
            pDoc.m_pTubesheetFloating.m_fTubesheetOD = Single.Parse(szVesEle[14]);
            pDoc.m_pTubesheetFloating.m_fTubesheetThk = Single.Parse(szVesEle[15]);
            pDoc.m_pTubesheetFloating.m_fTc = Single.Parse(szVesEle[16]);
            pDoc.m_pTubesheetFloating.m_strChannelMat = szVesEle[17];
            // Channel material values are read only when the design code is below 2. Otherwise
            // m_ChannelMat is not created by this method and fields 18 to 25 are not read.
            if (pDoc.m_nDesignCode < 2)
            {
                pDoc.m_pTubesheetFloating.m_ChannelMat = new CMat();
                pDoc.m_pTubesheetFloating.m_ChannelMat.m_fAmbientStress = Single.Parse(szVesEle[18]);
                pDoc.m_pTubesheetFloating.m_ChannelMat.m_fOperatingStress = Single.Parse(szVesEle[19]);
                pDoc.m_pTubesheetFloating.m_ChannelMat.m_fHydrotestStress = Single.Parse(szVesEle[20]);
                pDoc.m_pTubesheetFloating.m_ChannelMat.m_fDensity = Single.Parse(szVesEle[21]);
                pDoc.m_pTubesheetFloating.m_ChannelMat.m_fYieldStress = Single.Parse(szVesEle[23]);
                // Field 22 packs two numbers: its first 8 characters are parsed as the float
                // thickness value and the rest as the coefficient number. For example,
                // "00001.500012" gives 1.5 and 12. A value shorter than 8 characters throws
                // ArgumentOutOfRangeException. One of exactly 8 characters leaves an empty
                // remainder, which Int32.Parse rejects.
                pDoc.m_pTubesheetFloating.m_ChannelMat.m_fPNumThkness = Single.Parse(szVesEle[22].Substring(0, 8));
                pDoc.m_pTubesheetFloating.m_ChannelMat.m_nCoefNum = Int32.Parse(szVesEle[22].Substring(8));
                // Field 24 holds the UCS number in its first 8 characters and the TEMA number
                // after them. The if/else always assigns szTemp, so the null test never skips. A
                // blank field 24 becomes "", which throws in Int32.Parse.
                String szTemp = null;
                if (szVesEle[24].Length >= 8)
                    szTemp = szVesEle[24].Substring(0, 8);
                else
                    szTemp = szVesEle[24].Substring(0);
                if (szTemp != null)
                    pDoc.m_pTubesheetFloating.m_ChannelMat.m_nUCS = Int32.Parse(szTemp);
                szTemp = null;
                // The TEMA part is read only when field 24 is longer than 8 characters. A value of
                // 8 characters or fewer leaves m_nTEMA at its default.
                if (szVesEle[24].Length > 8)
                    szTemp = szVesEle[24].Substring(8);
                if (szTemp != null)
                    pDoc.m_pTubesheetFloating.m_ChannelMat.m_nTEMA = Int32.Parse(szTemp);
                szTemp = null;
                // Field 25 holds the chart text in its first 8 characters, kept as a string,
                // followed by the occurrence number.
                if (szVesEle[25].Length >= 8)
                    szTemp = szVesEle[25].Substring(0, 8);
                else
                    szTemp = szVesEle[25].Substring(0);
                if (szTemp != null)
                    pDoc.m_pTubesheetFloating.m_ChannelMat.m_strChart = szTemp;
                szTemp = null;
                // The occurrence is taken from characters 8 to 11 when the value has at least 12
                // characters, or from everything after position 8 when it has 9 to 11. For
                // example, "ABCDEFGH0003" gives chart "ABCDEFGH" and occurrence 3. With 8
                // characters or fewer, the occurrence keeps its default.
                if (szVesEle[25].Length >= 12)
                    szTemp = szVesEle[25].Substring(8, 4);
                else if (szVesEle[25].Length > 8)
                    szTemp = szVesEle[25].Substring(8);
                if (szTemp != null)
                    pDoc.m_pTubesheetFloating.m_ChannelMat.m_nOccurrence = Int32.Parse(szTemp);
            }
            
        }
        /// <summary>
        /// Reads the expansion joint record. Field 34 chooses between two layouts: a thin-joint
        /// layout that also fills pDoc.m_pTubesheetThinJt, and a general layout that fills only
        /// pDoc.m_pTubesheetExpJt. Apart from the guarded trailing fields, values are parsed
        /// without blank checks, so every used field must hold valid numeric text.
        /// </summary>
        public void SetExpansionJointData(CInput pDoc, String[] szVesEle)
        {
            pDoc.m_pTubesheetExpJt = new CTubesheetExpJt();
            // The joint type is linked to the main record only when SetTubeSheetMainData has
            // already created pDoc.m_pTubesheetMain. Without it, this whole block is skipped.
            if (pDoc.m_pTubesheetMain != null)
            {
                // For keys below 1211, the joint type is taken from field 6 of this record and
                // written back into the main record. For later keys, the main record's value is
                // copied into the joint. In the general layout, m_nJtType is read from field 6
                // again further down, which replaces the copied value.
                if (pDoc.m_record.m_lKey < 1211)
                {
                    pDoc.m_pTubesheetMain.m_nExpJtType = Int32.Parse(szVesEle[6]);
                }
                else
                {
                    pDoc.m_pTubesheetExpJt.m_nJtType = pDoc.m_pTubesheetMain.m_nExpJtType;
                }
            }
            // Field 34 is read in both layouts. Any non-zero integer selects the thin-joint
            // layout.
            pDoc.m_pTubesheetExpJt.m_bCalcApp26 = Convert.ToBoolean(Int32.Parse(szVesEle[34]));
            if (pDoc.m_pTubesheetExpJt.m_bCalcApp26)
            {
                // A new CThinJoint is created only in this branch. In the other branch,
                // m_pTubesheetThinJt is not touched, so any earlier instance on pDoc stays.
                pDoc.m_pTubesheetThinJt = new CThinJoint();
                pDoc.m_pTubesheetThinJt.m_nMaterialCond = Int32.Parse(szVesEle[4]);
                pDoc.m_pTubesheetThinJt.m_bCollarPresent = Convert.ToBoolean(Int32.Parse(szVesEle[5]));
                pDoc.m_pTubesheetThinJt.m_nJointType = Int32.Parse(szVesEle[6]);
                pDoc.m_pTubesheetThinJt.m_NumConvolutions = Int32.Parse(szVesEle[7]);
                // Fields 8, 9 and 11, and later 23 and 24, go to the same joint properties in both
                // layouts. In this layout, field 10 feeds the thin joint's section length instead
                // of a corrosion allowance.
                pDoc.m_pTubesheetExpJt.m_fCycles = Single.Parse(szVesEle[8]);
                pDoc.m_pTubesheetExpJt.m_fDfrom = Single.Parse(szVesEle[9]);
                pDoc.m_pTubesheetThinJt.m_fSectionLength = Single.Parse(szVesEle[10]);  // Miter angle
                pDoc.m_pTubesheetExpJt.m_fJtID = Single.Parse(szVesEle[11]);	 // Joint ID
                // Fields 23 and 24 are read ahead of fields 12 to 22. They sit at the same
                // positions as in the general layout, while the fields in between are thin-joint
                // values.
                pDoc.m_pTubesheetExpJt.m_fSpringCorr = Single.Parse(szVesEle[23]);
                pDoc.m_pTubesheetExpJt.m_fSpringNew = Single.Parse(szVesEle[24]);
                pDoc.m_pTubesheetThinJt.m_fTorMeanDiameter = Single.Parse(szVesEle[12]);
                pDoc.m_pTubesheetThinJt.m_fTorAttWeldDis = Single.Parse(szVesEle[13]);
                pDoc.m_pTubesheetThinJt.m_fTorConMeanRadius = Single.Parse(szVesEle[14]);
                pDoc.m_pTubesheetThinJt.m_fPoisRatio = Single.Parse(szVesEle[15]);
                pDoc.m_pTubesheetThinJt.m_fConDepth = Single.Parse(szVesEle[16]);
                pDoc.m_pTubesheetThinJt.m_fConPitch = Single.Parse(szVesEle[17]);
                pDoc.m_pTubesheetThinJt.m_fDeltaQ = Single.Parse(szVesEle[18]);
                pDoc.m_pTubesheetThinJt.m_fPlyThickness = Single.Parse(szVesEle[19]);
                pDoc.m_pTubesheetThinJt.m_fEndTangentLength = Single.Parse(szVesEle[20]);
                pDoc.m_pTubesheetThinJt.m_fFatStrRedFactor = Single.Parse(szVesEle[21]);
                pDoc.m_pTubesheetThinJt.m_bRingPresent = Convert.ToBoolean(Int32.Parse(szVesEle[22]));
                pDoc.m_pTubesheetThinJt.m_fRingCrossDia = Single.Parse(szVesEle[25]);
                pDoc.m_pTubesheetThinJt.m_fWeldEff = Single.Parse(szVesEle[26]);
                pDoc.m_pTubesheetThinJt.m_fBoltEffLen = Single.Parse(szVesEle[27]);
                pDoc.m_pTubesheetThinJt.m_fBoltArea = Single.Parse(szVesEle[28]);
                pDoc.m_pTubesheetThinJt.m_fCollarThk = Single.Parse(szVesEle[29]);
                pDoc.m_pTubesheetThinJt.m_fCollarCrossSectLen = Single.Parse(szVesEle[30]);
                pDoc.m_pTubesheetThinJt.m_fCollarWeldEff = Single.Parse(szVesEle[31]);
                pDoc.m_pTubesheetThinJt.m_fRBCDesTemp = Single.Parse(szVesEle[32]);
                pDoc.m_pTubesheetThinJt.m_bFastnerBoltPresent = Convert.ToBoolean(Int32.Parse(szVesEle[33]));
                pDoc.m_pTubesheetThinJt.m_bReinfCollarInfo = Convert.ToBoolean(Int32.Parse(szVesEle[35]));
                pDoc.m_pTubesheetThinJt.m_nPlies = Int32.Parse(szVesEle[36]);
                pDoc.m_pTubesheetExpJt.m_fKnuRadOut = Single.Parse(szVesEle[37]);
                // The outside diameter is derived, not read. It is the joint ID (field 11) plus
                // twice the ply thickness (field 19). For example, an ID of 20.0 and a ply of 0.05
                // give 20.1. This line must stay after both of those reads.
                pDoc.m_pTubesheetExpJt.m_fJtOd = pDoc.m_pTubesheetExpJt.m_fJtID + 2.0f * pDoc.m_pTubesheetThinJt.m_fPlyThickness;
                // CMat materials are built when the design code is below 2 or the key is below
                // 1243. Otherwise CBSMat materials are built. Both use fields 39 to 65, but the
                // meanings of some positions differ between the two layouts.
                if (pDoc.m_nDesignCode < 2 || pDoc.m_record.m_lKey < 1243)
                {
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat = new CMat();
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_strName = szVesEle[39];	 // Reinforcing Ring Material
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_fAmbientStress = Single.Parse(szVesEle[40]);
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_fOperatingStress = Single.Parse(szVesEle[41]);
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_fHydrotestStress = Single.Parse(szVesEle[42]);
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_fDensity = Single.Parse(szVesEle[43]);
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_fYieldStress = Single.Parse(szVesEle[45]);
                    // Field 44 packs the float thickness value in its first 8 characters and the
                    // coefficient number after them. Here there is no length guard, so values
                    // shorter than 9 characters throw.
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_fPNumThkness = Single.Parse(szVesEle[44].Substring(0, 8));
                    pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_nCoefNum = Int32.Parse(szVesEle[44].Substring(8));
                    // Field 46 packs the UCS number (first 8 characters) and the TEMA number (the
                    // rest). The null tests below never skip, because szTemp is always assigned,
                    // so a blank field reaches Int32.Parse and throws.
                    String szTemp = null;
                    if (szVesEle[46].Length >= 8)
                        szTemp = szVesEle[46].Substring(0, 8);
                    else
                        szTemp = szVesEle[46].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_nUCS = Int32.Parse(szTemp);
                    szTemp = null;
                    if (szVesEle[46].Length > 8)
                        szTemp = szVesEle[46].Substring(8);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_nTEMA = Int32.Parse(szTemp);
                    szTemp = null;
                    if (szVesEle[47].Length >= 8)
                        szTemp = szVesEle[47].Substring(0, 8);
                    else
                        szTemp = szVesEle[47].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_strChart = szTemp;
                    szTemp = null;
                    // For this material, the occurrence is always the last four characters when
                    // the field has at least 4. Field 47 = "ABCDEFGH0003" gives occurrence 3. A
                    // 4-character value yields both chart and occurrence from the same text.
                    if (szVesEle[47].Length >= 4)
                        szTemp = szVesEle[47].Substring(szVesEle[47].Length - 4);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_ReinfRingMat.m_nOccurrence = Int32.Parse(szTemp);
                    pDoc.m_pTubesheetThinJt.m_BoltMat = new CMat();
                    pDoc.m_pTubesheetThinJt.m_BoltMat.m_strName = szVesEle[48];
                    pDoc.m_pTubesheetThinJt.m_BoltMat.m_fAmbientStress = Single.Parse(szVesEle[49]);
                    pDoc.m_pTubesheetThinJt.m_BoltMat.m_fOperatingStress = Single.Parse(szVesEle[50]);
                    pDoc.m_pTubesheetThinJt.m_BoltMat.m_fHydrotestStress = Single.Parse(szVesEle[51]);
                    pDoc.m_pTubesheetThinJt.m_BoltMat.m_fDensity = Single.Parse(szVesEle[52]);
                    pDoc.m_pTubesheetThinJt.m_BoltMat.m_fYieldStress = Single.Parse(szVesEle[54]);
                    // This null test guards only a null element. An empty string still reaches
                    // Single.Parse and throws. The coefficient number is read only when more than
                    // 8 characters are present.
                    if (szVesEle[53] != null)
                    {
                        if (szVesEle[53].Length >= 8)
                            pDoc.m_pTubesheetThinJt.m_BoltMat.m_fPNumThkness = Single.Parse(szVesEle[53].Substring(0, 8));
                        else
                            pDoc.m_pTubesheetThinJt.m_BoltMat.m_fPNumThkness = Single.Parse(szVesEle[53].Substring(0));

                        if (szVesEle[53].Length > 8)
                            pDoc.m_pTubesheetThinJt.m_BoltMat.m_nCoefNum = Int32.Parse(szVesEle[53].Substring(8));
                    }
                    szTemp = null;
                    if (szVesEle[55].Length >= 8)
                        szTemp = szVesEle[55].Substring(0, 8);
                    else
                        szTemp = szVesEle[55].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BoltMat.m_nUCS = Int32.Parse(szTemp);
                    szTemp = null;
                    if (szVesEle[55].Length > 8)
                        szTemp = szVesEle[55].Substring(8);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BoltMat.m_nTEMA = Int32.Parse(szTemp);
                    szTemp = null;
                    if (szVesEle[56].Length >= 8)
                        szTemp = szVesEle[56].Substring(0, 8);
                    else
                        szTemp = szVesEle[56].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BoltMat.m_strChart = szTemp;
                    szTemp = null;
                    // For the bolt material, the last four characters are taken only when field 56
                    // is longer than 8 characters. With 9 to 11 characters, those four overlap the
                    // end of the chart text.
                    if (szVesEle[56].Length > 8)
                        szTemp = szVesEle[56].Substring(szVesEle[56].Length - 4);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BoltMat.m_nOccurrence = Int32.Parse(szTemp);
                    pDoc.m_pTubesheetThinJt.m_CollarMat = new CMat();
                    pDoc.m_pTubesheetThinJt.m_CollarMat.m_strName = szVesEle[57];
                    pDoc.m_pTubesheetThinJt.m_CollarMat.m_fAmbientStress = Single.Parse(szVesEle[58]);
                    pDoc.m_pTubesheetThinJt.m_CollarMat.m_fOperatingStress = Single.Parse(szVesEle[59]);
                    pDoc.m_pTubesheetThinJt.m_CollarMat.m_fHydrotestStress = Single.Parse(szVesEle[60]);
                    pDoc.m_pTubesheetThinJt.m_CollarMat.m_fDensity = Single.Parse(szVesEle[61]);
                    pDoc.m_pTubesheetThinJt.m_CollarMat.m_fYieldStress = Single.Parse(szVesEle[63]);
                    // For the collar material, the thickness and coefficient fields are
                    // length-guarded like the bolt material above, except that there is no null
                    // test on field 62.
                    if (szVesEle[62].Length >= 8)
                        pDoc.m_pTubesheetThinJt.m_CollarMat.m_fPNumThkness = Single.Parse(szVesEle[62].Substring(0, 8));
                    else
                        pDoc.m_pTubesheetThinJt.m_CollarMat.m_fPNumThkness = Single.Parse(szVesEle[62].Substring(0));
                    if (szVesEle[62].Length > 8)
                        pDoc.m_pTubesheetThinJt.m_CollarMat.m_nCoefNum = Int32.Parse(szVesEle[62].Substring(8));
                    szTemp = null;
                    if (szVesEle[64].Length >= 8)
                        szTemp = szVesEle[64].Substring(0, 8);
                    else
                        szTemp = szVesEle[64].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_CollarMat.m_nUCS = Int32.Parse(szTemp);
                    szTemp = null;
                    if (szVesEle[64].Length > 8)
                        szTemp = szVesEle[64].Substring(8);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_CollarMat.m_nTEMA = Int32.Parse(szTemp);
                    szTemp = null;
                    if (szVesEle[65].Length >= 8)
                        szTemp = szVesEle[65].Substring(0, 8);
                    else
                        szTemp = szVesEle[65].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_CollarMat.m_strChart = szTemp;
                    szTemp = null;
                    if (szVesEle[65].Length >= 4)
                        szTemp = szVesEle[65].Substring(szVesEle[65].Length - 4);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_CollarMat.m_nOccurrence = Int32.Parse(szTemp);
                }
                else
                {
                    // The CBSMat layout puts minimum tensile strength where the CMat layout has
                    // hydrotest stress. It adds design time and minimum yield strength, and it
                    // stores the thickness as text (first 8 characters) with a factor (last 4
                    // characters) instead of UCS, TEMA, chart and occurrence numbers.
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat = new CBSMat();
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_strName = szVesEle[39];  // Reinforcing Ring Material
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_fAmbientStress = Single.Parse(szVesEle[40]);
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_fOperatingStress = Single.Parse(szVesEle[41]);
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_fMinTensileStrength = Single.Parse(szVesEle[42]);
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_fDensity = Single.Parse(szVesEle[43]);
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_fDesignTime = Single.Parse(szVesEle[44]);
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_fYieldStress = Single.Parse(szVesEle[45]);
                    pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_fMinYieldStrength = Single.Parse(szVesEle[46]);
                    String szTemp = null;
                    if (szVesEle[47].Length >= 8)
                        szTemp = szVesEle[47].Substring(0, 8);
                    else
                        szTemp = szVesEle[47].Substring(0);
                    // The thickness text is the first 8 characters, or the whole value if it is
                    // shorter. It is kept as a string, not parsed.
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_strThkness = szTemp;
                    szTemp = null;
                    // The factor is parsed as a float from the last four characters, so
                    // "ABCDEFGH1.25" gives 1.25. A 4 to 8 character value gives a factor parsed
                    // from the thickness text itself.
                    if (szVesEle[47].Length >= 4)
                        szTemp = szVesEle[47].Substring(szVesEle[47].Length - 4);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BSReinfRingMat.m_fFactor = Single.Parse(szTemp);
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat = new CBSMat();
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_strName = szVesEle[48];
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_fAmbientStress = Single.Parse(szVesEle[49]);
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_fOperatingStress = Single.Parse(szVesEle[50]);
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_fMinTensileStrength = Single.Parse(szVesEle[51]);
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_fDensity = Single.Parse(szVesEle[52]);
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_fDesignTime = Single.Parse(szVesEle[53]);
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_fYieldStress = Single.Parse(szVesEle[54]);
                    pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_fMinYieldStrength = Single.Parse(szVesEle[55]);
                    szTemp = null;
                    if (szVesEle[56].Length >= 8)
                        szTemp = szVesEle[56].Substring(0, 8);
                    else
                        szTemp = szVesEle[56].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_strThkness = szTemp;
                    szTemp = null;
                    if (szVesEle[56].Length >= 4)
                        szTemp = szVesEle[56].Substring(szVesEle[56].Length - 4);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BSBoltMat.m_fFactor = Single.Parse(szTemp);
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat = new CBSMat();
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_strName = szVesEle[57];
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_fAmbientStress = Single.Parse(szVesEle[58]);
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_fOperatingStress = Single.Parse(szVesEle[59]);
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_fMinTensileStrength = Single.Parse(szVesEle[60]);
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_fDensity = Single.Parse(szVesEle[61]);
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_fDesignTime = Single.Parse(szVesEle[62]);
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_fYieldStress = Single.Parse(szVesEle[63]);
                    pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_fMinYieldStrength = Single.Parse(szVesEle[64]);
                    szTemp = null;
                    if (szVesEle[65].Length >= 8)
                        szTemp = szVesEle[65].Substring(0, 8);
                    else
                        szTemp = szVesEle[65].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_strThkness = szTemp;
                    szTemp = null;
                    if (szVesEle[65].Length >= 4)
                        szTemp = szVesEle[65].Substring(szVesEle[65].Length - 4);
                    if (szTemp != null)
                        pDoc.m_pTubesheetThinJt.m_BSCollarMat.m_fFactor = Single.Parse(szTemp);
                }
                // Fields 66 to 77 are optional trailing values, each blank-guarded. Field 67 is
                // not read in this layout; the general layout uses it for the thickness
                // calculation type.
                if (szVesEle[66].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_fDB = Single.Parse(szVesEle[66]);
                if (szVesEle[68].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_nFormingProcess = Int32.Parse(szVesEle[68]);
                if (szVesEle[69].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_nMaterialClass = Int32.Parse(szVesEle[69]);
                if (szVesEle[70].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_bBellowsInside = Convert.ToBoolean(Int32.Parse(szVesEle[70]));
                if (szVesEle[71].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_fDimLd = Single.Parse(szVesEle[71]);
                if (szVesEle[72].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_fAreaAr = Single.Parse(szVesEle[72]);
                if (szVesEle[73].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_fAreaAtc = Single.Parse(szVesEle[73]);
                if (szVesEle[74].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_fAreaArt = Single.Parse(szVesEle[74]);
                if (szVesEle[75].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_fThktr = Single.Parse(szVesEle[75]);
                if (szVesEle[76].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_fDimLg = Single.Parse(szVesEle[76]);
                if (szVesEle[77].Length > 0)
                    pDoc.m_pTubesheetThinJt.m_fDimLrt = Single.Parse(szVesEle[77]);
                // In the thin-joint layout, general-joint values that have no source field are set
                // to zero explicitly. Fields left over from an earlier value on this new object
                // therefore cannot affect later calculations. The joint thickness is taken from
                // the ply thickness instead.
                pDoc.m_pTubesheetExpJt.m_fJtCorrAll = 0;
                pDoc.m_pTubesheetExpJt.m_fJtThickness = pDoc.m_pTubesheetThinJt.m_fPlyThickness;
                pDoc.m_pTubesheetExpJt.m_fKnuOffIn = 0;
                pDoc.m_pTubesheetExpJt.m_fKnuOffOut = 0;
                pDoc.m_pTubesheetExpJt.m_fKnuRadIn = 0;
                pDoc.m_pTubesheetExpJt.m_fLi = 0;
                pDoc.m_pTubesheetExpJt.m_fOuterCylCA = 0;
                pDoc.m_pTubesheetExpJt.m_fOuterCylLen = 0;
                pDoc.m_pTubesheetExpJt.m_fOuterCylTemp = 0;
                pDoc.m_pTubesheetExpJt.m_fOuterCylThk = 0;
                pDoc.m_pTubesheetExpJt.m_nRunOpt = 0;
                pDoc.m_pTubesheetExpJt.m_fElasticMod = 0;
                pDoc.m_pTubesheetExpJt.m_fPoissonRat = 0;
            }
            else
            {
                // The general layout reads fields 4 to 25 in order: flags and integer options
                // first, then dimensions and spring values, then the outer cylinder material name
                // in field 25.
                pDoc.m_pTubesheetExpJt.m_bOuterCylChk = Convert.ToBoolean(Int32.Parse(szVesEle[4]));

                pDoc.m_pTubesheetExpJt.m_nDesignOption = Int32.Parse(szVesEle[5]);

                pDoc.m_pTubesheetExpJt.m_nJtType = Int32.Parse(szVesEle[6]);

                pDoc.m_pTubesheetExpJt.m_nNumElements = Int32.Parse(szVesEle[7]);

                pDoc.m_pTubesheetExpJt.m_fCycles = Single.Parse(szVesEle[8]);
                pDoc.m_pTubesheetExpJt.m_fDfrom = Single.Parse(szVesEle[9]);
                pDoc.m_pTubesheetExpJt.m_fJtCorrAll = Single.Parse(szVesEle[10]);
                pDoc.m_pTubesheetExpJt.m_fJtID = Single.Parse(szVesEle[11]);
                pDoc.m_pTubesheetExpJt.m_fJtOd = Single.Parse(szVesEle[12]);
                pDoc.m_pTubesheetExpJt.m_fJtThickness = Single.Parse(szVesEle[13]);
                pDoc.m_pTubesheetExpJt.m_fKnuOffIn = Single.Parse(szVesEle[14]);
                pDoc.m_pTubesheetExpJt.m_fKnuOffOut = Single.Parse(szVesEle[15]);
                pDoc.m_pTubesheetExpJt.m_fKnuRadIn = Single.Parse(szVesEle[16]);
                pDoc.m_pTubesheetExpJt.m_fKnuRadOut = Single.Parse(szVesEle[17]);
                pDoc.m_pTubesheetExpJt.m_fLi = Single.Parse(szVesEle[18]);
                pDoc.m_pTubesheetExpJt.m_fOuterCylCA = Single.Parse(szVesEle[19]);
                pDoc.m_pTubesheetExpJt.m_fOuterCylLen = Single.Parse(szVesEle[20]);
                pDoc.m_pTubesheetExpJt.m_fOuterCylTemp = Single.Parse(szVesEle[21]);
                pDoc.m_pTubesheetExpJt.m_fOuterCylThk = Single.Parse(szVesEle[22]);
                pDoc.m_pTubesheetExpJt.m_fSpringCorr = Single.Parse(szVesEle[23]);
                pDoc.m_pTubesheetExpJt.m_fSpringNew = Single.Parse(szVesEle[24]);
                pDoc.m_pTubesheetExpJt.m_strOuterMatl = szVesEle[25];
                // Run option, elastic modulus and Poisson's ratio are read only for keys above
                // 1251, so a key of exactly 1251 gets zeros.
                if (pDoc.m_record.m_lKey > 1251)
                {
                    pDoc.m_pTubesheetExpJt.m_nRunOpt = Int32.Parse(szVesEle[35]);
                    pDoc.m_pTubesheetExpJt.m_fElasticMod = Single.Parse(szVesEle[36]);
                    pDoc.m_pTubesheetExpJt.m_fPoissonRat = Single.Parse(szVesEle[37]);
                }
                else
                {
                    pDoc.m_pTubesheetExpJt.m_nRunOpt = 0;
                    pDoc.m_pTubesheetExpJt.m_fElasticMod = 0;
                    pDoc.m_pTubesheetExpJt.m_fPoissonRat = 0;
                }
                // Any Poisson's ratio outside 0.25 to 0.35 is replaced with 0.3. This includes the
                // zero set for older keys, so those records always end up with 0.3. A parsed 0.33
                // is kept, and 0.4 becomes 0.3.
                if (pDoc.m_pTubesheetExpJt.m_fPoissonRat > 0.35 || pDoc.m_pTubesheetExpJt.m_fPoissonRat < 0.25)
                {
                    pDoc.m_pTubesheetExpJt.m_fPoissonRat = 0.3f;
                }
                // The outer cylinder material follows the same design-code split as the other
                // readers, though unlike the thin-joint branch it does not also consider the key.
                if (pDoc.m_nDesignCode < 2)
                {
                    pDoc.m_pTubesheetExpJt.m_OuterCylMat = new CMat();
                    pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_fAmbientStress = Single.Parse(szVesEle[26]);
                    pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_fOperatingStress = Single.Parse(szVesEle[27]);
                    pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_fHydrotestStress = Single.Parse(szVesEle[28]);
                    pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_fDensity = Single.Parse(szVesEle[29]);
                    pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_fYieldStress = Single.Parse(szVesEle[31]);
                    // Field 30 packs the float thickness value and the coefficient number. There
                    // is no length guard here, so fewer than 9 characters throws.
                    pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_fPNumThkness = Single.Parse(szVesEle[30].Substring(0, 8));
                    pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_nCoefNum = Int32.Parse(szVesEle[30].Substring(8));
                    String szTemp = null;
                    if (szVesEle[32].Length >= 8)
                        szTemp = szVesEle[32].Substring(0, 8);
                    else
                        szTemp = szVesEle[32].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_nUCS = Int32.Parse(szTemp);
                    szTemp = null;
                    if (szVesEle[32].Length > 8)
                        szTemp = szVesEle[32].Substring(8);
                    if (szTemp != null)
                        pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_nTEMA = Int32.Parse(szTemp);
                    szTemp = null;
                    if (szVesEle[33].Length >= 8)
                        szTemp = szVesEle[33].Substring(0, 8);
                    else
                        szTemp = szVesEle[33].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_strChart = szTemp;
                    szTemp = null;
                    // The occurrence is the last four characters of field 33 whenever it has at
                    // least 4.
                    if (szVesEle[33].Length >= 4)
                        szTemp = szVesEle[33].Substring(szVesEle[33].Length - 4);
                    if (szTemp != null)
                        pDoc.m_pTubesheetExpJt.m_OuterCylMat.m_nOccurrence = Int32.Parse(szTemp);
                }
                else
                {
                    pDoc.m_pTubesheetExpJt.m_BSOuterCylMat = new CBSMat();
                    pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_fAmbientStress = Single.Parse(szVesEle[26]);
                    pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_fOperatingStress = Single.Parse(szVesEle[27]);
                    pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_fMinTensileStrength = Single.Parse(szVesEle[28]);
                    pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_fDensity = Single.Parse(szVesEle[29]);
                    pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_fDesignTime = Single.Parse(szVesEle[30]);
                    pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_fYieldStress = Single.Parse(szVesEle[31]);
                    pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_fMinYieldStrength = Single.Parse(szVesEle[32]);
                    String szTemp = null;
                    if (szVesEle[33].Length >= 8)
                        szTemp = szVesEle[33].Substring(0, 8);
                    else
                        szTemp = szVesEle[33].Substring(0);
                    if (szTemp != null)
                        pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_strThkness = szTemp;
                    szTemp = null;
                    if (szVesEle[33].Length >= 4)
                        szTemp = szVesEle[33].Substring(szVesEle[33].Length - 4);
                    if (szTemp != null)
                        pDoc.m_pTubesheetExpJt.m_BSOuterCylMat.m_fFactor = Single.Parse(szTemp);
                }
                // The null test skips only a null element. A present but empty field 67 still
                // throws in Int32.Parse.
                if (szVesEle[67] != null)
                    pDoc.m_pTubesheetExpJt.m_nThkCalcType = Int32.Parse(szVesEle[67]);
            }
        }
        /// <summary>
        /// Reads the floating head record with no blank checks. Fields 3 to 24 are the description,
        /// flags and dimensions. Three materials follow in blocks of ten fields starting at 25, 35
        /// and 45, with the last position of each block (34, 44) not read. Fields 54 to 56 come
        /// after and are read in both design-code branches.
        /// </summary>
        public void SetFloatingHeadData(CInput pDoc, String[] szVesEle)
        {
            pDoc.m_pFloatingHead = new CFloatingHead();

            pDoc.m_pFloatingHead.m_strDescription = szVesEle[3];

            pDoc.m_pFloatingHead.m_bFlangeSlotted = Convert.ToBoolean(Int32.Parse(szVesEle[4]));

            pDoc.m_pFloatingHead.m_bSohrensCalc = Convert.ToBoolean(Int32.Parse(szVesEle[5]));

            pDoc.m_pFloatingHead.m_nFloHeadType = Int32.Parse(szVesEle[6]);

            // Despite its prefix, m_nIsBackingRing receives a boolean: "0" gives false, any other
            // integer true.
            pDoc.m_pFloatingHead.m_nIsBackingRing = Convert.ToBoolean(Int32.Parse(szVesEle[7]));

            pDoc.m_pFloatingHead.m_nSplits = Int32.Parse(szVesEle[8]);

            pDoc.m_pFloatingHead.m_fBackingRingID = Single.Parse(szVesEle[9]);

            pDoc.m_pFloatingHead.m_fBackingRingThickness = Single.Parse(szVesEle[10]);

            pDoc.m_pFloatingHead.m_fCrownRadius = Single.Parse(szVesEle[11]);

            pDoc.m_pFloatingHead.m_fDesignTemperature = Single.Parse(szVesEle[12]);

            pDoc.m_pFloatingHead.m_fFlangeTopDist = Single.Parse(szVesEle[13]);

            pDoc.m_pFloatingHead.m_fHeadThickness = Single.Parse(szVesEle[14]);

            pDoc.m_pFloatingHead.m_fHR = Single.Parse(szVesEle[15]);

            pDoc.m_pFloatingHead.m_fQ = Single.Parse(szVesEle[16]);

            pDoc.m_pFloatingHead.m_fShellCA = Single.Parse(szVesEle[17]);

            pDoc.m_pFloatingHead.m_fTubeCA = Single.Parse(szVesEle[18]);

            pDoc.m_pFloatingHead.m_fFlangeID = Single.Parse(szVesEle[19]);

            pDoc.m_pFloatingHead.m_fFlangeOD = Single.Parse(szVesEle[20]);

            pDoc.m_pFloatingHead.m_fFlangeFaceID = Single.Parse(szVesEle[21]);

            pDoc.m_pFloatingHead.m_fFlangeFaceOD = Single.Parse(szVesEle[22]);

            pDoc.m_pFloatingHead.m_fFlangeThk = Single.Parse(szVesEle[23]);
            pDoc.m_pFloatingHead.m_fBackingRingOD = Single.Parse(szVesEle[24]);
            // The design code picks CMat or CBSMat for all three materials. The material name is
            // stored both on the floating head and as the material's own name.
            if (pDoc.m_nDesignCode < 2)
            {
                pDoc.m_pFloatingHead.m_strFloheadMaterial = szVesEle[25];
                pDoc.m_pFloatingHead.m_FloHeadMat = new CMat();
                pDoc.m_pFloatingHead.m_FloHeadMat.m_strName = pDoc.m_pFloatingHead.m_strFloheadMaterial;
                pDoc.m_pFloatingHead.m_FloHeadMat.m_fAmbientStress = Single.Parse(szVesEle[26]);
                pDoc.m_pFloatingHead.m_FloHeadMat.m_fOperatingStress = Single.Parse(szVesEle[27]);
                pDoc.m_pFloatingHead.m_FloHeadMat.m_fHydrotestStress = Single.Parse(szVesEle[28]);
                pDoc.m_pFloatingHead.m_FloHeadMat.m_fDensity = Single.Parse(szVesEle[29]);
                pDoc.m_pFloatingHead.m_FloHeadMat.m_fYieldStress = Single.Parse(szVesEle[31]);
                // The thickness value is the first 8 characters, or the whole field if shorter.
                // The coefficient number comes from characters after position 8 only when there
                // are any.
                if (szVesEle[30].Length >= 8)
                    pDoc.m_pFloatingHead.m_FloHeadMat.m_fPNumThkness = Single.Parse(szVesEle[30].Substring(0, 8));
                else
                    pDoc.m_pFloatingHead.m_FloHeadMat.m_fPNumThkness = Single.Parse(szVesEle[30].Substring(0));
                if (szVesEle[30].Length > 8)
                    pDoc.m_pFloatingHead.m_FloHeadMat.m_nCoefNum = Int32.Parse(szVesEle[30].Substring(8));
                String szTemp = null;
                if (szVesEle[32].Length >= 8)
                    szTemp = szVesEle[32].Substring(0, 8);
                else
                    szTemp = szVesEle[32].Substring(0);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_FloHeadMat.m_nUCS = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[32].Length > 8)
                    szTemp = szVesEle[32].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_FloHeadMat.m_nTEMA = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[33].Length >= 8)
                    szTemp = szVesEle[33].Substring(0, 8);
                else
                    szTemp = szVesEle[33].Substring(0);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_FloHeadMat.m_strChart = szTemp;
                // szTemp is not reset here. If field 33 has 8 characters or fewer, szTemp still
                // holds the chart text, and m_nOccurrence is parsed from it. A value of 12 or more
                // characters uses its last four, and 9 to 11 characters use everything after
                // position 8.
                if (szVesEle[33].Length >= 12)
                    szTemp = szVesEle[33].Substring(szVesEle[33].Length - 4);
                else if (szVesEle[33].Length > 8)
                    szTemp = szVesEle[33].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_FloHeadMat.m_nOccurrence = Int32.Parse(szTemp);

                // The backing ring block repeats the floating head block with every index 10
                // higher: name 35, stresses 36 to 39, packed thickness 40, yield 41, UCS and TEMA
                // 42, chart and occurrence 43.
                pDoc.m_pFloatingHead.m_strBackingRingMatl = szVesEle[35];
                pDoc.m_pFloatingHead.m_BackingRingMat = new CMat();
                pDoc.m_pFloatingHead.m_BackingRingMat.m_strName = pDoc.m_pFloatingHead.m_strBackingRingMatl;
                pDoc.m_pFloatingHead.m_BackingRingMat.m_fAmbientStress = Single.Parse(szVesEle[36]);
                pDoc.m_pFloatingHead.m_BackingRingMat.m_fOperatingStress = Single.Parse(szVesEle[37]);
                pDoc.m_pFloatingHead.m_BackingRingMat.m_fHydrotestStress = Single.Parse(szVesEle[38]);
                pDoc.m_pFloatingHead.m_BackingRingMat.m_fDensity = Single.Parse(szVesEle[39]);
                pDoc.m_pFloatingHead.m_BackingRingMat.m_fYieldStress = Single.Parse(szVesEle[41]);
                if (szVesEle[40].Length >= 8)
                    pDoc.m_pFloatingHead.m_BackingRingMat.m_fPNumThkness = Single.Parse(szVesEle[40].Substring(0, 8));
                else
                    pDoc.m_pFloatingHead.m_BackingRingMat.m_fPNumThkness = Single.Parse(szVesEle[40].Substring(0));
                if (szVesEle[40].Length > 8)
                    pDoc.m_pFloatingHead.m_BackingRingMat.m_nCoefNum = Int32.Parse(szVesEle[40].Substring(8));
                szTemp = null;
                if (szVesEle[42].Length >= 8)
                    szTemp = szVesEle[42].Substring(0, 8);
                else
                    szTemp = szVesEle[42].Substring(0);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_BackingRingMat.m_nUCS = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[42].Length > 8)
                    szTemp = szVesEle[42].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_BackingRingMat.m_nTEMA = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[43].Length >= 8)
                    szTemp = szVesEle[43].Substring(0, 8);
                else
                    szTemp = szVesEle[43].Substring(0);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_BackingRingMat.m_strChart = szTemp;
                // Same carry-over as for the head material: with 8 characters or fewer, the
                // occurrence is parsed from the chart text still in szTemp.
                if (szVesEle[43].Length >= 12)
                    szTemp = szVesEle[43].Substring(szVesEle[43].Length - 4);
                else if (szVesEle[43].Length > 8)
                    szTemp = szVesEle[43].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_BackingRingMat.m_nOccurrence = Int32.Parse(szTemp);

                // The flange block is again 10 higher: name 45, stresses 46 to 49, packed
                // thickness 50, yield 51, UCS and TEMA 52, chart and occurrence 53.
                pDoc.m_pFloatingHead.m_strFlangeMaterial = szVesEle[45];
                pDoc.m_pFloatingHead.m_FlangeMat = new CMat();
                pDoc.m_pFloatingHead.m_FlangeMat.m_strName = pDoc.m_pFloatingHead.m_strFlangeMaterial;
                pDoc.m_pFloatingHead.m_FlangeMat.m_fAmbientStress = Single.Parse(szVesEle[46]);
                pDoc.m_pFloatingHead.m_FlangeMat.m_fOperatingStress = Single.Parse(szVesEle[47]);
                pDoc.m_pFloatingHead.m_FlangeMat.m_fHydrotestStress = Single.Parse(szVesEle[48]);
                pDoc.m_pFloatingHead.m_FlangeMat.m_fDensity = Single.Parse(szVesEle[49]);
                pDoc.m_pFloatingHead.m_FlangeMat.m_fYieldStress = Single.Parse(szVesEle[51]);
                if (szVesEle[50].Length >= 8)
                    pDoc.m_pFloatingHead.m_FlangeMat.m_fPNumThkness = Single.Parse(szVesEle[50].Substring(0, 8));
                else
                    pDoc.m_pFloatingHead.m_FlangeMat.m_fPNumThkness = Single.Parse(szVesEle[50].Substring(0));
                if (szVesEle[50].Length > 8)
                    pDoc.m_pFloatingHead.m_FlangeMat.m_nCoefNum = Int32.Parse(szVesEle[50].Substring(8));
                szTemp = null;
                if (szVesEle[52].Length >= 8)
                    szTemp = szVesEle[52].Substring(0, 8);
                else
                    szTemp = szVesEle[52].Substring(0);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_FlangeMat.m_nUCS = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[52].Length > 8)
                    szTemp = szVesEle[52].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_FlangeMat.m_nTEMA = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[53].Length >= 8)
                    szTemp = szVesEle[53].Substring(0, 8);
                else
                    szTemp = szVesEle[53].Substring(0);
                // Here the chart is assigned without a null test. szTemp is always assigned just
                // above, so the result matches the other blocks.
                pDoc.m_pFloatingHead.m_FlangeMat.m_strChart = szTemp;
                if (szVesEle[53].Length >= 12)
                    szTemp = szVesEle[53].Substring(szVesEle[53].Length - 4);
                else if (szVesEle[53].Length > 8)
                    szTemp = szVesEle[53].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_FlangeMat.m_nOccurrence = Int32.Parse(szTemp);
            }
            else
            {
                // In the CBSMat branch, each block stores the thickness as text from the first 8
                // characters. The factor comes from the last four characters, from everything
                // after position 8, or, at 8 characters or fewer, from the thickness text still in
                // szTemp.
                pDoc.m_pFloatingHead.m_strFloheadMaterial = szVesEle[25];

                pDoc.m_pFloatingHead.m_BSFloHeadMat = new CBSMat();
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_strName = pDoc.m_pFloatingHead.m_strFloheadMaterial;
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_fAmbientStress = Single.Parse(szVesEle[26]);
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_fOperatingStress = Single.Parse(szVesEle[27]);
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_fMinTensileStrength = Single.Parse(szVesEle[28]);
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_fDensity = Single.Parse(szVesEle[29]);
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_fDesignTime = Single.Parse(szVesEle[30]);
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_fYieldStress = Single.Parse(szVesEle[31]);
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_fMinYieldStrength = Single.Parse(szVesEle[32]);
                String szTemp = null;
                if (szVesEle[33].Length >= 8)
                    szTemp = szVesEle[33].Substring(0, 8);
                else
                    szTemp = szVesEle[33].Substring(0);
                pDoc.m_pFloatingHead.m_BSFloHeadMat.m_strThkness = szTemp;
                // Example: "ABCDEFGH1.25" gives thickness "ABCDEFGH" and factor 1.25. A field of
                // just "2.5" gives thickness "2.5" and factor 2.5, because szTemp is reused
                // unchanged.
                if (szVesEle[33].Length >= 12)
                    szTemp = szVesEle[33].Substring(szVesEle[33].Length - 4);
                else if (szVesEle[33].Length > 8)
                    szTemp = szVesEle[33].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_BSFloHeadMat.m_fFactor = Single.Parse(szTemp);

                pDoc.m_pFloatingHead.m_strBackingRingMatl = szVesEle[35];
                pDoc.m_pFloatingHead.m_BSBackingRingMat = new CBSMat();
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_strName = pDoc.m_pFloatingHead.m_strBackingRingMatl;
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_fAmbientStress = Single.Parse(szVesEle[36]);
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_fOperatingStress = Single.Parse(szVesEle[37]);
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_fMinTensileStrength = Single.Parse(szVesEle[38]);
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_fDensity = Single.Parse(szVesEle[39]);
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_fDesignTime = Single.Parse(szVesEle[40]);
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_fYieldStress = Single.Parse(szVesEle[41]);
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_fMinYieldStrength = Single.Parse(szVesEle[42]);
                szTemp = null;
                if (szVesEle[43].Length >= 8)
                    szTemp = szVesEle[43].Substring(0, 8);
                else
                    szTemp = szVesEle[43].Substring(0);
                pDoc.m_pFloatingHead.m_BSBackingRingMat.m_strThkness = szTemp;
                if (szVesEle[43].Length >= 12)
                    szTemp = szVesEle[43].Substring(szVesEle[43].Length - 4);
                else if (szVesEle[43].Length > 8)
                    szTemp = szVesEle[43].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_BSBackingRingMat.m_fFactor = Single.Parse(szTemp);

                pDoc.m_pFloatingHead.m_strFlangeMaterial = szVesEle[45];
                pDoc.m_pFloatingHead.m_BSFlangeMat = new CBSMat();
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_strName = pDoc.m_pFloatingHead.m_strFlangeMaterial;
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_fAmbientStress = Single.Parse(szVesEle[46]);
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_fOperatingStress = Single.Parse(szVesEle[47]);
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_fMinTensileStrength = Single.Parse(szVesEle[48]);
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_fDensity = Single.Parse(szVesEle[49]);
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_fDesignTime = Single.Parse(szVesEle[50]);
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_fYieldStress = Single.Parse(szVesEle[51]);
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_fMinYieldStrength = Single.Parse(szVesEle[52]);
                szTemp = null;
                if (szVesEle[53].Length >= 8)
                    szTemp = szVesEle[53].Substring(0, 8);
                else
                    szTemp = szVesEle[53].Substring(0);
                pDoc.m_pFloatingHead.m_BSFlangeMat.m_strThkness = szTemp;
                if (szVesEle[53].Length >= 12)
                    szTemp = szVesEle[53].Substring(szVesEle[53].Length - 4);
                else if (szVesEle[53].Length > 8)
                    szTemp = szVesEle[53].Substring(8);
                if (szTemp != null)
                    pDoc.m_pFloatingHead.m_BSFlangeMat.m_fFactor = Single.Parse(szTemp);
            }
            // These three fields come after all material blocks and are read in both branches.
            // Field 54 is an integer flag, 55 an integer option, and 56 a float.
            pDoc.m_pFloatingHead.m_bCalcF = Convert.ToBoolean(Int32.Parse(szVesEle[54]));

            pDoc.m_pFloatingHead.m_nGaskFullOpt = Int32.Parse(szVesEle[55]);

            pDoc.m_pFloatingHead.m_fBackingRingG = Single.Parse(szVesEle[56]);	// OD of Backing Ring

        }
        /// <summary>
        /// Reads the left gasket record with no blank checks. Fields 4 to 9 are integers, 10 to 31
        /// floats, 32 a flag, and 35 the bolt material name. Fields 33 and 34 are not read. Bolt
        /// material values follow in fields 36 to 43.
        /// </summary>
        public void SetGasketLeftEndData(CInput pDoc, String[] szVesEle)
        {
            // read left version
            pDoc.m_pGasketLeftEnd = new CTubesheetGasket();

            pDoc.m_pGasketLeftEnd.m_nGasketColumn = Int32.Parse(szVesEle[4]);

            pDoc.m_pGasketLeftEnd.m_nGasketSketch = Int32.Parse(szVesEle[5]);

            pDoc.m_pGasketLeftEnd.m_nNumBolts = Int32.Parse(szVesEle[6]);

            pDoc.m_pGasketLeftEnd.m_nPartColumn = Int32.Parse(szVesEle[7]);

            pDoc.m_pGasketLeftEnd.m_nPartitionSketch = Int32.Parse(szVesEle[8]);

            pDoc.m_pGasketLeftEnd.m_nThreadSeries = Int32.Parse(szVesEle[9]);

            pDoc.m_pGasketLeftEnd.m_fBoltCircleDiameter = Single.Parse(szVesEle[10]);

            pDoc.m_pGasketLeftEnd.m_fBoltDiameter = Single.Parse(szVesEle[11]);

            pDoc.m_pGasketLeftEnd.m_fBoltTemp = Single.Parse(szVesEle[12]);

            pDoc.m_pGasketLeftEnd.m_fFilletWeldSize = Single.Parse(szVesEle[13]);

            pDoc.m_pGasketLeftEnd.m_fFlangeFaceID = Single.Parse(szVesEle[14]);

            pDoc.m_pGasketLeftEnd.m_fFlangeFaceOD = Single.Parse(szVesEle[15]);

            pDoc.m_pGasketLeftEnd.m_fGasketFactorY = Single.Parse(szVesEle[16]);

            pDoc.m_pGasketLeftEnd.m_fGasketID = Single.Parse(szVesEle[17]);

            pDoc.m_pGasketLeftEnd.m_fGasketMFactor = Single.Parse(szVesEle[18]);

            pDoc.m_pGasketLeftEnd.m_fGasketOD = Single.Parse(szVesEle[19]);

            pDoc.m_pGasketLeftEnd.m_fGasketThickness = Single.Parse(szVesEle[20]);

            pDoc.m_pGasketLeftEnd.m_fNubbinWidth = Single.Parse(szVesEle[21]);

            pDoc.m_pGasketLeftEnd.m_fPartitionLength = Single.Parse(szVesEle[22]);

            pDoc.m_pGasketLeftEnd.m_fPartitionWidth = Single.Parse(szVesEle[23]);

            pDoc.m_pGasketLeftEnd.m_fPartitionYFactor = Single.Parse(szVesEle[24]);

            pDoc.m_pGasketLeftEnd.m_fPartMFactor = Single.Parse(szVesEle[25]);

            pDoc.m_pGasketLeftEnd.m_fRootArea = Single.Parse(szVesEle[26]);

            pDoc.m_pGasketLeftEnd.m_fW = Single.Parse(szVesEle[27]);

            pDoc.m_pGasketLeftEnd.m_fWM1 = Single.Parse(szVesEle[28]);

            pDoc.m_pGasketLeftEnd.m_fWM2 = Single.Parse(szVesEle[29]);

            pDoc.m_pGasketLeftEnd.m_fFlangeID = Single.Parse(szVesEle[30]);

            pDoc.m_pGasketLeftEnd.m_fFlangeOD = Single.Parse(szVesEle[31]);

            // Unlike the right gasket reader, field 32 is parsed without a blank test, so an empty
            // value throws here.
            pDoc.m_pGasketLeftEnd.m_bUseFullBoltLoad = Convert.ToBoolean(Int32.Parse(szVesEle[32]));

            pDoc.m_pGasketLeftEnd.m_strBoltMaterial = szVesEle[35];
            // The design code chooses a CMat or CBSMat bolt material. The name from field 35 is
            // stored only on the gasket and not copied into the material object.
            if (pDoc.m_nDesignCode < 2)
            {
                pDoc.m_pGasketLeftEnd.m_boltMat = new CMat();
                pDoc.m_pGasketLeftEnd.m_boltMat.m_fAmbientStress = Single.Parse(szVesEle[36]);
                pDoc.m_pGasketLeftEnd.m_boltMat.m_fOperatingStress = Single.Parse(szVesEle[37]);
                pDoc.m_pGasketLeftEnd.m_boltMat.m_fHydrotestStress = Single.Parse(szVesEle[38]);
                pDoc.m_pGasketLeftEnd.m_boltMat.m_fDensity = Single.Parse(szVesEle[39]);
                // The thickness value is the first 8 characters, or the whole field if shorter.
                // The coefficient number is read only when more characters follow.
                if (szVesEle[40].Length >= 8)
                    pDoc.m_pGasketLeftEnd.m_boltMat.m_fPNumThkness = Single.Parse(szVesEle[40].Substring(0, 8));
                else
                    pDoc.m_pGasketLeftEnd.m_boltMat.m_fPNumThkness = Single.Parse(szVesEle[40].Substring(0));
                if (szVesEle[40].Length > 8)
                    pDoc.m_pGasketLeftEnd.m_boltMat.m_nCoefNum = Int32.Parse(szVesEle[40].Substring(8));
                pDoc.m_pGasketLeftEnd.m_boltMat.m_fYieldStress = Single.Parse(szVesEle[41]);
                String szTemp = null;
                if (szVesEle[42].Length >= 8)
                    szTemp = szVesEle[42].Substring(0, 8);
                else
                    szTemp = szVesEle[42].Substring(0);
                if (szTemp != null)
                    pDoc.m_pGasketLeftEnd.m_boltMat.m_nUCS = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[42].Length > 8)
                    szTemp = szVesEle[42].Substring(8);
                if (szTemp != null)
                    pDoc.m_pGasketLeftEnd.m_boltMat.m_nTEMA = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[43].Length >= 8)
                    szTemp = szVesEle[43].Substring(0, 8);
                else
                    szTemp = szVesEle[43].Substring(0);
                if (szTemp != null)
                    pDoc.m_pGasketLeftEnd.m_boltMat.m_strChart = szTemp;
                // szTemp is not reset before this test. With 8 or fewer characters in field 43,
                // the occurrence is parsed from the chart text already in szTemp.
                if (szVesEle[43].Length >= 12)
                    szTemp = szVesEle[43].Substring(szVesEle[43].Length - 4);
                else if (szVesEle[43].Length > 8)
                    szTemp = szVesEle[43].Substring(8);
                if (szTemp != null)
                    pDoc.m_pGasketLeftEnd.m_boltMat.m_nOccurrence = Int32.Parse(szTemp);
            }
            else
            {
                // In the CBSMat layout, field 38 is minimum tensile strength and field 40 design
                // time, where the CMat layout has hydrotest stress and the packed thickness value.
                pDoc.m_pGasketLeftEnd.m_BSBoltMat = new CBSMat();
                pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_fAmbientStress = Single.Parse(szVesEle[36]);
                pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_fOperatingStress = Single.Parse(szVesEle[37]);
                pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_fMinTensileStrength = Single.Parse(szVesEle[38]);
                pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_fDensity = Single.Parse(szVesEle[39]);
                pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_fDesignTime = Single.Parse(szVesEle[40]);
                pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_fYieldStress = Single.Parse(szVesEle[41]);
                pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_fMinYieldStrength = Single.Parse(szVesEle[42]);
                String szTemp = null;
                if (szVesEle[43].Length >= 8)
                    szTemp = szVesEle[43].Substring(0, 8);
                else
                    szTemp = szVesEle[43].Substring(0);
                if (szTemp != null)
                    pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_strThkness = szTemp;
                // The factor comes from the last four characters (12 or more characters), from the
                // text after position 8 (9 to 11), or otherwise from the thickness text still held
                // in szTemp.
                if (szVesEle[43].Length >= 12)
                    szTemp = szVesEle[43].Substring(szVesEle[43].Length - 4);
                else if (szVesEle[43].Length > 8)
                    szTemp = szVesEle[43].Substring(8);
                if (szTemp != null)
                    pDoc.m_pGasketLeftEnd.m_BSBoltMat.m_fFactor = Single.Parse(szTemp);
            }
        }
        /// <summary>
        /// Reads the right gasket record with the same field layout as the left one. The only
        /// difference is that field 32 is blank-guarded, so an empty value leaves
        /// m_bUseFullBoltLoad false instead of throwing.
        /// </summary>
        public void SetGasketRightEndData(CInput pDoc, string[] szVesEle)
        {
            pDoc.m_pGasketRightEnd = new CTubesheetGasket();
            pDoc.m_pGasketRightEnd.m_nGasketColumn = Int32.Parse(szVesEle[4]);

            pDoc.m_pGasketRightEnd.m_nGasketSketch = Int32.Parse(szVesEle[5]);

            pDoc.m_pGasketRightEnd.m_nNumBolts = Int32.Parse(szVesEle[6]);

            pDoc.m_pGasketRightEnd.m_nPartColumn = Int32.Parse(szVesEle[7]);

            pDoc.m_pGasketRightEnd.m_nPartitionSketch = Int32.Parse(szVesEle[8]);

            pDoc.m_pGasketRightEnd.m_nThreadSeries = Int32.Parse(szVesEle[9]);

            pDoc.m_pGasketRightEnd.m_fBoltCircleDiameter = Single.Parse(szVesEle[10]);

            pDoc.m_pGasketRightEnd.m_fBoltDiameter = Single.Parse(szVesEle[11]);

            pDoc.m_pGasketRightEnd.m_fBoltTemp = Single.Parse(szVesEle[12]);

            pDoc.m_pGasketRightEnd.m_fFilletWeldSize = Single.Parse(szVesEle[13]);

            pDoc.m_pGasketRightEnd.m_fFlangeFaceID = Single.Parse(szVesEle[14]);

            pDoc.m_pGasketRightEnd.m_fFlangeFaceOD = Single.Parse(szVesEle[15]);

            pDoc.m_pGasketRightEnd.m_fGasketFactorY = Single.Parse(szVesEle[16]);

            pDoc.m_pGasketRightEnd.m_fGasketID = Single.Parse(szVesEle[17]);

            pDoc.m_pGasketRightEnd.m_fGasketMFactor = Single.Parse(szVesEle[18]);

            pDoc.m_pGasketRightEnd.m_fGasketOD = Single.Parse(szVesEle[19]);

            pDoc.m_pGasketRightEnd.m_fGasketThickness = Single.Parse(szVesEle[20]);

            pDoc.m_pGasketRightEnd.m_fNubbinWidth = Single.Parse(szVesEle[21]);

            pDoc.m_pGasketRightEnd.m_fPartitionLength = Single.Parse(szVesEle[22]);

            pDoc.m_pGasketRightEnd.m_fPartitionWidth = Single.Parse(szVesEle[23]);

            pDoc.m_pGasketRightEnd.m_fPartitionYFactor = Single.Parse(szVesEle[24]);

            pDoc.m_pGasketRightEnd.m_fPartMFactor = Single.Parse(szVesEle[25]);

            pDoc.m_pGasketRightEnd.m_fRootArea = Single.Parse(szVesEle[26]);

            pDoc.m_pGasketRightEnd.m_fW = Single.Parse(szVesEle[27]);

            pDoc.m_pGasketRightEnd.m_fWM1 = Single.Parse(szVesEle[28]);

            pDoc.m_pGasketRightEnd.m_fWM2 = Single.Parse(szVesEle[29]);

            pDoc.m_pGasketRightEnd.m_fFlangeID = Single.Parse(szVesEle[30]);

            pDoc.m_pGasketRightEnd.m_fFlangeOD = Single.Parse(szVesEle[31]);
            if (szVesEle[32].Length > 0)
                pDoc.m_pGasketRightEnd.m_bUseFullBoltLoad = Convert.ToBoolean(Int32.Parse(szVesEle[32]));

            pDoc.m_pGasketRightEnd.m_strBoltMaterial = szVesEle[35];
            // The bolt material is read the same way as for the left gasket. Yield stress is
            // parsed before the packed thickness field here, which does not change the result
            // because each value comes from its own field.
            if (pDoc.m_nDesignCode < 2)
            {
                pDoc.m_pGasketRightEnd.m_boltMat = new CMat();
                pDoc.m_pGasketRightEnd.m_boltMat.m_fAmbientStress = Single.Parse(szVesEle[36]);
                pDoc.m_pGasketRightEnd.m_boltMat.m_fOperatingStress = Single.Parse(szVesEle[37]);
                pDoc.m_pGasketRightEnd.m_boltMat.m_fHydrotestStress = Single.Parse(szVesEle[38]);
                pDoc.m_pGasketRightEnd.m_boltMat.m_fDensity = Single.Parse(szVesEle[39]);
                pDoc.m_pGasketRightEnd.m_boltMat.m_fYieldStress = Single.Parse(szVesEle[41]);
                if (szVesEle[40].Length >= 8)
                    pDoc.m_pGasketRightEnd.m_boltMat.m_fPNumThkness = Single.Parse(szVesEle[40].Substring(0, 8));
                else
                    pDoc.m_pGasketRightEnd.m_boltMat.m_fPNumThkness = Single.Parse(szVesEle[40].Substring(0));
                // The coefficient number is parsed only when field 40 is longer than 8 characters.
                // Otherwise it keeps the default of the new CMat.
                if (szVesEle[40].Length > 8)
                    pDoc.m_pGasketRightEnd.m_boltMat.m_nCoefNum = Int32.Parse(szVesEle[40].Substring(8));
                String szTemp = null;
                if (szVesEle[42].Length >= 8)
                    szTemp = szVesEle[42].Substring(0, 8);
                else
                    szTemp = szVesEle[42].Substring(0);
                if (szTemp != null)
                    pDoc.m_pGasketRightEnd.m_boltMat.m_nUCS = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[42].Length > 8)
                    szTemp = szVesEle[42].Substring(8);
                if (szTemp != null)
                    pDoc.m_pGasketRightEnd.m_boltMat.m_nTEMA = Int32.Parse(szTemp);
                szTemp = null;
                if (szVesEle[43].Length >= 8)
                    szTemp = szVesEle[43].Substring(0, 8);
                else
                    szTemp = szVesEle[43].Substring(0);
                if (szTemp != null)
                    pDoc.m_pGasketRightEnd.m_boltMat.m_strChart = szTemp;
                // With field 43 at 8 characters or fewer, szTemp still holds the chart text, so
                // the occurrence is parsed from that text. "ABCDEFGH0007" instead gives chart
                // "ABCDEFGH" and occurrence 7.
                if (szVesEle[43].Length >= 12)
                    szTemp = szVesEle[43].Substring(szVesEle[43].Length - 4);
                else if (szVesEle[43].Length > 8)
                    szTemp = szVesEle[43].Substring(8);
                if (szTemp != null)
                    pDoc.m_pGasketRightEnd.m_boltMat.m_nOccurrence = Int32.Parse(szTemp);
            }
            else
            {
                // The CBSMat bolt material uses the same positions as the left gasket: stresses 36
                // and 37, tensile strength 38, density 39, design time 40, yield 41, minimum yield
                // 42, and thickness text with factor in 43.
                pDoc.m_pGasketRightEnd.m_BSBoltMat = new CBSMat();
                pDoc.m_pGasketRightEnd.m_BSBoltMat.m_fAmbientStress = Single.Parse(szVesEle[36]);
                pDoc.m_pGasketRightEnd.m_BSBoltMat.m_fOperatingStress = Single.Parse(szVesEle[37]);
                pDoc.m_pGasketRightEnd.m_BSBoltMat.m_fMinTensileStrength = Single.Parse(szVesEle[38]);
                pDoc.m_pGasketRightEnd.m_BSBoltMat.m_fDensity = Single.Parse(szVesEle[39]);
                pDoc.m_pGasketRightEnd.m_BSBoltMat.m_fDesignTime = Single.Parse(szVesEle[40]);
                pDoc.m_pGasketRightEnd.m_BSBoltMat.m_fYieldStress = Single.Parse(szVesEle[41]);
                pDoc.m_pGasketRightEnd.m_BSBoltMat.m_fMinYieldStrength = Single.Parse(szVesEle[42]);
                String szTemp = null;
                if (szVesEle[43].Length >= 8)
                    szTemp = szVesEle[43].Substring(0, 8);
                else
                    szTemp = szVesEle[43].Substring(0);
                if (szTemp != null)
                    pDoc.m_pGasketRightEnd.m_BSBoltMat.m_strThkness = szTemp;
                // As on the left side, the factor is parsed from the last four characters, the
                // text after position 8, or the thickness text left in szTemp when field 43 is 8
                // characters or shorter.
                if (szVesEle[43].Length >= 12)
                    szTemp = szVesEle[43].Substring(szVesEle[43].Length - 4);
                else if (szVesEle[43].Length > 8)
                    szTemp = szVesEle[43].Substring(8);
                if (szTemp != null)
                    pDoc.m_pGasketRightEnd.m_BSBoltMat.m_fFactor = Single.Parse(szTemp);
            }
        }
    }
}
