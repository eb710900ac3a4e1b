using System;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    /// <summary>
    /// The find dialog's search box: a text box and a find button; Enter finds too.
    /// </summary>
    public class FindTextBox : UserControl
    {
        public delegate void FindButtonClickEventHandler(object sender, EventArgs e);

        public event FindButtonClickEventHandler FindButtonClick = delegate { };

        private readonly TextBox txtContent = new TextBox();
        private readonly Button btnFind = new Button();

        public FindTextBox()
        {
            txtContent.BorderStyle = BorderStyle.FixedSingle;
            txtContent.Dock = DockStyle.Fill;
            txtContent.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // SuppressKeyPress stops Enter from reaching the single-line box, so it does
                    // not beep.
                    e.SuppressKeyPress = true;
                    FindButtonClick(this, EventArgs.Empty);
                }
            };
            btnFind.Text = "\u2315";
            btnFind.Dock = DockStyle.Right;
            btnFind.Width = DpiHelper.GetScaledValue(32, ScaleXY.X);
            btnFind.FlatStyle = FlatStyle.Flat;
            btnFind.Click += (s, e) => FindButtonClick(this, EventArgs.Empty);
            // The fill control is added first. WinForms docks the last-added control first, so the
            // button takes its strip on the right and the text box fills the rest.
            Controls.Add(txtContent);
            Controls.Add(btnFind);
            // The height follows the text box's one-line preferred height for its font.
            Height = txtContent.PreferredHeight;
        }

        public string Content
        {
            get { return txtContent.Text; }
            set { txtContent.Text = value; }
        }
    }
}
