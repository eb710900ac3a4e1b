/*
 * Read-only lookup of UI artwork: normal, hover and down images for account, message and
 * close-form, four message-box images, an about logo and the app icon.
 */
using System.Drawing;

namespace Zenvitor.CAD {
	
	internal interface IResTable {
		Image AccountNormal { get; }
		Image AccountHover { get; }
		Image AccountDown { get; }

		Image MessageNormal { get; }
		Image MessageHover { get; }
		Image MessageDown { get; }

		Icon AppIcon { get; }

		Image AboutLogo { get; }

		Image MsgBox_Info { get; }
		Image MsgBox_Error { get; }
		Image MsgBox_Question { get; }
		Image MsgBox_Finish { get; }

		Image CloseForm { get; }
		Image CloseFormHover { get; }
		Image CloseFormDown { get; }
	}
}
