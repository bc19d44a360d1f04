/*
 * Tests a MaxiCode Windows Forms control and its encoder by drawing symbols through the control's
 * paint handler, its save-to-file method and its painting onto any Graphics, then reading them
 * back with ZXing.Net. Decoding works at two depths: the public reader handles modes 2 to 5, while
 * reflection into ZXing's internal grid sampler, Reed-Solomon decoder and bit-stream parser yields
 * raw codewords and reads mode 6. Host, Painted and Save turn a configured control into a bitmap,
 * and Message and ReadCodewords expose codewords so the encoder's shifts, latches and numeric runs
 * can be checked value by value. Further tests cover the property dialog, a number box's decimal
 * limit, primary-field checks, bullseye geometry, error correction and refusal of bad data.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MidaDex.NetStandard.MaxiCode.FontEncoder;
using MidaDex.Windows.Forms.Maxicode;
using MidaDex.Windows.Forms.Maxicode.PropertyPage;
using Xunit;
using ZXing;
using ZXing.Common;

namespace MidaDex.Tests
{
    public class MaxicodeTests
    {
        /// <summary>
        /// Group separator, which the reader puts between the postal code, country, class and
        /// message of modes 2 and 3.
        /// </summary>
        const string GS = "\u001D";

        /// <summary>
        /// Reads a MaxiCode image with ZXing's pure-barcode MaxiCode reader.
        /// </summary>
        static Result Decode(Bitmap image)
        {
            BarcodeReader reader = TestSupport.ReaderFor(BarcodeFormat.MAXICODE);
            // With rotation off and PureBarcode on, the image must hold the symbol upright;
            // callers that draw it rotated turn it back before calling this.
            reader.AutoRotate = false;
            reader.Options.PureBarcode = true;
            return reader.Decode(image);
        }

        /// <summary>
        /// The 144 codewords of a MaxiCode image, read with ZXing's own grid sampler and module map.
        /// </summary>
        static byte[] ReadCodewords(Bitmap image)
        {
            Assembly zx = typeof(BarcodeReader).Assembly;
            BitMatrix black = new HybridBinarizer(new BitmapLuminanceSource(image)).BlackMatrix;
            // extractPureBits is the internal step that samples the hexagon grid into a bit
            // matrix; it is reached by reflection because ZXing does not expose it.
            BitMatrix bits = (BitMatrix)zx.GetType("ZXing.Maxicode.MaxiCodeReader")
                .GetMethod("extractPureBits", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { black });
            Type parserType = zx.GetType("ZXing.Maxicode.Internal.BitMatrixParser");
            // The parser maps the sampled modules to the 144 codewords in the symbol's fixed
            // order.
            object parser = Activator.CreateInstance(parserType, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { bits }, null);
            return (byte[])parserType.GetMethod("readCodewords", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(parser, null);
        }

        /// <summary>
        /// ZXing.Net's decoder accepts modes 2 to 5 only. For a mode 6 symbol this reads the
        /// codewords, checks every Reed-Solomon block with ZXing's decoder and reads the message as
        /// ZXing reads mode 4 (same layout). Returns the mode and the message.
        /// </summary>
        static Tuple<int, string> DecodeMode6(Bitmap image)
        {
            Assembly zx = typeof(BarcodeReader).Assembly;
            byte[] cw = ReadCodewords(image);

            // MaxiCode codewords are 6-bit, so correction runs over the 64-element field; decode
            // returns false when a block cannot be corrected.
            var rs = new ZXing.Common.ReedSolomon.ReedSolomonDecoder(ZXing.Common.ReedSolomon.GenericGF.MAXICODE_FIELD_64);
            // Primary block: codewords 0 to 19, of which the last 10 are error correction.
            Assert.True(rs.decode(cw.Take(20).Select(b => (int)b).ToArray(), 10));
            // The secondary message is interleaved in two blocks of 62, even and odd positions
            // from codeword 20 (20 + 2 x 62 = 144), each with 20 error-correction codewords.
            for (int parity = 0; parity < 2; parity++)
                Assert.True(rs.decode(Enumerable.Range(0, 62).Select(i => (int)cw[20 + parity + 2 * i]).ToArray(), 20));

            // Ten primary data codewords and the 84 secondary data codewords, given to the parser
            // as read from the image, since the corrected copies above are not written back.
            byte[] datawords = cw.Take(10).Concat(cw.Skip(20).Take(84)).ToArray();
            var result = (DecoderResult)zx.GetType("ZXing.Maxicode.Internal.DecodedBitStreamParser")
                .GetMethod("decode", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { datawords, 4 });
            // The low four bits of the first codeword hold the mode, so a mode 6 symbol yields 6
            // here.
            return Tuple.Create(cw[0] & 15, result.Text);
        }

        static Maxicode Host(Form form, string data, EncodingModes mode)
        {
            // The postal code, country and class matter only in modes 2 and 3; the control is
            // added to a form so it can be shown and painted.
            var code = new Maxicode { DataToEncode = data, EncodingMode = mode, ZipCode = "152382802", CountryCode = "840", ServiceClass = "1" };
            form.Controls.Add(code);
            return code;
        }

        /// <summary>
        /// What the control's OnPaint draws on a 300 dpi surface.
        /// </summary>
        static Bitmap Painted(Maxicode code)
        {
            // A fixed 400 x 400 surface at 300 dpi, large enough for the symbol the control draws.
            var surface = new Bitmap(400, 400);
            surface.SetResolution(300, 300);
            using (Graphics g = Graphics.FromImage(surface))
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(code, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 400, 400)) });
            return surface;
        }

        static Bitmap Save(Maxicode code)
        {
            // Writes a PNG to the temporary folder and loads it back, so the test reads what was
            // saved to disk.
            return TestSupport.SaveAndLoad(code.SaveImageAs, Path.Combine(Path.GetTempPath(), "maxicode-test.png"), ImageFormat.Png);
        }

        [Fact]
        public void FormDrawsEveryModeAndZXingReadsTheSavedImage()
        {
            using (var form = new Form())
            {
                Maxicode code = Host(form, "MidaDex MaxiCode 123", EncodingModes.Mode4);
                form.Show();
                Application.DoEvents();
                // The control starts at 120 x 120; a different size shows that showing the form
                // ran OnPaint, which fitted it to the symbol.
                Assert.NotEqual(new Size(120, 120), code.Size); // OnPaint fitted the control to the symbol
                Assert.Equal("MidaDex MaxiCode 123", Decode(Painted(code)).Text);

                code.EncodingMode = EncodingModes.Mode2;
                Application.DoEvents();
                Result r = Decode(Save(code));
                // Service class "1" comes back as "001", the reader's three-digit form.
                Assert.Equal("152382802" + GS + "840" + GS + "001" + GS + "MidaDex MaxiCode 123", r.Text);

                code.EncodingMode = EncodingModes.Mode3;
                code.ZipCode = "b1050";
                r = Decode(Save(code));
                // The postal code is read back upper-case; the Replace drops a space the reader
                // may leave before a separator when the mode 3 code is shorter than its
                // six-character field.
                Assert.Equal("B1050" + GS + "840" + GS + "001" + GS + "MidaDex MaxiCode 123", r.Text.Replace(" " + GS, GS));

                foreach (EncodingModes mode in new[] { EncodingModes.Mode4, EncodingModes.Mode5 })
                {
                    code.EncodingMode = mode;
                    r = Decode(Save(code));
                    Assert.Equal("MidaDex MaxiCode 123", r.Text);
                    // The reader reports the mode as its error-correction level, and (int)mode + 2
                    // gives it: Mode4, whose enum value is 2, yields "4".
                    Assert.Equal(((int)mode + 2).ToString(), r.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL]);
                }

                code.EncodingMode = EncodingModes.Mode6;
                // The public reader refuses mode 6, so this path checks the codewords and the
                // message itself.
                Tuple<int, string> six = DecodeMode6(Save(code));
                Assert.Equal(6, six.Item1);
                Assert.Equal("MidaDex MaxiCode 123", six.Item2);
            }
        }

        [Fact]
        public void PaintOnGraphicsDrawsAtTheOffsetAndRotationOnAnyGraphics()
        {
            var code = new Maxicode { DataToEncode = "Printed page", RotationAngle = RotationAngles.Ninety_Degrees };
            using (var page = new Bitmap(500, 500))
            {
                page.SetResolution(300, 300);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // The symbol is drawn with its origin at (120, 80), turned 90 degrees.
                    code.PaintOnGraphics(g, 120, 80);
                }
                // A pixel just left of the offset stays white, so nothing is drawn before the
                // given x.
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(119, 200).ToArgb());
                // Turning 270 degrees undoes the 90-degree drawing, giving the upright image the
                // pure reader needs.
                page.RotateFlip(RotateFlipType.Rotate270FlipNone);
                Assert.Equal("Printed page", Decode(page).Text);
            }
        }

        [Fact]
        public void PropertyPageOpensAndAppliedChangesReachTheControl()
        {
            using (var form = new Form())
            {
                Maxicode code = Host(form, "Before", EncodingModes.Mode4);
                form.Show();
                Application.DoEvents();
                code.Top = 10;
                // The helper runs the callback on the dialog once it opens and returns whether it
                // opened at all.
                bool seen = TestSupport.UseDialogWhenItOpens<frmBarcodeProperties>(() => code.ShowPropertiesDialogBox(), page =>
                {
                    TestSupport.Find<TextBox>(page, "txDataToEncode").Text = "Set on the page";
                    TestSupport.Find<ComboBox>(page, "cboMXEncodingMode").SelectedItem = "Mode5";
                    TestSupport.Find<TextBox>(page, "nbLeft").Text = "1";
                    TestSupport.Find<TextBox>(page, "txtUpperCaption").Text = "Top";
                    TestSupport.Find<Button>(page, "butOK").PerformClick();
                });

                Assert.True(seen);
                Assert.Equal("Set on the page", code.DataToEncode);
                Assert.Equal(EncodingModes.Mode5, code.EncodingMode);
                Assert.Equal("Top", code.CaptionAbove);
                // 1 cm at 96 dpi is 96 / 2.54 = 37.8 pixels, rounded to 38.
                Assert.Equal(38, code.Left); // 1 cm at 96 dpi
                // 10 pixels at 96 dpi is 10 x 72 / 96 = 7.5 points, which must round-trip
                // unchanged.
                Assert.Equal(10, code.Top); // 7.5 pt, shown and read back without a loss
            }
        }

        /// <summary>
        /// Types key at caret into a page's number box as the keyboard does; true when the box keeps it.
        /// </summary>
        static bool Typed(NumberBox box, char key, int caret)
        {
            // The caret decides whether the key would land in the integer or the decimal part.
            box.SelectionStart = caret;
            var press = new KeyPressEventArgs(key);
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { press });
            // OnKeyPress marks Handled to swallow a key, so a key left unhandled is one the box
            // keeps.
            return !press.Handled;
        }

        [Fact]
        public void NumberBoxStopsDigitsPastItsDecimalPlacesOnly()
        {
            var box = new NumberBox { numberOfDecimalPlaces = 3, Text = "1.234" };
            // "1.234" already has three decimals: a digit at the end would be a fourth and is
            // refused, while one at the start joins the integer part and is kept.
            Assert.False(Typed(box, '5', 5));
            Assert.True(Typed(box, '5', 0));
            box.Text = "1234";
            // Without a decimal point, no digit counts as a decimal place, so the limit does not
            // apply.
            Assert.True(Typed(box, '5', 4));
        }

        /// <summary>
        /// The message codewords of the mode 4 symbol the control saves: primary codewords 1-9,
        /// then the secondary message from codeword 20.
        /// </summary>
        static int[] Message(string data, bool tilde = false)
        {
            var code = new Maxicode { DataToEncode = data, ApplyTilde = tilde };
            byte[] cw = ReadCodewords(Save(code));
            // Codeword 0 is skipped; everything from 20 on is kept, error correction included, so
            // callers take only the prefix they check.
            return cw.Skip(1).Take(9).Concat(cw.Skip(20)).Select(b => (int)b).ToArray();
        }

        static void Rejected(string data, EncodingModes mode)
        {
            // The postal fields given are valid, so the exception can come only from the data and
            // the mode.
            Assert.Throws<ArgumentException>(() => new MaxiCodeEncoder().Encode(data, mode, false, "12345", "840", "001"));
        }

        [Fact]
        public void PrimaryMessageCarriesPostalCodeCountryAndClassAndRejectsBadFields()
        {
            // Country "56" and postal code "01234" test that short numbers are padded and leading
            // zeros kept through the encoding.
            var code = new Maxicode { DataToEncode = "[)>\u001E01\u001D96TRACK", EncodingMode = EncodingModes.Mode2, ZipCode = "01234", CountryCode = "56", ServiceClass = "999" };
            // Leading zeros survive through the length field; the reader puts the primary
            // fields after the "[)>RS01GSyy" header.
            Assert.Equal("[)>\u001E01\u001D96" + "01234" + GS + "056" + GS + "999" + GS + "TRACK", Decode(Save(code)).Text);

            var encoder = new MaxiCodeEncoder();
            // Each case breaks one field: a letter in a mode 2 code, ten digits, an empty code, a
            // character outside mode 3's set, seven characters, a country above 999, and a class
            // that is not a number.
            foreach (var bad in new[]
            {
                Tuple.Create(EncodingModes.Mode2, "1234A", "840", "001"),
                Tuple.Create(EncodingModes.Mode2, "1234567890", "840", "001"),
                Tuple.Create(EncodingModes.Mode2, "", "840", "001"),
                Tuple.Create(EncodingModes.Mode3, "AB_12", "840", "001"),
                Tuple.Create(EncodingModes.Mode3, "TOOLONG", "840", "001"),
                Tuple.Create(EncodingModes.Mode3, "B1050", "1000", "001"),
                Tuple.Create(EncodingModes.Mode3, "B1050", "840", "x1"),
            })
                Assert.Throws<ArgumentException>(() => encoder.Encode("data", bad.Item1, false, bad.Item2, bad.Item3, bad.Item4));
            // Modes 4 to 6 ignore the primary fields.
            code = new Maxicode { DataToEncode = "data", EncodingMode = EncodingModes.Mode4, ZipCode = "bad", CountryCode = "bad", ServiceClass = "bad" };
            Assert.Equal("data", Decode(Save(code)).Text);
        }

        [Fact]
        public void CodeSetsShiftLatchAndLockAsTheRunsRequire()
        {
            Assert.Equal(new[] { 63, 1, 2, 3 }, Message("abc").Take(4));          // latch B
            Assert.Equal(new[] { 1, 59, 2, 33 }, Message("Ab").Take(4));          // shift B, then pad
            Assert.Equal(new[] { 63, 1, 2, 56, 3, 4, 5, 59, 6, 7 }, Message("abCDeFg").Take(10)); // two-shift A, shift A
            Assert.Equal(new[] { 60, 60, 0, 1, 58, 33 }, Message("\u00C0\u00C1").Take(6)); // lock C, latch A before pad
            int n = 123456789;
            // A run of nine digits becomes codeword 31, then the number's 30 bits in five 6-bit
            // codewords, most significant first.
            Assert.Equal(new[] { 31, (n >> 24) & 63, (n >> 18) & 63, (n >> 12) & 63, (n >> 6) & 63, n & 63 }, Message("123456789").Take(6));
            Assert.Equal(new[] { 62, 9, 1 }, Message("~d009A", tilde: true).Take(3)); // tilde code, shift E

            // Mixes every code set, a long digit run, control characters and accented letters so
            // that the chosen shifts and latches must round-trip through a real reader.
            string mixed = "Mixed: abc ABCD xyz Q \u00E9t\u00E9 \u00C0\u00C1\u00C2 \u00A9\u0001 {tab\t} 1234567890123 End.";
            var code = new Maxicode { DataToEncode = mixed };
            Assert.Equal(mixed, Decode(Save(code)).Text);
        }

        [Fact]
        public void BullseyeRingsHaveTheStandardsDiameters()
        {
            // 300 dpi: a hexagon is w = 0.088 cm wide, and the quiet zone one w. The bullseye sits
            // 14.5 w from the grid's left edge, on the centre of row 16.
            Bitmap image = Save(new Maxicode { DataToEncode = "Bullseye" });
            // At 300 dpi, w = 300 x 0.088 / 2.54, about 10.4 pixels; cy adds the quiet zone, half
            // a hexagon's height, and 16 row steps of w x sqrt 3 / 2.
            double w = 300 * 0.088 / 2.54, cx = 15.5 * w, cy = w + w / Math.Sqrt(3) + 16 * w * Math.Sqrt(3) / 2;
            // Walks left from the centre for up to 5 w pixels, keeping each distance where the
            // pixel and its right neighbour differ in darkness.
            var edges = Enumerable.Range(1, (int)(5 * w))
                .Where(d => (image.GetPixel((int)cx - d, (int)cy).R < 128) != (image.GetPixel((int)cx - d + 1, (int)cy).R < 128))
                .ToArray();
            // ISO/IEC 16023: the outer dark ring is 9 w across, the light centre a hexagon's height
            // (2 w / sqrt 3), and the six edges equally spaced between.
            double centre = w / Math.Sqrt(3), step = (4.5 * w - centre) / 5;
            // Centre radius w / sqrt 3 is about 6.0 pixels and the outer radius 4.5 w about 46.8,
            // so the six edges lie about 8.2 pixels apart, each allowed 1.5 pixels either way.
            Assert.Equal(6, edges.Length);
            for (int k = 0; k < 6; k++)
                Assert.InRange(edges[k], centre + k * step - 1.5, centre + k * step + 1.5);
        }

        [Fact]
        public void DamagedSymbolsAreCorrectedInBothErrorCorrectionLevels()
        {
            foreach (EncodingModes mode in new[] { EncodingModes.Mode4, EncodingModes.Mode5 })
            {
                var code = new Maxicode { DataToEncode = "Error correction test " + mode, EncodingMode = mode };
                Bitmap image = Save(code);
                // Confirms the area about to be wiped holds dark modules, so the damage really
                // removes data.
                Assert.Contains(Enumerable.Range(60, 40).SelectMany(x => Enumerable.Range(12, 30).Select(y => image.GetPixel(x, y).R)), r => r < 128);
                using (Graphics g = Graphics.FromImage(image))
                {
                    // About a dozen hexagons in the top band and in the bottom band wiped out.
                    g.FillRectangle(Brushes.White, 60, 12, 40, 30);
                    g.FillRectangle(Brushes.White, 200, 260, 40, 30);
                    g.FillRectangle(Brushes.Black, 120, 270, 30, 20);
                }
                Assert.Equal("Error correction test " + mode, Decode(image).Text);
            }
        }

        [Fact]
        public void BadDataIsRejectedOnEveryPath()
        {
            // Latch B and 92 characters fill all 93 message codewords (set B's a is 1).
            Assert.Equal(new[] { 63 }.Concat(Enumerable.Repeat(1, 92)), Message(new string('a', 92)).Take(93));
            // Latch B plus 93 characters needs 94 message codewords, one more than the 93 that
            // exist.
            Rejected(new string('a', 93), EncodingModes.Mode4);
            Rejected(new string('A', 78), EncodingModes.Mode5);
            Rejected(new string('A', 85), EncodingModes.Mode2);
            // The euro sign is in none of the code sets, so the encoder refuses it.
            Rejected("price \u20AC", EncodingModes.Mode4);

            var code = new Maxicode { DataToEncode = "price \u20AC" };
            // Saving reports failure with false and writes no image, while reading IndependentEMF
            // throws.
            Assert.False(code.SaveImageAs(Path.Combine(Path.GetTempPath(), "maxicode-bad.png"), ImageFormat.Png));
            Assert.Throws<ArgumentException>(() => code.IndependentEMF);
            // OnPaint shows the reason as text instead of throwing, and no symbol.
            using (Bitmap shown = Painted(code))
            {
                Assert.Null(Decode(shown));
                // The top 20 rows must hold opaque dark pixels, the painted message, even though
                // no symbol can be decoded.
                Assert.Contains(Enumerable.Range(0, code.Width * 20).Select(i => shown.GetPixel(i % code.Width, i / code.Width)), p => p.A > 128 && p.R < 128);
            }
        }
    }
}
