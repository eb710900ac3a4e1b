/*
 * Shows two images side by side, with a draggable vertical splitter panel, compareProgressBar,
 * between them. SetImages stores both images and renders them, and both resizing and dragging
 * render again. Each render turns the splitter's left edge, as a fraction of the control's width,
 * into a pixel offset into each image. It then asks ImageComparer.RefreshComparedImage for one
 * picture per side; the right side passes the images in reverse order with the flag set to true.
 * Dragging is tracked by draggingProgressBar, which a left-button press sets and a button release
 * clears.
 */
using CADImport;
using CadImportApp;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    public class CompareView : UserControl
    {
        private bool draggingProgressBar;
        private PictureBox leftBox;
        private PictureBox rightBox;
        private Panel compareProgressBar;
        private Panel panelLeftImage;
        private Panel panelRightImage;
        private System.ComponentModel.IContainer components;

        public CompareView()
        {
            InitializeComponent();
            compareProgressBar.BackColor = Color.FromArgb(255, 255, 255);

            leftBox = new PictureBox();
            panelLeftImage.Controls.Add(leftBox);
            leftBox.Dock = DockStyle.Fill;

            rightBox = new PictureBox();
            panelRightImage.Controls.Add(rightBox);
            rightBox.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Setting FirstImage or SecondImage alone does not redraw; SetImages sets both and then
        /// renders.
        /// </summary>
        private Image _firstImage;
        public Image FirstImage
        {
            get { return _firstImage; }
            set
            {
                _firstImage = value;
            }
        }

        private Image _secondImage;
        public Image SecondImage
        {
            get { return _secondImage; }
            set
            {
               _secondImage = value;
            }
        }

        public void SetImages(Image first, Image second)
        {
            FirstImage = first;
            SecondImage = second;
            CompareImage();
        }

        /// <summary>
        /// Nothing is drawn until both images exist and the control has a positive width. The width
        /// check also keeps the divisions by ClientRectangle.Width below from dividing by zero.
        /// </summary>
        private void CompareImage()
        {
            if (FirstImage == null || SecondImage == null || leftBox == null || rightBox == null || ClientRectangle.Width <= 0)
            {
                return;
            }

            Image tempLeft, tempRight;
            // The images shown so far are replaced below, so they are released first.
            if (leftBox.Image != null) leftBox.Image.Dispose();
            if (rightBox.Image != null) rightBox.Image.Dispose();
            // Example: a splitter Left of 200 in an 800-pixel-wide control gives 200/800 = 0.25,
            // or 25 percent, which takes this branch. A 1600-pixel-wide first image then gets the
            // offset (int)(1600 × 0.25) = 400. Below the halfway mark the returned images are
            // cloned into the boxes and the originals disposed; at or past it they are assigned
            // directly.
            if (((Convert.ToDouble(compareProgressBar.Left) / Convert.ToDouble(ClientRectangle.Width)) * 100) < 50)
            {
                tempLeft = ImageComparer.RefreshComparedImage((int)(FirstImage.Width * (Convert.ToDouble(compareProgressBar.Left) / Convert.ToDouble(ClientRectangle.Width))), compareProgressBar.Width, FirstImage, SecondImage, false);
                leftBox.Image = (Image)tempLeft.Clone();
                tempLeft.Dispose();

                tempRight = ImageComparer.RefreshComparedImage((int)(SecondImage.Width * (Convert.ToDouble(compareProgressBar.Left) / Convert.ToDouble(ClientRectangle.Width))), compareProgressBar.Width, SecondImage, FirstImage, true);
                rightBox.Image = (Image)tempRight.Clone();
                tempRight.Dispose();
            }
            else
            {
                leftBox.Image = ImageComparer.RefreshComparedImage((int)(FirstImage.Width * (Convert.ToDouble(compareProgressBar.Left) / Convert.ToDouble(ClientRectangle.Width))), compareProgressBar.Width, FirstImage, SecondImage, false);
                rightBox.Image = ImageComparer.RefreshComparedImage((int)(SecondImage.Width * (Convert.ToDouble(compareProgressBar.Left) / Convert.ToDouble(ClientRectangle.Width))), compareProgressBar.Width, SecondImage, FirstImage, true);
            }
        }

        /// <summary>
        /// The splitter keeps its Left while the width changes, so its fraction of the width, and
        /// with it each image offset, must be recomputed.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CompareImage();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            draggingProgressBar = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moving the splitter needs an earlier left-button press on this control. Y must stay
            // strictly between 0 and the height minus the splitter's width, and X must lie in (0,
            // Width minus splitter width].
            if (draggingProgressBar && e.Y > 0 && e.Y < (ClientRectangle.Height - compareProgressBar.Width))
            {
                if (e.X > 0 && e.X <= (ClientRectangle.Width - compareProgressBar.Width))
                {
                    // Centers the splitter on the cursor: with a 6-pixel-wide splitter and X =
                    // 100, Left becomes 97.
                    compareProgressBar.Left = e.X - compareProgressBar.Width / 2;
                    CompareImage();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
             base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                draggingProgressBar = true;
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.compareProgressBar = new System.Windows.Forms.Panel();
            this.panelLeftImage = new System.Windows.Forms.Panel();
            this.panelRightImage = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // compareProgressBar
            // 
            this.compareProgressBar.Cursor = System.Windows.Forms.Cursors.VSplit;
            this.compareProgressBar.Name = "compareProgressBar";
            this.compareProgressBar.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // 
            // panelLeftImage
            // 
            this.panelLeftImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeftImage.Name = "panelLeftImage";
            this.panelLeftImage.TabIndex = 2;
            // 
            // panelRightImage
            // 
            this.panelRightImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRightImage.Name = "panelRightImage";
            this.panelRightImage.TabIndex = 3;
            // 
            this.Controls.Add(this.compareProgressBar);
            this.Controls.Add(this.panelLeftImage);
            this.Controls.Add(this.panelRightImage);
            this.ResumeLayout(false);

        }


    }
}
