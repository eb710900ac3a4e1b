// Stand-in for the CAD library's entity model: lines, circles, arcs, polylines, texts, inserts,
// dimensions and layers, each able to draw, move, rotate and copy itself. See the README.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace CADImport
{
    /// <summary>Maps drawing points to screen points for one Draw call.</summary>
    internal delegate PointF Mapper(DPoint p);

    public class CADEntity
    {
        static ulong nextHandle = 0x100;
        public ulong Handle { get; internal set; } = nextHandle++;
        public Color Color { get; set; } = Color.Empty;
        public virtual EntityType EntType => EntityType.None;
        public virtual string EntName => EntType.ToString();
        /// <summary>Name of the layer the entity is on.</summary>
        public string LayerName { get; set; } = "0";
        public bool Visible { get; set; } = true;
        public DRect Box => DRect.Of(Points()) ?? new DRect(0, 0, 0, 0);

        /// <summary>
        /// Does nothing in this stub, while in the library loading prepares the entity for drawing.
        /// </summary>
        public void Loaded(CADConverter converter) { }

        /// <summary>The points that define the entity.</summary>
        internal virtual IEnumerable<DPoint> Points() { yield break; }
        /// <summary>The points shown as markers of a selected entity; only these can be dragged.</summary>
        internal virtual IEnumerable<DPoint> Markers() => Points().Take(16);
        internal virtual void SetPoint(int index, DPoint p) { }
        internal virtual void Transform(Func<DPoint, DPoint> f) { }
        internal virtual void Draw(Graphics g, Mapper map, Pen pen, double scale) { }
        /// <summary>Screen-space outline, used for hit tests.</summary>
        internal virtual IEnumerable<PointF[]> Outline(Mapper map) { yield return Points().Select(p => map(p)).ToArray(); }

        public virtual CADEntity Clone()
        {
            var c = (CADEntity)MemberwiseClone();
            c.Handle = nextHandle++;
            return c;
        }
    }

    public class CADLine : CADEntity
    {
        public DPoint Point { get; set; }
        public DPoint Point1 { get; set; }
        public override EntityType EntType => EntityType.LINE;
        internal override IEnumerable<DPoint> Points() { yield return Point; yield return Point1; }
        internal override void SetPoint(int i, DPoint p) { if (i == 0) Point = p; else Point1 = p; }
        internal override void Transform(Func<DPoint, DPoint> f) { Point = f(Point); Point1 = f(Point1); }
        internal override void Draw(Graphics g, Mapper map, Pen pen, double scale) => g.DrawLine(pen, map(Point), map(Point1));
    }

    public class CADPolylineBase : CADEntity
    {
        public virtual CADCollection<DPoint> PolyPoints => new CADCollection<DPoint>(Points());
        internal override void Draw(Graphics g, Mapper map, Pen pen, double scale)
        {
            foreach (var o in Outline(map))
                if (o.Length > 1) g.DrawLines(pen, o);
        }
    }

    public class CADCircle : CADPolylineBase
    {
        /// <summary>The centre.</summary>
        public DPoint Point { get; set; }
        public double Radius { get; set; }
        public override EntityType EntType => EntityType.CIRCLE;
        protected virtual double Start => 0;
        protected virtual double Sweep => 360;
        /// <summary>Points along the curve; the first lies on the curve at the start angle.</summary>
        public override CADCollection<DPoint> PolyPoints
        {
            get
            {
                var pts = new CADCollection<DPoint>();
                int n = Math.Max(8, (int)(Math.Abs(Sweep) / 5));
                for (int i = 0; i <= n; i++) pts.Add(At(Start + Sweep * i / n));
                return pts;
            }
        }
        DPoint At(double degrees) { double a = degrees * Math.PI / 180; return new DPoint(Point.X + Radius * Math.Cos(a), Point.Y + Radius * Math.Sin(a), Point.Z); }
        /// <summary>The centre and the points at each quarter of the curve; an arc's two ends are both included.</summary>
        internal override IEnumerable<DPoint> Markers() => new[] { Point }.Concat(Enumerable.Range(0, Sweep == 360 ? 4 : 5).Select(i => At(Start + Sweep * i / 4)));
        internal override IEnumerable<DPoint> Points() => new[] { Point }.Concat(PolyPoints);
        internal override void SetPoint(int i, DPoint p) { if (i == 0) Point = p; else Radius = Point.Distance(p); }
        internal override void Transform(Func<DPoint, DPoint> f) => Point = f(Point);
        internal override IEnumerable<PointF[]> Outline(Mapper map) { yield return PolyPoints.Select(p => map(p)).ToArray(); }
    }

    public class CADArc : CADCircle
    {
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public override EntityType EntType => EntityType.ARC;
        protected override double Start => StartAngle;
        protected override double Sweep => (EndAngle - StartAngle + 360) % 360 == 0 ? 360 : (EndAngle - StartAngle + 360) % 360;
    }

    public class CADSpline : CADPolylineBase
    {
        public List<DPoint> Fit { get; private set; } = new List<DPoint>();
        public int FitCount => Fit.Count;
        public override EntityType EntType => EntityType.SPLINE;
        internal override IEnumerable<DPoint> Points() => Fit;
        internal override void SetPoint(int i, DPoint p) => Fit[i] = p;
        internal override void Transform(Func<DPoint, DPoint> f) { for (int i = 0; i < Fit.Count; i++) Fit[i] = f(Fit[i]); }
        public override CADEntity Clone() { var c = (CADSpline)base.Clone(); c.Fit = new List<DPoint>(Fit); return c; }
    }

    public class CADCustomVertex : CADEntity
    {
        public DPoint Point { get; set; }
        internal override IEnumerable<DPoint> Points() { yield return Point; }
        internal override void SetPoint(int i, DPoint p) => Point = p;
        internal override void Transform(Func<DPoint, DPoint> f) => Point = f(Point);
    }

    public class CADVertex : CADCustomVertex
    {
        public override EntityType EntType => EntityType.VERTEX;
    }

    public class CADPoint : CADCustomVertex
    {
        public override EntityType EntType => EntityType.POINT;
    }

    public class CADPolyLine : CADPolylineBase
    {
        public CADEntityCollection Entities { get; private set; } = new CADEntityCollection();
        public bool Closed { get; set; }
        public double LineWeight { get; set; }
        public DashStyle DashStyle { get; set; } = DashStyle.Solid;
        public int Count => Entities.Count;
        public override EntityType EntType => EntityType.POLYLINE;
        public void AddEntity(CADEntity e) => Entities.Add(e);
        internal override IEnumerable<DPoint> Points() => Entities.OfType<CADCustomVertex>().Select(v => v.Point);
        internal override void SetPoint(int i, DPoint p) => ((CADCustomVertex)Entities[i]).Point = p;
        internal override void Transform(Func<DPoint, DPoint> f) { foreach (CADCustomVertex v in Entities) v.Point = f(v.Point); }
        internal override IEnumerable<PointF[]> Outline(Mapper map)
        {
            var pts = Points().Select(p => map(p)).ToList();
            if (Closed && pts.Count > 2) pts.Add(pts[0]);
            yield return pts.ToArray();
        }
        internal override void Draw(Graphics g, Mapper map, Pen pen, double scale)
        {
            using (var p = (Pen)pen.Clone())
            {
                p.DashStyle = DashStyle;
                base.Draw(g, map, p, scale);
            }
        }
        public override CADEntity Clone()
        {
            var c = (CADPolyLine)base.Clone();
            c.Entities = new CADEntityCollection();
            foreach (var v in Entities) c.Entities.Add(v.Clone());
            return c;
        }
    }

    public class CADText : CADCustomVertex
    {
        public string Text { get; set; } = "";
        public double Height { get; set; } = 1;
        public double Rotation { get; set; }
        public override EntityType EntType => EntityType.TEXT;
        /// <summary>
        /// The second point is an estimate of 0.6 × height per character, so 5 characters at height
        /// 2 span 6 units; the library measures the glyphs of the text's style.
        /// </summary>
        internal override IEnumerable<DPoint> Points()
        {
            yield return Point;
            yield return new DPoint(Point.X + Height * 0.6 * Math.Max(1, Text.Length), Point.Y + Height, Point.Z);
        }
        internal override void Draw(Graphics g, Mapper map, Pen pen, double scale) => DrawString(g, Text, Point, Height, Rotation, map, pen, scale);

        /// <summary>Draws text with its base line starting at p, height h in drawing units.</summary>
        internal static void DrawString(Graphics g, string text, DPoint p, double h, double rotation, Mapper map, Pen pen, double scale)
        {
            float px = (float)(h * scale);
            if (string.IsNullOrEmpty(text) || px < 1 || px > 2000) return;
            var at = map(p);
            double r = rotation * Math.PI / 180;
            var dir = map(p.Offset(Math.Cos(r), Math.Sin(r)));
            var state = g.Save();
            g.TranslateTransform(at.X, at.Y);
            g.RotateTransform((float)(Math.Atan2(dir.Y - at.Y, dir.X - at.X) * 180 / Math.PI));
            using (var f = new Font(FontFamily.GenericSansSerif, px, GraphicsUnit.Pixel))
            using (var b = new SolidBrush(pen.Color))
                g.DrawString(text, f, b, 0, -px * 1.2f);
            g.Restore(state);
        }
    }

    public class CADAttrib : CADText
    {
        public string Tag { get; set; } = "";
        public override EntityType EntType => EntityType.ATTRIB;
    }

    /// <summary>A block reference: its block's entities, placed in drawing coordinates, and its attributes.</summary>
    public class CADInsert : CADEntity
    {
        public string BlockName { get; set; } = "";
        public DPoint Point { get; set; }
        /// <summary>
        /// In this stub an insert holds its own copies of the block's entities, already placed. In
        /// the library an insert refers to a shared block and draws it through its own position,
        /// scale and rotation.
        /// </summary>
        public CADEntityCollection Entities { get; private set; } = new CADEntityCollection();
        public List<CADAttrib> Attribs { get; private set; } = new List<CADAttrib>();
        public override EntityType EntType => EntityType.INSERT;

        /// <summary>The attribute with the given tag; with no tag, the one at (or nearest to) the point.</summary>
        public CADAttrib Attrib(string tag, ref DPoint point)
        {
            if (tag != null) return Attribs.FirstOrDefault(a => a.Tag == tag);
            var p = point;
            return Attribs.OrderBy(a => a.Point.Distance(p)).FirstOrDefault(a => a.Point.Distance(p) < 1e-6 + a.Height * 2);
        }
        internal IEnumerable<CADEntity> Children => Entities.Concat(Attribs);
        internal override IEnumerable<DPoint> Points() => Children.SelectMany(e => e.Points()).DefaultIfEmpty(Point);
        internal override void Transform(Func<DPoint, DPoint> f) { Point = f(Point); foreach (var e in Children) e.Transform(f); }
        internal override void Draw(Graphics g, Mapper map, Pen pen, double scale)
        {
            foreach (var e in Children)
            {
                if (e.Color.IsEmpty || e.Color == Color) { e.Draw(g, map, pen, scale); continue; }
                using (var p = new Pen(e.Color, pen.Width)) e.Draw(g, map, p, scale);
            }
        }
        internal override IEnumerable<PointF[]> Outline(Mapper map) => Children.SelectMany(e => e.Outline(map));
        public override CADEntity Clone()
        {
            var c = (CADInsert)base.Clone();
            c.Entities = new CADEntityCollection();
            foreach (var e in Entities) c.Entities.Add(e.Clone());
            c.Attribs = Attribs.Select(a => (CADAttrib)a.Clone()).ToList();
            return c;
        }
    }

    /// <summary>Multi-line text: its lines are held as CADText entities, one per line.</summary>
    public class CADMText : CADInsert
    {
        public override EntityType EntType => EntityType.MTEXT;
    }

    public class CADDimension : CADEntity
    {
        public enum DimensionType { Aligned, Rotated }

        public DimensionType Type { get; set; }
        public DPoint DefPoint1 { get; set; }
        public DPoint DefPoint2 { get; set; }
        public double Offset { get; set; }
        public string TextOverride { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public double ArrowSize { get; set; }
        public bool DIMSD1 { get; set; }
        public DimTextPosVert TextPosVert { get; set; }
        public int DIMDEC { get; set; } = 2;
        public bool DIMTIH { get; set; }
        public bool DIMTOH { get; set; }
        public override EntityType EntType => EntityType.DIMENSION;

        public CADDimension() { }
        public CADDimension(DimensionType type, DPoint p1, DPoint p2, double offset) { Type = type; DefPoint1 = p1; DefPoint2 = p2; Offset = offset; }
        public CADDimension(DimensionType type, DPoint p1, DPoint p2, double offset, bool unused) : this(type, p1, p2, offset) { }

        /// <summary>The measured value: the distance, or for Rotated its horizontal part.</summary>
        public virtual double Measurement => Type == DimensionType.Rotated ? Math.Abs(DefPoint2.X - DefPoint1.X) : DefPoint1.Distance(DefPoint2);
        public string Text => TextOverride ?? Math.Round(Measurement, Math.Max(0, DIMDEC)).ToString();

        /// <summary>The two ends of the dimension line, moved off the measured points by Offset.</summary>
        internal (DPoint, DPoint) DimLine()
        {
            DPoint a = DefPoint1, b = Type == DimensionType.Rotated ? new DPoint(DefPoint2.X, DefPoint1.Y, 0) : DefPoint2;
            double len = a.Distance(b);
            double nx = len > 0 ? -(b.Y - a.Y) / len : 0, ny = len > 0 ? (b.X - a.X) / len : 1;
            return (a.Offset(nx * Offset, ny * Offset), b.Offset(nx * Offset, ny * Offset));
        }
        internal override IEnumerable<DPoint> Points()
        {
            var (a, b) = DimLine();
            yield return DefPoint1; yield return DefPoint2; yield return a; yield return b;
            yield return a.Offset(TextHeight * 0.6 * Text.Length, TextHeight);
        }
        internal override void SetPoint(int i, DPoint p) { if (i == 0) DefPoint1 = p; else if (i == 1) DefPoint2 = p; }
        internal override void Transform(Func<DPoint, DPoint> f) { DefPoint1 = f(DefPoint1); DefPoint2 = f(DefPoint2); }
        /// <summary>
        /// No arrowheads are drawn in this stub, and ArrowSize, DIMTOH and TextPosVert are not
        /// read; the library draws arrows and places the text by these settings.
        /// </summary>
        internal override void Draw(Graphics g, Mapper map, Pen pen, double scale)
        {
            var (a, b) = DimLine();
            if (a != b)
            {
                g.DrawLine(pen, map(a), map(b));
                if (!DIMSD1) g.DrawLine(pen, map(DefPoint1), map(a));
                g.DrawLine(pen, map(Type == DimensionType.Rotated ? new DPoint(DefPoint2.X, DefPoint2.Y, 0) : DefPoint2), map(b));
            }
            double angle = a == b || DIMTIH ? 0 : Math.Atan2(b.Y - a.Y, b.X - a.X) * 180 / Math.PI;
            CADText.DrawString(g, Text, a.Offset((b.X - a.X) / 4, (b.Y - a.Y) / 4), TextHeight, angle, map, pen, scale);
        }
    }

    public class CADDimensionArc : CADDimension
    {
        public DPoint LinDefPoint1 { get => DefPoint1; set => DefPoint1 = value; }
        public DPoint LinDefPoint2 { get => DefPoint2; set => DefPoint2 = value; }
        public DPoint DefPoint { get; set; }
        public DPoint ArcDefPoint { get; set; }
        public CADDimensionArc() { Type = DimensionType.Aligned; }
    }

    public class CADLayer : CADEntity
    {
        public string Name { get; set; } = "0";
        public override string EntName => Name;
        public override EntityType EntType => EntityType.LAYER;
    }

    /// <summary>A layout; adding an entity puts it into the drawing's model once.</summary>
    public class CADLayout
    {
        readonly CADEntityCollection target;
        public string Name { get; }
        internal CADLayout(string name, CADEntityCollection entities) { Name = name; target = entities; }
        public void AddEntity(CADEntity e) => target.Add(e);
    }
}
