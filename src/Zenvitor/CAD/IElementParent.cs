/*
 * Exposes what CAD elements read from the object holding them: the drawing image, picture box,
 * sizes, scale and image offsets, some of them settable.
 */
using System.Drawing;
using CADImport;
using CADImport.FaceModule;
namespace Zenvitor.CAD {
	public interface IElementParent {
		Size ParSize { get; }
		CADImage ParCadImage { get; set; }
		CADPictureBox ParPictureBox { get; }
		RectangleF ParImageRectF { get; }
		Rectangle ClientRect { get; }
		bool CutCAD { get; set; }
		float CadImageScale { get; }
		float ParLeftImagePosition { get; set; }
		float ParTopImagePosition { get; set; }
	}
}
