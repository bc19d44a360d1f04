using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using MidaDex.NetStandard.MaxiCode.FontEncoder;
using MidaDex.Windows.Forms.Maxicode.PropertyPage;

namespace MidaDex.Windows.Forms.Maxicode.PropertyPage
{
	/// <summary>
	/// Units the property page shows positions and caption spaces in.
	/// </summary>
	public enum supportedUnits
	{
		cm,
		inch,
		display
	}
}

namespace MidaDex.Windows.Forms.Maxicode
{
	/// <summary>
	/// Angles the symbol can be drawn at, clockwise.
	/// </summary>
	public enum RotationAngles
	{
		Zero_Degrees,
		Ninety_Degrees,
		One_Hundred_Eighty_Degrees,
		Two_Hundred_Seventy_Degrees
	}

	/// <summary>
	/// Details on the MidaDex.com Maxicode for Windows Forms.
	/// </summary>
	/// <remarks>
	/// MaxiCode (ISO/IEC 16023) is the fixed-size symbol of hexagons around a bullseye used on
	/// parcels. Modes 2 and 3 carry a postal code, country code and class of service in the
	/// primary message; modes 4, 5 and 6 carry data only. The symbol is drawn at its nominal
	/// size (hexagons 0.88 mm wide) at the resolution of the surface, with an optional caption
	/// above and below.
	/// </remarks>
	[ToolboxItem(true)]
	public class Maxicode : Control
	{
		#region "Private Members"
		/// <summary>
		/// Nominal hexagon width in cm, and the quiet zone around the symbol in hexagon widths.
		/// </summary>
		private const float ModuleWidthCM = 0.088f;
		private const float QuietZoneModules = 1f;

		/// <summary>
		/// Resolution of the images SaveImageAs writes.
		/// </summary>
		private const float ImageDpi = 300f;

		private string _dataToEncode = "MaxiCode";
		private EncodingModes _encodingMode = EncodingModes.Mode4;
		private bool _applyTilde = false;
		private string _countryCode = "840";
		private string _serviceClass = "001";
		private string _zipCode = "";
		private RotationAngles _rotationAngle = RotationAngles.Zero_Degrees;

		private string _captionAbove = "";
		private string _captionBelow = "";
		private Font _captionFontAbove = new Font("Arial", 8f);
		private Font _captionFontBelow = new Font("Arial", 8f);
		private float _captionTopSpace = 0.1f;
		private float _captionBottomSpace = 0.1f;
		private Color _captionTopColor = Color.Black;
		private Color _captionBottomColor = Color.Black;
		private StringAlignment _captionTopAlignment = StringAlignment.Center;
		private StringAlignment _captionBottomAlignment = StringAlignment.Center;

		private bool DoPaintEnabled = true;
		private MaxiCodeEncoder encoder = new MaxiCodeEncoder();
		#endregion

		/// <summary>
		/// Constructor for the control.
		/// </summary>
		public Maxicode()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			ForeColor = Color.Black;
			BackColor = Color.White;
			this.Name = "Maxicode";
			this.Size = new Size(120, 120);
		}

		#region "Properties"
		/// <summary>
		/// Repaints when painting is on; while DoPaint is false, changes wait.
		/// </summary>
		private void Changed()
		{
			if (DoPaintEnabled)
				this.Invalidate();
		}

		/// <summary>
		/// The text to be encoded into the barcode.
		/// </summary>
		[Description("A string representation of the data that will be encoded into the barcode.")]
		[Bindable(true)]
		public string DataToEncode
		{
			get { return _dataToEncode; }
			set { _dataToEncode = value; Changed(); }
		}

		/// <summary>
		/// MaxiCode mode: 2 and 3 for a structured carrier message (numeric or alphanumeric postal
		/// code), 4 standard, 5 enhanced error correction, 6 reader programming.
		/// </summary>
		[Description("The MaxiCode mode used to encode the data.")]
		public EncodingModes EncodingMode
		{
			get { return _encodingMode; }
			set { _encodingMode = value; Changed(); }
		}

		/// <summary>
		/// If true, "~dNNN" in the data stands for the character with ASCII code NNN.
		/// </summary>
		[Description("Determines if ~dNNN in the data should be read as the character with ASCII code NNN.")]
		public bool ApplyTilde
		{
			get { return _applyTilde; }
			set { _applyTilde = value; Changed(); }
		}

		/// <summary>
		/// Three-digit country code of modes 2 and 3 (ISO 3166 numeric).
		/// </summary>
		[Description("The country code (up to 3 digits) used in modes 2 and 3.")]
		public string CountryCode
		{
			get { return _countryCode; }
			set { _countryCode = value; Changed(); }
		}

		/// <summary>
		/// Three-digit class of service of modes 2 and 3.
		/// </summary>
		[Description("The class of service (up to 3 digits) used in modes 2 and 3.")]
		public string ServiceClass
		{
			get { return _serviceClass; }
			set { _serviceClass = value; Changed(); }
		}

		/// <summary>
		/// Postal code of modes 2 (up to 9 digits) and 3 (up to 6 characters of code set A).
		/// </summary>
		[Description("The postal code used in modes 2 (numeric) and 3 (alphanumeric).")]
		public string ZipCode
		{
			get { return _zipCode; }
			set { _zipCode = value; Changed(); }
		}

		/// <summary>
		/// Sets the rotation angle to use in degress
		/// </summary>
		[Description("The number of degrees that the image should be rotated, of the RotationAngles enum.")]
		public RotationAngles RotationAngle
		{
			get { return _rotationAngle; }
			set { _rotationAngle = value; Changed(); }
		}

		/// <summary>
		/// This property sets the build (paint) mode of the control. Set it to false while changing
		/// several properties, then back to true to repaint once.
		/// </summary>
		[Description("If true the barcode UI will be updated on each property change.")]
		public bool DoPaint
		{
			get { return DoPaintEnabled; }
			set { DoPaintEnabled = value; Changed(); }
		}

		[Description("The caption to be placed above the barcode.")]
		public string CaptionAbove
		{
			get { return _captionAbove; }
			set { _captionAbove = value; Changed(); }
		}

		[Description("The caption to be placed below the barcode.")]
		public string CaptionBelow
		{
			get { return _captionBelow; }
			set { _captionBelow = value; Changed(); }
		}

		/// <summary>
		/// Font for the top caption; null restores the default.
		/// </summary>
		[Description("The font of the caption above the barcode.")]
		public Font CaptionFontAbove
		{
			get { return _captionFontAbove; }
			set { _captionFontAbove = value ?? new Font("Arial", 8f); Changed(); }
		}

		/// <summary>
		/// Font for the bottom caption; null restores the default.
		/// </summary>
		[Description("The font of the caption below the barcode.")]
		public Font CaptionFontBelow
		{
			get { return _captionFontBelow; }
			set { _captionFontBelow = value ?? new Font("Arial", 8f); Changed(); }
		}

		[Description("The amount of space, in CM, between the bottom of the top caption and the top of the barcode.")]
		public float CaptionTopSpace
		{
			get { return _captionTopSpace; }
			set { _captionTopSpace = value; Changed(); }
		}

		[Description("The amount of space, in CM, between the bottom of the barcode and the top of the bottom caption.")]
		public float CaptionBottomSpace
		{
			get { return _captionBottomSpace; }
			set { _captionBottomSpace = value; Changed(); }
		}

		[Description("The font color of the caption above the barcode.")]
		public Color CaptionTopColor
		{
			get { return _captionTopColor; }
			set { _captionTopColor = value; Changed(); }
		}

		[Description("The font color of the caption below the barcode.")]
		public Color CaptionBottomColor
		{
			get { return _captionBottomColor; }
			set { _captionBottomColor = value; Changed(); }
		}

		[Description("The alignment of the text of the caption above the barcode.")]
		public StringAlignment CaptionTopAlignment
		{
			get { return _captionTopAlignment; }
			set { _captionTopAlignment = value; Changed(); }
		}

		[Description("The alignment of the text of the caption below the barcode.")]
		public StringAlignment CaptionBottomAlignment
		{
			get { return _captionBottomAlignment; }
			set { _captionBottomAlignment = value; Changed(); }
		}

		/// <summary>
		/// The barcode at 96 dpi as a Metafile. Throws on data the symbology rejects.
		/// </summary>
		[Description("Control generated Windows Enhanced Metafile of the barcode at 96 dpi.")]
		public Metafile IndependentEMF
		{
			get
			{
				SizeF size = MeasureSymbol(null, 96f);
				Graphics reference = this.CreateGraphics();
				IntPtr hDC = reference.GetHdc();
				Metafile emf = new Metafile(new System.IO.MemoryStream(), hDC, new RectangleF(0, 0, size.Width, size.Height), MetafileFrameUnit.Pixel);
				reference.ReleaseHdc(hDC);
				reference.Dispose();
				using (Graphics g = Graphics.FromImage(emf))
				{
					g.PageUnit = GraphicsUnit.Pixel;
					DrawBarcode(g, 0, 0, 96f);
				}
				return emf;
			}
		}
		#endregion

		#region "Painting"
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			grfx.PageUnit = GraphicsUnit.Pixel;
			try
			{
				SizeF size = DrawBarcode(grfx, 0, 0, grfx.DpiX);
				Size fit = new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
				if (this.ClientSize != fit)
					this.ClientSize = fit;
			}
			catch (ArgumentException ex)
			{
				// Data the symbology rejects: the reason is shown instead of a symbol.
				grfx.DrawString(ex.Message, this.Font, new SolidBrush(ForeColor), new RectangleF(0, 0, Width, Height));
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// This routine paints the barcode to a Graphics the user selected (a printer page, a
		/// bitmap, a form), at that surface's resolution, with its top left corner at the offset
		/// given in the Graphics' pixels.
		/// </summary>
		/// <param name="grfx">Graphics object to paint on.</param>
		/// <param name="xOffset">Horizontal offset at which the barcode image starts.</param>
		/// <param name="yOffset">Vertical offset at which the barcode image starts.</param>
		public void PaintOnGraphics(Graphics grfx, float xOffset, float yOffset)
		{
			GraphicsUnit saveUnit = grfx.PageUnit;
			grfx.PageUnit = GraphicsUnit.Pixel;
			DrawBarcode(grfx, xOffset, yOffset, grfx.DpiX);
			grfx.PageUnit = saveUnit;
		}

		/// <summary>
		/// Saves the barcode as an image file at 300 dpi. Returns false if the data cannot be
		/// encoded or the file cannot be written.
		/// </summary>
		public bool SaveImageAs(string FileNameAndPath, ImageFormat imageFmt)
		{
			try
			{
				using (Bitmap bmp = BuildBitmap(ImageDpi))
				{
					if (imageFmt.Guid == ImageFormat.Jpeg.Guid)
					{
						// JPEG output uses the top quality level of 100.
						ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
						EncoderParameters enpms = new EncoderParameters(1);
						enpms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
						bmp.Save(FileNameAndPath, jpeg, enpms);
					}
					else
					{
						bmp.Save(FileNameAndPath, imageFmt);
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A bitmap of the barcode at the given resolution; a transparent BackColor stays
		/// transparent.
		/// </summary>
		private Bitmap BuildBitmap(float dpi)
		{
			SizeF size = MeasureSymbol(null, dpi);
			Bitmap bmp = new Bitmap((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height), PixelFormat.Format32bppArgb);
			bmp.SetResolution(dpi, dpi);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.PageUnit = GraphicsUnit.Pixel;
				g.Clear(Color.Transparent);
				DrawBarcode(g, 0, 0, dpi);
			}
			return bmp;
		}

		/// <summary>
		/// Size in pixels of the whole drawing at dpi, rotated as set. Without a Graphics the
		/// captions are measured on a screen-sized bitmap.
		/// </summary>
		private SizeF MeasureSymbol(Graphics grfx, float dpi)
		{
			float topCaption, bottomCaption;
			SizeF box = UnrotatedSize(grfx, dpi, out topCaption, out bottomCaption);
			if (_rotationAngle == RotationAngles.Ninety_Degrees || _rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
				return new SizeF(box.Height, box.Width);
			return box;
		}

		/// <summary>
		/// Symbol with quiet zone plus the caption bands, before rotation. The caption heights
		/// include their spaces.
		/// </summary>
		private SizeF UnrotatedSize(Graphics grfx, float dpi, out float topCaption, out float bottomCaption)
		{
			float w = dpi * ModuleWidthCM / 2.54f;
			float q = w * QuietZoneModules;
			float width = MaxiCodeEncoder.Columns * w + 2 * q;
			float height = SymbolHeight(w) + 2 * q;
			topCaption = 0;
			bottomCaption = 0;
			if (!string.IsNullOrEmpty(_captionAbove) || !string.IsNullOrEmpty(_captionBelow))
			{
				Bitmap scratch = null;
				Graphics g = grfx;
				if (g == null)
				{
					scratch = new Bitmap(1, 1);
					scratch.SetResolution(dpi, dpi);
					g = Graphics.FromImage(scratch);
				}
				GraphicsUnit saveUnit = g.PageUnit;
				g.PageUnit = GraphicsUnit.Pixel;
				float scale = dpi / g.DpiY;
				if (!string.IsNullOrEmpty(_captionAbove))
					topCaption = g.MeasureString(_captionAbove, _captionFontAbove, (int)(width / scale)).Height * scale + _captionTopSpace * dpi / 2.54f;
				if (!string.IsNullOrEmpty(_captionBelow))
					bottomCaption = g.MeasureString(_captionBelow, _captionFontBelow, (int)(width / scale)).Height * scale + _captionBottomSpace * dpi / 2.54f;
				g.PageUnit = saveUnit;
				if (scratch != null)
				{
					g.Dispose();
					scratch.Dispose();
				}
			}
			return new SizeF(width, topCaption + height + bottomCaption);
		}

		/// <summary>
		/// Height of the hexagon grid: 32 row pitches plus one hexagon's point-to-point height.
		/// </summary>
		private static float SymbolHeight(float w)
		{
			return 32f * w * (float)Math.Sqrt(3) / 2f + 2f * w / (float)Math.Sqrt(3);
		}

		/// <summary>
		/// Encodes the data and draws background, captions, hexagons and bullseye at (x, y) in
		/// pixels, rotated as set. Returns the size drawn. Throws ArgumentException on bad data.
		/// </summary>
		private SizeF DrawBarcode(Graphics grfx, float x, float y, float dpi)
		{
			encoder.Encode(_dataToEncode, _encodingMode, _applyTilde, _zipCode, _countryCode, _serviceClass);

			float topCaption, bottomCaption;
			SizeF box = UnrotatedSize(grfx, dpi, out topCaption, out bottomCaption);
			bool upright = _rotationAngle == RotationAngles.Zero_Degrees || _rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees;
			SizeF rotated = upright ? box : new SizeF(box.Height, box.Width);

			GraphicsState saved = grfx.Save();
			grfx.TranslateTransform(x, y);
			if (_rotationAngle == RotationAngles.Ninety_Degrees)
			{
				grfx.TranslateTransform(box.Height, 0);
				grfx.RotateTransform(90f);
			}
			else if (_rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
			{
				grfx.TranslateTransform(box.Width, box.Height);
				grfx.RotateTransform(180f);
			}
			else if (_rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
			{
				grfx.TranslateTransform(0, box.Width);
				grfx.RotateTransform(270f);
			}

			if (BackColor != Color.Transparent)
			{
				using (SolidBrush back = new SolidBrush(BackColor))
					grfx.FillRectangle(back, 0, 0, box.Width, box.Height);
			}

			// Fonts are in points, so the Graphics scales them by its own DpiY; a bitmap drawn for
			// another resolution scales them again.
			float scale = dpi / grfx.DpiY;
			if (topCaption > 0)
				DrawCaption(grfx, _captionAbove, _captionFontAbove, _captionTopColor, _captionTopAlignment, 0, box.Width, scale);
			if (bottomCaption > 0)
				DrawCaption(grfx, _captionBelow, _captionFontBelow, _captionBottomColor, _captionBottomAlignment, box.Height - bottomCaption + _captionBottomSpace * dpi / 2.54f, box.Width, scale);

			float w = dpi * ModuleWidthCM / 2.54f;
			float q = w * QuietZoneModules;
			DrawSymbol(grfx, q, topCaption + q, w);

			grfx.Restore(saved);
			return rotated;
		}

		private static void DrawCaption(Graphics grfx, string text, Font font, Color color, StringAlignment alignment, float top, float width, float scale)
		{
			GraphicsState saved = grfx.Save();
			grfx.TranslateTransform(0, top);
			grfx.ScaleTransform(scale, scale);
			StringFormat format = new StringFormat();
			format.Alignment = alignment;
			using (SolidBrush brush = new SolidBrush(color))
				grfx.DrawString(text, font, brush, new RectangleF(0, 0, width / scale, 10000f), format);
			grfx.Restore(saved);
		}

		/// <summary>
		/// Draws the hexagons of the last encoded grid and the bullseye. w is the hexagon width;
		/// rows are w * sqrt(3) / 2 apart and odd rows are shifted right by half a hexagon.
		/// </summary>
		private void DrawSymbol(Graphics grfx, float left, float top, float w)
		{
			float rowPitch = w * (float)Math.Sqrt(3) / 2f;
			float radius = w / (float)Math.Sqrt(3);
			bool[,] modules = encoder.Modules;
			using (SolidBrush bar = new SolidBrush(ForeColor))
			{
				PointF[] hexagon = new PointF[6];
				for (int r = 0; r < MaxiCodeEncoder.Rows; r++)
				{
					for (int c = 0; c < MaxiCodeEncoder.Columns; c++)
					{
						if (!modules[r, c])
							continue;
						float cx = left + c * w + w / 2f + ((r & 1) == 1 ? w / 2f : 0f);
						float cy = top + radius + r * rowPitch;
						hexagon[0] = new PointF(cx, cy - radius);
						hexagon[1] = new PointF(cx + w / 2f, cy - radius / 2f);
						hexagon[2] = new PointF(cx + w / 2f, cy + radius / 2f);
						hexagon[3] = new PointF(cx, cy + radius);
						hexagon[4] = new PointF(cx - w / 2f, cy + radius / 2f);
						hexagon[5] = new PointF(cx - w / 2f, cy - radius / 2f);
						grfx.FillPolygon(bar, hexagon);
					}
				}

				// Bullseye: three dark rings around a light centre, on the centre of the empty
				// area (row 16, column 14).
				float bx = left + 14.5f * w;
				float by = top + radius + 16f * rowPitch;
				SmoothingMode saveMode = grfx.SmoothingMode;
				grfx.SmoothingMode = SmoothingMode.AntiAlias;
				// Six circles filled alternately leave the light rings and the centre unpainted. As
				// ISO/IEC 16023 gives them, the outer dark ring is 9 hexagon widths across, the light
				// centre as tall as a hexagon (radius w / sqrt 3), and the edges between equally spaced.
				using (GraphicsPath rings = new GraphicsPath(FillMode.Alternate))
				{
					float ring = (4.5f * w - radius) / 5f;
					for (int k = 0; k < 6; k++)
					{
						float rr = 4.5f * w - k * ring;
						rings.AddEllipse(bx - rr, by - rr, 2 * rr, 2 * rr);
					}
					grfx.FillPath(bar, rings);
				}
				grfx.SmoothingMode = saveMode;
			}
		}
		#endregion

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
		/// <param name="units">The supportedUnits to use as the default unit of measure on the form.</param>
		public void ShowPropertiesDialogBox(supportedUnits units)
		{
			frmBarcodeProperties theProperties = new frmBarcodeProperties(this, true);
			theProperties.showPropertyDialogBox(units);
			theProperties.Dispose();
		}
	}
}
