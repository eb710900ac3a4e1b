// Stand-in for the CAD library's exporters: PDF (through PDFsharp), HPGL and clear-text CGM,
// each written from the drawing's shown entities as polylines and texts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace CADImport.Export
{
    /// <summary>The drawing flattened to polylines and texts in drawing units, turned as the view shows it.</summary>
    internal class Flat
    {
        public readonly List<(PointF[] line, Color color)> Lines = new List<(PointF[], Color)>();
        public readonly List<(string text, PointF at, double height, Color color)> Texts = new List<(string, PointF, double, Color)>();
        public readonly DRect Extents;

        public Flat(CADImage image)
        {
            if (image.Converter.Entities.Count == 0) throw new InvalidOperationException("The drawing has no entities to export.");
            Extents = image.Extents;
            Mapper view = p => { var q = image.ToView(p); return new PointF((float)q.X, (float)q.Y); };
            foreach (var e in image.Converter.Entities.Where(image.IsShown)) Add(image, e, view, e.Color);
        }

        void Add(CADImage image, CADEntity e, Mapper view, Color inherited)
        {
            Color c = e.Color.IsEmpty ? (inherited.IsEmpty ? image.Converter.LayerOf(e).Color : inherited) : e.Color;
            switch (e)
            {
                case CADInsert ins:
                    foreach (var child in ins.Entities.Concat(ins.Attribs)) Add(image, child, view, c);
                    break;
                case CADText t:
                    Texts.Add((t.Text, view(t.Point), t.Height, c));
                    break;
                case CADDimension d:
                    var (a, b) = d.DimLine();
                    Lines.Add((new[] { view(d.DefPoint1), view(a), view(b), view(d.DefPoint2) }, c));
                    Texts.Add((d.Text, view(a), d.TextHeight, c));
                    break;
                default:
                    foreach (var o in e.Outline(view)) if (o.Length > 1) Lines.Add((o, c));
                    break;
            }
        }
    }

    /// <summary>Finds DejaVu Sans (Debian's fonts-dejavu-core) for the text in PDFs.</summary>
    internal class SystemFontResolver : IFontResolver
    {
        static readonly string[] Candidates =
        {
            "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
        };
        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo("Sans");
        public byte[] GetFont(string faceName)
        {
            var file = Candidates.FirstOrDefault(File.Exists) ?? throw new FileNotFoundException("No TrueType font found (install fonts-dejavu-core).");
            return File.ReadAllBytes(file);
        }
    }

    /// <summary>Writes the drawing fitted to an A4 page (landscape for wide drawings).</summary>
    public class CADToPDF : IDisposable
    {
        readonly CADImage image;
        public CADToPDF(CADImage image) { this.image = image; }

        public void SaveToFile(string path)
        {
            var flat = new Flat(image);
            lock (typeof(SystemFontResolver))
                if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new SystemFontResolver();
            using (var doc = new PdfDocument())
            {
                var page = doc.AddPage();
                page.Width = XUnit.FromMillimeter(image.AbsWidth >= image.AbsHeight ? 297 : 210);
                page.Height = XUnit.FromMillimeter(image.AbsWidth >= image.AbsHeight ? 210 : 297);
                double margin = 20, s = Math.Min((page.Width.Point - 2 * margin) / image.AbsWidth, (page.Height.Point - 2 * margin) / image.AbsHeight);
                XPoint Map(PointF p) => new XPoint(margin + (p.X - flat.Extents.Left) * s, margin + (flat.Extents.Top - p.Y) * s);
                using (var g = XGraphics.FromPdfPage(page))
                {
                    foreach (var (line, color) in flat.Lines)
                        g.DrawLines(new XPen(Visible(color), 0.5), line.Select(Map).ToArray());
                    foreach (var (text, at, height, color) in flat.Texts)
                    {
                        if (string.IsNullOrEmpty(text) || height * s < 0.5) continue;
                        g.DrawString(text, new XFont("Sans", height * s), new XSolidBrush(Visible(color)), Map(at), XStringFormats.BottomLeft);
                    }
                }
                doc.Save(path);
            }
        }

        /// <summary>White and empty colours print black on the white page.</summary>
        static XColor Visible(Color c) => c.IsEmpty || c.ToArgb() == Color.White.ToArgb() ? XColors.Black : XColor.FromArgb(c.ToArgb());

        public void Dispose() { }
    }

    /// <summary>Writes HPGL plotter commands: pen-up moves and pen-down polylines, 40 units per mm.</summary>
    public class CADToHPGL : IDisposable
    {
        readonly CADImage image;
        public CADToHPGL(CADImage image) { this.image = image; }

        public void SaveToFile(string path)
        {
            var flat = new Flat(image);
            double s = 40 * 270 / Math.Max(image.AbsWidth, image.AbsHeight);
            string P(PointF p) => ((int)Math.Round((p.X - flat.Extents.Left) * s)).ToString(CultureInfo.InvariantCulture) + ","
                + ((int)Math.Round((p.Y - flat.Extents.Bottom) * s)).ToString(CultureInfo.InvariantCulture);
            var sb = new StringBuilder("IN;SP1;");
            foreach (var (line, _) in flat.Lines)
                sb.Append("PU").Append(P(line[0])).Append(";PD").Append(string.Join(",", line.Skip(1).Select(P))).Append(";\n");
            foreach (var (text, at, _, _) in flat.Texts)
                sb.Append("PU").Append(P(at)).Append(";LB").Append(text).Append('\u0003').Append(";\n");
            sb.Append("PU;SP0;");
            File.WriteAllText(path, sb.ToString());
        }

        public void Dispose() { }
    }

    /// <summary>Writes a clear-text CGM metafile with one picture of polylines and texts.</summary>
    public class CADToCGM : IDisposable
    {
        readonly CADImage image;
        public CADToCGM(CADImage image) { this.image = image; }

        public void SaveToFile(string path)
        {
            var flat = new Flat(image);
            string N(double v) => v.ToString("0.###", CultureInfo.InvariantCulture);
            string P(PointF p) => "(" + N(p.X) + "," + N(p.Y) + ")";
            var sb = new StringBuilder("BEGMF 'drawing';\nMFVERSION 1;\nBEGPIC 'model';\n");
            sb.Append("VDCEXT ").Append(P(new PointF((float)flat.Extents.Left, (float)flat.Extents.Bottom))).Append(' ')
              .Append(P(new PointF((float)flat.Extents.Right, (float)flat.Extents.Top))).Append(";\nBEGPICBODY;\n");
            foreach (var (line, _) in flat.Lines) sb.Append("LINE ").Append(string.Join(" ", line.Select(P))).Append(";\n");
            foreach (var (text, at, _, _) in flat.Texts) sb.Append("TEXT ").Append(P(at)).Append(" final '").Append(text.Replace("'", "''")).Append("';\n");
            sb.Append("ENDPIC;\nENDMF;\n");
            File.WriteAllText(path, sb.ToString());
        }

        public void Dispose() { }
    }
}
