/*
 * Holds a half-pipe jacket attached to a vessel section and publishes its values as display
 * properties. Both constructors register parent type 1 as the only valid parent. UpdateiProperties
 * scales each stored value by its factor in CUnit, appends the matching CUnitLabel text to the
 * key, and adds the entry to the dictionary returned by GetProperties. The global design code
 * decides which of the two material records is shown.
 */
using System;
using System.Collections.Generic;
using GalveVio.Properties;

namespace GalveVio
{
	public class	CHalfPipeJacket:CDetail
	{
		public float	m_fLengthAlongShell;
		public float	m_fJacketTemperature;
		public float	m_fJacketPressure;
		public float	m_fCorrosionAll;
		public float	m_fJacketThickness;
		public float	m_fInnerRadius;
		/// <summary>
		/// Receives the whole-number nominal diameter from the constructor and stores it as a
		/// float.
		/// </summary>
		public float	m_nNominalSize;
		public float	m_fSpecificGravity;
		public float	m_fPitch;
		public float	m_fShellCorrosionAllowance;
		public float	m_fStartAngle;
        /// <summary>
        /// m_mat is shown when Global.g_nDesignCode is below 2, and m_bsMat otherwise.
        /// </summary>
        public CMat m_mat;
        public CBSMat m_bsMat;

		public CHalfPipeJacket(int nFromNode, string strDetailID, float fDistance, float fHeight, float fTemperature, 
							   float fPressure, CMat mat, float fCorrosion, float fThickness, float fRadius, 
							   int nNominalDiameter, float fSpecificGravity, float fPitch, float fShellCorrosionAllowance, 
							   float fStartAngle, CBSMat bsMat)
                               : base(nFromNode, strDetailID, fDistance)
		{
			m_fLengthAlongShell = fHeight;
			m_fJacketTemperature = fTemperature;
			m_fJacketPressure = fPressure;
			m_mat = mat;
			m_fCorrosionAll = fCorrosion;
			m_fJacketThickness = fThickness;
			m_fInnerRadius = fRadius;
			m_nNominalSize = nNominalDiameter;
			m_fSpecificGravity = fSpecificGravity;
			m_fPitch = fPitch;
			m_fShellCorrosionAllowance = fShellCorrosionAllowance;
			m_fStartAngle = fStartAngle;
			m_bsMat = bsMat;
			
			// Type 1 is the only parent type listed, matching the reader, which attaches jackets
			// only to elements whose type() is 1.
			m_validParents.Add(1);
		}

		/// <summary>
		/// This constructor leaves every jacket value at zero and both materials null, so
		/// UpdateiProperties skips the material entries.
		/// </summary>
		public CHalfPipeJacket(int nFromNode, string strDetailID, float fDistance)
            : base(nFromNode, strDetailID, fDistance)
		{
			m_validParents.Add(1);
		}

		/// <summary>
		/// Entries go in with Dictionary.Add, which throws if a key is already present, so the
		/// dictionary from GetProperties must not already hold any of these labels.
		/// </summary>
		public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            Dictionary<string, string> dictData = GetProperties();
            dictData.Add(Resources.ElementDescription, m_strDetailID);
            dictData.Add(Resources.FromNode, $"{m_nFromNode}");

            String strVal = $"{m_fLengthAlongShell * unit.m_fLength}";
            String strKey = Resources.HalfPipeJacLengthAlongShell + " " + unitLabel.m_strLength;
            dictData.Add(strKey, strVal ?? "");

            strVal = $"{m_fJacketTemperature * unit.m_fTemperature}";
            strKey = Resources.HalfPipeJacTemp + " " + unitLabel.m_strTemperature;
            dictData.Add(strKey, strVal ?? "");

            strVal = $"{m_fJacketPressure * unit.m_fPressure}";
            strKey = Resources.HalfPipeJacPressure + " " + unitLabel.m_strPressure;
            dictData.Add(strKey, strVal ?? "");

            strVal = $"{m_fCorrosionAll * unit.m_fThkness}";
            strKey = Resources.HalfPipeJacCorrosionAll + " " + unitLabel.m_strThkness;
            dictData.Add(strKey, strVal ?? "");

            // The inner radius is scaled and labelled with the thickness unit, not the length
            // unit.
            strVal = $"{m_fInnerRadius * unit.m_fThkness}";
            strKey = Resources.HalfPipeJacInnerRadius + " " + unitLabel.m_strThkness;
            dictData.Add(strKey, strVal ?? "");

            // Nominal size and specific gravity carry no unit and are shown as stored; the start
            // angle is labelled in degrees without scaling.
            strVal = $"{m_nNominalSize}";
            strKey = Resources.HalfPipeJacNominalSize;
            dictData.Add(strKey, strVal ?? "");

            strVal = $"{m_fSpecificGravity}";
            strKey = Resources.HalfPipeJacSpecificGravity;
            dictData.Add(strKey, strVal ?? "");

            strVal = $"{m_fPitch * unit.m_fDiameter}";
            strKey = Resources.HalfPipeJacPitch + " " + unitLabel.m_strDiameter;
            dictData.Add(strKey, strVal ?? "");

            strVal = $"{m_fShellCorrosionAllowance * unit.m_fThkness}";
            strKey = Resources.HalfPipeJacShellCorroAll + " " + unitLabel.m_strThkness;
            dictData.Add(strKey, strVal ?? "");

            strVal = $"{m_fStartAngle}";
            strKey = Resources.HalfPipeJacStartAngle + " deg.";
            dictData.Add(strKey, strVal ?? "");

            // A material row appears only when the chosen material exists and has a non-empty
            // name, and its density is shown unscaled.
            if (Global.g_nDesignCode < 2)
            {
                if (m_mat != null && m_mat.m_strName.CompareTo("") != 0)
                {
                    strVal = m_mat.m_strName ?? "";
                    strKey = Resources.MaterialName;
                    dictData.Add(strKey, strVal ?? "");

                    dictData.Add(Resources.MaterialDensity, $"{m_mat.m_fDensity}");
                }
            }
            else
            {
                if (m_bsMat!= null && m_bsMat.m_strName.CompareTo("") != 0)
                {
                    strVal = m_bsMat.m_strName ?? "";
                    strKey =  Resources.MaterialName;
                    dictData.Add(strKey, strVal ?? "");

                    dictData.Add(Resources.MaterialDensity, $"{m_bsMat.m_fDensity}");
                }
            }
        }
    }
}
