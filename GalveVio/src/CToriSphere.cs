/*
 * CToriSphere is an Element head described by a crown and a knuckle radius, with sump-head checks
 * matching CSphere's. ComputeExtraHillsideLength measures on a sphere of crown radius plus
 * thickness and adds a further length once offset plus outerRadius reaches the shell radius.
 * GetDistanceFromTangent divides a chord height by m_headFactor. GetHeadDepth and
 * CalculateTorisphereHeadFactor apply the same crown–knuckle depth formula; the latter works on
 * its arguments and touches no field.
 */
using System;
using System.Linq;

namespace GalveVio
{
    public class CToriSphere : Element
    {
        public float m_fCrownRadius;
        public float m_fKnuckleRadius;
        public double m_headFactor;
        public bool m_bSumpHead;
        public bool m_bHeadColdSpun;
        public string m_strParentNozzle;
        public float m_fNozDistanceFromTangent;
        public float m_headHeight;

        public CToriSphere(int nType, int nFromNode, int nToNode, int nOrientation, float fInsideDiameter,
                            float fDistance, float fFinishedThkness, float fCorrosionAllowance, float fWindLoadDiameter,
                            float fLongSeamEfficiency, float fCircSeamEfficiency, float fInternalPressure, float fTempForInPressure,
                            float fExternalPressure, float fTempForExPressure, CMat mat, CBSMat bsMat, bool bOD, string strDesc,
                             bool bFatigue, bool bPWHT, bool bPreHeated, int nLongEffSel, int nCircEffSel,
                            float fExternalCA, float fNominalThkness, ref string[] cCWEData, float fVortex_Sif, float fCrownRadius, float fKnuckleRadius)
            : base(nType, nFromNode, nToNode, nOrientation, fInsideDiameter, fDistance, fFinishedThkness, fCorrosionAllowance, 
                    fWindLoadDiameter, fLongSeamEfficiency, fCircSeamEfficiency, fInternalPressure, fTempForInPressure,
                    fExternalPressure, fTempForExPressure, mat, bsMat, bOD, strDesc, bFatigue, bPWHT, bPreHeated, 
                    nLongEffSel,nCircEffSel,fExternalCA,fNominalThkness, ref cCWEData, fVortex_Sif)
        {
            m_details.Add(m_lstPlatform);
            m_details.Add(m_lstClip);
            m_fCrownRadius = fCrownRadius;
            m_fKnuckleRadius = fKnuckleRadius;
            // m_headFactor starts at 1.8 and nothing in this class changes it;
            // CalculateTorisphereHeadFactor returns a value but does not store it.
            m_headFactor = 1.8f;
            m_bSumpHead = false;
            m_bHeadColdSpun = false;

        }

        ~CToriSphere()
        {
        }

        public override bool IsSumpHead(string strNozzleID)
        {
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

        public override double ComputeExtraHillsideLength(double offset, double outerRadius, ref double height, double fDfrom)
        {
            float rad;

            rad = m_fCrownRadius * 2f;
            bool isknuckle=false;

            if (m_bOD)
            {
                // isknuckle is set once offset + outerRadius reaches 99.9% of the shell radius:
                // the stored half-diameter with m_bOD, or half-diameter plus thickness without.
                if(offset + outerRadius >= 0.999f * (m_fInsideDiameter / 2f))
                    isknuckle=true;
            }
            else
            {
                if(offset + outerRadius >= 0.999f * (m_fInsideDiameter / 2f + m_fFinishedThkness))
                    isknuckle=true;
            }

            float extraLength = 0;
            float angle_req = 0;
            float cosAlpha = 0;
            float radius = (rad + 2f * m_fFinishedThkness) / 2; // Computing tangent line;

            // Unlike CSphere, the ratio is capped at 1.0, so a ratio at or above 1 gives angle 0
            // and falls through to the sagitta branch. For example, crown 100, thickness 1, offset
            // 20 and outerRadius 5 give cos 0.25 and extra length 5 / 3.92 ≈ 1.28.
            cosAlpha = (float)Math.Abs(Math.Min(1.0, (offset + outerRadius)   / (float)radius)) ;  
            angle_req = (float)Math.Acos(cosAlpha);

            if (offset >0 && angle_req > 0)
                extraLength = (float)Math.Abs(outerRadius / Math.Tan(angle_req));
            else
                if (radius > outerRadius)
                {
                     extraLength = radius - (float)Math.Sqrt(radius * radius - outerRadius * outerRadius);
                }
           

            if(isknuckle)               
                extraLength +=  m_fDistance*12 + m_fKnuckleRadius;

            height += (float)extraLength;
            return extraLength;
        }

        public override float GetDistanceFromTangent(float fDistance)
        {
            float rad = GetInsideDiameter(0.0f) / 2f;
            m_fNozDistanceFromTangent = 0F;
            if (m_nOrientation == 2)
            {
                // Dividing by m_headFactor scales the chord height √(rad² − d²); with the default
                // 1.8, rad 50 and d 30 give 40 / 1.8 ≈ 22.2.
                m_fNozDistanceFromTangent = (float)Math.Sqrt(rad * rad - fDistance * fDistance) / (float)m_headFactor;
            }
            return m_fNozDistanceFromTangent;

        }

        public float CalculateTorisphereHeadFactor(float fTCR, float fTKR, float fInsideDiameter)
        {
            float sphereRadius = fTCR - fTKR;
            float knuckleOffset = 0.5f * fInsideDiameter - fTKR;
            // When the crown-minus-knuckle radius exceeds the knuckle centre's offset from the
            // axis, depth is the crown radius minus √radiusDiff. For example, TCR 100, TKR 10 and
            // diameter 100 give 8100 − 1600 = 6500, depth 100 − 80.6 ≈ 19.4 and factor 100 / 38.8
            // ≈ 2.58. Otherwise depth falls back to TKR / TCR times half the diameter.
            float radiusDiff = sphereRadius * sphereRadius - knuckleOffset * knuckleOffset;
            float headDepth;

            if (radiusDiff > 0f)
            {
                headDepth = fTCR - (float)Math.Pow(radiusDiff, 0.5);
            }
            else
            {
                headDepth = 0.5f * fTKR / fTCR * fInsideDiameter;
            }

            float headFactor = fInsideDiameter / (2.0f * headDepth);

            return headFactor;
        }

        public override float GetHeadDepth()
        {
            float sph_rad = m_fCrownRadius - m_fKnuckleRadius;
            float OD = 0.5f * (float)GetInsideDiameter(0.0f) - m_fKnuckleRadius;
            // Same depth rule as CalculateTorisphereHeadFactor, using the stored radii and
            // GetInsideDiameter(0.0f).
            float head_dia = sph_rad * sph_rad - OD * OD;

            float head_depth;
            if (head_dia > 0.0f)
            {
                head_depth = m_fCrownRadius - (float)Math.Pow(head_dia, 0.5);
            }
            else
            {
                head_depth = (float)(0.5f * m_fKnuckleRadius / m_fCrownRadius * GetInsideDiameter(0.0f));
            }

            return head_depth;
        }
    }
}
