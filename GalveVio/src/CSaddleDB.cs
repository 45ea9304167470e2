/*
 * Builds a CSaddle from one split record of string fields and adds it to the given element's list
 * through AddToList. Several fields are parsed directly by index, while fields 25, 26 and 29 each
 * pack comma-separated values that are split and parsed on their own. The horizontal location is
 * worked out differently depending on the record version. Once the saddle is built, record-key
 * thresholds overwrite some of its fields for older records. The array needs at least 40 entries,
 * and a malformed number makes Parse throw before anything is added.
 */
using System;

namespace GalveVio
{
    public class CSaddleDB : CDatabaseData
    {
        public CSaddleDB()
        {
        }

        ~CSaddleDB()
        {
        }


        public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
        {
            int nExisting = int.Parse(szVesDtl[0]);
            string szType = szVesDtl[2];
            float fHorLocation;
            float fJackLocation = 1.5f;
            int nNumX = 0, nUseDishRadius = 0, nJack2Offset = 0;
            int bHasLeftBasePlate = 0, bHasRightBasePlate = 0, nPaintStiffenerFlag = 1;
            float[] fBoltDiaArray = new float[] { 0.5f, 0.625f, 0.75f, 0.875f, 1.0f, 1.125f, 1.25f, 1.375f, 1.50f, 1.625f, 1.75f, 1.875f, 2.0f, 2.25f, 2.50f, 2.75f, 3.0f, 3.25f, 3.50f, 3.75f, 4.0f };
            // A null element returns before any field is parsed, so no saddle is built or added.
            if (pElement == null)
                return;

            // Older records store a relative offset, so half the inside diameter, the finished
            // thickness and field 9 are added to it: 10 + 48/2 + 0.5 + 2 = 36.5.
            if (pDoc.m_record.m_fVersion < 4.2f)
                fHorLocation = float.Parse(szVesDtl[5]) + pElement.m_fInsideDiameter / 2 + pElement.m_fFinishedThkness + float.Parse(szVesDtl[9]);
            else
                fHorLocation = float.Parse(szVesDtl[5]);

            fJackLocation = float.Parse(szVesDtl[24]);
            // Values outside 1 to 10 fall back to 1.5; for example, 0.5 becomes 1.5.
            if ((fJackLocation < 1.0) || (fJackLocation > 10.0))
                fJackLocation = 1.5f;

            float fJackCapacity = 25000.0f;
            float fJackTorqueOffset = 1.5f, fJackHeight = 0.0f;
			int nJackTorqueTime = 60, nHydroJack = 3;
			string szJackInfo = szVesDtl[25];
			// The defaults above are always overwritten, so this field must hold at least three
			// comma-separated values or indexing throws.
			string[] szJackInfoData = szJackInfo.Split(',');
			fJackCapacity = float.Parse(szJackInfoData[0]);
			nJackTorqueTime = int.Parse(szJackInfoData[1]);
			nHydroJack = int.Parse(szJackInfoData[2]);


			string szJackHeight = szVesDtl[26];
			string[] szJackHeightData = szJackHeight.Split(',');
			fJackTorqueOffset = float.Parse(szJackHeightData[0]);
			fJackHeight = float.Parse(szJackHeightData[1]);

			string szLiftLug = szVesDtl[29];
			// Six comma-separated integers are expected; the four flags become booleans, with any
			// nonzero value read as true.
			string[] szLiftLugData = szLiftLug.Split(',');
			nNumX = int.Parse(szLiftLugData[0]);
                nJack2Offset = int.Parse(szLiftLugData[1]);
                nUseDishRadius = int.Parse(szLiftLugData[2]);
                bHasLeftBasePlate = int.Parse(szLiftLugData[3]);
                bHasRightBasePlate = int.Parse(szLiftLugData[4]);
                nPaintStiffenerFlag = int.Parse(szLiftLugData[5]);

                float fAttachAngle = 0.0f;
                // An empty field 39 keeps the angle at 0 instead of failing to parse.
                if (szVesDtl[39].Length > 0)
                    fAttachAngle = float.Parse(szVesDtl[39]);
                // Field 12 passes only its first character, and fields 20 and 21 are passed in
                // swapped order.
                CSaddle pSaddle = new CSaddle(nExisting, szType, float.Parse(szVesDtl[3]), float.Parse(szVesDtl[4]), fHorLocation, float.Parse(szVesDtl[6]), float.Parse(szVesDtl[7]), float.Parse(szVesDtl[8]),
                    float.Parse(szVesDtl[9]), float.Parse(szVesDtl[10]), szVesDtl[12][0], float.Parse(szVesDtl[11]), float.Parse(szVesDtl[13]), float.Parse(szVesDtl[14]), float.Parse(szVesDtl[15]),
                    float.Parse(szVesDtl[16]), int.Parse(szVesDtl[17]), float.Parse(szVesDtl[18]), float.Parse(szVesDtl[19]), float.Parse(szVesDtl[21]), int.Parse(szVesDtl[20]), float.Parse(szVesDtl[22]),
                    fJackLocation, float.Parse(szVesDtl[23]), fJackCapacity, nJackTorqueTime, nHydroJack, fJackTorqueOffset, fJackHeight, szVesDtl[27], float.Parse(szVesDtl[28]),
                    float.Parse(szVesDtl[31]), nNumX, float.Parse(szVesDtl[30]), Convert.ToBoolean(nUseDishRadius), ref pDoc.m_cCWEDataDtl, Convert.ToBoolean(bHasLeftBasePlate),
                    Convert.ToBoolean(bHasRightBasePlate), float.Parse(szVesDtl[32]), float.Parse(szVesDtl[33]), float.Parse(szVesDtl[34]), float.Parse(szVesDtl[35]), float.Parse(szVesDtl[36]),
                    Convert.ToBoolean(nPaintStiffenerFlag), float.Parse(szVesDtl[37]), float.Parse(szVesDtl[38]), fAttachAngle);

                // For keys below 1216 with the third flag set to 1, the second field-29 value
                // selects from the 21-entry table; index 2 gives 0.75, and an index outside 0 to
                // 20 keeps the constructor's value.
                if (pDoc.m_record.m_lKey < 1216)
                {
                    //previously we didn't have a bolt size. so adding this; this way default bolt size is minimum
                    if (nUseDishRadius == 1)
                    {
                        if (nJack2Offset > -1 && nJack2Offset < 21)
                            pSaddle.m_fBoltDiameter = fBoltDiaArray[nJack2Offset];
                    }
                }
                //Subbase => earlier code just had it set based on weld flag
                if (pDoc.m_record.m_lKey < 1240)
                {
                    // For keys below 1240 these three values are forced, whatever was parsed.
                    pSaddle.m_bWeldedSaddle = true;
                    pSaddle.m_fE_AtMidSpan = 1.0f;
                    pSaddle.m_fE_OvrSaddle = 1.0f;
                }

                if (pDoc.m_record.m_lKey < 1253)
                {
                    pSaddle.m_fTanTanDistance = 0;
                }

				// The saddle is added only after all the key-based overrides have been applied.
				AddToList(pElement, pSaddle);
            
        }
    }
}
