/*
 * Models an elliptical head whose depth is the inner radius divided by m_fHeadFactor. Besides the
 * shell data, it keeps sump-head state tied to a parent nozzle ID. It answers the head queries,
 * gives a nozzle's distance from the tangent line, and computes the extra hillside length for an
 * off-axis nozzle.
 */
using System;

namespace GalveVio
{
	public class	CEllipse:Element
	{
		public float	m_fHeadFactor;		    // Head Factor
		public float	m_fInsideDepth;			// Inside Depth
		/// <summary>
		/// m_bSumpHead starts false and m_strParentNozzle null, so IsSumpHead returns true only
		/// after something else sets both.
		/// </summary>
		public bool		m_bSumpHead;			// Sump Head
		public bool		m_bHeadColdSpun;		// Cold Spun
		public string	m_strParentNozzle;		// Parent Nozzle's ID
		public float	m_fNozDistanceFromTangent;		// Nozzle's distance from tangent : SumpHead Only
		public float	m_fInnerHeight;
		public float	m_fOuterHeight;

		public CEllipse(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter, float fDistance, 
						float fFinishedThkness, float fCorrosionAllowance, float fWindLoadDiameter, float fLongSeamEfficiency, 
						float fCircSeamEfficiency, float fInternalPressure, float fTempForInPressure, float fExternalPressure,
						float fTempForExPressure, CMat mat, CBSMat bsMat, bool bOD, string strDesc, bool bFatigue, bool bPWHT, 
						bool bPreHeated, int nLongEffSel, int nCircEffSel, float fExternalCA, float fNominalThkness, ref string[] cCWEData,
						float fVortex_Sif, float fHeadFactor, float fInsideDepth)
                        : base(nType, nFromNode, nToNode, nOrientation, fInsideDiameter, fDistance, fFinishedThkness, fCorrosionAllowance, fWindLoadDiameter, fLongSeamEfficiency, fCircSeamEfficiency,
							   fInternalPressure, fTempForInPressure, fExternalPressure, fTempForExPressure, 
							   mat, bsMat, bOD, strDesc, bFatigue, bPWHT, bPreHeated, nLongEffSel, nCircEffSel, 
							   fExternalCA, fNominalThkness, ref cCWEData, fVortex_Sif)
		{
			m_details.Add(m_lstPlatform);
			m_details.Add(m_lstClip);

			m_fHeadFactor = fHeadFactor;
			m_fInsideDepth = fInsideDepth;
			m_bSumpHead = false;
			m_bHeadColdSpun = false;
			m_fInnerHeight = 0f;
			m_fOuterHeight = 0f;
		}
		
		/// <summary>
		/// Nozzle IDs are compared without regard to case.
		/// </summary>
		public override bool IsSumpHead(string strNozzleID)
		{
			if(string.Equals(m_strParentNozzle,strNozzleID,StringComparison.OrdinalIgnoreCase) && m_bSumpHead)
				return	true;
			else
				return	false;
		}
		
		public override bool	IsSumpHead()
		{
			return	m_bSumpHead;
		}

		/// <summary>
		/// Gives the inner radius over the head factor: inside diameter 48 with factor 2 gives 24/2
		/// = 12. A zero factor gives infinity.
		/// </summary>
		public override float		GetHeadDepth()
		{
			float	d;
			if(m_bOD)
			{
				d = (m_fInsideDiameter - 2f*m_fFinishedThkness)/2f;
			}
			else
			{
				d = m_fInsideDiameter/2f;
			}

			return	d/m_fHeadFactor;
		}

		public override bool IsHead()
		{
			return true;
		}
        public override double ComputeExtraHillsideLength(double offset, double outerRadius, ref double height, double fDfrom)
		{
			// A polynomial in the head factor; factor 2 gives 0.16 + 0.62 + 0.12 = 0.90, which
			// scales the diameter below.
			float	headFactor = 0.16f + 0.31f * m_fHeadFactor + 0.03f * m_fHeadFactor * m_fHeadFactor;
			bool	bReinforce = false;
			
			// Saddle will be put on the tangent point, assume every nozzle are located inside
			// 75% area of the head

			float	d;
			if(m_bOD)
			{
				d = (m_fInsideDiameter - 2f*m_fFinishedThkness);
			}
			else
			{
				d = m_fInsideDiameter;
			}
			// A nozzle whose outer edge reaches 99.9% of the outer radius is flagged for extra
			// length.
			if(offset + outerRadius >= 0.999f*(d/2f + m_fFinishedThkness))
			{
				bReinforce = true;
			}

			d = 2.0f * d * headFactor;

			float	len1 = 0f, alpha2 = 0f, cla;

			float	D2, R;

			D2 = (d + 2 * m_fFinishedThkness)/2;

			// The ratio is clamped at 1 so Acos stays defined; an edge at or beyond D2 gives angle
			// 0 and falls to the later branches.
			cla = (float)Math.Abs(Math.Min(1.0,  (offset + outerRadius) / D2));

			alpha2 = (float)Math.Acos(cla);

			// Worked case: diameter 48, thickness 0.5 and factor 2 give D2 = 43.7. Offset 10 with
			// outer radius 2 then gives cla ≈ 0.275, alpha2 ≈ 1.29 rad and R ≈ 2/3.50 ≈ 0.57.
			if ((offset > 0.0) && alpha2 > 0)
			{
				R = (float)Math.Abs(outerRadius / Math.Tan(alpha2));
			}
			else if(D2 > outerRadius)
			{
				R = D2 - (float)Math.Sqrt(D2 * D2 - outerRadius * outerRadius);
			}
			else
			{
				R = 0.0f;
			}

			// Flagged nozzles add m_fDistance times 12 plus one sixteenth of the inside diameter.
			if(bReinforce == true) len1 = R + m_fDistance*12 + 0.0625f*m_fInsideDiameter;
			else len1 = R;

			height = height + len1;
			return len1;
		}

		public override float GetDistanceFromTangent(float fDistance) 
		{
			float	radius;

			radius = m_fInsideDiameter/2f;
			if(m_bOD)
			{
				radius = (m_fInsideDiameter - 2f * m_fFinishedThkness)/2f;
			}

			//initialize nozzle distance from tangent
			m_fNozDistanceFromTangent = 0;
			// Only orientation 2 gets a nonzero value, and the field is overwritten on each call.
			// A distance larger than the radius makes Math.Sqrt return NaN.
			if(m_nOrientation == 2)
			{
				m_fNozDistanceFromTangent = (float)Math.Sqrt(radius * radius - fDistance * fDistance)/m_fHeadFactor;
			}
            return m_fNozDistanceFromTangent;
		} 
	}
}
