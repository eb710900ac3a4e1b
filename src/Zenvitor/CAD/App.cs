using System.Reflection;
using Zenvitor.CommUtilities;

[assembly: log4net.Config.XmlConfigurator(Watch = false)]

namespace Zenvitor.CAD
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public static class App
    {
        public const string Name = "CAD Viewer";

        public const string CommonName = "CADViewer";

        public static readonly string Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public const int ProductID = (int)CommProduct.enumProductID.CADViewer;
    }

    /// <summary>
    /// The product's web addresses; example addresses, as no real one is known.
    /// </summary>
    public static class Urls
    {
        public const string HomePage = "https://www.example.com/cad-viewer";
        public const string Forum = "https://www.example.com/cad-viewer/forum";
        public const string Support = "https://www.example.com/cad-viewer/support";
        public const string Purchase = "https://www.example.com/cad-viewer/buy";
    }
}
