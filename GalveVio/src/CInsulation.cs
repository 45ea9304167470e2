/*
 * Holds one insulation detail (height, thickness, density and composition) attached to an element,
 * and turns it into display properties in the user's units. The constructor records which parent
 * element types may carry it, and UpdateiProperties fills the base class's property dictionary
 * with labelled, unit-converted values.
 */
using System.Collections.Generic;
using GalveVio.Properties;

namespace GalveVio
{
    public class CInsulation : CDetail
    {
        public float m_fHeight;
        public float m_fThkness;
        public float m_fDensity;
        public string m_strComposition;


        //cpp's OnProperties calls this
        public CInsulation(int nFromNode, string strDetailID, float fDistance, float fHeight, float fThkness, float fDensity, string strComposition) : base(nFromNode, strDetailID, fDistance)
        {
            m_fHeight = fHeight;
            m_fThkness = fThkness;
            m_fDensity = fDensity;
            m_strComposition = strComposition;
            // Accepts parent type codes 1 through 8.
            m_validParents.Add(1);
            m_validParents.Add(2);
            m_validParents.Add(3);
            m_validParents.Add(4);
            m_validParents.Add(5);
            m_validParents.Add(6);
            m_validParents.Add(7);
            m_validParents.Add(8);
        }

        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            // Dictionary.Add throws on a key already present, so this expects GetProperties to
            // return a dictionary without these keys.
            Dictionary<string, string> prop = GetProperties();
            prop.Add(Resources.ElementDescription, m_strDetailID);

            prop.Add(Resources.FromNode, string.Format("{0}", m_nFromNode));

            // Stored values are multiplied by the unit factor, so a height of 1.5 with m_fLength
            // 1000 shows as "1500"; the unit label goes into the key, not the value.
            string strInsHeight = "" + (m_fHeight * unit.m_fLength);
            string strKey = Resources.InsulationHeightLength + " " + unitLabel.m_strLength;
            prop.Add(strKey, strInsHeight ?? "");

            string strInsThkness = "" + (m_fThkness * unit.m_fThkness);
            string strThknessKey = Resources.InsulationThickness + " " + unitLabel.m_strThkness;
            prop.Add(strThknessKey, strInsThkness ?? "");


            string strInsDensity = "" + (m_fDensity * unit.m_fInsulDensity);
            string strKeyDen = Resources.InsulationDensity + " " + unitLabel.m_strInsulDensity;
            prop.Add(strKeyDen, strInsDensity ?? "");

            string strInsComposition = m_strComposition;
            string strComposition = Resources.InsulationComposition;
            // A null composition is shown as an empty string.
            prop.Add(strComposition, strInsComposition ?? "");

        }
    }
}
