/*
 * Parses one split jacket record into CMat and CBSMat material records and a CHalfPipeJacket, then
 * attaches the jacket to an element of type 1. Several fields pack two values into an 8-character
 * leading width, and the code cuts those apart before parsing.
 */
using System;
using GalveVio;

namespace GalveVio 
{
	internal class CHalfPipeJacketDB : CDatabaseData
    {
		public CHalfPipeJacketDB()
		{
		}

		public void ReadLongString(CInput pDoc, string[] szVesDtl, Element pElement)
		{
			int keyval = int.Parse(szVesDtl[0]);

			// Records whose element is missing or not of type 1 are ignored, but only after field
			// 0 is parsed, so a malformed key still throws.
			if(pElement == null || pElement.type() != 1)
				return;
			
			String attName = szVesDtl[2];

			String matName = szVesDtl[7];
			String matNo = "";
			// Field 15 holds the material number in its first 8 characters and an integer after
			// them.
			if(szVesDtl[15].Length < 8)
				matNo = szVesDtl[15];
			else
				matNo = szVesDtl[15].Substring(0,8);
			
			int isa = 0;

			// A field of 8 characters or fewer holds no integer, and isa then becomes 1 below.
			if(szVesDtl[15].Length == 16)
				isa = int.Parse(szVesDtl[15].Substring(8,8));
			else if(szVesDtl[15].Length > 8)
				isa = int.Parse(szVesDtl[15].Substring(8));

			// Values below 1, including the 0 left for short fields, are raised to 1.
			if(isa < 1)
				isa = 1;

			int code;
			// Fields shorter than 8 characters are parsed whole.
			if(szVesDtl[14].Length < 8)
				code = int.Parse(szVesDtl[14]);
			else
				code = int.Parse(szVesDtl[14].Substring(0,8));

			float S_overT;
			int edMethod = 0;

			// Field 12 holds the stress ratio in its first 8 characters, and the integer after
			// them becomes edMethod, which stays 0 for short fields.
			if(szVesDtl[12].Length < 8)
				S_overT = float.Parse(szVesDtl[12]);
			else
				S_overT = float.Parse(szVesDtl[12].Substring(0,8));

			if(szVesDtl[12].Length > 8)
				edMethod = int.Parse(szVesDtl[12].Substring(8));

			int m_fType = (int)float.Parse(szVesDtl[18]);

			CMat mat = null;
			mat = new CMat(matName,float.Parse(szVesDtl[8]),float.Parse(szVesDtl[9]),
				float.Parse(szVesDtl[10]), float.Parse(szVesDtl[11]), S_overT,
				float.Parse(szVesDtl[13]), m_fType, code, matNo, isa, edMethod);

			CBSMat bsMat = null;
			bsMat = new CBSMat();
            bsMat.m_strName = matName;
			bsMat.m_fMinTensileStrength	= float.Parse(szVesDtl[8]);
			bsMat.m_fMinYieldStrength	= float.Parse(szVesDtl[9]);
			bsMat.m_fDesignTime		= float.Parse(szVesDtl[10]);
			bsMat.m_fAmbientStress	= float.Parse(szVesDtl[11]);
			bsMat.m_fOperatingStress	= S_overT;
			bsMat.m_fDensity			= float.Parse(szVesDtl[13]);
			bsMat.m_fYieldStress		= code;
			
			// Field 15 also supplies the thickness text and, past character 8, a float factor for
			// the second material record.
			if(szVesDtl[15].Length < 9)
				bsMat.m_strThkness	= szVesDtl[15];
			else
				bsMat.m_strThkness	= szVesDtl[15].Substring(0,8);
			if(szVesDtl[15].Length > 8)
				bsMat.m_fFactor = float.Parse(szVesDtl[15].Substring(8));
		

			CHalfPipeJacket pJacket = null;

			pJacket = new CHalfPipeJacket(keyval, attName, float.Parse(szVesDtl[3]), float.Parse(szVesDtl[4]), 
				float.Parse(szVesDtl[5]), float.Parse(szVesDtl[6]), mat, float.Parse(szVesDtl[16]), 
				float.Parse(szVesDtl[17]), float.Parse(szVesDtl[18]), int.Parse(szVesDtl[19]), 
				float.Parse(szVesDtl[20]), float.Parse(szVesDtl[21]), float.Parse(szVesDtl[22]), 
				float.Parse(szVesDtl[23]), bsMat);

			// For record keys below 1227, the shell corrosion allowance is replaced by the
			// jacket's own allowance instead of the value read from field 22.
			if(pDoc.m_record.m_lKey < 1227)
			{
				pJacket.m_fShellCorrosionAllowance = pJacket.m_fCorrosionAll;
			}

			pElement.SetHalfPipeJacket(pJacket);
		}
	}
}
