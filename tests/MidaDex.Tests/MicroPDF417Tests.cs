using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MidaDex.Windows.Forms.Databar_Barcode;
using Xunit;
using Modes = MidaDex.MicroPDF417.MicroPDF417_CompactionModes;

namespace MidaDex.Tests
{
	/// <summary>
	/// ZXing.Net reads no MicroPDF417, so the symbol is checked against an example worked out by hand
	/// from ISO/IEC 24728.
	/// </summary>
	public class MicroPDF417Tests
	{
		static MicroPDF417 Symbol(string data, int columns, Modes mode = Modes.Auto, bool isComposite = false)
		{
			return new MicroPDF417(0, 0, 1, 2, data, Color.Black, Color.White, columns, mode, isComposite, false);
		}

		/// <summary>
		/// The modules of one painted row, read back from the pixels: '1' for a bar.
		/// </summary>
		static string PaintedRow(Bitmap bitmap, float left, float top, int modulePixels, int modules)
		{
			StringBuilder sb = new StringBuilder();
			for (int m = 0; m < modules; m++)
			{
				Color c = bitmap.GetPixel((int)left + m * modulePixels + modulePixels / 2, (int)top);
				sb.Append(c.R < 128 ? '1' : '0');
			}
			return sb.ToString();
		}

		/// <summary>
		/// Rows 0 and 1 of the first symbol on the bitmap, read at the module width of its first bar,
		/// which is three modules wide in the row address pattern 8 that a 1 x 14 symbol starts with.
		/// </summary>
		static string FirstRows(Bitmap bitmap, double xToY)
		{
			for (int y = 0; y < bitmap.Height; y++)
			{
				for (int x = 0; x < bitmap.Width; x++)
				{
					if (bitmap.GetPixel(x, y).R >= 128)
					{
						continue;
					}
					int run = 0;
					while (bitmap.GetPixel(x + run, y).R < 128)
					{
						run++;
					}
					int module = run / 3;
					return PaintedRow(bitmap, x, y, module, 38) + " " + PaintedRow(bitmap, x, y + (int)(module * xToY), module, 38);
				}
			}
			return "";
		}

		[Fact]
		public void FormHostingDatabarDrawsTheHandWorkedSymbol()
		{
			// "ABC123" in text compaction: latch 900 (a symbol starts in byte compaction), then the
			// Alpha values A B C = 0 1 2, ml = 28, then Mixed 1 2 3 and pad 29: 0*30+1 = 1,
			// 2*30+28 = 88, 1*30+2 = 32, 3*30+29 = 119. Five data codewords; in one column the
			// 1 x 11 size holds 11 - 7 = 4, so 1 x 14 with 7 error-correction codewords, the two
			// places left padded with 900.
			MicroPDF417 symbol = Symbol("ABC123", 1);
			Assert.Equal(14, symbol.RowCount);
			Assert.Equal(new[] { 900, 1, 88, 32, 119, 900, 900 }, symbol.Codewords.Take(7).ToArray());
			// The error correction makes the codeword polynomial vanish at 3^1 ... 3^7 over GF(929).
			Assert.Equal(14, symbol.Codewords.Length);
			for (int j = 1; j <= 7; j++)
			{
				int root = 1;
				for (int i = 0; i < j; i++)
				{
					root = root * 3 % 929;
				}
				long value = 0;
				foreach (int c in symbol.Codewords)
				{
					value = (value * root + c) % 929;
				}
				Assert.Equal(0, value);
			}
			// 1 x 14 starts at row address pattern 8 (3,1,3,1,1,1) on both sides and cluster 3:
			// codeword 900 of cluster 3 between them, then the one-module stop bar. Row 2 takes
			// pattern 9 (3,2,2,1,1,1) and cluster 6, where codeword 1 is 11101010111111000.
			string expected = "1110111010" + "10111111010110000" + "1110111010" + "1" + " " + "1110011010" + "11101010111111000" + "1110011010" + "1";
			using (Form form = new Form { ClientSize = new Size(600, 500) })
			{
				Databar control = new Databar();
				form.Controls.Add(control);
				control.SymbologyID = Databar.Symbologies.MicroPDF417;
				control.PDFMode = Modes.Auto;
				control.PDFColumns = 1;
				control.XtoYRatio = 3;
				control.XDimensionCM = 0.06f;
				control.DataToEncode = "ABC123";
				form.Show();
				Application.DoEvents();
				// A random DEMO mark may cover the first rows: read again in the next second.
				string rows = TestSupport.ReadRetryingEachSecond(() =>
				{
					using (Bitmap bitmap = TestSupport.Snapshot(control))
						return FirstRows(bitmap, 3);
				}, r => r == expected, 6);
				Assert.Equal(expected, rows);
			}
		}

		[Fact]
		public void SizeFollowsTheColumnsOrTheLeastAreaAndTooMuchDataIsRefused()
		{
			// Automatic: of the sizes that hold five data codewords the 4 x 4 one (99 x 4 modules) is the smallest.
			MicroPDF417 auto = Symbol("ABC123", 0);
			Assert.Equal(4, auto.ColumnCount);
			Assert.Equal(4, auto.RowCount);
			Assert.Equal(99, auto.SymbolWidth);
			// 4 x 4 starts at cluster 3 with left pattern 47 (2,1,1,2,3,1), centre 19 (1,2,3,1,2,1) after
			// the second column and right 43 (2,1,1,2,1,3): 900, 1 | 88, 32.
			Assert.Equal("1101001110" + "10111111010110000" + "11111101010111000" + "1001110110" + "11101001100000100" + "11110101110011100" + "1101001000" + "1",
				Row(auto, 0));
			// Three columns put a centre row address pattern after the first: 10 + 17 + 10 + 34 + 10 + 1.
			MicroPDF417 three = Symbol("ABC123", 3);
			Assert.Equal(6, three.RowCount);
			Assert.Equal(82, three.SymbolWidth);
			// 44 rows of 4 columns, 50 of them error correction, hold 126 data codewords at most.
			Assert.Equal(44, Symbol(new string('7', 330), 0, Modes.Numeric).RowCount);
			Assert.Throws<ArgumentException>(() => Symbol(new string('x', 300), 0));
			Assert.Throws<ArgumentException>(() => Symbol(new string('x', 50), 1));
			Assert.Throws<ArgumentException>(() => Symbol("x", 5));
		}

		static string Row(MicroPDF417 symbol, int row)
		{
			return string.Concat(symbol.Modules[row].Select(bar => bar ? '1' : '0'));
		}

		[Fact]
		public void CompositeBitsThatFillACCASizeMakeACCAComponent()
		{
			// 78 bits, the CC-A capacity of 8 data codewords (ISO/IEC 24723): the first 69 bits hold 1,
			// 7 base-928 codewords 0 0 0 0 0 0 1; the last 9 bits hold 3, one codeword. No 920, no latch.
			string bits = new string('0', 68) + "1" + "000000011";
			MicroPDF417 two = Symbol(bits, 2, Modes.Binary, true);
			Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 1, 3 }, two.Codewords.Take(8).ToArray());
			// 2 columns: 6 rows and 4 error-correction codewords, left pattern 1 (2,2,1,3,1,1), right
			// 33 (3,2,1,1,2,1), cluster 0, where codeword 0 is 11101010111000000.
			Assert.Equal(12, two.Codewords.Length);
			Assert.Equal(6, two.RowCount);
			Assert.Equal("1100100010" + "11101010111000000" + "11101010111000000" + "1110010110" + "1", Row(two, 0));
			// 3 columns: 4 rows, cluster 3, no left pattern; centre 43 (1,1,1,2,2,3) after the first
			// column, right 23 (3,1,1,2,2,1).
			MicroPDF417 three = Symbol(bits, 3, Modes.Binary, true);
			Assert.Equal(4, three.RowCount);
			Assert.Equal(72, three.SymbolWidth);
			Assert.Equal("11111010101100000" + "1010011000" + "11111010101100000" + "11111010101100000" + "1110100110" + "1", Row(three, 0));
		}

		[Fact]
		public void CompactionModesAndCompositeDataLeadTheCodewords()
		{
			Assert.Equal(new[] { 901, 65, 66 }, Symbol("AB", 1, Modes.Binary).Codewords.Take(3).ToArray());
			Assert.Equal(new[] { 900, 810, 902, 11 }, Symbol("a1", 1, Modes.Numeric).Codewords.Take(4).ToArray());
			// A composite component that fills no CC-A size is a CC-B: the bit string in bytes after
			// the 920 linkage flag.
			Assert.Equal(new[] { 920, 901, 65, 128 }, Symbol("010000011", 2, Modes.Binary, true).Codewords.Take(4).ToArray());
		}
	}
}
