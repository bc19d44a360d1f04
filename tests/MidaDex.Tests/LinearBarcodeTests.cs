/*
 * Exercises the linear barcode control by rendering it (saved files, on-screen snapshots or a
 * caller's Graphics) and decoding the bars back with ZXing, or by reaching its private encoding
 * step through reflection. NewBarcode builds every control with the same margin and font, FormatOf
 * picks the matching reader format, and DecodeWithRetry wraps each decode in a retry loop because
 * the DEMO mark changes each second. SaveAndDecode routes saves through a temp file that is always
 * deleted afterwards. Encode and ErrorMessage read the control's internal state after an encode or
 * paint, so they only report something once one of those has run.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MidaDex.Windows.Forms.LinearBarCode;
using MidaDex.Windows.Forms.LinearBarCode.PropertyPage;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
    public class LinearBarcodeTests
    {
        /// <summary>
        /// Every test starts here so symbology and data are the only things that vary; the fixed
        /// left margin and font keep drawings comparable between runs.
        /// </summary>
        static Barcode NewBarcode(Symbologies symbology, string data)
        {
            return new Barcode { SymbologyID = symbology, DataToEncode = data, LeftMarginCM = 0.5f, Font = new Font("DejaVu Sans", 8f) };
        }

        static BarcodeFormat FormatOf(Symbologies symbology)
        {
            // Code39Ext shares CODE_39 with Code39; the extended reading is switched on separately
            // in DecodeWithRetry. The default arm serves Ean8, the one symbology decoded in this
            // file without its own case.
            switch (symbology)
            {
                case Symbologies.Code39:
                case Symbologies.Code39Ext: return BarcodeFormat.CODE_39;
                case Symbologies.Code128: return BarcodeFormat.CODE_128;
                case Symbologies.Codabar: return BarcodeFormat.CODABAR;
                case Symbologies.Interleaved25: return BarcodeFormat.ITF;
                case Symbologies.MSI: return BarcodeFormat.MSI;
                case Symbologies.UPCa: return BarcodeFormat.UPC_A;
                case Symbologies.UPCe: return BarcodeFormat.UPC_E;
                case Symbologies.Ean13: return BarcodeFormat.EAN_13;
                default: return BarcodeFormat.EAN_8;
            }
        }

        /// <summary>
        /// Decodes what draw() produces. The random DEMO mark (seeded with the second) may cover
        /// the middle row of the bars and give no read or a misread, so a read other than the
        /// expected text is retried in the next second.
        /// </summary>
        static string DecodeWithRetry(Symbologies symbology, Func<Bitmap> draw, string expected, bool msiCheck = false)
        {
            // A fresh reader is built per call, so the extended-mode and MSI check options set
            // below never carry over from one symbology to the next.
            BarcodeReader reader = TestSupport.ReaderFor(FormatOf(symbology));
            reader.AutoRotate = true;
            reader.Options.UseCode39ExtendedMode = symbology == Symbologies.Code39Ext;
            reader.Options.AssumeMSICheckDigit = msiCheck;
            // DecodeDrawing may find nothing; the null-conditional then yields null text, which
            // fails the match and leads to another attempt with a new drawing.
            return TestSupport.ReadRetryingEachSecond(() => TestSupport.DecodeDrawing(reader, draw)?.Text, text => text == expected, 10);
        }

        static string SaveAndDecode(Barcode barcode, ImageFormat format, string expected, bool msiCheck = false)
        {
            // The extension comes from the ImageFormat's name, e.g. ImageFormat.Png gives "png".
            string path = TestSupport.TempFile("linear-", format.ToString().ToLowerInvariant());
            try
            {
                // The lambda saves and reloads on every attempt, so each retry reads a freshly
                // drawn image rather than the first one again.
                return DecodeWithRetry(barcode.SymbologyID, () => TestSupport.SaveAndLoad(barcode.SaveImageAs, path, format), expected, msiCheck);
            }
            finally
            {
                // Runs whether the decode passed, failed or threw, so no image is left in the temp
                // folder.
                File.Delete(path);
            }
        }

        static string ErrorMessage(Barcode barcode)
        {
            // The private errorMessage field is declared on CalculateSizePaint, so the lookup goes
            // through that type and reads the value from the Barcode instance; the field holds an
            // object whose parameterless non-public Get returns the text.
            object holder = typeof(CalculateSizePaint).GetField("errorMessage", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(barcode);
            return (string)holder.GetType().GetMethod("Get", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(holder, null);
        }

        /// <summary>
        /// Runs the control's encoding step (CalculateSizePaint.Encode) as a paint does; returns the
        /// message for bad data, or null with the element strings, encoded and human readable text.
        /// </summary>
        internal static string Encode(Barcode barcode, out string bars, out string pattern, out string encoded, out string hr)
        {
            Type builder = typeof(StringBuilder);
            // Selects the Encode overload that takes exactly five StringBuilders, so the call
            // cannot bind to any other method of that name.
            MethodInfo encode = typeof(CalculateSizePaint).GetMethod("Encode", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { builder, builder, builder, builder, builder }, null);
            StringBuilder b = new StringBuilder(), p = new StringBuilder(), e = new StringBuilder(), h = new StringBuilder();
            // The first builder is passed in but never read back; only the last four are returned
            // through the out parameters.
            encode.Invoke(barcode, new object[] { new StringBuilder(), b, p, e, h });
            bars = b.ToString();
            pattern = p.ToString();
            encoded = e.ToString();
            hr = h.ToString();
            string message = ErrorMessage(barcode);
            // An empty message means the data encoded without error, and it is reported as null so
            // callers can Assert.Null on success.
            return message == "" ? null : message;
        }

        /// <summary>
        /// Each row is symbology, data to encode, text a reader is expected to return, and the name
        /// of an ImageFormat property; formats rotate so every row saves with one of Png, Bmp, Jpeg
        /// or Gif. Expected texts differ from the data where a check digit is appended (UPC-A
        /// 01234567890 reads as 012345678905) or where Codabar's A and B ends are not part of the
        /// read.
        /// </summary>
        public static readonly object[][] Symbols =
        {
            new object[] { Symbologies.Code39, "CODE 39-1", "CODE 39-1", "Png" },
            new object[] { Symbologies.Code39Ext, "Code39 ext!", "Code39 ext!", "Bmp" },
            new object[] { Symbologies.Code128, "MidaDex 128", "MidaDex 128", "Jpeg" },
            new object[] { Symbologies.Codabar, "A40156B", "40156", "Gif" },
            new object[] { Symbologies.Interleaved25, "12345678901231", "12345678901231", "Png" },
            new object[] { Symbologies.MSI, "1234567", "1234567", "Bmp" },
            new object[] { Symbologies.UPCa, "01234567890", "012345678905", "Jpeg" },
            new object[] { Symbologies.UPCe, "0123456", "01234565", "Gif" },
            new object[] { Symbologies.Ean13, "590123412345", "5901234123457", "Png" },
            new object[] { Symbologies.Ean8, "9638507", "96385074", "Bmp" },
        };

        [Theory]
        [MemberData(nameof(Symbols))]
        public void SaveImageAsWritesEachSymbologyThatDecodesBack(Symbologies symbology, string data, string decoded, string format)
        {
            Barcode barcode = NewBarcode(symbology, data);
            // The format name is resolved to the static ImageFormat property of that name, hence
            // GetValue(null).
            ImageFormat imageFormat = (ImageFormat)typeof(ImageFormat).GetProperty(format).GetValue(null);
            Assert.Equal(decoded, SaveAndDecode(barcode, imageFormat, decoded));
        }

        /// <summary>
        /// The ten symbologies of LinearEncoder read back with ZXing, then the nine of
        /// LinearEncoderPart2 read as LinearBarcodePart2Tests reads them.
        /// </summary>
        [Fact]
        public void FormHostingBarcodeDrawsEachSymbologyAndRefreshImageRepaints()
        {
            using (var form = new Form { ClientSize = new Size(900, 300) })
            {
                Barcode barcode = NewBarcode(Symbologies.Code39, "X");
                form.Controls.Add(barcode);
                form.Show();
                foreach (object[] row in Symbols)
                {
                    // The same control is reused for every row, so each iteration must fully
                    // replace symbology and data before drawing.
                    barcode.SymbologyID = (Symbologies)row[0];
                    barcode.DataToEncode = (string)row[1];
                    // Pumping messages first lets the property changes be handled before
                    // RefreshImage rebuilds the image.
                    Application.DoEvents();
                    barcode.RefreshImage();
                    string text = DecodeWithRetry(barcode.SymbologyID, () =>
                    {
                        // Invalidating and pumping inside the lambda forces a new paint per
                        // attempt, so a retry captures a fresh DEMO mark instead of the same
                        // snapshot.
                        barcode.Invalidate();
                        Application.DoEvents();
                        return TestSupport.Snapshot(barcode);
                    }, (string)row[2]);
                    Assert.Equal((string)row[2], text);
                }

                // The second set is read with these settings for every row; text is hidden and bar
                // widths fixed before any of those symbols is drawn.
                barcode.ShowText = false;
                barcode.NarrowToWideRatio = 3f;
                barcode.XDimensionCM = 0.08f;
                foreach (object[] row in LinearBarcodePart2Tests.Symbols)
                {
                    barcode.SymbologyID = (Symbologies)row[0];
                    barcode.DataToEncode = (string)row[1];
                    string text = LinearBarcodePart2Tests.Read(() =>
                    {
                        barcode.Invalidate();
                        Application.DoEvents();
                        return TestSupport.Snapshot(barcode);
                    }, (string)row[1], row[2], (string)row[3]);
                    // When the expected-read column is null, the read must equal the data itself.
                    Assert.Equal((string)row[3] ?? (string)row[1], text);
                }
            }
        }

        [Fact]
        public void PaintOnGraphicsDrawsAtTheOffsetOnTheCallersSurface()
        {
            Barcode barcode = NewBarcode(Symbologies.Code128, "OFFSET 42");
            string text = DecodeWithRetry(Symbologies.Code128, () =>
            {
                var bitmap = new Bitmap(900, 200);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    // The offset is 40 px across and 30 px down on a white 900 by 200 surface.
                    barcode.PaintOnGraphics(g, 40, 30);
                }
                // Nothing left of the offset was painted.
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20, 60).ToArgb());
                return bitmap;
            }, "OFFSET 42");
            Assert.Equal("OFFSET 42", text);
        }

        [Fact]
        public void PropertiesDialogOpensAndAppliesAChangeToTheControl()
        {
            Barcode barcode = NewBarcode(Symbologies.Code39, "BEFORE");
            // 10 px is 7.5 pt, shown and read back without a loss: the control stays put.
            barcode.Left = 10;
            // The callback runs once the dialog opens, types the new data and clicks OK; seen is
            // false when the dialog never showed up.
            bool seen = TestSupport.UseDialogWhenItOpens<frmBarcodeProperties>(() => barcode.ShowPropertiesDialogBox(), page =>
            {
                TestSupport.Find<Control>(page, "txDataToEncode").Text = "AFTER";
                TestSupport.Find<Button>(page, "butOK").PerformClick();
            });
            Assert.True(seen);
            Assert.Equal("AFTER", barcode.DataToEncode);
            // Only the data was edited, so the symbology must survive the round trip through the
            // dialog unchanged.
            Assert.Equal(Symbologies.Code39, barcode.SymbologyID);
            Assert.Equal(10, barcode.Left);
        }

        [Theory]
        [InlineData(Symbologies.Code39, "ABC", "ABCX", false)]
        [InlineData(Symbologies.Interleaved25, "1234567890123", "12345678901231", false)]
        [InlineData(Symbologies.MSI, "1234", "12344", true)]
        public void CheckCharacterIsAddedWhenAsked(Symbologies symbology, string data, string decoded, bool msiCheck)
        {
            Barcode barcode = NewBarcode(symbology, data);
            // With CheckCharacter on, the decoded text is the data plus one computed character: X
            // for ABC, 1 making fourteen digits for the Interleaved 2 of 5 row, 4 for MSI 1234.
            barcode.CheckCharacter = true;
            // msiCheck is true only for the MSI row, telling the reader that the last digit is a
            // check digit.
            Assert.Equal(decoded, SaveAndDecode(barcode, ImageFormat.Png, decoded, msiCheck));
        }

        [Fact]
        public void Code128AutoSwitchesToSetCForDigitRunsAndAppliesTilde()
        {
            Barcode auto = NewBarcode(Symbologies.Code128, "AB12345678");
            Barcode setB = NewBarcode(Symbologies.Code128, "AB12345678");
            // Forcing set B keeps the digits one symbol each, giving a wider bitmap to compare
            // against the automatic choice.
            setB.Code128Set = Code128CharacterSets.B;
            Assert.Equal("AB12345678", SaveAndDecode(auto, ImageFormat.Png, "AB12345678"));
            Assert.Equal("AB12345678", SaveAndDecode(setB, ImageFormat.Png, "AB12345678"));
            // Eight digits in set C take four symbols (plus a code C switch) instead of eight.
            Assert.True(auto.GetBitmapWidth() < setB.GetBitmapWidth());

            Barcode setC = NewBarcode(Symbologies.Code128, "12345");
            setC.Code128Set = Code128CharacterSets.C;
            // Five digits cannot fill set C pairs, and the read shows a leading zero added, so
            // 12345 comes back as 012345.
            Assert.Equal("012345", SaveAndDecode(setC, ImageFormat.Png, "012345"));

            Barcode tilde = NewBarcode(Symbologies.Code128, "~065BC~m03");
            // With ApplyTilde on, the tilde sequences in the data are expected to encode so that
            // the symbol reads as ABC5.
            tilde.ApplyTilde = true;
            Assert.Equal("ABC5", SaveAndDecode(tilde, ImageFormat.Png, "ABC5"));
        }

        [Theory]
        [InlineData("123456", "0", "01234565")]
        [InlineData("123456", "1", "11234562")]
        [InlineData("01234578", "0", "01234572")]
        public void UpcEExpandsToUpcAForItsCheckDigit(string data, string system, string decoded)
        {
            Barcode barcode = NewBarcode(Symbologies.UPCe, data);
            // The system digit leads the read and the computed check digit ends it: 0 and 123456
            // give 01234565, 1 and 123456 give 11234562. Given eight digits, 01234578, the
            // supplied last digit is replaced, reading 01234572.
            barcode.UPCESystem = system;
            Assert.Equal(decoded, SaveAndDecode(barcode, ImageFormat.Png, decoded));
        }

        [Theory]
        [InlineData(Symbologies.Code39, "lower~", "Code 39")]
        [InlineData(Symbologies.Ean13, "12AB", "EAN-13")]
        [InlineData(Symbologies.Code128, "", "empty")]
        [InlineData(Symbologies.IntelligentMail, "123", "tracking code")]
        public void BadDataDrawsTheMessageInsteadOfBars(Symbologies symbology, string data, string message)
        {
            Barcode barcode = NewBarcode(symbology, data);
            // Set A is applied to every row but only matters for the Code128 row, whose data is
            // empty.
            barcode.Code128Set = Code128CharacterSets.A;
            string path = TestSupport.TempFile("linear-bad-", "png");
            try
            {
                using (Bitmap image = TestSupport.SaveAndLoad(barcode.SaveImageAs, path, ImageFormat.Png))
                {
                    // ErrorMessage is read after the save because the message is only set once the
                    // control has encoded the data.
                    Assert.Contains(message, ErrorMessage(barcode));
                    // The message is drawn: dark pixels, but nothing any reader takes for a symbol.
                    bool drawn = false;
                    // Scanning stops at the first pixel darker than half brightness, proving
                    // something was drawn.
                    for (int y = 0; y < image.Height && !drawn; y++)
                        for (int x = 0; x < image.Width && !drawn; x++)
                            drawn = image.GetPixel(x, y).GetBrightness() < 0.5f;
                    Assert.True(drawn);
                    // The reader has no format restriction and tries harder, so a null result
                    // means no symbology at all is found in the message image.
                    Assert.Null(new BarcodeReader { Options = new ZXing.Common.DecodingOptions { TryHarder = true } }.Decode(image));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Code39CheckValue38IsASpaceInTheText()
        {
            // 2 + G16 + Z35 + C12 + G16 + 0 = 81, 81 % 43 = 38, the space.
            Barcode barcode = NewBarcode(Symbologies.Code39, "2GZCG0");
            barcode.CheckCharacter = true;
            barcode.CheckCharacterInText = true;
            string bars, pattern, encoded, hr;
            Assert.Null(Encode(barcode, out bars, out pattern, out encoded, out hr));
            Assert.Equal("2GZCG0 ", encoded);
            Assert.Equal("2GZCG0 ", hr);
        }

        [Fact]
        public void ResolutionAndOneBitPerPixelImageReachTheSavedImage()
        {
            Barcode barcode = NewBarcode(Symbologies.Code39, "RES");
            // The first save uses the default resolution and must come out as 1 bit per pixel
            // indexed.
            barcode.OneBitPerPixelImage = true;
            string path = TestSupport.TempFile("linear-", "bmp");
            try
            {
                Assert.True(barcode.SaveImageAs(path, ImageFormat.Bmp));
                int printerWidth;
                using (Image printer = Image.FromFile(path))
                {
                    // The width is copied out before the image is disposed, because the same file
                    // is rewritten by the second save.
                    printerWidth = printer.Width;
                    Assert.Equal(PixelFormat.Format1bppIndexed, printer.PixelFormat);
                }
                // Switching to Custom changes only the resolution, so any change in width comes
                // from the dpi.
                barcode.Resolution = Resolutions.Custom;
                Assert.True(barcode.SaveImageAs(path, ImageFormat.Bmp));
                // 96 dpi against the printer's (600 dpi with no printer).
                using (Image custom = Image.FromFile(path))
                    Assert.True(custom.Width < printerWidth);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AutoSizeFalseKeepsTheControlsSize()
        {
            using (var form = new Form { ClientSize = new Size(900, 300) })
            {
                Barcode barcode = NewBarcode(Symbologies.Code128, "KEEP");
                // Size is set after AutoSize is turned off; in that order the control must not
                // resize itself on show.
                barcode.AutoSize = false;
                barcode.Size = new Size(60, 40);
                form.Controls.Add(barcode);
                form.Show();
                Application.DoEvents();
                Assert.Equal(new Size(60, 40), barcode.Size);
                // Turning AutoSize back on and pumping messages lets the control replace the 60 by
                // 40 size with its own.
                barcode.AutoSize = true;
                Application.DoEvents();
                Assert.NotEqual(new Size(60, 40), barcode.Size);
            }
        }
    }

    static class BarcodeTestExtensions
    {
        public static int GetBitmapWidth(this Barcode barcode)
        {
            // Each call overwrites the same file name in the temp folder, so widths must be read
            // before the next call.
            string path = Path.Combine(Path.GetTempPath(), "linear-width.png");
            barcode.SaveImageAs(path, ImageFormat.Png);
            // Loading inside using releases the file before a later call saves over it again.
            using (var bitmap = new Bitmap(path))
                return bitmap.Width;
        }
    }
}
