/*
 * Stores the large and small radius and thickness of a toriconical shell, together with a head
 * type code and a crown radius.
 */
namespace GalveVio
{
    /// <summary>
    /// 环锥壳体和锥形封头的信息，即环锥壳体与锥形封头相接处的锥形部件信息
    /// </summary>
    public class CToricone
    {
        public float m_fLargeRadius;    // 环锥壳体大半径尺寸
        public float m_fLargeThkness;   // 环锥壳体大半径厚度
        public float m_fSmallRadius;    // 环锥壳体小半径尺寸
        public float m_fSmallThkness;   // 环锥壳体小半径厚度
        public int m_nHeadType;        // 锥形封头类型
        //        0 = ASME Ellipse, 1 = Torispherical, 
        //        2 = Hemispherical, 3 = Conical,
        //        -999 = No Head
        public float m_fCrownRadius;    // 锥形封头大半径尺寸

        /// <summary>
        /// There is no parameterless constructor, so every instance needs all six values. They are
        /// copied as given with no range checks, so a zero radius or an unlisted type code is kept.
        /// </summary>
        public CToricone(
            float fLargeRadius,
            float fLargeThkness,
            float fSmallRadius,
            float fSmallThkness,
            int nHeadType,
            float fCrownRadius)
        {
            m_fLargeRadius = fLargeRadius;
            m_fLargeThkness = fLargeThkness;
            m_fSmallRadius = fSmallRadius;
            m_fSmallThkness = fSmallThkness;
            m_nHeadType = nHeadType;
            m_fCrownRadius = fCrownRadius;
        }

        ~CToricone()
        {

        }
    }
}
