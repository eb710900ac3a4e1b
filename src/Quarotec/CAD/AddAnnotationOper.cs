/*
 * Turns mouse clicks on a CAD picture into orange measurement dimensions: aligned length, the gap
 * between two picked lines, a running polyline length, circle radius/perimeter/area, arc length,
 * polygon perimeter and area, an angle, and free text. HandleMouseDown sends each click to the
 * handler for the current AnnOper, and HandleMouseMove drives rubber-band previews for the area
 * and angle modes only. Between clicks the modes keep their progress in shared fields (pStrart,
 * pEnd, pSum, lengthPoly, vDimension1/2 and the finish flags), and most finished measurements call
 * OperFinishedHandler. New entities are styled by SetMeasureDimensionStyle and added to a layout
 * by PlaceEntity; helper methods compute perimeter, shoelace area, line intersection and angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CADImport;
using System.Windows.Forms;
using Zenvitor.CAD.Enums;
using Zenvitor.CAD;
using CADImport.FaceModule;

namespace Quarotec.CAD
{
    /// <summary>
    /// Multi-click measuring tool. Its state fields outlive a single click, so the mode should not
    /// change in the middle of a measurement.
    /// </summary>
    class AddAnnotationOper : Quarotec.CAD.Drawing.Element
    {
        /// <summary>
        /// Working outline for area mode. Left clicks append vertices to it, and a right click
        /// replaces it with a new empty polyline.
        /// </summary>
        CADPolyLine vPolylineForArea = new CADPolyLine();
        /// <summary>
        /// Working outline for angle mode, which holds at most three clicked vertices. A right
        /// click replaces it with a new empty polyline.
        /// </summary>
        CADPolyLine vPolylineForAngle = new CADPolyLine();
        CADPoint vPoint = new CADPoint();
        /// <summary>
        /// Running length shared by several modes. Polyline mode starts it from 0 on the first
        /// click of a path and adds to it on each later click, and the preview modes overwrite it
        /// with the current rubber-band segment length.
        /// </summary>
        double lengthPoly = 0;

        /// <summary>
        /// DPoint.Empty means "not set yet". pStrart/pEnd hold the two ends of a pending segment,
        /// and pSum holds the last clicked point in polyline mode.
        /// </summary>
        DPoint pStrart, pEnd, pSum;
        /// <summary>
        /// Screen location of the first click in area or angle mode, taken only while it is still
        /// Point.Empty.
        /// </summary>
        Point p;

        /// <summary>
        /// The default None matches no case in either mouse handler, so clicks and moves do nothing
        /// until a mode is set.
        /// </summary>
        private AnnotationOperEnum annOper = AnnotationOperEnum.None;
        public AnnotationOperEnum AnnOper
        {
            get
            {
                return annOper;
            }
            set
            {
                if (annOper != value)
                {
                    this.annOper = value;
                }
            }
        }

        /// <summary>
        /// Perimeter/area text built by the area preview and placed as a label by the left click
        /// that follows a right click.
        /// </summary>
        string AreaResult;

        /// <summary>
        /// Angle text built by the angle preview and placed by the left click that follows a right
        /// click.
        /// </summary>
        string AngleResult;

        /// <summary>
        /// Routes a click to the handler for the current mode. Text mode converts the click to
        /// drawing coordinates here, while the other handlers get the raw event or location. The
        /// picture box is invalidated after every click, so newly placed entities are drawn at
        /// once.
        /// </summary>
        public override void HandleMouseDown(MouseEventArgs e)
        {
            switch (this.AnnOper)
            {
                case AnnotationOperEnum.AddAlignAnnotation:
                    this.AddAlignAnnotion(e);
                    break;
                case AnnotationOperEnum.AddLinearAnnotation:
                    this.AddLinerAnnotion(e);
                    break;
                case AnnotationOperEnum.AddPolyAnnotation:
                    this.AddPolyAnnotion(e);
                    break;
                case AnnotationOperEnum.AddRadiusAnnotation:
                    this.AddRediusAnnotion(e.Location);
                    break;
                case AnnotationOperEnum.AddAreaAnnotation:
                    this.AddAreaAnnotion(e);
                    break;
                case AnnotationOperEnum.AddArcAnnotation:
                    this.AddArcAnnotation(e.Location);
                    break;
                case AnnotationOperEnum.AddAngleAnnotation:
                    this.AddAngleAnnotation(e);
                    break;
                case AnnotationOperEnum.AddTextAnnotation:
                    this.AddTextAnnotation(this.GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true));
                    break;
                default:
                    break;
            }
            this.Parent.ParPictureBox.Invalidate();
        }
        /// <summary>
        /// The base handler runs first. Only area and angle modes have move previews; every other
        /// mode ignores movement.
        /// </summary>
        public override void HandleMouseMove(MouseEventArgs e)
        {
            base.HandleMouseMove(e);

            switch (this.AnnOper)
            {
                case AnnotationOperEnum.None:
                case AnnotationOperEnum.AddAlignAnnotation:
                case AnnotationOperEnum.AddLinearAnnotation:
                case AnnotationOperEnum.AddPolyAnnotation:
                case AnnotationOperEnum.AddRadiusAnnotation:
                default:
                    break;
                case AnnotationOperEnum.AddAreaAnnotation:
                    this.AddAreaAnnotionMove(e);

                    break;
                case AnnotationOperEnum.AddAngleAnnotation:
                    this.AddAngleAnnotationMove(e);
                    break;
                case AnnotationOperEnum.AddArcAnnotation:
                    break;
                case AnnotationOperEnum.AddTextAnnotation:
                    break;
            }
        }

        /// <summary>
        /// Two-click length measurement. The first click stores pStrart. The second click stores
        /// pEnd and places an aligned dimension whose text is the straight distance, rounded to two
        /// places, so (0,0) to (3,4) reads 5.
        /// </summary>
        public void AddAlignAnnotion(MouseEventArgs e)
        {
            if (pStrart == DPoint.Empty)
            {
                pStrart = this.GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
            }
            else if (pEnd == DPoint.Empty)
            {
                pEnd = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
                try
                {
                    if (cadImage != null || pStrart != DPoint.Empty || pEnd != DPoint.Empty)
                    {
                        // scale is the larger of the full-drawing to visible-area ratios. For
                        // example, AbsHeight 1000 over a visible height of 100 gives 10, which
                        // makes the text height 30 and the offset 20.
                        double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
                        double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
                        double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;
                        // Euclidean distance rounded to two decimals. It replaces the measured
                        // text through TextOverride below.
                        lengthPoly = Math.Round(Math.Pow((Math.Pow((pStrart.X - pEnd.X), 2) + Math.Pow((pStrart.Y - pEnd.Y), 2)), 0.5), 2);

                        CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Aligned, pStrart, pEnd, 2 * scale, false);
                        SetMeasureDimensionStyle(vDimension, scale);
                        vDimension.TextOverride = lengthPoly.ToString();
                        PlaceEntity(vDimension, "");
                    }
                }
                finally
                {

                    // This runs in finally, so the operation ends and the points are cleared even
                    // if building or placing the dimension throws. The next click then starts a
                    // fresh measurement.
                    if (OperFinishedHandler != null)
                        OperFinishedHandler();
                    pStrart = pEnd = DPoint.Empty;

                }
            }
        }
        /// <summary>
        /// Measures between two lines. A click on a line selects it. Once the selection holds at
        /// least two lines, the first two are checked with GetIntersection, and a dimension is
        /// placed only when the result is Empty, that is, when the lines are parallel or both
        /// vertical. A click on anything other than a line removes that entity from the selection
        /// and ends the operation.
        /// </summary>
        public void AddLinerAnnotion(MouseEventArgs e)
        {
            CADEntity pEntAt = this.Parent.ParCadImage.SelectExt(e.X, e.Y, false, true);
            //先判断是否是线
            if (pEntAt is CADLine)
            {
                List<CADEntity> vList = this.Parent.ParCadImage.SelectedEntities.Where(o => o is CADLine).ToList();
                if (vList.Count() > 1)
                {
                    CADLine vLine = vList[0] as CADLine;
                    CADLine vLine2 = vList[1] as CADLine;
                    DPoint pPoint = GetIntersection(vLine.Point, vLine.Point1, vLine2.Point, vLine2.Point1);
                    if (pPoint == DPoint.Empty)
                    {
                        double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
                        double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
                        double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;
                        // The text is the distance between the start points (Point) of the two
                        // lines. Start points (0,0) and (0,5) give 5.
                        lengthPoly = Math.Round(Math.Pow((Math.Pow((vLine.Point.X - vLine2.Point.X), 2) + Math.Pow((vLine2.Point.Y - vLine.Point.Y), 2)), 0.5), 2);

                        // Rotated dimension from the first line's end point to the second line's
                        // start point, offset by 2*scale.
                        CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Rotated, vLine.Point1, vLine2.Point, 2 * scale, false);
                        SetMeasureDimensionStyle(vDimension, scale);
                        vDimension.TextOverride = lengthPoly.ToString();
                        PlaceEntity(vDimension, "");
                    }


                }
            }
            else
            {
                this.Parent.ParCadImage.SelectedEntities.Remove(pEntAt);
                if (OperFinishedHandler != null)
                    OperFinishedHandler();
            }



        }
        /// <summary>
        /// Left clicks build a path and keep a running total in lengthPoly. Each pair of
        /// consecutive points gets a segment dimension, and a right click places the total and ends
        /// the operation. Clicks at (0,0), (3,4) and (3,10) add 5 and then 6, so the right click
        /// shows 11.
        /// </summary>
        public void AddPolyAnnotion(MouseEventArgs e)
        {
            double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
            double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
            double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;

            vPolylineForArea.Closed = false;
            vPolylineForArea.LineWeight = 0.01 * CADConst.DXFLineWeights[CADConst.DXFLineWeights.Length - 1];
            if (e.Button == MouseButtons.Left)
            {
                // On the first click of a path only the point is stored and the total is reset.
                // Later clicks add the unrounded distance from the previous point.
                if (pSum == null || pSum == DPoint.Empty)
                {
                    pSum = GetRealPoint(e.Location.X, e.Location.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
                    lengthPoly = 0;

                }
                else
                {
                    DPoint p2 = GetRealPoint(e.Location.X, e.Location.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);

                    lengthPoly += Math.Pow((Math.Pow((pSum.X - p2.X), 2) + Math.Pow((pSum.Y - p2.Y), 2)), 0.5);

                    pSum = p2;
                }

                // The pStrart/pEnd pair walks along the path. After each segment is placed, its
                // end becomes the next start, so segments chain without gaps.
                if (pStrart == DPoint.Empty)
                {
                    pStrart = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
                }
                else if (pEnd == DPoint.Empty)
                {
                    pEnd = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
                    if (pStrart != DPoint.Empty && pEnd != DPoint.Empty)
                    {
                        CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Aligned, pStrart, pEnd, 2 * scale, false);
                        this.SetMeasureDimensionStyle(vDimension, scale);
                        // This runs after styling and overrides 3*scale, so segment dimensions
                        // show no text. Only the right-click label carries the number.
                        vDimension.TextHeight = 0;
                        this.PlaceEntity(vDimension, "");
                        pStrart = pEnd;
                        pEnd = DPoint.Empty;
                        return;
                    }
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                // The total is drawn as two zero-offset dimensions from the last point. With pSum
                // (100,50) they run to (80,70) and then to (60,70), and only the second one shows
                // the rounded total.
                DPoint p = new DPoint(pSum.X - 20, pSum.Y + 20, 0);
                CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Aligned, pSum, p, 0 * scale, false);
                this.SetMeasureDimensionStyle(vDimension, scale);
                vDimension.TextHeight = 0;
                this.PlaceEntity(vDimension, "");
                DPoint p2 = new DPoint(pSum.X - 40, pSum.Y + 20, 0);
                vDimension = new CADDimension(CADDimension.DimensionType.Aligned, p, p2, 0 * scale, false);
                this.SetMeasureDimensionStyle(vDimension, scale);
                vDimension.TextOverride = Math.Round(lengthPoly, 2).ToString();
                this.PlaceEntity(vDimension, "");
                // Clearing all three points lets the next left click start a new path with
                // lengthPoly reset.
                pSum = pStrart = pEnd = DPoint.Empty;

                if (OperFinishedHandler != null)
                    OperFinishedHandler();
            }
        }

        /// <summary>
        /// Preview dimensions shared by the area and angle modes. vDimension1 runs from the first
        /// vertex to the cursor, and vDimension2 from the last vertex to the cursor. Both are
        /// removed on right click.
        /// </summary>
        CADDimension vDimension1;
        CADDimension vDimension2;
        /// <summary>
        /// Set by a right click in area mode and cleared when the result label is placed. While it
        /// is set, the area move preview does nothing.
        /// </summary>
        bool MeasureAreaFinish;
        /// <summary>
        /// Area is measured in three phases. Left clicks add polygon vertices. A right click ends
        /// drawing and sets MeasureAreaFinish. The next left click places the stored perimeter and
        /// area text at the click point and clears the flag for a new measurement.
        /// </summary>
        public void AddAreaAnnotion(MouseEventArgs e)
        {
            // Every click, of either button, stores its drawing point in pStrart if it is empty. A
            // left click in the drawing phase consumes it as the next vertex.
            if (this.pStrart == DPoint.Empty)
            {
                pStrart = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
            }
            if (p == Point.Empty)
            {
                p = e.Location;
            }
            if (e.Button == MouseButtons.Left)
            {
                if (!MeasureAreaFinish)
                {
                    // Each left click appends the point to the closed, white, dotted outline and
                    // places the outline again so the new vertex shows.
                    vPolylineForArea.Closed = true;
                    vPolylineForArea.Color = Color.White;
                    vPolylineForArea.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

                    Add3DVertex(vPolylineForArea, pStrart);
                    // Undo mode is kept off while preview and outline entities are placed. In the
                    // label branch, only the final label is passed to AddToUndoList before undo
                    // mode is turned back on.
                    this.Parent.ParCadImage.UndoMode = false;
                    this.PlaceEntity(vPolylineForArea, "");
                    pStrart = DPoint.Empty;
                }
                else
                {
                    this.Parent.ParCadImage.UndoMode = false;
                    double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
                    double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
                    double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;
                    DPoint p = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
                    // A dimension whose two points and offset are all zero acts as a plain text
                    // label at the click point, carrying AreaResult.
                    CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Aligned, p, p, 0 * scale, false);
                    vDimension.TextOverride = AreaResult;
                    this.SetMeasureDimensionStyle(vDimension, scale);
                    this.PlaceEntity(vDimension, "");
                    this.Parent.ParCadImage.AddToUndoList(vDimension);
                    this.Parent.ParCadImage.UndoMode = true;
                    // Clearing the flag and pStrart lets the next left click start a new polygon.
                    MeasureAreaFinish = false;
                    pStrart = DPoint.Empty;
                    if (OperFinishedHandler != null)
                        this.OperFinishedHandler();
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                // Both previews are removed first, so no rubber-band text is left on screen after
                // drawing ends.
                if (vDimension1 != null)
                {
                    Parent.ParCadImage.RemoveEntity(vDimension1);
                    vDimension1 = null;
                }
                if (vDimension2 != null)
                {
                    Parent.ParCadImage.RemoveEntity(vDimension2);
                    vDimension2 = null;
                }
                // The working polygon is emptied and placed once more so the screen drops it. A
                // fresh one waits for the next measurement; MeasureAreaFinish stops the preview.
                if (vPolylineForArea != null)
                {
                    vPolylineForArea.Entities.Clear();
                    PlaceEntity(vPolylineForArea, "");
                    vPolylineForArea = new CADPolyLine();
                }
                Parent.ParPictureBox.Invalidate();

                MeasureAreaFinish = true;
            }

        }
        /// <summary>
        /// Rebuilds the area preview on every mouse move until the right click. vDimension1 shows
        /// the distance from the first vertex to the cursor. Once there are two or more vertices,
        /// vDimension2 shows the last-vertex-to-cursor distance plus the perimeter and area of the
        /// outline, and the same perimeter and area text is saved in AreaResult. For a 10×10 square
        /// the saved text reads perimeter 40, area 100.
        /// </summary>
        public void AddAreaAnnotionMove(MouseEventArgs e)
        {
            if (vPolylineForArea == null || MeasureAreaFinish)
            {
                return;
            }
            DPoint vMovePoint = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, false, false);
            double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
            double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
            double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;
            CADEntityCollection vEntities = vPolylineForArea.Entities;
            // Both previews are removed and set to null here, so the checks below always rebuild
            // them from the current cursor position.
            if (vDimension1 != null)
            {
                Parent.ParCadImage.RemoveEntity(vDimension1);
                vDimension1 = null;
            }
            if (vDimension2 != null)
            {
                Parent.ParCadImage.RemoveEntity(vDimension2);
                vDimension2 = null;
            }
            if (vEntities.Count > 0)
            {
                DPoint vFirstPoint = (vEntities[0] as CADVertex).Point;

                if (vDimension1 == null)
                {
                    vDimension1 = new CADDimension(CADDimension.DimensionType.Aligned, vFirstPoint, vMovePoint, 4 * scale, false);
                    lengthPoly = Math.Round(Math.Pow((Math.Pow((vFirstPoint.X - vMovePoint.X), 2) + Math.Pow((vFirstPoint.Y - vMovePoint.Y), 2)), 0.5), 2);
                    vDimension1.TextOverride = lengthPoly.ToString();
                    this.SetMeasureDimensionStyle(vDimension1, scale);
                    this.Parent.ParCadImage.UndoMode = false;
                    this.PlaceEntity(vDimension1, "");
                }
                if (vEntities.Count > 1)
                {
                    DPoint vlastPoint = (vEntities.Last() as CADVertex).Point;
                    if (vDimension2 == null)
                    {
                        vDimension2 = new CADDimension(CADDimension.DimensionType.Aligned, vlastPoint, vMovePoint, 4 * scale, false);
                        lengthPoly = Math.Round(Math.Pow((Math.Pow((vlastPoint.X - vMovePoint.X), 2) + Math.Pow((vlastPoint.Y - vMovePoint.Y), 2)), 0.5), 2);
                        vDimension2.TextOverride = lengthPoly.ToString() + LangEx.Get("Perimeter") + string.Format("{0},", Math.Round(CalculatePerimeter(vPolylineForArea.PolyPoints), 0)) + LangEx.Get("Area") + string.Format("{0}", Math.Round(CalculateArea(vPolylineForArea.PolyPoints), 0));
                        AreaResult = LangEx.Get("Perimeter") + string.Format("{0},", Math.Round(CalculatePerimeter(vPolylineForArea.PolyPoints), 0)) + LangEx.Get("Area") + string.Format("{0}", Math.Round(CalculateArea(vPolylineForArea.PolyPoints), 0));
                        this.SetMeasureDimensionStyle(vDimension2, scale);
                        this.Parent.ParCadImage.UndoMode = false;
                        this.PlaceEntity(vDimension2, "");
                    }
                }
            }

            // The cursor point is appended only for drawing. The outline is placed and the screen
            // repainted, and then the vertex is removed so the stored vertices hold only clicked
            // points.
            CADVertex vp3 = Add3DVertex(vPolylineForArea, vMovePoint);
            PlaceEntity(vPolylineForArea, "");
            this.Parent.ParPictureBox.Invalidate();
            vPolylineForArea.Entities.Remove(vp3);

        }

        /// <summary>
        /// Selects the entity at the click and takes the first selected object whose type is
        /// exactly CADCircle, so subclasses are skipped. It places a label with radius,
        /// circumference (2πr) and area (πr²), each rounded to two places; r = 5 gives 5, 31.42 and
        /// 78.54. The operation ends whether or not a circle was found.
        /// </summary>
        public void AddRediusAnnotion(Point pSelect)
        {
            this.Parent.ParCadImage.ClearSelection();
            if (this.Parent.ParCadImage.Select(pSelect.X, pSelect.Y))
            {
                CADCircle vCircle = this.Parent.ParCadImage.SelectedEntities.Where(o => o.GetType() == typeof(CADCircle)).FirstOrDefault() as CADCircle;
                if (vCircle != null)
                {
                    double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
                    double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
                    double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;
                    // Zero-length dimension anchored on the circle's first poly point, used as a
                    // label.
                    CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Rotated, vCircle.PolyPoints[0], vCircle.PolyPoints[0], 2 * scale, false);
                    SetMeasureDimensionStyle(vDimension, scale);
                    vDimension.TextOverride = LangEx.Get("Radius") + string.Format("{0}", Math.Round(vCircle.Radius, 2)) + LangEx.Get("Perimeter") + string.Format("{0}", Math.Round((vCircle.Radius * 2 * Math.PI), 2)) + LangEx.Get("Area") + string.Format("{0}", Math.Round(Math.PI * Math.Pow(vCircle.Radius, 2), 2));
                    PlaceEntity(vDimension, "");
                }
            }
            if (OperFinishedHandler != null)
                OperFinishedHandler();
        }
        /// <summary>
        /// Selects at the click and takes the first selected CADPolylineBase. A CADSpline gets one
        /// arc dimension per pair of consecutive fit points. A CADArc gets an arc-length label at
        /// its Point. Any other exact type places nothing. The operation ends in every case.
        /// </summary>
        public void AddArcAnnotation(Point pSelect)
        {
            this.Parent.ParCadImage.ClearSelection();
            if (this.Parent.ParCadImage.Select(pSelect.X, pSelect.Y))
            {
                double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
                double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
                double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;
                CADPolylineBase vPolylineBase = this.Parent.ParCadImage.SelectedEntities.Where(o => o is CADPolylineBase).FirstOrDefault() as CADPolylineBase;
                if (vPolylineBase == null)
                {
                    if (OperFinishedHandler != null)
                        OperFinishedHandler();
                    return;
                }
                if (vPolylineBase.GetType() == typeof(CADSpline))
                {
                    CADSpline vSpline = vPolylineBase as CADSpline;
                    // FitCount n gives n−1 arc dimensions, and none when there are fewer than two
                    // fit points.
                    for (int i = 0; i < vSpline.FitCount - 1; i++)
                    {
                        CADDimensionArc vArc = new CADDimensionArc();
                        vArc.LinDefPoint1 = vSpline.Fit[i];
                        vArc.LinDefPoint2 = vSpline.Fit[i + 1];
                        // Each arc dimension runs between two neighbouring fit points: DefPoint is
                        // set to the second and ArcDefPoint to the first.
                        vArc.DefPoint = vArc.LinDefPoint2;
                        vArc.ArcDefPoint = vArc.LinDefPoint1;
                        SetMeasureDimensionStyle(vArc, scale);
                        PlaceEntity(vArc, "");
                    }
                }
                else if (vPolylineBase.GetType() == typeof(CADArc))
                {
                    CADArc vArc1 = vPolylineBase as CADArc;
                    CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Rotated, vArc1.Point, vArc1.Point, 4 * scale, false);
                    SetMeasureDimensionStyle(vDimension, scale);
                    // Arc length is the counterclockwise span from start to end in degrees × π × r /
                    // 180. A span of 90 degrees with radius 10 gives 15.71, also from 315 to 45.
                    vDimension.TextOverride = LangEx.Get("ArcLength") + string.Format("{0}", Math.Round((vArc1.EndAngle - vArc1.StartAngle + 360) % 360 * Math.PI * vArc1.Radius / 180, 2));
                    PlaceEntity(vDimension, "");

                }
            }

            if (OperFinishedHandler != null)
                OperFinishedHandler();
        }
        /// <summary>
        /// Same role as MeasureAreaFinish: it is set by a right click in angle mode, blocks the
        /// move preview, and is cleared when the angle label is placed.
        /// </summary>
        bool MeasureAngleFinish;
        /// <summary>
        /// Angle in three phases, like area. Left clicks add up to three vertices, and further left
        /// clicks are ignored while Count is 3 or more. A right click clears the previews and the
        /// outline and sets MeasureAngleFinish. The next left click places AngleResult as a label
        /// and ends the operation. Unlike area mode, undo mode is not changed here.
        /// </summary>
        public void AddAngleAnnotation(MouseEventArgs e)
        {
            if (this.pStrart == DPoint.Empty)
            {
                pStrart = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
            }
            if (p == Point.Empty)
            {
                p = e.Location;
            }
            if (e.Button == MouseButtons.Left)
            {
                if (!MeasureAngleFinish)
                {
                    if (vPolylineForAngle.Count < 3)
                    {
                        vPolylineForAngle.Closed = false;
                        vPolylineForAngle.Color = Color.White;
                        vPolylineForAngle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

                        // The open, dotted outline is placed again after each vertex so the
                        // clicked arms stay visible.
                        Add3DVertex(vPolylineForAngle, pStrart);
                        PlaceEntity(vPolylineForAngle, "");
                        pStrart = DPoint.Empty;
                    }
                }
                else
                {
                    double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
                    double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
                    double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;
                    DPoint p = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, true);
                    // Zero-length, zero-offset dimension used as a text label for the stored
                    // angle.
                    CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Aligned, p, p, 0 * scale, false);
                    vDimension.TextOverride = AngleResult;
                    this.SetMeasureDimensionStyle(vDimension, scale);
                    this.PlaceEntity(vDimension, "");
                    MeasureAngleFinish = false;
                    pStrart = DPoint.Empty;
                    if (OperFinishedHandler != null)
                        this.OperFinishedHandler();
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                if (vDimension2 != null)
                {
                    Parent.ParCadImage.RemoveEntity(vDimension2);
                    vDimension2 = null;
                }
                if (vDimension1 != null)
                {
                    Parent.ParCadImage.RemoveEntity(vDimension1);
                    vDimension1 = null;
                }
                if (vPolylineForAngle != null)
                {
                    vPolylineForAngle.Entities.Clear();
                    PlaceEntity(vPolylineForAngle, "");
                    vPolylineForAngle = new CADPolyLine();
                }
                Parent.ParPictureBox.Invalidate();
                MeasureAngleFinish = true;
            }
        }
        /// <summary>
        /// Preview for angle mode. vDimension1 is rebuilt only while fewer than two vertices exist,
        /// and vDimension2 only while exactly two exist. After that both stay frozen, so
        /// AngleResult keeps the value from the last move before the third click.
        /// </summary>
        private void AddAngleAnnotationMove(MouseEventArgs e)
        {
            if (vPolylineForAngle == null || MeasureAngleFinish)
            {
                return;
            }
            DPoint vMovePoint = GetRealPoint(e.X, e.Y, this.Parent.ParImageRectF, this.Parent.ParCadImage, false, false);
            double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
            double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
            double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;
            CADEntityCollection vEntities = vPolylineForAngle.Entities;
            if (vDimension2 != null && vEntities.Count < 3)
            {
                Parent.ParCadImage.RemoveEntity(vDimension2);
                vDimension2 = null;
            }
            if (vDimension1 != null && vEntities.Count < 2)
            {
                Parent.ParCadImage.RemoveEntity(vDimension1);
                vDimension1 = null;
            }

            if (vEntities.Count > 0)
            {
                if (vDimension1 == null)
                {
                    DPoint vFirstPoint = (vEntities[0] as CADVertex).Point;
                    lengthPoly = Math.Round(Math.Pow((Math.Pow((vFirstPoint.X - vMovePoint.X), 2) + Math.Pow((vFirstPoint.Y - vMovePoint.Y), 2)), 0.5), 2);

                    vDimension1 = new CADDimension(CADDimension.DimensionType.Aligned, vFirstPoint, vMovePoint, 4 * scale, false);
                    this.SetMeasureDimensionStyle(vDimension1, scale);
                    vDimension1.TextOverride = lengthPoly.ToString();
                    this.PlaceEntity(vDimension1, "");
                }
                if (vEntities.Count > 1)
                {
                    if (vEntities.Count < 3)
                    {
                        DPoint vlastPoint = (vEntities.Last() as CADVertex).Point;
                        if (vDimension2 == null)
                        {
                            vDimension2 = new CADDimension(CADDimension.DimensionType.Aligned, vlastPoint, vMovePoint, 4 * scale, false);
                            double angle = 0;

                            if (vPolylineForAngle.Count >= 2)
                            {
                                // Vertex 1 is the apex, with vertex 0 and the cursor as the arm
                                // ends. For vertices (10,0), (0,0) and cursor (0,5), the dot
                                // product is 0, so the angle is 90.
                                angle = CalculateAngle(vPolylineForAngle.PolyPoints[1], vPolylineForAngle.PolyPoints[0], vMovePoint);
                            }
                            lengthPoly = Math.Round(Math.Pow((Math.Pow((vlastPoint.X - vMovePoint.X), 2) + Math.Pow((vlastPoint.Y - vMovePoint.Y), 2)), 0.5), 2);
                            vDimension2.TextOverride = lengthPoly.ToString() + LangEx.Get("Angle") + string.Format("{0}", Math.Round(angle, 2));
                            // The angle alone, without the segment length, is kept for the final
                            // label.
                            AngleResult = LangEx.Get("Angle") + string.Format("{0}", Math.Round(angle, 2));
                            this.SetMeasureDimensionStyle(vDimension2, scale);
                            this.PlaceEntity(vDimension2, "");
                        }
                    }
                }
            }
            // The cursor is appended only for drawing and then removed, so Count reflects clicked
            // vertices only.
            CADVertex vp3 = Add3DVertex(vPolylineForAngle, vMovePoint);
            PlaceEntity(vPolylineForAngle, "");
            this.Parent.ParPictureBox.Invalidate();
            vPolylineForAngle.Entities.Remove(vp3);

        }

        /// <summary>
        /// Places the current RichText as a label at the click point, using a zero-length,
        /// zero-offset dimension, and then ends the operation.
        /// </summary>
        private void AddTextAnnotation(DPoint textPoint)
        {
            double heightRatio = this.Parent.ParCadImage.AbsHeight / this.Parent.ParCadImage.visibleArea.Height;
            double widthRatio = this.Parent.ParCadImage.AbsWidth / this.Parent.ParCadImage.visibleArea.Width;
            double scale = (heightRatio > widthRatio) ? heightRatio : widthRatio;

            CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Rotated, textPoint, textPoint, 0, false);
            SetMeasureDimensionStyle(vDimension, scale);
            vDimension.TextOverride = richText;
            PlaceEntity(vDimension, "");

            if (OperFinishedHandler != null)
                OperFinishedHandler();
        }

        /// <summary>
        /// Text for text mode. It must be set through RichText before the click that places it.
        /// </summary>
        string richText;
        public string RichText
        {
            get
            {
                return richText;
            }
            set
            {
                if (richText != value)
                {
                    richText = value;
                }
            }
        }

        /// <summary>
        /// Shared look for every measurement entity: orange, text height 3*scale, zero arrow size
        /// and text above the line. Callers that want no visible text set TextHeight to 0 after
        /// calling this.
        /// </summary>
        private void SetMeasureDimensionStyle(CADDimension vDimension, double scale)
        {
            vDimension.Color = Color.Orange;
            vDimension.TextHeight = 3 * scale;
            vDimension.ArrowSize = 0;
            vDimension.DIMSD1 = false;
            vDimension.TextPosVert = DimTextPosVert.DimTextAbove;
            vDimension.DIMDEC = 0;
            vDimension.DIMTIH = false;
            vDimension.DIMTOH = false;
        }

        /// <summary>
        /// Loads the entity through the image's converter and then adds it to the converter section
        /// aSection.
        /// </summary>
        private void AddEntToSection(ConvSection aSection, CADEntity aEntity)
        {
            this.Parent.ParCadImage.Converter.Loads(aEntity);
            this.Parent.ParCadImage.Converter.GetSection(aSection).AddEntity(aEntity);
        }
        /// <summary>
        /// An empty name selects the image's first layout; any other name is looked up through the
        /// converter. It returns false without adding when no layout is found, and the callers here
        /// ignore the result. The entity is loaded through the converter before it is added to the
        /// layout.
        /// </summary>
        private bool PlaceEntity(CADEntity aEntity, string aLayoutName)
        {
            CADLayout vLayout;
            if (aLayoutName == "")
                vLayout = this.Parent.ParCadImage.Layouts[0];
            else
                vLayout = this.Parent.ParCadImage.Converter.LayoutByName(aLayoutName);
            if (vLayout == null)
                return false;

            this.Parent.ParCadImage.Converter.Loads(aEntity);
            vLayout.AddEntity(aEntity);
            return true;
        }

        /// <summary>
        /// 计算多义线的周长
        /// </summary>
        private double CalculatePerimeter(CADCollection<DPoint> PolyPoints)
        {
            // Works on a clone with the first point appended, so the closing edge back to the
            // start is counted. A 10×10 square gives 40.
            CADCollection<DPoint> vPolyPoints = PolyPoints.Clone() as CADCollection<DPoint>;
            vPolyPoints.Add(PolyPoints[0]);
            double vPerimeter = 0;
            int vPointCount = vPolyPoints.Count;
            for (int i = 0; i < vPointCount - 1; i++)
            {
                CAD2DPoint p1 = (CAD2DPoint)vPolyPoints[i];
                CAD2DPoint p2 = (CAD2DPoint)vPolyPoints[i + 1];
                vPerimeter += Math.Pow((Math.Pow((p1.X - p2.X), 2) + Math.Pow((p1.Y - p2.Y), 2)), 0.5);
            }
            return vPerimeter;
        }
        /// <summary>
        /// 计算多义线的面积
        /// </summary>
        private double CalculateArea(CADCollection<DPoint> PolyPoints)
        {
            // Shoelace formula on a clone closed back to its first point. The absolute value makes
            // the result the same for either vertex order; the square (0,0), (10,0), (10,10),
            // (0,10) gives |200−0|/2 = 100.
            CADCollection<DPoint> vPolyPoints = PolyPoints.Clone() as CADCollection<DPoint>;
            vPolyPoints.Add(PolyPoints[0]);
            double vXY_Result = 0;
            double vYX_Result = 0;
            int vPointCount = vPolyPoints.Count;
            for (int i = 0; i < vPointCount - 1; i++)
            {
                CAD2DPoint p1 = (CAD2DPoint)vPolyPoints[i];
                CAD2DPoint p2 = (CAD2DPoint)vPolyPoints[i + 1];
                vXY_Result += p1.X * p2.Y;
                vYX_Result += p1.Y * p2.X;
            }
            return Math.Abs(vXY_Result - vYX_Result) / 2;
        }


        /// <summary>
        /// 两个线段的交点
        /// </summary>
        public static DPoint GetIntersection(DPoint lineFirstStar, DPoint lineFirstEnd, DPoint lineSecondStar, DPoint lineSecondEnd)
        {
            double vIntersectionX = 0;
            double vIntersectionY = 0;

            double lineFirstKAndInterceptR = 0;
            double lineSecondKAndInterceptR = 0;

            int state = 0;
            if (lineFirstStar.X != lineFirstEnd.X)
            {
                lineFirstKAndInterceptR = (lineFirstEnd.Y - lineFirstStar.Y) / (lineFirstEnd.X - lineFirstStar.X);
                state |= 1;
            }
            if (lineSecondStar.X != lineSecondEnd.X)
            {
                lineSecondKAndInterceptR = (lineSecondEnd.Y - lineSecondStar.Y) / (lineSecondEnd.X - lineSecondStar.X);
                state |= 2;
            }

            switch (state)
            {
                case 0:
                    return DPoint.Empty;
                // Only the first line has a slope, so x is the vertical second line's X and y
                // comes from the first line's equation.
                case 1:
                    vIntersectionX = lineSecondStar.X;
                    vIntersectionY = (lineFirstStar.X - vIntersectionX) * (-lineFirstKAndInterceptR) + lineFirstStar.Y;
                    break;
                // Only the second line has a slope, so x is the vertical first line's X and y
                // comes from the second line's equation.
                case 2:
                    vIntersectionX = lineFirstStar.X;
                    vIntersectionY = (lineSecondStar.X - vIntersectionX) * (-lineSecondKAndInterceptR) + lineSecondStar.Y;
                    break;
                case 3:
                    if (lineFirstKAndInterceptR == lineSecondKAndInterceptR)
                        return DPoint.Empty;

                    // Solves k1(x−x1)+y1 = k2(x−x2)+y2. For (0,0)-(2,2) with k1 = 1 and
                    // (1,5)-(3,1) with k2 = −2, x = 7/3 and y = 7/3.
                    vIntersectionX = (lineFirstKAndInterceptR * lineFirstStar.X - lineSecondKAndInterceptR * lineSecondStar.X - lineFirstStar.Y + lineSecondStar.Y) / (lineFirstKAndInterceptR - lineSecondKAndInterceptR);
                    vIntersectionY = lineFirstKAndInterceptR * vIntersectionX - lineFirstKAndInterceptR * lineFirstStar.X + lineFirstStar.Y;
                    break;
                default:
                    return DPoint.Empty;
            }
            return new DPoint(vIntersectionX, vIntersectionY, 0);
        }

        /// <summary>
        /// 夹角算法
        /// </summary>
        public static double CalculateAngle(DPoint o, DPoint s, DPoint e)
        {
            double cosfi = 0;
            double fi = 0;
            double norm = 0;
            double dsx = s.X - o.X;
            double dsy = s.Y - o.Y;
            double dex = e.X - o.X;
            double dey = e.Y - o.Y;

            cosfi = dsx * dex + dsy * dey;
            norm = (dsx * dsx + dsy * dsy) * (dex * dex + dey * dey);
            if (norm == 0) return 90;
            cosfi /= Math.Sqrt(norm);
            if (cosfi >= 1.0) return 0;
            if (cosfi <= -1.0) return 180;

            fi = Math.Acos(cosfi);
            if ((180 * fi) / Math.PI < 180)
            {
                return (180 * fi) / Math.PI ;
            }
            return 360 - (180 * fi) / Math.PI ;
        }
        /// <summary>
        /// Appends a new vertex at p and returns it, so preview code can remove that exact vertex
        /// after drawing.
        /// </summary>
        private CADVertex Add3DVertex(CADPolyLine aPoly, DPoint p)
        {
            CADVertex result = new CADVertex();
            result.Point = p;
            aPoly.AddEntity(result);
            return result;
        }
    }
}
