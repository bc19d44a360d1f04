/*
 * Tests the DatabarBarcode server control by drawing it in process and reading the images back.
 * Render gives the markup, SrcFile maps its src to a file under AppRoot, and Decode reads the
 * symbol with ZXing. DarkPixels, DarkBands and ModuleRows turn pixels into counts, vertical runs
 * and strings of modules. Those strings are compared with rows from standard figures or from the
 * MidaDex PDF417 and MicroPDF417 encoders. SavedAndStreamed first requires that the file and the
 * GetBitmapImageForBinaryStream output agree pixel for pixel, so each drawing test covers both
 * paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using MidaDex.DatabarServerControl;
using MidaDex.Windows.Forms.Databar_Barcode;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
    /// <summary>
    /// Several tests share the MidaDex folder under AppRoot. One compares its file listing before
    /// and after a render, and another plants dated files there. xUnit runs the tests of one class
    /// one after another by default, so these steps are not interleaved with other tests of this
    /// class.
    /// </summary>
    public class DatabarServerTests
    {
        // The site's root for the in-process renders.
        static readonly string AppRoot = TestSupport.WebAppRoot();

        // Renders the control as a page would and returns the <img> tag.
        static string Render(DatabarBarcode barcode)
        {
            // HtmlTextWriter wraps the StringWriter, so the whole markup the control emits, not
            // just the img element, ends up in the returned string.
            var text = new StringWriter();
            barcode.RenderControl(new HtmlTextWriter(text));
            return text.ToString();
        }

        static string SrcFile(string tag)
        {
            // Takes the value of the first src attribute; with none the group is empty and the
            // result is AppRoot itself. For src="/MidaDex/BC123.gif" the leading slash is trimmed,
            // giving AppRoot/MidaDex/BC123.gif. Without the trim, Path.Combine would return the
            // rooted second path alone and ignore AppRoot.
            string src = Regex.Match(tag, "src=\"([^\"]*)\"").Groups[1].Value;
            return Path.Combine(AppRoot, src.TrimStart('/'));
        }

        // The symbol's digits, then a space and the add-on when ZXing finds one.
        static string Decode(Bitmap image, BarcodeFormat format)
        {
            // ReaderFor comes from TestSupport; only the options set below are known here.
            var reader = TestSupport.ReaderFor(format);
            // Code 128 takes no EAN add-on, so the extension options are set only for the UPC/EAN
            // formats. For those formats, 2- and 5-digit add-ons are then looked for.
            if (format != BarcodeFormat.CODE_128)
                reader.Options.AllowedEANExtensions = new[] { 2, 5 };
            Result result = reader.Decode(image);
            // Null when nothing is found, so an assertion against the expected text fails instead
            // of throwing here.
            if (result == null)
                return null;
            object addOn;
            // ZXing reports an add-on in the UPC_EAN_EXTENSION metadata, not in Text. It is
            // appended after one space, giving strings such as "036000291452 12".
            if (result.ResultMetadata != null && result.ResultMetadata.TryGetValue(ResultMetadataType.UPC_EAN_EXTENSION, out addOn))
                return result.Text + " " + addOn;
            return result.Text;
        }

        /// <summary>
        /// Counts pixels darker than half brightness in the rows from top up to but not including
        /// bottom, across the full width. Callers pass a band's last row plus one to include it.
        /// </summary>
        static int DarkPixels(Bitmap image, int top, int bottom)
        {
            int count = 0;
            for (int y = top; y < bottom; y++)
                for (int x = 0; x < image.Width; x++)
                    count += image.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
            return count;
        }

        /// <summary>
        /// Each data string is the symbol's data followed by the add-on digits, and the check digit
        /// is computed. For UPC-A, "03600029145" plus "12" gives "036000291452 12", where 2 is the
        /// check digit. For EAN-8, "9638507" plus "54321" gives "96385074 54321".
        /// </summary>
        [Theory]
        [InlineData(DatabarBarcode.Symbologies.UPCa, "0360002914512", "036000291452 12", BarcodeFormat.UPC_A)]
        [InlineData(DatabarBarcode.Symbologies.UPCe, "012345612345", "01234565 12345", BarcodeFormat.UPC_E)]
        [InlineData(DatabarBarcode.Symbologies.Ean13, "59012341234599", "5901234123457 99", BarcodeFormat.EAN_13)]
        [InlineData(DatabarBarcode.Symbologies.Ean8, "963850754321", "96385074 54321", BarcodeFormat.EAN_8)]
        [InlineData(DatabarBarcode.Symbologies.Code128, "MidaDex 128", "MidaDex 128", BarcodeFormat.CODE_128)]
        public void ImgTagFileDecodesToTheData(DatabarBarcode.Symbologies symbology, string data, string expected, BarcodeFormat format)
        {
            // Only ID, symbology and data are set, so the tag and file follow the control's
            // defaults: a GIF under /MidaDex/.
            var barcode = new DatabarBarcode { ID = "db1", SymbologyID = symbology, DataToEncode = data };
            string tag = Render(barcode);

            // The pattern pins the tag's start: img first, the src before the id, and a file named
            // BC, digits, .gif.
            Assert.Matches("^<img src=\"/MidaDex/BC[0-9]+\\.gif\" id=\"db1\"", tag);
            using (var image = new Bitmap(SrcFile(tag)))
                Assert.Equal(expected, Decode(image, format));
        }

        [Fact]
        public void SaveImageAsWritesJpeg()
        {
            // JPEG has its own branch (quality 100); the img tags write GIF and PNG.
            string file = TestSupport.TempFile("databar-saved", "jpg");
            // Twelve digits without a check digit; the decoded value below ends in the computed 7.
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.Ean13, DataToEncode = "590123412345" };

            // SaveAndLoad is handed SaveImageAs, the file name and the JPEG format. The bitmap it
            // returns is decoded, while the file on disk is reopened separately to check its
            // encoding.
            using (Bitmap image = TestSupport.SaveAndLoad(barcode.SaveImageAs, file, ImageFormat.Jpeg))
            using (var saved = new Bitmap(file))
            {
                // RawFormat shows how the file was actually encoded, not just what its extension
                // says.
                Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
                Assert.Equal("5901234123457", Decode(image, BarcodeFormat.EAN_13));
            }
        }

        [Fact]
        public void StreamImageModeWritesNoFileAndTheBitmapIsStreamed()
        {
            // StreamImage is the mode under test. The image comes from
            // GetBitmapImageForBinaryStream rather than from a file.
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.Code128, DataToEncode = "Streamed 128", StreamImage = true };
            // Listing taken before rendering, so the equality below shows the render added no file
            // to the folder.
            string[] before = Directory.GetFiles(Path.Combine(AppRoot, "MidaDex"));

            string tag = Render(barcode);

            // The tag keeps its alt text but carries no src pointing at a file.
            Assert.DoesNotContain("src=", tag);
            Assert.Contains("alt=", tag);
            Assert.Equal(before, Directory.GetFiles(Path.Combine(AppRoot, "MidaDex")));
            // The streamed bitmap still holds the full symbol.
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.Equal("Streamed 128", Decode(image, BarcodeFormat.CODE_128));
        }

        /// <summary>
        /// Cases: a letter inside UPC-A digits, three digits for EAN-8, and empty data for Code 128
        /// and for PDF417.
        /// </summary>
        [Theory]
        [InlineData(DatabarBarcode.Symbologies.UPCa, "03600A29145")]
        [InlineData(DatabarBarcode.Symbologies.Ean8, "123")]
        [InlineData(DatabarBarcode.Symbologies.Code128, "")]
        [InlineData(DatabarBarcode.Symbologies.PDF417, "")]
        public void BadOrEmptyDataGivesThePlaceholderWithItsMessage(DatabarBarcode.Symbologies symbology, string data)
        {
            var barcode = new DatabarBarcode { SymbologyID = symbology, DataToEncode = data };
            // Both outputs are checked: the streamed bitmap and the file named in the rendered
            // tag.
            using (Bitmap streamed = barcode.GetBitmapImageForBinaryStream())
            using (var saved = new Bitmap(SrcFile(Render(barcode))))
            {
                foreach (Bitmap image in new[] { streamed, saved })
                {
                    // The placeholder is always 195 by 48 pixels, whatever the symbology, so its
                    // size alone tells it from a drawn symbol.
                    Assert.Equal(new Size(195, 48), image.Size);
                    // The message is written in black on white.
                    Assert.True(DarkPixels(image, 0, 48) > 50);
                }
            }
        }

        /// <summary>
        /// Each data string already ends in a wrong check digit (3 for 2, 0 for 7, 0 for 5). The
        /// decoded value shows it was dropped and recomputed.
        /// </summary>
        [Theory]
        [InlineData(DatabarBarcode.Symbologies.UPCa, "036000291453", "036000291452", BarcodeFormat.UPC_A)]
        [InlineData(DatabarBarcode.Symbologies.Ean13, "5901234123450", "5901234123457", BarcodeFormat.EAN_13)]
        [InlineData(DatabarBarcode.Symbologies.UPCe, "01234560", "01234565", BarcodeFormat.UPC_E)]
        public void ASuppliedCheckDigitIsReplacedByTheComputedOne(DatabarBarcode.Symbologies symbology, string data, string expected, BarcodeFormat format)
        {
            var barcode = new DatabarBarcode { SymbologyID = symbology, DataToEncode = data };
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.Equal(expected, Decode(image, format));
        }

        [Theory]
        [InlineData("123456", "1", "11234562")]
        [InlineData("1123456", "0", "11234562")]
        public void UpcETakesItsNumberSystemFromTheDataOrUpceSystem(string data, string system, string expected)
        {
            // "123456" has no number system, so UPCESystem's 1 is used: 1 123456, check 2. In
            // "1123456" the leading 1 wins over UPCESystem's "0". Both cases decode to "11234562".
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.UPCe, UPCESystem = system, DataToEncode = data };
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.Equal(expected, Decode(image, BarcodeFormat.UPC_E));
        }

        [Fact]
        public void UpcEWithNumberSystemTwoGivesThePlaceholder()
        {
            // UPC-E has only number systems 0 and 1, so data led by 2 cannot be drawn and the 195
            // by 48 placeholder comes back.
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.UPCe, DataToEncode = "2123456" };
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.Equal(new Size(195, 48), image.Size);
        }

        [Fact]
        public void CustomPathsAndImageTypeNameTheFile()
        {
            // A fresh folder per run, named with a Guid, keeps the written file from clashing with
            // earlier runs.
            string folder = Path.Combine(Path.GetTempPath(), "midadex-db-custom-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // AllowCustomPaths lets ImageLocalPath choose where the file goes on disk and
            // ImageRelativePath what the tag's src says.
            var barcode = new DatabarBarcode
            {
                SymbologyID = DatabarBarcode.Symbologies.Ean8, DataToEncode = "9638507", ImageType = DatabarBarcode.ImageTypes.PNG,
                AllowCustomPaths = true, ImageLocalPath = folder, ImageRelativePath = "images",
            };

            string tag = Render(barcode);

            // ImageFileName is read after Render, once the file has been named: the BC prefix and
            // digits as before, with the png extension from ImageType.
            Assert.Matches("^BC[0-9]+\\.png$", barcode.ImageFileName);
            // The src is the relative path and file name joined by a slash, with no leading slash.
            Assert.Contains("src=\"images/" + barcode.ImageFileName + "\"", tag);
            using (var image = new Bitmap(Path.Combine(folder, barcode.ImageFileName)))
                Assert.Equal("96385074", Decode(image, BarcodeFormat.EAN_8));
        }

        /// <summary>
        /// Both old files are dated 10 minutes back. A time to live of 5 finds both expired, so
        /// with 5 concurrent deletions both go, while 1 deletion leaves one. A time to live of 20
        /// finds neither expired, so both stay.
        /// </summary>
        [Theory]
        [InlineData(5, 5, 0)]
        [InlineData(20, 5, 2)]
        [InlineData(5, 1, 1)]
        public void DisposeDeletesExpiredFilesAsImageTimeToLiveSays(int timeToLive, int concurrentDeletions, int oldFilesLeft)
        {
            // Mono takes a file's creation time from its write time when that is earlier.
            string folder = Path.Combine(AppRoot, "MidaDex");
            // The second name does not start with BC, yet the first case expects it deleted too.
            string[] oldFiles = { Path.Combine(folder, "BC1dbold.gif"), Path.Combine(folder, "databar-old.gif") };
            foreach (string file in oldFiles)
            {
                // Content is irrelevant; only the files' dates are tested.
                File.WriteAllText(file, "");
                File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-10));
            }
            var barcode = new DatabarBarcode
            {
                SymbologyID = DatabarBarcode.Symbologies.Code128, DataToEncode = "Clean up",
                ImageTimeToLive = timeToLive, ImageConcurrentDeletions = concurrentDeletions,
            };
            // The file just written must survive Dispose, as it is younger than any time to live
            // used here.
            string fresh = SrcFile(Render(barcode));

            // Dispose is the step that runs the clean-up being tested.
            barcode.Dispose();

            try
            {
                // Counts which of the planted files still exist.
                Assert.Equal(oldFilesLeft, Array.FindAll(oldFiles, File.Exists).Length);
                Assert.True(File.Exists(fresh));
            }
            finally
            {
                // Removes leftovers whatever the outcome. File.Delete does not throw for a file
                // already gone, which is the case for files Dispose removed.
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
            // ShowText is off in both images, so the extra height and the dark top rows come from
            // the captions alone.
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
            using (var plain = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.Ean13, DataToEncode = "590123412345", ShowText = false }.GetBitmapImageForBinaryStream())
            {
                // The captions must not stop the symbol from decoding.
                Assert.Equal("5901234123457", Decode(image, BarcodeFormat.EAN_13));
                // The captions add their lines; the evaluation notice stays at the bottom.
                Assert.True(image.Height > plain.Height + 20);
                // The top 24 pixel lines hold the caption above.
                Assert.True(DarkPixels(image, 0, 24) > 20);
                // The bottom 10 pixel lines hold the evaluation notice, under the caption below.
                Assert.True(DarkPixels(image, image.Height - 10, image.Height) > 20);
                // The plain image ends in the notice too, so it is drawn whether or not captions
                // are present.
                Assert.True(DarkPixels(plain, plain.Height - 10, plain.Height) > 20);
            }
        }

        // 254 dpi is 100 pixels a centimetre, so an X dimension of 0.05 cm is 5 pixels a module;
        // PNG keeps the colours.
        static DatabarBarcode FiveDotModules(DatabarBarcode.Symbologies symbology, string data)
        {
            // Callers change further properties after this, such as SymbologyID, segments, PDF
            // options or composite settings.
            return new DatabarBarcode { SymbologyID = symbology, DataToEncode = data, ImageResolution = 254, XDimensionCM = "0.05", ImageType = DatabarBarcode.ImageTypes.PNG };
        }

        // The image of the img tag (through SaveImageAs), after checking that the streamed image
        // is the same, pixel for pixel.
        static Bitmap SavedAndStreamed(DatabarBarcode barcode)
        {
            // The caller owns the returned bitmap and disposes it; the streamed one is disposed
            // here.
            var saved = new Bitmap(SrcFile(Render(barcode)));
            using (Bitmap streamed = barcode.GetBitmapImageForBinaryStream())
            {
                // Same size first, then every pixel by its ARGB value, so any drift between the
                // file and streaming paths fails here.
                Assert.Equal(saved.Size, streamed.Size);
                for (int y = 0; y < saved.Height; y++)
                    for (int x = 0; x < saved.Width; x++)
                        Assert.Equal(saved.GetPixel(x, y).ToArgb(), streamed.GetPixel(x, y).ToArgb());
            }
            return saved;
        }

        // Every pixel line of the image as modules of 5 pixels, or as given ('1' dark), from its first
        // dark module to its last.
        static HashSet<string> ModuleRows(Bitmap image, int module = 5)
        {
            // A set, so repeated pixel lines of one module row collapse to one entry.
            var rows = new HashSet<string>();
            for (int y = 0; y < image.Height; y++)
            {
                int x0 = 0;
                // x0 is the first dark pixel of the line, or Width for an all-light line. Such a
                // line adds the empty string.
                while (x0 < image.Width && image.GetPixel(x0, y).GetBrightness() >= 0.5f)
                    x0++;
                var row = new StringBuilder();
                // Samples the centre of each module. With x0 = 100 and module 5, pixels 102, 107,
                // 112 and so on are read, each giving one character.
                for (int x = x0 + module / 2; x < image.Width; x += module)
                    row.Append(image.GetPixel(x, y).GetBrightness() < 0.5f ? '1' : '0');
                // Trailing light modules are cut, so a row ends at its last dark module and
                // matches a figure trimmed of '0'.
                rows.Add(row.ToString().TrimEnd('0'));
            }
            return rows;
        }

        static string Row(bool[] modules)
        {
            // Trims both ends, as ModuleRows starts at the first dark module and ends at the last.
            return new string(modules.Select(m => m ? '1' : '0').ToArray()).Trim('0');
        }

        /// <summary>
        /// The two Expanded cases differ only in ExpandedStackedSegments, 22 or 4, and must decode
        /// to the same text. Truncated is given data without AI or check digit and decodes with 9
        /// added.
        /// </summary>
        [Theory]
        [InlineData(DatabarBarcode.Symbologies.Databar, "(01)20012345678909", 22, "20012345678909", BarcodeFormat.RSS_14)]
        [InlineData(DatabarBarcode.Symbologies.DatabarTruncated, "2001234567890", 22, "20012345678909", BarcodeFormat.RSS_14)]
        [InlineData(DatabarBarcode.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231", 22, "(01)98898765432106(3202)012345(15)991231", BarcodeFormat.RSS_EXPANDED)]
        [InlineData(DatabarBarcode.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231", 4, "(01)98898765432106(3202)012345(15)991231", BarcodeFormat.RSS_EXPANDED)]
        [InlineData(DatabarBarcode.Symbologies.PDF417, "MidaDex PDF417 0123456789", 22, "MidaDex PDF417 0123456789", BarcodeFormat.PDF_417)]
        public void DataBarAndPdf417ImagesDecodeToTheData(DatabarBarcode.Symbologies symbology, string data, int segments, string expected, BarcodeFormat format)
        {
            DatabarBarcode barcode = FiveDotModules(symbology, data);
            // Set on every case, though the inline data varies it only for Expanded.
            barcode.ExpandedStackedSegments = segments;
            // Truncated differs from DataBar by its suggested height, set before SymbologyID.
            barcode.DataBarSuggestedHeight = symbology == DatabarBarcode.Symbologies.DatabarTruncated;
            barcode.SymbologyID = symbology;
            using (Bitmap image = SavedAndStreamed(barcode))
                Assert.Equal(expected, Decode(image, format));
        }

        [Theory]
        // ISO/IEC 24724:2011 Figure 7 (Limited); Figure 5 (Stacked) and Figure 6 (Stacked
        // Omnidirectional) with their separator rows as GS1's figures draw them; Figures 12 and 13
        // (Expanded Stacked: the second row mirrored, the middle separator row dark on the odd
        // modules from 5, a short last row after a 2-module space); the separator rows of the
        // standard that DatabarEncoderTests checks too: over a right finder of value 3 in Stacked
        // Omnidirectional, around the rows of Expanded Stacked (the second row of three pairs a
        // row starts with a bar);
        // and MicroPDF417 "ABC123" in one column, its first two rows worked by hand (see
        // MicroPDF417Tests).
        [InlineData(DatabarBarcode.Symbologies.DatabarLimited, "(01)15012345678907", 22, new[] { "01000110011000110110101001110100101011010011010010010110001101110011001101" })]
        [InlineData(DatabarBarcode.Symbologies.DatabarStacked, "(01)00012345678905", 22, new[] {
            "01010100100000000100111111100001011100101101111010", "00001010101011111010000000111010100011010010000000", "10111001010110000101111111000111001100111101110101" })]
        [InlineData(DatabarBarcode.Symbologies.DatabarStackedOmnidirectional, "(01)00034567890125", 22, new[] {
            "01010100100000000100111110000001010011100110011010", "00001011011111111010000001010100101100011001100000", "00000101010101010101010101010101010101010101010000",
            "00001000100010111010010101010000111101001101110000", "10110111011101000101100000000111000010110010001101" })]
        [InlineData(DatabarBarcode.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231", 4, new[] {
            "010010000110001101101111111100001011100001100101000110100000011000101011111100001110100111000000100101",
            "101000010111101100011100111111110100011010011110001001001000001101110100001111110001100111011111001010",
            "00000101010101010101010101010101010101010101010101010101010101010101010101010101010101010101010101" })]
        [InlineData(DatabarBarcode.Symbologies.DatabarExpanded, "(01)95012345678903(3103)000123", 4, new[] {
            "010100010001111000101111111100001010111000001100010111000110001001101011110000001110010111000111011101",
            "001011110101111000110001111110000101000100100000011010" })]
        [InlineData(DatabarBarcode.Symbologies.DatabarStackedOmnidirectional, "(01)12380000000008", 22, new[] { "00001101100011001010000000000100101100111011110000" })]
        [InlineData(DatabarBarcode.Symbologies.DatabarExpanded, "(01)90614141000015(3202)000150", 4, new[] {
            "000001110011001111010000000010100101101110111100001000110001110101110100001010100001100010100000010000",
            "000001011111011111001010000001010010111111011100100000" })]
        [InlineData(DatabarBarcode.Symbologies.DatabarExpanded, "(255)9501101534001(3941)0035", 6, new[] {
            "0000110010100111100100000000101001011111101010011110011110011000110101000001010100011011110001011110110111100100000101010000001010010110100000011000000",
            "0000011011111011111010000000010000111100101011111001000100011100111010100001010100000" })]
        [InlineData(DatabarBarcode.Symbologies.MicroPDF417, "ABC123", 22, new[] { "1110111010101111110101100001110111010" + "1", "1110011010111010101111110001110011010" + "1" })]
        public void LimitedStackedAndMicroPdf417DrawTheRowsOfTheStandardsAndHandWorkedFigures(DatabarBarcode.Symbologies symbology, string data, int segments, string[] figureRows)
        {
            // Each figure row must appear among the image's module rows. Rows are compared with
            // their light ends trimmed, as ModuleRows gives them.
            DatabarBarcode barcode = FiveDotModules(symbology, data);
            barcode.ExpandedStackedSegments = segments;
            // Set on every case. The MicroPDF417 figure rows are those of Text compaction in one
            // column.
            barcode.PDFMode = MicroPDF417.MicroPDF417_CompactionModes.Text;
            barcode.PDFColumns = 1;
            using (Bitmap image = SavedAndStreamed(barcode))
            {
                HashSet<string> rows = ModuleRows(image);
                foreach (string row in figureRows)
                    Assert.Contains(row.Trim('0'), rows);
            }
        }

        [Theory]
        // The setter of the Windows Forms control keeps every mode; this one once stored Numeric
        // as Binary. The symbol is as wide as its modules, 5 pixels each, and drawn in the mode.
        [InlineData(MicroPDF417.MicroPDF417_CompactionModes.Binary, MidaDex.PDF417.PDF417Modes.Binary)]
        [InlineData(MicroPDF417.MicroPDF417_CompactionModes.Text, MidaDex.PDF417.PDF417Modes.Text)]
        [InlineData(MicroPDF417.MicroPDF417_CompactionModes.Numeric, MidaDex.PDF417.PDF417Modes.Numeric)]
        public void PdfModeSetsTheCompactionOfTheDrawnPdf417(MicroPDF417.MicroPDF417_CompactionModes pdfMode, MidaDex.PDF417.PDF417Modes mode)
        {
            // Forty digits, so each mode gives its own compaction of the same data.
            const string data = "0123456789012345678901234567890123456789";
            DatabarBarcode barcode = FiveDotModules(DatabarBarcode.Symbologies.PDF417, data);
            barcode.PDFMode = pdfMode;
            // A reference symbol built with the matching PDF417 mode. Its SymbolWidth and Modules
            // give what the control must draw for the PDFMode set above.
            var expected = new MidaDex.PDF417(0, 0, data, false, mode, 1, 3, false, Color.Black, Color.White, false, MidaDex.PDF417.ErrorCorrectionLevels.Automatic, 0);

            using (Bitmap image = SavedAndStreamed(barcode))
            {
                HashSet<string> rows = ModuleRows(image);
                // At 5 pixels a module the image must hold at least the reference's width.
                Assert.True(image.Width >= expected.SymbolWidth * 5);
                // Every module row of the reference must occur in the drawn image, so a mode
                // stored as another would draw different rows and fail.
                foreach (bool[] row in expected.Modules)
                    Assert.Contains(Row(row), rows);
                // The drawn symbol still decodes to the 40 digits, whichever mode was used.
                Assert.Equal(data, Decode(image, BarcodeFormat.PDF_417));
            }
        }

        [Theory]
        // The component, read as modules of the X dimension (the composite branch's unit), over
        // each linear symbology that takes one: CC-A/CC-B in 2, 3 or 4 columns; over Code 128 a
        // CC-C, here of (178 - 52) / 17 = 7 data columns for the 15 symbol characters of 11 modules
        // (the linkage character among them) and the 13-module stop.
        [InlineData(DatabarBarcode.Symbologies.UPCa, "03600029145", 4, BarcodeFormat.UPC_A, "036000291452")]
        [InlineData(DatabarBarcode.Symbologies.UPCe, "0123456", 2, BarcodeFormat.UPC_E, "01234565")]
        [InlineData(DatabarBarcode.Symbologies.Ean13, "590123412345", 4, BarcodeFormat.EAN_13, "5901234123457")]
        [InlineData(DatabarBarcode.Symbologies.Ean8, "9638507", 3, BarcodeFormat.EAN_8, "96385074")]
        [InlineData(DatabarBarcode.Symbologies.Code128, "(01)03600029145", -7, BarcodeFormat.CODE_128, null)]
        [InlineData(DatabarBarcode.Symbologies.Databar, "(01)20012345678909", 4, BarcodeFormat.RSS_14, null)]
        [InlineData(DatabarBarcode.Symbologies.DatabarTruncated, "(01)20012345678909", 4, BarcodeFormat.RSS_14, null)]
        [InlineData(DatabarBarcode.Symbologies.DatabarStacked, "(01)00012345678905", 2, BarcodeFormat.RSS_14, null)]
        [InlineData(DatabarBarcode.Symbologies.DatabarStackedOmnidirectional, "(01)00034567890125", 2, BarcodeFormat.RSS_14, null)]
        [InlineData(DatabarBarcode.Symbologies.DatabarLimited, "(01)15012345678907", 3, BarcodeFormat.RSS_14, null)]
        [InlineData(DatabarBarcode.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345", 4, BarcodeFormat.RSS_EXPANDED, null)]
        public void CompositeDrawsTheComponentOverEachLinearSymbology(DatabarBarcode.Symbologies symbology, string data, int columns, BarcodeFormat format, string linear)
        {
            // The same 2D data goes over every linear symbol; only the component's columns vary by
            // case.
            const string compositeData = "(21)ABC123(10)1234";
            DatabarBarcode barcode = FiveDotModules(symbology, data);
            barcode.IsComposite = true;
            barcode.CompositeData = compositeData;
            // The reference component is built apart from the control with the case's column
            // count. A negative count, -7 here, asks for a CC-C.
            var encoder = new CompositeBarcode(compositeData, columns);
            string bits = encoder.GetCompositeBarcode();
            // A negative count builds a PDF417 from the encoder's CCCLevel and CCCColumns.
            // Otherwise a MicroPDF417 of that many columns is built. Both take the encoder's bits
            // in Binary mode, and their Modules are the rows looked for.
            bool[][] component = columns < 0
                ? new MidaDex.PDF417(0, 0, bits, false, MidaDex.PDF417.PDF417Modes.Binary, 1, 3, false, Color.Black, Color.White, true, (MidaDex.PDF417.ErrorCorrectionLevels)encoder.CCCLevel, encoder.CCCColumns).Modules
                : new MicroPDF417(0, 0, 1, 3, bits, Color.Black, Color.White, columns, MicroPDF417.MicroPDF417_CompactionModes.Binary, true, false).Modules;

            using (Bitmap image = SavedAndStreamed(barcode))
            {
                HashSet<string> rows = ModuleRows(image);
                foreach (bool[] row in component)
                    Assert.Contains(Row(row), rows);
                // Only the UPC and EAN cases give a linear value, so only they are also decoded.
                if (linear != null)
                    Assert.Equal(linear, Decode(image, format));
            }
        }

        [Fact]
        public void ComponentWiderThanItsLinearSymbolWidensTheImage()
        {
            // The 2-column CC-A (55 modules) is wider than Stacked (50 modules) and its margins, at
            // 20 pixels a module, where the notice is narrower than both: the image holds it all.
            const string compositeData = "(21)ABC123(10)1234";
            // 0.2 cm at 254 dpi is 20 pixels a module, four times the width used elsewhere.
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.DatabarStacked, DataToEncode = "(01)00012345678905", ImageResolution = 254, XDimensionCM = "0.2", ImageType = DatabarBarcode.ImageTypes.PNG, IsComposite = true, CompositeData = compositeData };
            // The 2-column CC-A built apart from the control; its rows are looked for in the
            // image.
            bool[][] component = new MicroPDF417(0, 0, 1, 3, new CompositeBarcode(compositeData, 2).GetCompositeBarcode(), Color.Black, Color.White, 2, MicroPDF417.MicroPDF417_CompactionModes.Binary, true, false).Modules;

            using (Bitmap image = SavedAndStreamed(barcode))
            {
                // Sampled at 20 pixels a module to match XDimensionCM above.
                HashSet<string> rows = ModuleRows(image, 20);
                foreach (bool[] row in component)
                    Assert.Contains(Row(row), rows);
            }
        }

        // The runs of pixel lines that hold a dark pixel, top to bottom.
        static List<int[]> DarkBands(Bitmap image)
        {
            var bands = new List<int[]>();
            for (int y = 0; y < image.Height; y++)
            {
                if (DarkPixels(image, y, y + 1) == 0)
                    continue;
                // Extends the last run when this line follows it directly, else starts a new one.
                if (bands.Count > 0 && bands[bands.Count - 1][1] == y - 1)
                    bands[bands.Count - 1][1] = y;
                else
                    bands.Add(new[] { y, y });
            }
            return bands;
        }

        static int FirstDarkX(Bitmap image, int y)
        {
            // The line must hold a dark pixel, as the loop has no bound. Callers pick lines inside
            // the first dark band.
            int x = 0;
            while (image.GetPixel(x, y).GetBrightness() >= 0.5f)
                x++;
            return x;
        }

        [Fact]
        public void StackedOmnidirectionalTextMovesDownByTheCompositeAlone()
        {
            // Two controls with the same data; only the second gets a composite.
            DatabarBarcode plain = FiveDotModules(DatabarBarcode.Symbologies.DatabarStackedOmnidirectional, "(01)00034567890125");
            DatabarBarcode composite = FiveDotModules(DatabarBarcode.Symbologies.DatabarStackedOmnidirectional, "(01)00034567890125");
            composite.IsComposite = true;
            composite.CompositeData = "(21)ABC123";

            using (Bitmap without = SavedAndStreamed(plain))
            using (Bitmap with = SavedAndStreamed(composite))
            {
                // The text and the evaluation notice under it keep their own lines, as without
                // the composite, lower by its height.
                int grown = with.Height - without.Height;
                // Band 0 of each image is the symbol, plus the component in the composite one.
                List<int[]> bands = DarkBands(with), plainBands = DarkBands(without);
                // The later bands, the text line and the notice, must equal those of the plain
                // image shifted down by the height difference. Any other change to their spacing
                // fails.
                Assert.Equal(plainBands.Skip(1).Select(b => (b[0] + grown) + "-" + (b[1] + grown)), bands.Skip(1).Select(b => b[0] + "-" + b[1]));
            }
        }

        [Theory]
        [InlineData(DatabarBarcode.Symbologies.UPCa, "03600029145")]
        [InlineData(DatabarBarcode.Symbologies.UPCe, "0123456")]
        [InlineData(DatabarBarcode.Symbologies.Ean13, "590123412345")]
        [InlineData(DatabarBarcode.Symbologies.Ean8, "9638507")]
        public void UpcEanWithoutTextMovesDownByTheCompositeAlone(DatabarBarcode.Symbologies symbology, string data)
        {
            // Bars of 0.5 cm, shorter than the component, which a height of the bars alone cuts off.
            DatabarBarcode plain = FiveDotModules(symbology, data);
            // Without text the image's height would follow the bars alone, so the component's
            // greater height must be accounted for.
            plain.ShowText = false;
            plain.BarHeightCM = "0.5";
            DatabarBarcode composite = FiveDotModules(symbology, data);
            composite.ShowText = false;
            composite.BarHeightCM = "0.5";
            composite.IsComposite = true;
            composite.CompositeData = "(21)ABC123(10)1234";

            using (Bitmap without = SavedAndStreamed(plain))
            using (Bitmap with = SavedAndStreamed(composite))
            {
                // The bars end, and the evaluation notice under them lies, lower by the component
                // (which runs on into the bars through its separator pattern).
                int grown = with.Height - without.Height;
                // The composite image may hold extra bands above, where the component has light
                // gaps.
                List<int[]> bands = DarkBands(with), plainBands = DarkBands(without);
                // Compares only the lower ends. Each plain band's last line plus the growth must
                // match the composite image's bands of the same count, counted from the bottom.
                // Plain ends of 50 and 70 with 40 of growth must be 90 and 110.
                Assert.Equal(plainBands.Select(b => b[1] + grown), bands.Skip(bands.Count - plainBands.Count).Select(b => b[1]));
            }
        }

        [Fact]
        public void ExpandedStackedDrawsItsTextUnderTheLastRowAsASingleRowDoes()
        {
            DatabarBarcode single = FiveDotModules(DatabarBarcode.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231");
            DatabarBarcode stacked = FiveDotModules(DatabarBarcode.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231");
            // Four segments a row stacks the same data that the single control draws in one row.
            stacked.ExpandedStackedSegments = 4;

            using (Bitmap one = SavedAndStreamed(single))
            using (Bitmap rows = SavedAndStreamed(stacked))
            {
                // The bars (the rows and their separators), the text line, the evaluation notice, as
                // under the single row.
                List<int[]> bands = DarkBands(rows), singleBands = DarkBands(one);
                // The stacked rows and their separators form one dark band, so both images have
                // the same count.
                Assert.Equal(singleBands.Count, bands.Count);
                // Same gap from the bars' end to the text line.
                Assert.Equal(singleBands[1][0] - singleBands[0][1], bands[1][0] - bands[0][1]);
                // Same text line height.
                Assert.Equal(singleBands[1][1] - singleBands[1][0], bands[1][1] - bands[1][0]);
            }
        }

        [Fact]
        public void Code128CompositeStartsSevenModulesLeftOfTheBarsInsideTheImage()
        {
            // Code 128 with AI 01 data and a composite, drawn as a CC-C.
            DatabarBarcode barcode = FiveDotModules(DatabarBarcode.Symbologies.Code128, "(01)03600029145");
            barcode.IsComposite = true;
            barcode.CompositeData = "(21)ABC123";
            // A margin of 4 modules, less than the 7 the CC-C reaches out.
            barcode.LeftMarginCM = "0.2";

            using (Bitmap image = SavedAndStreamed(barcode))
            {
                // The component and the bars under it join in one dark band.
                int[] symbol = DarkBands(image)[0];
                // Two lines inside the top of the band fall in the component, and two lines above
                // its end fall in the bars.
                int componentLeft = FirstDarkX(image, symbol[0] + 2), barsLeft = FirstDarkX(image, symbol[1] - 2);
                // The component's left edge lies inside the image, with light pixels before it.
                Assert.True(componentLeft > 0);
                // Seven modules of 5 pixels left of the bars, although the left margin is only 20
                // pixels.
                Assert.Equal(barsLeft - 7 * 5, componentLeft);
            }
        }

        [Fact]
        public void AnImageAfterACompositeIsDrawnAsOnAFreshControl()
        {
            DatabarBarcode barcode = FiveDotModules(DatabarBarcode.Symbologies.Code128, "(01)03600029145");
            barcode.IsComposite = true;
            barcode.CompositeData = "(21)ABC123";
            // One composite image drawn and discarded, to leave whatever state it sets on the
            // control.
            SavedAndStreamed(barcode).Dispose();
            // The same control, now asked for a plain image.
            barcode.IsComposite = false;

            // Its band layout must match a control that never drew a composite.
            using (Bitmap again = SavedAndStreamed(barcode))
            using (Bitmap fresh = SavedAndStreamed(FiveDotModules(DatabarBarcode.Symbologies.Code128, "(01)03600029145")))
                Assert.Equal(DarkBands(fresh).Select(b => b[0] + "-" + b[1]), DarkBands(again).Select(b => b[0] + "-" + b[1]));
        }

        [Fact]
        public void TheDemoNoticeShowsWhateverTheTextColour()
        {
            // White text on the default background.
            var barcode = new DatabarBarcode { SymbologyID = DatabarBarcode.Symbologies.Ean13, DataToEncode = "590123412345", TextFontColor = Color.White };
            // The notice in the last 10 pixel lines is still dark, so it does not take the text
            // colour.
            using (Bitmap image = barcode.GetBitmapImageForBinaryStream())
                Assert.True(DarkPixels(image, image.Height - 10, image.Height) > 20);
        }

        [Fact]
        public void Code128CompositeWithApplyTildeIsGs1128WithItsLinkageCharacterAndSeparatorRow()
        {
            DatabarBarcode barcode = FiveDotModules(DatabarBarcode.Symbologies.Code128, "(01)03600029145");
            barcode.IsComposite = true;
            barcode.CompositeData = "(21)ABC123";
            barcode.ApplyTilde = true;
            // With AssumeGS1 the reader reports an FNC1 after the start as the ]C1 prefix, so the
            // prefix shows the symbol is GS1-128.
            BarcodeReader reader = TestSupport.ReaderFor(BarcodeFormat.CODE_128);
            reader.Options.AssumeGS1 = true;

            using (Bitmap image = SavedAndStreamed(barcode))
            {
                // ]C1 then the element string as encoded: 01 and 03600029145.
                Assert.Equal("]C10103600029145", reader.Decode(image).Text);
                // Start C, FNC1, 01 03 60 00 29 14, Code B, 5, the linkage Code A, check 51, stop;
                // over it the separator row, dark over the spaces.
                HashSet<string> rows = ModuleRows(image);
                Assert.Contains("1101001110011110101110110011011001001001100011101111010110110011001110011001010011001110101111011101101110010011101011110110111010001100011101011", rows);
                Assert.Contains("101100011000010100010011001001101101100111000100001010010011001100011001101011001100010100001000100100011011000101000010010001011100111000101", rows);
            }
        }

        [Fact]
        public void TheTextShowsTheAIAndTheLinkageFlagAsTheirSettingsSay()
        {
            // The dark pixels of the text line: fewer without "(01)", more with the flag after it.
            Func<Action<DatabarBarcode>, int> text = set =>
            {
                // Each call draws a fresh control, applies one change and measures the text line.
                DatabarBarcode barcode = FiveDotModules(DatabarBarcode.Symbologies.Databar, "(01)20012345678909");
                set(barcode);
                using (Bitmap image = SavedAndStreamed(barcode))
                {
                    // Band 1 is the text line under the bars; band 0 is the symbol.
                    int[] line = DarkBands(image)[1];
                    // Plus one because bands are inclusive and DarkPixels' bottom is not.
                    return DarkPixels(image, line[0], line[1] + 1);
                }
            };
            int shown = text(barcode => { });
            // Without "(01)" in the human-readable text, fewer pixels are dark.
            Assert.True(text(barcode => barcode.IncludeAIinHRText = false) < shown);
            // With the linkage flag shown, more pixels are dark.
            Assert.True(text(barcode => barcode.IncludeLinkageFlaginHRText = true) > shown);
        }

        [Theory]
        [InlineData(DatabarBarcode.Symbologies.DatabarLimited, "(01)20012345678909")]
        [InlineData(DatabarBarcode.Symbologies.DatabarExpanded, "(10)ABCDEFGHIJKLMNOPQRST(21)ABCDEFGHIJKLMNOPQRST(240)ABCDEFGHIJKLMNOPQRSTUVWXYZ1234")]
        public void DataTheDataBarFormCannotHoldGivesThePlaceholder(DatabarBarcode.Symbologies symbology, string data)
        {
            // Limited holds only GTINs whose indicator digit is 0 or 1, and 2 is given. The
            // Expanded data's seventy letters and digits are more than its form holds. Both cases
            // must give the placeholder on both paths.
            DatabarBarcode barcode = FiveDotModules(symbology, data);
            using (Bitmap image = SavedAndStreamed(barcode))
            {
                // Same size and dark-pixel test as for bad input, showing the placeholder with its
                // message.
                Assert.Equal(new Size(195, 48), image.Size);
                Assert.True(DarkPixels(image, 0, 48) > 50);
            }
        }
    }
}
