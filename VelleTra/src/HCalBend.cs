using GalveVio;

namespace VelleTra
{
    /// <summary>
    /// Bend of a pipe between two straight runs.
    /// </summary>
    public class HCalBend
    {
        /// <summary>
        /// The bend angle in degrees: the angle between the run from point 1 to point 2 and the run
        /// from point 3 to point 4.
        /// </summary>
        public void CalculateBend(double dX1, double dY1, double dZ1, double dX2, double dY2, double dZ2,
            double dX3, double dY3, double dZ3, double dX4, double dY4, double dZ4,
            float fPipeRadius, float fBendRadius, ref float fBendAngle)
        {
            fBendAngle = new CVector3D(dX1, dY1, dZ1, dX2, dY2, dZ2) ^ new CVector3D(dX3, dY3, dZ3, dX4, dY4, dZ4);
        }
    }
}
