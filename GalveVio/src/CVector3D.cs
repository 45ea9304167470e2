/*
 * Describes a straight segment from a start point to an end point. The six-argument constructor
 * computes everything once: the segment length, the angle to each axis, the tilt from the Z axis
 * and a normal lying in the XY plane. Operator ^ gives the angle between two segments. After the
 * default constructor the arrays are null, so the normal getters throw.
 */
using System;
using System.Runtime.InteropServices;

namespace GalveVio
{
    public class CVector3D
    {
        /// <summary>
        /// Set to false by the constructor. When true, CalcHeight measures to Weld1 instead of the
        /// end point.
        /// </summary>
        public bool bCorrected;

        private float[] BN;

        private float fX;
        private float fY;
        private float fZ;

        private float tX;
        private float tY;
        private float tZ;

        private float dZ;
        private float dY;
        private float dX;

        private float xRot;
        private float yRot;
        private float zRot;

        private double height;

        private float[] Weld1;
        private float[] Weld2;

        private float theta;
        private float[] N;

        public CVector3D()
        {
            
        }
        ~CVector3D()
        {

        }
        /// <summary>
        /// The order of steps matters. The deltas must exist before CalcRotation reads them, height
        /// must be set before CalcDirection reads it, and N must be allocated before CalcRotation
        /// writes it. CalcHeight runs before Weld1 is allocated, which works only because
        /// bCorrected is already false.
        /// </summary>
        public CVector3D(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            N = new float[3];
            bCorrected = false;

            BN = new float[3];
            BN[0] = BN[1] = BN[2] = 0f;

            fX = (float)x1;
            fY = (float)y1;
            fZ = (float)z1;


            tX = (float)x2;
            tY = (float)y2;
            tZ = (float)z2;


            dX = tX - fX;
            dY = tY - fY;
            dZ = tZ - fZ;


            height = CalcHeight();

            xRot = CalcDirection(tX - fX);
            yRot = CalcDirection(tY - fY);
            zRot = CalcDirection(tZ - fZ);

            Weld1 = new float[3];
            Weld2 = new float[3];

            theta = CalcRotation();
        }

        private float CalcHeight()
        {
            float deltaX = (bCorrected ? Weld1[0] : tX) - fX;
            float deltaY = (bCorrected ? Weld1[1] : tY) - fY;
            float deltaZ = (bCorrected ? Weld1[2] : tZ) - fZ;

            float height = (float)Math.Sqrt(deltaX * deltaX + deltaY * deltaY + deltaZ * deltaZ);

            return height;
        }

        private float CalcDirection(float delta)
        {
            // Segments of length 0.01 or less report 0 for every axis angle.
            if(height <= 0.01)
                return 0f;

            // Both values are truncated toward zero to three decimals, so 0.12345 becomes 0.123.
            int delta3 = (int)(delta * 1000d);
            int height3 = (int)(height * 1000);

            double deltA = delta3 / 1000d;
            double heighT = height3 / 1000d;

            // Q is the cosine of the angle to the axis; the clamp keeps rounding from pushing Acos
            // out of range. Example: from (0,0,0) to (3,4,0) the length is 5, giving about 53.13
            // degrees to X, 36.87 to Y and 90 to Z.
            double Q = deltA / heighT;

            if (Q > 1)
                Q = 1;

            double result = Math.Acos(Q);

            return (float)(180 * (float)result / Math.PI);
        }
        
        private float CalcRotation()
        {
            float[] deltaS = new float[3];

            deltaS[0] = dX;
            deltaS[1] = dY;
            deltaS[2] = dZ;

            float s,o;
            // The length is recomputed through CalcHeight here rather than read from the height
            // field.
            float h = CalcHeight();
            if (h > 0)
            {
                // o is the cosine of the tilt from +Z, and s (below) is its sine, found from the
                // horizontal length over the full length.
                o = deltaS[2] / h;
            }
            else
            {
                o = 0;
            }

            // The vector (dY, -dX, 0) is perpendicular to the segment's horizontal projection and
            // is not normalised. Example: (3,4,0) gives (4,-3,0), and a vertical segment gives
            // (0,0,0).
            N[0] = deltaS[1];
            N[1] = -deltaS[0];
            N[2] = 0;

            if (o != 0)
            {
                s = (float)(Math.Sqrt((deltaS[0] * deltaS[0] + deltaS[1] * deltaS[1])) / Math.Sqrt((deltaS[0] * deltaS[0] + deltaS[1] * deltaS[1] + deltaS[2] * deltaS[2])));
  
            }
            else
            {
                s = 0;
            }
            if (o == 0)
            {                
                theta =(float)( Math.Acos(Global.DegreeToRadian(0)));
            }
            else
            {
                // Example: a segment from (0,0,0) to (1,0,1) has s and o both about 0.707, so
                // theta is 45 degrees.
                theta = (float)(Math.Atan(s / o));
            }


            // Atan only covers -90 to 90 degrees, so downward segments are shifted by pi into the
            // 90 to 180 range. Example: from (0,0,0) to (0,0,-1), atan(0) becomes 180 degrees.
            if (deltaS[2] < 0)
                theta = theta + (float)Math.PI;


            // The theta field holds radians only inside this method; the constructor then
            // overwrites it with this result in degrees.
            return (float)(theta * 180 / Math.PI);

        }

        /// <summary>
        /// Returns the value computed at construction; changing bCorrected later does not update
        /// it.
        /// </summary>
        public float GetHeight()
        {
            return (float)height;
        }

        /// <summary>
        /// Angle in degrees between the two segment directions, from 0 to 180: (1,0,0) and (0,1,0)
        /// give 90.
        /// </summary>
        public static float operator ^ ( CVector3D prev, CVector3D next)
        {
            // Uses the end point minus the start point of each segment and ignores bCorrected and
            // Weld1.
            double[] vTemp1 = { prev.tX - prev.fX, prev.tY - prev.fY, prev.tZ - prev.fZ };
            double[] vTemp2 = { next.tX - next.fX, next.tY - next.fY, next.tZ - next.fZ };

            double fDot = vTemp1[0] * vTemp2[0] + vTemp1[1] * vTemp2[1] + vTemp1[2] * vTemp2[2];
            double fLengths = Math.Sqrt(vTemp1[0] * vTemp1[0] + vTemp1[1] * vTemp1[1] + vTemp1[2] * vTemp1[2])
                * Math.Sqrt(vTemp2[0] * vTemp2[0] + vTemp2[1] * vTemp2[1] + vTemp2[2] * vTemp2[2]);
            // If either segment has zero length the cosine is taken as 0, so the result is 90. The
            // clamps stop rounding from making Math.Acos return NaN.
            float fInner = fLengths > 0 ? (float)(fDot / fLengths) : 0f;
            if (fInner > 1) fInner = 1;
            if (fInner < -1) fInner = -1;

            return (float)(Math.Acos(fInner) * 180) / (float)Math.PI;
        }
        /// <summary>
        /// Returns degrees, because the constructor stores the converted result of CalcRotation.
        /// </summary>
        public float GetTheta()
        {
            return theta;
        }
        public float GetNormalX()
        {
            return GetNormalVector(0);
        }
        public float GetNormalY()
        {
            return GetNormalVector(1);
        }
        public float GetNormalZ()
        {
            return GetNormalVector(2);
        }
        /// <summary>
        /// Valid indexes are 0 to 2; any other index throws IndexOutOfRangeException.
        /// </summary>
        public float GetNormalVector(int which)
        {
            return N[which];
        }
    }
}
