/*
 * Reads vessel element records from the database into a CInput document and fills a labelled
 * property dictionary for each element it builds. ReadData walks pDoc.m_record.m_lElement records.
 * For each one it fetches the packed text (unless bReadingPVI is set), cuts it into 16-character
 * fields in szVesEle, and when m_nIplant is 1 also fills pDoc.m_cCWEData. ReadElementData turns
 * those fields into materials, flags and one of eight element classes. Every built element goes
 * through DisplayElement, which adds the common entries and then calls a type-specific
 * Display*Data method, before it joins the document's element list. After all records, ReadData
 * sets the rotation defaults from the first element's orientation.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SQLite;
using System.Resources;
using System.Reflection;


namespace GalveVio 
{
    /// <summary>
    /// szVesEle and GetActualDB are not declared in this class, so they come from CDatabaseData or
    /// one of its bases; szVesEle is one shared array that each record overwrites in turn.
    /// </summary>
    public class ElementDataDB : CDatabaseData
    {
        
        public ElementDataDB()
		{
        }

        ~ElementDataDB()
        { 
        }
        
        /// <summary>
        /// Fills the document's element list one record at a time, then sets the orientation and
        /// rotation defaults. When bReadingPVI is false, each record's text is read from the
        /// ElementData table. When it is true, no table read happens in this method.
        /// </summary>
        public void ReadData(CInput pDoc, bool bReadingPVI, string filename)
        {
			// Declared outside the loop; each GetTableData call writes the current record's text
			// into it by ref.
			string elementData = null;

            // The loop counts from 0, but i + 1 is passed as the record number, so the first
            // record is requested as 1.
            for (int i = 0; i < pDoc.m_record.m_lElement; i++)
            {
                if (bReadingPVI == false)
                {
					GetActualDB(pDoc).GetTableData("ElementData", ref elementData, i + 1, 1);
                }

                // Cuts the record into 16-character fields; the last field is shorter when the
                // length is not a multiple of 16. Example: a 40-character record gives fields 0
                // and 1 of 16 characters and field 2 of 8. Entries after the last slice are not
                // cleared here, so they keep what an earlier record left in them.
                int nPos = 0;
                for (int n = 0; n < elementData.Length; n += 16, nPos++)
                    szVesEle[nPos] = elementData.Substring(n, Math.Min(16, elementData.Length - n));
                
                // Removes padding from the first 96 fields so the later Parse calls and Length
                // checks see only the value text; each of these 96 entries must be non-null, or
                // Trim throws.
                for (int n = 0; n < 96; n++)
                    szVesEle[n] = szVesEle[n].Trim();
                
                // The CadWorxElementData record is read only for documents with m_nIplant equal to
                // 1. It is cut into 16-character pieces the same way, but the pieces are not
                // trimmed.
                string elementCwe = null;
                if (pDoc.m_nIplant == 1)
                {
                    if (bReadingPVI == false)
                    {
						GetActualDB(pDoc).GetTableData("CadWorxElementData", ref elementCwe, i + 1, 1);
                    }

                    nPos = 0;
                    // The pieces go into pDoc.m_cCWEData, which ReadElementData later passes by
                    // ref to every element constructor.
                    for (int n = 0; n < elementCwe.Length; n += 16, nPos++)

						pDoc.m_cCWEData[nPos] = elementCwe.Substring(n, Math.Min(16, elementCwe.Length - n));
	            }
                // Runs after the CadWorx pieces are stored, so the element built from this record
                // receives this record's m_cCWEData contents.
                ReadElementData(pDoc, szVesEle);
            }
                        
			//Determine an Vertical rotational orientation.
			if (pDoc.m_elemList.Count > 0)
			{
				// Only the first element in m_elemList decides the vessel's orientation. An empty
				// list leaves m_bVertical at whatever value it already had.
				Element frstelem = pDoc.m_elemList[0];
				// An orientation code of 2 or less counts as vertical; any larger code counts as
				// horizontal.
				if(frstelem.m_nOrientation <= 2)
					pDoc.m_bVertical = true;
				else
					pDoc.m_bVertical = false;
			}

			//Set Document specific Vertical rotation defaults.

			if(pDoc.m_record.m_lKey <= 1235)
			{
				// For keys up to 1235, only horizontal vessels get new defaults (zero direction 2,
				// rotation 1). Vertical vessels keep their existing values.
				if(!pDoc.m_bVertical)
				{
					pDoc.m_nZeroDirection       = 2; //Point 
					pDoc.m_nRotationDirection   = 1; //CCW
				}
			}
			else //Versions 2013 and later, we only need worry about vertical setting for IPlant.
			{
				// For keys above 1235, documents with m_nIplant other than 1 keep their existing
				// settings. For m_nIplant 1, both orientations get rotation 0, and the zero
				// direction is 2 for horizontal and 0 for vertical.
				if(pDoc.m_nIplant ==  1) //Needed because this file can be used on all doc types
				{
					if(!pDoc.m_bVertical)
					{
						pDoc.m_nZeroDirection       = 2; //Point 
						pDoc.m_nRotationDirection   = 0; //CW
					}
					else
					{
						pDoc.m_nZeroDirection       = 0; //Right (+X)
						pDoc.m_nRotationDirection   = 0; //CW
					}
				}
			}
        }

        /// <summary>
        /// Builds one element from a trimmed field array. Field 2 chooses the type, 1 to 8, and any
        /// other value adds nothing. Each branch passes its element through DisplayElement before
        /// adding it to the document.
        /// </summary>
        public void ReadElementData(CInput pDoc, string[] szVesEle)
        {    
            // Every flag starts false or zero, so any option not read below reaches the
            // constructors as off or zero.
            int nType;
            bool bODFlag, bBasering, bLongSeamWeldRad, bCircSeamWeldRad;
            int nGenPressIn, nPrecInsulationThk;
			bCircSeamWeldRad = false;
            bLongSeamWeldRad = false;
            bODFlag = false;
            bBasering = false;
            nGenPressIn = 0;
            nPrecInsulationThk = 0;

			//For version 2012 and prior, guess if a material is for a PWHT element based on Long Mat name. -- WRC107 
			string strLongMatSpec = null;
			// Builds the long material name from fields 41 to 44. For m_fVersion below 4.11 the
			// result is replaced by an empty string just below, so the PWHT and #CSPUN checks
			// later in this method find nothing for such files.
			pDoc.CreateLongMatName(ref strLongMatSpec, szVesEle, 41, 42, 43, 44);

            //DO not read for material names for versions less than 2012.
            if (pDoc.m_record.m_fVersion < 4.11)
                strLongMatSpec = "";

			string strShortMatSpec = null;
            // The short name is built from fields 13, 65 and 66, with -1 passed where the long
            // name passes a fourth field index. Both material objects are built with this short
            // name.
            pDoc.CreateLongMatName(ref strShortMatSpec, szVesEle, 13, 65, 66, -1);

            string substr = null;
            // Field 23 packs two values: the first 8 characters are a cold factor kept as text,
            // and any characters from index 8 on form a second number. A field of 8 characters or
            // fewer has only the first part; an empty field leaves tempMatColdFactor null.
            string tempMatColdFactor = null;
            if (szVesEle[23].Length > 8)
                tempMatColdFactor = szVesEle[23].Substring(0, 8);
            else if (szVesEle[23].Length != 0)
                tempMatColdFactor = szVesEle[23].Substring(0);


			// Example: field 23 "0.850000-20.7" gives the text "0.850000" above and "-20.7" here.
			// The cast truncates that to -20, and the floor below then raises it to 1. A field of
			// 8 characters or fewer gives no substring, so ColdTemp goes from 0 straight to 1.
			int ColdTemp = 0;
            substr = null;
			if (szVesEle[23].Length > 8) substr = szVesEle[23].Substring(8);
			if(substr != null) ColdTemp = (int) float.Parse(substr);
			if(ColdTemp < 1) ColdTemp = 1;

			// Field 22 uses the same 8-character split as field 23. Its first part, for example
			// "350.9", is truncated to HotTemp 350; an empty field leaves HotTemp at 0.
			int HotTemp = 0;
			substr = null;
			if (szVesEle[22].Length > 8) substr = szVesEle[22].Substring(0, 8);
			else if (szVesEle[22].Length != 0) substr = szVesEle[22].Substring(0);
			if(substr != null) HotTemp = (int) float.Parse(substr);			

			// The part of field 22 after index 8 must be integer text, since int.Parse rejects
			// decimals. Negative values are raised to 0.
			int ImperfactionType = 0;
			substr = null;
			if (szVesEle[22].Length > 8) substr = szVesEle[22].Substring(8);
			if(substr != null) ImperfactionType = int.Parse(substr);
			if(ImperfactionType < 0)ImperfactionType = 0;

			// Field 20 is split the same way: its first 8 characters become HotReadOutFactor, kept
			// as a float, and the rest becomes ColdReadOutType. Unlike ImperfactionType,
			// ColdReadOutType has no lower floor.
			float HotReadOutFactor = 0;
			substr = null;
			if (szVesEle[20].Length > 8) substr = szVesEle[20].Substring(0, 8);
			else if (szVesEle[20].Length != 0) substr = szVesEle[20].Substring(0);
			if(substr != null) HotReadOutFactor = float.Parse(substr);
			
			int ColdReadOutType = 0;
			substr = null;
			if (szVesEle[20].Length > 8) substr = szVesEle[20].Substring(8);
			if(substr != null) ColdReadOutType = int.Parse(substr);
			
            // Fields 16 to 19 and 21 are parsed without any empty check, so each must hold number
            // text in the current culture's format or Single.Parse throws.
            CMat material = new CMat(strShortMatSpec, Single.Parse(szVesEle[16]), Single.Parse(szVesEle[17]), Single.Parse(szVesEle[18]), Single.Parse(szVesEle[19]),
				HotReadOutFactor , (float) (Single.Parse(szVesEle[21]))
				, HotTemp, ImperfactionType, tempMatColdFactor, ColdTemp, ColdReadOutType);


            // strMatCold takes up to 10 characters of field 23, while tempMatColdFactor took only
            // 8. Example: "0.8500001234" gives tempMatColdFactor "0.850000" but strMatCold
            // "0.85000012".
            string strMatCold = "";
            if (szVesEle[23].Length > 10)
                strMatCold = szVesEle[23].Substring(0, 10);
            else if (szVesEle[23].Length != 0)
                strMatCold = szVesEle[23].Substring(0);

            // ColdFactor parses the same text as ColdTemp but keeps it as a float with no
            // truncation and no floor. Example: "-20.5" gives ColdFactor -20.5 while ColdTemp is
            // 1.
            Single ColdFactor = (Single)0;
            substr = null;
            if (szVesEle[23].Length > 8) substr = szVesEle[23].Substring(8);
            if (substr != null) ColdFactor = Single.Parse(substr);

            // HotFactor is the float form of the text that gave HotTemp, so "350.9" becomes 350.9
            // here against 350 for HotTemp.
            if (szVesEle[22].Length > 8)
                substr = szVesEle[22].Substring(0, 8);
            else if (szVesEle[22].Length != 0 )
                substr = szVesEle[22].Substring(0);
            Single HotFactor = Single.Parse(substr);


            // The element receives both material objects. DisplayElement shows the name and
            // density of m_mat when the design code is below 2, and of m_bsMat otherwise.
            CBSMat pBSmat = new CBSMat(strShortMatSpec, Single.Parse(szVesEle[16]), Single.Parse(szVesEle[17]), strMatCold,Single.Parse(szVesEle[18]), Single.Parse(szVesEle[19]), HotReadOutFactor, Single.Parse(szVesEle[21]), HotFactor,
                ColdFactor);
            // Field 40 is parsed as an integer, and any non-zero value counts as true: "1" gives
            // true, "0" gives false.
            bODFlag = Convert.ToBoolean(Int32.Parse(szVesEle[40]));
            nType = Int32.Parse(szVesEle[2]);//Element type

#region Set flags and options

            // The sump-head flag is read from field 56 only when m_fVersion is 4.3 or more and the
            // field is non-empty. The parent nozzle name in field 57 is kept only for a sump head,
            // so otherwise strParentNozzle stays null. Only the ellipse, torispherical,
            // hemispherical and body flange branches use these two values.
            bool bSumpHead = false;
            string strParentNozzle = null;
            if (pDoc.m_record.m_fVersion >= 4.3)
            {
                if (szVesEle[56] != null)
                    if (szVesEle[56].Length != 0)
                        bSumpHead = Convert.ToBoolean(Int32.Parse(szVesEle[56]));
                if (bSumpHead)
                {
                    strParentNozzle = szVesEle[57];
                }
            }

            // For m_fVersion 5.0 and above, the whole of field 46 is parsed as one integer, and
            // any non-zero value sets the base-ring flag.
            if (pDoc.m_record.m_fVersion >= 5.0)
            {
                bBasering = Convert.ToBoolean(Int32.Parse(szVesEle[46]));
            }
            
// *** These 4 flags only used for SHELLNODE_PWHT output format, NOT VslCalc or NOZZLE_PWHT! 
 
            //ApplyPwhtHeat
            bCircSeamWeldRad = bLongSeamWeldRad = false;
            // The four values are reset before the version test, so for m_fVersion 5.0 or below
            // they reach the constructors as false and 0.
            nPrecInsulationThk = 0;
            nGenPressIn = 0;
            // The test is strictly greater than 5.0. Above that, field 46 is also read digit by
            // digit at positions 1 to 4, so it must hold at least 5 characters. Example: "01012"
            // parses to 1012, so the base ring is on; position 1 '1' sets the long seam flag
            // (design code below 2), position 2 '0' leaves the circumferential flag off, position
            // 3 gives 1 and position 4 gives 2.
            if (pDoc.m_record.m_fVersion > 5.0)// fVersion ..is a float!
            {
                if (szVesEle[46][2] == '1')
                    bCircSeamWeldRad = true;

                char pPrecInsulationThk = szVesEle[46][3];
                // Subtracting '0' turns a digit character into its value, so '3' gives 3. A
                // character that is not a digit yields some other number, for example a space
                // gives -16.
                nPrecInsulationThk = (pPrecInsulationThk  - '0');
                // Design codes below 2 take the long seam flag from position 1. Other codes leave
                // that flag false and let a PWHT tag in the long material name replace the
                // insulation value taken from position 3.
                if (pDoc.m_nDesignCode < 2)
                {
                    if (szVesEle[46][1] == '1')
                        bLongSeamWeldRad = true;
                }
                else
                {
                    // A null name falls into the empty case; any other name goes through the tag
                    // checks in the default case.
                    switch (strLongMatSpec)
                    {
                        case null:
                            break;
                        default:
                            if (strLongMatSpec != null)
                            {
                                if (strLongMatSpec.Length != 0)
                                {
                                    strLongMatSpec.ToUpper();

                                    // The three checks run in order with no else, so when a name
                                    // holds more than one tag the last match wins: a name with
                                    // both PWHT1 and PWHT3 ends at 2. Matching is by exact
                                    // substring.
                                    if (strLongMatSpec.Contains("PWHT1"))
                                        nPrecInsulationThk = 0;
                                    if (strLongMatSpec.Contains("PWHT2"))
                                        nPrecInsulationThk = 1;
                                    if (strLongMatSpec.Contains("PWHT3"))
                                        nPrecInsulationThk = 2;
                                }
                            }
                            break;
                    }

                }

                // Position 4 of field 46 is converted the same way as position 3 to give the
                // general pressure value.
                char pGenPressIn = szVesEle[46][4];
                nGenPressIn = (pGenPressIn - '0');
            }


            // Both minimum-temperature values stay 0 unless m_lKey is 1205 or more. In that case
            // fields 59 and 60 must hold number text.
            float pCylinderhMinTempOption = (Single)0, pCylinderhMinTempValue = (Single)0;

            if (pDoc.m_record.m_lKey >= 1205)//2012
            {
                pCylinderhMinTempOption = Single.Parse(szVesEle[59]);
                pCylinderhMinTempValue = Single.Parse(szVesEle[60]);
            }

            // Field 47 is parsed for every record, whatever the type, so it must always be
            // numeric.
            float fChangeInThickness = Single.Parse(szVesEle[47]);

#endregion //Set flags and options

            // Shared by the ellipse and torispherical branches. It stays false unless the design
            // code is 3.
            bool bHeadColdSpun = false;
            if (nType == 1) //Cylinder
            {
                // Every branch passes the same leading arguments: fields 0, 1 and 3 as integers,
                // then field 5 before field 4, then fields 6, 7, 12, 14, 15 and 8 to 11 as floats.
                // Every branch also passes the shared m_cCWEData array by ref.
                CCylinder pCylinder = new CCylinder(nType,
                      Int32.Parse(szVesEle[0]),
                      Int32.Parse(szVesEle[1]),
                      Int32.Parse(szVesEle[3]),
                      Single.Parse(szVesEle[5]),
                      Single.Parse(szVesEle[4]),
                      Single.Parse(szVesEle[6]),
                      Single.Parse(szVesEle[7]), 
                      Single.Parse(szVesEle[12]),
                      Single.Parse(szVesEle[14]),
                      Single.Parse(szVesEle[15]), 
                      Single.Parse(szVesEle[8]),
                      Single.Parse(szVesEle[9]),
                      Single.Parse(szVesEle[10]),
                      Single.Parse(szVesEle[11]),
                      material, pBSmat, bODFlag, strLongMatSpec, bBasering,
                      bLongSeamWeldRad, bCircSeamWeldRad, nPrecInsulationThk,
                      nGenPressIn, pCylinderhMinTempOption,
                      pCylinderhMinTempValue, ref pDoc.m_cCWEData,
                      fChangeInThickness);

                // DisplayElement runs before the element joins the list, so its property entries
                // are already filled by the time other code can reach it through the list.
                DisplayElement(pCylinder, pDoc);
                pDoc.GetElementList().Add(pCylinder);
            }
            else if (nType == 2) //Ellipse
            {

                // Under design code 3 a head counts as cold spun when field 27 is non-zero, or
                // when the long material name contains "#CSPUN". Either source alone is enough,
                // and nothing here sets the flag back to false.
                if (pDoc.m_nDesignCode == 3)
                {
                    if (szVesEle[27] != null)
                        if (szVesEle[27].Length != 0)
                            bHeadColdSpun = Convert.ToBoolean(Int32.Parse(szVesEle[27]));
                    switch (strLongMatSpec)
                    {
                        case null:
                            break;
                        default:
                            if (strLongMatSpec != null)
                            {
                                if (strLongMatSpec.Length != 0)
                                {
                                    strLongMatSpec.ToUpper();
                                    if (
                                          strLongMatSpec.Contains("#CSPUN"))
                                             bHeadColdSpun = true;
                                }
                            }
                            break;
                    }
                }

                // Beyond the shared arguments, the ellipse takes fields 24 and 25.
                CEllipse pHead = new CEllipse(
                    nType,
                    Int32.Parse(szVesEle[0]),
                    Int32.Parse(szVesEle[1]),
                    Int32.Parse(szVesEle[3]),
                    Single.Parse(szVesEle[5]),
                    Single.Parse(szVesEle[4]),
                    Single.Parse(szVesEle[6]),
                    Single.Parse(szVesEle[7]),
                    Single.Parse(szVesEle[12]),
                    Single.Parse(szVesEle[14]),
                    Single.Parse(szVesEle[15]),
                    Single.Parse(szVesEle[8]),
                    Single.Parse(szVesEle[9]),
                    Single.Parse(szVesEle[10]),
                    Single.Parse(szVesEle[11]), material, pBSmat,
                    bODFlag, strLongMatSpec, bBasering, bLongSeamWeldRad,
                    bCircSeamWeldRad, nPrecInsulationThk, nGenPressIn,
                    pCylinderhMinTempOption, pCylinderhMinTempValue, ref pDoc.m_cCWEData,
					fChangeInThickness, Single.Parse(szVesEle[24]),
                    Single.Parse(szVesEle[25]));
                // These three are set after construction but before DisplayElement, because
                // DisplayEllipseData reads m_bSumpHead, m_strParentNozzle and m_bHeadColdSpun from
                // the element.
                pHead.m_strParentNozzle = strParentNozzle;
                pHead.m_bSumpHead = bSumpHead;
                pHead.m_bHeadColdSpun = bHeadColdSpun;

                DisplayElement(pHead, pDoc);
                pDoc.GetElementList().Add(pHead);
            }
            else if (nType == 3) //Torispherical
            {

                // This branch checks only the length of field 27, not whether it is null, before
                // parsing it.
                if (pDoc.m_nDesignCode == 3)
                {
                    if (szVesEle[27].Length > 0)
                        bHeadColdSpun = Convert.ToBoolean(Int32.Parse(szVesEle[27]));
                    switch (strLongMatSpec)
                    {
                        case null:
                            break;
                        default:
                            if (strLongMatSpec != null)
                            {
                                if (strLongMatSpec.Length != 0)
                                {
                                    strLongMatSpec.ToUpper();
                                    if (
                                          strLongMatSpec.Contains("#CSPUN"))
                                            bHeadColdSpun = true;
                                }
                            }
                            break;
                    }
                }

                // The torispherical head takes fields 25 and 26. Field 25 is also the ellipse's
                // last argument, but here it comes first.
                CToriSphere pHead = new CToriSphere(nType,
                     Int32.Parse(szVesEle[0]),
                     Int32.Parse(szVesEle[1]),
                     Int32.Parse(szVesEle[3]),
                     Single.Parse(szVesEle[5]),
                     Single.Parse(szVesEle[4]),
                     Single.Parse(szVesEle[6]),
                     Single.Parse(szVesEle[7]),
                     Single.Parse(szVesEle[12]),
                     Single.Parse(szVesEle[14]),
                     Single.Parse(szVesEle[15]),
                     Single.Parse(szVesEle[8]),
                     Single.Parse(szVesEle[9]),
                     Single.Parse(szVesEle[10]),
                     Single.Parse(szVesEle[11]), material, pBSmat, bODFlag,
                     strLongMatSpec, bBasering, bLongSeamWeldRad, bCircSeamWeldRad,
                     nPrecInsulationThk, nGenPressIn,
                     pCylinderhMinTempOption, pCylinderhMinTempValue,
                    ref pDoc.m_cCWEData, fChangeInThickness,
                    Single.Parse(szVesEle[25]), Single.Parse(szVesEle[26]));
                // Set on the object directly. DisplayElement adds only the length entry for type
                // 3, so none of these three values appears among the properties.
                pHead.m_strParentNozzle = strParentNozzle;
                pHead.m_bSumpHead = bSumpHead;
                pHead.m_bHeadColdSpun = bHeadColdSpun;

                DisplayElement(pHead, pDoc);
                pDoc.GetElementList().Add(pHead);
            }
            else if (nType == 4) //Hemispherical
            {
                // The hemispherical head takes no fields beyond the shared arguments.
                CSphere pSphere = new CSphere(nType,
                     Int32.Parse(szVesEle[0]),
                     Int32.Parse(szVesEle[1]),
                     Int32.Parse(szVesEle[3]),
                     Single.Parse(szVesEle[5]),
                     Single.Parse(szVesEle[4]),
                     Single.Parse(szVesEle[6]),
                     Single.Parse(szVesEle[7]),
                     Single.Parse(szVesEle[12]),
                     Single.Parse(szVesEle[14]),
                     Single.Parse(szVesEle[15]),
                     Single.Parse(szVesEle[8]),
                     Single.Parse(szVesEle[9]),
                     Single.Parse(szVesEle[10]),
                     Single.Parse(szVesEle[11]),
                     material, pBSmat, bODFlag, strLongMatSpec, bBasering,
                     bLongSeamWeldRad, bCircSeamWeldRad, nPrecInsulationThk,
                     nGenPressIn, pCylinderhMinTempOption,
                      pCylinderhMinTempValue, ref pDoc.m_cCWEData, fChangeInThickness);
                // Set before DisplayElement, because DisplaySphereData reads both values.
                pSphere.m_strParentNozzle = strParentNozzle;
                pSphere.m_bSumpHead = bSumpHead;

                DisplayElement(pSphere, pDoc);
                pDoc.GetElementList().Add(pSphere);
            }
            else if (nType == 5) //Cone
            {
                // For m_fVersion below 5.11, the first character of field 58 is rewritten from the
                // first character of field 39: '1' when that is 'Y', otherwise '0'. Example: field
                // 58 "00" and field 39 "Y" give "10", which cConComp below parses as 10. Both
                // fields must be non-empty for this step.
                if (pDoc.m_record.m_fVersion < 5.11f)
                {
                    StringBuilder conComp = new StringBuilder(szVesEle[58]);
                    if (szVesEle[39][0] == 'Y')
                        conComp[0] = '1';
                    else
                        conComp[0] = '0';
                    szVesEle[58] = conComp.ToString();
                }

                // Each optional cone field that is null or empty leaves its value at 0 or '\0'.
                // For the four character flags, only the first character of the field is used.
                float fFromEndLargeKnuckleRadius = 0F, fFromEndSmallKnuckleRadius = 0F, fJuncAngle = 0F;//added 4.1 ver.
                char fExp = '\0', fToviconical = '\0', fLOS = '\0', fIsShell = '\0';
                int cConComp = 0;
                if (szVesEle[27] != null)
                    if (szVesEle[27].Length != 0)
                        fFromEndLargeKnuckleRadius = Single.Parse(szVesEle[27]);
                if (szVesEle[28] != null)
                    if (szVesEle[28].Length != 0)
                        fFromEndSmallKnuckleRadius = Single.Parse(szVesEle[28]);
                if (szVesEle[29] != null)
                    if (szVesEle[29].Length != 0)
                        fJuncAngle = Single.Parse(szVesEle[29]);
                if (szVesEle[36] != null)
                    if (szVesEle[36].Length != 0)
                        fExp = szVesEle[36][0];
                if (szVesEle[37] != null)
                    if (szVesEle[37].Length != 0)
                        fToviconical = szVesEle[37][0];
                if (szVesEle[38] != null)
                    if (szVesEle[38].Length != 0)
                        fLOS = szVesEle[38][0];
                if (szVesEle[39] != null)
                    if (szVesEle[39].Length != 0)
                        fIsShell = szVesEle[39][0];

                if (szVesEle[58] != null)
                    if (szVesEle[58].Length != 0)
                        cConComp = Int32.Parse(szVesEle[58]);

                // The cone takes the two knuckle radii, the junction angle, the four flag
                // characters and cConComp beyond the shared arguments.
                CCone pCone = new CCone(nType,
                     Int32.Parse(szVesEle[0]),
                     Int32.Parse(szVesEle[1]),
                     Int32.Parse(szVesEle[3]),
                     Single.Parse(szVesEle[5]),
                     Single.Parse(szVesEle[4]),
                     Single.Parse(szVesEle[6]),
                     Single.Parse(szVesEle[7]),
                     Single.Parse(szVesEle[12]),
                     Single.Parse(szVesEle[14]),
                     Single.Parse(szVesEle[15]),
                     Single.Parse(szVesEle[8]),
                     Single.Parse(szVesEle[9]),
                     Single.Parse(szVesEle[10]),
                     Single.Parse(szVesEle[11]),
                     material, pBSmat, bODFlag, strLongMatSpec, bBasering,
                     bLongSeamWeldRad, bCircSeamWeldRad, nPrecInsulationThk,
                     nGenPressIn, pCylinderhMinTempOption,
                      pCylinderhMinTempValue, ref pDoc.m_cCWEData, fChangeInThickness,
                fFromEndLargeKnuckleRadius, fFromEndSmallKnuckleRadius,
                fJuncAngle, fExp, fToviconical, fLOS, fIsShell, cConComp);
                // A toricone part is attached only when field 36 starts with 'Y'. Its values come
                // from fields 30 to 35, with field 34 read as an integer. Field 36 must be
                // non-empty at this point, even though the optional read above tolerated an empty
                // one.
                if (szVesEle[36][0] == 'Y') //either Yorn
                    pCone.m_pToricone = new CToricone(Single.Parse(szVesEle[30]),
                        Single.Parse(szVesEle[31]),
                        Single.Parse(szVesEle[32]),
                        Single.Parse(szVesEle[33]),
                        Int32.Parse(szVesEle[34]),
                        Single.Parse(szVesEle[35]));
                // The toricone part is attached before DisplayElement runs.
                DisplayElement(pCone, pDoc);
                pDoc.GetElementList().Add(pCone);
            }
            else if (nType == 6) //Flat
            {
                // Each optional flat-head field that is null or empty stays 0 or false. Field 36
                // here is read as an integer flag, not as the first character used by the cone.
                float fnonCircularSmallDiameter = 0F;
                int  pFReinSketch = 0;
                bool bFlatBasering = false;
                float fAttachFactor = 0F, fL3 = 0F, fL5 = 0F, fP = 0F, fMaxWeldThickness = 0F, fWeldRad = 0F, fGenPressIn = 0F;
                bool IsLargerOpening = false;
                if (szVesEle[35] != null)
                    if(szVesEle[35].Length != 0)
                        fnonCircularSmallDiameter = Single.Parse(szVesEle[35]);
                if (szVesEle[34] != null)
                    if(szVesEle[34].Length != 0)          
                        fMaxWeldThickness = Single.Parse(szVesEle[34]); //note
                if (szVesEle[36] != null)
                    if (szVesEle[36].Length != 0)
                        IsLargerOpening = Convert.ToBoolean(Int32.Parse(szVesEle[36]));
                if (szVesEle[67] != null)
                    if (szVesEle[67].Length != 0)
                        bFlatBasering = Convert.ToBoolean(Int32.Parse(szVesEle[67])); //was hardcoded false ... now read in...
                // Fields 68, 69 and 70 fill fL5, fL3 and fP, but the constructor receives them in
                // the order fL5, fP, fL3.
                if (szVesEle[68] != null)
                    if (szVesEle[68].Length != 0)
                        fL5 = Single.Parse(szVesEle[68]);
                if (szVesEle[70] != null)
                    if (szVesEle[70].Length != 0)
                        fP = Single.Parse(szVesEle[70]);
                if (szVesEle[69] != null)
                    if (szVesEle[69].Length != 0)
                        fL3 = Single.Parse(szVesEle[69]);
                if (szVesEle[71] != null)
                    if (szVesEle[71].Length != 0)
                        fWeldRad = Single.Parse(szVesEle[71]);
                if (szVesEle[72] != null)
                    if (szVesEle[72].Length != 0)
                        fAttachFactor = Single.Parse(szVesEle[72]);
                if (szVesEle[73] != null)
                    if (szVesEle[73].Length != 0)
                        pFReinSketch = Int32.Parse(szVesEle[73]);
                if (szVesEle[74] != null)
                    if (szVesEle[74].Length != 0)
                        fGenPressIn = Single.Parse(szVesEle[74]);

                // The flat head takes the opening, weld, base-ring, distance and sketch values
                // read above, beyond the shared arguments.
                CWeldFlat pFlat = new CWeldFlat(nType,
                      Int32.Parse(szVesEle[0]),
                      Int32.Parse(szVesEle[1]),
                      Int32.Parse(szVesEle[3]),
                      Single.Parse(szVesEle[5]),
                      Single.Parse(szVesEle[4]),
                      Single.Parse(szVesEle[6]),
                      Single.Parse(szVesEle[7]),
                      Single.Parse(szVesEle[12]),
                      Single.Parse(szVesEle[14]),
                      Single.Parse(szVesEle[15]),
                      Single.Parse(szVesEle[8]),
                      Single.Parse(szVesEle[9]),
                      Single.Parse(szVesEle[10]),
                      Single.Parse(szVesEle[11]), material, pBSmat, bODFlag,
                      strLongMatSpec, bBasering, bLongSeamWeldRad, bCircSeamWeldRad,
                      nPrecInsulationThk, nGenPressIn,
                      pCylinderhMinTempOption, pCylinderhMinTempValue,
                      ref pDoc.m_cCWEData, fChangeInThickness,
                      fnonCircularSmallDiameter, fMaxWeldThickness,
                IsLargerOpening, bFlatBasering, fL5, fP, fL3,
                fWeldRad, fAttachFactor, pFReinSketch,  fGenPressIn);
                // Replaces the distance with the finished thickness divided by 12: a thickness of
                // 1.5 gives 0.125. DisplayElement later shows this value under the flat head
                // thickness label, scaled by the length factor.
                pFlat.m_fDistance = pFlat.m_fFinishedThkness / 12.0f;

                // Unlike the guarded read above, this parses field 36 with no empty check. The
                // value 1 attaches a large opening built from fields 27, 29, 30, 32, 31, 28 and
                // 33, in that order.
                if (int.Parse(szVesEle[36]) == 1)
                    pFlat.m_pLargeOpening = new CLargeOpening(Single.Parse(szVesEle[27]),
                        Single.Parse(szVesEle[29]), Single.Parse(szVesEle[30]),
                        Single.Parse(szVesEle[32]), Single.Parse(szVesEle[31]),
                        Single.Parse(szVesEle[28]), Single.Parse(szVesEle[33]));

                DisplayElement(pFlat, pDoc);
                pDoc.GetElementList().Add(pFlat);
            }
            else if (nType == 7) //Body flange
            {
                // Each optional body flange field that is null or empty stays 0 or false. Field 68
                // gives the seat reference diameter, 69 the temperature and 70 the pressure, and
                // the constructor receives the pressure before the temperature.
                float fEMod = 0F, fSeatRefDiam = 0F, fPress = 0F, fTempF = 0F, fWeldRad = 0F, fGenPressIn = 0F;
                int pFReinSketch = 0;
                bool bFlangeBasering = false;

                if (szVesEle[29] != null)
                    if (szVesEle[29].Length != 0)
                        fEMod = Single.Parse(szVesEle[29]);           
                if (szVesEle[32] != null)
                    if (szVesEle[32].Length != 0)
                        pFReinSketch = Int32.Parse(szVesEle[32]);
                if (szVesEle[67] != null)
                    if (szVesEle[67].Length != 0)
                        bFlangeBasering = Convert.ToBoolean(Int32.Parse(szVesEle[67]));
                if (szVesEle[68] != null)
                    if (szVesEle[68].Length != 0)
                        fSeatRefDiam = Single.Parse(szVesEle[68]);
                if (szVesEle[70] != null)
                    if (szVesEle[70].Length != 0)
                        fPress = Single.Parse(szVesEle[70]);
                if (szVesEle[69] != null)
                    if (szVesEle[69].Length != 0)
                        fTempF = Single.Parse(szVesEle[69]);
                if (szVesEle[71] != null)
                    if (szVesEle[71].Length != 0)
                        fWeldRad = Single.Parse(szVesEle[71]);
                if (szVesEle[72] != null)
                    if (szVesEle[72].Length != 0)
                        fGenPressIn = Single.Parse(szVesEle[72]);

                // Field 28 must be non-empty because its first character is passed directly.
                // Fields 30 and 31 are passed as raw text.
                CBodyFlange pflange = new CBodyFlange(nType,
                         Int32.Parse(szVesEle[0]),
                         Int32.Parse(szVesEle[1]),
                         Int32.Parse(szVesEle[3]),
                         Single.Parse(szVesEle[5]),
                         Single.Parse(szVesEle[4]),
                         Single.Parse(szVesEle[6]),
                         Single.Parse(szVesEle[7]),
                         Single.Parse(szVesEle[12]),
                         Single.Parse(szVesEle[14]),
                         Single.Parse(szVesEle[15]),
                         Single.Parse(szVesEle[8]),
                         Single.Parse(szVesEle[9]),
                         Single.Parse(szVesEle[10]),
                         Single.Parse(szVesEle[11]),
                          material, pBSmat, bODFlag, strLongMatSpec, bBasering,
                         bLongSeamWeldRad, bCircSeamWeldRad, nPrecInsulationThk,
                         nGenPressIn, pCylinderhMinTempOption,
                         pCylinderhMinTempValue, ref pDoc.m_cCWEData, fChangeInThickness,
                        szVesEle[28][0], //bIntegralFlange
                        fEMod, szVesEle[30], szVesEle[31],
                        pFReinSketch, bFlangeBasering, fSeatRefDiam, fPress, fTempF,
                         fWeldRad, fGenPressIn);
                // Set before DisplayElement, because DisplayBodyFlangeData reads both values.
                pflange.m_strParentNozzle = strParentNozzle;
                pflange.m_bSumpHead = bSumpHead;

                DisplayElement(pflange, pDoc);
                pDoc.GetElementList().Add(pflange);
            }
            else if (nType == 8) //Skirt
            {
                // The skirt takes field 28 as a float and the first character of field 27, so
                // field 27 must be non-empty. Field 56, which other types read as the sump-head
                // flag, is parsed here with no empty check and passed as the skirt's last flag.
                CSkirt pSkirt = new CSkirt(nType,
                      Int32.Parse(szVesEle[0]),
                      Int32.Parse(szVesEle[1]),
                      Int32.Parse(szVesEle[3]),
                      Single.Parse(szVesEle[5]),
                      Single.Parse(szVesEle[4]),
                      Single.Parse(szVesEle[6]),
                      Single.Parse(szVesEle[7]),
                      Single.Parse(szVesEle[12]),
                      Single.Parse(szVesEle[14]),
                      Single.Parse(szVesEle[15]),
                      Single.Parse(szVesEle[8]),
                      Single.Parse(szVesEle[9]),
                      Single.Parse(szVesEle[10]),
                      Single.Parse(szVesEle[11]),
                     material, pBSmat, bODFlag, strLongMatSpec, bBasering,
                     bLongSeamWeldRad, bCircSeamWeldRad, nPrecInsulationThk,
                     nGenPressIn, pCylinderhMinTempOption,
                     pCylinderhMinTempValue, ref pDoc.m_cCWEData, fChangeInThickness,
                Single.Parse(szVesEle[28]), szVesEle[27][0], Convert.ToBoolean(Int32.Parse(szVesEle[56])));

                DisplayElement(pSkirt, pDoc);
                pDoc.GetElementList().Add(pSkirt);
            }
        }

        /// <summary>
        /// Writes display entries into the dictionary returned by the element's GetProperties,
        /// converting stored values with the document's unit factors and labels. Dictionary.Add
        /// throws when a key already exists, so every label written for one element must be
        /// distinct. The type-specific methods it calls fetch the dictionary again themselves.
        /// </summary>
        public void DisplayElement(Element pElement, CInput pDoc)
        {
			Dictionary<string, string> props = pElement.GetProperties();

			props.Add(Properties.Resources.ElementDescription, pElement.m_strDesc);
			// Concatenating with "" turns a number into its string form in the current culture.
			props.Add(Properties.Resources.FromNode, "" + pElement.m_nFromNode);
			props.Add(Properties.Resources.ToNode, "" + pElement.m_nToNode);
			props.Add(Properties.Resources.ElementType, Global.GetElementTypeString(pElement.m_nType));

            if (pElement.m_bOD)
				props.Add(Properties.Resources.DiameterBasis, ("OD"));
            else
				props.Add(Properties.Resources.DiameterBasis, ("ID"));

			props.Add(Properties.Resources.WindDiameterMultiplier, "" + pElement.m_fWindLoadDiameter);

            // Each scaled entry multiplies the stored value by a factor from pDoc.m_unit and
            // appends the matching label from pDoc.m_unitLabel to the key. Example: an inside
            // diameter of 48 with a diameter factor of 2 is stored as "96" under the label, a
            // comma, and the diameter unit label.
            string diameter = "" + (pElement.m_fInsideDiameter * pDoc.m_unit.m_fDiameter);
            string diameterName = Properties.Resources.InsideDiameter + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(diameterName, (string)diameter ?? "");

            string thk = "" + (pElement.m_fFinishedThkness * pDoc.m_unit.m_fThkness);
            string thkName = Properties.Resources.FinishedThickness + ", " + pDoc.m_unitLabel.m_strThkness;
			props.Add(thkName, (string)thk ?? "");

            string nominal = "" + (pElement.m_fNominalThkness * pDoc.m_unit.m_fThkness);
            string nominalName = Properties.Resources.NominalThickness + ", " + pDoc.m_unitLabel.m_strNominal;
			props.Add(nominalName, (string)nominal ?? "");

            string pressure = "" + (pElement.m_fInternalPressure * pDoc.m_unit.m_fPressure);
            string pressureName = Properties.Resources.InternalPressure + ", " + pDoc.m_unitLabel.m_strPressure;
			props.Add(pressureName, (string)pressure ?? "");

			// Temperatures take a factor and an offset, so they convert as value × factor +
			// offset. Example: 100 with factor 2 and offset -200 gives 0. Results within ±0.0001
			// of zero are set to exactly 0, so small float residues print as "0" instead of a form
			// like "1E-05".
			float fInTemp = pElement.m_fTempForInPressure * pDoc.m_unit.m_fTemperature + pDoc.m_unit.m_fOffset;
			if (fInTemp > -0.0001f && fInTemp < 0.0001f)
				fInTemp = 0f;

			float fExTemp = pElement.m_fTempForExPressure * pDoc.m_unit.m_fTemperature + pDoc.m_unit.m_fOffset;
			if (fExTemp > -0.0001f && fExTemp < 0.0001f)
				fExTemp = 0f;

			string inTemperature = "" + fInTemp;
            string inTemperatureName = Properties.Resources.TempForInternalPressure + ", " + pDoc.m_unitLabel.m_strTemperature;
			props.Add(inTemperatureName, (string)inTemperature ?? "");

            string externalPressure = "" + (pElement.m_fExternalPressure * pDoc.m_unit.m_fPressure);
            string externalPressureName = Properties.Resources.ExternalPressure + ", " + pDoc.m_unitLabel.m_strPressure;
			props.Add(externalPressureName, (string)externalPressure ?? "");

            string exTemp = "" + fExTemp;
            string exTempName = Properties.Resources.TempforExternalPressure + ", " + pDoc.m_unitLabel.m_strTemperature;
			props.Add(exTempName, (string)exTemp ?? "");
			
			string ca = "" + (pElement.m_fCorrosionAllowance * pDoc.m_unit.m_fThkness);
            string caName = Properties.Resources.InternalCorrossionAllowance + ", " + pDoc.m_unitLabel.m_strThkness;
			props.Add(caName, (string)ca ?? "");

            string eca = "" + (pElement.m_fExternalCA * pDoc.m_unit.m_fThkness);
            string ecaName = Properties.Resources.ExternalCorrossionAllowance + ", " + pDoc.m_unitLabel.m_strThkness;
			props.Add(ecaName, (string)eca ?? "");

            // Seam efficiencies above 1 are shown as 1, so 1.2 displays as "1"; values of 1 or
            // below are shown unchanged. The stored field is not modified.
            float longSeamEff = Math.Min(pElement.m_fLongSeamEfficiency, 1f);
			props.Add(Properties.Resources.LongitudinalSeamEfficiency, "" + longSeamEff);
			
			float circSeamEff = Math.Min(pElement.m_fCircSeamEfficiency, 1f);
			props.Add(Properties.Resources.CircumferentialSeamEfficiency, "" + circSeamEff);

            // The same choice of material by design code as in ReadElementData: m_mat below 2,
            // m_bsMat otherwise.
            if (pDoc.m_nDesignCode < 2)
            {
				props.Add(Properties.Resources.MaterialName, (string)pElement.m_mat.m_strName ?? "");
				props.Add(Properties.Resources.MaterialDensity, "" + pElement.m_mat.m_fDensity);
            }
            else
            {
				props.Add(Properties.Resources.MaterialName, (string)pElement.m_bsMat.m_strName ?? "");
				props.Add(Properties.Resources.MaterialDensity, "" + pElement.m_bsMat.m_fDensity);
            }
            string lengthName = "";
            // The length entry shows the absolute value, so a stored distance of -3 with a length
            // factor of 1 shows as "3".
            string length = Math.Abs(pElement.m_fDistance * pDoc.m_unit.m_fLength).ToString();

            // Each type adds the length under its own label. Types 2, 4, 5, 6, 7 and 8 then add
            // type-specific entries; type 3 adds only the length. A type outside 1 to 8 adds no
            // length entry.
            switch (pElement.type())
            {
                case 1: //Cylinder
                    lengthName = Properties.Resources.CylinderLength + ", " + pDoc.m_unitLabel.m_strLength;
					props.Add(lengthName, length ?? "");
                    break;
                case 2: //Ellipse
                    lengthName = Properties.Resources.StraightFlangeLength + ", " + pDoc.m_unitLabel.m_strLength;
					props.Add(lengthName, length ?? "");
                    DisplayEllipseData(pElement, pDoc);
                    break;
                case 3: //Torispherical
                    lengthName = Properties.Resources.StraightFlangeLength + ", " + pDoc.m_unitLabel.m_strLength;
					props.Add(lengthName, length ?? "");
                    break;
                case 4: //Hemispherical
                    lengthName = Properties.Resources.StraightFlangeLength + ", " + pDoc.m_unitLabel.m_strLength;
					props.Add(lengthName, length ?? "");
                    DisplaySphereData(pElement, pDoc);
                    break;
                case 5: //Cone
                    // A cone whose shell flag is 'N' uses the straight flange label and adds its
                    // end diameter under the to-end inside diameter label. Any other value uses
                    // the cone length label and adds the same m_fToEndDiameter under the from-end
                    // diameter label. In both cases the diameter is shown as an absolute value.
                    if (((CCone)pElement).m_chIsShell == 'N')
                    {
                        lengthName = Properties.Resources.StraightFlangeLength + ", " + pDoc.m_unitLabel.m_strLength;
						props.Add(lengthName, length ?? "");

                        string toEndDiameter = Math.Abs(((CCone)pElement).m_fToEndDiameter *
                            pDoc.m_unit.m_fDiameter).ToString();
                        string toEndDiameterName = Properties.Resources.ToEndInsideDiameter + ", " +
							pDoc.m_unitLabel.m_strDiameter;
						props.Add(toEndDiameterName, (string)toEndDiameter ?? "");
                    }
                    else
                    {
                        lengthName = Properties.Resources.ConeLength + ", " + pDoc.m_unitLabel.m_strLength;
						props.Add(lengthName, length ?? "");
                        string toEndDiameter = Math.Abs(((CCone)pElement).m_fToEndDiameter * pDoc.m_unit.m_fDiameter).ToString();
                        string toEndDiameterName = Properties.Resources.FromEndDiameter + ", " + pDoc.m_unitLabel.m_strDiameter;
						props.Add(toEndDiameterName, (string)toEndDiameter ?? "");
                    }
                    DisplayConeData(pElement, pDoc);
                    break;
                case 6: //Flat
                    lengthName = Properties.Resources.FlatHeadThickness + ", " + pDoc.m_unitLabel.m_strLength;
					props.Add(lengthName, length ?? "");
                    DisplayWeldFlatData(pElement, pDoc);
                    break;
                case 7: //Body flange
                    lengthName = Properties.Resources.OverallFlangeLength + ", " + pDoc.m_unitLabel.m_strLength;
					props.Add(lengthName, length ?? "");
                    DisplayBodyFlangeData(pElement, pDoc);
                    break;
                case 8: //Skirt
                    lengthName = Properties.Resources.SkirtLength + ", " + pDoc.m_unitLabel.m_strLength;
					props.Add(lengthName, length ?? "");
                    DisplaySkirtData(pElement, pDoc);
                    break;
            }
        }

        /// <summary>
        /// The cast requires a CEllipse; DisplayElement calls this only for type 2. The head factor
        /// is shown as stored, while the inside depth is scaled by the diameter factor.
        /// </summary>
        public void DisplayEllipseData(Element pElement, CInput pDoc)
        {
            CEllipse pProperty = (CEllipse)pElement;
            Dictionary<string, string> props = pElement.GetProperties();

            string faString = "" + pProperty.m_fHeadFactor;
            string faName = Properties.Resources.HeadFactor;
			props.Add(faName, (string)faString ?? "");

            string insideDepth = "" + (pProperty.m_fInsideDepth * pDoc.m_unit.m_fDiameter);
            string insideDepthName = Properties.Resources.InsideHeadDepth + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(insideDepthName, (string)insideDepth ?? "");

            string isSump = "False";
            if (pProperty.m_bSumpHead)
                isSump = "True";
            else
                isSump = "False";

            string isSumpName = Properties.Resources.SumpHead;
			props.Add(isSumpName, (string)isSump ?? "");

            // m_strParentNozzle is null unless the element is a sump head, so the ?? below stores
            // an empty string in that case.
            string psString = pProperty.m_strParentNozzle;
            string psName = Properties.Resources.ParentNozzle;
			props.Add(psName, (string)psString ?? "");

            string chString = "False";
            if (pProperty.m_bHeadColdSpun)
                chString = "True";
            else
                chString = "False";

            string ckString = Properties.Resources.EN13445ColdSpunHeads;
			if (Global.g_nDesignCode < 2)
			{
				chString = "False"; //not applicable
			}
			else
			{
                if (10F * pElement.m_bsMat.m_fFactor == 11) 
				{
				    chString = "False";
				}
				else
				{
					chString = "False";
				}
			}
			
			props.Add(ckString, (string)chString ?? "");
        }

        /// <summary>
        /// The cast requires a CSphere. This adds only the sump-head and parent nozzle entries; a
        /// missing parent nozzle is stored as an empty string.
        /// </summary>
        public void DisplaySphereData(Element pElement, CInput pDoc)
        {
            CSphere pProperty = (CSphere)pElement;
            Dictionary<string, string> props = pElement.GetProperties();

            string isSump = "False";
            if (pProperty.m_bSumpHead)
                isSump = "True";
            else
                isSump = "False";

            string isSumpName = Properties.Resources.SumpHead;
			props.Add(isSumpName, (string)isSump ?? "");

            string psString = pProperty.m_strParentNozzle;
            string psName = Properties.Resources.ParentNozzle;
			props.Add(psName, (string)psString ?? "");;
        }

        /// <summary>
        /// The cast requires a CCone. It runs after DisplayElement has added one of the two end
        /// diameter entries.
        /// </summary>
        public void DisplayConeData(Element pElement, CInput pDoc)
        {
            CCone pProperty = (CCone)pElement;
            Dictionary<string, string> props = pElement.GetProperties();

            string toEndDString = "" + (pProperty.m_fToEndDiameter * pDoc.m_unit.m_fDiameter);
            string toEndDName = Properties.Resources.ToEndInsideDiameter + ", " + pDoc.m_unitLabel.m_strDiameter;

            // The check prevents a duplicate key. A cone with shell flag 'N' already has this
            // entry, so it is skipped. Any other cone has its end diameter under the from-end
            // label, so this adds a second entry with the same value, scaled but without the
            // absolute value.
            if (!props.ContainsKey(toEndDName))
				props.Add(toEndDName, (string)toEndDString ?? "");

            // The half apex angle is shown as stored, with no unit factor.
            string haaString = "" + pProperty.m_fHalfApexAngle;
            string haaName = Properties.Resources.HalfApexAngle;
			props.Add(haaName, (string)haaString ?? "");

            string losString = "";
            // Codes 0 to 3 map to the four support texts. Any other code stores an empty string.
            switch (pProperty.m_nLineofSupport)
            {
                case 0:
                    losString = "Not a Line of Support";
                    break;
                case 1:
                    losString = "Both Ends a Line of Support";
                    break;
                case 2:
                    losString = "Small End a Line of Support";
                    break;
                case 3:
                    losString = "Large End a Line of Support";
                    break;
            }

            string losName = Properties.Resources.LineOfSupportOptions;
			props.Add(losName, (string)losString ?? "");
;
            // Only an uppercase 'Y' maps to True. A '\0' left by an empty input field, or a
            // lowercase 'y', shows as False.
            string contoriString = "" + pProperty.m_chIsToriconical;
            if (contoriString.CompareTo("Y") == 0)
                contoriString = "True";
            else
                contoriString = "False";

            string contoriName = Properties.Resources.HasFlareOrKunckle;
			props.Add(contoriName, (string)contoriString ?? "");;


            string concString = "" + pProperty.m_chIsConcentric;
            if (concString.CompareTo("Y") == 0)
                concString = "True";
            else
                concString = "False";
            string concName = Properties.Resources.IsConcentric;
			props.Add(concName, (string)concString ?? "");;

            string shellString = "" + pProperty.m_chIsShell;
            if (shellString.CompareTo("Y") == 0)
                shellString = "True";
            else
                shellString = "False";
            string shellName = Properties.Resources.ShellSection;
			props.Add(shellName, (string)shellString ?? "");;
        }

        /// <summary>
        /// The cast requires a CWeldFlat. The attachment factor is shown unscaled; every diameter,
        /// distance and pitch is scaled by the diameter factor, and the weld thickness by the
        /// thickness factor.
        /// </summary>
        public void DisplayWeldFlatData(Element pElement, CInput pDoc)
        {
            CWeldFlat pProperty = (CWeldFlat)pElement;
			Dictionary<string, string> props = pElement.GetProperties();

            string afString = "" + pProperty.m_fAttachFactor;
            string afName = Properties.Resources.AttachmentFactor;
			props.Add(afName, (string)afString ?? "");

            string sdString = "" + (pProperty.m_fSmallDiameter * pDoc.m_unit.m_fDiameter);
            string sdName = Properties.Resources.NonCircularSmallDiameter + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(sdName, (string)sdString ?? "");

            string mwtString = "" + (pProperty.m_fMaxWeldThickness * pDoc.m_unit.m_fThkness);
            string mwtName = Properties.Resources.MaximumWeldThickness + ", " + pDoc.m_unitLabel.m_strThkness;
			props.Add(mwtName, (string)mwtString ?? "");

            string lopString = "False";
            if (pProperty.m_bLargeOpening)
                lopString = "True";
            else
                lopString = "False";
            string lopName = Properties.Resources.LargeCentralOpeninginHead;
			props.Add(lopName, (string)lopString ?? "");

            string mulString = "False";
            if (pProperty.m_bMultipleOpenings)
                mulString = "True";
            else
                mulString = "False";

            string mulName = Properties.Resources.EvaluateUniformPatternedHoles;
			props.Add(mulName, (string)mulString ?? "");

            string conString = "";
            // Sketch codes 0 to 18 map to sketch labels; codes 10, 11 and 15 show "Not Used". Any
            // other code stores an empty string.
            switch (pProperty.m_nSketch)
            {
                case 0:
                    conString = "(a)";
                    break;
                case 1:
                    conString = "(b-1)";
                    break;
                case 2:
                    conString = "(b-2)";
                    break;
                case 3:
                    conString = "(c)";
                    break;
                case 4:
                    conString = "(d)";
                    break;
                case 5:
                    conString = "(e)";
                    break;
                case 6:
                    conString = "(f)";
                    break;
                case 7:
                    conString = "(g)";
                    break;
                case 8:
                    conString = "(h)";
                    break;
                case 9:
                    conString = "(i)";
                    break;
                case 10:
                    conString = "Not Used";
                    break;
                case 11:
                    conString = "Not Used";
                    break;
                case 12:
                    conString = "(m)";
                    break;
                case 13:
                    conString = "(n)";
                    break;
                case 14:
                    conString = "(o)";
                    break;
                case 15:
                    conString = "Not Used";
                    break;
                case 16:
                    conString = "(q)";
                    break;
                case 17:
                    conString ="(r)";
                    break;
                case 18:
                    conString = "(s)";
                    break;
            }
            string conName = Properties.Resources.WeldedFlatHeadAttachmentSketch;
			props.Add(conName, (string)conString ?? "");

            string d1String = "" + (pProperty.m_fDiameterD1 * pDoc.m_unit.m_fDiameter);
            string d1Name = Properties.Resources.OpeningDiameterd1 + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(d1Name, (string)d1String ?? "");

            string d2String = "" + (pProperty.m_fDiameterD2 * pDoc.m_unit.m_fDiameter);
            string d2Name = Properties.Resources.OpeningDiameterd2 + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(d2Name, (string)d2String ?? "");

            string ldString = "" + (pProperty.m_fD1DisToEdge * pDoc.m_unit.m_fDiameter);
            string ldName = Properties.Resources.Ligamentdistancetoedgeu3 + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(ldName, (string)ldString ?? "");

            string l2String = "" + (pProperty.m_fD2DisToEdge * pDoc.m_unit.m_fDiameter);
            string l2Name = Properties.Resources.Ligamentdistancetoedgeu5 + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(l2Name, (string)l2String ?? "");

            string ptString = "" + (pProperty.m_fPitch * pDoc.m_unit.m_fDiameter);
            string ptName = Properties.Resources.Pitchdistance + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(ptName, (string)ptString ?? "");
        }

        /// <summary>
        /// The cast requires a CSkirt. The base diameter is scaled by the diameter factor.
        /// </summary>
        public void DisplaySkirtData(Element pElement, CInput pDoc)
        {
            CSkirt pProperty = (CSkirt)pElement;
            Dictionary<string, string> props = pElement.GetProperties();

            // Zeroes the skirt's stored pressures. DisplayElement has already added the pressure
            // entries before calling this method, so the displayed pressures are the values that
            // were read, while the element keeps 0 from here on.
            pElement.m_fExternalPressure = 0.0f;
            pElement.m_fInternalPressure = 0.0f;

			string bdString = "" + (pProperty.m_fBaseInDiameter * pDoc.m_unit.m_fDiameter);
            string bdName = Properties.Resources.SkirtDiameteratBase + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(bdName, (string)bdString ?? "");

            string cbString = "" + pProperty.m_chIsBasering;
            // Both 'y' and 'Y' count as True here, unlike the cone flags, which accept only 'Y'.
            if (cbString.CompareTo("y") == 0 || cbString.CompareTo("Y") == 0)
                cbString = "True";
            else
                cbString = "False";

            string cbName = Properties.Resources.PerformBaseringAnalysis;
			props.Add(cbName, (string)cbString ?? "");

            string ahString = "False";
            if (pProperty.m_bHasOpenings)
                ahString = "True";
            else
                ahString = "False";

            string ahName = Properties.Resources.EvaluateHolesinSkirt;
			props.Add(ahName, (string)ahString ?? "");           
        }

        /// <summary>
        /// The cast requires a CBodyFlange. The weight is scaled by the force factor; the opening
        /// diameters, edge distances and pitch are scaled by the diameter factor.
        /// </summary>
        public void DisplayBodyFlangeData(Element pElement, CInput pDoc)
        {
            CBodyFlange pProperty = (CBodyFlange)pElement;
            Dictionary<string, string> props = pElement.GetProperties();

            string pfString = "" + pProperty.m_chPerformFlange;
            // Accepts 'y' or 'Y' as True; any other character shows as False.
            if (pfString.CompareTo("y") == 0 || pfString.CompareTo("Y") == 0)
                pfString = "True";
            else
                pfString = "False";

            string pfName = Properties.Resources.PerformFlangeCalculation;
			props.Add(pfName, (string)pfString ?? "");

            string wString = "" + (pProperty.m_fWeight * pDoc.m_unit.m_fForce);
            string wName = Properties.Resources.FlangeWeight + ", " + pDoc.m_unitLabel.m_strForce;
			props.Add(wName, (string)wString ?? "");


            string mulString = "False";
            if (pProperty.m_bMultipleOpenings)
                mulString = "True";
            else
                mulString = "False";

            string mulName = Properties.Resources.EvaluateUniformPatternedHoles;
			props.Add(mulName, (string)mulString ?? "");

            // A null class or grade is stored as an empty string.
            string cString = pProperty.m_strClass;
            string cName = Properties.Resources.ANSIDINClass;
			props.Add(cName, (string)cString ?? "");

            string gString = pProperty.m_strGrade;
            string gName = Properties.Resources.ANSIDINGrade;
			props.Add(gName, (string)gString ?? "");

            string flangeString = "";
            // Flange type codes 0 to 2 map to the three flange names. Any other code stores an
            // empty string.
            switch (pProperty.m_nAnsiFlangeType)
            {
                case 0:
                    flangeString = "Weld Neck";
                   break;
                case 1:
                    flangeString = "Slip On";
                    break;
                case 2:
                    flangeString = "Blind";
                    break;
            }
			
            string flangeName = Properties.Resources.FlangeType;
			props.Add(flangeName, (string)flangeString ?? "");

            string isSump = "False";
            if (pProperty.m_bSumpHead)
                isSump = "True";
            else
                isSump = "False";
            string isSumpName = Properties.Resources.SumpHead;
			props.Add(isSumpName, (string)isSump ?? "");

            string psString = pProperty.m_strParentNozzle;
            string psName = Properties.Resources.ParentNozzle;
			props.Add(psName, (string)psString ?? "");

            // The nominal size entry is added only when a lookup flange is attached, so without
            // one this key is absent from the dictionary.
            if (pProperty.m_pFlange != null)
            {
                string nString = "" + pProperty.m_pFlange.m_fNominalSize;
                string nName = Properties.Resources.NominalSizeLookup;
				props.Add(nName, (string)nString ?? "");

            }
                string d1String = "" + (pProperty.m_fDiameterD1 * pDoc.m_unit.m_fDiameter);
            string d1Name = Properties.Resources.OpeningDiameterd1 + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(d1Name, (string)d1String ?? "");

            string d2String = "" + (pProperty.m_fDiameterD2 * pDoc.m_unit.m_fDiameter);
            string d2Name = Properties.Resources.OpeningDiameterd2 + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(d2Name, (string)d2String ?? "");

            string ldString = "" + (pProperty.m_fD1DisToEdge * pDoc.m_unit.m_fDiameter);
            string ldName = Properties.Resources.Ligamentdistancetoedgeu3 + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(ldName, (string)ldString ?? "");

            string l2String = "" + (pProperty.m_fD2DisToEdge * pDoc.m_unit.m_fDiameter);
            string l2Name = Properties.Resources.Ligamentdistancetoedgeu5 + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(l2Name, (string)l2String ?? "");

            string ptString = "" + (pProperty.m_fPitch * pDoc.m_unit.m_fDiameter);
            string ptName = Properties.Resources.Pitchdistance + ", " + pDoc.m_unitLabel.m_strDiameter;
			props.Add(ptName, (string)ptString ?? "");			
        }
    }
}
