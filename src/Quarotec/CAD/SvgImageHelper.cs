/*
 * Renders SVG icons embedded as assembly resources into Images and caches them by name. GetImage
 * loads the resource into an XmlDocument, parses it with the Svg library, draws it at the size
 * returned by DpiHelper.GetScaledSize and stores the result.
 */
using Svg;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Xml;

namespace Quarotec.CAD
{
    internal static class SvgImageHelper
    {
        /// <summary>
        /// Keyed by name only, so a later request for the same name returns the image drawn at the
        /// first size asked for.
        /// </summary>
        private static Dictionary<string, Image> svgImages = new Dictionary<string, Image>();

        private const string spaceName = "Zenvitor.CAD.Resources.";

        public static Image GetImage(string fileName, int width, int height)
        {
            return GetImage(fileName, new Size(width, height));
        }

        public static Image GetImage(string fileName, Size svgSize)
        {
            Image img;
            if (svgImages.ContainsKey(fileName))
            {
                svgImages.TryGetValue(fileName, out img);
            }
            else
            {
                Size size = DpiHelper.GetScaledSize(svgSize.Width, svgSize.Height);

                // The resource name is the fixed prefix plus the name plus ".svg". For example,
                // "open" becomes "Zenvitor.CAD.Resources.open.svg".
                var fullName = spaceName + fileName + ".svg";

                var xmlDoc = new XmlDocument();
                // With no resolver set, external references in the SVG are not fetched while the
                // document loads.
                xmlDoc.XmlResolver = null;

                using( var svgStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fullName))
                {
                    if (svgStream == null)
                    {
                        // A missing resource returns null and is not cached, so the lookup runs
                        // again on the next call.
                        return null;
                    }

                    xmlDoc.Load(svgStream);
                }

                var svgDoc = SvgDocument.Open(xmlDoc);

                img = svgDoc.Draw(size.Width, size.Height);

                svgImages.Add(fileName, img);

            }

            return img;
        }

    }
}
