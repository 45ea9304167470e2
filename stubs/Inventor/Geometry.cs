// Stand-in for the CAD host's "Inventor" API: a plain replacement (not the real program).
// This file: transient geometry (points, vectors, matrices) with real arithmetic, and transient
// bodies that record their primitive, dimensions and booleans.
using System;
using System.Collections.Generic;

namespace Inventor
{
    public partial interface TransientGeometry
    {
        Point CreatePoint(double XCoord, double YCoord, double ZCoord);
        Point2d CreatePoint2d(double XCoord, double YCoord);
        UnitVector2d CreateUnitVector2d(double XCoord, double YCoord);
        Matrix CreateMatrix();
    }

    public partial interface Vector
    {
        double Length { get; }
        UnitVector AsUnitVector();
    }

    public interface Point
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
    }

    public interface Point2d
    {
    }

    public interface UnitVector
    {
    }

    public interface UnitVector2d
    {
    }

    public interface Matrix
    {
        void SetTranslation(Vector Translation, bool ResetRotation);
    }

    public interface TransientBRep
    {
        SurfaceBody CreateSolidCylinderCone(Point BottomPoint, Point TopPoint, double MajorRadius, double MinorRadius, double TopMajorRadius, object TopMinorRadius = null);
        SurfaceBody CreateSolidSphere(Point Center, double Radius);
        SurfaceBody Copy(SurfaceBody Body);
        void DoBoolean(SurfaceBody Blank, SurfaceBody Tool, BooleanTypeEnum BooleanType);
    }

    public interface SurfaceBody
    {
        bool Visible { get; set; }
    }

    public class SurfaceBodies : HostList<SurfaceBody>
    {
    }

    public class HostTransientGeometry : TransientGeometry
    {
        public Point CreatePoint(double XCoord, double YCoord, double ZCoord)
        {
            return new HostPoint { X = XCoord, Y = YCoord, Z = ZCoord };
        }

        public Point2d CreatePoint2d(double XCoord, double YCoord)
        {
            return new HostPoint2d(XCoord, YCoord);
        }

        public Vector CreateVector(double XCoord, double YCoord, double ZCoord)
        {
            return new HostVector(XCoord, YCoord, ZCoord);
        }

        public UnitVector2d CreateUnitVector2d(double XCoord, double YCoord)
        {
            double length = Math.Sqrt(XCoord * XCoord + YCoord * YCoord);
            return new HostPoint2d(XCoord / length, YCoord / length);
        }

        public Matrix CreateMatrix()
        {
            return new HostMatrix();
        }
    }

    public class HostPoint : Point
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public override string ToString()
        {
            return Text.P(X, Y, Z);
        }
    }

    /// <summary>
    /// A 2D point, or a 2D unit vector.
    /// </summary>
    public class HostPoint2d : Point2d, UnitVector2d
    {
        public HostPoint2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }
        public double Y { get; private set; }

        public override string ToString()
        {
            return "(" + Text.F(X) + ", " + Text.F(Y) + ")";
        }
    }

    /// <summary>
    /// A vector; AsUnitVector gives one of length 1.
    /// </summary>
    public class HostVector : Vector, UnitVector
    {
        public HostVector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        }

        public double DotProduct(Vector Argument)
        {
            HostVector v = (HostVector)Argument;
            return X * v.X + Y * v.Y + Z * v.Z;
        }

        public UnitVector AsUnitVector()
        {
            return new HostVector(X / Length, Y / Length, Z / Length);
        }

        public override string ToString()
        {
            return Text.P(X, Y, Z);
        }
    }

    /// <summary>
    /// A 4x4 transformation, identity when created.
    /// </summary>
    public class HostMatrix : Matrix
    {
        public readonly double[,] Cell = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        public void SetTranslation(Vector Translation, bool ResetRotation)
        {
            HostVector t = (HostVector)Translation;
            if (ResetRotation)
            {
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        Cell[i, j] = i == j ? 1 : 0;
            }
            Cell[0, 3] = t.X;
            Cell[1, 3] = t.Y;
            Cell[2, 3] = t.Z;
        }

        public override string ToString()
        {
            return "translation " + Text.P(Cell[0, 3], Cell[1, 3], Cell[2, 3]);
        }
    }

    public class HostTransientBRep : TransientBRep
    {
        /// <summary>
        /// Builds no geometry, unlike Inventor, which makes a real solid: the body only holds a
        /// text of its end points and radii, and TopMinorRadius is not used.
        /// </summary>
        public SurfaceBody CreateSolidCylinderCone(Point BottomPoint, Point TopPoint, double MajorRadius, double MinorRadius, double TopMajorRadius, object TopMinorRadius = null)
        {
            return new HostSurfaceBody("cylinder/cone from " + BottomPoint + " to " + TopPoint + ", radii " + Text.F(MajorRadius)
                + " x " + Text.F(MinorRadius) + ", top radius " + Text.F(TopMajorRadius));
        }

        public SurfaceBody CreateSolidSphere(Point Center, double Radius)
        {
            return new HostSurfaceBody("sphere at " + Center + ", radius " + Text.F(Radius));
        }

        public SurfaceBody Copy(SurfaceBody Body)
        {
            HostSurfaceBody body = (HostSurfaceBody)Body;
            HostSurfaceBody copy = new HostSurfaceBody(body.Shape);
            copy.History.AddRange(body.History);
            return copy;
        }

        /// <summary>
        /// Computes nothing, where Inventor changes Blank's geometry to the boolean result: here
        /// Blank only gains a History line naming the operation and Tool's text.
        /// </summary>
        public void DoBoolean(SurfaceBody Blank, SurfaceBody Tool, BooleanTypeEnum BooleanType)
        {
            ((HostSurfaceBody)Blank).History.Add(BooleanType + " with [" + Tool + "]");
        }
    }

    /// <summary>
    /// A body: the shape it was made as, then what was done to it.
    /// </summary>
    public class HostSurfaceBody : SurfaceBody
    {
        public HostSurfaceBody(string shape)
        {
            Shape = shape;
        }

        public string Shape { get; private set; }
        public readonly List<string> History = new List<string>();
        public bool Visible { get; set; } = true;

        public override string ToString()
        {
            string text = Shape;
            foreach (string step in History)
                text += "; " + step;
            return Visible ? text : text + " (hidden)";
        }
    }
}
