using System.Windows.Forms;
using MidaDex.Windows.Forms.PDF417Barcode.PropertyPage;
using Microsoft.Win32;

#region "Barcode Measurement Properties"
/// <summary>
/// Overall symbol width and height, zero until set; UpdateClientSize uses them as the client size.
/// </summary>
internal class SymbolSize
{
	float _barcodeHeightCM = 0.0f;
	float _barcodeWidthCM = 0.0f;

	internal SymbolSize()
	{
	}

	internal float GetWidth()
	{
		return _barcodeWidthCM;
	}

	internal void SetWidth(float d)
	{
		_barcodeWidthCM = d;
	}

	internal float GetHeight()
	{
		return _barcodeHeightCM;
	}

	internal void SetHeight(float d)
	{
		_barcodeHeightCM = d;
	}
}
#endregion
