using System.Drawing;
using System.Drawing.Imaging;

namespace Quarotec.CAD
{
    /// <summary>
    /// The grey-out look of disabled controls.
    /// </summary>
    internal static class DisableMask
    {
        public static readonly ImageAttributes DisabledImgAttr = CreateDisabledImgAttr();

        /// <summary>
        /// Alpha 128 of 255 lets about half of what lies under it show through.
        /// </summary>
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
            // Rows are the input channels: each of R, G and B becomes 0.3R + 0.59G + 0.11B, so
            // pure red turns to grey 0.3. Alpha is multiplied by 0.5.
            attributes.SetColorMatrix(matrix);
            return attributes;
        }
    }
}
