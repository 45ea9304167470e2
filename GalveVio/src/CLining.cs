/*
 * Stores the cylindrical length, thickness and density of a lining or insulation layer on a parent
 * element and lists them in display units for the property view.
 */
using System.Data.Sql;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace GalveVio
{
    public class CLining : CDetail
    {
        public float m_fHeight;      //cylindrical length for insulation or lining
        public float m_fThkness;     // thickness for insulation or lining
        public float m_fDensity;     // density for insulation or lining
        public CLining(int nFromNode
                    , string strDetailID
                    , float fDistance
                    , float fHeight
                    , float fThkness
                    , float fDensity)
            : base(nFromNode, strDetailID, fDistance)
        {
            m_fHeight = fHeight;
            m_fThkness = fThkness;
            m_fDensity = fDensity;
            // Registers parent codes 1 through 8, a wider set than the leg or lifting lug details
            // accept.
            m_validParents.Add(1);
            m_validParents.Add(2);          
            m_validParents.Add(3);
            m_validParents.Add(4);
            m_validParents.Add(5);
            m_validParents.Add(6);
            m_validParents.Add(7);
            m_validParents.Add(8);
        }

        /// <summary>
        /// Each value uses its own factor: height the length factor, thickness the thickness
        /// factor, density the insulation density factor, so density 8 with factor 16 lists 128.
        /// Dictionary.Add throws if a key is already present.
        /// </summary>
        public override void UpdateiProperties(CUnit unit, CUnitLabel unitLabel)
        {
            Dictionary<string, string> dicProperties = GetProperties();
            dicProperties.Add(Properties.Resources.ElementDescription, m_strDetailID);
            dicProperties.Add(Properties.Resources.FromNode, m_nFromNode.ToString());
            string szValue = ((float)(m_fHeight * unit.m_fLength)).ToString();
            string szDescription = Properties.Resources.LiningHeight + " " + unitLabel.m_strLength;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fThkness * unit.m_fThkness)).ToString();
            szDescription = Properties.Resources.LiningThk + " " + unitLabel.m_strThkness;
            dicProperties.Add(szDescription, szValue ?? "");
            szValue = ((float)(m_fDensity * unit.m_fInsulDensity)).ToString();
            szDescription = Properties.Resources.LiningDensity + " " + unitLabel.m_strInsulDensity;
            dicProperties.Add(szDescription, szValue ?? "");
        }
      
    }
}
