/*
 * Turns one leg record, already split into the string array szVesDtl, into a CLeg and hands it to
 * its parent element. Several fields pack more than one value into fixed-width substrings, which
 * ReadLongString slices apart before parsing; the others hold one value each and go through
 * int.Parse or float.Parse, so a malformed field throws FormatException and no leg is added.
 */
using System.Data.Sql;
using System.Data.SqlClient;


namespace GalveVio
{
    class CLegDB : CDatabaseData
    {


        public CLegDB()
        {
       }
        
      /// <summary>
      /// nFromNode is parsed before the null check, so field 0 must be numeric even when pElement
      /// is null and nothing is built.
      /// </summary>
      public  void ReadLongString(CInput pDoc , string[] szVesDtl , Element pElement)
        { //# 17
            int nFromNode;
            string strDetailID;

            nFromNode = int.Parse(szVesDtl[0]);
            if (pElement == null)
                return;

            strDetailID = szVesDtl[2];
            string temp = szVesDtl[7];

            bool bAdvChk = false;
            int nF1F2F3=0, nF4F5=0, nF6F7=0, nF8F9 = 0;
            float fBoltCorrosion = 0;
            float fBoltDiameter = 0;
            
            int nF8=0;
            // Field 28 is read in 4-character slots: characters 0-3 give the advanced-check flag
            // and nF1F2F3 (the same number), 4-7 give nF4F5 and 8-11 give nF6F7. For example
            // "000100020003" yields 1, 2 and 3 and sets bAdvChk; a slot beyond the end of the
            // string leaves its value 0.
            if( szVesDtl[28].Length < 4)
                nF8 = int.Parse(szVesDtl[28]);
            else  
                nF8 = int.Parse(szVesDtl[28].Substring(0, 4));
            if (nF8 != 0)
            {
                bAdvChk = true;
            }
            else
            {
                bAdvChk = false;
            }
            if( szVesDtl[28].Length < 4)
                nF1F2F3 = int.Parse(szVesDtl[28]);
            else
                nF1F2F3 = int.Parse(szVesDtl[28].Substring(0, 4));
            // A shorter last slot is parsed from its start to the end of the string, so "000102"
            // still gives nF4F5 = 2.
            if(szVesDtl[28].Length >= 8)
                nF4F5 = int.Parse(szVesDtl[28].Substring(4, 4));
         else if(szVesDtl[28].Length > 4)
                nF4F5 = int.Parse(szVesDtl[28].Substring(4));
            if (szVesDtl[28].Length >= 12)
                    nF6F7 = int.Parse(szVesDtl[28].Substring(8, 4));
            else if( szVesDtl[28].Length > 8)
                     nF6F7 = int.Parse(szVesDtl[28].Substring(8));

            string strBasePlateMaterial = szVesDtl[30];
            string strBoltMaterial = szVesDtl[31];
            // Field 29 holds bolt corrosion in its first 7 characters and bolt diameter from
            // character 8 on; "0.06250 0.750" gives 0.0625 and 0.75, while a string of 8
            // characters or fewer leaves the diameter 0.
            if( szVesDtl[29].Length < 8)
                fBoltCorrosion =  float.Parse(szVesDtl[29]);
            else 
                fBoltCorrosion = float.Parse(szVesDtl[29].Substring(0, 7));

            if (szVesDtl[29].Length > 8)
                fBoltDiameter = float.Parse(szVesDtl[29].Substring(8));


            int nColumn=0;
            // Field 19 packs the column count in characters 0-3 and the effective length in the
            // next 8; "0001000120.0" gives nColumn 1 and fEffectiveLength 120, and a string
            // shorter than 8 characters leaves the length 0.
            if (szVesDtl[19].Length < 4)
                nColumn = int.Parse(szVesDtl[19]);
            else 
                nColumn = int.Parse(szVesDtl[19].Substring(0, 4));

            float fEffectiveLength = 0;
            if (szVesDtl[19].Length >= 12)
                fEffectiveLength = float.Parse(szVesDtl[19].Substring(4, 8));
            else if (szVesDtl[19].Length >= 8)
                fEffectiveLength = float.Parse(szVesDtl[19].Substring(4));

            // Records from file versions below 6 are treated as carrying no packed column data:
            // both values are zeroed and the field itself is reset to "0".
            if (pDoc.m_record.m_fVersion < 6)
            {
                szVesDtl[19] = "0";
                nColumn = 0;
                fEffectiveLength = 0;
            }
            bool bTranslates = false;
            if (nColumn != 0)
                bTranslates = true;
            bool bRun107 = false;
            // Field 33 must be an integer; any nonzero value sets bRun107.
            if (int.Parse(szVesDtl[33]) != 0)
                bRun107 = true;

            CLeg pLeg = null;
             // Arguments reach the constructor by position only, so the order of this list decides
             // which field receives each parsed value; the char arguments take the first character
             // of their string.
             pLeg = new CLeg( nFromNode
                            ,  strDetailID
                            ,  float.Parse(szVesDtl[3])
                            ,  float.Parse(szVesDtl[4])
                            , int.Parse(szVesDtl[5])
                            , int.Parse(szVesDtl[6])
                            ,  temp
                            ,  float.Parse(szVesDtl[8])
                            ,  szVesDtl[9][0]
                            ,  float.Parse(szVesDtl[10])
                            ,  float.Parse(szVesDtl[11])
                            ,  float.Parse(szVesDtl[12])
                            ,  float.Parse(szVesDtl[13])
                            ,  szVesDtl[14][0]
                            ,  float.Parse(szVesDtl[15])
                            ,  float.Parse(szVesDtl[16])
                            ,  float.Parse(szVesDtl[17])
                            ,  szVesDtl[18][0]
                            ,  fEffectiveLength 
                            ,  bAdvChk
                            ,  float.Parse(szVesDtl[20])
                            ,  float.Parse(szVesDtl[21])
                            ,  float.Parse(szVesDtl[22])
                            ,  float.Parse(szVesDtl[23])
                            ,  float.Parse(szVesDtl[24])
                            ,  float.Parse(szVesDtl[25])
                            ,  float.Parse(szVesDtl[26])
                            ,  float.Parse(szVesDtl[27])

                            ,  nF1F2F3  
                            ,  nF4F5  
                            ,  strBasePlateMaterial       
                            ,  strBoltMaterial   
                            ,  fBoltCorrosion 
                            ,  fBoltDiameter
                            ,  nF6F7   
                            ,  bTranslates
                            , int.Parse(szVesDtl[32])
                            , bRun107
                            , pDoc.m_cCWEDataDtl.ToString()
                            , float.Parse(szVesDtl[34])
                            , float.Parse(szVesDtl[35]));
            // Near-zero slenderness and occasional load factors are replaced after construction,
            // so 1.5 and 1.33 apply whatever the record held for them.
            if (pLeg.m_fK <= 0.001f)
                pLeg.m_fK = 1.5f;
            if (pLeg.m_fOccLoadFactor <= 0.001f)
            {
                pLeg.m_fOccLoadFactor = 1.33f;
            }

            // AddToList receives the parent element with the new leg; this reader keeps no
            // reference to it.
            AddToList(pElement, pLeg );	


        }
        
    }
}
