using System;
using System.Drawing;
using System.Drawing.Imaging;
using Zenvitor.CAD;

namespace Quarotec.CAD
{
    /// <summary>
    /// Scales sizes designed at 96 DPI to the screen's DPI.
    /// </summary>
    internal static class DpiHelper
    {
        private static readonly float dpiX = 96, dpiY = 96;

        static DpiHelper()
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    dpiX = g.DpiX;
                    dpiY = g.DpiY;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// True when the screen's DPI is not 96.
        /// </summary>
        public static bool Scaled
        {
            get { return dpiX != 96 || dpiY != 96; }
        }

        public static Size GetScaledSize(int width, int height)
        {
            return new Size(GetScaledValue(width, ScaleXY.X), GetScaledValue(height, ScaleXY.Y));
        }

        public static int GetScaledValue(int value, ScaleXY axis)
        {
            return (int)Math.Round(value * (axis == ScaleXY.X ? dpiX : dpiY) / 96f);
        }
    }

    /// <summary>
    /// The fonts the controls paint their captions with; sizes in pixels.
    /// </summary>
    internal static class Fonts
    {
        public static readonly Font Font12 = new Font(FontFamily.GenericSansSerif, 12f, GraphicsUnit.Pixel);
        public static readonly Font Font12Bold = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static readonly Font Font16 = new Font(FontFamily.GenericSansSerif, 16f, GraphicsUnit.Pixel);
    }

    /// <summary>
    /// The grey-out look of disabled controls.
    /// </summary>
    internal static class DisableMask
    {
        public static readonly ImageAttributes DisabledImgAttr = CreateDisabledImgAttr();

        public static readonly Brush DisabledMaskBrush = new SolidBrush(Color.FromArgb(128, 40, 40, 40));

        private static ImageAttributes CreateDisabledImgAttr()
        {
            // Greyscale at half opacity.
            ColorMatrix matrix = new ColorMatrix(new float[][]
            {
                new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
                new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
                new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
                new float[] { 0, 0, 0, 0.5f, 0 },
                new float[] { 0, 0, 0, 0, 1 },
            });
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix);
            return attributes;
        }
    }
}
