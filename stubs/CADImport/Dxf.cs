// Stand-in for the CAD library's DXF import and export: reads and writes ASCII DXF (layers,
// LINE, CIRCLE, ARC, LWPOLYLINE, POLYLINE/VERTEX, TEXT, MTEXT, INSERT with ATTRIB, DIMENSION).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CADImport
{
    internal static class DxfReader
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>One entity record: its type and group codes in file order.</summary>
        class Record
        {
            public string Type;
            public List<KeyValuePair<int, string>> Codes = new List<KeyValuePair<int, string>>();
            public string S(int code, string d = "") => Codes.Where(c => c.Key == code).Select(c => c.Value).DefaultIfEmpty(d).First();
            public double D(int code, double d = 0) => double.TryParse(S(code, null), NumberStyles.Float, Inv, out var v) ? v : d;
            public int I(int code, int d = 0) => int.TryParse(S(code, null), NumberStyles.Integer, Inv, out var v) ? v : d;
            public DPoint P(int code) => new DPoint(D(code), D(code + 10), D(code + 20));
        }

        static IEnumerable<Record> Records(string path)
        {
            var lines = File.ReadAllLines(path);
            Record cur = null;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (!int.TryParse(lines[i].Trim(), out int code)) throw new InvalidDataException("Not an ASCII DXF file.");
                string value = lines[i + 1].Trim();
                if (code == 0)
                {
                    if (cur != null) yield return cur;
                    cur = new Record { Type = value };
                }
                else cur?.Codes.Add(new KeyValuePair<int, string>(code, value));
            }
            if (cur != null) yield return cur;
        }

        public static void Read(string path, CADConverter conv)
        {
            var blocks = new Dictionary<string, List<CADEntity>>();
            List<CADEntity> target = null;
            string section = null, blockName = null;
            CADPolyLine openPolyline = null;
            CADInsert openInsert = null;
            foreach (var r in Records(path))
            {
                switch (r.Type)
                {
                    case "SECTION": section = r.S(2); target = section == "ENTITIES" ? new List<CADEntity>() : null; continue;
                    case "ENDSEC": if (section == "ENTITIES") Place(conv, target, blocks); section = null; continue;
                    case "BLOCK": blockName = r.S(2); target = blocks[blockName] = new List<CADEntity>(); continue;
                    case "ENDBLK": target = null; continue;
                    case "LAYER":
                        if (section == "TABLES")
                        {
                            int aci = r.I(62, 7);
                            conv.Layers.Add(new CADLayer { Name = r.S(2, "0"), Color = AciColor(Math.Abs(aci)), Visible = aci >= 0 });
                        }
                        continue;
                    case "SEQEND": openPolyline = null; openInsert = null; continue;
                }
                if (target == null) continue;
                if (r.Type == "VERTEX" && openPolyline != null) { openPolyline.AddEntity(new CADVertex { Point = r.P(10) }); continue; }
                if (r.Type == "ATTRIB" && openInsert != null)
                {
                    openInsert.Attribs.Add(Common(r, new CADAttrib { Tag = r.S(2), Text = r.S(1), Point = r.P(10), Height = r.D(40, 1), Rotation = r.D(50) }));
                    continue;
                }
                var e = Entity(r);
                if (e == null) continue;
                target.Add(Common(r, e));
                openPolyline = e as CADPolyLine != null && r.Type == "POLYLINE" ? (CADPolyLine)e : null;
                openInsert = e is CADInsert ins && !(e is CADMText) && r.I(66) == 1 ? ins : null;
            }
            if (!conv.Layers.OfType<CADLayer>().Any(l => l.Name == "0")) conv.Layers.Insert(0, new CADLayer { Name = "0", Color = Color.White });
            foreach (var e in conv.Entities) conv.Loads(e);
        }

        static T Common<T>(Record r, T e) where T : CADEntity
        {
            e.LayerName = r.S(8, "0");
            int aci = r.I(62, 256);
            if (aci > 0 && aci < 256) e.Color = AciColor(aci);
            return e;
        }

        static CADEntity Entity(Record r)
        {
            switch (r.Type)
            {
                case "LINE": return new CADLine { Point = r.P(10), Point1 = r.P(11) };
                case "CIRCLE": return new CADCircle { Point = r.P(10), Radius = r.D(40) };
                case "ARC": return new CADArc { Point = r.P(10), Radius = r.D(40), StartAngle = r.D(50), EndAngle = r.D(51) };
                case "POLYLINE": return new CADPolyLine { Closed = (r.I(70) & 1) == 1 };
                case "LWPOLYLINE":
                    var pl = new CADPolyLine { Closed = (r.I(70) & 1) == 1 };
                    // Bulges (group 42) are not read, so arc segments of a polyline come in as
                    // straight lines; the library keeps them as arcs.
                    var xs = r.Codes.Where(c => c.Key == 10).Select(c => double.Parse(c.Value, Inv)).ToList();
                    var ys = r.Codes.Where(c => c.Key == 20).Select(c => double.Parse(c.Value, Inv)).ToList();
                    for (int i = 0; i < Math.Min(xs.Count, ys.Count); i++) pl.AddEntity(new CADVertex { Point = new DPoint(xs[i], ys[i], 0) });
                    return pl;
                case "TEXT": return new CADText { Text = r.S(1), Point = r.P(10), Height = r.D(40, 1), Rotation = r.D(50) };
                case "ATTDEF": return new CADAttrib { Tag = r.S(2), Text = r.S(1), Point = r.P(10), Height = r.D(40, 1), Rotation = r.D(50) };
                case "MTEXT":
                    var mt = new CADMText { Point = r.P(10) };
                    double h = r.D(40, 1);
                    string all = string.Concat(r.Codes.Where(c => c.Key == 3).Select(c => c.Value)) + r.S(1);
                    // Only \P is handled here, and other MTEXT formatting codes stay in the text
                    // as written, where the library interprets them.
                    var parts = all.Split(new[] { "\\P" }, StringSplitOptions.None);
                    for (int i = 0; i < parts.Length; i++)
                        mt.Entities.Add(new CADText { Text = parts[i], Height = h, Point = mt.Point.Offset(0, -h * (1.6 * i + 1)), LayerName = r.S(8, "0") });
                    return mt;
                case "INSERT": return new CADInsert { BlockName = r.S(2), Point = r.P(10) };
                case "SPLINE":
                    var sp = new CADSpline();
                    var fitCodes = r.Codes.Any(c => c.Key == 11) ? 11 : 10;
                    var px = r.Codes.Where(c => c.Key == fitCodes).Select(c => double.Parse(c.Value, Inv)).ToList();
                    var py = r.Codes.Where(c => c.Key == fitCodes + 10).Select(c => double.Parse(c.Value, Inv)).ToList();
                    for (int i = 0; i < Math.Min(px.Count, py.Count); i++) sp.Fit.Add(new DPoint(px[i], py[i], 0));
                    return sp;
                case "DIMENSION":
                    var d = new CADDimension((r.I(70) & 7) == 1 ? CADDimension.DimensionType.Aligned : CADDimension.DimensionType.Rotated, r.P(13), r.P(14), 0);
                    var line = r.P(10);
                    d.Offset = DistanceToLine(line, d.DefPoint1, d.Type == CADDimension.DimensionType.Rotated ? new DPoint(d.DefPoint2.X, d.DefPoint1.Y, 0) : d.DefPoint2);
                    string text = r.S(1, "");
                    if (text.Length > 0 && text != "<>") d.TextOverride = text;
                    d.TextHeight = r.D(140, 2.5);
                    return d;
            }
            // Other entity types, such as ELLIPSE, HATCH or SOLID, are dropped in this stub; the
            // library reads them.
            return null;
        }

        static double DistanceToLine(DPoint p, DPoint a, DPoint b)
        {
            double len = a.Distance(b);
            return len == 0 ? p.Distance(a) : ((b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X)) / len;
        }

        /// <summary>Entities of the ENTITIES section go into the model; inserts get copies of their block placed at the insert point.</summary>
        static void Place(CADConverter conv, List<CADEntity> entities, Dictionary<string, List<CADEntity>> blocks)
        {
            foreach (var e in entities)
            {
                if (e is CADInsert ins && !(e is CADMText) && blocks.TryGetValue(ins.BlockName, out var block))
                    foreach (var b in block)
                    {
                        var c = b.Clone();
                        // Only the insert point is applied here. The insert's scale and rotation
                        // and the block's base point are ignored, and inserts nested in a block
                        // are not expanded, whereas the library applies all of these.
                        c.Transform(p => p.Offset(ins.Point.X, ins.Point.Y));
                        ins.Entities.Add(c);
                    }
                conv.Entities.Add(e);
            }
        }

        static readonly Color[] Aci = { Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.Gray, Color.LightGray };
        /// <summary>
        /// Only indexes 0 to 9 have a colour in this stub and every other index gives white; the
        /// library uses the full 256-entry DXF colour index.
        /// </summary>
        internal static Color AciColor(int aci) => aci >= 0 && aci < Aci.Length ? Aci[aci] : Color.White;
        internal static int ColorAci(Color c)
        {
            if (c.IsEmpty) return 256;
            int best = 7; double bd = double.MaxValue;
            for (int i = 1; i < Aci.Length; i++)
            {
                double d = Math.Pow(c.R - Aci[i].R, 2) + Math.Pow(c.G - Aci[i].G, 2) + Math.Pow(c.B - Aci[i].B, 2);
                if (d < bd) { bd = d; best = i; }
            }
            return best;
        }
    }

    internal class DxfWriter
    {
        readonly StringBuilder sb = new StringBuilder();
        void G(int code, object value) => sb.Append(code).Append("\r\n").Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append("\r\n");
        void P(int code, DPoint p) { G(code, p.X); G(code + 10, p.Y); G(code + 20, p.Z); }

        public static void Write(CADImage image, string path)
        {
            var w = new DxfWriter();
            w.G(0, "SECTION"); w.G(2, "HEADER"); w.G(9, "$ACADVER"); w.G(1, "AC1015"); w.G(0, "ENDSEC");
            w.G(0, "SECTION"); w.G(2, "TABLES"); w.G(0, "TABLE"); w.G(2, "LAYER");
            foreach (CADLayer l in image.Converter.Layers.OfType<CADLayer>())
            {
                w.G(0, "LAYER"); w.G(2, l.Name); w.G(70, 0); w.G(62, DxfReader.ColorAci(l.Color) % 256 * (l.Visible ? 1 : -1)); w.G(6, "CONTINUOUS");
            }
            w.G(0, "ENDTAB"); w.G(0, "ENDSEC");
            w.G(0, "SECTION"); w.G(2, "ENTITIES");
            foreach (var e in image.Converter.Entities) w.Entity(e);
            w.G(0, "ENDSEC"); w.G(0, "EOF");
            File.WriteAllText(path, w.sb.ToString());
        }

        void Head(string type, CADEntity e)
        {
            G(0, type); G(8, e.LayerName);
            if (!e.Color.IsEmpty) G(62, DxfReader.ColorAci(e.Color));
        }

        void Entity(CADEntity e)
        {
            switch (e)
            {
                case CADLine l: Head("LINE", e); P(10, l.Point); P(11, l.Point1); break;
                case CADArc a: Head("ARC", e); P(10, a.Point); G(40, a.Radius); G(50, a.StartAngle); G(51, a.EndAngle); break;
                case CADCircle c: Head("CIRCLE", e); P(10, c.Point); G(40, c.Radius); break;
                case CADPolyLine p:
                    Head("LWPOLYLINE", e); G(90, p.Count); G(70, p.Closed ? 1 : 0);
                    foreach (var v in p.PolyPoints) { G(10, v.X); G(20, v.Y); }
                    break;
                case CADSpline s:
                    Head("SPLINE", e); G(70, 8); G(71, 3); G(74, s.FitCount);
                    foreach (var f in s.Fit) P(11, f);
                    break;
                case CADMText m:
                    Head("MTEXT", e); P(10, m.Point); G(40, m.Entities.OfType<CADText>().Select(t => t.Height).DefaultIfEmpty(1).First());
                    G(1, string.Join("\\P", m.Entities.OfType<CADText>().Select(t => t.Text))); break;
                case CADInsert i:
                    // Written as its parts, which keeps the drawing without a BLOCKS section.
                    foreach (var c in i.Entities.Concat(i.Attribs)) Entity(c);
                    break;
                case CADText t: Head("TEXT", e); P(10, t.Point); G(40, t.Height); G(1, t.Text); G(50, t.Rotation); break;
                case CADDimension d:
                    var (a1, _) = d.DimLine();
                    Head("DIMENSION", e); P(10, a1); G(70, d.Type == CADDimension.DimensionType.Aligned ? 1 : 0);
                    G(1, d.TextOverride ?? "<>"); P(13, d.DefPoint1); P(14, d.DefPoint2); G(140, d.TextHeight);
                    break;
            }
        }
    }
}

namespace CADImport.Export.DirectCADtoDXF
{
    /// <summary>Writes the drawing as AutoCAD 2000 ASCII DXF.</summary>
    public class CADtoDXF
    {
        readonly CADImage image;
        public CADtoDXF(CADImage image) { this.image = image; }
        public void SaveToFile(string path) => DxfWriter.Write(image, path);
    }
}
