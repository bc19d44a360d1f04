/*
 * Draws the two-row stacked omnidirectional DataBar symbol, lays out and draws human-readable text
 * and captions, converts centimetre settings into drawing units, and sizes, rotates and records
 * the control's image into a metafile. All of this is part of the Databar control. Every drawing
 * method reads the margin, module and height fields that CalculateSizesInPixels or
 * CalculateSizesInches fill, so one of those must run first. DrawExpandedHRText adds the extra
 * line heights it uses to holdHRFontHeight and clears extraPDFWidth. DrawBottomCaption then reads
 * and clears holdHRFontHeight, so the expanded text must be laid out before the bottom caption on
 * every paint. CreateImageObject records a full PaintEntryPoint pass into a metafile and stores a
 * copy in picture.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.Databar_Barcode
{
    /// <summary>
    /// This control can be added to your web forms or windows forms to create .NET Databar+ barcodes. Change the properties as specified to produce the desired results.</summary>
    public partial class Databar : UserControl
    {
        #region Keyboard/Stacked Omni Code

        /// <summary>
        /// This is an internal sub that draws the barcode image. It is based off of the
        /// OnPaint. Separated for use by other subs.
        /// </summary>
        /// <param name="grfx">The graphics object to print to.</param>
        private void DrawDatabarStackedOmni(Graphics grfx, string WideNarrowPattern)
        {
            // Local copy of the module width. It sets the height of each one-module separator row
            // and of the three-module gap between the two bar rows.
            float XDimInPixels = XDimensionPixels;
            // Each buffer holds one flag per module of its row: 1 for dark, 0 for light. A row
            // whose digits add up to more than 50 modules would throw IndexOutOfRangeException.
            int[] build1 = new int[50];
            int[] build2 = new int[50];
            int buildCount = 0;
            string DatabarStackedString1;
            string DatabarStackedString2;
            // WideNarrowPattern must hold at least 46 digits. The first 23 are the top row and the
            // next 23 the bottom row. A shorter string throws ArgumentOutOfRangeException.
            DatabarStackedString1 = WideNarrowPattern.Substring(0, 23);
            DatabarStackedString2 = WideNarrowPattern.Substring(23, 23);
            // The start/stop pattern goes after the top row but before the bottom row, so it sits
            // on the right of row 1 and on the left of row 2.
            DatabarStackedString1 = DatabarStackedString1 + Databar_START_STOP_PATTERN;
            DatabarStackedString2 = Databar_START_STOP_PATTERN + DatabarStackedString2;
            // drawBlack starts false, so the first element of the top row is a light space. It is
            // not reset between the two row loops, so the bottom row starts with whatever colour
            // the top row's last toggle left.
            bool drawBlack = false;
            float BarWidth = 0f;

            //Draw the barcode image
            XCoordForBar = leftMarginPixels + mXOffset;
            // The top of the bars is built by stacking, in order: the top margin and offset, the
            // top caption, the composite height, and the human-readable text.
            float YCoordForStartingBar = (topMarginPixels + mYOffset);

            //If the user has set the top caption
            if (captionAbove != "")
            {
                YCoordForStartingBar += (captionTopSpacePixels + CaptionTextFontHeightAbove);
            }

            // In a composite symbol the linear rows move down by the composite area, and a
            // separator derived from the top row is drawn at that height before the rows.
            if (isComposite)
            {
                YCoordForStartingBar += compositeHeightPixels;
                // With top text on a composite, the text height is reserved here, and the later
                // non-composite check skips it so it is not added twice.
                if (showText && showTextLocation == HRTextPositions.Top)
                {
                    YCoordForStartingBar += HRTextFontHeight + hrMarginPixels;
                }

                // The separator over the top row, whose finder pattern starts at module 18.
                SolidBrush fgbrush = new SolidBrush(ForeColor);
                // The brush is created and disposed around this one call.
                DrawDatabarCompositeSeparator(grfx, fgbrush, DatabarStackedString1, YCoordForStartingBar, 18, 45);
                fgbrush.Dispose();
            }
            // XCoordForBar is a field shared with other drawing code. It is reset here so the top
            // row starts at the left margin whatever the separator call left in it.
            XCoordForBar = leftMarginPixels + mXOffset;
            //Skip past the height of the human readable string, plus whitespace
            if (showText && showTextLocation == HRTextPositions.Top && !isComposite)
            {
                YCoordForStartingBar += HRTextFontHeight + hrMarginPixels;
            }
            //Loop through the topmost row first
            int subStringIndex = 0;
            // count is the width of the current element in modules. It is the number of flags the
            // element adds to the build buffer.
            int count = 0;

            // Each character is one digit giving an element width in modules. For example, digit 3
            // with XDimensionPixels 2 gives a 6-unit-wide element. A non-digit character makes
            // int.Parse throw FormatException.
            for (int i = 0; i <= DatabarStackedString1.Length - 1; i++)
            {
                count = int.Parse(DatabarStackedString1.Substring(i, 1));
                BarWidth = XDimensionPixels * int.Parse(DatabarStackedString1.Substring(i, 1));
                if (drawBlack)
                {
                    SolidBrush fgbrushfg = new SolidBrush(ForeColor);
                    // The top row fills the full bar height starting at YCoordForStartingBar.
                    grfx.FillRectangle(fgbrushfg, XCoordForBar, YCoordForStartingBar, BarWidth, barHeightPixels);
                    fgbrushfg.Dispose();
                    fgbrushfg = null;
                    for (int i2 = 0; i2 < count; i2++)
                    {
                        build1[buildCount++] = (1);
                    }
                }
                else
                {
                    for (int i2 = 0; i2 < count; i2++)
                    {
                        build1[buildCount++] = (0);
                    }
                }

                // Elements alternate between space and bar, so the colour flips after every digit
                // whatever its width.
                drawBlack = !(drawBlack);
                XCoordForBar += BarWidth;
            }
            //Loop through the bottom-most row

            XCoordForBar = leftMarginPixels + mXOffset;
            //Reset the buildstring
            buildCount = 0;

            // The bottom row is laid out the same way, and its module flags go into build2
            // starting again from index 0.
            for (int i = 0; i <= DatabarStackedString2.Length - 1; i++)
            {
                count = int.Parse(DatabarStackedString2.Substring(i, 1));
                BarWidth = XDimensionPixels * int.Parse(DatabarStackedString2.Substring(i, 1));
                if (drawBlack)
                {
                    SolidBrush fgbrushfg = new SolidBrush(ForeColor);
                    // The bottom row starts one bar height plus three module heights below the top
                    // row. That gap holds the three separator rows drawn below.
                    grfx.FillRectangle(fgbrushfg, XCoordForBar, YCoordForStartingBar + barHeightPixels + XDimInPixels * 3.0f, BarWidth, barHeightPixels);
                    fgbrushfg.Dispose();
                    fgbrushfg = null;
                    for (int i2 = 0; i2 < count; i2++)
                    {
                        build2[buildCount++] = (1);
                    }
                }
                else
                {
                    for (int i2 = 0; i2 < count; i2++)
                    {
                        build2[buildCount++] = (0);
                    }
                }

                drawBlack = !(drawBlack);
                XCoordForBar += BarWidth;
            }
            // Three one-module-high separator rows are drawn next, at offsets barHeight, barHeight
            // + X and barHeight + 2X, each 50 modules wide.
            XCoordForBar = leftMarginPixels + mXOffset;
            //Reset the number of bars drawn, because we're going to draw again...
            subStringIndex = 0;
            //Loop through one "row" of bars
            for (int i = 0; i <= 49; i++)
            {
                BarWidth = XDimInPixels;

                // Modules 0–3 and 46–49 of each outer separator row are always light.
                if (i >= 0 && i <= 3)
                {
                    drawBlack = false;
                }
                else if (i >= 46 && i <= 49)
                {
                    drawBlack = false;
                }
                else if (i >= 18 && i <= 31)
                {
                    // Over modules 18–31 the separator is the complement of the top row, but
                    // thinned so that no two dark modules touch. After a dark module, the next
                    // light-in-row module stays light. For example, build1[18..21] = 0,0,0,1 gives
                    // dark, light, dark, light.
                    if (build1[i] == 1)
                    {
                        drawBlack = false;
                        subStringIndex = 0;
                    }
                    else if (subStringIndex == 0)
                    {
                        drawBlack = true;
                        subStringIndex = 1;
                    }
                    else
                    {
                        drawBlack = false;
                        subStringIndex = 0;
                    }
                }
                else if (build1[i] == 1)
                {
                    drawBlack = false;
                }
                else
                {
                    drawBlack = true;
                }

                if (drawBlack == true)
                {
                    SolidBrush fgbrushfg = new SolidBrush(ForeColor);
                    grfx.FillRectangle(fgbrushfg, XCoordForBar, YCoordForStartingBar + barHeightPixels, BarWidth, XDimInPixels);
                    fgbrushfg.Dispose();
                    fgbrushfg = null;
                }
                XCoordForBar = XCoordForBar + BarWidth;
            }
            XCoordForBar = leftMarginPixels + mXOffset;
            // This middle separator row is a checkerboard. Modules 0–4 are forced light. The
            // toggle after module 4 makes module 5 dark, so the dark modules are 5, 7, 9 … 45, and
            // modules 46–49 are light again.
            for (int i = 0; i <= 49; i++)
            {
                BarWidth = XDimInPixels;

                if (i <= 4 || i >= 46)
                {
                    drawBlack = false;
                }

                if (drawBlack == true)
                {
                    SolidBrush fgbrushfg = new SolidBrush(ForeColor);
                    grfx.FillRectangle(fgbrushfg, XCoordForBar, YCoordForStartingBar + barHeightPixels + XDimInPixels, BarWidth, XDimInPixels);
                    fgbrushfg.Dispose();
                    fgbrushfg = null;
                }
                drawBlack = !(drawBlack);
                XCoordForBar += BarWidth;
            }
            // The third separator row, directly above the bottom row, uses build2 with the same
            // edge, thinning and complement rules as the first.
            XCoordForBar = leftMarginPixels + mXOffset;
            //Loop through second "row" of bars
            subStringIndex = 0;
            for (int i = 0; i <= 49; i++)
            {
                BarWidth = XDimInPixels;

                // Modules 0–3 and 46–49 stay light here as well, matching the first separator row.
                if (i >= 0 && i <= 3)
                {
                    drawBlack = false;
                }
                else if (i >= 46 && i <= 49)
                {
                    drawBlack = false;
                }
                else if (i >= 18 && i <= 31)
                {
                    // In the special case (right finder value 3) the central region keeps modules
                    // 18 and 29 dark instead of the thinned complement of row 2.
                    if (!SpecialCaseStackedOmni)
                    {
                        // subStringIndex was reset before this loop, so the thinning restarts from
                        // module 18 without carrying state from the first separator row.
                        if (build2[i] == 1)
                        {
                            drawBlack = false;
                            subStringIndex = 0;
                        }
                        else if (subStringIndex == 0)
                        {
                            drawBlack = true;
                            subStringIndex = 1;
                        }
                        else
                        {
                            drawBlack = false;
                            subStringIndex = 0;
                        }
                    }
                    else
                    {
                        // In this branch subStringIndex is left untouched. Only modules 18 and 29
                        // of the central zone are dark.
                        if (i == 18 || i == 29)
                        {
                            drawBlack = true;
                        }
                        else
                        {
                            drawBlack = false;
                        }
                    }
                }
                else if (build2[i] == 1)
                {
                    drawBlack = false;
                }
                else
                {
                    drawBlack = true;
                }

                if (drawBlack == true)
                {
                    SolidBrush fgbrushfg = new SolidBrush(ForeColor);
                    // At barHeight + 2X, this row ends exactly where the bottom row begins at
                    // barHeight + 3X.
                    grfx.FillRectangle(fgbrushfg, XCoordForBar, YCoordForStartingBar + barHeightPixels + XDimInPixels * 2, BarWidth, XDimInPixels);
                    fgbrushfg.Dispose();
                    fgbrushfg = null;
                }
                XCoordForBar = XCoordForBar + BarWidth;
            }
        }

        #endregion

        #region Size/Graphics Functions

        /// <summary>
        /// This function sets the measurements in pixels.
        /// </summary>
        /// <param name="resDPI"></param>
        private void CalculateSizesInPixels(float resDPI)
        {
            // Each size is converted as cm × (dpi / 2.54), truncated to a whole number, with a
            // floor of 1. For example, 0.033 cm at 300 dpi is 0.033 × 118.11 = 3.9, which becomes
            // 3 pixels.
            topMarginPixels = (int)(topMarginCM * (resDPI / 2.54f));
            if (topMarginPixels < 1) topMarginPixels = 1;
            leftMarginPixels = (int)(leftMarginCM * (resDPI / 2.54f));
            if (leftMarginPixels < 1) leftMarginPixels = 1;

            // The module width is truncated too, so every bar and separator width is a whole
            // multiple of this value.
            XDimensionPixels = (int)(X_Dimension * (resDPI / 2.54f));
            if (XDimensionPixels < 1) XDimensionPixels = 1;
            barHeightPixels = (int)(barHeightCM * (resDPI / 2.54f));
            if (barHeightPixels < 1) barHeightPixels = 1;

            hrMarginPixels = (int)(hrMargin * (resDPI / 2.54f));
            if (hrMarginPixels < 1) hrMarginPixels = 1;
            supSeparationPixels = (int)(supSeparationCM * (resDPI / 2.54f));
            if (supSeparationPixels < 1) supSeparationPixels = 1;

            captionTopSpacePixels = (int)(captionTopSpace * (resDPI / 2.54f));
            if (captionTopSpacePixels < 1) captionTopSpacePixels = 1;
            captionBottomSpacePixels = (int)(captionBottomSpace * (resDPI / 2.54f));
            if (captionBottomSpacePixels < 1) captionBottomSpacePixels = 1;

        }

        /// <summary>
        /// Fills the same fields in inches (cm / 2.54, so 2.54 cm becomes 1) with no truncation and
        /// no minimum. The values are only meaningful to a Graphics whose unit is inches.
        /// </summary>
        private void CalculateSizesInches()
        {
            topMarginPixels = topMarginCM / (float)2.54;
            leftMarginPixels = leftMarginCM / (float)2.54;

            XDimensionPixels = X_Dimension / (float)2.54;
            barHeightPixels = barHeightCM / (float)2.54;

            hrMarginPixels = hrMargin / (float)2.54;
            supSeparationPixels = supSeparationCM / (float)2.54;

            captionTopSpacePixels = captionTopSpace / (float)2.54;
            captionBottomSpacePixels = captionBottomSpace / (float)2.54;
        }

        /// <summary>
        /// Draws the human readable text that appears beneath the barcode image.
        /// </summary>
        /// <param name="grfx">A graphics object to print to.</param>
        /// <param name="TextToDraw">The text to draw.</param>
        private void DrawHRText(Graphics grfx, string TextToDraw)
        {
            // Spacing is inserted before any layout. The fixed substrings taken for UPC and EAN
            // below therefore index into the spliced text.
            TextToDraw = SpliceText(new StringBuilder(TextToDraw)).ToString();
            // The smoothing mode and text hint are saved here and restored at the end, so the
            // caller's Graphics is unchanged for the drawing that follows.
            SmoothingMode lastSmooth = grfx.SmoothingMode;
            TextRenderingHint lastHint = grfx.TextRenderingHint;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            grfx.MeasureString(TextToDraw, textFont);
            Brush TextColorBrush = new SolidBrush(fontColor);
            // Text is positioned from the offset only. Centred text spans the whole control width
            // instead of starting at the left margin.
            float xCoordForDrawing = mXOffset;
            float yCoordForDrawing = mYOffset;
            PointF[] points = { new PointF(xCoordForDrawing, yCoordForDrawing) };
            //If the user has instructed the font to be below the bars
            if (showTextLocation == HRTextPositions.Bottom)
            {
                // Below-the-bars text starts from the top margin, then adds the top caption and
                // the composite area before the bar heights.
                yCoordForDrawing += topMarginPixels;
                //If the user has set the top caption
                if (captionAbove != "")
                {
                    yCoordForDrawing += CaptionTextFontHeightAbove + captionTopSpacePixels;
                }
                yCoordForDrawing += compositeHeightPixels;

                // For expanded symbols with fewer than 22 segments, the running sum is replaced by
                // hrPos, so the margin, caption and composite added above are discarded.
                if (symbology == Symbologies.DatabarExpanded && expandedStackedSegments < 22)
                {
                    yCoordForDrawing = hrPos;
                }

                if (symbology == Symbologies.DatabarStackedOmnidirectional)
                {
                    // The stacked omnidirectional symbol is two bar rows plus three module-high
                    // separator rows, followed by hrPos.
                    yCoordForDrawing += (barHeightPixels * 2) + (3 * XDimensionPixels) + hrPos;
                }
                else if (symbology == Symbologies.DatabarStacked)
                {
                    float moduleHeight = 0f;
                    float topBarHeight = 0f;
                    float bottomBarHeight = 0f;
                    float separatorHeight = 0f;
                    // For the stacked symbol, the bar height is split into 13 module heights: 5
                    // for the top row, 7 for the bottom and 1 for the separator. On pixel pages
                    // each part is truncated. For example, barHeightPixels 40 gives a module of 3,
                    // so 15 + 21 + 3 = 39.
                    if (grfx.PageUnit == GraphicsUnit.Pixel)
                    {
                        moduleHeight = (int)(barHeightPixels / 13f);
                        if (moduleHeight < 1f)
                        {
                            moduleHeight = 1f;
                        }
                        topBarHeight = (int)(moduleHeight * 5f);
                        bottomBarHeight = (int)(moduleHeight * 7f);
                        separatorHeight = moduleHeight;
                    }
                    else
                    {
                        moduleHeight = barHeightPixels / 13f;
                        topBarHeight = moduleHeight * 5f;
                        bottomBarHeight = moduleHeight * 7f;
                        separatorHeight = moduleHeight;
                    }
                    yCoordForDrawing += topBarHeight + bottomBarHeight + separatorHeight;
                }
                else
                {
                    yCoordForDrawing += barHeightPixels;
                }
                yCoordForDrawing += (hrMarginPixels);
            }
            else
            {

                // Top text ignores the composite area. It sits just under the top margin and
                // caption, where DrawDatabarStackedOmni reserves room for it above the bars.
                yCoordForDrawing = topMarginPixels + mYOffset;

                //If the user has set the top caption
                if (captionAbove != "")
                {
                    yCoordForDrawing += CaptionTextFontHeightAbove + captionTopSpacePixels;
                }
            }
            float yCoordForSupp = mYOffset;

            // yCoordForSupp is the top of the supplement digits, which are drawn above their bars.
            // It follows the same margin, caption, text and composite stacking as the main bars.
            if (blnUPCEANSupplement2 || blnUPCEANSupplement5)
            {
                yCoordForSupp = topMarginPixels + mYOffset;
                //If the user has set the top caption
                if (captionAbove != "")
                {
                    yCoordForSupp += CaptionTextFontHeightAbove + captionTopSpacePixels;
                }

                // Text above the bars moves the supplement bars down one more text line.
                if (showTextLocation == HRTextPositions.Top)
                {
                    yCoordForSupp += hrMarginPixels + HRTextFontHeight;
                }

                if (isComposite)
                {
                    yCoordForSupp += compositeHeightPixels;
                }
            }

            //NON-UPC Databar barcode
            if (symbology != Symbologies.UPCa && symbology != Symbologies.UPCe && symbology != Symbologies.Ean8 && symbology != Symbologies.Ean13 && symbology != Symbologies.DatabarExpanded)
            {
                // Every symbology not listed here draws its text as one line, centred across the
                // full control width.
                StringFormat stringFormat = StringFormat.GenericTypographic;
                stringFormat.Alignment = StringAlignment.Center;

                stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

                RectangleF rectangle = new RectangleF(xCoordForDrawing, yCoordForDrawing, BarcodeHeightWidth.Width, HRTextFontHeight);
                grfx.DrawString(TextToDraw, textFont, TextColorBrush, rectangle, stringFormat);
            }

            else if (symbology == Symbologies.DatabarExpanded)
            {
                // Expanded text may wrap, so it goes through the line-breaking routine, with
                // drawing enabled.
                DrawExpandedHRText(grfx, TextToDraw, TextColorBrush, xCoordForDrawing, yCoordForDrawing, true);

            }
            //UPCA barcode
            else if (symbology == Symbologies.UPCa)
            {
                StringFormat stringFormat = StringFormat.GenericTypographic;
                stringFormat.Alignment = StringAlignment.Center;

                stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;

                // UPC-A needs at least 12 characters: one digit before the left guard, two groups
                // of five centred between the guards, and one digit after the right guard. Fewer
                // throws ArgumentOutOfRangeException.
                points[0].X = UPC_HR_TextPosition.FirstCharacterStart + mXOffset;
                points[0].Y = yCoordForDrawing;
                grfx.DrawString(TextToDraw.Substring(0, 1), textFont, TextColorBrush, points[0]);
                float Size = UPC_HR_TextPosition.SecondCharacterEnd - UPC_HR_TextPosition.SecondCharacterStart;

                RectangleF rectangle2 = new RectangleF(UPC_HR_TextPosition.SecondCharacterStart + mXOffset, yCoordForDrawing, Size, HRTextFontHeight);
                grfx.DrawString(TextToDraw.Substring(1, 5), textFont, TextColorBrush, rectangle2, stringFormat);
                Size = UPC_HR_TextPosition.ThirdCharacterEnd - UPC_HR_TextPosition.ThirdCharacterStart;
                rectangle2 = new RectangleF(UPC_HR_TextPosition.ThirdCharacterStart + mXOffset, yCoordForDrawing, Size, HRTextFontHeight);
                grfx.DrawString(TextToDraw.Substring(6, 5), textFont, TextColorBrush, rectangle2, stringFormat);

                points[0].X = UPC_HR_TextPosition.FourthCharacterStart + mXOffset;
                points[0].Y = yCoordForDrawing;
                grfx.DrawString(TextToDraw.Substring(11, 1), textFont, TextColorBrush, points[0]);

                if (blnUPCEANSupplement2 || blnUPCEANSupplement5)
                {
                    points[0].X = UPC_HR_TextPosition.SupplementStart + mXOffset;
                    points[0].Y = yCoordForSupp;
                    grfx.DrawString(UPCEANSupplement, textFont, TextColorBrush, points[0]);
                }
            }
            //UPCE barcode
            else if (symbology == Symbologies.UPCe)
            {
                StringFormat stringFormat = StringFormat.GenericTypographic;
                stringFormat.Alignment = StringAlignment.Center;

                stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;

                // UPC-E splits 8 characters as 1 + 6 + 1. Every position is shifted by
                // extraPDFWidth, which DrawExpandedHRText sets to 0.
                points[0].X = UPC_HR_TextPosition.FirstCharacterStart + mXOffset + extraPDFWidth;
                points[0].Y = yCoordForDrawing;
                grfx.DrawString(TextToDraw.Substring(0, 1), textFont, TextColorBrush, points[0]);
                float Size = UPC_HR_TextPosition.SecondCharacterEnd - UPC_HR_TextPosition.SecondCharacterStart;

                RectangleF rectangle2 = new RectangleF(UPC_HR_TextPosition.SecondCharacterStart + mXOffset + extraPDFWidth, yCoordForDrawing, Size, HRTextFontHeight);
                grfx.DrawString(TextToDraw.Substring(1, 6), textFont, TextColorBrush, rectangle2, stringFormat);

                points[0].X = UPC_HR_TextPosition.ThirdCharacterStart + mXOffset + extraPDFWidth;
                points[0].Y = yCoordForDrawing;
                grfx.DrawString(TextToDraw.Substring(7, 1), textFont, TextColorBrush, points[0]);

                if (blnUPCEANSupplement2 || blnUPCEANSupplement5)
                {
                    points[0].X = UPC_HR_TextPosition.SupplementStart + mXOffset + extraPDFWidth;
                    points[0].Y = yCoordForSupp;
                    grfx.DrawString(UPCEANSupplement, textFont, TextColorBrush, points[0]);
                }
            }
            //EAN8 barcode
            else if (symbology == Symbologies.Ean8)
            {
                StringFormat stringFormat = StringFormat.GenericTypographic;
                stringFormat.Alignment = StringAlignment.Center;

                stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;

                // EAN-8 needs 8 characters, in two centred groups of four, with no digits outside
                // the guards.
                float Size = UPC_HR_TextPosition.SecondCharacterEnd - UPC_HR_TextPosition.SecondCharacterStart;

                RectangleF rectangle2 = new RectangleF(UPC_HR_TextPosition.SecondCharacterStart + mXOffset, yCoordForDrawing, Size, HRTextFontHeight);
                grfx.DrawString(TextToDraw.Substring(0, 4), textFont, TextColorBrush, rectangle2, stringFormat);
                Size = UPC_HR_TextPosition.ThirdCharacterEnd - UPC_HR_TextPosition.ThirdCharacterStart;

                rectangle2 = new RectangleF(UPC_HR_TextPosition.ThirdCharacterStart + mXOffset, yCoordForDrawing, Size, HRTextFontHeight);
                grfx.DrawString(TextToDraw.Substring(4, 4), textFont, TextColorBrush, rectangle2, stringFormat);

                if (blnUPCEANSupplement2 || blnUPCEANSupplement5)
                {
                    points[0].X = UPC_HR_TextPosition.SupplementStart + mXOffset;
                    points[0].Y = yCoordForSupp;
                    grfx.DrawString(UPCEANSupplement, textFont, TextColorBrush, points[0]);
                }
            }
            //EAN13 barcode
            else if (symbology == Symbologies.Ean13)
            {
                StringFormat stringFormat = StringFormat.GenericTypographic;
                stringFormat.Alignment = StringAlignment.Center;

                stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;

                // EAN-13 needs 13 characters: one digit outside the left guard, then two centred
                // groups of six.
                points[0].X = UPC_HR_TextPosition.FirstCharacterStart + mXOffset;
                points[0].Y = yCoordForDrawing;
                grfx.DrawString(TextToDraw.Substring(0, 1), textFont, TextColorBrush, points[0]);
                float Size = UPC_HR_TextPosition.SecondCharacterEnd - UPC_HR_TextPosition.SecondCharacterStart;

                RectangleF rectangle2 = new RectangleF(UPC_HR_TextPosition.SecondCharacterStart + mXOffset, yCoordForDrawing, Size, HRTextFontHeight);
                grfx.DrawString(TextToDraw.Substring(1, 6), textFont, TextColorBrush, rectangle2, stringFormat);


                Size = UPC_HR_TextPosition.ThirdCharacterEnd - UPC_HR_TextPosition.ThirdCharacterStart;

                rectangle2 = new RectangleF(UPC_HR_TextPosition.ThirdCharacterStart + mXOffset, yCoordForDrawing, Size, HRTextFontHeight);
                grfx.DrawString(TextToDraw.Substring(7, 6), textFont, TextColorBrush, rectangle2, stringFormat);

                if (blnUPCEANSupplement2 || blnUPCEANSupplement5)
                {
                    points[0].X = UPC_HR_TextPosition.SupplementStart + mXOffset;
                    points[0].Y = yCoordForSupp;
                    grfx.DrawString(UPCEANSupplement, textFont, TextColorBrush, points[0]);
                }
            }
            // The brush is disposed and the Graphics settings restored only after every branch has
            // drawn.
            TextColorBrush.Dispose();
            TextColorBrush = null;
            grfx.SmoothingMode = lastSmooth;
            grfx.TextRenderingHint = lastHint;
        }

        /// <summary>
        /// Lays out expanded-symbol text inside the width between the margins. When draw is false
        /// it only measures, but holdHRFontHeight and extraPDFWidth are still updated.
        /// </summary>
        private void DrawExpandedHRText(Graphics grfx, string TextToDraw, Brush brush, float xCoord, float yCoord, bool draw)
        {
            // The usable width is the control width minus both left margins and extraPDFWidth.
            float fitTo = BarcodeHeightWidth.Width - leftMarginPixels * 2f - extraPDFWidth;
            string mainString = "";

            SizeF HR_Size = grfx.MeasureString(TextToDraw, textFont);
            // Throws ArgumentOutOfRangeException when TextToDraw is empty, because Substring
            // starts at index -1.
            SizeF charSize = grfx.MeasureString(TextToDraw.Substring(TextToDraw.Length - 1, 1), textFont);
            float bufferSpace = 0;

            bufferSpace = HR_Size.Width;
            // The text stays on one line if its width is within the usable width plus one
            // character's width. This allows a little overhang before wrapping.
            if (bufferSpace <= fitTo + charSize.Width)
            {
                //	single line
                StringFormat format = StringFormat.GenericTypographic;
                // Text is left-aligned for symbols with more than two rows or when it sits below
                // the bars. Otherwise it is centred.
                if (rows > 2 || showTextLocation == HRTextPositions.Bottom)
                {
                    format.Alignment = (StringAlignment.Near);
                }
                else
                {
                    format.Alignment = StringAlignment.Center;
                }
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                mainString = TextToDraw;
                RectangleF rect1 = new RectangleF(leftMarginPixels + xCoord, yCoord, fitTo, HRTextFontHeight);
                if (draw)
                {
                    grfx.DrawString(mainString, textFont, brush, rect1, format);
                }
                // One line needs no extra height, so the extra-line total is cleared.
                holdHRFontHeight = 0;
            }
            else
            {
                //	multiple lines
                StringFormat format = StringFormat.GenericTypographic;
                format.Alignment = (StringAlignment.Near);
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

                int sLength;
                Int32 convert = 0;
                float lenShowable = 0f;
                string hold = "";
                holdHRFontHeight = 0;
                hold = TextToDraw;
                bool carryOver = false;
                string carryOverString = "";

                convert = 0;
                // Each pass builds one output line from the unconsumed text. convert counts how
                // many characters of the original text have been taken so far.
                while (convert < hold.Length)
                {
                    if (convert != 0)
                    {
                        TextToDraw = hold.Substring(convert, hold.Length - convert);
                    }
                    else
                    {
                        TextToDraw = hold;
                    }
                    for (sLength = 0; sLength < TextToDraw.Length; sLength++)
                    {
                        // A group carried from the previous line is put back at the start of this
                        // line before new characters are added.
                        if (carryOver == true)
                        {
                            mainString += carryOverString;
                            carryOver = false;
                        }

                        mainString += TextToDraw.Substring(sLength, 1);

                        // The line is re-measured after every added character. lenShowable keeps
                        // the last width and is used after the loop to decide whether a short
                        // final line still needs drawing.
                        SizeF e1 = grfx.MeasureString(mainString, textFont);
                        charSize = grfx.MeasureString(mainString.Substring(sLength, 1), textFont);

                        lenShowable = e1.Width;

                        // At the first character that reaches the usable width, the line is
                        // emitted as it stands, including that character.
                        if (lenShowable >= fitTo)
                        {
                            RectangleF rect1 = new RectangleF(leftMarginPixels + xCoord, yCoord, BarcodeHeightWidth.Width, HRTextFontHeight);
                            Int32 matchNumber = 0;
                            //Go through the string looking for parentheses
                            for (int j = 0; j < mainString.Length; j++)
                            {
                                if (mainString[j] == '(' || mainString[j] == ')')
                                {
                                    matchNumber++;
                                }
                            }
                            //If matchNumber is an even number (2,4,6...) then the last parentheses was closed in this text chunk
                            if ((matchNumber % 2) != 0)
                            {
                                //The last parentheses wasn't closed in the current text chunk, so we need to find the start of the open parentheses and move it to the next line
                                for (Int32 j = mainString.Length - 1; j >= 0; j--)
                                {
                                    if (mainString[j] == '(')
                                    {
                                        if (draw)
                                        {
                                            grfx.DrawString(mainString.Substring(0, j), textFont, brush, rect1, format);
                                        }
                                        carryOverString = mainString.Substring(j, mainString.Length - j);
                                        yCoord += HRTextFontHeight;
                                        // holdHRFontHeight totals the line heights added beyond
                                        // the first. DrawBottomCaption uses this total to push the
                                        // caption down.
                                        holdHRFontHeight += HRTextFontHeight;
                                        carryOver = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //The last parentheses was closed in the current text chunk
                                if (draw)
                                {
                                    grfx.DrawString(mainString, textFont, brush, rect1, format);
                                }
                                yCoord += HRTextFontHeight;
                                holdHRFontHeight += HRTextFontHeight;
                            }
                            break;
                        }
                    }
                    if (lenShowable < fitTo)
                    {
                        RectangleF rect1 = new RectangleF(leftMarginPixels + xCoord, yCoord, BarcodeHeightWidth.Width, HRTextFontHeight);
                        if (draw)
                        {
                            grfx.DrawString(mainString, textFont, brush, rect1, format);
                        }
                    }
                    // sLength is the index of the character that filled the line, so +1 skips past
                    // it. The carried group is not counted here because it was already consumed.
                    convert = convert + sLength + 1;
                    mainString = "";
                }
            }
            // extraPDFWidth is cleared after every call. Later layout code, including the UPC-E
            // branch of DrawHRText, then sees 0.
            extraPDFWidth = 0;
        }

        /// <summary>
        /// Adds spaces if the elements of the user's data are meant to be separated by whitespace
        /// </summary>
        /// <param name="input">The string to alter</param>
        /// <returns>The altered string</returns>
        private StringBuilder SpliceText(System.Text.StringBuilder input)
        {
            // A spacing number of 0 returns the caller's builder unchanged, with no filtering.
            if (spacingNumber == 0)
                return input;

            //Unfortunately, StringBuilder.Insert() wasn't made with this design choice in mind

            StringBuilder output = new StringBuilder();
            int asciiSpacesAdded = 0;
            for (int i = 0; i < input.Length; i++)
            {
                // Only printable ASCII (32–127) is copied. Control characters and non-ASCII
                // characters are dropped.
                char currentCharacter = input[i];
                //Some symbologies, like Databar, anticipate ASCII-characters being hidden in the data
                if (currentCharacter > 31 && currentCharacter < 128)
                {
                    //This is the important code. We need to know their character spacing
                    output.Append(input[i]);
                    asciiSpacesAdded++;
                }
                // A space follows every spacingNumber kept characters. For example, spacing 3
                // turns "ABCDEFG" into "ABC DEF G" and "ABCDEF" into "ABC DEF " with a trailing
                // space. The test also runs for dropped characters, so a dropped character while
                // the count is a multiple, including 0, adds a space.
                if ((asciiSpacesAdded % spacingNumber) == 0)
                {
                    output.Append(Convert.ToChar(ASCII_SPACE_CHARACTER));
                }
            }
            return output;
        }

        /// <summary>
        /// Draws the caption above the barcode image.
        /// </summary>
        /// <param name="grfx">The graphics object to write the caption to.</param>
        private void DrawTopCaption(Graphics grfx)
        {
            SmoothingMode lastSmooth = grfx.SmoothingMode;
            TextRenderingHint lastHint = grfx.TextRenderingHint;
            // TextContrast is changed here but is not among the settings restored at the end.
            grfx.TextContrast = 6;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            // The brush is created with BackColor and recoloured to the caption colour before use.
            Brush TextColorBrush = new SolidBrush(BackColor);

            // The top caption sits right at the top margin and spans the full control width,
            // aligned by captionTopAlignment.
            float yCoord = topMarginPixels + mYOffset;

            RectangleF rectangle = new RectangleF(mXOffset, yCoord, BarcodeHeightWidth.Width, CaptionTextFontHeightAbove);
            StringFormat stringFormat = StringFormat.GenericTypographic;
            stringFormat.Alignment = captionTopAlignment;
            stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            ((SolidBrush)TextColorBrush).Color = captionTopColor;

            grfx.DrawString(captionAbove, actualCaptionFontAbove, TextColorBrush, rectangle, stringFormat);

            TextColorBrush.Dispose();
            TextColorBrush = null;
            grfx.SmoothingMode = lastSmooth;
            grfx.TextRenderingHint = lastHint;
        }

        /// <summary>
        /// Draws the caption below the barcode image.
        /// </summary>
        /// <param name="grfx">The graphics object to write the caption to.</param>
        private void DrawBottomCaption(Graphics grfx)
        {
            SmoothingMode lastSmooth = grfx.SmoothingMode;
            TextRenderingHint lastHint = grfx.TextRenderingHint;
            grfx.TextContrast = 6;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            Brush TextColorBrush = new SolidBrush(BackColor);

            // The bottom caption's y position is the sum of everything above it: margin, top
            // caption, bars, composite area, human-readable text and captionBottomSpacePixels.
            float yCoord = mYOffset;

            yCoord += topMarginPixels;

            //If the user has set the top caption
            if (captionAbove != "")
            {
                yCoord += captionTopSpacePixels + CaptionTextFontHeightAbove;
            }

            // Expanded symbols below 22 segments position from hrPos, backing out the text lines
            // already counted there when the text is at the top.
            if (symbology == Symbologies.DatabarExpanded && expandedStackedSegments < 22)
            {
                // For expanded symbols below 22 segments, y restarts at hrPos. When the text is on
                // top, that text and its extra lines are backed out again.
                yCoord = hrPos;
                if (showText && showTextLocation == HRTextPositions.Top)
                {
                    yCoord -= (hrMarginPixels + HRTextFontHeight + holdHRFontHeight);
                }
            }

            if (symbology == Symbologies.DatabarStackedOmnidirectional)
            {
                // Two bar rows plus three module-high separator rows, then the text line when it
                // is shown.
                yCoord += (barHeightPixels * 2) + (3 * XDimensionPixels);
                if (showText)
                {
                    yCoord += (hrMarginPixels + HRTextFontHeight);
                }

            }
            else if (symbology == Symbologies.DatabarStacked)
            {
                float moduleHeight = 0f;
                float topBarHeight = 0f;
                float bottomBarHeight = 0f;
                float separatorHeight = 0;
                // Same 5 + 7 + 1 module split as in DrawHRText. The shown text height is added
                // only on pixel pages.
                if (grfx.PageUnit == GraphicsUnit.Pixel)
                {
                    moduleHeight = (int)(barHeightPixels / 13f);
                    if (moduleHeight < 1f)
                    {
                        moduleHeight = 1f;
                    }
                    topBarHeight = (int)(moduleHeight * 5f);
                    bottomBarHeight = (int)(moduleHeight * 7f);
                    separatorHeight = (moduleHeight);

                    if (ShowText) yCoord += hrMarginPixels + HRTextFontHeight;
                }
                else
                {
                    moduleHeight = barHeightPixels / 13f;
                    topBarHeight = moduleHeight * 5f;
                    bottomBarHeight = moduleHeight * 7f;
                    separatorHeight = moduleHeight;
                }
                yCoord += topBarHeight + bottomBarHeight + separatorHeight;
            }
            else
            {
                yCoord += barHeightPixels;
            }

            // The composite area is added for every symbology except expanded symbols whose
            // segment count is not 22.
            if (symbology != Symbologies.DatabarExpanded || symbology == Symbologies.DatabarExpanded && expandedStackedSegments == 22)
            {
                yCoord += compositeHeightPixels;
            }
            //If the user has chosen to have HR text at all
            if (showText && symbology != Symbologies.DatabarStacked && symbology != Symbologies.DatabarStackedOmnidirectional && symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417 && symbology != Symbologies.DatabarExpanded)
            {
                yCoord += HRTextFontHeight;
                yCoord += hrMarginPixels;

                if (showTextLocation == HRTextPositions.Bottom)
                {
                    // Bottom text for UPC and EAN gets half a line more than other linear symbols.
                    if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13)
                    {
                        yCoord += HRTextFontHeight * 0.5f;
                    }
                }
            }

            // Expanded text adds its wrapped lines. holdHRFontHeight is then cleared, so the next
            // layout starts from zero.
            if (showText && symbology == Symbologies.DatabarExpanded)
            {
                yCoord += holdHRFontHeight + HRTextFontHeight + hrMarginPixels;
                holdHRFontHeight = 0;
            }
            else if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13)
            {
                yCoord += HRTextFontHeight * 0.5f;
            }

            yCoord += captionBottomSpacePixels;

            RectangleF rectangle = new RectangleF(mXOffset, yCoord, BarcodeHeightWidth.Width, CaptionTextFontHeightBelow);
            StringFormat stringFormat = StringFormat.GenericTypographic;
            stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            stringFormat.Alignment = captionBottomAlignment;

            ((SolidBrush)TextColorBrush).Color = captionBottomColor;

            grfx.DrawString(captionBelow, actualCaptionFontBelow, TextColorBrush, rectangle, stringFormat);

            TextColorBrush.Dispose();
            TextColorBrush = null;
            grfx.SmoothingMode = lastSmooth;
            grfx.TextRenderingHint = lastHint;
        }

        /// <summary>
        /// Sets the size of the control area.
        /// </summary>
        private void SizeControlArea(Graphics grfx)
        {
            // Reads BarcodeHeightWidth, so the measurements must be current before this runs.
            Size sizeOfControl = this.ClientSize;

            //Here, we set the control's bounding box... again, the code relies on the method "RefreshMeasurements"
            if (enuRotationAngle == RotationAngles.Zero_Degrees || enuRotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
            {
                sizeOfControl.Width = (int)BarcodeHeightWidth.Width;
                sizeOfControl.Height = (int)BarcodeHeightWidth.Height;
            }
            else
            {
                sizeOfControl.Width = (int)BarcodeHeightWidth.Height;
                sizeOfControl.Height = (int)BarcodeHeightWidth.Width;
            }
            // Assigning ClientSize resizes the control.
            this.ClientSize = sizeOfControl;
        }

        /// <summary>
        /// Rotates the image if need be.
        /// </summary>
        /// <param name="grfx">The graphics object to rotate.</param>
        private void RotateTheImage(Graphics grfx)
        {
            // Each turn is paired with a translation that brings the rotated drawing back into
            // positive coordinates. RotateTransform prepends by default, so the rotation applies
            // before the shift.
            switch (enuRotationAngle)
            {
                case RotationAngles.Zero_Degrees:
                    //The image is natively 0 degrees. We don't want to rotate it at all!
                    return;

                case RotationAngles.Ninety_Degrees:
                    // A 90° turn moves content to negative x. Shifting right by the height puts it
                    // in [0, H] × [0, W].
                    grfx.TranslateTransform(BarcodeHeightWidth.Height, 0);
                    grfx.RotateTransform(90);
                    return;

                case RotationAngles.One_Hundred_Eighty_Degrees:
                    // A 180° turn flips both axes, so the shift is the full width and height.
                    grfx.TranslateTransform(BarcodeHeightWidth.Width, BarcodeHeightWidth.Height);
                    grfx.RotateTransform(180);
                    return;

                case RotationAngles.Two_Hundred_Seventy_Degrees:
                    // 270° turns the width upwards, so the shift down is the width.
                    grfx.TranslateTransform(0, BarcodeHeightWidth.Width);
                    grfx.RotateTransform(270);
                    return;

            }
        }

        /// <summary>
        /// - Creates the image from the graphics function while the picture property saves rendering per paint m.
        /// </summary>
        private void CreateImageObject()
        {
            Graphics g = null;
            MemoryStream strm = null;
            Metafile mfCloneMetaFile = null;
            // A 10-pixel Arial font is assigned when the control has none.
            if (Font == null)
            {
                Font = new Font("Arial", 10, GraphicsUnit.Pixel);
            }
            // In printer mode the metafile uses the printer's device context as its reference. Any
            // failure returns early and leaves picture as it was.
            if (UserResolution == Resolutions.Printer)
            {
                try
                {
                    if (PrinterGraphics == null)
                    {
                        RefreshPrinterDPI();
                    }

                    // The HDC is released right after the metafile is created. GetHdc locks the
                    // Graphics until ReleaseHdc is called.
                    IntPtr hdc = PrinterGraphics.GetHdc();
                    strm = new MemoryStream();
                    mfCloneMetaFile = new Metafile(strm, hdc);
                    PrinterGraphics.ReleaseHdc(hdc);
                }
                catch
                {
                    return;
                }
            }
            else
            {
                // Otherwise the control's screen device context is the reference, set to pixel
                // units at scale 1.
                g = this.CreateGraphics();
                g.PageUnit = GraphicsUnit.Pixel;
                g.PageScale = 1;
                IntPtr h = g.GetHdc();
                strm = new MemoryStream();
                mfCloneMetaFile = new Metafile(strm, h);
                g.ReleaseHdc(h);
                g.Dispose();
            }

            // Drawing on a Graphics from the metafile records the commands into it.
            g = Graphics.FromImage(mfCloneMetaFile);
            g.PageUnit = GraphicsUnit.Pixel;
            g.PageScale = 1;
            // With a transparent back colour the metafile is not cleared, so the background stays
            // empty.
            if (this.BackColor != Color.Transparent)
            {
                g.Clear(BackColor);
            }

            // The transform is saved before PaintEntryPoint and restored after, so any rotation
            // applied while painting does not remain.
            Matrix m = g.Transform;
            PaintEntryPoint(g, resolution, false, true, false);
            g.Transform = m;
            g.Dispose();
            g = null;

            // picture keeps a clone, so the recording metafile can be disposed here.
            picture = (Metafile)mfCloneMetaFile.Clone();

            mfCloneMetaFile.Dispose();

            strm = null;
            mfCloneMetaFile = null;

            // Forces a full garbage collection after each image build.
            GC.Collect();
        }

        #endregion
    }
}
