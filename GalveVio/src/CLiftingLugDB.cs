/*
 * Builds a CLiftingLug from one record split into szVesDtl and hands it to the parent element
 * through SetLiftingLug. Material data from field 22 and fields 26-33 goes into either an ASME
 * CMat or a BS CBSMat, chosen by Global.g_nDesignCode; both objects are always created and passed,
 * and the unused one keeps its defaults. The remaining fields map by position onto the lug
 * constructor.
 */
using System.Data.Sql;
using System.Data.SqlClient;


namespace GalveVio
{
    class CLiftingLugDB : CDatabaseData
    {
        public CLiftingLugDB()
        {
        }
        /// <summary>
        /// Field 0 is parsed before the null check, and any non-numeric field reached later makes
        /// Parse throw before a lug is created.
        /// </summary>
        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        { 
            int nFromNode;
            string strDetailID;
            nFromNode = int.Parse(szVesDtl[0]);
            if (pElement == null)
                return;
            strDetailID = szVesDtl[2];
            
            CMat mat = null;
            mat = new CMat();
            CBSMat bsmat = null;
            bsmat = new CBSMat();
            
            if (Global.g_nDesignCode < 2)		// ASME
            {
                // For ASME, fields 26-29 give the ambient, operating and hydrotest stresses and
                // the density.
                mat.m_strName = szVesDtl[22];
                mat.m_fAmbientStress = float.Parse(szVesDtl[26]);
                mat.m_fOperatingStress = float.Parse(szVesDtl[27]);
                mat.m_fHydrotestStress = float.Parse(szVesDtl[28]);
                mat.m_fDensity = float.Parse(szVesDtl[29]);
                // Only the first 7 characters of field 30 are used when it is 8 or more characters
                // long.
                if (szVesDtl[30].Length < 8)
                    mat.m_fPNumThkness = float.Parse(szVesDtl[30]);
                else
                    mat.m_fPNumThkness = float.Parse(szVesDtl[30].Substring(0, 7));
                            mat.m_fYieldStress =float.Parse(szVesDtl[31]);
		                    mat.m_nUCS = 0;
		                    mat.m_nTEMA = 0;
	                    // The name taken from field 22 is replaced here by field 33 cut to 7
	                    // characters, and characters from position 8 onward give the occurrence;
	                    // "ABCDEFG 2" yields name "ABCDEFG" and occurrence 2.
	                    if (szVesDtl[33].Length < 7)
                            mat.m_strName = szVesDtl[33];
                        else
                             mat.m_strName =szVesDtl[33].Substring(0, 7);
                        if (szVesDtl[33].Length > 8)
                            mat.m_nOccurrence = int.Parse(szVesDtl[33].Substring(8));
            }
            else		// BS
            {
                // For BS the same field range holds tensile and yield strengths, design time,
                // ambient and operating stresses, density and yield stress in that order.
                bsmat.m_strName = szVesDtl[22];
                bsmat.m_fMinTensileStrength = float.Parse(szVesDtl[26]);
                bsmat.m_fMinYieldStrength = float.Parse(szVesDtl[27]);
                bsmat.m_fDesignTime = float.Parse(szVesDtl[28]);
                bsmat.m_fAmbientStress = float.Parse(szVesDtl[29]);
                if (szVesDtl[30].Length < 8)
                    bsmat.m_fOperatingStress = float.Parse(szVesDtl[30]);
                else
                   bsmat.m_fOperatingStress = float.Parse(szVesDtl[30].Substring(0, 7));
                            bsmat.m_fDensity = float.Parse(szVesDtl[31]);
                            bsmat.m_fYieldStress = float.Parse(szVesDtl[32]);
                        // Field 33 packs a thickness text in its first 9 characters and a factor
                        // from character 10 on; a string of 10 characters or fewer leaves the
                        // factor unset.
                        if (szVesDtl[33].Length >= 9)
                            bsmat.m_strThkness = szVesDtl[33].Substring(0,9);
                        else
                           bsmat.m_strThkness = szVesDtl[33];
                        if (szVesDtl[33].Length > 10)
                            bsmat.m_fFactor =float.Parse(szVesDtl[33].Substring(10));
            }
            bool bFlat = false;
            // Fields 23 and 24 are integer flags where any nonzero value counts as true; field 23
            // feeds the pad-present argument.
            if (int.Parse(szVesDtl[23]) != 0)
                bFlat = true;
            bool bSlotted = false;
            if (int.Parse(szVesDtl[24]) != 0)
                bSlotted = true;
            CLiftingLug pLug = null;
            pLug = new CLiftingLug(nFromNode
                             , strDetailID
                             , float.Parse(szVesDtl[3])               
                             , int.Parse(szVesDtl[35])
                             ,mat               // ASME
                             ,bsmat               // BS
                             , float.Parse(szVesDtl[34])               // m_fLayoutAngle
                             , float.Parse(szVesDtl[4])   //w 
                             , float.Parse(szVesDtl[5])  //DH Nominal hole diameter
                             , float.Parse(szVesDtl[6])  //ro
                             , float.Parse(szVesDtl[7])  // E
                             , float.Parse(szVesDtl[8])  //Y
                             , float.Parse(szVesDtl[9])  //tw1
                             , float.Parse(szVesDtl[10])
                             , float.Parse(szVesDtl[11])
                             , float.Parse(szVesDtl[12])      // tc
                             , float.Parse(szVesDtl[13])     // tm
                             , float.Parse(szVesDtl[14])
                             , float.Parse(szVesDtl[15])  // m_fImpactFactor
                             , float.Parse(szVesDtl[16])  //w0
                             , float.Parse(szVesDtl[17])  // L0
                             , float.Parse(szVesDtl[18])  //t0
                             , float.Parse(szVesDtl[19])
                            , float.Parse(szVesDtl[20])  //r1
                             , float.Parse(szVesDtl[21])  //h
                             , szVesDtl[22]        // strLugMaterial     
                             , bFlat  // m_bPadPresent
                             , bSlotted
                             , int.Parse(szVesDtl[25]) // one side, two side, or four side slings
                             , float.Parse(szVesDtl[36])
                             , float.Parse(szVesDtl[37])
                             ,int.Parse(szVesDtl[38])
                                 );     
             // SetLiftingLug stores the lug on the parent element; this reader keeps no reference
             // to it.
             pElement.SetLiftingLug(pLug );	
        }
    }
}
