/*
 * CTray is a CDetail holding tray spacing, count, unit weight, liquid height, liquid density and
 * ring-bar weight, and it accepts a cylinder as parent. UpdateiProperties writes those values into
 * the property dictionary, converted by CUnit factors and labelled with CUnitLabel unit strings.
 */
using System.Collections.Generic;

namespace GalveVio
{
    public class CTray : CDetail
    {
        public float m_fSpacing;
        public int m_nNumber;
        public float m_fUnitWeight;
        public float m_fLiquidHeight;
        public float m_fLiquidDensity;
        public float m_fRingBarWeight;

        public CTray(int nFromNode, string strDetailID, float fDistance,
                        float fSpacing, int nNumber, float fUnitWeight, float fLiquidHeight, float fLiquidDensity,
                        float fRingBarWeight)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_fSpacing = fSpacing;
            m_nNumber = nNumber;
            m_fUnitWeight = fUnitWeight;
            m_fLiquidHeight = fLiquidHeight;
            m_fLiquidDensity = fLiquidDensity;
            m_fRingBarWeight = fRingBarWeight;
            // Cylinder is the one parent type this constructor adds to m_validParents.
            m_validParents.Add(Element.ProductType.T_CYLINDER);
        }

       /// <summary>
       /// Sets only the base fields and the cylinder parent, leaving every tray value at 0.
       /// </summary>
       private CTray(int nFromNode, string strDetailID, float fDistance)
            :base(nFromNode, strDetailID, fDistance)
        {
            m_validParents.Add(Element.ProductType.T_CYLINDER);

        }

     
       public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
             Dictionary<string, string> iProperties;
            iProperties = this.GetProperties();
            // Dictionary.Add throws on a duplicate key, so every key written here must be absent
            // from the dictionary GetProperties returns.
            iProperties.Add(Properties.Resources.ElementDescription, m_strDetailID);
            iProperties.Add(Properties.Resources.FromNode, m_nFromNode.ToString());



            // Each value is the stored number times a CUnit factor, and its key is the resource
            // label plus the unit label; for example, spacing 2 with m_fDiameter 12 is written as
            // "24". Liquid height reuses the diameter factor and label, and ring-bar weight uses
            // the force ones.
            string pValue = (m_fSpacing * unit.m_fDiameter).ToString();
            string pProperty = Properties.Resources.TraySpacing + " " + unitLabel.m_strDiameter;
            iProperties.Add(pProperty, pValue ?? "");      

            pValue = m_nNumber.ToString();
            pProperty = Properties.Resources.TrayNumber;
            iProperties.Add(pProperty, pValue ?? "");

            pValue = (m_fUnitWeight * unit.m_fTrayWeight).ToString();
            pProperty = Properties.Resources.TrayUnitWeight + " " + unitLabel.m_strTrayWeight;
            iProperties.Add(pProperty, pValue ?? "");

            pValue = (m_fLiquidHeight * unit.m_fDiameter).ToString();
            pProperty = Properties.Resources.TrayLiquidHeight + " " + unitLabel.m_strDiameter;
            iProperties.Add(pProperty, pValue ?? "");

            pValue = (m_fLiquidDensity * unit.m_fFluidDensity).ToString();
            pProperty = Properties.Resources.TrayLiquidDensity + " " + unitLabel.m_strFluidDensity;
            iProperties.Add(pProperty, pValue ?? "");

            pValue = (m_fRingBarWeight * unit.m_fForce).ToString();
            pProperty = Properties.Resources.TrayRingBarWeight + " " + unitLabel.m_strForce;
            iProperties.Add(pProperty, pValue ?? "");



        }
    }
}
