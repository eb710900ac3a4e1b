using System;
using System.Drawing;
using Zenvitor.CAD;

namespace Quarotec.CAD
{
    /// <summary>
    /// Scales sizes designed at 96 DPI to the screen's DPI.
    /// </summary>
    internal static class DpiHelper
    {
        /// <summary>
        /// These stay 96 when the screen cannot be read, so every scaled value comes back
        /// unchanged.
        /// </summary>
        private static readonly float dpiX = 96, dpiY = 96;

        static DpiHelper()
        {
            // Any failure reading the screen DPI keeps the 96 defaults.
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
            // At 144 DPI, 32 becomes 32 * 144 / 96 = 48. Math.Round sends halves to the even
            // integer.
            return (int)Math.Round(value * (axis == ScaleXY.X ? dpiX : dpiY) / 96f);
        }
    }
}
