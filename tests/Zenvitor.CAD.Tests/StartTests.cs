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
            var buttons = new[] { "viewBtnOpenFile", "viewBtnSaveFile", "viewBtnOpenLayer", "viewBtnRedo", "viewBtnUndo", "viewBtnMeasure",
                "viewBtnText", "viewBtnFindText", "viewBtnDelete", "viewBtnDrawLine", "viewBtnDrawPoloy", "viewBtnDrawCircle", "viewBtnShowAnn",
                "viewBtnSetAnn", "viewBtnCutCAD", "viewBtnRotate", "viewBtnPrint", "viewBtnPDF", "viewBtnInstall", "viewBtnBuy", "viewBtnAccount" };
            Assert.All(buttons, b => Assert.False(string.IsNullOrEmpty(Ui.Field<ViewButton>(form, b).Title)));
            Assert.True(Ui.Field<GuideView>(form, "guideView1").Visible);
            Assert.Contains(dialogs, d => Ui.Message(d) == LangEx.Get("TrialWarning"));
            form.Hide();
        }
    }
}
