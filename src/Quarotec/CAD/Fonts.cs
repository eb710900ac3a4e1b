using System.Drawing;

namespace Quarotec.CAD
{
    /// <summary>
    /// The fonts the controls paint their captions with; sizes in pixels.
    /// </summary>
    internal static class Fonts
    {
        public static readonly Font Font12 = new Font(FontFamily.GenericSansSerif, 12f, GraphicsUnit.Pixel);
        public static readonly Font Font12Bold = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static readonly Font Font16 = new Font(FontFamily.GenericSansSerif, 16f, GraphicsUnit.Pixel);
    }
}
