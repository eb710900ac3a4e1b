using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Zenvitor.CAD.Tests
{
    public class StartTests
    {
        public StartTests() { Ui.Init(); }

        [Fact]
        public void MainWindowShowsTitledToolbarGuideViewAndTrialWarning()
        {
            var form = Ui.NewMainForm(out var dialogs);
            // Each title is its key's text in the language table, not the key LangEx falls back to.
            var buttons = new[] { ("viewBtnOpenFile", "Open"), ("viewBtnSaveFile", "Save"), ("viewBtnOpenLayer", "Layer"), ("viewBtnUndo", "Undo"),
                ("viewBtnRedo", "Redo"), ("viewBtnMeasure", "Measure"), ("viewBtnText", "Character"), ("viewBtnFindText", "FindCharacter"),
                ("viewBtnDelete", "Delete"), ("viewBtnDrawLine", "DrawLine"), ("viewBtnDrawPoloy", "DrawPolygon"), ("viewBtnDrawCircle", "DrawCircle"),
                ("viewBtnShowAnn", "ShowAnnotation"), ("viewBtnSetAnn", "AnnotationInstall"), ("viewBtnCutCAD", "CutCAD"), ("viewBtnRotate", "RotateScreen"),
                ("viewBtnPrint", "Print"), ("viewBtnPDF", "ConvertPDF"), ("viewBtnInstall", "Settings"), ("viewBtnBuy", "Buy"), ("viewBtnAccount", "Account") };
            // Each key is looked up in the English table and compared with the button's title.
            Assert.All(buttons, b => Assert.Equal(LanguageHelper.Table(LanguageHelper.English)[b.Item2], Ui.Field<ViewButton>(form, b.Item1).Title));
            Assert.True(Ui.Field<GuideView>(form, "guideView1").Visible);
            Assert.Contains(dialogs, d => Ui.Message(d) == LangEx.Get("TrialWarning"));

            // A button is as wide as its caption in the font it paints, and the caption keeps the
            // button's bottom 12 pixels clear, also below the toolbar's top edge.
            var layers = Ui.Field<ViewButton>(form, "viewBtnOpenLayer");
            using (var bmp = Ui.Painted(layers))
            {
                using (var g = Graphics.FromImage(bmp))
                    Assert.Equal(g.MeasureString(layers.Title, Fonts.Font12, 1000, Ui.Field<StringFormat>(layers, "titleFormat")).ToSize().Width + 10, layers.Width);
                Assert.True(layers.Top > 0);
                // These are the rows holding any painted pixel.
                var rows = Enumerable.Range(0, layers.Height).Where(y => Enumerable.Range(0, layers.Width).Any(x => bmp.GetPixel(x, y).A > 0)).ToList();
                Assert.NotEmpty(rows);
                Assert.True(rows.Max() < layers.Height - 12);
            }

            // Straight from the minimize button onto close, a click asks to close and does not minimize.
            Ui.Mouse(form, "Move", MouseButtons.None, form.BtnMinRect.X + 2, form.BtnMinRect.Y + 2);
            Ui.Mouse(form, "Move", MouseButtons.None, form.BtnCloseRect.X + 2, form.BtnCloseRect.Y + 2);
            var asked = Ui.Dialogs(() => Ui.Click(form), f => DialogResult.Cancel);
            // Cancelling the close question keeps the window open and not minimized.
            Assert.Equal(LangEx.Get("Hint"), asked.Single().Text);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            form.Hide();
        }

        [Fact]
        public void ResourcesGiveImagesTheIconAndSvgPictures()
        {
            var table = ResMgr.Table;
            Assert.All(new[] { table.AccountNormal, table.AccountHover, table.AccountDown, table.MessageNormal, table.MessageHover,
                table.MessageDown, table.AboutLogo, table.MsgBox_Info, table.MsgBox_Error, table.MsgBox_Question, table.MsgBox_Finish,
                table.CloseForm, table.CloseFormHover, table.CloseFormDown }, Assert.NotNull);
            Assert.NotNull(table.AppIcon);
            // A picture found by name comes back at the asked size. An unknown name gives null.
            Assert.Equal(new System.Drawing.Size(21, 21), SvgImageHelper.GetImage("pdfNormal", 21, 21).Size);
            Assert.NotNull(SvgImageHelper.GetImage(Properties.Resources.layerOpenAll, new System.Drawing.Size(18, 20)));
            Assert.Null(SvgImageHelper.GetImage("noSuchPicture", 4, 4));
        }
    }
}
