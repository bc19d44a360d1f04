/*
 * Sizes and draws a barcode control's symbol on a Graphics surface.
 * CalculateHeightAndWidthOfBarcode builds BarcodeHeightWidth from the symbology, margins, X
 * dimension, bar height, human-readable text and captions. Where text or captions are wider than
 * the bars, it and adjustCaptionCanvasWidth widen the canvas and raise leftMarginPixels so the
 * bars stay centered. DrawDatabarBarcode and DrawDatabarStackedBarcode paint DataBar rows from a
 * string of single-digit element widths, alternating light and dark elements, and add 1X separator
 * lines above composite rows and between stacked rows. Sizing and drawing share fields such as
 * leftMarginPixels, XCoordForBar, hrPos and rows, so drawing places bars from the margin that
 * sizing left behind.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.Databar_Barcode
{
	public partial class Databar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Builds the canvas size up from the margins. Height starts at both top margins, each
		/// symbology branch adds its bar area and width, and then text, captions and the text and
		/// caption width checks can enlarge it. Every DataBar width is read with int.Parse on one
		/// character, so those patterns must hold only digits.
		/// </summary>
		private void CalculateHeightAndWidthOfBarcode(Graphics grfx, string userDataEncoded)
		{
			// Width of one human-readable digit, measured from the second encoded character. The
			// UPC and EAN widths reserve room for digits printed outside the bars.
			float hrTextSize = 0f;

			//Calculate the overall size of the barcode
			BarcodeHeightWidth.Height = topMarginPixels * 2f;
			// hrMarginPixels is added once here; the stacked DataBar branches below replace the
			// height and add it again themselves.
			if (showText)
				BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + hrMarginPixels;
			if (symbology == Symbologies.Code128)
			{
				//NOTE: Be sure to account for extra "startAPattern" and "stopPattern"
				//Be sure to add for CODE128A character and CODE128C encoded double digit start pattern
				BarcodeHeightWidth.Width = leftMarginPixels * 2f;
				// Sets other than C cost 11 modules per encoded character. Example: X of 2 pixels
				// and 10 characters add 220 pixels.
				if (propCode128CharSet != Code128CharacterSets.C)
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + (11f * XDimensionPixels * userDataEncoded.Length);
				else
				{
					// In set C the pattern length includes 3 leading characters, and each later
					// pair of characters is one 11-module symbol, but for a switch to set A, one
					// character. For example, a length of 13 gives 3 + 5 symbols.
					int switches = userDataEncoded.Substring(1, Math.Max(0, userDataEncoded.Length - 3)).Split((char)SWITCH_TO_A).Length - 1;
					// Each switch adds one to the count before halving, so it costs a whole
					// symbol. Example: length 12 with one switch gives (12 - 3 + 1) / 2 = 5
					// symbols.
					int intCode128TextLength = (userDataEncoded.Length - 3 + switches) / 2;
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 11  * XDimensionPixels * 3;
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 11 * XDimensionPixels * intCode128TextLength;
				}
				BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 3 * XDimensionPixels;
				//NOTE: Be sure to account for possible caption text
				BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + barHeightPixels;
			}
			else if (symbology == Symbologies.Ean13)
			{
				// Only EAN-13 makes the digit width depend on showText; the UPC branches measure
				// it even when text is hidden.
				if (showText == true)
					hrTextSize = MeasureStringOnPageUnits(grfx, textFont, userDataEncoded.Substring(1, 1));
				else
					hrTextSize = 0f;
                // Example: X of 2 pixels gives 23 * 2 + 77 * 2 = 200 pixels of bars, plus the
                // digit width and both left margins.
                BarcodeHeightWidth.Width = hrTextSize + leftMarginPixels * 2f;
                BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 23f * XDimensionPixels;
                BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 11f * (7f * XDimensionPixels);
				// The 2-digit supplement wins if both flags are set. Each supplement adds
				// supSeparationPixels plus 20 or 47 X.
				if (blnUPCEANSupplement2)
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + supSeparationPixels + 20f * XDimensionPixels;
				else if (blnUPCEANSupplement5)
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + supSeparationPixels + 47f * XDimensionPixels;
				BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + barHeightPixels;
				// Text on top gets half a font height here, on top of the full font height added
				// after the branches. With text hidden, these UPC and EAN types get the half
				// height there instead.
				if (showTextLocation == HRTextPositions.Top && showText)
					BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + HRTextFontHeight * 0.5f;
			}
			else if (symbology == Symbologies.Ean8)
			{
                BarcodeHeightWidth.Width = leftMarginPixels * 2f;
                BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 11f * XDimensionPixels;
                // Unlike EAN-13, the width scales with the encoded length: a fixed 11 X plus 7 X
                // per character.
                BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + userDataEncoded.Length * (7f * XDimensionPixels);
				if (blnUPCEANSupplement2)
                    BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + supSeparationPixels + 20f * XDimensionPixels;
				else if (blnUPCEANSupplement5)
                    BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + supSeparationPixels + 47f * XDimensionPixels;
				BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + barHeightPixels;
				if (showTextLocation == HRTextPositions.Top && showText)
					BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + HRTextFontHeight * 0.5f;
			}
			else if (symbology == Symbologies.UPCe)
			{
				hrTextSize = MeasureStringOnPageUnits(grfx, textFont, userDataEncoded.Substring(1, 1));
				// The digit width counts twice, once for each side. Every encoded character but
				// two adds 7 X.
				BarcodeHeightWidth.Width = 2f * hrTextSize + leftMarginPixels * 2f;
				BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 12f * XDimensionPixels;
				BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 7f * XDimensionPixels * (userDataEncoded.Length - 2);
				if (blnUPCEANSupplement2 == true)
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + supSeparationPixels + 20f * XDimensionPixels;
				else if (blnUPCEANSupplement5 == true)
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + supSeparationPixels + 47f * XDimensionPixels;
				BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + barHeightPixels;
				if (showTextLocation == HRTextPositions.Top && showText)
					BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + HRTextFontHeight * 0.5f;
			}
			else if (symbology == Symbologies.UPCa)
			{
				hrTextSize = MeasureStringOnPageUnits(grfx, textFont, userDataEncoded.Substring(1, 1));
				// Like UPC-E, reserves two digit widths; the bars are 13 X plus 7 X per encoded
				// character.
				BarcodeHeightWidth.Width = 2f * hrTextSize + leftMarginPixels * 2f;
				BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + 13f * XDimensionPixels;
				BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + userDataEncoded.Length * (7f * XDimensionPixels);
				if (blnUPCEANSupplement2)
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + supSeparationPixels + 20f * XDimensionPixels;
				else if (blnUPCEANSupplement5)
					BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + supSeparationPixels + 47f * XDimensionPixels;
				BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + barHeightPixels;
				if (showTextLocation == HRTextPositions.Top && showText)
					BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + HRTextFontHeight * 0.5f;
			}
			else if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited || symbology == Symbologies.DatabarExpanded || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
			{
                // hrPos is cleared here; the Expanded stacked drawing later sets it to the y it
                // reaches.
                hrPos = 0f;
				float intCalcWidth = 0f;
				int intNoOfModules=0;
                // The linear types sum every width. The stacked types sum only the first half,
                // which is the width of one row.
                if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited || symbology == Symbologies.DatabarExpanded)
                    intNoOfModules = userDataEncoded.Length;
                else
                    intNoOfModules = userDataEncoded.Length / 2;

                int intSegmentsUsed = 0;
                //Adjust width and total height with new numFinderPatterns
                if (symbology == Symbologies.DatabarExpanded && this.expandedStackedSegments <= 22)
                {
                    // An odd segment count is rounded up to even, and each row then takes seg / 2
                    // * 21 widths. Example: 3 or 4 segments give 42 widths per row; 6 give 63.
                    int seg = this.expandedStackedSegments;
                    if ((seg & 1) == 1)
                        seg++;
                    int charsToBreakAt = (seg / 2) * 21;
                    if ((seg & 1) == 1)
                        charsToBreakAt = charsToBreakAt * 13;
                    // Height becomes 1X, plus one bar height per row, plus 3X for each gap between
                    // rows.
                    BarcodeHeightWidth.Height += this.XDimensionPixels * 1f;
                    float userValueForCurrentLoop = 0f;
                    float largestRowValueWidth = 0f;
                    // Each slice is framed by Databar_START_STOP_PATTERN on both sides, the same
                    // way the drawing frames it. Its digits times X give that row's width, and the
                    // canvas takes the widest row. The last slice takes whatever widths remain.
                    for (int l = 0; l < userDataEncoded.Length - 1; l += charsToBreakAt)
                    {
                        string curRow = "";
                        if ((charsToBreakAt + l) >= userDataEncoded.Length)
                        {
                            curRow = Databar_START_STOP_PATTERN + userDataEncoded.Substring(l, userDataEncoded.Length - l) + Databar_START_STOP_PATTERN;
                        }
                        else
                        {
                            curRow = Databar_START_STOP_PATTERN + userDataEncoded.Substring(l, charsToBreakAt) + Databar_START_STOP_PATTERN;
                        }
                        for (int x = 0; x <= curRow.Length - 1; x++)
                            userValueForCurrentLoop = userValueForCurrentLoop + (this.XDimensionPixels * int.Parse(curRow.Substring(x, 1)));
                        if (userValueForCurrentLoop > largestRowValueWidth)
                            largestRowValueWidth = userValueForCurrentLoop;
                        userValueForCurrentLoop = 0f;
                        intSegmentsUsed++;
                        BarcodeHeightWidth.Height += this.barHeightPixels;
                    }
                    BarcodeHeightWidth.Height += (intSegmentsUsed - 1) * 3 * this.XDimensionPixels;
                    intCalcWidth += largestRowValueWidth;
                    if (this.symbology != Symbologies.DatabarExpanded)
                    {
                        MicroPDF417 obMicroPDF417 = new MicroPDF417(0, 0, this.XDimensionPixels, pdf_XtoYRatio, "0", this.ForeColor, this.BackColor, 4, MicroPDF417.MicroPDF417_CompactionModes.Binary, isComposite, applyTilde);
                        if (obMicroPDF417.SymbolWidth > intCalcWidth)
                            intCalcWidth = obMicroPDF417.SymbolWidth;
                        obMicroPDF417 = null;
                    }
                }
                else
                {
                    // Example: widths "1311" with X of 2 give (1 + 3 + 1 + 1) * 2 = 12 pixels.
                    for (int x = 0; x <= intNoOfModules - 1; x++)
                        intCalcWidth = intCalcWidth + (this.XDimensionPixels * int.Parse(userDataEncoded.Substring(x, 1)));

                    BarcodeHeightWidth.Height += this.barHeightPixels;//Only stacked will have a different height, and thus perform the operation below

                }
                intCalcWidth = intCalcWidth + (this.leftMarginPixels * 2f);
                if (symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
                {
                    // Both stacked types get 4 X more than the summed row width.
                    intCalcWidth = intCalcWidth + (this.XDimensionPixels * 4f);
                }
                BarcodeHeightWidth.Width = intCalcWidth;

                if (symbology == Symbologies.DatabarExpanded && this.expandedStackedSegments <= 22)
                {
                    // holdHRFontHeight is read right after this call, so the call must stay ahead
                    // of that read. DrawDatabarBarcode also reserves this height when text sits on
                    // top.
                    this.DrawExpandedHRText(grfx, this.HRText.ToString(), new SolidBrush(this.fontColor), 0, 0, false);
                    if (showText)
                        BarcodeHeightWidth.Height += this.holdHRFontHeight;
                }

                if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited)
                {
                    // Only the single-row types store the computed height in barcodeHeight.
                    this.barcodeHeight = BarcodeHeightWidth.Height;
                }
                else if (symbology == Symbologies.DatabarStacked)
                {
                    float ModuleHeight = 0f,
                    TopBarHeight = 0f,
                    BottomBarHeight = 0f,
                    tmp = 0f;
                    // The rows share 13 module heights: 5 for the top row, 1 for the separator and
                    // 7 for the bottom row. On a pixel page unit each height is truncated to whole
                    // pixels, with a floor of 1. Example: bar height 40 gives 3, 15 and 21, for 39
                    // in all. DrawDatabarStackedBarcode repeats this arithmetic, so the two must
                    // change together.
                    if (grfx.PageUnit == GraphicsUnit.Pixel)
                    {
                        ModuleHeight = (int)(this.barHeightPixels / 13f);
                        if (ModuleHeight < 1)
                            ModuleHeight = 1;
                        TopBarHeight = (int)(ModuleHeight * 5f);
                        BottomBarHeight = (int)(ModuleHeight * 7f);
                        tmp = ModuleHeight;//Model Height == tmp
                    }
                    else
                    {
                        ModuleHeight = this.barHeightPixels / 13f;
                        TopBarHeight = ModuleHeight * 5f;
                        BottomBarHeight = ModuleHeight * 7f;
                        tmp = ModuleHeight; //Model Height == tmp
                    }

                    // Replaces the height built so far, so the bar height and hrMargin added
                    // earlier are counted once, not twice.
                    BarcodeHeightWidth.Height = tmp + TopBarHeight + BottomBarHeight + 2 * this.topMarginPixels;

                    if (this.showText)
                        BarcodeHeightWidth.Height += this.hrMarginPixels;
                }
                else if (symbology == Symbologies.DatabarStackedOmnidirectional)
                {
                    // Two full bar heights with a 3X gap between them. Example: bar height 40 and
                    // X of 2 give 86, plus both top margins.
                    BarcodeHeightWidth.Height = ((this.barHeightPixels * 2f) + (3f * this.XDimensionPixels)) + (2 * this.topMarginPixels);
                    if (this.showText)
                        BarcodeHeightWidth.Height += this.hrMarginPixels;
                }
			}
			// MicroPDF417 never gets the font height. With text hidden, only UPC and EAN keep half
			// a font height.
			if (showText == true && symbology != Symbologies.MicroPDF417)
				BarcodeHeightWidth.Height += HRTextFontHeight;
			else if(!showText)
			{
				if(symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13)
                    BarcodeHeightWidth.Height += HRTextFontHeight * 0.5f;
			}
			// Caption rows add height only for non-empty captions; their widths are checked in
			// adjustCaptionCanvasWidth.
			if (captionAbove != "")
				BarcodeHeightWidth.Height += captionTopSpacePixels + CaptionTextFontHeightAbove;
			if (captionBelow != "")
				BarcodeHeightWidth.Height += captionBottomSpacePixels + CaptionTextFontHeightBelow;
            ////End calculating barcode height

			//Calculate the human readable width of the barcode and adjust total barcode width accordingly
			HRTextWidth = 0;
			if (showText == true)
			{
				// When the measured text is wider than the canvas, the canvas becomes the text
				// width plus both margins, and leftMarginPixels grows to keep the bars centered.
				// Example: width 200 with margin 10 holds 180 of bars; text 250 gives width 270
				// and margin (270 - 180) / 2 = 45. The drawing methods start bars at
				// leftMarginPixels, so they follow this change.
				HRTextWidth = MeasureStringOnPageUnits(grfx, textFont, HRText.ToString());
				//Don't change Databar Expanded as it could end up being a large row count barcode
				if (symbology != Symbologies.DatabarExpanded)
				{
				if (HRTextWidth > BarcodeHeightWidth.Width)
				{
					float tmp = BarcodeHeightWidth.Width - (leftMarginPixels * 2f);
					BarcodeHeightWidth.Width = HRTextWidth + (leftMarginPixels * 2f);
					leftMarginPixels = (BarcodeHeightWidth.Width - tmp) / 2f;
				}
			}
			}
			else
				HRTextWidth = 0;
			// Runs last, so captions are compared with the width already widened for text.
			adjustCaptionCanvasWidth(grfx);
		}

		/// <summary>
		/// Widens the canvas to the wider caption, without adding margins, and recenters the bars
		/// by raising leftMarginPixels.
		/// </summary>
		private void adjustCaptionCanvasWidth(Graphics grfx)
		{

			// The bar width is taken once, before both checks, so the second caption recenters
			// against the same bars. Example: width 270, margin 45 and bars 180; a 300-wide
			// caption below gives width 300 and margin 60, then a 320-wide caption above gives
			// width 320 and margin 70.
			float tmp = BarcodeHeightWidth.Width - (2f * leftMarginPixels);

			// Measures with grfx.MeasureString directly, unlike the text check in the sizing
			// method. The width only ever grows here.
			if (BarcodeHeightWidth.Width < grfx.MeasureString(captionBelow.ToString(), captionFontBelow).Width)
			{
				BarcodeHeightWidth.Width = grfx.MeasureString(captionBelow.ToString(), captionFontBelow).Width;
				leftMarginPixels = (BarcodeHeightWidth.Width - tmp) / 2f;
			}

			if (BarcodeHeightWidth.Width < grfx.MeasureString(captionAbove.ToString(), captionFontAbove).Width)
			{
				BarcodeHeightWidth.Width = grfx.MeasureString(captionAbove.ToString(), captionFontAbove).Width;
				leftMarginPixels = (BarcodeHeightWidth.Width - tmp) / 2f;
			}
		}

		/// <summary>
		/// Paints a DataBar symbol from element widths, one digit each, with the first element
		/// light. It first builds the y position, then draws an optional composite separator, then
		/// either the Expanded stacked rows or a single linear row of barHeightPixels.
		/// </summary>
		private void DrawDatabarBarcode(Graphics grfx, string WideNarrowPattern)
		{
			///DO NOT GIVE THIS METHOD THE ORIGINALY STRING
			///GIVE THIS METHOD A STRING WITH ONLY MODULES AND NOT CHECKSUM, QUIET ZONE, AND INFORMATION STRING
			bool blnDrawBar = false;//Setup for start bar
			// Width in pixels of the element being drawn: its digit times X.
			float fltPostPlace = 0f;
			 

			SolidBrush aBrush= new SolidBrush(this.ForeColor);

			#region calcTopMarginAndCaptionPlacement

			////Place upper margin
			float topMarginPlusCaptionSpacing = topMarginPixels + this.mYOffset;

			//If there is a caption on top leave room
			if (captionAbove != "")
				topMarginPlusCaptionSpacing += captionTopSpacePixels + CaptionTextFontHeightAbove;

			// The composite space goes above the text space. The separator drawn 1X above this y
			// therefore sits right on top of the row, with the composite and any top text above
			// it.
			if (isComposite)//Leave room for composite bar if needed
				topMarginPlusCaptionSpacing += compositeHeightPixels;

			//Make room to draw text if showTextLocation is above and text is being displayed
			if (showText && showTextLocation == HRTextPositions.Top)
			{
				topMarginPlusCaptionSpacing += HRTextFontHeight + hrMarginPixels;
				// Expanded also reserves holdHRFontHeight, matching the height the sizing pass
				// adds for it.
				if (symbology == Symbologies.DatabarExpanded)
					topMarginPlusCaptionSpacing += holdHRFontHeight;
			}
			#endregion

			#region DrawTopComposite

			if (isComposite && this.symbology == Symbologies.DatabarLimited) 
			{
				// Total module count, the sum of all width digits.
				int intCheckPosition = 0;
				//Loop through the encoded values, seperate the bit values, and draw the correct bars
				//in compliance with Databar Barcodes Standard
				for (int i = 0; i <= WideNarrowPattern.Length - 1; i++)
					intCheckPosition += int.Parse(WideNarrowPattern.Substring(i, 1));

				// This composite separator loop walks every module. The first 4 and last 4
				// modules are always left light, and only modules of dark elements in between are
				// filled.
				int j = 0, x = 0;
				// The row's first element is light, so marking it dark fills the row's complement.
				bool markDark = true;
				XCoordForBar = leftMarginPixels + mXOffset;
				int k = 1;
				while (k <= intCheckPosition)
				{
					x = int.Parse(WideNarrowPattern.Substring(j, 1));//Loop through each character and draw it's module in proportion
					for (int y = 1; y <= x; y++)
					{
						if (k > 4)
						{

							if (markDark && k <= (intCheckPosition - 4))
							{
								aBrush.Color = this.ForeColor;

                                grfx.FillRectangle(aBrush, this.XCoordForBar, topMarginPlusCaptionSpacing - XDimensionPixels, this.XDimensionPixels, this.XDimensionPixels);
							}
						}
						k += 1;
                        XCoordForBar += XDimensionPixels;
					}
					j += 1;
				   markDark = !markDark;
				}
			}
			else if (isComposite && this.symbology == Symbologies.DatabarExpanded)
			{
                // Uses the same row split as the stacked drawing, so the separator covers only the
                // first row's widths, framed by the start/stop pattern.
                int seg = this.expandedStackedSegments;
                if ((seg & 1) == 1)
                    seg++;
                string userDataForCurrentLoop = "";
                int charsToBreakAt = (seg / 2) * 21;
                if ((seg & 1) == 1)
                    charsToBreakAt = charsToBreakAt * 13;
                if (charsToBreakAt >= WideNarrowPattern.Length)
                {
                    userDataForCurrentLoop = Databar_START_STOP_PATTERN + WideNarrowPattern.Substring(0, WideNarrowPattern.Length) + Databar_START_STOP_PATTERN;
                }
                else
                {
                    userDataForCurrentLoop = Databar_START_STOP_PATTERN + WideNarrowPattern.Substring(0, charsToBreakAt) + Databar_START_STOP_PATTERN;
                }
                // The finder patterns of the row start at module 19 and every 49 modules on.
                DrawDatabarCompositeSeparator(grfx, aBrush, userDataForCurrentLoop, topMarginPlusCaptionSpacing, 19, 49);
				XCoordForBar = leftMarginPixels + mXOffset;
			}
			else if (isComposite && (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated))
			{
				// The finder patterns start at modules 18 and 63.
				DrawDatabarCompositeSeparator(grfx, aBrush, WideNarrowPattern, topMarginPlusCaptionSpacing, 18, 45);
			}
			#endregion

			// Every drawing path below starts at the left margin plus the x offset.
			XCoordForBar = leftMarginPixels + mXOffset;
			#region Expanded Stacked
			if (this.symbology == Symbologies.DatabarExpanded && this.expandedStackedSegments <= 22)
			{
				// rows is reset here and ends as segToPrint, which is one more than the number of
				// rows drawn: three rows leave 4.
				rows = 0;

				float x = XCoordForBar;
				int userDataPosition = 0;
				int segToPrint = 1;
				int charsToBreakAt = 0;
				int seg = this.expandedStackedSegments;
				if ((seg & 1) == 1)
					seg++;
				charsToBreakAt = (seg / 2) * 21;
				if ((seg & 1) == 1)
					charsToBreakAt = charsToBreakAt * 13;

				// The one-element starting arrays mean no previous row exists, so the separator
				// block is skipped for the first row. After each row, userValue holds that row's
				// modules.
				int[] tmpArr = {5};
                int[] userValue = tmpArr;

				int[] tmpArr2 = {5};
                int[] userValueForCurrentLoop = tmpArr2;

				// Collects the current row's modules, 1 for dark and 0 for light; it is cleared
				// after each row.
				ArrayList userArr = new System.Collections.ArrayList();

				userDataPosition = 0;
				while (userDataPosition < WideNarrowPattern.Length - 1)
				{
					// Each later row moves down one bar height plus the 3X separator gap; from the
					// third row on it moves one more X.
					if (segToPrint != 1)
					{
						fltPostPlace = this.XDimensionPixels;
						topMarginPlusCaptionSpacing += 3f * this.XDimensionPixels + this.barHeightPixels;
						XCoordForBar = x;
					}
					string userDataForCurrentLoop = "";
					if ((charsToBreakAt + userDataPosition) >= WideNarrowPattern.Length)
					{
						userDataForCurrentLoop = Databar_START_STOP_PATTERN + WideNarrowPattern.Substring(userDataPosition, WideNarrowPattern.Length - userDataPosition) + Databar_START_STOP_PATTERN;
					}
					else
					{
						userDataForCurrentLoop = Databar_START_STOP_PATTERN + WideNarrowPattern.Substring(userDataPosition, charsToBreakAt) + Databar_START_STOP_PATTERN;
					}
					// When seg is a multiple of 4, even-numbered rows are read right to left.
					// Example: 3 or 4 segments reverse rows 2, 4 and so on; 2 segments reverse
					// none.
					if (((~segToPrint) & 1) == 1 && seg % 4 == 0)
						userDataForCurrentLoop = Reverse(userDataForCurrentLoop);
					bool isLastRow = false;
					// A short final even row, when numFinderPatterns is odd, is put back left to
					// right and its first width is forced to 2.
					if (userDataForCurrentLoop.Length < (charsToBreakAt) && (numFinderPatterns & 1) == 1 && segToPrint % 2 == 0 && seg % 4 == 0)
					{
						userDataForCurrentLoop = Reverse(userDataForCurrentLoop);
						userDataForCurrentLoop = "2" + userDataForCurrentLoop.Substring(1, userDataForCurrentLoop.Length - 1);
						isLastRow = true;
					}
					// A reversed row begins with what was the last element, so its drawing starts
					// dark; other rows start light.
					if (segToPrint % 2 == 0 && !isLastRow)
						blnDrawBar = true;
					else
						blnDrawBar = false;
					segToPrint += 1;
					if (segToPrint > 3)
						topMarginPlusCaptionSpacing += this.XDimensionPixels * 1f;
					// Draws each element and appends its modules. userValueForCurrentLoop is
					// rebuilt from userArr after each element, so after the loop it holds the
					// whole row.
					for (int i = 0; i <= userDataForCurrentLoop.Length - 1; i++)
					{
						fltPostPlace = this.XDimensionPixels * int.Parse(userDataForCurrentLoop.Substring(i, 1));
						for (int l = 0; l < int.Parse(userDataForCurrentLoop.Substring(i, 1)); l++)
						{
							userArr.Add(Convert.ToInt32(blnDrawBar));
						}
                        userValueForCurrentLoop = (int[])userArr.ToArray(typeof(Int32));
						if (blnDrawBar)
						{
                            grfx.FillRectangle(aBrush, this.XCoordForBar, topMarginPlusCaptionSpacing, fltPostPlace, this.barHeightPixels);
						}
						blnDrawBar = !blnDrawBar;
						XCoordForBar = XCoordForBar + fltPostPlace;
					}
					// Skipped for the first row, whose userValue still has one entry.
					if (userValue.Length > 1)
					{
						int overRideBarFlag = 0;
						XCoordForBar = x;
						// The separator block is drawn in the 3X gap above the current row: the
						// previous row's complement, then an alternating middle line, then this
						// row's complement. Each is walked in its row's reading direction, so over
						// a right-to-left row the finder's light modules alternate from the right.
						// A short last row moves its finders one module right (the special case's
						// 2-module space, which also adds a fifth light module at the start) or,
						// read right to left without its last character, 17 modules left. Finders
						// repeat every 49 modules.
						bool previousRowReversed = segToPrint % 2 == 0 && seg % 4 == 0;
						bool rowReversed = segToPrint % 2 == 1 && seg % 4 == 0 && !isLastRow;
						int finderStart = rowReversed && (userDataForCurrentLoop.Length - 4) % 21 != 0 ? 2 : isLastRow ? 20 : 19;
						// Backs up 3X from the row's top, so the three separator lines land at 3X,
						// 2X and 1X above the row.
						topMarginPlusCaptionSpacing -= 3 * this.XDimensionPixels;
						for (int n = 0; n < userValue.Length; n++)
						{
							int i = previousRowReversed ? userValue.Length - 1 - n : n;
							fltPostPlace = this.XDimensionPixels;

                            // The 4 modules at each end stay light. Inside the finder ranges, runs
                            // of light modules alternate instead of being filled solid.
                            if (i < 4 || i >= userValue.Length - 4)
                            {
								blnDrawBar = false;
							}
							else if (i >= 19 && (i - 19) % 49 < 15)
							{
								// A dark row module stays light here and restarts the alternation,
								// so the next light module is filled.
								if (userValue[i] == 1)
								{
									blnDrawBar = false;
									overRideBarFlag = 0;
								}
								else if (userValue[i] == 0)
								{
									if (overRideBarFlag == 0)
									{
										blnDrawBar = true;
										overRideBarFlag = 1;
									}
									else if (overRideBarFlag == 1)
									{
										blnDrawBar = false;
										overRideBarFlag = 0;
									}
								}
							}
							else if (userValue[i] == 1)
								blnDrawBar = false;
							else
								blnDrawBar = true;
							if (blnDrawBar)
							{
                                // The position comes from the module index, so reversed walks
                                // still put each module over its own column; XCoordForBar is only
                                // advanced.
                                grfx.FillRectangle(aBrush, x + i * this.XDimensionPixels, topMarginPlusCaptionSpacing, fltPostPlace, this.XDimensionPixels);
							}
							XCoordForBar = XCoordForBar + fltPostPlace;
						}
						topMarginPlusCaptionSpacing += this.XDimensionPixels;
						XCoordForBar = x;

						// The middle line spans the previous row's module count. Indexes 0 to 4
						// and the last 4 are forced light while the toggle keeps running, so the
						// first dark module is 5, then every second one.
						for (int i = 0; i < userValue.Length; i++)
						{
							fltPostPlace = this.XDimensionPixels;

							if (i <= 4 || i >= userValue.Length - 4)
								blnDrawBar = false;
							if (blnDrawBar)
							{
                                grfx.FillRectangle(aBrush, this.XCoordForBar, topMarginPlusCaptionSpacing, fltPostPlace, this.XDimensionPixels);
							}
							blnDrawBar = !blnDrawBar;
							XCoordForBar = XCoordForBar + fltPostPlace;
						}
						XCoordForBar = x;
						topMarginPlusCaptionSpacing += this.XDimensionPixels;
						XCoordForBar = leftMarginPixels + mXOffset;
						overRideBarFlag = 0;
						for (int n = 0; n < userValueForCurrentLoop.Length; n++)
						{
							int i = rowReversed ? userValueForCurrentLoop.Length - 1 - n : n;
							fltPostPlace = this.XDimensionPixels;
							// A last row keeps five light modules at its start, matching the
							// 2-wide first space it was given.
							if (i < (isLastRow ? 5 : 4) || i >= userValueForCurrentLoop.Length - 4)
								blnDrawBar = false;
							else if (i >= finderStart && (i - finderStart) % 49 < 15)
							{
								// With SpecialCaseStackedOmni set, finder modules ignore the row:
								// they are all dark for the row starting at data position 28 and
								// all light otherwise.
								if (this.SpecialCaseStackedOmni == false)
								{
									if (userValueForCurrentLoop[i] == 1)
									{
										blnDrawBar = false;
										overRideBarFlag = 0;
									}
									else if (overRideBarFlag == 0)
									{
										blnDrawBar = true;
										overRideBarFlag = 1;

									}
									else if (overRideBarFlag == 1)
									{
										blnDrawBar = false;
										overRideBarFlag = 0;
									}
								}
								else if (userDataPosition == 28)
								{
									blnDrawBar = true;
								}
								else
								{
									blnDrawBar = false;
								}
							}
							else if (userValueForCurrentLoop[i] == 1)
								blnDrawBar = false;
							else
								blnDrawBar = true;
							if (blnDrawBar)
							{
                                grfx.FillRectangle(aBrush, x + i * this.XDimensionPixels, topMarginPlusCaptionSpacing, fltPostPlace, this.XDimensionPixels);
							}
							XCoordForBar = XCoordForBar + fltPostPlace;
						}
					}
                    // hrPos keeps the y reached by the most recent row.
                    hrPos = topMarginPlusCaptionSpacing;
					userValue = userValueForCurrentLoop;
					userArr.Clear();
					userDataPosition = userDataPosition + charsToBreakAt;
				}
				rows = segToPrint;
			}
			#endregion
			#region addbarcode
			else
			{
				// Linear path: each digit is one element, alternating light then dark, all
				// barHeightPixels tall.
				for (int i = 0; i <= WideNarrowPattern.Length - 1; i++)
				{
					fltPostPlace = this.XDimensionPixels * int.Parse(WideNarrowPattern.Substring(i, 1));

					if (blnDrawBar)
					{
						aBrush.Color = ForeColor;

                        grfx.FillRectangle(aBrush, XCoordForBar, topMarginPlusCaptionSpacing, fltPostPlace, barHeightPixels);
					}
					blnDrawBar = !blnDrawBar;
					XCoordForBar = XCoordForBar + fltPostPlace;
				}
			}
			#endregion
			
			aBrush.Dispose();
			aBrush = null;
		}

		/// <summary>
		/// The separator between a composite component and the DataBar row of widths (one digit an
		/// element, a space first), 1X high right above y: the complement of the row's modules with
		/// the first and last 4 modules light, and over the spaces of each finder pattern (the 15
		/// modules from firstFinder and every finderStep modules on) dark and light modules in turn,
		/// dark first after a bar (ISO/IEC 24723).
		/// </summary>
		private void DrawDatabarCompositeSeparator(Graphics grfx, SolidBrush aBrush, string widths, float y, int firstFinder, int finderStep)
		{
			// Expands the widths to modules, '0' for light at even indexes and '1' for dark at odd
			// ones. Example: "131" gives "01110".
			System.Text.StringBuilder modules = new System.Text.StringBuilder();
			for (int i = 0; i < widths.Length; i++)
				modules.Append(i % 2 == 0 ? '0' : '1', int.Parse(widths.Substring(i, 1)));
			aBrush.Color = ForeColor;
			bool dark = true;
			// Visits only modules 4 through Length - 5, which leaves 4 light modules at each end.
			for (int m = 4; m < modules.Length - 4; m++)
			{
				// A finder window counts only if all 15 of its modules fit in the row; a partial
				// window at the end is treated as outside.
				bool inFinder = m >= firstFinder && (m - firstFinder) % finderStep < 15 && m - (m - firstFinder) % finderStep + 15 <= modules.Length;
				if (modules[m] == '0' && (dark || !inFinder))
					grfx.FillRectangle(aBrush, leftMarginPixels + mXOffset + m * XDimensionPixels, y - XDimensionPixels, XDimensionPixels, XDimensionPixels);
				// dark resets to true outside finders and on any row bar, and flips on a row space
				// inside a finder. Example: three finder spaces after a bar are filled, skipped,
				// then filled.
				dark = !inFinder || modules[m] == '1' || !dark;
			}
		}

		/// <summary>
		/// Returns the characters in reverse order by XOR-swapping from both ends inward; an odd
		/// middle character stays put. Example: "1234" becomes "4321".
		/// </summary>
		private string Reverse(string str)
		{
			char[] arr = str.ToCharArray();
			for (int i = 0, j = str.Length - 1; i < j; i++, j--)
			{
				arr[i] ^= arr[j];
				arr[j] ^= arr[i];
				arr[i] ^= arr[j];
			}
			return new string(arr);
		}



		/// <summary>
		/// Draws DataBar Stacked from 46 widths. The first 23 plus the start/stop pattern form the
		/// top row, the pattern plus the last 23 form the bottom row, and a one-module-high
		/// separator between them is built from both rows. A shorter pattern makes Substring throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void DrawDatabarStackedBarcode(Graphics grfx, string WideNarrowPattern)
		{
			float moduleHeight = 0f,
			topBarHeight = 0f,
			bottomBarHeight = 0f,
			tmp = 0f;
			// Same 5 + 1 + 7 split of barHeightPixels as the sizing method, so the drawn rows fill
			// the height it reserved.
			if (grfx.PageUnit == GraphicsUnit.Pixel)
			{
				moduleHeight = (int)(this.barHeightPixels / 13f);
				if (moduleHeight < 1)
					moduleHeight = 1;
				topBarHeight = (int)(moduleHeight * 5f);
				bottomBarHeight = (int)(moduleHeight * 7f);
				tmp = moduleHeight;
			}
			else
			{
				moduleHeight = this.barHeightPixels / 13f;
				topBarHeight = moduleHeight * 5f;
				bottomBarHeight = moduleHeight * 7f;
				tmp = moduleHeight;
			}
			// Module maps for the separator, 1 for dark and 0 for light. A row wider than 50
			// modules would throw IndexOutOfRangeException.
			int[] topPattern = new int[50];
			int[] bottomPattern = new int[50];
			int barPlacement = 0;
			String topBarPattern = WideNarrowPattern.Substring(0, 23);
			String bottomBarPattern = WideNarrowPattern.Substring(23, 23);
			int counter = 0;

			topBarPattern += Databar_START_STOP_PATTERN;
			bottomBarPattern = Databar_START_STOP_PATTERN + bottomBarPattern;

			// markDark is not reset between the rows, so the bottom row's first element is dark
			// only when the top row has an odd number of elements.
			bool markDark = false;
			float fltPostPlace = 0f;

			XCoordForBar = leftMarginPixels + mXOffset;
			float postBarWidthYPosition = topMarginPixels + mYOffset;

			if (captionAbove != "")
				postBarWidthYPosition += captionTopSpacePixels + CaptionTextFontHeightAbove;
			// A composite reserves compositeHeightPixels plus one extra X above the top row.
			if (isComposite)
				postBarWidthYPosition += compositeHeightPixels + XDimensionPixels;
			if (showText && showTextLocation == HRTextPositions.Top)
				postBarWidthYPosition += HRTextFontHeight + hrMarginPixels;

			if (isComposite)
			{
				// The finder pattern of the top row starts at module 18.
				SolidBrush aSolidBrush = new SolidBrush(this.ForeColor);
				// The separator uses only the top row's widths, closed at the right end by the
				// start/stop pattern.
				DrawDatabarCompositeSeparator(grfx, aSolidBrush, topBarPattern, postBarWidthYPosition, 18, 45);
				aSolidBrush.Dispose();
			}
			for (int i = 0; i <= topBarPattern.Length - 1; i++)
			{
				int tmpInt = int.Parse(topBarPattern.Substring(i, 1));
				fltPostPlace = this.XDimensionPixels * int.Parse(topBarPattern.Substring(i, 1));
				if (markDark)
				{
					SolidBrush aSolidBrush = new SolidBrush(this.ForeColor);

                    grfx.FillRectangle(aSolidBrush, XCoordForBar, postBarWidthYPosition, fltPostPlace, topBarHeight);
					aSolidBrush.Dispose();
					aSolidBrush = null;
					for (int k = 0; k < tmpInt; k++)
						topPattern[barPlacement++] = 1;
				}
				else
					for (int k = 0; k < tmpInt; k++)
						topPattern[barPlacement++] = 0;
				markDark = !markDark;
				XCoordForBar = XCoordForBar + fltPostPlace;
			}

			XCoordForBar = leftMarginPixels + mXOffset;
			barPlacement = 0;
			for (int i = 0; i <= bottomBarPattern.Length - 1; i++)
			{
				int tmpInt = int.Parse(bottomBarPattern.Substring(i, 1));
				fltPostPlace = this.XDimensionPixels * int.Parse(bottomBarPattern.Substring(i, 1));
				if (markDark)
				{
					SolidBrush aSolidBrush = new SolidBrush(this.ForeColor);

                    // The bottom row starts below the top row and the separator's module height.
                    grfx.FillRectangle(aSolidBrush, XCoordForBar, postBarWidthYPosition + topBarHeight + tmp, fltPostPlace, bottomBarHeight);
					aSolidBrush.Dispose();
					aSolidBrush = null;
					for (int k = 0; k < tmpInt; k++)
						bottomPattern[barPlacement++] = 1;
				}
				else
					for (int k = 0; k < tmpInt; k++)
						bottomPattern[barPlacement++] = 0;
				markDark = !markDark;
				XCoordForBar = XCoordForBar + fltPostPlace;
			}

			// Walks modules 0 to 47. The first and last 4 are light; a column dark in both rows is
			// light, and one light in both rows is dark. Where the rows differ, modules alternate:
			// dark unless the module before was drawn dark. Example: three differing modules after
			// a light one give dark, light, dark.
			XCoordForBar = leftMarginPixels + mXOffset;
			counter = 0;
			for (int i = 0; i <= 47; i++)
			{
				fltPostPlace = this.XDimensionPixels;
				if (i <= 3 || i >= 44)
					markDark = false;
				else if (topPattern[i] == bottomPattern[i] && topPattern[i] == 1)
					markDark = false;
				else if (topPattern[i] == bottomPattern[i] && topPattern[i] == 0)
					markDark = true;
				else if (counter == 0)
					markDark = true;
				else
					markDark = false;
				if (markDark)
				{
					SolidBrush aSolidBrush = new SolidBrush(this.ForeColor);

                    grfx.FillRectangle(aSolidBrush, this.XCoordForBar, postBarWidthYPosition + topBarHeight, fltPostPlace, tmp);
					aSolidBrush.Dispose();
					aSolidBrush = null;
					counter = 1;
				}
				else
					counter = 0;
				XCoordForBar = XCoordForBar + fltPostPlace;
			}
		}
        
        private void DrawDatabarStackedExpanded(Graphics grfx, string WideNarrowPattern)
		{
		}
	}
}
