/*
 * Renders the configured barcode into a Bitmap in two passes. A measuring pass draws on a
 * 1000×1000 scratch bitmap. It turns the input into dataDigits: DataBar element patterns, Code 128
 * and EAN/UPC digits with their check digit, or raw text for PDF417 and MicroPDF417. It lays out
 * any composite component and adds up barcodeWidth and barcodeHeight from module counts, text,
 * demo notice and captions, recentring leftMargin whenever the image must widen. The drawing pass
 * then builds the real bitmap at those sizes, lays everything out again, paints composite, bars,
 * text and captions, and rotates or thresholds the result. Both passes share the partial class's
 * fields, so values left by one step feed the next, and data that leaves dataDigits empty returns
 * a 195×48 message bitmap instead.
 */
using System;
using System.Text;
using MidaDex.Windows.Forms.Databar_Barcode;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MidaDex.DatabarServerControl
{
    public partial class DatabarBarcode : WebControl
    {
        /// <summary>
        /// Returns the finished image, or a 195×48 message image when no data survives encoding.
        /// The call also changes control state as it goes: Width, Height, BackColor, leftMargin,
        /// scaledBarHeight, topCaptionHeight and several layout fields keep the values this render
        /// leaves in them.
        /// </summary>
        public Bitmap GetBitmapImageForBinaryStream()
        {

            // Per-render fields are cleared first because the partial class keeps them between
            // calls. For example, a compositeWidth or supplement flag left over from the previous
            // image would otherwise still widen or shift this one, since both are read further
            // down.
            leftHalfDigits = "";
            rightHalfDigits = "";
            checkDigit = "";
            dataDigits = "";
            hrTextGap = 0;
            compositeWidth = 0;
            hasSupplementTwo = false;
            hasSupplementFive = false;
            digitBuilder = new StringBuilder();

            // layout and errorSink are replaced with their default values and then reset through
            // their own methods. This drops the x-positions and the message kept from the previous
            // render.
            layout = default(BarLayoutState);
            layout.ResetPositions();

            errorSink = default(ErrorSink);
            errorSink.ResetState();
            // The numeric value of the control's Font size is used as a point size whatever the
            // Unit type is, so a font given as 12px still builds a 12 pt drawing font.
            float fontSize = (float)this.Font.Size.Unit.Value;
            textFont = new Font(new System.Drawing.FontFamily(Font.Name), fontSize, GraphicsUnit.Point);
            demoFont.GetHeight();
            // imageResolution is divided by 2.54 before it is passed on, so a resolution of 300
            // hands about 118.11 to UpdateScaledDimensions. The scaled sizes used below are read
            // after this call.
            UpdateScaledDimensions((float)(imageResolution / 2.54f));


            Graphics graphics;

            // This bitmap is a scratch surface for measuring only. Anything drawn on it is lost
            // when it is disposed before the real image is created. Its 1000×1000 size has no
            // bearing on the final image size, which is computed from the totals below.
            Bitmap measureBitmap = new Bitmap(1000, 1000);

            graphics = Graphics.FromImage(measureBitmap);

            // Pixel units at scale 1 make every measurement from this graphics come back in pixels
            // until the unit is switched to Point before the text measurements.
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.PageScale = 1;

            CalculateFontHeights(graphics, ((float)imageResolution));


            MicroPDF417 compositePdf = null;
            // barcodeWidth and barcodeHeight are running totals. Some branches below add to them
            // and others assign them afresh, so the order of the steps decides what ends up in
            // each total.
            barcodeHeight = 0;
            barcodeWidth = 0;


            // Only Code 128 and the EAN/UPC family fill dataDigits through PrepareCheckDigit and
            // PrepareDigits. The DataBar and PDF417 forms fill it in their own branches below.
            if (symbology == DatabarBarcode.Symbologies.Code128 || symbology == DatabarBarcode.Symbologies.UPCa || symbology == DatabarBarcode.Symbologies.UPCe || symbology == DatabarBarcode.Symbologies.Ean13 || symbology == DatabarBarcode.Symbologies.Ean8)
            {
                PrepareCheckDigit();
                PrepareDigits();
            }

            // For every DataBar variant, inputData first goes through ParseApplicationIdentifiers.
            // An empty result ends the render with a message bitmap. Otherwise the parsed string
            // is replaced by the element pattern of the chosen variant.
            if (symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarStacked || symbology == DatabarBarcode.Symbologies.DatabarExpanded || symbology == DatabarBarcode.Symbologies.DatabarLimited || symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional || symbology == DatabarBarcode.Symbologies.DatabarTruncated)
            {
                if (inputData == "")
                {
                    dataDigits = "";
                    errorSink.Message = "The data to encode field is empty";
                }

                dataDigits = ParseApplicationIdentifiers(inputData);

                // Invalid data is received
                if (dataDigits == "")
                {
                    // The message image is a fixed 195×48 white bitmap with the text centred in
                    // the text font. It is returned at once, so none of the sizing, resolution,
                    // rotation or thresholding further down applies to it.
                    Bitmap errorBitmap = new Bitmap(195, 48);
                    Graphics errorGraphics;

                    errorGraphics = Graphics.FromImage(errorBitmap);

                    errorGraphics.PageUnit = GraphicsUnit.Pixel;
                    errorGraphics.PageScale = 1;

                    errorGraphics.Clear(Color.White);
                    StringFormat errorFormat;
                    errorFormat = (StringFormat)StringFormat.GenericTypographic.Clone();

                    errorFormat.Alignment = StringAlignment.Center;
                    errorFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;


                    errorSink.Message = "Invalid Data";
                    errorGraphics.DrawString(errorSink.Message, textFont, new SolidBrush(System.Drawing.Color.Black), new RectangleF(0, 0, 195, 48), errorFormat);
                    errorGraphics.Dispose();
                    errorGraphics = null;
                    return (Bitmap)errorBitmap;
                }

                // Databar, DatabarStacked, DatabarStackedOmnidirectional and DatabarTruncated all
                // share EncodeDatabarOmni; they part ways only in the measuring and drawing code.
                // DatabarLimited encodes just the first 13 characters, and Substring throws
                // ArgumentOutOfRangeException if the parsed string is shorter than 13.
                switch (((DatabarBarcode.Symbologies)symbology))
                {
                    case DatabarBarcode.Symbologies.Databar:
                        dataDigits = EncodeDatabarOmni(dataDigits);
                        break;
                    case DatabarBarcode.Symbologies.DatabarStacked:
                        dataDigits = EncodeDatabarOmni(dataDigits);
                        break;
                    case DatabarBarcode.Symbologies.DatabarStackedOmnidirectional:
                        dataDigits = EncodeDatabarOmni(dataDigits);
                        break;
                    case DatabarBarcode.Symbologies.DatabarTruncated:
                        dataDigits = EncodeDatabarOmni(dataDigits);
                        break;
                    case DatabarBarcode.Symbologies.DatabarLimited:
                        dataDigits = EncodeDatabarBits(dataDigits.Substring(0, 13));
                        break;
                    case DatabarBarcode.Symbologies.DatabarExpanded:
                        dataDigits = EncodeDatabarExpanded(dataDigits);
                        break;
                }

                // encodedPattern keeps the element pattern. The composite branches for Databar and
                // DatabarTruncated read its last character in both passes.
                encodedPattern = dataDigits;


            }


            // PDF417 and MicroPDF417 take inputData unchanged. An empty input leaves dataDigits
            // empty and sets the empty-field message, which the check below then draws.
            if (symbology == DatabarBarcode.Symbologies.PDF417 || symbology == DatabarBarcode.Symbologies.MicroPDF417)
            {
                dataDigits = inputData;
                if (inputData == "")
                {
                    errorSink.Message = "The data to encode field is empty";
                }
            }

            // This is the common exit for any symbology whose dataDigits is still empty. It draws
            // whatever errorSink.Message holds; for an empty PDF417 input that is the empty-field
            // text. Code 128 and EAN/UPC reach it only if the preparation calls left dataDigits
            // empty.
            if (dataDigits == "")
            {
                Bitmap emptyBitmap = new Bitmap(195, 48);
                Graphics emptyGraphics;

                emptyGraphics = Graphics.FromImage(emptyBitmap);

                emptyGraphics.PageUnit = GraphicsUnit.Pixel;
                emptyGraphics.PageScale = 1;

                emptyGraphics.Clear(System.Drawing.Color.White);
                StringFormat emptyFormat;
                emptyFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
                emptyFormat.Alignment = StringAlignment.Center;
                emptyFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                emptyGraphics.DrawString(errorSink.Message, textFont, new SolidBrush(Color.Black), new RectangleF(0, 0, 195, 48), emptyFormat);
                emptyGraphics.Dispose();
                emptyGraphics = null;
                return (Bitmap)emptyBitmap;
            }

            // This is the first layout pass, run on the scratch graphics. Its positions feed the
            // composite and width code below. The same call runs again on the real image once the
            // final margins and width are known.
            LayoutElements(graphics, textFont, dataDigits.ToString());

            DoPaint = true;


            PDF417 compositePdf417;
            string compositeCodewords;
            int compositeColumns;
            string compositeText;
            CompositeBarcode compositeEncoder;
            float pdfLeft;
            float firstDigitWidth;
            float compositeLeft;
            int microColumns;
            int guardSpan;
            float compositeGap;
            float compositeTop, widthDelta, guardTop, guardLeft;


            // Measuring pass for a composite component on a linear or DataBar host. It builds the
            // same symbol the drawing pass builds later, so the composite's width and height, the
            // gap under it and any EAN-8 widening are known before the bitmap exists. The drawing
            // pass repeats every choice made here, so the two blocks must be changed together.
            if (isComposite && symbology != DatabarBarcode.Symbologies.MicroPDF417 && symbology != DatabarBarcode.Symbologies.PDF417)
            {
                compositePdf417 = null;
                compositeCodewords = "";
                // composite
                compositeColumns = 0;

                // The column count picked here only feeds CompositeBits, so the codeword string
                // produced for the same composite data differs with the host symbology. A host
                // outside these lists keeps 0 columns.
                if (symbology == DatabarBarcode.Symbologies.Code128 || symbology == DatabarBarcode.Symbologies.Ean13 || symbology == DatabarBarcode.Symbologies.UPCa || symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarTruncated || symbology == DatabarBarcode.Symbologies.DatabarExpanded)
                {
                    compositeColumns = 4;
                }
                else if (symbology == DatabarBarcode.Symbologies.UPCe || symbology == DatabarBarcode.Symbologies.DatabarStacked || symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional)
                {
                    compositeColumns = 2;
                }
                else if (symbology == DatabarBarcode.Symbologies.Ean8 || symbology == DatabarBarcode.Symbologies.DatabarLimited)
                {
                    compositeColumns = 3;
                }

                compositeText = compositeData;
                // Composite data is cut to its first 150 characters before tilde processing. A
                // 200-character string keeps only characters 0 to 149, and the tilde expansion
                // then works on that shortened text, not on the full input.
                if (compositeData.Length > 150)
                {
                    compositeText = ((string)compositeData.Substring(0, 150));
                }

                if (applyTilde)
                {
                    // A separate MicroPDF417 instance is created here just to call funcApplyTilde
                    // on the composite text.
                    compositeText = new MicroPDF417().funcApplyTilde(compositeText);
                }

                // The string returned by CompositeBits becomes the data of the PDF417 or
                // MicroPDF417 symbol built below.
                compositeCodewords = CompositeBits(compositeText, compositeColumns);

                if (symbology == DatabarBarcode.Symbologies.Code128)
                {
                    // Code 128 hosts get a full PDF417 composite, starting 7 modules left of the
                    // bar margin. topCaptionHeight is a field, so setting it to 0 also drops it from the
                    // caption offsets added later in this call.
                    pdfLeft = leftMargin - 7f * scaledXDimension;
                    topCaptionHeight = 0f;
                    compositePdf417 = new PDF417((scaledTopMargin + moduleSpacing), (pdfLeft + originX), compositeCodewords, applyTilde, PDF417.PDF417Modes.Binary, scaledXDimension, xToYRatio, false, foreColor, BackColor, true, (PDF417.ErrorCorrectionLevels)cccLevel, cccColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                    // compositeWidth is SymbolWidth times the module size; for example, 120 at 2
                    // px gives 240 px. Near the end of the measuring pass it is compared with
                    // barcodeWidth to widen the image.
                    compositeWidth = ((float)((compositePdf417.SymbolWidth * scaledXDimension)));
                    // hrTextGap holds the CC-C and the one-module separator row under it.
                    hrTextGap = (compositePdf417.SymbolHeight + 1) * scaledXDimension;
                    // Adding hrTextGap to the height reserves room for the composite rows and
                    // their separator.
                    barcodeHeight += hrTextGap;
                }
                else
                {
                    // firstDigitWidth is the measured width of the first character of dataDigits,
                    // and only for UPC-E, UPC-A and EAN-13. It stays 0 for every other host, EAN-8
                    // included. It offsets both the composite and the guard marks in the UPC
                    // cases.
                    firstDigitWidth = 0f;
                    if (symbology == DatabarBarcode.Symbologies.UPCe || symbology == DatabarBarcode.Symbologies.UPCa || symbology == DatabarBarcode.Symbologies.Ean13)
                    {
                        firstDigitWidth = ((float)(MeasureText(graphics, textFont, dataDigits.ToString().Substring(0, 1))));
                    }

                    compositeLeft = 0f;
                    microColumns = 0;
                    guardSpan = 0;
                    compositeGap = 0f;
                    // microColumns sets the MicroPDF417 column count. compositeGap is extra height
                    // added after the composite: 6 modules for EAN/UPC hosts and 1 for DataBar
                    // hosts. guardSpan is set only for EAN/UPC hosts and is how many modules apart
                    // the left and right guard marks are drawn, so EAN-13 marks at 2 px sit 188 px
                    // apart.
                    if (symbology == DatabarBarcode.Symbologies.UPCe)
                    {
                        microColumns = 2;
                        compositeGap = 6f * scaledXDimension;
                        guardSpan = 50;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.Ean8)
                    {
                        microColumns = 3;
                        compositeGap = 6f * scaledXDimension;
                        guardSpan = 66;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.Ean13 || symbology == DatabarBarcode.Symbologies.UPCa)
                    {
                        microColumns = 4;
                        compositeGap = 6f * scaledXDimension;
                        guardSpan = 94;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.DatabarStacked || symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional)
                    {
                        microColumns = 2;
                        compositeLeft = leftMargin;
                        compositeGap = scaledXDimension;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.DatabarLimited)
                    {
                        microColumns = 3;
                        // Limited starts at barcodeWidth less one module and the left margin.
                        // Further down the composite is pulled left by its own width, so that x
                        // becomes its right edge.
                        compositeLeft = barcodeWidth - scaledXDimension - leftMargin;
                        compositeGap = scaledXDimension;

                    }
                    else if (symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarTruncated)
                    {
                        System.Globalization.CultureInfo culture;
                        culture = new System.Globalization.CultureInfo("en-US");
                        if (encodedPattern.Length > 1)
                        {
                            System.Convert.ToInt32((string)encodedPattern.Substring(encodedPattern.Length - 1, 1), culture);
                        }
                        microColumns = 4;
                        // Databar and Truncated put the composite's right edge one module inside
                        // barcodeWidth less the margin, once its own width is subtracted below. A
                        // barcodeWidth of 300, a margin of 20 and a 2 px module give 300 + 2 − 20
                        // − 4 = 278.
                        compositeLeft = ((barcodeWidth + scaledXDimension) - leftMargin);
                        compositeLeft -= (2f * scaledXDimension);
                        compositeGap = scaledXDimension;
                        culture = null;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.DatabarExpanded)
                    {
                        microColumns = 4;
                        compositeLeft = (scaledXDimension + leftMargin);
                        compositeGap = scaledXDimension;
                    }

                    // The composite's top starts below the top margin and, when there is a caption
                    // above, also below the caption height and its spacing.
                    compositeTop = scaledTopMargin;
                    if (captionAbove != "")
                    {
                        compositeTop += (topCaptionHeight + captionSpacing);
                    }


                    // The constructor gets a first position, but the lines after it rewrite
                    // LeftMarginPixels and TopMarginPixels. Those adjustments use SymbolWidth,
                    // which is only available once the symbol has been built.
                    compositePdf = new MicroPDF417(compositeLeft + originX, compositeTop + moduleSpacing, scaledXDimension, xToYRatio, compositeCodewords, ForeColor, BackColor, microColumns, MicroPDF417.MicroPDF417_CompactionModes.Binary, isComposite, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);
                    if (((symbology == DatabarBarcode.Symbologies.Databar) || (symbology == DatabarBarcode.Symbologies.DatabarTruncated)) || (symbology == DatabarBarcode.Symbologies.DatabarLimited))
                    {
                        // For these three hosts, subtracting the composite's own width turns the x
                        // chosen above into its right edge.
                        compositePdf.LeftMarginPixels -= (compositePdf.SymbolWidth * scaledXDimension);
                    }
                    else if ((symbology == DatabarBarcode.Symbologies.UPCe) || (symbology == DatabarBarcode.Symbologies.UPCa))
                    {
                        // For UPC-E and UPC-A the right edge ends at barcodeWidth less the margin,
                        // the first-digit width and one module. For example, width 260, margin 20,
                        // digit 12, module 2 and a SymbolWidth of 80 give 260 − 20 − 12 − 2 − 160
                        // = 66 before originX.
                        compositePdf.LeftMarginPixels = (((barcodeWidth - leftMargin) - firstDigitWidth) - scaledXDimension) - (compositePdf.SymbolWidth * scaledXDimension);
                        compositePdf.LeftMarginPixels += originX;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.Ean13)
                    {
                        // EAN-13 ends its composite three modules inside barcodeWidth less the
                        // margin. firstDigitWidth does not enter this position, though it does
                        // move the guard marks below.
                        compositePdf.LeftMarginPixels = (((barcodeWidth - leftMargin) - (scaledXDimension * 3f)) - (compositePdf.SymbolWidth * scaledXDimension));
                        compositePdf.LeftMarginPixels += originX;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.Ean8)
                    {
                        // EAN-8 ends the composite one module past barcodeWidth less the margin.
                        // widthDelta is how much wider the composite is than the 66-module guard
                        // span. The image, the margin, the composite and every layout x-position
                        // move right by that amount, so the bars stay under the composite. A
                        // SymbolWidth of 70 at 2 px moves them 8 px, and a narrower composite
                        // moves them left.
                        compositePdf.LeftMarginPixels = ((barcodeWidth - leftMargin) + scaledXDimension) - (compositePdf.SymbolWidth * scaledXDimension);
                        compositePdf.LeftMarginPixels += originX;
                        widthDelta = ((compositePdf.SymbolWidth * scaledXDimension) - (guardSpan * scaledXDimension));
                        barcodeWidth += widthDelta;
                        leftMargin += widthDelta;
                        compositePdf.LeftMarginPixels += widthDelta;

                        layout.FirstGuardX += widthDelta;
                        layout.MiddleX += widthDelta;
                        layout.TextX += widthDelta;
                        layout.CenterGuardX += widthDelta;
                        layout.RightGuardX += widthDelta;
                    }

                    // A 2-digit add-on adds 20 modules plus scaledSuppSeparation, and a 5-digit add-on
                    // adds 47 modules plus scaledSuppSeparation. These are the same amounts the
                    // EAN/UPC width calculation adds, so the composite is moved left by them to
                    // stay over the main bars.
                    if (hasSupplementTwo == true)
                    {
                        compositePdf.LeftMarginPixels -= scaledSuppSeparation + 20f * scaledXDimension;
                    }
                    else if (hasSupplementFive == true)
                    {
                        compositePdf.LeftMarginPixels -= scaledSuppSeparation + 47f * scaledXDimension;
                    }

                    // In this pass barcodeWidth also grows by the composite's width; the drawing
                    // pass does not repeat this addition.
                    compositeWidth = ((float)((compositePdf.SymbolWidth * scaledXDimension)));
                    barcodeHeight += ((compositePdf.SymbolHeight * scaledXDimension) + compositeGap);
                    barcodeWidth += compositeWidth;
                    if (captionAbove != "")
                    {
                        // Here DrawTopText draws onto the scratch graphics, whose pixels are
                        // thrown away. The drawing pass calls it again on the real image.
                        DrawTopText(graphics);
                    }

                    // With the text on top, the composite moves down by the text
                    // height plus scaledTextMargin. For Expanded it also moves down by the
                    // wrapped-text height, and expandedStackHeight is cleared after that use.
                    if (showText && hrTextPosition == HRTextPositions.Top)
                    {
                        compositePdf.TopMarginPixels += (scaledTextMargin + measuredTextHeight);
                        if ((symbology == DatabarBarcode.Symbologies.DatabarExpanded))
                        {
                            compositePdf.TopMarginPixels += expandedStackHeight + measuredTextHeight;
                            expandedStackHeight = 0;
                        }
                    }

                    // hrTextGap ends as the composite height plus compositeGap. The stacked
                    // DataBar height formulas further down rebuild barcodeHeight from scratch and
                    // add this value back.
                    hrTextGap = ((float)((compositePdf.SymbolHeight * scaledXDimension)));
                    // Guard marks for EAN/UPC composites are six rectangles, each one module wide
                    // and two modules tall, in three rows under the composite. The first and third
                    // rows sit at guardLeft and guardSpan modules to its right; the middle row
                    // sits one module further out on each side. With guardLeft 40, a 2 px module
                    // and span 94, the rows are at x 40/228, 38/230 and 40/228.
                    if ((symbology == DatabarBarcode.Symbologies.UPCe) || (symbology == DatabarBarcode.Symbologies.Ean8) || (symbology == DatabarBarcode.Symbologies.Ean13) || (symbology == DatabarBarcode.Symbologies.UPCa))
                    {
                        guardTop = scaledTopMargin + hrTextGap;
                        guardLeft = 0f;

                        if (captionAbove != "")
                        {
                            guardTop += topCaptionHeight + captionSpacing;
                        }


                        // With the human-readable text on top, the marks move down by the text
                        // height plus its margin, matching the composite's own downward shift.
                        if (hrTextPosition == HRTextPositions.Top && showText)
                        {
                            guardTop += (measuredTextHeight + scaledTextMargin);
                        }

                        // UPC-A and EAN-8 start the marks at the margin plus firstDigitWidth,
                        // which is 0 for EAN-8. EAN-13 starts one module further right and leaves
                        // out the digit width when text is hidden. UPC-E, the only host left for
                        // the else branch, uses margin, digit width and one module.
                        if ((symbology == DatabarBarcode.Symbologies.UPCa) || (symbology == DatabarBarcode.Symbologies.Ean8))
                        {
                            guardLeft = (leftMargin + firstDigitWidth);
                        }
                        else if (symbology == DatabarBarcode.Symbologies.Ean13)
                        {
                            if (showText)
                            {
                                guardLeft = ((leftMargin + firstDigitWidth) + scaledXDimension);
                            }
                            else
                            {
                                guardLeft = leftMargin + scaledXDimension;
                            }
                        }
                        else
                        {
                            guardLeft = ((leftMargin + firstDigitWidth) + scaledXDimension);
                        }
                        guardLeft += originX;
                        guardTop += moduleSpacing;

                        // In this pass the marks land on the scratch bitmap and are discarded. The
                        // drawing pass paints them again on the real image.
                        SolidBrush guardBrush;
                        guardBrush = new SolidBrush(ForeColor);
                        graphics.FillRectangle(guardBrush, guardLeft, guardTop, scaledXDimension, 2f * scaledXDimension);
                        graphics.FillRectangle(guardBrush, guardLeft + (guardSpan * scaledXDimension), guardTop, scaledXDimension, 2f * scaledXDimension);
                        guardTop += (2f * scaledXDimension);
                        graphics.FillRectangle(guardBrush, guardLeft - scaledXDimension, guardTop, scaledXDimension, 2f * scaledXDimension);
                        graphics.FillRectangle(guardBrush, guardLeft + ((guardSpan + 1) * scaledXDimension), guardTop, scaledXDimension, 2f * scaledXDimension);
                        guardTop += (2 * scaledXDimension);
                        graphics.FillRectangle(guardBrush, guardLeft, guardTop, scaledXDimension, 2f * scaledXDimension);
                        graphics.FillRectangle(guardBrush, guardLeft + (guardSpan * scaledXDimension), guardTop, scaledXDimension, 2f * scaledXDimension);
                        guardTop += (2f * scaledXDimension);
                        guardBrush.Dispose();
                        guardBrush = null;
                    }

                    hrTextGap += compositeGap;
                }
            }

            // The text height is measured here in scratch pixel units from whatever digitBuilder
            // holds by now. It is measured again after the switch to points, and both values end
            // up in the EAN/UPC heights.
            measuredTextHeight = graphics.MeasureString(digitBuilder.ToString(), textFont).Height;
            float leadingDigitWidth;
            leadingDigitWidth = 0f;
            barcodeHeight += scaledTopMargin * 2;

            if (showText)
            {
                if (symbology != DatabarBarcode.Symbologies.PDF417 || symbology != DatabarBarcode.Symbologies.MicroPDF417)
                {
                    barcodeHeight += scaledTextMargin;
                }
            }

            int setCPairs;
            float symbolWidth;
            int elementCount, rowCount, segmentsPerRow, bitsPerRow;
            float rowWidth, maxRowWidth;
            int position;
            string rowBits;
            int bitIndex;
            int elementIndex;
            float rowUnit, upperRowHeight, lowerRowHeight, separatorRowHeight;
            float microTop;
            PDF417.PDF417Modes pdf417Mode;
            PDF417 pdf417;
            MicroPDF417 microPdf;

            // Code 128 is the only host whose width is added to the running total instead of
            // assigned, so a composite width added above stays in it. Outside Set C each character
            // of dataDigits costs 11 modules, so 10 characters at 2 px take 220 px, plus 3 modules
            // and both margins.
            if (symbology == DatabarBarcode.Symbologies.Code128)
            {
                barcodeWidth += 2f * leftMargin;
                if (code128Set != DatabarBarcode.Code128CharacterSets.SetC)
                {
                    barcodeWidth += 11f * scaledXDimension * (float)dataDigits.Length;
                }
                else
                {
                    // In Set C, three 11-module units are counted, plus one unit for each further
                    // pair of characters. A length of 9 gives 3 + 3 = 6 units (66 modules). A
                    // length of 10 also gives 3 pairs, because (10 − 3) / 2 truncates to 3.
                    setCPairs = ((int)((dataDigits.Length - 3) / 2));
                    barcodeWidth += 11f * scaledXDimension * 3f;
                    barcodeWidth += 11f * scaledXDimension * setCPairs;
                }
                barcodeWidth += 3f * scaledXDimension;
                barcodeHeight += scaledBarHeight;
            }
            else if (symbology == DatabarBarcode.Symbologies.Ean13)
            {
                // EAN-13 measures the second character of dataDigits only when text is shown. The
                // bars take 23 + 77 = 100 modules, so a 14 px digit, 20 px margins and a 2 px
                // module give 14 + 40 + 200 = 254 px.
                if (showText)
                {
                    leadingDigitWidth = MeasureText(graphics, textFont, (string) (dataDigits.Substring(1, 1)));
                }
                else
                {
                    leadingDigitWidth = 0;
                }

                // Assigning here, rather than adding, drops the compositeWidth added in the
                // composite block. A wider composite is still caught by the compositeWidth check
                // near the end of the measuring pass.
                barcodeWidth = leadingDigitWidth + 2f * leftMargin;
                barcodeWidth += 23f * scaledXDimension;
                barcodeWidth += 11f * (7f * scaledXDimension);
                if (hasSupplementTwo == true)
                {
                    barcodeWidth += ((scaledSuppSeparation + (20f * scaledXDimension)));
                }
                else if (hasSupplementFive == true)
                {
                    barcodeWidth += ((scaledSuppSeparation + (47f * scaledXDimension)));
                }
                barcodeHeight += scaledBarHeight;
                if (showText)
                {
                    // With text shown, this adds half of the pixel-measured text height. Half of
                    // the height measured again in points is added further down.
                    barcodeHeight += measuredTextHeight * 0.5f;
                }
                else
                {
                    // Without text a further 0.75 × scaledBarHeight is added to what was
                    // accumulated above: a scaledBarHeight of 100 adds 75.
                    barcodeHeight = barcodeHeight + ((scaledBarHeight * 0.75f));
                }
            }
            else if (symbology == DatabarBarcode.Symbologies.Ean8)
            {
                // EAN-8 has no leading-digit width: 11 modules plus 7 per character, so 8
                // characters take 67 modules.
                barcodeWidth = 2f * leftMargin;
                barcodeWidth += 11f * scaledXDimension;
                barcodeWidth += ((dataDigits.Length * (7f * scaledXDimension)));
                if (hasSupplementTwo == true)
                {
                    barcodeWidth += ((scaledSuppSeparation + (20f * scaledXDimension)));
                }
                else if (hasSupplementFive == true)
                {
                    barcodeWidth += ((scaledSuppSeparation + (47f * scaledXDimension)));
                }
                barcodeHeight += scaledBarHeight;
                if (showText)
                {
                    barcodeHeight += measuredTextHeight * 0.5f;
                }
                else
                {
                    barcodeHeight = barcodeHeight + ((scaledBarHeight * 0.75f));
                }
            }
            else if (symbology == DatabarBarcode.Symbologies.UPCe)
            {
                // Unlike EAN-13, UPC-E measures the second character even when text is hidden, and
                // counts that width twice. The bars take 12 modules plus 7 for every character
                // except two, so 8 characters give 54 modules.
                leadingDigitWidth = MeasureText(graphics, textFont, (string) dataDigits.Substring(1, 1));
                barcodeWidth = ((2f * leadingDigitWidth)) + 2f * leftMargin;
                barcodeWidth += 12f * scaledXDimension;
                barcodeWidth += ((7f * scaledXDimension)) * (dataDigits.Length - 2);
                if (hasSupplementTwo == true)
                {
                    barcodeWidth += ((scaledSuppSeparation + (20f * scaledXDimension)));
                }
                else if (hasSupplementFive == true)
                {
                    barcodeWidth += ((scaledSuppSeparation + (47f * scaledXDimension)));
                }
                barcodeHeight += scaledBarHeight;
                if (showText)
                {
                    barcodeHeight += measuredTextHeight * 0.5f;
                }
                else
                {
                    barcodeHeight = barcodeHeight + ((scaledBarHeight * 0.75f));
                }
            }
            else if (symbology == DatabarBarcode.Symbologies.UPCa)
            {
                // UPC-A also counts the second-character width twice: 13 modules plus 7 per
                // character, so 12 characters give 97 modules.
                leadingDigitWidth = MeasureText(graphics, textFont, (string) dataDigits.Substring(1, 1));
                barcodeWidth = ((2f * leadingDigitWidth)) + 2f * leftMargin;
                barcodeWidth += 13f * scaledXDimension;
                barcodeWidth += ((7f * scaledXDimension)) * dataDigits.Length;
                if (hasSupplementTwo == true)
                {
                    barcodeWidth += ((scaledSuppSeparation + (20f * scaledXDimension)));
                }
                else if (hasSupplementFive == true)
                {
                    barcodeWidth += ((scaledSuppSeparation + (47f * scaledXDimension)));
                }
                barcodeHeight += scaledBarHeight;
                if (showText)
                {
                    barcodeHeight += measuredTextHeight * 0.5f;
                }
                else
                {
                    barcodeHeight = barcodeHeight + ((scaledBarHeight * 0.75f));
                }
            }
            else if (symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarTruncated || (symbology == DatabarBarcode.Symbologies.DatabarLimited || symbology == DatabarBarcode.Symbologies.DatabarExpanded || symbology == DatabarBarcode.Symbologies.DatabarStacked || symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional))
            {

                // For the stacked forms only the first half of the pattern, rounded down, is
                // summed: a 45-character pattern sums its first 22 digits. The other forms sum the
                // whole pattern unless Expanded takes the row-wrapping path.
                stackedOffset = 0f;
                symbolWidth = 0;
                elementCount = 0;

                if (symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarTruncated || symbology == DatabarBarcode.Symbologies.DatabarLimited || symbology == DatabarBarcode.Symbologies.DatabarExpanded)
                {
                    elementCount = dataDigits.Length;
                }
                else
                {
                    elementCount = dataDigits.Length / 2;
                }

                rowCount = 0;

                if ((symbology == DatabarBarcode.Symbologies.DatabarExpanded) && (expandedColumns <= 22))
                {
                    // number of data charcters must even
                    segmentsPerRow = expandedColumns;
                    if ((segmentsPerRow & 1) == 1)
                    {
                        segmentsPerRow = segmentsPerRow + 1;
                    }
                    // Each pair of segments holds 21 pattern characters. An expandedColumns value
                    // of 3 rounds up to 4 segments, giving 42 characters per row.
                    bitsPerRow = (segmentsPerRow / 2) * 21;

                    barcodeHeight += scaledXDimension * 1;

                    rowWidth = 0;
                    maxRowWidth = 0;
                    position = 0;
                    // Each pass takes the next bitsPerRow characters (or what remains), puts "11"
                    // on both ends, and sums every digit as a width in modules. The widest row
                    // sets the symbol width, and each row adds one bar height. A 100-character
                    // pattern at 42 per row gives rows of 42, 42 and 16 characters. int.Parse
                    // throws FormatException on any non-digit character.
                    while (position < dataDigits.Length - 1)
                    {
                        rowBits = "";
                        if (bitsPerRow + position >= dataDigits.Length)
                        {
                            rowBits = "11" + dataDigits.Substring(position, dataDigits.Length - position) + "11";
                        }
                        else
                        {
                            rowBits = "11" + dataDigits.Substring(position, bitsPerRow) + "11";
                        }
                        for (bitIndex = 0; bitIndex <= rowBits.Length - 1; bitIndex++)
                        {
                            // The width of the row is the sum of all the bits in the row
                            rowWidth += scaledXDimension * int.Parse(rowBits.Substring(bitIndex, 1));
                        }

                        // get the longest bit string
                        if (rowWidth > maxRowWidth)
                        {
                            maxRowWidth = rowWidth;
                        }
                        rowWidth = 0;

                        rowCount++;

                        barcodeHeight += scaledBarHeight;

                        position += bitsPerRow;
                    }

                    // The row count is kept in expandedRowCount, so it is still available after
                    // this method's local values are gone.
                    expandedRowCount = rowCount;

                    // Height is one module, plus one bar height per row, plus 3 modules between
                    // rows. With 3 rows, scaledBarHeight 60 and a 2 px module: 2 + 180 + 12 = 194 px.
                    barcodeHeight += ((((float)(rowCount - 1)) * 3 * scaledXDimension));

                    symbolWidth += maxRowWidth;
                }
                else
                {
                    // Single-row forms sum their element digits as module widths: the pattern
                    // "3112" at 2 px gives 7 modules, or 14 px.
                    for (elementIndex = 0; elementIndex <= elementCount - 1; elementIndex++)
                    {
                        symbolWidth += scaledXDimension * int.Parse(dataDigits.Substring(elementIndex, 1));
                    }
                    barcodeHeight += scaledBarHeight;
                }

                symbolWidth += ((float)((2 * leftMargin)));

                if (symbology == DatabarBarcode.Symbologies.DatabarStacked || symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional)
                {
                    // Both stacked forms get 4 modules of extra width on top of the margins.
                    symbolWidth += ((float)((4 * scaledXDimension)));
                }
                barcodeWidth = symbolWidth;


                if (symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarTruncated || symbology == DatabarBarcode.Symbologies.DatabarLimited)
                {
                    // linearSymbolHeight takes the height accumulated so far: margins, text
                    // margin, composite and bar height, before the text and captions are added
                    // below.
                    linearSymbolHeight = barcodeHeight;
                }
                else if (symbology == DatabarBarcode.Symbologies.DatabarStacked)
                {
                    rowUnit = 0;
                    upperRowHeight = 0;
                    lowerRowHeight = 0;
                    separatorRowHeight = 0;

                    if (graphics.PageUnit == GraphicsUnit.Pixel)
                    {
                        // In pixel units the row unit is scaledBarHeight/13 rounded down, and at least
                        // 1. The upper row is 5 units, the separator 1 and the lower row 7.
                        // scaledBarHeight 40 gives unit 3 and rows 15 + 3 + 21 = 39 px.
                        rowUnit = (int)(scaledBarHeight / 13f);
                        if (rowUnit < 1)
                        {
                            rowUnit = 1;
                        }
                        upperRowHeight = (int)(rowUnit * 5f);
                        lowerRowHeight = (int)(rowUnit * 7f);
                        separatorRowHeight = rowUnit;
                    }
                    else
                    {
                        rowUnit = ((float)(scaledBarHeight / 13f));
                        upperRowHeight = ((float)(rowUnit * 5f));
                        lowerRowHeight = ((float)(rowUnit * 7f));
                        separatorRowHeight = ((float)rowUnit);
                    }
                    // Stacked DataBar rebuilds barcodeHeight from scratch, dropping the bar height
                    // and margins added above. Only the text margin and hrTextGap (the composite)
                    // are added back.
                    barcodeHeight = separatorRowHeight + upperRowHeight + lowerRowHeight + 2 * scaledTopMargin;
                    if (showText)
                    {
                        barcodeHeight += scaledTextMargin;
                    }
                    barcodeHeight += hrTextGap;
                }
                else if (symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional)
                {
                    // Stacked omnidirectional also rebuilds the height: two bar heights, three
                    // modules and both top margins. Bar height 50, a 2 px module and a 10 px
                    // margin give 100 + 6 + 20 = 126, before the text margin and composite gap.
                    barcodeHeight = scaledBarHeight * 2 + 3 * scaledXDimension + 2 * scaledTopMargin;
                    if (showText)
                    {
                        barcodeHeight += scaledTextMargin;
                    }
                    barcodeHeight += hrTextGap;
                }
            }
            else if (symbology == DatabarBarcode.Symbologies.PDF417)
            {
                if (BackColor != Color.Transparent && skipBackgroundClear == false)
                {
                    graphics.Clear(BackColor);
                }

                dataDigits = inputData;
                // PDF417 restarts barcodeHeight at zero, dropping the margins and text margin
                // added earlier. The symbol height and two top margins are added again below.
                barcodeHeight = 0;
                // pdfMode uses the MicroPDF417 compaction enum and is mapped to the matching
                // PDF417 mode. Any value other than Text or Numeric stays Binary.
                pdf417Mode = PDF417.PDF417Modes.Binary;
                if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Binary)
                {
                    pdf417Mode = PDF417.PDF417Modes.Binary;
                }
                else if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Text)
                {
                    pdf417Mode = PDF417.PDF417Modes.Text;
                }
                else if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Numeric)
                {
                    pdf417Mode = PDF417.PDF417Modes.Numeric;
                }

                pdf417 = null;
                pdf417 = new PDF417((scaledTopMargin + moduleSpacing), (leftMargin + originX), dataDigits, applyTilde, pdf417Mode, scaledXDimension, xToYRatio, truncatePdf417, ForeColor, BackColor, false, pdfErrorCorrection, pdfColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                pdf417.PDFGraphics = graphics;
                if (graphics.PageUnit == GraphicsUnit.Pixel)
                {
                    // In pixel units the symbol width is cut to whole pixels before the margins
                    // are added: 153 modules at 1.5 px is 229.5, kept as 229.
                    barcodeWidth = (int)(pdf417.SymbolWidth * scaledXDimension) + 2f * leftMargin;
                }
                else
                {
                    barcodeWidth = ((float)(pdf417.SymbolWidth * scaledXDimension + 2 * leftMargin));
                }


                // scaledBarHeight now holds the whole symbol height, so later code that reads it as a
                // bar height uses the PDF417 height.
                scaledBarHeight = pdf417.SymbolHeight * scaledXDimension;
                barcodeHeight += (pdf417.SymbolHeight * scaledXDimension + scaledTopMargin * 2);

            }
            else if (symbology == DatabarBarcode.Symbologies.MicroPDF417)
            {

                if (BackColor != Color.Transparent && skipBackgroundClear == false)
                {
                    graphics.Clear(BackColor);
                }

                dataDigits = inputData;
                microTop = scaledTopMargin;

                microPdf = null;
                // Unlike PDF417, MicroPDF417 keeps the margins and text margin already in
                // barcodeHeight and only adds its symbol height to them.
                microPdf = new MicroPDF417(leftMargin + originX, microTop + moduleSpacing, scaledXDimension, xToYRatio, dataDigits, ForeColor, BackColor, pdfColumns, pdfMode, false, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);
                barcodeWidth = ((float)((microPdf.SymbolWidth * scaledXDimension + 2 * leftMargin)));
                barcodeHeight += (microPdf.SymbolHeight * scaledXDimension);
                // As with PDF417, scaledBarHeight becomes the full symbol height.
                scaledBarHeight = microPdf.SymbolHeight * scaledXDimension;
            }

            // UPC-A and UPC-E above a resolution of 150 gain extra width equal to the second
            // character of digitBuilder. It is measured while the unit is still Pixel and then
            // scaled by imageResolution/72, so a measured 9 at 300 adds 37.5.
            if (symbology == DatabarBarcode.Symbologies.UPCa || symbology == DatabarBarcode.Symbologies.UPCe)
            {
                if (imageResolution > 150)
                {
                    barcodeWidth += ((graphics.MeasureString(digitBuilder.ToString().Substring(1, 1), textFont).Width / 72) * imageResolution);
                }
            }


            float textWidth;
            textWidth = 0f;

            float hrTextWidth;
            double barsWidth;
            hrTextWidth = 0;
            // barsWidth is the width without margins. Every later widening recentres the bars with
            // leftMargin = (barcodeWidth − barsWidth) / 2.
            barsWidth = barcodeWidth - 2f * leftMargin;

            // The measurements below divide by 72 and multiply by imageResolution, which turns
            // points into pixels at the image resolution. PDF417, MicroPDF417 and Expanded keep
            // pixel units at this point.
            if (symbology != DatabarBarcode.Symbologies.MicroPDF417 && symbology != DatabarBarcode.Symbologies.PDF417 && symbology != DatabarBarcode.Symbologies.DatabarExpanded)
            {
                graphics.PageUnit = GraphicsUnit.Point;
            }


            // After the switch to points, a 12 pt line height at a resolution of 300 becomes 50
            // px.
            measuredTextHeight = graphics.MeasureString(digitBuilder.ToString(), textFont).Height / 72 * imageResolution;
            if (showText)
            {
                if (symbology == DatabarBarcode.Symbologies.Code128 || symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarLimited || symbology == DatabarBarcode.Symbologies.DatabarStacked || symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional || symbology == DatabarBarcode.Symbologies.DatabarTruncated)
                {
                    barcodeHeight += measuredTextHeight;
                }
                else if ((symbology == DatabarBarcode.Symbologies.UPCe) || (symbology == DatabarBarcode.Symbologies.UPCa) || (symbology == DatabarBarcode.Symbologies.Ean8) || (symbology == DatabarBarcode.Symbologies.Ean13))
                {
                    barcodeHeight += measuredTextHeight * 0.5f;
                }
                else if (symbology == DatabarBarcode.Symbologies.DatabarExpanded && expandedColumns <= 22)
                {
                    // For Expanded, LayoutWrappedText gets a lineCount of zero for both float
                    // arguments, a new brush in textFontColor, and false. The unit switches to
                    // Point only above a resolution of 96. The height then grows by
                    // expandedStackHeight, as it stands after the call, plus one text height.
                    lineCount = 0;
                    if (imageResolution > 96)
                    {
                        graphics.PageUnit = GraphicsUnit.Point;
                    }
                    LayoutWrappedText(graphics, digitBuilder.ToString(), new SolidBrush(textFontColor), ((float)lineCount), ((float)lineCount), false);
                    barcodeHeight += (expandedStackHeight + measuredTextHeight);

                }
            }
            hrTextWidth = graphics.MeasureString(digitBuilder.ToString(), textFont).Width / 72 * imageResolution;

            if (symbology == DatabarBarcode.Symbologies.DatabarExpanded)
            {
                // For Expanded, the text width is pinned to the bar width, so the human-readable
                // text never widens this symbology. Only a wider composite can widen it here.
                hrTextWidth = barcodeWidth;
                if (compositeWidth > hrTextWidth)
                {
                    barcodeWidth = compositeWidth + 2f * leftMargin;
                }
            }

            float barsOnlyWidth;
            if (showText)
            {
                textWidth = MeasureText(graphics, textFont, (string)digitBuilder.ToString());
                if (symbology != DatabarBarcode.Symbologies.DatabarExpanded)
                {
                    // When the text is wider than the image, the image takes the text width plus
                    // both margins and the bars are recentred. Width 200 with 10 px margins leaves
                    // 180 px of bars; text of 250 px gives width 270 and leftMargin (270 − 180) /
                    // 2 = 45.
                    if (textWidth > barcodeWidth)
                    {
                        barsOnlyWidth = barcodeWidth - leftMargin * 2f;
                        barcodeWidth = textWidth + (leftMargin * 2);
                        leftMargin = ((float)((barcodeWidth - barsOnlyWidth) / 2));
                    }
                }
            }
            else
            {
                textWidth = 0;
            }

            CalculateTextMargins(graphics);
            if (!showText)
            {
                // Without text, neither hrTextWidth nor scaledTextMargin may widen or heighten
                // anything further down.
                hrTextWidth = 0;
                scaledTextMargin = 0;
            }

            float demoTextWidth;
            float demoTextHeight;



            // The demo notice uses its own 8 pt Arial font. Its width can widen the image, and its
            // height is always added to barcodeHeight.
            if (isDemo)
            {
                demoFont = new Font("Arial", 8f, GraphicsUnit.Point);
                demoTextWidth = graphics.MeasureString(demoText, demoFont).Width / 72 * imageResolution;
                if ((barsWidth + (2f * leftMargin)) >= demoTextWidth && (barsWidth + (2f * leftMargin)) >= (hrTextWidth))
                {
                    barcodeWidth = (float)(barsWidth + (2f * leftMargin));
                    // Convert.ToInt64 rounds half to even, so every recentred leftMargin is a
                    // whole number: 12.5 becomes 12 and 13.5 becomes 14.
                    leftMargin = System.Convert.ToInt64((barcodeWidth - barsWidth) / 2d);
                }

                if (barcodeWidth < demoTextWidth && hrTextWidth < demoTextWidth)
                {
                    barcodeWidth = demoTextWidth;
                    leftMargin = System.Convert.ToInt64((barcodeWidth - barsWidth) / 2d);
                }

                demoTextHeight = graphics.MeasureString(demoText, demoFont).Height / 72 * imageResolution;

                if (barcodeHeight <= (demoTextHeight + barcodeHeight))
                {
                    barcodeHeight = demoTextHeight + barcodeHeight;
                }
            }

            // With text hidden, hrTextWidth is 0 here, so only the captions below can still widen
            // the image.
            if (barcodeWidth < hrTextWidth)
            {
                barcodeWidth = ((float)(hrTextWidth));
                leftMargin = System.Convert.ToInt64((barcodeWidth - barsWidth) / 2d);
            }

            // The caption below and then the caption above can each widen the image to their
            // measured width, recentring the bars on barsWidth each time.
            if (barcodeWidth < (graphics.MeasureString(bottomText.ToString(), captionFontBelow).Width / 72 * imageResolution))
            {
                barcodeWidth = graphics.MeasureString(bottomText.ToString(), captionFontBelow).Width / 72 * imageResolution;
                leftMargin = System.Convert.ToInt64((barcodeWidth - barsWidth) / 2d);
            }

            if (barcodeWidth < (graphics.MeasureString(captionAbove.ToString(), captionFontAbove).Width / 72 * imageResolution))
            {
                barcodeWidth = graphics.MeasureString(captionAbove.ToString(), captionFontAbove).Width / 72 * imageResolution;
                leftMargin = System.Convert.ToInt64((barcodeWidth - barsWidth) / 2d);
            }

            if (captionAbove != "")
            {
                barcodeHeight += (topCaptionHeight + captionSpacing);
            }

            if (bottomText != "")
            {
                barcodeHeight += (bottomCaptionHeight + bottomPadding);
            }

            // The scratch graphics, and then its bitmap, are released before the real bitmap is
            // made.
            graphics.Dispose();
            measureBitmap.Dispose();
            measureBitmap = null;

            // The CC-C starts 7 modules left of the Code 128 bars (ISO/IEC 24723), so the image is
            // widened by 7 modules, or by as much as the CC-C is wider than the bars (as 006), and
            // the bars move right by 7 modules.
            if (isComposite && symbology == DatabarBarcode.Symbologies.Code128)
            {
                barcodeWidth += Math.Max(7f * scaledXDimension, compositeWidth - (float)barsWidth);
                leftMargin += 7f * scaledXDimension;
            }

            // compositeWidth is 0 without a composite, so this check only ever widens composite
            // images: a 300 px composite with 10 px margins makes the image 320 px.
            if (compositeWidth > barcodeWidth)
            {
                barcodeWidth = compositeWidth + 2f * leftMargin;
            }
            graphics = null;

            // Unit built from a number is a pixel Unit. For any angle other than 0 or 180, the
            // control's Width and Height are swapped to match a quarter-turned image.
            Unit widthUnit = new Unit(barcodeWidth);
            Unit heightUnit = new Unit(barcodeHeight);

            if ((rotationDegrees == 0) || (rotationDegrees == 180))
            {
                this.Width = widthUnit;
                this.Height = heightUnit;
                // The casts truncate fractional sizes, so a width of 254.8 px gives a 254 px
                // bitmap.
                barcodeImage = new Bitmap((int)barcodeWidth, (int)barcodeHeight);
            }
            else
            {

                this.Width = heightUnit;
                this.Height = widthUnit;
                barcodeImage = new Bitmap((int)barcodeHeight, (int)barcodeWidth);
            }


            // The bitmap made above is released; the image is drawn unrotated and turned at the
            // end.
            barcodeImage.Dispose();
            barcodeImage = new Bitmap((int)barcodeWidth, (int)barcodeHeight);
            // SetResolution only records imageResolution in the image; the pixel size stays as
            // computed.
            barcodeImage.SetResolution(imageResolution, imageResolution);

            graphics = Graphics.FromImage(barcodeImage);

            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.PageScale = 1;


            // When the background equals foreColor it is flipped to a contrasting colour: white
            // becomes black, black becomes white, any other colour becomes black. An empty
            // background becomes white. This changes the control's BackColor property itself.
            if (BackColor == foreColor && BackColor == System.Drawing.Color.White)
            {
                BackColor = System.Drawing.Color.Black;
            }
            else if (BackColor == foreColor && BackColor == System.Drawing.Color.Black)
            {
                BackColor = System.Drawing.Color.White;
            }
            else if (BackColor.IsEmpty)
            {
                BackColor = System.Drawing.Color.White;
            }
            else if (BackColor == foreColor)
            {
                BackColor = System.Drawing.Color.Black;
            }


            graphics.Clear(BackColor);
            // The second layout pass runs on the real image with the final leftMargin,
            // barcodeWidth and font. It recomputes the positions the painting below uses.
            LayoutElements(graphics, textFont, dataDigits.ToString());

            if (captionAbove != "")
            {
                DrawTopText(graphics);
            }


            PDF417 drawPdf417;
            string drawCodewords;
            int drawColumns;
            string drawCompositeText;
            CompositeBarcode drawEncoder;
            float drawPdfLeft, drawFirstDigitWidth, drawCompositeLeft;
            int drawMicroColumns, drawGuardSpan;
            float drawCompositeGap;
            float drawCompositeTop, drawWidthDelta, drawGuardTop, drawGuardLeft;

            // The drawing pass repeats the measuring pass's composite choices and paints the
            // composite on the real image. Any change to columns, offsets, gaps or guard marks
            // must be made in both blocks, or the painted composite will no longer match the space
            // reserved for it.
            if (isComposite && symbology != DatabarBarcode.Symbologies.MicroPDF417 && symbology != DatabarBarcode.Symbologies.PDF417)
            {
                drawPdf417 = null;
                drawCodewords = "";
                // composite
                drawColumns = 0;

                if (symbology == DatabarBarcode.Symbologies.Code128 || symbology == DatabarBarcode.Symbologies.Ean13 || symbology == DatabarBarcode.Symbologies.UPCa || symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarTruncated || symbology == DatabarBarcode.Symbologies.DatabarExpanded)
                {
                    drawColumns = 4;
                }
                else if (symbology == DatabarBarcode.Symbologies.UPCe || symbology == DatabarBarcode.Symbologies.DatabarStacked || symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional)
                {
                    drawColumns = 2;
                }
                else if (symbology == DatabarBarcode.Symbologies.Ean8 || symbology == DatabarBarcode.Symbologies.DatabarLimited)
                {
                    drawColumns = 3;
                }

                drawCompositeText = compositeData;
                if (compositeData.Length > 150)
                {
                    drawCompositeText = compositeData.Substring(0, 150);
                }

                if (applyTilde)
                {
                    drawCompositeText = new MicroPDF417().funcApplyTilde(drawCompositeText);
                }

                drawCodewords = CompositeBits(drawCompositeText, drawColumns);

                if (symbology == DatabarBarcode.Symbologies.Code128)
                {
                    // Code 128 composite: PDF417 placed 7 modules left of the bar margin, drawn
                    // before the linear bars.
                    drawPdfLeft = leftMargin - 7 * scaledXDimension;
                    // topCaptionHeight is already 0 from the measuring pass, so setting it again
                    // here changes nothing for this call.
                    topCaptionHeight = 0;

                    drawPdf417 = new PDF417(scaledTopMargin + moduleSpacing, ((float)drawPdfLeft + originX), ((string)drawCodewords), applyTilde, PDF417.PDF417Modes.Binary, scaledXDimension, xToYRatio, false, foreColor, BackColor, true, (PDF417.ErrorCorrectionLevels)cccLevel, cccColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                    hrTextGap = (drawPdf417.SymbolHeight + 1) * scaledXDimension;

                    barcodeHeight += hrTextGap;
                    // The Code 128 composite is painted before the linear bars, which are drawn
                    // after this block.
                    drawPdf417.DrawPDF417Barcode(graphics);
                    
                }
                else
                {

                    drawFirstDigitWidth = 0;
                    if (symbology == DatabarBarcode.Symbologies.UPCe || symbology == DatabarBarcode.Symbologies.UPCa || symbology == DatabarBarcode.Symbologies.Ean13)
                    {
                        drawFirstDigitWidth = MeasureText(graphics, textFont, (string)(dataDigits.ToString().Substring(0, 1)));
                    }
                    drawCompositeLeft = 0;
                    drawMicroColumns = 0;
                    drawGuardSpan = 0;
                    drawCompositeGap = 0;
                    if (symbology == DatabarBarcode.Symbologies.UPCe)
                    {
                        drawMicroColumns = 2;
                        drawCompositeGap = 6 * scaledXDimension;
                        drawGuardSpan = 50;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.Ean8)
                    {
                        drawMicroColumns = 3;
                        drawCompositeGap = 6 * scaledXDimension;
                        drawGuardSpan = 66;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.Ean13 || symbology == DatabarBarcode.Symbologies.UPCa)
                    {
                        drawMicroColumns = 4;
                        drawCompositeGap = 6 * scaledXDimension;
                        drawGuardSpan = 94;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.DatabarStacked || symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional)
                    {
                        drawMicroColumns = 2;
                        drawCompositeLeft = leftMargin;
                        drawCompositeGap = scaledXDimension;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.DatabarLimited)
                    {
                        drawMicroColumns = 3;
                        // Here barcodeWidth is the final width, so the Limited, Databar and
                        // Truncated offsets can differ from the values the measuring pass got from
                        // the running total.
                        drawCompositeLeft = ((float)(barcodeWidth - scaledXDimension - leftMargin));
                        drawCompositeGap = scaledXDimension;


                    }
                    else if (symbology == DatabarBarcode.Symbologies.Databar || symbology == DatabarBarcode.Symbologies.DatabarTruncated)
                    {
                        System.Globalization.CultureInfo drawCulture;
                        drawCulture = new System.Globalization.CultureInfo("en-US");
                        if (encodedPattern.Length > 1)
                        {
                            System.Convert.ToInt32((string)(encodedPattern.Substring(encodedPattern.Length - 1, 1)), drawCulture);
                        }
                        drawMicroColumns = 4;

                        drawCompositeLeft = (((barcodeWidth + scaledXDimension) - leftMargin));
                        drawCompositeLeft -= (2 * scaledXDimension);
                        drawCompositeGap = scaledXDimension;

                        drawCulture = null;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.DatabarExpanded)
                    {
                        drawMicroColumns = 4;
                        drawCompositeLeft = ((float)scaledXDimension + leftMargin);
                        drawCompositeGap = scaledXDimension;
                    }


                    drawCompositeTop = scaledTopMargin;
                    if (captionAbove != "")
                    {
                        drawCompositeTop += (topCaptionHeight + captionSpacing);
                    }


                    // compositePdf is rebuilt on the final geometry, replacing the instance made
                    // in the measuring pass.
                    compositePdf = new MicroPDF417(drawCompositeLeft + originX, drawCompositeTop + moduleSpacing, scaledXDimension, xToYRatio, drawCodewords, ForeColor, BackColor, drawMicroColumns, MicroPDF417.MicroPDF417_CompactionModes.Binary, isComposite, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);
                    if ((symbology == DatabarBarcode.Symbologies.Databar) || (symbology == DatabarBarcode.Symbologies.DatabarTruncated) || (symbology == DatabarBarcode.Symbologies.DatabarLimited))
                    {
                        compositePdf.LeftMarginPixels -= (compositePdf.SymbolWidth * scaledXDimension);
                    }
                    else if ((symbology == DatabarBarcode.Symbologies.UPCe) || (symbology == DatabarBarcode.Symbologies.UPCa))
                    {
                        compositePdf.LeftMarginPixels = (((barcodeWidth - leftMargin) - drawFirstDigitWidth) - scaledXDimension) - (compositePdf.SymbolWidth * scaledXDimension);
                        compositePdf.LeftMarginPixels += originX;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.Ean13)
                    {
                        compositePdf.LeftMarginPixels = (((barcodeWidth - leftMargin) - (scaledXDimension * 3f)) - (compositePdf.SymbolWidth * scaledXDimension));
                        compositePdf.LeftMarginPixels += originX;
                    }
                    else if (symbology == DatabarBarcode.Symbologies.Ean8)
                    {
                        compositePdf.LeftMarginPixels = ((barcodeWidth - leftMargin) + scaledXDimension) - (compositePdf.SymbolWidth * scaledXDimension);
                        compositePdf.LeftMarginPixels += originX;
                        drawWidthDelta = ((compositePdf.SymbolWidth * scaledXDimension) - (drawGuardSpan * scaledXDimension));
                        // As in the measuring pass, EAN-8 shifts the width, the margin and the
                        // layout x-positions by how much wider the composite is than its 66-module
                        // guard span. The layout positions here come from the second
                        // LayoutElements call.
                        barcodeWidth += drawWidthDelta;
                        leftMargin += drawWidthDelta;
                        compositePdf.LeftMarginPixels += drawWidthDelta;
                        layout.FirstGuardX += drawWidthDelta;
                        layout.MiddleX += drawWidthDelta;
                        layout.TextX += drawWidthDelta;
                        layout.CenterGuardX += drawWidthDelta;
                        layout.RightGuardX += drawWidthDelta;
                    }
                    if (hasSupplementTwo == true)
                    {
                        compositePdf.LeftMarginPixels -= scaledSuppSeparation + 20f * scaledXDimension;
                    }
                    else if (hasSupplementFive == true)
                    {
                        compositePdf.LeftMarginPixels -= scaledSuppSeparation + 47f * scaledXDimension;
                    }

                    barcodeHeight += ((compositePdf.SymbolHeight * scaledXDimension) + drawCompositeGap);
                    if (captionAbove != "")
                    {
                        DrawTopText(graphics);
                    }


                    // TopMarginPixels has to be adjusted before PaintMicroPDF417 below, because
                    // that call is where the composite is actually drawn.
                    if (showText && hrTextPosition == HRTextPositions.Top)
                    {
                        compositePdf.TopMarginPixels += (scaledTextMargin + measuredTextHeight);
                        if ((symbology == DatabarBarcode.Symbologies.DatabarExpanded))
                        {
                            compositePdf.TopMarginPixels += expandedStackHeight + measuredTextHeight;
                            expandedStackHeight = 0;
                        }

                    }



                    // composite
                    compositePdf.PaintMicroPDF417(graphics);
                    hrTextGap = ((float)((compositePdf.SymbolHeight * scaledXDimension)));
                    if ((symbology == DatabarBarcode.Symbologies.UPCe) || (symbology == DatabarBarcode.Symbologies.Ean8) || (symbology == DatabarBarcode.Symbologies.Ean13) || (symbology == DatabarBarcode.Symbologies.UPCa))
                    {
                        drawGuardTop = scaledTopMargin + hrTextGap;
                        drawGuardLeft = 0;

                        if (captionAbove != "")
                        {
                            drawGuardTop += (topCaptionHeight + captionSpacing);
                        }

                        if (hrTextPosition == HRTextPositions.Top && showText)
                        {
                            drawGuardTop += (measuredTextHeight + scaledTextMargin);
                        }

                        if ((symbology == DatabarBarcode.Symbologies.UPCa) || (symbology == DatabarBarcode.Symbologies.Ean8))
                        {
                            drawGuardLeft = ((float)leftMargin + drawFirstDigitWidth);
                        }
                        else if (symbology == DatabarBarcode.Symbologies.Ean13)
                        {
                            if (showText)
                            {
                                drawGuardLeft = ((float)leftMargin + drawFirstDigitWidth + scaledXDimension);
                            }
                            else
                            {
                                drawGuardLeft = ((float)leftMargin + scaledXDimension);
                            }
                        }
                        else
                        {
                            drawGuardLeft = ((float)leftMargin + drawFirstDigitWidth + scaledXDimension);
                        }

                        drawGuardLeft += originX;
                        drawGuardTop += moduleSpacing;

                        SolidBrush drawGuardBrush;
                        drawGuardBrush = new SolidBrush(ForeColor);
                        // These are the same six guard marks as in the measuring pass, now drawn
                        // on the real image in the foreground colour.
                        graphics.FillRectangle(drawGuardBrush, drawGuardLeft, drawGuardTop, scaledXDimension, 2f * scaledXDimension);
                        graphics.FillRectangle(drawGuardBrush, drawGuardLeft + (drawGuardSpan * scaledXDimension), drawGuardTop, scaledXDimension, 2f * scaledXDimension);
                        drawGuardTop += (2 * scaledXDimension);
                        graphics.FillRectangle(drawGuardBrush, drawGuardLeft - scaledXDimension, drawGuardTop, scaledXDimension, 2f * scaledXDimension);
                        graphics.FillRectangle(drawGuardBrush, drawGuardLeft + ((drawGuardSpan + 1) * scaledXDimension), drawGuardTop, scaledXDimension, 2f * scaledXDimension);
                        drawGuardTop += (2 * scaledXDimension);
                        graphics.FillRectangle(drawGuardBrush, drawGuardLeft, drawGuardTop, scaledXDimension, 2f * scaledXDimension);
                        graphics.FillRectangle(drawGuardBrush, drawGuardLeft + (drawGuardSpan * scaledXDimension), drawGuardTop, scaledXDimension, 2f * scaledXDimension);
                        drawGuardTop += (2 * scaledXDimension);
                        drawGuardBrush.Dispose();
                        drawGuardBrush = null;
                    }
                    hrTextGap += drawCompositeGap;
                }
            }

            // The host symbol is drawn after any composite. Code 128 and EAN/UPC use
            // DrawLinearSymbol, and the single-row DataBar forms share DrawDatabarRow with
            // Expanded.
            if (symbology == DatabarBarcode.Symbologies.Code128 || symbology == DatabarBarcode.Symbologies.Ean13 || symbology == DatabarBarcode.Symbologies.Ean8 || symbology == DatabarBarcode.Symbologies.UPCa || symbology == DatabarBarcode.Symbologies.UPCe)
            {
                DrawLinearSymbol(graphics);
            }

            if ((symbology == DatabarBarcode.Symbologies.Databar) || (symbology == DatabarBarcode.Symbologies.DatabarTruncated) || (symbology == DatabarBarcode.Symbologies.DatabarLimited) || (symbology == DatabarBarcode.Symbologies.DatabarExpanded))
            {
                DrawDatabarRow(graphics);
            }

            if (symbology == DatabarBarcode.Symbologies.DatabarStacked)
            {
                DrawDatabarStacked(graphics);
            }

            if (symbology == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional)
            {
                DrawDatabarStackedOmni(graphics);
            }



            PDF417 finalPdf417;
            if (symbology == DatabarBarcode.Symbologies.PDF417)
            {
                // PDF417 is rebuilt with the final leftMargin and drawn. Its mode comes from
                // PDF417Mode() rather than from the mapping used in the measuring pass.
                finalPdf417 = new PDF417(scaledTopMargin, ((float)(leftMargin + originX)), (string)dataDigits, applyTilde, PDF417Mode(), scaledXDimension, xToYRatio, truncatePdf417, ForeColor, BackColor, false, pdfErrorCorrection, pdfColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                finalPdf417.DrawPDF417Barcode(graphics);

            }

            MicroPDF417 finalMicroPdf;
            if (symbology == DatabarBarcode.Symbologies.MicroPDF417)
            {
                // MicroPDF417 is rebuilt from the final margin and painted.
                finalMicroPdf = new MicroPDF417(leftMargin + originX, scaledTopMargin + moduleSpacing, scaledXDimension, xToYRatio, dataDigits, ForeColor, BackColor, pdfColumns, pdfMode, false, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);
                finalMicroPdf.PaintMicroPDF417(graphics);
            }



            if (showText)
            {
                // The human-readable text is drawn in pixel units on the real image.
                DrawEncodedText(graphics, digitBuilder.ToString(), GraphicsUnit.Pixel);
            }

            if (isDemo)
            {
                DrawDemoNotice(graphics);
            }

            if (bottomText != "")
            {
                DrawBottomText(graphics);
            }

            // Only 90, 180 and 270 rotate the image; any other value leaves it as drawn. After 90
            // or 270 the bitmap's width and height swap.
            switch (((int)rotationDegrees))
            {
                case 90:
                    barcodeImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 180:
                    barcodeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 270:
                    barcodeImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }

            graphics.Dispose();
            graphics = null;


            if (OneBitPerPixelImage)
            {
                // ThresholdBitmap's result replaces barcodeImage, so the caller receives that
                // image rather than the one drawn above.
                barcodeImage = ThresholdBitmap(barcodeImage);
            }

            try
            {
                // textFont is set to null before the image is returned; the next call builds it
                // again from the control's Font.
                textFont = null;
                return barcodeImage;
            }

            catch (Exception ex)
            {
                errorSink.Message = ex.ToString();
                textFont = null;
                return null;
            }


        }
    }
}
