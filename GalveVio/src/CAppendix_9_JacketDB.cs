/*
 * Turns one Appendix 9 jacket record, split into string fields at fixed positions, into a
 * CAppendix_9_Jacket and attaches it to the given element. Plain numeric fields go through
 * TryParse, so bad text becomes 0. The node field and the packed material fields use Parse and
 * throw on bad text. Global.g_nDesignCode decides which material pair is built: CMat objects for
 * codes below 2, CBSMat objects otherwise, and the other pair stays null. Insulation values come
 * from the database returned by GetActualDB, and a figure 1 jacket on a curved head element is
 * also registered as a head jacket.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalveVio 
{
    /// <summary>
    /// Holds no state of its own; the database lookups in ReadLongString go through GetActualDB,
    /// which is inherited from CDatabaseData.
    /// </summary>
    class CAppendix_9_JacketDB: CDatabaseData
    {
        public CAppendix_9_JacketDB()
        {

        }

        /// <summary>
        /// Reads fields 0 to 44 of szVesDtl, so the array needs at least 45 entries or indexing
        /// throws; field 0 is the from-node and field 2 the detail ID.
        /// </summary>
        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {
            // Parsed before the null check, so a bad field 0 throws even when pElement is null and
            // nothing else would be read.
            int nFromNode = int.Parse(szVesDtl[0]);
            if (pElement == null)
                return;
            string strDetailID = szVesDtl[2];

            float fDistance = 0.0f;
            float fLengthAlongShell = 0.0f;
            float fJacketTemperature = 0.0f;
            float fJacketPressure = 0.0f;
            float fJacketCA = 0.0f;
            float fClosureBarCA = 0.0f;
            float fJacketThickness = 0.0f;
            float fSpecificGravity = 0.0f;
            float fJacketLongEff = 0.0f;
            float fInsideDiameter = 0.0f;
            float fClosureBarThk = 0.0f;
            float fHeadCrownRadius = 0.0f;
            float fHeadKnuckleRadius = 0.0f;
            int nJacketFigNumActual = 0;
            int nClosureFigNumActual = 0;
            int bVaporBelt = 0;
            float fExtPLength = 0.0f;
            float fAlpha = 0.0f;
            float fExtPress = 0.0f;
            float fExtTemp = 0.0f;
            float fHeadJointEff = 0.0f;
            float fHeadThck = 0.0f;
            int nJacketHeadFigNum = 0;
            float fHeadCA = 0.0f;
            float fAllowStr = 0.0f;
            float fYieldStr = 0.0f;
            float fModulusElasticity = 0.0f;
            float fPresOperating = 0.0f;
            float fAllowStrTempValue = 0.0f;
            float fJacketHeadCA = 0.0f;
            float fYieldStrCodeValue = 0.0f;
            float fEallow = 0.0f;
            float fEallowInflation = 0.0f;
            float fSy = 0.0f;
            float fPresOperatingClosure = 0.0f;
            float fClosureAllowStrTempValue = 0.0f;
            float fPresOperReversal = 0.0f;
            float fPresInflation = 0.0f;
            CMat mat = null;
            CMat ClosureBarMat = null;
            CBSMat bsMat = null;
            CBSMat bsClosureBarMat = null;
            int nAllowStrCode = 0;
            int nYieldStrCode = 0;
            float fAllowStrTemp = 0.0f;
            int nAllowStrTemp = 0;
            string strYieldStrTemp = "";
            int nYieldStrTemp = 0;
            float fLockingMembers = 0.0f;
            // Fields 25, 33, 35 and 43 are not parsed here; they are used as text further down.
            // Fields 30, 32, 40 and 42 are read both as plain floats here and, for design codes
            // below 2, unpacked again below.
            float.TryParse(szVesDtl[3], out fDistance);
            float.TryParse(szVesDtl[4], out fLengthAlongShell);
            float.TryParse(szVesDtl[5], out fJacketTemperature);
            float.TryParse(szVesDtl[6], out fJacketPressure);
            float.TryParse(szVesDtl[7], out fJacketCA);
            float.TryParse(szVesDtl[8], out fClosureBarCA);
            float.TryParse(szVesDtl[9], out fJacketThickness);
            float.TryParse(szVesDtl[10], out fSpecificGravity);
            float.TryParse(szVesDtl[11], out fJacketLongEff);
            float.TryParse(szVesDtl[12], out fInsideDiameter);
            float.TryParse(szVesDtl[13], out fClosureBarThk);
            float.TryParse(szVesDtl[14], out fHeadCrownRadius);
            float.TryParse(szVesDtl[15], out fHeadKnuckleRadius);
            int.TryParse(szVesDtl[16], out nJacketFigNumActual);
            int.TryParse(szVesDtl[17], out nClosureFigNumActual);
            int.TryParse(szVesDtl[18], out bVaporBelt);
            float.TryParse(szVesDtl[19], out fExtPLength);
            float.TryParse(szVesDtl[20], out fAlpha);
            float.TryParse(szVesDtl[21], out fExtPress);
            float.TryParse(szVesDtl[22], out fExtTemp);
            int.TryParse(szVesDtl[23], out nJacketHeadFigNum);
            float.TryParse(szVesDtl[24], out fHeadJointEff);
            float.TryParse(szVesDtl[26], out fAllowStr);
            float.TryParse(szVesDtl[27], out fYieldStr);
            float.TryParse(szVesDtl[28], out fModulusElasticity);
            float.TryParse(szVesDtl[29], out fPresOperating);
            float.TryParse(szVesDtl[30], out fAllowStrTempValue);
            float.TryParse(szVesDtl[31], out fJacketHeadCA);
            float.TryParse(szVesDtl[32], out fYieldStrCodeValue);
            float.TryParse(szVesDtl[34], out fHeadThck);
            float.TryParse(szVesDtl[36], out fEallow);
            float.TryParse(szVesDtl[37], out fEallowInflation);
            float.TryParse(szVesDtl[38], out fSy);
            float.TryParse(szVesDtl[39], out fPresOperatingClosure);
            float.TryParse(szVesDtl[40], out fClosureAllowStrTempValue);
            float.TryParse(szVesDtl[41], out fPresOperReversal);
            float.TryParse(szVesDtl[42], out fPresInflation);
            float.TryParse(szVesDtl[44], out fHeadCA);
            // Codes below 2 build CMat materials from packed fixed-width fields; other codes build
            // CBSMat materials.
            if (Global.g_nDesignCode < 2)
            {
                // Field 30 packs two values: the first 8 characters are a float and the rest is an
                // int. For example, "  650.00 3" gives 650.0 and 3. A value of 8 characters or
                // fewer leaves the int at 0.
                if (szVesDtl[30].Length != 0)
                {
                    if (szVesDtl[30].Length >= 8)
                        fAllowStrTemp = float.Parse(szVesDtl[30].Substring(0, 8));
                    else
                        fAllowStrTemp = float.Parse(szVesDtl[30]);
                    if (szVesDtl[30].Length > 8)
                        nAllowStrTemp = int.Parse(szVesDtl[30].Substring(8));
                }

                // Field 32 packs two ints: the first 8 characters are the yield code and the rest
                // is the allowable code. A value of 8 characters or fewer leaves the allowable
                // code at 0.
                nYieldStrCode = 0;
                nAllowStrCode = 0;
                if (szVesDtl[32].Length != 0)
                {
                    if (szVesDtl[32].Length >= 8)
                        nYieldStrCode = int.Parse(szVesDtl[32].Substring(0, 8));
                    else
                        nYieldStrCode = int.Parse(szVesDtl[32]);
                    if (szVesDtl[32].Length > 8)
                        nAllowStrCode = int.Parse(szVesDtl[32].Substring(8));
                }

                // Field 33 keeps its first 8 characters as text, and any characters after them are
                // parsed as an int.
                strYieldStrTemp = "";
                nYieldStrTemp = 0;
                if (szVesDtl[33].Length != 0)
                {
                    if (szVesDtl[33].Length >= 8)
                        strYieldStrTemp = szVesDtl[33].Substring(0, 8);
                    else
                         strYieldStrTemp = szVesDtl[33];
                    if (szVesDtl[33].Length > 8)
                        nYieldStrTemp = int.Parse(szVesDtl[33].Substring(8));
                }

                // Jacket material: field 25 is the material name, followed by the stress, modulus
                // and temperature values and the unpacked codes.
                mat = new CMat(szVesDtl[25], fAllowStr, fYieldStr, fModulusElasticity, fPresOperating, fAllowStrTemp, fJacketHeadCA, nYieldStrCode, nAllowStrCode, strYieldStrTemp, nYieldStrTemp, nAllowStrTemp);

                // Fields 40, 42 and 43 unpack into the same variables used for fields 30, 32 and
                // 33, which are not reset. An empty closure-bar field therefore keeps the jacket
                // value from its counterpart in ClosureBarMat.
                if (szVesDtl[40].Length != 0)
                {
                    if (szVesDtl[40].Length >= 8)
                        fAllowStrTemp = float.Parse(szVesDtl[40].Substring(0, 8));
                    else
                        fAllowStrTemp = float.Parse(szVesDtl[40]);
                    if (szVesDtl[40].Length > 8)
                        nAllowStrTemp = int.Parse(szVesDtl[40].Substring(8));
                }

                if (szVesDtl[42].Length != 0)
                {
                    if (szVesDtl[42].Length >= 8)
                        nYieldStrCode = int.Parse(szVesDtl[42].Substring(0, 8));
                    else
                        nYieldStrCode = int.Parse(szVesDtl[42]);
                    if (szVesDtl[42].Length > 8)
                        nAllowStrCode = int.Parse(szVesDtl[42].Substring(8));
                }

                if (szVesDtl[43].Length != 0)
                {
                    if (szVesDtl[43].Length >= 8)
                        strYieldStrTemp = szVesDtl[43].Substring(0, 8);
                    else
                         strYieldStrTemp = szVesDtl[43];
                    if (szVesDtl[43].Length > 8)
                        nYieldStrTemp = int.Parse(szVesDtl[43].Substring(8));
                }

                // Closure bar material, named by field 35, with fields 36 to 41 in the same
                // argument positions the jacket material uses.
                ClosureBarMat = new CMat(szVesDtl[35], fEallow, fEallowInflation, fSy, fPresOperatingClosure, fAllowStrTemp, fPresOperReversal, nYieldStrCode, nAllowStrCode, strYieldStrTemp, nYieldStrTemp, nAllowStrTemp);
            }
            else
            {
                // Under the other design codes, field 33 packs 8 characters of text followed by a
                // float for the locking members, instead of an int.
                strYieldStrTemp = "";
                fLockingMembers = 0.0f;
                if (szVesDtl[33].Length != 0)
                {
                    if (szVesDtl[33].Length >= 8)
                        strYieldStrTemp = szVesDtl[33].Substring(0, 8);
                    else
                         strYieldStrTemp = szVesDtl[33];
                    if (szVesDtl[33].Length > 8)
                        fLockingMembers = float.Parse(szVesDtl[33].Substring(8));
                }

                // CBSMat takes its arguments in a different order from CMat, so modulus, code
                // value and temperature text come before the stress values.
                bsMat = new CBSMat(szVesDtl[25], fModulusElasticity, fYieldStrCodeValue, strYieldStrTemp, fAllowStrTempValue, fAllowStr, fYieldStr, fPresOperating, fJacketHeadCA, fLockingMembers);

                // If field 43 is empty, the text and locking-member value from field 33 carry over
                // to the closure bar material.
                if (szVesDtl[43].Length != 0)
                {
                    if (szVesDtl[43].Length >= 8)
                        strYieldStrTemp = szVesDtl[43].Substring(0, 8);
                    else
                         strYieldStrTemp = szVesDtl[43];
                    if (szVesDtl[43].Length > 8)
                        fLockingMembers = float.Parse(szVesDtl[43].Substring(8));
                }

                bsClosureBarMat = new CBSMat(szVesDtl[35], fSy, fPresInflation, strYieldStrTemp, fClosureAllowStrTempValue, fEallow, fEallowInflation, fPresOperatingClosure, fPresOperReversal, fLockingMembers);
            }

            CAppendix_9_Jacket jacket = null;
            jacket = new CAppendix_9_Jacket();
            jacket.m_nFromNode = nFromNode;
            jacket.m_strDetailID = strDetailID;
            jacket.m_fDistance = fDistance;
            jacket.m_fLengthAlongShell = fLengthAlongShell;
            jacket.m_fJacketTemperature = fJacketTemperature;
            jacket.m_fJacketPressure = fJacketPressure;
            jacket.m_fJacketCA = fJacketCA;
            jacket.m_fClosureBarCA = fClosureBarCA;
            jacket.m_fJacketThickness = fJacketThickness;
            jacket.m_fSpecificGravity = fSpecificGravity;
            jacket.m_fJacketLongEff = fJacketLongEff;
            jacket.m_fInsideDiameter = fInsideDiameter;
            jacket.m_fClosureBarThk = fClosureBarThk;
            jacket.m_nJacketFigNumActual = nJacketFigNumActual;
            jacket.m_nClosureFigNumActual = nClosureFigNumActual;
            // Only the value 1 gives true; 0, any other number or an unparsable field give false.
            jacket.m_bVaporBelt = (bVaporBelt == 1) ? true : false;
            jacket.m_fExtPLength = fExtPLength;
            jacket.m_fAlpha = fAlpha;
            jacket.m_fExtPress = fExtPress;
            jacket.m_fExtTemp = fExtTemp;
            jacket.m_mat = mat;
            jacket.m_ClosureBarMat = ClosureBarMat;
            jacket.m_bsMat = bsMat;
            jacket.m_bsClosureBarMat = bsClosureBarMat;
            jacket.m_nJacketHeadNumActual = nJacketHeadFigNum;
            jacket.m_fHeadJointEff = fHeadJointEff;            
            jacket.m_fHeadThckness = fHeadThck;

            jacket.m_fHeadCA = fHeadCA;
            // The head figure number decides which head geometry is kept. 0 stores field 15 as the
            // aspect ratio and zeroes both radii; 1 keeps the crown radius (field 14) and knuckle
            // radius (field 15); 2 zeroes all three. Any other value sets none of them.
            if (jacket.m_nJacketHeadNumActual == 0)
            {
                jacket.m_fHeadAspectRatio = fHeadKnuckleRadius;
                jacket.m_fHeadKnuckleRadius = 0;
                jacket.m_fHeadCrownRadius = 0;
            }
            else if (jacket.m_nJacketHeadNumActual == 1)
            {
                jacket.m_fHeadCrownRadius = fHeadCrownRadius;
                jacket.m_fHeadKnuckleRadius = fHeadKnuckleRadius;
                jacket.m_fHeadAspectRatio = 0;
            }
            else if (jacket.m_nJacketHeadNumActual == 2)
            {
                jacket.m_fHeadCrownRadius = 0;
                jacket.m_fHeadKnuckleRadius = 0;
                jacket.m_fHeadAspectRatio = 0;
            }

            int nYield = 0;
            float value = 0.0f;
            long xKey = 0;
            // Insulation stays 0 unless the matching export record is found below.
            jacket.m_fInsulationThk = 0.0f;
            jacket.m_fInsulationDen = 0.0f;

            int nUsedRecordCnt = 0;
            // Item 10 of the header record gives the number of used Appendix 9 records in
            // nUsedRecordCnt.
            GetActualDB(pDoc).GetItemValue("HeaderRecord", -1, 10, ref xKey, ref nUsedRecordCnt, ref value);
            // Insulation is read only when the document's record counter is within the used count.
            // For example, with 3 used records a counter of 2 reads items 30 and 31 of that export
            // record, while a counter of 4 skips them.
            if (pDoc.m_nApp9Records <= nUsedRecordCnt)
            {
                // The out values are reset before each lookup, so a lookup that leaves them
                // unchanged cannot pass thickness on as density.
                xKey = nYield = 0;
                value = 0.0f;
                GetActualDB(pDoc).GetItemValue("ExportApp9Jacket", pDoc.m_nApp9Records, 30, ref xKey, ref nYield, ref value);
                jacket.m_fInsulationThk = value;
                xKey = nYield = 0;
                value = 0.0f;
                GetActualDB(pDoc).GetItemValue("ExportApp9Jacket", pDoc.m_nApp9Records, 31, ref xKey, ref nYield, ref value);
                jacket.m_fInsulationDen = value;
            }

            // The jacket is attached to the element first; the head-jacket step below only adds a
            // second link for curved heads.
            pElement.SetAppendix9Jacket(jacket);
            Element bandHead = null;
            int nKey = -1;
            // The search matches pElement by reference, so bandHead ends up as the same object as
            // pElement. nKey stays -1 only if the element is not in the document's list.
            List<Element> eleList = pDoc.GetElementList();
            if (pElement.type() == Element.elementType.Shell || pElement.type() == Element.elementType.Elliptical
                || pElement.type() == Element.elementType.EndCap || pElement.type() == Element.elementType.ConicalSection)
            {
                for (int nIndex = 0; nIndex < eleList.Count; ++nIndex)
                {
                    if (eleList[nIndex] == pElement)
                    {
                        nKey = nIndex;
                        break;
                    }
                }

                if (nKey > -1)
                {
                    bandHead = eleList[nKey];
                    // Only a jacket of figure number 1 on an element that IsCurvedHead accepts is
                    // also registered with SetAppendix9HeadJacket.
                    if(jacket.m_nJacketFigNumActual == 1 && bandHead.IsCurvedHead(bandHead))
                        bandHead.SetAppendix9HeadJacket(jacket);
                }
            }
        }
    }
}
