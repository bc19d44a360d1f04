/*
 * Renders the configured barcode into a bitmap and writes it to a file, returning true when the
 * save succeeds and false when it throws. The work runs in two passes over the control's shared
 * fields. First, a throwaway 1000 by 1000 bitmap is used to encode the data, lay out the symbol
 * and any composite component, and grow barcodeWidth, barcodeHeight and leftMargin to fit bars,
 * text, captions and demo footer. Then a bitmap of exactly that size is allocated, the layout and
 * composite placement are repeated on it, and everything is painted, rotated and saved. Input that
 * encodes to nothing is handed to SavePlaceholder.
 */
using System;
using System.Text;
using MidaDex.Windows.Forms.Databar_Barcode;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Drawing2D;

namespace MidaDex.DatabarServerControl
{
    public partial class DatabarBarcode : WebControl
    {
        #region " Menu Items "

        // <summary>
        /// Creates a file with the specified name and format.
        /// </summary>
        /// <param name="FileNameAndPath">The file name and path</param>
        /// <param name="imageFmt">The format of the image</param>
        /// <returns>True if the image was saved, False if it wasn't</returns>
        public bool SaveImageAs(string FileNameAndPath, ImageFormat imageFmt)
        {
            // Encoded digits, supplement flags and the composite gap and width from any earlier
            // call are zeroed, since every size below is built up by adding to these fields.
            leftDigits = ""; rightDigits = ""; checkDigit = "";
            hrTextGap = 0; compositeWidth = 0; hasSupplementTwo = false; hasSupplementFive = false;
            
            dataDigits = "";
            // This section is designed to clear left over variables from
            // previous use.
            digitBuilder = new StringBuilder();
            
            // Layout positions and the error sink are replaced with fresh objects, so guard and
            // text positions and any message left over from an earlier render do not carry into
            // this one.
            layout = new BarLayoutState();
            layout.ResetPositions();                       
            errorSink = new ErrorSink();
            errorSink.ResetState();                   

            // End clearing variables

            float fontSize = (float)(this.Font.Size.Unit.Value);
            // The control's font size number is used directly as a point size for the drawing
            // font, whatever unit the web font was set in.
            textFont = new System.Drawing.Font(new System.Drawing.FontFamily(this.Font.Name), fontSize, System.Drawing.GraphicsUnit.Point);
            footerFont.GetHeight();

            // The argument is the image resolution divided by 2.54; at 300 that is about 118.1 per
            // centimetre. The scaled module, margin and bar-height fields read below come from
            // this call.
            UpdateScaledDimensions(imageResolution / (float)2.54);
            Graphics dcGfx;
            Bitmap measureBitmap;

            // The scratch bitmap only provides a Graphics for measuring and trial layout. Its 1000
            // by 1000 size does not limit the final image, which is sized from the computed
            // barcodeWidth and barcodeHeight.
            measureBitmap = new Bitmap(1000, 1000);

            dcGfx = Graphics.FromImage(measureBitmap);
            // Measurements start in pixels at scale 1. Later steps switch this scratch surface to
            // points for some symbologies before measuring text.
            dcGfx.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            dcGfx.PageScale = (float)1;

            CalculateFontHeights(dcGfx, (float)imageResolution);

            MicroPDF417 compositePdf;
            // Both dimensions start from zero and grow by addition through the rest of the method;
            // the composite block below adds its height first.
            barcodeHeight = 0;
            barcodeWidth = 0;
                        
            // Start GTIN Scan Section

            if (symbology == Symbologies.Code128 || symbology == Symbologies.UPCa || symbology == Symbologies.UPCe || symbology == Symbologies.Ean13 || symbology == Symbologies.Ean8)
            {
                // The five linear symbologies prepare and format their digits before the shared
                // layout step. Their dataDigits come from these calls rather than from the DataBar
                // or PDF branches below.
                PrepareLinearData();
                FormatLinearData();
            }

            if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarExpanded || symbology == Symbologies.DatabarLimited || symbology == Symbologies.DatabarStackedOmnidirectional || symbology == Symbologies.DatabarTruncated)
            {
                                                                
                // An empty input sets the message but does not return here; NormalizeInput still
                // runs and its empty result triggers the placeholder return that follows.
                if (inputData == "")
                {
                    dataDigits = "";
                    errorSink.Message = "The data to encode field is empty";
                }
                
                dataDigits = NormalizeInput(inputData);
                // When normalisation leaves nothing to encode, the placeholder image is saved and
                // its result returned, and no sizing or painting is done.
                if (dataDigits == "") return SavePlaceholder(FileNameAndPath, imageFmt);

                switch (symbology)
                {
                    // Plain, stacked, omnidirectional and truncated DataBar all share one encoder;
                    // they differ only in how the result is measured and drawn later.
                    case Symbologies.Databar:
                        dataDigits = EncodeDatabar(dataDigits);
                        break;
                    case Symbologies.DatabarStacked:
                        dataDigits = EncodeDatabar(dataDigits);
                        break;
                    case Symbologies.DatabarStackedOmnidirectional:
                        dataDigits = EncodeDatabar(dataDigits);
                        break;
                    case Symbologies.DatabarTruncated:
                        dataDigits = EncodeDatabar(dataDigits);
                        break;
                    case Symbologies.DatabarLimited:
                        // Limited encodes only the first 13 characters of the normalised digits. A
                        // shorter string makes Substring throw, and the exception is not caught in
                        // this method.
                        dataDigits = EncodeDatabarBits(dataDigits.Substring(0, 13));
                        break;
                    case Symbologies.DatabarExpanded:
                        // Expanded has its own encoder, and its output is measured row by row
                        // further down using expandedColumns.
                        dataDigits = EncodeDatabarExpanded(dataDigits);                                             
                        break;

                }

                // The encoded DataBar string is also kept in databarData so the composite
                // placement below can read it after dataDigits is reused.
                databarData = dataDigits;
            }

            if (symbology == Symbologies.PDF417 || symbology == Symbologies.MicroPDF417)
            {
                // PDF417 and MicroPDF417 encode the raw input text, so dataDigits holds the
                // characters themselves rather than a digit or run-width string.
                dataDigits = inputData;
                if (inputData == "")
                {
                    errorSink.Message = "The data to encode field is empty";
                }
            }            

            // Data that could not be encoded is saved as the placeholder with its message.
            if (dataDigits == "") return SavePlaceholder(FileNameAndPath, imageFmt);

            // The trial layout runs on the scratch graphics with the current margins. It runs
            // again on the real bitmap after those margins have been widened or recentred.
            LayoutElements(dcGfx, textFont, dataDigits.ToString());

            // End GTIN Scan Section
            
            DoPaint = true;

            // Composite sizing for a linear or DataBar main symbol: the 2D component is built here
            // only to learn its size, add its height to barcodeHeight and set hrTextGap. The same
            // block is repeated against the real bitmap further down.
            if (isComposite == true)
            {
                if (symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417)
                {
                    PDF417 compositePdf417;
                    compositePdf417 = null;

                    string compositeCodewords;
                    compositeCodewords = "";

                    int compositeColumns;
                    compositeColumns = 0;

                    if (symbology == Symbologies.Code128 || symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa || symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarExpanded)
                    {
                        // Column count passed to CompositeBits: four for Code 128, EAN-13, UPC-A,
                        // plain, truncated and expanded DataBar, two for UPC-E, stacked and
                        // omnidirectional, three for EAN-8 and Limited. The zero default stays
                        // only for symbologies outside these lists.
                        compositeColumns = 4;
                    }
                    else if (symbology == Symbologies.UPCe || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
                    {
                        compositeColumns = 2;
                    }
                    else if (symbology == Symbologies.Ean8 || symbology == Symbologies.DatabarLimited)
                    {
                        compositeColumns = 3;
                    }

                    // don't use more than 150 chars because of PDF417 limits
                    string compositeText;
                    compositeText = compositeData;
                    if (compositeData.Length > 150)
                    {
                        compositeText = compositeData.Substring(0, 150);
                    }

                    // The tilde expansion runs after the 150-character cut, so the cut counts raw
                    // characters including tilde sequences. A throwaway MicroPDF417 instance is
                    // used only for its conversion method.
                    if (applyTilde == true)
                    {
                        MicroPDF417 MPDF = new MicroPDF417();
                        compositeText = MPDF.funcApplyTilde(compositeText);
                    }

                    // CompositeBits turns the composite text into the codeword string that both
                    // the PDF417 and MicroPDF417 constructors below consume.
                    compositeCodewords = CompositeBits(compositeText, compositeColumns);


                    float pdfLeft;

                    // Start Draw PDF417 for any 1 dimensional barcode
                    if (symbology == Symbologies.Code128)
                    {
                        // The CC-C starts seven modules left of the main symbol's margin. With a
                        // 20 pixel margin and a 2 pixel module it sits at 20 − 14 = 6 pixels, and
                        // it goes negative when the margin is under seven modules.
                        pdfLeft = (float)(leftMargin - ((float)7 * scaledXDimension));
                        // This also zeroes topCaptionHeight for the rest of the call, so every later
                        // caption offset that adds topCaptionHeight adds nothing once a Code 128 composite
                        // has been built.
                        topCaptionHeight = 0;
                        // The PDF417 is built with the CC-C flag, error level and column count
                        // from cccLevel and cccColumns. It is placed at the top margin plus
                        // moduleSpacing and shifted right by originX.
                        compositePdf417 = new PDF417((float)(scaledTopMargin + moduleSpacing), (float)(pdfLeft + originX), compositeCodewords, applyTilde, PDF417.PDF417Modes.Binary, scaledXDimension, xToYRatio, false, foreColor, this.BackColor, true, (PDF417.ErrorCorrectionLevels)cccLevel, cccColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                        
                        // compositeWidth is kept so the image can be widened further down if the
                        // CC-C is wider than everything else.
                        compositeWidth = compositePdf417.SymbolWidth * scaledXDimension;
                        // hrTextGap holds the CC-C and the one-module separator row under it.
                        hrTextGap = (compositePdf417.SymbolHeight + 1) * scaledXDimension;

                        // For example, a CC-C 30 modules tall with a 2 pixel module gives
                        // hrTextGap = 31 × 2 = 62 pixels, which is added to the height.
                        barcodeHeight = barcodeHeight + hrTextGap;

                    }
                    // End Draw PDF417 for any 1 dimensional barcode


                    // Start draw other composite bars
                    else
                    {
                        float firstDigitWidth;

                        firstDigitWidth = 0;

                        if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean13)
                        {
                            // The width of the first encoded character is measured so the 2D
                            // component and guard ticks can be offset past the leading
                            // human-readable digit for UPC-A, UPC-E and EAN-13. It stays zero for
                            // the others.
                            firstDigitWidth = this.MeasureText(dcGfx, textFont, dataDigits.ToString().Substring(0, 1));
                        }

                        float compositeLeft;
                        compositeLeft = 0;

                        int microColumns;
                        microColumns = 0;

                        int guardSpan;
                        guardSpan = 0;

                        float compositeGap;
                        compositeGap = 0;


                        // Start add quiet zones

                        if (symbology == Symbologies.UPCe)
                        {
                            // For UPC/EAN the gap under the 2D component is six modules, which
                            // holds the three two-module rows of guard ticks painted later.
                            // DataBar variants use a one-module gap instead.
                            microColumns = 2;
                            compositeGap = 6 * scaledXDimension;
                            // guardSpan is the distance in modules between the left and right tick
                            // columns. For example, with a two-pixel module the EAN-13 right
                            // column sits 94 × 2 = 188 pixels right of the left one.
                            guardSpan = 50;
                        }
                        else if (symbology == Symbologies.Ean8)
                        {
                            microColumns = 3;
                            compositeGap = 6 * scaledXDimension;
                            guardSpan = 66;
                        }
                        else if (symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa)
                        {
                            microColumns = 4;
                            compositeGap = 6 * scaledXDimension;
                            guardSpan = 94;
                        }
                        else if (symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
                        {
                            microColumns = 2;

                            // Stacked and omnidirectional DataBar left-align the composite with
                            // the bars at the margin.
                            compositeLeft = leftMargin;
                            compositeGap = scaledXDimension;
                        }
                        else if (symbology == Symbologies.DatabarLimited)
                        {
                            microColumns = 3;

                            // Limited anchors the composite at the right: the width minus the
                            // margin minus one module, so with width 300, margin 20 and module 2
                            // the anchor is 278. The composite is moved left of this point below.
                            compositeLeft = (float)(barcodeWidth - scaledXDimension - leftMargin);
                            compositeGap = scaledXDimension;
                        }
                        else if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated)
                        {
                            CultureInfo culture = new CultureInfo("en-US");

                            if (databarData.Length > 1)
                            {
                                Convert.ToInt32(databarData.Substring((databarData.Length - 1), 1), culture);
                            }

                            // Plain and truncated DataBar reach the same anchor as Limited by a
                            // different sum: barcodeWidth + 1 module − leftMargin − 2 modules,
                            // which equals barcodeWidth − leftMargin − 1 module.
                            microColumns = 4;

                            compositeLeft = barcodeWidth + scaledXDimension - leftMargin;
                            compositeLeft = compositeLeft - 2 * scaledXDimension;
                            compositeGap = scaledXDimension;

                            culture = null;

                        }
                        else if (symbology == Symbologies.DatabarExpanded)
                        {
                            microColumns = 4;
                            // Expanded starts the composite one module inside the left margin and
                            // keeps it left-aligned.
                            compositeLeft = scaledXDimension + leftMargin;
                            compositeGap = scaledXDimension;
                        }

                        // End add quiet zones

                        // Start normal 2D barcodes
                        float compositeTop;
                        // The composite sits at the top of the image, pushed down by the caption
                        // band when a top caption is set.
                        compositeTop = scaledTopMargin;

                        if (captionAbove != "")
                        {
                            compositeTop = compositeTop + topCaptionHeight + captionSpacing;
                        }


                        // End normal 2D barcodes


                        compositePdf = new MicroPDF417((float)(compositeLeft + originX), (float)(compositeTop + moduleSpacing), scaledXDimension, xToYRatio, compositeCodewords, this.ForeColor, this.BackColor, microColumns, MicroPDF417.MicroPDF417_CompactionModes.Binary, isComposite, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);
                                                
                        if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited)
                        {
                            // compositePdf is built at compositeLeft and then moved left by its own width, so its
                            // right edge, not its left, falls at compositeLeft.
                            compositePdf.LeftMarginPixels = compositePdf.LeftMarginPixels - compositePdf.SymbolWidth * scaledXDimension;
                        }
                        else if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa)
                        {
                            // UPC-A and UPC-E right-align the composite against the bars, stopping
                            // short of the trailing digit's width and one module. For example,
                            // width 260, margin 20, digit width 12, module 2 and a 40-module
                            // composite give 260 − 20 − 12 − 2 − 80 = 146, plus originX.
                            compositePdf.LeftMarginPixels = ((barcodeWidth - leftMargin) - firstDigitWidth - scaledXDimension - compositePdf.SymbolWidth * scaledXDimension);
                            compositePdf.LeftMarginPixels += originX;
                        }
                        else if (symbology == Symbologies.Ean13)
                        {
                            // EAN-13 has no trailing digit, so the composite's right edge stops
                            // three modules inside the right margin.
                            compositePdf.LeftMarginPixels = ((barcodeWidth - leftMargin) - (3 * scaledXDimension) - compositePdf.SymbolWidth * scaledXDimension);
                            compositePdf.LeftMarginPixels += originX;
                        }
                        else if (symbology == Symbologies.Ean8)
                        {
                            compositePdf.LeftMarginPixels = ((barcodeWidth - leftMargin) + scaledXDimension - compositePdf.SymbolWidth * scaledXDimension);
                            compositePdf.LeftMarginPixels += originX;

                            float widthDelta;

                            // EAN-8 lets the composite extend past the bars. widthDelta is how
                            // much wider it is than the 66-module guard span; for an 80-module
                            // composite with a 2 pixel module that is 28 pixels, and it is
                            // negative when the composite is narrower.
                            widthDelta = compositePdf.SymbolWidth * scaledXDimension - (guardSpan * scaledXDimension);

                            // The image, the margin, the composite and every layout x position
                            // move right by the same widthDelta, so bars, guards, text and
                            // composite keep their relative places.
                            barcodeWidth = barcodeWidth + widthDelta;
                            leftMargin = leftMargin + widthDelta;
                            compositePdf.LeftMarginPixels = compositePdf.LeftMarginPixels + widthDelta;

                            layout.FirstGuardX = layout.FirstGuardX + widthDelta;
                            layout.MiddleX = layout.MiddleX + widthDelta;
                            layout.TextX = layout.TextX + widthDelta;
                            layout.CenterGuardX = layout.CenterGuardX + widthDelta;
                            layout.RightGuardX = layout.RightGuardX + widthDelta;
                        }

                        if (hasSupplementTwo == true)
                        {
                            // A supplement widens the symbol by scaledSuppSeparation plus 20 or 47
                            // modules; the composite is moved back by the same amount so it stays
                            // over the main symbol.
                            compositePdf.LeftMarginPixels = (compositePdf.LeftMarginPixels - (scaledSuppSeparation + (float)(20 * scaledXDimension)));
                        }
                        else if (hasSupplementFive == true)
                        {
                            compositePdf.LeftMarginPixels = (compositePdf.LeftMarginPixels - (scaledSuppSeparation + (float)(47 * scaledXDimension)));
                        }

                        // compositeWidth is recorded for the final width check before the real
                        // bitmap is allocated.
                        compositeWidth = compositePdf.SymbolWidth * scaledXDimension;
                        // The height grows by the composite's height plus the gap below it, such
                        // as six modules of guard ticks for UPC/EAN.
                        barcodeHeight = (float)(barcodeHeight + compositePdf.SymbolHeight * scaledXDimension + compositeGap);

                        if (captionAbove != "")
                        {
                            // The top caption is drawn on the scratch surface here only as part of
                            // the trial layout; the real drawing happens after the final bitmap
                            // exists.
                            DrawTopText(dcGfx);
                        }

                        // add the top margin for the halfheight linear barcodes because they are centered over UPC text

                        if (showText == true && hrTextPosition == HRTextPositions.Top)
                        {
                            // Human-readable text placed above the bars pushes the composite down
                            // by the text height and its margin, so the composite sits above the
                            // text.
                            compositePdf.TopMarginPixels = compositePdf.TopMarginPixels + scaledTextMargin + measuredTextHeight;

                            if (symbology == Symbologies.DatabarExpanded)
                            {
                                // Expanded also adds its stacked text height and one more text
                                // height, then zeroes expandedStackHeight. Any later read of that
                                // field in this call, such as the height sum for wrapped Expanded
                                // text, therefore sees zero.
                                compositePdf.TopMarginPixels = compositePdf.TopMarginPixels + expandedStackHeight + measuredTextHeight;
                                expandedStackHeight = 0;
                            }

                        }

                        // hrTextGap is first the composite's own height; the gap is added after
                        // the guard ticks, and Stacked and Omni heights below re-add the total.
                        hrTextGap = compositePdf.SymbolHeight * scaledXDimension;
                        
                        // Start Paint aXCD
                                            
                        if (symbology == Symbologies.UPCe || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa)
                        {
                           float guardTop;
                           // The guard ticks start just under the composite and follow the same
                           // caption and top-text offsets, so they sit in the gap between the
                           // composite and the bars.
                           guardTop = scaledTopMargin + hrTextGap;
                            
                            float guardLeft;
                            guardLeft = 0;
                            
                            
                           if (captionAbove != "")
                           {
                               guardTop = guardTop + topCaptionHeight + captionSpacing;
                           }
                            
                           if (hrTextPosition == HRTextPositions.Top && showText == true)
                           {
                               guardTop = guardTop + measuredTextHeight + scaledTextMargin;
                           }
                            
                           if (symbology == Symbologies.UPCa || symbology == Symbologies.Ean8)
                           {
                               // UPC-A and EAN-8 start the left tick column right after the
                               // leading-digit width. EAN-13 adds a module only when text is
                               // shown, and UPC-E always adds one module.
                               guardLeft = leftMargin + firstDigitWidth;
                           }
                           else if (symbology == Symbologies.Ean13)
                           {
                               if (showText == true)
                               {
                                   guardLeft = leftMargin + firstDigitWidth + scaledXDimension;
                               }
                               else
                               {
                                   guardLeft = leftMargin + scaledXDimension;
                               }
                           }
                           else
                           {
                               guardLeft = leftMargin + firstDigitWidth + scaledXDimension;
                           }

                           guardLeft = guardLeft + originX;
                            
                           guardTop = guardTop + moduleSpacing;
                            
                            // Start paint UPC/EAN Center guard bars                                
                            SolidBrush guardBrush = new SolidBrush(this.ForeColor);
                            // On this pass the ticks land on the scratch bitmap, which is disposed
                            // before the real bitmap is made; the same drawing is repeated below
                            // on the real image.
                            dcGfx.FillRectangle(guardBrush, guardLeft, guardTop, scaledXDimension, 2 * scaledXDimension);
                            dcGfx.FillRectangle(guardBrush, guardLeft + guardSpan * scaledXDimension, guardTop, scaledXDimension, 2 * scaledXDimension);
                            guardTop = (float)(guardTop + 2 * scaledXDimension);
                            dcGfx.FillRectangle(guardBrush, guardLeft - scaledXDimension, guardTop, scaledXDimension, 2 * scaledXDimension);
                            dcGfx.FillRectangle(guardBrush, guardLeft + (guardSpan + 1) * scaledXDimension, guardTop, scaledXDimension, 2 * scaledXDimension);
                            guardTop = (float)(guardTop + 2 * scaledXDimension);
                            dcGfx.FillRectangle(guardBrush, guardLeft, guardTop, scaledXDimension, 2 * scaledXDimension);
                            dcGfx.FillRectangle(guardBrush, guardLeft + guardSpan * scaledXDimension, guardTop, scaledXDimension, 2 * scaledXDimension);
                            guardTop = (float)(guardTop + 2 * scaledXDimension);

                            guardBrush.Dispose();
                            guardBrush = null;                                                     
                        }
                        
                        // hrTextGap now spans the composite and its gap, which is the vertical
                        // space the main symbol must leave above itself.
                        hrTextGap = (float)(hrTextGap + compositeGap);

                    }
                    // End Draw other composite bars

                }
            }

            // Measuring the text height for the width calculation

            measuredTextHeight = dcGfx.MeasureString(digitBuilder.ToString(), textFont).Height;

            // leadingDigitWidth stays zero unless an EAN-13, UPC-E or UPC-A branch measures a
            // digit for it.
            float leadingDigitWidth = 0;

            // Twice scaledTopMargin gives equal quiet space above and below.
            barcodeHeight = barcodeHeight + (2 * scaledTopMargin);

            if (showText == true)
            {
                if (symbology != Symbologies.PDF417 || symbology != Symbologies.MicroPDF417)
                {
                    barcodeHeight = barcodeHeight + scaledTextMargin;
                }
            }

            // Start Figure Width for Linear Barcodes

            if (symbology == Symbologies.Code128)
            {
               // Code 128 width is two margins plus eleven modules per character plus three
               // modules. For 10 characters with a 2 pixel module that is 220 + 6 = 226 pixels
               // plus the margins.
               barcodeWidth = barcodeWidth + (leftMargin * 2);
               if (code128Set != (Code128CharacterSets.SetC))
               {
                    barcodeWidth = barcodeWidth + ((11 * scaledXDimension) * dataDigits.Length);
               }
               else
               {
                   int barWidth;
                   // In Set C, two digits share one character. Three characters are counted whole
                   // and the rest as pairs: for 13 characters (13 − 3) / 2 = 5 pairs, so 8
                   // characters of 22 pixels each at a 2 pixel module. Integer division drops an
                   // odd leftover digit.
                   barWidth = (dataDigits.Length - 3) / 2;
                   barcodeWidth = barcodeWidth + ((11 * scaledXDimension) * 3);
                   barcodeWidth = barcodeWidth + ((11 * scaledXDimension) * barWidth);                    
               }
                                    
                barcodeWidth = barcodeWidth + (3 * scaledXDimension);
                barcodeHeight = barcodeHeight + scaledBarHeight;
            }
            else if (symbology == Symbologies.Ean13)
            {
                
                if (showText == true)
                {
                    // The width of the second encoded character stands in for the leading-digit
                    // text printed left of the bars, and it is zero when text is hidden.
                    leadingDigitWidth = MeasureText(dcGfx, textFont, dataDigits.Substring(1, 1));
                }
                else
                {
                    leadingDigitWidth = 0;
                }
                
                barcodeWidth = leadingDigitWidth + (2 * leftMargin);
                
                // EAN-13 adds 23 modules of guards plus eleven groups of seven modules; with a 2
                // pixel module that is 46 + 154 = 200 pixels before margins and digit width.
                barcodeWidth = barcodeWidth + (23 * scaledXDimension);
                
                barcodeWidth = barcodeWidth + (11 * (7 * scaledXDimension));

                if (hasSupplementTwo == true)
                {
                    // A two-digit supplement adds scaledSuppSeparation plus 20 modules and a
                    // five-digit one adds 47 modules. The composite placement above moves left by
                    // the same amount.
                    barcodeWidth = (barcodeWidth + (scaledSuppSeparation + (20 * scaledXDimension)));
                }
                else if (hasSupplementFive == true)
                {
                    barcodeWidth = (barcodeWidth + (scaledSuppSeparation + (47 * scaledXDimension)));
                }
                               
                barcodeHeight = barcodeHeight + scaledBarHeight;
                if (showText == true)
                {
                   // Shown text adds half its height under the bars, since UPC/EAN digits partly
                   // overlap the bar area.
                   barcodeHeight = barcodeHeight + (float)(measuredTextHeight * 0.5f);
                }
                else
                {
                   // Without human-readable text a further 0.75 of the bar height is added to
                   // everything accumulated above, including quiet zones and any composite.
                   barcodeHeight = barcodeHeight + (float)(scaledBarHeight * 0.75);
                }

            }
            else if (symbology == Symbologies.Ean8)
            {
                
                barcodeWidth = (leftMargin * 2);

                // EAN-8 adds 11 guard modules plus seven per character; eight characters give 11 +
                // 56 = 67 modules, 134 pixels at a 2 pixel module.
                barcodeWidth = barcodeWidth + (11 * scaledXDimension);
                
                barcodeWidth = barcodeWidth + (dataDigits.Length * (7 * scaledXDimension));


                if (hasSupplementTwo == true)
                {
                    barcodeWidth = (barcodeWidth + (scaledSuppSeparation + (20 * scaledXDimension)));
                }
                else if (hasSupplementFive == true)
                {
                    barcodeWidth = (barcodeWidth + (scaledSuppSeparation + (47 * scaledXDimension)));
                }
                               
                barcodeHeight = barcodeHeight + scaledBarHeight;
                if (showText == true)
                {
                    barcodeHeight = barcodeHeight + (float)(measuredTextHeight * 0.5f);
                }
                else
                {
                    barcodeHeight = barcodeHeight + (float)(scaledBarHeight * 0.75);
                }
                
            }
            else if (symbology == Symbologies.UPCe)
            {

                // UPC-E reserves the measured digit width twice, once for the leading digit and
                // once for the trailing digit outside the bars.
                leadingDigitWidth = MeasureText(dcGfx, textFont, dataDigits.Substring(1, 1));
                
                barcodeWidth = (float)((2 * leadingDigitWidth) + leftMargin * 2);
                
                barcodeWidth = barcodeWidth + (12 * scaledXDimension);
                
                // Two characters are excluded from the bar count because they print outside the
                // bars; eight characters give 12 + 42 = 54 modules.
                barcodeWidth = barcodeWidth + ((7 * scaledXDimension) * (dataDigits.Length - 2));


                if (hasSupplementTwo == true)
                {
                    barcodeWidth = (barcodeWidth + (scaledSuppSeparation + (20 * scaledXDimension)));
                }
                else if (hasSupplementFive == true)
                {
                    barcodeWidth = (barcodeWidth + (scaledSuppSeparation + (47 * scaledXDimension)));
                }
                               
                barcodeHeight = barcodeHeight + scaledBarHeight;
                if (showText == true)
                {
                    barcodeHeight = barcodeHeight + (float)(measuredTextHeight * 0.5f);
                }
                else
                {
                    barcodeHeight = barcodeHeight + (float)(scaledBarHeight * 0.75);
                }
                
            }
            else if (symbology == Symbologies.UPCa)
            {

                leadingDigitWidth = MeasureText(dcGfx, textFont, dataDigits.Substring(1, 1));
            
                // UPC-A also reserves two digit widths and counts every character at seven modules
                // plus 13 guard modules.
                barcodeWidth = (float)((2 * leadingDigitWidth) + leftMargin * 2);
                
                barcodeWidth = barcodeWidth + (13 * scaledXDimension);
                
                barcodeWidth = barcodeWidth + ((7 * scaledXDimension) * dataDigits.Length);


                if (hasSupplementTwo == true)
                {
                    barcodeWidth = (barcodeWidth + (scaledSuppSeparation + (20 * scaledXDimension)));
                }
                else if (hasSupplementFive == true)
                {
                    barcodeWidth = (barcodeWidth + (scaledSuppSeparation + (47 * scaledXDimension)));
                }
                               
                barcodeHeight = barcodeHeight + scaledBarHeight;
                if (showText == true)
                {
                    barcodeHeight = barcodeHeight + (float)(measuredTextHeight * 0.5f);
                }
                else
                {
                    barcodeHeight = barcodeHeight + (float)(scaledBarHeight * 0.75);
                }
                
            }
            else if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited || symbology == Symbologies.DatabarExpanded || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
            {


                // figure the width of the number before decoding it to a barcode                

                float Databar_Height;

                stackedOffset = 0;
                Databar_Height = 0;


                int iLoop0;

                // the number of loops depends on whether it's Databar, truncated, omni or stacked                          

                int DataCount;
                // DataCount is how many run-width digits lie across the width. Stacked variants
                // put half the runs on each row, so only half are summed.
                DataCount = 0;

                int desrows;
                desrows = 0;


                if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited || symbology == Symbologies.DatabarExpanded)
                {
                    DataCount = dataDigits.Length;
                }
                else
                {
                    DataCount = (dataDigits.Length) / 2;
                }


                // Expanded with at most 22 columns is measured row by row; wider settings, and
                // every other DataBar type, take the single-row sum below.
                if (symbology == Symbologies.DatabarExpanded && expandedColumns <= 22)
                {
                    int columns;
                    columns = expandedColumns;

                    // An odd column count is rounded up to even, since the row length is computed
                    // from pairs of columns.
                    if ((columns & 1) == 1)
                    {
                       columns = columns + 1;
                    }

                    int DataStringLen;
                    // Each row takes 21 run-width digits per column pair; expandedColumns 5
                    // becomes 6, giving 3 × 21 = 63 digits per row.
                    DataStringLen = (int)Math.Round(System.Convert.ToDouble((columns / 2) * 21));

                    // One module of extra height is added once before the rows are counted.
                    barcodeHeight = barcodeHeight + (float)(scaledXDimension * 1f);

                    float Iteration_Width;
                    Iteration_Width = 0;

                    float Max_Iteration_Width;
                    Max_Iteration_Width = 0;

                    // The encoded digits are cut into row-sized chunks, and each chunk is framed
                    // with two one-module runs on both sides. The widest framed row sets the
                    // width.
                    for (iLoop0 = 0; iLoop0 < ((dataDigits.Length) - 1); iLoop0 += DataStringLen)
                    {
                        string DataPart;

                        DataPart = "";

                        if ((DataStringLen + iLoop0) >= dataDigits.Length)
                        {
                            // The last chunk takes whatever digits remain, so it can be shorter
                            // than the others.
                            DataPart = "11" +  dataDigits.Substring(iLoop0, dataDigits.Length - iLoop0) + "11";
                        }
                        else
                        {
                            DataPart = "11" + dataDigits.Substring(iLoop0, DataStringLen) + "11";
                        }
                        

                        int iLoopW;

                        for (iLoopW = 0; iLoopW <= ((DataPart.Length) - 1); iLoopW++)
                        {
                            // Each character is a run width in modules; "11" + "3121" + "11" sums
                            // to 11 modules. A non-digit character makes int.Parse throw.
                            Iteration_Width = Iteration_Width + (scaledXDimension * int.Parse(DataPart.Substring(iLoopW, 1)));                           
                        }

                        if (Iteration_Width > Max_Iteration_Width)
                        {
                            Max_Iteration_Width = Iteration_Width;
                        }

                        Iteration_Width = 0;

                        desrows = desrows + 1;
                        // Every row adds a full bar height, and the row count is kept in
                        // expandedRowCount for drawing.
                        barcodeHeight = barcodeHeight + scaledBarHeight;
                    }

                    expandedRowCount = desrows;

                    // Between consecutive rows a three-module separator is added; four rows add 3
                    // × 3 = 9 modules.
                    barcodeHeight = barcodeHeight + (float)((desrows - 1) * (3 * scaledXDimension));
                    Databar_Height = Databar_Height + Max_Iteration_Width;
                   
                }
                else
                {

                    for (iLoop0 = 0; iLoop0 <= (DataCount - 1); iLoop0++)
                    {                        
                        // Single-row width is the sum of the first DataCount run-width digits,
                        // each scaled by the module size.
                        Databar_Height = Databar_Height + (scaledXDimension * System.Convert.ToSingle(dataDigits.Substring(iLoop0, 1)));
                    }

                    barcodeHeight = barcodeHeight + scaledBarHeight;

                }

                // Databar_Height holds the width despite its name; both margins are added here
                // before it becomes barcodeWidth.
                Databar_Height = (float)(Databar_Height + (2 * leftMargin));


                // Stacked and Omni widths are always 4 modules wider
                if (symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
                {
                    Databar_Height = (float)(Databar_Height + (4 * scaledXDimension));
                }


                barcodeWidth = (float)Databar_Height;


                // write the height of the 2 types for pixel perfect linear barcodes                

                if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited)
                {
                   // For one-row DataBar the height accumulated so far is kept in linearHeight.
                   linearHeight = barcodeHeight;
                }
                else if (symbology == Symbologies.DatabarStacked)
                {
                    float unit, topRow, bottomRow, separator;

                    unit = 0;
                    topRow = 0;
                    bottomRow = 0;
                    separator = 0;

                    if (dcGfx.PageUnit == System.Drawing.GraphicsUnit.Pixel)
                    {
                        // At pixel units the row unit is a thirteenth of the bar height truncated
                        // to a whole pixel and at least 1. A bar height of 100 gives unit 7, rows
                        // of 35 and 49, and a separator of 7, for 91 in all.
                        unit = (int)(scaledBarHeight / (float)13);
                        if (unit < 1)
                        {
                            unit = 1;
                        }

                        topRow = (int)(unit * 5);
                        bottomRow = (int)(unit * 7);
                        separator = unit;

                    }
                    else
                    {
                        unit = scaledBarHeight / (float)13;
                        topRow = (float)(unit * 5);
                        bottomRow = (float)(unit * 7);
                        separator = unit;
                    }

                    // Stacked height is rebuilt from scratch, replacing everything accumulated
                    // earlier. That is why the text margin and the composite gap in hrTextGap are
                    // added back just below.
                    barcodeHeight = (float)(separator + topRow + bottomRow + (2 * scaledTopMargin));

                    if (showText == true)
                    {
                        barcodeHeight = barcodeHeight + scaledTextMargin;
                    }

                    barcodeHeight = barcodeHeight + hrTextGap;

                }
                else if (symbology == Symbologies.DatabarStackedOmnidirectional)
                {
                    // Omnidirectional height is two full bar heights, a three-module separator and
                    // both top margins, again rebuilt from scratch with text margin and composite
                    // gap re-added.
                    barcodeHeight = (float)((scaledBarHeight * 2) + (3 * scaledXDimension) + (2 * scaledTopMargin));

                    if (showText == true)
                    {
                        barcodeHeight = barcodeHeight + scaledTextMargin;
                    }

                    barcodeHeight = barcodeHeight + hrTextGap;
                }

            }
            else if (symbology == Symbologies.PDF417)
            {

                // The scratch surface is cleared to the background colour unless the background is
                // transparent or marked as transparent.
                if (this.BackColor != System.Drawing.Color.Transparent & this.transparentBackground == false)
                {
                    dcGfx.Clear(this.BackColor);
                }

                dataDigits = inputData;

                // PDF417 discards the height accumulated so far, including the margins and text
                // margin, and sets it from the symbol alone plus two top margins.
                barcodeHeight = 0;
                
                PDF417.PDF417Modes txtMode;
                txtMode = PDF417.PDF417Modes.Binary;

                // The MicroPDF417 compaction setting is mapped to the PDF417 mode: Binary to
                // Binary, _Auto to Text, Numeric to Numeric, and any other value stays Binary.
                if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Binary)
                {
                    txtMode = PDF417.PDF417Modes.Binary;
                }
                else if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes._Auto)
                {
                    txtMode = PDF417.PDF417Modes.Text;
                }
                else if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Numeric)
                {
                    txtMode = PDF417.PDF417Modes.Numeric;
                }
                
                PDF417 pdf417;
                // This instance only measures the symbol. The painted one is built again on the
                // real bitmap with the mode from PDF417Mode().
                pdf417 = new PDF417((float)(scaledTopMargin + moduleSpacing), (float)(leftMargin + originX), dataDigits, applyTilde, txtMode, scaledXDimension, xToYRatio, truncatePdf417, this.ForeColor, this.BackColor, false, pdfErrorCorrection, pdfColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                pdf417.PDFGraphics = dcGfx;

                if (dcGfx.PageUnit == System.Drawing.GraphicsUnit.Pixel)
                {
                    // At pixel units the symbol width is truncated to whole pixels before the
                    // margins are added; 137.6 becomes 137.
                    barcodeWidth = ((int)(pdf417.SymbolWidth * scaledXDimension) + (2 * leftMargin));
                }
                else
                {
                    barcodeWidth = pdf417.SymbolWidth * scaledXDimension + (2 * leftMargin);
                }
                
                // For PDF417, scaledBarHeight is replaced by the symbol height so later steps treat the
                // whole symbol as the bar area.
                scaledBarHeight = pdf417.SymbolHeight * scaledXDimension;
                
                barcodeHeight = barcodeHeight + pdf417.SymbolHeight * scaledXDimension + scaledTopMargin * 2;

            }
            else if (symbology == Symbologies.MicroPDF417)
            {


                if (this.BackColor != System.Drawing.Color.Transparent & this.transparentBackground == false)
                {
                    dcGfx.Clear(this.BackColor);
                }

                dataDigits = inputData;


                float PDF417_TopMargin;
                
                PDF417_TopMargin = scaledTopMargin;

                MicroPDF417 microPdf;
                // MicroPDF417 is measured the same way, but its height is added to the existing
                // height, which still holds the two top margins.
                microPdf = new MicroPDF417((float)(leftMargin + originX), (float)(PDF417_TopMargin + moduleSpacing), scaledXDimension, xToYRatio, dataDigits, this.ForeColor, this.BackColor, pdfColumns, pdfMode, false, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);

                barcodeWidth = microPdf.SymbolWidth * scaledXDimension + (2 * leftMargin);
                barcodeHeight = barcodeHeight + (microPdf.SymbolHeight * scaledXDimension);
                // scaledBarHeight is replaced by the symbol height, so later steps treat the whole
                // MicroPDF417 symbol as the bar area.
                scaledBarHeight = microPdf.SymbolHeight * scaledXDimension;

            }

            if (symbology == Symbologies.UPCa || symbology == Symbologies.UPCe)
            {
                if (imageResolution > 150)
                {
                    // Above 150 dots per inch, UPC-A and UPC-E gain one more width of the second
                    // text character, converted at resolution over 72; a 6 wide glyph at 300 adds
                    // 25.
                    barcodeWidth = barcodeWidth + dcGfx.MeasureString(digitBuilder.ToString().Substring(1, 1), textFont).Width / (float)72 * imageResolution;
                }
            }

            float hrTextWidth;
            hrTextWidth = 0;

            // The text height is converted at resolution over 72, so a measured height of 12
            // becomes 50 at 300. Every branch below uses this converted value.
            measuredTextHeight = dcGfx.MeasureString(digitBuilder.ToString(), textFont).Height / (float)72 * imageResolution;

            if (showText == true)
            {
                if (symbology == Symbologies.Code128 || symbology == Symbologies.Databar || symbology == Symbologies.DatabarLimited || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional || symbology == Symbologies.DatabarTruncated)
                {
                    // Code 128 and the one-row and stacked DataBar types put the full text height
                    // under the bars, while UPC/EAN add only half because their digits overlap the
                    // bars.
                    barcodeHeight = barcodeHeight + measuredTextHeight;
                }
                else if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13)
                {
                    barcodeHeight = barcodeHeight + (float)(measuredTextHeight * 0.5f);
                }
                else if (symbology == Symbologies.DatabarExpanded && expandedColumns <= 22)
                {

                    lineCount = 0;

                    if (imageResolution > 96)
                    {
                        // Above 96 dots per inch the scratch surface switches to points before the
                        // wrapped Expanded text is measured, and it stays in points afterwards.
                        dcGfx.PageUnit = System.Drawing.GraphicsUnit.Point;
                    }
                    
                    MeasureWrappedText(dcGfx, digitBuilder.ToString(), new SolidBrush(textFontColor), 0, 0, false);
                                       
                    // Expanded height grows by the stacked text height, as it stands after the
                    // wrapped-text measurement, plus one text height.
                    barcodeHeight = barcodeHeight + expandedStackHeight + measuredTextHeight;

                }
            }


            float txt_Width;



            if (showText == true)
            {
                txt_Width = this.MeasureText(dcGfx, textFont, digitBuilder.ToString());

                if (symbology != Symbologies.DatabarExpanded)
                {
                    // When the text is wider than the symbol, the image is widened to the text
                    // plus margins and the bars are recentred. For example, bars of 200 with a
                    // text width of 260 and a margin of 10 give width 280 and a margin of (280 −
                    // 200) / 2 = 40.
                    if (txt_Width > barcodeWidth)
                    {
                        float barsOnlyWidth;
                        barsOnlyWidth = barcodeWidth - (leftMargin * 2);
                        barcodeWidth = txt_Width + (2 * leftMargin);
                        leftMargin = (barcodeWidth - barsOnlyWidth) / (float)2;
                    }
                }
            }             
            else
            {
                txt_Width = 0;
            }


            // Text placement is adjusted on the scratch surface after the width has settled,
            // before the final text width is taken.
            AdjustTextLayout(dcGfx);

            // At exactly 96 the measured width is used as is; otherwise it is converted at
            // resolution over 72 like the heights above.
            if (imageResolution == 96)
            {
                hrTextWidth = dcGfx.MeasureString(digitBuilder.ToString(), textFont).Width;
            }
            else
            {
                hrTextWidth = dcGfx.MeasureString(digitBuilder.ToString(), textFont).Width / 72f * imageResolution;
            }
                        
            if (symbology == Symbologies.DatabarExpanded)
            {
                // Expanded ignores the measured text width and uses the symbol width, so its
                // wrapped text never widens the image. Only a wider composite does.
                hrTextWidth = barcodeWidth;
               
                if (compositeWidth > hrTextWidth)
                {
                    barcodeWidth = compositeWidth + (2 * leftMargin);
                }
            }

            if (showText == false)
            {
                // With the text hidden, hrTextWidth is zero, so the text never forces a wider image.
                hrTextWidth = 0;
            }

            double countSize;
            // countSize is the bars-only width. Every recentring below computes the margin as half
            // of what the image exceeds it by.
            countSize = barcodeWidth - (2 * leftMargin);

            if (symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417)
            {
                if (symbology != Symbologies.DatabarExpanded)
                {
                    // Linear and DataBar types, other than Expanded, switch the scratch surface to
                    // points before the last text measurements; PDF417 and MicroPDF417 stay in
                    // pixels.
                    dcGfx.PageUnit = System.Drawing.GraphicsUnit.Point;
                }
            }
                                    
            measuredTextHeight = dcGfx.MeasureString(digitBuilder.ToString(), textFont).Height / 72f * imageResolution;

            if (isDemo == true)
            {
                // The demo footer uses an 8 point Arial font, and its width is converted at
                // resolution over 72.
                footerFont = new System.Drawing.Font("Arial", 8, System.Drawing.GraphicsUnit.Point);

                float TestFooter;
                TestFooter = dcGfx.MeasureString(demoText, footerFont).Width / (float)72 * imageResolution;

                // When the bars and margins already cover both the footer and the text, the width
                // is set to exactly that and the margin is recomputed. Convert.ToInt64 rounds to
                // the nearest whole number, with halves going to the even neighbour.
                if (countSize + (2 * leftMargin) >= TestFooter && countSize + (2 * leftMargin) >= hrTextWidth)
                {
                    barcodeWidth = (float)(countSize + (2 * leftMargin));

                    leftMargin = System.Convert.ToInt64(((barcodeWidth - countSize) / (float)2));
                }


                // When both the symbol and the text are narrower than the footer, the footer width
                // sets the image width and the bars are centred in it; 400 wide with 200 of bars
                // gives a margin of 100.
                if (barcodeWidth < TestFooter && hrTextWidth < TestFooter)
                {
                    barcodeWidth = TestFooter;

                    leftMargin = System.Convert.ToInt64(((barcodeWidth - countSize) / (float)2));
                }

                footerFont = new System.Drawing.Font("Arial", 8, System.Drawing.GraphicsUnit.Point);

                float TestHeader;
                TestHeader = dcGfx.MeasureString(demoText, footerFont).Height / 72f * imageResolution;

                if (barcodeHeight <= TestHeader + barcodeHeight)
                {
                    // The footer's height is added below everything else.
                    barcodeHeight = TestHeader + barcodeHeight;
                }

            }        


            // The text, bottom caption and top caption are checked in turn. Each one wider than
            // the current width becomes the width, and the bars are recentred with a whole-number
            // margin.
            if (barcodeWidth < hrTextWidth)
            {
                barcodeWidth = hrTextWidth;

                leftMargin = System.Convert.ToInt64(((barcodeWidth - countSize) / (float)2));
            }

            if (barcodeWidth < dcGfx.MeasureString(bottomText.ToString(), captionFontBelow).Width / (float)72 * imageResolution)
            {
                barcodeWidth = dcGfx.MeasureString(bottomText.ToString(), captionFontBelow).Width / 72f * imageResolution;

                leftMargin = System.Convert.ToInt64(((barcodeWidth - countSize) / (float)2));
            }

            if (barcodeWidth < dcGfx.MeasureString(captionAbove.ToString(), captionFontAbove).Width / (float)72 * imageResolution)
            {
                barcodeWidth = dcGfx.MeasureString(captionAbove.ToString(), captionFontAbove).Width / 72f * imageResolution;

                leftMargin = System.Convert.ToInt64(((barcodeWidth - countSize) / (float)2));
            }
            

            if (captionAbove != "")
            {
                // Captions add their own band. The top caption adds topCaptionHeight plus captionSpacing,
                // and the bottom caption adds its height plus padding.
                barcodeHeight = barcodeHeight + topCaptionHeight + captionSpacing;
            }

            if (bottomText != "")
            {
                // A bottom caption adds its height plus bottomPadding.
                barcodeHeight = barcodeHeight + bottomCaptionHeight + bottomPadding;
            }

            // The CC-C starts 7 modules left of the Code 128 bars (ISO/IEC 24723), so the image is
            // widened by 7 modules, or by as much as the CC-C is wider than the bars (as 006), and
            // the bars move right by 7 modules.
            if (isComposite == true && symbology == Symbologies.Code128)
            {
                barcodeWidth = barcodeWidth + Math.Max(7 * scaledXDimension, compositeWidth - (float)countSize);
                leftMargin = leftMargin + 7 * scaledXDimension;
            }

            // A composite still wider than the image sets the width to its own width plus both
            // margins.
            if (compositeWidth > barcodeWidth)
            {
                barcodeWidth = compositeWidth + (2 * leftMargin);
            }

            // The scratch graphics, and then its bitmap, are released before the real bitmap is
            // made.
            dcGfx.Dispose();
            dcGfx = null;
            measureBitmap.Dispose();
            measureBitmap = null;


            // Make the bitmap size fit the bar code                                 

            Unit apiWidth = new Unit((double)barcodeWidth);
            // Unit built from a double is a pixel unit, so the control's reported size matches the
            // bitmap in pixels.
            Unit apiHeight = new Unit((double)barcodeHeight);

            // The control's width and height are swapped for 90 and 270 so they match the image
            // after RotateFlip.
            if (rotationDegrees == 0 || rotationDegrees == 180)
            {
                this.Width = apiWidth;
                this.Height = apiHeight;
                barcodeImage = new Bitmap((int)barcodeWidth, (int)barcodeHeight);
            }
            else
            {
                this.Width = apiHeight;
                this.Height = apiWidth;
                barcodeImage = new Bitmap((int)barcodeHeight, (int)barcodeWidth);
            }

            // The bitmap is always allocated as barcodeWidth by barcodeHeight, unrotated, in place
            // of the one made above, which is released; RotateFlip turns it for 90, 180 and 270
            // after painting.
            barcodeImage.Dispose();
            barcodeImage = new Bitmap((int)barcodeWidth, (int)barcodeHeight);
            
            // The bitmap is tagged with the requested resolution, which image formats that store
            // DPI will record.
            barcodeImage.SetResolution((float)imageResolution, (float)imageResolution);
            dcGfx = Graphics.FromImage(barcodeImage);

            // Painting uses pixels at scale 1, so the pixel-based positions computed above map one
            // to one onto the bitmap.
            dcGfx.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            dcGfx.PageScale = (float)1;

            // The background must differ from foreColor or the bars vanish. White becomes black,
            // black becomes white, an unset colour becomes white, and any other match becomes
            // black.
            if (this.BackColor == foreColor && this.BackColor == Color.White)
            {
                this.BackColor = Color.Black;
            }
            else if (this.BackColor == foreColor && this.BackColor == Color.Black)
            {
                this.BackColor = Color.White;
            }
            else if (this.BackColor.IsEmpty)
            {
                this.BackColor = Color.White;
            }
            else if (this.BackColor == foreColor)
            {
                this.BackColor = Color.Black;
            }


            // The whole bitmap is filled with the background colour before any element is drawn.
            dcGfx.Clear(this.BackColor);
                                       


            // Layout runs again on the real graphics, now with the final width, leftMargin and
            // layout offsets from the measuring pass.
            LayoutElements(dcGfx, textFont, dataDigits.ToString());


            // The top caption is drawn onto the final image.
            if (captionAbove != "")
            {
                DrawTopText(dcGfx);
            }


            // Draw composite component with Linear Barcodes
            if (isComposite == true)
            {
                if (symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417)
                {
                    PDF417 compositePdf417;
                    compositePdf417 = null;

                    string compositeCodewords;
                    compositeCodewords = "";

                    int compositeColumns;
                    compositeColumns = 0;

                    if (symbology == Symbologies.Code128 || symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa || symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarExpanded)
                    {
                        compositeColumns = 4;
                    }
                    else if (symbology == Symbologies.UPCe || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
                    {
                        compositeColumns = 2;
                    }
                    else if (symbology == Symbologies.Ean8 || symbology == Symbologies.DatabarLimited)
                    {
                        compositeColumns = 3;
                    }

                    // don't use more than 150 chars because of PDF417 limits
                    string compositeText;
                    compositeText = compositeData;
                    if (compositeData.Length > 150)
                    {
                        compositeText = compositeData.Substring(0, 150);
                    }

                    if (applyTilde == true)
                    {
                        MicroPDF417 MPDF = new MicroPDF417();
                        compositeText = MPDF.funcApplyTilde(compositeText);
                    }

                    compositeCodewords = CompositeBits(compositeText, compositeColumns);

                    float pdfLeft;

                    if (symbology == Symbologies.Code128)
                    {
                        pdfLeft = (float)(leftMargin - (7 * scaledXDimension));

                        // topCaptionHeight is already zero from the measuring pass, so the CC-C is
                        // placed from the top margin alone.
                        topCaptionHeight = 0;
                        compositePdf417 = new PDF417((float)(scaledTopMargin + moduleSpacing), (float)(pdfLeft + originX), compositeCodewords, applyTilde, PDF417.PDF417Modes.Binary, scaledXDimension, xToYRatio, false, foreColor, this.BackColor, true, (PDF417.ErrorCorrectionLevels)cccLevel, cccColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                        
                        hrTextGap = (compositePdf417.SymbolHeight + 1) * scaledXDimension;
                        // barcodeHeight grows again here, but the bitmap is already allocated, so
                        // only later reads of the field see the change.
                        barcodeHeight = barcodeHeight + hrTextGap;

                        // The CC-C is drawn directly on the final graphics at its computed
                        // position.
                        compositePdf417.DrawPDF417Barcode(dcGfx);
                    }
                    else
                    {
                        float firstDigitWidth;
                        firstDigitWidth = 0;

                        if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean13)
                        {
                            // The leading digit width is measured again on the real graphics for
                            // the same UPC/EAN offsets.
                            firstDigitWidth = this.MeasureText(dcGfx, textFont, dataDigits.ToString().Substring(0, 1));
                        }

                        float compositeLeft;
                        compositeLeft = 0;

                        int microColumns;
                        microColumns = 0;

                        int guardSpan;
                        guardSpan = 0;

                        float compositeGap;
                        compositeGap = 0;


                        if (symbology == Symbologies.UPCe)
                        {
                            microColumns = 2;
                            compositeGap = 6 * scaledXDimension;
                            guardSpan = 50;
                        }
                        else if (symbology == Symbologies.Ean8)
                        {
                            microColumns = 3;
                            compositeGap = 6 * scaledXDimension;
                            guardSpan = 66;
                        }
                        else if (symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa)
                        {
                            microColumns = 4;
                            compositeGap = 6 * scaledXDimension;
                            guardSpan = 94;
                        }
                        else if (symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
                        {
                            microColumns = 2;

                            compositeLeft = leftMargin;
                            compositeGap = scaledXDimension;
                        }
                        else if (symbology == Symbologies.DatabarLimited)
                        {
                            microColumns = 3;

                            // Limited and plain or truncated DataBar anchor the composite's right
                            // edge as before, using the final barcodeWidth and leftMargin.
                            compositeLeft = (float)(barcodeWidth - scaledXDimension - leftMargin);
                            compositeGap = scaledXDimension;
                        }
                        else if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated)
                        {
                            CultureInfo culture = new CultureInfo("en-US");

                            if (databarData.Length > 1)
                            {
                                Convert.ToInt32(databarData.Substring((databarData.Length - 1), 1), culture);
                            }

                            microColumns = 4;

                            compositeLeft = barcodeWidth + scaledXDimension - leftMargin;
                            compositeLeft = compositeLeft - 2 * scaledXDimension;
                            compositeGap = scaledXDimension;

                            culture = null;
                        }
                        else if (symbology == Symbologies.DatabarExpanded)
                        {
                            microColumns = 4;
                            compositeLeft = scaledXDimension + leftMargin;
                            compositeGap = scaledXDimension;
                        }

                        // End 1D specific bar heights

                        // Start normal 2D barcodes
                        float compositeTop;

                        compositeTop = scaledTopMargin;

                        if (captionAbove != "")
                        {
                            compositeTop = compositeTop + topCaptionHeight + captionSpacing;
                        }

                        // End normal 2D barcodes


                        compositePdf = new MicroPDF417((float)(compositeLeft + originX), (float)(compositeTop + moduleSpacing), scaledXDimension, xToYRatio, compositeCodewords, this.ForeColor, this.BackColor, microColumns,  MicroPDF417.MicroPDF417_CompactionModes.Binary, isComposite, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);

                        if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited)
                        {
                            // The composite is moved left by its own width so its right edge sits
                            // on the anchor.
                            compositePdf.LeftMarginPixels = compositePdf.LeftMarginPixels - compositePdf.SymbolWidth * scaledXDimension;
                        }
                        else if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa)
                        {
                            compositePdf.LeftMarginPixels = ((barcodeWidth - leftMargin) - firstDigitWidth - scaledXDimension - compositePdf.SymbolWidth * scaledXDimension);
                            compositePdf.LeftMarginPixels += originX;
                        }
                        else if (symbology == Symbologies.Ean13)
                        {
                            compositePdf.LeftMarginPixels = ((barcodeWidth - leftMargin) - (3 * scaledXDimension) - compositePdf.SymbolWidth * scaledXDimension);
                            compositePdf.LeftMarginPixels += originX;
                        }
                        else if (symbology == Symbologies.Ean8)
                        {
                            compositePdf.LeftMarginPixels = ((barcodeWidth - leftMargin) + scaledXDimension - compositePdf.SymbolWidth * scaledXDimension);
                            compositePdf.LeftMarginPixels += originX;

                            float widthDelta;

                            // The same EAN-8 widening is applied to the current width, margin,
                            // composite position and layout positions.
                            widthDelta = compositePdf.SymbolWidth * scaledXDimension - (guardSpan * scaledXDimension);

                            barcodeWidth = barcodeWidth + widthDelta;
                            leftMargin = leftMargin + widthDelta;
                            compositePdf.LeftMarginPixels += widthDelta;

                            layout.FirstGuardX = layout.FirstGuardX + widthDelta;
                            layout.MiddleX = layout.MiddleX + widthDelta;
                            layout.TextX = layout.TextX + widthDelta;
                            layout.CenterGuardX = layout.CenterGuardX + widthDelta;
                            layout.RightGuardX = layout.RightGuardX + widthDelta;

                        }

                        if (hasSupplementTwo == true)
                        {
                            // Supplements move the composite back by the supplement's added width
                            // so it stays over the main symbol.
                            compositePdf.LeftMarginPixels -= (scaledSuppSeparation + (float)(20 * scaledXDimension));
                        }
                        else  if (hasSupplementFive == true)
                        {
                            compositePdf.LeftMarginPixels -= (scaledSuppSeparation + (float)(47 * scaledXDimension));
                        }
                        
                        barcodeHeight = (float)(barcodeHeight + compositePdf.SymbolHeight * scaledXDimension + compositeGap);

                        if (captionAbove != "")
                        {
                            DrawTopText(dcGfx);
                        }
                        
                        // add the top margin for the halfheight linear barcodes because they are centered over UPC text

                        if (showText == true && hrTextPosition == HRTextPositions.Top)
                        {
                            // Text on top pushes the composite down, and Expanded again adds its
                            // stacked text height, which was zeroed during measuring.
                            compositePdf.TopMarginPixels = compositePdf.TopMarginPixels + scaledTextMargin + measuredTextHeight;

                            if (symbology == Symbologies.DatabarExpanded)
                            {
                                compositePdf.TopMarginPixels = compositePdf.TopMarginPixels + expandedStackHeight + measuredTextHeight;
                                expandedStackHeight = 0;
                            }
                        }

                        // The 2D component is painted only after its final left and top offsets
                        // are set.
                        compositePdf.PaintMicroPDF417(dcGfx);
                        
                        hrTextGap = compositePdf.SymbolHeight * scaledXDimension;

                        // Start Paint aXCD                        
                      
                        if (symbology == Symbologies.UPCe || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa)
                        {
                            float guardTop;
                            // The tick rows start right under the composite and follow the same
                            // caption and top-text offsets.
                            guardTop = scaledTopMargin + hrTextGap;

                            float guardLeft;
                            guardLeft = 0;                            

                            if (captionAbove != "")
                            {
                                guardTop = guardTop + topCaptionHeight + captionSpacing;
                            }

                            if (hrTextPosition == HRTextPositions.Top && showText == true)
                            {
                                guardTop = guardTop + measuredTextHeight + scaledTextMargin;
                            }

                            if (symbology == Symbologies.UPCa || symbology == Symbologies.Ean8)
                            {
                                guardLeft = leftMargin + firstDigitWidth;
                            }
                            else if (symbology == Symbologies.Ean13)
                            {
                                if (showText == true)
                                {
                                    guardLeft = leftMargin + firstDigitWidth + scaledXDimension;
                                }
                                else
                                {
                                    guardLeft = leftMargin + scaledXDimension;
                                }
                            }
                            else
                            {
                                guardLeft = leftMargin + firstDigitWidth + scaledXDimension;
                            }

                            guardLeft = guardLeft + originX;

                            guardTop = guardTop + moduleSpacing;

                            // Start paint UPC/EAN Center guard bars

                            SolidBrush guardBrush = new SolidBrush(this.ForeColor);


                            // Two columns of one-module ticks, guardSpan modules apart, in three
                            // rows of two modules each; the middle row moves out one module on
                            // both sides. The three rows fill the six modules reserved in compositeGap
                            // for UPC/EAN.
                            dcGfx.FillRectangle(guardBrush, guardLeft, guardTop, scaledXDimension, 2 * scaledXDimension);
                            // With guardSpan 66 and a 2 pixel module, the right tick column sits
                            // 132 pixels right of the left one.
                            dcGfx.FillRectangle(guardBrush, guardLeft + guardSpan * scaledXDimension, guardTop, scaledXDimension, 2 * scaledXDimension);

                            guardTop = (float)(guardTop + 2 * scaledXDimension);

                            dcGfx.FillRectangle(guardBrush, guardLeft - scaledXDimension, guardTop, scaledXDimension, 2 * scaledXDimension);
                            dcGfx.FillRectangle(guardBrush,  guardLeft + (guardSpan + 1) * scaledXDimension, guardTop, scaledXDimension, 2 * scaledXDimension);

                            guardTop = (float)(guardTop + 2 * scaledXDimension);

                            dcGfx.FillRectangle(guardBrush, guardLeft, guardTop, scaledXDimension, 2 * scaledXDimension);
                            dcGfx.FillRectangle(guardBrush, guardLeft + guardSpan * scaledXDimension, guardTop, scaledXDimension, 2 * scaledXDimension);

                            guardTop = (float)(guardTop + 2 * scaledXDimension);
                                                        
                            guardBrush.Dispose();
                            guardBrush = null;

                        }

                        // hrTextGap ends as the composite's height plus its gap, for any drawing
                        // that reads it afterwards.
                        hrTextGap = (float)(hrTextGap + compositeGap);

                        // End Paint aXCD

                    }

                }
            }

            // Start paint UPCE UPCA EAN8 & EAN13 linear A and C guards               

            if (symbology == Symbologies.Code128 || symbology == Symbologies.Ean13 || symbology == Symbologies.Ean8 || symbology == Symbologies.UPCa || symbology == Symbologies.UPCe)
            {
                // The main symbol is drawn by the painter for its family; each drawing call reads
                // the layout and margins fixed above.
                DrawLinearBarcode(dcGfx);
            }

            if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited || symbology == Symbologies.DatabarExpanded)
            {
                // Plain, truncated, Limited and Expanded DataBar share one drawing routine, while
                // stacked and omnidirectional each have their own.
                DrawDatabar(dcGfx);
            }
                        
            if (symbology == Symbologies.DatabarStacked)
            {
                DrawDatabarStacked(dcGfx);
            }
            
            // Start paint Stacked Omni

            if (symbology == Symbologies.DatabarStackedOmnidirectional)
            {
                DrawDatabarStackedOmni(dcGfx);
            }


            // Start paint PDF417

            if (symbology == Symbologies.PDF417)
            {

                // start pdf 417

                PDF417 pdf417;

                // PDF417 is built again for painting at the top margin without moduleSpacing, with
                // its mode from PDF417Mode().
                pdf417 = new PDF417((float)(scaledTopMargin), (float)(leftMargin + originX), dataDigits, applyTilde, PDF417Mode(), scaledXDimension, xToYRatio, truncatePdf417, this.ForeColor, this.BackColor, false, pdfErrorCorrection, pdfColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                pdf417.DrawPDF417Barcode(dcGfx);

                // end pdf 417
            }


            // Start paint MPDF

            if (symbology == Symbologies.MicroPDF417)
            {
                MicroPDF417 microPdf;
                // MicroPDF417 is built again at the final margin and painted directly.
                microPdf = new MicroPDF417((float)(leftMargin + originX), (float)(scaledTopMargin + moduleSpacing), scaledXDimension, xToYRatio, dataDigits, this.ForeColor, this.BackColor, pdfColumns, pdfMode, false, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);
                microPdf.PaintMicroPDF417(dcGfx);
            }


            // Start Draw text on Barcode


            if (showText == true)
            {
                // The encoded characters are drawn in pixel units after the bars so they appear on
                // top.
                this.DrawEncodedText(dcGfx, digitBuilder.ToString(), System.Drawing.GraphicsUnit.Pixel);

            }


            // Start Draw footer on Barcode

            if (isDemo == true)
            {
                // The demo footer is drawn into the height reserved for it during sizing.
                DrawDemoFooter(dcGfx);
            }


            // Start Draw bottom text on Barcode

            if (bottomText != "")
            {
                DrawBottomText(dcGfx);
            }

            // Rotate Completed Image

            if (rotationDegrees == 90)
            {
                // Rotation happens after all painting, so every position above is computed
                // unrotated; 90 and 270 swap the bitmap's width and height.
                barcodeImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            else if (rotationDegrees == 180)
            {
                barcodeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            else if (rotationDegrees == 270)
            {
                barcodeImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }


            // The graphics is released before saving so the bitmap is no longer being drawn to
            // when it is encoded.
            dcGfx.Dispose();
            
            // Write barcode to file
            
            try
            {
                if (imageFmt == ImageFormat.Jpeg)
                {
                    ImageCodecInfo[] Info = ImageCodecInfo.GetImageEncoders();
                    {
                        long Params;
                        // JPEG is saved with a quality encoder parameter of 100, using the encoder
                        // at index 1 of the installed list.
                        Params = 100;
                        EncoderParameters EP = new EncoderParameters();
                        EncoderParameter EPS = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Params);
                        EP.Param[0] = EPS;
                        barcodeImage.Save(FileNameAndPath, Info[1], EP);
                    }
                }
                else
                {
                    if (imageFmt == ImageFormat.Bmp && this.OneBitPerPixelImage == true)
                    {
                        // A BMP with OneBitPerPixelImage set is replaced by its thresholded
                        // version before saving.
                        barcodeImage = ThresholdBitmap(barcodeImage);
                    }

                    barcodeImage.Save(FileNameAndPath, imageFmt);
                }

                // True means only that Save returned without throwing.
                return true;
            }
            catch (Exception)
            {
                // Any exception while saving, such as a bad path or a missing encoder, is
                // swallowed and reported as false.
                return false;
            }

        }

        #endregion
    }
}
