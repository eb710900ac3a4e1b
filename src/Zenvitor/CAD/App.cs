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

        /// <summary>
        /// Read once from the executing assembly, the first time App is used.
        /// </summary>
        public static readonly string Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public const int ProductID = (int)CommProduct.enumProductID.CADViewer;
    }
}
