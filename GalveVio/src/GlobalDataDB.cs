namespace GalveVio
{
    /// <summary>
    /// Reads the job's global design data from the one-row table GlobalData: column 0 design code,
    /// 1 nozzle database, 2 datum distance, 3 and 4 rigging distances. A missing table or column
    /// keeps the defaults that CInput set.
    /// </summary>
    public class GlobalDataDB : CDatabaseData
    {
        public GlobalDataDB() { }

        public void ReadData(CInput pDoc, bool bReadingPVI, string filename)
        {
            if (bReadingPVI)
                return;
            CDesignData pDesignData = pDoc.m_designData;
            GetActualDB(pDoc).GetItemValue("GlobalData", -1, 0, ref lValue, ref pDesignData.m_nDesignCode, ref fValue);
            GetActualDB(pDoc).GetItemValue("GlobalData", -1, 1, ref lValue, ref pDoc.m_nNozzleDataBase, ref fValue);
            GetActualDB(pDoc).GetItemValue("GlobalData", -1, 2, ref lValue, ref nValue, ref pDesignData.m_fDatumDistance);
            GetActualDB(pDoc).GetItemValue("GlobalData", -1, 3, ref lValue, ref nValue, ref pDesignData.m_fRigDistance1);
            GetActualDB(pDoc).GetItemValue("GlobalData", -1, 4, ref lValue, ref nValue, ref pDesignData.m_fRigDistance2);
            pDoc.m_nDesignCode = pDesignData.m_nDesignCode;
            Global.g_nDesignCode = pDesignData.m_nDesignCode;
        }
    }
}
