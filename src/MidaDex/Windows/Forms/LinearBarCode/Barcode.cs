/*
 * A Windows Forms linear barcode control whose properties feed the drawing fields of its base
 * class, BarcodeGraphicsForms. Every setter stores its value and then calls Changed, which marks
 * the cached images invalid with SetImagesValid(false) and invalidates the control. OnPaint then
 * redraws through PaintEntryPoint and, when AutoSize is on, resizes the control to the symbol.
 * Changed returns at once while DoPaint is false. The remaining methods convert between symbology
 * names and values and open the properties dialog on this control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MidaDex.Windows.Forms.LinearBarCode.PropertyPage;

namespace MidaDex.Windows.Forms.LinearBarCode
{
    /// <summary>
    /// The linear barcode control. Every property change rebuilds the cached images and repaints,
    /// unless DoPaint is false; setting DoPaint back to true applies a batch of changes at once.
    /// </summary>
    public class Barcode : BarcodeGraphicsForms
    {
        /// <summary>
        /// True by default; Changed tests it before any redraw.
        /// </summary>
        private bool doPaint = true;

        public Barcode()
        {
            // SupportsTransparentBackColor lets BackColor take a transparent colour, which a
            // Control otherwise rejects with an exception; ResizeRedraw repaints on every resize.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            // Set through base rather than the BackColor override, so construction makes no call
            // to Changed for it; the ForeColor set below goes through its override and does call
            // Changed.
            base.BackColor = de;
            ForeColor = Color.Black;
        }

        /// <summary>
        /// Marks the cached images for rebuild and repaints, while DoPaint is true.
        /// </summary>
        private void Changed()
        {
            if (doPaint)
            {
                // The images are marked stale before Invalidate queues the paint, so that paint
                // rebuilds them instead of showing the cached ones.
                SetImagesValid(false);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            // Pixel units at scale 1 make drawing coordinates device pixels at the DpiX passed on.
            grfx.PageUnit = GraphicsUnit.Pixel;
            grfx.PageScale = 1f;
            // autoSize goes to the paint as well as deciding the resize below, and the resize runs
            // after the paint on the same Graphics.
            PaintEntryPoint(grfx, grfx.DpiX, autoSize, false);
            // The client size follows the painted symbol.
            if (autoSize)
                SizeControlToBarcode(grfx, this);
        }

        #region "Properties"
        [Description("While false, property changes are stored without repainting.")]
        public bool DoPaint
        {
            get { return doPaint; }
            set
            {
                // Changed runs after the store and so sees the new value: false makes it return at
                // once, while true redraws straight away even if nothing changed in the meantime.
                doPaint = value;
                Changed();
            }
        }

        [Description("The data to encode.")]
        public string DataToEncode
        {
            get { return dataToEncode; }
            set
            {
                // Null is stored as an empty string, so DataToEncode never returns null;
                // CaptionAbove and CaptionBelow do the same.
                dataToEncode = value == null ? "" : value;
                Changed();
            }
        }

        [Description("The symbology used to encode the data.")]
        public Symbologies SymbologyID
        {
            get { return symbology; }
            set
            {
                symbology = value;
                Changed();
            }
        }

        [Description("Adds the check character where it is optional (Code 39, Codabar, Interleaved 2 of 5, MSI, Code 11, Industrial and Matrix 2 of 5).")]
        public bool CheckCharacter
        {
            get { return checkCharacter; }
            set
            {
                checkCharacter = value;
                Changed();
            }
        }

        [Description("Prints the optional check character in the human readable text.")]
        public bool CheckCharacterInText
        {
            // Read and written through the base class's methods rather than a field of this class.
            get { return GetCheckCharacterInText(); }
            set
            {
                SetCheckCharacterInText(value);
                Changed();
            }
        }

        [Description("Code 128: ~NNN stands for the character of decimal code NNN, ~mNN for a mod 10 check digit of the NN characters before it.")]
        public bool ApplyTilde
        {
            get { return applyTilde; }
            set
            {
                applyTilde = value;
                Changed();
            }
        }

        [Description("Code 128 character set; Auto switches between A, B and C.")]
        public Code128CharacterSets Code128Set
        {
            get { return code128Set; }
            set
            {
                code128Set = value;
                Changed();
            }
        }

        [Description("UPC-E number system, \"0\" or \"1\", for 6-digit data.")]
        public string UPCESystem
        {
            get { return upceSystem; }
            set
            {
                upceSystem = value;
                Changed();
            }
        }

        [Description("Spaces the human readable text in groups of this many characters (0 for none).")]
        public int CharacterGrouping
        {
            get { return characterGrouping; }
            set
            {
                characterGrouping = value;
                Changed();
            }
        }

        /// <summary>
        /// Stored without a range check: with XDimensionCM at 0.03, a ratio of 2.5 makes wide
        /// elements 0.075 cm.
        /// </summary>
        [Description("Width of a wide element in narrow elements.")]
        public float NarrowToWideRatio
        {
            get { return narrowToWideRatio; }
            set
            {
                narrowToWideRatio = value;
                Changed();
            }
        }

        /// <summary>
        /// In modules, so with XDimensionCM at 0.03 a value of 2 gives bearer bars 0.06 cm thick.
        /// </summary>
        [Description("Thickness of the bearer bars over and under the bars, in modules.")]
        public int BearerBarHorizontal
        {
            get { return bearerBarHorizontal; }
            set
            {
                bearerBarHorizontal = value;
                Changed();
            }
        }

        [Description("Thickness of the bearer bars at the sides, in modules.")]
        public int BearerBarVertical
        {
            get { return bearerBarVertical; }
            set
            {
                bearerBarVertical = value;
                Changed();
            }
        }

        [Description("Height of the bars in centimetres.")]
        public float BarHeightCM
        {
            get { return barHeightCM; }
            set
            {
                barHeightCM = value;
                Changed();
            }
        }

        [Description("Width of the narrowest element in centimetres.")]
        public float XDimensionCM
        {
            get { return xDimensionCM; }
            set
            {
                xDimensionCM = value;
                Changed();
            }
        }

        [Description("Margin left and right of the barcode in centimetres.")]
        public float LeftMarginCM
        {
            get { return leftMarginCM; }
            set
            {
                leftMarginCM = value;
                Changed();
            }
        }

        [Description("Margin above and below the barcode in centimetres.")]
        public float TopMarginCM
        {
            get { return topMarginCM; }
            set
            {
                topMarginCM = value;
                Changed();
            }
        }

        [Description("Space between the bars and the human readable text in centimetres.")]
        public float TextMarginCM
        {
            get { return textMarginCM; }
            set
            {
                textMarginCM = value;
                Changed();
            }
        }

        [Description("Shows the human readable text.")]
        public bool ShowText
        {
            get { return showText; }
            set
            {
                showText = value;
                Changed();
            }
        }

        [Description("Human readable text above or below the bars.")]
        public HRTextPositions ShowTextLocation
        {
            get { return textPosition; }
            set
            {
                textPosition = value;
                Changed();
            }
        }

        [Description("Colour of the human readable text.")]
        public Color TextFontColor
        {
            get { return textFontColor; }
            set
            {
                textFontColor = value;
                Changed();
            }
        }

        [Description("Rotation of the barcode.")]
        public RotationAngles RotationAngle
        {
            get { return rotationAngle; }
            set
            {
                rotationAngle = value;
                Changed();
            }
        }

        [Description("Caption above the barcode.")]
        public string CaptionAbove
        {
            get { return captionAbove; }
            set
            {
                captionAbove = value == null ? "" : value;
                Changed();
            }
        }

        [Description("Caption below the barcode.")]
        public string CaptionBelow
        {
            get { return captionBelow; }
            set
            {
                captionBelow = value == null ? "" : value;
                Changed();
            }
        }

        [Description("Space between the caption above and the barcode in centimetres.")]
        public float CaptionTopSpace
        {
            get { return captionTopSpaceCM; }
            set
            {
                captionTopSpaceCM = value;
                Changed();
            }
        }

        [Description("Space between the barcode and the caption below in centimetres.")]
        public float CaptionBottomSpace
        {
            get { return captionBottomSpaceCM; }
            set
            {
                captionBottomSpaceCM = value;
                Changed();
            }
        }

        public StringAlignment CaptionTopAlignment
        {
            get { return captionTopAlignment; }
            set
            {
                captionTopAlignment = value;
                Changed();
            }
        }

        public StringAlignment CaptionBottomAlignment
        {
            get { return captionBottomAlignment; }
            set
            {
                captionBottomAlignment = value;
                Changed();
            }
        }

        public Color CaptionTopColor
        {
            get { return captionTopColor; }
            set
            {
                captionTopColor = value;
                Changed();
            }
        }

        public Color CaptionBottomColor
        {
            get { return captionBottomColor; }
            set
            {
                captionBottomColor = value;
                Changed();
            }
        }

        public Font CaptionFontAbove
        {
            get { return captionFontAbove; }
            set
            {
                captionFontAbove = value;
                Changed();
            }
        }

        public Font CaptionFontBelow
        {
            get { return captionFontBelow; }
            set
            {
                captionFontBelow = value;
                Changed();
            }
        }

        [Description("Font of the human readable text.")]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // base.Font is set before Changed, so the rebuilt images use the new font.
                base.Font = value;
                Changed();
            }
        }

        [Description("Colour of the bars.")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                Changed();
            }
        }

        [Description("Background colour; Transparent leaves the surface as it is.")]
        public override Color BackColor
        {
            // Reads return de; the setter writes the same value to base.BackColor so the control's
            // own background matches it.
            get { return de; }
            set
            {
                de = value;
                base.BackColor = value;
                Changed();
            }
        }

        [Description("Sizes the control to the barcode on each paint.")]
        public override bool AutoSize
        {
            // Backed by the autoSize field rather than base.AutoSize, and OnPaint reads it on
            // every paint.
            get { return autoSize; }
            set
            {
                autoSize = value;
                Changed();
            }
        }

        [Description("Resolution the images are drawn at: Printer (the printer's), Screen (the display's) or Custom (96 dpi).")]
        public Resolutions Resolution
        {
            get { return resolutionMode; }
            set
            {
                // The mode is stored before SetResolution, so the recalculation sees the new mode.
                resolutionMode = value;
                // -1 makes GetResolution work the resolution out again for the new mode.
                SetResolution(-1);
                Changed();
            }
        }

        [Description("The printer whose resolution is used when Resolution is Printer; empty for the default printer.")]
        public string ResolutionPrinterToUse
        {
            get { return printerName; }
            set
            {
                // Stored before SetResolution(-1), so in Printer mode the next resolution comes
                // from the named printer.
                printerName = value;
                SetResolution(-1);
                Changed();
            }
        }

        [Description("Saves BMP images with 1 bit per pixel.")]
        public bool OneBitPerPixelImage
        {
            get { return oneBitPerPixel; }
            set
            {
                oneBitPerPixel = value;
                Changed();
            }
        }

        [Description("Enhanced metafile of the barcode drawn at 96 dpi.")]
        public Metafile IndependentEMF
        {
            // Calls the base class's GetIndependentMetafile on every read; the property has no
            // setter.
            get { return GetIndependentMetafile(); }
        }

        #endregion

        /// <summary>
        /// The symbology of a name such as "Code128"; names are the enum names.
        /// </summary>
        public Symbologies sybologyIDfromName(string name)
        {
            // Enum.Parse matches names case-sensitively and throws ArgumentException for an
            // unknown name and ArgumentNullException for null; a digit string such as "3" is taken
            // as that numeric value even when no member has it.
            return (Symbologies)Enum.Parse(typeof(Symbologies), name);
        }

        public string symbologyNamefromID(Symbologies id)
        {
            // ToString gives the member name, which sybologyIDfromName parses back; a value with
            // no member comes out as its digits, which also parse back.
            return id.ToString();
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
            // A new dialog is built on each call and disposed once showPropertyDialogBox returns.
            frmBarcodeProperties theProperties = new frmBarcodeProperties(this, true);
            theProperties.showPropertyDialogBox(units);
            theProperties.Dispose();
        }
    }
}
