using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;
using MidaDex.Windows.Forms.PDF417Barcode.PropertyPage;

namespace MidaDex.Windows.Forms.PDF417Barcode
{
	/// <summary>
	/// Compaction modes of the control; each one maps to the same mode of the shared encoder,
	/// MidaDex.PDF417.PDF417Modes.
	/// </summary>
	public enum PDF417Modes
	{
		Binary,
		Text,
		Numeric
	}

	/// <summary>
	/// Sizes, encodes and paints the PDF417 symbol of the PDF417Barcode control: margins, X
	/// dimension and caption spaces in centimetres, their pixel values for one paint, the captions,
	/// rotation, the evaluation overlay and the bitmap and font-string outputs.
	/// </summary>
	public class CalculateSizePaint : System.Windows.Forms.UserControl
	{
		#region "State read and written by PDF417Barcode"
		internal Color _BackColor = Color.White;
		internal Color _ForeColor = Color.Black;
		internal RotationAngles _rotationAngle = RotationAngles.Zero_Degrees;
		/// <summary>
		/// Whole symbol in pixels, margins and captions included, before rotation.
		/// </summary>
		internal SymbolSize m_SymbolSize = new SymbolSize();

		/// <summary>
		/// Where the caller wants the drawing, already mapped for the rotation (see PaintOnGraphics).
		/// </summary>
		internal float m_LeftOffset = 0;
		internal float m_TopOffset = 0;
		/// <summary>
		/// Shift that brings the rotated drawing back onto the surface; set by RotateTheImage.
		/// </summary>
		internal float m_LeftOffsetRotation = 0;
		internal float m_TopOffsetRotation = 0;
		/// <summary>
		/// Top left corner of the drawing (margins not included) for the bars and the bottom caption.
		/// </summary>
		internal float m_PDFLeftOffset = 0;
		internal float m_PDFTopOffset = 0;
		/// <summary>
		/// Caption heights and gaps in pixels of the current paint; zero without caption.
		/// </summary>
		internal float m_TopCaptionHeight = 0;
		internal float m_TopCaptionSpace = 0;
		internal float m_BottomCaptionHeight = 0;
		internal float m_BottomCaptionSpace = 0;

		internal string _captionAbove = "";
		internal string _captionBelow = "";
		internal string _dataToEncode = "PDF417";
		internal Font _captionFontAbove = new Font("Arial", 10f);
		internal Font _captionFontBelow = new Font("Arial", 10f);
		internal Color _captionTopColor = Color.Black;
		internal Color _captionBottomColor = Color.Black;
		internal StringAlignment _captionTopAlignement = StringAlignment.Center;
		internal StringAlignment _captionBottomAlignement = StringAlignment.Center;

		internal bool _OneBitPerPixel = false;
		internal bool _applytilde = false;
		internal bool _PDFTruncated = false;
		internal bool onMacroPDF = false;
		internal bool onMacroPDF_LastSegment = false;
		/// <summary>
		/// False while FontEncoder asks PaintPDF417 for the font string only.
		/// </summary>
		internal bool EnablePainting = true;
		/// <summary>
		/// Rows 3 to 90 and columns 1 to 30, 0 for automatic. Error correction 0 to 8; any other
		/// value (the default -1) picks the recommended level.
		/// </summary>
		internal int inPDFRows = 0;
		internal int inPDFColumns = 0;
		internal int inPDFErrorCorrectionLevel = -1;
		internal PDF417Modes _PDFMode = PDF417Modes.Text;
		#endregion

		#region "Private settings and pixel values"
		private float leftMarginCM = 0.2f;
		private float topMarginCM = 0.2f;
		private float captionTopSpaceCM = 0.1f;
		private float captionBottomSpaceCM = 0.1f;
		private float xDimensionCM = 0.06f;
		private float xDimensionMils = 0.06f / 0.00254f;
		private double xToYRatio = 3;
		private int macroSegmentIndex = 0;
		private int macroFileID = 0;

		private float paintDpi = 96f;
		private float leftMarginPixels = 0;
		private float topMarginPixels = 0;
		private float xDimensionPixels = 1;

		private PDF417 symbol = null;
		private string encodeError = null;
		private Font actualFontAbove = null;
		private Font actualFontBelow = null;
		internal Font DemoFont = new Font("Arial", 10f, GraphicsUnit.Pixel);
		#endregion

		#region "Measurements in cm, mils and ratios"
		internal float LeftMargin()
		{
			return (float)Math.Round(leftMarginCM, 3);
		}

		/// <summary>
		/// Negative margins are dropped and the old value is kept.
		/// </summary>
		internal void LeftMargin(float value)
		{
			if (value >= 0)
			{
				leftMarginCM = value;
			}
		}

		internal float TopMargin()
		{
			return (float)Math.Round(topMarginCM, 3);
		}

		internal void TopMargin(float value)
		{
			if (value >= 0)
			{
				topMarginCM = value;
			}
		}

		internal float XDimensionCM()
		{
			return (float)Math.Round(xDimensionCM, 4);
		}

		/// <summary>
		/// Values below 0.0001 cm are dropped. The mils follow at 0.00254 cm a mil: 0.0762 cm is 30 mils.
		/// </summary>
		internal void XDimensionCM(float value)
		{
			if (value >= 0.0001f)
			{
				xDimensionCM = value;
				xDimensionMils = value / 0.00254f;
			}
		}

		internal float XDimensionMILS()
		{
			return (float)Math.Round(xDimensionMils, 4);
		}

		/// <summary>
		/// Values below 1 mil are dropped; the centimetres follow.
		/// </summary>
		internal void XDimensionMILS(float value)
		{
			if (value >= 1)
			{
				xDimensionMils = value;
				xDimensionCM = value * 0.00254f;
			}
		}

		internal float GetCaptionTopSpace()
		{
			return (float)Math.Round(captionTopSpaceCM, 2);
		}

		/// <summary>
		/// Only spaces from 0 to 3 cm are taken; anything else keeps the old value.
		/// </summary>
		internal void SetCaptionTopSpace(float value)
		{
			if (value >= 0 && value <= 3)
			{
				captionTopSpaceCM = value;
			}
		}

		internal float GetCaptionBottomSpace()
		{
			return (float)Math.Round(captionBottomSpaceCM, 2);
		}

		internal void SetCaptionBottomSpace(float value)
		{
			if (value >= 0 && value <= 3)
			{
				captionBottomSpaceCM = value;
			}
		}

		internal int GetMacroPDFSegmentIndex()
		{
			return macroSegmentIndex;
		}

		/// <summary>
		/// 0 to 99998; anything else keeps the old value.
		/// </summary>
		internal void SetMacroPDFSegmentIndex(int value)
		{
			if (value >= 0 && value <= 99998)
			{
				macroSegmentIndex = value;
			}
		}

		internal int GetMacroPDFFileID()
		{
			return macroFileID;
		}

		/// <summary>
		/// 0 to 899; anything else keeps the old value.
		/// </summary>
		internal void SetMacroPDFFileID(int value)
		{
			if (value >= 0 && value <= 899)
			{
				macroFileID = value;
			}
		}

		internal double GetXtoYRatio()
		{
			return xToYRatio;
		}

		/// <summary>
		/// Row height as a multiple of the X dimension; values below 1 keep the old ratio.
		/// </summary>
		internal void SetXtoYRatio(double value)
		{
			if (value >= 1)
			{
				xToYRatio = value;
			}
		}
		#endregion

		#region "Units"
		/// <summary>
		/// Turns the centimetre settings into whole pixels at pixelsPerCM: at 300 dpi (118.11 px/cm)
		/// a 0.2 cm margin is 24 px and a 0.06 cm module 7 px. A module is at least one pixel.
		/// </summary>
		internal void SetBarcodeUnits(float pixelsPerCM)
		{
			paintDpi = pixelsPerCM * 2.54f;
			leftMarginPixels = (float)Math.Round(leftMarginCM * pixelsPerCM);
			topMarginPixels = (float)Math.Round(topMarginCM * pixelsPerCM);
			xDimensionPixels = Math.Max(1f, (float)Math.Round(xDimensionCM * pixelsPerCM));
			m_TopCaptionSpace = (float)Math.Round(captionTopSpaceCM * pixelsPerCM);
			m_BottomCaptionSpace = (float)Math.Round(captionBottomSpaceCM * pixelsPerCM);
		}

		/// <summary>
		/// Without a resolution the display's 96 dpi is used.
		/// </summary>
		internal void SetBarcodeUnits()
		{
			SetBarcodeUnits(96f / 2.54f);
		}
		#endregion

		#region "Encoding"
		/// <summary>
		/// DataToEncode with its tilde codes expanded (see PDF417.ProcessTilde).
		/// </summary>
		internal string GetTildeProcessedData()
		{
			return PDF417.ProcessTilde(_dataToEncode == null ? "" : _dataToEncode);
		}

		/// <summary>
		/// Encodes DataToEncode with the current settings. Data the encoder refuses leaves no
		/// symbol; the paint then shows the reason instead.
		/// </summary>
		internal void EncodePDF417()
		{
			BuildSymbol(_applytilde);
		}

		private void BuildSymbol(bool applyTilde)
		{
			PDF417 p = new PDF417();
			p.Data = _dataToEncode;
			p.ApplyTilde = applyTilde;
			p.Mode = _PDFMode == PDF417Modes.Binary ? PDF417.PDF417Modes.Binary : _PDFMode == PDF417Modes.Numeric ? PDF417.PDF417Modes.Numeric : PDF417.PDF417Modes.Text;
			p.ErrorCorrectionLevel = inPDFErrorCorrectionLevel;
			p.Columns = inPDFColumns;
			p.Rows = inPDFRows;
			p.Truncated = _PDFTruncated;
			p.MacroPDF = onMacroPDF;
			p.MacroSegmentIndex = macroSegmentIndex;
			p.MacroFileID = macroFileID;
			p.MacroLastSegment = onMacroPDF_LastSegment;
			p.ForeColor = _ForeColor;
			p.BackColor = _BackColor;
			// Rows are a whole number of pixels high.
			p.ModulePixels = xDimensionPixels;
			p.XtoYRatio = Math.Max(1.0, Math.Round(xDimensionPixels * xToYRatio)) / xDimensionPixels;
			try
			{
				p.Encode();
				symbol = p;
				encodeError = null;
			}
			catch (ArgumentException ex)
			{
				symbol = null;
				encodeError = ex.Message;
			}
		}
		#endregion

		#region "Sizes"
		/// <summary>
		/// Scales the caption fonts to the paint resolution and measures their heights in pixels.
		/// </summary>
		internal void GetCaptionSizes(Graphics grfx)
		{
			if (actualFontAbove != null)
			{
				actualFontAbove.Dispose();
			}
			if (actualFontBelow != null)
			{
				actualFontBelow.Dispose();
			}
			actualFontAbove = PixelFont(_captionFontAbove);
			actualFontBelow = PixelFont(_captionFontBelow);
			m_TopCaptionHeight = _captionAbove != "" ? (float)Math.Ceiling(actualFontAbove.GetHeight(paintDpi)) : 0;
			m_BottomCaptionHeight = _captionBelow != "" ? (float)Math.Ceiling(actualFontBelow.GetHeight(paintDpi)) : 0;
		}

		private Font PixelFont(Font font)
		{
			return new Font(font.FontFamily, font.SizeInPoints * paintDpi / 72f, font.Style, GraphicsUnit.Pixel);
		}

		private float SymbolWidthPixels()
		{
			return symbol == null ? 0 : symbol.SymbolWidth * xDimensionPixels;
		}

		private float SymbolHeightPixels()
		{
			return symbol == null ? 0 : symbol.SymbolHeight * xDimensionPixels;
		}

		/// <summary>
		/// Fills m_SymbolSize with the whole drawing in pixels: margins on all sides, the symbol (or
		/// the error text), and each caption with its gap. A caption wider than the symbol widens it.
		/// </summary>
		internal void BarcodeSizeProcedure(Graphics grfx, float dpi)
		{
			float width = SymbolWidthPixels();
			float height = SymbolHeightPixels();
			if (symbol == null)
			{
				SizeF s = grfx.MeasureString(encodeError ?? "", actualFontBelow ?? _captionFontBelow);
				width = (float)Math.Ceiling(s.Width);
				height = (float)Math.Ceiling(s.Height);
			}
			if (_captionAbove != "")
			{
				width = Math.Max(width, (float)Math.Ceiling(grfx.MeasureString(_captionAbove, actualFontAbove).Width));
				height += m_TopCaptionHeight + m_TopCaptionSpace;
			}
			if (_captionBelow != "")
			{
				width = Math.Max(width, (float)Math.Ceiling(grfx.MeasureString(_captionBelow, actualFontBelow).Width));
				height += m_BottomCaptionHeight + m_BottomCaptionSpace;
			}
			m_SymbolSize.SetWidth(width + 2 * leftMarginPixels);
			m_SymbolSize.SetHeight(height + 2 * topMarginPixels);
		}
		#endregion

		#region "Painting"
		/// <summary>
		/// Rotates the Graphics about its origin and sets the shift that brings the drawing of
		/// m_SymbolSize back into view: (0, -H) at 90, (-W, -H) at 180, (-W, 0) at 270 degrees.
		/// </summary>
		internal void RotateTheImage(Graphics grfx)
		{
			float w = m_SymbolSize.GetWidth();
			float h = m_SymbolSize.GetHeight();
			m_LeftOffsetRotation = 0;
			m_TopOffsetRotation = 0;
			switch (_rotationAngle)
			{
				case RotationAngles.Ninety_Degrees:
					grfx.RotateTransform(90);
					m_TopOffsetRotation = -h;
					break;
				case RotationAngles.One_Hundred_Eighty_Degrees:
					grfx.RotateTransform(180);
					m_LeftOffsetRotation = -w;
					m_TopOffsetRotation = -h;
					break;
				case RotationAngles.Two_Hundred_Seventy_Degrees:
					grfx.RotateTransform(270);
					m_LeftOffsetRotation = -w;
					break;
			}
		}

		internal void CreateTopCaptionImage(Graphics grfx)
		{
			RectangleF area = new RectangleF(m_PDFLeftOffset + leftMarginPixels, m_PDFTopOffset + topMarginPixels,
				m_SymbolSize.GetWidth() - 2 * leftMarginPixels, m_TopCaptionHeight);
			DrawCaption(grfx, _captionAbove, actualFontAbove, _captionTopColor, _captionTopAlignement, area);
		}

		/// <summary>
		/// Drawn under the bars, so it runs after PaintPDF417 has placed them at m_PDFTopOffset.
		/// </summary>
		internal void CreateBottomCaptionImage(Graphics grfx)
		{
			float top = m_PDFTopOffset + topMarginPixels + (symbol == null ? 0 : SymbolHeightPixels()) + m_BottomCaptionSpace;
			RectangleF area = new RectangleF(m_PDFLeftOffset + leftMarginPixels, top,
				m_SymbolSize.GetWidth() - 2 * leftMarginPixels, m_BottomCaptionHeight);
			DrawCaption(grfx, _captionBelow, actualFontBelow, _captionBottomColor, _captionBottomAlignement, area);
		}

		private void DrawCaption(Graphics grfx, string text, Font font, Color color, StringAlignment alignment, RectangleF area)
		{
			TextRenderingHint oldHint = grfx.TextRenderingHint;
			grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			SolidBrush brush = new SolidBrush(color);
			StringFormat format = new StringFormat(StringFormat.GenericTypographic);
			format.Alignment = alignment;
			format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			grfx.DrawString(text, font, brush, area, format);
			format.Dispose();
			brush.Dispose();
			grfx.TextRenderingHint = oldHint;
		}

		/// <summary>
		/// With painting on, draws the bars (or, for refused data, the reason) at m_PDFLeftOffset and
		/// m_PDFTopOffset plus the margins, centred across the width, and returns "". With painting
		/// off it encodes _dataToEncode as it stands (FontEncoder has already applied the tilde) and
		/// returns the font string: one line a row, " " + a letter a module + " " + CR LF, with "A"
		/// for a bar module and "P" for a space module (the full and empty letters of a font whose
		/// letters stack four modules).
		/// </summary>
		internal string PaintPDF417(Graphics grfx)
		{
			if (!EnablePainting)
			{
				BuildSymbol(false);
				if (symbol == null)
				{
					return "";
				}
				StringBuilder text = new StringBuilder();
				foreach (bool[] row in symbol.Modules)
				{
					text.Append(" ");
					foreach (bool bar in row)
					{
						text.Append(bar ? 'A' : 'P');
					}
					text.Append(" \r\n");
				}
				return text.ToString();
			}

			float contentWidth = m_SymbolSize.GetWidth() - 2 * leftMarginPixels;
			if (symbol == null)
			{
				SolidBrush brush = new SolidBrush(_ForeColor);
				grfx.DrawString(encodeError ?? "", actualFontBelow ?? _captionFontBelow, brush, m_PDFLeftOffset + leftMarginPixels, m_PDFTopOffset + topMarginPixels);
				brush.Dispose();
				return "";
			}
			symbol.LeftMarginPixels = m_PDFLeftOffset + leftMarginPixels + (float)Math.Floor((contentWidth - SymbolWidthPixels()) / 2);
			symbol.TopMarginPixels = m_PDFTopOffset + topMarginPixels;
			symbol.DrawPDF417Barcode(grfx);
			return "";
		}

		/// <summary>
		/// The evaluation banner: about 40% of paints (the draw is seeded with the clock second) put
		/// "DEMO" on a background-coloured box in the middle of the symbol, sized for the resolution
		/// SetBarcodeUnits last set (dpi is not read).
		/// </summary>
		internal void PaintOverlay(Graphics grfx, float dpi)
		{
			Random rnd = new Random(DateTime.Now.Second);
			if (rnd.NextDouble() <= 0.6 || symbol == null)
			{
				return;
			}
			Font font = new Font(DemoFont.FontFamily, Math.Max(1f, xDimensionCM * 130f * paintDpi / 72f), DemoFont.Style, GraphicsUnit.Pixel);
			SizeF size = grfx.MeasureString("DEMO", font);
			float x = m_PDFLeftOffset + (m_SymbolSize.GetWidth() - size.Width) / 2;
			float y = m_PDFTopOffset + topMarginPixels + (SymbolHeightPixels() - size.Height) / 2;
			SolidBrush brush = new SolidBrush(_BackColor == Color.Transparent ? Color.White : _BackColor);
			grfx.FillRectangle(brush, x, y, size.Width, size.Height);
			brush.Color = Color.Black;
			grfx.DrawString("DEMO", font, brush, x, y);
			brush.Dispose();
			font.Dispose();
		}
		#endregion

		#region "Bitmaps"
		/// <summary>
		/// A new bitmap of the whole drawing at resolution dpi, rotated as set; a transparent back
		/// colour is drawn as white. The old bitmap is left to its holder.
		/// </summary>
		internal Bitmap NewBitmap(Bitmap oldBitmap, int resolution)
		{
			float saveLeft = m_LeftOffset;
			float saveTop = m_TopOffset;
			m_LeftOffset = 0;
			m_TopOffset = 0;

			SetBarcodeUnits(resolution / 2.54f);
			Bitmap probe = new Bitmap(1, 1);
			probe.SetResolution(resolution, resolution);
			Graphics grfx = Graphics.FromImage(probe);
			grfx.PageUnit = GraphicsUnit.Pixel;
			EncodePDF417();
			GetCaptionSizes(grfx);
			BarcodeSizeProcedure(grfx, resolution);
			grfx.Dispose();
			probe.Dispose();

			int w = Math.Max(1, (int)Math.Ceiling(m_SymbolSize.GetWidth()));
			int h = Math.Max(1, (int)Math.Ceiling(m_SymbolSize.GetHeight()));
			if (_rotationAngle == RotationAngles.Ninety_Degrees || _rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
			{
				int t = w;
				w = h;
				h = t;
			}
			Bitmap bm = new Bitmap(w, h);
			bm.SetResolution(resolution, resolution);
			grfx = Graphics.FromImage(bm);
			grfx.PageUnit = GraphicsUnit.Pixel;
			grfx.PageScale = 1f;
			grfx.Clear(_BackColor == Color.Transparent ? Color.White : _BackColor);

			// The control's own paint sequence, at the bitmap's resolution and its origin.
			((PDF417Barcode)this).PaintOnGraphics(grfx, 0f, 0f);
			grfx.Dispose();

			m_LeftOffset = saveLeft;
			m_TopOffset = saveTop;
			return bm;
		}

		/// <summary>
		/// A 1 bit-per-pixel copy: pixels brighter than 0.5 become white, the rest black.
		/// </summary>
		internal Bitmap OneBitPerPixelBitmap(Bitmap bmpPicture)
		{
			Bitmap source = bmpPicture;
			if (source.PixelFormat != PixelFormat.Format32bppPArgb)
			{
				source = new Bitmap(bmpPicture.Width, bmpPicture.Height, PixelFormat.Format32bppPArgb);
				Graphics g = Graphics.FromImage(source);
				g.DrawImage(bmpPicture, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
				g.Dispose();
			}
			BitmapData origData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, source.PixelFormat);
			Bitmap bm = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
			bm.SetResolution(bmpPicture.HorizontalResolution, bmpPicture.VerticalResolution);
			BitmapData newData = bm.LockBits(new Rectangle(0, 0, bm.Width, bm.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
			for (int y = 0; y < source.Height; y++)
			{
				for (int x = 0; x < source.Width; x++)
				{
					// 4 bytes a pixel, stored B, G, R, A.
					int i = y * origData.Stride + x * 4;
					Color c = Color.FromArgb(Marshal.ReadByte(origData.Scan0, i + 2), Marshal.ReadByte(origData.Scan0, i + 1), Marshal.ReadByte(origData.Scan0, i));
					if (c.GetBrightness() > 0.5f)
					{
						// Eight pixels a byte, leftmost in the high bit.
						int index = y * newData.Stride + (x >> 3);
						byte p = Marshal.ReadByte(newData.Scan0, index);
						Marshal.WriteByte(newData.Scan0, index, (byte)(p | (0x80 >> (x & 7))));
					}
				}
			}
			bm.UnlockBits(newData);
			source.UnlockBits(origData);
			if (source != bmpPicture)
			{
				source.Dispose();
			}
			return bm;
		}
		#endregion
	}
}
