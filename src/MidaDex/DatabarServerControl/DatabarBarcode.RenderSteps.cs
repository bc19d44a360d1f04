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
	/// The render steps that SaveImageAs and GetBitmapImageForBinaryStream call. Each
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
		private void PrepareLinearData()
		{
			PrepareCheckDigit();
		}

		private void FormatLinearData()
		{
			PrepareDigits();
		}

		private string NormalizeInput(string data)
		{
			return ParseApplicationIdentifiers(data);
		}

		private string EncodeDatabar(string verified)
		{
			return EncodeDatabarOmni(verified);
		}

		private void MeasureWrappedText(Graphics g, string line, Brush brush, float x, float y, bool isDrawing)
		{
			DrawWrappedText(g, line, brush, x, y, isDrawing);
		}

		private void LayoutWrappedText(Graphics g, string line, Brush brush, float x, float y, bool isDrawing)
		{
			DrawWrappedText(g, line, brush, x, y, isDrawing);
		}

		private void DrawLinearBarcode(Graphics g)
		{
			DrawLinearSymbol(g);
		}

		private void DrawDatabar(Graphics g)
		{
			DrawDatabarRow(g);
		}

		private void DrawDemoFooter(Graphics g)
		{
			DrawDemoNotice(g);
		}

		private void AdjustTextLayout(Graphics g)
		{
			CalculateTextMargins(g);
		}

		//******************************************************************************
		// GS1 DataBar: the shared encoder
		//******************************************************************************
		private string ParseApplicationIdentifiers(string data)
		{
			string humanReadable;
			string verified = DatabarEncoder.VerifyUserData(data, symbology == Symbologies.DatabarExpanded, out errorSink.Message, out humanReadable);
			// The AI (01) shows with IncludeAIinHRText, and IncludeLinkageFlaginHRText puts the
			// linkage flag after it: 1 with a 2D component, 0 without.
			if (humanReadable.StartsWith("(01)"))
			{
				string ai = "";
				if (includeAiInHrText)
				{
					ai = "(01)";
				}
				if (includeLinkageFlag && isComposite)
				{
					ai += "1";
				}
				else if (includeLinkageFlag)
				{
					ai += "0";
				}
				humanReadable = ai + humanReadable.Substring(4);
			}
			digitBuilder.Append(humanReadable);
			return verified;
		}

		/// <summary>Set when the right finder of a DataBar-14 symbol has value 3, whose stacked omnidirectional separator differs.</summary>
		private bool specialCaseStackedOmni;

		/// <summary>
		/// The DataBar steps, with the linkage flag when IsComposite puts a 2D component on the symbol:
		/// element widths, or "" with the reason in errorSink.Message.
		/// </summary>
		private string EncodeDatabarOmni(string verified)
		{
			return Encoded(DatabarEncoder.GetDatabarBarWidths(verified, isComposite, out specialCaseStackedOmni), "GS1 DataBar encodes only a GTIN, AI (01), of 14 digits");
		}

		private string EncodeDatabarExpanded(string verified)
		{
			int finderPatterns;
			return Encoded(DatabarEncoder.GetDatabarExpandedBarWidths(verified, expandedColumns, isComposite, out finderPatterns), "Too much data for GS1 DataBar Expanded");
		}

		private string Encoded(string widths, string reason)
		{
			if (widths != "-1")
			{
				return widths;
			}
			errorSink.Message = reason;
			return "";
		}

		private string CalculateSubWidths(long value, int modules, int elements, int maxWidth, bool noNarrow)
		{
			return DatabarEncoder.CalculateSubWidths(value, modules, elements, maxWidth, noNarrow);
		}

		/// <summary>Data columns and error-correction level of the CC-C over Code 128, set by CompositeBits.</summary>
		private int cccColumns, cccLevel;

		/// <summary>
		/// The composite component's bit string from CompositeData: over Code 128 a CC-C of (the
		/// symbol's width in modules - 52) / 17 data columns, 1 to 30 (ISO/IEC 24723), at the
		/// PDFErrorCorrection level or the one its data takes; over the other symbologies a CC-A or
		/// CC-B of the given columns.
		/// </summary>
		private string CompositeBits(string text, int columns)
		{
			if (symbology != Symbologies.Code128)
			{
				return new CompositeBarcode(text, columns).GetCompositeBarcode();
			}
			int modules = 0;
			foreach (char width in linearWidths.ToString())
			{
				modules += width == 'n' ? 1 : width - '0';
			}
			CompositeBarcode encoder = new CompositeBarcode(text, -Math.Min(30, Math.Max(1, (modules - 52) / 17)));
			encoder.CCCErrorCorrectionLevel = (int)pdfErrorCorrection;
			string bits = encoder.GetCompositeBarcode();
			cccColumns = encoder.CCCColumns;
			cccLevel = encoder.CCCLevel;
			return bits;
		}

		/// <summary>
		/// PDFMode as the PDF417 mode the measuring pass maps it to: Binary, Text (also named
		/// _Auto) or Numeric.
		/// </summary>
		private PDF417.PDF417Modes PDF417Mode()
		{
			if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Text)
			{
				return PDF417.PDF417Modes.Text;
			}
			else if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Numeric)
			{
				return PDF417.PDF417Modes.Numeric;
			}
			return PDF417.PDF417Modes.Binary;
		}

		/// <summary>The DataBar Limited check character of a checksum value (0-88).</summary>
		private string ConvertToString(int checksum)
		{
			return DatabarEncoder.limitedCheckCharacters[checksum];
		}

		/// <summary>
		/// True when the text is a number in the server's culture (CharacterGrouping converts it
		/// with Convert.ToSingle).
		/// </summary>
		private bool IsNumber(string text)
		{
			float number;
			return text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
		}

		//******************************************************************************
		// Measuring
		//******************************************************************************
		/// <summary>
		/// The size of text in pixels of the image, drawn at dpi, whatever the page unit of g: the
		/// first pass measures on a scratch graphics of its own dpi, and SaveImageAs and
		/// GetBitmapImageForBinaryStream switch it to points at different steps (Mono's
		/// MeasureString answers in pixels under every page unit).
		/// </summary>
		private SizeF MeasureInImagePixels(Graphics g, string text, Font font, float dpi)
		{
			GraphicsUnit unit = g.PageUnit;
			g.PageUnit = GraphicsUnit.Pixel;
			SizeF size = g.MeasureString(text, font);
			g.PageUnit = unit;
			return new SizeF(size.Width * dpi / g.DpiX, size.Height * dpi / g.DpiY);
		}

		/// <summary>
		/// Sets the heights of the caption above (topCaptionHeight) and below (bottomCaptionHeight) in
		/// image pixels at dpi.
		/// </summary>
		private void CalculateFontHeights(Graphics g, float dpi)
		{
			topCaptionHeight = MeasureInImagePixels(g, captionAbove, captionFontAbove, dpi).Height;
			bottomCaptionHeight = MeasureInImagePixels(g, bottomText, captionFontBelow, dpi).Height;
		}

		/// <summary>
		/// Once the image width is final the captions are measured again.
		/// </summary>
		private void CalculateTextMargins(Graphics g)
		{
			CalculateFontHeights(g, imageResolution);
		}

		/// <summary>Width of text in image pixels.</summary>
		private float MeasureText(Graphics g, Font font, string text)
		{
			return MeasureInImagePixels(g, text, font, imageResolution).Width;
		}

		//******************************************************************************
		// UPC/EAN and Code 128 data
		//******************************************************************************
		/// <summary>
		/// Splits the data into the digits and the 2- or 5-digit add-on and computes the check
		/// digit (a supplied one is replaced). UPC-A takes 11 digits, EAN-13 12, EAN-8 7 and UPC-E
		/// 7 (number system first), each optionally followed by its check digit, then the add-on;
		/// UPC-E also takes 6 alone (number system from UPCESystem). Code 128 takes the data as it is; in the Auto set
		/// with ApplyTilde, as 006, "(" is FNC1 (~202) and ")" goes, so "(01)..." is GS1-128.
		/// </summary>
		private void PrepareCheckDigit()
		{
			supplementDigits = "";
			checkDigit = "";
			if (symbology == Symbologies.UPCa)
			{
				ParseUpcAData();
				return;
			}
			dataDigits = inputData;
			if (symbology == Symbologies.Code128)
			{
				if (code128Set == Code128CharacterSets.Auto && applyTilde)
				{
					dataDigits = inputData.Replace("(", "~202").Replace(")", "");
				}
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
					supplementDigits = inputData.Substring(inputData.Length - 2);
					break;
				case 5:
				case 6:
					hasSupplementFive = true;
					supplementDigits = inputData.Substring(inputData.Length - 5);
					break;
				default:
					dataDigits = "";
					errorSink.Message = symbology.ToString() + " barcodes should contain " + body + " or " + (body + 1) + " digits, then 2 or 5 add-on digits";
					if (symbology == Symbologies.UPCe)
					{
						errorSink.Message = "UPCe barcodes should contain 6 digits, or 7 or 8 digits then 2 or 5 add-on digits";
					}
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
						if (isComposite)
						{
							AddLinkageCharacter();
						}
						break;
				}
			}
		}

		/// <summary>
		/// The linkage character of a Code 128 composite in the Auto set (ISO/IEC 24723, as 006):
		/// a code set character before the check character, Code C after set A, Code A after set B
		/// and Code B after set C. dataDigits (start, symbol characters, check and stop of the font
		/// encoder) and the widths (006's set128) take it and the check character worked out again.
		/// </summary>
		private void AddLinkageCharacter()
		{
			// Sets A, B and C by index: their start characters, the switches to them and the
			// linkage characters after them. In set C the switch to C is the pair 99, which keeps C.
			int set = "ËÌÍ".IndexOf(dataDigits[0]);
			int last = dataDigits.Length - 2;
			for (int k = 1; k < last; k++)
			{
				int next = "ÉÈÇ".IndexOf(dataDigits[k]);
				if (next >= 0)
				{
					set = next;
				}
			}
			char linkage = "ÇÉÈ"[set];
			int check = (Code128Value(dataDigits[last]) + Code128Value(linkage) * last) % 103;
			char checkCharacter = (char)(check + 100);
			if (check == 0)
			{
				checkCharacter = 'Â';
			}
			else if (check < 95)
			{
				checkCharacter = (char)(check + 32);
			}
			dataDigits = dataDigits.Substring(0, last) + linkage + checkCharacter + dataDigits.Substring(last + 1);
			int checkAt = linearWidths.Length - 13;
			linearWidths.Remove(checkAt, 6).Insert(checkAt, Databar.set128[Code128Value(linkage)] + Databar.set128[check]);
			linearBars.Insert(checkAt, "bwbwbw");
		}

		/// <summary>The value of a symbol character of the font encoder's Code 128 (Â is 0).</summary>
		private static int Code128Value(char symbol)
		{
			if (symbol == 'Â')
			{
				return 0;
			}
			if (symbol < 135)
			{
				return symbol - 32;
			}
			return symbol - 100;
		}

		//******************************************************************************
		// Layout
		//******************************************************************************
		/// <summary>
		/// Positions of the UPC/EAN guards, digit groups and add-on (layout, relative to
		/// originX), and for stacked DataBar Expanded the top of the last row, under which the
		/// text goes as under a single row (stackedOffset; 0 for the other forms).
		/// </summary>
		private void LayoutElements(Graphics g, Font font, string data)
		{
			originX = 0;
			moduleSpacing = 0;
			layout.ResetPositions();
			float m = scaledXDimension;
			float top = BarTop();
			stackedOffset = symbology != Symbologies.DatabarExpanded ? 0 : top + (expandedRowCount - 1) * (scaledBarHeight + 3 * m);
			float start = leftMargin;
			if (data.Length > 1 && (symbology == Symbologies.UPCa || symbology == Symbologies.UPCe || (symbology == Symbologies.Ean13 && showText)))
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
					layout.TextX = start + 95 * m + scaledSuppSeparation;
					break;
				case Symbologies.Ean13:
					layout.FirstGuardX = start + 3 * m;
					layout.CenterGuardX = start + 45 * m;
					layout.MiddleX = start + 50 * m;
					layout.RightGuardX = start + 92 * m;
					layout.TextX = start + 95 * m + scaledSuppSeparation;
					break;
				case Symbologies.Ean8:
					layout.FirstGuardX = start + 3 * m;
					layout.CenterGuardX = start + 31 * m;
					layout.MiddleX = start + 36 * m;
					layout.RightGuardX = start + 64 * m;
					layout.TextX = start + 67 * m + scaledSuppSeparation;
					break;
				case Symbologies.UPCe:
					layout.FirstGuardX = start + 3 * m;
					layout.CenterGuardX = start + 45 * m;
					layout.MiddleX = start + 52 * m;
					layout.TextX = start + 51 * m + scaledSuppSeparation;
					break;
			}
		}

		/// <summary>
		/// Top of the bars: below the quiet zone, the caption above, a composite (hrTextGap) and
		/// text placed above the bars.
		/// </summary>
		private float BarTop()
		{
			float top = scaledTopMargin + moduleSpacing + hrTextGap;
			if (captionAbove != "")
			{
				top += topCaptionHeight + captionSpacing;
			}
			if (showText && hrTextPosition == HRTextPositions.Top)
			{
				top += measuredTextHeight + scaledTextMargin;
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
			float height = scaledBarHeight;
			if ((guard || supplement) && showText)
			{
				height += measuredTextHeight * 0.5f;
			}
			if (supplement && hrTextPosition == HRTextPositions.Bottom)
			{
				top += measuredTextHeight;
				height -= measuredTextHeight;
			}
			using (SolidBrush brush = new SolidBrush(foreColor))
			{
				for (int k = 0; k < colours.Length; k++)
				{
					float width = (widths[k] == 'n' ? 1 : widths[k] - '0') * scaledXDimension;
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
			if (symbology == Symbologies.UPCe || (symbology == Symbologies.Ean13 && showText))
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
			// Over Code 128 a composite has a separator row, one module dark over the spaces, right
			// above the bars (as 006).
			if (symbology == Symbologies.Code128 && isComposite)
			{
				DrawModuleRow(g, Modules(linearWidths.ToString(), false), BarTop() - scaledXDimension, scaledXDimension);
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
			DrawSupplement(g, supplementTwoParities[int.Parse(supplementDigits) % 4]);
		}

		/// <summary>The EAN-5 check value weights the digits 3, 9, 3, 9, 3 from the left.</summary>
		private void DrawSupplementFive(Graphics g)
		{
			int sum = 0;
			for (int k = 0; k < 5; k++)
			{
				sum += (supplementDigits[k] - '0') * (k % 2 == 0 ? 3 : 9);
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
			for (int k = 0; k < supplementDigits.Length; k++)
			{
				string widths = leftPatterns[findChar(leftPatterns, supplementDigits.Substring(k, 1))][1];
				if (parities[k] == 'E')
				{
					char[] reversed = widths.ToCharArray();
					Array.Reverse(reversed);
					widths = new string(reversed);
				}
				DrawBars(g, "wbwb", widths, false, true);
				if (k < supplementDigits.Length - 1)
				{
					DrawBars(g, "wb", "11", false, true);
				}
			}
		}

		/// <summary>
		/// DataBar, Truncated, Limited and Expanded: the width pattern as alternating spaces and
		/// bars from the left guard's space. Expanded is drawn in rows of expandedColumns
		/// segments, each row between guards (ISO/IEC 24724 7.2.8): the even-numbered rows start
		/// with a bar and, with an even count of pairs a row, are mirrored, unless such a row ends
		/// the symbol with an odd number of pairs, which goes left to right after a 2-module space.
		/// Between two rows go three separator rows: the one under the upper row, dark modules at
		/// the odd modules from 5, and the one over the lower row. A composite gets its separator
		/// row right above the first row.
		/// </summary>
		private void DrawDatabarRow(Graphics g)
		{
			float top = BarTop();
			if (symbology != Symbologies.DatabarExpanded)
			{
				string row = Modules(dataDigits, false);
				DrawCompositeSeparator(g, row, 18, 45, top);
				DrawModuleRow(g, row, top, scaledBarHeight);
				return;
			}
			int pairsPerRow = (expandedColumns + (expandedColumns & 1)) / 2;
			int pairs = (dataDigits.Length + 20) / 21;
			int rows = (pairs + pairsPerRow - 1) / pairsPerRow;
			string above = "";
			for (int r = 1; r <= rows; r++)
			{
				int first = (r - 1) * pairsPerRow * 21;
				int count = Math.Min(pairsPerRow, pairs - (r - 1) * pairsPerRow);
				string elements = dataDigits.Substring(first, Math.Min(pairsPerRow * 21, dataDigits.Length - first));
				bool lastOddRow = r == rows && r % 2 == 0 && count != pairsPerRow && pairsPerRow % 2 == 0 && count % 2 == 1;
				bool leftToRight = r % 2 == 1 || pairsPerRow % 2 == 1 || lastOddRow;
				// The finders of a row start with the reversed one of an even pair when an odd
				// number of pairs went before.
				bool evenFinderFirst = (r - 1) * pairsPerRow % 2 == 1;
				if (!leftToRight)
				{
					char[] mirrored = elements.ToCharArray();
					Array.Reverse(mirrored);
					elements = new string(mirrored);
				}
				string row = Modules((lastOddRow ? "21" : "11") + elements + "11", r % 2 == 0 && !lastOddRow);
				if (r == 1)
				{
					DrawCompositeSeparator(g, row, 19, 49, top);
				}
				else
				{
					StringBuilder middle = new StringBuilder();
					for (int k = 0; k < 49 * pairsPerRow; k++)
					{
						middle.Append(k >= 5 && k % 2 == 1 ? '1' : '0');
					}
					DrawModuleRow(g, above, top - 3 * scaledXDimension, scaledXDimension);
					DrawModuleRow(g, middle.ToString(), top - 2 * scaledXDimension, scaledXDimension);
					// A last row whose last pair has no second character starts with its finder
					// when mirrored.
					bool finderFirst = r == rows && dataDigits.Length % 21 == 13;
					DrawModuleRow(g, ExpandedSeparator(row, count, lastOddRow ? 1 : 0, leftToRight, evenFinderFirst, finderFirst), top - scaledXDimension, scaledXDimension);
				}
				above = ExpandedSeparator(row, count, 0, leftToRight, evenFinderFirst, false);
				DrawModuleRow(g, row, top, scaledBarHeight);
				top += scaledBarHeight + 3 * scaledXDimension;
			}
		}

		/// <summary>
		/// A separator row of DataBar Expanded Stacked next to a row of modules (ISO/IEC 24724
		/// 7.2.8): the complement of the row from module 4 (5 after a 2-module space) to its last 4
		/// modules, except over the finders (from module 19, then every 49), where in reading
		/// order 13 modules are light over the row's bars and dark and light in turn over its
		/// spaces: the first 13 of a finder of an odd pair, the last 13 of a reversed one.
		/// </summary>
		private static string ExpandedSeparator(string row, int finders, int shift, bool leftToRight, bool evenFinderFirst, bool finderFirst)
		{
			StringBuilder separator = new StringBuilder(new string('0', row.Length));
			for (int m = 4 + shift; m < row.Length - 4; m++)
			{
				separator[m] = row[m] == '1' ? '0' : '1';
			}
			bool reversed = evenFinderFirst;
			bool lightNext = false;
			for (int f = 0; f < finders; f++)
			{
				int start = 49 * f + 19 + shift - (!leftToRight && finderFirst ? 17 : 0);
				for (int n = 0; n < 13; n++)
				{
					int m = start + n;
					if (!leftToRight)
					{
						m = start + 12 - n;
					}
					if (reversed)
					{
						m += 2;
					}
					if (m < 0 || m >= row.Length)
					{
						continue;
					}
					if (row[m] == '1')
					{
						separator[m] = '0';
						lightNext = false;
					}
					else
					{
						separator[m] = lightNext ? '0' : '1';
						lightNext = !lightNext;
					}
				}
				reversed = !reversed;
			}
			return separator.ToString();
		}

		/// <summary>
		/// DataBar Stacked: the two halves of the pattern as an upper row of 5 and a lower row of
		/// 7 parts of scaledBarHeight / 13 and a one-part separator between them (ISO/IEC 24724
		/// 5.3.2.1): the complement where the rows agree, else the opposite of the separator
		/// module to the left; the first and last 4 modules light.
		/// </summary>
		private void DrawDatabarStacked(Graphics g)
		{
			float part = g.PageUnit == GraphicsUnit.Pixel ? Math.Max(1, (int)(scaledBarHeight / 13)) : scaledBarHeight / 13;
			float top = BarTop();
			string upper = Modules(dataDigits.Substring(0, 23) + "11", false);
			string lower = Modules("11" + dataDigits.Substring(23), true);
			StringBuilder separator = new StringBuilder("0");
			for (int m = 1; m < upper.Length; m++)
			{
				bool dark = separator[m - 1] == '0';
				if (upper[m] == lower[m])
				{
					dark = upper[m] == '0';
				}
				separator.Append(dark ? '1' : '0');
			}
			separator.Remove(1, 3).Insert(1, "000").Remove(upper.Length - 4, 4).Append("0000");
			DrawCompositeSeparator(g, upper, 18, 50, top);
			DrawModuleRow(g, upper, top, 5 * part);
			DrawModuleRow(g, separator.ToString(), top + 5 * part, part);
			DrawModuleRow(g, lower, top + 6 * part, 7 * part);
		}

		/// <summary>
		/// DataBar Stacked Omnidirectional: two full-height rows and three separator rows of one
		/// module (ISO/IEC 24724 5.3.2.2): under the upper row its separator, then dark modules at
		/// the odd modules 5 to 45, then the separator over the lower row; over a right finder of
		/// value 3 the one dark module of the finder's 13 modules moves to the start of its 3-module bar.
		/// </summary>
		private void DrawDatabarStackedOmni(Graphics g)
		{
			float top = BarTop();
			float m = scaledXDimension;
			string upper = Modules(dataDigits.Substring(0, 23) + "11", false);
			string lower = Modules("11" + dataDigits.Substring(23), true);
			StringBuilder middle = new StringBuilder();
			for (int k = 0; k < upper.Length; k++)
			{
				middle.Append(k >= 5 && k < upper.Length - 4 && k % 2 == 1 ? '1' : '0');
			}
			string overLower = Separator(lower, 17, 50);
			if (specialCaseStackedOmni)
			{
				overLower = overLower.Substring(0, 19) + "0000000000100" + overLower.Substring(32);
			}
			DrawCompositeSeparator(g, upper, 18, 50, top);
			DrawModuleRow(g, upper, top, scaledBarHeight);
			DrawModuleRow(g, Separator(upper, 18, 50), top + scaledBarHeight, m);
			DrawModuleRow(g, middle.ToString(), top + scaledBarHeight + m, m);
			DrawModuleRow(g, overLower, top + scaledBarHeight + 2 * m, m);
			DrawModuleRow(g, lower, top + scaledBarHeight + 3 * m, scaledBarHeight);
		}

		/// <summary>
		/// The modules ('1' dark) of element widths, one digit an element, from a space or, with
		/// barFirst, from a bar.
		/// </summary>
		private static string Modules(string widths, bool barFirst)
		{
			StringBuilder modules = new StringBuilder();
			for (int k = 0; k < widths.Length; k++)
			{
				modules.Append((k % 2 == 1) != barFirst ? '1' : '0', widths[k] - '0');
			}
			return modules.ToString();
		}

		/// <summary>
		/// The separator row next to a row of modules (ISO/IEC 24724 5.3.2.2, ISO/IEC 24723): the
		/// complement of the row with the first and last 4 modules light; over the finder patterns
		/// (15 modules from firstFinder, then every finderStep modules) the row's light modules get
		/// dark and light separator modules in turn, dark first after a bar.
		/// </summary>
		private static string Separator(string row, int firstFinder, int finderStep)
		{
			StringBuilder separator = new StringBuilder("0000");
			bool dark = true;
			for (int m = 4; m < row.Length - 4; m++)
			{
				bool inFinder = m >= firstFinder && (m - firstFinder) % finderStep < 15 && m - (m - firstFinder) % finderStep + 15 <= row.Length;
				separator.Append(row[m] == '0' && (dark || !inFinder) ? '1' : '0');
				dark = !inFinder || row[m] == '1' || !dark;
			}
			return separator.Append("0000").ToString();
		}

		/// <summary>The separator between a composite component and the DataBar row under it, 1X high right above top.</summary>
		private void DrawCompositeSeparator(Graphics g, string row, int firstFinder, int finderStep, float top)
		{
			if (isComposite)
			{
				DrawModuleRow(g, Separator(row, symbology == Symbologies.DatabarLimited ? row.Length : firstFinder, finderStep), top - scaledXDimension, scaledXDimension);
			}
		}

		private void DrawModuleRow(Graphics g, string modules, float top, float height)
		{
			float x = leftMargin + originX;
			using (SolidBrush brush = new SolidBrush(foreColor))
			{
				for (int k = 0; k < modules.Length; k++)
				{
					if (modules[k] == '1')
					{
						g.FillRectangle(brush, x + k * scaledXDimension, top, scaledXDimension, height);
					}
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

		/// <summary>
		/// The evaluation notice, centred at the bottom of the image, in its own grey on a box of
		/// the background colour, as the Data Matrix server control paints it.
		/// </summary>
		private void DrawDemoNotice(Graphics g)
		{
			SizeF size = g.MeasureString(demoText, demoFont);
			StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
			format.Alignment = StringAlignment.Center;
			RectangleF box = new RectangleF((barcodeImage.Width - size.Width) / 2, barcodeImage.Height - size.Height, size.Width, size.Height);
			using (SolidBrush brush = new SolidBrush(BackColor))
			{
				g.FillRectangle(brush, box);
				brush.Color = Color.FromArgb(102, 102, 102);
				g.DrawString(demoText, demoFont, brush, box, format);
			}
		}
	}
}
