namespace Zenvitor.CAD
{
    /// <summary>
    /// File dialog filters and file sizes for MainForm.
    /// </summary>
    public static class FileHelper
    {
        public static string GetCADFileFilter()
        {
            return "AutoCAD (*.dwg;*.dxf)|*.dwg;*.dxf";
        }

        /// <summary>
        /// The extensions ImageHelper writes a format for, DXF first.
        /// </summary>
        public static string SaveCADFileFilter()
        {
            return "AutoCAD 2000 DXF(*.dxf)|*.dxf"
                + "|Adobe PDF(*.pdf)|*.pdf"
                + "|HPGL(*.plt;*.hpgl;*.hpgl2;*.hgl;*.hg;*.hpg;*.plo;*.hp;*.hp1;*.hp2;*.hp3;*.hpp;*.gl;*.gl2;*.prn;*.spl;*.ttl;*.pcl)|*.plt;*.hpgl;*.hpgl2;*.hgl;*.hg;*.hpg;*.plo;*.hp;*.hp1;*.hp2;*.hp3;*.hpp;*.gl;*.gl2;*.prn;*.spl;*.ttl;*.pcl"
                + "|PNG(*.png)|*.png|JPEG(*.jpg)|*.jpg|GIF(*.gif)|*.gif|TIFF(*.tiff)|*.tiff";
        }

        /// <summary>
        /// The size in MB; 0 for a file that does not exist.
        /// </summary>
        public static float GetFileSize(string path)
        {
            return Quarotec.CAD.MainForm.GetFileSize(path);
        }
    }
}
