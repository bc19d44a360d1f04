/*
 * These tests render or save DataMatrix barcode images from the server control and check them in
 * three ways: reading them back with ZXing, counting the symbol's modules, or comparing pixels.
 * Render produces the img tag, and SrcFile turns that tag's src into a file path under AppRoot.
 * Decode enlarges an image before ZXing reads it. SymbolModules measures the symbol from its black
 * bounding box. Several tests write fixed file names such as saved.PNG and demo.png into the same
 * app root.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using MidaDex.DataMatrixServerControl;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
    public class DataMatrixTests
    {
        // The site's root for the in-process renders.
        static readonly string AppRoot = TestSupport.WebAppRoot();

        // ZXing's detector misses the default 2 px modules, so the image is enlarged 3 times first.
        static string Decode(Bitmap image)
        {
            // Each side is tripled, so a 34 x 34 px image becomes 102 x 102 and each 2 px module
            // becomes 6 px.
            using (var large = new Bitmap(image.Width * 3, image.Height * 3))
            {
                using (var graph = Graphics.FromImage(large))
                {
                    // Nearest-neighbour sampling with a half-pixel offset copies each source pixel
                    // into a 3 x 3 block. Module edges stay hard and do not shift by half a pixel.
                    graph.InterpolationMode = InterpolationMode.NearestNeighbor;
                    graph.PixelOffsetMode = PixelOffsetMode.Half;
                    graph.DrawImage(image, 0, 0, large.Width, large.Height);
                }
                // When ZXing finds no symbol the ?. yields null, which
                // EmptyDataRendersAnImageWithoutASymbol asserts.
                return TestSupport.ReaderFor(BarcodeFormat.DATA_MATRIX).Decode(large)?.Text;
            }
        }

        // Renders the control as a page would and returns the <img> tag.
        static string Render(DataMatrixBarcode barcode)
        {
            var text = new StringWriter();
            // The control is not on a page here, so RenderControl writes only its own markup into
            // the string.
            barcode.RenderControl(new HtmlTextWriter(text));
            return text.ToString();
        }

        /// <summary>
        /// Takes the first src attribute's value and drops its leading slashes before joining it to
        /// AppRoot, so "/MidaDex/BC1.gif" becomes AppRoot joined with "MidaDex/BC1.gif".
        /// </summary>
        static string SrcFile(string tag)
        {
            string src = Regex.Match(tag, "src=\"([^\"]*)\"").Groups[1].Value;
            return Path.Combine(AppRoot, src.TrimStart('/'));
        }

        // The symbol's size in modules: the bounding box of the pure black pixels (the demo text is
        // grey) divided by the cell size.
        static Size SymbolModules(Bitmap image, int cell)
        {
            // The bounds start crossed, so the first black pixel sets all four. If no pixel is
            // black they stay crossed, and the size comes out zero or negative.
            int left = image.Width, top = image.Height, right = -1, bottom = -1;
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    // ARGB values are compared exactly, so only pure black counts. Grey demo text
                    // and any softened edge pixels are left out of the box.
                    if (image.GetPixel(x, y).ToArgb() == Color.Black.ToArgb())
                    {
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    }
                }
            }
            // A 20 x 20 symbol at 3 px spans 60 px, and 60 / 3 = 20. Integer division drops any
            // partial cell.
            return new Size((right - left + 1) / cell, (bottom - top + 1) / cell);
        }

        [Theory]
        [InlineData(PreferredFormats.C20X20, 20, 20)]
        [InlineData(PreferredFormats.C16X48, 48, 16)]
        [InlineData(PreferredFormats.C144X144, 144, 144)]
        public void RenderedImageFileDecodesToTheData(PreferredFormats format, int columns, int rows)
        {
            var barcode = new DataMatrixBarcode
            {
                ID = "dm1", DataToEncode = "MidaDex data 20 x 20", PreferredFormat = format,
                // 3 px cells make the rectangle wider than the demo text, so a clipped symbol shows.
                XDimensionCM = "0.1",
            };
            string tag = Render(barcode);

            // The tag must open with an img whose src is /MidaDex/BC, then digits, then .gif,
            // followed directly by id="dm1".
            Assert.Matches("^<img src=\"/MidaDex/BC[0-9]+\\.gif\" id=\"dm1\"", tag);
            using (var image = new Bitmap(SrcFile(tag)))
            {
                // ZXing's reader does not read 144 x 144 symbols (zxing/zxing#261), so that one is
                // only measured.
                if (format != PreferredFormats.C144X144)
                {
                    Assert.Equal("MidaDex data 20 x 20", Decode(image));
                }
                // Size takes width first, so C16X48 is expected as 48 columns by 16 rows.
                Assert.Equal(new Size(columns, rows), SymbolModules(image, 3));
            }
        }

        // Before any set, the X dimension's 0.06 cm is 23.622 mils; a set below 1 mil keeps it, to
        // a tenth of a mil.
        [Fact]
        public void XDimensionMilsBelowOneKeepsTheXDimension()
        {
            var barcode = new DataMatrixBarcode();
            Assert.Equal("23.6221", barcode.XDimensionMILS);
            barcode.XDimensionMILS = "0.5";
            // 0.5 is refused and the X dimension stays at 23.6 mils, which converts back as 23.6 x
            // 0.00254 = 0.059944 cm, shown as 0.0599.
            Assert.Equal("0.0599", barcode.XDimensionCM);
        }

        // The same data and size in each named encodation: the symbols all decode back, and no
        // two are alike, since each mode starts the data with other codewords.
        [Fact]
        public void NamedEncodingModeChangesTheCodewords()
        {
            EncodingModes[] modes = { EncodingModes.Ascii, EncodingModes.C40, EncodingModes.Text, EncodingModes.Base256 };
            var symbols = new System.Collections.Generic.List<string>();
            foreach (EncodingModes mode in modes)
            {
                var barcode = new DataMatrixBarcode { DataToEncode = "MidaDex data", EncodingMode = mode, PreferredFormat = PreferredFormats.C20X20 };
                using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                {
                    Assert.Equal("MidaDex data", Decode(image));
                    var pixels = new System.Text.StringBuilder();
                    for (int y = 0; y < image.Height; y++)
                    {
                        for (int x = 0; x < image.Width; x++)
                        {
                            // Each pixel becomes '1' when its brightness is under 0.5, so each
                            // whole image turns into one string that can be compared.
                            pixels.Append(image.GetPixel(x, y).GetBrightness() < 0.5f ? '1' : '0');
                        }
                    }
                    symbols.Add(pixels.ToString());
                }
            }
            // The count of distinct strings equals the number of modes only if no two modes
            // produced the same pixels.
            Assert.Equal(modes.Length, symbols.Distinct().Count());
        }

        [Theory]
        [InlineData(ImageTypes.JPEG)]
        [InlineData(ImageTypes.GIF)]
        [InlineData(ImageTypes.BMP)]
        [InlineData(ImageTypes.PNG)]
        public void SaveImageAsWritesEachFormat(ImageTypes type)
        {
            // The array is indexed by (int)type, so its order has to follow the numbering of
            // ImageTypes.
            ImageFormat[] formats = { ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Png };
            // The enum's name becomes the extension, for example saved.PNG.
            string file = Path.Combine(AppRoot, "saved." + type);
            var barcode = new DataMatrixBarcode { DataToEncode = "Saved as " + type };

            Assert.True(barcode.SaveImageAs(file, formats[(int)type]));
            using (var image = new Bitmap(file))
            {
                // The GUID of RawFormat reflects how the file was actually encoded, not its
                // extension.
                Assert.Equal(formats[(int)type].Guid, image.RawFormat.Guid);
                Assert.Equal("Saved as " + type, Decode(image));
            }
        }

        [Fact]
        public void StreamBitmapIsOneBitAndDecodes()
        {
            var barcode = new DataMatrixBarcode { DataToEncode = "Streamed" };
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
            {
                // The stream bitmap is checked to be one bit per pixel and indexed, and it must
                // still decode.
                Assert.Equal(PixelFormat.Format1bppIndexed, image.PixelFormat);
                Assert.Equal("Streamed", Decode(image));
            }
        }

        [Fact]
        public void DemoStripFollowsTheEvaluationFlag()
        {
            var barcode = new DataMatrixBarcode { DataToEncode = "12345" };
            string file = Path.Combine(AppRoot, "demo.png");
            Assert.True(barcode.SaveImageAs(file, ImageFormat.Png));

            using (var image = new Bitmap(file))
            {
                // 10 x 10 modules of 2 px and 7 px margins make 34 px; the strip adds its text below.
                Assert.True(barcode.IsDemo);
                // 10 modules x 2 px plus two 7 px margins gives 34 px, so anything taller carries
                // the strip.
                Assert.True(image.Height > 34);
                bool grey = false;
                for (int x = 0; x < image.Width; x++)
                {
                    // Only the pixel lines from 34 down are scanned, below where the symbol area
                    // ends.
                    for (int y = 34; y < image.Height; y++)
                    {
                        Color c = image.GetPixel(x, y);
                        // A pixel counts when R, G and B are equal and under 200, so any neutral
                        // pixel darker than near-white qualifies, black included.
                        grey |= c.R == c.G && c.G == c.B && c.R < 200;
                    }
                }
                Assert.True(grey);
            }
        }

        [Fact]
        public void AutoTakesTheSmallestSquareAndTooLongDataGrows()
        {
            var barcode = new DataMatrixBarcode { DataToEncode = "12345" };
            using (var image = new Bitmap(SrcFile(Render(barcode))))
            {
                // With no preferred format, five digits fit the smallest square, 10 x 10.
                Assert.Equal(new Size(10, 10), SymbolModules(image, 2));
            }

            barcode.DataToEncode = "Longer than ten by ten holds";
            // This data does not fit 10 x 10, so the symbol grows to 20 x 20 and still carries all
            // of it.
            barcode.PreferredFormat = PreferredFormats.C10X10;
            using (var image = new Bitmap(SrcFile(Render(barcode))))
            {
                Assert.Equal("Longer than ten by ten holds", Decode(image));
                Assert.Equal(new Size(20, 20), SymbolModules(image, 2));
            }
        }

        [Fact]
        public void EmptyDataRendersAnImageWithoutASymbol()
        {
            // The tilde pass must hand the encoder empty data, not null.
            var barcode = new DataMatrixBarcode { DataToEncode = "", ApplyTilde = true };
            using (var image = new Bitmap(SrcFile(Render(barcode))))
            {
                // Even with no symbol, the src file must exist and load as a bitmap.
                Assert.Null(Decode(image));
            }
        }

        [Fact]
        public void TildeCodesBecomeCharacters()
        {
            var barcode = new DataMatrixBarcode { DataToEncode = "A~066C~0291", ApplyTilde = true };
            using (var image = barcode.GetBitmapImageForBinaryStream())
            {
                // ~066 becomes 'B' and ~029 becomes the group separator U+001D, which leaves "A",
                // "B", the literal "C", the separator and then "1".
                Assert.Equal("ABC\u001d1", Decode(image));
            }
        }

        [Fact]
        public void LongCaptionIsMeasuredWithTheFontItIsDrawnWith()
        {
            string caption = "A caption much wider than the symbol";
            var barcode = new DataMatrixBarcode { DataToEncode = "12345", CaptionBelow = caption };
            // The image must be at least as wide as the caption measured in 13 px Times New Roman;
            // the 1 x 1 bitmap only supplies a Graphics to measure with.
            using (var image = barcode.GetBitmapImageForBinaryStream())
            using (var graph = Graphics.FromImage(new Bitmap(1, 1)))
            using (var drawn = new Font("Times New Roman", 13, GraphicsUnit.Pixel))
            {
                // Size 10 is drawn 10 x 96 / 72 = 13 px high at 96 dpi.
                Assert.True(image.Width >= graph.MeasureString(caption, drawn).Width);
            }
        }
    }
}
