/*
 * Holds the input values of a nozzle detail on a vessel element and turns them into a keyed list
 * of display strings. The full CNozzleBase constructor copies each argument into a public field
 * and adds parent element types 1 to 7 to m_validParents. GetActualSize then derives the actual
 * diameter and, for table-based thickness bases, the wall thickness from the nominal size and
 * schedule. It should run before UpdateiProperties, which formats the fields, scales lengths by
 * unit factors and adds them to the list from GetProperties. CBSNozzle and CNozzle each add a
 * material reference and put its name into that same list before the base entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalveVio
{
	/// <summary>
	/// Nozzle detail on a vessel part. It holds the input values and fills the property list shown
	/// to the user.
	/// </summary>
	public class CNozzleBase : CDetail
	{
		/// <summary>
		/// The entered size. With the "Actual" basis GetActualSize copies it into
		/// m_fActualDiameter; otherwise it is the lookup size passed to Global.GetPipeProps with
		/// m_strSchedule.
		/// </summary>
		public float m_fNominalDiameter;
		/// <summary>
		/// No constructor argument sets this; GetActualSize assigns it, so it stays 0 until that
		/// method runs.
		/// </summary>
		public float m_fActualDiameter;
		public int m_nDiameterBasis;
		/// <summary>
		/// The constructor stores the caller's value, but GetActualSize overwrites it with the
		/// pipe-table wall unless m_strThknessBasis is "Actual".
		/// </summary>
		public float m_fActualThkness;
		/// <summary>
		/// Compared ignoring case in GetActualSize: "Actual" uses the entered values, "Minimum"
		/// reduces the table wall, and any other text, null included, uses the full table wall.
		/// </summary>
		public string m_strThknessBasis;
		public string m_strSchedule;
		/// <summary>
		/// The constructors never assign this field. A null value concatenated with "" displays as
		/// an empty string under NozzleNozzleClass.
		/// </summary>
		public string m_strNozzleClass;
		/// <summary>
		/// Shown under the NozzleFlangeClass key, with 0 shown as "None".
		/// </summary>
		public int m_nNozzleClass;
		public float m_fLayoutAngle;
		public float m_fOutsideProjection;
		/// <summary>
		/// A double, unlike its float neighbours; the constructor widens the float argument when
		/// storing it.
		/// </summary>
		public double m_fInsideProjection;
		public float m_fOffset;
		public float m_fAngleShlNoz;
		public bool m_bLateralNozzle;
		public char m_chIsBlind;
		public float m_fWeight;
		public string m_strFlangeGrade;
		public float m_fJointEfficiency;
		public float m_fSeamEfficiency;
		public float m_fCorrosionAllowance;
		public float m_fMaxDiameterLimit;
		public float m_fMaxThknessLimit;
		public string m_strAreaType;
		public int m_nAttachmentType;
		public float m_fOuterLeg;
		public float m_fInnerLeg;
		public float m_fWeldDepth;
		public string m_strWeldType;
		public float m_fShellThkness;
		public float m_fUserTr;
		/// <summary>
		/// The pad, hub and bevel sizes are not constructor arguments, so they stay 0 unless
		/// assigned through these public fields. GetPadDiameter and GetPadThickness return the
		/// first two unscaled.
		/// </summary>
		public float m_fPadDiameter;
		public float m_fPadThkness;
		public float m_fPadWeldDepth;
		public float m_fPadWeldLeg;
		public float m_fHubThkness;
		public float m_fHubHeight;
		public float m_fBevelHeight;
		public float m_fStudArea;
		public bool m_bManway;
		/// <summary>
		/// UpdateiProperties maps the values 0 to 13 to flange type names.
		/// </summary>
		public int m_nFlangeType;
		public string m_strFlangeMaterial;
		public string m_strParentNozzle;
		public bool m_bNozzleOnNozzle;
		public bool m_bFatigue;
		public int m_nWeldClass;
		/// <summary>
		/// Neither constructor nor GetActualSize writes m_fID or m_fOD; GetActualSize works with
		/// locals of the same names. Both are shown as stored, without unit scaling.
		/// </summary>
		public float m_fID;
		public float m_fOD;
		public double m_height;
		public double m_displacement;
		/// <summary>
		/// The loads from here to m_fDx, like the EXP and OCC sets below, are copied in by the
		/// constructor and are not read or shown by this class.
		/// </summary>
		public float m_fMc;
		public float m_fMl;
		public float m_fMt;
		public float m_fP;
		public float m_fVc;
		public float m_fVl;
		public float m_fRl;
		public float m_fDx;
		public float m_fFactMem;
		public float m_fFactMemBend;
		public int m_nCalcMethod;       // (0 : Simplified, 1 : Enhanced, 2 : Expanded) (0)
		public float m_fReferenceAngle;     // in degrees (0.0)
		public bool m_bPrintStress;     // Print General Stress Results (FALSE)
		public float m_fFactMemPadEdge;       // Membrane enhancement factor on pad edge
		public float m_fFactMemBendPadEdge;       // Bending enhancement factor on pad edge
		public float m_fMiscOffset;
		/// <summary>
		/// The full constructor sets this to null; no argument supplies it.
		/// </summary>
		public Element m_pSumpHead;
		/// <summary>
		/// Refers to the array passed by reference to the full constructor, so it is null if the
		/// caller passed null.
		/// </summary>
		public string[]	m_cCWEData;
		public int m_nFVCNomDia;          // In mms, 0=None (default)
		public int m_nFVCClass;
		public int m_nFVCType;
		public float m_fFVCLength;              // Distance from nozzle centerline to adapter end flange (default : 0)
		public bool m_bFVCRelief;
		public int m_nLCS;
		public int m_nNode;
		public bool m_bPThrust;
		public bool m_bIndices;
		public bool m_b368;
		public bool m_bKnKb;
		public float     m_fFilRadPad;
		public float     m_fFilRadNoz;
		public float     m_fEXPMc;
		public float     m_fEXPMl;
		public float     m_fEXPMt;
		public float     m_fEXPP;
		public float     m_fEXPVc;
		public float     m_fEXPVl;
		public float     m_fOCCMc;
		public float     m_fOCCMl;
		public float     m_fOCCMt;
		public float     m_fOCCP;
		public float     m_fOCCVc;
		public float     m_fOCCVl;
		public float	 m_fVx;
		public float	 m_fVy;
		public float	 m_fVz;
		public float	 m_fNx;
		public float	 m_fNy;
		public float	 m_fNz;
		public float	 m_fPvar;
		public bool		m_bRadialNozzle;
		public bool		m_bPipingAttached;
		public float	m_fHorizontalRunLength;
		public float	m_fCenterlineTangentDistance;
		public float	m_fExitAngle;
		public float	m_fBendRadMult;
		public bool		m_bPadReduceA5;
		public bool		m_NozJacketOrCore;
		/// <summary>
		/// Not a constructor argument. UpdateiProperties shows it unscaled and without a unit
		/// label.
		/// </summary>
		public double   m_fExtraLen;


		/// <summary>
		/// Copies every argument into its field. The derived diameter and thickness are set later
		/// by GetActualSize, not here.
		/// </summary>
		public CNozzleBase( int nFromNode, string strDetailID, float fDistance, float fNominalDiameter,
		               string strSchedule, int nNozzleClass, float fLayoutAngle, char chIsBlind,
		               float fWeight, string strFlangeGrade, float fOffset, float fJointEfficiency,
		               float fSeamEfficiency, float fCorrosionAllowance, float fOutsideProjection, float fInsideProjection,
					   float fMaxDiameterLimit, float fMaxThknessLimit, string strAreaType, string strThknessBasis, float fActualThkness,
					   int nAttachmentType, int nDiameterBasis, float fOuterLeg, float fInnerLeg, float fWeldDepth, string strWeldType,
					   float fShellThkness, float fUserTr,  float fStudArea, float fAngleShlNoz,
					   bool bManway, int nFlangeType, string strFlangeMaterial,
				       bool bLateralNozzle, string strParentNozzle, bool bNozzleOnNozzle, bool bFatigue, int nWeldClass
					   ,float fMc
					   ,float fMl
					   ,float fMt
					   ,float fP
					   ,float fVc
					   ,float fVl
					   ,float fRl
					   ,float fDx
					   ,float fFactMem
					   ,float fFactMemBend
					   ,int nCalcMethod
					   ,float fReferenceAngle
					   ,bool bPrintStress
					   ,float fFactMemPadEdge
					   ,float fFactMemBendPadEdge
					   ,float fMiscOffset
					   ,ref string[] cCWEData
					   ,int nFVCNomDia
					   ,int nFVCClass
					   ,int nFVCType
					   ,float fFVCLength
					   ,bool bFVCRelief
					   ,int nLCS
					   ,int nNode
					   ,bool bPThrust
					   ,bool bIndices
					   ,bool b368
					   ,bool bKnKb
					   ,float     fFilRadPad
					   ,float     fFilRadNoz
					   ,float     fEXPMc
					   ,float     fEXPMl
					   ,float     fEXPMt
					   ,float     fEXPP
					   ,float     fEXPVc
					   ,float     fEXPVl
					   ,float     fOCCMc
					   ,float     fOCCMl
					   ,float     fOCCMt
					   ,float     fOCCP
					   ,float     fOCCVc
					   ,float     fOCCVl
					   ,float	 fVx
					   ,float	 fVy
					   ,float	 fVz
					   ,float	 fNx
					   ,float	 fNy
					   ,float	 fNz
					   ,float	 fPvar
					   ,bool		bRadialNozzle
					   ,bool		bPipingAttached
					   ,float		fHorizontalRunLength
					   ,float		fCenterlineTangentDistance
					   ,float		fExitAngle
					   ,float		fBendRadMult ) : base(nFromNode, strDetailID, fDistance)
		{
			m_fNominalDiameter = fNominalDiameter;
			m_strSchedule = strSchedule;
			m_nNozzleClass = nNozzleClass;
			m_fLayoutAngle = fLayoutAngle;
			m_chIsBlind = chIsBlind;
			m_fWeight = fWeight;
			m_strFlangeGrade = strFlangeGrade;
			m_fOffset = fOffset;
			m_fJointEfficiency = fJointEfficiency;
			m_fSeamEfficiency = fSeamEfficiency;
			m_fCorrosionAllowance = fCorrosionAllowance;
			m_fOutsideProjection = fOutsideProjection;
			m_fInsideProjection = fInsideProjection;
			m_fMaxDiameterLimit = fMaxDiameterLimit;
			m_fMaxThknessLimit = fMaxThknessLimit;
			m_strAreaType = strAreaType;
			m_strThknessBasis = strThknessBasis;
			m_fActualThkness = fActualThkness;
			m_nAttachmentType = nAttachmentType;
			m_nDiameterBasis = nDiameterBasis;
			m_fOuterLeg = fOuterLeg;
			m_fInnerLeg = fInnerLeg;
			m_fWeldDepth = fWeldDepth;
			m_strWeldType = strWeldType;
			m_fShellThkness = fShellThkness;
			m_fUserTr = fUserTr;
			m_fStudArea = fStudArea;
			m_fAngleShlNoz = fAngleShlNoz;
			m_bManway = bManway;
			m_nFlangeType = nFlangeType;
			m_strFlangeMaterial = strFlangeMaterial;

			m_bLateralNozzle = bLateralNozzle;
			m_strParentNozzle = strParentNozzle;
			m_bNozzleOnNozzle = bNozzleOnNozzle;
			m_bFatigue = bFatigue;
			m_nWeldClass = nWeldClass;

			// Cleared explicitly; the sump head is never taken from the arguments.
			m_pSumpHead = null;

			m_fMc = fMc;
			m_fMl = fMl;
			m_fMt = fMt;
			m_fP = fP;
			m_fVc = fVc;
			m_fVl = fVl;
			m_fRl = fRl;
			m_fDx = fDx;
			m_fFactMem = fFactMem;
			m_fFactMemBend = fFactMemBend;
			m_nCalcMethod = nCalcMethod;
			m_fReferenceAngle = fReferenceAngle;
			m_bPrintStress = bPrintStress;
			m_fFactMemPadEdge = fFactMemPadEdge;
			m_fFactMemBendPadEdge = fFactMemBendPadEdge;
			m_fMiscOffset = fMiscOffset;
			m_nFVCNomDia = nFVCNomDia;
			m_nFVCClass = nFVCClass;
			m_nFVCType = nFVCType;
			m_fFVCLength = fFVCLength;
			m_bFVCRelief = bFVCRelief;
			m_nLCS = nLCS;
			m_nNode = nNode;
			m_bPThrust = bPThrust;
			m_bIndices = bIndices;
			m_b368 = b368;
			m_bKnKb = bKnKb;
			m_fFilRadPad = fFilRadPad;
			m_fFilRadNoz = fFilRadNoz;
			m_fEXPMc = fEXPMc;
			m_fEXPMl = fEXPMl;
			m_fEXPMt = fEXPMt;
			m_fEXPP = fEXPP;
			m_fEXPVc = fEXPVc;
			m_fEXPVl = fEXPVl;
			m_fOCCMc = fOCCMc;
			m_fOCCMl = fOCCMl;
			m_fOCCMt = fOCCMt;
			m_fOCCP = fOCCP;
			m_fOCCVc = fOCCVc;
			m_fOCCVl = fOCCVl;

			m_fVx = fVx;
			m_fVy = fVy;
			m_fVz = fVz;
			m_fNx = fNx;
			m_fNy = fNy;
			m_fNz = fNz;
			m_fPvar = fPvar;
			m_bRadialNozzle = bRadialNozzle;
			m_bPipingAttached = bPipingAttached;
			m_fHorizontalRunLength = fHorizontalRunLength;
			m_fCenterlineTangentDistance = fCenterlineTangentDistance;
			m_fExitAngle = fExitAngle;
			m_fBendRadMult = fBendRadMult;

			// After this, the field refers to the caller's array, so changes made through either
			// reference are seen by both.
			m_cCWEData = new string[96];
			m_cCWEData = cCWEData;

			// A nozzle accepts parent element types 1 to 7. A clip accepts only 1 to 4.
			m_validParents.Add(1);
			m_validParents.Add(2);
			m_validParents.Add(3);
			m_validParents.Add(4);
			m_validParents.Add(5);
			m_validParents.Add(6);
			m_validParents.Add(7);
		}

		/// <summary>
		/// Leaves every field at its default and adds no valid parents. A caller must fill the
		/// fields before use.
		/// </summary>
		public CNozzleBase() 
		{
		}

		/// <summary>
		/// Sets m_fActualDiameter, and for a schedule-based basis also m_fActualThkness. Call it
		/// before UpdateiProperties, or the actual diameter shows as 0.
		/// </summary>
		public void GetActualSize(CInput pDoc)
		{
			// With the "Actual" basis, the entered nominal diameter is used directly, and no pipe
			// table lookup is made.
			if (String.Equals(m_strThknessBasis, "Actual", StringComparison.CurrentCultureIgnoreCase))
			{
				// Under this basis m_fActualThkness keeps the value passed to the constructor, and
				// no table lookup touches it.
				m_fActualDiameter = m_fNominalDiameter;

				// A nozzle database above zero means metric input, so millimetres are divided into
				// inches. For example, 50.8 becomes 2.0. A null document keeps the value
				// unchanged.
				if (pDoc != null && pDoc.m_nNozzleDataBase > 0)
					m_fActualDiameter = m_fActualDiameter / 25.4F;
			}
			else
			{
				// Starting at zero means that if GetPipeProps leaves the ref values unchanged, the
				// derived thickness and diameter both come out as 0.
				float fID = 0.0F;
				float fOD = 0.0F;
				// A null document falls back to database 0 for the pipe table lookup.
				int nEnglishMetric = 0;
				if (pDoc != null)
				{
					nEnglishMetric = pDoc.m_nNozzleDataBase;
				}
				// The table is chosen by the last argument, the document's nozzle database number,
				// and the lookup fills fID and fOD by reference.
				Global.GetPipeProps(m_strSchedule, m_fNominalDiameter, ref fID, ref fOD, nEnglishMetric);

				// The wall is half the difference of the diameters. For example, OD 2.375 and ID
				// 2.067 give 0.154, and "Minimum" then gives 0.13475. Unlike the "Actual" branch,
				// the table values are not divided by 25.4 here.
				m_fActualThkness = (fOD - fID) / 2.0F;
				// The "Minimum" basis keeps 87.5% of the table wall. For example, 0.5 becomes
				// 0.4375.
				if (String.Equals(m_strThknessBasis, "Minimum", StringComparison.CurrentCultureIgnoreCase))
					m_fActualThkness *= 0.875F;
				// With diameter basis 1 the table ID is taken. Any other value takes the table OD.
				if (m_nDiameterBasis == 1)
					m_fActualDiameter = fID;
				else
					m_fActualDiameter = fOD;
			}
		}

		/// <summary>
		/// Returns the stored value unscaled; it is 0 unless m_fPadDiameter was assigned.
		/// </summary>
		public override float GetPadDiameter()
		{
			return m_fPadDiameter;
		}

		/// <summary>
		/// Returns the layout angle as stored, with no unit change.
		/// </summary>
		public override float GetLayoutAngle()
		{
			return m_fLayoutAngle;
		}

		/// <summary>
		/// Returns the stored pad thickness unscaled; 0 unless m_fPadThkness was assigned.
		/// </summary>
		public override float GetPadThickness()
		{
			return m_fPadThkness;
		}

		/// <summary>
		/// Dictionary.Add throws when a key is already present, so every key built here must differ
		/// from every other key in the same list. Lengths and thicknesses are multiplied by the
		/// unit factors for display. Angles, efficiencies and class numbers are shown as stored.
		/// </summary>
		public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
		{
			// Entries go into the list that GetProperties returns. The derived nozzle classes add
			// their material entry to that same list before calling this method.
			Dictionary<string, string> list = GetProperties();
			list.Add(Properties.Resources.ElementDescription, m_strDetailID);
			// Concatenating with "" calls ToString on each value, so numbers are formatted with
			// the current culture.
			list.Add(Properties.Resources.FromNode, "" + m_nFromNode);
			string strValue = "" + m_fNominalDiameter;
			string strKey = Properties.Resources.NozzleNominalDia;
			list.Add(strKey, strValue);
			strValue = "" + m_fActualDiameter;
			strKey = Properties.Resources.NozzleActualDia;
			list.Add(strKey, strValue);
			string strTemp = "";
			// Matches the choice in GetActualSize: basis 1 is labelled "ID", every other value
			// "OD".
			if (m_nDiameterBasis == 1)
				strTemp = "ID";
			else
				strTemp = "OD";
			strKey = Properties.Resources.NozzleDiaBasis;
			list.Add(strKey, strTemp);
			// The unit label is added to the key, so the key text changes with the unit system in
			// use.
			strValue = "" + m_fActualThkness * unit.m_fThkness;
			strKey = Properties.Resources.NozzleActualThck + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_strSchedule;
			strKey = Properties.Resources.NozzleSchedule;
			list.Add(strKey, strValue);
			strValue = "" + m_strNozzleClass;
			strKey = Properties.Resources.NozzleNozzleClass;
			list.Add(strKey, strValue);
			strValue = "" + m_fLayoutAngle;
			// Angles get a fixed " deg." suffix instead of a unit label, and their values are not
			// scaled.
			strKey = Properties.Resources.NozzleLayoutAngle + " deg.";
			list.Add(strKey, strValue);
			// Projections use the thickness factor and label; for example, 2.0 with a factor of
			// 25.4 is shown as 50.8.
			strValue = "" + m_fOutsideProjection * unit.m_fThkness;
			strKey = Properties.Resources.NozzleOutsideProjection + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fInsideProjection * unit.m_fThkness;
			strKey = Properties.Resources.NozzleInsideProjection + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			// The offset and the weld sizes below use the diameter factor and label rather than
			// the thickness ones.
			strValue = "" + m_fOffset * unit.m_fDiameter;
			strKey = Properties.Resources.NozzleOffset + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			strValue = "" + m_fAngleShlNoz;
			strKey = Properties.Resources.NozzleAngleShlNoz + " deg.";
			list.Add(strKey, strValue);
			// The weight is scaled by the mass factor and labelled with the mass unit.
			strValue = "" + m_fWeight * unit.m_fMass;
			strKey = Properties.Resources.NozzleWeight + " " + unitLabel.m_strMass;
			list.Add(strKey, strValue);
			strValue = "" + m_strFlangeGrade;
			strKey = Properties.Resources.NozzleFlangeGrade;
			list.Add(strKey, strValue);
			// Efficiencies are ratios, so they are shown as stored with no unit in the key.
			strValue = "" + m_fJointEfficiency;
			strKey = Properties.Resources.NozzleJointEfficiency;
			list.Add(strKey, strValue);
			strValue = "" + m_fSeamEfficiency;
			strKey = Properties.Resources.NozzleSeamEfficiency;
			list.Add(strKey, strValue);
			strValue = "" + m_fCorrosionAllowance * unit.m_fThkness;
			strKey = Properties.Resources.NozzleCorrosionAllowance + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			// The attachment type appears as its raw number; no name mapping is applied here.
			strValue = "" + m_nAttachmentType;
			strKey = Properties.Resources.NozzleAttachType;
			list.Add(strKey, strValue);
			strValue = "" + m_fOuterLeg * unit.m_fDiameter;
			strKey = Properties.Resources.NozzleOuterLeg + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			strValue = "" + m_fInnerLeg * unit.m_fDiameter;
			strKey = Properties.Resources.NozzleInnerLeg + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			strValue = "" + m_fWeldDepth * unit.m_fDiameter;
			strKey = Properties.Resources.NozzleWeldDepth + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			strValue = "" + m_strWeldType;
			strKey = Properties.Resources.NozzleWeldType;
			list.Add(strKey, strValue);

			// The pad and hub values are 0 unless assigned through their public fields, since the
			// constructor does not set them.
			strValue = "" + m_fPadDiameter * unit.m_fDiameter;
			strKey = Properties.Resources.NozzlePadDia + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			strValue = "" + m_fPadThkness * unit.m_fThkness;
			strKey = Properties.Resources.NozzlePadThck + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fPadWeldDepth * unit.m_fDiameter;
			strKey = Properties.Resources.NozzlePadWeldDepth + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			strValue = "" + m_fPadWeldLeg * unit.m_fDiameter;
			strKey = Properties.Resources.NozzlePadWeldLeg + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			strValue = "" + m_fHubThkness * unit.m_fThkness;
			strKey = Properties.Resources.NozzleHubThck + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fHubHeight * unit.m_fDiameter;
			strKey = Properties.Resources.NozzleHubHeight + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			strValue = "" + m_fBevelHeight * unit.m_fDiameter;
			strKey = Properties.Resources.NozzleBeverHeight + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			// The stud area uses the separate area factor and label.
			strValue = "" + m_fStudArea * unit.m_fArea;
			strKey = Properties.Resources.NozzleStudArea + " " + unitLabel.m_strArea;
			list.Add(strKey, strValue);

			// The reset is needed because strValue still holds the stud area text; without it, an
			// unmatched flange type would show that value.
			strValue = "";
			// A flange type outside 0 to 13 leaves the value as an empty string.
			switch (m_nFlangeType)
			{
			case 0:
				strValue = "Weld Neck";
				break;
			case 1:
				strValue = "Long WN";
				break;
			case 2:
				strValue = "Lap Joint";
				break;
			case 3:
				strValue = "Slip On";
				break;
			case 4:
				strValue = "Socket Weld";
				break;
			case 5:
				strValue = "Threaded";
				break;
			case 6:
				strValue = "Studding Outlet";
				break;
			case 7:
				strValue = "None";
				break;
			case 8:
				strValue = "FFWn";
				break;
			case 9:
				strValue = "FFSo";
				break;
			case 10:
				strValue = "FFThrd";
				break;
			case 11:
				strValue = "RTJWn";
				break;
			case 12:
				strValue = "Clpg-Thrd";
				break;
			case 13:
				strValue = "Clpg-Sw";
				break;
			}

			strKey = Properties.Resources.NozzleFlangeType;
			list.Add(strKey, strValue);
			strValue = "" + m_strFlangeMaterial;
			strKey = Properties.Resources.NozzleFlangeMaterial;
			list.Add(strKey, strValue);
			strValue = "" + m_nWeldClass;
			strKey = Properties.Resources.NozzleWeldClass;
			list.Add(strKey, strValue);

			// These four values are shown unscaled and with no unit label, unlike the lengths
			// above.
			strValue = "" + m_fID;
			strKey = Properties.Resources.NozzleID;
			list.Add(strKey, strValue);
			strValue = "" + m_fOD;
			strKey = Properties.Resources.NozzleOD;
			list.Add(strKey, strValue);
			strValue = "" + m_height;
			strKey = Properties.Resources.NozzleHeight;
			list.Add(strKey, strValue);
			strValue = "" + m_displacement;
			strKey = Properties.Resources.NozzleDisplacement;
			list.Add(strKey, strValue);
			strValue = "" + m_fReferenceAngle;
			strKey = Properties.Resources.NozzleRefenceAngle + " deg.";
			list.Add(strKey, strValue);
			strValue = "" + m_nFVCNomDia;
			strKey = Properties.Resources.NozzleFVCNomDia;
			list.Add(strKey, strValue);
			strValue = "" + m_nFVCClass;
			strKey = Properties.Resources.NozzlFVCClass;
			list.Add(strKey, strValue);
			// The numeric class is listed under the flange class key, separate from the
			// m_strNozzleClass text shown earlier.
			strValue = "" + m_nNozzleClass;
			// Class 0 is shown as "None" rather than as a number.
			if (m_nNozzleClass == 0)
				strValue = "None";
			strKey = Properties.Resources.NozzleFlangeClass;
			list.Add(strKey, strValue);
			strValue = "" + m_nFVCType;
			strKey = Properties.Resources.NozzleFVCType;
			list.Add(strKey, strValue);
			// The FVC length uses the diameter factor and label. For example, 3.0 with a factor of
			// 25.4 is shown as 76.2.
			strValue = "" + m_fFVCLength * unit.m_fDiameter;
			strKey = Properties.Resources.NozzleFVCLength + " " + unitLabel.m_strDiameter;
			list.Add(strKey, strValue);
			// The last entry, shown as stored with no scaling and no unit in the key.
			strValue = "" + m_fExtraLen;
			strKey = Properties.Resources.NozzleExtraLen;
			list.Add(strKey, strValue);
		}
	}

	/// <summary>
	/// Nozzle that also carries a material. Only the nozzle material is set by the constructor, so
	/// m_padMat stays null unless it is assigned elsewhere.
	/// </summary>
	public class CBSNozzle : CNozzleBase
	{
		/// <summary>
		/// Set from the mat argument, so it is null if the caller passes null; UpdateiProperties
		/// reads its name.
		/// </summary>
		public CBSMat m_mat;
		public CBSMat m_padMat;

		/// <summary>
		/// Passes every argument except mat to CNozzleBase in the same order, with cCWEData by
		/// reference, then stores mat.
		/// </summary>
		public CBSNozzle(
			  int nFromNode, string strDetailID, float fDistance, float fNominalDiameter, 
		      string strSchedule, int nNozzleClass, float fLayoutAngle, char chIsBlind,
		      float fWeight, string strFlangeGrade, float fOffset, float fJointEfficiency, 
		      float fSeamEfficiency, float fCorrosionAllowance, float fOutsideProjection, float fInsideProjection,
			  float fMaxDiameterLimit, float fMaxThknessLimit, string strAreaType, string strThknessBasis, float fActualThkness,
			  int nAttachmentType, int nDiameterBasis, float fOuterLeg, float fInnerLeg, float fWeldDepth, string strWeldType,
			  CBSMat mat, float fShellThkness,float fUserTr,float fStudArea, float fAngleShlNoz,
			  bool bManway, int nFlangeType, string strFlangeMaterial
			  ,bool bLateralNozzle, string strParentNozzle, bool bNozzleOnNozzle, bool bFatigue, int nWeldClass
			  ,float fMc
			  ,float fMl
			  ,float fMt
			  ,float fP
			  ,float fVc
			  ,float fVl
			  ,float fRl
			  ,float fDx
			  ,float fFactMem
			  ,float fFactMemBend
			  ,int nCalcMethod
			  ,float fReferenceAngle
			  ,bool bPrintStress
			  ,float fFactMemPadEdge
			  ,float fFactMemBendPadEdge
			  ,float fMiscOffset
			  ,ref string[] cCWEData
			  ,int nFVCNomDia
			  ,int nFVCClass
			  ,int nFVCType
			  ,float fFVCLength
			  ,bool bFVCRelief
			  ,int nLCS
			  ,int nNode
			  ,bool bPThrust
			  ,bool bIndices
			  ,bool b368
			  ,bool bKnKb
			  ,float     fFilRadPad
			  ,float     fFilRadNoz
			  ,float     fEXPMc
			  ,float     fEXPMl
			  ,float     fEXPMt
			  ,float     fEXPP
			  ,float     fEXPVc
			  ,float     fEXPVl
			  ,float     fOCCMc
			  ,float     fOCCMl
			  ,float     fOCCMt
			  ,float     fOCCP
			  ,float     fOCCVc
			  ,float     fOCCVl
			  ,float	 fVx
			  ,float	 fVy
			  ,float	 fVz
			  ,float	 fNx
			  ,float	 fNy
			  ,float	 fNz
			  ,float	 fPvar
			  ,bool		bRadialNozzle
			  ,bool		bPipingAttached
			  ,float	 fHorizontalRunLength
			  ,float	 fCenterlineTangentDistance
			  ,float	 fExitAngle
			  ,float	 fBendRadMult) :
			  base(nFromNode, strDetailID, fDistance, fNominalDiameter, strSchedule, nNozzleClass,
			  fLayoutAngle, chIsBlind, fWeight, strFlangeGrade, fOffset, fJointEfficiency, fSeamEfficiency,
			  fCorrosionAllowance, fOutsideProjection, fInsideProjection, fMaxDiameterLimit, fMaxThknessLimit,
			  strAreaType, strThknessBasis, fActualThkness, nAttachmentType, nDiameterBasis, fOuterLeg, fInnerLeg,
			  fWeldDepth,strWeldType, fShellThkness, fUserTr, fStudArea, fAngleShlNoz,
			  bManway, nFlangeType, strFlangeMaterial
			  , bLateralNozzle, strParentNozzle, bNozzleOnNozzle, bFatigue, nWeldClass
			  ,fMc
			  ,fMl
			  ,fMt
			  ,fP
			  ,fVc
			  ,fVl
			  ,fRl
			  ,fDx
			  ,fFactMem
			  ,fFactMemBend
			  ,nCalcMethod
			  ,fReferenceAngle
			  ,bPrintStress
			  ,fFactMemPadEdge
			  ,fFactMemBendPadEdge
			  ,fMiscOffset
			  ,ref cCWEData
			  ,nFVCNomDia
			  ,nFVCClass
			  ,nFVCType
			  ,fFVCLength
			  ,bFVCRelief
			  ,nLCS		
			  ,nNode
			  ,bPThrust	
			  ,bIndices	
			  ,b368		
			  ,bKnKb		
			  ,fFilRadPad
			  ,fFilRadNoz
			  ,fEXPMc	
			  ,fEXPMl	
			  ,fEXPMt	
			  ,fEXPP	
			  ,fEXPVc	
			  ,fEXPVl	
			  ,fOCCMc	
			  ,fOCCMl	
			  ,fOCCMt	
			  ,fOCCP	
			  ,fOCCVc	
			  ,fOCCVl	
			  ,fVx		
			  ,fVy		
			  ,fVz		
			  ,fNx		
			  ,fNy		
			  ,fNz		
			  ,fPvar		
			  ,bRadialNozzle
			  ,bPipingAttached
			  ,fHorizontalRunLength
			  ,fCenterlineTangentDistance
			  ,fExitAngle
			  ,fBendRadMult )
		{
			m_mat = mat;
		}

		~CBSNozzle()
		{
		}

		/// <summary>
		/// The material name is added first, then the base entries. This needs m_mat to be
		/// non-null, or the call throws before any base property is listed.
		/// </summary>
		public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
		{
			Dictionary<string, string> list = GetProperties();
			string strValue = "" + m_mat.m_strName;
			string strKey = Properties.Resources.MaterialName;
			list.Add(strKey, strValue);
			// The base call adds its nozzle entries to the same list, so the MaterialName key must
			// not equal any of those keys.
			base.UpdateiProperties(unit, unitLabel);
		}
	}

	/// <summary>
	/// Nozzle with a material of the main material table; the sibling of CBSNozzle, which carries a
	/// CBSMat. m_padMat stays null unless the reader assigns it.
	/// </summary>
	public class CNozzle : CNozzleBase
	{
		/// <summary>
		/// Uses CMat where CBSNozzle uses CBSMat; the two classes are otherwise laid out the same.
		/// </summary>
		public CMat m_mat;
		public CMat m_padMat;

		/// <summary>
		/// Passes every argument except mat to CNozzleBase in the same order, with cCWEData by
		/// reference, then stores mat.
		/// </summary>
		public CNozzle(
			  int nFromNode, string strDetailID, float fDistance, float fNominalDiameter, 
		      string strSchedule, int nNozzleClass, float fLayoutAngle, char chIsBlind,
		      float fWeight, string strFlangeGrade, float fOffset, float fJointEfficiency, 
		      float fSeamEfficiency, float fCorrosionAllowance, float fOutsideProjection, float fInsideProjection,
			  float fMaxDiameterLimit, float fMaxThknessLimit, string strAreaType, string strThknessBasis, float fActualThkness,
			  int nAttachmentType, int nDiameterBasis, float fOuterLeg, float fInnerLeg, float fWeldDepth, string strWeldType,
			  CMat mat, float fShellThkness,float fUserTr,float fStudArea, float fAngleShlNoz,
			  bool bManway, int nFlangeType, string strFlangeMaterial
			  ,bool bLateralNozzle, string strParentNozzle, bool bNozzleOnNozzle, bool bFatigue, int nWeldClass
			  ,float fMc
			  ,float fMl
			  ,float fMt
			  ,float fP
			  ,float fVc
			  ,float fVl
			  ,float fRl
			  ,float fDx
			  ,float fFactMem
			  ,float fFactMemBend
			  ,int nCalcMethod
			  ,float fReferenceAngle
			  ,bool bPrintStress
			  ,float fFactMemPadEdge
			  ,float fFactMemBendPadEdge
			  ,float fMiscOffset
			  ,ref string[] cCWEData
			  ,int nFVCNomDia
			  ,int nFVCClass
			  ,int nFVCType
			  ,float fFVCLength
			  ,bool bFVCRelief
			  ,int nLCS
			  ,int nNode
			  ,bool bPThrust
			  ,bool bIndices
			  ,bool b368
			  ,bool bKnKb
			  ,float     fFilRadPad
			  ,float     fFilRadNoz
			  ,float     fEXPMc
			  ,float     fEXPMl
			  ,float     fEXPMt
			  ,float     fEXPP
			  ,float     fEXPVc
			  ,float     fEXPVl
			  ,float     fOCCMc
			  ,float     fOCCMl
			  ,float     fOCCMt
			  ,float     fOCCP
			  ,float     fOCCVc
			  ,float     fOCCVl
			  ,float	 fVx
			  ,float	 fVy
			  ,float	 fVz
			  ,float	 fNx
			  ,float	 fNy
			  ,float	 fNz
			  ,float	 fPvar
			  ,bool		bRadialNozzle
			  ,bool		bPipingAttached
			  ,float	 fHorizontalRunLength
			  ,float	 fCenterlineTangentDistance
			  ,float	 fExitAngle
			  ,float	 fBendRadMult) :
			  base(nFromNode, strDetailID, fDistance, fNominalDiameter, strSchedule, nNozzleClass,
			  fLayoutAngle, chIsBlind, fWeight, strFlangeGrade, fOffset, fJointEfficiency, fSeamEfficiency,
			  fCorrosionAllowance, fOutsideProjection, fInsideProjection, fMaxDiameterLimit, fMaxThknessLimit,
			  strAreaType, strThknessBasis, fActualThkness, nAttachmentType, nDiameterBasis, fOuterLeg, fInnerLeg,
			  fWeldDepth,strWeldType, fShellThkness, fUserTr, fStudArea, fAngleShlNoz,
			  bManway, nFlangeType, strFlangeMaterial
			  , bLateralNozzle, strParentNozzle, bNozzleOnNozzle, bFatigue, nWeldClass
			  ,fMc
			  ,fMl
			  ,fMt
			  ,fP
			  ,fVc
			  ,fVl
			  ,fRl
			  ,fDx
			  ,fFactMem
			  ,fFactMemBend
			  ,nCalcMethod
			  ,fReferenceAngle
			  ,bPrintStress
			  ,fFactMemPadEdge
			  ,fFactMemBendPadEdge
			  ,fMiscOffset
			  ,ref cCWEData
			  ,nFVCNomDia
			  ,nFVCClass
			  ,nFVCType
			  ,fFVCLength
			  ,bFVCRelief
			  ,nLCS		
			  ,nNode
			  ,bPThrust	
			  ,bIndices	
			  ,b368		
			  ,bKnKb		
			  ,fFilRadPad
			  ,fFilRadNoz
			  ,fEXPMc	
			  ,fEXPMl	
			  ,fEXPMt	
			  ,fEXPP	
			  ,fEXPVc	
			  ,fEXPVl	
			  ,fOCCMc	
			  ,fOCCMl	
			  ,fOCCMt	
			  ,fOCCP	
			  ,fOCCVc	
			  ,fOCCVl	
			  ,fVx		
			  ,fVy		
			  ,fVz		
			  ,fNx		
			  ,fNy		
			  ,fNz		
			  ,fPvar		
			  ,bRadialNozzle
			  ,bPipingAttached
			  ,fHorizontalRunLength
			  ,fCenterlineTangentDistance
			  ,fExitAngle
			  ,fBendRadMult )
		{
			m_mat = mat;
		}

		~CNozzle()
		{
		}

		/// <summary>
		/// The material name is added first, then the base entries. This needs m_mat to be
		/// non-null, or the call throws before any base property is listed.
		/// </summary>
		public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
		{
			Dictionary<string, string> list = GetProperties();
			string strValue = "" + m_mat.m_strName;
			string strKey = Properties.Resources.MaterialName;
			list.Add(strKey, strValue);
			// The base call adds its nozzle entries to the same list after the material entry, so
			// MaterialName must differ from all of their keys.
			base.UpdateiProperties(unit, unitLabel);
		}
	}
}
