/*
 * Holds a clip detail at a node: its layout angle, the clip's and an optional pad's dimensions,
 * and sustained, expansion and occasional values for P, Vc, Vl, Mc, Mt and Ml. Both constructors
 * pass node, ID and distance to CDetail and add parent codes 1 to 4 to m_validParents.
 * UpdateiProperties writes a subset of the fields into the dictionary from GetProperties and
 * scales lengths by the unit factor. The three getter overrides expose the angle and pad values.
 */
using System.Collections.Generic;

namespace GalveVio
{
	public class CClip : CDetail
	{
		/// <summary>
		/// The angle is stored as given, and UpdateiProperties shows it with a degree label and no
		/// unit scaling.
		/// </summary>
		public float m_fLayoutAngle;
		public float m_fCircLength;
		public float m_fLongLength;
		public float m_fClipThickness;
		public bool m_bUseKnKb;
		public float m_fFilletRadius;
		/// <summary>
		/// Each of P, Vc, Vl, Mc, Mt and Ml has one field for each of the sustained, expansion and
		/// occasional cases. None of these load fields is written to the property list.
		/// </summary>
		public float m_fPSustained;
		public float m_fPExpansion;
		public float m_fPOccasional;
		public float m_fVcSustained;
		public float m_fVcExpansion;
		public float m_fVcOccasional;
		public float m_fVlSustained;
		public float m_fVlExpansion;
		public float m_fVlOccasional;
		public float m_fMcSustained;
		public float m_fMcExpansion;
		public float m_fMcOccasional;
		public float m_fMtSustained;
		public float m_fMtExpansion;
		public float m_fMtOccasional;
		public float m_fMlSustained;
		public float m_fMlExpansion;
		public float m_fMlOccasional;
		/// <summary>
		/// Pad dimensions. GetPadDiameter returns m_fCircLengthPad.
		/// </summary>
		public float m_fCircLengthPad;
		public float m_fLongLengthPad;
		public float m_fPadThickness;
		public float m_fFilletRadiusPad;
		public bool m_bPadPresent;
		public bool m_bCircularClip;
		/// <summary>
		/// Neither constructor sets these two drawing flags, so they start as false.
		/// </summary>
		public bool m_bDrawingVerticalPlates;
		public bool m_bDrawingPadAsBlock;

		public CClip(int nFromNode, string strDetailID, float fDistance, float fLayoutAngle, float fCircLength, float fLongLength, 
		        bool bUseKnKb, float fFilletRadius, float fPSustained, float fPExpansion, float fPOccasional, 
		        float fVcSustained, float fVcExpansion, float fVcOccasional, float fVlSustained, float fVlExpansion, 
		        float fVlOccasional, float fMcSustained, float fMcExpansion, float fMcOccasional, float fMtSustained, 
		        float fMtExpansion, float fMtOccasional, float fMlSustained, float fMlExpansion, float fMlOccasional, 
		        float fCircLengthPad, float fLongLengthPad, float fPadThickness, float fFilletRadiusPad, bool bPadPresent, 
		        float fClipThickness, bool bCircularClip) : base(nFromNode, strDetailID, fDistance)
		{
			m_fLayoutAngle = fLayoutAngle;
			m_fCircLength = fCircLength;
			m_fLongLength = fLongLength;
			m_bUseKnKb = bUseKnKb;
			m_fFilletRadius = fFilletRadius;
			m_fPSustained = fPSustained;
			m_fPExpansion = fPExpansion;
			m_fPOccasional = fPOccasional;
			m_fVcSustained = fVcSustained;
			m_fVcExpansion = fVcExpansion;
			m_fVcOccasional = fVcOccasional;
			m_fVlSustained = fVlSustained;
			m_fVlExpansion = fVlExpansion;
			m_fVlOccasional = fVlOccasional;
			m_fMtSustained = fMtSustained;
			m_fMtExpansion = fMtExpansion;
			m_fMtOccasional = fMtOccasional;
			m_fMcSustained = fMcSustained;
			m_fMcExpansion = fMcExpansion;
			m_fMcOccasional = fMcOccasional;
			m_fMlSustained = fMlSustained;
			m_fMlExpansion = fMlExpansion;
			m_fMlOccasional = fMlOccasional;
			m_fCircLengthPad = fCircLengthPad;
			m_fLongLengthPad = fLongLengthPad;
			m_fPadThickness = fPadThickness;
			m_fFilletRadiusPad = fFilletRadiusPad;
			m_bPadPresent = bPadPresent;
			m_fClipThickness = fClipThickness;
			m_bCircularClip = bCircularClip;

			// The short constructor adds the same four parent codes, so a change here must be
			// matched there.
			m_validParents.Add(1);
			m_validParents.Add(2);
			m_validParents.Add(3);
			m_validParents.Add(4);
		}

		/// <summary>
		/// This form sets only the base fields and the parent codes, so every clip field stays at
		/// zero or false.
		/// </summary>
		public CClip(int nFromNode, string strDetailID, float fDistance ) : base(nFromNode, strDetailID, fDistance)
		{
			m_validParents.Add(1);
			m_validParents.Add(2);
			m_validParents.Add(3);
			m_validParents.Add(4);
		}

		public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
		{
			// Entries go into the dictionary that GetProperties returns. Dictionary.Add throws on
			// an existing key, so each key here must differ from the others and from any key
			// already present.
			Dictionary<string, string> list = GetProperties();
			string strValue = "";
			string strKey = "";

			list.Add(Properties.Resources.ElementDescription, m_strDetailID);
			list.Add(Properties.Resources.FromNode, "" + m_nFromNode);
			strValue = "" + m_fLayoutAngle;
			strKey = Properties.Resources.ClipLayoutAngle + " deg.";
			list.Add(strKey, strValue);
			// Each length is multiplied by unit.m_fThkness, and its key gets
			// unitLabel.m_strThkness appended. For example, m_fCircLength 10 with a factor of 2
			// gives the value "20".
			strValue = "" + m_fCircLength * unit.m_fThkness;
			strKey = Properties.Resources.ClipCircLength + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fLongLength * unit.m_fThkness;
			strKey = Properties.Resources.ClipLongLength + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fClipThickness * unit.m_fThkness;
			strKey = Properties.Resources.ClipThk + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fCircLengthPad * unit.m_fThkness;
			strKey = Properties.Resources.ClipCircLengthPad + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fLongLengthPad * unit.m_fThkness;
			strKey = Properties.Resources.ClipLongLengthPad + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fPadThickness * unit.m_fThkness;
			strKey = Properties.Resources.ClipPadThickness + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
			strValue = "" + m_fFilletRadiusPad * unit.m_fThkness;
			strKey = Properties.Resources.ClipFilletRadiusPad + " " + unitLabel.m_strThkness;
			list.Add(strKey, strValue);
		}

		public override float GetLayoutAngle()
		{
			return m_fLayoutAngle;
		}

		public override float GetPadThickness()
		{
			return m_fPadThickness;
		}

		/// <summary>
		/// Reports the pad's circumferential length as its diameter.
		/// </summary>
		public override float GetPadDiameter()
		{
			return m_fCircLengthPad;
		}
	}
}
