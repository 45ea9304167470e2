/*
 * Turns one record, already split into string fields, into flange data on a vessel element. The
 * record is read only when the element has type 7 and its flange flag is 'Y'. Packed fields are
 * cut into a value part and a unit part. Optional material properties fall back to 0 when empty.
 * The values feed two material objects, which together with the geometry fields build a CFlange on
 * the element. For older records under low design codes, a final step marks the flange as a cover.
 */
using System;

namespace GalveVio
{
    class BodyFlangeDB : CDatabaseData
    {
        public BodyFlangeDB()
        {

        }

        ~BodyFlangeDB()
        {

        }

        /// <summary>
        /// szVesEle must hold at least 63 entries once the flange branch runs, since indexes up to
        /// 62 are read; pDoc supplies the record version, design code and the material-name helper.
        /// </summary>
        public void ReadExtraLongString(CInput pDoc, ref string[] szVesEle, Element pElement)
        {
            // This parse runs before the null check, so a non-numeric field 0 throws
            // FormatException even when pElement is null.
            int id = int.Parse(szVesEle[0]);

            if (pElement == null)
            {
                return;
            }

            float thickness = 0;
            int thickunit = 0;
            // Other element types return with nothing changed; the cast below throws
            // InvalidCastException if a type-7 element is not a CBodyFlange.
            if (pElement.m_nType == 7)
            {
                CBodyFlange bodyFlange = (CBodyFlange)pElement;
                // When the flag is anything but 'Y', m_pFlange is left as it was.
                if (bodyFlange.m_chPerformFlange == 'Y')
                {
                    string strFlangeType = null;
                    // Field 3 carries the flange description in its leading characters and, at
                    // positions 13 and 14, the flange and hub unit characters passed to CFlange;
                    // an empty field leaves strFlangeType null.
                    if (szVesEle[3].Length >= 8)
                    {
                        strFlangeType = szVesEle[3].Substring(0, 12);
                    }
                    else if (szVesEle[3].Length != 0)
                    {
                        strFlangeType = szVesEle[3].Substring(0);
                    }

                    string flangeCode = null;
                    string materialKey = null;
                    // Field 21 packs the material key in its first 8 characters and a unit code
                    // after them, e.g. "ABCDEFGH2" gives key "ABCDEFGH" and unit 2.
                    if (szVesEle[21].Length >= 8)
                    {
                        materialKey = szVesEle[21].Substring(0, 8);
                    }
                    else if (szVesEle[21].Length != 0)
                    {
                        materialKey = szVesEle[21].Substring(0);
                    }

                    string dataType = null;
                    int materialUnit = 0;
                    if (szVesEle[21].Length > 8)
                    {
                        dataType = szVesEle[21].Substring(8);
                        materialUnit = int.Parse(dataType);
                    }
                    // A field of 8 characters or fewer, or a unit of 0 or less, ends up as unit 1,
                    // unlike thickunit, which stays 0.
                    if (materialUnit < 1)
                    {
                        materialUnit = 1;
                    }

                    // Temperature and pressure are kept as raw strings and handed to CFlange
                    // unparsed.
                    string temperature = szVesEle[58];
                    string pressure = szVesEle[59];

                    // flangeCode goes in by ref from null, together with field indexes 13, 52 and
                    // 53; whatever it holds afterwards names both material objects.
                    pDoc.CreateLongMatName(ref flangeCode, szVesEle, 13, 52, 53, -1);
                    // Field 18 uses the same layout: thickness in the first 8 characters and its
                    // unit code after them. When the field is shorter, the whole field is the
                    // thickness; at 8 characters or fewer the unit stays 0.
                    if (szVesEle[18].Length >= 8)
                    {
                        thickness = float.Parse(szVesEle[18].Substring(0, 8));
                        if (szVesEle[18].Length > 8)
                            thickunit = int.Parse(szVesEle[18].Substring(8));
                    }
                    else if (szVesEle[18].Length != 0)
                    {
                        thickness = float.Parse(szVesEle[18].Substring(0));
			        }

                    // Fields 14 to 17, 19 and 20 are optional: a null or empty entry leaves the
                    // value at 0, while field 18 was already taken as the thickness above.
                    float temper = 0;
                    float yield = 0;
                    float eTemp = 0;
                    float uStress = 0;
                    float tStress = 0;
                    int codePage = 0;
                    if (szVesEle[14] != null)
                    {
                        if (szVesEle[14].Length != 0)
                        {
                            temper = float.Parse(szVesEle[14]);
                        }
                    }
                    if (szVesEle[15] != null)
                    {
                        if (szVesEle[15].Length != 0)
                        {
                            yield = float.Parse(szVesEle[15]);
                        }
                    }
                    if (szVesEle[16] != null)
                    {
                        if (szVesEle[16].Length != 0)
                        {
                            eTemp = float.Parse(szVesEle[16]);
                        }
                    }
                    if (szVesEle[17] != null)
                    {
                        if (szVesEle[17].Length != 0)
                        {
                            uStress = float.Parse(szVesEle[17]);
                        }
                    }
                    if (szVesEle[19] != null)
                    {
                        if (szVesEle[19].Length != 0)
                        {
                            tStress = float.Parse(szVesEle[19]);
                        }
                    }
                    if (szVesEle[20] != null)
                    {
                        if (szVesEle[20].Length != 0)
                        {
                            // The code page may arrive with a fraction; Convert.ToInt32 rounds to
                            // nearest with ties to even, so "2.5" gives 2 and "3.5" gives 4.
                            codePage = System.Convert.ToInt32(float.Parse(szVesEle[20]));
                        }
                    }

                    // Both material objects take the same parsed values in different argument
                    // orders; only CMat also receives the material unit and the thickness unit.
                    CMat flangeMat = new CMat(flangeCode, temper, yield, eTemp, uStress,
                        thickness, tStress, codePage, 0, materialKey, materialUnit, thickunit);
                    CBSMat pBSMat = new CBSMat(flangeCode, eTemp, codePage, materialKey, thickness,
                        temper, yield, uStress, tStress, 0.0f);

                    // Every field here is parsed unconditionally, so an empty or non-numeric entry
                    // throws FormatException; float.Parse follows the current culture's decimal
                    // separator. Fields 32 to 39 are taken out of index order to match the
                    // constructor's parameters. Flags 54, 56, 57 and 60 are integers where any
                    // nonzero value becomes true.
                    bodyFlange.m_pFlange = new CFlange(
                                        int.Parse(szVesEle[2]), //m_nFlgtype
                                        strFlangeType, //m_strFlgDesc
                                        float.Parse(szVesEle[4]), //m_fFlgdiameter
                                        float.Parse(szVesEle[5]), //m_fFlghubdiameter
                                        float.Parse(szVesEle[6]), //m_fFlghubthk
                                        float.Parse(szVesEle[7]), //m_fFlghubthk1
                                        float.Parse(szVesEle[8]), //m_fFlgoutdiameter
                                        float.Parse(szVesEle[9]), //m_fFlgthk
                                        float.Parse(szVesEle[10]), // m_fFlgthk1
                                        float.Parse(szVesEle[11]), //m_fFlgfaceheight
                                        float.Parse(szVesEle[12]), //m_fFlgfacediameter
                                        flangeMat, // m_flgMat
                                        float.Parse(szVesEle[22]), // m_fEPhubsma
                                        float.Parse(szVesEle[23]), // m_fEPflgsma
                                        int.Parse(szVesEle[24]), // m_nFlgShape
                                        int.Parse(szVesEle[25]), // m_nHubShape
                                        float.Parse(szVesEle[26]), // m_fFlgSr
                                        float.Parse(szVesEle[27]), // m_fFlgSc
                                        int.Parse(szVesEle[28]), // m_nFlgRodthread
                                        int.Parse(szVesEle[29]), // m_nFlgAlloy
                                        float.Parse(szVesEle[30]), // m_fEPFlgH
                                        float.Parse(szVesEle[31]), // m_fEPFlgS
                                        szVesEle[3][13], // m_chFlgUnit
                                        float.Parse(szVesEle[40]), // m_fHubSr
                                        float.Parse(szVesEle[41]), // m_fHubSc
                                        float.Parse(szVesEle[42]), // m_fHubCorrSr
                                        float.Parse(szVesEle[43]), // m_fHubCorrSc
                                        float.Parse(szVesEle[44]), // m_fFlgg1
                                        float.Parse(szVesEle[45]), // m_fFlgg2
                                        float.Parse(szVesEle[46]), // m_fHubg0
                                        float.Parse(szVesEle[47]),  // m_fHubg1
                                        int.Parse(szVesEle[38]),  // m_nHubShape1
                                        float.Parse(szVesEle[39]), // m_fEPHubh0
                                        float.Parse(szVesEle[36]),  // m_fEPHubL
                                        float.Parse(szVesEle[37]), // m_fEPHubB
                                        szVesEle[3][14], // m_chHubUnit
                                        float.Parse(szVesEle[32]), // m_fMoa
                                        float.Parse(szVesEle[33]), // m_fMop
                                        float.Parse(szVesEle[34]), // m_fFlgSa
                                        float.Parse(szVesEle[35]), // m_fFlgSp
                                        pBSMat,
                                        float.Parse(szVesEle[48]), // m_fS1
                                        float.Parse(szVesEle[49]), // m_fS2
                                        int.Parse(szVesEle[50]), // m_nHubThread
                                        int.Parse(szVesEle[51]), // m_nHubThreadType
                                        Convert.ToBoolean(int.Parse(szVesEle[54])), // m_bJIS
                                        float.Parse(szVesEle[55]), // m_fCodePage
                                        Convert.ToBoolean(int.Parse(szVesEle[56])), // m_bWeldLnReinfDefaultValue
                                        Convert.ToBoolean(int.Parse(szVesEle[57])), // m_bJISDefaultValue
                                        temperature, // m_szTemperature
                                        pressure, // m_szPressure
                                        Convert.ToBoolean(int.Parse(szVesEle[60])), // m_bPreferredSize
                                        int.Parse(szVesEle[61]), // m_nLowerLimitType
                                        float.Parse(szVesEle[62])  // m_fLowerLimitValue
                                        );

                    // For records below version 8 with design code 0 or 1, any flange type from
                    // field 2 other than 7 is marked as a cover; e.g. version 7, code 1, type 3
                    // gets 'Y', while type 7 is left unchanged.
                    if ((pDoc.m_record.m_fVersion < 8) && (pDoc.m_nDesignCode < 2))
                    {
                        int shape = int.Parse(szVesEle[2]);
                        if (shape != 7)
                        {
                            bodyFlange.m_pFlange.m_chIsCover = 'Y';
                        }
                    }
                }
            }
        }
    }
}
