using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MidaDex.Windows.Forms.Databar_Barcode;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
	/// <summary>
	/// GS1 composite components (ISO/IEC 24723) as the DataBar control builds them: CompositeBarcode's
	/// bit string in a MicroPDF417 (CC-A, CC-B) or a PDF417 (CC-C). Pairs of digits in numeric
	/// compaction take 7 bits, 11 * first + second + 8; "0123456789" gives 0001001 0100001 0111001
	/// 1010001 1101001 and "99" 1110100.
	/// </summary>
	public class CompositeTests
	{
		const string Digits = "0001001" + "0100001" + "0111001" + "1010001" + "1101001";

		/// <summary>
		/// The component as Databar draws it above a linear symbol of the given columns.
		/// </summary>
		static MicroPDF417 Component(string compositeData, int columns)
		{
			string bits = new CompositeBarcode(compositeData, columns).GetCompositeBarcode();
			return new MicroPDF417(0, 0, 1, 2, bits, Color.Black, Color.White, columns, MicroPDF417.MicroPDF417_CompactionModes.Binary, true, false);
		}

		/// <summary>
		/// The CC-C as Databar draws it over a GS1-128 that gives it the data columns.
		/// </summary>
		static PDF417 Ccc(string compositeData, int columns)
		{
			CompositeBarcode composite = new CompositeBarcode(compositeData, -columns);
			string bits = composite.GetCompositeBarcode();
			return new PDF417(0, 0, bits, false, PDF417.PDF417Modes.Binary, 1, 3, false, Color.Black, Color.White, true, (PDF417.ErrorCorrectionLevels)composite.CCCLevel, composite.CCCColumns);
		}

		static string Row(bool[] modules)
		{
			return new string(modules.Select(m => m ? '1' : '0').ToArray());
		}

		/// <summary>
		/// Each pixel row of the bitmap as modules of xPixels ('1' dark), from the first dark pixel.
		/// </summary>
		static List<string> PixelRowsAsModules(Bitmap bitmap, int xPixels)
		{
			List<string> rows = new List<string>();
			for (int y = 0; y < bitmap.Height; y++)
			{
				StringBuilder row = new StringBuilder();
				int x = 0;
				while (x < bitmap.Width && bitmap.GetPixel(x, y).GetBrightness() >= 0.5f)
					x++;
				while (x < bitmap.Width)
				{
					bool dark = bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
					int run = 0;
					while (x < bitmap.Width && (bitmap.GetPixel(x, y).GetBrightness() < 0.5f) == dark)
					{
						x++;
						run++;
					}
					row.Append(dark ? '1' : '0', (int)Math.Round((double)run / xPixels));
				}
				rows.Add(row.ToString());
			}
			return rows;
		}

		/// <summary>
		/// A Databar on a shown form with a composite component from compositeData: what ZXing reads
		/// of the linear part, and whether every row of the component (expected, by the same
		/// encoders) stands in the drawing. A random DEMO mark can spoil one draw, so a draw that
		/// fails either is tried again in the next second.
		/// </summary>
		static Tuple<string, bool> DrawOnForm(Databar.Symbologies symbology, string data, string compositeData, BarcodeFormat? format, Func<string, bool[][]> expected)
		{
			using (Form form = new Form { ClientSize = new Size(1000, 800) })
			{
				Databar control = new Databar();
				form.Controls.Add(control);
				control.XDimensionCM = 0.08f;
				control.SymbologyID = symbology;
				control.DataToEncode = data;
				control.IsComposite = true;
				control.CompositeData = compositeData;
				// GS1-128: "(" … ")" marks an application identifier, FNC1 before it.
				control.ApplyTilde = symbology == Databar.Symbologies.Code128;
				form.Show();
				Application.DoEvents();
				BarcodeReader reader = TestSupport.ReaderFor(format ?? BarcodeFormat.RSS_14);
				reader.Options.AssumeGS1 = symbology == Databar.Symbologies.Code128;
				string[] rows = expected(new CompositeBarcode(compositeData, 4).GetCompositeBarcode()).Select(Row).ToArray();
				return TestSupport.ReadRetryingEachSecond(() =>
				{
					using (Bitmap bitmap = TestSupport.Snapshot(control))
					{
						Result result = reader.Decode(bitmap);
						List<string> drawn = PixelRowsAsModules(bitmap, 3);
						return Tuple.Create(result == null ? null : result.Text, rows.All(r => drawn.Any(d => d.Contains(r))));
					}
				}, r => (r.Item1 != null || format == null) && r.Item2, 6);
			}
		}

		/// <summary>
		/// The job: a form hosting Databar draws each linear symbol with its composite component
		/// (CC-A or CC-B in the host's columns, CC-C over Code 128 in the 5 data columns of its 145
		/// modules) from CompositeData, and the
		/// linear part still reads. ZXing reads no DataBar Limited, and knows no linkage flag: it reads
		/// the 10^13 that the flag adds to a DataBar-14 as a leading 1 and gives that number's check digit.
		/// </summary>
		[Theory]
		[InlineData(Databar.Symbologies.Databar, "(01)03312345678903", BarcodeFormat.RSS_14, "1" + "0331234567890" + "0", 4)]
		[InlineData(Databar.Symbologies.DatabarLimited, "(01)03312345678903", null, null, 3)]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)03312345678903(10)ABC", BarcodeFormat.RSS_EXPANDED, "(01)03312345678903(10)ABC", 4)]
		[InlineData(Databar.Symbologies.UPCa, "03600029145", BarcodeFormat.UPC_A, "036000291452", 4)]
		[InlineData(Databar.Symbologies.Ean13, "590123412345", BarcodeFormat.EAN_13, "5901234123457", 4)]
		[InlineData(Databar.Symbologies.Code128, "(01)03312345678903", BarcodeFormat.CODE_128, "]C10103312345678903", -5)]
		public void FormDrawsEachLinearSymbolWithItsCompositeComponent(Databar.Symbologies symbology, string data, BarcodeFormat? format, string read, int columns)
		{
			// A CC-A, and a CC-B (218 bits) in every host's columns.
			foreach (string compositeData in new[] { "(21)12", "(99)" + string.Concat(Enumerable.Repeat("0123456789", 6)) })
			{
				Tuple<string, bool> drawn = DrawOnForm(symbology, data, compositeData, format, bits => columns < 0
					? Ccc(compositeData, -columns).Modules
					: Component(compositeData, columns).Modules);
				Assert.Equal(read, drawn.Item1);
				Assert.True(drawn.Item2, compositeData);
			}
		}

		static bool Dark(Bitmap bitmap, int x, int y)
		{
			return x >= 0 && x < bitmap.Width && bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
		}

		/// <summary>
		/// count modules of xPixels of pixel row y from x0, read at their centres ('1' dark).
		/// </summary>
		static string ModulesAt(Bitmap bitmap, int y, int x0, int count, int xPixels)
		{
			return new string(Enumerable.Range(0, count).Select(i => Dark(bitmap, x0 + i * xPixels + xPixels / 2, y) ? '1' : '0').ToArray());
		}

		/// <summary>
		/// PaintOnGraphics at an offset moves the whole composite symbol, the CC-A over EAN-13 with
		/// the bars: its top row is the offset lower.
		/// </summary>
		[Fact]
		public void PaintOnGraphicsMovesTheEan13ComponentByTheOffset()
		{
			using (Databar control = new Databar { SymbologyID = Databar.Symbologies.Ean13, DataToEncode = "590123412345", IsComposite = true, CompositeData = "(21)12" })
			{
				Func<int, int> top = offset =>
				{
					using (Bitmap page = new Bitmap(600, 600))
					{
						using (Graphics grfx = Graphics.FromImage(page))
						{
							grfx.Clear(Color.White);
							control.PaintOnGraphics(grfx, offset / 2, offset);
						}
						return Enumerable.Range(0, page.Height).First(y => Enumerable.Range(0, page.Width).Any(x => Dark(page, x, y)));
					}
				};
				Assert.Equal(top(0) + 120, top(120));
			}
		}

		/// <summary>
		/// The separator rows a Databar draws between the composite component and the linear symbol,
		/// read 2 modules either side of the linear bars, from the bottom up; null until the linear
		/// part reads (a random DEMO mark can spoil one draw).
		/// </summary>
		static Tuple<string, string[]> SeparatorOnForm(Databar.Symbologies symbology, string data, BarcodeFormat? format, int separatorRows, int rowModules, int blocksAbove = 0)
		{
			using (Form form = new Form { ClientSize = new Size(1000, 800) })
			{
				Databar control = new Databar();
				form.Controls.Add(control);
				control.XDimensionCM = 0.08f;
				control.ShowText = false;
				control.SymbologyID = symbology;
				control.DataToEncode = data;
				control.ApplyTilde = symbology == Databar.Symbologies.Code128;
				control.IsComposite = true;
				control.CompositeData = "(21)12";
				form.Show();
				Application.DoEvents();
				BarcodeReader reader = TestSupport.ReaderFor(format ?? BarcodeFormat.RSS_14);
				return TestSupport.ReadRetryingEachSecond(() =>
				{
					using (Bitmap bitmap = TestSupport.Snapshot(control))
					{
						// Without a reader (DataBar Limited) the linear bars end the drawing.
						Result result = format == null ? null : reader.Decode(bitmap);
						if (result == null && format != null)
							return null;
						int y = result != null ? (int)result.ResultPoints[0].Y : Enumerable.Range(0, bitmap.Height).Last(r => Enumerable.Range(0, bitmap.Width).Any(x => Dark(bitmap, x, r)));
						int x0 = Enumerable.Range(0, bitmap.Width).First(x => Dark(bitmap, x, y)) - 2 * 3;
						int x1 = Enumerable.Range(0, bitmap.Width).Last(x => Dark(bitmap, x, y)) + 2 * 3;
						int count = (x1 - x0 + 1) / 3;
						string linear = ModulesAt(bitmap, y, x0, count, 3);
						while (ModulesAt(bitmap, y - 1, x0, count, 3) == linear)
							y--;
						// A stacked symbol: the row the component stands on is further up.
						for (int block = 0; block < blocksAbove; block++)
						{
							linear = ModulesAt(bitmap, --y, x0, count, 3);
							while (ModulesAt(bitmap, y - 1, x0, count, 3) == linear)
								y--;
						}
						return Tuple.Create(linear, Enumerable.Range(0, separatorRows).Select(r => ModulesAt(bitmap, y - 2 - r * rowModules * 3, x0, count, 3)).ToArray());
					}
				}, r => r != null, 6);
			}
		}

		/// <summary>
		/// The separator of a DataBar symbol (given from its first module, a space, to its last bar):
		/// the complement of the bars with the first and last 4 modules light, and over the spaces of
		/// each finder pattern (15 modules from each of finders) dark and light modules in turn, dark
		/// first after a bar.
		/// </summary>
		static string DatabarSeparator(string symbol, int[] finders)
		{
			char[] separator = symbol.Select(m => m == '1' ? '0' : '1').ToArray();
			foreach (int start in finders)
			{
				bool dark = true;
				for (int i = start; i < start + 15; i++)
				{
					separator[i] = symbol[i] == '0' && dark ? '1' : '0';
					dark = symbol[i] == '1' || !dark;
				}
			}
			for (int i = 0; i < 4; i++)
				separator[i] = separator[symbol.Length - 1 - i] = '0';
			return new string(separator);
		}

		/// <summary>
		/// The separator patterns of ISO/IEC 24723 between the component and the linear symbol.
		/// UPC/EAN: three rows 2X high, a module over the first and the last guard bar, the middle
		/// row one module further out. GS1-128: one row 1X high, the complement of the bars. DataBar:
		/// one row 1X high over the (top) row, DatabarSeparator; the finders of DataBar-14 start at
		/// modules 18 and 63, of Expanded at 19 and every 49 modules on.
		/// </summary>
		[Theory]
		[InlineData(Databar.Symbologies.UPCa, "03600029145", BarcodeFormat.UPC_A)]
		[InlineData(Databar.Symbologies.Ean13, "590123412345", BarcodeFormat.EAN_13)]
		[InlineData(Databar.Symbologies.Code128, "(01)03312345678903", BarcodeFormat.CODE_128)]
		[InlineData(Databar.Symbologies.Databar, "(01)03312345678903", BarcodeFormat.RSS_14, 18, 63)]
		[InlineData(Databar.Symbologies.DatabarTruncated, "(01)20012345678909", BarcodeFormat.RSS_14, 18, 63)]
		[InlineData(Databar.Symbologies.DatabarLimited, "(01)03312345678903", null)]
		[InlineData(Databar.Symbologies.DatabarLimited, "(01)15012345678907", null)]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)03312345678903(10)ABC", BarcodeFormat.RSS_EXPANDED, 19, 68, 117, 166)]
		[InlineData(Databar.Symbologies.DatabarStacked, "(01)03312345678903", null, 18)]
		[InlineData(Databar.Symbologies.DatabarStackedOmnidirectional, "(01)03312345678903", null, 18)]
		public void SeparatorPatternBetweenComponentAndLinearSymbol(Databar.Symbologies symbology, string data, BarcodeFormat? format, params int[] finders)
		{
			if (symbology != Databar.Symbologies.UPCa && symbology != Databar.Symbologies.Ean13 && symbology != Databar.Symbologies.Code128)
			{
				// Above the bottom row: Stacked's separator row, Stacked Omnidirectional's three, then the top row.
				int blocksAbove = symbology == Databar.Symbologies.DatabarStacked ? 2 : symbology == Databar.Symbologies.DatabarStackedOmnidirectional ? 4 : 0;
				Tuple<string, string[]> databar = SeparatorOnForm(symbology, data, format, 1, 1, blocksAbove);
				Assert.NotNull(databar);
				string row = databar.Item1;
				int start = row.IndexOf('1') - 1, end = row.LastIndexOf('1');
				Assert.Equal(new string('0', start) + DatabarSeparator(row.Substring(start, end - start + 1), finders) + new string('0', row.Length - end - 1), databar.Item2[0]);
				return;
			}
			bool upcEan = symbology != Databar.Symbologies.Code128;
			Tuple<string, string[]> drawn = SeparatorOnForm(symbology, data, format, upcEan ? 3 : 1, upcEan ? 2 : 1);
			Assert.NotNull(drawn);
			string linear = drawn.Item1;
			Assert.Equal(linear.Length - 4, linear.Substring(2).TrimEnd('0').Length);
			if (upcEan)
			{
				string guards = "001" + new string('0', linear.Length - 6) + "100";
				string outside = "01" + new string('0', linear.Length - 4) + "10";
				Assert.Equal(new[] { guards, outside, guards }, drawn.Item2);
			}
			else
			{
				string complement = "00" + new string(linear.Substring(2, linear.Length - 4).Select(m => m == '1' ? '0' : '1').ToArray()) + "00";
				Assert.Equal(complement, drawn.Item2[0]);
			}
		}

		/// <summary>
		/// CC-A over EAN-13 or UPC-A (4 columns), "(21)12": method 0, numeric "21" "12" (15 bits),
		/// then the pad to the 78 bits of 8 codewords: the 0000 latch, 00100 eleven times, 0010.
		/// The first 69 bits make 7 base-928 codewords, the last 9 bits one; 4 error-correction
		/// codewords; 3 rows; row address patterns 40, 20 and 52 in cluster 0.
		/// </summary>
		[Fact]
		public void CcaMatchesTheStandardForItsData()
		{
			Assert.Equal("0" + "0011111" + "0010101" + "0000" + string.Concat(Enumerable.Repeat("00100", 11)) + "0010", new CompositeBarcode("(21)12", 4).GetCompositeBarcode());
			MicroPDF417 cca = Component("(21)12", 4);
			Assert.Equal(new[] { 112, 474, 603, 111, 469, 678, 708, 66, 762, 560, 923, 339 }, cca.Codewords);
			Assert.Equal(3, cca.RowCount);
			Assert.Equal(4, cca.ColumnCount);
			Assert.Equal(99, cca.SymbolWidth);
			Assert.Equal("110110111011010000100000110111011101110011101001110100110000101101110001010000100000100011011000101", Row(cca.Modules[0]));
			Assert.Equal("110110110011110001011000110110000101110010001001100100111000010011000101111010010100000011001000101", Row(cca.Modules[1]));
			Assert.Equal("110110100010000001010111100111011110010111001001100110110000111110100101111110001001101011101000101", Row(cca.Modules[2]));
		}

		/// <summary>
		/// CC-B over UPC-E or DataBar Stacked (2 columns), "(99)" and 50 digits: 1 + 26 * 7 = 183
		/// bits, past the 167 of a CC-A, so padded to the 208 bits (26 bytes) of the 2 x 17
		/// MicroPDF417: 0000, 00100 four times, 0. Then 920, 901 (26 is no multiple of 6), four
		/// groups of 6 bytes in 5 base-900 codewords, two bytes as they are, 10 error-correction
		/// codewords.
		/// </summary>
		[Fact]
		public void CcbMatchesTheStandardForItsData()
		{
			string data = "(99)" + string.Concat(Enumerable.Repeat("0123456789", 5));
			Assert.Equal("0" + "1110100" + string.Concat(Enumerable.Repeat(Digits, 5)) + "0000" + "00100001000010000100" + "0", new CompositeBarcode(data, 2).GetCompositeBarcode());
			MicroPDF417 ccb = Component(data, 2);
			Assert.Equal(new[] { 920, 901, 194, 465, 639, 506, 10, 135, 253, 379, 705, 419, 87, 815, 356, 392, 878, 243, 233, 475, 248, 820, 33, 8, 676, 160, 569, 268, 694, 216, 925, 834, 614, 523 }, ccb.Codewords);
			Assert.Equal(17, ccb.RowCount);
			Assert.Equal(2, ccb.ColumnCount);
		}

		/// <summary>
		/// CC-C over the GS1-128 "(01)03312345678903": start, FNC1, 8 pairs in set C, the linkage
		/// character, the check character and the stop pattern make 12 * 11 + 13 = 145 modules, so
		/// (145 - 52) / 17 = 5 data columns, and the CC-C starts 7 modules left of the linear symbol.
		/// "(21)12" takes 15 bits, 2 bytes, 2 codewords: level 2 (8 error-correction codewords), 3
		/// rows of 5 less the length descriptor, 920, the byte latch and 8 leave 4 codewords, so the
		/// pad fills 32 bits: 0000, 00100 twice, 001. 4 bytes as they are after 901.
		/// </summary>
		[Fact]
		public void CccOverGs1128TakesTheColumnsOfTheLinearWidthAndFillsTheSymbol()
		{
			string bits = "0" + "0011111" + "0010101" + "0000" + "0010000100" + "001";
			CompositeBarcode composite = new CompositeBarcode("(21)12", -5);
			Assert.Equal(bits, composite.GetCompositeBarcode());
			Assert.Equal(5, composite.CCCColumns);
			Assert.Equal(2, composite.CCCLevel);
			PDF417 ccc = new PDF417(0, 0, bits, false, PDF417.PDF417Modes.Binary, 1, 3, false, Color.Black, Color.White, true, PDF417.ErrorCorrectionLevels.Level_2, 5);
			Assert.Equal(new[] { 7, 920, 901, 31, 42, 4, 33, 446, 440, 83, 384, 839, 474, 654, 349 }, ccc.Codewords);
			Assert.Equal(3, ccc.RowCount);

			using (Form form = new Form { ClientSize = new Size(1000, 800) })
			{
				Databar control = new Databar();
				form.Controls.Add(control);
				control.XDimensionCM = 0.08f;
				control.ShowText = false;
				control.SymbologyID = Databar.Symbologies.Code128;
				control.DataToEncode = "(01)03312345678903";
				control.ApplyTilde = true;
				control.IsComposite = true;
				control.CompositeData = "(21)12";
				form.Show();
				Application.DoEvents();
				string[] expected = ccc.Modules.Select(Row).ToArray();
				// The linear bars end the drawing, the CC-C rows (3 modules high) begin it; a
				// random DEMO mark can spoil one draw.
				Tuple<int, string[]> drawn = TestSupport.ReadRetryingEachSecond(() =>
				{
					using (Bitmap bitmap = TestSupport.Snapshot(control))
					{
						int top = Enumerable.Range(0, bitmap.Height).First(r => Enumerable.Range(0, bitmap.Width).Any(x => Dark(bitmap, x, r)));
						int bottom = Enumerable.Range(0, bitmap.Height).Last(r => Enumerable.Range(0, bitmap.Width).Any(x => Dark(bitmap, x, r)));
						int cccX = Enumerable.Range(0, bitmap.Width).First(x => Dark(bitmap, x, top));
						int linearX = Enumerable.Range(0, bitmap.Width).First(x => Dark(bitmap, x, bottom));
						return Tuple.Create((linearX - cccX) / 3, Enumerable.Range(0, 3).Select(r => ModulesAt(bitmap, top + r * 9 + 4, cccX, 154, 3)).ToArray());
					}
				}, r => r.Item2.SequenceEqual(expected), 6);
				Assert.Equal(7, drawn.Item1);
				Assert.Equal(expected, drawn.Item2);
			}
		}

		/// <summary>
		/// A CC-A holds 167 bits with 2 and 3 columns and 197 with 4; a bit more makes a CC-B (920
		/// first). "(99)" with 44 digits takes 162 bits, with 46 169, with 54 197 and with 56 204.
		/// </summary>
		[Theory]
		[InlineData(2, 44, 12, false)]
		[InlineData(2, 46, 17, true)]
		[InlineData(3, 44, 8, false)]
		[InlineData(3, 46, 15, true)]
		[InlineData(4, 54, 7, false)]
		[InlineData(4, 56, 10, true)]
		public void CcaUntilItsCapacityThenCcb(int columns, int digits, int rows, bool ccb)
		{
			MicroPDF417 component = Component("(99)" + string.Concat(Enumerable.Repeat("0123456789", 6)).Substring(0, digits), columns);
			Assert.Equal(rows, component.RowCount);
			Assert.Equal(ccb, component.Codewords[0] == 920);
		}

		/// <summary>
		/// The bit string of ISO/IEC 24723 for data whose encoding has rules of its own (FNC1 is
		/// \u00CA): a digit with FNC1 in numeric mode, 11 * 10 + 9 + 8 = 127, takes 7 bits; an AI
		/// of no predefined length, (21), ends with FNC1 before the next, and FNC1 in alphanumeric
		/// mode (01111) returns to numeric; AI 17 with no lot number after it gets an
		/// FNC1 after the date (10, 87 * 384 + 7 * 32 + 14 in 16 bits, 1 for AI 17); a last lone
		/// digit with 4 to 6 bits left in the smallest CC-A is written as digit + 1 in 4 bits; AI 17
		/// without six date digits takes method 0, all of it in general-purpose compaction.
		/// </summary>
		[Theory]
		[InlineData("2112\u00CA999R", 4, "0" + "0011111" + "0010101" + "1111111" + "1110100" + "0000" + "110001" + "00100001000010000100001000010000100" + "0010")]
		[InlineData("(21)AB(99)12", 4, "0" + "0011111" + "0000" + "100000" + "100001" + "01111" + "1110100" + "0010101" + "0000" + "001000010000100001000010000100" + "0")]
		[InlineData("(17)870914", 4, "10" + "1000001110001110" + "1" + "0000" + "01111" + "0000" + "001000010000100001000010000100001000010000100" + "0")]
		[InlineData("(17)ABCDEF", 4, "0" + "0011010" + "0000" + "100000" + "100001" + "100010" + "100011" + "100100" + "100101" + "001000010000100001000010000100")]
		[InlineData("(99)0123456789012345678901234567890", 2, "0" + "1110100" + Digits + Digits + Digits + "0001" + "0")]
		public void GeneralPurposeBitsFollowTheStandard(string data, int columns, string bits)
		{
			Assert.Equal(bits, new CompositeBarcode(data, columns).GetCompositeBarcode());
		}

		/// <summary>
		/// AI 90 that starts with 0 keeps it: not method 11, whose number before the letter would drop
		/// it, but method 0: "90" "01" in numeric compaction, the 0000 latch, A and B in alphanumeric
		/// mode, then the pad to 78 bits. The form draws the CC-A of those bits over its EAN-13.
		/// </summary>
		[Fact]
		public void Ai90WithALeadingZeroKeepsIt()
		{
			string bits = "0" + "1101011" + "0001001" + "0000" + "100000" + "100001" + string.Concat(Enumerable.Repeat("00100", 9)) + "00";
			Tuple<string, bool> drawn = DrawOnForm(Databar.Symbologies.Ean13, "590123412345", "(90)01AB", BarcodeFormat.EAN_13, _ => new MicroPDF417(0, 0, 1, 2, bits, Color.Black, Color.White, 4, MicroPDF417.MicroPDF417_CompactionModes.Binary, true, false).Modules);
			Assert.Equal("5901234123457", drawn.Item1);
			Assert.True(drawn.Item2);
		}

		/// <summary>
		/// AI 90 with a letter in its first places goes by encodation method 11: the number before
		/// the letter (here 1, not all 11 digits of the field, past an int) and the letter, which
		/// outside the short table takes the long form 11111, 10 bits, 5 bits; before them 10 (the
		/// rest of the field is numeric) and 0 (no AI 21 or 8004); after them the rest, "2345678901",
		/// in numeric compaction, then the pad to 78 bits.
		/// </summary>
		[Fact]
		public void Ai90WithMoreThanNineDigitsEncodesTheNumberBeforeTheLetter()
		{
			Assert.Equal("11" + "10" + "0" + "11111" + "0000000001" + "00000" + Digits.Substring(7) + Digits.Substring(0, 7) + "0000" + "0010000100" + "0010", new CompositeBarcode("(90)1A2345678901", 4).GetCompositeBarcode());
		}
	}
}
