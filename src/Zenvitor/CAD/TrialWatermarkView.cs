  /*
   * Shows a thumbnail of a dragged shape through thumbView, and overlays an upgrade image when the
   * shape is too large. DoSetSize records the shape and the oversize flag, OnPaint draws from that
   * state, and ClearSelect turns thumbnail drawing off.
   */
  using System;
using System.Windows.Forms;
using CADImport;
using CadImportApp;
using System.Drawing;

namespace Zenvitor.CAD
{
    public partial class TrialWatermarkView : UserControl
    {
        public bool downgrade = false;
        private float rectWidth = 3;
        private float rectHeight = 2;
        private bool canDraw = false;

        public TrialWatermarkView()
        {
            InitializeComponent();
        }

        public void DoSetSize(IShape dragedShape)
        {
            if (dragedShape == null)
            {
                return;
            }

            RectangleF bounds = dragedShape.Bounds;
            downgrade = false;

            thumbView.SetShape(dragedShape);

            // A shape counts as oversized when its width reaches 3 or its height reaches 2. For
            // example, a 2.5 × 2 shape sets downgrade through its height alone.
            if (bounds.Width >= rectWidth)
            {
                downgrade = true;
            }

            if(bounds.Height >= rectHeight) 
            { 
                downgrade = true;
            }
            canDraw = true;
            Invalidate();
        }

        public void ClearSelect()
        {
            // downgrade is left as it was, so a previously shown upgrade image keeps being
            // painted.
            canDraw = false;
            thumbView.ResetView();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (canDraw)
            {
                thumbView.DrawViewAttemps();
                thumbView.DrawViewMagnifier();
            }

            if (downgrade == true)
            {

                Image upgradeBtn = Quarotec.CAD.Properties.Resources.upgrade;
                // The image is centered horizontally; the extra 10 in the vertical term lifts it 5
                // pixels above center.
                e.Graphics.DrawImage(upgradeBtn, (this.Width-upgradeBtn.Width)/2,(this.Height- upgradeBtn.Height-10)/2,upgradeBtn.Width,upgradeBtn.Height);
            }

        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the control no taller than it is wide.
            if (this.Width < this.Height)
                this.Height = this.Width;
        }
    }
}
