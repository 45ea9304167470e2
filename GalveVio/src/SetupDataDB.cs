/*
 * Loads a document's calculation setup options into the CInput flag array m_bSetup, the float
 * array m_fSetup and a set of named option fields. Records whose m_fVersion is below 2.95 get
 * fixed defaults. Newer records, unless bReadingPVI is set, read numbered items from five setup
 * tables into the inherited nSetup array and into m_fSetup; a chain of m_fVersion rules then turns
 * nSetup into flags, clamps values and sets record lengths. A final section runs for every record
 * and compares m_record.m_lKey with thresholds to take a stored value or reset a default. Later
 * steps overwrite earlier ones, so block order shapes the result.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace GalveVio
{
    /// <summary>
    /// Reads go through GetActualDB(pDoc) and the scratch fields lValue, nValue, fValue and nSetup,
    /// which this class does not declare and so takes from CDatabaseData; nSetup is indexed up to
    /// 44 here, so it needs at least 45 entries.
    /// </summary>
    public class SetupDataDB : CDatabaseData
    {
        public SetupDataDB() { }
        ~SetupDataDB() { }

        /// <summary>
        /// pDoc both supplies the record's m_fVersion and m_lKey and receives every result. With
        /// bReadingPVI true no table is read, yet the conversion and key rules below still run on
        /// whatever nSetup and m_fSetup already hold.
        /// </summary>
        public void ReadData(CInput pDoc, bool bReadingPVI, String pFile)
        {
 
            int i;

            // Old records read nothing and take fixed defaults, leaving flags 14 to 21 untouched.
            // The key section after the if/else still runs and can replace some of these, for
            // example flag 22 when m_lKey is 1210 or more.
            if (pDoc.m_record.m_fVersion < 2.95)
            {
                pDoc.m_bSetup[0] = false;
                pDoc.m_bSetup[1] = false;
                pDoc.m_bSetup[2] = false;
                pDoc.m_bSetup[3] = true;
                pDoc.m_bSetup[4] = false;
                pDoc.m_bSetup[5] = false;
                pDoc.m_bSetup[6] = false;

                pDoc.m_bSetup[7] = true; //UG-37 Calcs

                pDoc.m_bSetup[8] = false;
                pDoc.m_bSetup[9] = false;
                pDoc.m_bSetup[10] = false;
                pDoc.m_bSetup[11] = false;
                pDoc.m_bSetup[12] = false;
                pDoc.m_bSetup[13] = false;
                
                pDoc.m_bSetup[22]= true; // Nozzle Load Calcs
                pDoc.m_bSetup[23] = false;
                pDoc.m_bSetup[24] = false;
                pDoc.m_bSetup[25] = false;
                pDoc.m_bSetup[26] = false;

                pDoc.m_fSetup[0] = 6;
                pDoc.m_fSetup[1] = 0.0f;
                pDoc.m_fSetup[2] = 0.01f;
                pDoc.m_fSetup[3] = 0.0f;
                pDoc.m_fSetup[4] = 0.0f;
                pDoc.m_fSetup[5] = 0.0f;
                pDoc.m_fSetup[6] = 0.0f;

                pDoc.m_nMetricConstant = 0;
                pDoc.m_nUCS66_Opt = 0;
                pDoc.m_nLangOut_Opt = 0;
                pDoc.m_bFlgBoltStrRatio = true;
                pDoc.m_bUse_MAWP_For_MDMT = false;
                pDoc.m_bUse_CorrodedK = false;
                pDoc.m_bJointIsTapered = false;
                pDoc.m_bNoExternalReports = false;
                pDoc.m_bUse_TableG = false;
                pDoc.m_bUseMetricMatlDatabase = false;
                pDoc.m_bUseCC1910 = false;
            }
            else
            {
                if (!bReadingPVI)
                {
                    // Each call names a table, passes -1 and an item number, and only the int
                    // result is kept. Item numbers do not match nSetup indices (item 2 fills
                    // nSetup[3], item 6 fills nSetup[2]), and later code reads nSetup by index, so
                    // an item and its slot must move together.
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 1, ref lValue, ref nSetup[0], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 2, ref lValue, ref nSetup[3], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 3, ref lValue, ref nSetup[7], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 4, ref lValue, ref nSetup[9], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 5, ref lValue, ref nSetup[10], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 6, ref lValue, ref nSetup[2], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 7, ref lValue, ref nSetup[12], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 8, ref lValue, ref nSetup[8], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 9, ref lValue, ref nSetup[11], ref fValue);

                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 10, ref lValue, ref nSetup[28], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 11, ref lValue, ref nSetup[32], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 12, ref lValue, ref nSetup[34], ref fValue);

                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 13, ref lValue, ref nSetup[17], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 14, ref lValue, ref nSetup[18], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 15, ref lValue, ref nSetup[19], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 16, ref lValue, ref nSetup[20], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 17, ref lValue, ref nSetup[21], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 18, ref lValue, ref nSetup[22], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 19, ref lValue, ref nSetup[23], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupMain", -1, 20, ref lValue, ref nSetup[31], ref fValue);

                    // Items 21 and 22 are read only for keys above 1241 and 1249; for lower keys
                    // nSetup[39] and nSetup[40] keep what they held before.
                    if (pDoc.m_record.m_lKey > 1241)
                    {
                        GetActualDB(pDoc).GetItemValue("SetupMain", -1, 21, ref lValue, ref nSetup[39], ref fValue);
                    }

                    if (pDoc.m_record.m_lKey > 1249)
                    {
                        GetActualDB(pDoc).GetItemValue("SetupMain", -1, 22, ref lValue, ref nSetup[40], ref fValue);
                    }

                    GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 1, ref lValue, ref nSetup[38], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 2, ref lValue, ref nSetup[13], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 3, ref lValue, ref nSetup[27], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 4, ref lValue, ref nSetup[35], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 5, ref lValue, ref nSetup[33], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 6, ref lValue, ref nSetup[36], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 7, ref lValue, ref nSetup[37], ref fValue);

                    // Both flags are cleared before the key-gated read so that records with m_lKey
                    // of 1250 or less end with false rather than a prior value.
                    pDoc.m_bUseNomThkOnHeadsLongStr = false;
                    pDoc.m_bMoments_Add_at_Int_Supports = false;

                    if (pDoc.m_record.m_lKey > 1250)
                    {
                        GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 8, ref lValue, ref nSetup[41], ref fValue);
                        GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 9, ref lValue, ref nSetup[42], ref fValue);
                        GetActualDB(pDoc).GetItemValue("SetupDbandMisc", -1, 10, ref lValue, ref nSetup[43], ref fValue);

                        pDoc.m_bMoments_Add_at_Int_Supports = Convert.ToBoolean(nSetup[41]);
                        pDoc.m_bUseNomThkOnHeadsLongStr = Convert.ToBoolean(nSetup[42]);
                    }

                    GetActualDB(pDoc).GetItemValue("SetupASMEMDMT", -1, 1, ref lValue, ref nSetup[29], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupASMEMDMT", -1, 2, ref lValue, ref nSetup[30], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupASMEMDMT", -1, 3, ref lValue, ref nSetup[24], ref fValue);

                    GetActualDB(pDoc).GetItemValue("SetupNozzles", -1, 1, ref lValue, ref nSetup[14], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupNozzles", -1, 2, ref lValue, ref nSetup[1], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupNozzles", -1, 3, ref lValue, ref nSetup[5], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupNozzles", -1, 4, ref lValue, ref nSetup[6], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupNozzles", -1, 5, ref lValue, ref nSetup[15], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupNozzles", -1, 6, ref lValue, ref nSetup[16], ref fValue);
                    GetActualDB(pDoc).GetItemValue("SetupNozzles", -1, 7, ref lValue, ref nSetup[25], ref fValue);

                    if (pDoc.m_record.m_lKey > 1257)
                    {
                        GetActualDB(pDoc).GetItemValue("SetupNozzles", -1, 9, ref lValue, ref nSetup[44], ref fValue);
                        pDoc.m_bNo_b313_calcs = Convert.ToBoolean(nSetup[44]);
                    }

                    // Overrides go through the float ref straight into m_fSetup, with nValue
                    // taking the int result; entry 2 of m_fSetup is not read here.
                    GetActualDB(pDoc).GetItemValue("SetupOverrides", -1, 1, ref lValue, ref nValue, ref pDoc.m_fSetup[0]);
                    GetActualDB(pDoc).GetItemValue("SetupOverrides", -1, 2, ref lValue, ref nValue, ref pDoc.m_fSetup[1]);
                    GetActualDB(pDoc).GetItemValue("SetupOverrides", -1, 3, ref lValue, ref nValue, ref pDoc.m_fSetup[3]);
                    GetActualDB(pDoc).GetItemValue("SetupOverrides", -1, 4, ref lValue, ref nValue, ref pDoc.m_fSetup[4]);
                    GetActualDB(pDoc).GetItemValue("SetupOverrides", -1, 5, ref lValue, ref nValue, ref pDoc.m_fSetup[5]);
                    GetActualDB(pDoc).GetItemValue("SetupOverrides", -1, 6, ref lValue, ref nValue, ref pDoc.m_fSetup[6]);
                }

                // Default off, so a value of zero or less in nSetup[40] leaves the option
                // disabled.
                pDoc.m_bSetup[26] = false;

                if (nSetup[40] > 0) //EN 13445-3 calcs
                    pDoc.m_bSetup[26] = true;

                // Entries 3 to 5 must lie between 0.0000001 and 75; anything outside becomes 0, so
                // 80, -2 and 0.00000005 all become 0 while 12.5 stays.
                for (i = 3; i < 6; i++)
                {
                    if (pDoc.m_fSetup[i] > 75 || pDoc.m_fSetup[i] < 0.0000001)
                    {
                        pDoc.m_fSetup[i] = 0.0f;
                    }
                }

                // Flags 0 to 9 use a strictly greater-than-zero test, whereas Convert.ToBoolean
                // elsewhere treats any nonzero int as true: a stored -1 gives false here but true
                // for flag 13.
                for (i = 0; i < 10; i++)
                {
                    if (nSetup[i] > 0)
                        pDoc.m_bSetup[i] = true;
                    else
                        pDoc.m_bSetup[i] = false;
                }

                pDoc.m_bSetup[13] = Convert.ToBoolean(nSetup[13]);
                pDoc.m_bSetup[14] = Convert.ToBoolean(nSetup[14]);

                // These version rules must run after the reads above because they overwrite their
                // results.
                if (pDoc.m_record.m_fVersion < 3.001)
                    pDoc.m_bSetup[2] = false;

                // Records before 4.3 force flags 8 and 14 off even when the tables held them on.
                if (pDoc.m_record.m_fVersion < 4.3)
                {
                    pDoc.m_bSetup[8] = false;
                    pDoc.m_bSetup[14] = false;
                }

                // Flags 10 and 11 lie outside the loop above, so for versions up to 3.2 they keep
                // prior values until the rule for versions below 3.4 clears flag 11.
                if (pDoc.m_record.m_fVersion > 3.2)
                {
                    pDoc.m_bSetup[10] = Convert.ToBoolean(nSetup[10]);
                    pDoc.m_bSetup[11] = Convert.ToBoolean(nSetup[11]);
                }

                pDoc.m_bSetup[12] = false;
                if (pDoc.m_record.m_fVersion > 3.4)
                {
                    pDoc.m_bSetup[12] = Convert.ToBoolean(nSetup[12]);
                }

                if (pDoc.m_record.m_fVersion >= 3.7)
                {
                    // From version 3.7 on, a factor outside 0 to 10000 becomes 1.0, so 20000 or -3
                    // turns into 1.0 while 250 is kept.
                    if (pDoc.m_fSetup[6] < 0.0 || pDoc.m_fSetup[6] > 10000)
                    {
                        pDoc.m_fSetup[6] = 1.0f;
                    }
                }

                if (pDoc.m_record.m_fVersion < 3.4)
                {
                    pDoc.m_bSetup[11] = false;
                    pDoc.m_bSetup[12] = false;
                    pDoc.m_bSetup[13] = false;
                }

                // Below 3.6 flag 11 is inverted, and turning it on also clears flag 13. Since flag
                // 11 was cleared below 3.4, version 3.3 always ends with 11 on and 13 off; at 3.5
                // a stored 1 ends off and a stored 0 ends on.
                if (pDoc.m_record.m_fVersion < 3.6 && pDoc.m_bSetup[11] == true)
                {
                    pDoc.m_bSetup[11] = false;
                }
                else if (pDoc.m_record.m_fVersion < 3.6 && pDoc.m_bSetup[11] == false)
                {
                    pDoc.m_bSetup[11] = true;
                    pDoc.m_bSetup[13] = false;
                }


                // In each branch nUnitlen is a sixteenth of nReclen: 768 gives 48 below version 4,
                // 1024 gives 64 up to 6, 1536 gives 96 up to 15; above 15 both stay unchanged.
                if (pDoc.m_record.m_fVersion < 4)
                {
                    pDoc.nReclen = 768;
                    pDoc.nUnitlen = pDoc.nReclen / 16;
                }
                else if (pDoc.m_record.m_fVersion <= 6)
                {
                    pDoc.nReclen = 1024;
                    pDoc.nUnitlen = pDoc.nReclen / 16;
                }
                else if (pDoc.m_record.m_fVersion <= 15)
                {
                    pDoc.nReclen = 1536;
                    pDoc.nUnitlen = pDoc.nReclen / 16;
                }

                // The empty branch leaves flags 15 to 21 as they are for PVI reads of version 5 or
                // later; every other record copies those seven flags from nSetup.
                if (pDoc.m_record.m_fVersion >= 5 && bReadingPVI == true)
                {

                }
                else
                {
                    for (i = 15; i < 22; i++)
                    {
                        pDoc.m_bSetup[i] = Convert.ToBoolean(nSetup[i]);
                    }
                }
            }

            // This section runs after both branches; below key 1210 flag 22 keeps the default of
            // true or its prior value.
            if (pDoc.m_record.m_lKey >= 1210)
                pDoc.m_bSetup[22] = Convert.ToBoolean(nSetup[22]);

            //Calc Only UG-27, 33, & 34
            pDoc.m_bSetup[23] = false;
            pDoc.m_bSetup[24] = false;
            pDoc.m_bSetup[25] = false;

            // Since flags 23 to 25 were just cleared, each turns on only when its key threshold is
            // met, so a key of 1213 can set flag 23 but leaves 24 and 25 off.
            if (pDoc.m_record.m_lKey >= 1213)
                pDoc.m_bSetup[23] = Convert.ToBoolean(nSetup[23]);

            //UG-28-38 Settings
            if (pDoc.m_record.m_lKey >= 1214)
                pDoc.m_bSetup[24] = Convert.ToBoolean(nSetup[24]);

            //WRC 537 Settings
            if (pDoc.m_record.m_lKey > 1218)
                pDoc.m_bSetup[25] = Convert.ToBoolean(nSetup[25]);

            //Actual Design Stress Pre 99 Constant
            pDoc.m_nPre99a = Convert.ToInt32(pDoc.m_bSetup[11]);
            
            // The options below share one pattern: a key above the threshold takes the nSetup
            // slot, anything else gets a fixed default, such as 0 here and 1 for m_nPre07D2a; the
            // bolt stress ratio flag differs, as a higher key leaves it as it is.
            if (pDoc.m_record.m_lKey > 1219)
                pDoc.m_nMetricConstant = nSetup[27];
            else
                pDoc.m_nMetricConstant = 0; 

            //Bolt Stress Ratios
            if (pDoc.m_record.m_lKey > 1221)
            {
            }
            else
                pDoc.m_bFlgBoltStrRatio = false;

            //Design Stress per UG-23
            if (pDoc.m_record.m_lKey > 1225)
                pDoc.m_nPre07D2a = nSetup[28];
            else
                pDoc.m_nPre07D2a = 1;

            //UCS-66 Minimum Temperature Calcs Optimization
            if (pDoc.m_record.m_lKey > 1227)
                pDoc.m_nUCS66_Opt = nSetup[29];
            else
                pDoc.m_nUCS66_Opt = 0; 

            //Use MAWP computed to establish MDMT not MDMT Design Conditions
            if (pDoc.m_record.m_lKey > 1228)
                pDoc.m_bUse_MAWP_For_MDMT = Convert.ToBoolean(nSetup[30]);
            else
                pDoc.m_bUse_MAWP_For_MDMT = false;
            
            //New Settings
            if (pDoc.m_record.m_lKey > 1231)
            {
                pDoc.m_bUse_CorrodedK = Convert.ToBoolean(nSetup[31]);
                pDoc.m_bJointIsTapered = Convert.ToBoolean(nSetup[32]);
                pDoc.m_bNoExternalReports = Convert.ToBoolean(nSetup[33]);
            }
            else
            {
                pDoc.m_bUse_CorrodedK = false;
                pDoc.m_bJointIsTapered = false;
                pDoc.m_bNoExternalReports = false;
            }

            //TEMA UCS Stress DB
            if (pDoc.m_record.m_lKey > 1233)
                pDoc.m_bUse_TableG = Convert.ToBoolean(nSetup[34]);
            else
            {
                // Keys of 1233 or less also clear flag 24, overriding the read done from key 1214,
                // so for keys 1214 to 1233 that flag ends off.
                pDoc.m_bUse_TableG = false;
                pDoc.m_bSetup[24] = false;
            }

            //Language Output Choice
            if (pDoc.m_record.m_lKey > 1234)
                pDoc.m_nLangOut_Opt = nSetup[35];
            else
                pDoc.m_nLangOut_Opt = 0;
            
            //Zero & Rotation Directions
            if (pDoc.m_record.m_lKey > 1235)
            {
                pDoc.m_nZeroDirection = nSetup[36];
                pDoc.m_nRotationDirection = nSetup[37];

                // A positive m_nIplant replaces both stored directions with 2 and 0.
                if (pDoc.m_nIplant > 0)
                {
                    pDoc.m_nZeroDirection = 2;
                    pDoc.m_nRotationDirection = 0;
                }
            }
            else
            {
                pDoc.m_nZeroDirection = 0;
                pDoc.m_nRotationDirection = 0;
            }

            if (pDoc.m_record.m_lKey > 1238)
            {
                pDoc.m_bUseMetricMatlDatabase = Convert.ToBoolean(nSetup[38]);
                pDoc.m_bUseCC1910 = Convert.ToBoolean(nSetup[39]);
            }
            else
            {
                pDoc.m_bUseMetricMatlDatabase = false;
                pDoc.m_bUseCC1910 = false;

                // These two were otherwise set only in the SetupDbandMisc block, which does not
                // run for default-branch records or PVI reads, so they are reset here too.
                pDoc.m_bUseNomThkOnHeadsLongStr = false;
                pDoc.m_bMoments_Add_at_Int_Supports = false;
            }
        }
    }
}
