using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using MidaDex.Windows.Forms.LinearBarCode;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
    public class LinearBarcodePart2Tests
    {
        /// <summary>
        /// Width patterns in modules (NarrowToWideRatio 3), worked out by hand from the standards.
        /// </summary>
        static string Modules(string widths)
        {
            return widths.Replace('n', '1').Replace('w', '3');
        }

        /// <summary>
        /// The nine symbologies: data, then the format ZXing reads it in, or else the elements
        /// expected (module widths of bars and spaces, or the heights of postal bars).
        /// </summary>
        public static readonly object[][] Symbols =
        {
            new object[] { Symbologies.Code93, "CODE 93-X", BarcodeFormat.CODE_93, null },
            new object[] { Symbologies.Code93Ext, "Code 93 ext!", BarcodeFormat.CODE_93, null },
            new object[] { Symbologies.IntelligentMail, "0123456709498765432101234567891", BarcodeFormat.IMB, null },
            // Start, 1, 2, -, 3, stop; each character but the stop is followed by a narrow space.
            new object[] { Symbologies.Code11, "12-3", null, Modules("nnwwnn" + "wnnnwn" + "nwnnwn" + "nnwnnn" + "wwnnnn" + "nnwwn") },
            // Start, 1 (wnnnw in the bars), 2 (nwnnw), stop; the spaces are narrow.
            new object[] { Symbologies.Ind25, "12", null, Modules("wnwnnn" + "wnnnnnnnwn" + "nnwnnnnnwn" + "wnnnw") },
            // Start (a 4-module bar), 1 and 2 over bar, space, bar, space, bar plus a space, stop.
            new object[] { Symbologies.Mat25, "12", null, Modules("4nnnnn" + "wnnnwn" + "nwnnwn" + "4nnnn") },
            // Start "_", A (bits 1000001 + parity 0), b (0100011 + 1), check 127 - 163 % 127 = 91 "[",
            // stop "z" without its last space.
            new object[] { Symbologies.Telepen, "Ab", null, "111111111133" + "11313133" + "3331111111" + "111113131111" + "33111111111" },
            // Frame, 1 (00011), 2 (00101), 3 (00110), 4 (01001), 5 (01010), check 5, frame.
            new object[] { Symbologies.Postnet, "12345", null, "f" + "hhhff" + "hhfhf" + "hhffh" + "hfhhf" + "hfhfh" + "hfhfh" + "f" },
            // Planet inverts the digits: frame, 1, 2, 3, check 4 (10110), frame.
            new object[] { Symbologies.Planet, "123", null, "f" + "fffhh" + "ffhfh" + "ffhhf" + "fhffh" + "f" },
        };

        static Barcode NewBarcode(Symbologies symbology, string data)
        {
            return new Barcode { SymbologyID = symbology, DataToEncode = data, ShowText = false, NarrowToWideRatio = 3f, XDimensionCM = 0.08f, LeftMarginCM = 0.5f };
        }

        /// <summary>
        /// Reads a drawing: ZXing's text for the formats it knows, else the elements scanned on one
        /// row. A random DEMO mark may cover the bars, so a read other than the expected one is
        /// retried in the next second.
        /// </summary>
        internal static string Read(Func<Bitmap> draw, string data, object format, string elements)
        {
            BarcodeReader reader = format == null ? null : TestSupport.ReaderFor((BarcodeFormat)format);
            return TestSupport.ReadRetryingEachSecond(() =>
            {
                using (Bitmap bitmap = draw())
                {
                    if (reader != null)
                        return reader.Decode(bitmap)?.Text;
                    return Scan(bitmap, elements.IndexOf('f') >= 0);
                }
            }, text => text == (elements ?? data), 10);
        }

        /// <summary>
        /// The bars and spaces crossed by one row, as module counts, or for postal codes each
        /// bar's height ('f' reaches the top of the tallest bar, 'h' not). The row runs just under
        /// the top of the bars, or for postal codes along their bottom.
        /// </summary>
        static string Scan(Bitmap bitmap, bool postal)
        {
            Func<int, int, bool> dark = (x, y) => bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
            int top = -1, bottom = -1;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    if (dark(x, y))
                    {
                        if (top < 0)
                            top = y;
                        bottom = y;
                        break;
                    }
            int row = postal ? bottom - 1 : top + 2;
            var runs = new List<int[]>();
            for (int x = 0; x < bitmap.Width; x++)
            {
                bool d = dark(x, row);
                if (runs.Count == 0 && !d)
                    continue;
                if (runs.Count > 0 && runs[runs.Count - 1][0] == (d ? 1 : 0))
                    runs[runs.Count - 1][1]++;
                else
                    runs.Add(new[] { d ? 1 : 0, 1, x });
            }
            if (runs.Count > 0 && runs[runs.Count - 1][0] == 0)
                runs.RemoveAt(runs.Count - 1);
            var text = new StringBuilder();
            int narrow = int.MaxValue;
            foreach (int[] run in runs)
                narrow = Math.Min(narrow, run[1]);
            foreach (int[] run in runs)
            {
                if (!postal)
                    text.Append((int)Math.Round(run[1] / (double)narrow));
                else if (run[0] == 1)
                    text.Append(dark(run[2] + run[1] / 2, top + 1) ? 'f' : 'h');
            }
            return text.ToString();
        }

        [Theory]
        [MemberData(nameof(Symbols))]
        public void SaveImageAsWritesEachOfTheNine(Symbologies symbology, string data, object format, string elements)
        {
            Barcode barcode = NewBarcode(symbology, data);
            string path = Path.Combine(Path.GetTempPath(), "linear2-" + symbology + ".png");
            try
            {
                string text = Read(() => TestSupport.SaveAndLoad(barcode.SaveImageAs, path, ImageFormat.Png), data, format, elements);
                Assert.Equal(elements ?? data, text);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Encodes through the control's encoding step; returns the message for bad data, or null
        /// with the element strings and the encoded text.
        /// </summary>
        static string Encode(Symbologies symbology, string data, bool check, out string bars, out string pattern, out string encoded)
        {
            string hr;
            Barcode barcode = new Barcode { SymbologyID = symbology, DataToEncode = data, CheckCharacter = check };
            return LinearBarcodeTests.Encode(barcode, out bars, out pattern, out encoded, out hr);
        }

        /// <summary>
        /// Runs of 'b'/'w' must alternate, starting and ending with a bar.
        /// </summary>
        static string Pattern(Symbologies symbology, string data, bool check = false)
        {
            string bars, pattern, encoded;
            Assert.Null(Encode(symbology, data, check, out bars, out pattern, out encoded));
            for (int i = 0; i < bars.Length; i++)
            {
                Assert.Equal(i % 2 == 0 ? 'b' : 'w', bars[i]);
            }
            Assert.Equal('b', bars[bars.Length - 1]);
            return pattern;
        }

        [Fact]
        public void IntelligentMailBarsMatchAPublishedExample()
        {
            // Barcode ID 23, service 270, mailer 592831, serial 482031240, ZIP 96713-0248-17.
            string pattern = Pattern(Symbologies.IntelligentMail, "23270592831482031240" + "96713024817");
            Assert.Equal("DDADATADTAATDTTTDFDTTFTFFADTFTDFTATAAFTTFATDAATATDATATFADAADDTFDT", pattern.Replace("n", ""));
        }

        /// <summary>
        /// The optional checks of Code 11 and 2 of 5 go into the symbol with CheckCharacter and
        /// into the text with CheckCharacterInText too; Telepen always carries its check.
        /// </summary>
        [Theory]
        // Code 11: 2x1 + 1x2 = 4.
        [InlineData(Symbologies.Code11, "12", true, true, "124", "124")]
        // 2 of 5: MOD10 with weights 3,1 from the right, 3x3 + 2 + 1x3 = 14, so 6.
        [InlineData(Symbologies.Ind25, "123", true, true, "1236", "1236")]
        [InlineData(Symbologies.Mat25, "123", true, false, "1236", "123")]
        [InlineData(Symbologies.Mat25, "123", false, true, "123", "123")]
        // Telepen: 127 - (sum mod 127), and 0 when the sum is a multiple of 127.
        [InlineData(Symbologies.Telepen, "\u007f", false, false, "\u007f\0", "\u007f")]
        public void CheckCharacters(Symbologies symbology, string data, bool check, bool inText, string encoded, string hr)
        {
            Barcode barcode = new Barcode { SymbologyID = symbology, DataToEncode = data, CheckCharacter = check, CheckCharacterInText = inText };
            string bars, pattern, encodedText, hrText;
            Assert.Null(LinearBarcodeTests.Encode(barcode, out bars, out pattern, out encodedText, out hrText));
            Assert.Equal(encoded, encodedText);
            Assert.Equal(hr, hrText);
        }

        [Fact]
        public void IntelligentMailLengths()
        {
            string bars, pattern, encoded;
            string tracking = "01234567094987654321";
            foreach (string routing in new[] { "", "01234", "012345678", "01234567891" })
            {
                Assert.Null(Encode(Symbologies.IntelligentMail, tracking + routing, false, out bars, out pattern, out encoded));
                Assert.Equal(129, pattern.Length);
            }
            foreach (string data in new[] { tracking.Substring(1), tracking + "0123", tracking + "0123456789", tracking + "012345678901" })
            {
                Assert.NotNull(Encode(Symbologies.IntelligentMail, data, false, out bars, out pattern, out encoded));
                Assert.Equal("", encoded);
            }
            Assert.NotNull(Encode(Symbologies.IntelligentMail, "05234567094987654321", false, out bars, out pattern, out encoded));
        }

        [Theory]
        [InlineData(Symbologies.Code11, "12A")]
        [InlineData(Symbologies.Code93, "A!B")]
        [InlineData(Symbologies.Code93Ext, "é")]
        [InlineData(Symbologies.Ind25, "12-3")]
        [InlineData(Symbologies.Postnet, "1234 5")]
        [InlineData(Symbologies.Telepen, "\u0080")]
        [InlineData(Symbologies.IntelligentMail, "0123456709498765432X")]
        public void BadDataIsRefusedAndNothingIsWritten(Symbologies symbology, string data)
        {
            string bars, pattern, encoded;
            Assert.NotNull(Encode(symbology, data, true, out bars, out pattern, out encoded));
            Assert.Equal("", bars + pattern + encoded);
        }
    }
}
