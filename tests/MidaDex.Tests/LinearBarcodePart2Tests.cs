using System;
using System.Reflection;
using System.Text;
using MidaDex.Windows.Forms.LinearBarCode;
using Xunit;

namespace MidaDex.Tests
{
    public class LinearBarcodePart2Tests
    {
        /// <summary>
        /// Calls the internal LinearEncoderPart2.Encode; returns its error, or null with the
        /// element strings and the encoded text.
        /// </summary>
        static string Encode(Symbologies symbology, string data, bool check, out string bars, out string pattern, out string encoded)
        {
            MethodInfo encode = typeof(Symbologies).Assembly.GetType("MidaDex.Windows.Forms.LinearBarCode.LinearEncoderPart2")
                .GetMethod("Encode", BindingFlags.Static | BindingFlags.NonPublic);
            StringBuilder b = new StringBuilder(), p = new StringBuilder(), e = new StringBuilder(), h = new StringBuilder();
            string error = (string)encode.Invoke(null, new object[] { symbology, data, check, b, p, e, h });
            bars = b.ToString();
            pattern = p.ToString();
            encoded = e.ToString();
            return error;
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
        public void SequencesMatchOnesWorkedOutByHand()
        {
            // Code 11 "12": start, 1, 2, [check 1x2 + 2x1 = 4], stop, a narrow space after each.
            Assert.Equal("nnwwnn" + "wnnnwn" + "nwnnwn" + "nnwwn", Pattern(Symbologies.Code11, "12"));
            Assert.Equal("nnwwnn" + "wnnnwn" + "nwnnwn" + "nnwnwn" + "nnwwn", Pattern(Symbologies.Code11, "12", true));
            // Industrial 2 of 5 "1": widths in the bars only; Matrix 2 of 5 over bars and spaces.
            Assert.Equal("wnwnnn" + "wnnnnnnnwn" + "wnnnw", Pattern(Symbologies.Ind25, "1"));
            Assert.Equal("4nnnnn" + "wnnnwn" + "4nnnn", Pattern(Symbologies.Mat25, "1"));
            // Postnet "1": frame, 1 = 00011, check 9 = 10100, frame; Planet inverts the digits.
            Assert.Equal("fhhhfffhfhhf", Pattern(Symbologies.Postnet, "1").Replace("n", ""));
            Assert.Equal("ffffhhhfhfff", Pattern(Symbologies.Planet, "1").Replace("n", ""));
            // Telepen "A": start "_", A (bits 1000001, parity 0), check 127 - 65 = 62 ">", stop "z"
            // less its last space.
            Assert.Equal("111111111133" + "11313133" + "131111111311" + "33111111111", Pattern(Symbologies.Telepen, "A"));
            // Code 93 "A": start, A, C = "A", K = 10x2 + 10 = 30 "U", stop and termination bar.
            Assert.Equal("111141" + "211113" + "211113" + "221121" + "1111411", Pattern(Symbologies.Code93, "A"));
        }

        [Fact]
        public void IntelligentMailBarsMatchAPublishedExample()
        {
            // Barcode ID 23, service 270, mailer 592831, serial 482031240, ZIP 96713-0248-17.
            string pattern = Pattern(Symbologies.IntelligentMail, "23270592831482031240" + "96713024817");
            Assert.Equal("DDADATADTAATDTTTDFDTTFTFFADTFTDFTATAAFTTFATDAATATDATATFADAADDTFDT", pattern.Replace("n", ""));
        }

        [Fact]
        public void CheckCharacters()
        {
            string bars, pattern, encoded;
            // Code 11 weights wrap after 10: twelve 1s weigh 1..10,1,2 = 58, mod 11 = 3.
            Encode(Symbologies.Code11, "111111111111", true, out bars, out pattern, out encoded);
            Assert.Equal("1111111111113", encoded);
            // A check value of 10 is "-": "18" gives 8 + 1x2 = 10.
            Encode(Symbologies.Code11, "18", true, out bars, out pattern, out encoded);
            Assert.Equal("18-", encoded);
            // Code 93: C weights 1..20, K weights 1..15 with C included.
            Encode(Symbologies.Code93, "TEST93", false, out bars, out pattern, out encoded);
            Assert.Equal("TEST93+6", encoded);
            // 2 of 5: MOD10 with weights 3,1 from the right only when asked.
            Encode(Symbologies.Mat25, "123", true, out bars, out pattern, out encoded);
            Assert.Equal("1236", encoded);
            Encode(Symbologies.Ind25, "123", false, out bars, out pattern, out encoded);
            Assert.Equal("123", encoded);
            // Postnet always adds its check: 1+2+3+4+5 = 15, so 5.
            Encode(Symbologies.Postnet, "12345", false, out bars, out pattern, out encoded);
            Assert.Equal("123455", encoded);
            // Telepen: 127 - (sum mod 127), and 0 when the sum is a multiple of 127.
            Encode(Symbologies.Telepen, "\u007f", false, out bars, out pattern, out encoded);
            Assert.Equal("\u007f\0", encoded);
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

        [Fact]
        public void BadDataIsRefused()
        {
            string bars, pattern, encoded;
            Assert.NotNull(Encode(Symbologies.Code11, "12A", false, out bars, out pattern, out encoded));
            Assert.NotNull(Encode(Symbologies.Code93, "A!B", false, out bars, out pattern, out encoded));
            Assert.NotNull(Encode(Symbologies.Code93Ext, "é", false, out bars, out pattern, out encoded));
            Assert.NotNull(Encode(Symbologies.Ind25, "12-3", false, out bars, out pattern, out encoded));
            Assert.NotNull(Encode(Symbologies.Mat25, "", false, out bars, out pattern, out encoded));
            Assert.NotNull(Encode(Symbologies.Postnet, "1234 5", false, out bars, out pattern, out encoded));
            Assert.NotNull(Encode(Symbologies.Telepen, "\u0080", false, out bars, out pattern, out encoded));
            Assert.NotNull(Encode(Symbologies.IntelligentMail, "0123456709498765432X", false, out bars, out pattern, out encoded));
            Assert.Equal("", bars + pattern + encoded);
        }
    }
}
