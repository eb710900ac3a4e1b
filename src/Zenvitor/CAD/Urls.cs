namespace Zenvitor.CAD
{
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
