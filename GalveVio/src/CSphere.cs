/*
 * CSphere is an Element treated as a head: IsHead always returns true, and the nozzle-ID overload
 * of IsSumpHead also matches m_strParentNozzle without regard to case. Its geometry helpers share
 * one diameter rule: when m_bOD is set the stored diameter is reduced by two wall thicknesses. As
 * a result, the outer radius used by ComputeExtraHillsideLength and GetHeadDepth comes to
 * m_fInsideDiameter / 2 with m_bOD and (m_fInsideDiameter + 2 × thickness) / 2 without.
 */
using System;
using System.Linq;

namespace GalveVio
{
    public class CSphere : Element
    {
        public bool m_bSumpHead;
        public string m_strParentNozzle;
        public float m_fNozDistanceFromTangent;
        
        public CSphere(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter,
                            float fDistance, float fFinishedThkness, float fCorrosionAllowance, float fWindLoadDiameter,
                            float fLongSeamEfficiency, float fCircSeamEfficiency, float fInternalPressure, float fTempForInPressure,
                            float fExternalPressure, float fTempForExPressure, CMat mat, CBSMat bsMat, bool bOD, string strDesc,
                            bool bFatigue, bool bPWHT, bool bPreHeated, int nLongEffSel, int nCircEffSel, 
                            float fExternalCA, float fNominalThkness, ref string[] cCWEData, float fVortex_Sif)
            : base(nType, nFromNode, nToNode, nOrientation, fInsideDiameter, fDistance, fFinishedThkness, fCorrosionAllowance, 
                    fWindLoadDiameter, fLongSeamEfficiency, fCircSeamEfficiency, fInternalPressure, fTempForInPressure, 
                    fExternalPressure, fTempForExPressure, mat, bsMat, bOD, strDesc, bFatigue, bPWHT, bPreHeated,
                    nLongEffSel,nCircEffSel,fExternalCA,fNominalThkness, ref cCWEData, fVortex_Sif)
        {
            // Registers the platform and clip lists inherited from Element as this element's
            // details; a new sphere starts as not a sump head.
            m_details.Add(m_lstPlatform);
            m_details.Add(m_lstClip);
            m_bSumpHead = false;
        }

        ~CSphere()
        {
        }

        public override bool IsSumpHead(string strNozzleID)
        {
            // Both conditions must hold; a null m_strParentNozzle equals only a null ID.
            return string.Equals(m_strParentNozzle, strNozzleID, StringComparison.OrdinalIgnoreCase) && m_bSumpHead;
        }

        public override bool IsSumpHead()
        {
            return m_bSumpHead;
        }

        public override bool IsHead()
        {
            return true;
        }

        public override double ComputeExtraHillsideLength(double offset, double outerRadius, ref double height,double fDfrom)
        {
            float rad;

            if (m_bOD)
            {
                rad = m_fInsideDiameter - 2f * m_fFinishedThkness;
            }
            else
            {
                rad = m_fInsideDiameter;
            }

            float extraLength = 0;
            float angle_req = 0;
            float cosAlpha = 0;
            float radius = (rad + 2f * m_fFinishedThkness) / 2; // Computing tangent line;

            // The ratio is capped at 0.99, so the angle stays at least acos(0.99), about 0.14 rad,
            // and the tangent below is never zero. For example, radius 51, offset 20 and
            // outerRadius 5 give cos 0.49, angle 1.06 rad and extra length 5 / 1.78 ≈ 2.8.
            cosAlpha = (float)Math.Abs(Math.Min(0.99f, (offset+outerRadius) / (float)radius)) ;  
            angle_req = (float)Math.Acos(cosAlpha);

            if (offset > 0 && angle_req > 0)
                extraLength = (float)Math.Abs(outerRadius / Math.Tan(angle_req));
            else
                if (radius > outerRadius)
                {
                    // With no positive offset, the extra length is the sagitta of the sphere over
                    // a circle of outerRadius: radius 51 and outerRadius 5 give 51 − √2576 ≈ 0.25.
                    extraLength = radius - (float)Math.Sqrt(radius * radius - outerRadius * outerRadius);
                }

            height += (float)extraLength;

            return extraLength;
        }

        public override float GetDistanceFromTangent(float fDistance)
        {
            float rad = m_fInsideDiameter / 2f;
            if (m_bOD)
            {
                rad = (m_fInsideDiameter -  2f * m_fFinishedThkness) / 2f;            
            }

            m_fNozDistanceFromTangent = 0F;
            if (m_nOrientation == 2)
            {
                // Only orientation 2 gives a nonzero distance, the chord height √(rad² − d²); for
                // example, rad 50 and d 30 give 40. The result is also kept in
                // m_fNozDistanceFromTangent, and Math.Sqrt returns NaN when |d| exceeds rad.
                m_fNozDistanceFromTangent = (float)Math.Sqrt(rad * rad - fDistance * fDistance);
            }
            return m_fNozDistanceFromTangent;
        }
        public override float GetHeadDepth()
        {
            float rad;
            if (m_bOD)
            {
                rad = m_fInsideDiameter - 2f * m_fFinishedThkness;
            }
            else
            {
                rad = m_fInsideDiameter;
            }
            return (rad + 2f * m_fFinishedThkness) / 2;
        }
    }
}
