using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using MidaDex.DatabarServerControl;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
    public class DatabarServerTests
    {
        // The site's root for the in-process renders; Mono's HttpRuntime reads it from ".appPath".
        static readonly string AppRoot;

        static DatabarServerTests()
        {
            if (HttpRuntime.AppDomainAppPath == null)
            {
                string dir = Path.Combine(Path.GetTempPath(), "midadex-db-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                AppDomain.CurrentDomain.SetData(".appPath", dir);
            }
            AppRoot = HttpRuntime.AppDomainAppPath;
            Directory.CreateDirectory(Path.Combine(AppRoot, "MidaDex"));
        }

        // Renders the control as a page would and returns the <img> tag.
        static string Render(DatabarBarcode barcode)
        {
            var text = new StringWriter();
            barcode.RenderControl(new HtmlTextWriter(text));
            return text.ToString();
        }

        static string SrcFile(string tag)
        {
            string src = Regex.Match(tag, "src=\"([^\"]*)\"").Groups[1].Value;
            return Path.Combine(AppRoot, src);
        }

        // The symbol's digits, then a space and the add-on when ZXing finds one.
        static string Decode(Bitmap image, BarcodeFormat format)
        {
            var reader = TestSupport.ReaderFor(format);
            if (format != BarcodeFormat.CODE_128)
                reader.Options.AllowedEANExtensions = new[] { 2, 5 };
            Result result = reader.Decode(image);
            if (result == null)
                return null;
            object addOn;
            if (result.ResultMetadata != null && result.ResultMetadata.TryGetValue(ResultMetadataType.UPC_EAN_EXTENSION, out addOn))
                return result.Text + " " + addOn;
            return result.Text;
        }

        static int DarkPixels(Bitmap image, int top, int bottom)
        {
            int count = 0;
            for (int y = top; y < bottom; y++)
                for (int x = 0; x < image.Width; x++)
                    count += image.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
            return count;
        }

        [Theory]
        [InlineData(DatabarBarcode.Symbologies.UPCa, "0360002914512", "036000291452 12", BarcodeFormat.UPC_A)]
        [InlineData(DatabarBarcode.Symbologies.UPCe, "012345612345", "01234565 12345", BarcodeFormat.UPC_E)]
        [InlineData(DatabarBarcode.Symbologies.Ean13, "59012341234599", "5901234123457 99", BarcodeFormat.EAN_13)]
        [InlineData(DatabarBarcode.Symbologies.Ean8, "963850754321", "96385074 54321", BarcodeFormat.EAN_8)]
        [InlineData(DatabarBarcode.Symbologies.Code128, "MidaDex 128", "MidaDex 128", BarcodeFormat.CODE_128)]
        public void ImgTagFileDecodesToTheData(DatabarBarcode.Symbologies symbology, string data, string expected, BarcodeFormat format)
        {
            var barcode = new DatabarBarcode { ID = "db1", SymbologyID = symbology, DataToEncode = data };
            string tag = Render(barcode);

            Assert.Matches("^<img src=\"MidaDex/BC[0-9]+\\.gif\" id=\"db1\"", tag);
            using (var image = new Bitmap(SrcFile(tag)))
                Assert.Equal(expected, Decode(image, format));
        }

        [Theory]
        [InlineData(DatabarBarcode.ImageTypes.JPEG)]
        [InlineData(DatabarBarcode.ImageTypes.GIF)]
        [InlineData(DatabarBarcode.ImageTypes.BMP)]
        [InlineData(DatabarBarcode.ImageTypes.PNG)]
        public void SaveImageAsWritesEachFormat(DatabarBarcode.ImageTypes type)
        {
            ImageFormat[] formats = { ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Png };
            string file = TestSupport.TempFile("databar-saved", type.ToString());
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.Ean13, DataToEncode = "590123412345" };

            using (Bitmap image = TestSupport.SaveAndLoad(barcode.SaveImageAs, file, formats[(int)type]))
            using (var saved = new Bitmap(file))
            {
                Assert.Equal(formats[(int)type].Guid, saved.RawFormat.Guid);
                Assert.Equal("5901234123457", Decode(image, BarcodeFormat.EAN_13));
            }
        }

        [Fact]
        public void StreamImageModeWritesNoFileAndTheBitmapIsStreamed()
        {
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.Code128, DataToEncode = "Streamed 128", StreamImage = true };
            string[] before = Directory.GetFiles(Path.Combine(AppRoot, "MidaDex"));

            string tag = Render(barcode);

            Assert.DoesNotContain("src=", tag);
            Assert.Contains("alt=", tag);
            Assert.Equal(before, Directory.GetFiles(Path.Combine(AppRoot, "MidaDex")));
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.Equal("Streamed 128", Decode(image, BarcodeFormat.CODE_128));
        }

        [Theory]
        [InlineData(DatabarBarcode.Symbologies.UPCa, "03600A29145")]
        [InlineData(DatabarBarcode.Symbologies.Ean8, "123")]
        [InlineData(DatabarBarcode.Symbologies.Code128, "")]
        public void BadOrEmptyDataGivesThePlaceholderWithItsMessage(DatabarBarcode.Symbologies symbology, string data)
        {
            var barcode = new DatabarBarcode { SymbologyID = symbology, DataToEncode = data };
            using (Bitmap streamed = barcode.GetBitmapImageForBinaryStream())
            using (var saved = new Bitmap(SrcFile(Render(barcode))))
            {
                foreach (Bitmap image in new[] { streamed, saved })
                {
                    Assert.Equal(new Size(195, 48), image.Size);
                    // The message is written in black on white.
                    Assert.True(DarkPixels(image, 0, 48) > 50);
                }
            }
        }

        [Theory]
        [InlineData(DatabarBarcode.Symbologies.UPCa, "036000291453", "036000291452", BarcodeFormat.UPC_A)]
        [InlineData(DatabarBarcode.Symbologies.Ean13, "5901234123450", "5901234123457", BarcodeFormat.EAN_13)]
        [InlineData(DatabarBarcode.Symbologies.Ean8, "96385070", "96385074", BarcodeFormat.EAN_8)]
        [InlineData(DatabarBarcode.Symbologies.UPCe, "01234560", "01234565", BarcodeFormat.UPC_E)]
        public void ASuppliedCheckDigitIsReplacedByTheComputedOne(DatabarBarcode.Symbologies symbology, string data, string expected, BarcodeFormat format)
        {
            var barcode = new DatabarBarcode { SymbologyID = symbology, DataToEncode = data };
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.Equal(expected, Decode(image, format));
        }

        [Theory]
        [InlineData("123456", "0", "01234565")]
        [InlineData("123456", "1", "11234562")]
        [InlineData("1123456", "0", "11234562")]
        public void UpcETakesItsNumberSystemFromTheDataOrUpceSystem(string data, string system, string expected)
        {
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.UPCe, UPCESystem = system, DataToEncode = data };
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.Equal(expected, Decode(image, BarcodeFormat.UPC_E));
        }

        [Fact]
        public void UpcEWithNumberSystemTwoGivesThePlaceholder()
        {
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.UPCe, DataToEncode = "2123456" };
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.Equal(new Size(195, 48), image.Size);
        }

        [Fact]
        public void CustomPathsAndImageTypeNameTheFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "midadex-db-custom-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var barcode = new DatabarBarcode
            {
                SymbologyID = DatabarBarcode.Symbologies.Ean8, DataToEncode = "9638507", ImageType = DatabarBarcode.ImageTypes.PNG,
                AllowCustomPaths = true, ImageLocalPath = folder, ImageRelativePath = "images",
            };

            string tag = Render(barcode);

            Assert.Matches("^BC[0-9]+\\.png$", barcode.ImageFileName);
            Assert.Contains("src=\"images/" + barcode.ImageFileName + "\"", tag);
            using (var image = new Bitmap(Path.Combine(folder, barcode.ImageFileName)))
                Assert.Equal("96385074", Decode(image, BarcodeFormat.EAN_8));
        }

        [Theory]
        [InlineData(5, 5, 0)]
        [InlineData(20, 5, 2)]
        [InlineData(5, 1, 1)]
        public void DisposeDeletesExpiredFilesAsImageTimeToLiveSays(int timeToLive, int concurrentDeletions, int oldFilesLeft)
        {
            // Mono takes a file's creation time from its write time when that is earlier.
            string folder = Path.Combine(AppRoot, "MidaDex");
            string[] oldFiles = { Path.Combine(folder, "BC1dbold.gif"), Path.Combine(folder, "databar-old.gif") };
            foreach (string file in oldFiles)
            {
                File.WriteAllText(file, "");
                File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-10));
            }
            var barcode = new DatabarBarcode
            {
                SymbologyID = DatabarBarcode.Symbologies.Code128, DataToEncode = "Clean up",
                ImageTimeToLive = timeToLive, ImageConcurrentDeletions = concurrentDeletions,
            };
            string fresh = SrcFile(Render(barcode));

            barcode.Dispose();

            try
            {
                Assert.Equal(oldFilesLeft, Array.FindAll(oldFiles, File.Exists).Length);
                Assert.True(File.Exists(fresh));
            }
            finally
            {
                foreach (string file in oldFiles)
                    File.Delete(file);
            }
        }

        [Fact]
        public void CaptionsAndTheDemoNoticeAreDrawn()
        {
            var barcode = new DatabarBarcode
            {
                SymbologyID = DatabarBarcode.Symbologies.Ean13, DataToEncode = "590123412345", ShowText = false,
                CaptionAbove = "Above", CaptionFontAbove = new Font("Arial", 12, GraphicsUnit.Point),
                CaptionBelow = "Below", CaptionFontBelow = new Font("Arial", 12, GraphicsUnit.Point),
            };
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
            using (var plain = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.Ean13, DataToEncode = "590123412345", ShowText = false }.GetBitmapImageForBinaryStream())
            {
                Assert.Equal("5901234123457", Decode(image, BarcodeFormat.EAN_13));
                // The captions add their lines; the evaluation notice stays at the bottom.
                Assert.True(image.Height > plain.Height + 20);
                Assert.True(DarkPixels(image, 0, 24) > 20);
                Assert.True(DarkPixels(image, image.Height - 10, image.Height) > 20);
                Assert.True(DarkPixels(plain, plain.Height - 10, plain.Height) > 20);
            }
        }
    }
}
