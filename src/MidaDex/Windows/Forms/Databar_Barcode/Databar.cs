using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
namespace MidaDex.Windows.Forms.Databar_Barcode
{
	public partial class Databar : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Renders one symbol in a fixed order: reset state, measure, add composite space, create
		/// the bitmap, then draw. Every size must be final before the bitmap is allocated, because
		/// the bitmap is sized from BarcodeHeightWidth.
		/// </summary>
		private void PaintEntryPoint(Graphics grfx, float dpi, bool DoAutoSize, bool IsMetafileImageObject, bool IsBitmapImageObject)
		{
			extraPDFWidth = 0;
			// State is rebuilt on each paint. The supplement flags are reset here so that encoding
			// can set them again.
			DataErrors = new SymbologyDataErrors();
			MicroPDF417 mpdfObj = null;
			PDF417 pdf417Obj = null;
			MicroPDF417 compositeObj = null;
			string Databar_Linear_DataBarWidths = "";

			BarcodeHeightWidth.Width = 0;
			BarcodeHeightWidth.Height = 0;

			StringBuilder UserDataEncoded = new StringBuilder();
			blnUPCEANSupplement2 = false;
			blnUPCEANSupplement5 = false;
			DataErrors.Clear();
			// The bitmap paths draw on a Graphics of their own, disposed at the end.
			Graphics callerGraphics = grfx;

			// A transparent background is never cleared, so anything already on the target shows
			// through.
			if (BackColor != Color.Transparent & doNotClearGraphics == false) {
				grfx.Clear(BackColor);
			}
			// A dpi of 0 selects inch-based sizes instead of pixel sizes.
			if (dpi != 0)
				this.CalculateSizesInPixels(dpi);
			else
				this.CalculateSizesInches();
			// Fonts are scaled by dpi only on pixel page units; other units use a scale of 1.
			if (grfx.PageUnit == GraphicsUnit.Pixel) {
				SetCaptionFont(grfx, dpi);
				SetHRTextFont(grfx, dpi);
			} else {
				SetCaptionFont(grfx, 1);
				SetHRTextFont(grfx, 1);
			}
			string UserDataVerified = "";
			if (UserData == "") {
				Databar_Linear_DataBarWidths = "";
				UserDataVerified = "";
				DataErrors.ErrorDescription = "The data to encode field is empty";
			// check if it is Linear DataBar barcode
			} else if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional || symbology == Symbologies.DatabarLimited || symbology == Symbologies.DatabarExpanded) {
				UserDataVerified = VerifyUserData(UserData);
				if (UserDataVerified != "") {
					// Linear SingleByte databar
					if (symbology == Symbologies.DatabarExpanded) {
						Databar_Linear_DataBarWidths = GetDatabarExpandedBarWidths(UserDataVerified);
					} else if (symbology == Symbologies.DatabarLimited) {
						Databar_Linear_DataBarWidths = GetDatabarLimitedBarWidths(UserDataVerified);
					// Linear Multibyte Databar
					} else if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional) {
						Databar_Linear_DataBarWidths = GetDatabarBarWidths(UserDataVerified);
					}
					// A result of "-1" from the bar width builders means the data was rejected.
					// Clearing both strings sends this paint to the error branch further down.
					if (Databar_Linear_DataBarWidths == "-1") {
						UserDataVerified = "";
						Databar_Linear_DataBarWidths = "";
					}
					CalculateHeightAndWidthOfBarcode(grfx, Databar_Linear_DataBarWidths);
				}
			// check if it is another linear barcode
			} else if (symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417) {
				EncodeDataForLinearBarcoding(UserDataEncoded);
				// it is a linear barcode
				UserDataVerified = UserDataEncoded.ToString();
				if (UserDataVerified != "") {
					CalculateHeightAndWidthOfBarcode(grfx, UserDataVerified);
					CalculateUPCEANTextPositions(grfx, textFont, UserDataEncoded.ToString());
				}
			// check for MicroPDF417
			} else if (symbology == Symbologies.MicroPDF417) {
				UserDataVerified = UserData;
				float topMargin = topMarginPixels;
				if (captionAbove != "")
					topMargin = topMargin + CaptionTextFontHeightAbove + captionTopSpacePixels;
				BarcodeHeightWidth.Height += topMargin;
				try {
					mpdfObj = new MicroPDF417(leftMarginPixels + mXOffset, topMargin + mYOffset, XDimensionPixels, pdf_XtoYRatio, UserDataVerified, ForeColor, BackColor, numberOfPDF417Columns, compactionMode, false, applyTilde);
				} catch (ArgumentException ex) {
					// Data that fits no symbol goes the control's bad-data path.
					DataErrors.ErrorDescription = ex.Message;
					UserDataVerified = "";
				}
				if (mpdfObj != null) {
					BarcodeHeightWidth.Width = mpdfObj.SymbolWidth * XDimensionPixels + 2 * leftMarginPixels;
					BarcodeHeightWidth.Height += mpdfObj.SymbolHeight * XDimensionPixels + topMarginPixels;
					barHeightPixels = mpdfObj.SymbolHeight * XDimensionPixels;
					if (captionBelow != "")
						BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + CaptionTextFontHeightBelow + captionBottomSpacePixels;
					mpdfObj.MicroPDFGraphics = grfx;
				}
			// check for PDF417
			} else if (symbology == Symbologies.PDF417) {
				UserDataVerified = UserData;
				float topMargin = topMarginPixels;
				BarcodeHeightWidth.Height = 0;
				if (captionAbove != "") {
					topMargin = topMargin + CaptionTextFontHeightAbove + captionTopSpacePixels;
					BarcodeHeightWidth.Height += CaptionTextFontHeightAbove + captionTopSpacePixels;
				}
				// Binary is the default; Auto compaction maps to PDF417 text mode.
				PDF417.PDF417Modes PDF417_FormatOnCode = PDF417.PDF417Modes.Binary;
				if (compactionMode == MicroPDF417.MicroPDF417_CompactionModes.Binary)
					PDF417_FormatOnCode = PDF417.PDF417Modes.Binary;
				else if (compactionMode == MicroPDF417.MicroPDF417_CompactionModes.Auto)
					PDF417_FormatOnCode = PDF417.PDF417Modes.Text;
				else if (compactionMode == MicroPDF417.MicroPDF417_CompactionModes.Numeric)
					PDF417_FormatOnCode = PDF417.PDF417Modes.Numeric;
				try {
					pdf417Obj = new PDF417(topMargin + mYOffset, (leftMarginPixels + mXOffset), UserDataVerified, applyTilde, PDF417_FormatOnCode, XDimensionPixels, pdf_XtoYRatio, truncatePDF417, ForeColor, BackColor, false, lclPDF417_ECLevel, numberOfPDF417Columns);
				} catch (ArgumentException ex) {
					DataErrors.ErrorDescription = ex.Message;
					UserDataVerified = "";
				}
				if (pdf417Obj != null) {
					pdf417Obj.PDFGraphics = grfx;
					// On pixel units the PDF417 width is truncated to whole pixels. SymbolWidth
					// counts modules.
					if (grfx.PageUnit == GraphicsUnit.Pixel)
						BarcodeHeightWidth.Width = (int)(pdf417Obj.SymbolWidth * XDimensionPixels) + 2 * leftMarginPixels;
					else
						BarcodeHeightWidth.Width = pdf417Obj.SymbolWidth * XDimensionPixels + 2 * leftMarginPixels;
					barHeightPixels = pdf417Obj.SymbolHeight * XDimensionPixels;
					BarcodeHeightWidth.Height= BarcodeHeightWidth.Height + pdf417Obj.SymbolHeight * XDimensionPixels + topMarginPixels * 2;
					if (captionBelow != "")
						BarcodeHeightWidth.Height = BarcodeHeightWidth.Height + CaptionTextFontHeightBelow + captionBottomSpacePixels;
				}
			}
			// A composite component that fits no symbol comes back here, to the bad-data path.
			badData:
			if (Databar_Linear_DataBarWidths != "" || UserDataVerified != "") {
				// if it composite
				if (isComposite && symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417) {
					string compositeUserData = "";
					int modeVal = 0;
					// modeVal tells CompositeBarcode which host symbol family the composite sits
					// on. UPC-A, EAN-13, DataBar, Truncated and Expanded use 4; Stacked and UPC-E
					// use 2; Limited and EAN-8 use 3. Code128 gets a CC-C of (linear width in
					// modules - 52) / 17 data columns, 1 to 30 (ISO/IEC 24723), handed on negative
					// to mark the CC-C; the width counted here holds a module past the stop pattern.
					if (symbology == Symbologies.UPCa || symbology == Symbologies.Ean13 || symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarExpanded)// UPC/EAN/ Multibyte GS1Databar lineal
						modeVal = 4;
					else if (symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional)
						modeVal = 2;
					else if (symbology == Symbologies.DatabarLimited || symbology == Symbologies.Ean8)
						modeVal = 3;
					else if (symbology == Symbologies.UPCe)
						modeVal = 2;
					else if (symbology == Symbologies.Code128)
						modeVal = -Math.Min(30, Math.Max(1, ((int)Math.Round((BarcodeHeightWidth.Width - 2 * leftMarginPixels) / XDimensionPixels) - 1 - 52) / 17));
					// the composite data is truncated to 150 characters.
					string dataToCompose = compositeData;
					// Composite data is cut to 150 characters before tilde processing, so the
					// tilde escapes are expanded only on the kept part.
					if (compositeData.Length > 150)
						dataToCompose = compositeData.Substring(0, 150);
					if (applyTilde) {
						MicroPDF417 M=new MicroPDF417();
						dataToCompose = M.funcApplyTilde(dataToCompose);
					}
					MidaDex.Windows.Forms.Databar_Barcode.CompositeBarcode C = new CompositeBarcode(dataToCompose, modeVal);
					C.CCCErrorCorrectionLevel = (int)lclPDF417_ECLevel;
					compositeUserData = C.GetCompositeBarcode();
					int cccColumns = C.CCCColumns;
					PDF417.ErrorCorrectionLevels cccLevel = (PDF417.ErrorCorrectionLevels)C.CCCLevel;
					C = null;
                    // For linear barcodes
					if (symbology != Symbologies.Code128) {
						float leadingDigitWidth = 0, hLIO = 0;
						if (symbology == Symbologies.UPCe || symbology == Symbologies.UPCa || symbology == Symbologies.Ean13)
							leadingDigitWidth = MeasureStringOnPageUnits(grfx, textFont, UserDataEncoded.ToString().Substring(0, 1));
						float pdfX = 0;
						int compositeColumns = 0;
						int hostModules = 0;
						float compositeGap = 0;
						// compositeColumns is the column count passed to the composite. hostModules is the host
						// symbol width in modules: 50 for UPC-E, 66 for EAN-8 and 94 for EAN-13 or
						// UPC-A. The separator bars are placed from it. compositeGap is the vertical
						// gap added under the composite.
						if (symbology == Symbologies.UPCe) {
							compositeColumns = 2;
							compositeGap = 6 * XDimensionPixels;
							hostModules = 50;
						} else if (symbology == Symbologies.Ean8) {
							compositeColumns = 3;
							compositeGap = 6 * XDimensionPixels;
							hostModules = 66;
						} else if (symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa) {
							compositeColumns = 4;
							compositeGap = 6 * XDimensionPixels;
							hostModules = 94;
						} else if (symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional) {
							compositeColumns = 2;
							pdfX = leftMarginPixels;
							compositeGap = XDimensionPixels;
						} else if (symbology == Symbologies.DatabarLimited) {
							compositeColumns = 3;
							pdfX = (BarcodeHeightWidth.Width) - XDimensionPixels - leftMarginPixels;
							compositeGap = XDimensionPixels;
						} else if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated) { 
							if (Databar_Linear_DataBarWidths.Length > 1)
								int.Parse(Databar_Linear_DataBarWidths.Substring((Databar_Linear_DataBarWidths.Length - 1), 1));
							compositeColumns = 4;
							pdfX = BarcodeHeightWidth.Width + XDimensionPixels - leftMarginPixels;
							pdfX = pdfX - 2 * XDimensionPixels;
							compositeGap = XDimensionPixels;
						} else if(symbology == Symbologies.DatabarExpanded){
							compositeColumns = 4;
							pdfX = XDimensionPixels + leftMarginPixels; ;
							compositeGap = XDimensionPixels;
						}
						float topMargin = topMarginPixels;
						if (captionAbove != "")
							topMargin = topMargin + CaptionTextFontHeightAbove + captionTopSpacePixels;
						// composite component
						try {
							if (symbology == Symbologies.Ean13)
								compositeObj = new MicroPDF417(topMargin + mYOffset, XDimensionPixels, pdf_XtoYRatio, pdfX + mXOffset, compositeUserData, compositeColumns, ForeColor, BackColor);
							else
								compositeObj = new MicroPDF417(pdfX + mXOffset, topMargin + mYOffset, XDimensionPixels, pdf_XtoYRatio, compositeUserData, ForeColor, BackColor, compositeColumns, MicroPDF417.MicroPDF417_CompactionModes.Binary, isComposite, applyTilde);
						} catch (ArgumentException ex) {
							DataErrors.ErrorDescription = ex.Message;
							UserDataVerified = Databar_Linear_DataBarWidths = "";
							goto badData;
						}
						// to compensate is centered
						if (symbology == Symbologies.Databar || symbology == Symbologies.DatabarTruncated || symbology == Symbologies.DatabarLimited) {
							// The composite is shifted left by its own width, and the symbol is
							// widened by however much the composite exceeds the bar area. Example:
							// a composite of 20 modules at X = 2 is 40 px wide. With a 30 px bar
							// area, extraPDFWidth is 10, so the width, the left margin and the
							// composite all move by 10.
							compositeObj.LeftMarginPixels -= compositeObj.SymbolWidth * XDimensionPixels;
							extraPDFWidth = compositeObj.SymbolWidth * XDimensionPixels - (BarcodeHeightWidth.Width  - 2 * leftMarginPixels);
							BarcodeHeightWidth.Width += extraPDFWidth;
							leftMarginPixels += extraPDFWidth;
							compositeObj.LeftMarginPixels += extraPDFWidth;
						} else if (symbology == Symbologies.DatabarExpanded || symbology == Symbologies.DatabarStacked || symbology == Symbologies.DatabarStackedOmnidirectional) {
							extraPDFWidth = 0;
							float linearWidth = BarcodeHeightWidth.Width - 2 * leftMarginPixels;
							// Growth happens only when the composite is wider than both the bar
							// area and the human-readable text.
							if (compositeObj.SymbolWidth * XDimensionPixels > linearWidth && HRTextWidth < (compositeObj.SymbolWidth * XDimensionPixels)) {
								extraPDFWidth = compositeObj.SymbolWidth * XDimensionPixels - linearWidth;
								BarcodeHeightWidth.Width += extraPDFWidth;
							} else if (symbology == Symbologies.DatabarExpanded && showText && compositeObj.SymbolWidth * XDimensionPixels > linearWidth) {
								extraPDFWidth = compositeObj.SymbolWidth * XDimensionPixels - linearWidth;
								BarcodeHeightWidth.Width += extraPDFWidth;
						  }
						} else if (symbology == Symbologies.UPCa) {
							// Right-aligns the composite with the bars, leaving room for the
							// leading human-readable digit (leadingDigitWidth) and one module.
							compositeObj.LeftMarginPixels = BarcodeHeightWidth.Width - leftMarginPixels - leadingDigitWidth - XDimensionPixels - compositeObj.SymbolWidth * XDimensionPixels;
							compositeObj.LeftMarginPixels += mXOffset;
						} else if (symbology == Symbologies.UPCe) {
							compositeObj.LeftMarginPixels = BarcodeHeightWidth.Width - leftMarginPixels - leadingDigitWidth - XDimensionPixels - compositeObj.SymbolWidth * XDimensionPixels;
							// Widens UPC-E by the amount the composite exceeds its 50 modules. The
							// margin and composite move by the same amount so the bars stay under
							// it.
							extraPDFWidth = compositeObj.SymbolWidth * XDimensionPixels - hostModules *  XDimensionPixels;
							BarcodeHeightWidth.Width += extraPDFWidth;
							leftMarginPixels += extraPDFWidth;
							compositeObj.LeftMarginPixels += extraPDFWidth;
							compositeObj.LeftMarginPixels += mXOffset;
						} else if (symbology == Symbologies.Ean13) {
							compositeObj.LeftMarginPixels = BarcodeHeightWidth.Width - leftMarginPixels - (XDimensionPixels * 3) - compositeObj.SymbolWidth * XDimensionPixels;
							compositeObj.LeftMarginPixels += mXOffset;
						} else if (symbology == Symbologies.Ean8) {
							// starts right after upper symbology end up
							compositeObj.LeftMarginPixels = BarcodeHeightWidth.Width - leftMarginPixels + XDimensionPixels - compositeObj.SymbolWidth * XDimensionPixels;
							compositeObj.LeftMarginPixels += mXOffset;
							// after aligning the width of symbol relocated
							float compositeExcess = compositeObj.SymbolWidth * XDimensionPixels - hostModules * XDimensionPixels;
							BarcodeHeightWidth.Width += compositeExcess;
							leftMarginPixels += compositeExcess;
							compositeObj.LeftMarginPixels += compositeExcess;
							UPC_HR_TextPosition.SecondCharacterStart += compositeExcess;
							UPC_HR_TextPosition.ThirdCharacterStart += compositeExcess;
							UPC_HR_TextPosition.SupplementStart += compositeExcess;
							UPC_HR_TextPosition.SecondCharacterEnd += compositeExcess;
							UPC_HR_TextPosition.ThirdCharacterEnd += compositeExcess;
						}
						// With a supplement, the composite moves left by the separation plus the
						// supplement width: 20 modules for two digits, 47 for five.
						if (blnUPCEANSupplement2)
							compositeObj.LeftMarginPixels -= (this.supSeparationPixels + 20 * XDimensionPixels);
						else if (blnUPCEANSupplement5)
							compositeObj.LeftMarginPixels -= (this.supSeparationPixels + 47 * XDimensionPixels);
						// Total height gains the composite height plus the compositeGap gap.
						BarcodeHeightWidth.Height += (compositeObj.SymbolHeight * XDimensionPixels + compositeGap);
						// For bitmap images
						if (IsBitmapImageObject) {
							// The Graphics passed in is replaced by one on a new bitmap of the
							// final size (the caller disposes its own). All drawing after this
							// point goes to the bitmap.
							bmpPicture = new Bitmap((int)BarcodeHeightWidth.Width, (int)BarcodeHeightWidth.Height);
							bmpPicture.SetResolution(dpi, dpi);
							grfx.ResetTransform();
							grfx = null;
							grfx = Graphics.FromImage(bmpPicture);
							grfx.PageUnit = GraphicsUnit.Pixel;
							grfx.PageScale = 1;
							grfx.Clear(BackColor);
						}
						// The metafile background is filled in rotated coordinates. For 90 and 270
						// degrees, width and height trade places and the offsets are swapped.
						if (IsMetafileImageObject && BackColor != Color.Transparent) {
							if(enuRotationAngle== RotationAngles.Zero_Degrees)
								grfx.FillRectangle((new SolidBrush(BackColor)), mXOffset, mYOffset, BarcodeHeightWidth.Width, BarcodeHeightWidth.Height);
							else if (enuRotationAngle ==RotationAngles.One_Hundred_Eighty_Degrees)
								grfx.FillRectangle((new SolidBrush(BackColor)), -mXOffset, -mYOffset, BarcodeHeightWidth.Width, BarcodeHeightWidth.Height);
							else if (enuRotationAngle ==RotationAngles.Ninety_Degrees)
								grfx.FillRectangle((new SolidBrush(BackColor)), -mYOffset, mXOffset, BarcodeHeightWidth.Height, BarcodeHeightWidth.Width);
							else if (enuRotationAngle==RotationAngles.Two_Hundred_Seventy_Degrees)
								grfx.FillRectangle((new SolidBrush(BackColor)), mYOffset, -mXOffset, BarcodeHeightWidth.Height, BarcodeHeightWidth.Width);
						}
						compositeObj.MicroPDFGraphics = grfx;
						// Rotate the image
						if (IsBitmapImageObject == false) 
							RotateTheImage(grfx);
						//Draw HR caption
						if (captionAbove != "")
							DrawTopCaption(grfx);
						// draw the human readable text
						if (showText && showTextLocation == HRTextPositions.Top) {
							if (symbology == Symbologies.DatabarExpanded) {
								// The held Expanded text height is used once, then zeroed so a
								// later paint does not add it again.
								compositeObj.TopMarginPixels += holdHRFontHeight + HRTextFontHeight + hrMarginPixels;
								holdHRFontHeight = 0;
							} else
								compositeObj.TopMarginPixels += hrMarginPixels + HRTextFontHeight;
						}
						compositeObj.PaintMicroPDF417();
						compositeHeightPixels = compositeObj.SymbolHeight * XDimensionPixels;
						// separator pattern between the composite component and the UPC/EAN symbol
						if (symbology == Symbologies.UPCe || symbology == Symbologies.Ean8 || symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa) {
							// The separator is three rows, each 2X tall. The outer rows put a
							// module at sepX and at sepX + hostModules*X. The middle row sits one
							// module outside each of those. Example: X = 2, hostModules = 94: bars at
							// sepX and sepX+188, then at sepX-2 and sepX+190.
							float sepY = topMarginPixels + compositeHeightPixels;
							float sepX = 0;
							if (captionAbove != "")
								sepY = sepY + CaptionTextFontHeightAbove + captionTopSpacePixels;
							if (showTextLocation == HRTextPositions.Top && showText)
								sepY = sepY + HRTextFontHeight + hrMarginPixels;
							if (symbology == Symbologies.UPCa || symbology == Symbologies.Ean8) {
								sepX = leftMarginPixels + leadingDigitWidth;
							} else if (symbology == Symbologies.Ean13) {
								if (showText)
									sepX = leftMarginPixels + leadingDigitWidth + XDimensionPixels;
								else
									sepX = leftMarginPixels + XDimensionPixels;
							} else {
								sepX = leftMarginPixels + leadingDigitWidth + XDimensionPixels;
							}
							sepX += mXOffset;
							sepY += mYOffset;
							SolidBrush sepBrush = new SolidBrush(ForeColor);
							grfx.FillRectangle(sepBrush, sepX, sepY, XDimensionPixels, 2 * XDimensionPixels);
							grfx.FillRectangle(sepBrush, sepX + hostModules * XDimensionPixels, sepY, XDimensionPixels, 2 * XDimensionPixels);
							sepY += 2 * XDimensionPixels;
							grfx.FillRectangle(sepBrush, sepX - XDimensionPixels, sepY, XDimensionPixels, 2 * XDimensionPixels);
							grfx.FillRectangle(sepBrush, sepX + (hostModules + 1) * XDimensionPixels, sepY, XDimensionPixels, 2 * XDimensionPixels);
							sepY += 2 * XDimensionPixels;
							grfx.FillRectangle(sepBrush, sepX, sepY, XDimensionPixels, 2 * XDimensionPixels);
							grfx.FillRectangle(sepBrush, sepX + hostModules * XDimensionPixels, sepY, XDimensionPixels, 2 * XDimensionPixels);
							sepBrush.Dispose();
							sepBrush = null;
						}
						// compositeGap is added only after the composite is painted, so it does not
						// move the separator but does move whatever is drawn below.
						compositeHeightPixels += compositeGap;
						// For Code128, the composite component is a PDF417 symbol
					} else {
						float pdfX = 0;
						// The Code128 composite is a PDF417 symbol placed 7 modules left of the
						// bar margin (ISO/IEC 24723).
						if (symbology == Symbologies.Code128)
							pdfX = leftMarginPixels - 7 * XDimensionPixels;
				// For PDF417
						try {
							pdf417Obj = new PDF417(topMarginPixels + mYOffset, (pdfX + mXOffset), compositeUserData, applyTilde, PDF417.PDF417Modes.Binary, XDimensionPixels, pdf_XtoYRatio, false, ForeColor, BackColor, true, cccLevel, cccColumns);
						} catch (ArgumentException ex) {
							DataErrors.ErrorDescription = ex.Message;
							UserDataVerified = Databar_Linear_DataBarWidths = "";
							goto badData;
						}
						compositeHeightPixels = (pdf417Obj.SymbolHeight * XDimensionPixels);
						BarcodeHeightWidth.Height += compositeHeightPixels + XDimensionPixels;
						float linearWidth = BarcodeHeightWidth.Width - (2 * leftMarginPixels);
						float pdfLeftOffset = 7 * XDimensionPixels;
						if (linearWidth + pdfLeftOffset < pdf417Obj.SymbolWidth * XDimensionPixels) {
							float widthToAdd = 0;
							widthToAdd = pdf417Obj.SymbolWidth * XDimensionPixels - linearWidth;
							BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + widthToAdd;
							leftMarginPixels += pdfLeftOffset;
							pdf417Obj.LeftMarginPixels = pdf417Obj.LeftMarginPixels + pdfLeftOffset;
						} else {
							// Both branches shift the margin and the symbol by 7 modules to
							// balance that left offset.
							BarcodeHeightWidth.Width = BarcodeHeightWidth.Width + pdfLeftOffset;
							leftMarginPixels += pdfLeftOffset;
							pdf417Obj.LeftMarginPixels = pdf417Obj.LeftMarginPixels + pdfLeftOffset;
						}
						// For bitmap images
						if (IsBitmapImageObject) {
							// The previous bitmap is released before a new one of the grown size
							// replaces it.
							if (bmpPicture != null) {
								bmpPicture.Dispose();
								bmpPicture = null;
							}
							bmpPicture = new Bitmap((int)BarcodeHeightWidth.Width, (int)BarcodeHeightWidth.Height);
							bmpPicture.SetResolution(dpi, dpi);
							grfx.ResetTransform();
							grfx = null;
							grfx = Graphics.FromImage(bmpPicture);
							grfx.PageUnit = GraphicsUnit.Pixel;
							grfx.PageScale = 1;
							grfx.Clear(BackColor);
						}
						pdf417Obj.PDFGraphics = grfx;
						if (IsMetafileImageObject && BackColor != Color.Transparent) {
							if (enuRotationAngle == RotationAngles.Zero_Degrees)
								grfx.FillRectangle((new SolidBrush(BackColor)), mXOffset, mYOffset, BarcodeHeightWidth.Width, BarcodeHeightWidth.Height);
							else if (enuRotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
								grfx.FillRectangle((new SolidBrush(BackColor)), -mXOffset, -mYOffset, BarcodeHeightWidth.Width, BarcodeHeightWidth.Height);
							else if (enuRotationAngle == RotationAngles.Ninety_Degrees)
								grfx.FillRectangle((new SolidBrush(BackColor)), -mYOffset, mXOffset, BarcodeHeightWidth.Height, BarcodeHeightWidth.Width);
							else if (enuRotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
								grfx.FillRectangle((new SolidBrush(BackColor)), mYOffset, -mXOffset, BarcodeHeightWidth.Height, BarcodeHeightWidth.Width);
						}
						// Rotate the image
						if (IsBitmapImageObject == false)
							RotateTheImage(grfx);
						//Draw HR caption
						if (captionAbove != "") {
							DrawTopCaption(grfx);
							// The caption pushes the PDF417 down, because its top margin was set
							// before the caption height was known.
							pdf417Obj.TopMarginPixels += CaptionTextFontHeightAbove + captionTopSpacePixels;
						} else
							captionTopSpacePixels = mYOffset;
						// draw the human readable text
						if (showText && showTextLocation == HRTextPositions.Top)
							pdf417Obj.TopMarginPixels += hrMarginPixels + HRTextFontHeight;
						pdf417Obj.DrawPDF417Barcode();
					}
				}
			else { //regular barcode
				// we'll check if composite symbologies are not composite but it is lineal barcode
					if (IsMetafileImageObject && BackColor != Color.Transparent) {
						if (enuRotationAngle == RotationAngles.Zero_Degrees)
							grfx.FillRectangle((new SolidBrush(BackColor)), mXOffset, mYOffset, BarcodeHeightWidth.Width, BarcodeHeightWidth.Height);
						else if (enuRotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
							grfx.FillRectangle((new SolidBrush(BackColor)), -mXOffset, -mYOffset, BarcodeHeightWidth.Width, BarcodeHeightWidth.Height);
						else if (enuRotationAngle == RotationAngles.Ninety_Degrees)
							grfx.FillRectangle((new SolidBrush(BackColor)), -mYOffset, mXOffset, BarcodeHeightWidth.Height, BarcodeHeightWidth.Width);
						else if (enuRotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
							grfx.FillRectangle((new SolidBrush(BackColor)), mYOffset, -mXOffset, BarcodeHeightWidth.Height, BarcodeHeightWidth.Width);
					}
					// For bitmap images
					if (IsBitmapImageObject) {
						bmpPicture = new Bitmap((int)BarcodeHeightWidth.Width, (int)BarcodeHeightWidth.Height);
						bmpPicture.SetResolution(dpi, dpi);
						grfx.ResetTransform();
						grfx = null;
						grfx = Graphics.FromImage(bmpPicture);
						grfx.PageUnit = GraphicsUnit.Pixel;
						grfx.PageScale = 1;
						grfx.Clear(BackColor);
						// The 2D objects hold the old Graphics, which was just disposed, so they
						// must be pointed at the bitmap's one.
						if (symbology == Symbologies.MicroPDF417)
							mpdfObj.MicroPDFGraphics = grfx;
						else if (symbology == Symbologies.PDF417)
							pdf417Obj.PDFGraphics = grfx;
					}
					// Rotate the image
					if (IsBitmapImageObject == false)
						RotateTheImage(grfx);
					//Draw HR caption
					if (captionAbove != "")
						DrawTopCaption(grfx);
					compositeHeightPixels = 0;
			}
			// draw HR text
			if (showText && showTextLocation == HRTextPositions.Top && symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417) {
				// Text at the top is drawn before the bars. PDF417 and MicroPDF417 draw no
				// human-readable text.
				DrawHRText(grfx, HRText.ToString());
			}
			// it is DataBar
			if(symbology==Symbologies.Databar || symbology==Symbologies.DatabarTruncated || symbology==Symbologies.DatabarLimited || symbology == Symbologies.DatabarExpanded) {
				DrawDatabarBarcode(grfx, Databar_Linear_DataBarWidths);
				// it is DataBar Stacked
			}else if(symbology==Symbologies.DatabarStacked) {
				DrawDatabarStackedBarcode(grfx, Databar_Linear_DataBarWidths);
			//// it is DataBar Stacked Omni
			}else if(symbology==Symbologies.DatabarStackedOmnidirectional) {
				DrawDatabarStackedOmni(grfx, Databar_Linear_DataBarWidths);
			// this is MicroPDF417
			}else if(symbology==Symbologies.MicroPDF417) {
				mpdfObj.PaintMicroPDF417();
			// this is PDF417
			}else if (symbology == Symbologies.PDF417) {
				pdf417Obj.DrawPDF417Barcode();
			// other linear barcode
			}else {
				PaintLinearBarcode(grfx, UserDataEncoded);
			}
			//// draw caption below
			if (showText && showTextLocation == HRTextPositions.Bottom && symbology != Symbologies.MicroPDF417 && symbology != Symbologies.PDF417) {
				DrawHRText(grfx, HRText.ToString());
			}
			if (captionBelow != "")
				DrawBottomCaption(grfx);
			//// draw demo
			PaintDemo(grfx, dpi);
			// if this is autosize control
			if (DoAutoSize) {
				SizeControlArea(grfx);
			}
			if (IsBitmapImageObject) {
				grfx.Dispose();
				grfx = callerGraphics;
				// Rotation is applied last, after all drawing, so bitmap contents are laid out
				// unrotated.
				if (enuRotationAngle == RotationAngles.Ninety_Degrees) {
					bmpPicture.RotateFlip(RotateFlipType.Rotate90FlipNone);
				} else if (enuRotationAngle == RotationAngles.One_Hundred_Eighty_Degrees) {
					bmpPicture.RotateFlip(RotateFlipType.Rotate180FlipNone);
				} else if (enuRotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees) {
					bmpPicture.RotateFlip(RotateFlipType.Rotate270FlipNone);
				}
			}
			} else {
				// draw error
				if (IsBitmapImageObject) {
					// The image to save holds the error text, never an earlier symbol.
					SizeF errorSize = grfx.MeasureString(DataErrors.ErrorDescription, textFont);
					if (bmpPicture != null)
						bmpPicture.Dispose();
					bmpPicture = new Bitmap((int)errorSize.Width + 1, (int)errorSize.Height + 1);
					bmpPicture.SetResolution(dpi, dpi);
					grfx = Graphics.FromImage(bmpPicture);
					grfx.PageUnit = GraphicsUnit.Pixel;
					grfx.Clear(BackColor);
				}
				DrawErrorText(grfx, DataErrors.ErrorDescription);
				if (grfx != callerGraphics)
					grfx.Dispose();
			}
			// clear
			textFont = null;
			HRText = null;
			mpdfObj = null;
			pdf417Obj = null;
			compositeObj = null;
			UserDataEncoded = null;
		}
		/// <summary>
		/// Paints any linear symbology from its intermediate value
		///  </summary>
		///  <param name="grfx">Graphics to draw on</param>
		///  <param name="UserDataEncoded">Encoded data to draw</param>
		private void PaintLinearBarcode(System.Drawing.Graphics grfx, StringBuilder UserDataEncoded) {
			// Bars start at the left margin plus the offset. Symbologies not listed here draw
			// nothing.
			XCoordForBar = leftMarginPixels + mXOffset;
			if(symbology==Symbologies.UPCa) {
				PaintUPCANew(grfx, UserDataEncoded);
			} else if(symbology==Symbologies.UPCe) {
				PaintUPCENew(grfx, UserDataEncoded);
			} else if(symbology==Symbologies.Ean8) {
				PaintEAN8New(grfx, UserDataEncoded);
			} else if(symbology==Symbologies.Ean13) {
				PaintEAN13New(grfx, UserDataEncoded);
			} else if(symbology==Symbologies.Code128) {
				PaintCode128New(grfx, UserDataEncoded);
			}
		}

		/// <summary>
		///  Encodes any symbology into an intermediated value
		///  </summary>
		///  <param name="UserDataEncoded">Receives the encoded data</param>
		private void EncodeDataForLinearBarcoding(StringBuilder UserDataEncoded)
		{
			StringBuilder LeadingChars = new StringBuilder();
			StringBuilder TrailingChars = new StringBuilder();
			StringBuilder HRText = new StringBuilder();
			this.HRText = new StringBuilder();
			// EncodeCode128 and EncodeUPCE rework UserData as they go; the user's data is put
			// back after encoding, so each paint starts from it.
			string dataAsSet = UserData;
			switch (symbology) {
				case Symbologies.Code128:
					char tempChar = ' ';
					// The leading character depends on the character set. Auto shares set B's
					// value, and 206 always trails.
					if (propCode128CharSet == Code128CharacterSets.A)
						tempChar = Convert.ToChar(203);
					else if (propCode128CharSet == Code128CharacterSets.B || propCode128CharSet == Code128CharacterSets.Auto)
						tempChar = Convert.ToChar(204);
					else if (propCode128CharSet == Code128CharacterSets.C)
						tempChar = Convert.ToChar(205);
					LeadingChars = new StringBuilder(tempChar.ToString());
					tempChar = Convert.ToChar(206);
					TrailingChars = new StringBuilder(tempChar.ToString());
					EncodeCode128(HRText, LeadingChars, UserDataEncoded);
					break;
				case Symbologies.Ean13:
					//We must encode this first to get the HR text
					EncodeEAN13(HRText, UserDataEncoded);
					break;
				case Symbologies.Ean8:
					EncodeEAN8(HRText, UserDataEncoded);
					break;
				case Symbologies.UPCe:
					EncodeUPCE(HRText, UserDataEncoded);
					break;
				case Symbologies.UPCa:
					EncodeUPCA(HRText, UserDataEncoded);
					break;
			}
			UserData = dataAsSet;
			//code to insert all the codes
			UserDataEncoded.Insert(0, LeadingChars.ToString());
			//Adding all the trailing characters such as check digit and stop bar
			UserDataEncoded.Append(HRText.ToString());
			UserDataEncoded.Append(TrailingChars.ToString());

			//set the variable with the HR text
			if (symbology == Symbologies.Ean13 || symbology == Symbologies.Ean8 || symbology == Symbologies.UPCa || symbology == Symbologies.UPCe) {
				// Only UPC/EAN expose human-readable text. For Code128 this.HRText stays empty.
				this.HRText.Append(HRText.ToString());
			}
		}

		/// <summary>
		/// May be used for optimizing searches to a two-dimensional array
		/// </summary>
		/// <param name="table">A table containing the data</param>
		/// <param name="CharacterToFind">The character to find</param>
		/// <returns></returns>
		protected internal virtual int findChar(string[][] table, string CharacterToFind)
		{
			// Matches against the first column only. The scan does not stop at a hit, so it
			// returns the last matching row, or -1 if there is none. CompareTo uses
			// culture-sensitive comparison.
			int indexFound = -1;
			for (int x = 0; x < table.Length; x++) {
				if (CharacterToFind.CompareTo(table[x][0]) == 0) {
					indexFound = x;
				}
			}
			return indexFound;
		}

		/// <summary>
		/// May be used for optimizing searches to a one-dimensional array
		/// </summary>
		/// <param name="table">A table containing the data</param>
		/// <param name="CharacterToFind">The character to find</param>
		/// <returns></returns>
		protected internal virtual int findChar(string[] table, string CharacterToFind)
		{
			// Returns the last matching index, or -1 if there is none. The comparison is
			// culture-sensitive.
			int indexFound = -1;
			for (int x = 0; x < table.Length; x++) {
				if (CharacterToFind.CompareTo(table[x]) == 0) {
					indexFound = x;
				}
			}
			return indexFound;
		}

	}
}
