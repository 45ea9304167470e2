/*
 * Parses one row of string fields (szVesEle) into a base-ring object and attaches it to a skirt
 * element. ReadExtraLongString acts only when the element's exact type is CSkirt and its
 * m_chIsBasering is 'Y'; otherwise it returns without changes. It builds two CMat and two CBSMat
 * records from two parallel field groups, 3–11 and 19–27, and the names of those materials are
 * extended through pDoc.CreateLongMatName. It then reads the remaining numbers and 0/1 flags and
 * passes everything to one CBasering constructor, whose result is stored in the skirt's
 * m_pBasering. Because every field goes through TryParse, a blank or non-numeric field becomes 0
 * instead of throwing, except where a default is applied after parsing.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace GalveVio
{
    /// <summary>
    /// Adds no fields of its own to CDatabaseData; its work is the single parsing method below,
    /// which writes its result into the element passed in.
    /// </summary>
    public class CBaseRingDB : CDatabaseData
    {
        public CBaseRingDB()
        {
        }
        ~CBaseRingDB()
        {
        }

        /// <summary>
        /// 读取裙座基础环数据
        /// </summary>
        public void ReadExtraLongString(CInput pDoc, ref string[] szVesEle, Element pElement)
        {
            int nNo = 0;
            int.TryParse(szVesEle[0], out nNo);
            
            // A null element ends the call before anything is built, though field 0 has already
            // been parsed by then.
            if (pElement == null)
            {
                return;
            }

            string szLongDescribe = null;
            string szGBMat = szVesEle[2];

            float fThick = 0.0f;
            int nForming = 0;

            // The GetType comparison is exact, so an element of a class derived from CSkirt does
            // not qualify, even when its flag is 'Y'.
            if (pElement.GetType() == typeof(CSkirt) && ((CSkirt)pElement).m_chIsBasering == 'Y')
            {
                string lpszMat = null;        //材料
                // Field 11 packs the material grade into its first 8 characters and the forming
                // kind after them. For example, "ABCDEFGH3" gives grade "ABCDEFGH" and kind 3,
                // while a field of 8 characters or fewer is taken whole as the grade.
                if (szVesEle[11].Length > 8) szLongDescribe = szVesEle[11].Substring(0, 8);
                else if (szVesEle[11] != null) szLongDescribe = szVesEle[11].Substring(0);  //不计算外径所用材料牌号         
                string lpszSAMat_Dw = szLongDescribe;
                // The reset matters: for a short field 11, null reaches TryParse, which yields 0,
                // and the clamp below then turns that into 1.
                szLongDescribe = null;
                if (szVesEle[11].Length > 8) szLongDescribe = szVesEle[11].Substring(8);
                int szSAFormKind_Dw = 0;    //成型方式
                int.TryParse(szLongDescribe, out szSAFormKind_Dw);
                // A missing, zero, negative or non-numeric kind becomes 1, so the kind passed to
                // CMat is always at least 1.
                if (szSAFormKind_Dw < 1) szSAFormKind_Dw = 1;

                float szFRN_Dw = 100.0f;     //强度削弱系数
                // Field 55 is read only for record keys above 1202. Otherwise the 100 set above is
                // kept; once the field is read, a value that fails to parse gives 0.
                if (pDoc.m_record.m_lKey > 1202)
                {
                    float.TryParse(szVesEle[55], out szFRN_Dw);
                }

                // lpszMat starts as null and is passed by ref together with field 3 and fields 63
                // and 64. The result is the material name used by both pMat and pBSMat.
                pDoc.CreateLongMatName(ref lpszMat, szVesEle, 3, 63, 64, -1);       // LPSZMAT, LongPart, iIndex, lIndex1, lIndex2, -1

                // Field 8 is split the same way as field 11: the first 8 characters hold a
                // thickness and the rest a forming value. nForming stays 0 when the field has 8
                // characters or fewer.
                if (szVesEle[8].Length > 8) float.TryParse(szVesEle[8].Substring(0, 8), out fThick);
                else if (szVesEle[8] != null) float.TryParse(szVesEle[8].Substring(0), out fThick);
                // 成型方式
                if (szVesEle[8].Length > 8) int.TryParse(szVesEle[8].Substring(8), out nForming);

                float fla_t = 0.0f;
                float fLa_X = 0.0f;
                float lftopHaveOppSide_1 = 0.0f;
                float lfBottomHaveOppSide_1 = 0.0f;
                float lfGussetSegHeight = 0.0f;
                float lfGussetSegThick = 0.0f;
                int lnVType = 0;

                float.TryParse(szVesEle[4], out fla_t);
                float.TryParse(szVesEle[5], out fLa_X);
                float.TryParse(szVesEle[6], out lftopHaveOppSide_1);
                float.TryParse(szVesEle[7], out lfBottomHaveOppSide_1);
                float.TryParse(szVesEle[8], out lfGussetSegHeight);
                float.TryParse(szVesEle[9], out lfGussetSegThick);
                int.TryParse(szVesEle[10], out lnVType);
                
                // The first CMat combines the long name, fields 4–10, the grade and kind taken
                // from field 11, and the forming value from field 8.
                CMat pMat = new CMat(lpszMat, fla_t, fLa_X, lftopHaveOppSide_1, lfBottomHaveOppSide_1, lfGussetSegHeight, lfGussetSegThick, lnVType, 0, lpszSAMat_Dw, szSAFormKind_Dw, nForming);

                // The second group mirrors the first at an offset of 16. Field 19 gives the
                // starting name, 20–26 the numbers, 27 the packed grade and kind, and 24 the
                // packed thickness and forming value, with fields 65 and 66 used for the long
                // name.
                string lpszSBMat_Dw = szVesEle[19];
                szLongDescribe = null;
                if (szVesEle[27].Length > 8) szLongDescribe = szVesEle[27].Substring(0, 8);
                else if (szVesEle[27] != null) szLongDescribe = szVesEle[27].Substring(0);
                string lpszSBSAMat_Dw = szLongDescribe;
                szLongDescribe = null;
                if (szVesEle[27].Length > 8) szLongDescribe = szVesEle[27].Substring(8);
                int szSBFormKind_Dw = 0;
                int.TryParse(szLongDescribe, out szSBFormKind_Dw);
                if (szSBFormKind_Dw < 1) szSBFormKind_Dw = 1;

                pDoc.CreateLongMatName(ref lpszSBMat_Dw, szVesEle, 19, 65, 66, -1);

                // Clearing these keeps values taken from field 8 from carrying over to the second
                // material when field 24 is 8 characters or shorter.
                fThick = 0.0f;
                nForming = 0;
                if (szVesEle[24].Length > 8) float.TryParse(szVesEle[24].Substring(0, 8), out fThick);
                else if (szVesEle[24] != null) float.TryParse(szVesEle[24].Substring(0), out fThick);
                // 成型方式
                if (szVesEle[24].Length > 8) int.TryParse(szVesEle[24].Substring(8), out nForming);

                fla_t = 0.0f;
                fLa_X = 0.0f;
                lftopHaveOppSide_1 = 0.0f;
                lfBottomHaveOppSide_1 = 0.0f;
                lfGussetSegHeight = 0.0f;
                lfGussetSegThick = 0.0f;
                lnVType = 0;
                float.TryParse(szVesEle[20], out fla_t);
                float.TryParse(szVesEle[21], out fLa_X);
                float.TryParse(szVesEle[22], out lftopHaveOppSide_1);
                float.TryParse(szVesEle[23], out lfBottomHaveOppSide_1);
                float.TryParse(szVesEle[24], out lfGussetSegHeight);
                float.TryParse(szVesEle[25], out lfGussetSegThick);
                int.TryParse(szVesEle[26], out lnVType);

                CMat pMat_Dw = new CMat(lpszSBMat_Dw, fla_t, fLa_X, lftopHaveOppSide_1, lfBottomHaveOppSide_1, lfGussetSegHeight, lfGussetSegThick, lnVType, 0, lpszSBSAMat_Dw, szSBFormKind_Dw, nForming);

                // laRii is never read from a field, so both CBSMat records receive 0 for it.
                float la_bl = 0.0f, la_SBBl = 0.0f, lfSB_L = 0.0f, laA = 0.0f, laR = 0.0f, laRii = 0.0f;
                //读取"大端s简体"
                float.TryParse(szVesEle[6], out la_bl);
                float.TryParse(szVesEle[10], out la_SBBl);
                float.TryParse(szVesEle[8], out lfSB_L);

                float.TryParse(szVesEle[4], out laA);
                float.TryParse(szVesEle[5], out laR);

                float.TryParse(szVesEle[7], out la_SBBl);
                float.TryParse(szVesEle[9], out la_bl);
                // This CBSMat takes the first group's long name and grade, values from fields
                // 4–10, and the constants 0.0 and 1.4.
                CBSMat pBSMat = new CBSMat(lpszMat, la_bl, la_SBBl, lpszSAMat_Dw, lfSB_L, laA, laR, laRii, 0.0f, 1.4f);

                //读取"小端s简体"
                la_bl = 0.0f; la_SBBl = 0.0f; lfSB_L = 0.0f; laA = 0.0f; laR = 0.0f; laRii = 0.0f;
                float.TryParse(szVesEle[22], out la_bl);
                float.TryParse(szVesEle[10], out la_SBBl);
                float.TryParse(szVesEle[24], out lfSB_L);

                float.TryParse(szVesEle[20], out laA);
                float.TryParse(szVesEle[21], out laR);

                float.TryParse(szVesEle[23], out la_SBBl);
                float.TryParse(szVesEle[25], out la_bl);
                // This CBSMat is built from the second group's names and fields 20–25, following
                // the same pattern as pBSMat.
                CBSMat pBSMat_Dw = new CBSMat(lpszSBMat_Dw, la_bl, la_SBBl, lpszSBSAMat_Dw, lfSB_L, laA, laR, laRii, 0.0f, 1.4f);

                float lfSB_THICK = 0.0f;
                float.TryParse(szVesEle[62], out lfSB_THICK);
                // Fallback when field 62 is blank or at most 0.001: field 15 plus 0.125 is used
                // instead. For example, field 62 empty and field 15 "12" give 12.125.
                if (lfSB_THICK <= 0.001f)
                { 
                    float.TryParse(szVesEle[15], out lfSB_THICK);
                    lfSB_THICK += 0.125f;
                }
                float lfViewH1 = 0.0f;
                float.TryParse(szVesEle[67], out lfViewH1);
                // Only values from 7 to 15 inclusive are kept. For example, 7 or 15 pass through,
                // while 6.5 or 20 become 0.
                if (lfViewH1 < 7.0f || lfViewH1 > 15.0f) lfViewH1 = 0.0f;

                float lfTempHeight = 0.0f;
                int szLn = 0;
                float lfFBold = 0.0f, lfDBit = 0.0f, lfalS = 0.0f, lfBaseThick = 0.0f;
                int lnFHST = 0, lnFType = 0;
                float lfFXJD = 0.0f, lfGS = 0.0f, lfRm = 0.0f, lfBL = 0.0f, lfFYMC = 0.0f;
                int lnFINM = 0;
                float lfW_Strong = 0.0f, lfViewH1_Strong = 0.0f, lfR_Strong = 0.0f, lfBL_Strong = 0.0f, lfXJD_Strong = 0.0f, lfKJR_Strong = 0.0f;
                float lfFKJL = 0.0f, lfFYGRType = 0.0f, lfFCZSX = 0.0f, lfGW = 0.0f;
                bool lbUsePadPlate = false, lbUseBasePadPlate = false, lbPadType = false;
                int lnPadPlateType = 0;
                float lfPadWidth = 0.0f;
                float lfw = 0.0f, lrn = 0.0f, lfxw = 0.0f, lxrn = 0.0f;
                int lnporm = 0;
                int la = 0;

                // Field 2 was already taken as text into szGBMat; here the same field is read as
                // an integer.
                int.TryParse(szVesEle[2], out szLn);
                float.TryParse(szVesEle[12], out lfFBold);
                float.TryParse(szVesEle[13], out lfDBit);
                float.TryParse(szVesEle[14], out lfalS);
                float.TryParse(szVesEle[15], out lfBaseThick);
                int.TryParse(szVesEle[16], out lnFHST);
                float.TryParse(szVesEle[17], out lfTempHeight);
                int.TryParse(szVesEle[18], out lnFType);

                float.TryParse(szVesEle[28], out lfFXJD);
                float.TryParse(szVesEle[29], out lfGS);
                float.TryParse(szVesEle[30], out lfRm);
                // Column 31 gives one character; a blank column leaves it at '\0'.
                char lchAorD = '\0';
                if (szVesEle[31].Length != 0) lchAorD = szVesEle[31][0];

                float.TryParse(szVesEle[32], out lfBL);

                float.TryParse(szVesEle[42], out lfFYMC);
                int.TryParse(szVesEle[43], out lnFINM);
                float.TryParse(szVesEle[33], out lfW_Strong);
                float.TryParse(szVesEle[34], out lfViewH1_Strong);
                float.TryParse(szVesEle[35], out lfR_Strong);
                float.TryParse(szVesEle[36], out lfBL_Strong);
                float.TryParse(szVesEle[37], out lfXJD_Strong);
                float.TryParse(szVesEle[38], out lfKJR_Strong);

                float.TryParse(szVesEle[39], out lfFKJL);
                float.TryParse(szVesEle[40], out lfFYGRType);
                float.TryParse(szVesEle[41], out lfFCZSX);
                float.TryParse(szVesEle[44], out lfGW);
                // 是否加托板及补强圈
                la = 0;
                int.TryParse(szVesEle[45], out la);
                // Convert.ToBoolean on an int is true for any nonzero value, so "1", "2" or "-1"
                // turn the option on, while a blank or non-numeric field turns it off.
                lbUsePadPlate = System.Convert.ToBoolean(la);
                int.TryParse(szVesEle[46], out lnPadPlateType);
                la = 0;
                int.TryParse(szVesEle[47], out la);
                lbUseBasePadPlate = System.Convert.ToBoolean(la);
                float.TryParse(szVesEle[48], out lfPadWidth);
                float.TryParse(szVesEle[49], out lfw);
                float.TryParse(szVesEle[50], out lrn);
                float.TryParse(szVesEle[51], out lfxw);
                float.TryParse(szVesEle[52], out lxrn);
                int.TryParse(szVesEle[53], out lnporm);
                la = 0;
                int.TryParse(szVesEle[54], out la);
                lbPadType = System.Convert.ToBoolean(la);

                // Fields 56–61 are four more 0/1 flags, a hole radius in field 59, and two
                // extra-plate flags, all decoded the same way as above.
                bool lbUseHoldDPlate = false, lbUseHoldDPlate_Strong = false, lbHasHoleRadius = false;
                float lfHoleRadius = 0.0f;
                bool lbUseExtraPlate = false, lbExtraPadType = false;
                la = 0;
                int.TryParse(szVesEle[56], out la);
                lbUseHoldDPlate = System.Convert.ToBoolean(la);
                la = 0;
                int.TryParse(szVesEle[57], out la);
                lbUseHoldDPlate_Strong = System.Convert.ToBoolean(la);
                la = 0;
                int.TryParse(szVesEle[58], out la);
                lbHasHoleRadius = System.Convert.ToBoolean(la);
                float.TryParse(szVesEle[59], out lfHoleRadius);
                la = 0;
                int.TryParse(szVesEle[60], out la);
                lbUseExtraPlate = System.Convert.ToBoolean(la);
                la = 0;
                int.TryParse(szVesEle[61], out la);
                lbExtraPadType = System.Convert.ToBoolean(la);

                // Fields 68–71 hold a base element flag and three heights, which are passed in the
                // constructor's last positions.
                bool lbHasBaseEle = false;
                float lfBaseEleH = 0.0f, lfBaseEleHi = 0.0f, lfBaseEleHt = 0.0f;
                la = 0;
                int.TryParse(szVesEle[68], out la);
                lbHasBaseEle = System.Convert.ToBoolean(la);
                float.TryParse(szVesEle[69], out lfBaseEleH);
                float.TryParse(szVesEle[70], out lfBaseEleHi);
                float.TryParse(szVesEle[71], out lfBaseEleHt);
                ((CSkirt)pElement).m_pBasering = new CBasering(szLn, pMat, lfFBold, lfDBit, lfalS, lfBaseThick, lnFHST, lfTempHeight, lnFType, pMat_Dw, lfFXJD, lfGS, lfRm, lchAorD, lfBL, lfFYMC, lnFINM,
                    lfW_Strong, lfViewH1_Strong, lfR_Strong, lfBL_Strong, lfXJD_Strong, lfKJR_Strong, lfFKJL, lfFYGRType, lfFCZSX, lfGW, pBSMat, pBSMat_Dw, lbUsePadPlate, lnPadPlateType, lbUseBasePadPlate, lfPadWidth, lfw, lrn, lfxw, lxrn, lnporm, lbPadType,
                    szFRN_Dw, lbUseHoldDPlate, lbUseHoldDPlate_Strong, lbHasHoleRadius, lfHoleRadius, lbUseExtraPlate, lbExtraPadType, lfSB_THICK, lfViewH1, lbHasBaseEle, lfBaseEleH, lfBaseEleHi, lfBaseEleHt);
                // After construction, a top gusset width of 0.001 or less is replaced by field 37,
                // which also supplied lfXJD_Strong. If field 37 fails to parse, TryParse writes 0
                // into the member.
                if (((CSkirt)pElement).m_pBasering.m_fGussetWidthTop <= 0.001f)
                {
                    float.TryParse(szVesEle[37], out ((CSkirt)pElement).m_pBasering.m_fGussetWidthTop);
                }
                
            }
        }
    }

}
