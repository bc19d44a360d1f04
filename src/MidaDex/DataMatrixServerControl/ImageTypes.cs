/*
 * Lists four image format choices, numbered 0 through 3.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MidaDex.DataMatrixServerControl
{
	public enum ImageTypes
	{
		JPEG = 0,
		GIF = 1,
		BMP = 2,
		PNG = 3
	}
}
