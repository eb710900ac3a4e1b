using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CADImport;
using CADImport.FaceModule;
using Xunit;
using Zenvitor.CommUtilities.Native.Passport;

namespace Zenvitor.CAD.Tests
{
    public class SaveTests
    {
        public SaveTests() { Ui.Init(); }

        /// <summary>
        /// A fresh GUID per call keeps the files of separate tests and runs apart.
        /// </summary>
        static string Temp(string ext) => Path.Combine(Path.GetTempPath(), "cadviewer-" + Guid.NewGuid().ToString("N") + ext);

        static CADImage Load(string path)
        {
            var image = CADImage.CreateImageByExtension(path);
            image.LoadFromFile(path);
            return image;
        }

        /// <summary>
        /// Only each entity's type, layer and box, in order, are compared. Other properties may
        /// differ after a reload.
        /// </summary>
        static string Signature(CADImage image) => string.Join(";", image.Converter.Entities.Select(e =>
            e.GetType().Name + ":" + e.LayerName + ":" + string.Join(",", e.Box.TopLeft.X, e.Box.TopLeft.Y, e.Box.BottomRight.X, e.Box.BottomRight.Y)));

        [Fact]
        public void SaveAsksForAFileAndWritesADxfThatReloads()
        {
            var form = Ui.NewMainForm();
            var ctrl = Ui.Open(form, Ui.CopyOfPlan());
            // For a small drawing, Ctrl+S shows a file dialog and no message. Cancelling it writes
            // nothing.
            var asked = Ui.Dialogs(() => Ui.Key(form, Keys.Control | Keys.S), f => DialogResult.Cancel);
            Assert.DoesNotContain(asked, f => f is MessageForm);
            Assert.NotEmpty(asked);

            string saved = Temp(".dxf");
            // The save runs off the UI thread while the test pumps for 500 ms. The file must be
            // complete by then.
            Task.Factory.StartNew(() => ctrl.SaveAsDxf(saved));
            Ui.Pump(500);
            Assert.Equal(Signature(ctrl.CadImage), Signature(Load(saved)));
            // The file starts with group code 0, then SECTION, with CRLF line ends.
            Assert.StartsWith("0\r\nSECTION", File.ReadAllText(saved));
            form.Hide();
        }

        [Fact]
        public void SavingAFileOverOneMegabyteNeedsActivation()
        {
            string big = Ui.CopyOfPlan();
            // The file gets 1100 DXF comment groups (code 999) prepended, each 1007 characters.
            // That is 1,107,700 bytes, over a megabyte, and the drawing itself is unchanged.
            File.WriteAllText(big, string.Concat(Enumerable.Repeat("999\r\n" + new string('x', 1000) + "\r\n", 1100)) + File.ReadAllText(big));
            var form = Ui.NewMainForm();
            Ui.Open(form, big);

            var warned = Ui.Dialogs(() => Ui.Key(form, Keys.Control | Keys.S));
            Assert.Equal(LangEx.Get("TrialWarning"), Ui.Message(warned.Single()));

            // Initialize comes before setting the flag so the account follows the change. The
            // finally block puts the unactivated state back for later tests.
            Account.Initialize();
            Passport.IsActivated = true;
            try
            {
                var asked = Ui.Dialogs(() => Ui.Key(form, Keys.Control | Keys.S), f => DialogResult.Cancel);
                Assert.DoesNotContain(asked, f => f is MessageForm);
            }
            finally
            {
                Passport.IsActivated = false;
            }
            form.Hide();
        }

        [Fact]
        public void SaveAsWritesTheFormatOfEachExtension()
        {
            var image = Load(Ui.Plan);
            var clip = new ClipRect(new Control());
            var view = new RectangleF(10, 20, 400, 200);

            string dxf = Temp(".dxf"), other = Temp(".xyz"), pdf = Temp(".pdf"), plt = Temp(".plt"), png = Temp(".png");
            Assert.True(ImageHelper.TrySaveImageFile(image, dxf, clip, 10, 20, view));
            // An unknown extension is written as DXF, byte for byte like the .dxf file.
            ImageHelper.TrySaveImageFile(image, other, clip, 10, 20, view);
            ImageHelper.TrySaveImageFile(image, pdf, clip, 10, 20, view);
            ImageHelper.TrySaveImageFile(image, plt, clip, 10, 20, view);
            Assert.Equal(Signature(image), Signature(Load(dxf)));
            Assert.Equal(File.ReadAllText(dxf), File.ReadAllText(other));
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            // HPGL output starts with init, pen select and pen up, and draws with pen-down
            // commands.
            Assert.StartsWith("IN;SP1;PU", File.ReadAllText(plt));
            Assert.Contains("PD", File.ReadAllText(plt));
            // DWG cannot be written: the save reports its failure.
            string dwg = Temp(".dwg");
            bool savedDwg = true;
            Assert.Single(Ui.Dialogs(() => savedDwg = ImageHelper.TrySaveImageFile(image, dwg, clip, 10, 20, view), f => DialogResult.OK));
            Assert.False(savedDwg);
            Assert.False(File.Exists(dwg));

            var asked = Ui.Dialogs(() => ImageHelper.TrySaveImageFile(image, png, clip, 10, 20, view), f =>
            {
                // Only the width is set. The 400 by 200 view keeps its ratio, so the height comes
                // out at 150.
                f.Controls.OfType<NumericUpDown>().First(n => n.Name == "width").Value = 300;
                return DialogResult.OK;
            });
            Assert.Single(asked);
            using (var bmp = new Bitmap(png))
            {
                Assert.Equal(new Size(300, 150), bmp.Size);
                // The drawing's bottom line lies on the last pixel row.
                Assert.Contains(Enumerable.Range(0, 300), x => bmp.GetPixel(x, 149).ToArgb() != Color.White.ToArgb());
            }
        }

        [Fact]
        public void HpglAfterRotateLiesWithinTheTurnedDrawing()
        {
            var (form, ctrl) = Ui.OpenPlan();
            ctrl.Rotate2D(90);
            string plt = Temp(".plt");
            ImageHelper.TrySaveImageFile(ctrl.CadImage, plt, new ClipRect(new Control()), 0, 0, ctrl.ParImageRectF);

            // The turned plan is 50 wide and 100 high; its longer side plots 270 mm at 40 units a mm.
            var points = System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(plt), @"P[UD]([-\d,]+)")
                .Cast<System.Text.RegularExpressions.Match>().SelectMany(m => m.Groups[1].Value.Split(',').Select(int.Parse)).ToArray();
            Assert.NotEmpty(points);
            // The coordinates come in x,y pairs.
            for (int i = 0; i < points.Length; i += 2)
            {
                Assert.InRange(points[i], 0, 5400);
                Assert.InRange(points[i + 1], 0, 10800);
            }
            form.Hide();
        }

        [Fact]
        public void ConvertingTheCurrentDrawingRunsBehindTheHintAndReportsAFailure()
        {
            var form = Ui.NewMainForm();
            // A new drawing is empty, which the PDF export refuses.
            Ui.Key(form, Keys.Control | Keys.N);
            var hint = Ui.Field<HintContrl>(form, "hintContrl1");
            string pdf = Temp(".pdf");
            bool hintShown = false;

            var shown = Ui.Dialogs(() =>
            {
                Ui.Field<ToolStripMenuItem>(form, "tblConvertPDF").PerformClick();
                hintShown = hint.Visible;
                // The loop waits up to 100 × 100 ms for the hint to hide.
                for (int i = 0; i < 100 && hint.Visible; i++) Ui.Pump(100);
            }, f =>
            {
                // Messages are acknowledged. The save dialog gets the target path typed in and its
                // Save button clicked, and its own result is returned.
                if (f is MessageForm) return DialogResult.OK;
                f.Controls.OfType<ComboBox>().Single(c => c.Text == "tempPDF").Text = pdf;
                Ui.Click(f.Controls.OfType<Button>().Single(b => b.Text == "Save"));
                return f.DialogResult;
            });

            Assert.True(hintShown);
            Assert.False(hint.Visible);
            Assert.Equal(LangEx.Get("ConvertPDFFAILED"), Ui.Message(shown.OfType<MessageForm>().Single()));
            Assert.False(File.Exists(pdf));
            form.Hide();
        }

        [Fact]
        public void ConvertAllOpenDrawingsWritesTheirPdfsIntoTheSaveFolder()
        {
            string saveDir = Path.Combine(Path.GetTempPath(), "cadviewer-save-" + Guid.NewGuid().ToString("N"));
            // SaveDir is written to the ini and reloaded before the form is made, so the batch
            // writes into the fresh folder.
            AppConfig.Ini.Write("Setting", "SaveDir", saveDir);
            AppConfig.LoadConfig();
            var form = Ui.NewMainForm();
            Ui.Open(form, Ui.CopyOfPlan());
            // A new drawing has no file to read: its conversion fails and says so.
            Ui.Key(form, Keys.Control | Keys.N);
            var hint = Ui.Field<HintContrl>(form, "hintContrl1");

            var shown = Ui.Dialogs(() =>
            {
                Ui.Field<ToolStripMenuItem>(form, "tblLotConvertPDF").PerformClick();
                // The loop waits up to ten seconds until the hint is hidden and plan.pdf exists.
                for (int i = 0; i < 100 && (hint.Visible || !File.Exists(Path.Combine(saveDir, "plan.pdf"))); i++) Ui.Pump(100);
            }, f => DialogResult.OK);

            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(saveDir, "plan.pdf")));
            // Only the new drawing's failure shows a dialog. The plan converts without one.
            Assert.Equal(LangEx.Get("ConvertPDFFAILED"), Ui.Message(shown.Single()));
            Assert.False(hint.Visible);
            // The tool panel is enabled again once the batch ends.
            Assert.True(Ui.Field<Panel>(form, "pnlTools").Enabled);
            form.Hide();
        }

        [Fact]
        public void PrintAsksForAPrinterAndDrawsTheDrawingFittedBlackOnWhite()
        {
            var form = Ui.NewMainForm();
            var ctrl = Ui.Open(form, Ui.CopyOfPlan());
            using (var page = new Bitmap(220, 220))
            {
                using (var g = Graphics.FromImage(page))
                {
                    g.Clear(Color.Gray);
                    // The 2:1 plan fitted into 200 × 200 at (10, 10) covers rows 10 to 109. So
                    // (15, 105) is white page and (15, 115) keeps the gray.
                    ctrl.PrintTo(g, new Rectangle(10, 10, 200, 200));
                }
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(15, 105).ToArgb());
                Assert.Equal(Color.Gray.ToArgb(), page.GetPixel(15, 115).ToArgb());
                // The white layer prints dark on the white page.
                bool dark = false;
                for (int x = 10; x < 210; x++)
                    for (int y = 10; y < 110; y++)
                    {
                        var c = page.GetPixel(x, y);
                        dark |= c.R < 100 && c.G < 100 && c.B < 100;
                    }
                Assert.True(dark);
            }
            // Printing leaves the on-screen background black.
            Assert.Equal(Color.Black, ctrl.CadImage.BackgroundColor);
            var asked = Ui.Dialogs(() => Ui.Key(form, Keys.Control | Keys.P), f => DialogResult.Cancel);
            Assert.IsNotType<MessageForm>(asked.Single());
            form.Hide();
        }
    }
}
