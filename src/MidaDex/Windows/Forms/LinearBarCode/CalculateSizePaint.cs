using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.LinearBarCode
{
    /// <summary>
    /// The "main encode function" state that BarcodeGraphicsForms renews and clears with Clear()
    /// before each run. The encoders keep their working values in their own objects, so there is
    /// nothing here to clear.
    /// </summary>
    internal class EncodeState
    {
        internal void Clear()
        {
        }
    }

    /// <summary>
    /// The message of the last failed encoding or save. Clear() clears it, Get() reads it and Set(string)
    /// sets it.
    /// </summary>
    internal class ErrorMessage
    {
        private string message = "";

        internal void Clear()
        {
            message = "";
        }

        internal string Get()
        {
            return message;
        }

        internal void Set(string text)
        {
            message = text;
        }
    }

    /// <summary>
    /// Sizes and paints a linear barcode between the encoder and the control: sizes in pixels per
    /// centimetre, captions, human readable text, bars, rotation, 1-bit images and the demo mark.
    /// </summary>
    public class CalculateSizePaint : UserControl
    {
        //******************************************************************************
        // Settings (held here, published by Barcode)
        //******************************************************************************
        internal string dataToEncode = "123456789";
        internal Symbologies symbology = Symbologies.Code39;
        /// <summary>
        /// CheckCharacter: add the optional check character. Code 128, EAN and UPC always carry
        /// theirs.
        /// </summary>
        internal bool checkCharacter = false;
        internal bool checkCharacterInText = false;
        internal bool applyTilde = false;
        internal Code128CharacterSets code128Set = Code128CharacterSets.Auto;
        internal string upceSystem = "0";
        internal int characterGrouping = 0;
        internal float narrowToWideRatio = 2f;
        internal int bearerBarHorizontal = 0;
        internal int bearerBarVertical = 0;

        internal float barHeightCM = 1f;
        internal float xDimensionCM = 0.03f;
        internal float leftMarginCM = 0.2f;
        internal float topMarginCM = 0.2f;
        internal float textMarginCM = 0.05f;
        internal float captionTopSpaceCM = 0.1f;
        internal float captionBottomSpaceCM = 0.1f;

        internal Font captionFontAbove = new Font("Arial", 10f);
        internal Font captionFontBelow = new Font("Arial", 10f);
        internal Color captionTopColor = Color.Black;
        internal Color captionBottomColor = Color.Black;
        internal StringAlignment captionTopAlignment = StringAlignment.Center;
        internal StringAlignment captionBottomAlignment = StringAlignment.Center;
        internal Color textFontColor = Color.Black;

        //******************************************************************************
        // State read by BarcodeGraphicsForms
        //******************************************************************************
        /// <summary>x and y offset of the drawing on the target surface.</summary>
        internal float da = 0;
        internal float db = 0;
        /// <summary>Save BMP files with 1 bit per pixel.</summary>
        internal bool oneBitPerPixel = false;
        internal RotationAngles rotationAngle = RotationAngles.Zero_Degrees;
        /// <summary>Background colour.</summary>
        internal Color de = Color.White;
        /// <summary>Colour of the error text.</summary>
        internal Color errorTextColor = Color.Black;
        /// <summary>Height of the caption above.</summary>
        internal float captionAboveHeight = 0;
        /// <summary>Caption above and caption below.</summary>
        internal string captionAbove = "";
        internal string captionBelow = "";
        /// <summary>Canvas size.</summary>
        internal SizeF dn = new SizeF(0, 0);
        /// <summary>Space between the caption above and the symbol.</summary>
        internal float captionTopSpacePixels = 0;
        /// <summary>Running y position: the top of the symbol block once the canvas is sized.</summary>
        internal float currentY = 0;
        /// <summary>Height of the human readable text.</summary>
        internal float textHeight = 0;
        /// <summary>Human readable text font, scaled to the output resolution.</summary>
        internal Font textFont = null;
        /// <summary>Show the human readable text, and where.</summary>
        internal bool showText = true;
        internal HRTextPositions textPosition = HRTextPositions.Bottom;
        /// <summary>Margin between the bars and the human readable text.</summary>
        internal float textMarginPixels = 0;
        internal EncodeState encodeState = new EncodeState();
        /// <summary>Created here so the save methods can report an error before any paint.</summary>
        internal ErrorMessage errorMessage = new ErrorMessage();

        //******************************************************************************
        // Sizes for the current output
        //******************************************************************************
        private bool pixelUnits = true;
        private float xDimensionPixels = 1;
        private float barHeightPixels = 1;
        private float leftMarginPixels = 0;
        private float topMarginPixels = 0;
        private float captionBottomSpacePixels = 0;
        private float captionBelowHeight = 0;
        private Font actualCaptionFontAbove = null;
        private Font actualCaptionFontBelow = null;

        /// <summary>Left edge of the first bar, measured from da.</summary>
        private float barStartX = 0;
        private float barsWidth = 0;
        private float leftTextWidth = 0;
        /// <summary>
        /// The human readable text of the last encoding, kept to measure it; the paint draws the
        /// same text through DrawText(Graphics, string).
        /// </summary>
        private string humanReadable = "";

        // Human readable digit groups of EAN and UPC, measured from da.
        private float firstCharacterStart = 0;
        private float secondCharacterStart = 0;
        private float secondCharacterEnd = 0;
        private float thirdCharacterStart = 0;
        private float thirdCharacterEnd = 0;
        private float fourthCharacterStart = 0;

        /// <summary>CheckCharacterInText.</summary>
        internal bool GetCheckCharacterInText()
        {
            return checkCharacterInText;
        }

        internal void SetCheckCharacterInText(bool showCheckInText)
        {
            checkCharacterInText = showCheckInText;
        }

        private bool IsEanUpc()
        {
            return symbology == Symbologies.Ean13 || symbology == Symbologies.Ean8 || symbology == Symbologies.UPCa || symbology == Symbologies.UPCe;
        }

        /// <summary>
        /// Sizes in whole pixels for pixelsPerCm: at 600 dpi (236.2 px/cm) a 0.03 cm module is 7
        /// px. A module is never narrower than one pixel.
        /// </summary>
        internal void SizeInPixels(float pixelsPerCm)
        {
            pixelUnits = true;
            xDimensionPixels = (float)Math.Round(xDimensionCM * pixelsPerCm);
            if (xDimensionPixels < 1)
                xDimensionPixels = 1;
            barHeightPixels = (float)Math.Round(barHeightCM * pixelsPerCm);
            if (barHeightPixels < 1)
                barHeightPixels = 1;
            leftMarginPixels = (float)Math.Round(leftMarginCM * pixelsPerCm);
            topMarginPixels = (float)Math.Round(topMarginCM * pixelsPerCm);
            textMarginPixels = (float)Math.Round(textMarginCM * pixelsPerCm);
            captionTopSpacePixels = (float)Math.Round(captionTopSpaceCM * pixelsPerCm);
            captionBottomSpacePixels = (float)Math.Round(captionBottomSpaceCM * pixelsPerCm);
        }

        /// <summary>
        /// The same sizes in inches (no rounding), for surfaces measured in inches.
        /// </summary>
        internal void SizeInInches()
        {
            pixelUnits = false;
            xDimensionPixels = xDimensionCM / 2.54f;
            barHeightPixels = barHeightCM / 2.54f;
            leftMarginPixels = leftMarginCM / 2.54f;
            topMarginPixels = topMarginCM / 2.54f;
            textMarginPixels = textMarginCM / 2.54f;
            captionTopSpacePixels = captionTopSpaceCM / 2.54f;
            captionBottomSpacePixels = captionBottomSpaceCM / 2.54f;
        }

        /// <summary>
        /// Encodes dataToEncode for the current symbology into one 'b' (bar) or 'w' (space) per
        /// element in bars and its width in pattern ('n' narrow, 'w' wide, '1'-'4' modules).
        /// encoded receives the encoded characters and hr the human readable text. Bad data
        /// leaves all of them empty and the message in errorMessage.
        /// </summary>
        internal void Encode(StringBuilder source, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            source.Append(dataToEncode);
            string message;
            if (dataToEncode.Length == 0)
            {
                message = "The data to encode is empty.";
            }
            else
            {
                switch (symbology)
                {
                    case Symbologies.Code39:
                    case Symbologies.Code39Ext:
                    case Symbologies.Code128:
                    case Symbologies.Codabar:
                    case Symbologies.Interleaved25:
                    case Symbologies.MSI:
                    case Symbologies.UPCa:
                    case Symbologies.UPCe:
                    case Symbologies.Ean13:
                    case Symbologies.Ean8:
                        LinearEncoder encoder = new LinearEncoder(checkCharacter, checkCharacterInText, applyTilde, code128Set, upceSystem);
                        message = encoder.Encode(symbology, dataToEncode, bars, pattern, encoded, hr);
                        break;
                    default:
                        // Code11, Code93, Code93Ext, Ind25, Mat25, Postnet, Planet, Telepen and
                        // IntelligentMail.
                        LinearEncoderPart2 encoderPart2 = new LinearEncoderPart2(checkCharacter, checkCharacterInText);
                        message = encoderPart2.Encode(symbology, dataToEncode, bars, pattern, encoded, hr);
                        break;
                }
            }

            if (message != null)
            {
                bars.Length = 0;
                pattern.Length = 0;
                encoded.Length = 0;
                hr.Length = 0;
                humanReadable = "";
                errorMessage.Set(message);
                return;
            }

            // Grouping spaces the human readable text; EAN and UPC keep their own layout.
            if (characterGrouping > 0 && !IsEanUpc())
            {
                string grouped = new MidaDex.NetAssembly.FontEncoder().SpliceText(hr.ToString(), characterGrouping);
                hr.Length = 0;
                hr.Append(grouped.TrimEnd(' '));
            }
            humanReadable = hr.ToString();
        }

        //******************************************************************************
        // Fonts
        //******************************************************************************
        /// <summary>
        /// Scales a point size to pixels at the resolution, never below the 96 dpi size: 10 pt at
        /// 300 dpi gives (96 / 7.2) * 3.125, cut to 41 px.
        /// </summary>
        private Font ScaleFont(Graphics grfx, Font source, float resolution)
        {
            if (grfx.PageUnit == GraphicsUnit.Inch)
            {
                return new Font(source.FontFamily, source.SizeInPoints, source.Style, GraphicsUnit.Point);
            }
            float scale = resolution / 96f;
            if (scale < 1)
                scale = 1;
            int pixelSize = (int)(source.SizeInPoints * 96f / 72f * scale);
            if (pixelSize < 1)
                pixelSize = 1;
            return new Font(source.FontFamily, pixelSize, source.Style, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Line height plus the descent in pixels, or the line spacing in inches for inch units.
        /// </summary>
        private float FontHeight(Graphics grfx, Font font, float resolution)
        {
            if (grfx.PageUnit == GraphicsUnit.Inch)
            {
                float lineSpacing = font.FontFamily.GetLineSpacing(font.Style);
                float emHeight = font.FontFamily.GetEmHeight(font.Style);
                return lineSpacing * (font.SizeInPoints / 72f / emHeight);
            }
            int descent = (int)(font.Size * font.FontFamily.GetCellDescent(font.Style) / font.FontFamily.GetEmHeight(font.Style));
            return (int)font.GetHeight(resolution) + descent;
        }

        /// <summary>
        /// Caption fonts for the output, and captionAboveHeight, the height of the caption above.
        /// </summary>
        internal void SetCaptionFonts(Graphics grfx, float resolution)
        {
            if (actualCaptionFontAbove != null)
                actualCaptionFontAbove.Dispose();
            if (actualCaptionFontBelow != null)
                actualCaptionFontBelow.Dispose();
            actualCaptionFontAbove = ScaleFont(grfx, captionFontAbove, resolution);
            actualCaptionFontBelow = ScaleFont(grfx, captionFontBelow, resolution);
            captionAboveHeight = FontHeight(grfx, actualCaptionFontAbove, resolution);
            captionBelowHeight = FontHeight(grfx, actualCaptionFontBelow, resolution);
        }

        /// <summary>
        /// The human readable text font textFont, from the control's Font at the output resolution
        /// (9 pt at 600 dpi gives 75 px), and its height textHeight.
        /// </summary>
        internal void SetTextFont(Graphics grfx, float resolution)
        {
            if (textFont != null)
            {
                textFont.Dispose();
                textFont = null;
            }
            if (resolution <= 0)
                resolution = 96f;
            if (grfx.PageUnit == GraphicsUnit.Inch)
            {
                textFont = new Font(Font.FontFamily, Font.SizeInPoints, Font.Style, GraphicsUnit.Point);
                textHeight = FontHeight(grfx, textFont, resolution);
                return;
            }
            float pixelSize = Font.SizeInPoints / 72f * resolution;
            textFont = new Font(Font.FontFamily, pixelSize, Font.Style, GraphicsUnit.Pixel);
            textHeight = (int)Math.Round(textFont.GetHeight(resolution));
        }

        private float MeasureWidth(Graphics grfx, Font font, string text)
        {
            SizeF size = grfx.MeasureString(text, font, new PointF(0, 0), StringFormat.GenericTypographic);
            if (grfx.PageUnit == GraphicsUnit.Pixel)
                return (float)Math.Ceiling(size.Width);
            return size.Width;
        }

        //******************************************************************************
        // Sizes
        //******************************************************************************
        /// <summary>
        /// Width of one element: 'n' and '1' one module, 'w' NarrowToWideRatio modules (whole
        /// pixels on pixel surfaces), '2'-'4' that many modules. Postal bars, marked by height
        /// ('f', 'h', 'F', 'A', 'D', 'T'), are one module wide.
        /// </summary>
        private float ElementWidth(char width)
        {
            switch (width)
            {
                case 'f':
                case 'h':
                case 'F':
                case 'A':
                case 'D':
                case 'T':
                case 'n':
                    return xDimensionPixels;
                case 'w':
                    if (pixelUnits)
                        return (float)Math.Round(xDimensionPixels * narrowToWideRatio);
                    return xDimensionPixels * narrowToWideRatio;
                case '1':
                case '2':
                case '3':
                case '4':
                    return xDimensionPixels * (width - '0');
            }
            return 0;
        }

        private float HorizontalBearer()
        {
            return bearerBarHorizontal * xDimensionPixels;
        }

        private float VerticalBearer()
        {
            return bearerBarVertical * xDimensionPixels;
        }

        /// <summary>
        /// Height of the text band under or over the bars; the longer EAN and UPC guard bars
        /// reach into it when the text is below.
        /// </summary>
        private float TextBandHeight()
        {
            if (showText)
                return textHeight + textMarginPixels;
            return 0;
        }

        /// <summary>
        /// Works out the canvas size dn and the first y position currentY for the encoded symbol, and
        /// sizes the canvas to the error message when nothing was encoded. The canvas is the
        /// margins, the vertical bearer bars, the digit printed left (EAN-13, UPC) or right (UPC)
        /// of the bars, the bars, the text band and the captions. Text or captions wider than that
        /// widen the canvas and centre the bars.
        /// </summary>
        internal void CalculateSize(Graphics grfx, StringBuilder encoded, StringBuilder bars, StringBuilder pattern)
        {
            string encodedText = encoded.ToString();
            currentY = db + topMarginPixels;
            if (encodedText == "")
            {
                Font errorFont = new Font(Font.FontFamily, Font.Size, Font.Style, GraphicsUnit.Pixel);
                // Measured as DrawErrorText lays it out: wrapped at the control's width.
                SizeF errorSize = grfx.MeasureString(errorMessage.Get() == "" ? " " : errorMessage.Get(), errorFont, Math.Max(Width, 1));
                errorFont.Dispose();
                dn.Width = (float)Math.Ceiling(errorSize.Width) + 2;
                dn.Height = (float)Math.Ceiling(errorSize.Height) + 2;
                return;
            }

            barsWidth = 0;
            string widths = pattern.ToString();
            for (int i = 0; i < widths.Length; i++)
                barsWidth += ElementWidth(widths[i]);

            leftTextWidth = 0;
            float rightTextWidth = 0;
            if (showText && (symbology == Symbologies.Ean13 || symbology == Symbologies.UPCa || symbology == Symbologies.UPCe) && textFont != null)
            {
                leftTextWidth = MeasureWidth(grfx, textFont, encodedText.Substring(0, 1)) + xDimensionPixels;
                if (symbology != Symbologies.Ean13)
                    rightTextWidth = MeasureWidth(grfx, textFont, encodedText.Substring(encodedText.Length - 1, 1)) + xDimensionPixels;
            }

            barStartX = VerticalBearer() + leftMarginPixels + leftTextWidth;
            dn.Width = barStartX + barsWidth + rightTextWidth + leftMarginPixels + VerticalBearer();
            dn.Height = topMarginPixels * 2 + HorizontalBearer() * 2 + barHeightPixels + TextBandHeight();
            if (captionAbove != "")
                dn.Height += captionAboveHeight + captionTopSpacePixels;
            if (captionBelow != "")
                dn.Height += captionBelowHeight + captionBottomSpacePixels;

            // Wider text or captions widen the canvas; the bars move to its centre.
            float widest = 0;
            if (showText && !IsEanUpc() && textFont != null)
                widest = MeasureWidth(grfx, textFont, humanReadable);
            if (captionAbove != "" && actualCaptionFontAbove != null)
                widest = Math.Max(widest, MeasureWidth(grfx, actualCaptionFontAbove, captionAbove));
            if (captionBelow != "" && actualCaptionFontBelow != null)
                widest = Math.Max(widest, MeasureWidth(grfx, actualCaptionFontBelow, captionBelow));
            if (widest > dn.Width)
            {
                barStartX += (widest - dn.Width) / 2f;
                if (pixelUnits)
                    barStartX = (float)Math.Round(barStartX);
                dn.Width = widest;
            }
            if (pixelUnits)
            {
                dn.Width = (float)Math.Ceiling(dn.Width);
                dn.Height = (float)Math.Ceiling(dn.Height);
            }
        }

        //******************************************************************************
        // Rotation, captions, text
        //******************************************************************************
        /// <summary>
        /// Rotates the surface so the canvas lands back in the positive quadrant: for 90 degrees
        /// the new width is the old height.
        /// </summary>
        internal void Rotate(Graphics grfx, SizeF canvasSize, RotationAngles angle)
        {
            switch (angle)
            {
                case RotationAngles.Ninety_Degrees:
                    grfx.TranslateTransform(canvasSize.Height, 0);
                    grfx.RotateTransform(90);
                    break;
                case RotationAngles.One_Hundred_Eighty_Degrees:
                    grfx.TranslateTransform(canvasSize.Width, canvasSize.Height);
                    grfx.RotateTransform(180);
                    break;
                case RotationAngles.Two_Hundred_Seventy_Degrees:
                    grfx.TranslateTransform(0, canvasSize.Width);
                    grfx.RotateTransform(270);
                    break;
            }
        }

        private void DrawCaption(Graphics grfx, string caption, Font font, Color color, StringAlignment alignment, float y, float height)
        {
            SmoothingMode oldSmoothingMode = grfx.SmoothingMode;
            TextRenderingHint oldTextRenderingHint = grfx.TextRenderingHint;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            SolidBrush brush = new SolidBrush(color);
            StringFormat drawFormat = new StringFormat(StringFormat.GenericTypographic);
            drawFormat.Alignment = alignment;
            drawFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            // The caption spans the whole canvas, so the alignment works across the full image.
            grfx.DrawString(caption, font, brush, new RectangleF(da, y, dn.Width, height), drawFormat);
            brush.Dispose();
            drawFormat.Dispose();
            grfx.SmoothingMode = oldSmoothingMode;
            grfx.TextRenderingHint = oldTextRenderingHint;
        }

        /// <summary>Draws the caption above at currentY.</summary>
        internal void DrawCaptionAbove(Graphics grfx)
        {
            DrawCaption(grfx, captionAbove, actualCaptionFontAbove, captionTopColor, captionTopAlignment, currentY, captionAboveHeight);
        }

        /// <summary>
        /// Draws the caption below. currentY is the top of the symbol block here, so the caption goes
        /// under the caption above, the text band, the bearer bars and the bars.
        /// </summary>
        internal void DrawCaptionBelow(Graphics grfx)
        {
            float y = currentY;
            if (captionAbove != "")
                y += captionAboveHeight + captionTopSpacePixels;
            y += TextBandHeight() + HorizontalBearer() * 2 + barHeightPixels + captionBottomSpacePixels;
            DrawCaption(grfx, captionBelow, actualCaptionFontBelow, captionBottomColor, captionBottomAlignment, y, captionBelowHeight);
        }

        /// <summary>
        /// Positions of the EAN and UPC digit groups from module counts: EAN-13 and UPC-A have a
        /// 3-module guard, 42 modules of digits, a 5-module centre guard and 42 more; UPC-A prints
        /// its first and last digit outside the guards, EAN-8 has two groups of 28 modules and
        /// UPC-E one group of 42. Other symbologies need no positions.
        /// </summary>
        internal void PositionDigitGroups(Graphics grfx, Font font, string encodedText)
        {
            float x = xDimensionPixels;
            float barStart = barStartX;
            firstCharacterStart = VerticalBearer() + leftMarginPixels;
            fourthCharacterStart = barStart + barsWidth + x;
            switch (symbology)
            {
                case Symbologies.Ean13:
                    secondCharacterStart = barStart + 3 * x;
                    secondCharacterEnd = secondCharacterStart + 42 * x;
                    thirdCharacterStart = secondCharacterEnd + 5 * x;
                    thirdCharacterEnd = thirdCharacterStart + 42 * x;
                    break;
                case Symbologies.UPCa:
                    secondCharacterStart = barStart + 10 * x;
                    secondCharacterEnd = secondCharacterStart + 35 * x;
                    thirdCharacterStart = secondCharacterEnd + 5 * x;
                    thirdCharacterEnd = thirdCharacterStart + 35 * x;
                    break;
                case Symbologies.Ean8:
                    secondCharacterStart = barStart + 3 * x;
                    secondCharacterEnd = secondCharacterStart + 28 * x;
                    thirdCharacterStart = secondCharacterEnd + 5 * x;
                    thirdCharacterEnd = thirdCharacterStart + 28 * x;
                    break;
                case Symbologies.UPCe:
                    secondCharacterStart = barStart + 3 * x;
                    secondCharacterEnd = secondCharacterStart + 42 * x;
                    break;
            }
        }

        /// <summary>
        /// Draws the human readable text at currentY when it is above the bars, otherwise under the
        /// bars and bearer bars. EAN and UPC digits are placed in their groups; other text is
        /// centred across the canvas.
        /// </summary>
        internal void DrawText(Graphics grfx, string text)
        {
            if (textFont == null || text == null || text == "")
                return;
            float y = currentY;
            if (textPosition == HRTextPositions.Bottom)
                y = currentY + HorizontalBearer() * 2 + barHeightPixels + textMarginPixels;

            SmoothingMode lastSmooth = grfx.SmoothingMode;
            TextRenderingHint lastHint = grfx.TextRenderingHint;
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            SolidBrush brush = new SolidBrush(textFontColor);
            StringFormat centred = new StringFormat(StringFormat.GenericTypographic);
            centred.Alignment = StringAlignment.Center;
            centred.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            if (symbology == Symbologies.Ean13 && text.Length >= 13)
            {
                grfx.DrawString(text.Substring(0, 1), textFont, brush, da + firstCharacterStart, y, StringFormat.GenericTypographic);
                DrawGroup(grfx, text.Substring(1, 6), secondCharacterStart, secondCharacterEnd, y, brush, centred);
                DrawGroup(grfx, text.Substring(7, 6), thirdCharacterStart, thirdCharacterEnd, y, brush, centred);
            }
            else if (symbology == Symbologies.UPCa && text.Length >= 12)
            {
                grfx.DrawString(text.Substring(0, 1), textFont, brush, da + firstCharacterStart, y, StringFormat.GenericTypographic);
                DrawGroup(grfx, text.Substring(1, 5), secondCharacterStart, secondCharacterEnd, y, brush, centred);
                DrawGroup(grfx, text.Substring(6, 5), thirdCharacterStart, thirdCharacterEnd, y, brush, centred);
                grfx.DrawString(text.Substring(11, 1), textFont, brush, da + fourthCharacterStart, y, StringFormat.GenericTypographic);
            }
            else if (symbology == Symbologies.Ean8 && text.Length >= 8)
            {
                DrawGroup(grfx, text.Substring(0, 4), secondCharacterStart, secondCharacterEnd, y, brush, centred);
                DrawGroup(grfx, text.Substring(4, 4), thirdCharacterStart, thirdCharacterEnd, y, brush, centred);
            }
            else if (symbology == Symbologies.UPCe && text.Length >= 8)
            {
                grfx.DrawString(text.Substring(0, 1), textFont, brush, da + firstCharacterStart, y, StringFormat.GenericTypographic);
                DrawGroup(grfx, text.Substring(1, 6), secondCharacterStart, secondCharacterEnd, y, brush, centred);
                grfx.DrawString(text.Substring(7, 1), textFont, brush, da + fourthCharacterStart, y, StringFormat.GenericTypographic);
            }
            else
            {
                grfx.DrawString(text, textFont, brush, new RectangleF(da, y, dn.Width, textHeight), centred);
            }

            brush.Dispose();
            centred.Dispose();
            grfx.SmoothingMode = lastSmooth;
            grfx.TextRenderingHint = lastHint;
        }

        private void DrawGroup(Graphics grfx, string digits, float start, float end, float y, Brush brush, StringFormat format)
        {
            grfx.DrawString(digits, textFont, brush, new RectangleF(da + start, y, end - start, textHeight), format);
        }

        //******************************************************************************
        // Bars
        //******************************************************************************
        /// <summary>
        /// Postal bar heights within the bar height: Postnet/Planet half bars ('h') are the lower
        /// 40%; Intelligent Mail ascenders ('A') the upper and descenders ('D') the lower two
        /// thirds, trackers ('T') the middle third.
        /// </summary>
        private static void PostalBar(char mark, ref float shift, ref float height)
        {
            switch (mark)
            {
                case 'h':
                    shift = height * 0.6f;
                    height *= 0.4f;
                    break;
                case 'A':
                    height *= 2f / 3f;
                    break;
                case 'D':
                    shift = height / 3f;
                    height *= 2f / 3f;
                    break;
                case 'T':
                    shift = height / 3f;
                    height /= 3f;
                    break;
            }
        }

        /// <summary>
        /// True for the EAN and UPC guard elements, and UPC-A's first and last digit, which reach
        /// down into the text band. Element counts: EAN-13 and UPC-A 59, EAN-8 43, UPC-E 33.
        /// </summary>
        private bool IsGuardElement(int index, int count)
        {
            if (!showText || textPosition != HRTextPositions.Bottom)
                return false;
            switch (symbology)
            {
                case Symbologies.Ean13:
                    return index < 3 || (index >= 27 && index < 32) || index >= count - 3;
                case Symbologies.UPCa:
                    return index < 7 || (index >= 27 && index < 32) || index >= count - 7;
                case Symbologies.Ean8:
                    return index < 3 || (index >= 19 && index < 24) || index >= count - 3;
                case Symbologies.UPCe:
                    return index < 3 || index >= count - 6;
            }
            return false;
        }

        /// <summary>
        /// Draws every element left to right from barStartX at currentY: 'b' elements are filled with
        /// the bar colour, 'w' elements are left as background. The horizontal bearer bars run
        /// over and under the bars across the canvas, and the vertical ones close the box at its
        /// sides. EAN and UPC guard bars reach half a text line further down.
        /// </summary>
        internal void DrawBars(Graphics grfx, StringBuilder bars, StringBuilder pattern, StringBuilder encoded)
        {
            string colours = bars.ToString();
            string widths = pattern.ToString();
            float horizontalBearer = HorizontalBearer();
            float verticalBearer = VerticalBearer();
            float top = currentY + horizontalBearer;
            SolidBrush barBrush = new SolidBrush(ForeColor);

            float x = da + barStartX;
            for (int i = 0; i < colours.Length && i < widths.Length; i++)
            {
                float width = ElementWidth(widths[i]);
                if (colours[i] == 'b')
                {
                    float height = barHeightPixels;
                    if (IsGuardElement(i, colours.Length))
                        height += textHeight / 2f;
                    float shift = 0;
                    PostalBar(widths[i], ref shift, ref height);
                    grfx.FillRectangle(barBrush, x, top + shift, width, height);
                }
                x += width;
            }

            if (horizontalBearer > 0)
            {
                grfx.FillRectangle(barBrush, da, currentY, dn.Width, horizontalBearer);
                grfx.FillRectangle(barBrush, da, top + barHeightPixels, dn.Width, horizontalBearer);
            }
            if (verticalBearer > 0)
            {
                float boxHeight = barHeightPixels + horizontalBearer * 2;
                grfx.FillRectangle(barBrush, da, currentY, verticalBearer, boxHeight);
                grfx.FillRectangle(barBrush, da + dn.Width - verticalBearer, currentY, verticalBearer, boxHeight);
            }
            barBrush.Dispose();
        }

        //******************************************************************************
        // Demo mark
        //******************************************************************************
        /// <summary>
        /// The evaluation mark: about 40% of paints (the draw is seeded with the current second)
        /// stamp "DEMO" in a background-filled box at the centre of the canvas.
        /// </summary>
        internal void b(Graphics grfx, float resolution)
        {
            var rnd = new Random(DateTime.Now.Second);
            double probability = rnd.NextDouble();

            if (probability > .6)
            {
                String demoText = "DEMO";
                SolidBrush brush = new SolidBrush(de == Color.Transparent ? Color.White : de);
                StringFormat drawFormat = new StringFormat(StringFormat.GenericTypographic);
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

                grfx.SmoothingMode = SmoothingMode.AntiAlias;
                grfx.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                // The mark grows with the module size and the resolution, never below 96 dpi.
                float fontSize = xDimensionCM * 130F;
                float fontConversion = 72f / fontSize;
                float fontDPI = resolution / 96f;
                if (fontDPI < 1)
                    fontDPI = 1;
                int pixelFontSize = (int)((96f / fontConversion) * fontDPI);
                if (pixelFontSize < 1)
                    pixelFontSize = 1;
                Font demoFont = new Font("Arial", pixelFontSize, FontStyle.Regular, GraphicsUnit.Pixel);

                float demoWidth = MeasureWidth(grfx, demoFont, demoText);
                float demoHeight = demoFont.GetHeight(resolution <= 0 ? 96f : resolution);
                float demoX = (dn.Width - demoWidth) / 2;
                float demoY = (dn.Height - demoHeight) / 2;
                RectangleF demoRect = new RectangleF(demoX + da, demoY + db, demoWidth, demoHeight);
                grfx.FillRectangle(brush, demoRect);

                brush.Color = Color.Black;
                grfx.DrawString(demoText, demoFont, brush, demoRect, drawFormat);

                demoFont.Dispose();
                brush.Dispose();
                drawFormat.Dispose();
            }
        }

        /// <summary>
        /// Frees the fonts scaled for the last paint.
        /// </summary>
        internal void DisposeFonts()
        {
            if (textFont != null)
            {
                textFont.Dispose();
                textFont = null;
            }
            if (actualCaptionFontAbove != null)
            {
                actualCaptionFontAbove.Dispose();
                actualCaptionFontAbove = null;
            }
            if (actualCaptionFontBelow != null)
            {
                actualCaptionFontBelow.Dispose();
                actualCaptionFontBelow = null;
            }
        }

        //******************************************************************************
        // 1-bit images
        //******************************************************************************
        /// <summary>
        /// Thresholds each pixel on brightness above 0.5 into a 1bpp indexed bitmap. The bitmap
        /// passed in may be disposed when its format has to be converted.
        /// </summary>
        internal Bitmap ToOneBitPerPixel(Bitmap picture)
        {
            Bitmap source = picture;
            if (source.PixelFormat != PixelFormat.Format32bppPArgb)
            {
                Bitmap converted = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppPArgb);
                Graphics convertGraphics = Graphics.FromImage(converted);
                convertGraphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
                source.Dispose();
                convertGraphics.Dispose();
                source = converted;
            }
            BitmapData sourceData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, source.PixelFormat);
            // A new 1bpp bitmap starts with every bit 0, so only the light pixels are set.
            Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
            BitmapData resultData = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            for (int y = 0; y < source.Height; y++)
            {
                for (int x = 0; x < source.Width; x++)
                {
                    // 4 bytes per pixel, stored B, G, R, A.
                    int offset = (y * sourceData.Stride) + (x * 4);
                    byte red = Marshal.ReadByte(sourceData.Scan0, offset + 2);
                    byte green = Marshal.ReadByte(sourceData.Scan0, offset + 1);
                    byte blue = Marshal.ReadByte(sourceData.Scan0, offset + 0);
                    if (Color.FromArgb(red, green, blue).GetBrightness() > 0.5f)
                    {
                        // Eight pixels share one byte, leftmost pixel in the high bit.
                        int index = y * resultData.Stride + (x >> 3);
                        byte bits = Marshal.ReadByte(resultData.Scan0, index);
                        bits |= (byte)(0x80 >> (x & 0x7));
                        Marshal.WriteByte(resultData.Scan0, index, bits);
                    }
                }
            }

            result.UnlockBits(resultData);
            source.UnlockBits(sourceData);
            return result;
        }
    }
}
