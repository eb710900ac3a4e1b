/*
 * Handles selecting and editing CAD entities with the mouse. In single-entity mode a left press
 * picks an entity or starts a rubber-band rectangle; left drags preview a move or a marker edit;
 * the release commits the change or selects everything inside the rectangle. A right press clears
 * the selection, and right drags pan the image. centerX and centerY hold the last mouse position,
 * but a drag returns early from HandleMouseMove, so during a drag they stay at the press point.
 * startPoint holds the running drag offset and endPoint the first marker-drag position; both are
 * reset to zero after a commit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using CADImport;
using CADImport.FaceModule;

namespace Zenvitor.CAD
{
    class SelectEntityOper : Element
    {
        public delegate void SelectEntityOperEnd( int left, int top );

        public event SelectEntityOperEnd OnSelectEntityOperEnd = delegate{ };
        
        private int centerX;
        private int centerY;

        private Point startPoint;
        private Point endPoint;

        private bool selectedEntitiesChanged;

        private bool stopSnap = false;

        private bool mouseIsDown;
        private bool moveMarker;

        private ClipRect clipRectangle;

        public ClipRect ClipRectangle
        {
            set
            {
                if ( clipRectangle != value )
                {
                    clipRectangle = value;
                    // Every newly assigned rectangle is switched to multiple selection.
                    clipRectangle.MultySelect = true;
                }
            }
            get
            {
                return this.clipRectangle;
            }
        }

        public override void HandleMouseDown(MouseEventArgs e)
        {
            if (this.Parent.ParCadImage == null) { return; }

            this.mouseIsDown = true;
            this.selectedEntitiesChanged = false;
            // Subscribed on each press and removed on each release, so presses and releases must
            // pair up or the handler gets attached more than once.
            this.Parent.ParCadImage.SelectedEntities.PropertyChanged += SelectedEntitiesChanged;

            // Any button other than the right one goes down the selection path.
            if (e.Button != MouseButtons.Right)
            {
                this.IsMoveCADImage = false;

                //если используется обычный выбор объектов
                if (Parent.ParCadImage.SelectionMode == SelectionEntityMode.OneEntity )
                {
                    // Only in single-entity mode does the press pick an entity; otherwise
                    // moveMarker keeps its earlier value.
                    this.SelectEntity(e.X, e.Y);
                }

                // A press that hit something starts a drag instead of a rubber band; elsewhere a
                // zero-size rectangle is anchored at the cursor.
                if ( !moveMarker )
                {
                    this.clipRectangle.EnableRect(RectangleType.Rectangle, new Rectangle(e.X, e.Y, 0, 0));
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right press enters pan mode and drops the selection and markers, so the drag
                // that follows only pans.
                this.IsMoveCADImage = true;
                
                this.Parent.ParCadImage.ClearMarkers();
                this.Parent.ParCadImage.ClearSelection();
                this.Parent.ParPictureBox.Invalidate();
            }

            // The press point is the origin for drag offsets and for the 2-pixel click test in
            // ChancelMove.
            centerX = e.X;
            centerY = e.Y;
        }

        public override void HandleMouseMove(MouseEventArgs e)
        {
            if (this.Parent.ParCadImage == null) { return; }

            if (e.Button == MouseButtons.Left)
            {
                // Snap tracing is skipped after a press that set stopSnap, while the rubber band
                // is active, and outside the client area. In those cases the trace is refreshed
                // and stopSnap is cleared, so only one move is skipped for it.
                if (!this.stopSnap && !clipRectangle.Enabled && this.Parent.ClientRect.Contains(e.X, e.Y))
                {
                    RectangleF proportionalRect = this.Parent.ParImageRectF;
                    this.Parent.ParCadImage.DrawSnapTrace(e.X, e.Y, this.Parent.ParPictureBox, proportionalRect);
                }
                else
                { 
                    this.Parent.ParCadImage.RefreshSnapTrace(this.Parent.ParPictureBox);
                    this.stopSnap = false;
                }

                //добавляем возможность изменения элемента во время перемещения
                //с помощью маркера
                if (this.ChangeEntityOnMouseMove(new Point(e.X, e.Y)))
                {
                    // Returning here skips the centerX/centerY update, so they keep the press
                    // point for the whole drag and offsets are measured from it.
                    return;
                }
            }
            else if ((e.Button == MouseButtons.Right) && 
                     !this.clipRectangle.Enabled && this.mouseIsDown)
            {    
                // Pans by the change since the last move: going from centerX 200 to e.X 210 adds
                // 10 to the left offset, so the image follows the cursor.
                this.Parent.ParLeftImagePosition -= centerX - e.X;
                this.Parent.ParTopImagePosition -= centerY - e.Y;
                this.Parent.ParPictureBox.Invalidate();
            }

            centerX = e.X;
            centerY = e.Y;
        }

        public override void HandleMouseUp(MouseEventArgs e)
        {
            if (this.Parent.ParCadImage == null) { return; }

            // A committed change needs a repaint to show its final state.
            if (this.ChangeEntityOnMouseUp(new Point(e.X, e.Y)))
            {
                this.Parent.ParPictureBox.Invalidate();
            }
 
            // Only rectangle-type rubber bands select anything on release.
            if (this.clipRectangle.Enabled && clipRectangle.Type == RectangleType.Rectangle)
            {
                this.UseClipRect();
            }

            this.Parent.ParCadImage.SelectedEntities.PropertyChanged -= SelectedEntitiesChanged;
            this.selectedEntitiesChanged = false;
            this.Parent.CutCAD = false;
            this.Parent.ParPictureBox.Invalidate();
        }

        private void SelectedEntitiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            this.selectedEntitiesChanged = true;
        }

        public void SelectEntity(int x, int y)
        {
            moveMarker = false;

            // Read before SelectExt so that a miss can tell whether a selection existed at the
            // press.
            bool SelEntCountEqualsZero = Parent.ParCadImage.SelectedEntities.Count == 0;

            // A hit enables dragging. Both a hit and a miss that had a selection set stopSnap, so
            // the next move refreshes the trace instead of drawing it.
            if ( Parent.ParCadImage.SelectExt(x, y, false, true) != null)
            {
                moveMarker = true;
                this.stopSnap = true;
            }
			else
			{
				if (!SelEntCountEqualsZero)
				{
					this.stopSnap = true;
				}
			}      
        }

        public void UseClipRect()
        {
            // A rectangle of 10 pixels or less on either side counts as a click and selects
            // nothing; for example, a 40x8 drag is ignored.
            if (clipRectangle.ClientRectangle.Width <= 10 || clipRectangle.ClientRectangle.Height <= 10)
            {
                return;
            }

            this.MultipleSelect();
        }

        private bool MultipleSelect()
        {
            if (this.Parent.ParCadImage.SelectionMode == SelectionEntityMode.OneEntity)
            {
                // The top-left and bottom-right pixels are converted to drawing coordinates with
                // useGrid false and passed on as the selection rectangle.
                int startX = clipRectangle.ClientRectangle.Left;
                int startY = clipRectangle.ClientRectangle.Top;

                DPoint AminPoint = GetRealPoint(startX, startY, Parent.ParImageRectF, Parent.ParCadImage, false);
                DPoint BmaxPoint = GetRealPoint(clipRectangle.ClientRectangle.Right, clipRectangle.ClientRectangle.Bottom, Parent.ParImageRectF, Parent.ParCadImage, false);
                DRect selectionRect = new DRect(AminPoint.X, AminPoint.Y, BmaxPoint.X, BmaxPoint.Y);

                Parent.ParCadImage.MultipleSelectExt(selectionRect, false, true);

                return true;
            }
            return false;
        }

        private bool ChangeEntityOnMouseUp(Point pt)
        {
            //если выбранный объект имеет маркеры
            //изменяем размер объекта
            if (Parent.ParCadImage.CurrentMarker != null)
            {
                // Both a marker edit and a whole-entity move are committed only when the release
                // is 2 or more pixels from the press on some axis and something is selected.
                if (!this.ChancelMove(pt.X, pt.Y))
                {
                    this.SetNewMarkerPosition();
                    return true;
                }
                
            }
            else if (!this.ChancelMove(pt.X, pt.Y))
            {
                this.SetNewEntityPosition();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Определяет отменить перенос или перетаскивание
        /// </summary>
        public bool ChancelMove(int x, int y)
        {
            // Returns true for a release within 1 pixel of the press on both axes (for example,
            // 100,100 to 101,99) or when nothing is selected. && binds tighter than ||, so the
            // selection test stands on its own.
            if (Math.Abs(centerX - x) < 2 && Math.Abs(centerY - y) < 2 ||
                Parent.ParCadImage.SelectEntitiesCount == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Устанавливает новую позицию изменённого объекта.
        /// </summary>
        public void SetNewMarkerPosition()
        {
            // A zero startPoint means no drag offset was recorded, so there is nothing to commit.
            // endPoint - startPoint gives the point sent on. Example: press at 100, first move at
            // 105, last move at 120 gives startPoint -20, so the x passed on is 105 + 20 = 125.
            if (startPoint.X != 0 || startPoint.Y != 0)
            {
                if (endPoint == Point.Empty)
                {
                    endPoint = new Point(this.centerX,this.centerY);
                }
                // Grid snapping is used only when Ortho is off.
                DPoint newPoint = GetRealPoint(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y, Parent.ParImageRectF, Parent.ParCadImage, !Parent.ParPictureBox.Ortho, false);
                Parent.ParCadImage.SetNewEntityMarkerPos(newPoint.X, newPoint.Y, newPoint.Z);
                // Reset to zero so that the next press starts a fresh drag.
                startPoint.X = 0;
                startPoint.Y = 0;
                endPoint.X = 0;
                endPoint.Y = 0;
            }
        }
        /// <summary>
        /// Устанавливает новую позицию перетаскиваемого объекта.
        /// </summary>
        public void SetNewEntityPosition()
        {
            // For a plain move, endPoint is never set while dragging, so it falls back to the
            // press point and endPoint - startPoint is the last drag position. Example: press at
            // 100 and last move at 120 give startPoint -20, so the result is 120.
            if (startPoint.X != 0 || startPoint.Y != 0)
            {
                if (endPoint == Point.Empty)
                {
                    endPoint = new Point(this.centerX, this.centerY);
                }
                DPoint newPoint = GetRealPoint(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y, Parent.ParImageRectF, Parent.ParCadImage, !Parent.ParPictureBox.Ortho, false);
                // A Graphics object is created for this move only and disposed right after it.
                using (Graphics graph = Parent.ParPictureBox.CreateGraphics())
                    Parent.ParCadImage.SetNewPosEntitiesExt(newPoint.X, newPoint.Y, newPoint.Z, graph);

                startPoint.X = 0;
                startPoint.Y = 0;
                endPoint.X = 0;
                endPoint.Y = 0;
            }
        }

        public bool ChangeEntityOnMouseMove(Point pt)
        {
            // With nothing selected the move is not an edit, so false lets the caller update
            // centerX and centerY.
            if (this.Parent.ParCadImage.SelectedEntities.Count != 0)
            {
                // pt is adjusted in place for grid and ortho, relative to the press point, before
                // either preview is drawn.
                this.Parent.ParCadImage.CorrectByGridAndOrtho(ref pt, centerX, centerY, this.Parent.ParPictureBox.Ortho);

                //если выбранный объект имеет маркеры
                //изменяем размер объекта
                if (Parent.ParCadImage.CurrentMarker != null)
                {
                    // A current marker takes precedence over dragging the whole entity.
                    this.ChangeMarkerPosition(pt.X, pt.Y);
                    return true;
                }
                else
                {
                    //если объект перетаскивается мышью
                    if (this.moveMarker)
                    {
                        this.ChangeEntityPositionExt(pt.X, pt.Y);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Отображает изменения в состоянии объекта с помощью маркера
        /// </summary>
        private void ChangeMarkerPosition(int x, int y)
        {
            // After the first move, the preview at the old offset is drawn again before the new
            // one. On the first move the cursor position is stored in endPoint instead.
            if (startPoint.X != 0 || startPoint.Y != 0)
            {
                Parent.ParCadImage.DrawChangeEntity(startPoint.X, startPoint.Y, Parent.ParPictureBox);
            }
            else
            {
                endPoint.X = x;
                endPoint.Y = y;
            }
            Parent.ParCadImage.DrawChangeEntity(centerX - x, centerY - y, Parent.ParPictureBox);

            startPoint.X = centerX - x;
            startPoint.Y = centerY - y;
        }
        /// <summary>
        /// Данный код производит анимациюперетаскивания выделенного объекта CAD
        /// </summary>
        private void ChangeEntityPositionExt(int x, int y)
        {
            // Draws the trace at the previous offset (-startPoint, which equals the previous x -
            // centerX) and then at the new one. Example: press at 100, then moves to 110 and 120:
            // the second move draws at 10 and then at 20, leaving startPoint at -20.
            Parent.ParCadImage.DrawMoveEntityTrace(-startPoint.X, -startPoint.Y, Parent.ParPictureBox);
            Parent.ParCadImage.DrawMoveEntityTrace(x - centerX, y - centerY, Parent.ParPictureBox);
            startPoint.X = centerX - x;
            startPoint.Y = centerY - y;
        }
    }
}
