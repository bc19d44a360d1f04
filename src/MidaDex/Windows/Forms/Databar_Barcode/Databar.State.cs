/*
 * Keeps the control's settings, its per-paint working values and its drawing objects, and sends
 * every paint through PaintEntryPoint. Each property setter stores its field and, except for the
 * image-output settings, calls Invalidate, so the next OnPaint draws with the new value at the
 * screen's DpiX. PaintOnGraphics draws on a caller's Graphics instead: it sets the offset fields
 * and doNotClearGraphics, calls the same PaintEntryPoint, and resets them in a finally block so
 * later screen paints start from the origin again. The resolution field, set by Resolution,
 * ResolutionCustomDPI or RefreshPrinterDPI, is kept for saved images and metafiles, and Dispose
 * frees the bitmaps, metafiles, fonts and printer Graphics the control holds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.Databar_Barcode {
	/// <summary>
	/// The control's state: the settings behind its public properties, the working values that
	/// each paint rebuilds, and the start, paint and clean-up of the control.
	/// </summary>
	public partial class Databar : UserControl {
		#region Constants
		/// <summary>Two one-module elements: the DataBar guards and the add-on delineator.</summary>
		private const string Databar_START_STOP_PATTERN = "11";
		/// <summary>The colours of the six elements of a Code 128 symbol character.</summary>
		private const string CODE128_BAR_PATTERN = "bwbwbw";
		/// <summary>
		/// Character code 32, the space, the first printable ASCII character.
		/// </summary>
		private const int ASCII_SPACE_CHARACTER = 32;
		/// <summary>Internal characters of the Code 128 set changes (values 100 and 101).</summary>
		private const int SWITCH_TO_B = 200;
		private const int SWITCH_TO_A = 201;
		/// <summary>Internal character of FNC1 (value 102).</summary>
		private const int FNC_1 = 202;
		/// <summary>The four zeros that UPC-E expansion puts back.</summary>
		private const string UPCE_EXPANSION_ZEROS = "0000";
		#endregion

		#region Settings
		/// <summary>
		/// Default data of a new control; DataToEncode stores whatever it is given, so a null set
		/// there reaches the next paint unchanged.
		/// </summary>
		private string UserData = "12345678";
		private Symbologies symbology = Symbologies.Code128;
		private Code128CharacterSets propCode128CharSet = Code128CharacterSets.Auto;
		private bool applyTilde = false;
		private bool isComposite = false;
		private string compositeData = "";
		/// <summary>
		/// Default of 22 segments per row; the setter keeps any value as given.
		/// </summary>
		private int expandedStackedSegments = 22;
		/// <summary>
		/// 0 means no grouping; with 4, the text 12345678 falls into the groups 1234 and 5678.
		/// </summary>
		private int spacingNumber = 0;
		/// <summary>
		/// Kept as a string and stored by UPCESystem exactly as given.
		/// </summary>
		private string strUPCESystem = "0";
		private bool showText = true;
		private HRTextPositions showTextLocation = HRTextPositions.Bottom;
		private Color fontColor = Color.Black;
		/// <summary>
		/// The angle also decides how PaintOnGraphics turns a caller's offset before painting.
		/// </summary>
		private RotationAngles enuRotationAngle = RotationAngles.Zero_Degrees;
		// Sizes in centimetres.
		private float X_Dimension = 0.03f;
		/// <summary>
		/// These centimetre settings have pixel counterparts among the working values: at 96 dpi
		/// the 0.03 cm module is 0.03 / 2.54 × 96, about 1.13 pixels, and a 0.2 cm margin about 7.6
		/// pixels.
		/// </summary>
		private float leftMarginCM = 0.2f;
		private float topMarginCM = 0.2f;
		private float barHeightCM = 1f;
		private float hrMargin = 0.05f;
		private float supSeparationCM = 0.2f;
		private float captionTopSpace = 0.1f;
		private float captionBottomSpace = 0.1f;
		private string captionAbove = "";
		private string captionBelow = "";
		/// <summary>
		/// The default caption fonts are built here; Dispose frees only the actual caption fonts,
		/// not these or a font set through CaptionFontAbove or CaptionFontBelow.
		/// </summary>
		private Font captionFontAbove = new Font("Arial", 10f);
		private Font captionFontBelow = new Font("Arial", 10f);
		private Color captionTopColor = Color.Black;
		private Color captionBottomColor = Color.Black;
		private StringAlignment captionTopAlignment = StringAlignment.Center;
		private StringAlignment captionBottomAlignment = StringAlignment.Center;
		/// <summary>
		/// Only saved BMP images use this, so its setter calls no Invalidate.
		/// </summary>
		private bool oneBitPerPixelImage = false;
		// Resolution, in dots per inch, of saved images and metafiles.
		private float resolution = 300f;
		/// <summary>
		/// With Custom, the default mode, resolution keeps whatever ResolutionCustomDPI last
		/// stored, 300 dpi until then.
		/// </summary>
		private Resolutions UserResolution = Resolutions.Custom;
		private MicroPDF417.MicroPDF417_CompactionModes compactionMode = MicroPDF417.MicroPDF417_CompactionModes.Binary;
		private bool truncatePDF417 = false;
		/// <summary>
		/// Row height in modules: with the default 0.03 cm module, a ratio of 3 gives rows 0.09 cm
		/// high.
		/// </summary>
		private double pdf_XtoYRatio = 3;
		/// <summary>
		/// 0 leaves the number of data columns to the encoder.
		/// </summary>
		private int numberOfPDF417Columns = 0;
		private PDF417.ErrorCorrectionLevels lclPDF417_ECLevel = PDF417.ErrorCorrectionLevels.Automatic;
		/// <summary>
		/// Measured in modules; 0 leaves the spaces at their normal width.
		/// </summary>
		private float whiteBarIncrease = 0;
		// Offset and no-clear switch of PaintOnGraphics.
		private float mXOffset = 0;
		/// <summary>
		/// Both offsets are zero except during a PaintOnGraphics call, which sets them and resets
		/// them in its finally block.
		/// </summary>
		private float mYOffset = 0;
		/// <summary>
		/// True only while PaintOnGraphics runs, so OnPaint always paints with it false.
		/// </summary>
		private bool doNotClearGraphics = false;
		private Font DemoFont = new Font("Arial", 12f);
		/// <summary>
		/// Measurement Graphics of the default printer, made by RefreshPrinterDPI; the control owns
		/// it, disposing the old one before each replacement and the last one in Dispose.
		/// </summary>
		private Graphics PrinterGraphics = null;
		#endregion

		#region Working values
		/// <summary>
		/// Zero until a paint measures the symbol.
		/// </summary>
		private SizeF BarcodeHeightWidth = new SizeF(0, 0);
		/// <summary>
		/// Rebuilt by each paint, so these values belong to the Graphics painted on last, whose
		/// DpiX that paint received.
		/// </summary>
		private float XDimensionPixels;
		private float leftMarginPixels;
		private float topMarginPixels;
		private float barHeightPixels;
		private float hrMarginPixels;
		private float supSeparationPixels;
		private float captionTopSpacePixels;
		private float captionBottomSpacePixels;
		private float XCoordForBar;
		private float yCoordForBar;
		private UPCHRTextPositions UPC_HR_TextPosition = new UPCHRTextPositions();
		/// <summary>
		/// One builder is created with the control and reused across paints.
		/// </summary>
		private StringBuilder HRText = new StringBuilder();
		private float HRTextFontHeight;
		private float HRTextWidth;
		private float hrPos;
		private float holdHRFontHeight;
		private float extraPDFWidth;
		private float compositeHeightPixels;
		private float barcodeHeight;
		private float CaptionTextFontHeightAbove;
		private float CaptionTextFontHeightBelow;
		private int rows;
		/// <summary>
		/// Fonts built during painting and owned by the control; Dispose frees them.
		/// </summary>
		private Font textFont;
		private Font actualCaptionFontAbove;
		private Font actualCaptionFontBelow;
		/// <summary>
		/// Drawing results held between paints; Dispose frees all three and sets them to null.
		/// </summary>
		private Bitmap bmpPicture;
		private Metafile picture;
		private Metafile independentEMF;
		private SymbologyDataErrors DataErrors = new SymbologyDataErrors();
		private string UPCEANSupplement = "";
		private bool blnUPCEANSupplement2;
		private bool blnUPCEANSupplement5;
		private string mod10CheckDigit = "";
		// Set by the DataBar encoder.
		private bool SpecialCaseStackedOmni;
		private int numFinderPatterns;
		#endregion

		#region Start, paint, clean-up
		/// <summary>
		/// A control with the default settings: Code 128 of "12345678" with text below.
		/// </summary>
		public Databar() {
			InitializeComponent();
		}

		/// <summary>
		/// Sets a white background, a black foreground, a 150 by 80 pixel start size and the Load
		/// handler; SuspendLayout and ResumeLayout(false) keep each change from running its own
		/// layout pass, and false skips the pass at the end as well.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			this.BackColor = Color.White;
			this.ForeColor = Color.Black;
			this.Name = "Databar";
			this.Size = new Size(150, 80);
			this.Load += new EventHandler(this.Databar_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The clean-up runs only when disposing is true, that is on an explicit Dispose and not
		/// from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (bmpPicture != null) bmpPicture.Dispose();
				if (picture != null) picture.Dispose();
				if (independentEMF != null) independentEMF.Dispose();
				if (textFont != null) textFont.Dispose();
				if (actualCaptionFontAbove != null) actualCaptionFontAbove.Dispose();
				if (actualCaptionFontBelow != null) actualCaptionFontBelow.Dispose();
				if (PrinterGraphics != null) PrinterGraphics.Dispose();
				// Setting the fields to null makes a second Dispose skip them at the null checks
				// above, so nothing is disposed twice.
				bmpPicture = null;
				picture = null;
				independentEMF = null;
				textFont = null;
				actualCaptionFontAbove = null;
				actualCaptionFontBelow = null;
				PrinterGraphics = null;
			}
			// The base class is disposed last, after the control's own objects.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Draws the symbol at the screen resolution and fits the control to it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			Graphics grfx = e.Graphics;
			// Pixel units at scale 1 make one page unit one device pixel, so the DpiX passed on
			// matches the units the paint draws in.
			grfx.PageUnit = GraphicsUnit.Pixel;
			grfx.PageScale = 1f;
			PaintEntryPoint(grfx, grfx.DpiX, true, false, false);
		}

		/// <summary>
		/// Paints the barcode on a caller's Graphics with its top left corner at (xOffset, yOffset),
		/// at that Graphics' resolution. The rest of the surface is left as it is.
		/// </summary>
		/// <param name="grfx">Graphics of a form, control, bitmap or printer page</param>
		/// <param name="xOffset">Horizontal offset in pixels</param>
		/// <param name="yOffset">Vertical offset in pixels</param>
		public void PaintOnGraphics(Graphics grfx, float xOffset, float yOffset) {
			// PaintEntryPoint rotates the surface, so the offset is given in the rotated frame.
			if (enuRotationAngle == RotationAngles.Zero_Degrees) {
				mXOffset = xOffset;
				mYOffset = yOffset;
			} else if (enuRotationAngle == RotationAngles.Ninety_Degrees) {
				// Each branch undoes the turn that the paint applies: on the y-down surface a 90°
				// turn takes (x, y) to (-y, x), so offset (30, 40) is stored as (40, -30), which
				// the turn brings back to (30, 40).
				mXOffset = yOffset;
				mYOffset = -xOffset;
			} else if (enuRotationAngle == RotationAngles.One_Hundred_Eighty_Degrees) {
				// A half turn takes (x, y) to (-x, -y), so both parts of the offset are negated.
				mXOffset = -xOffset;
				mYOffset = -yOffset;
			} else if (enuRotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees) {
				// A 270° turn takes (x, y) to (y, -x), so offset (30, 40) is stored as (-40, 30).
				mXOffset = -yOffset;
				mYOffset = xOffset;
			}
			// Set before the paint and cleared in the finally block, so only this call leaves the
			// caller's surface as it is.
			doNotClearGraphics = true;
			// The caller's unit is saved and put back, because the paint needs pixels while the
			// caller may draw in points or millimetres.
			GraphicsUnit previousUnit = grfx.PageUnit;
			grfx.PageUnit = GraphicsUnit.Pixel;
			try {
				// The caller's own DpiX is passed on, so on a 600 dpi printer page the paint works
				// at 600 dpi rather than at the screen's resolution.
				PaintEntryPoint(grfx, grfx.DpiX, false, true, false);
			} finally {
				// The rotation of the paint is taken off again; so is any transform of the caller.
				grfx.ResetTransform();
				grfx.PageUnit = previousUnit;
				doNotClearGraphics = false;
				// The offsets go back to zero so the next OnPaint, which never sets them, draws at
				// the origin.
				mXOffset = 0;
				mYOffset = 0;
			}
		}

		/// <summary>
		/// Reads the default printer's resolution into the resolution of images and metafiles
		/// (600 dpi when no printer answers) and keeps its measurement Graphics for the metafile.
		/// </summary>
		public void RefreshPrinterDPI() {
			try {
				// Reading PageSettings queries the installed printers and can throw when none is
				// available; the catch below then settles on 600 dpi.
				PageSettings pageSettings = new PageSettings();
				int printerDpi = pageSettings.PrinterResolution.X;
				// A resolution of 0 or below is replaced by 600 dpi: 1200 is kept, while -1
				// becomes 600.
				resolution = printerDpi > 0 ? printerDpi : 600f;
				// The previous measurement Graphics is freed first, so repeated calls hold only
				// one.
				if (PrinterGraphics != null)
					PrinterGraphics.Dispose();
				PrinterGraphics = pageSettings.PrinterSettings.CreateMeasurementGraphics();
			} catch {
				// On failure PrinterGraphics keeps its previous value, which is null if none was
				// ever made.
				resolution = 600f;
			}
		}
		#endregion

		#region Properties
		[Category("Barcode"), Description("The data to encode.")]
		public string DataToEncode {
			get { return UserData; }
			// Stored as given with no check; the setters in this region work the same way unless
			// noted.
			set { UserData = value; Invalidate(); }
		}

		[Category("Barcode"), Description("The symbology of the barcode.")]
		public Symbologies SymbologyID {
			get { return symbology; }
			set { symbology = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Character set of Code 128: Auto switches sets as the data needs.")]
		public Code128CharacterSets Code128Set {
			get { return propCode128CharSet; }
			set { propCode128CharSet = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Reads ~ddd, ~xNN and ~mNN escapes and GS1 application identifiers in brackets.")]
		public bool ApplyTilde {
			get { return applyTilde; }
			set { applyTilde = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Puts a 2D composite component above the linear symbol.")]
		public bool IsComposite {
			get { return isComposite; }
			set { isComposite = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Data of the 2D composite component.")]
		public string CompositeData {
			get { return compositeData; }
			set { compositeData = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Segments per row of DataBar Expanded Stacked (2 to 22, even).")]
		public int ExpandedStackedSegments {
			get { return expandedStackedSegments; }
			set { expandedStackedSegments = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Characters per group of the human-readable text; 0 for no grouping.")]
		public int CharacterGrouping {
			get { return spacingNumber; }
			set { spacingNumber = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Number system of UPC-E: \"0\" or \"1\".")]
		public string UPCESystem {
			get { return strUPCESystem; }
			set { strUPCESystem = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Shows the human-readable text.")]
		public bool ShowText {
			get { return showText; }
			set { showText = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Human-readable text above or below the bars.")]
		public HRTextPositions ShowTextLocation {
			get { return showTextLocation; }
			set { showTextLocation = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Colour of the human-readable text.")]
		public Color TextFontColor {
			get { return fontColor; }
			set { fontColor = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Rotation of the barcode.")]
		public RotationAngles RotationAngle {
			get { return enuRotationAngle; }
			set { enuRotationAngle = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Width of the narrowest bar (the X dimension), in cm.")]
		public float XDimensionCM {
			get { return X_Dimension; }
			set { X_Dimension = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Margin left of the barcode, in cm.")]
		public float LeftMarginCM {
			get { return leftMarginCM; }
			set { leftMarginCM = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Margin above the barcode, in cm.")]
		public float TopMarginCM {
			get { return topMarginCM; }
			set { topMarginCM = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Height of the bars, in cm.")]
		public float BarHeightCM {
			get { return barHeightCM; }
			set { barHeightCM = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Space between the bars and the human-readable text, in cm.")]
		public float TextMarginCM {
			get { return hrMargin; }
			set { hrMargin = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Space between a UPC/EAN symbol and its add-on, in cm.")]
		public float SuppSeparationCM {
			get { return supSeparationCM; }
			set { supSeparationCM = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Widens the spaces of UPC/EAN symbols, in modules.")]
		public float WhiteBarIncrease {
			get { return whiteBarIncrease; }
			set { whiteBarIncrease = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Caption above the barcode.")]
		public string CaptionAbove {
			get { return captionAbove; }
			set { captionAbove = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Caption below the barcode.")]
		public string CaptionBelow {
			get { return captionBelow; }
			set { captionBelow = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Font of the caption above the barcode.")]
		public Font CaptionFontAbove {
			get { return captionFontAbove; }
			set { captionFontAbove = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Font of the caption below the barcode.")]
		public Font CaptionFontBelow {
			get { return captionFontBelow; }
			set { captionFontBelow = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Space between the caption above and the barcode, in cm.")]
		public float CaptionTopSpace {
			get { return captionTopSpace; }
			set { captionTopSpace = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Space between the barcode and the caption below, in cm.")]
		public float CaptionBottomSpace {
			get { return captionBottomSpace; }
			set { captionBottomSpace = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Colour of the caption above the barcode.")]
		public Color CaptionTopColor {
			get { return captionTopColor; }
			set { captionTopColor = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Colour of the caption below the barcode.")]
		public Color CaptionBottomColor {
			get { return captionBottomColor; }
			set { captionBottomColor = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Alignment of the caption above the barcode.")]
		public StringAlignment CaptionTopAlignment {
			get { return captionTopAlignment; }
			set { captionTopAlignment = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Alignment of the caption below the barcode.")]
		public StringAlignment CaptionBottomAlignment {
			get { return captionBottomAlignment; }
			set { captionBottomAlignment = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Saves BMP images with 1 bit per pixel.")]
		public bool OneBitPerPixelImage {
			get { return oneBitPerPixelImage; }
			// No Invalidate here, because the setting only affects saved BMP files.
			set { oneBitPerPixelImage = value; }
		}

		[Category("Barcode"), Description("Resolution of saved images and metafiles: the printer's, the screen's or ResolutionCustomDPI.")]
		public Resolutions Resolution {
			get { return UserResolution; }
			// Custom changes nothing, so resolution keeps its last value; no branch repaints,
			// since the on-screen paint uses the screen's DpiX instead.
			set {
				UserResolution = value;
				if (value == Resolutions.Printer) {
					// The default printer is read at this moment; a later printer change is seen
					// only on another call.
					RefreshPrinterDPI();
				} else if (value == Resolutions.Screen) {
					// The control's horizontal DPI is used, and the using block frees the Graphics
					// right after it is read.
					using (Graphics grfx = this.CreateGraphics())
						resolution = grfx.DpiX;
				}
			}
		}

		[Category("Barcode"), Description("Resolution of saved images and metafiles, in dots per inch.")]
		public float ResolutionCustomDPI {
			get { return resolution; }
			// Sets the value without switching Resolution to Custom, so a later set of Resolution
			// to Printer or Screen replaces it.
			set { resolution = value; }
		}

		[Category("Barcode"), Description("Compaction mode of PDF417 and MicroPDF417.")]
		public MicroPDF417.MicroPDF417_CompactionModes PDFMode {
			get { return compactionMode; }
			set { compactionMode = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Truncates a PDF417 barcode.")]
		public bool TruncatePDF417 {
			get { return truncatePDF417; }
			set { truncatePDF417 = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Height of a PDF417 or MicroPDF417 row, in modules.")]
		public double XtoYRatio {
			get { return pdf_XtoYRatio; }
			set { pdf_XtoYRatio = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Data columns of PDF417 or MicroPDF417; 0 chooses them.")]
		public int PDFColumns {
			get { return numberOfPDF417Columns; }
			set { numberOfPDF417Columns = value; Invalidate(); }
		}

		[Category("Barcode"), Description("Error correction level of PDF417.")]
		public PDF417.ErrorCorrectionLevels PDFErrorCorrectionLevel {
			get { return lclPDF417_ECLevel; }
			set { lclPDF417_ECLevel = value; Invalidate(); }
		}
		#endregion
	}
}
