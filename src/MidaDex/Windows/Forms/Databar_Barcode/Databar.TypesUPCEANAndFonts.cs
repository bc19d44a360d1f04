/*
 * Draws UPC-E bars, two- and five-digit UPC/EAN supplements and guard patterns for the Databar
 * control, works out where the human-readable UPC/EAN digits go, and builds the text and caption
 * fonts that size that layout; it also declares the control's option enums and helper structs.
 * Every painter passes width and colour patterns to DrawBar, which draws left to right and moves
 * the shared XCoordForBar after each element, so callers set the start X first and chain calls in
 * order. DrawBar reads HRTextFontHeight and the caption heights set by the font methods, so those
 * values decide where bars start vertically. ExpandedDataCharacteristics turns a value into one of
 * five groups of constants.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.Databar_Barcode {
	public partial class Databar : UserControl {
		public enum Symbology {
			Databar = 0,
			DatabarExpanded = 1,
			DatabarExpanded2 = 12,
			DatabarExpanded4 = 14,
			DatabarExpanded6 = 16,
			DatabarExpanded8 = 18,
			DatabarExpanded10 = 110,
			DatabarExpanded12 = 112,
			DatabarExpanded14 = 114,
			DatabarExpanded16 = 116,
			DatabarExpanded18 = 118,
			DatabarExpanded20 = 120,
			DatabarLimited = 2,
			DatabarStacked = 3,
			DatabarStackedOmnidirectional = 4
		}

		/// <summary>
		/// Holds two strings side by side; nothing in this file reads or writes it.
		/// </summary>
		public struct structEncodedData {
			public string CompressedData;
			public string GeneralData;
		}
		/// <summary>
		/// Pixel X positions for each block of human-readable UPC/EAN digits, filled by
		/// CalculateUPCEANTextPositions.
		/// </summary>
		private struct UPCHRTextPositions {
			private float iFirstCharacterStart;
			public float SecondCharacterEnd {
				get { return iSecondCharacterEnd; }
				set { iSecondCharacterEnd = value; }
			}
			public float ThirdCharacterEnd {
				get { return iThirdCharacterEnd; }
				set { iThirdCharacterEnd = value; }
			}
			private float iSecondCharacterStart;
			private float iThirdCharacterStart;
			private float iFourthCharacterStart;
			private float iSupplementStart;
			private float iSecondCharacterEnd;
			private float iThirdCharacterEnd;

			public float FirstCharacterStart {
				get { return iFirstCharacterStart; }
				set { iFirstCharacterStart = value; }
			}

			public float SecondCharacterStart {
				get { return iSecondCharacterStart; }
				set { iSecondCharacterStart = value; }
			}

			public float ThirdCharacterStart {
				get { return iThirdCharacterStart; }
				set { iThirdCharacterStart = value; }
			}

			public float FourthCharacterStart {
				get { return iFourthCharacterStart; }
				set { iFourthCharacterStart = value; }
			}

			public float SupplementStart {
				get { return iSupplementStart; }
				set { iSupplementStart = value; }
			}
			/// <summary>
			/// Zeroes the four start positions and SupplementStart; SecondCharacterEnd and
			/// ThirdCharacterEnd keep their values.
			/// </summary>
			public void Clear() {
				this.iFirstCharacterStart = 0;
				this.iSecondCharacterStart = 0;
				this.iThirdCharacterStart = 0;
				this.iFourthCharacterStart = 0;
				this.iSupplementStart = 0;
			}
		}

		private struct SymbologyDataErrors {
			private string sErrorDescription;
			private int iErrorNumber;
			private bool isError;

			public string ErrorDescription {
				get { return sErrorDescription; }
				set { sErrorDescription = value; }
			}

			public int ErrorNumber {
				get { return iErrorNumber; }
				set { iErrorNumber = value; }
			}

			public bool IsError {
				get { return isError; }
				set { isError = value; }
			}
			/// <summary>
			/// Puts all three fields back to their defaults, with an empty string as the
			/// description.
			/// </summary>
			public void Clear() {
				this.iErrorNumber = 0;
				this.sErrorDescription = "";
				this.isError = false;
			}
		}

		public enum Code128CharacterSets {
			Auto,
			A,
			B,
			C
		}

		/// <summary>
		/// Drawing switches on this enum (DrawBar checks it for Code128, the text layout for UPCa,
		/// UPCe, Ean8 and Ean13), unlike the numbered Symbology enum above.
		/// </summary>
		public enum Symbologies {
			Code128,
			Ean13,
			Ean8,
			MicroPDF417,
			PDF417,
			Databar,
			DatabarExpanded,
			DatabarLimited,
			DatabarStacked,
			DatabarStackedOmnidirectional,
			DatabarTruncated,
			UPCa,
			UPCe
		}

		/// <summary>
		/// The text can be displayed above or below the barcode. This enum provides options for the
		/// position of the text.
		/// </summary>
		public enum HRTextPositions {
			Top,
			Bottom
		}

		/// <summary>
		/// The resolution of the barcode: printer, screen or a custom resolution.
		/// </summary>
		public enum Resolutions {
			Printer,
			Screen,
			Custom
		}

		/// <summary>
		/// The orientation of the barcode can be one of four angles.
		/// </summary>
		public enum RotationAngles {
			Zero_Degrees,
			Ninety_Degrees,
			One_Hundred_Eighty_Degrees,
			Two_Hundred_Seventy_Degrees
		}
		// Binary compression modes
		private enum CompressionModes {
			Numeric,
			Alphanumeric,
			ISO646
		}

		/// <summary>
		/// UserDataEncoded holds the full UPC-E digit string: its first digit is printed to the
		/// left of the bars, its last digit picks the parity pattern, and only the digits between
		/// them are drawn as bars.
		/// </summary>
		private void PaintUPCENew(Graphics grfx, System.Text.StringBuilder UserDataEncoded) {
			//startposition
			string WBPattern = "";
			string NWPattern = "";
			// strUPCESystem "1" picks UPCESystem1; any other value, including empty, falls back to
			// UPCESystem0.
			string[] SystemToUse = UPCESystem0;
			if (strUPCESystem == "1") {
				SystemToUse = UPCESystem1;
			}
			else {
				SystemToUse = UPCESystem0;
			}
			// The last digit indexes the parity table, so it must be 0 to 9 or the index goes out
			// of range.
			int CurrentChar = Convert.ToInt32(UserDataEncoded.ToString().Substring(UserDataEncoded.Length - 1, 1));
			string PatternToUse = SystemToUse[CurrentChar];
			string[][] PatternSetToUse;
			float lclWidth = MeasureStringOnPageUnits(grfx, textFont, UserDataEncoded.ToString().Substring(0, 1));

			// Leaves room for the leading digit, measured in the text font, plus one module of gap
			// before the start guard.
			XCoordForBar = XCoordForBar + lclWidth + XDimensionPixels;
			//draw guard bar
			WBPattern = "bwb";
			NWPattern = "nnn";
			// Start guard: bar, space, bar, each one module wide, drawn taller as a guard bar.
			DrawBar(grfx, WBPattern, NWPattern, true, false);
			// Runs from the second character to the one before last; for an 8-digit string, i goes
			// 1 to 6 and draws six characters.
			for (int i = 1; i <= UserDataEncoded.Length - 2; i++) {
				// Character i uses letter i-1 of the parity pattern, so the pattern lines up with
				// the first drawn digit.
				if (PatternToUse.Substring(i - 1, 1) == "O") {
					PatternSetToUse = setUPCEOdd;
				}
				else {
					PatternSetToUse = setUPCEEven;
				}
				CurrentChar = findChar(PatternSetToUse, UserDataEncoded.ToString().Substring(i, 1));
				WBPattern = "wbwb";
				// Column 1 of the row found by findChar holds the four element widths of that
				// digit.
				NWPattern = PatternSetToUse[CurrentChar][1];

				DrawBar(grfx, WBPattern, NWPattern, false, false);
			}


			//draw guard bar
			WBPattern = "wbwbwb";
			NWPattern = "nnnnnn";
			DrawBar(grfx, WBPattern, NWPattern, true, false);
			// The two-digit supplement wins if both flags are set.
			if (blnUPCEANSupplement2) {
				PaintUPCEANSupplement2(grfx);
			}
			else if (blnUPCEANSupplement5) {
				PaintUPCEANSupplement5(grfx);
			}
		}
		/// <summary>
		/// Draws the two-digit add-on to the right of the main symbol, shorter and lower so the
		/// add-on digits fit above it.
		/// </summary>
		private void PaintUPCEANSupplement2(Graphics grfx) {
			XCoordForBar = XCoordForBar + supSeparationPixels;

			// Saves the margin and bar height so they can be restored at the end; the bars below
			// use the reduced height.
			float lclTopMargin = topMarginPixels + mYOffset;
			float lclBarHeight = barHeightPixels;
			barHeightPixels = barHeightPixels - HRTextFontHeight;
			// The whole supplement as a number, mod 4, sets the parity of the two digits: for
			// "34", 34 mod 4 = 2 gives "EO", so the first digit uses the even set and the second
			// the odd set.
			int iMod4 = Convert.ToInt32(UPCEANSupplement) % 4;
			string strDisplayPattern = "OO";
			if (iMod4 == 1) {
				strDisplayPattern = "OE";
			}
			if (iMod4 == 2) {
				strDisplayPattern = "EO";
			}
			if (iMod4 == 3) {
				strDisplayPattern = "EE";
			}

			string WBPattern = "";
			string NWPattern = "";
			string[][] PatternToUse = setUPCEOdd;
			//draw initial separator
			WBPattern = "bwb";
			NWPattern = "112";
			// Left guard with widths 1, 1, 2 modules; IsSupplementBar pushes it down below the
			// add-on text.
			DrawBar(grfx, WBPattern, NWPattern, true, true);

			//draw first character
			if (strDisplayPattern.Substring(0, 1) == "E") {
				PatternToUse = setUPCEEven;
			}
			else {
				PatternToUse = setUPCEOdd;
			}
			int lclPos = findChar(PatternToUse, UPCEANSupplement.Substring(0, 1));
			WBPattern = "wbwb";
			NWPattern = PatternToUse[lclPos][1];
			DrawBar(grfx, WBPattern, NWPattern, true, true);

			//draw smaller separation
			WBPattern = "wb";
			// Delineator of one space and one bar between the two digits.
			NWPattern = Databar_START_STOP_PATTERN;
			DrawBar(grfx, WBPattern, NWPattern, true, true);

			//draw second character
			if (strDisplayPattern.Substring(1, 1) == "E") {
				PatternToUse = setUPCEEven;
			}
			else {
				PatternToUse = setUPCEOdd;
			}
			lclPos = findChar(PatternToUse, UPCEANSupplement.Substring(1, 1));
			WBPattern = "wbwb";
			NWPattern = PatternToUse[lclPos][1];
			DrawBar(grfx, WBPattern, NWPattern, true, true);

			// Undoes the height change so later drawing sees the original values.
			topMarginPixels = lclTopMargin - mYOffset;
			barHeightPixels = lclBarHeight;
		}
		/// <summary>
		/// Draws the five-digit add-on the same way as the two-digit one, but works out the parity
		/// of its five digits from a weighted checksum.
		/// </summary>
		private void PaintUPCEANSupplement5(Graphics grfx) {
			XCoordForBar = XCoordForBar + supSeparationPixels;

			float lclTopMargin = topMarginPixels + mYOffset;
			float lclBarHeight = barHeightPixels;
			barHeightPixels = barHeightPixels - HRTextFontHeight;

			//calculate parity
			bool blnOdd = true;
			int iEvenTotal = 0;
			int iOddTotal = 0;
			int iPos = 0;
			// Walks digits from the right: the rightmost, third and fifth from the right count as
			// odd, the others as even.
			for (iPos = UPCEANSupplement.Length - 1; iPos >= 0; iPos--) {
				if (blnOdd) {
					iOddTotal = iOddTotal + Convert.ToInt32(UPCEANSupplement.Substring(iPos, 1));
				}
				else {
					iEvenTotal = iEvenTotal + Convert.ToInt32(UPCEANSupplement.Substring(iPos, 1));
				}
				blnOdd = !blnOdd;
			}
			// Odd digits weigh 3 and even digits 9; for "52495", odd = 5+4+5 = 14 and even = 9+2 =
			// 11, so 42 + 99 = 141, and the last digit 1 selects fiveSuplement[1].
			iEvenTotal = iOddTotal * 3 + iEvenTotal * 9;
			string iTemp = iEvenTotal.ToString();
			iEvenTotal = Convert.ToInt32(iTemp.Substring(iTemp.Length - 1));
			string iParity = fiveSuplement[iEvenTotal];
			string WBPattern = "";
			string NWPattern = "";
			string[][] PatternToUse = setUPCEOdd;
			int iPatternPos = 0;
			//draw initial separator
			WBPattern = "bwb";
			NWPattern = "112";
			DrawBar(grfx, WBPattern, NWPattern, true, true);
			// Always draws exactly five characters, so UPCEANSupplement needs at least five digits
			// or Substring throws.
			for (int i = 0; i < 5; i++) {
				PatternToUse = setUPCEOdd;
				if (iParity.Substring(i, 1) == "E") {
					PatternToUse = setUPCEEven;
				}
				WBPattern = "wbwb";
				iPatternPos = findChar(PatternToUse, UPCEANSupplement.Substring(i, 1));
				NWPattern = PatternToUse[iPatternPos][1];
				DrawBar(grfx, WBPattern, NWPattern, true, true);
				// A delineator goes between digits only, four times in all, never after the last
				// one.
				if (i < 4) {
					DrawBar(grfx, "wb", Databar_START_STOP_PATTERN, true, true);
				}
			}
			topMarginPixels = lclTopMargin - mYOffset;
			barHeightPixels = lclBarHeight;
		}
		/// <summary>
		/// Draws one element per character of BarColorPattern at the current XCoordForBar,
		/// advancing it by each element's width, so WideNarrowPattern must be at least as long as
		/// BarColorPattern.
		/// </summary>
		private void DrawBar(Graphics grfx, string BarColorPattern, string WideNarrowPattern, bool GuardBar, bool IsSupplementBar) {
			// The top of the bars is the top margin pushed down by each optional band above:
			// caption, composite area, human-readable text at the top, and for supplements the
			// add-on text line.
			yCoordForBar = topMarginPixels + mYOffset;
			if (captionAbove != "") {
				yCoordForBar = yCoordForBar + captionTopSpacePixels + CaptionTextFontHeightAbove;
			}
			if (isComposite) {
				yCoordForBar = yCoordForBar + compositeHeightPixels;
			}
			if (showText && showTextLocation == HRTextPositions.Top) {
				yCoordForBar = yCoordForBar + HRTextFontHeight + hrMarginPixels;
			}
			if (IsSupplementBar) {
				yCoordForBar = yCoordForBar + HRTextFontHeight + hrMarginPixels;
			}
			// Width codes: 'n' and '1' are one module, '2' to '4' are that many modules; any other
			// character gives zero width and the element takes no space.
			for (int i = 0; i < BarColorPattern.Length; i++) {
				float lclXDimension = 0.0f;
				float lclBarHeight = 0.0f;
				if (WideNarrowPattern.Substring(i, 1) == "n") {
					lclXDimension = XDimensionPixels;
				}
				if (WideNarrowPattern.Substring(i, 1) == "1") {
					lclXDimension = XDimensionPixels;
				}
				if (WideNarrowPattern.Substring(i, 1) == "2") {
					lclXDimension = XDimensionPixels * 2;
				}
				if (WideNarrowPattern.Substring(i, 1) == "3") {
					lclXDimension = XDimensionPixels * 3;
				}
				if (WideNarrowPattern.Substring(i, 1) == "4") {
					lclXDimension = XDimensionPixels * 4;
				}
				// Guard bars reach half a text line lower than data bars, into the digit row.
				if (GuardBar) {
					lclBarHeight = barHeightPixels + (HRTextFontHeight * 0.5f);
				}
				else {
					lclBarHeight = barHeightPixels;
				}
				if (BarColorPattern.Substring(i, 1) == "b") {
					System.Drawing.SolidBrush BrushForBars = new System.Drawing.SolidBrush(ForeColor);
					grfx.FillRectangle(BrushForBars, XCoordForBar, yCoordForBar, lclXDimension, lclBarHeight);
					BrushForBars.Dispose();
					BrushForBars = null;
				}
				else if (isComposite && symbology == Symbologies.Code128) {
					System.Drawing.SolidBrush BrushForBars = new System.Drawing.SolidBrush(ForeColor);
					grfx.FillRectangle(BrushForBars, XCoordForBar, yCoordForBar - XDimensionPixels, lclXDimension, XDimensionPixels);
					BrushForBars.Dispose();
					BrushForBars = null;
				}
				// Spaces move X just as bars do, which keeps later elements in place.
				XCoordForBar = XCoordForBar + lclXDimension;
			}
		}

		/// <summary>
		/// Fills UPC_HR_TextPosition with where each digit block of the human-readable text starts
		/// and ends, from the left margin, the width of the leading digit in lclFont, and module
		/// counts for guards and data; whiteBarIncrease adds half a module per module.
		/// </summary>
		private void CalculateUPCEANTextPositions(Graphics lclGrfx, Font lclFont, string TextToCheck) {
			// UPC-A example with X = 2, leftMargin = 10, leading digit 8 wide and no
			// whiteBarIncrease: second block starts at 10+8+6 = 24, ends at 24+84 = 108, third
			// starts at 118, ends at 202, fourth starts at 210.
			if (symbology == Symbologies.UPCa) {
				float lclWidth = 0.0f;
				float lclWidthSup = 0.0f;
				float lclTotalWidth = 0.0f;
				UPC_HR_TextPosition.FirstCharacterStart = leftMarginPixels;
				lclTotalWidth = MeasureStringOnPageUnits(lclGrfx, lclFont, TextToCheck.ToString().Substring(0, 1));
				lclWidth = leftMarginPixels + lclTotalWidth + (3 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + ((float)(1.5 * XDimensionPixels * whiteBarIncrease));
				}
				UPC_HR_TextPosition.SecondCharacterStart = lclWidth;
				lclWidth = lclWidth + (42 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (21 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.SecondCharacterEnd = lclWidth;
				lclWidth = lclWidth + (5 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (2.5f * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.ThirdCharacterStart = lclWidth;
				lclWidth = lclWidth + (42 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (21 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.ThirdCharacterEnd = lclWidth;
				lclWidth = lclWidth + (4 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (3 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.FourthCharacterStart = lclWidth;
				// The supplement text is centred in the add-on's span: a 38-pixel span holding
				// 20-pixel text starts 9 pixels in.
				if (blnUPCEANSupplement2 || blnUPCEANSupplement5) {
					lclWidth = UPC_HR_TextPosition.FourthCharacterStart + supSeparationPixels;
					if (blnUPCEANSupplement2) {
						// A two-digit add-on spans 19 modules and a five-digit one 46.
						lclWidthSup = lclWidth + (19 * XDimensionPixels);
						if (whiteBarIncrease > 0) {
							lclWidthSup = lclWidthSup + (10 * XDimensionPixels * whiteBarIncrease);
						}
					}
					else if (blnUPCEANSupplement5) {
						lclWidthSup = lclWidth + (46 * XDimensionPixels);
						if (whiteBarIncrease > 0) {
							lclWidthSup = lclWidthSup + (23 * XDimensionPixels * whiteBarIncrease);
						}
					}
					lclTotalWidth = MeasureStringOnPageUnits(lclGrfx, lclFont, UPCEANSupplement);
					UPC_HR_TextPosition.SupplementStart = (((lclWidthSup - lclWidth) - lclTotalWidth) / 2) + lclWidth;
				}
			}
			else if (symbology == Symbologies.UPCe) {
				float lclWidth = 0.0f;
				float lclWidthSup = 0.0f;
				float lclTotalWidth = 0.0f;
				UPC_HR_TextPosition.FirstCharacterStart = leftMarginPixels;
				lclTotalWidth = MeasureStringOnPageUnits(lclGrfx, lclFont, TextToCheck.ToString().Substring(0, 1));
				lclWidth = leftMarginPixels + lclTotalWidth + (4 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (2 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.SecondCharacterStart = lclWidth;
				lclWidth = lclWidth + (43 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (22.5f * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.SecondCharacterEnd = lclWidth;
				lclWidth = lclWidth + (6 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (1.5f * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.ThirdCharacterStart = lclWidth;
				if (blnUPCEANSupplement2 || blnUPCEANSupplement5) {
					lclWidth = UPC_HR_TextPosition.ThirdCharacterStart + supSeparationPixels;
					if (blnUPCEANSupplement2) {
						lclWidthSup = lclWidth + (19 * XDimensionPixels);
						if (whiteBarIncrease > 0) {
							lclWidth = lclWidth + (10 * XDimensionPixels * whiteBarIncrease);
						}
					}
					else if (blnUPCEANSupplement5) {
						lclWidthSup = lclWidth + (46 * XDimensionPixels);
						if (whiteBarIncrease > 0) {
							lclWidth = lclWidth + (23 * XDimensionPixels * whiteBarIncrease);
						}
					}
					lclTotalWidth = MeasureStringOnPageUnits(lclGrfx, lclFont, UPCEANSupplement);
					UPC_HR_TextPosition.SupplementStart = (((lclWidthSup - lclWidth) - lclTotalWidth) / 2) + lclWidth;
				}
			}
			else if (symbology == Symbologies.Ean8) {
				float lclWidth = 0.0f;
				float lclWidthSup = 0.0f;
				float lclTotalWidth = 0.0f;
				lclWidth = leftMarginPixels + (3 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + ((float)(1.5 * XDimensionPixels * whiteBarIncrease));
				}
				UPC_HR_TextPosition.SecondCharacterStart = lclWidth;
				lclWidth = lclWidth + (28 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (14 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.SecondCharacterEnd = lclWidth;
				lclWidth = lclWidth + (5 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (2.5f * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.ThirdCharacterStart = lclWidth;
				lclWidth = lclWidth + (28 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (14 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.ThirdCharacterEnd = lclWidth;

				if (blnUPCEANSupplement2 || blnUPCEANSupplement5) {
					// Here the add-on starts after the 3-module end guard and the separation, and
					// spans 20 or 47 modules.
					lclWidth = UPC_HR_TextPosition.ThirdCharacterEnd + (3 * XDimensionPixels)
						+ supSeparationPixels;
					if (blnUPCEANSupplement2) {
						lclWidthSup = lclWidth + (20 * XDimensionPixels);
						if (whiteBarIncrease > 0) {
							lclWidth = lclWidth + (10 * XDimensionPixels * whiteBarIncrease);
						}
					}
					else if (blnUPCEANSupplement5) {
						lclWidthSup = lclWidth + (47 * XDimensionPixels);
						if (whiteBarIncrease > 0) {
							lclWidth = lclWidth + (23.5f * XDimensionPixels * whiteBarIncrease);
						}
					}
					lclTotalWidth = MeasureStringOnPageUnits(lclGrfx, lclFont, UPCEANSupplement);
					UPC_HR_TextPosition.SupplementStart = (((lclWidthSup - lclWidth) - lclTotalWidth) / 2) + lclWidth;
				}
			}
			else if (symbology == Symbologies.Ean13) {
				float lclWidth = 0.0f;
				float lclWidthSup = 0.0f;
				float lclTotalWidth = 0.0f;
				UPC_HR_TextPosition.FirstCharacterStart = leftMarginPixels;
				lclTotalWidth = MeasureStringOnPageUnits(lclGrfx, lclFont, TextToCheck.ToString().Substring(0, 1));
				lclWidth = leftMarginPixels + lclTotalWidth + (4 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (2 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.SecondCharacterStart = lclWidth;
				lclWidth = lclWidth + (42 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (21 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.SecondCharacterEnd = lclWidth;
				lclWidth = lclWidth + (5 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (2.5f * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.ThirdCharacterStart = lclWidth;
				lclWidth = lclWidth + (42 * XDimensionPixels);
				if (whiteBarIncrease > 0) {
					lclWidth = lclWidth + (21 * XDimensionPixels * whiteBarIncrease);
				}
				UPC_HR_TextPosition.ThirdCharacterEnd = lclWidth;
				UPC_HR_TextPosition.FourthCharacterStart = 0;
				if (blnUPCEANSupplement2 || blnUPCEANSupplement5) {
					lclWidth = UPC_HR_TextPosition.ThirdCharacterEnd + (3 * XDimensionPixels)
						+ supSeparationPixels;
					if (blnUPCEANSupplement2) {
						lclWidthSup = lclWidth + (20 * XDimensionPixels);
						if (whiteBarIncrease > 0) {
							lclWidth = lclWidth + (10 * XDimensionPixels * whiteBarIncrease);
						}
					}
					else if (blnUPCEANSupplement5) {
						lclWidthSup = lclWidth + (47 * XDimensionPixels);
						if (whiteBarIncrease > 0) {
							lclWidth = lclWidth + (23.5f * XDimensionPixels * whiteBarIncrease);
						}
					}
					lclTotalWidth = MeasureStringOnPageUnits(lclGrfx, lclFont, UPCEANSupplement);
					UPC_HR_TextPosition.SupplementStart = (((lclWidthSup - lclWidth) - lclTotalWidth) / 2) + lclWidth;
				}
			}
		}

		/// <summary>
		/// Builds the above and below caption fonts for the current device and stores their line
		/// heights, which DrawBar and other layout code add to the vertical offsets.
		/// </summary>
		private void SetCaptionFont(Graphics grfx, float fltResolution) {
			//the caption font has two different font objects because the above and below captions could have
			//different parameters
			this.CaptionTextFontHeightAbove = 0;
			this.CaptionTextFontHeightBelow = 0;
			//the font size is taken in points and converted to pixels here
			if (actualCaptionFontAbove != null) {
				actualCaptionFontAbove.Dispose();
			}
			// Inch page units take the font size in points as it is; a failing constructor falls
			// back to Arial at 10.
			if (grfx.PageUnit == GraphicsUnit.Inch) {
				try {
					actualCaptionFontAbove = new Font(captionFontAbove.Name, captionFontAbove.Size);
				}
				catch {
					actualCaptionFontAbove = new Font("Arial", 10);
				}
			}
			else {
				//72 points to the inch
				float fltOriginalSize = captionFontAbove.Size;
				// Other page units get a pixel size: 12 pt at 300 dpi gives 72/12 = 6, 96/6 = 16,
				// times 300/96 = 3.125, so 50 pixels; below 96 dpi the factor is held at 1, so 12
				// pt stays 16 pixels.
				float fltAdjustFromInch = 72F / fltOriginalSize;
				//96 pixels to the inch
				float fltAdjustFromPixel = fltResolution / 96F;
				if (fltAdjustFromPixel < 1) {
					fltAdjustFromPixel = 1;
				}
				// The cast drops the fraction, so sizes are whole pixels.
				float fltFontSize = (int)((96F / fltAdjustFromInch) * fltAdjustFromPixel);
				try {
					actualCaptionFontAbove = new Font(captionFontAbove.Name, fltFontSize, GraphicsUnit.Pixel);
				}
				catch {
					actualCaptionFontAbove = new Font("Arial", fltFontSize, GraphicsUnit.Pixel);
				}
			}
			//making sure units are correct after setting the font
			if (grfx.PageUnit == GraphicsUnit.Pixel) {
				CaptionTextFontHeightAbove = (int)actualCaptionFontAbove.GetHeight(fltResolution);
				//the font descent is added to the height
				CaptionTextFontHeightAbove = CaptionTextFontHeightAbove + GetFontDecentInPixels
					(actualCaptionFontAbove);
			}
			else {
				// Any page unit other than Pixel gets the height in inches: the family's line
				// spacing over em height, times the point size over 72.
				float fltEmToLinePercent = captionFontAbove.FontFamily.GetLineSpacing(captionFontAbove.Style)
					/ captionFontAbove.FontFamily.GetEmHeight(captionFontAbove.Style);
				float fltPointSize = captionFontAbove.Size;
				this.CaptionTextFontHeightAbove = fltEmToLinePercent * (fltPointSize / 72F);
			}

			//below font is selected and sent to the output device
			if (actualCaptionFontBelow != null) {
				actualCaptionFontBelow.Dispose();
			}
			if (grfx.PageUnit == GraphicsUnit.Inch) {
				try {
					actualCaptionFontBelow = new Font(captionFontBelow.Name, captionFontBelow.Size);
				}
				catch {
					actualCaptionFontBelow = new Font("Arial", 10);
				}
			}
			else {
				//72 points to the inch
				float fltOriginalSize = captionFontBelow.Size;
				float fltAdjustFromInch = 72F / fltOriginalSize;
				//96 pixels to the inch
				float fltAdjustFromPixel = fltResolution / 96F;
				if (fltAdjustFromPixel < 1) {
					fltAdjustFromPixel = 1;
				}
				float fltFontSize = (int)((96F / fltAdjustFromInch) * fltAdjustFromPixel);
				try {
					actualCaptionFontBelow = new Font(captionFontBelow.Name, fltFontSize, GraphicsUnit.Pixel);
				}
				catch {
					actualCaptionFontBelow = new Font("Arial", fltFontSize, GraphicsUnit.Pixel);
				}
			}
			//making sure units are correct after setting the font
			if (grfx.PageUnit == GraphicsUnit.Pixel) {
				CaptionTextFontHeightBelow = (int)actualCaptionFontBelow.GetHeight(fltResolution);
				//the font descent is added to the height
				CaptionTextFontHeightBelow = CaptionTextFontHeightBelow + GetFontDecentInPixels
					(actualCaptionFontBelow);
			}
			else {
				float fltEmToLinePercent = captionFontBelow.FontFamily.GetLineSpacing(captionFontBelow.Style)
					/ captionFontBelow.FontFamily.GetEmHeight(captionFontBelow.Style);
				float fltPointSize = captionFontBelow.Size;
				this.CaptionTextFontHeightBelow = fltEmToLinePercent * (fltPointSize / 72F);
			}
		}
		/// <summary>
		/// Scales the family's regular-style cell descent from design units to the font's size,
		/// dropping the fraction: a size of 50 with descent 400 over an em height of 2000 gives 10.
		/// </summary>
		private int GetFontDecentInPixels(Font FontToCheck) {
			int iCellDescent = FontToCheck.FontFamily.GetCellDescent(FontStyle.Regular);
			int iDescent = (int)(FontToCheck.Size * iCellDescent /
				FontToCheck.FontFamily.GetEmHeight(FontStyle.Regular));
			return iDescent;
		}
		/// <summary>
		/// The HR font is necessary if human readable text is needed.
		/// </summary>
		/// <param name="grfx"></param>
		private void SetHRTextFont(Graphics grfx, float fltResolution) {
			// Converts the control's Font size from points to pixels at the given resolution: 10
			// pt at 300 dpi is about 41.7 pixels.
			float fltPointsToInch = Font.Size / 72;
			float fltFontToUse = fltPointsToInch * fltResolution;
			//Try to use font name with font size parameters, if not available, use Arial
			if (textFont != null) {
				textFont.Dispose();
				textFont = null;
			}
			// The font is always made in pixel units; if the named font fails, Arial at the same
			// size is used.
			try {
				string fltFontToUseName = Font.Name;
				textFont = new Font(fltFontToUseName, fltFontToUse, GraphicsUnit.Pixel);
			}
			catch {
				textFont = new Font("Arial", fltFontToUse, GraphicsUnit.Pixel);
			}

			//the height is rounded to whole pixels when drawing in pixels
			if (grfx.PageUnit == GraphicsUnit.Pixel) {
				HRTextFontHeight = (int)(Math.Round(textFont.GetHeight(fltResolution)));
			}
			else {
				HRTextFontHeight = textFont.GetHeight(fltResolution);
			}
		}
		/// <summary>
		/// Returns how many of the 12-bit data characters' bits go unused after binlength bits,
		/// with at least three characters; for 40 bits with expandedStackedSegments = 2, (40+11)/12
		/// = 4, then (4+1+2) mod 2 = 1 adds one, giving 5*12-40 = 20.
		/// </summary>
		int GetUnusedBits(int binlength) {
			int iSegments = 0;

			// Above 252 bits iSegments stays zero, so the result is minus binlength.
			if (binlength <= 252) {
				//Data Characters needed to store this
				if ((iSegments = ((binlength + 11) / 12)) < 3) {
					iSegments = 3;
				} /* data characters + checksum */

				//if even(stacked), add a dummy
				if (((iSegments + 1 + expandedStackedSegments) % expandedStackedSegments) == 1) {
					iSegments++;
				}
			}
			/* return unused bits */
			return iSegments * 12 - binlength;
		}
		private void Databar_Load(object sender, EventArgs e) {

		}
		/// <summary>
		/// Shows the properties dialog box with centimetres as the measure unit.
		/// </summary>
		/// <example> This sample shows the use of the dialog box to set the barcode properties.
		/// <code>
		/// C#
		/// private void button1_Click(object sender, System.EventArgs e)
		/// {
		///    barcode1.ShowPropertiesDialogBox();
		///    }
		/// </code>
		/// </example>
		public void ShowPropertiesDialogBox() {
			ShowPropertiesDialogBox(PropertyPage.supportedUnits.cm);
		}
		/// <summary>
		/// Display the properties dialog box with a measure unit other than default.
		/// </summary>
		/// <example> This sample shows the use of the barcode properties custom measure unit dialog box.
		/// <code>
		/// C#
		/// private void button1_Click(object sender, System.EventArgs e)
		/// {
		///    barcode1.ShowPropertiesDialogBox(PropertyPage.supportedUnits.inch);
		///    }
		/// </code>
		/// </example>
		/// <param name="units">Specifies measure units for the properties dialog</param>

		public void ShowPropertiesDialogBox(PropertyPage.supportedUnits units) {
			// The form is disposed once showPropertyDialogBox returns, so values must be read from
			// the control, not the form.
			PropertyPage.frmBarcodeProperties frmProperties = new PropertyPage.frmBarcodeProperties(this, true);
			frmProperties.showPropertyDialogBox(units);
			frmProperties.Dispose();
		}
	}

	/// <summary>
	/// Holds the constants of one of five value groups; each group's odd and even module counts add
	/// up to 17.
	/// </summary>
	public class ExpandedDataCharacteristics {
		private int groupNumber;
		private int sumOfPreviousGroups;
		private int oddSubsetModules;
		private int evenSubsetModules;
		private int oddWidestElements;
		private int evenWidestElements;
		private int oddSubsetTotalValue;
		private int evenSubsetTotalValue;

		public int GroupNumber {
			get { return groupNumber; }
			set { groupNumber = value; }
		}

		public int SumOfPreviousGroups {
			get { return sumOfPreviousGroups; }
			set { sumOfPreviousGroups = value; }
		}

		public int OddSubsetModules {
			get { return oddSubsetModules; }
			set { oddSubsetModules = value; }
		}

		public int EvenSubsetModules {
			get { return evenSubsetModules; }
			set { evenSubsetModules = value; }
		}

		public int OddWidestElements {
			get { return oddWidestElements; }
			set { oddWidestElements = value; }
		}

		public int EvenWidestElements {
			get { return evenWidestElements; }
			set { evenWidestElements = value; }
		}

		public int OddSubsetTotalValue {
			get { return oddSubsetTotalValue; }
			set { oddSubsetTotalValue = value; }
		}

		public int EvenSubsetTotalValue {
			get { return evenSubsetTotalValue; }
			set { evenSubsetTotalValue = value; }
		}

		/// <summary>
		/// The fields are filled at once, so a new instance is ready to read.
		/// </summary>
		public ExpandedDataCharacteristics(long ValueRange) {
			//when the class is created, the values are set automatically
			SetValues(ValueRange);
		}

		public void ResetCharacteristics(long intNewValueRange) {
			SetValues(intNewValueRange);
		}

		/// <summary>
		/// SumOfPreviousGroups is each group's lowest value, so value minus it is the offset in the
		/// group: 1500 is group 3 with offset 112.
		/// </summary>
		private void SetValues(long iValueRange) {
			// Zero and negative values also fall into group 1.
			if (iValueRange <= 347) {
				groupNumber = 1;
				sumOfPreviousGroups = 0;
				oddSubsetModules = 12;
				evenSubsetModules = 5;
				oddWidestElements = 7;
				evenWidestElements = 2;
				oddSubsetTotalValue = 87;
				evenSubsetTotalValue = 4;
			}
			else if (iValueRange > 347 && iValueRange <= 1387) {
				groupNumber = 2;
				sumOfPreviousGroups = 348;
				oddSubsetModules = 10;
				evenSubsetModules = 7;
				oddWidestElements = 5;
				evenWidestElements = 4;
				oddSubsetTotalValue = 52;
				evenSubsetTotalValue = 20;
			}
			else if (iValueRange > 1387 && iValueRange <= 2947) {
				groupNumber = 3;
				sumOfPreviousGroups = 1388;
				oddSubsetModules = 8;
				evenSubsetModules = 9;
				oddWidestElements = 4;
				evenWidestElements = 5;
				oddSubsetTotalValue = 30;
				evenSubsetTotalValue = 52;
			}
			else if (iValueRange > 2947 && iValueRange <= 3987) {
				groupNumber = 4;
				sumOfPreviousGroups = 2948;
				oddSubsetModules = 6;
				evenSubsetModules = 11;
				oddWidestElements = 3;
				evenWidestElements = 6;
				oddSubsetTotalValue = 10;
				evenSubsetTotalValue = 104;
			}
			else if (iValueRange > 3987 && iValueRange <= 4191) {
				groupNumber = 5;
				sumOfPreviousGroups = 3988;
				oddSubsetModules = 4;
				evenSubsetModules = 13;
				oddWidestElements = 1;
				evenWidestElements = 8;
				oddSubsetTotalValue = 1;
				evenSubsetTotalValue = 204;
			}
		}
	}
}
