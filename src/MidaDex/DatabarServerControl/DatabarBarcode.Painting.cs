/*
 * Lays out and paints the human-readable parts of a barcode: the encoded digits, a top caption and
 * a bottom text. It also holds helpers for UPC and EAN data, which parse UPC-A input into data and
 * supplement digits, compute the mod 10 check digit, draw EAN bar patterns and expand UPC-E codes.
 * Vertical text positions are running sums of offsets kept in fields of the partial class: top
 * margin, caption block, bar height, gaps and margins. DrawWrappedText writes measuredTextHeight
 * and expandedStackHeight. DrawBottomText reads expandedStackHeight to place its text under a
 * wrapped DataBar Expanded block and then resets it, so the wrapped text must be laid out first.
 * ApplyRotation sets up the Graphics transform, and ThresholdBitmap turns a rendered image into a
 * 1 bit per pixel bitmap.
 */
namespace MidaDex.DatabarServerControl
{
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security;
using System.Security.Permissions;

    public partial class DatabarBarcode : WebControl
    {
        /// <summary>
        /// Lays text out within barcodeWidth less one leftMargin on each side, either as one line
        /// or wrapped character by character. It draws only when isDrawing is true; with isDrawing
        /// false it still updates measuredTextHeight and expandedStackHeight, and lineCount when
        /// wrapping, so it can be used to measure.
        /// </summary>
        private void DrawWrappedText(System.Drawing.Graphics g, string line, System.Drawing.Brush shadowBrush, float sglX, float sglY, bool isDrawing)
        {
            float maxWidth = barcodeWidth - (leftMargin * 2);
            string actLine = "";
            SizeF size = g.MeasureString(line, textFont);
            // line must be non-empty, because Substring(line.Length - 1, 1) throws on an empty
            // string. This first character measurement is overwritten in the wrap loop before it
            // is read.
            SizeF charSize = g.MeasureString(line.Substring(line.Length - 1, 1), textFont);
            float width = 0;
            width = size.Width;
            // measuredTextHeight is the height of the whole unwrapped string. It is reused as the
            // line step after a parenthesis split, as the height of every wrapped line's
            // rectangle, and later by DrawEncodedText and DrawBottomText.
            measuredTextHeight = size.Height;
            if (width <= maxWidth)
            {
                StringFormat format = StringFormat.GenericTypographic;
                // Text on top, or Expanded symbols with more than two rows, is left-aligned;
                // otherwise the single line is centered.
                if (expandedRowCount > 2 || hrTextPosition == HRTextPositions.Top)
                {
                    format.Alignment = StringAlignment.Near;
                }
                else
                {
                    format.Alignment = StringAlignment.Center;
                }
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                actLine = line;
                // The rectangle is maxWidth wide and starts at leftMargin + sglX, so centering
                // happens inside the margins.
                RectangleF rect = new RectangleF(leftMargin + sglX, sglY, maxWidth, measuredTextHeight);
                if (isDrawing)
                {
                    g.DrawString(actLine, textFont, shadowBrush, rect, format);
                }
                // A line that fits adds no stack height, so DrawBottomText then allows for exactly
                // one text line.
                expandedStackHeight = 0;
                return;
            }
            StringFormat format2 = StringFormat.GenericTypographic;
            format2.Alignment = StringAlignment.Near;
            format2.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            int i, j = 0;
            string wholeLine = "";
            expandedStackHeight = 0;
            wholeLine = line;
            bool addNextTime = false;
            string addFirstNextTime = "";

            // j is the start of the remaining text, and each pass of the inner loop builds one
            // output line from there. The j += i at the end plus the loop's j++ moves j past every
            // character that line consumed, including the one that crossed maxWidth.
            for (j = 0; j < wholeLine.Length; j++)
            {
                if (j != 0)
                {
                    line = wholeLine.Substring(j, wholeLine.Length - j);
                }
                else
                {
                    line = wholeLine;
                }
                for (i = 0; i < line.Length; i++)
                {
                    // Text carried over from a split at an open parenthesis is put in front of the
                    // next line before its first character.
                    if (addNextTime)
                    {
                        actLine += addFirstNextTime;
                        addNextTime = false;
                    }

                    actLine += line.Substring(i, 1);
                    SizeF strSize = g.MeasureString(actLine, textFont);
                    charSize = g.MeasureString(actLine.Substring(i, 1), textFont);
                    width = (float)strSize.Width;
                    float height = (float)charSize.Height;

                    // The width is tested only after the crossing character has been appended, so
                    // that character stays on this line. The rectangle below is barcodeWidth wide,
                    // wider than maxWidth, and its top is raised by moduleSpacing.
                    if ((width >= maxWidth))
                    {
                        RectangleF rectangleF = new RectangleF(leftMargin + sglX, sglY - moduleSpacing, barcodeWidth, measuredTextHeight);
                        int iParentheses = 0;

                        // An odd count of '(' and ')' means the break falls inside a bracketed
                        // part. Example: with "(01)123 (10)AB", if the width is crossed at
                        // "(01)123 (1", the count is 3, so "(01)123 " is drawn and "(1" is carried
                        // to the next line.
                        for (int k = 0; k < actLine.Length; k++)
                        {
                            if (actLine[k] == '(' || actLine[k] == ')')
                                iParentheses += 1;
                        }

                        if (iParentheses % 2 != 0)
                        {
                            // Scans backward to the last '('. Only the text before it is drawn,
                            // and the rest becomes addFirstNextTime. Here the Y position and
                            // expandedStackHeight grow by measuredTextHeight rather than by one
                            // character's height.
                            for (int k = actLine.Length - 1; k >= 0; k--)
                            {
                                if (actLine[k] == '(')
                                {
                                    if (isDrawing)
                                        g.DrawString(actLine.Substring(0, k), textFont, shadowBrush, rectangleF, format2);
                                    lineCount++;
                                    addFirstNextTime = actLine.Substring(k, actLine.Length - k);
                                    sglY += measuredTextHeight;
                                    expandedStackHeight += measuredTextHeight;
                                    addNextTime = true;
                                    break;
                                }
                            }
                            // Leaves the inner loop whether or not a '(' was found; the outer loop
                            // then resumes after the last consumed character.
                            break;
                        }
                        // With balanced parentheses the whole line, including the crossing
                        // character, is drawn, and the next line moves down by the measured height
                        // of a single character.
                        if (isDrawing)
                            g.DrawString(actLine, textFont, shadowBrush, rectangleF, format2);
                        lineCount++;
                        sglY += charSize.Height;
                        expandedStackHeight += height;
                        break;
                    }
                }

                // Reached only when the inner loop ran out of characters without crossing
                // maxWidth, so the remaining tail is drawn as the last line. That line is not
                // added to expandedStackHeight, which is why DrawBottomText adds one
                // measuredTextHeight on top of it.
                if (width < maxWidth)
                {
                    RectangleF rectangleF = new RectangleF(leftMargin + sglX, sglY - moduleSpacing, barcodeWidth, measuredTextHeight);
                    if (isDrawing)
                        g.DrawString(actLine, textFont, shadowBrush, rectangleF, format2);
                    lineCount++;
                }
                j += i;
                actLine = "";
            }
        }

        // Draws the encoded data as human readable text
        private void DrawEncodedText(System.Drawing.Graphics g, string encoded, System.Drawing.GraphicsUnit gUnit)
        {
            // Spaces from characterGrouping are inserted before measuring, so every position
            // computed below includes them.
            encoded = InsertSpacesEvery(new StringBuilder(encoded)).ToString();
            SizeF size = g.MeasureString(encoded, textFont);
            float sglWidth = size.Width;
            float sglHeight = size.Height;
            // The smoothing and text rendering modes are saved here and put back at the end, so
            // the anti-aliasing set for this text does not carry into later drawing on g.
            SmoothingMode objSMode = g.SmoothingMode;
            TextRenderingHint objTrHint = g.TextRenderingHint;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            Brush brush = new SolidBrush(textFontColor);

            float sglCurX = originX;
            float sglCurY = moduleSpacing;

            PointF[] points =
			{
				new PointF(sglCurX, sglCurY)
			};
            // For text under the bars, Y is the sum of moduleSpacing, scaledTopMargin, the top
            // caption block if any, hrTextGap, the bar block height for the symbology and
            // scaledTextMargin.
            if (hrTextPosition == HRTextPositions.Bottom)
            {
                sglCurY = sglCurY + scaledTopMargin;
                if (captionAbove != "")
                {
                    sglCurY = sglCurY + topCaptionHeight + captionSpacing;
                }
                sglCurY = sglCurY + hrTextGap;
                // DataBar Expanded with fewer than 22 columns discards the sum so far and restarts
                // from moduleSpacing + stackedOffset. It then falls to the final else below and
                // adds one scaledBarHeight.
                if (symbology == Symbologies.DatabarExpanded && expandedColumns < 22)
                {
                    sglCurY = moduleSpacing + stackedOffset;
                }
                // Stacked Omnidirectional adds two bar heights plus three scaled X-dimensions,
                // then stackedOffset.
                if (symbology == Symbologies.DatabarStackedOmnidirectional)
                {
                    sglCurY = sglCurY + (scaledBarHeight * 2) + (3 * scaledXDimension) + stackedOffset;
                }
                else if (symbology == Symbologies.DatabarStacked)
                {
                    float module = 0, over = 0, binary = 0, separator = 0;
                    if (g.PageUnit == GraphicsUnit.Pixel)
                    {
                        // In pixel units the module is truncated and kept at least 1, so the 5 + 7
                        // + 1 module stack can come out shorter than scaledBarHeight. For example,
                        // scaledBarHeight = 40 gives module 3 and 15 + 21 + 3 = 39. In other units the
                        // three parts add up to exactly scaledBarHeight.
                        module = (int)(scaledBarHeight / 13);
                        if (module < 1)
                        {
                            module = 1;
                        }
                        over = (int)(module * 5);
                        binary = (int)(module * 7);
                        separator = (int)(module);
                    }
                    else
                    {
                        module = scaledBarHeight / 13;
                        over = module * 5;
                        binary = module * 7;
                        separator = module;
                    }
                    sglCurY = sglCurY + over + binary + separator;
                }
                else
                {
                    sglCurY = sglCurY + scaledBarHeight;
                }
                sglCurY = sglCurY + scaledTextMargin;
            }
            //HR text positioned on Top
            else
            {
                // For text above the bars, Y is only the top margin, moduleSpacing and the caption
                // block; no bar height is added.
                sglCurY = scaledTopMargin + moduleSpacing;
                if (captionAbove != "")
                {
                    sglCurY = sglCurY + topCaptionHeight + captionSpacing;
                }
            }
            // position is the Y of the supplement digits for UPC-A, UPC-E and EAN-13; EAN-8
            // computes its own below. It starts at the top margin and moves down past the top
            // caption, past the main text when that is on top, and by hrTextGap for composite
            // symbols.
            float position = moduleSpacing;
            if (hasSupplementTwo || hasSupplementFive)
            {
                position = scaledTopMargin + moduleSpacing;
                if (captionAbove != "")
                {
                    position = position + topCaptionHeight + captionSpacing;
                }
                if (hrTextPosition == HRTextPositions.Top)
                {
                    position = position + scaledTextMargin + measuredTextHeight;
                }
                if (isComposite)
                {
                    position = position + hrTextGap;
                }
            }
            // Every symbology not handled by the later branches gets one line centered over the
            // full barcodeWidth from x 0, so originX does not shift it.
            if (symbology != Symbologies.UPCa && symbology != Symbologies.UPCe && symbology != Symbologies.Ean8 && symbology != Symbologies.Ean13 && symbology != Symbologies.DatabarExpanded)
            {
                StringFormat format = StringFormat.GenericTypographic;
                format.Alignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                RectangleF rect = new RectangleF(0, sglCurY, (float)barcodeWidth, measuredTextHeight);
                g.DrawString(encoded, textFont, brush, rect, format);
            }
            else if (symbology == Symbologies.DatabarExpanded)
            {
                // DataBar Expanded text can wrap. DrawWrappedText draws it and records
                // expandedStackHeight for DrawBottomText.
                DrawWrappedText(g, encoded, brush, sglCurX, sglCurY, true);
            }
            else if (symbology == Symbologies.UPCa)
            {
                // UPC-A needs at least 12 characters in encoded, or Substring throws. Digit 0 is
                // drawn left of the guards at LeftX, and digits 1 to 5 are centered between
                // FirstGuardX and CenterGuardX. Digits 6 to 10 are centered between MiddleX and
                // RightGuardX, and digit 11 is drawn at LastX, all offset by originX.
                StringFormat format = StringFormat.GenericTypographic;
                format.Alignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                points[0].X = layout.LeftX + originX;
                points[0].Y = sglCurY;
                g.DrawString((encoded).Substring(0, 1), textFont, brush, points[0]);
                sglWidth = layout.CenterGuardX - layout.FirstGuardX;
                RectangleF rect = new RectangleF(layout.FirstGuardX + originX, sglCurY, sglWidth, measuredTextHeight);
                g.DrawString((encoded).Substring(1, 5), textFont, brush, rect, format);
                sglWidth = layout.RightGuardX - layout.MiddleX;
                rect = new RectangleF(layout.MiddleX + originX, sglCurY, sglWidth, measuredTextHeight);
                g.DrawString((encoded).Substring(6, 5), textFont, brush, rect, format);
                points[0].X = layout.LastX + originX;
                points[0].Y = sglCurY;
                g.DrawString((encoded).Substring(11, 1), textFont, brush, points[0]);
                if (hasSupplementTwo || hasSupplementFive)
                {
                    points[0].X = layout.TextX + originX;
                    points[0].Y = position;
                    g.DrawString(supplementDigits, textFont, brush, points[0]);
                }
            }
            //UPCe barcode encoding
            else if (symbology == Symbologies.UPCe)
            {
                // UPC-E needs at least 8 characters. Digit 0 goes at LeftX, digits 1 to 6 are
                // centered between FirstGuardX and CenterGuardX, and digit 7 is drawn at MiddleX.
                StringFormat format = StringFormat.GenericTypographic;
                format.Alignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                points[0].X = layout.LeftX + originX;
                points[0].Y = sglCurY;
                g.DrawString((encoded).Substring(0, 1), textFont, brush, points[0]);
                sglWidth = layout.CenterGuardX - layout.FirstGuardX;
                //draws the first group of six numbers
                RectangleF rect = new RectangleF(layout.FirstGuardX + originX, sglCurY, sglWidth, measuredTextHeight);
                g.DrawString((encoded).Substring(1, 6), textFont, brush, rect, format);
                points[0].X = layout.MiddleX + originX;
                points[0].Y = sglCurY;
                g.DrawString((encoded).Substring(7, 1), textFont, brush, points[0]);
                if (hasSupplementTwo || hasSupplementFive)
                {
                    points[0].X = layout.TextX + originX;
                    points[0].Y = position;
                    g.DrawString(supplementDigits, textFont, brush, points[0]);
                }
            }
            //Ean8 barcode encoding
            else if (symbology == Symbologies.Ean8)
            {
                // EAN-8 needs at least 8 characters and prints no digit outside the guards: digits
                // 0 to 3 and 4 to 7 are each centered over one half.
                StringFormat format = StringFormat.GenericTypographic;
                format.Alignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                points[0].X = layout.LeftX + originX;
                points[0].Y = sglCurY;
                sglWidth = layout.CenterGuardX - layout.FirstGuardX;
                //Draws the left four numbers
                RectangleF rect = new RectangleF(layout.FirstGuardX + originX, sglCurY, sglWidth, measuredTextHeight);
                g.DrawString((encoded).Substring(0, 4), textFont, brush, rect, format);
                sglWidth = layout.RightGuardX - layout.MiddleX;

                rect = new RectangleF(layout.MiddleX + originX, sglCurY, sglWidth, measuredTextHeight);
                //Draws the right four numbers
                g.DrawString((encoded).Substring(4, 4), textFont, brush, rect, format);
                // PageUnit is switched to Pixel here and is not restored before the method
                // returns, so anything drawn later on g uses pixel units.
                g.PageUnit = GraphicsUnit.Pixel;
                if (hasSupplementTwo || hasSupplementFive)
                {
                    // The EAN-8 supplement Y is the top margin plus the caption block, without
                    // moduleSpacing, and neither X nor Y adds originX.
                    points[0].X = layout.TextX;
                    if (captionAbove != "")
                        points[0].Y = scaledTopMargin + topCaptionHeight + captionSpacing;
                    else
                        points[0].Y = scaledTopMargin;

                    g.DrawString(supplementDigits, textFont, new SolidBrush(textFontColor), points[0]);
                }
            }
            //EAN13 barcode encoding.
            else if (symbology == Symbologies.Ean13)
            {
                // EAN-13 needs at least 13 characters. Digit 0 goes at LeftX outside the guards,
                // digits 1 to 6 over the left half and digits 7 to 12 over the right half.
                StringFormat format = StringFormat.GenericTypographic;
                format.Alignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                points[0].X = layout.LeftX + originX;
                points[0].Y = sglCurY;
                //Draws the first number
                g.DrawString((encoded).Substring(0, 1), textFont, brush, points[0]);
                sglWidth = layout.CenterGuardX - layout.FirstGuardX;
                //Draws the next six numbers
                RectangleF rect = new RectangleF(layout.FirstGuardX + originX, sglCurY, sglWidth, measuredTextHeight);
                g.DrawString((encoded).Substring(1, 6), textFont, brush, rect, format);
                sglWidth = layout.RightGuardX - layout.MiddleX;

                //Draws the last six numbers
                rect = new RectangleF(layout.MiddleX + originX, sglCurY, sglWidth, measuredTextHeight);
                g.DrawString((encoded).Substring(7, 6), textFont, brush, rect, format);
                if (hasSupplementTwo || hasSupplementFive)
                {
                    points[0].X = layout.TextX + originX;
                    points[0].Y = position;
                    g.DrawString(supplementDigits, textFont, brush, points[0]);
                }
            }
            brush.Dispose();
            brush = null;
            g.SmoothingMode = objSMode;
            g.TextRenderingHint = objTrHint;
            return;
        }

        // Inserts a space after each group of printable characters.
        private System.Text.StringBuilder InsertSpacesEvery(System.Text.StringBuilder data)
        {
            // A grouping of 0 returns the same builder unchanged.
            if (characterGrouping == 0)
            {
                return data;
            }
            else
            {
                // Only characters 32 to 127 are copied, and the count test runs after every input
                // character, so a space follows each completed group. Example: "123456" with
                // grouping 3 becomes "123 456 ", with a trailing space. A skipped control
                // character while count is a multiple of the grouping adds another space,
                // including at the very start when count is 0.
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                int count = 0;
                for (int i = 0; i < data.Length; i++)
                {
                    char c = System.Convert.ToChar(data[i]);
                    if (c > 31 && c < 128)
                    {
                        str.Append(data[i]);
                        count++;
                    }
                    if (count % characterGrouping == 0)
                    {
                        str.Append(System.Convert.ToChar(32));
                    }
                }
                return str;
            }
        }
        // Prints the top label text that is selected.
        private void DrawTopText(System.Drawing.Graphics g)
        {
            System.Drawing.Drawing2D.SmoothingMode objSMode = g.SmoothingMode;
            System.Drawing.Text.TextRenderingHint objTrHint = g.TextRenderingHint;
            // TextContrast is set to 6 and, unlike the smoothing mode and rendering hint, is not
            // restored afterwards.
            g.TextContrast = 6;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            SizeF size = g.MeasureString(captionAbove, captionFontAbove);
            float sglWidth = size.Width;
            // The brush starts with BackColor but is recolored to captionTopColor before drawing.
            // The caption fills a band of topCaptionHeight at scaledTopMargin + moduleSpacing, the
            // same block that DrawEncodedText and DrawBottomText skip when captionAbove is not
            // empty.
            SolidBrush Brush1 = new SolidBrush(BackColor);
            RectangleF rect = new RectangleF(originX, scaledTopMargin + moduleSpacing, barcodeWidth, topCaptionHeight);
            StringFormat format = StringFormat.GenericTypographic;
            format.Alignment = captionTopAlignment;
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            Brush1.Color = captionTopColor;
            g.DrawString(captionAbove, captionFontAbove, Brush1, rect, format);
            Brush1.Dispose();
            Brush1 = null;
            g.SmoothingMode = objSMode;
            g.TextRenderingHint = objTrHint;
        }
        // Prints the bottom label text that is selected.
        private void DrawBottomText(System.Drawing.Graphics g)
        {
            // Finds the Y below all other content by a running sum like the one in
            // DrawEncodedText, then draws bottomText in a band of bottomCaptionHeight.
            System.Drawing.Drawing2D.SmoothingMode objSMode = g.SmoothingMode;
            System.Drawing.Text.TextRenderingHint objTrHint = g.TextRenderingHint;

            g.TextContrast = 6;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            SolidBrush Brush1 = new SolidBrush(BackColor);

            // measuredTextHeight is overwritten here from digitBuilder, replacing any value
            // DrawWrappedText measured.
            measuredTextHeight = g.MeasureString(digitBuilder.ToString(), textFont).Height;
            float sglY = moduleSpacing;
            sglY = sglY + scaledTopMargin;
            if (captionAbove != "")
            {
                sglY = sglY + captionSpacing + topCaptionHeight;
            }

            // For DataBar Expanded with fewer than 22 columns the start is reset to stackedOffset,
            // and it is pulled up by the text height and margin when the text is on top.
            if (symbology == Symbologies.DatabarExpanded && expandedColumns < 22)
            {
                sglY = stackedOffset;
                if (showText && hrTextPosition == HRTextPositions.Top)
                {
                    sglY = sglY - scaledTextMargin - measuredTextHeight;
                }
            }

            //HR text for Omnidirectional and Stacked binary data is moved further down
            if (symbology == Symbologies.DatabarStackedOmnidirectional)
            {
                sglY = sglY + (scaledBarHeight * 2) + (3 * scaledXDimension);
                if (showText)
                {
                    sglY = sglY + scaledTextMargin + measuredTextHeight;
                }
            }
            else if (symbology == Symbologies.DatabarStacked)
            {
                float module = 0, over = 0, binary = 0, separator = 0;
                // In pixel units the text block is added here for Stacked when ShowText is set; in
                // other units it is not.
                if (g.PageUnit == GraphicsUnit.Pixel)
                {
                    module = (int)(scaledBarHeight / 13);
                    if (module < 1)
                    {
                        module = 1;
                    }
                    over = (int)(module * 5);
                    binary = (int)(module * 7);
                    separator = (int)(module);
                    if (ShowText)
                    {
                        sglY = sglY + scaledTextMargin + measuredTextHeight;
                    }
                }
                else
                {
                    module = scaledBarHeight / 13;
                    over = module * 5;
                    binary = module * 7;
                    separator = module;
                }
                sglY = sglY + over + binary + separator;
            }
            else
            {
                sglY = sglY + scaledBarHeight;
            }

            // hrTextGap is added for every symbology except DataBar Expanded with a column count
            // other than 22.
            if (symbology != Symbologies.DatabarExpanded || (symbology == Symbologies.DatabarExpanded && expandedColumns == 22))
            {
                sglY = sglY + hrTextGap;
            }

            // For linear symbologies the text under the bars adds its height and margin, and UPC
            // and EAN then move back up by a quarter of the digit text height. Example: text 16
            // high with margin 4 gives 16 + 4 - 4 = 16.
            if (showText && symbology != Symbologies.DatabarStacked && symbology != Symbologies.DatabarStackedOmnidirectional &&
                symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417 && symbology != Symbologies.DatabarExpanded)
            {
                sglY = sglY + measuredTextHeight;
                sglY = sglY + scaledTextMargin;
                if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13)
                {
                    sglY = sglY - (g.MeasureString(digitBuilder.ToString(), textFont).Height * 0.25f);
                }
            }

            // expandedStackHeight covers the wrapped lines above the last one, and
            // measuredTextHeight adds the last line. The field is reset, so a later call adds
            // nothing unless DrawWrappedText runs again.
            if (showText && symbology == Symbologies.DatabarExpanded)
            {
                sglY = sglY + expandedStackHeight + measuredTextHeight + scaledTextMargin;
                expandedStackHeight = 0;
            }

            // bottomPadding separates the content above from the bottom text band.
            sglY = sglY + bottomPadding;
            RectangleF rect = new RectangleF(originX, sglY, barcodeWidth, bottomCaptionHeight);
            StringFormat format = StringFormat.GenericTypographic;
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            format.Alignment = bottomTextAlignment;
            Brush1.Color = bottomTextColor;
            g.DrawString(bottomText, captionFontBelow, Brush1, rect, format);
            Brush1.Dispose();
            Brush1 = null;
            g.SmoothingMode = objSMode;
            g.TextRenderingHint = objTrHint;
        }

        // Rotates the drawing surface to the selected orientation.
        private void ApplyRotation(System.Drawing.Graphics g)
        {
            // The transform is reset first, so rotations do not accumulate over repeated calls.
            // The translation keeps the rotated drawing in positive coordinates: at 90 degrees a
            // point (x, y) maps to (barcodeHeight - y, x), at 180 to (barcodeWidth - x,
            // barcodeHeight - y) and at 270 to (y, barcodeWidth - x).
            g.ResetTransform();
            switch (rotation) {
                case RotationAngles.Ninety_Degrees:
                    g.TranslateTransform(barcodeHeight, 0);
                    g.RotateTransform(90);
                    break;
                case RotationAngles.One_Hundred_Eighty_Degrees:
                    g.TranslateTransform(barcodeWidth, barcodeHeight);
                    g.RotateTransform(180);
                    break;
                case RotationAngles.Two_Hundred_Seventy_Degrees:
                    g.TranslateTransform(0, barcodeWidth);
                    g.RotateTransform(270);
                    break;
                case RotationAngles.Zero_Degrees:
                    break;
                default:
                    g.ResetTransform();
                    break;
            }
        }
		/// <summary>
		/// Converts an image to a 1 bit per pixel bitmap by thresholding each pixel's brightness;
		/// the result is a new bitmap that the caller owns.
		/// </summary>
		private Bitmap ThresholdBitmap(Bitmap img) {
			Bitmap img2; 
			// An input in any other format is redrawn into a 32 bpp premultiplied ARGB copy and
			// then disposed, so the caller must not use the bitmap it passed in afterwards. The 4
			// bytes per pixel used below depend on this format.
			if (img.PixelFormat != PixelFormat.Format32bppPArgb) {
				var converted = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppPArgb);
				var converter = System.Drawing.Graphics.FromImage(converted);
				converter.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
				img.Dispose();
				converter.Dispose();
				img = converted;
			}
			Bitmap functionReturnValue = null;
			img2 = img;
			BitmapData MyBitMapData = img.LockBits(new Rectangle(0, 0, img.Width, img.Height), ImageLockMode.ReadOnly, img.PixelFormat);
			functionReturnValue = new Bitmap(img2.Width, img2.Height, PixelFormat.Format1bppIndexed);
			BitmapData BmpData = functionReturnValue.LockBits(new Rectangle(0, 0, functionReturnValue.Width, functionReturnValue.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
			for (int h = 0; h <= img.Height - 1; h++) {
				for (int W = 0; W <= img.Width - 1; W++) {
					// Each pixel is stored as blue, green, red, alpha, so index + 2 is red and
					// index is blue. Alpha is ignored, and with premultiplied data a fully
					// transparent pixel reads as black.
					int index = h * MyBitMapData.Stride + W * 4;
					System.Drawing.Color col = System.Drawing.Color.FromArgb(Marshal.ReadByte(MyBitMapData.Scan0, index + 2), Marshal.ReadByte(MyBitMapData.Scan0, index + 1), Marshal.ReadByte(MyBitMapData.Scan0, index));
					// GetBrightness is the HSL lightness, (max + min) / 2 of the channels scaled
					// to 0..1. Pure red (255, 0, 0) gives exactly 0.5, which is not above the
					// threshold, so that pixel stays unset at index 0 of the new bitmap.
					if (col.GetBrightness() > 0.5f) {
						//White
						SetIndexedPixel(W, h, BmpData, true);
					}
				}
			}

			// Both bitmaps are unlocked before the result is returned.
			functionReturnValue.UnlockBits(BmpData);
			img.UnlockBits(MyBitMapData);
			return functionReturnValue;
			
		}
        // Draws text at the origin.
        private void DrawTextAtOrigin(System.Drawing.Graphics g, string line) {
			// Draws one line with its top-left at (0, 0) of the current transform, so any rotation
			// or page unit already set on g applies.
			Brush brush = new SolidBrush(textFontColor);
			SizeF size = g.MeasureString(line, textFont);
			float sglX = 0;
			float sglY = 0;
			g.DrawString(line, textFont, brush, sglX, sglY);
		}

        // Calculates the mod 10 check digit
        private string ComputeCheckDigit(string digits)
        {
            // Digits are summed from the right: the rightmost, the third from the right and so on
            // are tripled, the rest counted once, and the check digit brings the total up to a
            // multiple of 10. Example: "03600029145" has tripled digits 5, 1, 2, 0, 6, 0 summing
            // to 14 and the others 4, 9, 0, 0, 3 summing to 16, so the total is 42 + 16 = 58 and
            // the result is "2". Each character must be a digit or int.Parse throws; an empty
            // string returns "0".
            bool tripled = true;
            int tripledSum = 0;
            int sum = 0;
            int check = 0;
            for (int i = digits.Length - 1; i >= 0; i += -1) {
                if (tripled) {
                    tripledSum = tripledSum + int.Parse("" + digits[i]);
                } else {
                    sum = sum + int.Parse("" + digits[i]);
                }
                tripled = !tripled;
            }
            sum = (tripledSum * 3) + sum;
            check = (sum % 10);
            // % = MOD
            if (check != 0) {
                // Do not subtract from 10 if the number ends in zero
                check = 10 - check;
            }
            return check.ToString();
        }

        // Validates the UPC-A data and splits off the supplement.
        private void ParseUpcAData()
        {
            // Every failure path clears the data, check digit and supplement fields and sets
            // errorSink.Message, leaving dataDigits empty, which keeps the check digit empty at
            // the end.
            bool isNumber = true;
            //Checks if there are invalid characters in the string
            for (int i = 0; i <= inputData.Length - 1; i++)
            {
                if (!Char.IsNumber(inputData, i))
                {
                    dataDigits = "";
                    digitBuilder.Length = 0;
                    checkDigit = "";
                    hasSupplementFive = false;
                    hasSupplementTwo = false;
                    supplementDigits = "";
                    errorSink.Message = "UPCA barcodes can contain only numeric characters";
                    return;
                }
            }
            isNumber = false;
            if (!isNumber)
            {
                // Accepted lengths: 11 means data digits only. 12 carries a given check digit,
                // which is dropped and recomputed. 13 and 16 are 11 digits plus a 2 or 5 digit
                // supplement. 14 and 17 are 12 digits plus a supplement, where index 11 is
                // skipped; for example "03600029145212" gives data "03600029145" and supplement
                // "12". Length 15 fits no layout and is rejected.
                if (inputData.Length < 11 || inputData.Length > 17)
                {
                    dataDigits = "";
                    digitBuilder.Length = 0;
                    checkDigit = "";
                    hasSupplementFive = false;
                    hasSupplementTwo = false;
                    supplementDigits = "";
                    errorSink.Message = "UPCA barcodes should contain between 11 and 17 digits";
                }
                //UPCA
                else if (inputData.Length == 11)
                {
                    // This path appends to digitBuilder, so it must be non-null, and anything it
                    // already holds stays in front. Unlike length 12, supplementDigits is left as it
                    // was.
                    dataDigits = inputData.Substring(0, 11);
                    digitBuilder.Append(inputData.Substring(0, 11));
                    hasSupplementFive = false;
                    hasSupplementTwo = false;
                }
                else if (inputData.Length == 12)
                {
                    dataDigits = inputData.Substring(0, 11);
                    digitBuilder.Append(inputData, 0, 11);
                    hasSupplementFive = false;
                    hasSupplementTwo = false;
                    supplementDigits = "";
                }
                else if (inputData.Length == 13)
                {
                    dataDigits = inputData.Substring(0, 11);
                    hasSupplementTwo = true;
                    digitBuilder.Append(inputData, 0, 11);
                    supplementDigits = inputData.Substring(11, 2);
                    hasSupplementFive = false;
                }
                else if (inputData.Length == 14)
                {
                    dataDigits = inputData.Substring(0, 11);
                    hasSupplementTwo = true;
                    digitBuilder.Append(inputData, 0, 11);
                    supplementDigits = inputData.Substring(12, 2);
                    hasSupplementFive = false;
                }
                else if (inputData.Length == 15)
                {
                    dataDigits = "";
                    digitBuilder.Length = 0;
                    checkDigit = "";
                    hasSupplementTwo = false;
                    hasSupplementFive = false;
                    supplementDigits = "";
                    errorSink.Message = "The UPCA data is incorrect";
                }
                else if (inputData.Length == 16)
                {
                    dataDigits = inputData.Substring(0, 11);
                    hasSupplementFive = true;
                    digitBuilder.Append(inputData, 0, 11);
                    supplementDigits = inputData.Substring(11, 5);
                    hasSupplementTwo = false;
                }
                else if (inputData.Length == 17)
                {
                    dataDigits = inputData.Substring(0, 11);
                    hasSupplementFive = true;
                    hasSupplementTwo = false;
                    digitBuilder.Append(inputData, 0, 11);
                    supplementDigits = inputData.Substring(12, 5);
                }
            }
            // The check digit is recomputed from dataDigits and never taken from the input.
            if (dataDigits.Length > 0)
            {
                checkDigit = ComputeCheckDigit(dataDigits);
            }
            else
            {
                checkDigit = "";
            }
        }

        //Draws the generated UPC barcode.
        private void DrawEanBars(System.Drawing.Graphics p_objGraph)
        {
            // dataDigits must hold at least two characters: the width of the digit at index 1 is
            // measured, and currentX moves right by it before the start guard. Each DrawBars call
            // gets a colour pattern of b and w characters and a width pattern of the same length.
            string barString = "";
            string blackString = "";
            string[][] Encoding;
            int intPos = 0;
            float sglCsumFont = MeasureText(p_objGraph, textFont, dataDigits.ToString().Substring(1, 1));
            currentX = currentX + sglCsumFont;
            barString = "bwb";
            blackString = "nnn";
            DrawBars(p_objGraph, barString, blackString, true, false);
            // Digits 0 to 5 use leftPatterns with a pattern starting white, and later digits use
            // rightPatterns starting black. The width pattern is column 1 of the row findChar
            // returns for the digit. After digit 5 the five-element centre guard is drawn.
            for (int ix = 0; ix <= dataDigits.Length - 1; ix++)
            {
                //The first six digits are encoded with the left coding.
                if (ix <= 5)
                {
                    Encoding = leftPatterns;
                    barString = "wbwb";
                }
                //The last six digits are encoded with the right coding.
                else
                {
                    Encoding = rightPatterns;
                    barString = "bwbw";
                }
                intPos = findChar(Encoding, dataDigits.ToString().Substring(ix, 1));
                blackString = Encoding[intPos][1];
                DrawBars(p_objGraph, barString, blackString, false, false);
                if (ix == 5)
                {
                    barString = "wbwbw";
                    blackString = "nnnnn";
                    DrawBars(p_objGraph, barString, blackString, true, false);
                }
            }
            // The end guard closes the main symbol, then at most one supplement is drawn, with two
            // digits taking priority over five.
            barString = "bwb";
            blackString = "nnn";
            DrawBars(p_objGraph, barString, blackString, true, false);
            if (hasSupplementTwo)
            {
                DrawSupplementTwo(p_objGraph);
            }
            else if (hasSupplementFive)
            {
                DrawSupplementFive(p_objGraph);
            }
        }

        // Expands a UPC-E code to the full UPC-A digits.
        private string ExpandUpcEParity(string p_strCode)
        {
            // The digit table is built on first use and kept in the shared
            // LookupCache.LookupTable, so later calls from any instance reuse it.
            if (global::LookupCache.LookupTable == null)
            {
                Hashtable table = new System.Collections.Hashtable(20, 0.5f);
				table.Add("0", 0);
				table.Add("1", 1);
				table.Add("2", 2);
				table.Add("3", 3);
				table.Add("4", 4);
				table.Add("5", 5);
				table.Add("6", 6);
				table.Add("7", 7);
				table.Add("8", 8);
				table.Add("9", 9);
                global::LookupCache.LookupTable = table;
            }
            
            string strString = "";
            // Six digits get a leading "0". Any other length except 7 is replaced by "0000000",
            // which expands to eleven zeros.
            if (p_strCode.Length == 6)
            {
                p_strCode = "0" + p_strCode;
            }
            if (p_strCode.Length != 7)
            {
                p_strCode = "0000000";
            }
            string ch1 = "";
            string ch2 = "";
            string ch3 = "";
            string ch4 = "";
            string ch5 = "";
            string ch6 = "";
            string ch7 = "";
            ch1 = p_strCode.Substring(0, 1);
            ch2 = p_strCode.Substring(1, 1);
            ch3 = p_strCode.Substring(2, 1);
            ch4 = p_strCode.Substring(3, 1);
            ch5 = p_strCode.Substring(4, 1);
            ch6 = p_strCode.Substring(5, 1);
            ch7 = p_strCode.Substring(6, 1);
            // The last character picks where the zeros go. Example: "0123450" expands to "012" +
            // "00000" + "345" = "01200000345", and "0123455" to "012345" + "0000" + "5" =
            // "01234500005". A last character that is not a digit has no table entry, and an empty
            // string is returned. The result has 11 characters and no check digit.
            object _e1 = global::LookupCache.LookupTable[ch7];
            if (_e1 != null)
            {
                switch ((int)_e1)
                {
                    case 0:
                        strString = ch1 + ch2 + ch3 + "00000" + ch4 + ch5 + ch6;
                        break;
                    case 1:
                        strString = ch1 + ch2 + ch3 + ch7 + "0000" + ch4 + ch5 + ch6;
                        break;
                    case 2:
                        strString = ch1 + ch2 + ch3 + ch7 + "0000" + ch4 + ch5 + ch6;
                        break;
                    case 3:
                        strString = ch1 + ch2 + ch3 + ch4 + "00000" + ch5 + ch6;
                        break;
                    case 4:
                        strString = ch1 + ch2 + ch3 + ch4 + ch5 + "00000" + ch6;
                        break;
                    case 5:
                        strString = ch1 + ch2 + ch3 + ch4 + ch5 + ch6 + "0000" + ch7;
                        break;
                    case 6:
                        strString = ch1 + ch2 + ch3 + ch4 + ch5 + ch6 + "0000" + ch7;
                        break;
                    case 7:
                        strString = ch1 + ch2 + ch3 + ch4 + ch5 + ch6 + "0000" + ch7;
                        break;
                    case 8:
                        strString = ch1 + ch2 + ch3 + ch4 + ch5 + ch6 + "0000" + ch7;
                        break;
                    case 9:
                        strString = ch1 + ch2 + ch3 + ch4 + ch5 + ch6 + "0000" + ch7;
                        break;
                }
            }
            return strString;
        }
    }
}
