using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Zenvitor.CAD.Tests
{
    public class FileTests
    {
        public FileTests() { Ui.Init(); }

        [Fact]
        public void OpeningADrawingAddsOneTabAndTheRecentEntryOnce()
        {
            var form = Ui.NewMainForm();
            string path = Ui.CopyOfPlan();
            var tabs = Ui.Field<TabControlExtend>(form, "tabControl");

            var ctrl = Ui.Open(form, path);
            // Adding a drawing that is already open must not add a second tab or a second recent
            // entry, as the asserts below check.
            Ui.Call(form, "CadImageShowCtrlAdd", path);

            Assert.Equal(1, tabs.TabCount);
            Assert.NotNull(ctrl.CadImage);
            // The copied plan holds five entities.
            Assert.Equal(5, ctrl.CadImage.Converter.Entities.Count);
            // The newest recent file is first in the list.
            Assert.Equal(path, Ui.Field<FileHandler>(form, "fileHander").FileList[0]);
            Assert.Equal(1, Ui.Field<FileHandler>(form, "fileHander").FileList.Cast<string>().Count(p => p == path));
            // The guide view hides once a drawing is open.
            Assert.False(Ui.Field<GuideView>(form, "guideView1").Visible);
            form.Hide();
        }

        [Fact]
        public void RecentMenuItemOpensItsDrawing()
        {
            var form = Ui.NewMainForm();
            string path = Ui.CopyOfPlan();
            Ui.Field<FileHandler>(form, "fileHander").AddRecentFile(path);
            var menu = Ui.Field<ToolStripMenuItem>(form, "tblItemOpenHisCAD");

            // Recent menu items carry the full path as their tooltip, so the item is found by it.
            menu.DropDownItems.Cast<ToolStripItem>().First(i => i.ToolTipText == path).PerformClick();

            Assert.NotNull(Ui.Drawings(form)[path].CadImage);
            form.Hide();
        }

        [Fact]
        public void CtrlNMakesAnEmptyTempDrawingWithALayoutAndAnExtent()
        {
            var form = Ui.NewMainForm();
            Ui.Key(form, Keys.Control | Keys.N);

            var tabs = Ui.Field<TabControlExtend>(form, "tabControl");
            Assert.StartsWith("Temp", tabs.SelectedTab.Text);
            var ctrl = Ui.Current(form);
            Assert.NotNull(ctrl.CadImage);
            Assert.Empty(ctrl.CadImage.Converter.Entities);
            // Even with no entities, the new drawing has a layout and a height above zero.
            Assert.True(ctrl.CadImage.Layouts[0] != null && ctrl.CadImage.AbsHeight > 0);
            form.Hide();
        }

        [Fact]
        public void ClosingTheLastTabAsksAndBringsTheGuideViewBack()
        {
            var form = Ui.NewMainForm();
            string path = Ui.CopyOfPlan();
            Ui.Open(form, path);
            var tabs = Ui.Field<TabControlExtend>(form, "tabControl");
            var tab = tabs.GetTabRect(0);
            var button = Ui.Field<Size>(tabs, "btnSize");
            // This is the close button's centre: past the gripper by half a button width, at half
            // the tab's height. For example, a tab at X 100 with a 6-pixel gripper and a 14-pixel
            // button gives X 113.
            var at = new Point(tab.X + Ui.Field<int>(tabs, "gripperLength") + button.Width / 2, tab.Y + tab.Height / 2);

            // The only dialog is the save hint. Once it is answered, the tab and its drawing are
            // gone.
            var asked = Ui.Dialogs(() => Ui.Call(tabs, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0)), f => DialogResult.Yes);

            Assert.Equal(LangEx.Get("SaveHint"), Ui.Message(asked.Single()));
            Assert.Equal(0, tabs.TabCount);
            Assert.Empty(Ui.Drawings(form));
            Assert.True(Ui.Field<GuideView>(form, "guideView1").Visible);
            form.Hide();
        }

        [Fact]
        public void RecentListKeepsTenNewestFirstWithoutDuplicatesAndSurvivesARestart()
        {
            var handler = new FileHandler { RecentFileMenu = new ToolStripMenuItem() };
            // Twelve paths go in, so 0 and 1 fall off the ten-entry list. Re-adding 5 moves it to
            // the front instead of adding it twice.
            for (int i = 0; i < 12; i++) handler.AddRecentFile("/drawings/" + i + ".dxf");
            handler.AddRecentFile("/drawings/5.dxf");

            var expected = new[] { 5, 11, 10, 9, 8, 7, 6, 4, 3, 2 }.Select(i => "/drawings/" + i + ".dxf").ToArray();
            Assert.Equal(expected, handler.FileList.Cast<string>());
            handler.UpdateMenu();
            Assert.Equal(expected, handler.RecentFileMenu.DropDownItems.Cast<ToolStripItem>().Select(i => i.ToolTipText));
            // A fresh handler reads the same list, so the list outlives the instance.
            Assert.Equal(expected, new FileHandler().FileList.Cast<string>());
        }

        [Fact]
        public void GuideViewShowsATilePerDrawingAndReportsTheClickedPath()
        {
            string path = Ui.CopyOfPlan();
            var guide = new GuideView();
            // The missing file still gets a tile: two drawings plus the add tile at index 0 make
            // three.
            var list = new System.Collections.Specialized.StringCollection { path, "/missing/other.dxf" };
            string clicked = null;
            bool addClicked = false;
            guide.ThumbBtnClick += p => clicked = p;
            guide.AddFileClick += g => addClicked = true;

            guide.CadHisList = list;

            var tiles = guide.Controls[0].Controls;
            Assert.Equal(3, tiles.Count);
            var first = Assert.IsType<ThumbButton>(tiles[1]);
            Assert.NotNull(first.CadImage);
            // The tile's text strip shows the drawing's name.
            var strip = Ui.Field<Panel>(first, "pnlText");
            using (var bmp = Ui.Painted(strip))
                Assert.Contains(Enumerable.Range(0, strip.Width), x => bmp.GetPixel(x, strip.Height / 2).A > 0);
            Ui.Click(first);
            Ui.Click(tiles[0]);
            Assert.Equal(path, clicked);
            Assert.True(addClicked);
        }

        [Fact]
        public void ThumbButtonFitsTheDrawingKeepingItsRatio()
        {
            var tile = new ThumbButton { Size = new Size(200, 200) };
            tile.ImagePath = Ui.Plan;

            Assert.NotNull(tile.CadImage);
            // The 2:1 plan fills the 200-pixel width and is 100 high.
            Assert.Equal(2.0, tile.VisibleAreaSize.Width / tile.VisibleAreaSize.Height, 3);
            Assert.Equal(200, tile.VisibleAreaSize.Width, 0);
        }
    }
}
