/*
 * Loads a vessel model from a database file into this one object, which the rest of the program
 * then reads through its public fields and getters. Before any file is read, the constructor
 * allocates fixed-size setup and distance arrays and fills in default setup, option and design
 * values. Read opens the database and checks the stored version. It then hands each data block
 * (setup, units, global data, elements) to reader objects from CObjectManager, passing this
 * instance so they can write into it. Detail rows are matched to elements by from-node and routed
 * by a numeric indicator, first in a short-row pass, then a long-row pass, then a tubesheet pass.
 * CadWorx row counters and the nozzle index are shared state that must advance in step with the
 * rows read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GalveVio
{
    /// <summary>
    /// Most fields are public and are written directly by the reader objects that Read passes this
    /// instance to, so their values after Read depend on those readers as well as on this class.
    /// </summary>
    public class CInput
    {
        /// <summary>
        /// Set to the path given at the start of each Read.
        /// </summary>
        public string m_strFilename;
        /// <summary>
        /// Database handle created in Read for files treated as databases; every table fetch in
        /// Read and the close in GetElement go through it.
        /// </summary>
        public CDatabaseData m_pvDB;
        private CDatabaseData m_pDB;
        /// <summary>
        /// Header record, replaced by a new instance on each Read; the header reader fills it, and
        /// Read takes from it the version, the short and long detail row counts and the tubesheet
        /// record counts.
        /// </summary>
        public CRecord m_record;

        /// <summary>
        /// 768 is 48 times the 16-character field width that Read uses when splitting every record
        /// into fields.
        /// </summary>
        public int nUnitlen = 48;
        public int nReclen = 768;

        public int m_nZeroDirection;    // convert NC4 bad.f
        public int m_nRotationDirection;

        // setup information...

        public int m_nIplant;
        public int m_nIsFileWriteProtected;

        //2010-06-18, NC4+ for CF4 valid file type list
        public int m_nDesignCode;

        /// <summary>
        /// Set to true at the start of each Read; readers called afterwards may change it.
        /// </summary>
        public bool m_bVertical;

        /// <summary>
        /// Both arrays hold 27 entries allocated by the constructor; InitializeDefaultData sets
        /// only some indices of each.
        /// </summary>
        public bool[] m_bSetup;     // true if user has overridden default value...
        public float[] m_fSetup;

        /// <summary>
        /// Split CadWorx rows: 96 trimmed fields for nozzles, filled from both CadWorx tables, and
        /// 48 for saddles. Both arrays are reallocated on each Read and overwritten by every nozzle
        /// or saddle that fetches a row, so a reader sees only the most recent row.
        /// </summary>
        public string[] m_cCWEData;
        public string[] m_cCWEDataDtl; 

        /// <summary>
        /// Elements in file order, created fresh by Read and filled by the element reader; lookups
        /// by from-node scan it linearly and take the first match if node numbers repeat.
        /// </summary>
        public List<Element> m_elemList;

        /// <summary>
        /// Tubesheet parts, all reset to null before the long-row pass so parts from an earlier
        /// Read do not survive; the tubesheet setters called at the end of Read receive this
        /// object.
        /// </summary>
        public CTubesheetMain m_pTubesheetMain;
        public CTubesheet m_pTubesheet;
        public CTube m_pTube;
        public CTubesheetFloating m_pTubesheetFloating;
        public CTubesheetExpJt m_pTubesheetExpJt;
        public CThinJoint m_pTubesheetThinJt;

        public CFloatingHead m_pFloatingHead;
        public CTubesheetGasket m_pGasketRightEnd;
        public CTubesheetGasket m_pGasketLeftEnd;

        /// <summary>
        /// 1-based row indices into the long and short CadWorx tables; Read resets each to 0 and
        /// increments it before each fetch, so the first fetch reads row 1.
        /// </summary>
        public int m_nlong_cw_data_read;
        public int m_nCurCWDetailToRead;


        // info for use during reading of file only...
        public bool m_bHaveOldDiv1FatigueData;

        // telling user we have converted a PVElite V5 special thick rforce
        // element into an API650 tank.
        public bool m_bShowSpecialNozzleMessage;

        //2017/04/03, whether to use old database for allowables
        public int m_nNozzleDataBase;

        // Unit and Label
        public CUnit m_unit;
        public CUnitLabel m_unitLabel;

        /// <summary>
        /// Replaced with a new instance by each InitializeDefaultData call; Read sets its exchanger
        /// flag to 'Y' when the header reports tubesheet load-case records.
        /// </summary>
        public CDesignData m_designData;

        // number of Appendix 9 components..
        public int m_nApp9Records;

        public int m_nPre07D2a;
        public int m_nMetricConstant;

        /// <summary>
        /// These option flags get their defaults in InitializeDefaultData; Read itself does not
        /// assign them.
        /// </summary>
        public bool m_bFlgBoltStrRatio;
        public int m_nUCS66_Opt;
        public int m_nLangOut_Opt;
        public bool m_bUse_TableG;
        public bool m_bUse_MAWP_For_MDMT;
        public bool m_bUse_CorrodedK;
        public bool m_bJointIsTapered;
        public bool m_bNoExternalReports;
        public bool m_bUseMetricMatlDatabase;
        public bool m_bUseCC1910;
        public bool m_bUseNomThkOnHeadsLongStr;
        public bool m_bMoments_Add_at_Int_Supports;
        public bool m_bNo_b313_calcs;
        public int m_nPre99a;
        public bool m_bDiameterLimits;

        // constructor, may not be needed...
        public CInput()
        {
            m_nZeroDirection = 0;
            m_nRotationDirection = 0;
            m_bHaveOldDiv1FatigueData = false;
            m_bShowSpecialNozzleMessage = false;
            m_nNozzleDataBase = 0;      //2017/04/03, default
            m_nPre07D2a = 0;

            // The setup arrays must exist before InitializeDefaultData runs, because it writes
            // into m_fSetup and m_bSetup by index.
            m_bSetup = new bool[27];
            m_fSetup = new float[27];

            // 125 entries each; Read does not reallocate them, unlike the CadWorx arrays, so their
            // contents carry over between reads.
            m_fFromDistances = new float[125];
            m_fToDistances = new float[125];

            // initialize default data in this object...
            InitializeDefaultData();

        }



        // read a file
        public void Read(string filename)
        {
            // Each call starts over for the element list, header record, object manager, log
            // handler and CadWorx arrays. Fields not reset here, such as the setup arrays and
            // design data, keep what earlier calls or readers left.
            m_strFilename = filename;
            bool bTextFile = false;
            m_bVertical = true;
            m_elemList = new List<Element>();

            m_record = new CRecord();       //temporary

            // Readers for every data block are fetched from this one manager by element type and
            // index.
            CObjectManager objectManager = new CObjectManager();

            // The log is tied to this file name and replaced on every Read.
            m_LogHandler = new LogHandler(m_strFilename);

            m_cCWEData = new string[96];
            m_cCWEDataDtl = new string[48];

            m_nApp9Records = 0;     // intialize...

            // Reset before any reader runs; CadWorx rows are fetched below only if a reader sets
            // this to 1.
            m_nIplant = 0;

            // Contains matches the extension anywhere in the path, in all-lower or all-upper case
            // only. So "x.Pvdb" takes the text branch, while a folder named "a.pvdb" makes any
            // file inside it count as a database.
            if ((filename.Contains(".pvdb")) || (filename.Contains(".PVDB")) ||
                (filename.Contains(".PVPT")) || (filename.Contains(".pvpt")))//text database
            {
                bTextFile = false;
            }
            else
            {
                bTextFile = true;
            }
            CInformationDB dbInfo = new CInformationDB();


            // open the database and get ready to read...
            if (!bTextFile)
            {
                m_pvDB = new CDatabaseData();
                // On a failed open, Read returns before the version check, leaving the fields
                // reset above but nothing read.
                bool readResult = m_pvDB.OpenDB(filename);

                // added exit here instead of crash if file can't be opened.
                if (!readResult) return;
                // Fills m_record from the file header; the version check below depends on it.
                dbInfo.ReadFileAndHeaderData(this);
            }

            // test the file validity
            if (m_record.m_fVersion > 16.0 || m_record.m_fVersion < 1.0)
            {
                // Versions from 1.0 to 16.0 inclusive are accepted; a value such as 16.5 or 0.5
                // lands here and nothing else is read.
                MessageBox.Show("This input file is corrupted and cannot be opened, or a file created in a later version is " +
                    "trying to be opened.");

                // Close if we opened it...
                 if (!bTextFile)
                    m_pvDB.CloseDB();
            }
            else
            {

                // read setup data, from file or DB.
                SetupDataDB setupDB = (SetupDataDB)objectManager.GetObject(ElementTypes.SETUP, 0);
                // Order matters: setup, units, global data and elements are read before any detail
                // row, because detail rows attach to elements found by from-node in m_elemList.
                setupDB.ReadData(this, bTextFile, filename);



                // read unit data...
                UnitDB unitDB = (UnitDB)objectManager.GetObject(ElementTypes.UNIT, 0);
                unitDB.ReadData(this, bTextFile, filename);


                // szVessEle holds up to 96 fields of a long or tubesheet row, and VesDeData up to
                // 64 fields of a short detail row; both buffers are reused for every row.
                string[] szVessEle = new string[96];
                string[] VesDeData = new string[64];
                /* read GlobalData */
                GlobalDataDB gg = (GlobalDataDB)objectManager.GetObject(ElementTypes.GLOBALDATA, 0);
                gg.ReadData(this, bTextFile, filename);
                // Elements must be in m_elemList after this call, since every detail row below is
                // matched against that list.
                ElementDataDB ee = (ElementDataDB)objectManager.GetObject(ElementTypes.ELEMENTDATA, 0);
                ee.ReadData(this, bTextFile, filename);


                //read VesselDetailData
                string strDetailID;
                int nFromNode, nIndicator;
                // Counts nozzles seen so far, so each nozzle row gets its own reader index from
                // the object manager.
                int nNozCnt = 0;

                long nTML;

                // Header count of short detail rows; table rows are fetched 1-based, so i = 0
                // reads row 1.
                nTML = m_record.m_lDetail;

                m_nCurCWDetailToRead = 0;
                for (int i = 0; i < nTML; i++)
                {

                    if (!bTextFile)
                    {
                        string strResult = null;
                        // The row is cut into 16-character fields, the last possibly shorter: a
                        // 40-character row gives fields of 16, 16 and 8 characters in slots 0 to
                        // 2. A row must stay within 1024 characters (64 fields) to fit the buffer.
                        m_pvDB.GetTableData("VesselDetailData", ref strResult, i + 1, 1);
                        int j = 0;
                        // Safety check in case the file has the wrong length or somehow got messed up...
                        for (int c = 0; c < strResult.Length; c += 16)
                        {
                            VesDeData[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                            j++;
                        }
                        int struuporgf = VesDeData.Length;
                        for (int k = 0; k < 64; k++)
                        {
                            // Slots that no row has reached yet are still null, hence the check
                            // before trimming.
                            if (VesDeData[k] != null)
                                VesDeData[k] = VesDeData[k].Trim();
                        }
                    }

                    bool bPrevEle = false;
                    // Fields 0 to 2 are the from-node, the detail type indicator and the detail
                    // ID; int.Parse throws on non-numeric text, which ends the whole Read.
                    nFromNode = int.Parse(VesDeData[0]);
                    nIndicator = int.Parse(VesDeData[1]);
                    strDetailID = VesDeData[2];

                    // Ignore Old Weld Sizes and Stiffening Ring record types as they aren't used
                    // anymore.
                    if (strDetailID.Contains("TS_RING") == true) continue;
                    if (strDetailID.Contains("JK_RING") == true) continue;
                    // Rows with indicator 0 carry no detail and are skipped.
                    if (nIndicator != 0)
                    {
                        // Check if the element of this detail element already exists 
                        Element elem = GetElement(nFromNode);
                        // GetElement shows a message and returns null when no element has this
                        // from-node; the row is then skipped.
                        if (elem == null) continue;

                        // 완. CloseDB should be only once executed
                        m_pDB = null;

                        // Indicators without a case, such as 3, 4, 12 or 13, are read but ignored.
                        switch (nIndicator)
                        {
                            case 1:     // Saddle element found...
                                // CadWorx rows are fetched only when m_nIplant is 1 and the file
                                // is a database. A saddle reads the next short CadWorx row into
                                // the 48-slot array before its reader runs, so the reader can use
                                // it.
                                if (m_nIplant == 1)
                                {
                                    if (!bTextFile)
                                    {
                                        string CadWorxDetailData = null;
                                        m_nCurCWDetailToRead++;
                                        m_pvDB.GetTableData("CadWorxDetailData", ref CadWorxDetailData, m_nCurCWDetailToRead, 1);
                                        int j = 0;
                                        for (int c = 0; c < CadWorxDetailData.Length; c += 16)
                                        {
                                            m_cCWEDataDtl[j] = CadWorxDetailData.Substring(c, Math.Min(16, (CadWorxDetailData.Length - c)));
                                            j++;
                                        }
                                        // Trimming all 48 slots expects the row to supply at least
                                        // 48 fields.
                                        for (int k = 0; k < 48; k++) m_cCWEDataDtl[k] = m_cCWEDataDtl[k].Trim();
                                    }
                                }
                                CSaddleDB cSad = (CSaddleDB)objectManager.GetObject(ElementTypes.SADDLE, 0);
                                cSad.ReadLongString(this, VesDeData, elem);
                                break;

                            case 2:     // Platform 
                                CPlatformDB cPlat = (CPlatformDB)objectManager.GetObject(ElementTypes.PLATFORM, 0);
                                if (m_nIplant == 1)
                                {
                                    if (!bTextFile)
                                    {
                                        string stdummy = null;
                                        // Platforms fetch a short CadWorx row and discard it. This
                                        // keeps m_nCurCWDetailToRead aligned, so the next saddle
                                        // or nozzle reads its own row.
                                        m_nCurCWDetailToRead++;
                                        m_pvDB.GetTableData("CadWorxDetailData", ref stdummy, m_nCurCWDetailToRead, 1);
                                    }
                                }
                                cPlat.ReadLongString(this, VesDeData, elem);
                                break;

                            case 5:     //insulation
                                CInsulationDB cIns = (CInsulationDB)objectManager.GetObject(ElementTypes.INSULATION, 0);
                                cIns.ReadLongString(this, VesDeData, elem);
                                break;
                            case 6:     //lining
                                CLiningDB cLin = (CLiningDB)objectManager.GetObject(ElementTypes.LINING, 0);
                                cLin.ReadLongString(this, VesDeData, elem);
                                break;
                            case 7:     //bellyband reinforcement
                                CRingDB cRin = (CRingDB)objectManager.GetObject(ElementTypes.RING, 0);
                                cRin.ReadLongString(this, VesDeData, elem);
                                break;

                            case 8:     // nozzles
                                if (m_nIplant == 1)
                                {
                                    if (!bTextFile)
                                    {
                                        string CadWorxDetailData = null;
                                        m_nCurCWDetailToRead++;
                                        m_pvDB.GetTableData("CadWorxDetailData", ref CadWorxDetailData, m_nCurCWDetailToRead, 1);
                                        int j = 0;
                                        for (int c = 0; c < CadWorxDetailData.Length; c += 16)
                                        {
                                            m_cCWEData[j] = CadWorxDetailData.Substring(c, Math.Min(16, (CadWorxDetailData.Length - c)));
                                            j++;
                                        }
                                        // Trimming all 96 slots expects the row to supply at least
                                        // 96 fields.
                                        for (int k = 0; k < 96; k++) m_cCWEData[k] = m_cCWEData[k].Trim();
                                    }

                                }
                                // Each nozzle gets reader index nNozCnt (0, 1, 2, ...) in row
                                // order; the long-row pass restarts this count, so a nozzle's long
                                // row reaches the same reader index.
                                CNozzleDB cNoz = (CNozzleDB)objectManager.GetObject(ElementTypes.NOZZLE, nNozCnt);
                                cNoz.ReadLongString(this, VesDeData, elem);
                                nNozCnt++;
                                break;

                            case 9:     // Trays                      
                                CTrayDB cTra = (CTrayDB)objectManager.GetObject(ElementTypes.TRAY, 0);
                                cTra.ReadLongString(this, VesDeData, elem);
                                
                                break;

                            case 10:     // Legs Support                            
                                if (m_nIplant == 1)
                                {
                                    if (!bTextFile)
                                    {
                                        string stemp = "";
                                        // Same discard as for platforms, for the same alignment
                                        // reason.
                                        m_nCurCWDetailToRead++;
                                        m_pvDB.GetTableData("CadWorxDetailData", ref stemp, m_nCurCWDetailToRead, 1);
                                    }
                                }
                                CLegDB cLeg = (CLegDB)objectManager.GetObject(ElementTypes.LEG, 0);
                                cLeg.ReadLongString(this, VesDeData, elem);
                                break;

                            case 11:     // Lug Support
                                CLugDB cLug = (CLugDB)objectManager.GetObject(ElementTypes.LUG, 0);
                                cLug.ReadLongString(this, VesDeData, elem);
                                break;

                            case 14:     // Half Pipe Coil Jacket
                                CHalfPipeJacketDB cHPJ = (CHalfPipeJacketDB)objectManager.GetObject(ElementTypes.HALFPIPE, 0);
                                cHPJ.ReadLongString(this, VesDeData, elem);
                                break;

                            case 32:    // Clips
                                CClipDB cip = (CClipDB)objectManager.GetObject(ElementTypes.CLIP, 0);
                                cip.ReadLongString(this, VesDeData, elem);
                                break;

                            case 33:    // Lifting Lugs
                                CLiftingLugDB cll = (CLiftingLugDB)objectManager.GetObject(ElementTypes.LIFTINGLUG, 0);
                                cll.ReadLongString(this, VesDeData, elem);
                                break;

                            case 34:    // Appendix 9 Jacket
                                {
                                    CAppendix_9_JacketDB cjk = (CAppendix_9_JacketDB)objectManager.GetObject(ElementTypes.APPENDIX9, 0);
                                    // Counted before the reader runs, so the reader sees a total
                                    // that already includes this jacket.
                                    m_nApp9Records++;
                                    cjk.ReadLongString(this, VesDeData, elem);
                                    break;
                                }
                        }
                    }
                }

                ///////////////////////////////
                /*
                 * 완. Read VesselDetailDataLong only once, for TubeSheet only(m_tubeSheet related)
                 * 
                 */
                nNozCnt = 0;

                // The nozzle count was just restarted at 0 so long nozzle rows line up with the
                // short pass; the tubesheet references and the long CadWorx counter are cleared
                // for the same fresh start.
                m_pTubesheetMain = null;
                m_pTubesheet = null;
                m_pTube = null;
                m_pTubesheetFloating = null;
                m_pTubesheetExpJt = null;
                m_pTubesheetThinJt = null;
                m_pGasketRightEnd = null;       // Added
                m_pGasketLeftEnd = null;        // Added
                m_pFloatingHead = null;         // Added
                m_nlong_cw_data_read = 0;       // 完. long record for cw data...

                long lTotalRec;

                // Long rows exclude the tubesheet-main records: with m_lAddition 10 and
                // m_nTubesheetMainRecs 3, rows 1 to 7 of VesselDetailDataLong are read. A zero or
                // negative difference skips the loop.
                lTotalRec = m_record.m_lAddition - m_record.m_nTubesheetMainRecs;

                for (int i = 0; i < lTotalRec; i++)
                {
                    //read all Additional data
                    string strResult = null;
                    if (!bTextFile)
                    {
                        m_pvDB.GetTableData("VesselDetailDataLong", ref strResult, i + 1, 1);
                    }
                    int nPos = 0;
                    // Long rows hold up to 96 fields (1536 characters), and trimming all 96 slots
                    // expects each row to fill them.
                    for (int c = 0; c < strResult.Length; c += 16)
                    {
                        szVessEle[nPos] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                        nPos++;
                    }
                    for (int k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();


                    // 완. find associated element. Pass stuff on to the long string.
                    Element pElement = null;
                    bool bPrevEle = false;
                    // Same leading layout as short rows: from-node, then indicator.
                    nFromNode = int.Parse(szVessEle[0]);
                    nIndicator = int.Parse(szVessEle[1]);
                    if (nIndicator != 0)
                    {
                        // Linear search for the first element with this from-node.
                        for (int j = 0; j < m_elemList.Count; j++)
                        {
                            pElement = m_elemList[j];
                            if (pElement.m_nFromNode == nFromNode)
                            {
                                bPrevEle = true;
                                break;
                            }
                        }

                        // Only indicators 7, 8, 11, 21, 22 and 31 have long-form readers; other
                        // indicators are passed over.
                        switch (nIndicator)
                        {
                            case 7:     // Stiffening or bellyband RING found...
                                CRingDB cRin = (CRingDB)objectManager.GetObject(ElementTypes.RING, 0);
                                cRin.ReadExtraLongString(this, ref szVessEle, pElement);
                                break;

                            case 8:     // nozzles, 
                                if (m_nIplant == 1)
                                {
                                    // Skip if Solid Works...
                                    if (!bTextFile)
                                    {
                                        string CadWorxDetailData = null;
                                        m_nlong_cw_data_read++;
                                        // Long nozzle rows use the separate long CadWorx table
                                        // with its own counter, and overwrite m_cCWEData left by
                                        // the short pass.
                                        m_pvDB.GetTableData("CadWorxLongDetailData", ref CadWorxDetailData, m_nlong_cw_data_read, 1);
                                        int j = 0;
                                        for (int c = 0; c < CadWorxDetailData.Length; c += 16)
                                        {
                                            m_cCWEData[j] = CadWorxDetailData.Substring(c, Math.Min(16, (CadWorxDetailData.Length - c)));
                                            j++;
                                        }
                                        for (int k = 0; k < 96; k++) m_cCWEData[k] = m_cCWEData[k].Trim();
                                    }

                                }
                                CNozzleDB cNoz = (CNozzleDB)objectManager.GetObject(ElementTypes.NOZZLE, nNozCnt);
                                cNoz.ReadExtraLongString(this, ref szVessEle, pElement);
                                nNozCnt++;
                                break;

                            case 11:// Additional Lug Data... (Long format)


                                if (m_nIplant == 1)
                                {
                                    // Skip if Solid Works...
                                    if (!bTextFile)
                                    {
                                        string CadWorxDetailData = null;
                                        m_nlong_cw_data_read++;
                                        // Long lug rows consume a long CadWorx row without using
                                        // it, so nozzle rows that follow stay aligned with their
                                        // own CadWorx rows.
                                        m_pvDB.GetTableData("CadWorxLongDetailData", ref CadWorxDetailData, m_nlong_cw_data_read, 1);
                                    }

                                }
                                CLugDB cLug = (CLugDB)objectManager.GetObject(ElementTypes.LUG, 0);
                                cLug.ReadExtraLongString(this, szVessEle, pElement);

                                break;

                            case 31:    // skirt

                                {
                                    CSkirtDB skt = (CSkirtDB)objectManager.GetObject(ElementTypes.SKIRTDATA, 0);
                                    // A null reader leaves the row unread.
                                    if (skt != null)
                                    {
                                        skt.ReadExtraLongString(this, ref szVessEle, pElement);
                                    }

                                    break;
                                }

                            case 21:
                                {
                                    CBaseRingDB skt = (CBaseRingDB)objectManager.GetObject(ElementTypes.BASERING, 0);
                                    if (skt != null)
                                    {
                                        skt.ReadExtraLongString(this, ref szVessEle, pElement);
                                    }
                                }
                                break;
                            case 22:
                                {
                                    BodyFlangeDB skt = (BodyFlangeDB)objectManager.GetObject(ElementTypes.BODYFLANGE, 0);
                                    if (skt != null)
                                    {
                                        skt.ReadExtraLongString(this, ref szVessEle, pElement);
                                    }
                                }
                                break;
                        }
                    }
                }

                /*
                 * 완. Tubesheet read is only left here, so add database class eventhough it's actually
                 *      for Tubesheet.
                 * 
                 */

                CTubesheetDataDB mTsdb = new CTubesheetDataDB();
                // Tubesheet tables are read only when the header reports tubesheet-main records
                // and the file is a database.
                if (m_record.m_nTubesheetMainRecs != 0)
                {
                    // 완. Simpler in db... get all w.o looping
                    if (!bTextFile)     //db
                    {
                        string strResult = null;
                        m_pvDB.GetTableData("TubesheetMain", ref strResult, 0, 0);
                        int j = 0, k = 0;
                        for (int c = 0; c < strResult.Length; c += 16)
                        {
                            szVessEle[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                            j++;
                        }
                        for (k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();
                        // Every tubesheet table is split into the same szVessEle buffer and passed
                        // on at once, so each setter must take its values before the next table
                        // overwrites the buffer.
                        mTsdb.SetTubeSheetMainData(this, szVessEle);


                        strResult = null;
                        m_pvDB.GetTableData("Tubesheet", ref strResult, 0, 0);
                        j = 0;
                        for (int c = 0; c < strResult.Length; c += 16)
                        {
                            szVessEle[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                            j++;
                        }
                        for (k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();
                        mTsdb.SetFrontTubeSheetData(this, szVessEle);


                        strResult = null;
                        m_pvDB.GetTableData("Tubes", ref strResult, 0, 0);
                        j = 0;
                        for (int c = 0; c < strResult.Length; c += 16)
                        {
                            szVessEle[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                            j++;
                        }
                        for (k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();
                        mTsdb.SetTubeData(this, szVessEle);


                        // Each optional table below is read only when the TubeSheetFlags item for
                        // its option number returns 1 in TsFlags_StringVar; the other outputs are
                        // not consulted.
                        int TsFlags_Option;
                        long TsFlags_NumVar = 0;
                        int TsFlags_StringVar = 0;
                        float TsFlags_FloatVar = 0;



                        TsFlags_Option = 6; //EXPJT 6,FLTB 2,FH 3,EXGL 4,EXGR 5
                        m_pvDB.GetItemValue("TubeSheetFlags", -1, TsFlags_Option, ref TsFlags_NumVar, ref TsFlags_StringVar, ref TsFlags_FloatVar);
                        if (TsFlags_StringVar == 1)
                        {
                            strResult = null;
                            m_pvDB.GetTableData("ExpansionJoint", ref strResult, 0, 0);
                            j = 0;
                            for (int c = 0; c < strResult.Length; c += 16)
                            {
                                szVessEle[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                                j++;
                            }
                            for (k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();
                            mTsdb.SetExpansionJointData(this, szVessEle);
                        }

                        TsFlags_Option = 2;
                        m_pvDB.GetItemValue("TubeSheetFlags", -1, TsFlags_Option, ref TsFlags_NumVar, ref TsFlags_StringVar, ref TsFlags_FloatVar);
                        if (TsFlags_StringVar == 1)
                        {
                            strResult = null;
                            m_pvDB.GetTableData("FloatingTubesheet", ref strResult, 0, 0);
                            j = 0;
                            for (int c = 0; c < strResult.Length; c += 16)
                            {
                                szVessEle[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                                j++;
                            }
                            for (k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();
                            mTsdb.SetFloatingTubeSheetData(this, szVessEle);
                        }

                        TsFlags_Option = 3;
                        m_pvDB.GetItemValue("TubeSheetFlags", -1, TsFlags_Option, ref TsFlags_NumVar, ref TsFlags_StringVar, ref TsFlags_FloatVar);
                        if (TsFlags_StringVar == 1)
                        {
                            strResult = null;
                            m_pvDB.GetTableData("FloatingHead", ref strResult, 0, 0);
                            j = 0;
                            for (int c = 0; c < strResult.Length; c += 16)
                            {
                                szVessEle[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                                j++;
                            }
                            for (k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();
                            mTsdb.SetFloatingHeadData(this, szVessEle);
                        }

                        TsFlags_Option = 4;
                        m_pvDB.GetItemValue("TubeSheetFlags", -1, TsFlags_Option, ref TsFlags_NumVar, ref TsFlags_StringVar, ref TsFlags_FloatVar);
                        if (TsFlags_StringVar == 1)
                        {
                            strResult = null;
                            m_pvDB.GetTableData("ExGasketLeftEnd", ref strResult, 0, 0);
                            j = 0;
                            for (int c = 0; c < strResult.Length; c += 16)
                            {
                                szVessEle[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                                j++;
                            }
                            for (k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();
                            mTsdb.SetGasketLeftEndData(this, szVessEle);
                        }

                        TsFlags_Option = 5;
                        m_pvDB.GetItemValue("TubeSheetFlags", -1, TsFlags_Option, ref TsFlags_NumVar, ref TsFlags_StringVar, ref TsFlags_FloatVar);
                        if (TsFlags_StringVar == 1)
                        {
                            strResult = null;
                            m_pvDB.GetTableData("ExGasketRightEnd", ref strResult, 0, 0);
                            j = 0;
                            for (int c = 0; c < strResult.Length; c += 16)
                            {
                                szVessEle[j] = strResult.Substring(c, Math.Min(16, (strResult.Length - c)));
                                j++;
                            }
                            for (k = 0; k < 96; k++) szVessEle[k] = szVessEle[k].Trim();
                            mTsdb.SetGasketRightEndData(this, szVessEle);
                        }
                    }//end of db
                }

                // Set independently of the tubesheet pass: any tubesheet load-case record marks
                // the design as an exchanger, replacing the 'N' default.
                if (m_record.m_nTubesheetLoadCaseRecs > 0)
                {
                    m_designData.m_chIsExchanger = 'Y';
                }
                // Closed here on the success path; the version-failure path closes earlier.
                m_pvDB.CloseDB();
            }//version check

        }// end of read

        /// <summary>
        /// Returns the live list, which is null until the first Read; callers that change it change
        /// this object's elements.
        /// </summary>
        public List<Element> GetElementList()
        {
            return m_elemList;
        }

        //건. This function is only used in ObjectManager and each dB Create~ functions
        public void CreateLongMatName(ref string MatName, string[] szVesEle, int N1, int N2, int N3, int N4)
        {
            // Joins the fields at indices N1 to N4, skipping any index below 0, each followed by
            // one space. With szVesEle[3] = "SA-516", szVesEle[4] = "70", N1 = 3, N2 = 4 and N3 =
            // N4 = -1, MatName becomes "SA-516 70 " with a trailing space. With all four negative
            // it stays null.
            string temp = null;
            MatName = null;

            if (N1 > -1) temp = temp + szVesEle[N1] + " ";
            //건. Only one String found. NM_RAD_E consists of only one string
            if (N2 > -1) temp = temp + szVesEle[N2] + " ";
            if (N3 > -1) temp = temp + szVesEle[N3] + " ";
            if (N4 > -1) temp = temp + szVesEle[N4] + " ";

            MatName = temp;
        }

        /// <summary>
        /// Returns the first element whose from-node matches. When none does, it shows a message
        /// box, closes the database and returns null, so callers must handle null.
        /// </summary>
        private Element GetElement(int nFromNode)
        {
            Element elem = null;
            bool b = false;
            for (int i = 0; i < m_elemList.Count; i++)
            {
                elem = (Element)m_elemList[i];
                if (elem.m_nFromNode == nFromNode)
                {
                    b = true;
                    break;
                }
            }
            //건. originally abort() from util.c
            if (!b)
            {
                MessageBox.Show("Element not found...");       
                m_pvDB.CloseDB();           // added 2/15/07
                elem = null;
            }
            return elem;
        }

        /// <summary>
        /// Returns the first element whose IsSumpHead accepts the detail ID, or null when none does
        /// or the list is empty.
        /// </summary>
        public Element FindSumpHead(string strDetailID)
        {
            for (int i = 0; i < m_elemList.Count; i++)
            {
                Element cElem = m_elemList[i];
                if ( cElem.IsSumpHead(strDetailID) )
                    return cElem;
            }
            return null;
        }

        /// <summary>
        /// Returns the object built by the latest InitializeDefaultData call unless other code has
        /// replaced the field.
        /// </summary>
        public CDesignData GetDesignData()
        {
            return m_designData;
        }


        /// <summary>
        /// Assigns defaults to the setup arrays, the option flags and a new design-data object, so
        /// calling it again discards any design data read earlier. It needs m_fSetup and m_bSetup
        /// already allocated.
        /// </summary>
        public void InitializeDefaultData()
        {
            // setup defaults
            m_nPre99a = 0;
            // Only indices 0 to 6 of m_fSetup get explicit values; 7 to 26 keep 0 after
            // construction, and on later calls they keep whatever they held.
            m_fSetup[0] = 6.0f;
            m_fSetup[1] = 0.0f;     // m_SetUpData.m_fSetupEarthquake;
            m_fSetup[2] = 0.01f;  // m_SetUpData.m_fSetupCircleGrid.
            m_fSetup[3] = 0.0f;
            m_fSetup[4] = 0.0f;
            m_fSetup[5] = 0.0f;
            m_fSetup[6] = 0.0f;

            // Indices 3, 7, 8 and 20 default to true. Indices 21 and 26 are not assigned and keep
            // their current value, which is false after construction.
            m_bSetup[0] = false;
            m_bSetup[1] = false;
            m_bSetup[2] = false;
            m_bSetup[3] = true;
            m_bSetup[4] = false;
            m_bSetup[5] = false;
            m_bSetup[6] = false;
            m_bSetup[7] = true;
            m_bSetup[8] = true;
            m_bSetup[9] = false;
            m_bSetup[10] = false;
            m_bSetup[11] = false;
            m_bSetup[12] = false;
            m_bSetup[13] = false;
            m_bSetup[14] = false;
            m_bSetup[15] = false;
            m_bSetup[16] = false;
            m_bSetup[17] = false;
            m_bSetup[18] = false;
            m_bSetup[19] = false;
            m_bSetup[20] = true;
            m_bSetup[22] = false;
            m_bSetup[23] = false;
            m_bSetup[24] = false;
            m_bSetup[25] = false;

            m_nMetricConstant = 2;

            m_bFlgBoltStrRatio = true;

            m_nUCS66_Opt = 0;
            m_nLangOut_Opt = 0;

            // 2015-06-02, by default use Table G as it seems to give the desired minimum.
            m_bUse_TableG = true;

            // design data defaults
            m_designData = new CDesignData();

            // These four are zeroed and then overwritten just below, so the effective defaults are
            // 100 and 200 for internal pressure and temperature, and 15 and 200 for external.
            m_designData.m_fDesignPressure = 0.0f;
            m_designData.m_fDesignTemperature = 0.0f;
            m_designData.m_fDesignExtPressure = 0.0f;
            m_designData.m_fDesignExtTemperature = 0.0f;

            m_designData.m_fDesignExtPressure = 15.0f;
            m_designData.m_fDesignExtTemperature = 200.0f;
            m_designData.m_fDesignPressure = 100.0f;
            m_designData.m_fDesignTemperature = 200.0f;

            //2017/04/03, default
            m_nNozzleDataBase = 0;

            m_designData.m_fDatumDistance = 0.0f;
            m_designData.m_nHydrotestType = 5; //horiz or vertical
            m_designData.m_nHydrotestPosition = 2;  // base of vessel
            m_designData.m_fProjectionFromTop = 0.0f;
            m_designData.m_fProjectionFromBottom = 0.0f;
            m_designData.m_fProjectionFromBottom_Ope = 0.0f;
            m_designData.m_fMinMetalTemperature = -20.0f;       // adjusted from -50 F (-45.56 C) to -20 F (-29)
            m_designData.m_fFlangeDistanceToTop = 0.0f;
            m_designData.m_fMiscWeightPercent = 0.0f;
            m_designData.m_strConstructionType = "Welded";
            m_designData.m_strSpecialService = "None";
            m_designData.m_strRadiographyDegree = "RT 1";
            m_designData.m_chUseHLStress = 'Y';
            m_designData.m_chUseHydroAllow = 'Y';
            m_designData.m_chIsExchanger = 'N';
            m_designData.m_chUseVortex = 'N';

            m_designData.m_nDesignCode = 0;

            //*** add by PD500, MAWP and MAWP New corroded
            m_designData.m_fMAWP = 0.0f;
            m_designData.m_fMAWPNC = 0.0f;

            //Added by PD1200 User-defined MAWHTFT
            m_designData.m_fUserHydroPressure = 0.0f;

            m_designData.m_nRadDeg = 0;         //RT1


            m_designData.m_bYield90 = false;

            ////////////////////////////////////
            // Fatigue Analysis Design Data

            m_designData.m_nFatiguePressureCases = 0;


            ////////////////////////////////////

            //Wind Design Data
            m_designData.m_bIsStack = false;
            m_designData.m_strASCEExposure = "C";       //asce version?
            m_designData.m_fFactorOfSafety = 1.5f;
            m_designData.m_fAddOpePressure = 0.0f;      //actually it's macro value of BS5500

            //Nozzle PICTURE PROGRAM        2
            m_designData.m_nNozzleSortOpt = 2;

            m_designData.m_bSaddleWeightNew = false;

            //Wind Design
            m_designData.m_fMeanWindSpeed = 0.0f;
            m_designData.m_bIsStackLined = false;
            m_designData.m_fImportance = 1.0f;
            m_designData.m_bNoVortexForHOvrD15 = false;


            // Graphic related, by default, not applicable...
            m_designData.m_nDesignCode = 0;

            // Copies the design code into a program-wide global, so this call also changes state
            // seen by any code that reads Global.g_nDesignCode.
            Global.g_nDesignCode = m_designData.m_nDesignCode;
            m_designData.m_chSelectIntPres = 'N';
            m_designData.m_chSelectExtPres = 'N';
            m_designData.m_chSelectAxialStress = 'N';
            m_designData.m_chSelectStiffRing = 'N';

            m_designData.m_fWiScalar = 1.0f;
            m_designData.m_fEqScalar = 1.0f;

            m_designData.m_chNzDesign1 = 'B';
            m_designData.m_chNzDesign4 = 'N';
            m_designData.m_chNzDesign5 = 'Y';
            m_designData.m_chNzDesign6 = 'N';
            m_designData.m_chNzDesign7 = 'N';

            m_designData.m_bUse1_10 = true;
            m_designData.m_chPlatformOption = 'N';
            m_designData.m_chPackingOption = 'N';
            m_designData.m_chTrayOption = 'N';
            m_designData.m_chInsulationOption = 'N';
            m_designData.m_chLiningOption = 'N';
            m_designData.m_fImpactFactor = 1.5f;

            m_designData.m_fRigDistance1 = 0.0f;
            m_designData.m_fRigDistance2 = 0.0f;
            m_designData.m_bAngWay = false;

            m_designData.m_nRingType = 9;       //NC4 only ring type

            m_designData.m_bUseTable = true;
            m_designData.m_fBarThickness = 0.0f;
            m_designData.m_bVarybyCase = false;
            m_designData.m_bCorrWEWF = false;

            m_designData.m_nPlatAreaCalc = 0;       //per unit area basis

            m_designData.m_nSaddleCode = 0;

            m_designData.m_nLegDatabase = 0;            //Aluminum database only
            m_designData.m_nIntermediateSupports = 0;

            m_bUse_MAWP_For_MDMT = true;

            m_bUse_CorrodedK = true;
            m_bJointIsTapered = true;
            m_bNoExternalReports = false;
            m_bUseMetricMatlDatabase = false;
            m_bUseCC1910 = false;
            m_bUseNomThkOnHeadsLongStr = false;
            m_bMoments_Add_at_Int_Supports = false;
            m_bNo_b313_calcs = false;

            m_bDiameterLimits = false;
            m_bOldBSInputFile = false;
        }

        /// <summary>
        /// m_unit and m_unitLabel are not assigned in this class, so these getters return null
        /// until other code sets the fields.
        /// </summary>
        public CUnit GetUnit()
        {
            return m_unit;
        }

        public CUnitLabel GetUnitLabel()
        {
            return m_unitLabel;
        }

        /// <summary>
        /// Returns the handler created in Read; null before the first Read.
        /// </summary>
        public LogHandler GetLogHandler()
        {
            return m_LogHandler;
        }

        private LogHandler m_LogHandler;

        public float[] m_fFromDistances;                // h1
        public float[] m_fToDistances;                  // h2

        /// <summary>
        /// Starts empty and is never replaced, so the getter always returns this same list. As a
        /// list of pairs it keeps duplicate keys, and lookups are linear.
        /// </summary>
        private List<KeyValuePair<string, string>> m_DisplayNameOccDict = new List<KeyValuePair<string, string>>();

        public List<KeyValuePair<string, string >> GetOccurrenceDictionary()
        {
            return m_DisplayNameOccDict;
        }

        public bool m_bOldBSInputFile;
    }
}
