/*
 * Holds a mutable point whose public X, Y and Z coordinates start at zero.
 */
namespace VelleTra
{
    public class IPoint
    {
        public double X;
        public double Y;
        public double Z;
        public IPoint()
        {
        }

        ~IPoint()
        {
        }

        /// <summary>
        /// Overwrites all three coordinates in one call.
        /// </summary>
        public void Set(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
