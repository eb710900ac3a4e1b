// Stand-in for the CAD library's drawing (CADImage): the model, its layers and layouts, drawing
// with GDI+, selection, moving, rotation and an undo list. See the README.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CADImport.FaceModule;

namespace CADImport
{
    /// <summary>The drawing's model: entities, layers and layouts.</summary>
    public class CADConverter
    {
        public CADEntityCollection Entities { get; } = new CADEntityCollection();
        public CADEntityCollection Layers { get; } = new CADEntityCollection();
        internal List<CADLayout> LayoutList { get; } = new List<CADLayout>();
        public bool AutoInsert { get; set; }

        public CADConverter() { LayoutList.Add(new CADLayout("Model", Entities)); }

        /// <summary>Prepares an entity for drawing: makes sure its layer exists.</summary>
        public void Loads(CADEntity e) => LayerOf(e);
        public void OnCreate(CADEntity e) => Loads(e);
        public CADLayout LayoutByName(string name) => LayoutList.FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
        public CADLayout GetSection(ConvSection section) => LayoutList[0];

        internal CADLayer LayerOf(CADEntity e)
        {
            var layer = Layers.OfType<CADLayer>().FirstOrDefault(l => l.Name == e.LayerName);
            if (layer == null)
            {
                layer = new CADLayer { Name = e.LayerName, Color = Color.White };
                Layers.Add(layer);
            }
            return layer;
        }

        /// <summary>Calls proc for every entity, also those inside inserts and the lines of
        /// multi-line texts (with param.insert set to their container), whatever proc returns.</summary>
        public void Iterate(Func<CADEntity, bool> proc, Func<CADEntity, bool> after, CADIterate param)
        {
            foreach (var e in Entities.ToList())
            {
                param.insert = null;
                proc(e);
                after?.Invoke(e);
                if (e is CADInsert ins && (AutoInsert || ins is CADMText))
                {
                    foreach (var child in ins.Entities.ToList())
                    {
                        param.insert = ins;
                        proc(child);
                    }
                    param.insert = null;
                }
            }
        }
    }

    public class CADIterate
    {
        public CADMatrix matrix = CADMatrix.Identity;
        public CADInsert insert;
    }

    /// <summary>The selected entities; raises PropertyChanged on every change.</summary>
    public class CADSelection : IEnumerable<CADEntity>, INotifyPropertyChanged
    {
        readonly List<CADEntity> items = new List<CADEntity>();
        public event PropertyChangedEventHandler PropertyChanged;
        public int Count => items.Count;
        public void Add(CADEntity e) { if (e != null && !items.Contains(e)) { items.Add(e); Changed(); } }
        public void Remove(CADEntity e) { if (items.Remove(e)) Changed(); }
        internal void Clear() { if (items.Count > 0) { items.Clear(); Changed(); } }
        void Changed() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
        public IEnumerator<CADEntity> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class PainterSettings
    {
        public int DefaultColor { get; set; }
        public int BackgroundColor { get; set; }
        public bool IsShowBackground { get; set; } = true;
        /// <summary>False while no export overrides the image's own colours.</summary>
        internal bool Overridden { get; private set; }
        int[] saved;
        public void SaveParams() { saved = new[] { DefaultColor, BackgroundColor, IsShowBackground ? 1 : 0 }; Overridden = true; }
        public void RestoreParams()
        {
            if (saved != null) { DefaultColor = saved[0]; BackgroundColor = saved[1]; IsShowBackground = saved[2] == 1; }
            Overridden = false;
        }
    }

    public class CADPainter
    {
        public PainterSettings Settings { get; } = new PainterSettings();
    }

    /// <summary>A marker: one defining point of a selected entity.</summary>
    public class CADMarker
    {
        public CADEntity Entity { get; internal set; }
        public int Index { get; internal set; }
    }

    public class CADLayouts
    {
        readonly CADConverter converter;
        internal CADLayouts(CADConverter c) { converter = c; }
        public CADLayout this[int index] => converter.LayoutList[index];
    }

    public class CADImage
    {
        const int PickPixels = 5;

        public CADConverter Converter { get; private set; } = new CADConverter();
        public CADSelection SelectedEntities { get; } = new CADSelection();
        public CADLayouts Layouts => new CADLayouts(Converter);
        /// <summary>
        /// Always the model layout in this stub, and it cannot be set; the library keeps a current
        /// layout that can be changed.
        /// </summary>
        public CADLayout CurrentLayout => Converter.LayoutList[0];
        public CADPainter Painter { get; } = new CADPainter();
        public SelectionEntityMode SelectionMode { get; set; }
        public DrawGraphicsMode GraphicsOutMode { get; set; }
        public bool IsWithoutMargins { get; set; }
        public Color BackgroundColor { get; set; } = Color.Black;
        public Color DefaultColor { get; set; } = Color.White;
        public int NumberOfPartsInCircle { get; set; } = 64;
        public bool UndoMode { get; set; }
        /// <summary>The on-screen size of the whole drawing; the host keeps it current.</summary>
        public SizeF visibleArea;
        public CADMarker CurrentMarker { get; private set; }

        DRect extents = new DRect(0, 100, 100, 0), modelBox = new DRect(0, 100, 100, 0);
        double viewAngle;
        /// <summary>The view turns about the centre of the drawing.</summary>
        DPoint RotCenter => new DPoint((modelBox.Left + modelBox.Right) / 2, (modelBox.Top + modelBox.Bottom) / 2, 0);
        internal DRect Extents => extents;
        public double AbsWidth => extents.Width;
        public double AbsHeight => extents.Height;

        RectangleF lastRect;
        DPoint? dragFrom;
        Size moveTrace, markerTrace;
        PointF? snapPoint;
        readonly List<Action[]> undoList = new List<Action[]>();
        int undoCount;

        /// <summary>
        /// Always a plain CADImage in this stub, whatever the extension; the library picks the
        /// image class from the file's extension.
        /// </summary>
        public static CADImage CreateImageByExtension(string path) => new CADImage();

        /// <summary>Reads an ASCII DXF file. DWG and other formats cannot be read by this stand-in.</summary>
        public void LoadFromFile(string path)
        {
            if (!string.Equals(Path.GetExtension(path), ".dxf", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only ASCII DXF drawings can be read: " + Path.GetFileName(path));
            Converter = new CADConverter();
            DxfReader.Read(path, Converter);
            UpdateExtents();
        }

        /// <summary>An empty drawing with layer "0" and a default extent.</summary>
        public void InitEmpty()
        {
            Converter = new CADConverter();
            Converter.Layers.Add(new CADLayer { Name = "0", Color = Color.White });
            modelBox = new DRect(0, 100, 100, 0);
            viewAngle = 0;
            ViewExtents();
        }

        public void UpdateExtents()
        {
            var box = DRect.Of(Converter.Entities.SelectMany(e => e.Points()));
            if (box == null) return;
            double w = Math.Max(box.Width, 1e-6), h = Math.Max(box.Height, 1e-6);
            modelBox = new DRect(box.Left, box.Bottom + h, box.Left + w, box.Bottom);
            ViewExtents();
        }

        public void ChangeDrawMode(DrawGraphicsMode mode, CADPictureBox box) => GraphicsOutMode = mode;

        internal bool IsShown(CADEntity e) => e.Visible && Converter.LayerOf(e).Visible;

        internal Mapper MapperFor(RectangleF rect)
        {
            double sx = rect.Width / AbsWidth, sy = rect.Height / AbsHeight, l = extents.Left, t = extents.Top;
            return m => { var p = ToView(m); return new PointF((float)(rect.X + (p.X - l) * sx), (float)(rect.Y + (t - p.Y) * sy)); };
        }

        public void Draw(Graphics g, RectangleF rect, Control control)
        {
            lastRect = rect;
            var s = Painter.Settings;
            Color back = s.Overridden ? Color.FromArgb(s.BackgroundColor) : BackgroundColor;
            Color fore = s.Overridden ? Color.FromArgb(s.DefaultColor) : DefaultColor;
            if (!s.Overridden || s.IsShowBackground)
                using (var b = new SolidBrush(back)) g.FillRectangle(b, rect);
            var map = MapperFor(rect);
            double scale = rect.Height / AbsHeight;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (var e in Converter.Entities.ToList())
            {
                if (!IsShown(e)) continue;
                Color c = e.Color.IsEmpty ? Converter.LayerOf(e).Color : e.Color;
                if (c.IsEmpty || c.ToArgb() == back.ToArgb() || c == Color.White && s.Overridden) c = fore;
                using (var pen = new Pen(c)) e.Draw(g, map, pen, scale);
            }
            using (var sel = new Pen(Color.DodgerBlue, 2) { DashStyle = DashStyle.Dash })
            using (var trace = new Pen(Color.Gray) { DashStyle = DashStyle.Dot })
                foreach (var e in SelectedEntities)
                {
                    e.Draw(g, map, sel, scale);
                    if (moveTrace != Size.Empty)
                        e.Draw(g, p => { var q = map(p); return new PointF(q.X + moveTrace.Width, q.Y + moveTrace.Height); }, trace, scale);
                    int i = 0;
                    foreach (var m in e.Markers())
                    {
                        var q = map(m);
                        if (CurrentMarker != null && CurrentMarker.Entity == e && CurrentMarker.Index == i && markerTrace != Size.Empty)
                            g.DrawLine(trace, q, new PointF(q.X - markerTrace.Width, q.Y - markerTrace.Height));
                        g.DrawRectangle(Pens.DodgerBlue, q.X - 3, q.Y - 3, 6, 6);
                        i++;
                    }
                }
            if (snapPoint is PointF sp) g.DrawRectangle(Pens.Yellow, sp.X - 4, sp.Y - 4, 8, 8);
        }

        internal double ScreenDistance(CADEntity e, PointF p, Mapper map)
        {
            double best = double.MaxValue;
            foreach (var o in e.Outline(map))
            {
                if (o.Length == 1) best = Math.Min(best, Dist(p, o[0]));
                for (int i = 1; i < o.Length; i++) best = Math.Min(best, SegmentDistance(p, o[i - 1], o[i]));
            }
            if (e is CADText || e is CADDimension && ((CADDimension)e).Text.Length > 0)
            {
                var b = e.Box;
                var a = map(b.TopLeft); var c = map(b.BottomRight);
                if (p.X >= Math.Min(a.X, c.X) && p.X <= Math.Max(a.X, c.X) && p.Y >= Math.Min(a.Y, c.Y) && p.Y <= Math.Max(a.Y, c.Y)) best = 0;
            }
            return best;
        }

        static double Dist(PointF a, PointF b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        static double SegmentDistance(PointF p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, l = dx * dx + dy * dy;
            double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l));
            return Dist(p, new PointF((float)(a.X + t * dx), (float)(a.Y + t * dy)));
        }

        /// <summary>The nearest shown entity within a few pixels of the screen point, or null.</summary>
        internal CADEntity HitTest(int x, int y)
        {
            var map = MapperFor(lastRect);
            var p = new PointF(x, y);
            return Converter.Entities.Where(IsShown).Select(e => (e, d: ScreenDistance(e, p, map)))
                .Where(t => t.d <= PickPixels).OrderBy(t => t.d).Select(t => t.e).FirstOrDefault();
        }

        DPoint Real(int x, int y) => CADConst.GetRealPoint(x, y, this, lastRect, false);

        /// <summary>Selects the entity at the screen point. A press on a marker of a selected
        /// entity makes it the current marker; a press on a selected entity keeps the selection.</summary>
        public CADEntity SelectExt(int x, int y, bool addToSelection, bool showMarkers)
        {
            var map = MapperFor(lastRect);
            CurrentMarker = null;
            foreach (var s in SelectedEntities)
            {
                int i = 0;
                foreach (var m in s.Markers())
                {
                    var q = map(m);
                    if (Math.Abs(q.X - x) <= PickPixels && Math.Abs(q.Y - y) <= PickPixels && !(s is CADText) && !(s is CADInsert))
                    {
                        CurrentMarker = new CADMarker { Entity = s, Index = i };
                        dragFrom = Real(x, y);
                        return s;
                    }
                    i++;
                }
            }
            // A selected entity under the pointer wins over one it covers.
            var hit = SelectedEntities.FirstOrDefault(e => IsShown(e) && ScreenDistance(e, new PointF(x, y), map) <= PickPixels) ?? HitTest(x, y);
            if (hit == null || !SelectedEntities.Contains(hit))
            {
                if (!addToSelection) SelectedEntities.Clear();
                SelectedEntities.Add(hit);
            }
            dragFrom = Real(x, y);
            return hit;
        }

        public bool Select(int x, int y)
        {
            var hit = HitTest(x, y);
            SelectedEntities.Add(hit);
            return hit != null;
        }

        /// <summary>Selects the shown entities that lie wholly inside the rectangle (drawing units).</summary>
        public void MultipleSelectExt(DRect rect, bool addToSelection, bool showMarkers)
        {
            if (!addToSelection) SelectedEntities.Clear();
            foreach (var e in Converter.Entities.Where(IsShown).ToList())
                if (rect.Contains(e.Box)) SelectedEntities.Add(e);
        }

        public int SelectEntitiesCount => SelectedEntities.Count;
        public void ClearSelection() { SelectedEntities.Clear(); moveTrace = Size.Empty; }
        public void ClearMarkers() { CurrentMarker = null; markerTrace = Size.Empty; }

        /// <summary>Moves the selection from the point where it was picked to (x, y).</summary>
        public void SetNewPosEntitiesExt(double x, double y, double z, Graphics g)
        {
            moveTrace = Size.Empty;
            if (dragFrom == null || SelectedEntities.Count == 0) return;
            double dx = x - dragFrom.Value.X, dy = y - dragFrom.Value.Y;
            var moved = SelectedEntities.ToList();
            Do(() => moved.ForEach(e => e.Transform(p => p.Offset(dx, dy))), () => moved.ForEach(e => e.Transform(p => p.Offset(-dx, -dy))));
            dragFrom = new DPoint(x, y, z);
        }

        /// <summary>Puts the current marker's point at (x, y).</summary>
        public void SetNewEntityMarkerPos(double x, double y, double z)
        {
            markerTrace = Size.Empty;
            var m = CurrentMarker;
            if (m == null) return;
            var old = m.Entity.Markers().ElementAt(m.Index);
            var now = new DPoint(x, y, old.Z);
            Do(() => m.Entity.SetPoint(m.Index, now), () => m.Entity.SetPoint(m.Index, old));
            CurrentMarker = null;
        }

        public void DrawMoveEntityTrace(int dx, int dy, CADPictureBox box) { moveTrace = new Size(dx, dy); box.Invalidate(); }
        public void DrawChangeEntity(int dx, int dy, CADPictureBox box) { markerTrace = new Size(dx, dy); box.Invalidate(); }

        /// <summary>Marks the nearest entity point within a few pixels of the pointer.</summary>
        public void DrawSnapTrace(int x, int y, CADPictureBox box, RectangleF rect)
        {
            var map = MapperFor(rect);
            PointF? near = null;
            foreach (var e in Converter.Entities.Where(IsShown))
                foreach (var q in e.Points().Take(64).Select(p => map(p)))
                    if (Math.Abs(q.X - x) <= 8 && Math.Abs(q.Y - y) <= 8) { near = q; break; }
            if (near != snapPoint) { snapPoint = near; box.Invalidate(); }
        }

        public void RefreshSnapTrace(CADPictureBox box) { if (snapPoint != null) { snapPoint = null; box.Invalidate(); } }

        /// <summary>
        /// Leaves the point unchanged in this stub; the library moves it onto the grid when grid
        /// snapping is on.
        /// </summary>
        public void CorrectByGrid(ref DPoint p) { }

        public void CorrectByGridAndOrtho(ref Point pt, int x0, int y0, bool ortho)
        {
            if (!ortho) return;
            if (Math.Abs(pt.X - x0) >= Math.Abs(pt.Y - y0)) pt.Y = y0; else pt.X = x0;
        }

        /// <summary>Removes an entity; recorded for undo while UndoMode is on.</summary>
        public void RemoveEntity(CADEntity e)
        {
            int at = Converter.Entities.IndexOf(e);
            if (at < 0) return;
            Action remove = () => { Converter.Entities.Remove(e); SelectedEntities.Remove(e); };
            if (UndoMode) Do(remove, () => Converter.Entities.Insert(Math.Min(at, Converter.Entities.Count), e));
            else remove();
        }

        /// <summary>Records an entity that was just added, so Undo takes it out again.</summary>
        public void AddToUndoList(CADEntity e)
        {
            Record(() => Converter.Entities.Add(e), () => { Converter.Entities.Remove(e); SelectedEntities.Remove(e); });
        }

        void Do(Action redo, Action undo) { redo(); Record(redo, undo); }
        void Record(Action redo, Action undo)
        {
            undoList.RemoveRange(undoCount, undoList.Count - undoCount);
            undoList.Add(new[] { undo, redo });
            undoCount = undoList.Count;
        }

        public bool Undo()
        {
            if (undoCount == 0) return false;
            undoList[--undoCount][0]();
            return true;
        }

        public bool Redo()
        {
            if (undoCount == undoList.Count) return false;
            undoList[undoCount++][1]();
            return true;
        }

        /// <summary>Turns the view by a further angle about the drawing's centre; the model is unchanged.</summary>
        public void Rotate(double degrees)
        {
            viewAngle = (viewAngle + degrees) % 360;
            ViewExtents();
        }

        internal DPoint ToView(DPoint p) => viewAngle == 0 ? p : p.Rotate(viewAngle, RotCenter);
        internal DPoint FromView(DPoint p) => viewAngle == 0 ? p : p.Rotate(-viewAngle, RotCenter);

        void ViewExtents()
        {
            var m = modelBox;
            extents = DRect.Of(new[] { m.TopLeft, m.BottomRight, new DPoint(m.Left, m.Bottom, 0), new DPoint(m.Right, m.Top, 0) }.Select(ToView));
        }

        /// <summary>Draws the drawing into a bitmap of the given size and saves it in the format.</summary>
        public void SaveToFile(string file, ImageFormat format, DRect size, PixelFormat pixelFormat) => SaveToFile(file, format, size, Rectangle.Empty, pixelFormat);

        public void SaveToFile(string file, ImageFormat format, DRect size, Rectangle clip, PixelFormat pixelFormat)
        {
            int w = Math.Max(1, (int)Math.Round(clip.IsEmpty ? size.Width : clip.Width));
            int h = Math.Max(1, (int)Math.Round(clip.IsEmpty ? size.Height : clip.Height));
            using (var bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    // Clipped: the drawing keeps its on-screen place and the clip rectangle is cut out.
                    // The last pixel row and column take the drawing's right and bottom edges.
                    var rect = clip.IsEmpty ? new RectangleF(0, 0, w - 1, h - 1)
                        : new RectangleF((float)size.Left - clip.X, (float)size.Top - clip.Y, (float)size.Width, (float)size.Height);
                    var keep = lastRect;
                    Draw(g, rect, null);
                    lastRect = keep;
                }
                bmp.Save(file, format);
            }
        }

        public void ExportToMetafile(string file, DRect size) => ExportToMetafile(file, size, Rectangle.Empty);

        public void ExportToMetafile(string file, DRect size, Rectangle clip)
        {
            // Always throws in this stub; the library writes the drawing to a metafile.
            throw new NotSupportedException("Metafiles cannot be recorded here.");
        }
    }
}

namespace CADImport.RasterImage
{
    public class CADRasterImage : CADImage { }
}
