using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CADImport;
using Xunit;
using Zenvitor.CommUtilities.Native.Passport;

namespace Zenvitor.CAD.Tests
{
    public class EditTests
    {
        public EditTests() { Ui.Init(); }

        /// <summary>
        /// Matches the exact type, so subclasses are left out; Single fails the test unless the
        /// plan holds exactly one such entity.
        /// </summary>
        static CADEntity Only<T>(CADImage image) => image.Converter.Entities.Single(e => e.GetType() == typeof(T));

        [Fact]
        public void RightDragPansWheelZoomsAboutTheMouseAndTheStatusBarShowsDrawingUnits()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var box = ctrl.ParPictureBox;
            float left = ctrl.ParLeftImagePosition, top = ctrl.ParTopImagePosition;

            // A right drag pans by its pixel offset: (200,200) to (230,220) moves the image 30
            // right and 20 down.
            Ui.Drag(box, MouseButtons.Right, new Point(200, 200), new Point(230, 220));
            Assert.Equal(left + 30, ctrl.ParLeftImagePosition);
            Assert.Equal(top + 20, ctrl.ParTopImagePosition);

            // The drawing point under the mouse before the zoom must stay under it afterwards, to
            // three decimals.
            var under = CADConst.GetRealPoint(300, 150, ctrl.CadImage, ctrl.ParImageRectF, false);
            Ui.Mouse(box, "Wheel", MouseButtons.None, 300, 150, 120);
            // One wheel notch of 120 zooms by 1.25.
            Assert.Equal(1.25f, ctrl.CadImageScale);
            var after = CADConst.GetRealPoint(300, 150, ctrl.CadImage, ctrl.ParImageRectF, false);
            Assert.Equal(under.X, after.X, 3);
            Assert.Equal(under.Y, after.Y, 3);
            Assert.Equal(ctrl.CadImage.visibleArea, ctrl.ParImageRectF.Size);

            Ui.Mouse(box, "Wheel", MouseButtons.None, 300, 150, 120);
            var p = Ui.Screen(ctrl, 40, 20);
            Ui.Mouse(box, "Move", MouseButtons.None, p.X, p.Y);
            // Substring(2) drops the label's two-character prefix. A precision of 0 compares whole
            // units.
            Assert.Equal(40, double.Parse(Ui.Field<ToolStripStatusLabel>(form, "statusLabelX").Text.Substring(2)), 0);
            Assert.Equal(20, double.Parse(Ui.Field<ToolStripStatusLabel>(form, "statusLabelY").Text.Substring(2)), 0);
            // 156.25% shows whole, so it fits the label.
            Assert.Equal(LangEx.Get("Scale") + "156%", Ui.Field<ToolStripStatusLabel>(form, "statusLabelScale").Text);
            form.Hide();
        }

        [Fact]
        public void RotateTurnsTheViewNinetyDegreesMoreOnEachClick()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var rotate = Ui.Field<ViewButton>(form, "viewBtnRotate");
            // Zooms first, so the later 100% check shows that rotating resets the zoom.
            Ui.Mouse(ctrl.ParPictureBox, "Wheel", MouseButtons.None, 300, 150, 120);

            Ui.Click(rotate);
            // The plan is 100 wide and 50 high, so a quarter turn swaps the two sizes.
            Assert.Equal(50, ctrl.CadImage.AbsWidth, 6);
            Assert.Equal(100, ctrl.CadImage.AbsHeight, 6);
            // The middle of the bottom line now lies at the middle of the view's right edge, and
            // the status bar shows the zoom back at 100%.
            Ui.Paint(ctrl.ParPictureBox);
            var r = ctrl.ParImageRectF;
            // One pixel inside the right edge, so the click falls within the image rectangle.
            Ui.LeftClick(ctrl.ParPictureBox, new Point((int)r.Right - 1, (int)(r.Top + r.Height / 2)));
            Assert.IsType<CADLine>(ctrl.CadImage.SelectedEntities.Single());
            Assert.Equal(LangEx.Get("Scale") + "100%", Ui.Field<ToolStripStatusLabel>(form, "statusLabelScale").Text);

            // A second quarter turn makes half a turn, and the original sizes come back.
            Ui.Click(rotate);
            Assert.Equal(100, ctrl.CadImage.AbsWidth, 6);
            Assert.Equal(50, ctrl.CadImage.AbsHeight, 6);
            form.Hide();
        }

        [Fact]
        public void ClickSelectsDragMovesDeleteRemovesAndUndoRedoFollow()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var box = ctrl.ParPictureBox;
            var image = ctrl.CadImage;
            var line = (CADLine)Only<CADLine>(image);

            // The line runs from (0,0) to (100,0), so (50,0) is on it. The drag both selects it
            // and moves both ends up by 10.
            var from = Ui.Screen(ctrl, 50, 0);
            var to = Ui.Screen(ctrl, 50, 10);
            Ui.Drag(box, MouseButtons.Left, from, to);
            Assert.Same(line, image.SelectedEntities.Single());
            Assert.Equal(10, line.Point.Y, 0);
            Assert.Equal(10, line.Point1.Y, 0);

            Ui.Key(form, Keys.Delete);
            Assert.DoesNotContain(line, image.Converter.Entities);
            Ui.Key(form, Keys.Control | Keys.Z);
            Assert.Contains(line, image.Converter.Entities);
            Ui.Key(form, Keys.Control | Keys.Y);
            Assert.DoesNotContain(line, image.Converter.Entities);
            // The test expects two Escapes to leave the line in the drawing at Y 0, as it was
            // loaded.
            Ui.Key(form, Keys.Escape);
            Ui.Key(form, Keys.Escape);
            Assert.Contains(line, image.Converter.Entities);
            Assert.Equal(0, line.Point.Y, 0);
            form.Hide();
        }

        [Fact]
        public void DraggingAMarkerOfTheSelectedLineMovesOnlyThatEnd()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var line = (CADLine)Only<CADLine>(ctrl.CadImage);
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 50, 0));

            // (100,0) is the marker at the line's second end. The range of ±1 allows for pixel
            // rounding in Ui.Screen.
            Ui.Drag(ctrl.ParPictureBox, MouseButtons.Left, Ui.Screen(ctrl, 100, 0), Ui.Screen(ctrl, 90, 20));
            Assert.Equal(0, line.Point.X, 0);
            Assert.Equal(0, line.Point.Y, 0);
            Assert.InRange(line.Point1.X, 89, 91);
            Assert.InRange(line.Point1.Y, 19, 21);

            Ui.Key(form, Keys.Control | Keys.Z);
            Assert.Equal(100, line.Point1.X, 0);
            form.Hide();
        }

        [Fact]
        public void DraggingASelectedCircleByItsOutlineMovesItAndKeepsItsRadius()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var circle = (CADCircle)Only<CADCircle>(ctrl.CadImage);
            // The circle's centre is (50,25) and its radius is 10, so (40,25) is its leftmost
            // point.
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 40, 25));

            // Between grips: the outline at 45 degrees.
            Ui.Drag(ctrl.ParPictureBox, MouseButtons.Left, Ui.Screen(ctrl, 57.07, 32.07), Ui.Screen(ctrl, 57.07, 42.07));
            Assert.Equal(50, circle.Point.X, 0);
            Assert.Equal(35, circle.Point.Y, 0);
            Assert.Equal(10, circle.Radius, 6);
            form.Hide();
        }

        [Fact]
        public void ADrawingThatCannotBeReadLeavesAnEmptyTab()
        {
            var form = Ui.NewMainForm();
            // The file has a drawing extension but text content, so it cannot be read.
            string dwg = Path.ChangeExtension(Ui.CopyOfPlan(), ".dwg");
            File.WriteAllText(dwg, "not a drawing");

            Ui.Call(form, "OnThumbBtnClick", dwg);
            var ctrl = Ui.Drawings(form)[dwg];
            Assert.Null(ctrl.CadImage);
            // A click and an undo on the empty tab must not throw or create an image.
            Ui.LeftClick(ctrl.ParPictureBox, new Point(10, 10));
            Ui.Key(form, Keys.Control | Keys.Z);
            Assert.Null(ctrl.CadImage);
            form.Hide();
        }

        [Fact]
        public void RubberBandSelectsWhatItEnclosesAndAClickOnEmptySpaceClears()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var image = ctrl.CadImage;
            var circle = Only<CADCircle>(image);

            // The box runs from (38,12) to (62,38), which encloses the circle's 40..60 by 15..35
            // bounds.
            Ui.Drag(ctrl.ParPictureBox, MouseButtons.Left, Ui.Screen(ctrl, 38, 38), Ui.Screen(ctrl, 62, 12));
            Assert.Same(circle, image.SelectedEntities.Single());

            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 60, 45));
            Assert.Equal(0, image.SelectEntitiesCount);
            form.Hide();
        }

        [Fact]
        public void DrawLineNeedsActivationWhilePolygonAndCircleDoNot()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var image = ctrl.CadImage;
            var box = ctrl.ParPictureBox;

            // Without activation the L key only warns. The two clicks that follow add nothing, and
            // the count stays at the plan's 5.
            var warned = Ui.Dialogs(() => Ui.Key(form, Keys.L));
            Assert.Equal(LangEx.Get("TrialWarning"), Ui.Message(warned.Single()));
            Ui.LeftClick(box, Ui.Screen(ctrl, 60, 45));
            Ui.LeftClick(box, Ui.Screen(ctrl, 90, 45));
            Assert.Equal(5, image.Converter.Entities.Count);

            Account.Initialize();
            Passport.IsActivated = true;
            // IsActivated is static. The finally block turns it off again so other tests still run
            // unactivated.
            try
            {
                Ui.Click(Ui.Field<ViewButtonVip>(form, "viewBtnDrawLine"));
                Ui.LeftClick(box, Ui.Screen(ctrl, 60, 45));
                Ui.LeftClick(box, Ui.Screen(ctrl, 90, 45));
                var added = Assert.IsType<CADLine>(image.Converter.Entities.Last());
                // 90 - 60 = 30.
                Assert.Equal(30, added.Point1.X - added.Point.X, 0);
            }
            finally
            {
                Passport.IsActivated = false;
            }

            Ui.Key(form, Keys.C);
            Ui.LeftClick(box, Ui.Screen(ctrl, 20, 25));
            Ui.LeftClick(box, Ui.Screen(ctrl, 25, 25));
            var circle = Assert.IsType<CADCircle>(image.Converter.Entities.Last());
            // The centre is at (20,25) and the second click is 5 units away from it.
            Assert.Equal(5, circle.Radius, 0);

            Ui.Click(Ui.Field<ViewButton>(form, "viewBtnDrawPoloy"));
            foreach (var p in new[] { (60.0, 40.0), (70.0, 40.0), (70.0, 45.0) }) Ui.LeftClick(box, Ui.Screen(ctrl, p.Item1, p.Item2));
            // A right click without moving ends the polygon after its three points.
            Ui.Mouse(box, "Down", MouseButtons.Right, 10, 10);
            Ui.Mouse(box, "Up", MouseButtons.Right, 10, 10);
            var polygon = Assert.IsType<CADPolyLine>(image.Converter.Entities.Last());
            Assert.Equal(3, polygon.Count);

            Ui.Key(form, Keys.Control | Keys.Z);
            Assert.DoesNotContain(polygon, image.Converter.Entities);
            form.Hide();
        }

        [Fact]
        public void CopyPasteAddsSelectedCopiesAndCutTakesTheRectanglesEntitiesAway()
        {
            var (form, ctrl) = Ui.OpenPlan();
            var image = ctrl.CadImage;
            var circle = Only<CADCircle>(image);
            // (60,25) is the circle's rightmost point.
            Ui.LeftClick(ctrl.ParPictureBox, Ui.Screen(ctrl, 60, 25));

            Ui.Key(form, Keys.Control | Keys.C);
            // Paste runs on the UI thread: the copy is there when the key returns.
            Ui.Key(form, Keys.Control | Keys.V);
            var copy = (CADCircle)image.SelectedEntities.Single();
            Assert.NotSame(circle, copy);
            // The count compares exact types, so subclasses of CADCircle are not counted.
            Assert.Equal(2, image.Converter.Entities.OfType<CADCircle>().Count(e => e.GetType() == typeof(CADCircle)));
            // The copy lies over the original; a drag moves the selected copy.
            Ui.Paint(ctrl.ParPictureBox);
            Ui.Drag(ctrl.ParPictureBox, MouseButtons.Left, Ui.Screen(ctrl, 57.07, 32.07), Ui.Screen(ctrl, 57.07, 34.07));
            // The drag is 2 units, so 25 + 2 = 27. The original circle stays at 25.
            Assert.Equal(27, copy.Point.Y, 0);
            Assert.Equal(25, ((CADCircle)circle).Point.Y, 0);

            Ui.Click(Ui.Field<ViewButton>(form, "viewBtnCutCAD"));
            Ui.Drag(ctrl.ParPictureBox, MouseButtons.Left, Ui.Screen(ctrl, 38, 38), Ui.Screen(ctrl, 62, 12));
            Assert.Equal(0, image.Converter.Entities.OfType<CADCircle>().Count(e => e.GetType() == typeof(CADCircle)));

            // The cut took both circles, so a paste brings back two.
            Ui.Key(form, Keys.Control | Keys.V);
            Assert.Equal(2, image.Converter.Entities.OfType<CADCircle>().Count(e => e.GetType() == typeof(CADCircle)));
            form.Hide();
        }
    }
}
