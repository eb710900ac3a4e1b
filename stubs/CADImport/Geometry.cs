// Stand-in for the CAD library's basic types (points, rectangles, matrices, enums, collections).
// Written from how the program calls them; see the README.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CADImport
{
    public struct DPoint
    {
        public double X, Y, Z;
        public DPoint(double x, double y, double z) { X = x; Y = y; Z = z; }
        public DPoint(DPoint p) : this(p.X, p.Y, p.Z) { }
        public static DPoint Empty => default(DPoint);
        public static bool operator ==(DPoint a, DPoint b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(DPoint a, DPoint b) => !(a == b);
        public override bool Equals(object o) => o is DPoint p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode();
        public static explicit operator CAD2DPoint(DPoint p) => new CAD2DPoint(p.X, p.Y);
        internal DPoint Offset(double dx, double dy) => new DPoint(X + dx, Y + dy, Z);
        internal DPoint Rotate(double deg, DPoint c)
        {
            double a = deg * Math.PI / 180, cs = Math.Cos(a), sn = Math.Sin(a);
            return new DPoint(c.X + (X - c.X) * cs - (Y - c.Y) * sn, c.Y + (X - c.X) * sn + (Y - c.Y) * cs, Z);
        }
        internal double Distance(DPoint p) => Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y));
    }

    public struct CAD2DPoint
    {
        public double X, Y;
        public CAD2DPoint(double x, double y) { X = x; Y = y; }
    }

    /// <summary>A rectangle given by two corners; in drawing units Top is the larger Y.</summary>
    public class DRect
    {
        public double Left, Top, Right, Bottom;
        public DRect(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public DPoint TopLeft => new DPoint(Left, Top, 0);
        public DPoint BottomRight => new DPoint(Right, Bottom, 0);
        public double Width => Math.Abs(Right - Left);
        public double Height => Math.Abs(Top - Bottom);
        internal bool Contains(DRect r) => r.Left >= Math.Min(Left, Right) && r.Right <= Math.Max(Left, Right)
            && r.Bottom >= Math.Min(Top, Bottom) && r.Top <= Math.Max(Top, Bottom);
        internal static DRect Of(IEnumerable<DPoint> points)
        {
            double l = double.MaxValue, b = double.MaxValue, r = double.MinValue, t = double.MinValue;
            foreach (var p in points)
            {
                l = Math.Min(l, p.X); r = Math.Max(r, p.X); b = Math.Min(b, p.Y); t = Math.Max(t, p.Y);
            }
            return l > r ? null : new DRect(l, t, r, b);
        }
    }

    public class CADMatrix
    {
        public static CADMatrix Identity => new CADMatrix();
        public DPoint PtXMat(DPoint p) => p;
    }

    public static class CADConst
    {
        public static readonly double[] DXFLineWeights = { 0, 5, 9, 13, 15, 18, 20, 25, 30, 35, 40, 50, 53, 60, 70, 80, 90, 100, 106, 120, 140, 158, 200, 211 };

        /// <summary>The inverse of the mapping CADImage.Draw uses to put the extents into rect.</summary>
        public static DPoint GetRealPoint(int x, int y, CADImage image, RectangleF rect, bool rounding)
        {
            DRect e = image.Extents;
            double sx = rect.Width / image.AbsWidth, sy = rect.Height / image.AbsHeight;
            double rx = e.Left + (x - rect.X) / sx, ry = e.Top - (y - rect.Y) / sy;
            if (rounding)
            {
                rx = Math.Round(rx, 4);
                ry = Math.Round(ry, 4);
            }
            return image.FromView(new DPoint(rx, ry, 0));
        }

        public static int SetNumberOfPartsInCurve(DRect size) => Math.Max(24, Math.Min(360, (int)(Math.Max(size.Width, size.Height) / 4)));
    }

    public class CADCollection<T> : List<T>, ICloneable
    {
        public CADCollection() { }
        public CADCollection(IEnumerable<T> items) : base(items) { }
        public object Clone() => new CADCollection<T>(this);
    }

    public class CADEntityCollection : List<CADEntity>
    {
        public new void Add(CADEntity e) { if (!Contains(e)) base.Add(e); }
    }

    public enum EntityType { None, LINE, CIRCLE, ARC, POLYLINE, VERTEX, TEXT, MTEXT, INSERT, ATTRIB, DIMENSION, LAYER, SPLINE, POINT }
    public enum SelectionEntityMode { OneEntity, Disabled }
    public enum RectangleType { Rectangle, Zoom }
    public enum DrawGraphicsMode { GDIPlus, VisualBitmap32bpp }
    public enum ScrollBarsShow { None, Automatic }
    public enum DimTextPosVert { Centered, Above, DimTextCentered, DimTextAbove }

    public enum FileFormat
    {
        DWG, DXF, JPEG, JPE, GIF, TIFF, TIF, BMP, PNG, EMF, WMF, CGM, Pdf, HPGL, HPGL2,
        PlotPltFile, PlotHglFile, PlotHgFile, PlotHpgFile, PlotPloFile, PlotHpFile, PlotHp1File, PlotHp2File, PlotHp3File,
        PlotHppFile, PlotGlFile, PlotGl2File, PlotPrnFile, PlotSplFile, PlotTtlFile, PlotPclFile, PlotFiles, ScanFiles, CADFiles
    }

    /// <summary>Licence registration of the library: this stand-in has no licensing and refuses every key.</summary>
    public static class Protection
    {
        public static bool Register(string name, string email, string key, bool save) => false;
    }
}
