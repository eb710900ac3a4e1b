using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CADImport;
using System.IO;
using log4net;
using CADImport.FaceModule;
using CADImport.RasterImage;


namespace Zenvitor.CAD
{
    /// <summary>
    /// Thumbnail tile: a CAD preview fitted above a text strip that shows the file name. A click
    /// anywhere on it reports the file path.
    /// </summary>
    [DefaultEvent("Click")]
    public class ThumbButton : UserControl
    {
        public delegate void ThumbButtonClickEventHandler(string ImagePath);
        /// <summary>
        /// ThumbButton的ClickEvent
        /// </summary>
        public event ThumbButtonClickEventHandler ThumbBtnClick = new ThumbButtonClickEventHandler((m) => { });
        //缩略栏文字字体
        static readonly Brush titleBrush = new SolidBrush(Color.FromArgb(0x99, 0x99, 0x99));
        //文字布局
        static StringFormat titleFormat = new StringFormat();
        private PointF previousPosition;
        private IContainer components;
        private Panel pnlText;
        private CADPictureBox cadPictureBox1;
        public ThumbButton()
            : base()
        {
            InitializeComponent();
            // The format is static and shared, and every instance sets it to the same centred
            // values.
            titleFormat.Alignment = StringAlignment.Center;
            titleFormat.LineAlignment = StringAlignment.Center;
        }
        private SizeF visibleAreaSize;

        private float leftImagePosition = 0;
        private float topImagePosition = 0;

        public SizeF VisibleAreaSize
        {
            get { return visibleAreaSize; }
            set
            {
                if (visibleAreaSize != value)
                {
                    visibleAreaSize = value;
                }
            }
        }

        private float imageScale = 1;
        private float previousImageScale = 1;
        public float LeftImagePosition
        {
            get { return leftImagePosition; }
            set
            {
                if (leftImagePosition != value)
                {
                    leftImagePosition = value;
                }
            }
        }

        public float TopImagePosition
        {
            get { return topImagePosition; }
            set
            {
                if (topImagePosition != value)
                {
                    topImagePosition = value;
                }
            }
        }

        ILog log = LogManager.GetLogger(typeof(ThumbButton));

        private string imagePath;
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                if (imagePath != value)
                {
                    imagePath = value;
                    // A null path skips loading and leaves whatever CadImage was set before.
                    if (imagePath != null)
                    {
                        try
                        {
                            // The image type is chosen from the file extension. The image must be
                            // loaded before DoResize, which reads its AbsWidth and AbsHeight.
                            this.CadImage = CADImage.CreateImageByExtension(imagePath);
                            cadImage.LoadFromFile(this.imagePath);

                            CadImageOper.SetCadImageProperty(cadImage, this.cadPictureBox1);
                            DoResize();
                            
                        }
                        catch (Exception ex)
                        {
                            // A load failure is logged and the half-loaded image dropped. The new
                            // path stays set and the tile still repaints with its name.
                            log.WarnFormat("Error in thumbBtn load CAD copydata, {0}.", ex.Message);
                            this.CadImage = null;
                        }
                    }

                    this.Invalidate();
                }
            }
        }
        private CADImage cadImage;
        public CADImage CadImage
        {
            get { return cadImage; }
            set
            {
                this.cadImage = value;
            }
        }
        
        public float ImageScale
        {
            get { return imageScale; }
            set
            {
                if (imageScale != value)
                {
                    imageScale = value;

                }
            }
        }
        public float PreviousImageScale
        {
            get { return previousImageScale; }
            set
            {
                if (previousImageScale != value)
                {
                    previousImageScale = value;

                }
            }
        }
        private bool IsImgRectEqualsCadPicSize
        {
            get {
                return (this.ImageRectangleF.Width <= this.cadPictureBox1.Size.Width
                    || this.ImageRectangleF.Height <= this.cadPictureBox1.Height);
            }
        }
        private RectangleF ImageRectangleF
        {
            get
            {
                // Drawing area: the fitted visible size multiplied by ImageScale, placed at the
                // current offsets.
                return new RectangleF(LeftImagePosition, TopImagePosition, VisibleAreaSize.Width * ImageScale, VisibleAreaSize.Height * ImageScale);
            }
        }
        private void cadPictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn until a CAD image exists. After that, the box is resized and moved
            // to the scaled rectangle before the image is drawn into it.
            if (cadImage == null)
                return;
            CadImageOper.ShiftCAD(ref this.leftImagePosition, ref this.topImagePosition, previousPosition, this.imageScale, ref this.previousImageScale);
            RectangleF drawRect = ImageRectangleF;
            CadImageOper.SetSizePictureBox(new Size((int)drawRect.Width, (int)drawRect.Height), cadPictureBox1, IsImgRectEqualsCadPicSize);
            CadImageOper.SetPictureBoxPosition(new PointF(leftImagePosition, topImagePosition), cadPictureBox1);
            cadImage.Draw(e.Graphics, drawRect, this.cadPictureBox1);
        }

        private void pnlText_Paint(object sender, PaintEventArgs e)
        {
            // The file name without its extension is drawn centred in the text strip.
            if(!String.IsNullOrEmpty(ImagePath))
            {
                string title = Path.GetFileNameWithoutExtension(ImagePath);
                Rectangle textBounds = this.pnlText.ClientRectangle;
                e.Graphics.DrawString(title, Fonts.Font12, titleBrush, textBounds, titleFormat);
            }
        }
        
        /// <summary>
        ///可视区域
        /// </summary>
        public void DoResize()
        {
            // Fits the drawing into the picture box, keeping its aspect ratio, then centres it.
            if (cadImage == null)
                return;

            // Width-to-height ratio of the drawing.
            float cadImScale = (float)(cadImage.AbsWidth / cadImage.AbsHeight);
            float cadPictureBox1Scale = (float)this.cadPictureBox1.ClientRectangle.Width / this.cadPictureBox1.ClientRectangle.Height;

            if(this.CadImage is CADRasterImage)
            {
                this.visibleAreaSize = new SizeF(Math.Min((float)cadImage.AbsWidth, cadPictureBox1.Width), Math.Min((float)cadImage.AbsHeight, cadPictureBox1.Height));
            }
            else
            {
                this.visibleAreaSize = new SizeF(cadPictureBox1.Size);

            }

            // The dimension that is relatively too long is shrunk. Example: a 200×156 box and a
            // 2:1 vector drawing keep width 200, height becomes 100, and the offsets are 0 and 28.
            // A raster starts from its own size, cut to the box, so a larger raster is scaled
            // down to fit and a smaller one stays unscaled.
            if (cadPictureBox1Scale > cadImScale)
                this.visibleAreaSize.Width = this.visibleAreaSize.Height * cadImScale;
            else if (cadPictureBox1Scale < cadImScale)
                this.visibleAreaSize.Height = this.visibleAreaSize.Width / cadImScale;
            else
                this.visibleAreaSize = new SizeF(cadPictureBox1.Size);
            this.LeftImagePosition = (this.cadPictureBox1.ClientRectangle.Width - visibleAreaSize.Width) / 2.0f;
            this.TopImagePosition = (this.cadPictureBox1.ClientRectangle.Height - visibleAreaSize.Height) / 2.0f;
            this.cadPictureBox1.Invalidate();
        }

        /// <summary>
        ///CAD缩略栏按钮点击事件
        /// </summary>
        private void ThumbButton_Click(object sender, EventArgs e)
        {
            // Child controls do not pass clicks on to their parent, so the tile, the text strip
            // and the preview each raise ThumbBtnClick.
            ThumbBtnClick.Invoke(ImagePath);
        }
        private void pnlText_Click(object sender, EventArgs e)
        {
            ThumbBtnClick.Invoke(ImagePath);
        }

        private void cadPictureBox1_Click(object sender, EventArgs e)
        {
            ThumbBtnClick.Invoke(ImagePath);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlText = new Panel();
            this.cadPictureBox1 = new CADPictureBox();
            this.SuspendLayout();
            // 
            // pnlText
            // 
            this.pnlText.Dock = DockStyle.Bottom;
            this.pnlText.Location = new Point(0, 156);
            this.pnlText.Name = "pnlText";
            this.pnlText.Size = new Size(200, 44);
            this.pnlText.TabIndex = 1;
            this.pnlText.Click += new EventHandler(this.pnlText_Click);
            this.pnlText.Paint += new PaintEventHandler(this.pnlText_Paint);
            // 
            // cadPictureBox1
            // 
            this.cadPictureBox1.BackColor = Color.Black;
            this.cadPictureBox1.Dock = DockStyle.Fill;
            this.cadPictureBox1.DoubleBuffering = true;
            this.cadPictureBox1.Location = new Point(0, 0);
            this.cadPictureBox1.Name = "cadPictureBox1";
            this.cadPictureBox1.Ortho = false;
            this.cadPictureBox1.Position = new Point(0, 0);
            this.cadPictureBox1.ScrollBars = ScrollBarsShow.Automatic;
            this.cadPictureBox1.Size = new Size(200, 156);
            this.cadPictureBox1.TabIndex = 2;
            this.cadPictureBox1.VirtualSize = new Size(0, 0);
            this.cadPictureBox1.Click += new EventHandler(this.cadPictureBox1_Click);
            this.cadPictureBox1.Paint += new PaintEventHandler(this.cadPictureBox1_Paint);
            // 
            // ThumbButton
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.cadPictureBox1);
            this.Controls.Add(this.pnlText);
            this.Name = "ThumbButton";
            this.Size = new Size(200, 200);
            this.Click += new EventHandler(this.ThumbButton_Click);
            this.ResumeLayout(false);
        }
        
    }
}
