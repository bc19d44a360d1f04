/*
 * Draws a linear barcode with the layout and drawing members inherited from CalculateSizePaint,
 * and keeps three cached images: a metafile recorded against the printer's or the control's device
 * context, a metafile painted at a fixed 96 dpi, and a bitmap. Each cache has its own validity
 * flag. A Get method rebuilds its image when the flag is false or the image is null.
 * SetImagesValid(false) forces every image to be rebuilt on its next request, and
 * RefreshPrinterDPI calls it when invalidateOnDpiChange is set. Resolution is resolved lazily by
 * GetResolution, with -1 meaning not yet known. PaintEntryPoint and CreateBitmap run the same
 * encode, size, caption, text and bar sequence, and the Save methods rebuild an image before
 * writing it to a file.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Printing;

namespace MidaDex.Windows.Forms.LinearBarCode
{
    /// <summary>
    /// Both caches and painting share the inherited layout state such as currentY, dn, da and db,
    /// so building one image overwrites the values left by the previous build.
    /// </summary>
    public class BarcodeGraphicsForms : CalculateSizePaint
    {

        /// <summary>
        /// Built by CreateMetafile as a clone of the recorded metafile. GetPrinterMetafile disposes
        /// and replaces it when metafileValid is false.
        /// </summary>
        Metafile printerMetafile;
        /// <summary>
        /// Built by CreateIndependentMetafile, which always paints at 96 dpi whatever
        /// resolutionMode says.
        /// </summary>
        Metafile independentMetafile;

        /// <summary>
        /// There is one flag per cache, and false means the next Get call rebuilds that image. All
        /// three start false, so the first request always builds.
        /// </summary>
        bool independentMetafileValid = false;
        bool metafileValid = false;
        bool bitmapValid = false;

        /// <summary>
        /// A value of -1 marks the resolution as unresolved. GetResolution fills it in on first use
        /// according to resolutionMode, and SetResolution overwrites it directly.
        /// </summary>
        float resolutionDpi = -1;

        internal bool auxiliaryFlag = false;

        /// <summary>
        /// Decides how GetResolution resolves an unknown DPI. It also decides whether
        /// CreateMetafile records against the printer HDC or the control's graphics.
        /// </summary>
        internal Resolutions resolutionMode = Resolutions.Printer;

        /// <summary>
        /// Measurement graphics for the default or named printer, created by RefreshPrinterDPI.
        /// CreateMetafile borrows its HDC in Printer mode.
        /// </summary>
        internal Graphics printerGraphics = null;

        /// <summary>
        /// Last X resolution read from the printer. On the default-printer path it is compared with
        /// the new reading to detect a change, so a printer that reports exactly 600 counts as
        /// unchanged on the first refresh.
        /// </summary>
        internal float printerDpi = 600f;

        /// <summary>
        /// An empty string selects the default printer. Any other value makes RefreshPrinterDPI try
        /// to switch PageSettings to this printer name.
        /// </summary>
        internal string printerName = "";

        /// <summary>
        /// Holds the bitmap from CreateBitmap. SaveImageAs may replace it with a one-bit-per-pixel
        /// copy.
        /// </summary>
        internal Bitmap barcodeBitmap = null;

        internal bool secondaryFlag = false;

        // for backwards compatibility with version 2.34 and earlier (assume screen resolution is 96)
        internal float pixelsPerCentimeter = (float)(96 / 2.54);

        /// <summary>
        /// RefreshImage passes this as DoAutoSize. The cache builders and PaintOnGraphics pass
        /// false instead.
        /// </summary>
        internal bool autoSize = true;

        /// <summary>
        /// When true, RefreshPrinterDPI marks every cached image invalid after reading a
        /// resolution, so each one is redrawn at the new DPI.
        /// </summary>
        internal bool invalidateOnDpiChange = true;

        /// <summary>
        /// True only while PaintOnGraphics runs. While it is set, PaintEntryPoint does not clear
        /// the caller's whole surface.
        /// </summary>
        internal bool paintingOnGraphics = false;

        /// <summary>
        /// Returns the cached printer metafile and rebuilds it first when it is invalid or absent.
        /// If CreateMetafile returns early after a printer error, printerMetafile stays null and
        /// this method returns null. The null check then makes the next call try again.
        /// </summary>
        internal Metafile GetPrinterMetafile()
        {
            if ((!metafileValid || printerMetafile == null))
            {
                if ((printerMetafile != null))
                {
                    // The old metafile is disposed before it is dropped, so its GDI+ handle is
                    // released at once rather than at finalization.
                    printerMetafile.Dispose();
                }
                printerMetafile = null;
                CreateMetafile();
                metafileValid = true;
            }
            return printerMetafile;
        }

        /// <summary>
        /// Works the same way for the 96 dpi metafile, rebuilding when independentMetafileValid is
        /// false or the field is null.
        /// </summary>
        internal Metafile GetIndependentMetafile()
        {
            if ((!independentMetafileValid || independentMetafile == null))
            {
                if ((independentMetafile != null))
                {
                    independentMetafile.Dispose();
                }
                independentMetafile = null;
                CreateIndependentMetafile();
                independentMetafileValid = true;
            }
            return independentMetafile;
        }

        /// <summary>
        /// Works the same way for the bitmap, with CreateBitmap doing the rebuild.
        /// </summary>
        internal Bitmap GetBitmap()
        {
            if ((!bitmapValid || barcodeBitmap == null))
            {
                if ((barcodeBitmap != null))
                {
                    barcodeBitmap.Dispose();
                }
                barcodeBitmap = null;
                CreateBitmap();
                bitmapValid = true;
            }
            return barcodeBitmap;
        }

        /// <summary>
        /// True only when all three flags are set, so one stale image makes the whole answer false.
        /// </summary>
        internal bool AreImagesValid()
        {
            return metafileValid && independentMetafileValid && bitmapValid;
        }

        /// <summary>
        /// Sets all three flags together. Passing false makes every image be redrawn on its next
        /// Get call, while the old images stay in place until then.
        /// </summary>
        internal void SetImagesValid(bool valid)
        {
            metafileValid = valid;
            independentMetafileValid = valid;
            bitmapValid = valid;
        }

        /// <summary>
        /// With resolutionDpi at -1, the DPI comes from the printer, the screen, or a fixed 96,
        /// depending on resolutionMode. Any other stored value is returned as is, including one
        /// from SetResolution. Printer mode depends on RefreshPrinterDPI calling SetResolution,
        /// which it does on each of its paths, its outer catch included.
        /// </summary>
        internal float GetResolution()
        {
            if (resolutionDpi == -1)
            {
                if (resolutionMode == Resolutions.Printer)
                {
                    RefreshPrinterDPI();
                }
                else if (resolutionMode == Resolutions.Screen)
                {
                    Graphics screenGraphics;
                    float screenDpi;
                    // Only DpiX is read from the control's graphics, so the horizontal screen
                    // resolution stands for both axes.
                    screenGraphics = CreateGraphics();
                    screenDpi = screenGraphics.DpiX;
                    screenGraphics.Dispose();

                    // Also updates pixelsPerCentimeter. For example, 96 dpi / 2.54 gives about
                    // 37.8 per centimetre.
                    pixelsPerCentimeter = screenDpi / 2.54f;
                    resolutionDpi = screenDpi;
                }
                else if (resolutionMode == Resolutions.Custom)
                {
                    // seting the resolution custom to anything other than the printer DPI, screen DPI or 96 doesn't make sense.
                    resolutionDpi = 96f;
                }
            }

            return resolutionDpi;
        }

        /// <summary>
        /// Stores the value with no range check, and later GetResolution calls return it without
        /// looking at resolutionMode. Storing -1 makes the next GetResolution look the value up
        /// again.
        /// </summary>
        internal void SetResolution(float dpi)
        {
            resolutionDpi = dpi;
        }

        /// <summary>
        /// Draws the message in a rectangle anchored at da, db and sized to the control's Width and
        /// Height. It uses the control font's family, size and style, but measured in pixels rather
        /// than points.
        /// </summary>
        private void DrawErrorText(Graphics graphics, string text)
        {
            Brush textBrush = new SolidBrush(errorTextColor);

            Font errorFont = new Font(Font.FontFamily, Font.Size, Font.Style, GraphicsUnit.Pixel);

            // this allows painting on a metafile without problems
            if (graphics.PageUnit == GraphicsUnit.Inch) graphics.PageUnit = GraphicsUnit.Pixel;

            RectangleF bounds = new RectangleF(da, db, Width, Height);
            graphics.DrawString(text, errorFont, textBrush, bounds);

            // The brush and font were created here for this one call, so they are disposed here.
            textBrush.Dispose();
            textBrush = null;
            errorFont.Dispose();
            errorFont = null;
        }

        /// <summary>
        /// Sets the control's client area from dn. At 0 and 180 degrees, width and height are used
        /// as they are. For any other angle they are swapped, so a 200×80 layout gives an 80×200
        /// client area. Both values are truncated to whole pixels.
        /// </summary>
        internal void SizeControlToBarcode(Graphics graphics, UserControl control)
        {
            Size clientSize = new Size(0, 0);
            if ((rotationAngle == RotationAngles.Zero_Degrees) || (rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees))
            {
                clientSize.Width = (int)dn.Width;
                clientSize.Height = (int)dn.Height;
            }
            else
            {
                clientSize.Width = (int)dn.Height;
                clientSize.Height = (int)dn.Width;
            }


            control.ClientSize = clientSize;
        }

        /// <summary>
        /// Records the barcode into a new memory-backed metafile and paints it at GetResolution().
        /// In Printer mode the reference device is the printer, and in any other mode it is the
        /// control's screen graphics. A clone is then stored in printerMetafile. This method
        /// assigns printerMetafile but leaves metafileValid alone, because GetPrinterMetafile sets
        /// that flag.
        /// </summary>
        internal void CreateMetafile()
        {
            Graphics metafileGraphics = null;
            MemoryStream stream;
            Metafile metafile;

            System.IntPtr hdc;     // IntPtr is .NET version of HDC

            if (resolutionMode == Resolutions.Printer)
            {

                // Any exception while getting the printer HDC or building the metafile ends the
                // method, and printerMetafile keeps whatever it held before.
                try
                {
                    if (printerGraphics == null)
                    {
                        // If printerGraphics is still null after the refresh, GetHdc throws and
                        // the catch below returns.
                        RefreshPrinterDPI();
                    }
                    // The metafile takes its reference device from this HDC when it is
                    // constructed, so the HDC is released straight afterwards.
                    hdc = printerGraphics.GetHdc();
                    stream = new MemoryStream();
                    metafile = new Metafile(stream, hdc);
                    printerGraphics.ReleaseHdc(hdc);
                }

                catch
                {
                    return;
                }
            }
            else
            {

                metafileGraphics = CreateGraphics();    // for saving the metafile "in" a form
                metafileGraphics.PageUnit = GraphicsUnit.Pixel;
                metafileGraphics.PageScale = 1;
                hdc = metafileGraphics.GetHdc();
                stream = new MemoryStream();
                metafile = new Metafile(stream, hdc);
                metafileGraphics.ReleaseHdc(hdc);
                metafileGraphics.Dispose();
            }
            // All drawing goes through a new Graphics over the metafile itself, in pixel units at
            // scale 1.
            metafileGraphics = Graphics.FromImage(metafile);
            metafileGraphics.PageUnit = GraphicsUnit.Pixel;
            metafileGraphics.PageScale = 1;
            // When de is Transparent, the metafile is left uncleared.
            if (de != Color.Transparent) {
                metafileGraphics.Clear(de);
            }

            // Auto-size is off and IsImageObject is true, so PaintEntryPoint also fills the layout
            // rectangle with de when de is not Transparent.
            PaintEntryPoint(metafileGraphics, GetResolution(), false, true);
            // The Graphics over the metafile must be disposed before the metafile is cloned,
            // because GDI+ finishes the recording only when that Graphics is released.
            metafileGraphics.Dispose();
            metafileGraphics = null;
            printerMetafile = (Metafile)metafile.Clone();
            metafile.Dispose();
            stream = null;
            metafile = null;
            GC.Collect();
        }

        /// <summary>
        /// Builds a metafile that references the control's screen graphics and paints it at a fixed
        /// 96 dpi, whatever resolutionMode is. The metafile itself is stored, not a clone. Like
        /// CreateMetafile, it leaves the validity flag to its Get method.
        /// </summary>
        internal void CreateIndependentMetafile()
        {
            Graphics metafileGraphics = null;
            try
            {
                metafileGraphics = CreateGraphics();
            }
            catch (Exception)
            {
                metafileGraphics = CreateGraphics();
            }
            // The reference graphics is put into inch units before its HDC is taken. Drawing
            // inside the metafile is then done in pixels.
            metafileGraphics.PageUnit = GraphicsUnit.Inch;
            metafileGraphics.PageScale = 1;
            System.IntPtr hdc;
            hdc = metafileGraphics.GetHdc();
            MemoryStream stream = new MemoryStream();
            Metafile metafile = new Metafile(stream, hdc);
            metafileGraphics.ReleaseHdc(hdc);
            metafileGraphics.Dispose();
            metafileGraphics = Graphics.FromImage(metafile);
            metafileGraphics.PageUnit = GraphicsUnit.Pixel;
            metafileGraphics.PageScale = 1;

            // for transparent GIF background
            if (de != Color.Transparent)
            {
                metafileGraphics.Clear(de);
            }

            // Passing 96 as the dpi gives 96 / 2.54, about 37.8 pixels per centimetre, in
            // PaintEntryPoint's sizing.
            PaintEntryPoint(metafileGraphics, 96, false, true);
            metafileGraphics.Dispose();
            independentMetafile = metafile;
            stream = null;
            metafile = null;
        }

        /// <summary>
        /// Paints straight onto the control at its horizontal DPI, passing autoSize through. No
        /// cache is read or written.
        /// </summary>
        public void RefreshImage()
        {
            Graphics controlGraphics = CreateGraphics();
            controlGraphics.PageUnit = GraphicsUnit.Pixel;
            controlGraphics.PageScale = 1;
            PaintEntryPoint(controlGraphics, controlGraphics.DpiX, autoSize, true);
        }

        /// <summary>
        /// Draws onto a caller's Graphics at (xOffset, yOffset), turning the offset into da and db
        /// according to rotationAngle. For example, at 90 degrees an offset of (10, 20) gives da =
        /// 20 and db = -10, and at 180 degrees it gives da = -10 and db = -20. Afterwards the page
        /// unit and the stored resolution are restored, and da and db are set back to zero so later
        /// painting on the control is not shifted.
        /// </summary>
        public void PaintOnGraphics(Graphics grfx, float xOffset, float yOffset)
        {

            // @DeltaX and @DeltaY are needed if they want to rotate the barcode on the graphics surface
            // for the legacy VB6 code base, would do a grfx.TransformReset, grfx.Rotate(angle) and grfx.Translate(deltax, deltay)
            // equivalent to
            // grfx.RotateTransform

            if (rotationAngle == RotationAngles.Zero_Degrees)
            {
                da = xOffset;
                db = yOffset;
            }
            else if (rotationAngle == RotationAngles.Ninety_Degrees)
            {
                da = yOffset;
                db = -xOffset;
            }
            else if (rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
            {
                da = -xOffset;
                db = -yOffset;
            }
            else if (rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
            {
                da = -yOffset;
                db = xOffset;
            }

            // Set before PaintEntryPoint so that the caller's existing drawing is not cleared.
            paintingOnGraphics = true;
            GraphicsUnit previousUnit = grfx.PageUnit;
            grfx.PageUnit = GraphicsUnit.Pixel;
            // The stored resolution is saved here and restored after the paint, so the value the
            // caches use survives this call.
            float previousResolution = GetResolution();
            SetResolution(grfx.DpiX / 2.54f);
            PaintEntryPoint(grfx, grfx.DpiX, false, true);
            // ResetTransform removes the rotation the paint left on the caller's Graphics, along
            // with any transform the caller had set before calling.
            grfx.ResetTransform();
            SetResolution(previousResolution);
            paintingOnGraphics = false;
            grfx.PageUnit = previousUnit;
            da = 0;
            db = 0;
        }

        /// <summary>
        /// Rebuilds the printer metafile from the current settings without consulting
        /// metafileValid, then writes it to the path. Clearing printerMetafile first means a failed
        /// CreateMetafile cannot save an image left from an earlier build.
        /// </summary>
        public bool SaveMetafile(string FileNameAndPath)
        {
            try
            {
                printerMetafile = null;
                CreateMetafile();
                // If CreateMetafile failed, printerMetafile is null here. The resulting exception
                // is logged through errorMessage and reported as false.
                printerMetafile.Save(FileNameAndPath);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage.Set(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the 96 dpi metafile unconditionally, replacing the cached one, and saves it.
        /// Any exception, including one from a null metafile, stores its text in errorMessage and
        /// returns false.
        /// </summary>
        public bool SaveIndependentEMF(string FileNameAndPath)
        {
            try
            {
                independentMetafile = null;
                CreateIndependentMetafile();
                independentMetafile.Save(FileNameAndPath);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage.Set(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Always rebuilds the bitmap through CreateBitmap before saving it in the requested
        /// format. That call sits outside the try, so its exceptions reach the caller instead of
        /// errorMessage. bitmapValid is not changed here.
        /// </summary>
        public bool SaveImageAs(string FileNameAndPath, ImageFormat imageFmt)
        {
            CreateBitmap();
            try
            {
                // When de is Transparent, every pixel that matches the colour at (1, 1) becomes
                // transparent. In a bitmap that CreateBitmap cleared to white, that pixel is white
                // unless something was drawn over it.
                if ((de == Color.Transparent))
                {
                    Color cornerColor;
                    // make the 1,1 pixel transparent before saving. the background color property has precedent
                    cornerColor = barcodeBitmap.GetPixel(1, 1);
                    barcodeBitmap.MakeTransparent(cornerColor);
                }
                // JPEG is saved through an explicit encoder with the Quality parameter set to 100.
                // The encoder is taken by its position in the installed encoder list.
                if ((imageFmt == ImageFormat.Jpeg))
                {
                    // The "ImageCodecInfo.GetImageEncoders" method is a static member that returns
                    // a list of built-in image encoders (codecs) installed on the system.
                    ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
                    // Set the quality to 100 (Highest possible JPEG quality).
                    int quality = 100;
                    // Set up the EncoderParameters structure.
                    EncoderParameters encoderParams = new EncoderParameters();
                    // Define an EncoderParameter object that is an array of EncoderParameter
                    // structures.

                    // EncoderParameter is linked to the EncoderParameters structure with
                    // the "Param" field.
                    EncoderParameter qualityParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                    // The parameterless EncoderParameters constructor creates a one-element Param
                    // array, so slot 0 is the only slot.
                    encoderParams.Param[0] = qualityParam;
                    barcodeBitmap.Save(FileNameAndPath, encoders[1], encoderParams);
                }
                else
                {
                    // When oneBitPerPixel is set, the cached barcodeBitmap itself is replaced by the result of
                    // ToOneBitPerPixel before saving, so later GetBitmap calls return that image too.
                    if ((imageFmt == ImageFormat.Bmp & oneBitPerPixel == true))
                        barcodeBitmap = ToOneBitPerPixel(barcodeBitmap);

                    // Every other format goes to Bitmap.Save with only the format, so that
                    // format's default encoder settings apply.
                    barcodeBitmap.Save(FileNameAndPath, imageFmt);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage.Set(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads the X resolution of the default or named printer into printerDpi. It stores the
        /// reading through SetResolution, or 600 when the reading is not positive, and creates
        /// printerGraphics where needed. An exception anywhere in the lookup falls through to the
        /// outer catch and a 600 dpi default.
        /// </summary>
        public void RefreshPrinterDPI()
        {
            // If no print is installed this will throw an error. They should still be able to print as long as a GDI printer is installed (which they can't avoid).
            // In test stations or applications where no printer is installed the fallback method isn't used, so we need a fallback method.

            try
            {
                PageSettings pageSettings = new PageSettings();
                PrinterResolution resolution;

                // This much easier method works for getting the correct printer DPI but gets the printer resolution for the default printer rather than the printer requested.
                if (printerName == "")
                {
                    resolution = pageSettings.PrinterResolution;
                    if (!printerDpi.Equals(resolution.X))
                    {
                        printerDpi = resolution.X;   // get the Printer.X with the print called by Settings.PrinterName

                        // A non-positive reading is not used as a DPI. In that case 600 is stored
                        // instead, printerGraphics is not recreated, and printerDpi keeps the
                        // reported value for the next comparison.
                        if (printerDpi > 0)
                        {
                            SetResolution(printerDpi);
                            if (printerGraphics != null)
                            {
                                printerGraphics.Dispose();
                            }
                            printerGraphics = null;
                            printerGraphics = pageSettings.PrinterSettings.CreateMeasurementGraphics();
                        }
                        else
                        {
                            SetResolution(600f);   // 300 * 2 = 600 45.45 * 2 = 90.9
                        }
                        if (invalidateOnDpiChange == true)
                        {
                            SetImagesValid(false);
                        }
                    }
                    else
                    {
                        if (printerGraphics == null)
                        {
                            printerGraphics = pageSettings.PrinterSettings.CreateMeasurementGraphics();
                        }

                        // This branch still calls SetResolution, so a GetResolution call that
                        // found -1 ends up with a stored value.
                        SetResolution(printerDpi > 0 ? printerDpi : 600f);
                    }
                }
                else
                {
                    string previousPrinter = pageSettings.PrinterSettings.PrinterName;   // Save in case we have to restore

                    try
                    {
                        // If the system does not know the assigned name, IsValid is false and the
                        // previous name is put back. printerGraphics then keeps whatever it held
                        // before.
                        pageSettings.PrinterSettings.PrinterName = printerName;

                        if (!pageSettings.PrinterSettings.IsValid)
                        {
                            pageSettings.PrinterSettings.PrinterName = previousPrinter;
                        }
                        else
                        {
                            if (printerGraphics != null)
                            {
                                // Clean Up
                                printerGraphics.Dispose();
                                printerGraphics = null;
                            }
                            printerGraphics = pageSettings.PrinterSettings.CreateMeasurementGraphics();
                        }
                        // The resolution is read only after the name is settled, so for an invalid
                        // name it comes from the restored printer. Unlike on the default path,
                        // printerDpi is overwritten on every call, not only when it changes.
                        resolution = pageSettings.PrinterResolution;
                        printerDpi = resolution.X;   // get the Printer.X with the print called by Settings.PrinterName

                        if (printerDpi > 0)
                        {
                            SetResolution(printerDpi);
                        }
                        else
                        {
                            SetResolution(600f);   // 300 * 2 = 600 45.45 * 2 = 90.9
                        }
                    }

                    catch
                    {
                        // restore printer
                        pageSettings.PrinterSettings.PrinterName = previousPrinter;
                        // After an exception, the name is restored and the resolution read again
                        // from that printer. A second exception here goes to the outer catch.
                        resolution = pageSettings.PrinterResolution;
                        printerDpi = resolution.X;   // get the Printer.X with the print called by Settings.PrinterName

                        if (printerDpi > 0)
                        {
                            SetResolution(printerDpi);
                        }
                        else
                        {
                            SetResolution(600f);   // 300 * 2 = 600 45.45 * 2 = 90.9
                        }
                    }

                    // On the named-printer path, the images are invalidated on every call, whether
                    // or not the DPI changed.
                    if (invalidateOnDpiChange == true)
                    {
                        SetImagesValid(false);
                    }
                }

                pageSettings = null;
                resolution = null;
            }
            catch (Exception)
            {
                // With no printer the resolution falls back to the same 600 dpi.
                printerDpi = 600f;   // Set the most likely of hte theree defaults from a GDI+ printer
                // printerGraphics is left as it was, possibly null, and in that case
                // CreateMetafile's own catch handles it.
                SetResolution(printerDpi);
            }
        }

        /// <summary>
        /// Does one full paint on grfx. It sets up a fresh encode state and error message, sizes
        /// the layout from dpi, encodes the text, sets fonts and computes the layout with
        /// CalculateSize. It then rotates the Graphics and draws the captions, human-readable text
        /// and bars top to bottom by moving currentY, and calls b last with the same dpi.
        /// </summary>
        public void PaintEntryPoint(Graphics grfx, float dpi, bool DoAutoSize, bool IsImageObject)
        {
            // Used by the image object routine (.png, .jpg, .bmp, .gif, .wmf, emf) and also used when setting myInstance.AutoSize = True.

            StringBuilder encodedText = new StringBuilder();
            StringBuilder humanReadableText = new StringBuilder();
            StringBuilder barBuffer = new StringBuilder();
            StringBuilder patternBuffer = new StringBuilder();
            StringBuilder sourceText = new StringBuilder();

            // A new EncodeState and ErrorMessage are created for each paint, so errorMessage read
            // after a paint holds only this paint's message.
            encodeState = new EncodeState();  // Main Encode Function
            encodeState.Clear();

            errorMessage = new ErrorMessage();  // (LINEAR_ERRORSTRING = 0)
            errorMessage.Clear();

            bool savedCheckCharacterInText;
            savedCheckCharacterInText = GetCheckCharacterInText();
            bool savedCheckCharacter;
            // GetCheckCharacterInText() and checkCharacter are saved here and restored at the end, so changes made while encoding do
            // not outlast this paint.
            savedCheckCharacter = checkCharacter;

            // The whole surface is cleared only when de is not Transparent and the call does not
            // come from PaintOnGraphics, whose caller's drawing would otherwise be erased.
            if ((de != Color.Transparent) & paintingOnGraphics == false)
                grfx.Clear(de);

            // A dpi of 0 takes the SizeInInches() path instead of a pixels-per-centimetre scale. For example,
            // 600 dpi gives about 236.2 per centimetre.
            if (dpi != 0)
            {
                float pixelsPerCm;
                pixelsPerCm = dpi / 2.54f;
                SizeInPixels(pixelsPerCm);
            }
            else
            {
                SizeInInches();
            }
            // Encode fills the four output buffers. An empty encodedText afterwards means encoding
            // failed, and the error branch below draws the message instead.
            Encode(sourceText, barBuffer, patternBuffer, encodedText, humanReadableText);
            // Fonts are set from dpi here and DisposeFonts is called at the end of the method, so
            // every paint sets them again.
            SetCaptionFonts(grfx, dpi);
            SetTextFont(grfx, dpi);

            if (encodedText.ToString() != "")
            {
                // CalculateSize runs before anything is drawn, because the fill, Rotate and the
                // rest of the drawing below all read dn and currentY.
                CalculateSize(grfx, encodedText, barBuffer, patternBuffer);
                float savedTextPosition;
                // currentY is put back to this value before the top text and before captionBelow is drawn, so each
                // is placed from the same start.
                savedTextPosition = currentY; // calculation used twice, save the calculation
                // The fill's position depends on the angle. At 90 and 270 degrees, width and
                // height are swapped and da and db trade places with a sign change. For example,
                // at 180 degrees the rectangle starts at (-da, -db).
                if (IsImageObject == true & de != Color.Transparent)
                {
                    if (rotationAngle == RotationAngles.Zero_Degrees)
                    {
                        grfx.FillRectangle(new SolidBrush(de), da, db, dn.Width, dn.Height);
                    }
                    else if (rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
                    {
                        grfx.FillRectangle(new SolidBrush(de), -da, -db, dn.Width, dn.Height);
                    }
                    else if (rotationAngle == RotationAngles.Ninety_Degrees)
                    {
                        grfx.FillRectangle(new SolidBrush(de), -db, da, dn.Height, dn.Width);
                    }
                    else if (rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
                    {
                        grfx.FillRectangle(new SolidBrush(de), db, -da, dn.Height, dn.Width);
                    }
                }

                // Rotate is called before any caption, text or bar is drawn, using the same dn and
                // angle as the fill.
                Rotate(grfx, dn, rotationAngle);
                if ((captionAbove != ""))
                {
                    DrawCaptionAbove(grfx);
                    // currentY moves past the caption height plus its top spacing. For example, a
                    // 20-pixel caption with 5 pixels of spacing puts the next item 25 pixels
                    // lower.
                    currentY = currentY + captionAboveHeight + captionTopSpacePixels;
                }
                PositionDigitGroups(grfx, textFont, encodedText.ToString());
                // For top text, currentY is rebuilt from the saved start rather than incremented:
                // the caption height and spacing (if any), then the text height and margin, are
                // added. Whatever DrawText did to currentY therefore has no effect on the bars.
                if (showText & textPosition == HRTextPositions.Top)
                {
                    base.DrawText(grfx, humanReadableText.ToString());
                    currentY = savedTextPosition;
                    if (captionAbove != "")
                    {
                        currentY = currentY + captionTopSpacePixels + captionAboveHeight;
                    }
                    currentY = currentY + textHeight + textMarginPixels;
                }
                // Bars are drawn after any top text and before any bottom text, so that text ends
                // up below the bars.
                DrawBars(grfx, barBuffer, patternBuffer, encodedText);
                if (showText & textPosition == HRTextPositions.Bottom)
                {
                    base.DrawText(grfx, humanReadableText.ToString());
                }

                // The caption below is positioned from the same saved start as the top text.
                if (captionBelow != "")
                {
                    currentY = savedTextPosition;
                    DrawCaptionBelow(grfx);
                }
                b(grfx, dpi);
            }
            else
            {
                // Nothing was encoded, so the message held by errorMessage is drawn in place of the barcode.
                DrawErrorText(grfx, errorMessage.Get());
            }

            // The check-character settings are restored before returning, so they are the same as
            // on entry.
            SetCheckCharacterInText(savedCheckCharacterInText);
            checkCharacter = savedCheckCharacter;
            barBuffer = null;
            patternBuffer = null;
            sourceText = null;
            encodedText = null;
            humanReadableText = null;
            encodedText = null;


            DisposeFonts();
        }
    
        /// <summary>
        /// Builds barcodeBitmap at GetResolution(). It encodes, measures the layout on a 1×1 bitmap
        /// with the same DPI, creates a bitmap of size dn and draws it unrotated. The finished
        /// bitmap is then turned with RotateFlip, rather than by rotating the Graphics as
        /// PaintEntryPoint does. bitmapValid is left for GetBitmap to set.
        /// </summary>
        private void CreateBitmap()
        {
            Graphics bitmapGraphics = null;
            StringBuilder encodedText = new StringBuilder();
            StringBuilder humanReadableText = new StringBuilder();
            StringBuilder barBuffer = new StringBuilder();
            StringBuilder patternBuffer = new StringBuilder();
            StringBuilder sourceText = new StringBuilder();

            this.encodeState = new EncodeState();  // Main Encode Function
            this.encodeState.Clear();

            this.errorMessage = new ErrorMessage();  // (LINEAR_ERRORSTRING = 0)
            this.errorMessage.Clear();

            bool savedCheckCharacterInText;
            savedCheckCharacterInText = GetCheckCharacterInText();
            bool savedCheckCharacter;
            savedCheckCharacter = this.checkCharacter;

            // force encoding for D1, EAN13 EAN8, UPCA, UPCE
            if (this.symbology == Symbologies.Code128 || this.symbology == Symbologies.Ean13 || this.symbology == Symbologies.Ean8 || this.symbology == Symbologies.UPCa || this.symbology == Symbologies.UPCe)
            {
                // These symbologies are always drawn with checkCharacter set: Code128 with SetCheckCharacterInText(false), and the
                // EAN and UPC ones with SetCheckCharacterInText(true). Both settings are restored at the end.
                this.checkCharacter = true;
                if (symbology == Symbologies.Code128)
                {
                    SetCheckCharacterInText(false);
                }
                else if (this.symbology == Symbologies.Ean13 || this.symbology == Symbologies.Ean8 || this.symbology == Symbologies.UPCa || this.symbology == Symbologies.UPCe)
                {
                    SetCheckCharacterInText(true);
                }
            }

            Encode(sourceText, barBuffer, patternBuffer, encodedText, humanReadableText);

            float pixelsPerCm;
            // For example, 300 dpi gives 300 / 2.54, about 118.1 pixels per centimetre.
            pixelsPerCm = GetResolution() / 2.54f;
            this.SizeInPixels(pixelsPerCm);

            Bitmap measureBitmap;
            // A throwaway 1×1 bitmap carrying the target DPI gives a Graphics for measuring text
            // and layout before the final size is known.
            measureBitmap = new Bitmap(1, 1);
            measureBitmap.SetResolution(GetResolution(), GetResolution());

            // Get size of the image
            bitmapGraphics = Graphics.FromImage(measureBitmap);
            bitmapGraphics.PageUnit = GraphicsUnit.Pixel;
            bitmapGraphics.PageScale = 1;

            this.SetTextFont(bitmapGraphics, GetResolution());
            this.SetCaptionFonts(bitmapGraphics, GetResolution());

            // Get actual size of text
            this.CalculateSize(bitmapGraphics, encodedText, barBuffer, patternBuffer);

            measureBitmap = null;
            bitmapGraphics.Dispose();
            bitmapGraphics = null;

            // Actual bitmap
            this.barcodeBitmap = new Bitmap((int)this.dn.Width, (int)this.dn.Height);
            this.barcodeBitmap.SetResolution(GetResolution(), GetResolution());
            bitmapGraphics = Graphics.FromImage(this.barcodeBitmap);

            if (this.de != Color.Transparent)
            {
                // for JPG background
                bitmapGraphics.Clear(this.de);
            }
            else
            {
                // When de is Transparent, the bitmap is still cleared to white. SaveImageAs later
                // makes the colour at (1, 1) transparent.
                bitmapGraphics.Clear(Color.White); // this sets default .Net GIF backgrounds to white when not transparent and no background is set
            }

            bitmapGraphics.PageUnit = GraphicsUnit.Pixel;
            bitmapGraphics.PageScale = 1;

            // The drawing order and the currentY handling follow PaintEntryPoint, without the
            // Rotate call and the de fill.
            if (encodedText.ToString() != "")
            {
                float savedTextPosition;
                savedTextPosition = this.currentY;
                if ((this.captionAbove != ""))
                {
                    this.DrawCaptionAbove(bitmapGraphics);
                    this.currentY += this.captionAboveHeight + this.captionTopSpacePixels;
                }
                this.PositionDigitGroups(bitmapGraphics, this.textFont, encodedText.ToString());
                if (this.showText && this.textPosition == HRTextPositions.Top)
                {
                    this.DrawText(bitmapGraphics, humanReadableText.ToString());
                    currentY = savedTextPosition;
                    if (captionAbove != "")
                    {
                        currentY = currentY + captionTopSpacePixels + captionAboveHeight;
                    }
                    currentY = currentY + textHeight + textMarginPixels;
                }
                DrawBars(bitmapGraphics, barBuffer, patternBuffer, encodedText);
                if (showText & textPosition == HRTextPositions.Bottom)
                {
                    DrawText(bitmapGraphics, humanReadableText.ToString());
                }

                if (this.captionBelow != "")
                {
                    this.currentY = savedTextPosition;
                    this.DrawCaptionBelow(bitmapGraphics);
                }
                this.b(bitmapGraphics, this.GetResolution());

                // Now rotate the final image
                if (this.rotationAngle == RotationAngles.Ninety_Degrees)
                {
                    barcodeBitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                else if (this.rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
                {
                    barcodeBitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                }
                else if (this.rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
                {
                    barcodeBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
                bitmapGraphics.Dispose();
                bitmapGraphics = null;
            }
            else
            {
                // When encoding fails, the error text is drawn into the bitmap, so the cached
                // image shows the message and no rotation is applied.
                this.DrawErrorText(bitmapGraphics, this.errorMessage.Get());
            }

            // The saved check-character settings are put back here, undoing the values forced
            // above for Code128, EAN and UPC.
            SetCheckCharacterInText(savedCheckCharacterInText);
            this.checkCharacter = savedCheckCharacter;
            barBuffer = null;
            patternBuffer = null;
            sourceText = null;
            encodedText = null;
            humanReadableText = null;
            this.textFont.Dispose();
            this.textFont = null;
            DisposeFonts();
        }
    }
}
