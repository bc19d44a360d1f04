using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using MidaDex.Windows.Forms.PDF417Barcode.PropertyPage;
using Microsoft.Win32;

namespace MidaDex.Windows.Forms.PDF417Barcode
{
	/// <summary>
	/// Details on the MidaDex.com PDF417Barcode for Windows Forms.
	/// </summary>
	/// <remarks>Begin Custom Tips<br />
	/// ++ MidaDex.com's PDF417Barcode is the real PDF417 format.
	/// It is a quick way to encode large amounts of data in a small space.
	/// PDF in PDF417 means "portable data file".
	/// It is the most efficient way to encode information on a ID Card or document
	/// because it can store upto 1800 bytes of information in a small area.<br />
	/// ++ The bar code data can take on several different compaction modes:
	/// <br />* Auto
	/// <br />* Numeric
	/// <br />* Text
	/// <br />* Binary
	/// <br />* Byte 
	/// <br /> MacroPDF is done by simply checking the MacroPDF checkbox.
	/// <br /></remarks>
	[ToolboxBitmap(typeof(PDF417Barcode))]
	[ToolboxItem(true)]
	public class PDF417Barcode : CalculateSizePaint

	{
		#region "Private Members"

		private MidaDex.Windows.Forms.AztecBarcode.AppendDemo messageFormatter = new MidaDex.Windows.Forms.AztecBarcode.AppendDemo();

		private Metafile picture;
		private Metafile independant_picture;

		private bool picture_created = false;
		private bool independant_picture_created = false;
		private bool bitmap_picture_created = false;

		/// <summary>
		/// A value of -1 means nothing is stored yet; GetResolutionDpi fills it in on demand.
		/// </summary>
		private float resolutionDpi = -1f;
		internal bool ResolutionChanged = false;

		internal MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.Resolutions ResolutionMode = Resolutions.Printer;

		//used to measure against the print device and to build the metafile at its resolution
		internal Graphics MeasurementGraphics = null;

		/// <summary>
		/// RefreshPrinterDPI compares the default printer's DPI against this starting value, and
		/// also uses it as the fallback when reading fails.
		/// </summary>
		internal float PrinterDpi = 600f;
		internal string PrinterName = "";
		
		internal Bitmap BitmapCache = null;
		internal bool IsInvisibleInstance = false;
		/// <summary>
		/// At 96 DPI this is 96 / 2.54 = 37.80 pixels per cm, until the real screen DPI is known.
		/// </summary>
		internal float PixelsPerCm = 96f / 2.54f;

		internal bool FitToBarcodeEnabled = true;
		internal bool DoPaintEnabled = true;
		internal bool IsPaintingOnGraphics = false;
		
		bool isDemo = true;

		#endregion


		#region "Barcode Property Flag Functions"
		/// <summary>
		/// This is true only when all three cached images have been built since the last
		/// invalidation.
		/// </summary>
		internal bool AreCachesValid()
		{
			return (picture_created == true && independant_picture_created == true && bitmap_picture_created == true);
		}
		/// <summary>
		/// Passing false marks all three caches stale and repaints a visible control that is not an
		/// invisible instance. Passing true only marks them as built; it builds nothing.
		/// </summary>
		internal void SetCachesValid(bool state)
		{
			picture_created = state;
			independant_picture_created = state;
			bitmap_picture_created = state;
			if (state == false && this.Visible && IsInvisibleInstance == false)
			{
				this.Refresh();
			}
		}
		#endregion
		#region "Pixel Per CM Functions"
		/// <summary>
		/// A stored value of -1 means nothing has been set yet, so it is filled in lazily for the
		/// current mode. Custom starts at 96, Screen takes the display DPI, and Printer is read
		/// through RefreshPrinterDPI.
		/// </summary>
		internal float GetResolutionDpi()
		{
			if (resolutionDpi == -1)
			{
				if (ResolutionMode == Resolutions.Printer)
				{
					RefreshPrinterDPI();
				}
				else if (ResolutionMode == Resolutions.Screen)
				{
					Graphics grfx = this.CreateGraphics();
					float scrDPI = grfx.DpiX;
					grfx.Dispose();
					// This keeps the per-cm figure in step with the DPI: 96 DPI gives 96 / 2.54 =
					// 37.80.
					PixelsPerCm = scrDPI / 2.54f;

					resolutionDpi = scrDPI;

				}
				else if (ResolutionMode == Resolutions.Custom)
				{
					resolutionDpi = 96;
				}
			}

			return resolutionDpi;
		}

		internal void SetResolutionDpi(float resolution)
		{
			resolutionDpi = resolution;
		}
		#endregion
		#region "Refresh Image with FitControlToBarcode, Etc"
		/// <summary>
		/// At 90 and 270 degrees width and height swap, so a 200 x 80 symbol gives an 80 x 200
		/// client area. The int casts drop any fractions.
		/// </summary>
		internal void UpdateClientSize(Graphics grfx)
		{
			Size s = new Size(0, 0);
			if (_rotationAngle == RotationAngles.Zero_Degrees || _rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
			{
				s.Width = (int)m_SymbolSize.GetWidth();
				s.Height = (int)m_SymbolSize.GetHeight();
			}
			else
			{
				s.Width = (int)m_SymbolSize.GetHeight();
				s.Height = (int)m_SymbolSize.GetWidth();
			}

			this.ClientSize = s;
		}
		#endregion
		#region "Paint Functions to Bitmap and EMF in Pixels"
		/// <summary>
		/// The metafile is drawn at a fixed 96 DPI whatever the Resolution setting, so its size
		/// depends only on the barcode dimensions chosen. The screen is the reference device.
		/// </summary>
		internal void BuildIndependentEmf()
		{
			Graphics grfx = null;

			try
			{
				grfx = this.CreateGraphics();
			}
			catch (System.Exception ex)
			{
				grfx = this.CreateGraphics();

			}

			grfx.PageUnit = GraphicsUnit.Inch;
			grfx.PageScale = 1.0f;

			IntPtr hDC = grfx.GetHdc();
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			// The metafile records into the memory stream and takes its reference resolution from
			// this device context. The handle is released before the Graphics is disposed.
			Metafile emf = new Metafile(ms, hDC);
			grfx.ReleaseHdc(hDC);
			grfx.Dispose();

			grfx = Graphics.FromImage(emf);
			grfx.PageUnit = GraphicsUnit.Pixel;
			grfx.PageScale = 1f;

			// With a transparent back colour the metafile background is left unpainted.
			if (_BackColor != Color.Transparent)
			{
				grfx.Clear(_BackColor);
			}


			System.Drawing.Drawing2D.Matrix	prevMatrix = grfx.Transform;

			this.PaintOnGraphics(grfx, 96f, false, true);
			grfx.Transform = prevMatrix;

			grfx.Dispose();
			independant_picture = emf;
			ms = null;
			emf = null;
		}

		/// <summary>
		/// Paints the barcode to the graphics handle in pixels with a hDC that returns the same resolution as the display.
		/// </summary>
		internal void BuildPicture()
		{
			Graphics grfx = null;
			System.IO.MemoryStream ms = null;
			Metafile emf = null;

			IntPtr hDC;

			// In Printer mode the printer's measurement Graphics is the reference device, so the
			// metafile carries the printer's resolution. If no such Graphics exists or its handle
			// cannot be taken, this returns early and picture keeps its previous value.
			if (ResolutionMode == Resolutions.Printer)
			{
				try
				{
					if (MeasurementGraphics == null)
					{
						RefreshPrinterDPI();
					}
					hDC = MeasurementGraphics.GetHdc();
					ms = new System.IO.MemoryStream();
					emf = new Metafile(ms, hDC);
					MeasurementGraphics.ReleaseHdc(hDC);
				}
				catch
				{
					return;
				}

			}
			else
			{
				grfx = this.CreateGraphics();
				grfx.PageUnit = GraphicsUnit.Pixel;
				grfx.PageScale = 1.0f;

				hDC = grfx.GetHdc();
				ms = new System.IO.MemoryStream();
				emf = new Metafile(ms, hDC);
				grfx.ReleaseHdc(hDC);
				grfx.Dispose();
			}

			grfx = Graphics.FromImage(emf);
			grfx.PageUnit = GraphicsUnit.Pixel;
			grfx.PageScale = 1f;

			if (_BackColor != Color.Transparent)
			{
				grfx.Clear(_BackColor);
			}

			// Unlike the independent metafile, this one is drawn at the stored resolution of the
			// current mode.
			PaintOnGraphics(grfx, this.GetResolutionDpi(), false, true);
			grfx.Dispose();
			grfx = null;
			// Callers receive the clone; the recorded original is disposed straight away.
			picture = (Metafile)emf.Clone();

			emf.Dispose();
			ms = null;
			emf = null;
			System.GC.Collect();

		}
		#endregion
		#region "Paint Methods"
		/// <summary>
		/// Method for refreshing the image without raising the TextChanged Event.
		/// </summary>
		public void RefreshImage()
		{
			Graphics grfx = this.CreateGraphics();
			grfx.PageUnit = GraphicsUnit.Pixel;
			grfx.PageScale = 1f;
			PaintOnGraphics(grfx, grfx.DpiX, FitToBarcodeEnabled, true);
		}

		/// <summary>
		/// This routine paints the vector image to 'Graphics' the user selected.  The user must supply the X and Y
		/// location on that Graphics object.
		/// </summary>
		/// <param name="grfx">[System.Drawing.Graphics] Graphics object the user uses to paint on a form, control, or picturebox</param>
		/// <param name="xOffset">[float] Horizontal offset at which the barcode image starts.</param>
		/// <param name="yOffset">[float] Vertical offset at which the barcode image starts.</param>
		public void PaintOnGraphics(Graphics grfx, float xOffset, float yOffset)
		{
			// Offsets are stored in rotated form so the barcode still lands at (xOffset, yOffset)
			// once the private paint rotates the drawing. At 90 degrees (10, 20) becomes left 20,
			// top -10; at 180 both signs flip.
			if (_rotationAngle == RotationAngles.Zero_Degrees)
			{
				m_LeftOffset = xOffset;
				m_TopOffset = yOffset;
			}
			else if (_rotationAngle == RotationAngles.Ninety_Degrees)
			{
				m_LeftOffset = yOffset;
				m_TopOffset = -xOffset;
			}
			else if (_rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
			{
				m_LeftOffset = -xOffset;
				m_TopOffset = -yOffset;
			}
			else if (_rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
			{
				m_LeftOffset = -yOffset;
				m_TopOffset = xOffset;
			}
			IsPaintingOnGraphics = true;

			GraphicsUnit saveUnit = grfx.PageUnit;
			grfx.PageUnit = GraphicsUnit.Pixel;

			// The stored resolution, page unit and offsets change only for this call and are
			// restored afterwards, so later control paints and exports are unaffected.
			float saveResolution = this.GetResolutionDpi();
			this.SetResolutionDpi(grfx.DpiX / 2.54f);

			PaintOnGraphics(grfx, grfx.DpiX, false, true);
			// This clears the rotation left by the paint, and also any transform the caller had
			// set before the call.
			grfx.ResetTransform();
			this.SetResolutionDpi(saveResolution);
			IsPaintingOnGraphics = false;
			grfx.PageUnit = saveUnit;
			// Offsets return to zero so the control's own paints start at its origin.
			m_LeftOffset = 0;
			m_TopOffset = 0;
		}

		/// <summary>
		/// The underlining method that paints the Vector image to the graphics handle of this object in pixels.
		/// used by OnPaint & RefreshImage
		/// </summary>
		/// <param name="grfx">The graphics handle of this object.</param>
		/// <param name="paintDPI">Value represents the dots (pixels) per inch that an image should
		/// be drawn on the graphics handle provided.</param>
		/// <param name="_fitControlToBarcode">Not used while painting.</param>
		/// <param name="FillBackColor">If true, the area of the barcode is filled with the background color.</param>
		private void PaintOnGraphics(Graphics grfx, float paintDPI, bool _fitControlToBarcode, bool FillBackColor)
		{
			// The whole surface is cleared only when the control paints itself. The public
			// overload sets IsPaintingOnGraphics so that the rest of a caller's surface is kept.
			if (_BackColor != Color.Transparent && !IsPaintingOnGraphics)
			{
				grfx.Clear(_BackColor);
			}
			//1. set the units used to build the bars
			if (paintDPI != 0f)
			{
				float pixelsPerCM = paintDPI / 2.54f;
				SetBarcodeUnits(pixelsPerCM);
			}
			else
			{
				SetBarcodeUnits();
			}

			//build the columns needed to create the barcode
			EncodePDF417();

			//measure the captions
			GetCaptionSizes(grfx);

			//2. set image size correctly and fit to control
			BarcodeSizeProcedure(grfx, paintDPI);

			//create the overall barcode size surface
			if (FillBackColor == true && _BackColor != Color.Transparent)
			{
				// The fill happens before the drawing is rotated, so it uses unrotated
				// coordinates. Mapping the stored offsets back always puts it at the caller's (x,
				// y): at 90 degrees (10, 20) is stored as left 20, top -10 and filled at (10, 20),
				// with width and height swapped.
				if (_rotationAngle == RotationAngles.Zero_Degrees)
				{
					grfx.FillRectangle(new SolidBrush(_BackColor), m_LeftOffset, m_TopOffset, m_SymbolSize.GetWidth(), m_SymbolSize.GetHeight());
				}
				else if (_rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
				{
					grfx.FillRectangle(new SolidBrush(_BackColor), -m_LeftOffset, -m_TopOffset, m_SymbolSize.GetWidth(), m_SymbolSize.GetHeight());
				}
				else if (_rotationAngle == RotationAngles.Ninety_Degrees)
				{
					grfx.FillRectangle(new SolidBrush(_BackColor), -m_TopOffset, m_LeftOffset, m_SymbolSize.GetHeight(), m_SymbolSize.GetWidth());
				}
				else if (_rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
				{
					grfx.FillRectangle(new SolidBrush(_BackColor), m_TopOffset, -m_LeftOffset, m_SymbolSize.GetHeight(), m_SymbolSize.GetWidth());
				}
			}

			//Rotate the image
			RotateTheImage(grfx);

			// The bars start at the caller's offset plus the shift left in the rotation offsets.
			m_PDFLeftOffset = m_LeftOffset + m_LeftOffsetRotation;
			m_PDFTopOffset = m_TopOffset + m_TopOffsetRotation;

			if (_captionAbove != "")
			{
				//generates captiontextimage
				CreateTopCaptionImage(grfx);
				// A top caption pushes the bars down by its height plus the configured gap. The
				// bottom caption adds nothing here.
				m_PDFTopOffset += m_TopCaptionHeight + m_TopCaptionSpace;
			}

			//paints the current bitmap to the barcode image
			PaintPDF417(grfx);

			if (_captionBelow != "")
			{
				//generates captiontextimage
				CreateBottomCaptionImage(grfx);
			}
			// The overlay is drawn last, so it sits over the bars and captions.
			PaintOverlay(grfx, paintDPI);
		}

		/// <summary>
		/// Creates the control generated barcode image at the current resoltuion
		/// </summary>
		private void RefreshImageBMP()
		{
			// The bitmap is rendered at the stored resolution truncated to a whole number, so
			// 600.7 becomes 600.
			this.BitmapCache = NewBitmap(this.BitmapCache, (int)GetResolutionDpi());
			
		}
		#endregion
		#region "Save Functions"
		public bool SaveMetafile(string FileNameAndPath)
		{
			try
			{
				// Clearing the field forces a rebuild with the current settings. Any failure,
				// including a build that produced nothing, returns false.
				this.picture = null;
				BuildPicture();
				this.picture.Save(FileNameAndPath);
				return true;
			}
			catch (System.Exception ex)
			{
				return false;
			}
		}
		public bool SaveIndependentEMF(string FileNameAndPath)
		{
			try
			{
				// Clearing the field forces a fresh 96 DPI build; any failure returns false.
				this.independant_picture = null;
				BuildIndependentEmf();
				this.independant_picture.Save(FileNameAndPath);
				return true;
			}
			catch (System.Exception ex)
			{
				return false;
			}
		}
		public bool SaveImageAs(string FileNameAndPath, System.Drawing.Imaging.ImageFormat imageFmt)
		{
			RefreshImageBMP();
			try
			{
				// The pixel at (1, 1) is taken as the background colour, and every pixel of that
				// colour becomes transparent.
				if (_BackColor == Color.Transparent)
				{
					Color tc = this.BitmapCache.GetPixel(1,1);
					this.BitmapCache.MakeTransparent(tc);
				}
				if (imageFmt == System.Drawing.Imaging.ImageFormat.Jpeg)
				{
					System.Drawing.Imaging.ImageCodecInfo[] imageCodecs;
					imageCodecs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

					// JPEG output uses the top quality level of 100.
					long jpegQuality = 100;

					System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters();
					System.Drawing.Imaging.EncoderParameter qualityParameter = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, jpegQuality);
					encoderParameters.Param[0] = qualityParameter;
					this.BitmapCache.Save(FileNameAndPath, imageCodecs[1], encoderParameters);
				}
				else
				{
					// The one-bit conversion applies only to BMP output and replaces the cached
					// bitmap.
					if (imageFmt == System.Drawing.Imaging.ImageFormat.Bmp && _OneBitPerPixel == true)
					{
						this.BitmapCache = OneBitPerPixelBitmap(this.BitmapCache);
					}
					this.BitmapCache.Save(FileNameAndPath, imageFmt);
				}
				return true;
			}
			catch (System.Exception ex)
			{
				return false;
			}
		}
		#endregion
		#region "Resolution Methods"
		/// <summary>
		/// Determines the resolution of the selected printer, or of the default printer if none is selected.
		/// </summary>
		public void RefreshPrinterDPI()
		{
			try
			{
				System.Drawing.Printing.PageSettings oDoc = new System.Drawing.Printing.PageSettings();
				System.Drawing.Printing.PrinterResolution res;

				// An empty name means the default printer. Its DPI is compared with the last one
				// read, which starts at 600; the measurement Graphics is replaced and the caches
				// invalidated only when the DPI differs.
				if (PrinterName == "")
				{
					res = oDoc.PrinterResolution;
					if(PrinterDpi != res.X)
					{
						this.PrinterDpi = res.X;
						// A printer reporting zero or a negative DPI falls back to 600 for
						// drawing, while PrinterDpi keeps the reported value.
						if (this.PrinterDpi > 0)
						{
							this.SetResolutionDpi(this.PrinterDpi);
							if (this.MeasurementGraphics != null)
							{
								this.MeasurementGraphics.Dispose();
								this.MeasurementGraphics = null;
							}
							this.MeasurementGraphics = oDoc.PrinterSettings.CreateMeasurementGraphics();
						}
						else
						{
							this.SetResolutionDpi(600f);
						}
						if(DoPaintEnabled)
						{
							this.SetCachesValid(false);
						}
					}
					else
					{
						//never seen this before so create the hdc fropm the specified device
						if (this.MeasurementGraphics == null)
						{
							this.MeasurementGraphics = oDoc.PrinterSettings.CreateMeasurementGraphics();

						}
						this.SetResolutionDpi(PrinterDpi > 0 ? PrinterDpi : 600f);
					}
				}
				else
				{
					// An invalid named printer reverts to the default one. The measurement
					// Graphics is then left as it was, and the DPI is read from the default
					// printer.
					string oldPrinterName = oDoc.PrinterSettings.PrinterName;
					try
					{
						oDoc.PrinterSettings.PrinterName = PrinterName;
						if (oDoc.PrinterSettings.IsValid == false)
						{
							//if the printer specified isn't vailid revert to default
							oDoc.PrinterSettings.PrinterName = oldPrinterName;
						}
						else
						{
							if (this.MeasurementGraphics != null)
							{
								this.MeasurementGraphics.Dispose();
								this.MeasurementGraphics = null;
							}
							this.MeasurementGraphics = oDoc.PrinterSettings.CreateMeasurementGraphics();
						}
						res = oDoc.PrinterResolution;
						PrinterDpi = res.X;
						if (this.PrinterDpi > 0)
						{
							this.SetResolutionDpi(this.PrinterDpi);
						}
						else
						{
							this.SetResolutionDpi(600f);
						}
						
					}
					catch
					{
						oDoc.PrinterSettings.PrinterName = oldPrinterName;
						res = oDoc.PrinterResolution;
						PrinterDpi = res.X;
						if (this.PrinterDpi > 0)
						{
							this.SetResolutionDpi(this.PrinterDpi);
						}
						else
						{
							this.SetResolutionDpi(600f);
						}

						
					}
					// With a named printer the caches are invalidated on every call, even when the
					// DPI is unchanged.
					if (DoPaintEnabled)
					{
						this.SetCachesValid(false);
					}
				}

				oDoc = null;
				res = null;
			}
			catch (System.Exception ex)
			{
				// Any other failure sets PrinterDpi to 600 but leaves the stored resolution
				// untouched.
				PrinterDpi = 600;
			}

		}

		#endregion
		#region "Properties"
		/// <summary>
		/// This property sets a printer to use to determine the resoltuion when the ResolutionToUse is set to Resolutions.Printer.<br />
		///  If this property is not set, the default printer is used.<br />
		/// </summary>
		public string ResolutionPrinterToUse
		{
			get
			{
				return PrinterName;
			}
			set
			{
				// Only the name is stored here; the printer is read again the next time
				// RefreshPrinterDPI runs.
				if (PrinterName != value)
				{
					PrinterName = value;
					ResolutionChanged = false;
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Sets the DPI for the control to display when the Resolution property is set to Custom.
		/// </summary>
		[Description("Integer that determines the specific resolution, in DPI, to use when displaying the barcode.")]
		public float ResolutionCustomDPI
		{
			get
			{
				// The value is truncated to two decimals, so 600.456 reads as 600.45.
				return ((Int32)(GetResolutionDpi() * 100)) / 100.0f;
			}
			set
			{
				float savedDpi = GetResolutionDpi();
				// Outside Custom mode the value is ignored and the current resolution is kept, but
				// the caches are still invalidated.
				if (ResolutionMode == Resolutions.Printer || ResolutionMode == Resolutions.Screen)
				{
					SetResolutionDpi(savedDpi);
				}
				else if (ResolutionMode == Resolutions.Custom)
				{
					try
					{
						SetResolutionDpi(value);
					}
					catch (System.Exception ex)
					{
						SetResolutionDpi(savedDpi);
					}
				}

				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}

		}

		/// <summary>
		/// Sets the resoltuion of the object to draw in. By using a high resolution the vector that output is crisper. The use of the 'Printer' DPI results in scaling the barcode as a print image.
		/// </summary>
		[Description("Determines what value to use for resolution.  Screen = Display Resolution, Printer = Default Printer Resolution, Custom = Setting in ResolutionCustomDPI.")]
		public Resolutions Resolution
		{
			get
			{
				return ResolutionMode;
			}
			set
			{
				bool fireresolutionupdate = false;

				// Each branch runs only on a real change of mode, so setting the same mode again
				// invalidates nothing.
				if (value == Resolutions.Printer && ResolutionMode != Resolutions.Printer)
				{
					fireresolutionupdate = true;
					ResolutionMode = value;
					RefreshPrinterDPI();
				}
				else if (value == Resolutions.Screen && ResolutionMode != Resolutions.Screen)
				{
					fireresolutionupdate = true;
					ResolutionMode = value;
					Graphics grfx = this.CreateGraphics();
					float scrDPI = grfx.DpiX;
					grfx.Dispose();
					PixelsPerCm = scrDPI / 2.54f;
					SetResolutionDpi(scrDPI);
				}
				else if (value == Resolutions.Custom && ResolutionMode != Resolutions.Custom)
				{
					fireresolutionupdate = true;
					ResolutionMode = value;
					if (this.GetResolutionDpi() == -1)
					{
						SetResolutionDpi(96f);
					}
				}
				if (DoPaintEnabled)
				{
					if (fireresolutionupdate)
					{
						SetCachesValid(false);
					}
				}
			}
		}


		/// <summary>
		/// The text to be encoded into the barcode.
		/// </summary>
		[Description("A string representation of the data that will be encoded into the barcode.")]
		[Bindable(true)]
		public string DataToEncode
		{
			get
			{
                return _dataToEncode;

			}
			set
			{

                _dataToEncode = value;

                if (DoPaintEnabled)
                {
                    SetCachesValid(false);
                }
			}

		}

		/// <summary>
		/// Control generated Enhanced Metafile of the barcode.
		/// </summary>
		[Description("Control generated Windows Enhanced Metafile of the barcode.")]
		public Metafile Picture
		{
			get
			{
				// The metafile is rebuilt when invalid or missing, and the old one is disposed
				// first, so a Picture obtained before a property change must not be used
				// afterwards. It is marked as built even when BuildPicture returned early.
				if (picture_created == false || this.picture == null)
				{
					if (this.picture != null)
					{
						this.picture.Dispose();
						this.picture = null;
					}
					BuildPicture();
					picture_created = true;
				}
				return this.picture;
			}
		}

		/// <summary>
		/// Control generated Enhanced Metafile generated strictly accourding to the size set by the user.
		/// </summary>
		[Description("Control generated Windows Enhanced Metafile based strictly on the sizes selected by the user.")]
		public Metafile IndependentEMF
		{
			get
			{
				// The same rebuild and dispose rule applies to the 96 DPI metafile.
				if (independant_picture_created == false || this.independant_picture == null)
				{
					if (this.independant_picture != null)
						this.independant_picture.Dispose();
					this.independant_picture = null;
					BuildIndependentEmf();
					independant_picture_created = true;
				}
				return this.independant_picture;
			}
		}

		/// <summary>
		/// Control generated Windows Bitmap type image representing the barcode.
		/// </summary>
		[Description("Control generated Windows Bitmap type image representing the barcode.")]
		public Bitmap BMPPicture
		{
			get
			{
				// The same rebuild and dispose rule applies to the cached bitmap.
				if (bitmap_picture_created == false || this.BitmapCache == null)
				{
					if (this.BitmapCache != null)
					{
						this.BitmapCache.Dispose();
					}
					this.BitmapCache = null;
					RefreshImageBMP();
					bitmap_picture_created = true;
				}
				return this.BitmapCache;
			}
		}

		/// <summary>
		/// Sets the color of the bar code
		/// </summary>
		[Description("Determines the color of the barcode.")]
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return _ForeColor;
			}
			set
			{
				_ForeColor = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}

		}

		/// <summary>
		/// Sets the background color of the bar code
		/// </summary>
		[Description("Determines the background color of the barcode.")]
		public override System.Drawing.Color BackColor
		{
			get
			{
				return _BackColor;
			}
			set
			{
				_BackColor = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}

		}

		/// <summary>
		/// Sets the rotation angle to use in degress
		/// </summary>
		[Description("The number of degrees that the image should be rotated., of the RotationAngles enum.")]
		public RotationAngles RotationAngle
		{
			get
			{
				return _rotationAngle;
			}
			set
			{
				_rotationAngle = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Creates a 1-bit-per-pixel monochrome bitmap.
		/// </summary>
		[Description("Converts a RGB image to 1 bit-per-pixel monochrome bitmap.")]
		public bool OneBitPerPixelImage
		{
			get
			{
				return _OneBitPerPixel;
			}
			set
			{
				_OneBitPerPixel = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// If true, data after the Tilde character and the next 3 digits are interpreted as an ASCII code.  Used only for Code128 Auto.
		/// </summary>
		[Description("Determines if data after the tilde character and the next three digits should be interpreted as an ASCII code. Used only for Code128 Auto.")]
		public bool ApplyTilde
		{
			get
			{
				return _applytilde;
			}
			set
			{
				_applytilde = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Read-Only: Identifies if the control has a valid user Serial number or is in a demo state.
		/// </summary>
		[Description("Determines if the control is a demo or licensed version (Read-Only)")]
		public bool IsDemo
		{
			get
			{
				return isDemo;
			}
		}

		/// <summary>
		/// Text to be displayed above the barcode.
		/// </summary>
		[Description("The caption to be placed above the barcode.")]
		public string CaptionAbove
		{
			get
			{
				return _captionAbove;
			}
			set
			{
				_captionAbove = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Text to be displayed below the barcode.
		/// </summary>
		[Description("The caption to be placed below the barcode.")]
		public string CaptionBelow
		{
			get
			{
				return _captionBelow;
			}
			set
			{
				_captionBelow = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Font for the Top Caption.
		/// </summary>
		[Description("The font of the caption above the barcode.")]
		public System.Drawing.Font CaptionFontAbove
		{
			get
			{
				return _captionFontAbove;
			}
			set
			{
				_captionFontAbove = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Font for the Bottom Caption.
		/// </summary>
		[Description("The font of the caption below the barcode.")]
		public System.Drawing.Font CaptionFontBelow
		{
			get
			{
				return _captionFontBelow;
			}
			set
			{
				_captionFontBelow = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Space used between the Top Caption and the Barcode.
		/// </summary>
		[Description("The amount of space, in CM, between the bottom of the top caption and the top of the barcode.")]
		public float CaptionTopSpace
		{
			get
			{
				return GetCaptionTopSpace();
			}
			set
			{
				SetCaptionTopSpace(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Space used between the Bottom Caption and the Barcode.
		/// </summary>
		[Description("The amount of space, in CM, between the bottom of the barcode and the top of the bottom caption.")]
		public float CaptionBottomSpace
		{
			get
			{
				return GetCaptionBottomSpace();
			}
			set
			{
				SetCaptionBottomSpace(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Color for the Top Caption
		/// </summary>
		[Description("The font color of the caption above the barcode.")]
		public System.Drawing.Color CaptionTopColor
		{
			get
			{
				return _captionTopColor;
			}
			set
			{
				_captionTopColor = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Color for the Bottom Caption
		/// </summary>
		[Description("The font color of the caption below the barcode.")]
		public System.Drawing.Color CaptionBottomColor
		{
			get
			{
				return _captionBottomColor;
			}
			set
			{
				_captionBottomColor = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Alignment for the Bottom Caption
		/// </summary>
		[Description("The alignment of the text of the caption below the barcode.")]
		public System.Drawing.StringAlignment CaptionBottomAlignment
		{
			get
			{
				return _captionBottomAlignement;
			}
			set
			{
				_captionBottomAlignement = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// Alignment for the Top Caption
		/// </summary>
		[Description("The alignment of the text of the caption above the barcode.")]
		public System.Drawing.StringAlignment CaptionTopAlignment
		{
			get
			{
				return _captionTopAlignement;
			}
			set
			{
				_captionTopAlignement = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// This property sets the build (paint) mode of the control.  To achieve the fastest speed of
		/// assigning or changing barcode properties, set this to false, assign the barcode values as desired
		/// for the specific barcode, then set this property to true.  Until build is set to true, none of the
		/// barcode properties will take effect.
		/// </summary>
		[Description("If true the barcode UI will be updated on each property change.")]
		public bool DoPaint
		{
			get
			{
				return DoPaintEnabled;
			}
			// While this is false, setters store values without invalidating. Switching it to true
			// invalidates all caches once, so a batch of changes takes effect together.
			set
			{
				DoPaintEnabled = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// The X margin of the barcode camparing to the pc at the top left corner.
		/// </summary>
		[Description("Margin between the left side of the controls drawing area and the beginning of the bar code.")]
		public float LeftMarginCM
		{
			get
			{
				return base.LeftMargin();
			}
			set
			{
				base.LeftMargin(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		/// <summary>
		/// The Y location of the barcode image relative to the top of the control.
		/// </summary>
		[Description("Margin between the top of controls drawing area and the top of the barcode.")]
		public float TopMarginCM
		{
			get
			{
				return base.TopMargin();
			}
			set
			{
				base.TopMargin(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("Fit painting area with equal margin on all sides of the bar code.")]
		public bool FitControlToBarcode
		{
			get
			{
				return FitToBarcodeEnabled;
			}
			set
			{
				FitToBarcodeEnabled = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}


		[Description("The width of the bars in the bar code.  This is commonly called the X dimension.")]
		public float XDimensionCM
		{
			get
			{
				return base.XDimensionCM();
			}
			set
			{
				base.XDimensionCM(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("The mils measured equivalent of XDimensionCM.")]
		public float XDimensionMILS
		{
			get
			{
				return base.XDimensionMILS();
			}
			set
			{
				base.XDimensionMILS(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("Determines whether or not this barcode is a MacroPDF barcode. ")]
		public bool MacroPDFEnable
		{
			get
			{
				return onMacroPDF;
			}
			set
			{
				onMacroPDF = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("The MacroPDF Segment Index corresponding to this barcode.  Valid values are 0 to 99998")]
		public int MacroPDFSegmentIndex
		{
			get
			{
				return GetMacroPDFSegmentIndex();
			}
			set
			{
				SetMacroPDFSegmentIndex(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("The MacroPDF File ID corresponding to this barcode.  Valid values are 0 to 899")]
		public int MacroPDFFileID
		{
			get
			{
				return GetMacroPDFFileID();
			}
			set
			{
				SetMacroPDFFileID(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("Determines whether this MacroPDF barcode is the last in the series")]
		public bool MacroPDFLastSegment
		{
			get
			{
				return onMacroPDF_LastSegment;
			}
			set
			{
				onMacroPDF_LastSegment = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("The multiple of the XDimensionCM to produce the height of the cells that make up the barcode.")]
		public virtual double XtoYRatio
		{
			get
			{
				return GetXtoYRatio();
			}
			set
			{
				SetXtoYRatio(value);
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("A truncated PDF417 symbol is more area efficient than normal PDF417. By selecting this option, the right hand side of the PDF417 is removed or truncated. This option should only be used in clean environments because zit is less immune to damage. ")]
		public virtual bool Truncated
		{
			get
			{
				return _PDFTruncated;
			}
			set
			{
				_PDFTruncated = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("The number of rows in the PDF417 barcode.")]
		public virtual int PDFRows
		{
			get
			{
				return inPDFRows;
			}
			set
			{
				inPDFRows = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("The number of columns in the PDF417 barcode.")]
		public virtual int PDFColumns
		{
			get
			{
				return inPDFColumns;
			}
			set
			{
				inPDFColumns = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("The level of error correction used to create the barcode.  This may be between 0 and 8")]
		public virtual int PDFErrorCorrectionLevel
		{
			get
			{
				return inPDFErrorCorrectionLevel;
			}
			set
			{
				inPDFErrorCorrectionLevel = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}

		[Description("The mode of compaction for the PDF417 barcode.")]
		public virtual PDF417Modes PDFMode
		{
			get
			{
				return _PDFMode;
			}
			set
			{
				_PDFMode = value;
				if (DoPaintEnabled)
				{
					SetCachesValid(false);
				}
			}
		}
		#endregion
		#region "Demo designing constructors and message handlers"

		/// <summary>
		/// Shows the frmDemo form when the time saved in the registry is at least
		/// one hour old or lies in the future, then saves the current time.
		/// </summary>
		void doDemoDesigningMode()
		{
			long registryLRTimeint;
			long currenttimeint = System.DateTime.Now.ToFileTime();
			RegistryKey rgkey;
			DemoForm.frmDemo theDemoForm;
			try
			{
				rgkey = Registry.CurrentUser.OpenSubKey("Software", true);
				rgkey.CreateSubKey("MidaDex.com\\FormsControl");
				rgkey = Registry.CurrentUser.OpenSubKey("Software\\MidaDex.com\\FormsControl", true);

				// A missing value converts to 0, which counts as more than an hour old. The form
				// also shows when the stored time is not earlier than now.
				registryLRTimeint = (long)Convert.ToDouble(rgkey.GetValue("Demo Version"));
				if ((System.DateTime.FromFileTime(registryLRTimeint).AddHours(1) <= System.DateTime.FromFileTime(currenttimeint)
					|| System.DateTime.FromFileTime(registryLRTimeint) >= System.DateTime.FromFileTime(currenttimeint)))
				{
					theDemoForm = new DemoForm.frmDemo();
					theDemoForm.ShowDialog();
					try
					{
						rgkey = Registry.CurrentUser.OpenSubKey("Software", true);
						rgkey.CreateSubKey("MidaDex.com\\FormsControl");
						rgkey = Registry.CurrentUser.OpenSubKey("Software\\MidaDex.com\\FormsControl", true);
						// The time is recorded only after the form closes. If writing fails, the
						// form shows again next time.
						rgkey.SetValue("Demo Version", currenttimeint);
					}
					catch
					{
					}
				}

			}
			catch
			{
				// If the registry key cannot be opened or read, the form is shown without
				// recording a time.
				try
				{
					theDemoForm = new DemoForm.frmDemo();
					theDemoForm.ShowDialog();
				}
				catch
				{

				}
			}
		}
		#endregion
		#region "Code Generate at Design Time"
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Constructor for the object is the managed DLL is being used.  This method
		/// is not called for COM instances.
		/// </summary>
		public PDF417Barcode()
		{
			InitializeComponent();
			doDemoDesigningMode();
			SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			ForeColor = Color.Black;
			BackColor = Color.White;
			CreateDefaultBarCodeImage();

		}

		/// <summary>
		/// Invisible constructor for the object is the managed DLL is being used.
		/// </summary>
		public PDF417Barcode(bool InvisibleInstance)
		{
			// This constructor skips InitializeComponent. IsInvisibleInstance is set only after
			// the colour setters have run.
			doDemoDesigningMode();
			SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			ForeColor = Color.Black;
			BackColor = Color.White;
			CreateDefaultBarCodeImage();
			IsInvisibleInstance = true;
		}
		private void PDF417Barcode_Load(object sender, System.EventArgs e)
		{
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "PDF417Barcode";
			this.Load += new System.EventHandler(this.PDF417Barcode_Load);
		}
		#endregion
		private void CreateDefaultBarCodeImage()
		{
			ForeColor = Color.Black;
			BackColor = Color.White;
			BackColor = Color.White;
			Graphics MeasureGFX = this.CreateGraphics();
			float scrDPI = MeasureGFX.DpiX;
			MeasureGFX.Dispose();
			MeasureGFX = null;
			// The stored resolution starts as the screen DPI even though the mode starts as
			// Printer, so the printer is not read until RefreshPrinterDPI runs.
			SetResolutionDpi(scrDPI);

			PixelsPerCm = scrDPI / 2.54f;

		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (BitmapCache != null)
				{
					BitmapCache.Dispose();
					BitmapCache = null;
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			grfx.PageUnit = GraphicsUnit.Pixel;
			grfx.PageScale = 1f;

			// The private paint clears the whole surface here, so no separate back fill is needed.
			// With FitControlToBarcode the client size is then fitted to the painted symbol.
			PaintOnGraphics(grfx, grfx.DpiX, FitToBarcodeEnabled, false);

			if (FitToBarcodeEnabled)
			{
				UpdateClientSize(grfx);
			}
			grfx.Dispose();
			grfx = null;
		}

		/// <summary>
		/// This method encodes and paints the barcode then returns a FONT ENCODED specification.
		/// </summary>
		/// <param name="DataToEncode">Data to encode.</param>
		/// <param name="EccLevel">Ecc Level to use in barcode.</param>
		/// <param name="NumColumns">Number of columns to use in bar code.</param>
		/// <param name="NumRows">Number of rows to use in barcode.</param>
		/// <param name="Truncate">To truncate barcode or not</param>
		/// <param name="PDFMode">PDF417Modes for compaction mode of barcode.</param>
		/// <param name="ApplyTilde">Tilde to decode or not.</param>
		public string FontEncoder(string DataToEncode, int EccLevel, int NumColumns, int NumRows, bool Truncate, PDF417Modes PDFMode, bool ApplyTilde)
		{
			// Every setting changed below is saved first and restored after encoding, so the
			// control's own barcode stays as it was. Settings changed through properties also
			// invalidate the caches while DoPaint is true.
			int _tmp_pdf_ecc = PDFErrorCorrectionLevel;
			int _tmp_pdf_columns = PDFColumns;
			int _tmp_pdf_rows = PDFRows;
			bool _tmp_pdf_truncate = _PDFTruncated;
			PDF417Modes _tmp_pdf_mode = _PDFMode;
			bool _tmp_apply_tilde = _applytilde;
			string _tmp_dataToEncode = _dataToEncode;

			PDFErrorCorrectionLevel = EccLevel;
			PDFColumns = NumColumns;
			PDFRows = NumRows;
			_PDFTruncated = Truncate;
			_PDFMode = PDFMode;


			_applytilde = ApplyTilde;
			// Inside this method DataToEncode is the parameter, which hides the property, so this
			// assignment never touches the control's data.
			DataToEncode = messageFormatter.appendDemo(DataToEncode);
			_dataToEncode = DataToEncode;
			if (_applytilde == true)
			{
				_dataToEncode = GetTildeProcessedData();
			}
			else
			{
				_dataToEncode = DataToEncode;
			}

			// With painting off and no Graphics, PaintPDF417 is used only for the string it
			// returns.
			this.EnablePainting = false;
			string s = "";
			
			s = PaintPDF417(null);
			this.EnablePainting = true;

			PDFErrorCorrectionLevel = _tmp_pdf_ecc;
			PDFColumns = _tmp_pdf_columns;
			PDFRows = _tmp_pdf_rows;
			_PDFTruncated = _tmp_pdf_truncate;
			_PDFMode = _tmp_pdf_mode;


			_applytilde = _tmp_apply_tilde;
			_dataToEncode = _tmp_dataToEncode;
			return s;
		}

		/// <summary>
		/// This method extends the FontEncoder version by adding some MacroPDF specific
		/// variables.
		/// </summary>
		/// <param name="DataToEncode">Data to encode.</param>
		/// <param name="EccLevel">Ecc Level to use in barcode.</param>
		/// <param name="NumColumns">Number of columns to use in bar code.</param>
		/// <param name="NumRows">Number of rows to use in barcode.</param>
		/// <param name="Truncate">To truncate barcode or not</param>
		/// <param name="Mode">PDF417Modes for compaction mode of barcode.</param>
		/// <param name="ApplyTilde">Tilde to decode or not.</param>
		/// <param name="MacroSegIndex">The MacroPDF Segment Index corresponding to this barcode.  Valid values are 0 to 99998.</param>
		/// <param name="MacroFileId">The MacroPDF File ID corresponding to this barcode.  Valid values are 0 to 899</param>
		/// <param name="MacroLastIndex">Determines whether this MacroPDF barcode is the last in the series</param>
		public string fontEncodeMacroPDF(string DataToEncode, int EccLevel, int NumColumns, int NumRows, bool Truncate, PDF417Modes Mode, bool ApplyTilde, int MacroSegIndex, int MacroFileId, bool MacroLastIndex)
		{
			bool save_MacroPDF = this.onMacroPDF;
			int save_MacroPDFSegementIndex = this.MacroPDFSegmentIndex;
			bool save_MacroPDF_lastsegment = this.onMacroPDF_LastSegment;
			int save_MacroPDFFileId = this.MacroPDFFileID;

			// MacroPDF is forced on for this call, and the previous macro settings are restored
			// afterwards.
			this.onMacroPDF = true;
			this.MacroPDFSegmentIndex = MacroSegIndex;
			this.onMacroPDF_LastSegment = MacroLastIndex;
			this.MacroPDFFileID = MacroFileId;

			string s = this.FontEncoder(DataToEncode, EccLevel, NumColumns, NumRows, Truncate, Mode, ApplyTilde);

			this.onMacroPDF = save_MacroPDF;
			this.MacroPDFSegmentIndex = save_MacroPDFSegementIndex;
			this.onMacroPDF_LastSegment = save_MacroPDF_lastsegment;
			this.MacroPDFFileID = save_MacroPDFFileId;
			return s;
		}

		/// <summary>
		/// Displays the properties dialog box for this object.
		/// </summary>
		public void ShowPropertiesDialogBox()
		{
			// Centimetres are the default unit.
			ShowPropertiesDialogBox(supportedUnits.cm);
		}

		/// <summary>
		/// Displays the properties dialog box for this object with user selected default unit of measure.
		/// </summary>
		/// <param name="units">The PropertyPage.supportedUnits to use as the default unit of measure on the form.</param>
		public void ShowPropertiesDialogBox(supportedUnits units)
		{
			frmBarcodeProperties theProperties = new frmBarcodeProperties(this, true);
			theProperties.showPropertyDialogBox(units);
			theProperties.Dispose();
		}
	}
}
