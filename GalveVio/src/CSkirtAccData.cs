/*
 * Holds skirt accessory data: a starting node, a cut height, an opening count and a
 * two-dimensional table of openings.
 */
namespace GalveVio
{
    public class CSkirtAccData
    {
        public int m_nFromNode;
        public float m_fCutHeight;
        public int m_nNumOpenings;
        public float[,] m_fOpeningData;        //width, length, angle

        public CSkirtAccData(int nFromNode, float fCutHeight, int nNumOpenings, float[,] fOpeningData)
        {
        }

        public CSkirtAccData()
        {
        }

        ~CSkirtAccData()
        {
        }
    }
}
