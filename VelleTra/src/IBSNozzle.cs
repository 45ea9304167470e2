/*
 * Builds a nozzle object whose constructor preallocates twenty point objects and a
 * thirty-six-entry radius array.
 */
namespace VelleTra
{
    public class IBSNozzle : INozzleBase
    {
        private IPoint[] m_XYZpts;
        private double[] m_radii;


        public IBSNozzle()
        {
            m_XYZpts = new IPoint[20];
            // Each slot gets its own IPoint instance, so no entry in the point array is left null.
            for (int c = 0; c < m_XYZpts.Length; c++)
            {
                m_XYZpts[c] = new IPoint();
            }

            // Radii start at 0.0, the default for a new double array.
            m_radii = new double[36];
        }

        ~IBSNozzle()
        {
        }



    }
}
