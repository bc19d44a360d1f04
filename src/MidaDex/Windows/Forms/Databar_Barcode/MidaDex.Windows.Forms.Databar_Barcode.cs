/*
 * Turns the control's UPC-A, UPC-E, EAN-13 and EAN-8 data into bar patterns, and saves the
 * rendered barcode as a bitmap, a 1-bit BMP or a metafile. The Save methods rebuild the output
 * first: CreateBitmap or CreateIndependentEMF set up a Graphics and call PaintEntryPoint, and
 * SaveMetafile calls CreateImageObject. They then write the result and report any exception
 * through DataErrors.ErrorDescription instead of throwing. Each Encode method checks UserData and
 * splits it into main digits, a check digit, and an optional 2- or 5-digit supplement. It records
 * the supplement in blnUPCEANSupplement2, blnUPCEANSupplement5 and UPCEANSupplement, which the
 * Paint*New methods read. Those methods draw guards and digit patterns through DrawBar, then hand
 * off to the supplement painters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.Databar_Barcode
{
    public partial class Databar : System.Windows.Forms.UserControl
    {
        #region Private Methods
        /// <summary>
        /// Records the barcode into an in-memory enhanced metafile that uses the control's own
        /// screen device context as its reference, then keeps a clone of it in independentEMF.
        /// </summary>
        private void CreateIndependentEMF()
        {
            Graphics graphics = null;

            try
            {
                graphics = this.CreateGraphics();
            }
            catch
            {
                graphics = this.CreateGraphics();
            }

            graphics.PageUnit = GraphicsUnit.Inch;
            graphics.PageScale = 1f;

            // The HDC is held only long enough to construct the Metafile; GDI+ refuses other calls
            // on a Graphics between GetHdc and ReleaseHdc, so the release must come before
            // Dispose.
            IntPtr hdcGraphics = graphics.GetHdc();
            System.IO.MemoryStream mStream = new System.IO.MemoryStream();
            Metafile tempEmfFile = new Metafile(mStream, hdcGraphics);

            graphics.ReleaseHdc(hdcGraphics);
            graphics.Dispose();

            // A Graphics created from the metafile records each drawing call into tempEmfFile
            // rather than painting pixels.
            graphics = Graphics.FromImage(tempEmfFile);

            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.PageScale = 1f;

            // With a transparent BackColor no fill is recorded, so the metafile has no background
            // behind the bars.
            if (BackColor != Color.Transparent)
            {
                graphics.Clear(BackColor);
            }

            // The transform is captured before painting and put back afterwards, so whatever
            // transform PaintEntryPoint leaves set is undone before the Graphics is disposed.
            Matrix graphicsTransform = graphics.Transform;

            // Vector output is painted at a fixed 96 dpi; the three flags differ from the ones
            // CreateBitmap passes (false, true, false here versus false, false, true there).
            PaintEntryPoint(graphics, 96f, false, true, false);
            graphics.Transform = graphicsTransform;
            // Disposing the recording Graphics ends the recording; GDI+ does not complete a
            // metafile's contents until that happens, so this has to come before the clone.
            graphics.Dispose();
            independentEMF = (Metafile)tempEmfFile.Clone();

            mStream = null;
            tempEmfFile = null;
        }

        /// <summary>
        /// Renders the barcode at the control's resolution. The 1x1 bitmap serves only as a
        /// Graphics source with the right dpi and is disposed at the end; SaveImageAs reads
        /// bmpPicture right after this call.
        /// </summary>
        private void CreateBitmap()
        {
            Graphics graphics = null;
            Bitmap bmp = new Bitmap(1, 1);

            // SetResolution makes the Graphics report DpiX and DpiY equal to resolution, and the
            // same value is passed on to PaintEntryPoint.
            bmp.SetResolution(resolution, resolution);

            graphics = Graphics.FromImage(bmp);
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.PageScale = 1f;
            graphics.Clear(BackColor);

            PaintEntryPoint(graphics, resolution, false, false, true);

            // After painting, the text font and both caption font fields are disposed and set to
            // null, so all three are null when this method returns.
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

            graphics.Dispose();
            graphics = null;
            bmp.Dispose();
            bmp = null;
        }

        /// <summary>
        /// Converts a picture to a 1-bit indexed bitmap: pixels brighter than half intensity get
        /// index 1 and all others stay at index 0.
        /// </summary>
        private Bitmap OneBitPerPixel(Bitmap bmpPicture)
        {
            Bitmap ret;

            Bitmap bmp = bmpPicture;

            // Non-PArgb input is first redrawn into a 32bpp premultiplied bitmap so every pixel
            // has the same 4-byte layout. The input bitmap is disposed in that case, so the
            // caller's reference becomes unusable.
            if (bmp.PixelFormat != PixelFormat.Format32bppPArgb)
            {
                //Create a PARGB bitmap
                Bitmap newbmp = new System.Drawing.Bitmap(bmp.Width, bmp.Height,
                System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                //Create a graphics object and copy original bitmap to it to convert it to PARGB bitmap
                using (System.Drawing.Graphics gp = System.Drawing.Graphics.FromImage(newbmp))
                {
                    gp.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                    0, 0, bmp.Width, bmp.Height, System.Drawing.GraphicsUnit.Pixel);
                }
                bmp.Dispose();
                bmp = newbmp;
            }

            bmpPicture = bmp;
            // Locked read-only in its own format; each pixel is 4 bytes in B, G, R, A order, and
            // Stride may exceed Width*4 because rows are padded.
            System.Drawing.Imaging.BitmapData bmp_data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);

            // A new 1bpp bitmap starts with every pixel at palette index 0, so the loop only has
            // to set the bright pixels.
            ret = new Bitmap(bmpPicture.Width, bmpPicture.Height, PixelFormat.Format1bppIndexed);
            BitmapData d_data = ret.LockBits(new Rectangle(0, 0, ret.Width, ret.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        // Row start plus 4 bytes per column; for example, with a Stride of 400,
                        // pixel x=3, y=2 starts at 800 + 12 = 812. The alpha byte at +3 is
                        // ignored, and premultiplied fully transparent pixels read as black.
                        int pixelOffset = y * bmp_data.Stride + x * 4;
                        int r, g, b;
                        r = System.Runtime.InteropServices.Marshal.ReadByte(bmp_data.Scan0, pixelOffset + 2);
                        g = System.Runtime.InteropServices.Marshal.ReadByte(bmp_data.Scan0, pixelOffset + 1);
                        b = System.Runtime.InteropServices.Marshal.ReadByte(bmp_data.Scan0, pixelOffset + 0);
                        // GetBrightness is (max + min) / 2 scaled to 0..1, so gray 128,128,128
                        // gives about 0.502 and is set, while 127,127,127 gives about 0.498 and
                        // stays at index 0.
                        Double t = Color.FromArgb(r, g, b).GetBrightness();
                        if (t > 0.5)
                            MidaDex.Windows.Forms.MICRControl.MICRControl.SetIndexedPixel(x, y, d_data, true);
                    }
                }
            }

            //Update the image and return
            ret.UnlockBits(d_data);
            // Both bitmaps are unlocked before returning; the returned 1bpp bitmap cannot be saved
            // or drawn while it is still locked.
            bmp.UnlockBits(bmp_data);
            return ret;
        }

        /// <summary>
        /// Save Image File
        /// </summary>
        /// <param name="FileNameAndPath">Location to save the image file</param>
        /// <param name="imageFmt">Image format to use to save the image file.</param>
        public bool SaveImageAs(string FileNameAndPath, ImageFormat imageFmt)
        {
            // Runs outside the try block, so an exception while rendering reaches the caller
            // instead of producing a false return value.
            CreateBitmap();

            try
            {

                //Make the image 100% transparent
                if (BackColor == Color.Transparent)
                {
                    // The pixel at (1,1) is taken as the background colour; every pixel of exactly
                    // that colour becomes transparent, including any bars of the same colour.
                    Color color = bmpPicture.GetPixel(1, 1);
                    bmpPicture.MakeTransparent(color);
                }

                //Set the jpeg quality to best
                if (imageFmt == ImageFormat.Jpeg)
                {
                    // JPEG is saved with an encoder quality parameter of 100, passing the encoder
                    // found at index 1 of the installed encoder list.
                    ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();
                    long quality = 100;
                    EncoderParameters eParams = new EncoderParameters();
                    EncoderParameter param = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                    eParams.Param[0] = param;
                    bmpPicture.Save(FileNameAndPath, info[1], eParams);
                }
                else
                {

                    // Only BMP output with oneBitPerPixelImage set is reduced to 1 bit per pixel;
                    // the converted bitmap replaces bmpPicture.
                    if (imageFmt == ImageFormat.Bmp && oneBitPerPixelImage)
                        bmpPicture = OneBitPerPixel(bmpPicture);

                    bmpPicture.Save(FileNameAndPath, imageFmt);
                }
                return (true);
            }
            catch (System.Exception Ex)
            {
                // The full exception text, including its stack trace, is kept for the caller, who
                // sees only the false return value.
                DataErrors.ErrorDescription = Ex.ToString();
                return (false);
            }
        }

        /// <summary>
        /// Save Metafile Image File
        /// </summary>
        /// <param name="FileNameAndPath">Location to save the image file</param>
        public bool SaveIndependentEMF(string FileNameAndPath)
        {
            // A fresh error object on every call means the result reflects only this save attempt.
            DataErrors = new SymbologyDataErrors();
            DataErrors.Clear();
            try
            {
                // Clearing the field first means a metafile from an earlier render can never be
                // saved if the rebuild throws.
                independentEMF = null;
                CreateIndependentEMF();

                independentEMF.Save(FileNameAndPath);
                return (true);
            }
            catch (System.Exception Ex)
            {
                DataErrors.ErrorDescription = Ex.ToString();
                return (false);
            }
        }

        /// <summary>
        /// Save Metafile Image File
        /// </summary>
        /// <param name="FileNameAndPath">Location to save the image file</param>
        public bool SaveMetafile(string FileNameAndPath)
        {
            DataErrors = new SymbologyDataErrors();
            DataErrors.Clear();
            try
            {
                // CreateImageObject must assign picture; if it leaves it null, the Save call
                // throws and the method returns false.
                picture = null;
                CreateImageObject();
                picture.Save(FileNameAndPath);
                return (true);
            }
            catch (System.Exception Ex)
            {
                DataErrors.ErrorDescription = Ex.ToString();
                return (false);
            }
        }

        /// <summary>
        /// Draws a message in textFont at the mXOffset/mYOffset origin and resizes the control to
        /// fit it.
        /// </summary>
        private void DrawErrorText(Graphics grfx, string TextToDraw)
        {
            Brush brush = new SolidBrush(fontColor);
            SizeF sizeF;
            float xPos;
            float yPos;

            sizeF = grfx.MeasureString(TextToDraw, textFont);

            xPos = mXOffset;
            yPos = mYOffset;

            // The control is resized to the measured text: the width is truncated and one pixel is
            // added, and the height is truncated.
            Width = (int)sizeF.Width + 1;
            Height = (int)sizeF.Height;
            RectangleF rectF = new RectangleF(xPos, yPos, this.Width, this.Height);

            grfx.DrawString(TextToDraw, textFont, brush, rectF);
            brush.Dispose();
            brush = null;
        }


        /// <summary>
        /// Computes the UPC/EAN modulo-10 check digit. Digits are weighted 3 and 1 alternately,
        /// starting with weight 3 at the rightmost digit. For example, 03600029145 gives 14*3 + 16
        /// = 58, 58 % 10 = 8, and the check digit is 10 - 8 = 2.
        /// </summary>
        private string CalculateUPCEANCheckDigit(string DataToCheck)
        {
            Boolean blnFoundEvenOdd = true;
            int EvenTotal = 0;
            int OddTotal = 0;
            int CheckDigit = 0;

            // Counting from the right keeps the weighting correct for any length, so the same
            // method serves the 7-, 11- and 12-digit bodies. int.Parse throws on a non-digit, so
            // callers check the characters first.
            for (int Loopy = DataToCheck.Length - 1; Loopy >= 0; Loopy += -1)
            {
                if (blnFoundEvenOdd)
                {
                    EvenTotal = EvenTotal + (int.Parse(DataToCheck[Loopy].ToString()));
                }
                else
                {
                    OddTotal = OddTotal + (int.Parse(DataToCheck[Loopy].ToString()));
                }
                blnFoundEvenOdd = !blnFoundEvenOdd;
            }

            OddTotal = (EvenTotal * 3) + OddTotal;

            CheckDigit = OddTotal % 10;

            // A remainder of 0 must give check digit 0, not 10; for example, a weighted total of
            // 60 gives 0.
            if (CheckDigit != 0)
            {
                CheckDigit = 10 - CheckDigit;
            }

            return CheckDigit.ToString();
        }

        /// <summary>
        /// Checks UserData for UPC-A and appends the 11 data digits to UserDataEncoded and HRText,
        /// and the computed check digit to UserCheckDigit. Any supplied check digit is dropped and
        /// recomputed.
        /// </summary>
        private void EncodeUPCA(StringBuilder UserCheckDigit, StringBuilder UserDataEncoded)
        {
            Boolean DataError = true;

            for (int Loopy = 0; Loopy <= UserData.Length - 1; Loopy++)
            {
                // On the first non-numeric character, supplement state is cleared and the method
                // returns with nothing appended, so UserCheckDigit stays empty.
                if (!(Char.IsNumber(UserData, Loopy)))
                {
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    DataErrors.ErrorDescription = "UPCA barcodes can contain only numeric characters";
                    return;
                }
            }
            DataError = false;

            if (!DataError)
            {
                // Accepted lengths are 11 or 12 (with check digit), optionally followed by a 2- or
                // 5-digit supplement: 13, 14, 16, 17. Length 15 fits none of these combinations.
                if (UserData.Length < 11 || UserData.Length > 17 || UserData.Length == 15)
                {
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    DataErrors.ErrorDescription = "UPCA barcodes should contain be 11, 12, 13, 14, 16, or 17 digits";
                }
                else if (UserData.Length == 11)
                {
                    //ex. 43370012345
                    UserDataEncoded.Append(UserData.Substring(0, 11));
                    HRText.Append(UserData.Substring(0, 11));
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                }
                else if (UserData.Length == 12)
                {
                    //ex. 433700123455
                    UserDataEncoded.Append(UserData.Substring(0, 11));
                    HRText.Append(UserData, 0, 11);
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                }
                else if (UserData.Length == 13)
                {
                    // Thirteen digits means 11 data digits plus a 2-digit supplement with no check
                    // digit, so the supplement starts at index 11.
                    UserDataEncoded.Append(UserData.Substring(0, 11));
                    blnUPCEANSupplement2 = true;
                    HRText.Append(UserData, 0, 11);
                    UPCEANSupplement = UserData.Substring(11, 2);
                    blnUPCEANSupplement5 = false;
                }
                else if (UserData.Length == 14)
                {
                    // Fourteen digits include a check digit at index 11, which is skipped; the
                    // supplement is taken from index 12.
                    UserDataEncoded.Append(UserData.Substring(0, 11));
                    blnUPCEANSupplement2 = true;
                    HRText.Append(UserData, 0, 11);
                    UPCEANSupplement = UserData.Substring(12, 2);
                    blnUPCEANSupplement5 = false;
                }
                else if (UserData.Length == 15)
                {
                    blnUPCEANSupplement2 = false;
                    blnUPCEANSupplement5 = false;
                    UPCEANSupplement = "";
                    DataErrors.ErrorDescription = "The UPCA data is incorrect";
                }
                else if (UserData.Length == 16)
                {
                    // Sixteen digits are 11 data digits plus a 5-digit supplement from index 11;
                    // seventeen digits skip the check digit and take the supplement from index 12.
                    UserDataEncoded.Append(UserData.Substring(0, 11));
                    blnUPCEANSupplement5 = true;
                    HRText.Append(UserData, 0, 11);
                    UPCEANSupplement = UserData.Substring(11, 5);
                    blnUPCEANSupplement2 = false;
                }
                else if (UserData.Length == 17)
                {
                    UserDataEncoded.Append(UserData.Substring(0, 11));
                    blnUPCEANSupplement5 = true;
                    blnUPCEANSupplement2 = false;
                    HRText.Append(UserData, 0, 11);
                    UPCEANSupplement = UserData.Substring(12, 5);
                }
            }
            // The check digit is produced only when data was accepted; on error both builders stay
            // empty.
            if (UserDataEncoded.Length > 0)
            {
                UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserDataEncoded.ToString()));
            }
        }

        /// <summary>
        /// Draws a UPC-A symbol from UserDataEncoded, which must hold 12 characters: the 11 data
        /// digits plus the check digit. Six digits go on each side of the centre guard.
        /// </summary>
        private void PaintUPCANew(Graphics grfx, StringBuilder UserDataEncoded)
        {
            string WBPattern = "";
            string NWPattern = "";
            string[][] ArrayToUse;
            int CoordinatesPos = 0;

            // Drawing starts one digit's text width further right, leaving room for a digit
            // printed outside the bars; the width of the character at index 1 is used as that
            // digit width.
            float temp = MeasureStringOnPageUnits(grfx, textFont, UserDataEncoded.ToString().Substring(1, 1));

            XCoordForBar += temp;

            WBPattern = "bwb";
            NWPattern = "nnn";
            // The bwb start guard; passing true as the fourth argument to DrawBar marks guard
            // patterns, while data digits pass false.
            DrawBar(grfx, WBPattern, NWPattern, true, false);

            for (int Loopy = 0; Loopy <= UserDataEncoded.Length - 1; Loopy++)
            {
                // Indices 0-5 use the left-hand table with a space-first pattern; the rest use the
                // right-hand table with a bar-first pattern.
                if (Loopy <= 5)
                {
                    ArrayToUse = setUPCALeft;
                    WBPattern = "wbwb";
                }
                else
                {
                    ArrayToUse = setUPCARight;
                    WBPattern = "bwbw";
                }

                // findChar returns the row of the table matching the digit, and element 1 of that
                // row is its element pattern.
                CoordinatesPos = findChar(ArrayToUse, UserDataEncoded.ToString().Substring(Loopy, 1));
                NWPattern = ArrayToUse[CoordinatesPos][1];
                DrawBar(grfx, WBPattern, NWPattern, false, false);

                // The five-element centre guard goes between the sixth and seventh digits.
                if (Loopy == 5)
                {
                    WBPattern = "wbwbw";
                    NWPattern = "nnnnn";
                    DrawBar(grfx, WBPattern, NWPattern, true, false);
                }
            }

            WBPattern = "bwb";
            NWPattern = "nnn";
            DrawBar(grfx, WBPattern, NWPattern, true, false);

            // Only one supplement is drawn; if both flags were set, the 2-digit one would win.
            if (blnUPCEANSupplement2)
            {
                PaintUPCEANSupplement2(grfx);
            }
            else if (blnUPCEANSupplement5)
            {
                PaintUPCEANSupplement5(grfx);
            }
        }

        /// <summary>
        /// Expands a zero-suppressed UPC-E number (number system, six digits) to its full UPC-A
        /// form; the last of the seven digits selects where zeros are reinserted.
        /// </summary>
        private string UPCe7To11(string DataToExpand)
        {
            string returnVal = "";

            // Six digits are given number system 0; any other length except 7 is replaced by all
            // zeros, which expands to "00000000000".
            if (DataToExpand.Length == 6)
            {
                DataToExpand = "0" + DataToExpand;
            }

            if (DataToExpand.Length != 7)
            {
                DataToExpand = "0000000";
            }

            string numberSystem = "";
            string digit1 = "";
            string digit2 = "";
            string digit3 = "";
            string digit4 = "";
            string digit5 = "";
            string lastDigit = "";

            numberSystem = DataToExpand.Substring(0, 1);
            digit1 = DataToExpand.Substring(1, 1);
            digit2 = DataToExpand.Substring(2, 1);
            digit3 = DataToExpand.Substring(3, 1);
            digit4 = DataToExpand.Substring(4, 1);
            digit5 = DataToExpand.Substring(5, 1);
            lastDigit = DataToExpand.Substring(6, 1);

            switch (lastDigit)
            {
                // Example: 0123450 becomes 012 + 00000 + 345 = 01200000345.
                case "0":

                    returnVal = numberSystem + digit1 + digit2 + "00000" + digit3 + digit4 + digit5;

                    break;

                // For last digits 1 and 2, that digit stays in the manufacturer part, followed by
                // UPCE_EXPANSION_ZEROS and the three product digits.
                case "1":

                    returnVal = numberSystem + digit1 + digit2 + lastDigit + UPCE_EXPANSION_ZEROS + digit3 + digit4 + digit5;

                    break;

                case "2":

                    returnVal = numberSystem + digit1 + digit2 + lastDigit + UPCE_EXPANSION_ZEROS + digit3 + digit4 + digit5;

                    break;

                case "3":

                    // Example: 0123453 becomes 0123 + 00000 + 45 = 01230000045.
                    returnVal = numberSystem + digit1 + digit2 + digit3 + "00000" + digit4 + digit5;

                    break;

                case "4":

                    // Example: 0123454 becomes 01234 + 00000 + 5 = 01234000005.
                    returnVal = numberSystem + digit1 + digit2 + digit3 + digit4 + "00000" + digit5;

                    break;

                case "5":

                    // For last digits 5-9, all five digits are kept and UPCE_EXPANSION_ZEROS goes
                    // before that last digit.
                    returnVal = numberSystem + digit1 + digit2 + digit3 + digit4 + digit5 + UPCE_EXPANSION_ZEROS + lastDigit;

                    break;

                case "6":

                    returnVal = numberSystem + digit1 + digit2 + digit3 + digit4 + digit5 + UPCE_EXPANSION_ZEROS + lastDigit;

                    break;

                case "7":

                    returnVal = numberSystem + digit1 + digit2 + digit3 + digit4 + digit5 + UPCE_EXPANSION_ZEROS + lastDigit;

                    break;

                case "8":

                    returnVal = numberSystem + digit1 + digit2 + digit3 + digit4 + digit5 + UPCE_EXPANSION_ZEROS + lastDigit;

                    break;

                case "9":

                    returnVal = numberSystem + digit1 + digit2 + digit3 + digit4 + digit5 + UPCE_EXPANSION_ZEROS + lastDigit;

                    break;

            }

            return returnVal;
        }

        /// <summary>
        /// Checks UserData for UPC-E, expands short forms to the full UPC-A number, computes the
        /// check digit from the 11 data digits, then compresses back to the 7-character UPC-E form
        /// in UserDataEncoded.
        /// </summary>
        private void EncodeUPCE(StringBuilder UserCheckDigit, StringBuilder UserDataEncoded)
        {
            Boolean DataError = true;

            for (int Loopy = 0; Loopy <= UserData.Length - 1; Loopy++)
            {
                if (!(Char.IsNumber(UserData, Loopy)))
                {
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    DataErrors.ErrorDescription = "UPCE barcodes can contain only numeric characters";
                    return;
                }
            }
            DataError = false;

            if (!DataError)
            {
                // Six-, seven- and eight-digit inputs are short UPC-E forms; UserData is
                // overwritten with their expansion, which the checks below then read.
                if (UserData.Length == 6)
                {
                    UserData = UPCe7To11("0" + UserData);
                }
                else if (UserData.Length == 7)
                {
                    UserData = UPCe7To11(UserData);
                }
                else if (UserData.Length == 8)
                {
                    // An eight-digit input ends in a check digit, which is dropped here; a new one
                    // is computed from the expanded number.
                    UserData = UPCe7To11(UserData.Substring(0, 7));
                }

                // Anything still outside 11-17 is rejected, for example 9 or 10 digits, which are
                // not expanded.
                if (UserData.Length < 11 || UserData.Length > 17)
                {
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    DataErrors.ErrorDescription = "The data for UPCE barcodes must be between 11 and 17 numbers";
                    return;
                }

                // Supplement offsets follow the same rules as UPC-A: 13 and 16 digits have no
                // check digit, while 14 and 17 have one at index 11 that is skipped.
                if (UserData.Length == 11)
                {
                    //ex. 43370012345
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData));
                }
                else if (UserData.Length == 12)
                {
                    //ex. 433700123455
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;

                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 11)));
                }
                else if (UserData.Length == 13)
                {
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 11)));

                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = true;
                    UPCEANSupplement = UserData.Substring(11, 2);
                }
                else if (UserData.Length == 14)
                {
                    blnUPCEANSupplement2 = true;

                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 11)));

                    UPCEANSupplement = UserData.Substring(12, 2);
                    blnUPCEANSupplement5 = false;
                }
                else if (UserData.Length == 15)
                {
                    blnUPCEANSupplement2 = false;
                    blnUPCEANSupplement5 = false;
                    UPCEANSupplement = "";
                    DataErrors.ErrorDescription = "The UPCE data is incorrect";
                    return;
                }
                else if (UserData.Length == 16)
                {
                    blnUPCEANSupplement5 = true;
                    UPCEANSupplement = UserData.Substring(11, 5);
                    blnUPCEANSupplement2 = false;

                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 11)));
                }
                else if (UserData.Length == 17)
                {
                    blnUPCEANSupplement5 = true;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = UserData.Substring(12, 5);

                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 11)));
                }
            }

            String Left = "";
            String Right = "";

            Left = UserData.Substring(1, 5);
            Right = UserData.Substring(6, 5);

            // Left holds manufacturer digits 1-5 and Right holds product digits 6-10. The tests
            // are tried in this order and the first match wins; each also needs the product
            // digits its zeros stand for. For 0 12000 00345, Left ends in "000", so the result is
            // "0" + "12" + "345" + "0" = "0123450".
            if ((Left.Substring(2, 3) == "000" || Left.Substring(2, 3) == "100" ||
                Left.Substring(2, 3) == "200") && Right.Substring(0, 2) == "00")
            {
                // Output: number system, manufacturer digits 1-2, the three product digits, then
                // manufacturer digit 3 (0, 1 or 2) as the last digit.
                UserDataEncoded.Append(UserData.Substring(0, 1));
                UserDataEncoded.Append(Left.Substring(0, 2));
                UserDataEncoded.Append(Right.Substring(2, 3));
                UserDataEncoded.Append(Left.Substring(2, 1));
            }
            else if ((Left.Substring(2, 3) == "300" || Left.Substring(2, 3) == "400" ||
                     Left.Substring(2, 3) == "500" ||
                     Left.Substring(2, 3) == "600" || Left.Substring(2, 3) == "700" ||
                     Left.Substring(2, 3) == "800" || Left.Substring(2, 3) == "900") &&
                     Right.Substring(0, 3) == "000")
            {
                // Example: 0 12300 00045 gives Left "12300" and Right "00045", so the result is
                // "0" + "123" + "45" + "3" = "0123453".
                UserDataEncoded.Append(UserData.Substring(0, 1));
                UserDataEncoded.Append(Left.Substring(0, 3));
                UserDataEncoded.Append(Right.Substring(3, 2));
                UserDataEncoded.Append("3");
            }
            else if ((Left.Substring(3, 2) == "10" || Left.Substring(3, 2) == "20" ||
                     Left.Substring(3, 2) == "30" ||
                     Left.Substring(3, 2) == "40" || Left.Substring(3, 2) == "50" ||
                     Left.Substring(3, 2) == "60" ||
                     Left.Substring(3, 2) == "70" || Left.Substring(3, 2) == "80" ||
                     Left.Substring(3, 2) == "90") &&
                     Right.Substring(0, 4) == "0000")
            {
                // Example: 0 12340 00005 gives "0" + "1234" + "5" + "4" = "0123454".
                UserDataEncoded.Append(UserData.Substring(0, 1));
                UserDataEncoded.Append(Left.Substring(0, 4));
                UserDataEncoded.Append(Right.Substring(4, 1));
                UserDataEncoded.Append("4");
            }
            else if (Left.Substring(4, 1) != "0" && Right.Substring(0, 4) == "0000" &&
                     Right[4] >= '5')
            {
                // Example: 0 12345 00006 meets this test (the last manufacturer digit is not 0,
                // and the product number is 0000 followed by 5-9), giving "0" + "12345" + "6" =
                // "0123456".
                UserDataEncoded.Append(UserData.Substring(0, 1));
                UserDataEncoded.Append(Left);
                UserDataEncoded.Append(Right.Substring(4, 1));
            }
            else
            {
                // No zero-suppression rule fits this number, so it has no UPC-E form.
                UserCheckDigit.Remove(0, UserCheckDigit.Length);
                blnUPCEANSupplement5 = false;
                blnUPCEANSupplement2 = false;
                UPCEANSupplement = "";
                DataErrors.ErrorDescription = "This UPC number cannot be compressed to UPCE";
                return;
            }
            // The human-readable text is the 7-character compressed form, not the expanded number.
            HRText.Append(UserDataEncoded.ToString());

        }

        /// <summary>
        /// Checks UserData for EAN-13 and appends the 12 data digits to UserDataEncoded and HRText
        /// and the computed check digit to UserCheckDigit. A supplied thirteenth digit is treated
        /// as a check digit and recomputed.
        /// </summary>
        private void EncodeEAN13(StringBuilder UserCheckDigit, StringBuilder UserDataEncoded)
        {
            Boolean DataError = true;

            for (int Loopy = 0; Loopy <= UserData.Length - 1; Loopy++)
            {
                if (!(Char.IsNumber(UserData, Loopy)))
                {
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    DataErrors.ErrorDescription = "EAN-13 barcodes can contain only numeric characters";
                    return;
                }
            }

            DataError = false;

            if (!DataError)
            {
                // Accepted lengths are 12 or 13, optionally followed by a 2- or 5-digit
                // supplement: 14, 15, 17, 18. Length 16 fits none of these and gets its own
                // message.
                if (UserData.Length < 12 || UserData.Length > 18 || UserData.Length == 16)
                {
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    if (UserData.Length != 16)
                    {
                        DataErrors.ErrorDescription = "EAN-13 barcodes should contain between 12 and 18 digits";
                    }
                    else
                    {
                        DataErrors.ErrorDescription = "EAN-13 barcodes should contain between 12, 13, 14, 15, 17, 18 digits";
                    }
                }
                else if (UserData.Length == 12)
                {
                    UserDataEncoded.Append(UserData.Substring(0, 12));
                    HRText.Append(UserData, 0, 12);
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserDataEncoded.ToString()));
                }
                else if (UserData.Length == 13)
                {
                    UserDataEncoded.Append(UserData.Substring(0, 12));
                    HRText.Append(UserData, 0, 12);
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserDataEncoded.ToString()));
                }
                else if (UserData.Length == 14)
                {
                    UserDataEncoded.Append(UserData.Substring(0, 12));
                    blnUPCEANSupplement2 = true;
                    HRText.Append(UserData, 0, 12);
                    // Fourteen digits have no check digit, so the supplement starts at index 12;
                    // fifteen digits skip the check digit at 12 and start at 13.
                    UPCEANSupplement = UserData.Substring(12, 2);
                    blnUPCEANSupplement5 = false;
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserDataEncoded.ToString()));
                }
                else if (UserData.Length == 15)
                {
                    UserDataEncoded.Append(UserData.Substring(0, 12));
                    blnUPCEANSupplement2 = true;
                    HRText.Append(UserData, 0, 12);
                    UPCEANSupplement = UserData.Substring(13, 2);
                    blnUPCEANSupplement5 = false;
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserDataEncoded.ToString()));
                }
                else if (UserData.Length == 16)
                {
                    blnUPCEANSupplement5 = false;
                    UPCEANSupplement = "";
                    blnUPCEANSupplement2 = false;
                    DataErrors.ErrorDescription = "EAN-13 data contains an invalid number of characters";
                }
                else if (UserData.Length == 17)
                {
                    UserDataEncoded.Append(UserData.Substring(0, 12));
                    blnUPCEANSupplement5 = true;
                    blnUPCEANSupplement2 = false;
                    HRText.Append(UserData, 0, 12);
                    // Seventeen digits take the 5-digit supplement from index 12; eighteen skip
                    // the check digit and take it from index 13.
                    UPCEANSupplement = UserData.Substring(12, 5);
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserDataEncoded.ToString()));
                }
                else if (UserData.Length == 18)
                {
                    UserDataEncoded.Append(UserData.Substring(0, 12));
                    blnUPCEANSupplement5 = true;
                    blnUPCEANSupplement2 = false;
                    HRText.Append(UserData, 0, 12);
                    UPCEANSupplement = UserData.Substring(13, 5);
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserDataEncoded.ToString()));
                }
            }

        }

        /// <summary>
        /// Draws an EAN-13 symbol from UserDataEncoded, which must hold 13 characters with the
        /// check digit at index 12. The first digit is not drawn as bars; it only chooses the
        /// left-half tables.
        /// </summary>
        private void PaintEAN13New(Graphics grfx, StringBuilder UserDataEncoded)
        {
            string WBPattern = "";
            string NWPattern = "";
            int CoordinatesPos = 0;
            string[][] ArrayToUse;

            ArrayToUse = setEANLeftA;

            // The bars are shifted one module width right, and by one more digit width of text
            // only when showText is set.
            XCoordForBar += XDimensionPixels;
            float temp = MeasureStringOnPageUnits(grfx, textFont, UserDataEncoded.ToString().Substring(1, 1));
            if (showText) XCoordForBar += temp;

            WBPattern = "bwb";
            NWPattern = "nnn";
            DrawBar(grfx, WBPattern, NWPattern, true, false);

            // The first digit indexes setEANCode, giving a string of A/B letters for the left-half
            // digits after index 1.
            string ModulePattern = setEANCode[Convert.ToInt32(UserDataEncoded.ToString().Substring(0, 1))];

            WBPattern = "wbwb";

            // The digit at index 1 always uses table A, so it is drawn before the loop.
            CoordinatesPos = findChar(ArrayToUse, UserDataEncoded.ToString().Substring(1, 1));
            NWPattern = ArrayToUse[CoordinatesPos][1];
            DrawBar(grfx, WBPattern, NWPattern, false, false);

            for (int Loopy = 2; Loopy < 12; Loopy++)
            {
                if (Loopy <= 6)
                {
                    ArrayToUse = setEANLeftA;
                    // For left digits 2-6, letter Loopy-2 of ModulePattern selects table B when it
                    // is "B" and table A otherwise.
                    if (ModulePattern.Substring(Loopy - 2, 1) == "B")
                    {
                        ArrayToUse = setEANLeftB;
                    }
                    WBPattern = "wbwb";
                }
                else
                {
                    ArrayToUse = setEANRight;
                    WBPattern = "bwbw";
                }

                CoordinatesPos = findChar(ArrayToUse, UserDataEncoded.ToString().Substring(Loopy, 1));
                NWPattern = ArrayToUse[CoordinatesPos][1];
                DrawBar(grfx, WBPattern, NWPattern, false, false);

                // The centre guard follows index 6, so indices 1-6 form the left half and 7-12 the
                // right half.
                if (Loopy == 6)
                {
                    WBPattern = "wbwbw";
                    NWPattern = "nnnnn";
                    DrawBar(grfx, WBPattern, NWPattern, true, false);
                }
            }
            // The check digit at index 12 is drawn after the loop, which stops at index 11.
            ArrayToUse = setEANRight;
            WBPattern = "bwbw";
            CoordinatesPos = findChar(ArrayToUse, UserDataEncoded.ToString().Substring(12, 1));
            NWPattern = ArrayToUse[CoordinatesPos][1];
            DrawBar(grfx, WBPattern, NWPattern, false, false);

            WBPattern = "bwb";
            NWPattern = "nnn";
            DrawBar(grfx, WBPattern, NWPattern, true, false);

            if (blnUPCEANSupplement2)
            {
                PaintUPCEANSupplement2(grfx);
            }
            else if (blnUPCEANSupplement5)
            {
                PaintUPCEANSupplement5(grfx);
            }
        }

        /// <summary>
        /// Checks UserData for EAN-8: 7 data digits, with any supplied eighth digit treated as a
        /// check digit and recomputed.
        /// </summary>
        private void EncodeEAN8(StringBuilder UserCheckDigit, StringBuilder UserDataEncoded)
        {
            Boolean DataError = true;

            for (int Loopy = 0; Loopy <= UserData.Length - 1; Loopy++)
            {
                if (!(Char.IsNumber(UserData, Loopy)))
                {
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                    DataErrors.ErrorDescription = "EAN barcodes can contain only numeric characters";
                    return;
                }
            }
            DataError = false;

            if (!DataError)
            {
                // Accepted lengths are 7 or 8, optionally followed by a 2- or 5-digit supplement:
                // 9, 10, 12, 13. Length 11 fits none of these combinations.
                if (UserData.Length < 7 || UserData.Length > 13 || UserData.Length == 11)
                {
                    UPCEANSupplement = "";
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    DataErrors.ErrorDescription = "EAN barcodes must contain between 7, 8, 9, 10, 12, or 13 digits";
                }
                else if (UserData.Length == 7)
                {
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData));
                    HRText.Append(UserData);
                    UserDataEncoded.Append(UserData);
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                }
                else if (UserData.Length == 8)
                {
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 7)));
                    HRText.Append(UserData, 0, 7);
                    UserDataEncoded.Append(UserData.Substring(0, 7));
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = "";
                }
                else if (UserData.Length == 9)
                {
                    // Nine digits have no check digit, so the supplement starts at index 7; ten
                    // skip the check digit and start at 8.
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 7)));
                    HRText.Append(UserData, 0, 7);
                    UserDataEncoded.Append(UserData.Substring(0, 7));
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = true;
                    UPCEANSupplement = UserData.Substring(7, 2);
                }
                else if (UserData.Length == 10)
                {
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 7)));
                    HRText.Append(UserData, 0, 7);
                    UserDataEncoded.Append(UserData.Substring(0, 7));
                    blnUPCEANSupplement5 = false;
                    blnUPCEANSupplement2 = true;
                    UPCEANSupplement = UserData.Substring(8, 2);
                }
                else if (UserData.Length == 12)
                {
                    // Twelve digits take the 5-digit supplement from index 7; thirteen skip the
                    // check digit and take it from index 8.
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 7)));
                    HRText.Append(UserData, 0, 7);
                    UserDataEncoded.Append(UserData.Substring(0, 7));
                    blnUPCEANSupplement5 = true;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = UserData.Substring(7, 5);
                }
                else if (UserData.Length == 13)
                {
                    UserCheckDigit.Append(CalculateUPCEANCheckDigit(UserData.Substring(0, 7)));
                    HRText.Append(UserData, 0, 7);
                    UserDataEncoded.Append(UserData.Substring(0, 7));
                    blnUPCEANSupplement5 = true;
                    blnUPCEANSupplement2 = false;
                    UPCEANSupplement = UserData.Substring(8, 5);
                }
            }
        }

        /// <summary>
        /// Draws an EAN-8 symbol; with 8 characters (7 data digits plus check digit), indices 0-3
        /// form the left half and 4-7 the right. Unlike UPC-A and EAN-13, no text margin is added
        /// before the start guard.
        /// </summary>
        private void PaintEAN8New(Graphics grfx, StringBuilder UserDataEncoded)
        {
            string WBPattern = "";
            string NWPattern = "";
            int CoordinatesPos = 0;
            string[][] ArrayToUse = setEANLeftA;

            WBPattern = "bwb";
            NWPattern = "nnn";
            DrawBar(grfx, WBPattern, NWPattern, true, false);

            for (int Loopy = 0; Loopy <= (UserDataEncoded.Length - 1); Loopy++)
            {
                if (Loopy <= 3)
                {
                    ArrayToUse = setEANLeftA;
                    WBPattern = "wbwb";
                }
                else if (Loopy > 3)
                {
                    ArrayToUse = setEANRight;
                    WBPattern = "bwbw";
                }
                CoordinatesPos = findChar(ArrayToUse, UserDataEncoded.ToString().Substring(Loopy, 1));
                NWPattern = ArrayToUse[CoordinatesPos][1];
                DrawBar(grfx, WBPattern, NWPattern, false, false);

                // The centre guard follows the fourth digit.
                if (Loopy == 3)
                {
                    WBPattern = "wbwbw";
                    NWPattern = "nnnnn";
                    DrawBar(grfx, WBPattern, NWPattern, true, false);
                }
            }
            WBPattern = "bwb";
            NWPattern = "nnn";
            DrawBar(grfx, WBPattern, NWPattern, true, false);
            if (blnUPCEANSupplement2)
            {
                PaintUPCEANSupplement2(grfx);
            }
            else if (blnUPCEANSupplement5)
            {
                PaintUPCEANSupplement5(grfx);
            }
        }

        /// <summary>
        /// Measures the width of a string in the Graphics' current page units.
        /// </summary>
        float MeasureStringOnPageUnits(Graphics lclGrfx, Font lclFont, string StringToMeasure)
        {
            SizeF sizeF = lclGrfx.MeasureString(StringToMeasure, lclFont);

            // In pixel units the width is truncated to a whole pixel (7.8 becomes 7), so bar
            // positions built from it stay on pixel boundaries; other units keep the fractional
            // width.
            if (lclGrfx.PageUnit == GraphicsUnit.Pixel)
            {
                return (int)(sizeF.Width);
            }
            else
            {
                return (sizeF.Width);
            }
        }

        #endregion
    }
}
