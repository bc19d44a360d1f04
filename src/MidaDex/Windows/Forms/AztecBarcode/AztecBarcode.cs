using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MidaDex.Windows.Forms.AztecBarcode.PropertyPage;

namespace MidaDex.Windows.Forms.AztecBarcode
{
    /// <summary>
    /// Explicit values stay fixed so stored settings keep their meaning after reordering.
    /// </summary>
    public enum EncodingModes : int
    {
        Auto = 0,
        Byte = 1,
        Text = 2,
        Numeric = 3
    }

    /// <summary>
    /// Values are quarter-turn counts, so degrees equal value times 90.
    /// </summary>
    public enum RotationAngles : int
    {
        Zero_Degrees = 0,
        Ninety_Degrees = 1,
        One_Hundred_Eighty_Degrees = 2,
        Two_Hundred_Seventy_Degrees = 3
    }

    public enum Resolutions : int
    {
        Printer,
        Screen,
        Custom
    }

    /// <summary>
    /// The size of the drawing area, in the unit of the Graphics it is measured on.
    /// </summary>
    public class CanvasSizes
    {
        public float Width = 0;
        public float Height = 0;
    }

    /// <summary>
    /// Windows Forms control that draws DataToEncode as an Aztec symbol, with optional captions
    /// above and below it.
    /// </summary>
    [ToolboxItem(true)]
    public class AztecBarcode : CalculateSizePaint
    {
        private bool doPaint = true;
        private Metafile independentEmf = null;

        public AztecBarcode()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Drops the cached metafile and repaints after a property change, unless DoPaint is false.
        /// </summary>
        private void Changed()
        {
            independentEmf = null;
            if (doPaint)
            {
                Invalidate();
            }
        }

        #region "Paint"
        /// <summary>
        /// Draws the symbol, its captions and the demo mark on grfx in pixels at dpi, starting at
        /// mXOffset/mYOffset. Returns false when there is nothing to encode (an error text is
        /// drawn instead).
        /// </summary>
        private bool PaintBarcode(Graphics grfx, float dpi, bool fillBackColor)
        {
            grfx.PageUnit = GraphicsUnit.Pixel;
            grfx.PageScale = 1f;
            CalculateSizesPixels(dpi / 2.54f);
            int[][] theMatrix = EncodeMatrix();
            if (theMatrix == null)
            {
                DrawErrorText(grfx, "Invalid Data for Symbology", (int)dpi, true);
                return false;
            }
            SetCaptionFont(grfx, dpi);
            CalculateCanvasSize(grfx);
            RotateTheImage(grfx);
            if (fillBackColor && backgroundColor != Color.Transparent)
            {
                using (SolidBrush back = new SolidBrush(backgroundColor))
                {
                    grfx.FillRectangle(back, mXOffset, mYOffset, CanvasSize.Width, CanvasSize.Height);
                }
            }
            PaintMatrixBarcode(grfx, theMatrix, false);
            if (captionAbove != "")
            {
                DrawTopCaption(grfx);
            }
            if (captionBelow != "")
            {
                DrawBottomCaption(grfx);
            }
            PaintDemo(grfx, dpi);
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            System.Drawing.Drawing2D.Matrix saveTransform = grfx.Transform;
            if (PaintBarcode(grfx, grfx.DpiX, false))
            {
                // The control takes the size of the symbol; at 90 and 270 degrees width and
                // height swap.
                if (rotationAngle == RotationAngles.Zero_Degrees || rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
                    ClientSize = new Size((int)Math.Ceiling(CanvasSize.Width), (int)Math.Ceiling(CanvasSize.Height));
                else
                    ClientSize = new Size((int)Math.Ceiling(CanvasSize.Height), (int)Math.Ceiling(CanvasSize.Width));
            }
            grfx.Transform = saveTransform;
            base.OnPaint(e);
        }

        /// <summary>
        /// Paints the barcode on a Graphics the caller owns (a form, a picture box, a printed
        /// page), with its top left corner at (xOffset, yOffset) in pixels.
        /// </summary>
        public void PaintOnGraphics(Graphics grfx, float xOffset, float yOffset)
        {
            // The offsets are added after the rotation, so they are turned the other way first:
            // the symbol then lands at (xOffset, yOffset) at every angle.
            switch (rotationAngle)
            {
                case RotationAngles.Zero_Degrees:
                    mXOffset = xOffset;
                    mYOffset = yOffset;
                    break;
                case RotationAngles.Ninety_Degrees:
                    mXOffset = yOffset;
                    mYOffset = -xOffset;
                    break;
                case RotationAngles.One_Hundred_Eighty_Degrees:
                    mXOffset = -xOffset;
                    mYOffset = -yOffset;
                    break;
                case RotationAngles.Two_Hundred_Seventy_Degrees:
                    mXOffset = -yOffset;
                    mYOffset = xOffset;
                    break;
            }
            GraphicsUnit saveUnit = grfx.PageUnit;
            float saveScale = grfx.PageScale;
            System.Drawing.Drawing2D.Matrix saveTransform = grfx.Transform;
            try
            {
                PaintBarcode(grfx, grfx.DpiX, true);
            }
            finally
            {
                grfx.Transform = saveTransform;
                grfx.PageUnit = saveUnit;
                grfx.PageScale = saveScale;
                mXOffset = 0;
                mYOffset = 0;
            }
        }

        /// <summary>
        /// Records the barcode, drawn at dpi, in an enhanced metafile that refers to the screen.
        /// libgdiplus (Mono) records nothing visible and cannot save the result.
        /// </summary>
        private Metafile BuildMetafile(float dpi)
        {
            Graphics refGrfx = CreateGraphics();
            IntPtr hDC = refGrfx.GetHdc();
            Metafile emf;
            try
            {
                emf = new Metafile(new System.IO.MemoryStream(), hDC);
            }
            finally
            {
                refGrfx.ReleaseHdc(hDC);
                refGrfx.Dispose();
            }
            using (Graphics grfx = Graphics.FromImage(emf))
            {
                if (backgroundColor != Color.Transparent)
                    grfx.Clear(backgroundColor);
                PaintBarcode(grfx, dpi, true);
            }
            return emf;
        }
        #endregion

        #region "Save"
        /// <summary>
        /// Saves the barcode as an image file (PNG, BMP, JPEG, GIF ...) drawn at the screen
        /// resolution. Returns false when nothing could be encoded or the file was not written.
        /// </summary>
        public bool SaveImageAs(string FileNameAndPath, ImageFormat imageFmt)
        {
            try
            {
                if (EncodeMatrix() == null)
                    return false;
                float dpi;
                using (Graphics grfx = CreateGraphics())
                {
                    dpi = grfx.DpiX;
                }
                Bitmap bmp = CreateBitmap(null, (int)dpi);
                // One bit per pixel applies to BMP files only, as with the other controls.
                if (imageFmt.Equals(ImageFormat.Bmp) && oneBitPerPixelImage)
                    bmp = OneBitPerPixel(bmp);
                if (backgroundColor == Color.Transparent)
                    bmp.MakeTransparent(Color.White);
                bmp.Save(FileNameAndPath, imageFmt);
                bmp.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the barcode as an EMF file at the screen resolution. Returns false on failure,
        /// always under Mono.
        /// </summary>
        public bool SaveMetafile(string FileNameAndPath)
        {
            try
            {
                float dpi;
                using (Graphics grfx = CreateGraphics())
                {
                    dpi = grfx.DpiX;
                }
                using (Metafile emf = BuildMetafile(dpi))
                {
                    emf.Save(FileNameAndPath);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves IndependentEMF as an EMF file. Returns false on failure, always under Mono.
        /// </summary>
        public bool SaveIndependentEMF(string FileNameAndPath)
        {
            try
            {
                IndependentEMF.Save(FileNameAndPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Encodes DataToEncode for an Aztec font: one text line per four module rows, each
        /// ending in CRLF. The control's own settings, other than those passed, are used, and
        /// none is changed. Returns "" when there is nothing to encode.
        /// </summary>
        public string FontEncoder(string DataToEncode, bool ApplyTilde, int ErrorCorrectionLevel, bool ReaderInitialization)
        {
            return FontEncodeAztec(DataToEncode, ApplyTilde, ErrorCorrectionLevel, ReaderInitialization);
        }

        /// <summary>
        /// Displays the properties dialog box for this object, in centimetres.
        /// </summary>
        public void ShowPropertiesDialogBox()
        {
            ShowPropertiesDialogBox(supportedUnits.cm);
        }

        /// <summary>
        /// Displays the properties dialog box for this object with the given unit of measure.
        /// </summary>
        public void ShowPropertiesDialogBox(supportedUnits units)
        {
            frmBarcodeProperties theProperties = new frmBarcodeProperties(this, true);
            theProperties.showPropertyDialogBox(units);
            theProperties.Dispose();
        }

        #region "Properties"
        [Description("A string representation of the data that will be encoded into the barcode.")]
        [Bindable(true)]
        public string DataToEncode
        {
            get { return UserData; }
            set { UserData = value; Changed(); }
        }

        [Description("Control generated Windows Enhanced Metafile based strictly on the sizes selected by the user (96 dpi).")]
        public Metafile IndependentEMF
        {
            get
            {
                // Built once per change, as the property page reads it several times per preview.
                if (independentEmf == null)
                    independentEmf = BuildMetafile(96f);
                return independentEmf;
            }
        }

        [Description("If true the barcode UI will be updated on each property change.")]
        public bool DoPaint
        {
            get { return doPaint; }
            set { doPaint = value; Changed(); }
        }

        [Description("The number of degrees that the image should be rotated, of the RotationAngles enum.")]
        public RotationAngles RotationAngle
        {
            get { return rotationAngle; }
            set { rotationAngle = value; Changed(); }
        }

        [Description("Determines if ~dNNN should be read as the character with ASCII code NNN.")]
        public bool ApplyTilde
        {
            get { return applyTilde; }
            set { applyTilde = value; Changed(); }
        }

        [Description("The number of linked symbols (structured append), 1 to 5.")]
        public int NumberOfSymbols
        {
            get { return inNumberOfSymbols; }
            set { inNumberOfSymbols = value; Changed(); }
        }

        [Description("The message ID of linked symbols (structured append).")]
        public string MessageAppend
        {
            get { return msgApp; }
            set { msgApp = value; Changed(); }
        }

        [Description("The percentage of error correction, 0 (automatic) to 99.")]
        public int ErrorCorrectionLevel
        {
            get { return inErrorCorrectionLevel; }
            set { inErrorCorrectionLevel = value; Changed(); }
        }

        [Description("The mode used to encode the data.")]
        public EncodingModes EncodingMode
        {
            get { return encodingMode; }
            set { encodingMode = value; Changed(); }
        }

        [Description("Converts a saved BMP image to 1 bit-per-pixel monochrome.")]
        public bool OneBitPerPixelImage
        {
            get { return oneBitPerPixelImage; }
            set { oneBitPerPixelImage = value; }
        }

        [Description("Determines the color of the barcode.")]
        public override Color ForeColor
        {
            get { return barColor; }
            set { barColor = value; Changed(); }
        }

        [Description("Determines the background color of the barcode.")]
        public override Color BackColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; base.BackColor = value; Changed(); }
        }

        [Description("The width of a module of the barcode, in cm. This is commonly called the X dimension.")]
        public float XDimensionCM
        {
            get { return inXDimensionCM; }
            set { inXDimensionCM = value; Changed(); }
        }

        [Description("Margin between the left side of the control's drawing area and the barcode, in cm.")]
        public float LeftMarginCM
        {
            get { return inLeftMarginCM; }
            set { inLeftMarginCM = value; Changed(); }
        }

        [Description("Margin between the top of the control's drawing area and the barcode, in cm.")]
        public float TopMarginCM
        {
            get { return inTopMarginCM; }
            set { inTopMarginCM = value; Changed(); }
        }

        [Description("The caption to be placed above the barcode.")]
        public string CaptionAbove
        {
            get { return captionAbove; }
            set { captionAbove = value; Changed(); }
        }

        [Description("The caption to be placed below the barcode.")]
        public string CaptionBelow
        {
            get { return captionBelow; }
            set { captionBelow = value; Changed(); }
        }

        [Description("The font of the caption above the barcode.")]
        public Font CaptionFontAbove
        {
            get { return captionFontAbove; }
            set { captionFontAbove = value; Changed(); }
        }

        [Description("The font of the caption below the barcode.")]
        public Font CaptionFontBelow
        {
            get { return captionFontBelow; }
            set { captionFontBelow = value; Changed(); }
        }

        [Description("The space, in cm, between the top caption and the barcode.")]
        public float CaptionTopSpace
        {
            get { return inCaptionTopSpace; }
            set { inCaptionTopSpace = value; Changed(); }
        }

        [Description("The space, in cm, between the barcode and the bottom caption.")]
        public float CaptionBottomSpace
        {
            get { return inCaptionBottomSpace; }
            set { inCaptionBottomSpace = value; Changed(); }
        }

        [Description("The font color of the caption above the barcode.")]
        public Color CaptionTopColor
        {
            get { return captionTopColor; }
            set { captionTopColor = value; Changed(); }
        }

        [Description("The font color of the caption below the barcode.")]
        public Color CaptionBottomColor
        {
            get { return captionBottomColor; }
            set { captionBottomColor = value; Changed(); }
        }

        [Description("The alignment of the text of the caption above the barcode.")]
        public StringAlignment CaptionTopAlignment
        {
            get { return captionTopAlignment; }
            set { captionTopAlignment = value; Changed(); }
        }

        [Description("The alignment of the text of the caption below the barcode.")]
        public StringAlignment CaptionBottomAlignment
        {
            get { return captionBottomAlignment; }
            set { captionBottomAlignment = value; Changed(); }
        }
        #endregion
    }
}
