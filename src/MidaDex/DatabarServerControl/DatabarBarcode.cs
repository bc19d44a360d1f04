/*
 * Renders the configured barcode into Barcode_bmp in two passes. A measuring pass encodes the
 * input for the chosen symbology and lays it out on scratch surfaces: a 1×1 bitmap, and a metafile
 * tied to a 1000×1000 bitmap. From that it builds up barcodeWidth and barcodeHeight and recentres
 * leftMargin. A drawing pass then sizes the control, creates a bitmap of that size, and paints the
 * symbol, composite component, guard bars, text, watermark and captions before rotating. Both
 * passes read and write shared fields such as dataDigits, digitBuilder, layout, hrTextGap and the
 * margins, so their order matters. When no digits result, the stored error text is drawn instead.
 */
namespace MidaDex.DatabarServerControl
{
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Drawing.Imaging;
  using System.Text;
  using System.Globalization;
  using System.Web.UI;
  using System.Web.UI.WebControls;

  public partial class DatabarBarcode : System.Web.UI.WebControls.WebControl
  {
		#region Routines to Generate the Barcode 
		/// <summary>
		/// Returns nothing. Its results are Barcode_bmp, the control's Width and Height, and the
		/// adjusted layout and margin fields. The steps depend on each other. Encoding sets
		/// dataDigits. LayoutElements runs on the scratch surfaces. The sizes are summed and
		/// widened to fit the text and captions. Only then is the final bitmap created and
		/// everything drawn onto it.
		/// </summary>
		private void RenderBarcode()
		{
              // The string fields are cleared so that a second render on the same control starts
              // from empty values, not from the previous symbol's digits. digitBuilder must be
              // created here because the end of this method sets it to null. It is read below as
              // the human-readable text for every text measurement and for DrawEncodedText.
              m_Wide = "";
              m_Narrow = "";
              checkDigit = "";
              dataDigits = "";
              digitBuilder = new System.Text.StringBuilder();

              // layout is reset to its default and then to its start positions. Its FirstGuardX,
              // MiddleX, TextX, CenterGuardX and RightGuardX values are moved right further down
              // when an EAN-8 composite is wider than the span between its linkage bars.
              layout = default(BarLayoutState);
              layout.ResetPositions();

              // errorSink starts each render with no message. An empty input sets its Message, and
              // the final else branch draws that Message when dataDigits comes out empty.
              errorSink = default(ErrorSink);
              errorSink.ResetState();
              
              // The numeric value of the control's font size is used as a point size, whatever
              // unit the Unit carries. A size of 12 therefore gives a 12-point textFont in the
              // control's font family.
              float EMHeight;
              EMHeight = ((float)(this.Font.Size.Unit.Value));
              textFont = new System.Drawing.Font(new System.Drawing.FontFamily(this.Font.Name), EMHeight, ((System.Drawing.GraphicsUnit) GraphicsUnit.Point));

              CaptionFont.GetHeight();
              // The argument is imageResolution in dots per inch divided by 2.54, which gives
              // pixels per centimetre. For example, 96 dpi gives about 37.8 and 300 dpi about
              // 118.1. The same factor is passed again once the digits are known.
              UpdateScaledDimensions(imageResolution / 2.54F);
              System.Drawing.Graphics DatabarGraph;
              // A 1000×1000 bitmap supplies the first measuring Graphics. Its device context is
              // borrowed below to create the metafile, and the bitmap is released once the
              // metafile Graphics has replaced it.
              System.Drawing.Bitmap bit1 = new System.Drawing.Bitmap(1000, 1000);

              DatabarGraph = System.Drawing.Graphics.FromImage(bit1);
              // Pixel units at a page scale of 1 make every coordinate and every MeasureString
              // result on this surface a plain pixel count.
              DatabarGraph.PageUnit = ((System.Drawing.GraphicsUnit) GraphicsUnit.Pixel);

              DatabarGraph.PageScale = 1;

              CalculateFontHeights(DatabarGraph, imageResolution);

              // mp holds the composite component during the measuring pass. It is never painted.
              // Only its SymbolWidth, SymbolHeight and margin values feed the computed size.
              MicroPDF417 mp = null;

              // Both sizes start at zero because most code below only adds to them. The exceptions
              // are the switch cases that set barcodeWidth directly, and the DataBar Stacked,
              // Stacked Omnidirectional and PDF417 cases, which replace barcodeHeight outright.
              barcodeHeight = 0;
              barcodeWidth = 0;

              // Autodetect and the four UPC/EAN symbologies run the UPC/EAN builders. Autodetect
              // is later sized from code128Set, at 11 modules per symbol character.
              if (symbology == Symbologies.Autodetect | symbology == Symbologies.UPCa | symbology == Symbologies.UPCe | symbology == Symbologies.Ean13 | symbology == Symbologies.Ean8)
              {
                BuildUPCEAN();
                BuildUPCEANChar();
              }

              // Every DataBar variant first turns inputData into symbol characters and then
              // applies its own step. The plain, stacked, omnidirectional and truncated forms add
              // a check character through the same method, Limited goes through EncodeDatabarBits,
              // and Expanded goes through CreateDataBarEspanded. The result is a string of digits,
              // and each digit is later read as an element width in modules.
              if (symbology == Symbologies.Databar | symbology == Symbologies.DatabarStacked | symbology == Symbologies.DatabarExpanded | symbology == Symbologies.DatabarLimited | symbology == Symbologies.DatabarStackedOmnidirectional | symbology == Symbologies.DatabarTruncated)
              {

                // An empty input stores the error text. The else branch at the end draws it if
                // dataDigits ends up empty.
                if (inputData == "")
                {
                  dataDigits = "";
                  errorSink.Message = "The data to encode field is empty";
                }

                dataDigits = GetDatabarSymbolChars(inputData);
                
                switch (symbology)
                {
                  case Symbologies.Databar:             dataDigits = CreateDataBarLinearCheckChar(dataDigits); break;
                  case Symbologies.DatabarStacked:      dataDigits = CreateDataBarLinearCheckChar(dataDigits); break;
                  case Symbologies.DatabarStackedOmnidirectional: dataDigits = CreateDataBarLinearCheckChar(dataDigits); break;
                  case Symbologies.DatabarTruncated:       dataDigits = CreateDataBarLinearCheckChar(dataDigits); break;
                  case Symbologies.DatabarLimited:          dataDigits = EncodeDatabarBits(dataDigits); break;
                  case Symbologies.DatabarExpanded:         dataDigits = CreateDataBarEspanded(dataDigits); break;
                }

                // AllBits keeps a copy of the encoded DataBar string. The composite placement for
                // DataBar and Truncated reads its last character.
                AllBits = dataDigits;
              }

              // PDF417 and MicroPDF417 take the raw input unchanged, because their own classes do
              // the encoding. The size switch below copies inputData into dataDigits again for
              // both.
              if (symbology == Symbologies.PDF417 | symbology == Symbologies.MicroPDF417)
              {
                dataDigits = inputData;
              }

              // A 1×1 bitmap gives a second scratch surface. Font heights and a first
              // LayoutElements run happen on it before the empty check, so they also run for input
              // that ends in the error branch.
              System.Drawing.Bitmap bit = new System.Drawing.Bitmap(1, 1);

              System.Drawing.Graphics TestGraph = System.Drawing.Graphics.FromImage(bit);

              CalculateFontHeights(TestGraph, imageResolution);

              LayoutElements(TestGraph, textFont, dataDigits.ToString());

              // Sizing and drawing happen only when encoding produced digits. Otherwise the else
              // branch at the end draws errorSink.Message onto the first measuring surface and
              // releases it.
              if (dataDigits != "")
              {

                // The scaled dimensions are recomputed with the same pixels-per-centimetre factor
                // before the metafile surface is set up.
                UpdateScaledDimensions(imageResolution / 2.54F);

                DatabarGraph.PageUnit = ((System.Drawing.GraphicsUnit) GraphicsUnit.Pixel);

                DatabarGraph.PageScale = 1;

                // A metafile that records into a memory stream is created against the bitmap
                // Graphics' device context. GDI+ does not allow that Graphics to be used while the
                // handle is held. This is why ReleaseHdc follows the constructor directly and
                // comes before Dispose.
                IntPtr ipHdc = DatabarGraph.GetHdc();

                System.IO.MemoryStream mm = new System.IO.MemoryStream();
                
                System.Drawing.Imaging.Metafile mf = new System.Drawing.Imaging.Metafile(mm, ipHdc); 
                DatabarGraph.ReleaseHdc(ipHdc);
                
                DatabarGraph.Dispose();
                
                // From here on, the measuring pass draws onto the metafile, again in pixel units
                // at scale 1, so its measurements match those taken on the bitmap surfaces.
                DatabarGraph = System.Drawing.Graphics.FromImage(mf);

                DatabarGraph.PageUnit = ((System.Drawing.GraphicsUnit) GraphicsUnit.Pixel);

                DatabarGraph.PageScale = 1;

                LayoutElements(DatabarGraph, textFont, dataDigits.ToString());
                // No Graphics refers to the 1000×1000 bitmap any more, so it is released and the
                // field is cleared.
                bit1.Dispose();
                bit1 = null;

                DoPaint = true;

                // This is the measuring pass for the composite component printed with a linear
                // symbol; PDF417 and MicroPDF417 skip it. The composite symbol is only measured
                // here. The linkage bars and top caption drawn below go onto the metafile, not
                // onto the final bitmap.
                if (isComposite && symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417)
                {
                        PDF417 pdf417CC = null;
                        string strMicroCC = "";
                        short mpdfCCColumns = 0;
                        

                        // The column count for the composite depends on the linear symbology. It
                        // is 4 for Autodetect, EAN-13, UPC-A, DataBar, Truncated and Expanded; 2
                        // for UPC-E, Stacked and Stacked Omnidirectional; and 3 for EAN-8 and
                        // Limited.
                        if (symbology == Symbologies.Autodetect | symbology == Symbologies.Ean13 | symbology == Symbologies.UPCa | symbology == Symbologies.Databar | 
                                  symbology == Symbologies.DatabarTruncated | symbology == Symbologies.DatabarExpanded)
                        {
                            mpdfCCColumns = 4;
                        }
                        else if (symbology == Symbologies.UPCe | symbology == Symbologies.DatabarStacked | symbology == Symbologies.DatabarStackedOmnidirectional)
                        {
                            mpdfCCColumns = 2;
                        }
                        else if (symbology == Symbologies.Ean8 | symbology == Symbologies.DatabarLimited)
                        {
                            mpdfCCColumns = 3;
                        }

                        string strTmp2DComp;
                        strTmp2DComp = compositeData;

                        // The composite text is capped at its first 150 characters. For example, a
                        // 200-character compositeData keeps characters 0 to 149. The drawing pass
                        // applies the same cap, so both passes measure the same symbol.
                        if (compositeData.Length > 150)
                        {
                            strTmp2DComp = compositeData.Substring(0, 150);
                        }

                        if (applyTilde)
                        {
                            MicroPDF417 mpdfCC = new MicroPDF417();
                        }


                        //Perform the encoding
                        CompositeBarcode cCC = new CompositeBarcode(strTmp2DComp, mpdfCCColumns);

                        // CompositeBarcode encodes the capped text for the chosen column count.
                        // Its output string is what the PDF417 or MicroPDF417 constructor receives
                        // below, in Binary compaction in both branches.
                        strMicroCC = cCC.GetCompositeBarcode();
                        cCC = null;


                        // Autodetect places a PDF417 composite instead of a MicroPDF417. Its
                        // horizontal start, yTMP, sits six modules left of leftMargin. For
                        // example, leftMargin 20 and scaledXDimension 2 give 20 - 12 = 8, plus
                        // originX. The constructor takes the top position first and the left
                        // position second, as the other PDF417 calls in this method do.
                        if (symbology == Symbologies.Autodetect)
                        {
                            float yTMP;
                            yTMP = leftMargin - (6 * scaledXDimension);
                            topCaptionHeight = 0;
                            pdf417CC = new PDF417(scaledTopMargin + moduleSpacing, yTMP + originX, strMicroCC, applyTilde, 
                                                           PDF417.PDF417Modes.Binary, scaledXDimension, xToYRatio, false, foreColor, BackColor, true, 
                                                           pdfErrorCorrection, pdfColumns, CaptionAbove, topCaptionHeight, captionSpacing);

                            // The PDF417 composite's width in pixels is kept in
                            // DatabarBarcodeTotalWidth, which later widens barcodeWidth if the
                            // composite is wider than the linear symbol. hrTextGap takes the
                            // composite's height, and barcodeHeight grows by that height plus one
                            // module of gap.
                            DatabarBarcodeTotalWidth = pdf417CC.SymbolWidth * scaledXDimension;

                            hrTextGap = pdf417CC.SymbolHeight * scaledXDimension;
                            barcodeHeight = barcodeHeight + (hrTextGap + scaledXDimension);
                        }
                        else
                        {
                            // For UPC-E, UPC-A and EAN-13, the measured text width of the first
                            // character of dataDigits is used as an offset. Both the composite
                            // placement and the linkage bar position below take it into account.
                            float UPCEANAddonGuard;
                            UPCEANAddonGuard = 0;

                            if (symbology == Symbologies.UPCe | symbology == Symbologies.UPCa | symbology == Symbologies.Ean13)
                            {
                                UPCEANAddonGuard = MeasureText(DatabarGraph, textFont, dataDigits.ToString().Substring(0, 1));
                            }

                            // AddonBarHeight is the horizontal start passed as the first
                            // MicroPDF417 constructor argument. AddonBarHeightPixels is the
                            // vertical gap under the composite that is added to the height: six
                            // modules for the UPC/EAN linkage guard and one module for DataBar.
                            // GuardSpaceModul is the distance in modules between the left and
                            // right linkage bars.
                            float AddonBarHeight;
                            int AddonGuardSpaceModul;
                            int GuardSpaceModul;
                            float AddonBarHeightPixels;

                            AddonBarHeight = 0;
                            AddonGuardSpaceModul = 0;
                            GuardSpaceModul = 0;
                            AddonBarHeightPixels = 0;

                            if (symbology == Symbologies.UPCe)
                            {
                                AddonGuardSpaceModul = 2;
                                AddonBarHeightPixels = 6 * scaledXDimension;
                                GuardSpaceModul = 50;
                            }
                            else if (symbology == Symbologies.Ean8)
                            {
                                AddonGuardSpaceModul = 3;
                                AddonBarHeightPixels = 6 * scaledXDimension;
                                GuardSpaceModul = 66;
                            }
                            else if (symbology == Symbologies.Ean13 | symbology == Symbologies.UPCa)
                            {
                                AddonGuardSpaceModul = 4;
                                AddonBarHeightPixels = 6 * scaledXDimension;
                                GuardSpaceModul = 94;
                            }
                            else if (symbology == Symbologies.DatabarStacked | symbology == Symbologies.DatabarStackedOmnidirectional)
                            {
                                AddonGuardSpaceModul = 2;
                                // The stacked variants start the composite at leftMargin. The
                                // placement step below does not move it again.
                                AddonBarHeight = leftMargin;
                                AddonBarHeightPixels = scaledXDimension;
                            }
                            else if (symbology == Symbologies.DatabarLimited)
                            {
                                AddonGuardSpaceModul = 3;
                                // Limited starts one module left of the right margin. The
                                // placement step below then subtracts the composite width, so the
                                // composite's right edge ends at that point. In this measuring
                                // pass barcodeWidth is still 0, and mp's horizontal position is
                                // not used for anything that is drawn.
                                AddonBarHeight = barcodeWidth - scaledXDimension - leftMargin;
                                AddonBarHeightPixels = scaledXDimension;
                            }
                            else if (symbology == Symbologies.Databar | symbology == Symbologies.DatabarTruncated)
                            {
                                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
                                int intDBColLen;
                                
                                intDBColLen = 0;
                                
                                if (AllBits.Length > 1)
                                {
                                    intDBColLen = (int.Parse(AllBits.Substring(AllBits.Length - 1, 1), ci) + 2);
                                }

                                AddonGuardSpaceModul = 4;
                                // For DataBar and Truncated, adding one module and then taking
                                // away two leaves the start at barcodeWidth - leftMargin - one
                                // module. That is the same point as for Limited.
                                AddonBarHeight = barcodeWidth + scaledXDimension - leftMargin;
                                AddonBarHeight = AddonBarHeight - (2 * scaledXDimension);
                                AddonBarHeightPixels = scaledXDimension;

                                ci = null;
                            }
                            else if (symbology == Symbologies.DatabarExpanded)
                            {
                                AddonGuardSpaceModul = 4;
                                // Expanded starts the composite one module inside the left margin,
                                // and no later step changes that.
                                AddonBarHeight = scaledXDimension + leftMargin;
                                AddonBarHeightPixels = scaledXDimension;
                            }

                            float CompYAxys;
                            // The composite's top is the top margin. When a caption is shown
                            // above, the caption height and caption spacing are added below it.
                            CompYAxys = scaledTopMargin;

                            if (captionAbove != "")
                            {
                                CompYAxys = CompYAxys + (topCaptionHeight + captionSpacing);
                            }

                            mp = new MicroPDF417(AddonBarHeight + originX, CompYAxys + moduleSpacing, scaledXDimension, xToYRatio, strMicroCC, ForeColor, 
                                                       BackColor, AddonGuardSpaceModul, MicroPDF417.MicroPDF417_CompactionModes.Binary, isComposite, applyTilde, 
                                                       CaptionAbove, topCaptionHeight, captionSpacing);

                            // LeftMarginPixels is then adjusted per symbology. DataBar, Truncated
                            // and Limited subtract the composite width from the start set above,
                            // which right-aligns the composite to that point.
                            if (symbology == Symbologies.Databar | symbology == Symbologies.DatabarTruncated | symbology == Symbologies.DatabarLimited)
                            {
                                mp.LeftMarginPixels = mp.LeftMarginPixels - (mp.SymbolWidth * scaledXDimension);
                            }
                            else if (symbology == Symbologies.UPCe | symbology == Symbologies.UPCa)
                            {
                                // UPC-E and UPC-A right-align the composite one module plus one
                                // first-character text width inside the right margin, then add
                                // originX.
                                mp.LeftMarginPixels = barcodeWidth - leftMargin - UPCEANAddonGuard - scaledXDimension - (mp.SymbolWidth * scaledXDimension);
                                mp.LeftMarginPixels = mp.LeftMarginPixels + originX;
                            }
                            else if (symbology == Symbologies.Ean13)
                            {
                                // EAN-13 right-aligns the composite three modules inside the right
                                // margin, without the text offset, then adds originX.
                                mp.LeftMarginPixels = barcodeWidth - leftMargin - scaledXDimension * 3 - (mp.SymbolWidth * scaledXDimension);
                                mp.LeftMarginPixels = mp.LeftMarginPixels + originX;
                            }
                            else if (symbology == Symbologies.Ean8)
                            {
                                // EAN-8 lets the composite end one module past the right margin
                                // line before the widening step below is applied.
                                mp.LeftMarginPixels = barcodeWidth - leftMargin + scaledXDimension - (mp.SymbolWidth * scaledXDimension);
                                mp.LeftMarginPixels = mp.LeftMarginPixels + originX;

                                float Add;
                                // The composite may be wider than the 66-module span between the
                                // linkage bars. When it is, the image is widened by the excess and
                                // every stored linear position is moved right by the same amount,
                                // so the bars stay centred under the composite. For example, a
                                // 70-module composite at scaledXDimension 2 gives Add = (70 - 66)
                                // * 2 = 8 px.
                                Add = (mp.SymbolWidth * scaledXDimension) - (GuardSpaceModul * scaledXDimension);
                                barcodeWidth = barcodeWidth + Add;
                                leftMargin = leftMargin + Add;
                                mp.LeftMarginPixels = mp.LeftMarginPixels + Add;

                                layout.FirstGuardX = layout.FirstGuardX + Add;
                                layout.MiddleX = layout.MiddleX + Add;
                                layout.TextX = layout.TextX + Add;
                                layout.CenterGuardX = layout.CenterGuardX + Add;
                                layout.RightGuardX = layout.RightGuardX + Add;
                            }

                            // A supplement sits to the right of the main symbol, so the composite
                            // moves left by the supplement's separation plus 20 modules (two
                            // digits) or 47 modules (five digits). These are the same amounts the
                            // size switch adds to the width. The two-digit flag is checked first.
                            if (hasSupplementTwo)
                            {
                                mp.LeftMarginPixels = mp.LeftMarginPixels - (scaledSuppSeparation + (20 * scaledXDimension));
                            }
                            else if (hasSupplementFive)
                            {
                                mp.LeftMarginPixels = mp.LeftMarginPixels - (scaledSuppSeparation + (47 * scaledXDimension));
                            }

                            // The composite width in pixels is kept for the final width check.
                            // barcodeHeight grows by the composite height plus the gap below it.
                            DatabarBarcodeTotalWidth = mp.SymbolWidth * scaledXDimension;
                            barcodeHeight = barcodeHeight + (mp.SymbolHeight * scaledXDimension + AddonBarHeightPixels);
                            
                            // The top caption is drawn onto the metafile during measuring, as it
                            // is again on the final bitmap.
                            if (captionAbove != "")
                            {
                                DrawTopText(DatabarGraph);
                            }
                            
                            // When the human-readable text sits above the bars, the composite
                            // moves down by the text margin and text height. Expanded adds its
                            // stack height and a second text height, then clears
                            // expandedStackHeight so that value is consumed once.
                            if (showText && hrTextPosition == PositionType.Above)
                            {
                                mp.TopMarginPixels = mp.TopMarginPixels + scaledTextMargin + measuredTextHeight;
                                if (symbology == Symbologies.DatabarExpanded)
                                {
                                    mp.TopMarginPixels = mp.TopMarginPixels + expandedStackHeight + measuredTextHeight;
                                    expandedStackHeight = 0;
                                }
                            }

                            // hrTextGap is set to the composite height. The linkage guard starts
                            // at this distance below the top margin, and the gap below the guard
                            // is added at the end of this block.
                            hrTextGap = mp.SymbolHeight * scaledXDimension;
                            // The linkage guard is three rows of paired one-module bars, each two
                            // modules tall. The middle pair sits one module further out on each
                            // side. That gives 6 modules of height in total, which matches
                            // AddonBarHeightPixels = 6 * scaledXDimension.
                            if (symbology == Symbologies.UPCe | symbology == Symbologies.Ean8 | symbology == Symbologies.Ean13 | symbology == Symbologies.UPCa)
                            {
                                float TopStart;
                                float BarCodeLeftStart;

                                // The guard's top is the top margin plus the composite height. The
                                // top caption and its spacing are added when shown, the text
                                // height and margin are added when the text is above, and
                                // moduleSpacing comes last.
                                TopStart = scaledTopMargin + hrTextGap;
                                BarCodeLeftStart = 0;

                                if (captionAbove != "")
                                {
                                    TopStart = TopStart + (topCaptionHeight + captionSpacing);
                                }
                                
                                if (hrTextPosition == PositionType.Above && showText)
                                {
                                    TopStart = TopStart + (measuredTextHeight + scaledTextMargin);
                                }

                                // The guard's left start depends on the symbology. UPC-A and EAN-8
                                // use leftMargin plus the first-character width, which stays 0 for
                                // EAN-8. EAN-13 adds one module, plus the character width only
                                // when text is shown. UPC-E, the only case left here, adds both.
                                if (symbology == Symbologies.UPCa | symbology == Symbologies.Ean8)
                                {
                                    BarCodeLeftStart = leftMargin + UPCEANAddonGuard;
                                }
                                else if (symbology == Symbologies.Ean13)
                                {
                                    if (showText)
                                    {
                                        BarCodeLeftStart = leftMargin + UPCEANAddonGuard + scaledXDimension;
                                    }
                                    else
                                    {
                                        BarCodeLeftStart = leftMargin + scaledXDimension;
                                    }
                                }
                                else
                                {
                                    BarCodeLeftStart = leftMargin + UPCEANAddonGuard + scaledXDimension;
                                }

                                BarCodeLeftStart = BarCodeLeftStart + originX;
                                TopStart = TopStart + moduleSpacing;
                                SolidBrush Sol = new SolidBrush(ForeColor);
                                
                                DatabarGraph.FillRectangle(Sol, BarCodeLeftStart, TopStart, scaledXDimension, (2 * scaledXDimension));
                                // The second bar of each pair sits GuardSpaceModul modules to the
                                // right. For example, with EAN-13 and scaledXDimension 2 it is 94
                                // * 2 = 188 px from the first bar.
                                DatabarGraph.FillRectangle(Sol, BarCodeLeftStart + GuardSpaceModul * scaledXDimension, TopStart, scaledXDimension, (2 * scaledXDimension));

                                // The middle row steps out one module on each side. The left bar
                                // sits one module before BarCodeLeftStart and the right bar
                                // GuardSpaceModul + 1 modules after it. For example, EAN-13 at
                                // scaledXDimension 2 puts them at -2 and 190 px from the start.
                                TopStart = TopStart + (2 * scaledXDimension);
                                DatabarGraph.FillRectangle(Sol, BarCodeLeftStart - scaledXDimension, TopStart, scaledXDimension, (2 * scaledXDimension));
                                DatabarGraph.FillRectangle(Sol, BarCodeLeftStart + (GuardSpaceModul + 1) * scaledXDimension, TopStart, scaledXDimension, (2 * scaledXDimension));

                                TopStart = TopStart + 2 * scaledXDimension;
                                DatabarGraph.FillRectangle(Sol, BarCodeLeftStart, TopStart, scaledXDimension, (2 * scaledXDimension));
                                DatabarGraph.FillRectangle(Sol, BarCodeLeftStart + GuardSpaceModul * scaledXDimension, TopStart, scaledXDimension, (2 * scaledXDimension));
                                TopStart = TopStart + 2 * scaledXDimension;

                                Sol.Dispose();
                                Sol = null;
                            }

                            // hrTextGap ends up as the composite height plus the gap below it. The
                            // Stacked and Stacked Omnidirectional heights add this value further
                            // down.
                            hrTextGap = hrTextGap + AddonBarHeightPixels;
                        }
                }

                // Here measuredTextHeight is taken directly in the surface's pixel units. It is
                // measured again with dpi scaling after the size switch.
                measuredTextHeight = DatabarGraph.MeasureString(digitBuilder.ToString(), textFont).Height;
                float intSCaptionHeight;
                intSCaptionHeight = 0;

                // The top margin is counted twice, once above and once below the symbol.
                barcodeHeight = barcodeHeight + scaledTopMargin * 2;

                if (showText)
                {
                    if (symbology != Symbologies.PDF417 | symbology != Symbologies.MicroPDF417)
                    {
                        barcodeHeight = barcodeHeight + scaledTextMargin;
                    }
                }

                switch (symbology)
                {
                    // Autodetect adds both margins and then the symbol characters. Outside Set C
                    // each input character counts as one symbol. In Set C the count comes from
                    // character pairs.
                    case Symbologies.Autodetect:
                        {
                            barcodeWidth = barcodeWidth + leftMargin * 2;
                            if (code128Set != Code128CharacterSets.SetC)
                            {
                                // Outside Set C every character counts as one 11-module symbol.
                                // For example, 10 characters at scaledXDimension 2 adds 220 px.
                                barcodeWidth = barcodeWidth + 11 * scaledXDimension * dataDigits.Length;
                            }
                            else
                            {
                                // In Set C, three fixed symbols are counted plus one per pair of
                                // the remaining characters. For example, 13 characters give (13 -
                                // 3) / 2 = 5 pairs, so 8 × 11 × 2 = 176 px at scaledXDimension 2.
                                // Integer division drops an unpaired character from the count.
                                int PairCount;
                                PairCount = (dataDigits.Length - 3) / 2;
                                barcodeWidth = barcodeWidth + 11 * scaledXDimension * 3;
                                barcodeWidth = barcodeWidth + 11 * scaledXDimension * PairCount;
                            }
                            // Three more modules are added after the symbol characters, and the
                            // height grows by one bar height.
                            barcodeWidth = barcodeWidth + 3 * scaledXDimension;
                            barcodeHeight = barcodeHeight + scaledBarHeight;
                            break;
                        }
                    case Symbologies.Ean13:
                        {
                            // The second character's text width is measured only when text is
                            // shown, so hiding the text narrows the EAN-13 image by that width.
                            if (showText)
                            {
                                intSCaptionHeight = MeasureText(DatabarGraph, textFont, dataDigits.Substring(1, 1));
                            }
                            else
                            {
                                intSCaptionHeight = 0;
                            }
                            // The EAN-13 width is both margins, the leading-digit text width, 23
                            // fixed modules and 11 seven-module digits. For example, margin 10 and
                            // scaledXDimension 2 gives 20 + 46 + 154 = 220 px plus the digit
                            // width.
                            barcodeWidth = intSCaptionHeight + (leftMargin * 2F);
                            barcodeWidth = barcodeWidth + (scaledXDimension * 23);
                            barcodeWidth = barcodeWidth + 11 * (7 * scaledXDimension);
                            // A two-digit supplement adds its separation plus 20 modules, and a
                            // five-digit one adds its separation plus 47. For example, separation
                            // 18 at scaledXDimension 2 gives 58 or 112 px. Only one is applied,
                            // with the two-digit flag checked first.
                            if (hasSupplementTwo)
                            {
                                barcodeWidth = barcodeWidth + (scaledSuppSeparation + (20 * scaledXDimension));
                            }
                            else if (hasSupplementFive)
                            {
                                barcodeWidth = barcodeWidth + (scaledSuppSeparation + (47 * scaledXDimension));
                            }

                            barcodeHeight = barcodeHeight + scaledBarHeight;
                            if (showText)
                            {
                                // Shown text adds half the measured text height here. The block
                                // after the switch adds another half for the UPC/EAN symbologies.
                                barcodeHeight = barcodeHeight + (measuredTextHeight * 0.5F);
                            }
                            else
                            {
                                // Without human-readable text a further 0.75 × scaledBarHeight is
                                // added to whatever was accumulated above. For example,
                                // scaledBarHeight 40 adds 30.
                                barcodeHeight = barcodeHeight + scaledBarHeight * 0.75F;
                            }
                            break;
                        }
                    case Symbologies.Ean8:
                        {
                            // The EAN-8 width is both margins, 11 fixed modules and seven modules
                            // per digit. For example, 8 digits at scaledXDimension 2 with margin
                            // 10 give 20 + 22 + 112 = 154 px.
                            barcodeWidth = leftMargin * 2F;
                            barcodeWidth = barcodeWidth + scaledXDimension * 11;
                            barcodeWidth = barcodeWidth + dataDigits.Length * (7 * scaledXDimension);
                            if (hasSupplementTwo)
                            {
                                barcodeWidth = barcodeWidth + (scaledSuppSeparation + (20 * scaledXDimension));
                            }
                            else if (hasSupplementFive)
                            {
                                barcodeWidth = barcodeWidth + (scaledSuppSeparation + (47 * scaledXDimension));
                            }

                            barcodeHeight = barcodeHeight + scaledBarHeight;
                            if (showText)
                            {
                                barcodeHeight = barcodeHeight + measuredTextHeight * 0.5F;
                            }
                            else
                            {
                                barcodeHeight = barcodeHeight + scaledBarHeight * 0.75F;
                            }

                            break;
                        }
                    case Symbologies.UPCe:
                        {
                            // UPC-E reserves the second character's text width on both sides,
                            // measured whether or not text is shown. It adds 12 fixed modules and
                            // seven modules for each character except two. For example, 8
                            // characters at scaledXDimension 2 give 6 × 14 = 84 px of digit
                            // modules.
                            intSCaptionHeight = MeasureText(DatabarGraph, textFont, dataDigits.Substring(1, 1));
                            barcodeWidth = 2 * intSCaptionHeight + (leftMargin * 2F);
                            barcodeWidth = barcodeWidth + scaledXDimension * 12;
                            barcodeWidth = barcodeWidth + 7 * scaledXDimension * (dataDigits.Length - 2);
                            if (hasSupplementTwo)
                            {
                                barcodeWidth = barcodeWidth + (scaledSuppSeparation + (20 * scaledXDimension));
                            }
                            else if (hasSupplementFive)
                            {
                                barcodeWidth = barcodeWidth + (scaledSuppSeparation + (47 * scaledXDimension));
                            }

                            barcodeHeight = barcodeHeight + scaledBarHeight;
                            if (showText)
                            {
                                barcodeHeight = barcodeHeight + measuredTextHeight * 0.5F;
                            }
                            else
                            {
                                barcodeHeight = barcodeHeight + scaledBarHeight * 0.75F;
                            }

                            break;
                        }
                    case Symbologies.UPCa:
                        {
                            // UPC-A also reserves that text width twice. It adds 13 fixed modules
                            // and seven modules per character of dataDigits. For example, 12
                            // characters at scaledXDimension 2 give 26 + 168 = 194 px before the
                            // text and margins.
                            intSCaptionHeight = MeasureText(DatabarGraph, textFont, dataDigits.Substring(1, 1));
                            barcodeWidth = 2 * intSCaptionHeight + leftMargin * 2;
                            barcodeWidth = barcodeWidth + scaledXDimension * 13;
                            barcodeWidth = barcodeWidth + dataDigits.Length * (7 * scaledXDimension);
                            if (hasSupplementTwo)
                            {
                                barcodeWidth = barcodeWidth + (scaledSuppSeparation + (20 * scaledXDimension));
                            }
                            else if (hasSupplementFive)
                            {
                                barcodeWidth = barcodeWidth + (scaledSuppSeparation + (47 * scaledXDimension));
                            }

                            barcodeHeight = barcodeHeight + scaledBarHeight;
                            if (showText)
                            {
                                barcodeHeight = barcodeHeight + measuredTextHeight * 0.5F;
                            }
                            else
                            {
                                barcodeHeight = barcodeHeight + scaledBarHeight * 0.75F;
                            }

                            break;
                        }
                    case Symbologies.Databar:
                    case Symbologies.DatabarTruncated:
                    case Symbologies.DatabarLimited:
                    case Symbologies.DatabarExpanded:
                    case Symbologies.DatabarStacked:
                    case Symbologies.DatabarStackedOmnidirectional:

                        // The DataBar width is the sum of element widths: each digit of dataDigits
                        // times scaledXDimension. stackedOffset is cleared before the drawing code
                        // reads it.
                        stackedOffset = 0;
                        float lngBarsWidth;
                        lngBarsWidth = 0;

                        int intCounter;
                        short ChecksCount;

                        ChecksCount = 0;

                        // The linear forms and Expanded sum every digit. The stacked forms sum
                        // only the first half of the string, and 4 modules are added further down.
                        if (symbology == Symbologies.Databar | symbology == Symbologies.DatabarTruncated | symbology == Symbologies.DatabarLimited | symbology == Symbologies.DatabarExpanded)
                        {
                            ChecksCount = (short)dataDigits.Length;
                        }
                        else if (symbology == Symbologies.DatabarStacked | symbology == Symbologies.DatabarStackedOmnidirectional)
                        {
                            ChecksCount = (short)(dataDigits.Length / 2);
                        }

                        // Expanded with at most 22 columns is measured row by row. An odd column
                        // count is rounded up to even, and each pair of columns holds 21 digits.
                        // For example, 3 columns become 4, giving ChecksIn22 = 4 / 2 × 21 = 42
                        // digits per row.
                        if ((symbology == Symbologies.DatabarExpanded) && expandedColumns <= 22)
                        {
                            int ExpandedChecksIn22Exact, ExpandedChecksCountIn22 = 0;
                            float ExpandedLinBarHeight, ExpandedLinBarHeightTemp;
                            ExpandedChecksIn22Exact = expandedColumns;

                            if ((ExpandedChecksIn22Exact & 0001) == 0001) //1 - Odd number
                            {
                                ExpandedChecksIn22Exact = ExpandedChecksIn22Exact + 1;
                            }

                            int ChecksIn22;
                            ChecksIn22 = ExpandedChecksIn22Exact / 2 * 21;

                            if ((ExpandedChecksIn22Exact & 0001) == 0001) //2 - Odd number
                            {
                                ChecksIn22 = ChecksIn22 * 13;
                            }

                            // One module of height is added once, before any rows are counted.
                            barcodeHeight = barcodeHeight + scaledXDimension * 1F;

                            ExpandedLinBarHeight = 0;
                            ExpandedLinBarHeightTemp = 0;

                            int ExpandedChar, counter22;
                            // Each row takes ChecksIn22 element digits and is framed by a "11" at
                            // each end. The row width is the sum of its digits in modules, and the
                            // widest row sets the symbol width. Every row adds scaledBarHeight to the
                            // height.
                            for (counter22 = 0; counter22 <= dataDigits.Length - 1 - 1; counter22 += ChecksIn22)
                            {
                                string ExpandedBits;
                                ExpandedBits = "";

                                // The last row takes whatever digits remain. The loop stops before
                                // the final character. With 100 digits and 42 per row, rows start
                                // at 0, 42 and 84, giving 3 rows.
                                if (ChecksIn22 + counter22 >= dataDigits.Length)
                                {
                                    ExpandedBits = "11" + dataDigits.Substring(counter22, dataDigits.Length - counter22) + "11";
                                }
                                else
                                {
                                    ExpandedBits = "11" + dataDigits.Substring(counter22, ChecksIn22) + "11";
                                }

                                for (ExpandedChar = 0; ExpandedChar <= ExpandedBits.Length - 1; ExpandedChar++)
                                {
                                    ExpandedLinBarHeightTemp = ExpandedLinBarHeightTemp + (scaledXDimension) * int.Parse(ExpandedBits.Substring(ExpandedChar, 1));
                                }
                                if (ExpandedLinBarHeightTemp > ExpandedLinBarHeight)
                                {
                                    ExpandedLinBarHeight = ExpandedLinBarHeightTemp;
                                }
                                ExpandedLinBarHeightTemp = 0; 
                                ExpandedChecksCountIn22 = ExpandedChecksCountIn22 + 1;
                                barcodeHeight = barcodeHeight + scaledBarHeight;
                            }

                            // Linears records the number of rows counted, which the Expanded
                            // drawing code can read.
                            this.Linears = ExpandedChecksCountIn22;
                            // Each separator between rows adds 3 modules of height. For example, 3
                            // rows add 2 * 3 * scaledXDimension.
                            barcodeHeight = barcodeHeight + ((ExpandedChecksCountIn22 - 1) * 3 * scaledXDimension);
                            lngBarsWidth = lngBarsWidth + ExpandedLinBarHeight;
                        }
                        else
                        {
                            // Otherwise each counted digit adds its element width. For example,
                            // digits 3, 1, 2 and 2 at scaledXDimension 2 give 16 px, and one bar
                            // height is added.
                            for (intCounter = 0; intCounter <= ChecksCount - 1; intCounter++)
                            {
                                lngBarsWidth = lngBarsWidth + scaledXDimension * int.Parse(dataDigits.Substring(intCounter, 1));
                            }
                            barcodeHeight = barcodeHeight + scaledBarHeight;
                        }

                        lngBarsWidth = lngBarsWidth + leftMargin * 2;

                        if (symbology == Symbologies.DatabarStacked | symbology == Symbologies.DatabarStackedOmnidirectional)
                        {
                            // The stacked forms add 4 modules to the summed width. For example,
                            // that is 8 px at scaledXDimension 2.
                            lngBarsWidth = lngBarsWidth + scaledXDimension * 4;
                        }
                        barcodeWidth = lngBarsWidth;

                        if (symbology == Symbologies.Databar | symbology == Symbologies.DatabarTruncated | symbology == Symbologies.DatabarLimited)
                        {
                            // For the single-row forms, the height reached so far is also kept in
                            // DatabarBarcodeTotalHeight.
                            DatabarBarcodeTotalHeight = barcodeHeight;
                        }
                        else if ((symbology == Symbologies.DatabarStacked))
                        {
                            float x;
                            float Top;
                            float Bottom;
                            float QuietZone;
                            x = 0;
                            Top = 0;
                            Bottom = 0;
                            QuietZone = 0;
                            if (DatabarGraph.PageUnit == GraphicsUnit.Pixel)
                            {
                                // In pixel units the module height is truncated to a whole pixel
                                // and is at least 1. The top row is 5 modules, the bottom row is
                                // 7, and the separator is 1. For example, scaledBarHeight 40 gives x =
                                // 3, so 15 + 21 + 3 = 39 px before the quiet zones are added.
                                x = (int)(scaledBarHeight / 13);
                                if (x < 1)
                                {
                                    x = 1;
                                }
                                Top = (int)(x * 5);
                                Bottom = (int)(x * 7);
                                QuietZone = x;
                            }
                            else
                            {
                                x = scaledBarHeight / 13;
                                Top = x * 5;
                                Bottom = x * 7;
                                QuietZone = x;
                            }
                            // For Stacked, the accumulated height is replaced rather than added
                            // to. It becomes the quiet zone, both rows and both top margins, then
                            // the text margin when text is shown, then hrTextGap.
                            barcodeHeight = QuietZone + Top + Bottom + (scaledTopMargin * 2);
                            if (showText)
                            {
                                barcodeHeight = barcodeHeight + scaledTextMargin;
                            }
                            barcodeHeight = barcodeHeight + hrTextGap;
                        }
                        else if (symbology == Symbologies.DatabarStackedOmnidirectional)
                        {
                            // Omnidirectional stacked is two full-height rows plus a 3-module
                            // separator. For example, scaledBarHeight 40 and scaledXDimension 2 gives
                            // 86 px plus the quiet zones.
                            barcodeHeight = scaledBarHeight * 2 + (3 * scaledXDimension) + (scaledTopMargin * 2);
                            if (showText)
                            {
                                barcodeHeight = barcodeHeight + scaledTextMargin;
                            }
                            barcodeHeight = barcodeHeight + hrTextGap;
                        }
                        break;
                    case Symbologies.PDF417:

                        if ((BackColor != System.Drawing.Color.Transparent & m_BackgroundLowerThan == false))
                        {
                            DatabarGraph.Clear(BackColor);
                        }

                        dataDigits = inputData;
                        barcodeHeight = 0;

                        // The MicroPDF417 compaction setting is mapped onto the PDF417 mode enum.
                        // Any value other than Text or Numeric stays Binary.
                        PDF417.PDF417Modes tmpPDF417CompMode;
                        tmpPDF417CompMode = PDF417.PDF417Modes.Binary;

                        if ((pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Binary)) 
                        {
                            tmpPDF417CompMode = PDF417.PDF417Modes.Binary;
                        }
                        else if (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Text)
                        {
                            tmpPDF417CompMode = PDF417.PDF417Modes.Text;
                        }
                        else if ((pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Numeric))
                        {
                            tmpPDF417CompMode = PDF417.PDF417Modes.Numeric;
                        }

                        PDF417 pdf417 = null;

                        pdf417 = new PDF417(scaledTopMargin + moduleSpacing, leftMargin + originX, dataDigits, 
                            applyTilde, tmpPDF417CompMode, scaledXDimension, xToYRatio, truncatePdf417, ForeColor, BackColor, false, 
                            pdfErrorCorrection, pdfColumns, CaptionAbove, topCaptionHeight, captionSpacing);

                        pdf417.PDFGraphics = DatabarGraph;
                        
                        // In pixel units the symbol width is cut to whole pixels before the
                        // margins are added. For example, 201.6 becomes 201.
                        if (DatabarGraph.PageUnit == System.Drawing.GraphicsUnit.Pixel)
                        {
                            barcodeWidth = (int)pdf417.SymbolWidth + (leftMargin * 2);
                        }
                        else
                        {
                            barcodeWidth = pdf417.SymbolWidth + (leftMargin * 2);
                        }

                        // scaledBarHeight is replaced by the PDF417 symbol height and is used that way
                        // afterwards.
                        scaledBarHeight = pdf417.SymbolHeight * scaledXDimension;
                        // The PDF417 height starts again from zero, since barcodeHeight was
                        // cleared above. It is the symbol height in pixels plus both top margins.
                        barcodeHeight = barcodeHeight + ((pdf417.SymbolHeight * scaledXDimension) + (scaledTopMargin * 2));
                        break;
                    case Symbologies.MicroPDF417:
                        if ((BackColor != System.Drawing.Color.Transparent) && (m_BackgroundLowerThan == false))
                        {
                            DatabarGraph.Clear(BackColor);
                        }

                        dataDigits = inputData;
                        float TopPMP;

                        TopPMP = scaledTopMargin;

                        MicroPDF417 pdf417MicroPDF417 = null;

                        pdf417MicroPDF417 = new MicroPDF417(leftMargin + originX, TopPMP + moduleSpacing, scaledXDimension, xToYRatio, 
                            dataDigits, ForeColor, BackColor, pdfColumns, pdfMode, false, 
                            applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);

                        // The MicroPDF417 width is its module count times scaledXDimension plus
                        // both margins. The height adds only the symbol height, because both top
                        // margins were already added before the switch.
                        barcodeWidth = pdf417MicroPDF417.SymbolWidth * scaledXDimension + (leftMargin * 2);

                        barcodeHeight = barcodeHeight + pdf417MicroPDF417.SymbolHeight * scaledXDimension;
                        scaledBarHeight = pdf417MicroPDF417.SymbolHeight * scaledXDimension;
                        break;
                }

                // Above 150 dpi, UPC-A and UPC-E widen further by the second text character's
                // width, scaled by imageResolution / 72. For example, 6 measured units at 300 dpi
                // add 25 px.
                if (symbology == Symbologies.UPCa | symbology == Symbologies.UPCe)
                {
                    if (imageResolution > 150)
                    {
                        barcodeWidth = barcodeWidth + (DatabarGraph.MeasureString(digitBuilder.ToString().Substring(1, 1), textFont).Width / 72 * imageResolution);
                    }
                }

                float HR;
                HR = 0;
                float HRWidth;
                HRWidth = 0;

                // The text height is scaled by imageResolution / 72. For example, a measured 12
                // becomes 50 at 300 dpi, and stays 12 at 72 dpi.
                measuredTextHeight = DatabarGraph.MeasureString(digitBuilder.ToString(), textFont).Height / 72 * imageResolution;
                if (showText)
                {
                    // When text is shown, it adds its full height for Autodetect and the
                    // non-Expanded DataBar forms, and the second half of its height for UPC/EAN.
                    // PDF417 and MicroPDF417 add nothing here.
                    if (symbology == Symbologies.Autodetect | symbology == Symbologies.Databar | symbology == Symbologies.DatabarLimited | symbology == Symbologies.DatabarStacked | symbology == Symbologies.DatabarStackedOmnidirectional | symbology == Symbologies.DatabarTruncated)
                    {
                        barcodeHeight = barcodeHeight + measuredTextHeight;
                    }
                    else if (symbology == Symbologies.UPCe | symbology == Symbologies.UPCa | symbology == Symbologies.Ean8 | symbology == Symbologies.Ean13)
                    {
                        barcodeHeight = barcodeHeight + (measuredTextHeight * 0.5F);
                    }
                    else if (symbology == Symbologies.DatabarExpanded & expandedColumns <= 22)
                    {
                        // For Expanded, lineCount is cleared and the text is drawn once onto the
                        // measuring surface, in point units above 96 dpi, before
                        // expandedStackHeight and the text height are added.
                        lineCount = 0;
                        if (imageResolution > 96)
                        {
                            DatabarGraph.PageUnit = GraphicsUnit.Point;
                        }
                        DrawBarcodeStringBrush(DatabarGraph, digitBuilder.ToString(), new System.Drawing.SolidBrush(textFontColor), 0, 0, false);
                        barcodeHeight = barcodeHeight + (expandedStackHeight + measuredTextHeight);
                    }
                }

                if (showText)
                {
                    // HR is the measured width of the human-readable text, or 0 when text is
                    // hidden.
                    HR = MeasureText(DatabarGraph, textFont, digitBuilder.ToString());

                    if ((symbology != Symbologies.DatabarExpanded) && (HR > barcodeWidth))
                    {
                        // When the text is wider than the image, the image takes the text width
                        // plus margins, and the bars are recentred. For example, width 200 with
                        // margins 20 gives FMD 160. Text of 250 then gives width 290 and
                        // leftMargin (290 - 160) / 2 = 65.
                        float FMD;
                        FMD = barcodeWidth - (leftMargin * 2);
                        barcodeWidth = HR + (leftMargin * 2);
                        leftMargin = (barcodeWidth - FMD) / 2;
                    }
                }
                else
                {
                    HR = 0;
                }
                DrawCaptionLabels( DatabarGraph);

                // At 96 dpi the text width is used as measured; at other resolutions it is scaled
                // by imageResolution / 72.
                if (imageResolution == 96)
                {
                    HRWidth = DatabarGraph.MeasureString(digitBuilder.ToString(), textFont).Width;
                }
                else
                {
                    HRWidth = DatabarGraph.MeasureString(digitBuilder.ToString(), textFont).Width / 72 * imageResolution;
                }

                if (symbology == Symbologies.DatabarExpanded)
                {
                    // For Expanded, the text width check uses the image width itself, and a wider
                    // composite sets the width to the composite plus both margins.
                    HRWidth = barcodeWidth;
                    if (DatabarBarcodeTotalWidth > HRWidth)
                    {
                        barcodeWidth = DatabarBarcodeTotalWidth + (2 * leftMargin);
                    }
                }

                if (!showText)
                {
                    HRWidth = 0;
                }

                double Width2DComp;
                float PDFMinimunWidth;

                // Width2DComp is the symbol width without margins. The checks below use it to
                // recentre the symbol whenever they widen the image.
                Width2DComp = barcodeWidth - (leftMargin * 2F);

                // Outside the 2D symbologies and Expanded, the surface switches to point units, so
                // the MeasureString results below are in points and the / 72 × imageResolution
                // factor turns them into pixels.
                if ((this.symbology != Symbologies.MicroPDF417 & this.symbology != Symbologies.PDF417 & this.symbology != Symbologies.DatabarExpanded))
                {
                    DatabarGraph.PageUnit = System.Drawing.GraphicsUnit.Point;
                }

                measuredTextHeight = DatabarGraph.MeasureString(digitBuilder.ToString(), textFont).Height / 72 * imageResolution;

                PDFMinimunWidth = 0;
                // In demo mode the watermark text, measured in 8-point Arial, sets a minimum
                // width. The height grows by one watermark line.
                if (isDemo)
                {
                    CaptionFont = new System.Drawing.Font("Arial", 8f, ((System.Drawing.GraphicsUnit) GraphicsUnit.Point));

                    PDFMinimunWidth = DatabarGraph.MeasureString(m_WatermarkText, CaptionFont).Width / 72 * imageResolution;

                    // If the image is at least as wide as both the watermark and the text, the
                    // width is kept and leftMargin is recentred and rounded to a whole number. If
                    // both the image and the text are narrower than the watermark, the width
                    // becomes the watermark width.
                    if (Width2DComp + (leftMargin * 2) >= PDFMinimunWidth && Width2DComp + (leftMargin * 2) >= HRWidth)
                    {
                        barcodeWidth = (float)(Width2DComp + (leftMargin * 2));
                        leftMargin = (float)(System.Convert.ToInt64((barcodeWidth - Width2DComp) / 2));
                    }

                    if (barcodeWidth < PDFMinimunWidth && HRWidth < PDFMinimunWidth)
                    {
                        barcodeWidth = PDFMinimunWidth;
                        leftMargin = (float)(System.Convert.ToInt64((barcodeWidth - Width2DComp) / 2));
                    }

                    CaptionFont = new System.Drawing.Font("Arial", 8, GraphicsUnit.Point);
                    float MinWidth;
                    MinWidth = DatabarGraph.MeasureString(m_WatermarkText, CaptionFont).Height / 72 * imageResolution;
                    if ((barcodeHeight <= (MinWidth + barcodeHeight)))
                    {
                        barcodeHeight = MinWidth + barcodeHeight;
                    }
                }

                // The image is widened in turn to fit the human-readable text, the bottom caption
                // and the top caption. After each widening, leftMargin becomes (width -
                // Width2DComp) / 2, rounded by Convert.ToInt64 to the nearest even whole number on
                // a tie. For example, width 300 and Width2DComp 215 give 42.5, which becomes 42.
                if (barcodeWidth < HRWidth)
                {
                    barcodeWidth = HRWidth;
                    leftMargin = (float)(System.Convert.ToInt64((barcodeWidth - Width2DComp) / 2));
                }

                if (barcodeWidth < DatabarGraph.MeasureString(bottomText.ToString(), captionFontBelow).Width / 72 * imageResolution)
                {
                    barcodeWidth = DatabarGraph.MeasureString(bottomText.ToString(), captionFontBelow).Width / 72 * imageResolution;
                    leftMargin = (float)(System.Convert.ToInt64((barcodeWidth - Width2DComp) / 2));
                }

                if (barcodeWidth < DatabarGraph.MeasureString(captionAbove.ToString(), captionFontAbove).Width / 72 * imageResolution)
                {
                    barcodeWidth = DatabarGraph.MeasureString(captionAbove.ToString(), captionFontAbove).Width / 72 * imageResolution;
                    leftMargin = (float)(System.Convert.ToInt64((barcodeWidth - Width2DComp) / 2));
                }
                
                // The top caption and bottom caption add their heights and spacing only when their
                // text is not empty.
                if (captionAbove != "")
                {
                    barcodeHeight = barcodeHeight + (topCaptionHeight + captionSpacing);
                }
                
                if (bottomText != "")
                {
                    barcodeHeight = barcodeHeight + (bottomCaptionHeight + bottomPadding);
                }

                // A composite wider than the image sets the width to the composite plus both
                // margins.
                if (DatabarBarcodeTotalWidth > barcodeWidth)
                {
                    barcodeWidth = DatabarBarcodeTotalWidth + (2 * leftMargin);
                }

                // The measuring Graphics is disposed before the final bitmap is made, and then
                // its metafile. Everything after this point draws onto Barcode_bmp.
                DatabarGraph.Dispose();
                DatabarGraph = null;
                mf.Dispose();

                // For 0 and 180 degrees the control keeps the measured width and height. Any other
                // value swaps them, because the drawn image is turned by 90 or 270 degrees at the
                // end.
                switch (rotationDegrees)
                {
                    case 0:
                    case 180:
                        {
                            this.Width = new Unit(barcodeWidth);
                            this.Height = new Unit(barcodeHeight);
                            Barcode_bmp = new System.Drawing.Bitmap((int)barcodeWidth, (int)barcodeHeight);
                            break;
                        }

                    default:
                        {
                            this.Width = new Unit(barcodeHeight);
                            this.Height = new Unit(barcodeWidth);
                            Barcode_bmp = new System.Drawing.Bitmap((int)barcodeHeight, (int)barcodeWidth);
                            break;
                        }
                }
                // The bitmap made above is released; the image is drawn unrotated and turned at
                // the end.
                Barcode_bmp.Dispose();
                Barcode_bmp = new System.Drawing.Bitmap((int)barcodeWidth, (int)barcodeHeight);

                // The bitmap carries imageResolution as its dpi. Drawing uses pixel units at scale
                // 1, so the measured pixel sizes map directly onto it.
                Barcode_bmp.SetResolution(imageResolution, imageResolution);
                DatabarGraph = System.Drawing.Graphics.FromImage(Barcode_bmp);
                DatabarGraph.PageUnit = GraphicsUnit.Pixel;
                DatabarGraph.PageScale = 1;

                // Matching foreground and background colours are split apart. Both white gives a
                // black background, both black gives white, and any other shared colour gives
                // black. An empty background becomes white. The empty check comes before the
                // general match.
                if ((BackColor == foreColor & BackColor == Color.White))
                {
                    BackColor = Color.Black;
                }
                else if ((BackColor == foreColor & BackColor == Color.Black))
                {
                    BackColor = Color.White;
                }
                else if ((BackColor.IsEmpty))
                {
                    BackColor = Color.White;
                }
                else if ((BackColor == foreColor))
                {
                    BackColor = Color.Black;
                }

                // The whole bitmap is filled with the background before anything is drawn, then
                // the symbol is laid out again on it.
                DatabarGraph.Clear(BackColor);

                //Create the basic Barcode without composite
                LayoutElements(DatabarGraph, textFont, dataDigits.ToString());

                // The top caption is drawn first so the symbol and composite are painted after it.
                if (captionAbove != "")
                {
                    DrawTopText(DatabarGraph);
                }


                //'print CC
                if (isComposite && symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417)
                {
                    // This is the drawing pass for the composite. It repeats the measuring pass's
                    // column choice, 150-character cap, encoding and placement, now against the
                    // final barcodeWidth and leftMargin, and paints the result onto the bitmap.
                    PDF417 PDF417CC = null;
                    string strMicroCC = "";
                    short mpdfCCColumns = 0;


                    if (symbology == Symbologies.Autodetect || symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa || symbology == Symbologies.Databar ||
                        symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarExpanded)
                    {
                        mpdfCCColumns = 4;
                    }
                    else if (symbology == Symbologies.UPCe || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
                    {
                        mpdfCCColumns = 2;
                    }
                    else if (symbology == Symbologies.Ean8 || symbology == Symbologies.DatabarLimited)
                    {
                        mpdfCCColumns = 3;
                    }

                    string strTmp2DComp;
                    strTmp2DComp = compositeData;

                    if (compositeData.Length > 150)
                    {
                        strTmp2DComp = compositeData.Substring(0, 150);
                    }

                    if (applyTilde)
                    {
                        MicroPDF417 mpdfCC = new MicroPDF417();
                    }

                    //Perform the encoding
                    CompositeBarcode cCC = new CompositeBarcode(strTmp2DComp, mpdfCCColumns);

                    strMicroCC = cCC.GetCompositeBarcode();

                    if (symbology == Symbologies.Autodetect)
                    {
                        float yTMP;
                        yTMP = leftMargin - (6 * scaledXDimension);
                        // topCaptionHeight is set to zero here. It stays zero for the rest of this render,
                        // including the caption height added further down.
                        topCaptionHeight = 0;
                        PDF417CC = new PDF417(scaledTopMargin + moduleSpacing, yTMP + originX, strMicroCC, applyTilde, PDF417.PDF417Modes.Binary, scaledXDimension, xToYRatio, false, foreColor, BackColor, true, pdfErrorCorrection, pdfColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                        hrTextGap = PDF417CC.SymbolHeight * scaledXDimension;
                        barcodeHeight = barcodeHeight + (hrTextGap + scaledXDimension);
                        // The Autodetect PDF417 composite is painted at the position computed
                        // above.
                        PDF417CC.DrawPDF417Barcode(DatabarGraph);
                    }
                    else
                    {
                        float UPCEANAddonGuard;
                        UPCEANAddonGuard = 0;

                        if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean13)
                        {
                            UPCEANAddonGuard = MeasureText(DatabarGraph, textFont, dataDigits.ToString().Substring(0, 1));
                        }

                        float AddonBarHeight;
                        AddonBarHeight = 0;
                        int AddonGuardSpaceModul;
                        AddonGuardSpaceModul = 0;
                        int GuardSpaceModul;
                        GuardSpaceModul = 0;
                        float AddonBarHeightPixels;
                        AddonBarHeightPixels = 0;

                        if (symbology == Symbologies.UPCe)
                        {
                            AddonGuardSpaceModul = 2;
                            AddonBarHeightPixels = 6 * scaledXDimension;
                            GuardSpaceModul = 50;
                        }
                        else if (symbology == Symbologies.Ean8)
                        {
                            AddonGuardSpaceModul = 3;
                            AddonBarHeightPixels = 6 * scaledXDimension;
                            GuardSpaceModul = 66;
                        }
                        else if (symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa)
                        {
                            AddonGuardSpaceModul = 4;
                            AddonBarHeightPixels = 6 * scaledXDimension;
                            GuardSpaceModul = 94;
                        }
                        else if (symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
                        {
                            AddonGuardSpaceModul = 2;
                            AddonBarHeight = leftMargin;
                            AddonBarHeightPixels = scaledXDimension;
                        }
                        else if (symbology == Symbologies.DatabarLimited)
                        {
                            AddonGuardSpaceModul = 3;
                            // For example, width 200, scaledXDimension 2 and leftMargin 20 give a
                            // start of 178. A 30-module composite then moves it to 178 - 60 = 118.
                            AddonBarHeight = barcodeWidth - scaledXDimension - leftMargin;
                            AddonBarHeightPixels = scaledXDimension;
                        }
                        else if (symbology == Symbologies.Databar | symbology == Symbologies.DatabarTruncated)
                        {

                            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
                            int intDBColLen;
                    
                            intDBColLen = 0;
                    

                            if (AllBits.Length > 1)
                            {
                                intDBColLen = (int.Parse(AllBits.Substring(AllBits.Length - 1, 1), ci) + 2);
                            }

                            AddonGuardSpaceModul = 4;
                            // For example, width 300, leftMargin 20 and scaledXDimension 2 give
                            // 300 + 2 - 20 - 4 = 278. A 40-module composite then starts at 278 -
                            // 80 = 198.
                            AddonBarHeight = barcodeWidth + scaledXDimension - leftMargin;
                            AddonBarHeight = AddonBarHeight - (2 * scaledXDimension);
                            AddonBarHeightPixels = scaledXDimension;
                            ci = null;
                        }
                        else if (symbology == Symbologies.DatabarExpanded)
                        {
                            AddonGuardSpaceModul = 4;
                            AddonBarHeight = scaledXDimension + leftMargin;
                            AddonBarHeightPixels = scaledXDimension;
                        }

                        float CompYAxys;
                        CompYAxys = scaledTopMargin;

                        if (captionAbove != "")
                        {
                            CompYAxys = CompYAxys + (topCaptionHeight + captionSpacing);
                        }

                        MicroPDF417 mpCC;

                        mpCC = new MicroPDF417(AddonBarHeight + originX, CompYAxys + moduleSpacing, 
                                                     scaledXDimension, xToYRatio, strMicroCC, ForeColor, BackColor, AddonGuardSpaceModul, 
                                                     MicroPDF417.MicroPDF417_CompactionModes.Binary, isComposite, applyTilde, 
                                                     CaptionAbove, topCaptionHeight, captionSpacing);

                        if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited)
                        {
                            mpCC.LeftMarginPixels = mpCC.LeftMarginPixels - (mpCC.SymbolWidth * scaledXDimension);
                        }
                        else if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa)
                        {
                            // For example, width 260, leftMargin 20, a 10 px first character,
                            // scaledXDimension 2 and a 40-module composite give 260 - 20 - 10 - 2
                            // - 80 = 148, plus originX.
                            mpCC.LeftMarginPixels = barcodeWidth - leftMargin - UPCEANAddonGuard - scaledXDimension - (mpCC.SymbolWidth * scaledXDimension);
                            mpCC.LeftMarginPixels = mpCC.LeftMarginPixels + originX;
                        }
                        else if (symbology == Symbologies.Ean13)
                        {
                            // For example, width 240, leftMargin 20, scaledXDimension 2 and a
                            // 40-module composite give 240 - 20 - 6 - 80 = 134, plus originX.
                            mpCC.LeftMarginPixels = barcodeWidth - leftMargin - scaledXDimension * 3 - (mpCC.SymbolWidth * scaledXDimension);
                            mpCC.LeftMarginPixels = mpCC.LeftMarginPixels + originX;
                        }
                        else if (symbology == Symbologies.Ean8)
                        {
                            mpCC.LeftMarginPixels = barcodeWidth - leftMargin + scaledXDimension - (mpCC.SymbolWidth * scaledXDimension);
                            mpCC.LeftMarginPixels =  mpCC.LeftMarginPixels + originX;
                            float Add;
                            // The same widening as in the measuring pass is applied to the width,
                            // leftMargin, the composite start and the layout positions, using the
                            // composite width from this pass.
                            Add = (mpCC.SymbolWidth * scaledXDimension) - (GuardSpaceModul * scaledXDimension);
                            barcodeWidth = barcodeWidth + Add;
                            leftMargin = leftMargin + Add;
                            mpCC.LeftMarginPixels = mpCC.LeftMarginPixels + Add;

                            layout.FirstGuardX = layout.FirstGuardX + Add;
                            layout.MiddleX = layout.MiddleX + Add;
                            layout.TextX = layout.TextX + Add;
                            layout.CenterGuardX = layout.CenterGuardX + Add;
                            layout.RightGuardX = layout.RightGuardX + Add;
                        }
                        // Supplements move the composite left by the same amounts as in the
                        // measuring pass, so it stays over the main symbol.
                        if (hasSupplementTwo)
                        {
                            mpCC.LeftMarginPixels = mpCC.LeftMarginPixels - (scaledSuppSeparation + (20 * scaledXDimension));
                        }
                        else if (hasSupplementFive)
                        {
                            mpCC.LeftMarginPixels = mpCC.LeftMarginPixels - (scaledSuppSeparation + (47 * scaledXDimension));
                        }

                        barcodeHeight = barcodeHeight + (mpCC.SymbolHeight * scaledXDimension + AddonBarHeightPixels);

                        if (captionAbove != "")
                        {
                            DrawTopText(DatabarGraph);
                        }

                        if (showText && hrTextPosition == PositionType.Above)
                        {
                            mpCC.TopMarginPixels = mpCC.TopMarginPixels + scaledTextMargin + measuredTextHeight;
                            if (symbology == Symbologies.DatabarExpanded)
                            {
                                mpCC.TopMarginPixels = mpCC.TopMarginPixels + expandedStackHeight + measuredTextHeight;
                                expandedStackHeight = 0;
                            }
                        }
                        
                        // The composite is painted after every position adjustment, including the
                        // move down for text above.
                        mpCC.PaintMicroPDF417(DatabarGraph);

                        hrTextGap = mpCC.SymbolHeight * scaledXDimension;
                        if (symbology == Symbologies.UPCe || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa)
                        {
                            float TopStart;
                            float BarCodeLeftStart;

                            TopStart = scaledTopMargin + hrTextGap;
                            BarCodeLeftStart = 0;

                            if (captionAbove != "")
                            {
                                TopStart = TopStart + (topCaptionHeight + captionSpacing);
                            }

                            if (hrTextPosition == PositionType.Above && showText)
                            {
                                TopStart = TopStart + (measuredTextHeight + scaledTextMargin);
                            }

                            if (symbology == Symbologies.UPCa || symbology == Symbologies.Ean8)
                            {
                                BarCodeLeftStart = leftMargin + UPCEANAddonGuard;
                            }
                            else if (symbology == Symbologies.Ean13)
                            {
                                if (showText)
                                {
                                    BarCodeLeftStart = leftMargin + UPCEANAddonGuard + scaledXDimension;
                                }
                                else
                                {
                                    BarCodeLeftStart = leftMargin + scaledXDimension;
                                }
                            }
                            else
                            {
                                BarCodeLeftStart = leftMargin + UPCEANAddonGuard + scaledXDimension;
                            }

                            BarCodeLeftStart = BarCodeLeftStart + originX;
                            TopStart = TopStart + moduleSpacing;
                            SolidBrush Sol2 = new SolidBrush(ForeColor);
                        
                            DatabarGraph.FillRectangle(Sol2, BarCodeLeftStart, TopStart, scaledXDimension, (2 * scaledXDimension));
                            DatabarGraph.FillRectangle(Sol2, BarCodeLeftStart + GuardSpaceModul * scaledXDimension, TopStart, scaledXDimension, (2 * scaledXDimension));
                            TopStart = TopStart + (2 * scaledXDimension);
                            DatabarGraph.FillRectangle(Sol2, BarCodeLeftStart - scaledXDimension, TopStart, scaledXDimension, (2 * scaledXDimension));
                            DatabarGraph.FillRectangle(Sol2, BarCodeLeftStart + (GuardSpaceModul + 1) * scaledXDimension, TopStart, scaledXDimension, (2 * scaledXDimension));
                            TopStart = TopStart + 2 * scaledXDimension;
                            DatabarGraph.FillRectangle(Sol2, BarCodeLeftStart, TopStart, scaledXDimension, (2 * scaledXDimension));
                            DatabarGraph.FillRectangle(Sol2, BarCodeLeftStart + GuardSpaceModul * scaledXDimension, TopStart, scaledXDimension, (2 * scaledXDimension));
                            TopStart = TopStart + 2 * scaledXDimension;

                            Sol2.Dispose();
                            Sol2 = null;
                        }

                        hrTextGap = hrTextGap + AddonBarHeightPixels;
                    }
                }

                // The UPC/EAN guard bars are painted after the composite and its linkage bars.
                if (symbology == Symbologies.Autodetect |
                         symbology == Symbologies.Ean13 | symbology == Symbologies.Ean8 | symbology == Symbologies.UPCa | symbology == Symbologies.UPCe)
                {
                    //================PAINT GUARD BARS AFTER BARCODE
                    PaintGuardBars(DatabarGraph);
                }

                // The single-row DataBar forms and Expanded get their top and bottom quiet zones
                // drawn here. The stacked forms draw their own bars in the branches that follow.
                if (symbology == Symbologies.Databar | symbology == Symbologies.DatabarTruncated | symbology == Symbologies.DatabarLimited | symbology == Symbologies.DatabarExpanded)
                {
                    DatabarTopBottomQuietZone(DatabarGraph);
                }
                
                if ((symbology == Symbologies.DatabarStacked))
                {
                    DatabarStackedDrawBars(DatabarGraph);
                }
                
                if ((symbology == Symbologies.DatabarStackedOmnidirectional))
                {
                    DatabarStackedOmniDirectionalDrawBars(DatabarGraph);
                }

                if ((symbology == Symbologies.PDF417))
                {
                    PDF417 PDFCaption;
                    // A new PDF417 object is built from dataDigits with the same mode mapping,
                    // where any pdfMode other than Text or Numeric gives Binary, and painted onto
                    // the bitmap.
                    PDFCaption = new PDF417(scaledTopMargin, leftMargin + originX, dataDigits, applyTilde, (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Text ? PDF417.PDF417Modes.Text : (pdfMode == MicroPDF417.MicroPDF417_CompactionModes.Numeric ? PDF417.PDF417Modes.Numeric : PDF417.PDF417Modes.Binary)), scaledXDimension, xToYRatio, truncatePdf417, ForeColor, BackColor, false, pdfErrorCorrection, pdfColumns, CaptionAbove, topCaptionHeight, captionSpacing);
                    PDFCaption.DrawPDF417Barcode(DatabarGraph);
                }

                if ((symbology == Symbologies.MicroPDF417))
                {
                    MicroPDF417 MPCaption;
                    // MicroPDF417 is rebuilt with the measuring pass's arguments and painted at
                    // leftMargin plus originX.
                    MPCaption = new MicroPDF417(leftMargin + originX, scaledTopMargin + moduleSpacing, scaledXDimension, xToYRatio, dataDigits, ForeColor, BackColor, pdfColumns, pdfMode, false, applyTilde, CaptionAbove, topCaptionHeight, captionSpacing);
                    MPCaption.PaintMicroPDF417(DatabarGraph);
                }

                // The text, watermark and bottom caption are drawn after the symbol so they lie on
                // top of it.
                if (showText)
                {
                    DrawEncodedText(DatabarGraph, digitBuilder.ToString(), System.Drawing.GraphicsUnit.Pixel);
                }
                
                if (isDemo)
                {
                    DrawWatermarkText(DatabarGraph);
                }
                
                if (bottomText != "")
                {
                    DrawBottomText(DatabarGraph);
                }

                // Only 90, 180 and 270 rotate the finished bitmap. For 90 and 270 the control's
                // Width and Height were already swapped before drawing.
                switch (rotationDegrees)
                {
                    case 90:
                        {
                            Barcode_bmp.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                            break;
                        }
                    case 180:
                        {
                            Barcode_bmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                            break;
                        }
                    case 270:
                        {
                            Barcode_bmp.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                            break;
                        }
                }

            }
            else
            {
                // The error message is drawn onto the first measuring surface, which is then
                // released. No final bitmap is created in this branch.
                DrawTextAtOrigin(DatabarGraph, errorSink.Message);
                DatabarGraph.Dispose();
                DatabarGraph = null;
            }
              // The 1×1 scratch surface is released in both branches. digitBuilder is cleared,
              // which is why each render creates a new one at its start.
              TestGraph.Dispose();
              bit.Dispose();
              bit = null;
              digitBuilder = null;
        }
		#endregion 

  }
}
