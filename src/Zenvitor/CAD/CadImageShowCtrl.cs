using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CADImport;
using CADImport.FaceModule;
using CADImport.Professional;
using CADImport.RasterImage;
using log4net;
using Zenvitor.CAD.Enums;
using Zenvitor.CommUtilities;

namespace Zenvitor.CAD
{
    /// <summary>
    /// The drawing of one tab: shows the CADImage in a CADPictureBox and hands the box's mouse
    /// events to the current operation (select, add entity or annotate).
    /// </summary>
    public class CadImageShowCtrl : UserControl, IElementParent
    {
        public delegate void UpdateCadStatusBarEventHandler(PointF mousePos, string realScale);

        /// <summary>
        /// The mouse position in drawing units and the zoom, after a move, a zoom and a load.
        /// </summary>
        public event UpdateCadStatusBarEventHandler UpdateCadStatusBar = delegate { };

        public delegate void AnnVisiableChangedEventHandler(bool visible);

        public event AnnVisiableChangedEventHandler AnnVisiableChanged = delegate { };

        private ILog log = LogManager.GetLogger(typeof(CadImageShowCtrl));

        private readonly CADPictureBox cadPictureBox;
        private readonly ClipRect clipRectangle;
        private readonly SelectEntityOper selectOper = new SelectEntityOper();
        private readonly AddEntityOper addEntityOper = new AddEntityOper();
        /// <summary>
        /// This is not readonly because StartAnnotation replaces it for each new tool.
        /// </summary>
        private AddAnnotationOper annOper = new AddAnnotationOper();
        private Element currentOper;

        private CADImage cadImage;
        private SizeF visibleAreaSize;
        private float leftImagePosition;
        private float topImagePosition;
        private float imageScale = 1;
        private bool cutCAD;
        private bool annVisible = true;
        private List<CADEntity> clipboard = new List<CADEntity>();
        private bool measurePending;

        public CadImageShowCtrl()
        {
            cadPictureBox = new CADPictureBox();
            cadPictureBox.BackColor = Color.Black;
            cadPictureBox.Dock = DockStyle.Fill;
            cadPictureBox.DoubleBuffering = true;
            cadPictureBox.Ortho = false;
            cadPictureBox.Position = new Point(0, 0);
            cadPictureBox.VirtualSize = new Size(0, 0);
            cadPictureBox.Paint += cadPictureBox_Paint;
            // Mouse events are ignored until a drawing is set, since every operation works on
            // cadImage.
            cadPictureBox.MouseDown += (s, e) => { if (cadImage != null) currentOper.HandleMouseDown(e); };
            cadPictureBox.MouseMove += cadPictureBox_MouseMove;
            cadPictureBox.MouseUp += (s, e) => { if (cadImage != null) currentOper.HandleMouseUp(e); };
            cadPictureBox.MouseDoubleClick += (s, e) => { if (cadImage != null) currentOper.HandleMouseDoubleClick(e); };
            cadPictureBox.MouseWheel += cadPictureBox_MouseWheel;
            // Under Mono the wheel goes to the focused control.
            cadPictureBox.MouseEnter += (s, e) => cadPictureBox.Focus();
            // The drawing is refitted on every resize, which also resets the zoom.
            cadPictureBox.SizeChanged += (s, e) => DoResize();
            Controls.Add(cadPictureBox);

            // Made after the box's handlers above, so SelectEntityOper reads the rectangle on
            // mouse-up before the rectangle switches itself off.
            clipRectangle = new ClipRect(cadPictureBox);
            selectOper.Parent = this;
            selectOper.ClipRectangle = clipRectangle;
            addEntityOper.Parent = this;
            addEntityOper.OperFinishedHandler = OnOperFinished;
            // Selection is the operation on start and after every finished one.
            currentOper = selectOper;
        }

        #region IElementParent

        public Size ParSize
        {
            get { return cadPictureBox.Size; }
        }

        public CADImage ParCadImage
        {
            get { return cadImage; }
            set { cadImage = value; }
        }

        public CADPictureBox ParPictureBox
        {
            get { return cadPictureBox; }
        }

        public RectangleF ParImageRectF
        {
            // The top-left is the stored position, and the size is the fitted size times the zoom.
            // For example, 400x300 at scale 1.25 gives 500x375.
            get { return new RectangleF(leftImagePosition, topImagePosition, visibleAreaSize.Width * imageScale, visibleAreaSize.Height * imageScale); }
        }

        public Rectangle ClientRect
        {
            get { return cadPictureBox.ClientRectangle; }
        }

        /// <summary>
        /// Armed by CutCADOper; when SelectEntityOper clears it after the rectangle drag, what the
        /// rectangle selected is cut.
        /// </summary>
        public bool CutCAD
        {
            get { return cutCAD; }
            set
            {
                // The cut fires only when the value goes from true to false. Setting false when it
                // is already false does nothing.
                bool cut = cutCAD && !value;
                cutCAD = value;
                if (cut && cadImage != null && cadImage.SelectedEntities.Count > 0)
                {
                    // Copy comes before remove, because removing clears the selection.
                    CopyCAD();
                    RemoveEntity();
                }
            }
        }

        public float CadImageScale
        {
            get { return imageScale; }
        }

        public float ParLeftImagePosition
        {
            get { return leftImagePosition; }
            set { leftImagePosition = value; }
        }

        public float ParTopImagePosition
        {
            get { return topImagePosition; }
            set { topImagePosition = value; }
        }

        #endregion

        public string FilePath { get; set; }

        public CADImage CadImage
        {
            get { return cadImage; }
        }

        /// <summary>
        /// Setting it loads FilePath; a path that does not exist (a new "TempN" drawing) is
        /// skipped, and a failure is only logged.
        /// </summary>
        public bool IsLoadFile
        {
            get { return cadImage != null; }
            set
            {
                if (!value || !File.Exists(FilePath))
                {
                    return;
                }
                try
                {
                    // The loader type is picked from the file's extension.
                    CADImage image = CADImage.CreateImageByExtension(FilePath);
                    image.LoadFromFile(FilePath);
                    SetImage(image);
                    // Status is reported with the mouse at the box's origin, so the bar shows the
                    // freshly fitted zoom.
                    RaiseStatus(Point.Empty);
                }
                catch (Exception ex)
                {
                    // On failure nothing is replaced, so any earlier drawing stays.
                    log.WarnFormat("Error in loading CAD file {0}, {1}.", FilePath, ex.Message);
                }
            }
        }

        public CadOperEnum CadOper
        {
            set
            {
                switch (value)
                {
                    case CadOperEnum.AddEntityOper:
                        currentOper = addEntityOper;
                        break;
                    case CadOperEnum.AddAnnotationOper:
                        currentOper = annOper;
                        break;
                    default:
                        currentOper = selectOper;
                        // Leaving an armed cut this way cuts the current selection, through the
                        // CutCAD setter.
                        CutCAD = false;
                        break;
                }
            }
        }

        public CreatorType CadShowAddEntity
        {
            set { addEntityOper.AddEntity = value; }
        }

        public void NewCADImage()
        {
            CADImage image = new CADImage();
            image.InitEmpty();
            SetImage(image);
        }

        private void SetImage(CADImage image)
        {
            CadImageOper.SetCadImageProperty(image, cadPictureBox);
            // Undo recording is switched on for every drawing this control shows.
            image.UndoMode = true;
            cadImage = image;
            // A new creator per image makes added entities go into the current drawing.
            addEntityOper.EntCreator = new EntitiesCreator(cadPictureBox, image);
            DoResize();
        }

        /// <summary>
        /// Fits the drawing into the box, keeping its width-to-height ratio, and centres it.
        /// </summary>
        private void DoResize()
        {
            // A zero-height box gives no ratio to fit to. The next SizeChanged fits the drawing
            // instead.
            if (cadImage == null || cadPictureBox.ClientRectangle.Height == 0)
            {
                return;
            }
            // Fitting returns the zoom to 100%, so a resize or rotation drops the user's zoom.
            imageScale = 1;
            PointF position = CadImageOper.DoResize(cadImage, cadPictureBox, leftImagePosition, topImagePosition, ref visibleAreaSize);
            leftImagePosition = position.X;
            topImagePosition = position.Y;
            cadImage.visibleArea = ParImageRectF.Size;
            cadPictureBox.Invalidate();
        }

        private void cadPictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (cadImage == null)
            {
                return;
            }
            RectangleF drawRect = ParImageRectF;
            // The flag is true when the drawing is no wider, or no taller, than the box.
            CadImageOper.SetSizePictureBox(new Size((int)drawRect.Width, (int)drawRect.Height), cadPictureBox,
                drawRect.Width <= cadPictureBox.Width || drawRect.Height <= cadPictureBox.Height);
            CadImageOper.SetPictureBoxPosition(new PointF(leftImagePosition, topImagePosition), cadPictureBox);
            cadImage.Draw(e.Graphics, drawRect, cadPictureBox);
        }

        private void cadPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (cadImage == null)
            {
                return;
            }
            currentOper.HandleMouseMove(e);
            RaiseStatus(e.Location);
        }

        /// <summary>
        /// Zooms about the mouse: the drawing point under it stays where it is.
        /// </summary>
        private void cadPictureBox_MouseWheel(object sender, MouseEventArgs e)
        {
            if (cadImage == null)
            {
                return;
            }
            float previousScale = imageScale;
            // Each notch zooms by 1.25 up or 0.8 down, and the two undo each other: 1.25 * 0.8 =
            // 1. CadImageOper.Zoom decides the final scale.
            imageScale = CadImageOper.Zoom(e.Delta > 0 ? 1.25f : 0.8f, imageScale);
            // This keeps the point under the mouse fixed. For example, with the mouse at x 200,
            // left at 100, and the scale going from 1 to 1.25: left = 200 - 100 * 1.25 = 75.
            leftImagePosition = e.X - (e.X - leftImagePosition) * imageScale / previousScale;
            topImagePosition = e.Y - (e.Y - topImagePosition) * imageScale / previousScale;
            cadImage.visibleArea = ParImageRectF.Size;
            cadPictureBox.Invalidate();
            RaiseStatus(e.Location);
        }

        private void RaiseStatus(Point mouse)
        {
            // The box point is mapped to drawing units through the current on-screen rectangle.
            DPoint real = CADConst.GetRealPoint(mouse.X, mouse.Y, cadImage, ParImageRectF, true);
            // Shown as a whole percent, so a scale of 1.25 reads 125%.
            UpdateCadStatusBar(new PointF((float)real.X, (float)real.Y), string.Format("{0:0}%", imageScale * 100));
        }

        private void OnOperFinished()
        {
            // After one entity or annotation is placed, the control goes back to selection.
            CadOper = CadOperEnum.SelectEntityOper;
            cadPictureBox.Invalidate();
        }

        /// <summary>
        /// Turns the view a further angle on each call.
        /// </summary>
        public void Rotate2D(float angle)
        {
            if (cadImage == null)
            {
                return;
            }
            cadImage.Rotate(angle);
            // Refits, since the rotated extents differ; this also resets the zoom.
            DoResize();
            RaiseStatus(Point.Empty);
        }

        public void Undo()
        {
            if (cadImage != null && cadImage.Undo())
            {
                cadPictureBox.Invalidate();
            }
        }

        public void Redo()
        {
            if (cadImage != null && cadImage.Redo())
            {
                cadPictureBox.Invalidate();
            }
        }

        /// <summary>
        /// Deletes the selected entities, undoably.
        /// </summary>
        public void RemoveEntity()
        {
            // ToList copies the selection first, so the loop is unaffected if removing an entity
            // changes the selection.
            foreach (CADEntity entity in cadImage.SelectedEntities.ToList())
            {
                cadImage.RemoveEntity(entity);
            }
            cadImage.ClearMarkers();
            cadImage.ClearSelection();
            cadPictureBox.Invalidate();
        }

        public void CutCADOper()
        {
            // Switching to selection first carries out any earlier armed cut before a new one is
            // armed.
            CadOper = CadOperEnum.SelectEntityOper;
            CutCAD = true;
        }

        public void CopyCAD()
        {
            // The entities are cloned, so later edits to the selected ones leave the clipboard as
            // it was.
            clipboard = cadImage.SelectedEntities.Select(e => e.Clone()).ToList();
        }

        /// <summary>
        /// Puts copies of the clipboard into the drawing and leaves them selected, so they can be
        /// dragged into place.
        /// </summary>
        public void PasteCADOper()
        {
            this.SafeInvokeCallback(() =>
            {
                if (cadImage == null)
                {
                    return;
                }
                foreach (CADEntity entity in clipboard)
                {
                    // A fresh clone is made on every paste, so pasting twice gives two separate
                    // entities rather than one entity added twice.
                    CADEntity copy = entity.Clone();
                    cadImage.Converter.Loads(copy);
                    cadImage.Layouts[0].AddEntity(copy);
                    cadImage.AddToUndoList(copy);
                    cadImage.SelectedEntities.Add(copy);
                }
                cadPictureBox.Invalidate();
            });
        }

        /// <summary>
        /// Hides or shows the dimensions and reports the new state.
        /// </summary>
        public void AnnotionVisiableChanged()
        {
            // The state is kept here rather than read from the entities, so every dimension ends
            // up with the same visibility.
            annVisible = !annVisible;
            foreach (CADEntity entity in cadImage.Converter.Entities.Where(e => e.EntType == EntityType.DIMENSION))
            {
                entity.Visible = annVisible;
            }
            cadPictureBox.Invalidate();
            AnnVisiableChanged(annVisible);
        }

        public void AnnInstall()
        {
            using (AnnInstallForm form = new AnnInstallForm())
            {
                form.CadImage = cadImage;
                form.AnnProChanged += ApplyAnnotationSettings;
                form.ShowDialog(FindForm());
            }
        }

        /// <summary>
        /// An empty colour means none was picked; a text height of 0 means automatic.
        /// </summary>
        internal void ApplyAnnotationSettings(AnnInstallForm settings)
        {
            foreach (CADDimension dimension in cadImage.Converter.Entities.OfType<CADDimension>())
            {
                if (!settings.AnnColor.IsEmpty)
                {
                    dimension.Color = settings.AnnColor;
                }
                if (settings.TextHeight > 0)
                {
                    dimension.TextHeight = settings.TextHeight;
                }
                cadImage.Converter.Loads(dimension);
            }
            cadPictureBox.Invalidate();
        }

        /// <summary>
        /// Shows the measure pop-up with no tool picked; the tool picked there becomes the current
        /// operation, and closing it without a pick returns to selection.
        /// </summary>
        public void MeasureCAD(Form owner = null)
        {
            annOper.AnnOper = AnnotationOperEnum.None;
            MeasureFormChild measure = MeasureFormChild.Instance;
            // Removing handlers before adding them stops repeated calls from stacking them.
            measure.MeasureOperChanged -= OnMeasureOperChanged;
            measure.MeasureOperChanged += OnMeasureOperChanged;
            measure.VisibleChanged -= OnMeasureVisibleChanged;
            measure.VisibleChanged += OnMeasureVisibleChanged;
            // This is set before showing the pop-up: until a tool is picked, closing the pop-up
            // returns to selection.
            measurePending = true;
            if (!measure.Visible)
            {
                measure.Show(owner);
            }
            else
            {
                measure.Activate();
            }
        }

        private void OnMeasureOperChanged(MeasureFormChild sender)
        {
            // The handler unsubscribes after the first pick; the next MeasureCAD call subscribes
            // it again.
            sender.MeasureOperChanged -= OnMeasureOperChanged;
            measurePending = false;
            StartAnnotation(sender.AnnOper, null);
        }

        private void OnMeasureVisibleChanged(object sender, EventArgs e)
        {
            MeasureFormChild measure = MeasureFormChild.Instance;
            // Only hiding the pop-up matters here.
            if (measure.Visible)
            {
                return;
            }
            measure.VisibleChanged -= OnMeasureVisibleChanged;
            // A pick has already cleared measurePending, so only a close without a pick gets here.
            if (measurePending)
            {
                measurePending = false;
                measure.MeasureOperChanged -= OnMeasureOperChanged;
                CadOper = CadOperEnum.SelectEntityOper;
            }
        }

        private void StartAnnotation(AnnotationOperEnum tool, string richText)
        {
            // A new operation per tool means nothing from the last annotation carries over.
            annOper = new AddAnnotationOper();
            annOper.Parent = this;
            annOper.AnnOper = tool;
            annOper.RichText = richText;
            annOper.OperFinishedHandler = OnOperFinished;
            CadOper = CadOperEnum.AddAnnotationOper;
        }

        /// <summary>
        /// Asks for the text; the next click places it.
        /// </summary>
        public void AddText()
        {
            if (cadImage == null)
            {
                return;
            }
            using (TextForm form = new TextForm())
            {
                // An annotation starts only if the form raises RichTextChanged. Closing without it
                // leaves the current operation as it is.
                form.RichTextChanged += text => StartAnnotation(AnnotationOperEnum.AddTextAnnotation, text);
                form.ShowDialog(FindForm());
            }
        }

        public void FindText()
        {
            using (TextFindForm form = new TextFindForm())
            {
                form.CadImage = cadImage;
                form.CadPictBox = cadPictureBox;
                form.FilePath = FilePath;
                form.ShowDialog(FindForm());
            }
        }

        public void OpenLayer()
        {
            LayerOper layerOper = new LayerOper();
            // Redraws whenever a layer is shown or hidden.
            layerOper.LayerVisiableChanged += s => cadPictureBox.Invalidate();
            layerOper.CadImage = cadImage;
        }

        public void SaveFile(string path)
        {
            this.SafeInvokeCallback(() => ImageHelper.TrySaveImageFile(cadImage, path, clipRectangle, leftImagePosition, topImagePosition, ParImageRectF));
        }

        public void SaveAsDxf(string path)
        {
            this.SafeInvokeCallback(() =>
            {
                try
                {
                    ImageHelper.SaveAsDxfFile(cadImage, path);
                }
                catch (Exception ex)
                {
                    // Only the message is logged, then the user is told the save failed.
                    log.ErrorFormat("Error in saving {0}, {1}.", path, ex.Message);
                    MessageForm.Show(LangEx.Get("SaveFailing"));
                }
            });
        }

        public void PrintPage()
        {
            using (PrintDocument document = new PrintDocument())
            using (PrintDialog dialog = new PrintDialog())
            {
                // The drawing fits inside the margins of the page chosen in the dialog.
                document.PrintPage += (s, e) => PrintTo(e.Graphics, e.MarginBounds);
                dialog.Document = document;
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    document.Print();
                }
            }
        }

        /// <summary>
        /// Draws the drawing fitted into bounds, black on white.
        /// </summary>
        internal void PrintTo(Graphics graphics, Rectangle bounds)
        {
            // Uses the scale of the tighter axis. For example, bounds of 800x600 and a drawing of
            // 400x100 give min(2, 6) = 2, so the rect is 800x200.
            double fit = Math.Min(bounds.Width / cadImage.AbsWidth, bounds.Height / cadImage.AbsHeight);
            RectangleF rect = new RectangleF(bounds.X, bounds.Y, (float)(cadImage.AbsWidth * fit), (float)(cadImage.AbsHeight * fit));
            // The print colours are set on the painter's own settings, so those settings are saved
            // first and restored in finally, even if drawing throws.
            cadImage.Painter.Settings.SaveParams();
            cadImage.Painter.Settings.DefaultColor = Color.Black.ToArgb();
            cadImage.Painter.Settings.BackgroundColor = Color.White.ToArgb();
            cadImage.Painter.Settings.IsShowBackground = true;
            try
            {
                cadImage.Draw(graphics, rect, cadPictureBox);
            }
            finally
            {
                cadImage.Painter.Settings.RestoreParams();
            }
        }
    }
}
