/*
 * Static helpers for the view that shows a CADImage: they apply the image's draw settings, fit and
 * center it in the picture box, clamp virtual size and scroll position, and apply zoom. Callers
 * keep the view state (left and top offsets, current and previous scale) and pass it in by value
 * or by ref, so these methods hold no state of their own.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using CADImport;
using CADImport.FaceModule;
using CADImport.RasterImage;

namespace Zenvitor.CAD
{
    /// <summary>
    /// предаставляет методы для различных операций с CADImage
    /// </summary>
    static class CadImageOper
    {        
        /// <summary>
        /// Zooms about previousPosition, so the image point under it stays in place. Each offset's
        /// distance from that point is scaled by new/old scale. Example: left 100, point 300, scale
        /// 1 to 2 gives 300 - 200 * 2 = -100. PreviousImageScale must be nonzero and is updated for
        /// the next call.
        /// </summary>
        public static void ShiftCAD(ref float LeftImagePosition, ref float TopImagePosition,
            PointF previousPosition, float ImageScale, ref float PreviousImageScale)
        {
            LeftImagePosition = previousPosition.X - (previousPosition.X -
                               LeftImagePosition) * ImageScale / PreviousImageScale;
            TopImagePosition = previousPosition.Y - (previousPosition.Y -
                               TopImagePosition) * ImageScale / PreviousImageScale;

             PreviousImageScale = ImageScale;
        }

        public static void SetCadImageProperty(CADImage cadImage, CADPictureBox cadPictureBox)
        {
            if (cadImage == null) { return; }

            //choose the selection mode
            cadImage.SelectionMode = SelectionEntityMode.OneEntity;

            //set graphics output mode
            cadImage.GraphicsOutMode = DrawGraphicsMode.VisualBitmap32bpp;
            // GraphicsOutMode is set first so that ChangeDrawMode applies the 32-bit bitmap mode
            // to the picture box.
            cadImage.ChangeDrawMode(cadImage.GraphicsOutMode, cadPictureBox);

            //the only mode
            cadImage.IsWithoutMargins = true;

            //Background Color
            cadImage.BackgroundColor = System.Drawing.Color.Black;

            //black&White imag
            cadImage.DefaultColor = Color.White;
        }

        public static PointF DoResize(CADImage cadImage, 
            Control cadPictureBox, 
            float LeftImagePosition, 
            float TopImagePosition,
            ref SizeF visibleArea)
        {
            if (cadImage == null) 
            {
                return new PointF();
            }

            // The width/height ratios of the drawing and of the control decide which side of
            // visibleArea gets shrunk.
            float imDimensions = (float)(cadImage.AbsWidth / cadImage.AbsHeight);
            float rectDimensions = (float)cadPictureBox.ClientRectangle.Width / cadPictureBox.ClientRectangle.Height;

            // Raster images start from their own absolute size, other drawings from the control's
            // size.
            if (cadImage is CADRasterImage)
                visibleArea =
                new SizeF((float)cadImage.AbsWidth, (float)cadImage.AbsHeight);
            else
                visibleArea = cadPictureBox.Size;

            // Example: a control of 800x400 (ratio 2) and a square drawing (ratio 1) give 400x400,
            // centered at (200, 0). Equal ratios keep the control size. A raster larger than the
            // control gives negative offsets.
            if (rectDimensions > imDimensions)
                visibleArea.Width = visibleArea.Height * imDimensions;
            else if (rectDimensions < imDimensions)
                visibleArea.Height = visibleArea.Width / imDimensions;
            else 
                visibleArea = cadPictureBox.Size;

            //set images to empty position
            LeftImagePosition = (cadPictureBox.ClientRectangle.Width - visibleArea.Width) / 2;
            TopImagePosition = (cadPictureBox.ClientRectangle.Height - visibleArea.Height) / 2;

            return new PointF(LeftImagePosition, TopImagePosition);
        }

        public static void SetSizePictureBox(Size sz, CADPictureBox cadPictureBox, bool IsImgRectEqualsCadPicSize)
        {
            // Clamping happens only when the flag is set. sz is a copy, so the caller's size is
            // unchanged. Example: 1200x300 into an 800x600 box becomes 800x300.
            if ((sz.Width > cadPictureBox.Width || sz.Height > cadPictureBox.Height) & IsImgRectEqualsCadPicSize)
            {
                if (sz.Width > cadPictureBox.Width) { sz.Width = cadPictureBox.Width; }

                if (sz.Height > cadPictureBox.Height) { sz.Height = cadPictureBox.Height; }
            }

            cadPictureBox.SetVirtualSizeNoInvalidate(sz);
        }

        public static void SetPictureBoxPosition(PointF value, CADPictureBox cadPictureBox)
        {
            int tX;

            // A positive image offset means the image starts inside the control, so scrolling
            // stays at 0. A negative offset becomes the scroll distance, truncated to whole pixels
            // and capped at the virtual size; for example, -150.7 gives 150.
            if (value.X > 0) { tX = 0; }
            else { tX = (int)Math.Abs(value.X); }

            if (tX > cadPictureBox.VirtualSize.Width) { tX = cadPictureBox.VirtualSize.Width; }

            int tY;
            if (value.Y > 0) { tY = 0; }
            else { tY = (int)Math.Abs(value.Y); }

            if (tY > cadPictureBox.VirtualSize.Height) { tY = cadPictureBox.VirtualSize.Height; }

            cadPictureBox.SetPositionNoInvalidate(new Point(tX, tY));
        }

        public static float Zoom(float i, float ImageScale)
        {
            ImageScale *= i;

            // Only a lower bound is kept, with no upper limit: 0.01 times 0.25 gives 0.0025, which
            // is raised to 0.005.
            if (ImageScale < 0.005f) { ImageScale = 0.005f; }

            return ImageScale;
        }
    }
}
