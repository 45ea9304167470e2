/*
 * Models a straight cylindrical vessel section. The constructor hands all data to Element and
 * registers which detail lists the section accepts, and ComputeExtraHillsideLength works out how
 * far a nozzle offset from the axis reaches into the curved wall.
 */
using System;

namespace GalveVio
{
	public class CCylinder: Element
	{
		public CCylinder()
		{
		}
		public CCylinder(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter, float fDistance, 
						 float fFinishedThkness, float fCorrosionAllowance, float fWindLoadDiameter, float fLongSeamEfficiency, float fCircSeamEfficiency, 
						 float fInternalPressure, float fTempForInPressure, float fExternalPressure, float fTempForExPressure, 
					     CMat mat, CBSMat bsMat, bool bOD, string strDesc, bool bFatigue, bool bPWHT, bool bPreHeated, int nLongEffSel, 
						 int nCircEffSel, float fExternalCA, float fNominalThkness, ref string[] cCWEData, float fVortex_Sif)
                        : base(nType, nFromNode, nToNode, nOrientation, fInsideDiameter, fDistance, fFinishedThkness, fCorrosionAllowance, fWindLoadDiameter, fLongSeamEfficiency, fCircSeamEfficiency,
							   fInternalPressure, fTempForInPressure, fExternalPressure, fTempForExPressure,
							   mat, bsMat, bOD, strDesc, bFatigue, bPWHT, bPreHeated, nLongEffSel, nCircEffSel,
							   fExternalCA, fNominalThkness, ref cCWEData, fVortex_Sif)
		{
			// Cylinders accept saddles, rings, trays, platforms and clips, the widest set among
			// the section types here.
			m_details.Add(m_lstSaddle);
			m_details.Add(m_lstRing);
			m_details.Add(m_lstTray);
			m_details.Add(m_lstPlatform);
            m_details.Add(m_lstClip);

		}
		~CCylinder()
		{
		}

        /// <summary>
        /// Returns the extra length and also adds it to height, so callers that pass the same
        /// variable accumulate a running total.
        /// </summary>
        public override double ComputeExtraHillsideLength(double offset, double outerRadius, ref double height, double fDfrom)
        {

            double len = 0.0;
            double d, offsetLength, offsetLength2, dRadius;
            // Outside-diameter input is reduced by two wall thicknesses to give the bore.
            if (m_bOD)
            {
                d = m_fInsideDiameter - 2 * m_fFinishedThkness;
            }
            else
            {
                d = m_fInsideDiameter;
            }

            offsetLength = offset + outerRadius;
            offsetLength2 = offset;
            dRadius = d / 2.0f;

            // When both nozzle edges are inside the bore, the result is the chord difference:
            // radius 10, offset 6 and outer radius 2 give 8 - 6 = 2.
            if (offsetLength2 < dRadius && offsetLength < dRadius)
            {
                double alpha1 = Math.Sqrt(dRadius * dRadius - offsetLength2 * offsetLength2);
                double alpha2 = Math.Sqrt(dRadius * dRadius - offsetLength * offsetLength);
                len = Math.Abs(alpha1 - alpha2);
            }
            else if ((offsetLength <= (dRadius + m_fFinishedThkness)) && offsetLength2 < dRadius)
            {
                len = Math.Sqrt(dRadius * dRadius - offsetLength2 * offsetLength2);
            }

            height = height + len;
            return len;
        } 


    } // End of class CCylinder
}	// End of namespace GalveVio
