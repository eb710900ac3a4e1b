using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CADImport;
using Xunit;
using Zenvitor.CommUtilities.Native.Passport;

namespace Zenvitor.CAD.Tests
{
    public class ToolTests
    {
        public ToolTests() { Ui.Init(); }

        static CADDimension[] Dimensions(CadImageShowCtrl ctrl) => ctrl.CadImage.Converter.Entities.OfType<CADDimension>().ToArray();

        /// <summary>Picks a tool in the measure pop-up that the Measure button shows.</summary>
        static System.Collections.Generic.List<Form> Measure(MainForm form, string button)
        {
            Ui.Click(Ui.Field<ViewButton>(form, "viewBtnMeasure"));
            var popup = MeasureFormChild.Instance;
            Assert.True(popup.Visible);
            return Ui.Dialogs(() => Ui.Click(Ui.Field<Control>(popup, button)));
        }

        [Fact]
        public void LayerDialogListsTheLayersAndCloseAllAndARowToggleThem()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var layers = ctrl.CadImage.Converter.Layers.OfType<CADLayer>().ToArray();
            System.Data.DataRow[] rows = null;
            bool[] afterCloseAll = null;
            var shown = Ui.Dialogs(() => Ui.Click(Ui.Field<ViewButton>(form, "viewBtnOpenLayer")), f =>
            {
                rows = Ui.Field<System.Data.DataTable>(f, "dtEntityInfo").Rows.Cast<System.Data.DataRow>().ToArray();
                // Closing all layers hides both. Selecting row 1 and clicking its first cell then
                // turns Walls back on.
                Ui.Call(f, "btnLayerCloseAll_Click", null, EventArgs.Empty);
                afterCloseAll = layers.Select(l => l.Visible).ToArray();
                Ui.Field<BindingSource>(f, "bindingSource").Position = 1;
                Ui.Call(f, "dataGridView_CellClick", null, new DataGridViewCellEventArgs(0, 1));
                return DialogResult.OK;
            });

            Assert.IsType<LayerForm>(shown.Single());
            Assert.Equal(new[] { "0", "Walls" }, rows.Select(r => (string)r["LayerName"]));
            Assert.Equal(Color.Red, (Color)rows[1]["LayerColor"]);
            Assert.Equal(new[] { false, false }, afterCloseAll);
            Assert.False(layers[0].Visible);
            Assert.True(layers[1].Visible);
            // The circle's layer is off and the line's on again.
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 60, 25));
            // The circle is on layer 0, which is off, so the click selects nothing.
            Assert.Equal(0, ctrl.CadImage.SelectEntitiesCount);
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 50, 0));
            Assert.IsType<CADLine>(ctrl.CadImage.SelectedEntities.Single());
            form.Hide();
        }

        [Fact]
        public void AlignMeasurePlacesADimensionWithTheDistance()
        {
            var (form, ctrl) = Ui.OpenPlan();
            Measure(form, "alignBtn");
            // From (10, 0) to (40, 40) is √(30² + 40²) = 50.
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 10, 0));
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 40, 40));

            var dimension = Dimensions(ctrl).Single();
            Assert.Equal(50, dimension.Measurement, 0);
            // The tool finished: a click selects again.
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 50, 0));
            Assert.Equal(1, ctrl.CadImage.SelectEntitiesCount);
            form.Hide();
        }

        [Fact]
        public void LockedMeasureToolsWarnUnactivatedAndMeasureWhenActivated()
        {
            // The plan's arc turned to run from 315 to 45 degrees, across 0.
            string path = Ui.CopyOfPlan();
            // This only matches if the plan uses LF line ends. The sweep stays 90 degrees, so at
            // radius 10 the arc length is 10 · π / 2 ≈ 15.71.
            File.WriteAllText(path, File.ReadAllText(path).Replace("50\n0\n51\n90\n", "50\n315\n51\n45\n"));
            var form = Ui.NewMainForm();
            var ctrl = Ui.Open(form, path);
            var warned = Measure(form, "rediusBtn");
            Assert.Equal(LangEx.Get("TrialWarning"), Ui.Message(warned.Single()));
            // A locked tool does not measure, and the click selects instead.
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 60, 25));
            Assert.Empty(Dimensions(ctrl));
            Assert.Equal(1, ctrl.CadImage.SelectEntitiesCount);

            Account.Initialize();
            Passport.IsActivated = true;
            try
            {
                // Once activated, the tool opens without a dialog.
                Assert.Empty(Measure(form, "rediusBtn"));
                Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 60, 25));
                Assert.StartsWith(LangEx.Get("Radius") + "10", Dimensions(ctrl).Single().TextOverride);
                Assert.Empty(Measure(form, "arcLengthBtn"));
                Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 90, 30));
                Assert.Equal(LangEx.Get("ArcLength") + "15.71", Dimensions(ctrl).Last().TextOverride);
            }
            finally
            {
                Passport.IsActivated = false;
            }
            form.Hide();
        }

        [Fact]
        public void AreaMeasureTakesClicksUntilARightClickThenPlacesPerimeterAndArea()
        {
            var (form, ctrl) = Ui.OpenPlan();
            Account.Initialize();
            Passport.IsActivated = true;
            try
            {
                Measure(form, "areaBtn");
                var box = ctrl.ParPictureBox;
                // The four corners make a 30 by 10 rectangle: perimeter 80, area 300. Each click
                // is followed by a move to the same point.
                foreach (var p in new[] { (60.0, 40.0), (90.0, 40.0), (90.0, 50.0), (60.0, 50.0) })
                {
                    Ui.LeftClick(box, Ui.Screen(ctrl, p.Item1, p.Item2));
                    Ui.Mouse(box, "Move", MouseButtons.None, Ui.Screen(ctrl, p.Item1, p.Item2).X, Ui.Screen(ctrl, p.Item1, p.Item2).Y);
                }
                // A right-click ends the outline. The next left click places the result.
                Ui.Mouse(box, "Down", MouseButtons.Right, 5, 5);
                Ui.Mouse(box, "Up", MouseButtons.Right, 5, 5);
                Ui.LeftClick(box, Ui.Screen(ctrl, 75, 30));

                var result = Dimensions(ctrl).Single();
                Assert.Contains(LangEx.Get("Perimeter") + "80", result.TextOverride);
                int at = result.TextOverride.IndexOf(LangEx.Get("Area")) + LangEx.Get("Area").Length;
                Assert.InRange(double.Parse(result.TextOverride.Substring(at)), 290, 310);
                // One undo removes the placed result.
                Ui.Key(form, Keys.Control | Keys.Z);
                Assert.Empty(Dimensions(ctrl));
            }
            finally
            {
                Passport.IsActivated = false;
            }
            form.Hide();
        }

        [Fact]
        public void TextDialogThenAClickPlacesTheText()
        {
            var (form, ctrl) = Ui.OpenPlan();
            // The handler count of the private static event is read before the dialog opens.
            var languageChanged = typeof(LanguageHelper).GetField("LanguageChanged", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            int handlers = ((Delegate)languageChanged.GetValue(null)).GetInvocationList().Length;
            Ui.Dialogs(() => Ui.Key(form, Keys.T), f =>
            {
                Ui.Field<RichTextBox>(f, "richTextBox").Text = "Kitchen";
                Ui.Call(f, "btnConfirm_Click", null, EventArgs.Empty);
                return DialogResult.OK;
            });
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 70, 10));

            var text = Dimensions(ctrl).Single();
            Assert.Equal("Kitchen", text.TextOverride);
            // The closed dialog no longer listens for language changes.
            Assert.Equal(handlers, ((Delegate)languageChanged.GetValue(null)).GetInvocationList().Length);
            // The text sits at the click's X of 70.
            Assert.Equal(70, text.DefPoint1.X, 0);

            // The measure pop-up opens with no tool picked: a click places nothing.
            Ui.Click(Ui.Field<ViewButton>(form, "viewBtnMeasure"));
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 20, 10));
            Assert.Same(text, Dimensions(ctrl).Single());
            form.Hide();
        }

        [Fact]
        public void FindTextSelectsAndMarksTheMatches()
        {
            var (form, ctrl) = Ui.OpenPlan();
            int before = ctrl.CadImage.Converter.Entities.Count;
            Ui.Dialogs(() => Ui.Click(Ui.Field<ViewButton>(form, "viewBtnFindText")), f =>
            {
                Ui.Field<FindTextBox>(f, "findTxtBox").Content = "Door";
                Ui.Call(f, "OnFindButtonClick", null, EventArgs.Empty);
                // Searching twice must add only one marker entity, as the count below checks.
                Ui.Call(f, "OnFindButtonClick", null, EventArgs.Empty);
                return DialogResult.OK;
            });

            // The second search's marker replaced the first's.
            var found = Assert.IsType<CADText>(ctrl.CadImage.SelectedEntities.Single());
            Assert.Equal("Door A1", found.Text);
            Assert.Equal(before + 1, ctrl.CadImage.Converter.Entities.Count);
            form.Hide();
        }

        [Fact]
        public void FindTextReadsMultiLineTextsAndBlockAttributes()
        {
            string path = Ui.CopyOfPlan();
            // The block TAG defines the attribute ROOM. In the MTEXT, \P is a paragraph break, and
            // "Main hall" must still be found across it.
            string blocks = "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nTAG\n0\nATTDEF\n8\n0\n10\n0\n20\n0\n40\n2\n1\n\n2\nROOM\n0\nENDBLK\n0\nENDSEC\n";
            string more = "0\nMTEXT\n8\n0\n10\n60\n20\n10\n40\n2\n1\nMain\\Phall\n"
                + "0\nINSERT\n8\n0\n2\nTAG\n10\n20\n20\n30\n66\n1\n0\nATTRIB\n8\n0\n10\n20\n20\n30\n40\n2\n2\nROOM\n1\nStore 7\n0\nSEQEND\n0\nENDSEC\n";
            string text = File.ReadAllText(path);
            int entities = text.IndexOf("0\nSECTION\n2\nENTITIES");
            text = text.Insert(entities, blocks);
            // `more` ends with its own ENDSEC, and inserting it before the last one leaves the
            // pair that Replace merges.
            File.WriteAllText(path, text.Insert(text.LastIndexOf("0\nENDSEC"), more).Replace("0\nENDSEC\n0\nENDSEC\n", "0\nENDSEC\n"));
            var form = Ui.NewMainForm();
            var ctrl = Ui.Open(form, path);

            foreach (var search in new[] { "Main hall", "Store 7" })
            {
                // The selection is cleared so each search is counted on its own.
                ctrl.CadImage.ClearSelection();
                Ui.Dialogs(() => Ui.Click(Ui.Field<ViewButton>(form, "viewBtnFindText")), f =>
                {
                    Ui.Field<FindTextBox>(f, "findTxtBox").Content = search;
                    Ui.Call(f, "OnFindButtonClick", null, EventArgs.Empty);
                    return DialogResult.OK;
                });
                Assert.Single(ctrl.CadImage.SelectedEntities);
            }
            // The attribute's value is found as text.
            Assert.IsAssignableFrom<CADText>(ctrl.CadImage.SelectedEntities.Single());
            form.Hide();
        }

        [Fact]
        public void AnnotationsHideAndShowAndTheirSettingsApply()
        {
            var (form, ctrl) = Ui.OpenPlan();
            Measure(form, "alignBtn");
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 10, 0));
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 40, 40));
            var dimension = Dimensions(ctrl).Single();
            var showAnn = Ui.Field<ViewButton>(form, "viewBtnShowAnn");

            Ui.Click(showAnn);
            Assert.False(dimension.Visible);
            // Same instance: the helper is expected to hand back one image per resource and size.
            Assert.Same(SvgImageHelper.GetImage(Properties.Resources.hideAnnNormal, DpiHelper.GetScaledSize(19, 18)), showAnn.ImageNormal);
            Ui.Click(showAnn);
            Assert.True(dimension.Visible);
            Assert.Same(SvgImageHelper.GetImage(Properties.Resources.showAnnNormal, DpiHelper.GetScaledSize(19, 18)), showAnn.ImageNormal);

            double heightBefore = dimension.TextHeight, heightAfterJunk = 0;
            Ui.Dialogs(() => Ui.Click(Ui.Field<ViewButton>(form, "viewBtnSetAnn")), f =>
            {
                ((AnnInstallForm)f).AnnColor = Color.Lime;
                var height = Ui.Field<TextBox>(f, "txtTextHeight");
                // The box is enabled so that its text can be set whatever state the form starts
                // in.
                height.Enabled = true;
                // Pasted text that is no number leaves the height as it is.
                height.Text = "7 mm";
                // Confirming with "7 mm" leaves the height unchanged. Confirming with "7" sets it.
                Ui.Call(f, "btnConfirm_Click", null, EventArgs.Empty);
                heightAfterJunk = dimension.TextHeight;
                height.Text = "7";
                Ui.Call(f, "btnConfirm_Click", null, EventArgs.Empty);
                return DialogResult.OK;
            });
            Assert.Equal(heightBefore, heightAfterJunk);
            Assert.Equal(Color.Lime, dimension.Color);
            Assert.Equal(7, dimension.TextHeight);
            form.Hide();
        }
    }
}
