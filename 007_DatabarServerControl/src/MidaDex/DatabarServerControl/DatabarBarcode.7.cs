using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web.UI.WebControls;
using MidaDex.NetAssembly;
using MidaDex.Windows.Forms.Databar_Barcode;
using MidaDex.Windows.Forms.LinearBarCode;

namespace MidaDex.DatabarServerControl
{
	/// <summary>
	/// The render steps that SaveImageAs (.3) and GetBitmapImageForBinaryStream (.4) call. Each
	/// step is written once; the name the other routine uses for it forwards here.
	/// </summary>
	public partial class DatabarBarcode : WebControl
	{
		/// <summary>EAN-2 add-on parities by value mod 4 (O odd, E even).</summary>
		private static readonly string[] supplementTwoParities = { "OO", "OE", "EO", "EE" };

		/// <summary>EAN-5 add-on parities by its check value.</summary>
		private static readonly string[] supplementFiveParities = { "EEOOO", "EOEOO", "EOOEO", "EOOOE", "OEEOO", "OOEEO", "OOOEE", "OEOEO", "OEOOE", "OOEOE" };

		//******************************************************************************
		// The names SaveImageAs uses for the same steps
		//******************************************************************************
		private void PrepareLinearData() { PrepareCheckDigit(); }
		private void FormatLinearData() { PrepareDigits(); }
		private string NormalizeInput(string data) { return ParseApplicationIdentifiers(data); }
		private string EncodeDatabar(string verified) { return EncodeDatabarOmni(verified); }
		private void MeasureWrappedText(Graphics g, string line, Brush brush, float x, float y, bool isDrawing) { DrawWrappedText(g, line, brush, x, y, isDrawing); }
		private void LayoutWrappedText(Graphics g, string line, Brush brush, float x, float y, bool isDrawing) { DrawWrappedText(g, line, brush, x, y, isDrawing); }
		private void DrawLinearBarcode(Graphics g) { DrawLinearSymbol(g); }
		private void DrawDatabar(Graphics g) { DrawDatabarRow(g); }
		private void DrawDemoFooter(Graphics g) { DrawDemoNotice(g); }
		private void AdjustTextLayout(Graphics g) { CalculateTextMargins(g); }

		//******************************************************************************
		// GS1 DataBar: the shared encoder
		//******************************************************************************
		private string ParseApplicationIdentifiers(string data)
		{
			string humanReadable;
			string verified = DatabarEncoder.VerifyUserData(data, symbology == Symbologies.DatabarExpanded, out errorSink.Message, out humanReadable);
			digitBuilder.Append(humanReadable);
			return verified;
		}

		private string EncodeDatabarOmni(string verified) { bool specialCaseStackedOmni; return DatabarEncoder.GetDatabarBarWidths(verified, out specialCaseStackedOmni); }
		private string EncodeDatabarExpanded(string verified) { int finderPatterns; return DatabarEncoder.GetDatabarExpandedBarWidths(verified, expandedColumns, out finderPatterns); }
		private string CalculateSubWidths(long value, int modules, int elements, int maxWidth, bool noNarrow) { return DatabarEncoder.CalculateSubWidths(value, modules, elements, maxWidth, noNarrow); }

		/// <summary>The DataBar Limited check character of a checksum value (0-88).</summary>
		private string ConvertToString(int checksum) { return DatabarEncoder.limitedCheckCharacters[checksum]; }

		/// <summary>
		/// True when the text is a number in the server's culture (CharacterGrouping converts it
		/// with Convert.ToSingle).
		/// </summary>
		private bool i(string text)
		{
			float number;
			return text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
		}

		//******************************************************************************
		// Measuring
		//******************************************************************************
		/// <summary>
		/// Pixels of the image per unit of g: the image is drawn at imageResolution dpi, while the
		/// scratch graphics of the first pass has its own dpi, and some steps measure in points.
		/// </summary>
		private float ToImagePixels(Graphics g, float dpi)
		{
			return g.PageUnit == GraphicsUnit.Point ? dpi / 72f : dpi / g.DpiY;
		}

		/// <summary>
		/// Sets the heights of the caption above (barScale) and below (bottomCaptionHeight) in
		/// image pixels at dpi.
		/// </summary>
		private void CalculateFontHeights(Graphics g, float dpi)
		{
			barScale = g.MeasureString(captionAbove, baseFont).Height * ToImagePixels(g, dpi);
			bottomCaptionHeight = g.MeasureString(bottomText, captionFontBelow).Height * ToImagePixels(g, dpi);
		}

		/// <summary>
		/// Once the image width is final the captions are measured again in the unit the width
		/// was decided in.
		/// </summary>
		private void CalculateTextMargins(Graphics g)
		{
			CalculateFontHeights(g, imageResolution);
		}

		/// <summary>Width of text in image pixels.</summary>
		private float MeasureText(Graphics g, Font font, string text)
		{
			return g.MeasureString(text, font).Width * ToImagePixels(g, imageResolution);
		}

		//******************************************************************************
		// UPC/EAN and Code 128 data
		//******************************************************************************
		/// <summary>
		/// Splits the data into the digits and the 2- or 5-digit add-on and computes the check
		/// digit (a supplied one is replaced). UPC-A takes 11 digits, EAN-13 12, EAN-8 7 and UPC-E
		/// 7 (number system first) or 6 (number system from UPCESystem), each optionally followed
		/// by its check digit, then the add-on. Code 128 takes the data as it is.
		/// </summary>
		private void PrepareCheckDigit()
		{
			hasSupplementTwo = false;
			hasSupplementFive = false;
			dataBuffer = "";
			checkDigit = "";
			if (symbology == Symbologies.UPCa)
			{
				ParseUpcAData();
				return;
			}
			dataDigits = inputData;
			if (symbology == Symbologies.Code128)
			{
				return;
			}
			int body = symbology == Symbologies.Ean13 ? 12 : 7;
			if (symbology == Symbologies.UPCe && inputData.Length == 6)
			{
				body = 6;
			}
			foreach (char c in inputData)
			{
				if (c < '0' || c > '9')
				{
					dataDigits = "";
					errorSink.Message = symbology.ToString() + " barcodes can contain only numeric characters";
					return;
				}
			}
			switch (inputData.Length - body)
			{
				case 0:
				case 1:
					break;
				case 2:
				case 3:
					hasSupplementTwo = true;
					dataBuffer = inputData.Substring(inputData.Length - 2);
					break;
				case 5:
				case 6:
					hasSupplementFive = true;
					dataBuffer = inputData.Substring(inputData.Length - 5);
					break;
				default:
					dataDigits = "";
					errorSink.Message = symbology.ToString() + " barcodes should contain " + body + " or " + (body + 1) + " digits, then 2 or 5 add-on digits";
					return;
			}
			dataDigits = inputData.Substring(0, body);
			if (symbology == Symbologies.UPCe)
			{
				if (body == 6)
				{
					dataDigits = parityMode + dataDigits;
				}
				if (dataDigits[0] != '0' && dataDigits[0] != '1')
				{
					dataDigits = "";
					errorSink.Message = "The UPCE number system must be 0 or 1";
					return;
				}
				checkDigit = ComputeCheckDigit(ExpandUpcEParity(dataDigits));
			}
			else
			{
				checkDigit = ComputeCheckDigit(dataDigits);
			}
		}

		/// <summary>
		/// Appends the check digit, fills the human readable text and turns the digits into bar
		/// and space widths with the linear encoder (UPC-A is drawn from leftPatterns and
		/// rightPatterns by DrawEanBars). For Code 128 dataDigits becomes the symbol characters
		/// of the font encoder, which the width calculation counts.
		/// </summary>
		private void PrepareDigits()
		{
			linearBars = new StringBuilder();
			linearWidths = new StringBuilder();
			if (dataDigits == "" && symbology != Symbologies.Code128)
			{
				return;
			}
			dataDigits += checkDigit;
			if (symbology == Symbologies.UPCa)
			{
				digitBuilder.Append(checkDigit);
				return;
			}
			StringBuilder encoded = new StringBuilder();
			StringBuilder readable = new StringBuilder();
			LinearEncoder encoder = new LinearEncoder(false, false, applyTilde, (MidaDex.Windows.Forms.LinearBarCode.Code128CharacterSets)code128Set, parityMode);
			MidaDex.Windows.Forms.LinearBarCode.Symbologies linear = MidaDex.Windows.Forms.LinearBarCode.Symbologies.Code128;
			switch (symbology)
			{
				case Symbologies.Ean13:
					linear = MidaDex.Windows.Forms.LinearBarCode.Symbologies.Ean13;
					break;
				case Symbologies.Ean8:
					linear = MidaDex.Windows.Forms.LinearBarCode.Symbologies.Ean8;
					break;
				case Symbologies.UPCe:
					linear = MidaDex.Windows.Forms.LinearBarCode.Symbologies.UPCe;
					break;
			}
			string error = encoder.Encode(linear, dataDigits, linearBars, linearWidths, encoded, readable);
			if (error != null)
			{
				dataDigits = "";
				errorSink.Message = error;
				return;
			}
			digitBuilder.Append(readable.ToString());
			if (symbology == Symbologies.Code128)
			{
				FontEncoder fontEncoder = new FontEncoder();
				string text = encoded.ToString();
				switch (code128Set)
				{
					case Code128CharacterSets.SetA:
						dataDigits = fontEncoder.Code128a(text);
						break;
					case Code128CharacterSets.SetB:
						dataDigits = fontEncoder.Code128b(text);
						break;
					case Code128CharacterSets.SetC:
						// Set C is counted as start, check and stop characters plus the digits.
						string symbol = fontEncoder.Code128c(text);
						dataDigits = symbol.Substring(0, 1) + text + symbol.Substring(symbol.Length - 2);
						break;
					default:
						dataDigits = fontEncoder.Code128(text);
						break;
				}
			}
		}

		//******************************************************************************
		// Layout
		//******************************************************************************
		/// <summary>
		/// Positions of the UPC/EAN guards, digit groups and add-on (layout, relative to
		/// originX), and for stacked DataBar Expanded the top of the text under the rows
		/// (stackedOffset).
		/// </summary>
		private void LayoutElements(Graphics g, Font font, string data)
		{
			originX = 0;
			moduleSpacing = 0;
			layout.ResetPositions();
			float m = barSegmentHeight;
			float top = BarTop();
			stackedOffset = top + expandedRowCount * barHeight2 + (expandedRowCount - 1) * 3 * m + m + scaledModuleWidth;
			float start = leftMargin;
			if (data.Length > 1 && (symbology == Symbologies.UPCa || symbology == Symbologies.UPCe || (symbology == Symbologies.Ean13 && showBottomText)))
			{
				start += MeasureText(g, font, data.Substring(1, 1));
			}
			layout.LeftX = leftMargin;
			switch (symbology)
			{
				case Symbologies.UPCa:
					layout.FirstGuardX = start + 10 * m;
					layout.CenterGuardX = start + 45 * m;
					layout.MiddleX = start + 50 * m;
					layout.RightGuardX = start + 85 * m;
					layout.LastX = start + 96 * m;
					layout.TextX = start + 95 * m + scaledLeftMargin;
					break;
				case Symbologies.Ean13:
					layout.FirstGuardX = start + 3 * m;
					layout.CenterGuardX = start + 45 * m;
					layout.MiddleX = start + 50 * m;
					layout.RightGuardX = start + 92 * m;
					layout.TextX = start + 95 * m + scaledLeftMargin;
					break;
				case Symbologies.Ean8:
					layout.FirstGuardX = start + 3 * m;
					layout.CenterGuardX = start + 31 * m;
					layout.MiddleX = start + 36 * m;
					layout.RightGuardX = start + 64 * m;
					layout.TextX = start + 67 * m + scaledLeftMargin;
					break;
				case Symbologies.UPCe:
					layout.FirstGuardX = start + 3 * m;
					layout.CenterGuardX = start + 45 * m;
					layout.MiddleX = start + 52 * m;
					layout.TextX = start + 51 * m + scaledLeftMargin;
					break;
			}
		}

		/// <summary>
		/// Top of the bars: below the quiet zone, the caption above, a composite (hrTextGap) and
		/// text placed above the bars.
		/// </summary>
		private float BarTop()
		{
			float top = scaledQuietZoneHeight + moduleSpacing + hrTextGap;
			if (captionAbove != "")
			{
				top += barScale + captionSpacing;
			}
			if (showBottomText && hrTextPosition == HRTextPositions.Top)
			{
				top += measuredTextHeight + scaledModuleWidth;
			}
			return top;
		}

		//******************************************************************************
		// Drawing
		//******************************************************************************
		/// <summary>
		/// Draws elements from currentX on: colours 'b' bar and 'w' space, widths in modules
		/// ('n' is one module). Guard bars reach half a text line further down; add-on bars
		/// start below the add-on's digits.
		/// </summary>
		private void DrawBars(Graphics g, string colours, string widths, bool guard, bool supplement)
		{
			float top = BarTop();
			float height = barHeight2;
			if ((guard || supplement) && showBottomText)
			{
				height += measuredTextHeight * 0.5f;
			}
			if (supplement && hrTextPosition == HRTextPositions.Bottom)
			{
				top += measuredTextHeight;
				height -= measuredTextHeight;
			}
			using (SolidBrush brush = new SolidBrush(foreColor2))
			{
				for (int k = 0; k < colours.Length; k++)
				{
					float width = (widths[k] == 'n' ? 1 : widths[k] - '0') * barSegmentHeight;
					if (colours[k] == 'b')
					{
						g.FillRectangle(brush, currentX, top, width, height);
					}
					currentX += width;
				}
			}
		}

		/// <summary>Index of the row of table whose first column is value, or -1.</summary>
		private int findChar(string[][] table, string value)
		{
			for (int k = 0; k < table.Length; k++)
			{
				if (table[k][0] == value)
				{
					return k;
				}
			}
			return -1;
		}

		/// <summary>
		/// Draws UPC-A through DrawEanBars, and EAN-13, EAN-8, UPC-E and Code 128 from the widths
		/// of the linear encoder, guards drawn long, then any add-on.
		/// </summary>
		private void DrawLinearSymbol(Graphics g)
		{
			currentX = leftMargin + originX;
			if (symbology == Symbologies.UPCa)
			{
				DrawEanBars(g);
				return;
			}
			if (symbology == Symbologies.UPCe || (symbology == Symbologies.Ean13 && showBottomText))
			{
				currentX += MeasureText(g, textFont, dataDigits.Substring(1, 1));
			}
			// Guard, digits, centre guard, digits, guard, as element counts.
			int[] segments = { linearBars.Length };
			if (symbology == Symbologies.Ean13)
			{
				segments = new[] { 3, 24, 5, 24, 3 };
			}
			else if (symbology == Symbologies.Ean8)
			{
				segments = new[] { 3, 16, 5, 16, 3 };
			}
			else if (symbology == Symbologies.UPCe)
			{
				segments = new[] { 3, 24, 6 };
			}
			int first = 0;
			for (int k = 0; k < segments.Length; k++)
			{
				bool guard = symbology != Symbologies.Code128 && k % 2 == 0;
				DrawBars(g, linearBars.ToString(first, segments[k]), linearWidths.ToString(first, segments[k]), guard, false);
				first += segments[k];
			}
			if (hasSupplementTwo)
			{
				DrawSupplementTwo(g);
			}
			else if (hasSupplementFive)
			{
				DrawSupplementFive(g);
			}
		}

		private void DrawSupplementTwo(Graphics g)
		{
			DrawSupplement(g, supplementTwoParities[int.Parse(dataBuffer) % 4]);
		}

		/// <summary>The EAN-5 check value weights the digits 3, 9, 3, 9, 3 from the left.</summary>
		private void DrawSupplementFive(Graphics g)
		{
			int sum = 0;
			for (int k = 0; k < 5; k++)
			{
				sum += (dataBuffer[k] - '0') * (k % 2 == 0 ? 3 : 9);
			}
			DrawSupplement(g, supplementFiveParities[sum % 10]);
		}

		/// <summary>
		/// An add-on at layout.TextX: guard 1-1-2, then the digits with the given parities, one
		/// module space and bar between digits.
		/// </summary>
		private void DrawSupplement(Graphics g, string parities)
		{
			currentX = layout.TextX + originX;
			DrawBars(g, "bwb", "112", false, true);
			for (int k = 0; k < dataBuffer.Length; k++)
			{
				string widths = leftPatterns[findChar(leftPatterns, dataBuffer.Substring(k, 1))][1];
				if (parities[k] == 'E')
				{
					char[] reversed = widths.ToCharArray();
					Array.Reverse(reversed);
					widths = new string(reversed);
				}
				DrawBars(g, "wbwb", widths, false, true);
				if (k < dataBuffer.Length - 1)
				{
					DrawBars(g, "wb", "11", false, true);
				}
			}
		}

		/// <summary>
		/// DataBar, Truncated, Limited and Expanded: the width pattern as alternating spaces and
		/// bars from the left guard's space. Expanded is drawn in rows of expandedColumns
		/// segments, each row between "11" guards, 3 modules apart.
		/// </summary>
		private void DrawDatabarRow(Graphics g)
		{
			float top = BarTop();
			if (symbology != Symbologies.DatabarExpanded)
			{
				DrawPatternRow(g, dataDigits, top, barHeight2);
				return;
			}
			int segmentsPerRow = expandedColumns + (expandedColumns & 1);
			int bitsPerRow = (segmentsPerRow / 2) * 21;
			for (int position = 0; position < dataDigits.Length - 1; position += bitsPerRow)
			{
				DrawPatternRow(g, "11" + dataDigits.Substring(position, Math.Min(bitsPerRow, dataDigits.Length - position)) + "11", top, barHeight2);
				top += barHeight2 + 3 * barSegmentHeight;
			}
		}

		/// <summary>
		/// DataBar Stacked: the two halves of the pattern as an upper row of 5 and a lower row of
		/// 7 parts of barHeight2 / 13, one part apart.
		/// </summary>
		private void DrawDatabarStacked(Graphics g)
		{
			float part = g.PageUnit == GraphicsUnit.Pixel ? Math.Max(1, (int)(barHeight2 / 13)) : barHeight2 / 13;
			float top = BarTop();
			int half = dataDigits.Length / 2;
			DrawPatternRow(g, dataDigits.Substring(0, half), top, 5 * part);
			DrawPatternRow(g, dataDigits.Substring(half), top + 6 * part, 7 * part);
		}

		/// <summary>DataBar Stacked Omnidirectional: two full-height rows 3 modules apart.</summary>
		private void DrawDatabarStackedOmni(Graphics g)
		{
			float top = BarTop();
			int half = dataDigits.Length / 2;
			DrawPatternRow(g, dataDigits.Substring(0, half), top, barHeight2);
			DrawPatternRow(g, dataDigits.Substring(half), top + barHeight2 + 3 * barSegmentHeight, barHeight2);
		}

		private void DrawPatternRow(Graphics g, string pattern, float top, float height)
		{
			float x = leftMargin + originX;
			using (SolidBrush brush = new SolidBrush(foreColor2))
			{
				for (int k = 0; k < pattern.Length; k++)
				{
					float width = (pattern[k] - '0') * barSegmentHeight;
					if (k % 2 == 1)
					{
						g.FillRectangle(brush, x, top, width, height);
					}
					x += width;
				}
			}
		}

		/// <summary>
		/// Saves the placeholder of GetBitmapImageForBinaryStream, which carries the message of
		/// the data that could not be encoded.
		/// </summary>
		private bool SavePlaceholder(string fileNameAndPath, System.Drawing.Imaging.ImageFormat imageFmt)
		{
			barcodeImage = GetBitmapImageForBinaryStream();
			try
			{
				barcodeImage.Save(fileNameAndPath, imageFmt);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>The evaluation notice, centred at the bottom of the image.</summary>
		private void DrawDemoNotice(Graphics g)
		{
			SizeF size = g.MeasureString(demoText, demoFont);
			StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
			format.Alignment = StringAlignment.Center;
			using (SolidBrush brush = new SolidBrush(foreColor))
			{
				g.DrawString(demoText, demoFont, brush, new RectangleF(0, barcodeImage.Height - size.Height, barcodeImage.Width, size.Height), format);
			}
		}
	}
}
