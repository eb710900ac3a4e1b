/*
 * Base class for interactive elements drawn over a CAD image. Subclasses override Draw and the
 * mouse handlers, which do nothing here, and IsValid, which is false here. Elements share the
 * image, the control size, a parent and drag flags. GetRealPoint converts a screen pixel into
 * drawing coordinates and can snap the result to the grid.
 */
using System.Drawing;
using System.Windows.Forms;
using CADImport;
using Zenvitor.CAD;

namespace Quarotec.CAD.Drawing
{
    class Element
    {
        public delegate void OperFinished();
        /// <summary>
        /// Starts as an empty delegate so it can be invoked without a null check when nothing has
        /// subscribed.
        /// </summary>
        public OperFinished OperFinishedHandler = delegate() { };

        /// <summary>
        /// Indicates if the drawing is effectively changed or canceled
        /// </summary>
        public bool DrawingEnded {
            get;
            // The protected setter means only the element or its subclasses can decide when
            // drawing has ended.
            protected set;
        }
        public bool mouseDownMoving {
            get;
            set;
        }
        public bool mouseDownResizing {
            get;
            set;
        }
        public IElementParent Parent { get; set; }

        /// <summary>
        /// True while a drag pans the drawing rather than editing it.
        /// </summary>
        public bool IsMoveCADImage { get; set; }

        public CADImport.CADImage cadImage { get; set; }
        public System.Drawing.Size cadCtrlSize { get; set; }
        public virtual bool IsValid {
            // Returns false here; subclasses override it to report a usable result.
            get { return false; }
        }

        public virtual void Draw(Graphics graphics, Size targetSize, bool exporting)
        {
        }

        public virtual void HandleMouseDown(MouseEventArgs e)
        {
        }

        public virtual void HandleMouseMove(MouseEventArgs e)
        {
        }

        public virtual void HandleMouseUp(MouseEventArgs e)
        {
        }

        public virtual void HandleMouseDoubleClick(MouseEventArgs e)
        {
        }

        /// <summary>
        /// 將在畫面上看到的點轉成圖形資訊的實際距離
        /// </summary>
        /// <param name="imageRectangleF">呈現圖片的矩形</param>
        public DPoint GetRealPoint(int x, int y, RectangleF imageRectangleF, CADImage cadImage, bool useGrid)
        {
            // A five-argument call binds to this overload rather than the one with defaults, so
            // rounding is on. GetRealPoint(x, y, rect, img, true) therefore rounds and snaps,
            // while a four-argument call goes to the other overload with neither grid nor
            // rounding.
            return GetRealPoint(x, y, imageRectangleF, cadImage, useGrid, true);
        }

        public DPoint GetRealPoint(int x, int y, RectangleF imageRectangleF, CADImage cadImage, bool useGrid = false, bool rounding = false)
        {
            // The point is converted first, and grid correction then adjusts the converted value
            // in place through ref.
            DPoint ret = CADConst.GetRealPoint(x, y, cadImage, imageRectangleF, rounding);
            if (useGrid)
            {
                cadImage.CorrectByGrid(ref ret);
            }

            return ret;
        }
    }
}
