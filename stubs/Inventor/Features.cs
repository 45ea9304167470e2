// Stand-in for the CAD host's "Inventor" API: a plain replacement (not the real program).
// This file: a part's component definition, work features, sketches, profiles and features. A
// feature records its kind and parameters; its bodies record their shape and what was done to them.
using System;
using System.Collections.Generic;

namespace Inventor
{
    public interface PartComponentDefinition
    {
        PartFeatures Features { get; }
        PlanarSketches Sketches { get; }
        Sketches3D Sketches3D { get; }
        WorkPlanes WorkPlanes { get; }
        WorkAxes WorkAxes { get; }
        WorkPoints WorkPoints { get; }
    }

    public class HostPartComponentDefinition : PartComponentDefinition
    {
        public PartFeatures Features { get; } = new HostPartFeatures();
        public PlanarSketches Sketches { get; } = new PlanarSketches();
        public Sketches3D Sketches3D { get; } = new Sketches3D();
        public WorkPlanes WorkPlanes { get; } = new WorkPlanes();
        public WorkAxes WorkAxes { get; } = new WorkAxes();
        public WorkPoints WorkPoints { get; } = new WorkPoints();
    }

    // ---------------------------------------------------------------- work features

    /// <summary>
    /// [1], [2] and [3] are the origin planes normal to X, Y and Z.
    /// </summary>
    public class WorkPlanes : HostList<WorkPlane>
    {
        public WorkPlanes()
        {
            for (int axis = 0; axis < 3; axis++)
                Items.Add(new HostWorkPlane(axis, 0));
        }

        /// <summary>
        /// Construction is ignored here, so the new plane is an ordinary work plane; in Inventor,
        /// true makes it a construction work plane.
        /// </summary>
        public WorkPlane AddByPlaneAndOffset(WorkPlane Plane, double Offset, bool Construction)
        {
            HostWorkPlane plane = (HostWorkPlane)Plane;
            WorkPlane created = new HostWorkPlane(plane.Axis, plane.Offset + Offset);
            Items.Add(created);
            return created;
        }
    }

    public interface WorkPlane
    {
        bool Visible { get; set; }
    }

    /// <summary>
    /// The plane where coordinate Axis (0 = X, 1 = Y, 2 = Z) equals Offset. Its sketches use the
    /// two other coordinates, in order.
    /// </summary>
    public class HostWorkPlane : WorkPlane
    {
        internal HostWorkPlane(int axis, double offset)
        {
            Axis = axis;
            Offset = offset;
        }

        public int Axis { get; private set; }
        public double Offset { get; private set; }
        public bool Visible { get; set; } = true;

        public override string ToString()
        {
            return "XYZ".Substring(Axis, 1) + " = " + Text.F(Offset);
        }
    }

    /// <summary>
    /// [1], [2] and [3] are the origin axes X, Y and Z.
    /// </summary>
    public class WorkAxes : HostList<WorkAxis>
    {
        public WorkAxes()
        {
            Items.Add(new HostWorkAxis(new HostPoint(), new HostVector(1, 0, 0)));
            Items.Add(new HostWorkAxis(new HostPoint(), new HostVector(0, 1, 0)));
            Items.Add(new HostWorkAxis(new HostPoint(), new HostVector(0, 0, 1)));
        }

        public WorkAxis AddByLine(SketchLine Line, bool Construction)
        {
            HostSketchCurve line = (HostSketchCurve)Line;
            HostPoint start = (HostPoint)line.Sketch.SketchToModelSpace(line.StartSketchPoint.Geometry);
            HostPoint end = (HostPoint)line.Sketch.SketchToModelSpace(line.EndSketchPoint.Geometry);
            return Add(new HostWorkAxis(start, new HostVector(end.X - start.X, end.Y - start.Y, end.Z - start.Z)));
        }

        public WorkAxis AddFixed(Point Point, UnitVector Axis, bool Construction)
        {
            return Add(new HostWorkAxis((HostPoint)Point, (HostVector)Axis));
        }

        private WorkAxis Add(WorkAxis axis)
        {
            Items.Add(axis);
            return axis;
        }
    }

    public interface WorkAxis
    {
    }

    public class HostWorkAxis : WorkAxis
    {
        internal HostWorkAxis(HostPoint origin, HostVector direction)
        {
            Origin = origin;
            Direction = direction;
        }

        public HostPoint Origin { get; private set; }
        public HostVector Direction { get; private set; }

        public override string ToString()
        {
            return "axis through " + Origin + " along " + Direction;
        }
    }

    public class WorkPoints : HostList<WorkPoint>
    {
        public WorkPoint AddFixed(Point Point, bool Construction)
        {
            WorkPoint point = new HostWorkPoint(Point);
            Items.Add(point);
            return point;
        }
    }

    public interface WorkPoint
    {
    }

    public class HostWorkPoint : WorkPoint
    {
        internal HostWorkPoint(Point point)
        {
            Point = point;
        }

        public Point Point { get; private set; }

        public override string ToString()
        {
            return Point.ToString();
        }
    }

    // ---------------------------------------------------------------- sketches and profiles

    public class PlanarSketches : HostList<PlanarSketch>
    {
        /// <summary>
        /// The planar entity must be a HostWorkPlane here, so a planar face throws an
        /// InvalidCastException, while Inventor also accepts faces. UseFaceEdges is ignored; in
        /// Inventor it projects the face's edges into the new sketch.
        /// </summary>
        public PlanarSketch Add(WorkPlane PlanarEntity, bool UseFaceEdges = false)
        {
            PlanarSketch sketch = new HostPlanarSketch((HostWorkPlane)PlanarEntity, this);
            Items.Add(sketch);
            return sketch;
        }
    }

    public interface PlanarSketch
    {
        SketchPoints SketchPoints { get; }
        SketchLines SketchLines { get; }
        SketchCircles SketchCircles { get; }
        SketchEllipticalArcs SketchEllipticalArcs { get; }
        Profiles Profiles { get; }
        bool Visible { get; set; }
        void Delete();
        Point2d ModelToSketchSpace(Point ModelCoordinate);
        Point SketchToModelSpace(Point2d SketchCoordinate);
    }

    public class HostPlanarSketch : PlanarSketch
    {
        private readonly PlanarSketches m_sketches;

        internal HostPlanarSketch(HostWorkPlane plane, PlanarSketches sketches)
        {
            Plane = plane;
            m_sketches = sketches;
            SketchPoints = new SketchPoints();
            SketchLines = new SketchLines(this);
            SketchCircles = new SketchCircles(this);
            SketchEllipticalArcs = new SketchEllipticalArcs(this);
            Profiles = new Profiles(this);
        }

        public HostWorkPlane Plane { get; private set; }
        public SketchPoints SketchPoints { get; private set; }
        public SketchLines SketchLines { get; private set; }
        public SketchCircles SketchCircles { get; private set; }
        public SketchEllipticalArcs SketchEllipticalArcs { get; private set; }
        public Profiles Profiles { get; private set; }
        public bool Visible { get; set; } = true;

        public void Delete()
        {
            m_sketches.Items.Remove(this);
        }

        public Point2d ModelToSketchSpace(Point ModelCoordinate)
        {
            List<double> c = new List<double> { ModelCoordinate.X, ModelCoordinate.Y, ModelCoordinate.Z };
            c.RemoveAt(Plane.Axis);
            return new HostPoint2d(c[0], c[1]);
        }

        public Point SketchToModelSpace(Point2d SketchCoordinate)
        {
            HostPoint2d p = (HostPoint2d)SketchCoordinate;
            List<double> c = new List<double> { p.X, p.Y };
            c.Insert(Plane.Axis, Plane.Offset);
            return new HostPoint { X = c[0], Y = c[1], Z = c[2] };
        }

        internal SketchPoint ToSketchPoint(object point)
        {
            return point as SketchPoint ?? SketchPoints.Add((Point2d)point, false);
        }

        public override string ToString()
        {
            return "sketch on " + Plane + " (" + SketchLines.Count + " lines, " + SketchCircles.Count + " circles, "
                + SketchEllipticalArcs.Count + " elliptical arcs)";
        }
    }

    public class SketchPoints : HostList<SketchPoint>
    {
        /// <summary>
        /// HoleCenter is ignored here; in Inventor, true marks the point as a hole center that hole
        /// features can pick up.
        /// </summary>
        public SketchPoint Add(Point2d Point, bool HoleCenter)
        {
            SketchPoint point = new HostSketchPoint(Point);
            Items.Add(point);
            return point;
        }
    }

    public interface SketchPoint
    {
        Point2d Geometry { get; }
    }

    public class HostSketchPoint : SketchPoint
    {
        internal HostSketchPoint(Point2d geometry)
        {
            Geometry = geometry;
        }

        public Point2d Geometry { get; private set; }
    }

    public interface SketchLine
    {
        SketchPoint StartSketchPoint { get; }
        SketchPoint EndSketchPoint { get; }
    }

    public interface SketchCircle
    {
    }

    public interface SketchEllipticalArc
    {
        SketchPoint StartSketchPoint { get; }
        SketchPoint EndSketchPoint { get; }
    }

    /// <summary>
    /// A line, circle or elliptical arc of a sketch, by its end points and its own description.
    /// </summary>
    public class HostSketchCurve : SketchLine, SketchCircle, SketchEllipticalArc
    {
        internal HostSketchCurve(HostPlanarSketch sketch, SketchPoint start, SketchPoint end, string description)
        {
            Sketch = sketch;
            StartSketchPoint = start;
            EndSketchPoint = end;
            Description = description;
        }

        public HostPlanarSketch Sketch { get; private set; }
        public SketchPoint StartSketchPoint { get; private set; }
        public SketchPoint EndSketchPoint { get; private set; }
        public string Description { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }

    public class SketchLines : HostList<SketchLine>
    {
        private readonly HostPlanarSketch m_sketch;

        internal SketchLines(HostPlanarSketch sketch)
        {
            m_sketch = sketch;
        }

        public SketchLine AddByTwoPoints(object StartPoint, object EndPoint)
        {
            SketchPoint start = m_sketch.ToSketchPoint(StartPoint);
            SketchPoint end = m_sketch.ToSketchPoint(EndPoint);
            SketchLine line = new HostSketchCurve(m_sketch, start, end, "line " + start.Geometry + " to " + end.Geometry + " on " + m_sketch.Plane);
            Items.Add(line);
            return line;
        }
    }

    public class SketchCircles : HostList<SketchCircle>
    {
        private readonly HostPlanarSketch m_sketch;

        internal SketchCircles(HostPlanarSketch sketch)
        {
            m_sketch = sketch;
        }

        public SketchCircle AddByCenterRadius(object CenterPoint, double Radius)
        {
            SketchPoint center = m_sketch.ToSketchPoint(CenterPoint);
            SketchCircle circle = new HostSketchCurve(m_sketch, null, null, "circle at " + center.Geometry + ", radius " + Text.F(Radius));
            Items.Add(circle);
            return circle;
        }
    }

    public class SketchEllipticalArcs : HostList<SketchEllipticalArc>
    {
        private readonly HostPlanarSketch m_sketch;

        internal SketchEllipticalArcs(HostPlanarSketch sketch)
        {
            m_sketch = sketch;
        }

        /// <summary>
        /// The arc runs from StartAngle through SweepAngle (radians), measured from the major axis.
        /// </summary>
        public SketchEllipticalArc Add(SketchPoint CenterPoint, UnitVector2d MajorAxisVector, double MajorRadius, double MinorRadius, double StartAngle, double SweepAngle)
        {
            SketchEllipticalArc arc = new HostSketchCurve(m_sketch,
                PointAt(CenterPoint, MajorAxisVector, MajorRadius, MinorRadius, StartAngle),
                PointAt(CenterPoint, MajorAxisVector, MajorRadius, MinorRadius, StartAngle + SweepAngle),
                "elliptical arc at " + CenterPoint.Geometry + ", radii " + Text.F(MajorRadius) + " x " + Text.F(MinorRadius)
                + ", major axis " + MajorAxisVector + ", from " + Text.F(StartAngle) + " through " + Text.F(SweepAngle) + " rad");
            Items.Add(arc);
            return arc;
        }

        private SketchPoint PointAt(SketchPoint center, UnitVector2d major, double a, double b, double angle)
        {
            HostPoint2d c = (HostPoint2d)center.Geometry;
            HostPoint2d m = (HostPoint2d)major;
            double u = a * Math.Cos(angle);
            double v = b * Math.Sin(angle);
            return m_sketch.SketchPoints.Add(new HostPoint2d(c.X + u * m.X - v * m.Y, c.Y + u * m.Y + v * m.X), false);
        }
    }

    public class Sketches3D : HostList<Sketch3D>
    {
        public Sketch3D Add()
        {
            Sketch3D sketch = new HostSketch3D();
            Items.Add(sketch);
            return sketch;
        }
    }

    public interface Sketch3D
    {
        SketchLines3D SketchLines3D { get; }
    }

    public class HostSketch3D : Sketch3D
    {
        public SketchLines3D SketchLines3D { get; } = new SketchLines3D();
    }

    public class SketchLines3D : HostList<SketchLine3D>
    {
        /// <summary>
        /// ConstructionLine and BendRadius are ignored, and the two points only go into the
        /// description. In Inventor, a nonzero bend radius bends the corner where this line meets
        /// the line before it, and the line's end points can be read back.
        /// </summary>
        public SketchLine3D AddByTwoPoints(object StartPoint, object EndPoint, bool ConstructionLine, double BendRadius)
        {
            SketchLine3D line = new HostSketchLine3D("3D line " + StartPoint + " to " + EndPoint);
            Items.Add(line);
            return line;
        }
    }

    public interface SketchLine3D
    {
    }

    public class HostSketchLine3D : SketchLine3D
    {
        internal HostSketchLine3D(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }

    public class Profiles : HostList<Profile>
    {
        private readonly HostPlanarSketch m_sketch;

        internal Profiles(HostPlanarSketch sketch)
        {
            m_sketch = sketch;
        }

        /// <summary>
        /// The profile describes the sketch as it is now.
        /// </summary>
        public Profile AddForSolid(bool Combine = true, object Curves = null, object Reserved = null)
        {
            Profile profile = new HostProfile("profile of " + m_sketch);
            Items.Add(profile);
            return profile;
        }
    }

    public interface Profile
    {
    }

    public interface Path
    {
    }

    /// <summary>
    /// A profile or a path, by its description.
    /// </summary>
    public class HostProfile : Profile, Path
    {
        internal HostProfile(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }

    // ---------------------------------------------------------------- features

    public interface PartFeatures
    {
        int Count { get; }
        PartFeature this[object Index] { get; }
        ExtrudeFeatures ExtrudeFeatures { get; }
        RevolveFeatures RevolveFeatures { get; }
        LoftFeatures LoftFeatures { get; }
        SweepFeatures SweepFeatures { get; }
        MoveFeatures MoveFeatures { get; }
        CombineFeatures CombineFeatures { get; }
        NonParametricBaseFeatures NonParametricBaseFeatures { get; }
        Path CreatePath(SketchLine3D PathEntity);
    }

    /// <summary>
    /// Every feature of the part, of all kinds, in creation order; each kind's collection adds here.
    /// </summary>
    public class HostPartFeatures : PartFeatures, ExtrudeFeatures, RevolveFeatures, LoftFeatures, SweepFeatures,
        MoveFeatures, CombineFeatures, NonParametricBaseFeatures
    {
        public readonly List<PartFeature> Items = new List<PartFeature>();

        public int Count
        {
            get { return Items.Count; }
        }

        public PartFeature this[object Index]
        {
            // Index is taken only as a 1-based number, so a feature name makes Convert.ToInt32
            // throw. Inventor also accepts a feature's name here.
            get { return Items[Convert.ToInt32(Index) - 1]; }
        }

        public ExtrudeFeatures ExtrudeFeatures
        {
            get { return this; }
        }

        public RevolveFeatures RevolveFeatures
        {
            get { return this; }
        }

        public LoftFeatures LoftFeatures
        {
            get { return this; }
        }

        public SweepFeatures SweepFeatures
        {
            get { return this; }
        }

        public MoveFeatures MoveFeatures
        {
            get { return this; }
        }

        public CombineFeatures CombineFeatures
        {
            get { return this; }
        }

        public NonParametricBaseFeatures NonParametricBaseFeatures
        {
            get { return this; }
        }

        /// <summary>
        /// The given line is wrapped on its own here; Inventor builds the path from that entity
        /// together with the curves connected to it.
        /// </summary>
        public Path CreatePath(SketchLine3D PathEntity)
        {
            return new HostProfile("path along " + PathEntity);
        }

        /// <summary>
        /// Adds the feature with the given bodies, or with a new body made by the feature itself.
        /// </summary>
        private T AddFeature<T>(T feature, string parameters, IEnumerable<SurfaceBody> bodies = null) where T : HostPartFeature
        {
            feature.Parameters = parameters;
            feature.SurfaceBodies.Items.AddRange(bodies ?? new SurfaceBody[] { new HostSurfaceBody("made by feature " + (Items.Count + 1) + " (" + feature.Kind + ")") });
            Items.Add(feature);
            return feature;
        }

        public ExtrudeDefinition CreateExtrudeDefinition(Profile Profile, PartFeatureOperationEnum Operation)
        {
            return new HostDefinition { Profile = Profile, Operation = Operation };
        }

        public ExtrudeFeature Add(ExtrudeDefinition Definition)
        {
            HostDefinition d = (HostDefinition)Definition;
            return AddFeature(new HostExtrudeFeature(), d.Profile + ", distance " + Text.F(d.Distance) + " " + d.Direction + ", " + d.Operation);
        }

        public RevolveFeature AddByAngle(Profile Profile, object AxisEntity, double Angle, PartFeatureExtentDirectionEnum ExtentDirection, PartFeatureOperationEnum Operation)
        {
            return AddFeature(new HostRevolveFeature(), Profile + ", about " + AxisEntity + ", angle " + Text.F(Angle) + " rad " + ExtentDirection + ", " + Operation);
        }

        public LoftDefinition CreateLoftDefinition(ObjectCollection Sections, PartFeatureOperationEnum Operation)
        {
            return new HostDefinition { Bodies = Sections, Operation = Operation };
        }

        public LoftFeature Add(LoftDefinition Definition)
        {
            HostDefinition d = (HostDefinition)Definition;
            string sections = "";
            foreach (object section in d.Bodies)
                sections += "[" + section + "] ";
            return AddFeature(new HostLoftFeature(), "sections " + sections + d.Operation);
        }

        /// <summary>
        /// SweepType is ignored and is not kept in the definition, so every sweep is recorded alike
        /// whatever its type.
        /// </summary>
        public SweepDefinition CreateSweepDefinition(SweepTypeEnum SweepType, Profile Profile, Path Path, PartFeatureOperationEnum Operation)
        {
            return new HostDefinition { Profile = Profile, Path = Path, Operation = Operation };
        }

        public SweepFeature Add(SweepDefinition Definition)
        {
            HostDefinition d = (HostDefinition)Definition;
            return AddFeature(new HostSweepFeature(), d.Profile + ", " + d.Path + ", " + d.Operation);
        }

        public MoveDefinition CreateMoveDefinition(ObjectCollection Bodies)
        {
            return new HostDefinition { Bodies = Bodies };
        }

        /// <summary>
        /// The moved bodies are the feature's bodies; each records the moves.
        /// </summary>
        public MoveFeature Add(MoveDefinition Definition)
        {
            HostDefinition d = (HostDefinition)Definition;
            string moves = string.Join("; ", d.Moves);
            List<SurfaceBody> bodies = new List<SurfaceBody>();
            foreach (HostSurfaceBody body in d.Bodies)
            {
                body.History.Add(moves);
                bodies.Add(body);
            }
            return AddFeature(new HostMoveFeature(), moves, bodies);
        }

        /// <summary>
        /// The tool bodies stay as they were even when KeepToolBodies is false, unlike Inventor,
        /// which consumes them in the combine. Only the base body's history and the feature's
        /// parameters record the operation.
        /// </summary>
        public CombineFeature Add(SurfaceBody BaseBody, ObjectCollection ToolBodies, PartFeatureOperationEnum Operation, bool KeepToolBodies)
        {
            string tools = "";
            foreach (object tool in ToolBodies)
                tools += "[" + tool + "] ";
            ((HostSurfaceBody)BaseBody).History.Add(Operation + " with " + tools + (KeepToolBodies ? "(kept)" : ""));
            return AddFeature(new HostCombineFeature(), Operation + " with " + ToolBodies.Count + " bodies", new SurfaceBody[] { BaseBody });
        }

        public NonParametricBaseFeatureDefinition CreateDefinition()
        {
            return new HostDefinition();
        }

        /// <summary>
        /// The feature keeps the bodies it is given.
        /// </summary>
        public NonParametricBaseFeature AddByDefinition(NonParametricBaseFeatureDefinition Definition)
        {
            List<SurfaceBody> bodies = new List<SurfaceBody>();
            foreach (SurfaceBody body in Definition.BRepEntities)
                bodies.Add(body);
            return AddFeature(new HostNonParametricBaseFeature(), Definition.OutputType.ToString(), bodies);
        }
    }

    public interface ExtrudeFeatures
    {
        ExtrudeDefinition CreateExtrudeDefinition(Profile Profile, PartFeatureOperationEnum Operation);
        ExtrudeFeature Add(ExtrudeDefinition Definition);
    }

    public interface RevolveFeatures
    {
        RevolveFeature AddByAngle(Profile Profile, object AxisEntity, double Angle, PartFeatureExtentDirectionEnum ExtentDirection, PartFeatureOperationEnum Operation);
    }

    public interface LoftFeatures
    {
        LoftDefinition CreateLoftDefinition(ObjectCollection Sections, PartFeatureOperationEnum Operation);
        LoftFeature Add(LoftDefinition Definition);
    }

    public interface SweepFeatures
    {
        SweepDefinition CreateSweepDefinition(SweepTypeEnum SweepType, Profile Profile, Path Path, PartFeatureOperationEnum Operation);
        SweepFeature Add(SweepDefinition Definition);
    }

    public interface MoveFeatures
    {
        MoveDefinition CreateMoveDefinition(ObjectCollection Bodies);
        MoveFeature Add(MoveDefinition Definition);
    }

    public interface CombineFeatures
    {
        CombineFeature Add(SurfaceBody BaseBody, ObjectCollection ToolBodies, PartFeatureOperationEnum Operation, bool KeepToolBodies);
    }

    public interface NonParametricBaseFeatures
    {
        NonParametricBaseFeatureDefinition CreateDefinition();
        NonParametricBaseFeature AddByDefinition(NonParametricBaseFeatureDefinition Definition);
    }

    public interface ExtrudeDefinition
    {
        void SetDistanceExtent(double Distance, PartFeatureExtentDirectionEnum ExtentDirection);
    }

    public interface LoftDefinition
    {
    }

    public interface SweepDefinition
    {
    }

    public interface MoveDefinition
    {
        void AddFreeDrag(double XOffset, double YOffset, double ZOffset);
        void AddRotateAboutAxis(WorkAxis AxisEntity, bool IsAngleExpression, double Angle);
    }

    public interface NonParametricBaseFeatureDefinition
    {
        ObjectCollection BRepEntities { get; set; }
        BaseFeatureOutputTypeEnum OutputType { get; set; }
    }

    /// <summary>
    /// What a feature definition of any kind holds until the feature is added.
    /// </summary>
    public class HostDefinition : ExtrudeDefinition, LoftDefinition, SweepDefinition, MoveDefinition, NonParametricBaseFeatureDefinition
    {
        public Profile Profile;
        public Path Path;
        public ObjectCollection Bodies;
        public PartFeatureOperationEnum Operation;
        public double Distance;
        public PartFeatureExtentDirectionEnum Direction;
        public readonly List<string> Moves = new List<string>();

        public ObjectCollection BRepEntities { get; set; }
        public BaseFeatureOutputTypeEnum OutputType { get; set; }

        public void SetDistanceExtent(double Distance, PartFeatureExtentDirectionEnum ExtentDirection)
        {
            this.Distance = Distance;
            Direction = ExtentDirection;
        }

        public void AddFreeDrag(double XOffset, double YOffset, double ZOffset)
        {
            Moves.Add("moved by " + Text.P(XOffset, YOffset, ZOffset));
        }

        public void AddRotateAboutAxis(WorkAxis AxisEntity, bool IsAngleExpression, double Angle)
        {
            Moves.Add("rotated " + Text.F(Angle) + " rad about " + AxisEntity);
        }
    }

    public interface PartFeature
    {
        SurfaceBodies SurfaceBodies { get; }
        void SetRenderStyle(StyleSourceTypeEnum StyleSourceType, RenderStyle Style);
    }

    /// <summary>
    /// A feature: its kind (the class name), parameters, bodies and render style.
    /// </summary>
    public abstract class HostPartFeature : PartFeature
    {
        public string Kind
        {
            get { return GetType().Name.Substring(4); }
        }

        public string Parameters { get; internal set; }
        public SurfaceBodies SurfaceBodies { get; } = new SurfaceBodies();
        public RenderStyle Style { get; private set; }

        /// <summary>
        /// StyleSourceType is ignored, and the given style is always kept as the feature's style.
        /// In Inventor, the source type decides whether the style comes from the part, from the
        /// feature or from the Style argument as an override.
        /// </summary>
        public void SetRenderStyle(StyleSourceTypeEnum StyleSourceType, RenderStyle Style)
        {
            this.Style = Style;
        }

        public override string ToString()
        {
            return Kind + ": " + Parameters + (Style == null ? "" : ", style " + Style);
        }
    }

    public interface ExtrudeFeature : PartFeature
    {
    }

    public interface RevolveFeature : PartFeature
    {
    }

    public interface LoftFeature : PartFeature
    {
    }

    public interface SweepFeature : PartFeature
    {
    }

    public interface MoveFeature : PartFeature
    {
    }

    public interface CombineFeature : PartFeature
    {
    }

    public interface NonParametricBaseFeature : PartFeature
    {
    }

    public class HostExtrudeFeature : HostPartFeature, ExtrudeFeature
    {
    }

    public class HostRevolveFeature : HostPartFeature, RevolveFeature
    {
    }

    public class HostLoftFeature : HostPartFeature, LoftFeature
    {
    }

    public class HostSweepFeature : HostPartFeature, SweepFeature
    {
    }

    public class HostMoveFeature : HostPartFeature, MoveFeature
    {
    }

    public class HostCombineFeature : HostPartFeature, CombineFeature
    {
    }

    public class HostNonParametricBaseFeature : HostPartFeature, NonParametricBaseFeature
    {
    }
}
