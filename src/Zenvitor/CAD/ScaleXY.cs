/*
 * Two-value selector naming either the X or the Y axis.
 */
using CADImport.FaceModule;

namespace Zenvitor.CAD
{
    public enum ScaleXY
    {
        X,
        Y,
    }
}
