/*
 * Holds the public configuration of a barcode web control: every property reads or writes a
 * backing field, and most setters finish by calling SetFlags(false) to clear three state flags,
 * but only while DoPaint is true. AreFlagsSet reports true only when all three flags are set, so
 * any such property change makes it return false until the flags are set again. Measurement
 * properties are exposed as strings that are parsed and formatted with the en-US culture; when
 * input cannot be parsed or falls outside the accepted range, most of them keep the previous
 * value. Some setters depend on other fields, so order matters: SymbologyID reads the current X
 * dimension, and PDFColumns reads the current symbology. SetIndexedPixel writes a single bit into
 * a locked one-bit-per-pixel bitmap.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace MidaDex.DatabarServerControl
{
	[DefaultProperty("DataToEncode"), ToolboxDataAttribute("<{0}:DatabarBarcode runat=server></{0}:DatabarBarcode>")]
	public partial class DatabarBarcode : System.Web.UI.WebControls.WebControl
	{
		/// <summary>
		/// Backing field for Code128Set.
		/// </summary>
		private MidaDex.DatabarServerControl.DatabarBarcode.Code128CharacterSets code128Set;
		private MidaDex.DatabarServerControl.DatabarBarcode.ErrorSink errorSink;

		/// <summary>
		/// Returns true only when all three flags are true. A single cleared flag makes the result
		/// false, which is the state SetFlags(false) leaves behind.
		/// </summary>
		private bool AreFlagsSet()
		{
			if (isStateTwo == true && isStateOne == true && isStateThree == true)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Writes the same value to all three flags. The property setters call it with false to
		/// mark earlier results out of date.
		/// </summary>
		private void SetFlags(bool value)
		{
			isStateTwo = value;
			isStateOne = value;
			isStateThree = value;
		}
		/// <summary>
		/// The value is stored as given, null and empty included. With DoPaint false only the field
		/// changes, and the flags are left alone.
		/// </summary>
		[Bindable(true), Description("Data to be barcoded.")]
		public string DataToEncode
		{
			get
			{
				return inputData;
			}
			set
			{
				inputData = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Number of segments for expanded stacked barcodes.")]
		public int ExpandedStackedSegments
		{
			get
			{
				return expandedColumns;
			}
			set
			{
				// Only even values from 2 to 22 are kept. Anything else becomes 22: 7, 0 and 24
				// all give 22.
				if (value >= 2 && value <= 22 && value % 2 == 0)
				{
					expandedColumns = value;
				}
				else
				{
					expandedColumns = 22;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Determines how many characters will be grouped together in the Human Readable text")]
		public string CharacterGrouping
		{
			get
			{
				return characterGrouping.ToString();
			}
			set
			{
				// A numeric string outside 3 to 5 becomes 0, and so does a non-numeric one.
				// Convert.ToInt32(float) rounds halves to the even neighbour, so "3.5" and "4.5"
				// both give 4.
				if (this.IsNumber(value))
				{
					float z = Convert.ToSingle(value);
					if (z < 3 || z > 5)
					{
						z = 0;
					}
					characterGrouping = Convert.ToInt32(z);
				}
				else
				{
					characterGrouping = 0;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Compaction mode for PDF417 and MicroPDF417 barcodes.")]
		public MicroPDF417.MicroPDF417_CompactionModes PDFMode
		{
			get
			{
				return pdfMode;
			}
			set
			{
				pdfMode = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Determines if data after the tilde character should be interpreted as an ASCII code.")]
		public bool ApplyTilde
		{
			get
			{
				return applyTilde;
			}
			set
			{
				applyTilde = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Truncates a PDF417 barcode.")]
		public bool TruncatePDF417
		{
			get
			{
				return truncatePdf417;
			}
			set
			{
				truncatePdf417 = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Ratio of height to width of the blocks in a PDF417 or MicroPDF417 barcode.")]
		public int XtoYRatio
		{
			get
			{
				return xToYRatio;
			}
			set
			{
				xToYRatio = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Determines which UPCE system should be used when encoding with the UPCE symbology.  Valid values are 1 and 0.")]
		public string UPCESystem
		{
			// Returns an empty string if parityMode holds something other than "0" or "1".
			get
			{
				string aa = "";
				if (parityMode == "0")
				{
					aa = "0";
				}
				else if (parityMode == "1")
				{
					aa = "1";
				}
				return aa;
			}
			set
			{
				// Any value other than "0" or "1" falls back to "0". A null value throws here,
				// because Equals is called on it.
				if (value.Equals("0"))
				{
					parityMode = "0";
				}
				else if (value.Equals("1"))
				{
					parityMode = "1";
				}
				else
				{
					parityMode = "0";
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("The distance between the end of the barcode and the begining of the supplement for UPC/EAN symbologies.")]
		public string SuppSeparationCM
		{
			get
			{
				// The en-US culture fixes "." as the decimal separator whatever the server culture
				// is. The getter always gives three decimals, so 0.5 reads back as "0.500".
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = suppSeparationCm.ToString("0.000", cult);
				cult = null;
				return val;
			}
			set
			{
				float prv = suppSeparationCm;
				try
				{
					if (value != "")
					{
						System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
						double v = Convert.ToDouble(value, cult);
						suppSeparationCm = (float)v;
						cult = null;
					}
					else
					{
						suppSeparationCm = prv;
					}
				}
				catch
				{
					suppSeparationCm = prv;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Specific character set to use when using the Code 128 symbology.")]
		public MidaDex.DatabarServerControl.DatabarBarcode.Code128CharacterSets Code128Set
		{
			get
			{
				return code128Set;
			}
			set
			{
				code128Set = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Specifies the specific type of bar code to create.")]
		public MidaDex.DatabarServerControl.DatabarBarcode.Symbologies SymbologyID
		{
			get
			{
				return symbology;
			}
			// When DataBarSuggestedHeight is true, choosing a DataBar symbology saves the current
			// bar height in that symbology's own field. It then replaces the height with a fixed
			// multiple of the X dimension (xDimensionCm, in cm). At an X dimension of 0.0254 cm
			// (10 mils), Databar gets 33 * 0.0254 = 0.8382 cm and DatabarLimited gets 10 * 0.0254
			// = 0.254 cm. Set XDimensionCM or XDimensionMILS before this property, because the
			// height is computed once, here.
			set
			{
				if (dataBarSuggestedHeight == true)
				{
					// At most one of these six checks can match a given value, so only that
					// symbology's saved height and barHeight change; any other symbology leaves
					// barHeight alone. For example, at X = 0.0254 cm the stacked omnidirectional
					// and expanded types get 34 * 0.0254 = 0.8636 cm, and the stacked and
					// truncated types get 13 * 0.0254 = 0.3302 cm.
					if (value == DatabarBarcode.Symbologies.DatabarStackedOmnidirectional)
					{
						stackedOmnidirectionalBarHeight = barHeight;
						barHeight = 0;
						barHeight = 34 * xDimensionCm;
					}
					symbology = value;

					if (doPaint == true) this.SetFlags(false);

					if (value == DatabarBarcode.Symbologies.DatabarExpanded)
					{
						expandedBarHeight = barHeight;
						barHeight = 0;
						barHeight = 34 * xDimensionCm;
					}
					symbology = value;

					if (doPaint == true) this.SetFlags(false);

					if (value == DatabarBarcode.Symbologies.DatabarStacked)
					{
						stackedBarHeight = barHeight;
						barHeight = 0;
						barHeight = 13 * xDimensionCm;
					}
					symbology = value;

					if (doPaint == true) this.SetFlags(false);

					if (value == DatabarBarcode.Symbologies.DatabarLimited)
					{
						limitedBarHeight = barHeight;
						barHeight = 0;
						barHeight = 10 * xDimensionCm;
					}
					symbology = value;

					if (doPaint == true) this.SetFlags(false);

					if (value == DatabarBarcode.Symbologies.Databar)
					{
						databarBarHeight = barHeight;
						barHeight = 0;
						barHeight = 33 * xDimensionCm;
					}
					symbology = value;

					if (doPaint == true) this.SetFlags(false);

					if (value == DatabarBarcode.Symbologies.DatabarTruncated)
					{
						truncatedBarHeight = barHeight;
						barHeight = 0;
						barHeight = 13 * xDimensionCm;
					}
					symbology = value;

					if (doPaint == true) this.SetFlags(false);
				}

				// This assignment runs on both paths, so the symbology is stored even when
				// DataBarSuggestedHeight is false and no height is changed.
				symbology = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Determines if the control is a demo or licensed version (Read-Only)")]
		public bool IsDemo
		{
			// Read-only: no setter exists, so only code inside the class can change isDemo.
			get
			{
				return isDemo;
			}
		}

		[Description("Deterimines if this is a composite barcode.  If true there is a 2D barcode on top of the linear barcode.")]
		public bool IsComposite
		{
			get
			{
				return isComposite;
			}
			set
			{
				isComposite = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Allows Databar height to be created defined in its specification.")]
		public bool DataBarSuggestedHeight
		{
			get
			{
				return dataBarSuggestedHeight;
			}
			// Does not clear the flags. The flag only matters for later assignments to
			// SymbologyID, so set it before choosing a DataBar symbology.
			set
			{
				dataBarSuggestedHeight = value;
			}
		}
		[Description("Places the AI of (01) in the human readable text portion of the barcode automatically.")]
		public bool IncludeAIinHRText
		{
			get
			{
				return includeAiInHrText;
			}
			set
			{
				includeAiInHrText = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Places the linkage flag in the human readable text.  The linkage flag is the first character after (01), is either 1 or 0, and determines if there is a 2D composite code.")]
		public bool IncludeLinkageFlaginHRText
		{
			get
			{
				return includeLinkageFlag;
			}
			set
			{
				includeLinkageFlag = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Margin between the left side of the control's drawing area and the begining of the bar code.")]
		public string LeftMarginCM
		{
			get
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = leftMarginCm.ToString("0.000", cult);
				cult = null;
				return val;
			}
			set
			{
				float prv = leftMarginCm;
				try
				{
					// Follows the same rules as SuppSeparationCM: empty or unparsable text keeps
					// the previous margin, null gives 0, and the value is read with "." as the
					// decimal separator.
					if (value != "")
					{
						System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
						double v = Convert.ToDouble(value, cult);
						leftMarginCm = (float)v;
						cult = null;
					}
					else
					{
						leftMarginCm = prv;
					}
				}
				catch
				{
					leftMarginCm = prv;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Margin between the top of control's drawing area and the top of the barcode.")]
		public string TopMarginCM
		{
			get
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = topMarginCm.ToString("0.000", cult);
				cult = null;
				return val;
			}
			set
			{
				float prv = topMarginCm;
				try
				{
					// Same rules as LeftMarginCM: empty or unparsable text keeps the old value,
					// and null parses to 0.
					if (value != "")
					{
						System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
						double v = Convert.ToDouble(value, cult);
						topMarginCm = (float)v;
						cult = null;
					}
					else
					{
						topMarginCm = prv;
					}
				}
				catch
				{
					topMarginCm = prv;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Fit painting area with equal margin on all sides of the bar code.")]
		public bool FitControlToBarcode
		{
			get
			{
				return fitControlToBarcode;
			}
			set
			{
				fitControlToBarcode = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The margin between the bottom of the barcode and the top of the human readable text.")]
		public string TextMarginCM
		{
			get
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = textMarginCm.ToString("0.000", cult);
				cult = null;
				return val;
			}
			set
			{
				double prv = textMarginCm;
				try
				{
					if (value != "")
					{
						if (value == ".")
						{
							textMarginCm = 0;
						}
						else
						{
							System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
							// prv is overwritten only after a successful parse. If parsing throws,
							// prv still holds the old margin, and the catch restores it.
							prv = Convert.ToDouble(value, cult);
							textMarginCm = (float)prv;
							cult = null;
						}
					}
				}
				catch (Exception)
				{
					textMarginCm = (float)prv;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The height of the bars in the bar code.")]
		public string BarHeightCM
		{
			get
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = barHeight.ToString("0.000", cult);
				cult = null;
				return val;
			}
			set
			{
				float prv = barHeight;
				try
				{
					// Heights below 0.02 cm are rejected and the previous height is kept: "0.01"
					// keeps the old value, while "1.5" sets 1.5. An empty string throws and is
					// restored in the catch, and null parses to 0, which is rejected.
					System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
					double v = Convert.ToDouble(value, cult);
					if (v >= .02)
					{
						barHeight = (float)v;
					}
					else
					{
						barHeight = prv;
					}
					cult = null;
				}
				catch
				{
					barHeight = prv;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The width of the bars in the bar code.  This is commonly called the X dimension.")]
		public string XDimensionCM
		{
			get
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				// Four decimals are used here, against three for most other measurements, because
				// X dimensions such as 0.0254 cm need that precision.
				string val = xDimensionCm.ToString("0.0000", cult);
				cult = null;
				return val;
			}
			set
			{
				float prvCM = xDimensionCm;
				float prvMils = xDimensionMils;
				try
				{
					System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
					// Parsing happens before the empty-string test, so "" throws FormatException
					// and the catch restores both previous values.
					double v = Convert.ToDouble(value, cult);
					if (value == "")
					{
						xDimensionMils = prvMils;
						xDimensionCm = prvCM;
					}
					else if (v >= .0001)
					{
						xDimensionCm = (float)v;
						xDimensionMils = (float)v / .00254f;
					}
					else
					{
						xDimensionCm = prvCM;
						xDimensionMils = prvMils;
					}
					cult = null;
				}
				catch
				{
					xDimensionMils = prvMils;
					xDimensionCm = prvCM;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The mils measured equivalent of XDimensionCM.")]
		public string XDimensionMILS
		{
			get
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = xDimensionMils.ToString("0.0000", cult);
				cult = null;
				return val;
			}
			set
			{
				float prvCM = xDimensionCm;
				float prvMils = xDimensionMils;
				try
				{
					System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
					double v = Convert.ToDouble(value, cult);
					if (value == "")
					{
						xDimensionMils = prvMils;
						xDimensionCm = prvCM;
					}
					else if (v >= 1)
					{
						xDimensionMils = (float)v;
						xDimensionCm = (float)v * .00254f;
					}
					else
					{
						xDimensionMils = prvMils;
						xDimensionCm = prvCM;
					}
					cult = null;
				}
				catch
				{
					xDimensionMils = prvMils;
					xDimensionCm = prvCM;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The number of degrees that the image should be rotated.")]
		public MidaDex.DatabarServerControl.DatabarBarcode.RotationAngles RotationAngle
		{
			get
			{
				return rotation;
			}
			set
			{
				// Both the enum and the matching degree count are stored. An enum value outside
				// these four leaves both unchanged, and this setter never clears the flags.
				if (value.Equals(MidaDex.DatabarServerControl.DatabarBarcode.RotationAngles.Zero_Degrees) == true)
				{
					rotationDegrees = 0;
					rotation = RotationAngles.Zero_Degrees;
				}
				else if (value.Equals(MidaDex.DatabarServerControl.DatabarBarcode.RotationAngles.Ninety_Degrees) == true)
				{
					rotationDegrees = 90;
					rotation = RotationAngles.Ninety_Degrees;
				}
				else if (value.Equals(MidaDex.DatabarServerControl.DatabarBarcode.RotationAngles.One_Hundred_Eighty_Degrees) == true)
				{
					rotationDegrees = 180;
					rotation = RotationAngles.One_Hundred_Eighty_Degrees;
				}
				else if (value.Equals(MidaDex.DatabarServerControl.DatabarBarcode.RotationAngles.Two_Hundred_Seventy_Degrees) == true)
				{
					rotationDegrees = 270;
					rotation = RotationAngles.Two_Hundred_Seventy_Degrees;
				}
			}
		}

		[Description("Determines if the human readable text will be displayed beneath the bar code.")]
		public bool ShowText
		{
			get
			{
				return showText;
			}
			set
			{
				showText = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Number of columns for a PDF417 or MicroPDF417 barcode.")]
		public int PDFColumns
		{
			get
			{
				return pdfColumns;
			}
			set
			{
				int prv = pdfColumns;
				try
				{
					// The upper limit depends on the symbology already set, so assign SymbologyID
					// first. For example, MicroPDF417 turns 10 into 4, PDF417 turns 40 into 29,
					// and negative values become 0. Other symbologies store the value unclamped.
					if (value < 0)
					{
						pdfColumns = 0;
					}
					else if (symbology == DatabarBarcode.Symbologies.MicroPDF417 && value > 4)
					{
						pdfColumns = 4;
					}
					else if (symbology == DatabarBarcode.Symbologies.PDF417 && value > 29)
					{
						pdfColumns = 29;
					}
					else
					{
						pdfColumns = value;
					}
				}
				catch
				{
					pdfColumns = prv;
				}

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Color of the barcode.")]
		public override Color ForeColor
		{
			// Returns this class's own field, so the getter does not read the base WebControl
			// storage for ForeColor.
			get
			{
				return foreColor;
			}
			set
			{
				foreColor = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Color of the background.")]
		public override Color BackColor
		{
			get
			{
				return backColor;
			}
			set
			{
				// Like ForeColor, this stores the colour in its own field rather than through the
				// base property.
				backColor = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Color of the human readable text.")]
		public Color TextFontColor
		{
			get
			{
				return textFontColor;
			}
			set
			{
				textFontColor = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Position of human readable text in relation to the barcode.  The text can be above or below the barcode.")]
		public MidaDex.DatabarServerControl.DatabarBarcode.HRTextPositions ShowTextLocation
		{
			get
			{
				return hrTextPosition;
			}
			set
			{
				hrTextPosition = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Data that is encoded in the 2D composite portion of the barcode.  Used only if IsComposite = true.")]
		public string CompositeData
		{
			get
			{
				return compositeData;
			}
			set
			{
				// Stored whatever IsComposite is set to. The getter returns the value even when
				// IsComposite is false.
				compositeData = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The caption placed above the barcode.")]
		public string CaptionAbove
		{
			get
			{
				return captionAbove;
			}
			set
			{
				captionAbove = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The caption placed below the barcode.")]
		public string CaptionBelow
		{
			get
			{
				return bottomText;
			}
			set
			{
				bottomText = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The font of the caption above the barcode.")]
		public Font CaptionFontAbove
		{
			get
			{
				return captionFontAbove;
			}
			set
			{
				captionFontAbove = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The font of the caption below the barcode.")]
		public Font CaptionFontBelow
		{
			get
			{
				return captionFontBelow;
			}
			set
			{
				captionFontBelow = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The amount of space, in CM, between the bottom of the top caption and the top of the barcode.")]
		public string CaptionTopSpace
		{
			get
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = captionTopSpace.ToString("0.00", cult);
				cult = null;
				return val;
			}
			set
			{
				// The previous value is captured as a two-decimal string before parsing, and
				// restoring from it rounds the old value: for example, 0.127 comes back as 0.13.
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = captionTopSpace.ToString("0.00", cult);
				try
				{
					double v = Convert.ToDouble(value, cult);
					// Accepts 0.01 to 3 cm, and exactly 0 is raised to 0.01. Any other value, such
					// as -1 or 4, restores the rounded previous value, and so does unparsable
					// text.
					if (v >= .01 && v <= 3)
					{
						captionTopSpace = (float)v;
					}
					else if (v == 0)
					{
						captionTopSpace = .01f;
					}
					else
					{
						captionTopSpace = (float)Convert.ToDouble(val, cult);
					}
				}
				catch
				{
					captionTopSpace = (float)Convert.ToDouble(val, cult);
				}

				if (doPaint == false) return;

				this.SetFlags(false);

				// This line is reached only when DoPaint is true, because the early return above
				// skips it.
				cult = null;
			}
		}

		[Description("The amount of space, in CM, between the bottom of the barcode or HR Text and the top of the bottom caption.")]
		public string CaptionBottomSpace
		{
			get
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = captionBottomSpace.ToString("0.00", cult);
				cult = null;
				return val;
			}
			set
			{
				System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US");
				string val = captionBottomSpace.ToString("0.00", cult);
				try
				{
					// Same range and rounding rules as CaptionTopSpace: 0.01 to 3 is accepted, 0
					// becomes 0.01, and anything else restores the previous value rounded to two
					// decimals.
					double v = Convert.ToDouble(value, cult);
					if (v >= .01 && v <= 3)
					{
						captionBottomSpace = (float)v;
					}
					else if (v == 0)
					{
						captionBottomSpace = .01f;
					}
					else
					{
						captionBottomSpace = (float)Convert.ToDouble(val, cult);
					}
				}
				catch
				{
					captionBottomSpace = (float)Convert.ToDouble(val, cult);
				}

				if (doPaint == false) return;

				this.SetFlags(false);

				cult = null;
			}
		}

		[Description("The font color of the caption above the barcode.")]
		public Color CaptionTopColor
		{
			get
			{
				return captionTopColor;
			}
			set
			{
				captionTopColor = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The font color of the caption below the barcode.")]
		public Color CaptionBottomColor
		{
			get
			{
				return bottomTextColor;
			}
			set
			{
				bottomTextColor = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The alignment of the text of the caption below the barcode.")]
		public System.Drawing.StringAlignment CaptionBottomAlignment
		{
			get
			{
				return bottomTextAlignment;
			}
			set
			{
				bottomTextAlignment = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("The alignment of the text of the caption above the barcode.")]
		public System.Drawing.StringAlignment CaptionTopAlignment
		{
			get
			{
				return captionTopAlignment;
			}
			set
			{
				captionTopAlignment = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Level of error correction for PDF417 (only--not MicroPDF417) barcodes.")]
		public PDF417.ErrorCorrectionLevels PDFErrorCorrectionLevel
		{
			get
			{
				return pdfErrorCorrection;
			}
			set
			{
				pdfErrorCorrection = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Deterimines if images and UI should be updated on each property set or only once this property is set to true.")]
		public bool DoPaint
		{
			get
			{
				return doPaint;
			}
			set
			{
				// Setting false lets many properties be changed without clearing the flags.
				// Setting true then clears them once for the whole batch, and setting false never
				// touches them.
				doPaint = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}
		[Description("Converts a RGB image to 1 bit-per-pixel monochrome.")]
		public bool OneBitPerPixelImage
		{
			get
			{
				return oneBitPerPixel;
			}
			set
			{
				oneBitPerPixel = value;

				if (doPaint == false) return;

				this.SetFlags(false);
			}
		}

		[Description("Returns the name of the file created containing the image generated for an instance of the control (Read-Only).")]
		public string ImageFileName
		{
			get
			{
				return imageFileName;
			}
		}

		[Description("Deterimes the number of minutes the images created should be stored before deletion.")]
		public int ImageTimeToLive
		{
			get
			{
				return imageTimeToLive;
			}
			set
			{
				try
				{
					// Stored as given, with no range check, so zero and negative values are kept.
					imageTimeToLive = value;
				}
				catch (Exception)
				{
					imageTimeToLive = 5;
				}
			}
		}

		[Description("Determines the number of files that should be deleted, based on ImageTimeToLine, per concurrent connection.")]
		public int ImageConcurrentDeletions
		{
			get
			{
				return imageConcurrentDeletions;
			}
			set
			{
				try
				{
					// Stored as given, with no range check.
					imageConcurrentDeletions = value;
				}
				catch (Exception)
				{
					imageConcurrentDeletions = 5;
				}
			}
		}

		[Description("Determines if images should be automatically deleted from the server after being sent to the client.")]
		public bool ImageAutoDelete
		{
			get
			{
				return imageAutoDelete;
			}
			set
			{
				// Plain assignment; unlike the drawing properties, none of the image-output
				// properties from here down clear the flags.
				imageAutoDelete = value;
			}
		}

		[Description("The resolution of the image in Dots Per Inch")]
		public int ImageResolution
		{
			get
			{
				return imageResolution;
			}
			set
			{
				// Stored without validation, so zero or negative DPI values are accepted here.
				imageResolution = value;
			}
		}

		[Description("The type of image that will be generated (GIF, PNG , BMP, or JPG).")]
		public MidaDex.DatabarServerControl.DatabarBarcode.ImageTypes ImageType
		{
			get
			{
				return imageType;
			}
			set
			{
				imageType = value;
			}
		}

		[Description("Determines if the paths to where the images are saved should be the default value of use the imagePaths properties.")]
		public bool AllowCustomPaths
		{
			get
			{
				return allowCustomPaths;
			}
			set
			{
				allowCustomPaths = value;
			}
		}

		[Description("Tells the control to stream the image to the browser instead of saving it to disk.")]
		public bool StreamImage
		{
			get
			{
				return streamImage;
			}
			set
			{
				streamImage = value;
			}
		}

		[Description("Sets the absolute path, on the server, as to where the images should be saved.  This final location should match the relative path defined in ImageRelativePath.")]
		public string ImageLocalPath
		{
			get
			{
				return imageLocalPath;
			}
			// A trailing directory separator is added when missing, so file names can be appended directly.
			// An empty string throws ArgumentOutOfRangeException from Substring, and null throws
			// as well.
			set
			{
				if (value.Substring(value.Length - 1, 1) != System.IO.Path.DirectorySeparatorChar.ToString())
				{
					imageLocalPath = value + System.IO.Path.DirectorySeparatorChar;
				}
				else
				{
					imageLocalPath = value;
				}
			}
		}

		[Description("Sets the relative path to the virtual directory, on the server, as to where the images should be saved.")]
		public string ImageRelativePath
		{
			get
			{
				return imageRelativePath;
			}
			set
			{
				// A trailing "/" is added when missing, so "~/images" becomes "~/images/". An
				// empty string throws ArgumentOutOfRangeException from Substring.
				if (value.Substring(value.Length - 1, 1) != "/")
				{
					imageRelativePath = value + "/";
				}
				else
				{
					imageRelativePath = value;
				}
			}
		}
		/// <summary>
		/// Sets or clears one bit in a locked 1-bit-per-pixel bitmap, where pixels are packed eight
		/// to a byte with the leftmost pixel in the most significant bit. For x = 10 the byte is y
		/// * Stride + 1 and the mask is 0x80 &gt;&gt; 2 = 0x20, and clearing ANDs with 0xDF. The
		/// bitmap must be locked with write access, and x and y must lie inside the locked area,
		/// since no bounds check is made.
		/// </summary>
		protected void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
		{
			int index = y * bmd.Stride + (x >> 3);
			// Read-modify-write on one byte keeps the other seven pixels in that byte unchanged.
			byte p = Marshal.ReadByte(bmd.Scan0, index);
			byte mask = (byte)(0x80 >> (x & 0x7));
			if (pixel)
				p |= mask;
			else
				p &= (byte)(mask ^ 0xFF);
			Marshal.WriteByte(bmd.Scan0, index, p);
		}
	}
}
