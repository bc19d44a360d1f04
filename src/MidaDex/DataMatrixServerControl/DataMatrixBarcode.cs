/*
 * An ASP.NET control that renders a Data Matrix symbol from DataToEncode as an img element. It can
 * save the image to disk for the page, return it as a Bitmap, or record it as a metafile. At
 * render, AddAttributesToRender picks a unique file name, prepareDiskFile resolves the folder, and
 * SaveImageAs does the rest: it encodes the symbol, sizes the image around margins, captions and
 * an optional text band, draws, rotates and saves in the ImageType format. The CM and MILS
 * properties feed counts, which is scaled by pixelsPerCM before each layout. DoCaptionVariables
 * rebuilds the caption fonts and heights that the drawing methods then read, and Dispose removes
 * expired images from the output folder.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Globalization;
using System.Drawing.Drawing2D;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing.Imaging;
using System.Web;
using System.Text;
using System.Web.UI.WebControls;

namespace MidaDex.DataMatrixServerControl
{
    /// <summary>
    /// The base Img tag makes the control render as an img element whose attributes are filled in
    /// AddAttributesToRender. Encoding settings live in bc and geometry in counts, and both are
    /// read again on each render.
    /// </summary>
    [DefaultProperty("DataToEncode"), ToolboxData("<{0}:DataMatrixBarcode runat=server></{0}:DataMatrixBarcode>")]
    public class DataMatrixBarcode : System.Web.UI.WebControls.WebControl
    {
        // This class is what really creates the barcodes.
        private DataMatrixEncoder bc = new DataMatrixEncoder();
        /// <summary>
        /// Holds Base values in centimetres, set by the CM properties, and pixel values such as
        /// XDimension, LeftMargin and TopMargin that the layout reads after ApplyScale. The layout
        /// code overwrites counts.LeftMargin to recenter the symbol whenever the image is widened.
        /// </summary>
        private LayoutMetrics counts = new LayoutMetrics();

        /// <summary>
        /// OnInit puts a placeholder here. AddAttributesToRender replaces it with the path from
        /// prepareDiskFile before saving, and Dispose then uses that path to find the folder to
        /// clean.
        /// </summary>
        private string imageFilePath = "";        // file path and name for saving image

        /// <summary>
        /// Set through prepareDiskFile when no hosted application path could be read and the image
        /// went to the system temp folder. It then makes the img src the local path and keeps
        /// Dispose from cleaning.
        /// </summary>
        private bool useTempFolder = false;
        /// <summary>
        /// The last image built by SaveImageAs or GetBitmapImageForBinaryStream.
        /// AddAttributesToRender reads its Size to work out the img dimensions and then drops the
        /// reference.
        /// </summary>
        private Bitmap bitmap = null;
        // temporary reference to the Image.Bitmap
        private Bitmap bitmap2 = null;
        // temporary reference used while swapping Image.Bitmaps

        private int pixelsPerCM = 37;
        // Hold count of resolution in CM per Pixel

        private System.Globalization.CultureInfo usCulture = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// When true, Dispose deletes expired images from the output folder, subject to the
        /// conditions checked there.
        /// </summary>
        private bool propImageAutoDelete = true;
        /// <summary>
        /// Bare file name of the saved image. It stays empty until the first render, which lets
        /// Dispose tell that nothing has been written yet.
        /// </summary>
        private string propImageFileName = "";
        /// <summary>
        /// Selects both the save format and the extension from generateUniqueFileName; any value
        /// other than JPEG, GIF or BMP is saved as PNG.
        /// </summary>
        private ImageTypes imageType = ImageTypes.GIF;
        /// <summary>
        /// Upper bound on the number of files deleted in one cleanup pass.
        /// </summary>
        private int propImageConcurrentDeletions = 5;
        /// <summary>
        /// Minutes after a file's creation time before deleteExpiredFiles may remove it.
        /// </summary>
        private int propImageTimeToLive = 5;
        /// <summary>
        /// Dots per inch stamped on the bitmaps and used to scale caption fonts. The
        /// ImageResolution setter also derives pixelsPerCM from it, so 96 gives (int)(96 / 2.54) =
        /// 37.
        /// </summary>
        private int propImageResolution = 96;
        /// <summary>
        /// Chooses between the fixed application subfolder and propImageLocalPath for saving, and
        /// between the fixed virtual URL and propImageRelativePath for the img src.
        /// </summary>
        private bool propAllowCustomPaths = false;
        private string propImageRelativePath = "";
        private string propImageLocalPath = "";
        /// <summary>
        /// Font for the CatTextDemo band; each layout and PaintWarningString create it again before
        /// measuring or drawing.
        /// </summary>
        private Font CatFontDemo = new Font("Arial", System.Convert.ToSingle(8), GraphicsUnit.Point);
        private string CatTextDemo = "Powered By MidaDex.com";
        private Color propForeColor = Color.Black;
        private Color propBackColor = Color.White;
        private Color propCaptionFontColor = Color.Black;
        /// <summary>
        /// Scaled fonts built by DoCaptionVariables for the current resolution and disposed when
        /// rebuilt. The matching Height fields hold the pixel height reserved for each caption
        /// band.
        /// </summary>
        private Font capAboveFont = null;
        private float capAboveHeight = 0;
        private Font capBelowFont = null;
        private float capBelowHeight = 0;
        private string propCaptionAbove = "";
        private string propCaptionBelow = "";
        private StringAlignment propCaptionTopAlignment = StringAlignment.Center;   // Caption alignment
        private StringAlignment propCaptionBottomAlignment = StringAlignment.Center;
        /// <summary>
        /// DoCaptionVariables builds the fonts that are actually drawn from this font's name and
        /// size.
        /// </summary>
        private Font propCaptionFontAbove = new Font("Times New Roman", 10f, GraphicsUnit.Pixel);     // Caption font above
        private Font propCaptionFontBelow = new Font("Times New Roman", 10f, GraphicsUnit.Pixel);     // Caption font below
        private Color propCaptionTopColor = Color.Black;         // Caption foreground color above
        private Color propCaptionBottomColor = Color.Black;      // Caption foregorund color below
        /// <summary>
        /// Zero and 180 keep the image proportions, while 90 and 270 also swap the control's Width
        /// and Height to match the rotated bitmap.
        /// </summary>
        private RotationAngles propRotationAngle = RotationAngles.Zero_Degrees;
    
        /// <summary>
        /// Holds the metafile made by CreateMetafile; the Picture getter rebuilds it on every read.
        /// </summary>
        private System.Drawing.Imaging.Metafile propPicture = null;
        /// <summary>
        /// When true, render writes nothing to disk and Dispose skips cleanup.
        /// </summary>
        private bool propStreamImage = false;
        /// <summary>
        /// When true, BMP saves and every bitmap from GetBitmapImageForBinaryStream are reduced to
        /// 1 bit per pixel by Normalize1BPPBitmap.
        /// </summary>
        private bool propOneBitPerPixelImage = true;
        public DataMatrixBarcode()
            : base(HtmlTextWriterTag.Img)
        {
        }

        /// <summary>
        /// Gives the control usable defaults before rendering: sample data when none was set, and a
        /// placeholder path that AddAttributesToRender replaces before any save.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            if (bc.dataToEncode == null)
            {
                // Appending to a null string yields only the appended text, so the data becomes
                // exactly TestData.
                bc.dataToEncode += "TestData";
            }
            if (imageFilePath == null || imageFilePath == "")
            {
                imageFilePath = "C:\\BarcodeJpeg01.jpg";
            }
        }

        public override void Dispose()
        {
            // Only the folder the control wrote its image to is cleaned: not before a render, when
            // imageFilePath is still OnInit's placeholder, nor in the temp-folder fallback.
            if (propImageAutoDelete && !propStreamImage && !useTempFolder && propImageFileName != "")
            {
                deleteExpiredFiles(imageFilePath, propImageConcurrentDeletions, propImageTimeToLive);
            }

            // base.Dispose runs after the cleanup whether or not files were removed.
            // deleteExpiredFiles swallows its own errors, so cleanup cannot stop this call.
            base.Dispose();
        }

        /// <summary>
        /// Deletes old images in the directory of imageFilePath, at most concurrentDeletions of
        /// them, those older than timeToLive minutes. The DataBar server control cleans up through
        /// it too.
        /// </summary>
        internal static void deleteExpiredFiles(string imageFilePath, int propImageConcurrentDeletions, int propImageTimeToLive)
        {
            {
                // Delete old images in the directory
                try
                {
                    // Only the folder is used. Files of any name or type in it are candidates for
                    // deletion.
                    string imageFolder = System.IO.Path.GetDirectoryName(imageFilePath);
                    System.String[] strFileNames = System.IO.Directory.GetFiles(imageFolder);

                    // Counts deletions, not files visited, so the limit caps how many files are
                    // removed per pass.
                    int count = 0;
                    // One reference time for the whole pass, so every file is aged against the
                    // same instant.
                    System.DateTime myDateTime = DateTime.Now;
                    System.IO.FileInfo fi;
                    for (int X = 0; X < strFileNames.Length; X++)
                    {
                        // Checked before each file, so a limit of 0 deletes nothing and a limit of
                        // 5 removes at most five files.
                        if (count >= propImageConcurrentDeletions)
                        {
                            break;
                        }
                        fi = new System.IO.FileInfo(strFileNames[X]);
                        System.DateTime c = fi.CreationTime;
                        // Age is measured from creation time. With a time to live of 5, a file
                        // created 7 minutes ago (7 >= 5) is deleted, and one created 3 minutes ago
                        // is kept.
                        if ((myDateTime - c).TotalMinutes >= propImageTimeToLive)
                        {
                            // Any exception, such as a locked file, ends the whole pass through
                            // the catch below; the remaining files wait for a later Dispose.
                            System.IO.File.Delete(strFileNames[X]);
                            count++;
                        }
                    }
                }
                catch (System.Exception)
                {
                    // Do Nothing...failure to kill files means they will
                    // be killed the next time around. Usually this happens
                    // because permissions are set too tightly
                }
            }
        }

        /// <summary>
        /// Draws CaptionBelow in a band under the symbol across the full width wid, using
        /// capBelowFont and capBelowHeight. DoCaptionVariables must run first to set them. botSpace
        /// is the symbol height in pixels.
        /// </summary>
        private void CaptionBottom(Graphics graph, float wid, double botSpace)
        {

            float sngNextStartPosTmp = 0;
            SizeF measure = graph.MeasureString(propCaptionBelow, capBelowFont);

            // The band top is TopMargin plus the symbol height, plus the bottom spacing when there
            // is a caption, plus the top caption's spacing and height when one exists. With
            // TopMargin 4, a 36 px symbol, CaptionBottomSpace 5 and no top caption, the text
            // starts at y = 45.
            sngNextStartPosTmp += counts.TopMargin;
            sngNextStartPosTmp += (float)botSpace;   // Text on level of Barcode RTB

            // With empty caption text, the heights are reset from the unscaled property fonts. The
            // empty string itself draws nothing.
            if (propCaptionBelow == "")
            {
                capBelowHeight = CaptionFontBelow.GetHeight();
            }
            if (this.propCaptionAbove == "")
            {
                capAboveHeight = CaptionFontAbove.GetHeight();
            }

            if (propCaptionBelow != "")
            {
                // we have a larger caption, so add the spacing first
                sngNextStartPosTmp += counts.CaptionBottomSpace;
            }


            if (this.propCaptionAbove != "")
            {
                sngNextStartPosTmp += counts.CaptionTopSpace + capAboveHeight;
            }

            // The current smoothing mode and text hint are saved and put back at the end, so later
            // drawing on the same Graphics is unaffected by the anti-aliased caption settings.
            SmoothingMode oldMode = graph.SmoothingMode;
            System.Drawing.Text.TextRenderingHint oldHint = graph.TextRenderingHint;
            graph.TextContrast = 6;
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            SolidBrush backBrush = new SolidBrush(this.BackColor);

            System.Drawing.StringFormat stringFormat = StringFormat.GenericTypographic;
            stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            // Alignment applies within drawR, which spans the full image width, so Center centers
            // the caption on the image rather than on the symbol.
            stringFormat.Alignment = propCaptionBottomAlignment;
            System.Drawing.Brush forebrush = new SolidBrush(propCaptionBottomColor);
            // The layout rectangle is capBelowHeight tall, and DrawString clips text that does not
            // fit inside it.
            RectangleF drawR = new RectangleF(0, sngNextStartPosTmp, wid, capBelowHeight);
            graph.DrawString(propCaptionBelow, capBelowFont, forebrush, drawR, stringFormat);

            backBrush.Dispose();
            backBrush = null;

            stringFormat.Dispose();

            graph.SmoothingMode = oldMode;
            graph.TextRenderingHint = oldHint;

            return;
        }

        /// <summary>
        /// Draws CaptionAbove in a band starting at TopMargin, wid wide and capAboveHeight high.
        /// BarcodeDraw moves the symbol down by the same capAboveHeight, so the two do not overlap.
        /// </summary>
        private void CaptionTop(Graphics graph, float wid)
        {
            float sngNextStartPosTmp = 0;

            SizeF measure = graph.MeasureString(this.propCaptionAbove, capAboveFont);

            sngNextStartPosTmp += counts.TopMargin;

            SmoothingMode oldMode = graph.SmoothingMode;
            System.Drawing.Text.TextRenderingHint oldHint = graph.TextRenderingHint;
            graph.TextContrast = 6;
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            SolidBrush backBrush = new SolidBrush(this.BackColor);

            System.Drawing.StringFormat stringFormat = StringFormat.GenericTypographic;
            stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            stringFormat.Alignment = propCaptionTopAlignment;
            System.Drawing.Brush forebrush = new SolidBrush(propCaptionTopColor);
            RectangleF drawR = new RectangleF(0, sngNextStartPosTmp, wid, capAboveHeight);
            graph.DrawString(this.propCaptionAbove, capAboveFont, forebrush, drawR, stringFormat);

            backBrush.Dispose();
            backBrush = null;

            stringFormat.Dispose();

            graph.SmoothingMode = oldMode;
            graph.TextRenderingHint = oldHint;
        }

        /// <summary>
        /// Reduces an image to 1 bit per pixel by thresholding brightness. The caller gets a new
        /// bitmap and must use it in place of the argument.
        /// </summary>
        private Bitmap Normalize1BPPBitmap(Bitmap bmpSource)
        {
            Bitmap bmpNew;
            Bitmap bmpImage = bmpSource;

            // Redrawing into 32bppPArgb gives every pixel four bytes, which the offsets below rely
            // on. The source is disposed once copied, so it must not be used after the call.
            if (bmpImage.PixelFormat != PixelFormat.Format32bppPArgb)
            {
                bmpNew = new Bitmap(bmpImage.Width, bmpImage.Height, PixelFormat.Format32bppPArgb);
                Graphics g;
                g = Graphics.FromImage(bmpNew);

                g.DrawImage(bmpImage, new Rectangle(0, 0, bmpImage.Width, bmpImage.Height), 0, 0, bmpImage.Width, bmpImage.Height, GraphicsUnit.Pixel);
                bmpSource.Dispose();
                g.Dispose();
                bmpImage = bmpNew;
            }

            bmpSource = bmpImage;

            // Both bitmaps stay locked for the whole scan and are unlocked before returning; all
            // bit writes go through ndata.
            BitmapData odata = bmpImage.LockBits(new Rectangle(0, 0, bmpImage.Width, bmpImage.Height), ImageLockMode.ReadOnly, bmpImage.PixelFormat);
            bmpNew = new Bitmap(bmpSource.Width, bmpSource.Height, PixelFormat.Format1bppIndexed);
            BitmapData ndata = bmpNew.LockBits(new Rectangle(0, 0, bmpNew.Width, bmpNew.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            for (int y = 0; y < bmpImage.Height; ++y)
            {
                for (int x = 0; x < bmpImage.Width; ++x)
                {
                    // Rows are Stride bytes apart and each pixel takes 4 bytes in blue, green,
                    // red, alpha order. For x = 3, y = 2 and Stride 176, the offset is 352 + 12 =
                    // 364.
                    int o = y * odata.Stride + x * 4;
                    byte r = Marshal.ReadByte(odata.Scan0, o + 2);
                    byte g = Marshal.ReadByte(odata.Scan0, o + 1);
                    byte b = Marshal.ReadByte(odata.Scan0, o);
                    Color pixel = Color.FromArgb(r, g, b);
                    // GetBrightness is the HSL lightness (max + min) / 2. White gives 1.0 and sets
                    // the bit, black gives 0 and is skipped, and mid gray 128,128,128 gives about
                    // 0.502 and is set. Alpha is not read.
                    if (pixel.GetBrightness() > 0.5)
                    {
                        SetIndexedPixel(x, y, ndata, true);
                    }
                }
            }
            bmpNew.UnlockBits(ndata);
            bmpImage.UnlockBits(odata);

            return bmpNew;

        }

        /// <summary>
        /// Sets or clears a pixel in a 1 bit-per-pixel bitmap
        /// </summary>
        /// <param name="x">Position X</param>
        /// <param name="y">Position Y</param>
        /// <param name="bmd">Place where bitmap is</param>
        /// <param name="pixel">Pixel status</param>
        protected void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            // Eight pixels share a byte, most significant bit first. For x = 10 the byte is at
            // Stride * y + 1, and the mask is 0x80 >> 2 = 0x20.
            int index = y * bmd.Stride + (x >> 3);
            byte p = Marshal.ReadByte(bmd.Scan0, index);
            byte mask = (byte)(0x80 >> (x & 0x7));
            // Setting ORs the mask in, and clearing ANDs with its complement, so the other seven
            // pixels in the byte keep their bits.
            if (pixel)
                p |= mask;
            else
                p &= (byte)(0xff ^ mask);
            Marshal.WriteByte(bmd.Scan0, index, p);
        }

        /// <summary>
        /// Saves the barcode image as an image of the format specified
        /// </summary>
        /// <param name="FileNameAndPath">File name and path where image will be saved</param>
        /// <param name="imageFmt">Format in which the image should be saved</param>
        /// <returns>Returns True if the image is generated, false otherwise</returns>
        public bool SaveImageAs(string FileNameAndPath, System.Drawing.Imaging.ImageFormat imageFmt)
        {
            // counts gets pixelsPerCM before any of its pixel fields is read below. The matrix is
            // encoded before symbolInfo is asked for its row and column counts.
            counts.ApplyScale(pixelsPerCM);
            // Mat is indexed [column][row], and BarcodeDraw reads it that way.
            int[][] Mat = bc.EncodeSymbol();

            // Layout in pixels, with each cell counts.XDimension on a side. With a 3 px cell, 12
            // rows, 12 columns, LeftMargin 4 and TopMargin 4, the image is 36 + 8 = 44 px wide
            // and 44 px high before captions.
            float barcodeimgHeight = counts.XDimension * bc.symbolInfo.NumRows() + (counts.TopMargin * 2);
            float barcodeimgWidth = counts.XDimension * bc.symbolInfo.NumCols() + (counts.LeftMargin * 2);

            // Symbol size without margins. HGapSpace is used to recenter the symbol when the image
            // is widened, and VGapSpace tells CaptionBottom where the symbol ends.
            double HGapSpace = counts.XDimension * bc.symbolInfo.NumCols();
            double VGapSpace = counts.XDimension * bc.symbolInfo.NumRows();

            // bitmap2 only supplies a Graphics for MeasureString and DoCaptionVariables. The final
            // image is a second bitmap, made once the size is known.
            bitmap2 = new Bitmap((int)barcodeimgWidth, (int)barcodeimgHeight);
            bitmap2.SetResolution((float)this.propImageResolution, (float)this.propImageResolution);
            Graphics graph = System.Drawing.Graphics.FromImage(bitmap2);
            graph.PageUnit = GraphicsUnit.Pixel;
            graph.PageScale = 1;

            // Demo Border
            if (bc.enableTextPreparation)
            {
                // When bc.enableTextPreparation is set, room is made for the CatTextDemo line: the
                // image becomes at least as wide as that text and taller by its height.
                CatFontDemo = new Font("Arial", System.Convert.ToSingle(8), GraphicsUnit.Point);
                float SizeW = graph.MeasureString(this.CatTextDemo, CatFontDemo).Width;
                float SizeH = graph.MeasureString(this.CatTextDemo, CatFontDemo).Height;

                // Demo Border for the small line code images
                if (HGapSpace + (2f * counts.LeftMargin) >= SizeW)
                {
                    barcodeimgWidth = (float)(HGapSpace + (2f * counts.LeftMargin));
                    counts.LeftMargin = System.Convert.ToInt64((barcodeimgWidth - HGapSpace) / 2);
                }

                if (SizeW > barcodeimgWidth)
                {
                    // Text wider than the image widens it and recenters the symbol. With 120 px
                    // text and a 36 px symbol, LeftMargin becomes (120 - 36) / 2 = 42.
                    barcodeimgWidth = SizeW;
                    counts.LeftMargin = System.Convert.ToInt64((barcodeimgWidth - HGapSpace) / 2);
                }

                // Space between demo text and barcode
                if (barcodeimgHeight < SizeH + barcodeimgHeight)
                {
                    // Demo Border always at the bottom
                    barcodeimgHeight = SizeH + barcodeimgHeight;
                }
            }

            // Calculate the size of the captions; they are measured with the scaled fonts they
            // are drawn with.
            DoCaptionVariables(graph, System.Convert.ToSingle(propImageResolution));

            // A caption wider than the image sets the width to that caption's width. The above
            // caption is tested second against the updated width, so the wider of the two wins.
            if (barcodeimgWidth < graph.MeasureString(propCaptionBelow.ToString(), capBelowFont).Width)
            {
                barcodeimgWidth = graph.MeasureString(propCaptionBelow.ToString(), capBelowFont).Width;
                // Convert.ToInt64 rounds half to even, so a 61 px caption over a 36 px symbol
                // gives 12.5 and a LeftMargin of 12.
                counts.LeftMargin = System.Convert.ToInt64((barcodeimgWidth - HGapSpace) / 2);
            }
            if (barcodeimgWidth < graph.MeasureString(this.propCaptionAbove.ToString(), capAboveFont).Width)
            {
                barcodeimgWidth = graph.MeasureString(this.propCaptionAbove.ToString(), capAboveFont).Width;
                counts.LeftMargin = System.Convert.ToInt64((barcodeimgWidth - HGapSpace) / 2);
            }

            // An odd whole width is made even, so 45 becomes 46. A fractional width such as 44.5
            // also passes the test and becomes 45.5.
            if (barcodeimgWidth % 2 != 0)
            {
                barcodeimgWidth += 1;
            }

            // Each non-empty caption adds its height plus its spacing; with no captions, the image
            // keeps its margin-only height.
            if (this.propCaptionAbove != "")
            {
                barcodeimgHeight += capAboveHeight + counts.CaptionTopSpace;
            }
            if (propCaptionBelow != "")
            {
                barcodeimgHeight += capBelowHeight + counts.CaptionBottomSpace;
            }

            // Width and height are swapped for 90/270 rotation
            System.Web.UI.WebControls.Unit temp_setToUnitWidth = new System.Web.UI.WebControls.Unit((double)barcodeimgWidth);
            System.Web.UI.WebControls.Unit temp_setToUnitHeight = new System.Web.UI.WebControls.Unit((double)barcodeimgHeight);
            // Width and Height describe the image after the RotateFlip below, so 90 and 270 take
            // the swapped pair.
            if (propRotationAngle == RotationAngles.Zero_Degrees || propRotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
            {
                this.Width = temp_setToUnitWidth;
                this.Height = temp_setToUnitHeight;
            }
            else
            {
                this.Width = temp_setToUnitHeight;
                this.Height = temp_setToUnitWidth;
            }

            // Create bitmap to hold picture + spacings + caption. Use barcodeimgWidth and barcodeimgHeight to determine size of image
            bitmap = new Bitmap((int)barcodeimgWidth, (int)barcodeimgHeight);
            // This is the final image, and its Graphics replaces the measuring one.
            bitmap.SetResolution((float)this.propImageResolution, (float)this.propImageResolution);
            graph = System.Drawing.Graphics.FromImage(bitmap);
            graph.PageUnit = GraphicsUnit.Pixel;
            graph.PageScale = 1;

            // Order matters: BarcodeDraw clears the whole bitmap to BackColor (unless
            // transparent), then the captions and text band are drawn over it.
            this.BarcodeDraw(graph, Mat, false);

            this.CaptionTop(graph, barcodeimgWidth);

            this.CaptionBottom(graph, barcodeimgWidth, VGapSpace);

            // Demo Border
            if (bc.enableTextPreparation)
            {
                // The text band is painted last and sits on the bottom edge of the unrotated
                // image.
                this.PaintWarningString(graph, barcodeimgWidth, barcodeimgHeight);
            }

            // Rotation property
            // Default case - no rotation is performed
            switch (this.propRotationAngle)
            {
                // Rotation turns the finished bitmap, captions included, which is why BarcodeDraw
                // is called with useColor false and no transform.
                case RotationAngles.Ninety_Degrees:
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case RotationAngles.One_Hundred_Eighty_Degrees:
                    bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case RotationAngles.Two_Hundred_Seventy_Degrees:
                    bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }

            // Free Resources
            graph.Dispose();

            // Saves the file
            try
            {
                // JPEG is saved at quality 100 through an explicit encoder parameter; the other
                // formats use their default encoders.
                if (imageFmt == System.Drawing.Imaging.ImageFormat.Jpeg)
                {
                    ImageCodecInfo[] imageCodecs;
                    int jpegQuality;
                    EncoderParameters encoderParameters;
                    EncoderParameter qualityParameter;

                    imageCodecs = ImageCodecInfo.GetImageEncoders();
                    // jpeg image codec
                    // The Quality of the image can only be used with the image/jpeg Mime Type
                    // Quality (0 - 100);
                    jpegQuality = 100;
                    encoderParameters = new EncoderParameters();
                    qualityParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, jpegQuality);
                    encoderParameters.Param[0] = qualityParameter;
                    bitmap.Save(FileNameAndPath, imageCodecs[1], encoderParameters);
                }
                else
                {
                    // Only BMP output is reduced to 1 bit per pixel here; the reduced bitmap
                    // replaces bitmap before saving.
                    if (imageFmt == ImageFormat.Bmp && this.OneBitPerPixelImage)
                        bitmap = Normalize1BPPBitmap(bitmap);
                    bitmap.Save(FileNameAndPath, imageFmt);
                }
                // Any exception while saving, such as an unwritable folder, becomes false.
                // AddAttributesToRender then writes alt text instead of a src.
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the Bitmap object of this Object modified for a binary stream
        /// </summary>
        public System.Drawing.Bitmap GetBitmapImageForBinaryStream()
        {
            // Runs the same layout and drawing as SaveImageAs, but returns the image instead of
            // saving it. With OneBitPerPixelImage set, the image is reduced to 1 bit per pixel
            // whatever ImageType is. The caller owns the returned bitmap.
            counts.ApplyScale(pixelsPerCM);
            int[][] Mat = bc.EncodeSymbol();

            float barcodeimgHeight = counts.XDimension * bc.symbolInfo.NumRows() + (counts.TopMargin * 2);
            float barcodeimgWidth = counts.XDimension * bc.symbolInfo.NumCols() + (counts.LeftMargin * 2);

            double HGapSpace = counts.XDimension * bc.symbolInfo.NumCols();
            double VGapSpace = counts.XDimension * bc.symbolInfo.NumRows();

            bitmap2 = new Bitmap((int)barcodeimgWidth, (int)barcodeimgHeight);
            bitmap2.SetResolution((float)this.propImageResolution, (float)this.propImageResolution);
            Graphics graph = System.Drawing.Graphics.FromImage(bitmap2);
            graph.PageUnit = GraphicsUnit.Pixel;
            graph.PageScale = 1;

            // Demo Border
            if (bc.enableTextPreparation)
            {
                CatFontDemo = new Font("Arial", System.Convert.ToSingle(8), GraphicsUnit.Point);
                float SizeW = graph.MeasureString(this.CatTextDemo, CatFontDemo).Width;
                float SizeH = graph.MeasureString(this.CatTextDemo, CatFontDemo).Height;

                // Demo Border for the small line code images
                if (HGapSpace + (2f * counts.LeftMargin) >= SizeW)
                {
                    barcodeimgWidth = (float)(HGapSpace + (2f * counts.LeftMargin));
                    counts.LeftMargin = System.Convert.ToInt64((barcodeimgWidth - HGapSpace) / 2);
                }

                if (SizeW > barcodeimgWidth)
                {
                    barcodeimgWidth = SizeW;
                    counts.LeftMargin = System.Convert.ToInt64((barcodeimgWidth - HGapSpace) / 2);
                }

                // Space between demo text and barcode
                if (barcodeimgHeight < SizeH + barcodeimgHeight)
                {
                    // Demo Border always at the bottom
                    barcodeimgHeight = SizeH + barcodeimgHeight;
                }
            }

            // Calculate the size of the captions; they are measured with the scaled fonts they
            // are drawn with.
            DoCaptionVariables(graph, System.Convert.ToSingle(propImageResolution));

            if (barcodeimgWidth < graph.MeasureString(propCaptionBelow.ToString(), capBelowFont).Width)
            {
                barcodeimgWidth = graph.MeasureString(propCaptionBelow.ToString(), capBelowFont).Width;
                counts.LeftMargin = System.Convert.ToInt64((barcodeimgWidth - HGapSpace) / 2);
            }
            if (barcodeimgWidth < graph.MeasureString(this.propCaptionAbove.ToString(), capAboveFont).Width)
            {
                barcodeimgWidth = graph.MeasureString(this.propCaptionAbove.ToString(), capAboveFont).Width;
                counts.LeftMargin = System.Convert.ToInt64((barcodeimgWidth - HGapSpace) / 2);
            }

            if (barcodeimgWidth % 2 != 0)
            {
                barcodeimgWidth += 1;
            }

            if (this.propCaptionAbove != "")
            {
                barcodeimgHeight += capAboveHeight + counts.CaptionTopSpace;
            }
            if (propCaptionBelow != "")
            {
                barcodeimgHeight += capBelowHeight + counts.CaptionBottomSpace;
            }

            // Width and height are swapped for 90/270 rotation
            System.Web.UI.WebControls.Unit temp_setToUnitWidth = new System.Web.UI.WebControls.Unit((double)barcodeimgWidth);
            System.Web.UI.WebControls.Unit temp_setToUnitHeight = new System.Web.UI.WebControls.Unit((double)barcodeimgHeight);
            if (propRotationAngle == RotationAngles.Zero_Degrees || propRotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
            {
                this.Width = temp_setToUnitWidth;
                this.Height = temp_setToUnitHeight;
            }
            else
            {
                this.Width = temp_setToUnitHeight;
                this.Height = temp_setToUnitWidth;
            }
            // Create bitmap to hold picture + spacings + caption. Use barcodeimgWidth and barcodeimgHeight to determine size of image
            bitmap = new Bitmap((int)barcodeimgWidth, (int)barcodeimgHeight);
            bitmap.SetResolution((float)this.propImageResolution, (float)this.propImageResolution);
            graph = System.Drawing.Graphics.FromImage(bitmap);
            graph.PageUnit = GraphicsUnit.Pixel;
            graph.PageScale = 1;

            this.BarcodeDraw(graph, Mat, false);

            this.CaptionTop(graph, barcodeimgWidth);

            this.CaptionBottom(graph, barcodeimgWidth, VGapSpace);

            // Demo Border
            if (bc.enableTextPreparation)
            {
                this.PaintWarningString(graph, barcodeimgWidth, barcodeimgHeight);
            }

            // Rotation property
            // Default case - no rotation is performed
            switch (this.propRotationAngle)
            {
                case RotationAngles.Ninety_Degrees:
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case RotationAngles.One_Hundred_Eighty_Degrees:
                    bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case RotationAngles.Two_Hundred_Seventy_Degrees:
                    bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }

            // Free Resources
            graph.Dispose();

            // Reduction runs after rotation, so the returned bitmap has the rotated dimensions.
            if (OneBitPerPixelImage)
                bitmap = Normalize1BPPBitmap(bitmap);

            try
            {
                return bitmap;
                
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds capAboveFont and capBelowFont for the given resolution and sets capAboveHeight
        /// and capBelowHeight, which the layout, BarcodeDraw and the caption methods read. The
        /// Graphics PageUnit picks the branch, so it must be set before the call; both layout
        /// callers set Pixel first.
        /// </summary>
        private void DoCaptionVariables(Graphics graph, float resolution)
        {

            // Calculate the size of the captions

            // lets figure out the font size for the current resolution
            if (capAboveFont != null)
            {
                // The previous render's font is disposed here, so a Font read from this field must
                // not be held between renders.
                capAboveFont.Dispose();
            }

            // special case to just print the control's choosen font (not scaled for resolution) and
            // to print the heigth and spacing properties set on the caption metrics page
            if (graph.PageUnit == GraphicsUnit.Inch)
            {
                try
                {
                    // Inch branch: the property font's size is kept, and Arial 10 is used if
                    // creating the font by that name throws.
                    capAboveFont = new Font(propCaptionFontAbove.Name, propCaptionFontAbove.Size);
                }
                catch
                {
                    capAboveFont = new Font("Arial", 10);
                }
            }
            else
            {// go scale the font to match the requested resolution to have it print to screen and printer documents properly
                float neededSize = propCaptionFontAbove.Size;
                // 72 is the standard font size, minimum size for the bar code font (1 pixel/point)
                float widthScale = 72 / neededSize;
                float scaleFactor = resolution / 96;
                // Resolutions under 96 would shrink the text, so the factor is clamped at 1.
                if (scaleFactor < 1)
                {
                    scaleFactor = 1;
                }
                // Pixel size is the point size times 96 / 72, scaled up above 96 dpi. A 10 pt font
                // at 96 dpi gives (int)(96 / 7.2) = 13 px, at 300 dpi (int)(13.33 * 3.125) = 41
                // px, and at 72 dpi the clamped factor also gives 13 px.
                float newSize = (int)(96 / widthScale * scaleFactor);
                try
                {
                    capAboveFont = new Font(propCaptionFontAbove.Name, newSize, GraphicsUnit.Pixel);
                }
                catch
                {
                    capAboveFont = new Font("Arial", newSize, GraphicsUnit.Pixel);
                }
            }

            if (graph.PageUnit == GraphicsUnit.Pixel)
            {
                // In pixel units, the height is the font's line height at this resolution,
                // truncated, plus the value counts.MeasureFontHeight returns for the font.
                capAboveHeight = (int)capAboveFont.GetHeight(resolution);
                capAboveHeight += counts.MeasureFontHeight(capAboveFont);
            }
            else
            {
                // In other units, the height is the line spacing in ems times the size over 72,
                // i.e. inches. A line spacing of 1.15 em at 10 pt gives about 1.15 * 10 / 72 =
                // 0.16.
                float fontSpacing = propCaptionFontAbove.FontFamily.GetLineSpacing(propCaptionFontAbove.Style);
                float fontEMHeight = propCaptionFontAbove.FontFamily.GetEmHeight(propCaptionFontAbove.Style);
                float fontSize = propCaptionFontAbove.Size;
                capAboveHeight = fontSpacing * (fontSize / 72 / fontEMHeight);
            }

            // remove the old font
            if (capBelowFont != null)
            {
                // Same steps as for the caption above, applied to propCaptionFontBelow and the
                // below fields.
                capBelowFont.Dispose();
            }

            // special case to just print the control's choosen font (not scaled for resolution) and
            // to print the heigth and spacing properties set on the caption metrics page
            if (graph.PageUnit == GraphicsUnit.Inch)
            {
                try
                {
                    capBelowFont = new Font(propCaptionFontBelow.Name, propCaptionFontBelow.Size);
                }
                catch
                {
                    capBelowFont = new Font("Arial", 10);
                }
            }
            else
            {// go scale the font to match the requested resolution to have it print to screen and printer documents properly
                float neededSize = propCaptionFontBelow.Size;
                // 72 is the standard font size, minimum size for the bar code font (1 pixel/point)
                float widthScale = 72 / neededSize;
                float scaleFactor = resolution / 96;
                if (scaleFactor < 1)
                {
                    scaleFactor = 1;
                }
                float newSize = (int)(96 / widthScale * scaleFactor);
                try
                {
                    capBelowFont = new Font(propCaptionFontBelow.Name, newSize, GraphicsUnit.Pixel);
                }
                catch
                {
                    capBelowFont = new Font("Arial", newSize, GraphicsUnit.Pixel);
                }
            }

            if (graph.PageUnit == GraphicsUnit.Pixel)
            {
                capBelowHeight = (int)capBelowFont.GetHeight(resolution);
                capBelowHeight += counts.MeasureFontHeight(capBelowFont);
            }
            else
            {
                float fontSpacing = propCaptionFontBelow.FontFamily.GetLineSpacing(propCaptionFontBelow.Style);
                float fontEMHeight = propCaptionFontBelow.FontFamily.GetEmHeight(propCaptionFontBelow.Style);
                float fontSize = propCaptionFontBelow.Size;
                capBelowHeight = fontSpacing * (fontSize / 72 / fontEMHeight);
            }

        }

        // Paints the demo text at the bottom of the Image.Bitmap
        private void PaintWarningString(Graphics h, float width, float height)
        {
            string u = CatTextDemo;
            float T = 0;
            float R = 0;

            // Demo resources

            CatFontDemo = new Font("Arial", System.Convert.ToSingle(8), GraphicsUnit.Point);
            SizeF CatFontDemSizeF = h.MeasureString(u, CatFontDemo);
            float CatHeight = CatFontDemSizeF.Height;
            float CatWidth = CatFontDemSizeF.Width;
            System.Drawing.SolidBrush newBrush = new System.Drawing.SolidBrush(propBackColor);

            // The band is centered horizontally. In a 120 px image with 100 px text, R = 60 - 50 =
            // 10, and T puts the band's bottom on the image's bottom edge.
            R = width / 2 - CatWidth / 2;
            T = height - CatHeight;
            // The grid-fit hint is set only at 96 dpi; at other resolutions the Graphics keeps its
            // current hint.
            if (this.propImageResolution == 96)
            {
                h.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            }
            RectangleF textTag = new RectangleF(R, T, CatWidth, CatHeight);

            // The band is filled with the background color first so the text stays readable, then
            // the same brush is recolored for the gray text.
            h.FillRectangle(newBrush, R, T, CatWidth, CatHeight);

            // smoothed and shaded text
            System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.FormatFlags = (StringFormatFlags)StringFormatFlags.MeasureTrailingSpaces;
            newBrush.Color = System.Drawing.Color.FromArgb(102, 102, 102);
            h.DrawString(u, CatFontDemo, newBrush, textTag, stringFormat);

            // Leaves the Graphics in pixel units and drops the font reference; the next layout
            // creates the font again.
            h.PageUnit = GraphicsUnit.Pixel;
            CatFontDemo = null;
        }

        // Send the Image.Bitmap to the Graph context and make a new image with optional rotation
        private void BarcodeDraw(Graphics graph, int[][] outputImage, bool useColor)
        {
            // A transparent background skips the clear, so only the cells paint over the bitmap.
            if (BackColor != Color.Transparent)
            {
                graph.Clear(this.BackColor);
            }
            // sngWidth and sngHeight are the symbol size plus one margin each; only the metafile
            // path uses them, for the rotation transform.
            float sngWidth = (counts.XDimension * bc.symbolInfo.NumCols()) + counts.LeftMargin;
            float sngHeight = (counts.XDimension * bc.symbolInfo.NumRows()) + counts.TopMargin;

            // useColor is true only from CreateMetafile, which rotates by transform. The bitmap
            // paths rotate the finished bitmap instead.
            if (useColor)
            {
                PaintImageRotated(graph, sngWidth, sngHeight);
            }

            int X;
            int Y;
            int HPos = (int)counts.LeftMargin;
            // The symbol starts at LeftMargin and TopMargin from the top-left corner, and lower
            // still by capAboveHeight when there is a top caption.
            int VPos = (int)counts.TopMargin;

            if (this.propCaptionAbove != "")
            {
                // Only the caption height is added here, not CaptionTopSpace, so the symbol's top
                // matches the bottom of CaptionTop's band.
                VPos += (int)capAboveHeight;
            }
            // loop through the image to get the next available data set to draw a Cell for
            for (Y = 0; Y < bc.symbolInfo.NumRows(); Y++)
            {
                for (X = 0; X < bc.symbolInfo.NumCols(); X++)
                {
                    // outputImage[X][Y] is column X, row Y. Nonzero cells get ForeColor and zero
                    // cells BackColor, each an XDimension square. With a 3 px cell and LeftMargin
                    // 4, column 2 starts at x = 4 + 6 = 10.
                    if (outputImage[X][Y] != 0)
                    {
                        graph.FillRectangle(new System.Drawing.SolidBrush(this.ForeColor), HPos + counts.XDimension * X, VPos + counts.XDimension * Y,
                               counts.XDimension, counts.XDimension);
                    }
                    else
                    {
                        graph.FillRectangle(new System.Drawing.SolidBrush(this.BackColor), HPos + counts.XDimension * X, VPos + counts.XDimension * Y,
                               counts.XDimension, counts.XDimension);
                    }
                }
            }
        }

        /// <summary>
        /// Sets a world transform so that later drawing on graph comes out rotated. Width and
        /// height arrive as symbol size plus one margin, so adding the other margin gives the full
        /// extent.
        /// </summary>
        private void PaintImageRotated(Graphics graph, float width, float height)
        {
            float newX = 0;
            float newY = 0;

            switch (this.propRotationAngle)
            {
                case RotationAngles.Zero_Degrees:
                    // restores normal rotaion without rotating
                    graph.ResetTransform();
                    return;
                case RotationAngles.Ninety_Degrees:
                    // position the drawing surface over the original in the new "down" postion
                    graph.ResetTransform();
                    // For 90 degrees the origin moves right by the full unrotated height, e.g. 36
                    // + 4 + 4 = 44, and the quarter turn swings the drawing back into view.
                    newX += height + counts.TopMargin;
                    graph.TranslateTransform(newX, 0);
                    // set the rotation
                    graph.RotateTransform(90);
                    return;
                case RotationAngles.One_Hundred_Eighty_Degrees:
                    graph.ResetTransform();
                    // calculate the new starting position
                    newX = counts.LeftMargin + width;
                    newY = height + counts.TopMargin;
                    graph.TranslateTransform(newX, newY);
                    // set the rotation
                    graph.RotateTransform(180);
                    return;
                case RotationAngles.Two_Hundred_Seventy_Degrees:
                    graph.ResetTransform();
                    // calculate the new starting position
                    newY = counts.LeftMargin + width;
                    graph.TranslateTransform(0, newY);
                    // set the rotation
                    graph.RotateTransform(270);
                    return;
                default:
                    // the default case sets no rotation
                    graph.ResetTransform();
                    return;
            }
        }

        private string prepareDiskFile()
        {
            // Passes this control's settings to the static overload, takes useTempFolder back
            // through out, and keeps only the final file name, which differs from the requested
            // one if that name was taken.
            string path = prepareDiskFile(propImageFileName, propAllowCustomPaths, propImageLocalPath, imageType, out useTempFolder);
            propImageFileName = System.IO.Path.GetFileName(path);
            return path;
        }

        /// <summary>
        /// The path for the image file propImageFileName: in the application's MidaDex folder, in
        /// propImageLocalPath, or outside a hosted application in the temp folder (useTempFolder).
        /// A name that is taken is replaced by a new one. The DataBar server control saves through
        /// it too.
        /// </summary>
        internal static string prepareDiskFile(string propImageFileName, bool propAllowCustomPaths, string propImageLocalPath, ImageTypes imageType, out bool useTempFolder)
        {
            System.Text.StringBuilder sbUniqueID = null;
            string TempPath = "";
            bool flag = true;
            // Repeats until the joined path names no existing file. Each pass rebuilds the folder
            // path and, after a collision, draws a new name.
            do
            {
                sbUniqueID = new System.Text.StringBuilder();
                try
                {
                    // AppDomainAppPath throws outside a hosted ASP.NET application. The catch then
                    // writes to the system temp folder and sets useTempFolder.
                    TempPath = System.Web.HttpRuntime.AppDomainAppPath;
                    if (!propAllowCustomPaths)
                    {
                        TempPath += "MidaDex" + System.IO.Path.DirectorySeparatorChar;
                    }
                    else
                    {
                        // ImageLocalPath is used as it stands. Its setter adds the trailing
                        // separator this concatenation needs.
                        TempPath = propImageLocalPath;
                    }
                    useTempFolder = false;
                }
                catch (System.Exception)
                {
                    TempPath = System.IO.Path.GetTempPath() + System.IO.Path.DirectorySeparatorChar;
                    useTempFolder = true;
                }
                sbUniqueID.Append(TempPath);
                sbUniqueID.Append(propImageFileName.ToString());

                // A collision replaces propImageFileName with a freshly generated name and tries
                // again.
                if (System.IO.File.Exists(sbUniqueID.ToString()))
                {
                    flag = true;
                    propImageFileName = generateUniqueFileName(imageType);
                }
                else
                {
                    flag = false;
                }
            }
            while (flag);

            // The result is the folder path plus the file name; the out flag tells the caller
            // which kind of folder was used.
            return sbUniqueID.ToString();
        }

        /// <summary>
        /// Generates a unique name for the image to eliminate an old image being caught during page reloads
        /// </summary>
        /// <returns>Unique ID</returns>
        private string generateUniqueFileName()
        {
            // Stores the new name in propImageFileName as well as returning it, because
            // prepareDiskFile reads it from there next.
            propImageFileName = generateUniqueFileName(imageType);
            return propImageFileName;
        }

        /// <summary>
        /// "BC" + day + ticks + a random number + the extension of imageType. The DataBar
        /// server control names its files through it too.
        /// </summary>
        internal static string generateUniqueFileName(ImageTypes imageType)
        {
            // Parts are joined without separators: day of the month, DateTime ticks, a
            // non-negative random Int32, then the extension.
            System.Text.StringBuilder sbUniqueName = new System.Text.StringBuilder(256);
            sbUniqueName.Append("BC");
            System.DateTime local = DateTime.Now;
            sbUniqueName.Append(local.Day.ToString());
            sbUniqueName.Append(local.Ticks.ToString());

            // Uniqueness rests on the ticks and random parts; prepareDiskFile still checks the
            // disk and draws again on a collision.
            Random rndm = new Random();
            sbUniqueName.Append(rndm.Next().ToString());

            // JPEG, GIF and BMP get their own extensions, and every other ImageTypes value falls
            // to .png, matching the format choice in AddAttributesToRender.
            if (imageType == ImageTypes.JPEG)
            {
                sbUniqueName.Append(".jpg");
            }
            else if (imageType == ImageTypes.GIF)
            {
                sbUniqueName.Append(".gif");
            }
            else if (imageType == ImageTypes.BMP)
            {
                sbUniqueName.Append(".bmp");
            }
            else 
            {
                sbUniqueName.Append(".png");
            }

            return sbUniqueName.ToString();
        }

        #region Properties
        /// <summary>
        /// Kept in the control's own field; BarcodeDraw fills dark cells with it.
        /// </summary>
        [Description("Color of the squares in the barcode.")]
        public override Color ForeColor
        {
            get
            {
                return this.propForeColor;
            }
            set
            {
                this.propForeColor = value;
            }
        }
        /// <summary>
        /// Clears the image and fills light cells; Transparent skips the clear in BarcodeDraw.
        /// </summary>
        [Description("Color of the background drawing area.")]
        public override Color BackColor
        {
            get
            {
                return this.propBackColor;
            }
            set
            {
                this.propBackColor = value;
            }
        }
        [Description("Determines if old images should be deleted during the Dispose event of the control.")]
        public virtual bool ImageAutoDelete
        {
            get
            {
                return propImageAutoDelete;
            }
            set
            {
                propImageAutoDelete = value;
            }
        }

        /// <summary>
        /// Read-only. It is set during render by generateUniqueFileName and prepareDiskFile, so it
        /// is empty before the first render.
        /// </summary>
        [Description("The name of the image containing the barcode. (Read-Only).")]
        public virtual string ImageFileName
        {
            get
            {
                return propImageFileName;
            }
        }

        [Description("The number of old images that should be deleted during the Dispose event.")]
        public virtual int ImageConcurrentDeletions
        {
            get
            {
                return propImageConcurrentDeletions;
            }
            set
            {
                propImageConcurrentDeletions = value;
            }
        }

        [Description("The number of minutes that old images should be kept before they are deleted by the Dispose event.")]
        public virtual int ImageTimeToLive
        {
            get
            {
                return propImageTimeToLive;
            }
            set
            {
                propImageTimeToLive = value;
            }
        }
        /// <summary>
        /// Reports bc.enableTextPreparation, the same flag that makes the layout add the
        /// CatTextDemo band.
        /// </summary>
        [Description("Determines if the control is a demo or licensed version. (Read-Only).")]
        public bool IsDemo
        {
            get
            {
                return bc.enableTextPreparation;
            }
        }
        /// <summary>
        /// Read by prepareDiskFile for the save folder and by AddAttributesToRender for the src.
        /// When true, ImageLocalPath and ImageRelativePath must name the same place.
        /// </summary>
        [Description("Determines if the paths to where the images are saved should be the default value of use the imagePaths properties.")]
        public bool AllowCustomPaths
        {
            get
            {
                return propAllowCustomPaths;
            }
            set
            {
                propAllowCustomPaths = value;
            }
        }

        [Description("Sets the absolute path, on the server, as to where the images should be saved.  This final location should match the relative path defined in ImageRelativePath.")]
        public string ImageLocalPath
        {
            get
            {
                return propImageLocalPath;
            }
            set
            {
                // Adds the platform separator when missing, so a folder ending in img gets a
                // trailing separator. prepareDiskFile relies on it when appending the file name.
                if (value.Substring(value.Length - 1, 1) != System.IO.Path.DirectorySeparatorChar.ToString())
                {
                    propImageLocalPath = value + System.IO.Path.DirectorySeparatorChar;
                }
                else
                {
                    propImageLocalPath = value;
                }
            }
        }

        [Description("Sets the relative path to the virtual directory, on the server, as to where the images should be saved.")]
        public string ImageRelativePath
        {
            get
            {
                return propImageRelativePath;
            }
            set
            {
                // Adds a trailing slash when missing, so images becomes images/ and the file name
                // can be appended for the img src.
                if (value.Substring(value.Length - 1, 1) != "/")
                {
                    propImageRelativePath = value + "/";
                }
                else
                {
                    propImageRelativePath = value;
                }
            }
        }

        [Description("The resolution of the image in Dots Per Inch")]
        public int ImageResolution
        {
            get
            {
                return this.propImageResolution;
            }
            set
            {
                this.propImageResolution = value;
                // pixelsPerCM is truncated: 96 dpi gives 37, and 300 dpi gives (int)118.11 = 118.
                this.pixelsPerCM = (int)(this.propImageResolution / 2.54F);

            }
        }

        /// <summary>
        /// Reads and writes the encoder's field directly; OnInit puts TestData there when it is
        /// null.
        /// </summary>
        [Bindable(true), Description("Data to be encoded in the PDF417 barcode.")]
        public virtual string DataToEncode
        {
            get
            {
                return bc.dataToEncode;
            }
            set
            {
                bc.dataToEncode = value;
            }
        }
        /// <summary>
        /// Stored straight on the encoder as applyTilde.
        /// </summary>
        [Description("Determines if data after the tilde character should be interpreted as an ASCII code.")]
        public virtual bool ApplyTilde
        {
            get
            {
                return bc.applyTilde;
            }
            set
            {
                bc.applyTilde = value;
            }
        }

        [Description("Control generated Windows Enhanced Metafile of the barcode at ImageResolution.")]
        public System.Drawing.Imaging.Metafile Picture
        {
            get
            {
                // Each read encodes and records a new metafile; the previous one is dropped rather
                // than reused.
                propPicture = null;
                this.CreateMetafile();
                return propPicture;
            }
        }

        [Description("The margin between the left of the drawing area and the begining of the barcode.")]
        public virtual string LeftMarginCM
        {
            get
            {
                // Formatted with three decimals in en-US, so 0.25 reads back as 0.250 whatever the
                // server culture.
                return this.counts.BaseLeftMargin.ToString("0.000", usCulture);
            }
            set
            {
                try
                {
                    // Parsed with en-US rules. Unparsable text sets the margin to 0.1 instead of
                    // keeping the old value.
                    this.counts.BaseLeftMargin = (float)System.Convert.ToDouble(value, usCulture);
                }
                catch (System.Exception)
                {
                    this.counts.BaseLeftMargin = 0.1f;
                }
            }
        }

        [Description("The margin between the top of the painting area and the top of the barcode.")]
        public virtual string TopMarginCM
        {
            get
            {
                // This property reads and writes counts.BaseTopMargin, not BaseXDimension.
                return this.counts.BaseTopMargin.ToString("0.000", usCulture);
            }
            set
            {
                try
                {
                    // Same en-US parsing and same fallback to 0.1 as LeftMarginCM.
                    this.counts.BaseTopMargin = (float)System.Convert.ToDouble(value, usCulture);
                }
                catch (System.Exception)
                {
                    this.counts.BaseTopMargin = 0.1f;
                }
            }
        }

        /// <summary>
        /// An empty caption adds no height to the image and draws no band.
        /// </summary>
        [Description("The caption placed above the barcode.")]
        public string CaptionAbove
        {
            get
            {
                return this.propCaptionAbove;
            }
            set
            {
                this.propCaptionAbove = value;
            }
        }

        [Description("The caption placed below the barcode.")]
        public string CaptionBelow
        {
            get
            {
                return this.propCaptionBelow;
            }
            set
            {
                this.propCaptionBelow = value;
            }
        }

        /// <summary>
        /// Applied within a band as wide as the whole image, not just the symbol.
        /// </summary>
        [Description("The alignment of the text of the caption below the barcode.")]
        public StringAlignment CaptionBottomAlignment
        {
            get
            {
                return this.propCaptionBottomAlignment;
            }
            set
            {
                this.propCaptionBottomAlignment = value;
            }
        }

        [Description("The alignment of the text of the caption above the barcode.")]
        public StringAlignment CaptionTopAlignment
        {
            get
            {
                return this.propCaptionTopAlignment;
            }
            set
            {
                this.propCaptionTopAlignment = value;
            }
        }

        [Description("The amount of space, in CM, between the bottom of the top caption and the top of the barcode.")]
        public string CaptionTopSpace
        {
            get
            {
                System.Globalization.CultureInfo local = new System.Globalization.CultureInfo("en-US");
                // An en-US culture keeps the two-decimal text independent of the server culture.
                string backPosition = this.counts.BaseCaptionTopSpace.ToString("0.00", local);
                local = null;
                return backPosition;
            }
            set
            {
                System.Globalization.CultureInfo local = new System.Globalization.CultureInfo("en-US");
                string backPosition = this.counts.BaseCaptionTopSpace.ToString("0.00", local);
                try
                {
                    double temp = System.Convert.ToDouble(value, local);
                    // Accepted range is 0.01 to 3 cm, and exactly 0 becomes 0.1. Anything else,
                    // such as 5, 0.005 or a negative, restores the old value through its
                    // two-decimal text, so a stored 0.127 comes back as 0.13.
                    if (temp >= 0.01 && temp <= 3)
                    {
                        this.counts.BaseCaptionTopSpace = (float)temp;
                    }
                    else if (temp == 0)
                    {
                        this.counts.BaseCaptionTopSpace = 0.1f;
                    }
                    else
                    {
                        this.counts.BaseCaptionTopSpace = (float)System.Convert.ToDouble(backPosition, local);
                    }
                }
                catch
                {
                    // Unparsable text also restores the old value, rounded the same way.
                    this.counts.BaseCaptionTopSpace = (float)System.Convert.ToDouble(backPosition, local);
                }
                local = null;
            }
        }

        [Description("The amount of space, in CM, between the bottom of the barcode or HR Text and the top of the bottom caption.")]
        public string CaptionBottomSpace
        {
            get
            {
                System.Globalization.CultureInfo local = new System.Globalization.CultureInfo("en-US");
                string backPosition = this.counts.BaseCaptionBottomSpace.ToString("0.00", local);
                local = null;
                return backPosition;
            }
            set
            {
                System.Globalization.CultureInfo local = new System.Globalization.CultureInfo("en-US");
                string backPosition = this.counts.BaseCaptionBottomSpace.ToString("0.00", local);
                try
                {
                    double temp = System.Convert.ToDouble(value, local);
                    // Same rule as CaptionTopSpace, applied to counts.BaseCaptionBottomSpace.
                    if (temp >= 0.01 && temp <= 3)
                    {
                        this.counts.BaseCaptionBottomSpace = (float)temp;
                    }
                    else if (temp == 0)
                    {
                        this.counts.BaseCaptionBottomSpace = 0.1f;
                    }
                    else
                    {
                        this.counts.BaseCaptionBottomSpace = (float)System.Convert.ToDouble(backPosition, local);
                    }
                }
                catch
                {
                    this.counts.BaseCaptionBottomSpace = (float)System.Convert.ToDouble(backPosition, local);
                }
                local = null;
            }
        }

        [Description("Color of the caption text.")]
        public System.Drawing.Color CaptionFontColor
        {
            get
            {
                return this.propCaptionFontColor;
            }
            set
            {
                this.propCaptionFontColor = value;
            }
        }

        /// <summary>
        /// DoCaptionVariables builds the drawn font from this font at each render, so a change
        /// takes effect on the next render.
        /// </summary>
        [Description("The font of the caption above the barcode.")]
        public Font CaptionFontAbove
        {
            get
            {
                return this.propCaptionFontAbove;
            }
            set
            {
                this.propCaptionFontAbove = value;
            }
        }

        [Description("The font of the caption below the barcode.")]
        public Font CaptionFontBelow
        {
            get
            {
                return this.propCaptionFontBelow;
            }
            set
            {
                this.propCaptionFontBelow = value;
            }
        }

        [Description("The font color of the caption above the barcode.")]
        public Color CaptionTopColor
        {
            get
            {
                return this.propCaptionTopColor;
            }
            set
            {
                this.propCaptionTopColor = value;
            }
        }

        [Description("The font color of the caption below the barcode.")]
        public Color CaptionBottomColor
        {
            get
            {
                return this.propCaptionBottomColor;
            }
            set
            {
                this.propCaptionBottomColor = value;
            }
        }

        /// <summary>
        /// Kept in step with XDimensionMILS: 0.0254 cm is stored together with 0.0254 / 0.00254 =
        /// 10 mils.
        /// </summary>
        [Description("The width of the bars in the bar code.  This is commonly called the X dimension.")]
        public string XDimensionCM
        {
            get
            {
                // get the present size (in case they gave us a bad size)
                return this.counts.BaseXDimension.ToString("0.0000", usCulture);
            }
            set
            {
                // get the present size (in case they gave us a bad size)
                string backUpWidth = this.counts.BaseXDimension.ToString("0.0000", usCulture);
                try
                {
                    double newWidth = System.Convert.ToDouble(value, usCulture);
                    // Widths under 0.0001 cm, and unparsable text, restore the previous width from
                    // its four-decimal text.
                    if (newWidth >= .0001)
                    {

                        this.counts.BaseXDimension = (float)newWidth;
                        this.counts.XDimensionMils = (float)newWidth / 0.00254f;
                    }
                    else
                    {
                        this.counts.BaseXDimension = (float)System.Convert.ToDouble(backUpWidth, usCulture);
                        this.counts.XDimensionMils = this.counts.BaseXDimension / 0.00254f;
                    }
                }
                catch (System.Exception)
                {
                    // we didn't get what we wanted, reset
                    this.counts.BaseXDimension = (float)System.Convert.ToDouble(backUpWidth, usCulture);
                    this.counts.XDimensionMils = this.counts.BaseXDimension / 0.00254f;
                }
            }
        }

        /// <summary>
        /// Same width in mils: 10 sets BaseXDimension to 10 * 0.00254 = 0.0254 cm. Values under 1
        /// restore the previous mils from one-decimal text, so 12.34 comes back as 12.3.
        /// </summary>
        public string XDimensionMILS
        {
          get
            {
                // get the present size (in case they gave us a bad size)
                return this.counts.XDimensionMils.ToString("0.0000", usCulture);
            }
            set
            {
                // get the present size (in case they gave us a bad size)
                double newWidth = System.Convert.ToDouble(value, usCulture);
                string backUpWidth = this.counts.XDimensionMils.ToString("0.0", usCulture);
                if (newWidth >= 1)
                {
                    this.counts.XDimensionMils = (float)newWidth;
                    this.counts.BaseXDimension = (float)newWidth * 0.00254f;
                }
                else
                {
                    this.counts.XDimensionMils = (float)System.Convert.ToDouble(backUpWidth, usCulture);
                    this.counts.BaseXDimension = this.counts.XDimensionMils * 0.00254f;
                }
            }
        }

        /// <summary>
        /// Read at render to pick both the file extension and the save format.
        /// </summary>
        [Description("The type of image that will be generated (GIF, PNG , BMP, or JPG).")]
        public ImageTypes ImageType
        {
            get
            {
                return this.imageType;
            }
            set
            {
                this.imageType = value;
            }
        }

        [Description("Degrees of rotation for the barcode image.")]
        public virtual RotationAngles RotationAngle
        {
            get
            {
                return this.propRotationAngle;
            }
            set
            {
                this.propRotationAngle = value;
            }
        }
        /// <summary>
        /// Stored straight on the encoder as mode.
        /// </summary>
        [Description("The method of encoding for the Data Matrix barcode.")]
        public EncodingModes EncodingMode
        {
            get
            {
                return bc.mode;
            }
            set
            {
                bc.mode = value;
            }
        }

        /// <summary>
        /// Stored straight on the encoder as preferredSize.
        /// </summary>
        [Description("The preferred matrix format for the display of the barcode.")]
        public PreferredFormats PreferredFormat
        {
            get
            {
                return bc.preferredSize;
            }
            set
            {
                bc.preferredSize = value;
            }
        }
        /// <summary>
        /// In streaming mode, render writes no file and emits a fixed-size img with alt text only;
        /// the image itself is available through GetBitmapImageForBinaryStream.
        /// </summary>
        [Description("Tells the control to stream the image to the browser instead of saving it to disk.")]
        public bool StreamImage
        {
            get
            {
                return propStreamImage;
            }
            set
            {
                propStreamImage = value;
            }
        }
        [Description("Converts a RGB image to 1 bit-per-pixel monochrome.")]
        public bool OneBitPerPixelImage
        {
            get
            {
                return propOneBitPerPixelImage;
            }
            set
            {
                propOneBitPerPixelImage = value;
            }
        }
    #endregion


        /// <summary>
        /// Produces the image during rendering: picks a fresh name, resolves the folder, saves in
        /// the ImageType format, then writes src and, away from 96 dpi, explicit size attributes.
        /// base.AddAttributesToRender adds the control's own attributes last.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter output)
        {
            if (!propStreamImage)
            {
                bool savedFile = false;
                // Ensures the file is not overwritten
                this.generateUniqueFileName();
                // prepareDiskFile may change the name again if the file exists, and it sets the
                // useTempFolder flag read below.
                this.imageFilePath = prepareDiskFile();
                if (imageType == ImageTypes.JPEG)
                {
                    savedFile = SaveImageAs(imageFilePath, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                else if (imageType == ImageTypes.GIF)
                {
                    savedFile = SaveImageAs(imageFilePath, System.Drawing.Imaging.ImageFormat.Gif);
                }
                else if (imageType == ImageTypes.BMP)
                {
                    savedFile = SaveImageAs(imageFilePath, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                else
                {
                    savedFile = SaveImageAs(imageFilePath, System.Drawing.Imaging.ImageFormat.Png);
                }

                if (savedFile)
                {
                    System.Drawing.Size imageSize;
                    System.Drawing.Size outSize = new Size(0, 0);

                    imageSize = bitmap.Size;

                    // heightcm is the ratio of resolution to 96 dpi, not centimetres, and the
                    // image is shown shrunk by it. A 140 px image at 300 dpi displays as (int)(140
                    // / 3.125 + 1) = 45 px.
                    float heightcm = (float)this.propImageResolution / 96;

                    outSize.Height = (int)((imageSize.Height / heightcm) + 1);
                    outSize.Width = (int)((imageSize.Width / heightcm) + 1);

                    // At 96 dpi the ratio is 1, so no size attributes are added here and the Width
                    // and Height set in SaveImageAs stand.
                    if (heightcm != 1)
                    {
                        this.Height = new Unit(outSize.Height);
                        this.Width = new Unit(outSize.Width);

                        // Pull the control in and set the size info
                        output.AddAttribute(HtmlTextWriterAttribute.Height, (outSize.Height).ToString() + "px");
                        output.AddAttribute(HtmlTextWriterAttribute.Width, (outSize.Width).ToString() + "px");
                    }

                    if (!useTempFolder)
                    {
                        if (!propAllowCustomPaths)
                        {
                            // Default folder: the src is the application-relative MidaDex folder
                            // plus the file name, resolved to an absolute URL for the current
                            // application.
                            output.AddAttribute(HtmlTextWriterAttribute.Src, System.Web.VirtualPathUtility.ToAbsolute("~/MidaDex/" + System.IO.Path.GetFileName(imageFilePath)));
                        }
                        else
                        {
                            // The current directory is switched to the application root while the
                            // src is added, then put back. The src is the relative path plus the
                            // file name, encoded because true is passed.
                            string tmpDir = System.IO.Directory.GetCurrentDirectory();
                            System.IO.Directory.SetCurrentDirectory(System.Web.HttpRuntime.AppDomainAppPath.ToString());
                            output.AddAttribute(HtmlTextWriterAttribute.Src, propImageRelativePath + System.IO.Path.GetFileName(imageFilePath), true);
                            System.IO.Directory.SetCurrentDirectory(tmpDir);
                        }
                    }
                    else
                    {
                        // Temp-folder fallback: the src is the local file path as it stands.
                        output.AddAttribute(HtmlTextWriterAttribute.Src, imageFilePath);
                    }
                }
                else
                {
                    // A failed save writes no src, only this alt text.
                    output.AddAttribute(HtmlTextWriterAttribute.Alt, "Specified Image Could Not Be Found");
                }
                // Releases this render's reference to the image; the file on disk is what the page
                // shows.
                bitmap = null;
            }
            else
            {
                // Streaming mode sets a fixed 192 by 48 size and alt text and saves nothing.
                this.Width = 192;
                this.Height = 48;
                output.AddAttribute(HtmlTextWriterAttribute.Alt, (("MidaDex.com DataMatrix Server Control in streaming mode")));
            }


            base.AddAttributesToRender(output);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            base.RenderContents(output);
        }

        /// <summary>
        /// Create Windows Enhanced Metafiles in the Picture property
        /// </summary>
        private void CreateMetafile()
        {
            // Builds an enhanced metafile of the symbol alone, with no captions or text band, and
            // rotation applied as a transform.
            counts.ApplyScale(pixelsPerCM);
            // A 1 by 1 bitmap supplies the device context the metafile is based on; that Graphics
            // is released and disposed before recording starts.
            System.Drawing.Bitmap imageData = new System.Drawing.Bitmap(1, 1);

            Graphics graph = System.Drawing.Graphics.FromImage(imageData);
            graph.PageUnit = GraphicsUnit.Pixel;
            graph.PageScale = 1;

            IntPtr hDC = graph.GetHdc();
            MemoryStream ms = new MemoryStream();

            Metafile mf = new Metafile(ms, hDC);
            graph.ReleaseHdc(hDC);
            graph.Dispose();

            // Drawing on a Graphics made from the metafile records the commands instead of
            // rasterizing them. Disposing it completes the recording before the metafile is handed
            // out.
            graph = System.Drawing.Graphics.FromImage(mf);
            graph.PageUnit = GraphicsUnit.Pixel;
            graph.PageScale = 1;

            int[][] Mat = bc.EncodeSymbol();

            // Passing useColor true makes BarcodeDraw call PaintImageRotated, so the rotation is
            // recorded as a transform.
            this.BarcodeDraw(graph, Mat, true);

            graph.Dispose();
            propPicture = mf;

            ms = null;
            mf = null;
            imageData = null;
            
        }

    }
}
