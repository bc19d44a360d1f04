using System;
using System.Collections.Generic;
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
        const string GS = "\u001D";

        /// <summary>
        /// Reads a MaxiCode image with ZXing's pure-barcode MaxiCode reader.
        /// </summary>
        static Result Decode(Bitmap image)
        {
            var reader = new BarcodeReader { AutoRotate = false };
            reader.Options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.MAXICODE };
            reader.Options.PureBarcode = true;
            reader.Options.TryHarder = true;
            return reader.Decode(image);
        }

        /// <summary>
        /// ZXing.Net's decoder accepts modes 2 to 5 only. For a mode 6 symbol this reads the
        /// codewords with ZXing's own grid sampler and module map, checks every Reed-Solomon block
        /// with ZXing's decoder and reads the message as ZXing reads mode 4 (same layout).
        /// Returns the mode and the message.
        /// </summary>
        static Tuple<int, string> DecodeMode6(Bitmap image)
        {
            Assembly zx = typeof(BarcodeReader).Assembly;
            BitMatrix black = new HybridBinarizer(new BitmapLuminanceSource(image)).BlackMatrix;
            BitMatrix bits = (BitMatrix)zx.GetType("ZXing.Maxicode.MaxiCodeReader")
                .GetMethod("extractPureBits", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { black });
            Type parserType = zx.GetType("ZXing.Maxicode.Internal.BitMatrixParser");
            object parser = Activator.CreateInstance(parserType, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { bits }, null);
            byte[] cw = (byte[])parserType.GetMethod("readCodewords", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(parser, null);

            var rs = new ZXing.Common.ReedSolomon.ReedSolomonDecoder(ZXing.Common.ReedSolomon.GenericGF.MAXICODE_FIELD_64);
            Assert.True(rs.decode(cw.Take(20).Select(b => (int)b).ToArray(), 10));
            for (int parity = 0; parity < 2; parity++)
                Assert.True(rs.decode(Enumerable.Range(0, 62).Select(i => (int)cw[20 + parity + 2 * i]).ToArray(), 20));

            byte[] datawords = cw.Take(10).Concat(cw.Skip(20).Take(84)).ToArray();
            var result = (DecoderResult)zx.GetType("ZXing.Maxicode.Internal.DecodedBitStreamParser")
                .GetMethod("decode", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { datawords, 4 });
            return Tuple.Create(cw[0] & 15, result.Text);
        }

        static Maxicode Host(Form form, string data, EncodingModes mode)
        {
            var code = new Maxicode { DataToEncode = data, EncodingMode = mode, ZipCode = "152382802", CountryCode = "840", ServiceClass = "1" };
            form.Controls.Add(code);
            return code;
        }

        static Bitmap Save(Maxicode code)
        {
            string path = Path.Combine(Path.GetTempPath(), "maxicode-test.png");
            Assert.True(code.SaveImageAs(path, ImageFormat.Png));
            using (var file = new Bitmap(path))
                return new Bitmap(file);
        }

        [Fact]
        public void FormDrawsEveryModeAndZXingReadsTheSavedImage()
        {
            using (var form = new Form())
            {
                Maxicode code = Host(form, "MidaDex MaxiCode 123", EncodingModes.Mode4);
                form.Show();
                Application.DoEvents();
                Assert.True(code.Width > 100 && code.Height > 90);

                code.EncodingMode = EncodingModes.Mode2;
                Application.DoEvents();
                Result r = Decode(Save(code));
                Assert.Equal("152382802" + GS + "840" + GS + "001" + GS + "MidaDex MaxiCode 123", r.Text);

                code.EncodingMode = EncodingModes.Mode3;
                code.ZipCode = "b1050";
                r = Decode(Save(code));
                Assert.Equal("B1050" + GS + "840" + GS + "001" + GS + "MidaDex MaxiCode 123", r.Text.Replace(" " + GS, GS));

                foreach (EncodingModes mode in new[] { EncodingModes.Mode4, EncodingModes.Mode5 })
                {
                    code.EncodingMode = mode;
                    r = Decode(Save(code));
                    Assert.Equal("MidaDex MaxiCode 123", r.Text);
                    Assert.Equal(((int)mode + 2).ToString(), r.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL]);
                }

                code.EncodingMode = EncodingModes.Mode6;
                Tuple<int, string> six = DecodeMode6(Save(code));
                Assert.Equal(6, six.Item1);
                Assert.Equal("MidaDex MaxiCode 123", six.Item2);
            }
        }
    }
}
