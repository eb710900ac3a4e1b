using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// The start view: an add-file tile and a ThumbButton tile for each recent drawing.
    /// </summary>
    public class GuideView : UserControl
    {
        public delegate void AddFileClickEventHandler(GuideView sender);

        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check when nobody has
        /// subscribed.
        /// </summary>
        public event AddFileClickEventHandler AddFileClick = delegate { };

        public event ThumbButton.ThumbButtonClickEventHandler ThumbBtnClick = delegate { };

        private readonly FlowLayoutPanel pnlTiles = new FlowLayoutPanel();
        private readonly Label lblAddFile = new Label();
        private StringCollection cadHisList;

        public GuideView()
        {
            pnlTiles.Dock = DockStyle.Fill;
            pnlTiles.AutoScroll = true;
            pnlTiles.Padding = new Padding(DpiHelper.GetScaledValue(20, ScaleXY.X));
            lblAddFile.Size = DpiHelper.GetScaledSize(200, 200);
            lblAddFile.TextAlign = ContentAlignment.MiddleCenter;
            lblAddFile.ForeColor = Color.FromArgb(0x99, 0x99, 0x99);
            lblAddFile.BackColor = Color.FromArgb(66, 66, 66);
            lblAddFile.Font = Fonts.Font16;
            lblAddFile.Cursor = Cursors.Hand;
            lblAddFile.Click += (s, e) => AddFileClick(this);
            pnlTiles.Controls.Add(lblAddFile);
            Controls.Add(pnlTiles);
            // Sets the caption once now; the subscription below only covers later switches.
            OnLanguageChanged();
            LanguageHelper.LanguageChanged += OnLanguageChanged;
        }

        public StringCollection CadHisList
        {
            get { return cadHisList; }
            set
            {
                cadHisList = value;
                UpdateTiles();
            }
        }

        private void OnLanguageChanged()
        {
            lblAddFile.Text = "+\n" + LangEx.Get("Open");
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Rebuilds the tiles each time the view is shown again, not only when the list is
                // assigned.
                UpdateTiles();
            }
        }

        /// <summary>
        /// The add-file tile first, then one tile per recent drawing, most recent first.
        /// </summary>
        private void UpdateTiles()
        {
            pnlTiles.SuspendLayout();
            // Counts down and stops at index 1, because index 0 is the add-file tile and stays.
            // Removing from the end keeps the lower indices valid. Removed tiles are disposed,
            // since taking a control out of Controls does not dispose it.
            for (int i = pnlTiles.Controls.Count - 1; i > 0; i--)
            {
                Control tile = pnlTiles.Controls[i];
                pnlTiles.Controls.RemoveAt(i);
                tile.Dispose();
            }
            // A null list leaves only the add-file tile.
            if (cadHisList != null)
            {
                foreach (string path in cadHisList)
                {
                    ThumbButton tile = new ThumbButton();
                    tile.Size = DpiHelper.GetScaledSize(200, 200);
                    tile.ImagePath = path;
                    tile.ThumbBtnClick += p => ThumbBtnClick(p);
                    pnlTiles.Controls.Add(tile);
                }
            }
            pnlTiles.ResumeLayout();
        }
    }
}
