/*
 * Copies file-version and header items from the document's active database into pDoc's record and
 * plant fields, with one GetItemValue call per item index. ReadData returns without reading
 * anything.
 */
using System.Windows.Forms;
using System.Data.SQLite;

namespace GalveVio
{
    public class CInformationDB : CDatabaseData
    {
        public CInformationDB()
        {
        }

        ~CInformationDB()
        {
        }

        /// <summary>
        /// Each GetItemValue call fills only one of its three ref outputs with the item it reads.
        /// The shared fields lValue, nValue and fValue fill the other two positions.
        /// </summary>
        public void ReadFileAndHeaderData(GalveVio.CInput pDoc)
        {
            // reading data in  FileVersion 
            GetActualDB(pDoc).GetItemValue("FileVersion", -1, 0, ref lValue, ref nValue, ref pDoc.m_record.m_fVersion);
            GetActualDB(pDoc).GetItemValue("FileVersion", -1, 1, ref pDoc.m_record.m_lKey, ref nValue, ref fValue);
            GetActualDB(pDoc).GetItemValue("FileVersion", -1, 2, ref lValue, ref pDoc.m_nIplant, ref fValue);

            // Index 3 is read only when the key read from index 1 exceeds 1251. Otherwise
            // m_nIsFileWriteProtected keeps its previous value.
            if (pDoc.m_record.m_lKey > 1251)
            {
                GetActualDB(pDoc).GetItemValue("FileVersion", -1, 3, ref lValue, ref pDoc.m_nIsFileWriteProtected, ref fValue);
            }
            // This must run after index 2 has filled m_nIplant.
            nSetup[26] = pDoc.m_nIplant;

            // reading data in HeaderRecord

            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 0, ref pDoc.m_record.m_lElement, ref nValue, ref fValue);
            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 1, ref pDoc.m_record.m_lDetail, ref nValue, ref fValue);
            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 2, ref pDoc.m_record.m_lGlobal, ref nValue, ref fValue);
            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 3, ref pDoc.m_record.m_lAddition, ref nValue, ref fValue);
            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 4, ref pDoc.m_record.m_lHead, ref nValue, ref fValue);
            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 5, ref lValue, ref pDoc.m_record.m_nEslNumber, ref fValue);
            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 6, ref lValue, ref pDoc.m_record.m_nTubesheetLoadCaseRecs, ref fValue);
            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 7, ref lValue, ref pDoc.m_record.m_nTubesheetMainRecs, ref fValue);
        }

        public void ReadData(GalveVio.CInput pDoc, bool bReadingPVI, string filename)
        {
            // Returns at once, so pDoc is left unchanged.
            return;
        }

    }
}
