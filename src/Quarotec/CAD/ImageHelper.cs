/*
 * Loads images from disk and writes a CAD drawing out in the format chosen by the target file's
 * extension. TrySaveImageFile maps the extension to a CADImport.FileFormat through GetImageFormat.
 * SaveFile then sends that format to the DXF writer, to one of the HPGL, PDF or CGM exporters, or
 * to SaveImageAsFormat for raster and metafile output. SaveImageAsFormat asks the user for an
 * output size unless a clip rectangle is enabled. It also changes the drawing's painter settings
 * for the duration of the export and restores them afterwards. The other public methods stand
 * alone: reading a file into an Image, building the open-dialog filter, and direct DXF or PDF
 * export.
 */
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Quarotec.CAD
{
    internal static class ImageHelper
    {
        /// <summary>
        /// Shared logger, written to only by TrySaveImageFile when a save throws.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(ImageHelper));

        /// <summary>
        /// Returns null when the file does not exist or when opening or decoding it throws; neither
        /// case is logged or shown to the user.
        /// </summary>
        public static System.Drawing.Image ReadFromFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The image reads its stream for as long as it lives, so it gets a copy in
                    // memory that stays open after the file is closed.
                    MemoryStream ms = new MemoryStream();
                    fs.CopyTo(ms);
                    System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
                    fs.Close();

                    return img;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Cache for GetImageFileFilter, filled on the first call and reused on later calls.
        /// </summary>
        private static string imageFileFilter;

        /// <summary>
        /// The filter holds only the DWG and DXF patterns, so once it is built the same string
        /// comes back on every call.
        /// </summary>
        public static string GetImageFileFilter()
        {
            if (string.IsNullOrEmpty(imageFileFilter))
            {
                StringBuilder filter = new StringBuilder();
                filter.Append("|*.dwg;*.dxf");

                imageFileFilter = filter.ToString();
            }
            return imageFileFilter;
        }

        /// <summary>
        /// Returns false without writing when the drawing is null or the path is null or empty. Any
        /// exception from the save is logged with the path, reported through a localized message
        /// box, and turned into false. This includes the NotSupportedException that SaveFile throws
        /// for .dwg. True only means that SaveFile returned without throwing.
        /// </summary>
        public static bool TrySaveImageFile(CADImport.CADImage cadImage, string filePath,
            CADImport.FaceModule.ClipRect clipRectangle, float LeftImagePosition, float TopImagePosition, System.Drawing.RectangleF ImageRectangleF)
        {
            try
            {
                if (cadImage != null && !string.IsNullOrEmpty(filePath))
                {
                    // The format comes from the extension alone. For example, "C:\out\plan.PNG"
                    // gives ".PNG", which GetImageFormat lowercases to ".png" and maps to PNG, so
                    // SaveImageAsFormat writes it.
                    SaveFile(GetImageFormat(Path.GetExtension(filePath)), filePath, cadImage, clipRectangle, LeftImagePosition, TopImagePosition, ImageRectangleF);
                    return true;
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error in loading image file, {0}, {1}", filePath, ex.Message);
                MessageBox.Show(Zenvitor.CAD.LangEx.Get("SaveFailing"));
            }

            return false;
        }

        /// <summary>
        /// Unlike TrySaveImageFile, this catches nothing, so errors from the DXF writer reach the
        /// caller. A null drawing, an empty path or a raster drawing is skipped without any signal.
        /// </summary>
        public static void SaveAsDxfFile(CADImport.CADImage cadImage, string filePath)
        {
            if (cadImage != null && !string.IsNullOrEmpty(filePath))
            {
                SaveAsDXF(filePath, cadImage);
            }
        }

        /// <summary>
        /// Writes the drawing as PDF; failures reach the caller.
        /// </summary>
        public static void CADConvertToPDF(CADImport.CADImage cadImage, string pdfPath)
        {
            // The using block disposes the exporter once the file is written, and also when
            // SaveToFile throws.
            using (CADImport.Export.CADToPDF pdfExport = new CADImport.Export.CADToPDF(cadImage))
            {
                pdfExport.SaveToFile(pdfPath);
            }
        }

        /// <summary>
        /// Matching ignores case and surrounding spaces. Any unlisted extension falls through to
        /// DXF, including the empty string Path.GetExtension returns for a name without one, so
        /// "drawing" is saved as DXF.
        /// </summary>
        private static CADImport.FileFormat GetImageFormat(string fileExt)
        {
            fileExt = fileExt.Trim().ToLower();
            switch (fileExt)
            {
                case ".dwg":
                    return CADImport.FileFormat.DWG;
                case ".dxf":
                    return CADImport.FileFormat.DXF;
                case ".jpg":
                    return CADImport.FileFormat.JPEG;
                case ".gif":
                    return CADImport.FileFormat.GIF;
                case ".tiff":
                    return CADImport.FileFormat.TIFF;
                case ".plt":
                    return CADImport.FileFormat.PlotPltFile;
                case ".hgl":
                    return CADImport.FileFormat.PlotHglFile;
                case ".hg":
                    return CADImport.FileFormat.PlotHgFile;
                case ".hpg":
                    return CADImport.FileFormat.PlotHpgFile;
                case ".plo":
                    return CADImport.FileFormat.PlotPloFile;
                case ".hp":
                    return CADImport.FileFormat.PlotHpFile;
                case ".hp1":
                    return CADImport.FileFormat.PlotHp1File;
                case ".hp2":
                    return CADImport.FileFormat.PlotHp2File;
                case ".hp3":
                    return CADImport.FileFormat.PlotHp3File;
                case ".hpgl":
                    return CADImport.FileFormat.HPGL;
                case ".hpgl2":
                    return CADImport.FileFormat.HPGL2;
                case ".hpp":
                    return CADImport.FileFormat.PlotHppFile;
                case ".gl":
                    return CADImport.FileFormat.PlotGlFile;
                case ".gl2":
                    return CADImport.FileFormat.PlotGl2File;
                case ".prn":
                    return CADImport.FileFormat.PlotPrnFile;
                case ".spl":
                    return CADImport.FileFormat.PlotSplFile;
                case ".ttl":
                    return CADImport.FileFormat.PlotTtlFile;
                case ".pcl":
                    return CADImport.FileFormat.PlotPclFile;
                case ".pdf":
                    return CADImport.FileFormat.Pdf;
                case ".png":
                    return CADImport.FileFormat.PNG;
                default:
                    return CADImport.FileFormat.DXF;
            }
        }

        /// <summary>
        /// Formats fall into four groups. DWG is refused with an exception, and DXF and the vector
        /// exporters write the file directly. The raster and metafile formats go through
        /// SaveImageAsFormat, the only branch that uses the clip and position arguments. Any
        /// remaining value returns without writing.
        /// </summary>
        private static void SaveFile(CADImport.FileFormat fileFormat, string fileName, CADImport.CADImage cadImage,
            CADImport.FaceModule.ClipRect clipRectangle, float LeftImagePosition, float TopImagePosition, System.Drawing.RectangleF ImageRectangleF)
        {
            switch (fileFormat)
            {
                case CADImport.FileFormat.DWG:
                    // TrySaveImageFile catches this and shows its save-failure message, so a .dwg
                    // path never produces a file.
                    throw new NotSupportedException("DWG files cannot be written.");
                case CADImport.FileFormat.DXF:
                    SaveAsDXF(fileName, cadImage);
                    return;
                case CADImport.FileFormat.PlotPltFile:
                case CADImport.FileFormat.PlotHglFile:
                case CADImport.FileFormat.PlotHgFile:
                case CADImport.FileFormat.PlotHpgFile:
                case CADImport.FileFormat.PlotPloFile:
                case CADImport.FileFormat.PlotHpFile:
                case CADImport.FileFormat.PlotHp1File:
                case CADImport.FileFormat.PlotHp2File:
                case CADImport.FileFormat.PlotHp3File:
                case CADImport.FileFormat.HPGL:
                case CADImport.FileFormat.HPGL2:
                case CADImport.FileFormat.PlotHppFile:
                case CADImport.FileFormat.PlotGlFile:
                case CADImport.FileFormat.PlotGl2File:
                case CADImport.FileFormat.PlotPrnFile:
                case CADImport.FileFormat.PlotSplFile:
                case CADImport.FileFormat.PlotTtlFile:
                // All of these plot extensions share one HPGL exporter, which receives the file
                // name unchanged, so the chosen extension is kept.
                case CADImport.FileFormat.PlotPclFile:
                    //Save HGL PLOT files
                    using (CADImport.Export.CADToHPGL hpglExport = new CADImport.Export.CADToHPGL(cadImage))
                    {
                        hpglExport.SaveToFile(fileName);
                    }
                    break;
                case CADImport.FileFormat.Pdf:
                    using (CADImport.Export.CADToPDF pdfExport = new CADImport.Export.CADToPDF(cadImage))
                    {
                        pdfExport.SaveToFile(fileName);
                    }
                    break;
                case CADImport.FileFormat.CGM:
                    using (CADImport.Export.CADToCGM cgmExport = new CADImport.Export.CADToCGM(cadImage))
                    {
                        cgmExport.SaveToFile(fileName);
                    }
                    break;
                case CADImport.FileFormat.BMP:
                    SaveImageAsFormat(fileName, System.Drawing.Imaging.ImageFormat.Bmp, cadImage, clipRectangle, LeftImagePosition, TopImagePosition, ImageRectangleF);
                    return;
                case CADImport.FileFormat.JPEG:
                case CADImport.FileFormat.JPE:
                    SaveImageAsFormat(fileName, System.Drawing.Imaging.ImageFormat.Jpeg, cadImage, clipRectangle, LeftImagePosition, TopImagePosition, ImageRectangleF);
                    return;
                case CADImport.FileFormat.TIFF:
                case CADImport.FileFormat.TIF:
                    SaveImageAsFormat(fileName, System.Drawing.Imaging.ImageFormat.Tiff, cadImage, clipRectangle, LeftImagePosition, TopImagePosition, ImageRectangleF);
                    return;
                case CADImport.FileFormat.GIF:
                    SaveImageAsFormat(fileName, System.Drawing.Imaging.ImageFormat.Gif, cadImage, clipRectangle, LeftImagePosition, TopImagePosition, ImageRectangleF);
                    return;
                case CADImport.FileFormat.PNG:
                    SaveImageAsFormat(fileName, System.Drawing.Imaging.ImageFormat.Png, cadImage, clipRectangle, LeftImagePosition, TopImagePosition, ImageRectangleF);
                    return;
                case CADImport.FileFormat.EMF:
                    SaveImageAsFormat(fileName, System.Drawing.Imaging.ImageFormat.Emf, cadImage, clipRectangle, LeftImagePosition, TopImagePosition, ImageRectangleF);
                    return;
                case CADImport.FileFormat.WMF:
                    SaveImageAsFormat(fileName, System.Drawing.Imaging.ImageFormat.Wmf, cadImage, clipRectangle, LeftImagePosition, TopImagePosition, ImageRectangleF);
                    return;
                // Group values and unmatched formats write nothing, yet TrySaveImageFile still
                // reports true for them.
                case CADImport.FileFormat.PlotFiles:
                case CADImport.FileFormat.ScanFiles:
                case CADImport.FileFormat.CADFiles:
                default:
                    return;
            }
        }

        /// <summary>
        /// Raster drawings are skipped without error, so only vector drawings reach the DXF writer.
        /// </summary>
        private static void SaveAsDXF(string fileName, CADImport.CADImage cadImage)
        {
            if (cadImage == null)
            {
                return;
            }
            if (cadImage is CADImport.RasterImage.CADRasterImage)
            {
                return;
            }
            CADImport.Export.DirectCADtoDXF.CADtoDXF dxf = new CADImport.Export.DirectCADtoDXF.CADtoDXF(cadImage);
            dxf.SaveToFile(fileName);
        }

        private static void SaveAsDWG(string fileName, CADImport.CADImage cadImage)
        {
            if (cadImage == null)
            {
                return;
            }
            if (cadImage is CADImport.RasterImage.CADRasterImage)
            {
                return;
            }
            CADImport.Export.DirectCADtoDXF.CADtoDXF dxf = new CADImport.Export.DirectCADtoDXF.CADtoDXF(cadImage);
            dxf.SaveToFile(fileName);
        }

        /// <summary>
        /// First works out the target rectangle, then renders the drawing with temporary painter
        /// settings.
        /// </summary>
        private static void SaveImageAsFormat(string filename,
            System.Drawing.Imaging.ImageFormat format,
            CADImport.CADImage cadImage,
            CADImport.FaceModule.ClipRect clipRectangle, float LeftImagePosition, float TopImagePosition, System.Drawing.RectangleF ImageRectangleF)
        {
            //If image size not clipped then get from user new image size
            CADImport.CADImportForms.SetRasterSizeForm rsizeForm = new CADImport.CADImportForms.SetRasterSizeForm();
            CADImport.DRect imageSize = new CADImport.DRect(0, 0, ImageRectangleF.Width, ImageRectangleF.Height);
            // Without clipping, the user picks the output size in SetRasterSizeForm, which starts
            // from the image rectangle's width and height at the origin. Cancelling returns before
            // any setting is changed, so nothing is written and nothing needs restoring.
            if (!clipRectangle.Enabled)
            {
                imageSize = new CADImport.DRect(0, 0, ImageRectangleF.Width, ImageRectangleF.Height);
                rsizeForm.Image = cadImage;
                rsizeForm.CurrentSize = imageSize;
                rsizeForm.SaveFileName = filename;
                if (rsizeForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    imageSize = rsizeForm.SizeImage;
                }
                else
                {
                    return;
                }
            }
            else
            {
                // With clipping, the rectangle is the image rectangle shifted by the image
                // position and given as its two corners. For example, left 10, top 20, width 100
                // and height 50 give (10, 20, 110, 70).
                imageSize = new CADImport.DRect(LeftImagePosition, TopImagePosition, LeftImagePosition + ImageRectangleF.Width, TopImagePosition + ImageRectangleF.Height);
            }


            // The curve resolution is saved here and the painter settings by SaveParams below. The
            // finally block restores both, whether the export finishes, returns early for a
            // metafile, or throws.
            int n = cadImage.NumberOfPartsInCircle;

            cadImage.Painter.Settings.SaveParams();
            cadImage.Painter.Settings.DefaultColor = System.Drawing.Color.Black.ToArgb();
            // Metafiles get a transparent, hidden background and raster formats a solid white one;
            // both draw with black as the default color.
            if (format == System.Drawing.Imaging.ImageFormat.Emf || format == System.Drawing.Imaging.ImageFormat.Wmf)
            {
                cadImage.Painter.Settings.BackgroundColor = System.Drawing.Color.Transparent.ToArgb();
                cadImage.Painter.Settings.IsShowBackground = false;
            }
            else
            {
                cadImage.Painter.Settings.BackgroundColor = System.Drawing.Color.White.ToArgb();
                cadImage.Painter.Settings.IsShowBackground = true;
            }
            try
            {
                // The curve resolution is derived from the output rectangle and applies to this
                // export only.
                cadImage.NumberOfPartsInCircle = CADImport.CADConst.SetNumberOfPartsInCurve(imageSize);
                if (clipRectangle.Enabled)
                {
                    if (format == System.Drawing.Imaging.ImageFormat.Emf || format == System.Drawing.Imaging.ImageFormat.Wmf)
                    {
                        // Metafiles are written with ExportToMetafile and raster formats with
                        // SaveToFile using the pixel format held by the size form. The early
                        // return still runs the finally restore.
                        cadImage.ExportToMetafile(filename, imageSize, clipRectangle.ClientRectangle);
                        return;
                    }
                    cadImage.SaveToFile(filename, format, imageSize, clipRectangle.ClientRectangle, rsizeForm.ImagePixelFormat);
                }
                else
                {
                    if (format == System.Drawing.Imaging.ImageFormat.Emf || format == System.Drawing.Imaging.ImageFormat.Wmf)
                    {
                        cadImage.ExportToMetafile(filename, imageSize);
                        return;
                    }
                    cadImage.SaveToFile(filename, format, imageSize, rsizeForm.ImagePixelFormat);
                }
            }
            finally
            {
                cadImage.NumberOfPartsInCircle = n;
                cadImage.Painter.Settings.RestoreParams();
            }
        }
    }

}
