/*
 * Checks the Aztec control end to end by drawing its symbols through a form, SaveImageAs,
 * PaintOnGraphics and FontEncoder, and reading them back with a ZXing reader. A randomly placed
 * box can hide part of a symbol, so every read that depends on drawing goes through
 * DecodeRetrying, which redraws until a read succeeds. FontEncoder output is turned into a bitmap
 * by FontTextToBitmap before decoding, and the properties dialog is driven through its named
 * controls. Further cases cover each image format, the largest symbol, high error correction,
 * tilde escapes and data that cannot be encoded.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MidaDex.Windows.Forms.AztecBarcode;
using MidaDex.Windows.Forms.AztecBarcode.PropertyPage;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
    public class AztecBarcodeTests
    {
        /// <summary>
        /// Returns null when the reader finds no symbol, so callers can treat null as a failed
        /// read.
        /// </summary>
        static string Decode(Bitmap bmp)
        {
            Result r = TestSupport.ReaderFor(BarcodeFormat.AZTEC).Decode(bmp);
            return r == null ? null : r.Text;
        }

        /// <summary>
        /// Draws and decodes until the text comes back. The random DEMO box can cover the
        /// bullseye; it is seeded by the clock second and never falls on two seconds in a row.
        /// </summary>
        static string DecodeRetrying(Func<Bitmap> draw)
        {
            return TestSupport.ReadRetryingEachSecond(() =>
            {
                // Each drawn bitmap is disposed after its read, whether or not the read succeeded.
                using (Bitmap bmp = draw())
                    return Decode(bmp);
            }, text => text != null, 3);
        }

        static Bitmap DrawControl(AztecBarcode bc)
        {
            // Lets the pending paint run, so the snapshot shows the current symbol.
            Application.DoEvents();
            return TestSupport.Snapshot(bc);
        }

        /// <summary>
        /// Turns font-encoder text back into modules (letter = 'A' + 15 - four stacked modules,
        /// top module = 8) and draws them 4 px each with a white border.
        /// </summary>
        static Bitmap FontTextToBitmap(string fontText)
        {
            // Lines end in CRLF; dropping empty entries removes the one left after the last line
            // break.
            string[] lines = fontText.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Each line has one space at each end, hence the -2 here and the col + 1 below.
            int cols = lines[0].Length - 2;
            // Each module is 4 px with 20 px of white on each side, and each text line covers four
            // module rows, which is 16 px.
            Bitmap bmp = new Bitmap(cols * 4 + 40, lines.Length * 16 + 40);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                for (int line = 0; line < lines.Length; line++)
                    for (int col = 0; col < cols; col++)
                    {
                        // Worked: 'A' gives 15, four black modules; 'P' gives 0, none; 'F' gives
                        // 10, binary 1010, with black in the first and third rows.
                        int nibble = 15 - (lines[line][col + 1] - 'A');
                        for (int bit = 0; bit < 4; bit++)
                            if ((nibble & (8 >> bit)) != 0)
                                g.FillRectangle(Brushes.Black, 20 + col * 4, 20 + (line * 4 + bit) * 4, 4, 4);
                    }
            }
            return bmp;
        }

        static string FontEncodedText(string data, bool applyTilde, EncodingModes mode)
        {
            // Only the mode is set here; the data goes straight to FontEncoder, and the control is
            // disposed afterwards.
            using (AztecBarcode bc = new AztecBarcode { EncodingMode = mode })
            {
                string fontText = bc.FontEncoder(data, applyTilde, 0, false);
                using (Bitmap bmp = FontTextToBitmap(fontText))
                {
                    string text = Decode(bmp);
                    // AppendDemo puts "DEMO\r\n" before the data about 40 % of the time.
                    return text != null && text.StartsWith("DEMO\r\n") ? text.Substring(6) : text;
                }
            }
        }

        [Theory]
        [InlineData("Aztec 123", EncodingModes.Auto, 0)]
        [InlineData("MidaDex Aztec symbols hold text, digits 0123456789 and punctuation: a full-range symbol of several layers; MidaDex Aztec symbols hold text, digits 0123456789 and punctuation.", EncodingModes.Auto, 0)]
        [InlineData("Grüße, café ¥100", EncodingModes.Byte, 0)]
        [InlineData("TEXT mode, 42!", EncodingModes.Text, 50)]
        [InlineData("0123456789012345678901234567890123456789", EncodingModes.Numeric, 90)]
        public void FormDrawsDataToEncodeAsAztecSymbol(string data, EncodingModes mode, int ecLevel)
        {
            // Disposing the form also disposes the control added to it.
            using (Form form = new Form { ClientSize = new Size(600, 600) })
            {
                AztecBarcode bc = new AztecBarcode { DataToEncode = data, EncodingMode = mode, ErrorCorrectionLevel = ecLevel };
                form.Controls.Add(bc);
                form.Show();
                // The whole decoded text must match, not just a prefix.
                Assert.Equal(data, DecodeRetrying(() => DrawControl(bc)));
            }
        }

        [Fact]
        public void FormDrawsStructuredAppendSymbolsSideBySide()
        {
            const string data = "Linked Aztec symbols carry one message";
            using (Form form = new Form { ClientSize = new Size(600, 600) })
            {
                AztecBarcode bc = new AztecBarcode { DataToEncode = data, NumberOfSymbols = 3, MessageAppend = "ID7" };
                form.Controls.Add(bc);
                form.Show();
                Application.DoEvents();
                // At 96 dpi a module is 2 px and the margins 8 px; the symbols stand one module apart.
                int size = ((bc.Width - 16) / 2 - 2) / 3;
                // Worked: a control 134 px wide gives ((134 - 16) / 2 - 2) / 3 = 19 modules per
                // symbol, once the two one-module gaps are taken out.
                string joined = "";
                for (int k = 0; k < 3; k++)
                {
                    // For a size of 19, the symbols start at 8, 48 and 88 px.
                    int left = 8 + k * (size + 1) * 2;
                    string text = DecodeRetrying(() =>
                    {
                        // Each symbol is copied alone into a bitmap with an 8 px white border, so
                        // the reader sees one symbol at a time.
                        Bitmap part = new Bitmap(size * 2 + 16, size * 2 + 16);
                        using (Bitmap whole = DrawControl(bc))
                        using (Graphics g = Graphics.FromImage(part))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(whole, new Rectangle(8, 8, size * 2, size * 2), new Rectangle(left, 8, size * 2, size * 2), GraphicsUnit.Pixel);
                        }
                        return part;
                    });
                    // For k = 1 the header is " ID7 BC", and what follows it is that symbol's part
                    // of the message.
                    string header = " ID7 " + (char)('A' + k) + "C";
                    Assert.StartsWith(header, text);
                    joined += text.Substring(header.Length);
                }
                // The parts, joined in symbol order, must give back the whole data.
                Assert.Equal(data, joined);
            }
        }

        [Theory]
        [InlineData("png")]
        [InlineData("bmp")]
        [InlineData("jpeg")]
        [InlineData("gif")]
        public void SaveImageAsWritesEachFormat(string ext)
        {
            // Any extension other than png, bmp or jpeg maps to GIF.
            ImageFormat format = ext == "png" ? ImageFormat.Png : ext == "bmp" ? ImageFormat.Bmp : ext == "jpeg" ? ImageFormat.Jpeg : ImageFormat.Gif;
            using (AztecBarcode bc = new AztecBarcode { DataToEncode = "Saved as " + ext, OneBitPerPixelImage = true })
            {
                string file = TestSupport.TempFile("aztec-", ext);
                // Each retry calls SaveAndLoad again with SaveImageAs handed over as a method
                // group.
                string text = DecodeRetrying(() => TestSupport.SaveAndLoad(bc.SaveImageAs, file, format));
                Assert.Equal("Saved as " + ext, text);
                using (Image saved = Image.FromFile(file))
                {
                    // The GUID checks the file's real encoding, not just its extension.
                    Assert.Equal(format.Guid, saved.RawFormat.Guid);
                    // One bit per pixel applies to BMP only.
                    Assert.Equal(ext == "bmp", saved.PixelFormat == PixelFormat.Format1bppIndexed);
                }
                // The file is deleted after the using block, since Image.FromFile keeps it locked
                // until the image is disposed.
                File.Delete(file);
            }
        }

        [Fact]
        public void PaintOnGraphicsDrawsAtTheOffsetOnTheCallersGraphics()
        {
            using (AztecBarcode bc = new AztecBarcode { DataToEncode = "On your Graphics", RotationAngle = RotationAngles.Ninety_Degrees })
            {
                string text = DecodeRetrying(() =>
                {
                    // The 54 px symbol stands in the middle: ZXing looks for the bullseye there.
                    Bitmap bmp = new Bitmap(114, 134);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        // Yellow marks the pixels the control leaves untouched, as it paints only
                        // white and black.
                        g.Clear(Color.Yellow);
                        bc.PaintOnGraphics(g, 30, 40);
                    }
                    // Only the area from the offset on is painted, in the barcode's colours.
                    Assert.Equal(Color.Yellow.ToArgb(), bmp.GetPixel(29, 60).ToArgb());
                    Assert.Equal(Color.Yellow.ToArgb(), bmp.GetPixel(60, 39).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(30, 40).ToArgb());
                    Assert.Equal(Color.Yellow.ToArgb(), bmp.GetPixel(84, 94).ToArgb());
                    return bmp;
                });
                Assert.Equal("On your Graphics", text);
            }
        }

        [Fact]
        public void FontEncoderReturnsTextLinesAndLeavesTheControlsData()
        {
            using (AztecBarcode bc = new AztecBarcode { DataToEncode = "Control data" })
            {
                // The data differs from the control's own, to show that the argument is what gets
                // encoded.
                string fontText = bc.FontEncoder("Font data", true, 0, false);
                string[] lines = fontText.Split(new[] { "\r\n" }, StringSplitOptions.None);
                // The text ends in CRLF, so the last split entry is empty.
                Assert.Equal("", lines.Last());
                // Each line is letters A to P between single spaces.
                Assert.All(lines.Take(lines.Length - 1), l => Assert.Matches("^ [A-P]+ $", l));
                string text = Decode(FontTextToBitmap(fontText));
                Assert.True(text == "Font data" || text == "DEMO\r\nFont data", text);
                // FontEncoder leaves the control's own data untouched.
                Assert.Equal("Control data", bc.DataToEncode);
            }
        }

        [Fact]
        public void PropertiesDialogBoxAppliesChangesToTheControl()
        {
            using (Form form = new Form())
            {
                AztecBarcode bc = new AztecBarcode { DataToEncode = "Before", ErrorCorrectionLevel = 50, Left = 10 };
                form.Controls.Add(bc);
                form.Show();
                string shownLevel = null;
                // The handler works on the dialog once it opens, and the OK click closes it and
                // applies the changes.
                TestSupport.UseDialogWhenItOpens<frmBarcodeProperties>(() => bc.ShowPropertiesDialogBox(), page =>
                {
                    ComboBox level = TestSupport.Find<ComboBox>(page, "cmboAztecErrorCorrectionLevel");
                    shownLevel = level.Text;
                    level.SelectedItem = "75";
                    TestSupport.Find<Control>(page, "txDataToEncode").Text = "After";
                    TestSupport.Find<Button>(page, "butOK").PerformClick();
                });
                // The list's text is the level (its index is the level less 5).
                Assert.Equal("50", shownLevel);
                Assert.Equal("After", bc.DataToEncode);
                Assert.Equal(75, bc.ErrorCorrectionLevel);
                Assert.Equal(10, bc.Left); // 7.5 pt, shown and read back without a loss
            }
        }

        [Theory]
        [InlineData(1890, 0, '!', 94)]
        [InlineData(31, 99, 'A', 26)]
        public void LargestSymbolAndHighErrorCorrectionEncode(int length, int ecLevel, char first, int range)
        {
            // 1890 bytes take all 32 layers; 31 letters at 99 % need more check words than 500.
            string data = string.Concat(Enumerable.Range(0, length).Select(i => (char)(first + (i * 7919) % range)));
            // Worked on the data above: for i = 1 with '!' and 94, (1 × 7919) % 94 = 23 gives '8',
            // while the second case gives letters from 'A' to 'Z'.
            using (AztecBarcode bc = new AztecBarcode { DataToEncode = data, ErrorCorrectionLevel = ecLevel })
            {
                string file = TestSupport.TempFile("aztec-", "png");
                string text = DecodeRetrying(() => TestSupport.SaveAndLoad(bc.SaveImageAs, file, ImageFormat.Png));
                Assert.Equal(data, text);
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData("~d065~d066C", "ABC")]
        [InlineData("cap ~d300", "cap \u00ff")]
        [InlineData("no code ~dx1y", "no code ~dx1y")]
        [InlineData("short ~d1", "short ~d1")]
        [InlineData("end ~", "end ~")]
        public void TildeEscapesBecomeCharacters(string data, string expected)
        {
            Assert.Equal(expected, FontEncodedText(data, true, EncodingModes.Auto));
            // With escapes off, the text comes back exactly as given.
            Assert.Equal(data, FontEncodedText(data, false, EncodingModes.Auto));
        }

        /// <summary>
        /// The control shows the error text in its top left corner and no symbol.
        /// </summary>
        static void ShowsErrorTextOnly(AztecBarcode bc)
        {
            using (Bitmap shot = DrawControl(bc))
            {
                // No symbol may be found in the snapshot.
                Assert.Null(Decode(shot));
                // At least one pixel in the top ten rows must be dark, with red below 128, since
                // the error text is drawn there.
                Assert.Contains(Enumerable.Range(0, shot.Width * 10).Select(i => shot.GetPixel(i % shot.Width, i / shot.Width)), p => p.R < 128);
            }
        }

        [Fact]
        public void BadDataGivesNoSymbol()
        {
            using (Form form = new Form())
            {
                AztecBarcode bc = new AztecBarcode { DataToEncode = "letters only", EncodingMode = EncodingModes.Numeric };
                form.Controls.Add(bc);
                form.Show();
                Application.DoEvents();
                // Numeric mode keeps only digits, so nothing is left to encode.
                Assert.Equal("", bc.FontEncoder("letters only", true, 0, false));
                // SaveImageAs reports the failure by returning false.
                Assert.False(bc.SaveImageAs(TestSupport.TempFile("aztec-", "png"), ImageFormat.Png));
                ShowsErrorTextOnly(bc);

                // Too long for the largest symbol, after a symbol has been drawn.
                bc.EncodingMode = EncodingModes.Auto;
                bc.DataToEncode = "12345";
                // A symbol is drawn first, so the checks below show that the old symbol is not
                // kept once the data becomes too long.
                Assert.Equal("12345", DecodeRetrying(() => DrawControl(bc)));
                // 5000 characters exceed the largest symbol, while the 1890 bytes in the test
                // above still fit.
                bc.DataToEncode = new string('X', 5000);
                Assert.False(bc.SaveImageAs(TestSupport.TempFile("aztec-", "png"), ImageFormat.Png));
                Assert.Equal("", bc.FontEncoder(bc.DataToEncode, true, 0, false));
                ShowsErrorTextOnly(bc);
            }
        }
    }
}
