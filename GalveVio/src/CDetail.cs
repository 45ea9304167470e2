/*
 * Base for details that hang off an element at a node and a distance. Each detail keeps a list of
 * allowed parent types, a property dictionary exposed by GetProperties, and geometry getters that
 * return 1 unless a subclass overrides them.
 */
using System.Collections.Generic;

namespace GalveVio
{
    public abstract class CDetail
    {
        public int m_nFromNode;
        public string m_strDetailID;
        public float m_fDistance;
        public Element m_pParent;
        /// <summary>
        /// Holds the type codes compared against Element.type(); it starts empty, so IsValidParent
        /// returns false until entries are added.
        /// </summary>
        public List<int> m_validParents;

        public abstract void UpdateiProperties(CUnit unit, CUnitLabel unitLabel);
        /// <summary>
        /// Created once in each constructor and never replaced, so GetProperties always returns the
        /// same instance and callers' changes show up here.
        /// </summary>
        private Dictionary<string, string> propertyDictionary;

        public CDetail()
        {
            m_validParents = new List<int>();
            propertyDictionary = new Dictionary<string, string>();
        }

        public CDetail(int nFromNode, string strDetailID, float fDistance)
        {
            m_nFromNode = nFromNode;
            // Trim throws NullReferenceException if strDetailID is null; m_pParent stays null
            // until it is set elsewhere.
            m_strDetailID = strDetailID.Trim();
            m_fDistance = fDistance;
            m_pParent = null;
            m_validParents = new List<int>();
            propertyDictionary = new Dictionary<string, string>();
        }

        ~CDetail()
        {
	
        }

        /// <summary>
        /// Linear scan that widens each int entry to long for the comparison; pParent must not be
        /// null, and duplicate entries do no harm.
        /// </summary>
        public bool IsValidParent(Element pParent)
        {
            long type = pParent.type();

            for (int i = 0; i < m_validParents.Count; i++)
            {
                long parent = m_validParents[i];
                if (parent == type)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// This getter and the two below all default to 1.
        /// </summary>
        public virtual float GetPadDiameter()
        {
            return 1;
        }

        public virtual float GetLayoutAngle()
        {
            return 1;
        }
        public virtual float GetPadThickness()
        {
            return 1;
        }

        public Dictionary<string, string> GetProperties()
        {
            return propertyDictionary;
        }
    }
}
