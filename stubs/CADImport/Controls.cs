// Stand-in for the CAD library's controls: the picture box, the rubber-band rectangle, the
// entity creator that turns mouse clicks into new entities, and the raster size dialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CADImport.FaceModule
{
    public enum ConvSection { Entities, Blocks }

    /// <summary>A double-buffered drawing surface with a virtual size and scroll position.</summary>
    public class CADPictureBox : Control
    {
        public CADPictureBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }
        public bool DoubleBuffering { get => DoubleBuffered; set => DoubleBuffered = value; }
        public bool Ortho { get; set; }
        public Point Position { get; set; }
        public ScrollBarsShow ScrollBars { get; set; }
        public Size VirtualSize { get; set; }
        public void SetVirtualSizeNoInvalidate(Size size) => VirtualSize = size;
        public void SetPositionNoInvalidate(Point position) => Position = position;
        protected override void OnMouseDown(MouseEventArgs e) { Focus(); base.OnMouseDown(e); }
    }

    /// <summary>A rubber-band rectangle on a picture box: EnableRect starts it at a point, it
    /// follows the mouse while the button is held, and it is switched off after the release
    /// (after the box's earlier MouseUp handlers have read it).</summary>
    public class ClipRect
    {
        readonly Control box;
        Point start;
        bool tracking;

        public ClipRect(Control box)
        {
            this.box = box;
            box.MouseMove += (s, e) => { if (tracking) { ClientRectangle = Normal(start, e.Location); box.Invalidate(); } };
            box.MouseUp += (s, e) => { if (tracking) { tracking = false; Enabled = false; box.Invalidate(); } };
            box.Paint += (s, e) =>
            {
                if (!tracking) return;
                using (var p = new Pen(Color.White) { DashStyle = DashStyle.Dash }) e.Graphics.DrawRectangle(p, ClientRectangle);
            };
        }

        public bool MultySelect { get; set; }
        public bool Enabled { get; private set; }
        public RectangleType Type { get; private set; }
        public Rectangle ClientRectangle { get; private set; }

        public void EnableRect(RectangleType type, Rectangle rect)
        {
            Type = type;
            start = rect.Location;
            ClientRectangle = rect;
            Enabled = tracking = true;
        }

        static Rectangle Normal(Point a, Point b) => Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
    }
}

namespace CADImport.Professional
{
    using CADImport.FaceModule;

    public enum CreatorType { None, Polyline, LINE, POLYGON, CIRCLE, Line = LINE, Circle = CIRCLE }

    public delegate DPoint GetRealPointEvent(int x, int y, bool useGrid);

    /// <summary>Takes the picture box's clicks once enabled: LINE two clicks, CIRCLE the centre then
    /// a point on the circle, POLYGON clicks until a right click closes it. The new entity goes into
    /// the drawing and the undo list, then EndEntityDraw(true) is raised.</summary>
    public class EntitiesCreator
    {
        readonly CADPictureBox box;
        readonly CADImage image;
        readonly List<DPoint> points = new List<DPoint>();
        CreatorType type;

        public event CADImportForms.ChangeOptionsEventHandler EndEntityDraw;
        public event GetRealPointEvent GetRealPointEvent;

        public EntitiesCreator(CADPictureBox box, CADImage image)
        {
            this.box = box;
            this.image = image;
            box.MouseUp += OnClick;
        }

        public bool Enabled => type != CreatorType.None;

        public void EnableCreator(CreatorType type)
        {
            if (this.type == type) return;
            this.type = type;
            points.Clear();
        }

        public void Disable() { type = CreatorType.None; points.Clear(); }

        void OnClick(object sender, MouseEventArgs e)
        {
            if (!Enabled || GetRealPointEvent == null) return;
            if (e.Button == MouseButtons.Right)
            {
                if (type == CreatorType.POLYGON && points.Count > 2)
                {
                    var poly = new CADPolyLine { Closed = true };
                    foreach (var p in points) poly.AddEntity(new CADVertex { Point = p });
                    Finish(poly);
                }
                return;
            }
            if (e.Button != MouseButtons.Left) return;
            points.Add(GetRealPointEvent(e.X, e.Y, false));
            // Only LINE, CIRCLE and a closed POLYGON end in an entity in this stub. Polyline
            // clicks are gathered but never become one, while the library's creator builds a
            // polyline from them.
            if (type == CreatorType.LINE && points.Count == 2)
                Finish(new CADLine { Point = points[0], Point1 = points[1] });
            else if (type == CreatorType.CIRCLE && points.Count == 2)
                Finish(new CADCircle { Point = points[0], Radius = points[0].Distance(points[1]) });
        }

        void Finish(CADEntity e)
        {
            points.Clear();
            image.Converter.Loads(e);
            image.CurrentLayout.AddEntity(e);
            image.AddToUndoList(e);
            box.Invalidate();
            EndEntityDraw?.Invoke(true);
        }
    }
}

namespace CADImport
{
    using System.Drawing.Imaging;

    public class CADImportForms
    {
        public delegate void ChangeOptionsEventHandler(bool value);

        /// <summary>Asks for the raster size: width and height kept in proportion to CurrentSize.</summary>
        public class SetRasterSizeForm : Form
        {
            readonly NumericUpDown width = new NumericUpDown { Maximum = 20000, Minimum = 1, Left = 80, Top = 12, Name = "width" };
            readonly NumericUpDown height = new NumericUpDown { Maximum = 20000, Minimum = 1, Left = 80, Top = 44, Name = "height" };
            double ratio = 1;
            bool syncing;

            public SetRasterSizeForm()
            {
                Text = "Raster size";
                ClientSize = new Size(240, 120);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 40, Top = 80 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 130, Top = 80 };
                Controls.AddRange(new Control[] { new Label { Text = "Width", Left = 12, Top = 14, Width = 60 }, width, new Label { Text = "Height", Left = 12, Top = 46, Width = 60 }, height, ok, cancel });
                AcceptButton = ok;
                CancelButton = cancel;
                width.ValueChanged += (s, e) => Sync(width, height, 1 / ratio);
                height.ValueChanged += (s, e) => Sync(height, width, ratio);
            }

            void Sync(NumericUpDown from, NumericUpDown to, double factor)
            {
                if (syncing) return;
                syncing = true;
                to.Value = Math.Max(to.Minimum, Math.Min(to.Maximum, (decimal)Math.Round((double)from.Value * factor)));
                syncing = false;
            }

            public CADImage Image { get; set; }
            public string SaveFileName { get; set; }
            public DRect CurrentSize
            {
                set
                {
                    ratio = value.Height > 0 ? value.Width / value.Height : 1;
                    syncing = true;
                    width.Value = Math.Max(1, Math.Min(20000, (decimal)Math.Round(value.Width)));
                    height.Value = Math.Max(1, Math.Min(20000, (decimal)Math.Round(value.Height)));
                    syncing = false;
                }
            }
            public DRect SizeImage => new DRect(0, 0, (double)width.Value, (double)height.Value);
            public PixelFormat ImagePixelFormat { get; set; } = PixelFormat.Format32bppArgb;
        }
    }
}
