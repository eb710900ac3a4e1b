/*
 * Turns clicks and mouse moves on the CAD view into measurement annotations: aligned and linear
 * distances, path length, polygon area, circle radius, arc length, three-point angle and free
 * text. HandleMouseDown sends each click to one tool method chosen by AnnOper and then repaints;
 * HandleMouseMove calls the base handler and then updates live previews, but only for the area and
 * angle tools. Multi-click tools keep their progress in shared fields: pStrart, pEnd, pSum, the
 * two preview polylines, vDimension1/2 and the stored result strings. Changing AnnOper does not
 * reset those fields. Placed results are orange CADDimension or CADDimensionArc entities styled by
 * SetMeasureDimensionStyle and added through PlaceEntity, and a finished tool calls
 * OperFinishedHandler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CADImport;
using Zenvitor.CAD;
using Zenvitor;
using System.Drawing.Drawing2D;

namespace Zenvitor.CAD
{
    class AddAnnotationOper : Element
    {
        /// <summary>
        /// Outline of the area tool's polygon, holding only the vertices the user clicked. A right
        /// click empties it and replaces it with a new instance.
        /// </summary>
        CADPolyLine vPolylineForArea = new CADPolyLine();
        /// <summary>
        /// Running total for the path tool, reset to 0 on the path's first click. The area and
        /// angle move handlers also overwrite it with the length of the live segment.
        /// </summary>
        double lengthPoly;
        /// <summary>
        /// DPoint.Empty means "not set". pStrart and pEnd are the pending pair of a two-click tool,
        /// or the next vertex for the area and angle tools. pSum is the last clicked point of the
        /// path tool.
        /// </summary>
        DPoint pStrart, pEnd, pSum;
        Point p;
        /// <summary>
        /// Result text built by the move handlers while the cursor moves. The left click that
        /// follows a right click places the last value built.
        /// </summary>
        string AreaResult, AngleResult;

        /// <summary>
        /// These flags become true on a right click; the left click that then places the stored
        /// result text clears them, so the next click starts a new measurement.
        /// </summary>
        bool MeasureAreaFinish = false;
        bool MeasureAngleFinish = false;

        /// <summary>
        /// Live preview dimensions, shared by the area and angle tools. The move handlers remove
        /// and rebuild them, and a right click removes both.
        /// </summary>
        CADDimension vDimension2;
        CADDimension vDimension1;
        /// <summary>
        /// Dotted polyline for the angle tool, holding up to three clicked vertices; the second one
        /// is used as the angle's vertex.
        /// </summary>
        CADPolyLine vPolylineForAngle = new CADPolyLine();
        CADPoint vPoint = new CADPoint();

        Zenvitor.CAD.Enums.AnnotationOperEnum annOper = Enums.AnnotationOperEnum.None;
        /// <summary>
        /// 注释状态
        /// </summary>
        public Enums.AnnotationOperEnum AnnOper
        {
            get
            {
                return annOper;
            }
            set
            {
                if (annOper != value)
                {
                    annOper = value;
                }
            }
        }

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
        /// Each click is routed by AnnOper. The text tool gets the click already converted to
        /// drawing coordinates, while the radius and arc tools get the raw screen location because
        /// they pick an entity at that position.
        /// </summary>
        public override void HandleMouseDown(MouseEventArgs e)
        {
            IsMoveCADImage = false;
            switch (AnnOper)
            {
                case Enums.AnnotationOperEnum.AddAlignAnnotation:
                    AddAlignAnnotion(e);
                    break;
                case Enums.AnnotationOperEnum.AddLinearAnnotation:
                    AddLinerAnnotion(e);
                    break;
                case Enums.AnnotationOperEnum.AddPolyAnnotation:
                    AddPolyAnnotion(e);
                    break;
                case Enums.AnnotationOperEnum.AddRadiusAnnotation:
                    AddRediusAnnotion(e.Location);
                    break;
                case Enums.AnnotationOperEnum.AddAreaAnnotation:
                    AddAreaAnnotion(e);
                    break;
                case Enums.AnnotationOperEnum.AddArcAnnotation:
                    AddArcAnnotation(e.Location);
                    break;
                case Enums.AnnotationOperEnum.AddAngleAnnotation:
                    AddAngleAnnotation(e);
                    break;
                case Enums.AnnotationOperEnum.AddTextAnnotation:
                    AddTextAnnotation(GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true));
                    break;
                default:
                    break;
            }
            // The repaint request is made after every click, including when AnnOper is None.
            Parent.ParPictureBox.Invalidate();
        }
        /// <summary>
        /// The base handler runs first; only the area and angle tools draw anything while the mouse
        /// moves.
        /// </summary>
        public override void HandleMouseMove(MouseEventArgs e)
        {
            base.HandleMouseMove(e);
            switch (AnnOper)
            {
                case Enums.AnnotationOperEnum.AddAreaAnnotation:
                    AddAreaAnnotionMove(e);
                    break;
                case Enums.AnnotationOperEnum.AddAngleAnnotation:
                    AddAngleAnnotationMove(e);
                    break;
                default:
                    break;
            }
        }
        #region 添加注释
        /// <summary>
        /// Takes two clicks. The first stores the start point and returns. The second builds the
        /// dimension and, through finally, clears both points, so a third click starts a new pair.
        /// </summary>
        private void AddAlignAnnotion(MouseEventArgs e)
        {
            if (pStrart == DPoint.Empty)
            {
             
                    pStrart = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
                    return;
            }
            if (pEnd == DPoint.Empty)
            {
              
                    pEnd = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
                    try
                    {
                        if (cadImage != null || pStrart != DPoint.Empty || pEnd != DPoint.Empty)
                        {
                                // scale is the larger of the two ratios between the drawing's full
                                // size and the visible area. For example, AbsWidth 1000 over width
                                // 250 gives 4 and AbsHeight 800 over height 400 gives 2, so scale
                                // is 4. Offsets and text heights are multiplied by it.
                                double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
                                double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
                                double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;


                                // The dimension line sits 2 × scale from the measured points.
                                CADDimension dt = new CADDimension(CADDimension.DimensionType.Aligned, pStrart, pEnd, 2 * scale);
                                SetMeasureDimensionStyle(dt, scale);
                                PlaceEntity(dt, "");

                        }
                    }
                    finally
                    {
                        // Because this is in finally, it runs even when building or placing
                        // throws: the operation ends and the stored points are cleared.
                        if (OperFinishedHandler != null)
                            OperFinishedHandler();
                        pEnd = pStrart = DPoint.Empty;
                    }
             
            }
        }

        /// <summary>
        /// Works the same way as the aligned tool, but creates a Rotated dimension type instead of
        /// an Aligned one.
        /// </summary>
        private void AddLinerAnnotion(MouseEventArgs e)
        {
            if (pStrart == DPoint.Empty)
            {
              
                    pStrart = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
                    return;
               
            }
            if (pEnd == DPoint.Empty)
            {
              
                    pEnd = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
                    try
                    {
                        if (cadImage != null || pStrart != DPoint.Empty || pEnd != DPoint.Empty)
                        {
                                double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
                                double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
                                double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;


                                CADDimension dt = new CADDimension(CADDimension.DimensionType.Rotated, pStrart, pEnd, 2 * scale);
                                SetMeasureDimensionStyle(dt, scale);
                                PlaceEntity(dt, "");

                        }
                    }
                    finally
                    {
                        if (OperFinishedHandler != null)
                            OperFinishedHandler();
                        pEnd = pStrart = DPoint.Empty;
                    }
                
            }
        }

        private void AddPolyAnnotion(MouseEventArgs e)
        {
            double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
            double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
            double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;



            vPolylineForArea.Closed = false;

            vPolylineForArea.LineWeight = 0.01*CADConst.DXFLineWeights[CADConst.DXFLineWeights.Length - 1];

            // A left click adds a vertex to the path; a right click ends the path and places the
            // total.
            if (e.Button == MouseButtons.Left)
            {
                // The first left click of a path stores the point and resets the total to 0. Later
                // clicks add the distance from the previous click.
                if (pSum == DPoint.Empty)
                {
                    pSum = GetRealPoint(e.Location.X, e.Location.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
                    lengthPoly = 0;
                }
                else
                {
                    DPoint pt = GetRealPoint(e.Location.X, e.Location.Y, Parent.ParImageRectF, Parent.ParCadImage, true);

                    // Euclidean distance from the previous click. For example, clicks at (0,0),
                    // (3,4) and (3,10) give 5 + 6 = 11.
                    lengthPoly += Math.Pow((Math.Pow(pSum.X - pt.X, 2) + Math.Pow(pSum.Y - pt.Y, 2)), 0.5);

                    pSum = pt;
                }
                // On the first click pStrart is still empty, so it takes the same point as pSum
                // and the method returns.
                if (pStrart == DPoint.Empty)
                {

                    pStrart = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);

                    return;
                }

                if (pEnd == DPoint.Empty)
                {

                    pEnd = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);


                    if (pStrart != DPoint.Empty && pEnd != DPoint.Empty)
                    {
                        // Each segment gets its own aligned dimension. TextHeight is set to 0
                        // after the style is applied, because the style sets it to 3 × scale;
                        // swapping the order would show a number on every segment.
                        CADDimension dt = new CADDimension(CADDimension.DimensionType.Aligned, pStrart, pEnd, 2 * scale);
                        SetMeasureDimensionStyle(dt, scale);
                        dt.TextHeight = 0;
                        PlaceEntity(dt, "");

                        // The end of this segment becomes the start of the next, so every later
                        // click draws one more segment.
                        pStrart = pEnd;
                        pEnd = DPoint.Empty;
                    }
                }



            }
            else if (e.Button == MouseButtons.Right)
            {
                // Two short segments are placed at fixed offsets of 20 and 40 drawing units from
                // the last point. These offsets are not multiplied by scale. The first segment has
                // no text; the second carries the total.
                DPoint dptAdd = new DPoint(pSum.X - 20, pSum.Y + 20, 0);
                CADDimension dtAdd = new CADDimension(CADDimension.DimensionType.Aligned, pSum, dptAdd, 0 * scale);
                SetMeasureDimensionStyle(dtAdd, scale);
                dtAdd.TextHeight = 0;
                PlaceEntity(dtAdd, "");
                
                DPoint dpt =new DPoint(pSum.X-40,pSum.Y+20, 0);
                CADDimension dt = new CADDimension(CADDimension.DimensionType.Aligned, dptAdd, dpt, 0 * scale);
                SetMeasureDimensionStyle(dt, scale);
                // The total is rounded to two decimals; the first click of the next path
                // starts lengthPoly again from 0.
                dt.TextOverride = Math.Round(lengthPoly, 2).ToString();
                PlaceEntity(dt, "");
                // Clearing all three points makes the next left click start a new path.
                pSum = pStrart = pEnd = DPoint.Empty;
                if (OperFinishedHandler != null)
                    OperFinishedHandler();
            }
        }

        /// <summary>
        /// Area tool. Left clicks add vertices to a closed dotted outline. A right click removes
        /// the previews and freezes AreaResult. The next left click places AreaResult as text at
        /// the click point and ends the operation.
        /// </summary>
        private void AddAreaAnnotion(MouseEventArgs e)
        {
            // pStrart is taken on any button when it is empty, but only the left-click branch adds
            // it as a vertex.
            if (pStrart == DPoint.Empty)
            {
                pStrart = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
            }
            if (p == Point.Empty)
            {
                p = e.Location;
            }


            if (e.Button == MouseButtons.Left)
            {
                if (!MeasureAreaFinish)
                {
                    // Closed makes the outline draw the closing edge back to the first vertex.
                    vPolylineForArea.Closed = true;
                    vPolylineForArea.Color = Color.White;
                    vPolylineForArea.DashStyle = DashStyle.Dot;
                    Add3DVertex(vPolylineForArea, pStrart);
                    // The outline is placed with UndoMode off. Only the final text dimension is
                    // added to the undo list, after which UndoMode is turned back on.
                    Parent.ParCadImage.UndoMode = false;
                    PlaceEntity(vPolylineForArea, "");
               
                    pStrart = DPoint.Empty;
                }
                else
                {
                    Parent.ParCadImage.UndoMode = false;
                    double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
                    double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
                    double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;

                    DPoint dptAdd = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
                    // Start and end are the same point, so the dimension only carries the text at
                    // the click position.
                    CADDimension dtAdd = new CADDimension(CADDimension.DimensionType.Aligned, dptAdd, dptAdd, 0 * scale);
                    dtAdd.TextOverride = AreaResult;
                    SetMeasureDimensionStyle(dtAdd, scale);
                    PlaceEntity(dtAdd, "");
                    Parent.ParCadImage.AddToUndoList(dtAdd);
                    Parent.ParCadImage.UndoMode = true;
                    MeasureAreaFinish = false;
                    pStrart = DPoint.Empty;
                    if (OperFinishedHandler != null)
                        OperFinishedHandler();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right click removes both live preview dimensions and empties the polygon, then
                // takes a fresh one for the next measurement; MeasureAreaFinish stops the move
                // handler from drawing more preview.
                if(vDimension1!=null)
                {
                    Parent.ParCadImage.RemoveEntity(vDimension1);
                    vDimension1 = null;
                }
                if (vDimension2 != null)
                {
                    Parent.ParCadImage.RemoveEntity(vDimension2);
                    vDimension2 = null;
                }

                // Clears the vertices and places the emptied polyline. A new instance then
                // replaces it, so later clicks do not add to the finished outline.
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
        /// Preview for the area tool. It does nothing after a right click, until the confirming
        /// left click resets MeasureAreaFinish.
        /// </summary>
        private void AddAreaAnnotionMove(MouseEventArgs e)
        {
            if (vPolylineForArea == null || MeasureAreaFinish)
                return;

            DPoint pt = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, false, false);

            double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
            double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
            double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;

            CADEntityCollection coll = vPolylineForArea.Entities;
            // The previous preview dimensions are removed first, so only the current pair exists
            // at any time.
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
            if (coll.Count > 0)
            {
                // The first vertex to the cursor is the edge that would close the polygon if the
                // cursor were clicked.
                DPoint ptFirst = (coll[0] as CADVertex).Point;

                if (vDimension1 == null)
                {
                    vDimension1 = new CADDimension(CADDimension.DimensionType.Aligned, ptFirst, pt, 4 * scale);
                    // Rounded to two decimals. For example, a first vertex at (0,0) with the
                    // cursor at (3,4) shows 5.
                    lengthPoly = Math.Round(Math.Pow((Math.Pow(ptFirst.X - pt.X, 2) + Math.Pow(ptFirst.Y - pt.Y, 2)), 0.5), 2);
                    vDimension1.TextOverride = lengthPoly.ToString();
                    SetMeasureDimensionStyle(vDimension1, scale);
                    Parent.ParCadImage.UndoMode = false;
                    PlaceEntity(vDimension1, "");
                }
                if (coll.Count > 1)
                {
                    // The last vertex to the cursor is the edge currently being drawn.
                    DPoint ptLast = (coll.Last()as CADVertex).Point;
                    if (vDimension2 == null)
                    {
                        vDimension2 = new CADDimension(CADDimension.DimensionType.Aligned, ptLast, pt, 4 * scale);
                        lengthPoly = Math.Round(Math.Pow((Math.Pow(ptLast.X - pt.X, 2) + Math.Pow(ptLast.Y - pt.Y, 2)), 0.5), 2);
                        // The text shows the segment length, then the perimeter and area from
                        // PolyPoints rounded to whole units. For a 10 × 10 square this is 40 and
                        // 100.
                        vDimension2.TextOverride = lengthPoly.ToString() + LangEx.Get("Perimeter") + string.Format("{0},", Math.Round(CalculatePerimeter(vPolylineForArea.PolyPoints), 0)) + LangEx.Get("Area") + string.Format("{0}", Math.Round(CalculateArea(vPolylineForArea.PolyPoints), 0));
                        // Same figures without the segment length. The value from the last move
                        // before the right click is the one that gets placed.
                        AreaResult = LangEx.Get("Perimeter") + string.Format("{0},", Math.Round(CalculatePerimeter(vPolylineForArea.PolyPoints), 0)) + LangEx.Get("Area") + string.Format("{0}", Math.Round(CalculateArea(vPolylineForArea.PolyPoints), 0));
                        SetMeasureDimensionStyle(vDimension2, scale);
                        Parent.ParCadImage.UndoMode = false;
                        PlaceEntity(vDimension2, "");
                    }
                }
            }

            // The cursor is added as a temporary vertex and the polyline is placed, so the outline
            // follows the mouse. The vertex is then removed again, so only clicked vertices
            // remain.
            CADVertex cd = Add3DVertex(vPolylineForArea, pt);
            PlaceEntity(vPolylineForArea, "");

            Parent.ParPictureBox.Invalidate();
            vPolylineForArea.Entities.Remove(cd);
        }

        /// <summary>
        /// Selects at the screen position and uses the first selected entity whose type is exactly
        /// CADCircle, so subclasses are skipped.
        /// </summary>
        private void AddRediusAnnotion(Point pSelect)
        {
            Parent.ParCadImage.ClearSelection();
            if (Parent.ParCadImage.Select(pSelect.X, pSelect.Y))
            {
                CADCircle cc = Parent.ParCadImage.SelectedEntities.Where(o => o.GetType() == typeof(CADCircle)).FirstOrDefault() as CADCircle;
                if (cc != null)
                {
                    double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
                    double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
                    double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;
                    // A zero-length dimension at the circle's first PolyPoint, used only to carry
                    // the text.
                    CADDimension dt = new CADDimension(CADDimension.DimensionType.Rotated, cc.PolyPoints[0], cc.PolyPoints[0], 2 * scale);
                    SetMeasureDimensionStyle(dt, scale);
                    // Shows the radius, the circumference 2πr and the area πr², each rounded to
                    // two decimals. For example, radius 10 gives 10, 62.83 and 314.16.
                    dt.TextOverride = LangEx.Get("Radius") + string.Format("{0}", Math.Round(cc.Radius, 2)) + LangEx.Get("Perimeter") + string.Format("{0}", Math.Round(cc.Radius * 2 * Math.PI, 2)) + LangEx.Get("Area") + string.Format("{0}", Math.Round(Math.PI * Math.Pow(cc.Radius, 2), 2));
                    PlaceEntity(dt, "");
                }
            }
            // Reached whether or not a circle was found, so one click always ends the radius tool.
            if (OperFinishedHandler != null)
                OperFinishedHandler();
        }

        /// <summary>
        /// Arc tool: splines get an arc dimension per pair of fit points; a CADArc gets its length
        /// as its counterclockwise sweep from start to end in degrees × π × r / 180. Example: 90°
        /// on radius 10 gives 15.71, and so does a start of 315° with an end of 45°.
        /// </summary>
        private void AddArcAnnotation(Point pSelect)
        {
            Parent.ParCadImage.ClearSelection();
            if (Parent.ParCadImage.Select(pSelect.X, pSelect.Y))
            {
                double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
                double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
                double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;


                // The is check accepts any CADPolylineBase subtype. The exact-type checks below
                // then handle only CADSpline and CADArc; any other type places nothing, but the
                // operation still ends.
                CADPolylineBase ca = Parent.ParCadImage.SelectedEntities.Where(o => o is CADPolylineBase).FirstOrDefault() as CADPolylineBase;
                if (ca == null)
                {
                    if (OperFinishedHandler != null)
                        OperFinishedHandler();

                    return;
                }

                if (ca.GetType() == typeof(CADSpline))
                {
                    CADSpline sp = ca as CADSpline;
                    // Consecutive fit points are paired, so n fit points give n − 1 arc
                    // dimensions; with fewer than two fit points nothing is placed.
                    for (int i = 0; i < sp.FitCount-1; i++)
                    {
                        CADDimensionArc da = new CADDimensionArc();
                        da.LinDefPoint1 = sp.Fit[i];
                        da.LinDefPoint2 = sp.Fit[i + 1];
                        // Each arc dimension uses the pair's second fit point as DefPoint and the
                        // first as ArcDefPoint.
                        da.DefPoint = da.LinDefPoint2;
                        da.ArcDefPoint = da.LinDefPoint1;
                        SetMeasureDimensionStyle(da, scale);
                        PlaceEntity(da, "");
                    }

                }
                else if (ca.GetType() == typeof(CADArc))
                {
                    CADArc ad = ca as CADArc;
                    CADDimension vDimension = new CADDimension(CADDimension.DimensionType.Rotated, ad.Point, ad.Point, 4 * scale);
                    SetMeasureDimensionStyle(vDimension, scale);
                    vDimension.TextOverride = LangEx.Get("ArcLength") + string.Format("{0}", Math.Round((ad.EndAngle - ad.StartAngle + 360) % 360 * Math.PI * ad.Radius / 180, 2));
                    PlaceEntity(vDimension, "");
                }
                
            }
            if (OperFinishedHandler != null)
                OperFinishedHandler();
        }

        /// <summary>
        /// Angle tool. Up to three left clicks build a dotted polyline. A right click removes the
        /// previews and freezes AngleResult. The next left click places AngleResult as text and
        /// ends the operation.
        /// </summary>
        private void AddAngleAnnotation(MouseEventArgs e)
        {
            if (pStrart == DPoint.Empty)
            {
                pStrart = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
            }

            if (p == Point.Empty)
            {
                p = e.Location;
            }

            if (e.Button == MouseButtons.Left)
            {
                if (!MeasureAngleFinish)
                {
                    // Once Count reaches 3, further left clicks before the right click add
                    // nothing.
                    if (vPolylineForAngle.Count < 3)
                    {
                        vPolylineForAngle.Closed = false;
                        vPolylineForAngle.Color = Color.White;
                        vPolylineForAngle.DashStyle = DashStyle.Dot;
                        Add3DVertex(vPolylineForAngle, pStrart);
                        PlaceEntity(vPolylineForAngle, "");
                        pStrart = DPoint.Empty;
                    }
                }
                else
                {
                    double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
                    double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
                    double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;

                    DPoint dptAdd = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, true);
                    CADDimension dtAdd = new CADDimension(CADDimension.DimensionType.Aligned, dptAdd, dptAdd, 0 * scale);
                    dtAdd.TextOverride = AngleResult;
                    SetMeasureDimensionStyle(dtAdd, scale);
                    PlaceEntity(dtAdd, "");
                    MeasureAngleFinish = false;
                    pStrart = DPoint.Empty;

                    if (OperFinishedHandler != null)
                        OperFinishedHandler();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Same clean-up as the area tool: previews are removed, the polyline is emptied
                // and placed, then replaced, and MeasureAngleFinish stops the preview.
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
        /// 获取两线段的交点(两线段不平行,如果平行,则失效)
        /// </summary>
        /// <param name="lineFirstStar">第一个线段的起始点</param>
        /// <param name="lineFirstEnd">第一个线段的结束点</param>
        /// <param name="lineSecondStar">第二个线段的起始点</param>
        /// <param name="lineSecondEnd">第二个线段的结束点</param>
        /// <returns>返回交点坐标</returns>
        static DPoint GetIntersection(DPoint lineFirstStar, DPoint lineFirstEnd, DPoint lineSecondStar, DPoint lineSecondEnd)
        {
            double lineFirstKAndB = 0;         // 第一条线的斜率与偏移量
            double lineSecondKAndB = 0;        // 第二条线的斜率与偏移量
            int state = 0;
            // Bit 1 of state is set when the first segment's X values differ, so its slope k =
            // Δy/Δx can be computed; bit 2 does the same for the second segment. Equal X values
            // mean a vertical segment and leave the bit unset.
            if (lineFirstStar.X != lineFirstEnd.X)                    // 两点不垂直
            {
                lineFirstKAndB = (lineFirstEnd.Y - lineFirstStar.Y)/(lineFirstEnd.X - lineFirstStar.X);        // 计算k
                state |= 1;
            }
            if (lineSecondStar.X != lineSecondEnd.X)            // 后两个点不垂直
            {
                lineSecondKAndB = (lineSecondEnd.Y - lineSecondStar.Y) / (lineSecondEnd.X - lineSecondStar.X);     // 计算k
                state |= 2;
            }
            switch (state)
            {
                // Both segments are vertical, so no single crossing point is returned.
                case 0: //L1与L2都平行x轴
                    {
                        return DPoint.Empty;   // nobusiness
                    }
                case 1://L1存在而L2平行x轴
                    {
                        double y1 = lineSecondStar.X;
                        double x = (lineFirstStar.X - y1) * (-lineFirstKAndB) + lineFirstStar.Y;
                        return new DPoint(y1, x, 0);
                    }
                case 2://L1平行x轴而L2存在
                    {
                        double y1 = lineFirstStar.X;
                        double x = (lineSecondStar.X - y1) * (-lineSecondKAndB) + lineSecondStar.Y;
                        return new DPoint(y1, x, 0);
                    }
                case 3://L1,L2都存在
                    {
                        // Equal slopes mean parallel or identical lines, and Empty is returned.
                        if (lineFirstKAndB == lineSecondKAndB)//两直线不相交
                        {
                            return DPoint.Empty;
                        }
                        // Solves k1(x − x1) + y1 = k2(x − x2) + y2. For example, y = x through
                        // (0,0)–(1,1) and y = −x + 2 through (0,2)–(1,1) give k1 = 1 and k2 = −1,
                        // so x = 2/2 = 1 and y = 1.
                        double realx = (lineFirstKAndB * lineFirstStar.X - lineSecondKAndB * lineSecondStar.X - lineFirstStar.Y + lineSecondStar.Y) / (lineFirstKAndB - lineSecondKAndB);
                        double realy = lineFirstKAndB * realx - lineFirstKAndB * lineFirstStar.X + lineFirstStar.Y;
                        return new DPoint(realx, realy, 0);
                    }
            }
            return DPoint.Empty;
        }

        /// <summary>
        /// 计算三个点决定的角度,以第一个点为顶点,计算另外两个点与它的角度值
        /// </summary>
        /// <param name="o">顶点</param>
        /// <param name="s">第一个点</param>
        /// <param name="e">第二个点</param>
        /// <returns>返回两角度的夹角</returns>
        private static double CalculateAngle(DPoint o, DPoint s, DPoint e)
        {
            // o-中心点坐标
            // s-开始点坐标
            // e-结束点坐标
            double cosfi = 0, fi = 0, norm = 0;
            double dsx = s.X - o.X;
            double dsy = s.Y - o.Y;
            double dex = e.X - o.X;
            double dey = e.Y - o.Y;

            // cosfi starts as the dot product of the two arms. norm is the product of their
            // squared lengths, so its square root is the product of the lengths.
            cosfi = dsx * dex + dsy * dey;
            norm = (dsx * dsx + dsy * dsy) * (dex * dex + dey * dey);
            // If either point coincides with the vertex, there is no arm, and 90 is returned.
            if (norm == 0)
            {
                return 90;
            }
            cosfi /= Math.Sqrt(norm);
            // Values at or beyond ±1 are returned directly, so Acos never gets a value outside its
            // domain.
            if (cosfi >= 1.0) return 0;
            if (cosfi <= -1.0) return 180;
            // Acos gives radians in [0, π], which are converted to degrees. For example, o (0,0),
            // s (10,0) and e (0,5) give a dot product of 0 and 90 degrees.
            fi = Math.Acos(cosfi);

            if (180 * fi / Math.PI < 180)
            {
                return 180 * fi / Math.PI;
            }
            return 360 - 180 * fi / Math.PI;
        }

        /// <summary>
        /// Preview for the angle tool. Unlike the area preview, its dimensions stop being rebuilt
        /// once enough vertices exist.
        /// </summary>
        private void AddAngleAnnotationMove(MouseEventArgs e)
        {
            if (vPolylineForAngle == null || MeasureAngleFinish)
                return;

            DPoint pt = GetRealPoint(e.X, e.Y, Parent.ParImageRectF, Parent.ParCadImage, false, false);

            double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
            double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
            double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;

            CADEntityCollection coll = vPolylineForAngle.Entities;
            // With fewer than two vertices, vDimension1 follows the cursor from the first vertex.
            // After the second click it stays as it was at that moment. vDimension2 follows from
            // the last vertex while there are fewer than three vertices, and after that both are
            // left in place.
            if (vDimension2 != null && coll.Count < 3)
            {
                Parent.ParCadImage.RemoveEntity(vDimension2);
                vDimension2 = null;
            }
            if (vDimension1 != null && coll.Count < 2)
            {
                Parent.ParCadImage.RemoveEntity(vDimension1);
                vDimension1 = null;
            }
            if (coll.Count > 0)
            {
                if (vDimension1 == null)
                {
                    DPoint ptFirst = (coll[0] as CADVertex).Point;
                    lengthPoly = Math.Round(Math.Pow((Math.Pow(ptFirst.X - pt.X, 2) + Math.Pow(ptFirst.Y - pt.Y, 2)), 0.5), 2);
                    vDimension1 = new CADDimension(CADDimension.DimensionType.Aligned, ptFirst, pt, 4 * scale);
                    SetMeasureDimensionStyle(vDimension1, scale);
                    vDimension1.TextOverride = lengthPoly.ToString();
                    PlaceEntity(vDimension1, "");
                }

                // Only with exactly two vertices is the second arm previewed and the angle
                // computed.
                if (coll.Count > 1 && coll.Count < 3)
                {
                    DPoint ptLast = (coll.Last() as CADVertex).Point;
                    if (vDimension2 == null)
                    {
                        vDimension2 = new CADDimension(CADDimension.DimensionType.Aligned, ptLast, pt, 4 * scale);
                        double angle = 0;
                        if(vPolylineForAngle.Count>=2)
                            angle = CalculateAngle(vPolylineForAngle.PolyPoints[1], vPolylineForAngle.PolyPoints[0], pt);
                        lengthPoly = Math.Round(Math.Pow((Math.Pow(ptLast.X - pt.X, 2) + Math.Pow(ptLast.Y - pt.Y, 2)), 0.5), 2);
                        vDimension2.TextOverride = lengthPoly.ToString() + LangEx.Get("Angle") + string.Format("{0}", Math.Round(angle, 2));
                        // Stored without the segment length; the value from the last move before
                        // the right click is the one that gets placed.
                        AngleResult = LangEx.Get("Angle") + string.Format("{0}", Math.Round(angle, 2));
                        SetMeasureDimensionStyle(vDimension2, scale);
                        PlaceEntity(vDimension2, "");
                    }
                }
            }

            // Temporary cursor vertex, as in the area preview: it is placed with the polyline and
            // then removed.
            CADVertex cd = Add3DVertex(vPolylineForAngle, pt);
            PlaceEntity(vPolylineForAngle, "");

            Parent.ParPictureBox.Invalidate();
            vPolylineForAngle.Entities.Remove(cd);
        }

        private void AddTextAnnotation(DPoint textPoint)
        {
            double HeightRatio = Parent.ParCadImage.AbsHeight / Parent.ParCadImage.visibleArea.Height;
            double WidthRatio = Parent.ParCadImage.AbsWidth / Parent.ParCadImage.visibleArea.Width;
            double scale = HeightRatio > WidthRatio ? HeightRatio : WidthRatio;

            // A zero-length dimension at the click point; RichText becomes its text.
            CADDimension dtAdd = new CADDimension(CADDimension.DimensionType.Rotated, textPoint, textPoint, 0 * scale);
            SetMeasureDimensionStyle(dtAdd, scale);
            dtAdd.TextOverride = richText;
            PlaceEntity(dtAdd, "");
            if (OperFinishedHandler != null)
                OperFinishedHandler();
        }

        /// <summary>
        /// Shared look for every measurement: orange, text height 3 × scale, no arrows and text
        /// above the line. For example, scale 4 gives a text height of 12.
        /// </summary>
        private void SetMeasureDimensionStyle(CADDimension vDimension,double scale)
        {
            vDimension.Color = Color.Orange;
            vDimension.TextHeight = 3 * scale;
            vDimension.ArrowSize = 0 * scale;
            // These DIM settings are standard DXF dimension variables: the first dimension line is
            // not suppressed, measured values show 0 decimals, and the text is not forced
            // horizontal. Overridden texts carry their own rounding.
            vDimension.DIMSD1 = false;
            vDimension.TextPosVert = DimTextPosVert.Above;
            vDimension.DIMDEC = 0;
            vDimension.DIMTIH = false;
            vDimension.DIMTOH = false;
        }

        #endregion

        #region 计算
        /// <summary>
        /// 计算周长
        /// </summary>
        private double CalculatePerimeter(CADCollection<DPoint> PolyPoints)
        {
            // The closing point is appended to a clone, so the polyline's own PolyPoints stay
            // unchanged. PolyPoints[0] is read, so the collection needs at least one point.
            CADCollection<DPoint> PolyPointsAdd = PolyPoints.Clone() as CADCollection<DPoint>;
            PolyPointsAdd.Add(PolyPoints[0]);
            double lPerimeter = 0;
            int Pointcount = PolyPointsAdd.Count;

            // Sums the length of each edge, including the closing one. For example, the square
            // (0,0), (10,0), (10,10), (0,10) gives 40.
            for (int i = 0; i < Pointcount - 1; i++)
            {
                CAD2DPoint t2dp = (CAD2DPoint)PolyPointsAdd[i];

                CAD2DPoint t2dp2 = (CAD2DPoint)PolyPointsAdd[i + 1];
                lPerimeter += Math.Pow((Math.Pow(t2dp.X - t2dp2.X, 2) + Math.Pow(t2dp.Y - t2dp2.Y, 2)), 0.5);
            }
            return lPerimeter;
        }

        /// <summary>
        /// 计算面积
        /// </summary>
        private double CalculateArea(CADCollection<DPoint> PolyPoints)
        {
            // Shoelace formula over a closed copy of the points.
            CADCollection<DPoint> PolyPointsAdd = PolyPoints.Clone() as CADCollection<DPoint>;
            PolyPointsAdd.Add(PolyPoints[0]);
            double sumXY = 0;
            double sumYX = 0;
            int Pointcount = PolyPointsAdd.Count;

            for (int i = 0; i < Pointcount - 1; i++)
            {
                CAD2DPoint t2dp = (CAD2DPoint)PolyPointsAdd[i];

                CAD2DPoint t2dp2 = (CAD2DPoint)PolyPointsAdd[i + 1];
                sumXY += t2dp.X * t2dp2.Y;
                sumYX += t2dp.Y * t2dp2.X;
            }
            // For the same square, sumXY = 200 and sumYX = 0, so the area is |200 − 0| / 2 = 100.
            // The absolute value makes the result independent of vertex order.
            return Math.Abs(sumXY - sumYX) / 2;
        }
        #endregion

        #region 测量操作
        /// <summary>
        /// Returns the new vertex so the preview handlers can remove their temporary cursor vertex
        /// afterwards.
        /// </summary>
        private CADVertex Add3DVertex(CADPolyLine aPoly, DPoint p)
        {
            CADVertex vertex = new CADVertex();
            vertex.Point = p;
            aPoly.AddEntity(vertex);
            return vertex;
        }

        /// <summary>
        /// Not called anywhere.
        /// </summary>
        private void AddEntToSection(CADImport.FaceModule.ConvSection aSection, CADEntity aEntity)
        {
            Parent.ParCadImage.Converter.Loads(aEntity);
            Parent.ParCadImage.Converter.GetSection(aSection).AddEntity(aEntity);
        }

        /// <summary>
        /// An empty name selects the first layout; any other name is looked up through the
        /// converter. Returns false, without loading the entity, when no layout is found.
        /// </summary>
        private bool PlaceEntity(CADEntity aEntity, string aLayoutName)
        {
            CADLayout layout;
            if (aLayoutName == "")
            {
                layout = Parent.ParCadImage.Layouts[0];
            }
            else
            {
                layout = Parent.ParCadImage.Converter.LayoutByName(aLayoutName);
            }
            if (layout == null) return false;
            // Each call passes the entity to the converter's Loads before adding it to the layout.
            // This includes repeated calls with the same preview polyline after its vertices
            // change.
            Parent.ParCadImage.Converter.Loads(aEntity);
            layout.AddEntity(aEntity);
            return true;
        } 
        #endregion
    }
   
}
