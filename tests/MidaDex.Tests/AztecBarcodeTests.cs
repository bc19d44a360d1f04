using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MidaDex.Windows.Forms.AztecBarcode;
using Xunit;
using Xunit.Abstractions;
using ZXing;
using ZXing.Common;

namespace MidaDex.Tests
{
    public class AztecBarcodeTests
    {
        private readonly ITestOutputHelper output;
        public AztecBarcodeTests(ITestOutputHelper output) { this.output = output; }

        static string Decode(Bitmap bmp)
        {
            BarcodeReader reader = new BarcodeReader { Options = new DecodingOptions { TryHarder = true, PossibleFormats = new[] { BarcodeFormat.AZTEC } } };
            Result r = reader.Decode(bmp);
            return r == null ? null : r.Text;
        }

        [Fact]
        public void Probe()
        {
            using (Form form = new Form { ClientSize = new Size(800, 800) })
            {
                AztecBarcode bc = new AztecBarcode { DataToEncode = "Hello Aztec 123" };
                form.Controls.Add(bc);
                form.Show();
                Application.DoEvents();
                output.WriteLine("size " + bc.Size);
                Bitmap bmp = new Bitmap(bc.Width, bc.Height);
                bc.DrawToBitmap(bmp, new Rectangle(0, 0, bc.Width, bc.Height));
                bmp.Save("/tmp/aztec/drawn.png");
                output.WriteLine("decoded drawn: " + Decode(bmp));
                output.WriteLine("save png " + bc.SaveImageAs("/tmp/aztec/a.png", ImageFormat.Png));
                output.WriteLine("decoded png: " + Decode(new Bitmap("/tmp/aztec/a.png")));
                output.WriteLine("emf save " + bc.SaveIndependentEMF("/tmp/aztec/a.emf"));
                Metafile m = bc.IndependentEMF;
                output.WriteLine("emf " + m.Width + "x" + m.Height);
                foreach (int n in new[] { 2, 3 })
                {
                    bc.NumberOfSymbols = n; bc.MessageAppend = "ID7";
                    bc.SaveImageAs("/tmp/aztec/sa" + n + ".png", ImageFormat.Png);
                    output.WriteLine("SA " + n + ": [" + Decode(new Bitmap("/tmp/aztec/sa" + n + ".png")) + "]");
                }
                output.WriteLine(bc.FontEncoder("abc", true, 0, false));
            }
        }
    }
}
