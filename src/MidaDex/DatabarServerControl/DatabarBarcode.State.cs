using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MidaDex.DatabarServerControl
{
	public partial class DatabarBarcode : WebControl
	{
		//******************************************************************************
		// Property values (the units are those of the properties: cm, points, dpi)
		//******************************************************************************
		private string inputData = "";
		private Symbologies symbology = Symbologies.Databar;
		private int expandedColumns = 22;
		private int characterGrouping = 0;
		private MicroPDF417.MicroPDF417_CompactionModes pdfMode = MicroPDF417.MicroPDF417_CompactionModes.Binary;
		private bool applyTilde = false;
		private bool truncatePdf417 = false;
		private int xToYRatio = 3;
		private string parityMode = "0";
		/// <summary>SuppSeparationCM: gap between a UPC/EAN symbol and its add-on.</summary>
		private float suppSeparationCm = 0.3f;
		/// <summary>LeftMarginCM.</summary>
		private float leftMarginCm = 0.2f;
		/// <summary>TopMarginCM.</summary>
		private float topMarginCm = 0.2f;
		/// <summary>TextMarginCM: gap between the bars and the human readable text.</summary>
		private float textMarginCm = 0.05f;
		/// <summary>BarHeightCM.</summary>
		private float barHeight = 1.5f;
		/// <summary>XDimensionCM (10 mils).</summary>
		private float xDimensionCm = 0.0254f;
		private float xDimensionMils = 10f;
		private bool isDemo = true;
		private bool isComposite = false;
		private bool dataBarSuggestedHeight = false;
		private bool includeAiInHrText = true;
		private bool includeLinkageFlag = false;
		private bool fitControlToBarcode = true;
		private RotationAngles rotation = RotationAngles.Zero_Degrees;
		private int rotationDegrees = 0;
		private bool showText = true;
		private int pdfColumns = 0;
		private Color foreColor = Color.Black;
		private Color backColor = Color.White;
		private Color textFontColor = Color.Black;
		private HRTextPositions hrTextPosition = HRTextPositions.Bottom;
		private string compositeData = "";
		private string captionAbove = "";
		private string bottomText = "";
		private Font captionFontAbove = new Font("Arial", 10f, GraphicsUnit.Point);
		private Font captionFontBelow = new Font("Arial", 10f, GraphicsUnit.Point);
		private float captionTopSpace = 0.1f;
		private float captionBottomSpace = 0.1f;
		private Color captionTopColor = Color.Black;
		private Color bottomTextColor = Color.Black;
		private StringAlignment bottomTextAlignment = StringAlignment.Center;
		private StringAlignment captionTopAlignment = StringAlignment.Center;
		private PDF417.ErrorCorrectionLevels pdfErrorCorrection = PDF417.ErrorCorrectionLevels.Automatic;
		private bool doPaint = true;
		private bool oneBitPerPixel = false;
		private string imageFileName = "";
		private int imageTimeToLive = 5;
		private int imageConcurrentDeletions = 5;
		private bool imageAutoDelete = true;
		private int imageResolution = 96;
		private ImageTypes imageType = ImageTypes.GIF;
		private bool allowCustomPaths = false;
		private bool streamImage = false;
		private string imageLocalPath = "";
		private string imageRelativePath = "";
		/// <summary>Write-only state: the paint flags and the bar heights stashed by SymbologyID.</summary>
		private bool isStateOne, isStateTwo, isStateThree;
		private float stackedOmnidirectionalBarHeight, expandedBarHeight, stackedBarHeight, limitedBarHeight, databarBarHeight, truncatedBarHeight;

		//******************************************************************************
		// Render state, in image pixels unless named otherwise
		//******************************************************************************
		private Font textFont;
		private Font demoFont = new Font("Arial", 8f, GraphicsUnit.Point);
		private Font footerFont = new Font("Arial", 8f, GraphicsUnit.Point);
		private string demoText = "Powered By MidaDex.com";
		private Bitmap barcodeImage;
		private float barcodeWidth, barcodeHeight;
		/// <summary>The module (X dimension) in pixels.</summary>
		private float scaledXDimension;
		private float scaledBarHeight, scaledTextMargin, scaledTopMargin, scaledSuppSeparation, scaledSecondaryHeight;
		private float secondaryRatio = 0;
		private float leftMargin, captionSpacing, bottomPadding;
		/// <summary>Heights of the caption above and the caption below.</summary>
		private float topCaptionHeight, bottomCaptionHeight;
		private float measuredTextHeight, expandedStackHeight, hrTextGap, compositeWidth;
		private float originX, moduleSpacing, stackedOffset, currentX;
		private float linearHeight, linearSymbolHeight;
		private int lineCount, expandedRowCount;
		private bool skipBackgroundClear = false;
		private bool transparentBackground = false;
		private string dataDigits = "", checkDigit = "", supplementDigits = "", encodedPattern = "", databarData = "";
		private string leftDigits = "", rightDigits = "", leftHalfDigits = "", rightHalfDigits = "";
		private bool hasSupplementTwo, hasSupplementFive;
		private StringBuilder digitBuilder = new StringBuilder();
		private BarLayoutState layout;
		/// <summary>Element colours ('b', 'w') and widths in modules of the linear symbol.</summary>
		private StringBuilder linearBars = new StringBuilder(), linearWidths = new StringBuilder();

		/// <summary>
		/// EAN/UPC digit widths (space, bar, space, bar for the left-hand odd set; bar first for
		/// the right-hand set), as digit and widths.
		/// </summary>
		private string[][] leftPatterns = { new[] { "0", "3211" }, new[] { "1", "2221" }, new[] { "2", "2122" }, new[] { "3", "1411" }, new[] { "4", "1132" }, new[] { "5", "1231" }, new[] { "6", "1114" }, new[] { "7", "1312" }, new[] { "8", "1213" }, new[] { "9", "3112" } };
		private string[][] rightPatterns = { new[] { "0", "3211" }, new[] { "1", "2221" }, new[] { "2", "2122" }, new[] { "3", "1411" }, new[] { "4", "1132" }, new[] { "5", "1231" }, new[] { "6", "1114" }, new[] { "7", "1312" }, new[] { "8", "1213" }, new[] { "9", "3112" } };

		/// <summary>
		/// The control renders an img tag; without a Font-Size on the page the human readable
		/// text is 8 pt Arial.
		/// </summary>
		public DatabarBarcode()
			: base(HtmlTextWriterTag.Img)
		{
			Font.Name = "Arial";
			Font.Size = FontUnit.Point(8);
		}
		/// <summary>
		/// The character set used for Code 128; Auto lets the encoder switch between sets.
		/// </summary>
		public enum Code128CharacterSets
		{
			Auto,
			SetA,
			SetB,
			SetC
		}

		/// <summary>
		/// The symbologies the control draws.
		/// </summary>
		public enum Symbologies
		{
			Code128,
			Ean13,
			Ean8,
			MicroPDF417,
			PDF417,
			Databar,
			DatabarExpanded,
			DatabarLimited,
			DatabarStacked,
			DatabarStackedOmnidirectional,
			DatabarTruncated,
			UPCa,
			UPCe
		}

		/// <summary>
		/// The human readable text is drawn above or below the barcode.
		/// </summary>
		public enum HRTextPositions
		{
			Top,
			Bottom
		}

		/// <summary>
		/// The orientation of the barcode can be one of four angles.
		/// </summary>
		public enum RotationAngles
		{
			Zero_Degrees,
			Ninety_Degrees,
			One_Hundred_Eighty_Degrees,
			Two_Hundred_Seventy_Degrees
		}

		/// <summary>
		/// The image formats the control writes.
		/// </summary>
		public enum ImageTypes
		{
			JPEG = 0,
			GIF = 1,
			BMP = 2,
			PNG = 3
		}

		//******************************************************************************
		// Delivery: the img tag, its file and the clean-up, through the Data Matrix server
		// control's file helpers
		//******************************************************************************
		/// <summary>The path of the last image file written by AddAttributesToRender.</summary>
		private string imageFilePath = "";

		/// <summary>Set when the file went to the temp folder outside a hosted application.</summary>
		private bool useTempFolder = false;

		/// <summary>
		/// Writes the image under a new name "BC…" in the application's MidaDex folder (or
		/// ImageLocalPath with AllowCustomPaths) through SaveImageAs and points src at it
		/// (~/MidaDex/, from the application's root whatever the page's folder, or
		/// ImageRelativePath), sized for 96 dpi screens. In StreamImage mode no file is written: a
		/// page or handler streams GetBitmapImageForBinaryStream instead.
		/// </summary>
		protected override void AddAttributesToRender(HtmlTextWriter output)
		{
			if (!streamImage)
			{
				ImageFormat[] formats = { ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Png };
				MidaDex.DataMatrixServerControl.ImageTypes type = (MidaDex.DataMatrixServerControl.ImageTypes)imageType;
				imageFilePath = MidaDex.DataMatrixServerControl.DataMatrixBarcode.prepareDiskFile(MidaDex.DataMatrixServerControl.DataMatrixBarcode.generateUniqueFileName(type), allowCustomPaths, imageLocalPath, type, out useTempFolder);
				imageFileName = System.IO.Path.GetFileName(imageFilePath);
				if (SaveImageAs(imageFilePath, formats[(int)imageType]))
				{
					// Scale from the image's dpi to 96 dpi screen pixels; at 96 dpi the Width and
					// Height that SaveImageAs set are rendered by the base call.
					float scale = (float)imageResolution / 96;
					if (scale != 1)
					{
						this.Width = new Unit((int)(barcodeImage.Width / scale + 1));
						this.Height = new Unit((int)(barcodeImage.Height / scale + 1));
					}
					if (useTempFolder)
					{
						output.AddAttribute(HtmlTextWriterAttribute.Src, imageFilePath);
					}
					else if (!allowCustomPaths)
					{
						output.AddAttribute(HtmlTextWriterAttribute.Src, System.Web.VirtualPathUtility.ToAbsolute("~/MidaDex/" + imageFileName));
					}
					else
					{
						output.AddAttribute(HtmlTextWriterAttribute.Src, imageRelativePath + imageFileName, true);
					}
				}
				else
				{
					output.AddAttribute(HtmlTextWriterAttribute.Alt, "Specified Image Could Not Be Found");
				}
				barcodeImage.Dispose();
				barcodeImage = null;
			}
			else
			{
				this.Width = 192;
				this.Height = 48;
				output.AddAttribute(HtmlTextWriterAttribute.Alt, "MidaDex.com DataBar Server Control in streaming mode");
			}
			base.AddAttributesToRender(output);
		}

		/// <summary>
		/// Deletes at most ImageConcurrentDeletions files older than ImageTimeToLive minutes from
		/// the folder of the last image: every expired file there, not only the control's own.
		/// An image that went to the temp folder leaves that folder alone.
		/// </summary>
		public override void Dispose()
		{
			if (imageAutoDelete && !streamImage && !useTempFolder)
			{
				MidaDex.DataMatrixServerControl.DataMatrixBarcode.deleteExpiredFiles(imageFilePath, imageConcurrentDeletions, imageTimeToLive);
			}
			base.Dispose();
		}

		/// <summary>
		/// The message of the last rejected input.
		/// </summary>
		private struct ErrorSink
		{
			public string Message;

			public void ResetState()
			{
				Message = "";
			}
		}

		/// <summary>
		/// Positions of the UPC/EAN guards and text, filled by LayoutElements.
		/// </summary>
		private struct BarLayoutState
		{
			public float FirstGuardX;
			public float MiddleX;
			public float TextX;
			public float CenterGuardX;
			public float RightGuardX;
			public float LeftX;
			public float LastX;

			public void ResetPositions()
			{
				FirstGuardX = 0;
				MiddleX = 0;
				TextX = 0;
				CenterGuardX = 0;
				RightGuardX = 0;
				LeftX = 0;
				LastX = 0;
			}
		}
	}
}
