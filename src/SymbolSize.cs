/*
 * Holds a barcode symbol's width and height as floats, starting at zero, behind plain get and set
 * methods.
 */
using System.Windows.Forms;
using MidaDex.Windows.Forms.PDF417Barcode.PropertyPage;
using Microsoft.Win32;

#region "Barcode Measurement Properties"
internal class SymbolSize
{
	float _heightPixels = 0.0f;
	float _widthPixels = 0.0f;

	internal SymbolSize()
	{
	}

	/// <summary>
	/// UpdateClientSize uses width as the control's height when the rotation is 90 or 270 degrees.
	/// </summary>
	internal float GetWidth()
	{
		return _widthPixels;
	}

	internal void SetWidth(float d)
	{
		_widthPixels = d;
	}

	internal float GetHeight()
	{
		return _heightPixels;
	}

	internal void SetHeight(float d)
	{
		_heightPixels = d;
	}
}
#endregion
