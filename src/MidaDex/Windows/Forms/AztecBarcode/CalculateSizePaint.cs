/*
 * Renders the two-dimensional module matrix returned by the inherited EncodeMatrix into a bitmap,
 * with margins, optional captions above and below, a sometimes-drawn demo overlay and a final
 * rotation. Sizes are held in centimetres (the module width also in mils). CalculateSizesPixels
 * turns them into pixels, and CalculateSizesInches into inches, storing them in shared fields that
 * the sizing and painting methods read. CreateBitmap fixes the order: convert sizes, encode, build
 * caption fonts, size the canvas, paint matrix, captions and demo, then rotate. OneBitPerPixel can
 * reduce such a bitmap to a 1-bit indexed image.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace MidaDex.Windows.Forms.AztecBarcode
{
    public class CalculateSizePaint : AztecBarcodeEncoder
    {
        internal String DemoText = "DEMO";

        /// <summary>
        /// Offsets added to the drawing origin by the captions, demo text, error text and
        /// pixel-mode matrix painting.
        /// </summary>
        internal float mXOffset = 0;
        internal float mYOffset = 0;
        internal float IMBTextXCoord = 0;
        internal bool oneBitPerPixelImage = false;

        /// <summary>
        /// Applied by CreateBitmap after painting, by rotating the finished bitmap, so every
        /// drawing step works on the unrotated layout.
        /// </summary>
        internal RotationAngles rotationAngle = RotationAngles.Zero_Degrees;

        internal Color backgroundColor = Color.White;
        internal Color barColor = Color.Black;

        /// <summary>
        /// Caption line heights set by SetCaptionFont: pixels when the page unit is Pixel, inches
        /// otherwise.
        /// </summary>
        internal float CaptionTextFontHeightAbove = 0;
        internal float CaptionTextFontHeightBelow = 0;

        /// <summary>
        /// User-chosen caption fonts. SetCaptionFont derives the actual drawing fonts from them for
        /// the current resolution.
        /// </summary>
        internal Font captionFontAbove = new Font("Arial", 10f, GraphicsUnit.Pixel);
        internal Font captionFontBelow = new Font("Arial", 10f, GraphicsUnit.Pixel);
        /// <summary>
        /// Owned by this class: SetCaptionFont disposes the previous instance before replacing it.
        /// </summary>
        private Font actualCaptionFontAbove = null;
        private Font actualCaptionFontBelow = null;
        /// <summary>
        /// Margins and caption gaps in centimetres. The caption gaps are limited to 0..3 by their
        /// properties.
        /// </summary>
        private float leftMarginCM = 0.2f;
        private float topMarginCM = 0.2f;
        private float captionTopSpace = 0.1f;
        private float captionBottomSpace = 0.1f;
        /// <summary>
        /// Module width in centimetres, kept in step with the mils value at 1 mil = 0.00254 cm, so
        /// 0.06 cm is about 23.62 mils.
        /// </summary>
        private float X_Dimension = 0.06f;
        private float X_Dimension_Mils = 0.06f / 0.00254f;

        internal float XCoordForBar = 0;

        internal String captionAbove = "";
        internal String captionBelow = "";

        /// <summary>
        /// Full output size before rotation, set by CalculateCanvasSize (or by DrawErrorText for
        /// error text).
        /// </summary>
        internal CanvasSizes CanvasSize = new CanvasSizes();
        /// <summary>
        /// These fields hold pixels after CalculateSizesPixels but inches after
        /// CalculateSizesInches; readers must know which was called last.
        /// </summary>
        internal float captionTopSpacePixels = 0;
        internal float captionBottomSpacePixels = 0;

        internal Color captionTopColor = Color.Black;
        internal Color captionBottomColor = Color.Black;

        internal StringAlignment captionTopAlignment= StringAlignment.Center;
        internal StringAlignment captionBottomAlignment = StringAlignment.Center;

        internal float topMarginPixels = 0;
        internal float leftMarginPixels = 0;
        internal float XDimensionPixels = 0;

        internal Font DemoFont = new Font("Arial", 10f, GraphicsUnit.Pixel);
        /// <summary>
        /// Holds the last 1-bit image built by OneBitPerPixel.
        /// </summary>
        private Bitmap bm = null;

        //******************************************************************************
        //Top Margin Height
        internal float inTopMarginCM
        {
            get
            {
                // getDeci truncates to three decimals, so 0.12345 reads back as 0.123.
                return getDeci(topMarginCM, 1000, 1000);
            }
            set
            {
                topMarginCM = value;
            }
        }
        internal float inLeftMarginCM
        {
            get
            {
                return getDeci(leftMarginCM, 1000, 1000);
            }
            set
            {
                leftMarginCM = value;
            }
        }
        internal float inXDimensionMILS
        {
            get
            {
                // Truncated to four decimals on read.
                return getDeci(X_Dimension_Mils, 10000, 10000);
            }
            set
            {
                float backValue = X_Dimension_Mils;
                // Values below 1 mil are rejected and the previous width kept; accepted values
                // also update the centimetre width.
                if (value >= 1)
                {
                    X_Dimension_Mils = value;
                    X_Dimension = X_Dimension_Mils * 0.00254f;
                }
                else
                {
                    X_Dimension_Mils = backValue;
                    X_Dimension = X_Dimension_Mils * 0.00254f;
                }
            }
        }
        internal float inXDimensionCM
        {
            get
            {
                return getDeci(X_Dimension, 10000, 10000);
            }
            set
            {
                float backValue = X_Dimension;
                // Widths below 0.0001 cm are rejected; accepted values also update the mils width,
                // e.g. 0.0254 cm gives 10 mils.
                if (value >= 0.0001)
                {
                    X_Dimension = value;
                    X_Dimension_Mils = value / 0.00254f;
                }
                else
                {
                    X_Dimension = backValue;
                    X_Dimension_Mils = X_Dimension / 0.00254f;
                }
            }
        }
        internal float inCaptionBottomSpace
        {
            get
            {
                return getDeci(captionBottomSpace, 100, 100);
            }
            set
            {
                float backValue = captionBottomSpace;
                // Gaps outside 0..3 cm are ignored and the current value stays.
                if (value >= 0 && value <= 3)
                    captionBottomSpace = value;
                else
                    captionBottomSpace = backValue;
            }
        }
        internal float inCaptionTopSpace
        {
            get
            {
                return getDeci(captionTopSpace, 100, 100);
            }
            set
            {
                float backValue = captionTopSpace;
                if (value >= 0 && value <= 3)
                    captionTopSpace = value;
                else
                    captionTopSpace = backValue;
            }
        }
        /// <summary>
        /// PixelResolution is pixels per centimetre; CreateBitmap passes dpi / 2.54. At 300 dpi
        /// (118.11 px/cm) a 0.06 cm module gives 7.09, rounded to 7 px, and a 0.2 cm margin gives
        /// 23.6, rounded to 24 px.
        /// </summary>
        internal void CalculateSizesPixels(float PixelResolution)
        {
            captionTopSpacePixels = (float)Math.Round((double)(captionTopSpace * PixelResolution), 0);
            if (captionTopSpacePixels < 0)
                captionTopSpacePixels = 0;

            captionBottomSpacePixels = (float)Math.Round((double)(captionBottomSpace * PixelResolution), 0);
            if (captionBottomSpacePixels < 0)
                captionBottomSpacePixels = 0;

            float tX_DimensionPixels = X_Dimension * PixelResolution;
            XDimensionPixels = (float)Math.Round((double)tX_DimensionPixels, 0);
            // A module narrower than half a pixel would round to 0, so it is raised to 1 px to
            // keep the symbol visible.
            if (XDimensionPixels < 1)
                XDimensionPixels = 1;


            topMarginPixels = (float)Math.Round((double)(topMarginCM * PixelResolution), 0);
            if (topMarginPixels < 0)
                topMarginPixels = 0;

            leftMarginPixels = (float)Math.Round((double)(leftMarginCM * PixelResolution), 0);
            if (leftMarginPixels < 0)
                leftMarginPixels = 0;

        }
        /// <summary>
        /// Same fields as CalculateSizesPixels but filled with inches (cm / 2.54), for drawing with
        /// an Inch page unit; no rounding or clamping is done.
        /// </summary>
        internal void CalculateSizesInches()
        {

            captionTopSpacePixels = captionTopSpace / 2.54f;

            captionBottomSpacePixels = captionBottomSpace / 2.54f;

            XDimensionPixels = X_Dimension / 2.54f;

            topMarginPixels = topMarginCM / 2.54f;

            leftMarginPixels = leftMarginCM / 2.54f;


        }

        /// <summary>
        /// A caption block counts only when its text is non-empty; it adds the font height plus the
        /// gap.
        /// </summary>
        private float getCaptionAboveHeight()
        {
            if (captionAbove.Length != 0)
                return CaptionTextFontHeightAbove + captionTopSpacePixels;
            else
                return 0;
        }

        /// <summary>
        /// Returns a new 1-bit indexed image in which pixels brighter than 0.5 (HSL brightness) set
        /// their bit and all others stay 0. Input not already in 32bppPArgb is first redrawn into a
        /// 32bppPArgb copy, and the passed bitmap is then disposed, so callers must not reuse it.
        /// </summary>
        internal Bitmap OneBitPerPixel(Bitmap bmpPicture)
        {

            Bitmap tempBitmap = bmpPicture;
            Bitmap convertedBitmap;
            Graphics tG;
            //*****************************************************
            if (tempBitmap.PixelFormat != PixelFormat.Format32bppPArgb)
            {
                convertedBitmap = new Bitmap(tempBitmap.Width, tempBitmap.Height, PixelFormat.Format32bppPArgb);
                tG = Graphics.FromImage(convertedBitmap);
                tG.DrawImage(tempBitmap, new Rectangle(0, 0, tempBitmap.Width, tempBitmap.Height), 0, 0, tempBitmap.Width, tempBitmap.Height, GraphicsUnit.Pixel);
                tempBitmap.Dispose();
                tG.Dispose();
                tempBitmap = convertedBitmap;

            }
            //*****************************************************
            bmpPicture = tempBitmap;
            BitmapData origData = tempBitmap.LockBits(new Rectangle(0, 0, tempBitmap.Width, tempBitmap.Height),
                ImageLockMode.ReadOnly, tempBitmap.PixelFormat);
            // The new 1bpp buffer starts with every bit cleared, which is why only bright pixels
            // are written below.
            bm = new Bitmap(bmpPicture.Width, bmpPicture.Height, PixelFormat.Format1bppIndexed);
            BitmapData newData = bm.LockBits(new Rectangle(0, 0, bm.Width, bm.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            int x; //NB: this MUST be an int
            for (int y = 0; y < tempBitmap.Height; y++)
            {
                for (x = 0; x < tempBitmap.Width; x++)
                {
                    // Each 32-bit pixel occupies 4 bytes stored blue, green, red, alpha, so red
                    // sits at offset 2 and blue at 0. Stride is used for the row start because
                    // rows may be padded.
                    int byteIndexOfCurrentPixelInOrigData = (y * origData.Stride) + (x * 4);

                    byte pixelR = Marshal.ReadByte(origData.Scan0, byteIndexOfCurrentPixelInOrigData + 2);
                    byte pixelG = Marshal.ReadByte(origData.Scan0, byteIndexOfCurrentPixelInOrigData + 1);
                    byte pixelB = Marshal.ReadByte(origData.Scan0, byteIndexOfCurrentPixelInOrigData + 0);
                    Color pixelColor = Color.FromArgb(pixelR, pixelG, pixelB);

                    bool isBright;

                    if (pixelColor.GetBrightness() > 0.5f)
                        isBright = true;
                    else
                        isBright = false;

                    if (isBright == true)
                        SetIndexedPixel(x, y, newData, true);
                }//Next x
            }//Next y

            bm.UnlockBits(newData);
            tempBitmap.UnlockBits(origData);
            return bm;
        }
        /// <summary>
        /// Packs pixels most significant bit first, eight per byte. For x = 10 the byte is row
        /// start + 1 and the mask is 0x80 &gt;&gt; 2 = 0x20. True sets the bit and false clears it,
        /// leaving the other seven bits unchanged.
        /// </summary>
        protected void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            int index = y * bmd.Stride + (x >> 3);
            byte p = Marshal.ReadByte(bmd.Scan0, index);
            byte mask = (byte)(0x80 >> (x & 0x7));

            if (pixel) p |= mask;
            else p &= (byte)(mask ^ 0xff);
            Marshal.WriteByte(bmd.Scan0, index, p);
        }
        /// <summary>
        /// Scales the family's design-unit descent to the font's size and truncates. With descent
        /// 400, em height 2000 and size 20, this gives 4.
        /// </summary>
        internal int GetFontDescentInPixels(Font FontToCheck)
        {
            int desc = FontToCheck.FontFamily.GetCellDescent(FontStyle.Regular);
            return (int)(FontToCheck.Size * desc / FontToCheck.FontFamily.GetEmHeight(FontStyle.Regular));
        }
        /// <summary>
        /// Line height at the given resolution, truncated, plus the descent, giving extra room
        /// below the baseline.
        /// </summary>
        internal int GetFontHeightPixels(Font inFont, float res)
        {

            return (int)inFont.GetHeight(res) + GetFontDescentInPixels(inFont);

        }

        /// <summary>
        /// Rebuilds the above and below drawing fonts and their line heights for the target
        /// Graphics. Inch page units keep the font size in its default unit. Other units convert
        /// the size to pixels as size * 96/72 * max(1, dpi/96). At 300 dpi a size of 10 gives 13.33
        /// * 3.125 = 41.67, truncated to 41 px. If a font cannot be created, the code falls back to
        /// Arial.
        /// </summary>
        internal void SetCaptionFont(Graphics grfx, float fltResolution)
        {
            if (actualCaptionFontAbove != null)
                actualCaptionFontAbove.Dispose();

            if (grfx.PageUnit == GraphicsUnit.Inch)
            {
                try
                {
                    actualCaptionFontAbove = new Font(captionFontAbove.Name, captionFontAbove.Size, captionFontAbove.Style);
                }
                catch
                {
                    actualCaptionFontAbove = new Font("Arial", 10f);

                }

            }
            else
            {
                //*************************
                float fontSize;
                float fontConversion;
                float fontDPI;
                int pixelFontSize;

                //*************************
                fontSize = captionFontAbove.Size;
                fontConversion = 72f / fontSize;
                fontDPI = fltResolution / 96f;
                // Below 96 dpi the scale is held at 1, so fonts never shrink under their 96-dpi
                // pixel size.
                if (fontDPI < 1)
                    fontDPI = 1;
                pixelFontSize = (int)((96f / fontConversion) * fontDPI);
                try
                {
                    actualCaptionFontAbove = new Font(captionFontAbove.Name, pixelFontSize, captionFontAbove.Style, GraphicsUnit.Pixel);
                }
                catch
                {
                    actualCaptionFontAbove = new Font("Arial", pixelFontSize, GraphicsUnit.Pixel);

                }

            }
            float tHeight;
            float pageUnitSize;
            float pageUnitSpacing;
            if (grfx.PageUnit == GraphicsUnit.Pixel)
            {
                CaptionTextFontHeightAbove = (int)actualCaptionFontAbove.GetHeight(fltResolution);
                CaptionTextFontHeightAbove += GetFontDescentInPixels(actualCaptionFontAbove);
            }
            else
            {
                // For non-pixel units the height in inches is the line spacing in design units *
                // size / 72 / em height, taken from the configured font rather than the derived
                // one.
                pageUnitSpacing = captionFontAbove.FontFamily.GetLineSpacing(captionFontAbove.Style);
                pageUnitSize = captionFontAbove.FontFamily.GetEmHeight(captionFontAbove.Style);
                tHeight = captionFontAbove.Size;
                CaptionTextFontHeightAbove = pageUnitSpacing * (tHeight / 72 / pageUnitSize);
            }
            ////////////////////////////////////////////
            //BELOW
            ///////////////////////////////////////////
            if (actualCaptionFontBelow != null)
                actualCaptionFontBelow.Dispose();
            if (grfx.PageUnit == GraphicsUnit.Inch)
            {
                try
                {
                    actualCaptionFontBelow = new Font(captionFontBelow.Name, captionFontBelow.Size, captionFontBelow.Style);
                }
                catch
                {
                    actualCaptionFontBelow = new Font("Arial", 10f);

                }

            }
            else
            {
                //*************************
                float fontSize;
                float fontConversion;
                float fontDPI;
                int pixelFontSize;

                //*************************
                fontSize = captionFontBelow.Size;
                fontConversion = 72f / fontSize;
                fontDPI = fltResolution / 96f;
                if (fontDPI < 1)
                    fontDPI = 1;
                pixelFontSize = (int)((96f / fontConversion) * fontDPI);
                try
                {
                    actualCaptionFontBelow = new Font(captionFontBelow.Name, pixelFontSize, captionFontBelow.Style, GraphicsUnit.Pixel);
                }
                catch
                {
                    actualCaptionFontBelow = new Font("Arial", pixelFontSize, GraphicsUnit.Pixel);

                }

            }
            if (grfx.PageUnit == GraphicsUnit.Pixel)
            {
                CaptionTextFontHeightBelow = (int)actualCaptionFontBelow.GetHeight(fltResolution);
                CaptionTextFontHeightBelow += GetFontDescentInPixels(actualCaptionFontBelow);
            }
            else
            {
                pageUnitSpacing = captionFontBelow.FontFamily.GetLineSpacing(captionFontBelow.Style);
                pageUnitSize = captionFontBelow.FontFamily.GetEmHeight(captionFontBelow.Style);
                tHeight = captionFontBelow.Size;
                CaptionTextFontHeightBelow = pageUnitSpacing * (tHeight / 72 / pageUnitSize);
            }
        }
        /// <summary>
        /// Truncates toward zero at 1/divI precision, then divides by divF. With 1000, 0.2019
        /// becomes 201 / 1000 = 0.201.
        /// </summary>
        private float getDeci(float val, float divF, int divI)
        {
            return ((int)(val * divI)) / divF;
        }

        /// <summary>
        /// Draws the top caption in a band one caption line tall at the top margin, spanning the
        /// full canvas width, so the alignment setting places it horizontally across the canvas.
        /// Smoothing and text hint are restored afterwards.
        /// </summary>
        internal void DrawTopCaption(Graphics grfx)
        {
            SmoothingMode oldSmoothingMode = grfx.SmoothingMode;
            TextRenderingHint oldTextRenderingHint = grfx.TextRenderingHint;
            grfx.TextContrast = 6;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            SolidBrush drawingbrush = new SolidBrush(captionTopColor);

            RectangleF textSizes = new RectangleF(mXOffset, mYOffset + topMarginPixels,
                CanvasSize.Width, CaptionTextFontHeightAbove);
            StringFormat drawFormat = StringFormat.GenericTypographic;
            drawFormat.Alignment = captionTopAlignment;
            drawFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            grfx.DrawString(captionAbove, actualCaptionFontAbove, drawingbrush, textSizes, drawFormat);

            drawingbrush.Dispose();
            drawingbrush = null;
            drawFormat.Dispose();
            grfx.SmoothingMode = oldSmoothingMode;
            grfx.TextRenderingHint = oldTextRenderingHint;
        }

        internal void DrawBottomCaption(Graphics grfx)
        {
            SmoothingMode oldSmoothingMode = grfx.SmoothingMode;
            TextRenderingHint oldTextRenderingHint = grfx.TextRenderingHint;
            grfx.TextContrast = 6;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            SolidBrush drawingbrush = new SolidBrush(backgroundColor);
            // The caption's top edge is the top margin, plus the top caption block if present,
            // plus the bottom gap, plus the symbol height. For example, 24 + 12 + 27 * 7 = 225,
            // then 226 in pixel mode, where the extra pixel keeps the text clear of the last
            // module row.
            float captionBottomHeight = 0;
            captionBottomHeight += topMarginPixels;
            if (captionAbove != "")
                captionBottomHeight += captionTopSpacePixels + CaptionTextFontHeightAbove;
            if (captionBelow != "")
                captionBottomHeight += captionBottomSpacePixels;
            captionBottomHeight += (XDimensionPixels * rows);
            if (grfx.PageUnit == GraphicsUnit.Pixel)
                captionBottomHeight++;
            RectangleF textSizes = new RectangleF(mXOffset, captionBottomHeight + mYOffset,
                CanvasSize.Width
                , CaptionTextFontHeightBelow);
            StringFormat drawFormat = StringFormat.GenericTypographic;
            drawFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            drawFormat.Alignment = captionBottomAlignment;

            // The brush is created with the background colour and recoloured here before drawing.
            drawingbrush.Color = captionBottomColor;

            grfx.DrawString(captionBelow, actualCaptionFontBelow, drawingbrush, textSizes, drawFormat);

            drawingbrush.Dispose();
            drawingbrush = null;
            grfx.SmoothingMode = oldSmoothingMode;
            grfx.TextRenderingHint = oldTextRenderingHint;
        }

        /// <summary>
        /// Overlays the text DEMO only when a Random seeded with the current second yields more
        /// than 0.6, so outputs made in the same second agree. The font size in points is the
        /// module width in cm * 130 (0.06 cm gives 7.8), scaled to pixels as in SetCaptionFont. At
        /// 300 dpi that is about 32 px.
        /// </summary>
        internal void PaintDemo(Graphics grfx, float fltResolution)
        {
            var rnd = new Random(DateTime.Now.Second);
            double dblProbability = rnd.NextDouble();

            if (dblProbability > .6)
            {
                String DemoText = "DEMO";
                Font lclFont = null;
                SolidBrush lclBrush = new SolidBrush(backgroundColor);
                StringFormat drawFormat = StringFormat.GenericTypographic;
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

                grfx.SmoothingMode = SmoothingMode.AntiAlias;
                grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                float fontSize;
                float fontConversion;
                float fontDPI;
                int pixelFontSize;

                //*************************
                fontSize = inXDimensionCM * 130F;
                fontConversion = 72f / fontSize;
                fontDPI = fltResolution / 96f;

                if (fontDPI < 1)
                    fontDPI = 1;
                pixelFontSize = (int)((96f / fontConversion) * fontDPI);
                lclFont = new Font(DemoFont.Name, pixelFontSize, DemoFont.Style, GraphicsUnit.Pixel);

                float DemoWidth = MeasureStringOnPageUnits(grfx, lclFont, DemoText);
                float DemoHeight = 0;
                if (grfx.PageUnit == GraphicsUnit.Pixel)
                {
                    DemoHeight = lclFont.GetHeight(fltResolution);
                }
                else
                {
                    float pageUnitSpacing = lclFont.FontFamily.GetLineSpacing(lclFont.Style);
                    float pageUnitSize = lclFont.FontFamily.GetEmHeight(lclFont.Style);
                    float tHeight = lclFont.Size;
                    DemoHeight = pageUnitSpacing * (tHeight / 72 / pageUnitSize);
                }

                // The text is first centred on the whole canvas, then shifted by half of each
                // caption block so it centres on the symbol area instead.
                float demoXCoord = ((CanvasSize.Width - DemoWidth) / 2);
                float demoYCoord = ((CanvasSize.Height - DemoHeight) / 2);
                if (captionBelow != "" && captionAbove == "")
                {
                    demoYCoord -= (captionBottomSpacePixels + CaptionTextFontHeightBelow) / 2;
                }
                else if (captionAbove != "" && captionBelow == "")
                {
                    demoYCoord += (captionTopSpacePixels + CaptionTextFontHeightAbove) / 2;
                }
                else if (captionAbove != "" && captionBelow != "")
                {
                    demoYCoord -= (captionBottomSpacePixels + CaptionTextFontHeightBelow) / 2;
                    demoYCoord += (captionTopSpacePixels + CaptionTextFontHeightAbove) / 2;
                }
                RectangleF Demorect = new RectangleF(demoXCoord + mXOffset, demoYCoord + mYOffset, DemoWidth, DemoHeight);
                // Filling with the background colour first blanks the modules behind the text so
                // it stays readable.
                grfx.FillRectangle(lclBrush, Demorect);

                lclBrush.Color = Color.Black;
                grfx.DrawString(DemoText, lclFont, lclBrush, Demorect, drawFormat);

                lclFont.Dispose();
                lclFont = null;
                lclBrush.Dispose();
                lclBrush = null;

            }


        }

        /// <summary>
        /// Moves the origin before rotating so the turned drawing lands in positive coordinates. At
        /// 90 degrees a point (x, y) maps to (Height - y, x). Zero degrees leaves the transform
        /// unchanged.
        /// </summary>
        public void RotateTheImage(Graphics grfx)
        {
            switch (rotationAngle)
            {

                case RotationAngles.Ninety_Degrees:
                    grfx.TranslateTransform(CanvasSize.Height, 0);
                    grfx.RotateTransform(90);
                    break;
                case RotationAngles.One_Hundred_Eighty_Degrees:
                    grfx.TranslateTransform(CanvasSize.Width, CanvasSize.Height);
                    grfx.RotateTransform(180);
                    break;
                case RotationAngles.Two_Hundred_Seventy_Degrees:
                    grfx.TranslateTransform(0, CanvasSize.Width);
                    grfx.RotateTransform(270);
                    break;


            }
        }

        /// <summary>
        /// Pixel widths are truncated to whole pixels; other units keep the fractional width.
        /// </summary>
        internal float MeasureStringOnPageUnits(Graphics lclGrfx, Font lclFont, String StringToMeasure)
        {
            SizeF sz = lclGrfx.MeasureString(StringToMeasure, lclFont);
            if (lclGrfx.PageUnit == GraphicsUnit.Pixel)
                return (int)sz.Width;

            else
                return sz.Width;

        }

        /// <summary>
        /// The bitmap argument is replaced by a freshly allocated canvas, and the resolution is in
        /// dots per inch. If the canvas cannot be allocated, a small bitmap holding a message text
        /// is returned instead of the symbol.
        /// </summary>
        internal Bitmap CreateBitmap(Bitmap bmpPicture, int resolution)
        {
            Graphics grfx = null;

            //************************
            //Calculate sizes in pixels
            CalculateSizesPixels(resolution / 2.54f);



            //******************
            int[][] theMatrix = EncodeMatrix();
            //******************
            //Get Canvas Size
            //******************

            //create one pixel picture
            Bitmap picDot = new Bitmap(1, 1);
            picDot.SetResolution(resolution, resolution);

            grfx = Graphics.FromImage(picDot);
            grfx.PageUnit = GraphicsUnit.Pixel;
            grfx.PageScale = 1;
            // Caption heights must exist before CalculateCanvasSize adds them to the height.
            SetCaptionFont(grfx, resolution);

            CalculateCanvasSize(grfx);
            picDot = null;
            //******************
            try
            {
                bmpPicture = new Bitmap((int)CanvasSize.Width, (int)CanvasSize.Height);
                bmpPicture.SetResolution(resolution, resolution);
            }
            catch
            {
                String errStr = "The pixel size of the image has been exceeded. Please reduce the values of either the Xdimension, or the Image Resolution.";

                float TheTextHeight = grfx.MeasureString(errStr, captionFontBelow).Height;
                float TheTextWidth = grfx.MeasureString(errStr, captionFontBelow).Width;
                picDot = new Bitmap((int)TheTextWidth, (int)TheTextHeight);
                picDot.SetResolution(resolution, resolution);
                grfx = Graphics.FromImage(picDot);
                grfx.PageUnit = GraphicsUnit.Pixel;
                grfx.PageScale = 1;
                grfx.FillRectangle(new SolidBrush(Color.White), 0, 0, TheTextWidth, TheTextHeight);
                grfx.DrawString(errStr, captionFontBelow, new SolidBrush(Color.Black), 0, 0);
                return picDot;
            }

            grfx.Dispose();
            grfx = null;

            grfx = Graphics.FromImage(bmpPicture);

            // A transparent background is replaced by white when clearing, although modules still
            // paint with backgroundColor.
            if (backgroundColor != Color.Transparent)
                grfx.Clear(backgroundColor);
            else
                grfx.Clear(Color.White);
            grfx.PageUnit = GraphicsUnit.Pixel;
            grfx.PageScale = 1f;

            PaintMatrixBarcode(grfx, theMatrix, false);
            if (captionAbove != "")
            {
                DrawTopCaption(grfx);
            }
            if (captionBelow != "")
            {

                DrawBottomCaption(grfx);
            }

            PaintDemo(grfx, resolution);
            // Rotation happens on the finished bitmap, so for 90 and 270 degrees the output width
            // and height are swapped relative to CanvasSize.
            switch (rotationAngle)
            {

                case RotationAngles.Ninety_Degrees:


                    bmpPicture.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case RotationAngles.One_Hundred_Eighty_Degrees:


                    bmpPicture.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case RotationAngles.Two_Hundred_Seventy_Degrees:


                    bmpPicture.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;


            }

            grfx.Dispose();
            grfx = null;
            return bmpPicture;
        }

        //*************************************
        //  Draw Error text                   *
        //*************************************
        internal void DrawErrorText(Graphics grfx, String TextToDraw, Int32 resolution, bool doPaint)
        {
            Brush textBrush = new SolidBrush(barColor);
            SetCaptionFont(grfx, resolution);
            Font captionFont = actualCaptionFontAbove;
            CanvasSize.Width = grfx.MeasureString(TextToDraw, captionFont).Width;
            CanvasSize.Height = grfx.MeasureString(TextToDraw, captionFont).Height;
            if (grfx.PageUnit == GraphicsUnit.Inch)
                grfx.PageUnit = GraphicsUnit.Pixel;
            RectangleF textSizes = new RectangleF(mXOffset, mYOffset, CanvasSize.Width, CanvasSize.Height);
            if (doPaint == true)
            {
                grfx.FillRectangle(new SolidBrush(backgroundColor), textSizes);
                grfx.DrawString(TextToDraw, captionFont, textBrush, textSizes);
            }
            textBrush.Dispose();
            textBrush = null;
            captionFont.Dispose();
            captionFont = null;
        }

        //*************************************
        //*************************************

        internal void CalculateCanvasSize(Graphics grfx)
        {
            // Base size is the symbol plus a margin on each side, e.g. 2 * 24 + 7 * 27 = 237 px
            // wide, with each present caption block added to the height.
            CanvasSize.Width = leftMarginPixels * 2f + (XDimensionPixels * cols);
            CanvasSize.Height = topMarginPixels * 2f + (XDimensionPixels * rows);
            if (captionAbove != "")
                CanvasSize.Height += captionTopSpacePixels + CaptionTextFontHeightAbove;
            if (captionBelow != "")
                CanvasSize.Height += captionBottomSpacePixels + CaptionTextFontHeightBelow;



            /////////////////
            float symbolWidth = CanvasSize.Width - (2f * leftMarginPixels);
            float StringWidth = 0;
            //************************
            //ADD TO WIDTH IF too narrow
            //adjust margin as required
            //************************
            if (captionBelow != "")
            {
                // A caption wider than the canvas widens it and recentres the symbol. A 300 px
                // caption with a 189 px symbol gives a margin of (300 - 189) / 2 = 55.5.
                // PaintMatrixBarcode reads this changed margin. The above caption is checked
                // against the already widened width, so the result is the widest of the three.
                if (CanvasSize.Width < (StringWidth = getStringSize(grfx, captionBelow, actualCaptionFontBelow).Width))
                {
                    CanvasSize.Width = StringWidth;
                    leftMarginPixels = (CanvasSize.Width - symbolWidth) / 2f;

                }

            }
            if (captionAbove != "")
            {
                if (CanvasSize.Width < (StringWidth = getStringSize(grfx, captionAbove, actualCaptionFontAbove).Width))
                {
                    CanvasSize.Width = StringWidth;
                    leftMarginPixels = (CanvasSize.Width - symbolWidth) / 2f;

                }

            }



            /////////////////
        }

        /// <summary>
        /// In inch mode the margins are used unrounded and without the offsets; in pixel mode they
        /// are truncated to whole pixels and the offsets are added.
        /// </summary>
        internal void PaintMatrixBarcode(Graphics grfx, int[][] bitmapToDraw, bool bRotate)
        {
            float curXCoord = 0f;
            float curYCoord = 0f;
            if (grfx.PageUnit == GraphicsUnit.Inch)
            {


                curXCoord = leftMarginPixels;

                curYCoord = topMarginPixels;
            }
            else
            {


                curXCoord = (int)leftMarginPixels + mXOffset;

                curYCoord = (int)topMarginPixels + mYOffset;
            }


            /////////////////////////////
            if (captionAbove != "")
            {
                // The symbol starts below the top caption block when one is present, matching the
                // offsets used by DrawBottomCaption.
                curYCoord += captionTopSpacePixels + CaptionTextFontHeightAbove;

            }
            //*****************
            for (int row = 0; row < rows; row++)
            {
                // Any non-zero cell is painted as a bar. Zero cells are painted with the
                // background, so the symbol area is fully covered regardless of what was drawn
                // there before.
                for (int col = 0; col < cols; col++)
                    if (bitmapToDraw[row][col] != 0)
                        grfx.FillRectangle(new SolidBrush(barColor), curXCoord + (XDimensionPixels * col), curYCoord + (XDimensionPixels * row), XDimensionPixels, XDimensionPixels);
                    else
                        grfx.FillRectangle(new SolidBrush(backgroundColor), curXCoord + (XDimensionPixels * col), curYCoord + (XDimensionPixels * row), XDimensionPixels, XDimensionPixels);
            }

        }
        /// <summary>
        /// Uses the typographic format, which adds no extra padding, so caption widths used for
        /// canvas sizing are tight.
        /// </summary>
        private SizeF getStringSize(Graphics grfx, String StrToMeasure, Font StrFont)
        {
            StringFormat f = StringFormat.GenericTypographic;
            PointF x = new PointF(0, 0);

            return grfx.MeasureString(StrToMeasure, StrFont, x, f);


        }

    }
}
