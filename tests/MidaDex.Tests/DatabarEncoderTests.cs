using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MidaDex.Windows.Forms.Databar_Barcode;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
	/// <summary>
	/// GS1 DataBar through the Databar control: what it draws and saves, read back with ZXing or
	/// compared with the module rows of the ISO/IEC 24724 and GS1 General Specifications figures.
	/// </summary>
	public class DatabarEncoderTests
	{
		const int ModulePixels = 5;

		/// <summary>
		/// A Databar hosted on a shown form, with text and both captions, at 5 pixels a module; read
		/// takes the image SaveImageAs writes and is retried in the next second while done refuses it
		/// (a random DEMO mark can spoil one image).
		/// </summary>
		static T ReadSaved<T>(Databar.Symbologies symbology, string data, int segments, Func<Bitmap, T> read, Func<T, bool> done, Action<Databar> setUp = null)
		{
			using (Form form = new Form { ClientSize = new Size(1000, 800) })
			{
				Databar control = new Databar { SymbologyID = symbology, DataToEncode = data, ExpandedStackedSegments = segments, ShowText = true, CaptionAbove = "Above", CaptionBelow = "Below", ResolutionCustomDPI = 254, XDimensionCM = 0.05f };
				if (setUp != null)
					setUp(control);
				form.Controls.Add(control);
				form.Show();
				Application.DoEvents();
				string path = TestSupport.TempFile("databar", "png");
				try
				{
					return TestSupport.ReadRetryingEachSecond(() => { using (Bitmap saved = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png)) return read(saved); }, done, 6);
				}
				finally
				{
					File.Delete(path);
				}
			}
		}

		static string Decode(Databar.Symbologies symbology, string data, int segments, BarcodeFormat format)
		{
			Result result = ReadSaved(symbology, data, segments, image => TestSupport.ReaderFor(format).Decode(image), r => r != null);
			return result == null ? null : result.Text;
		}

		/// <summary>
		/// Every pixel line of the image as modules ('1' dark), from its first dark module to its last.
		/// </summary>
		static HashSet<string> ModuleRows(Bitmap image)
		{
			return new HashSet<string>(Enumerable.Range(0, image.Height).Select(y => ModuleRow(image, y)));
		}

		static string ModuleRow(Bitmap image, int y)
		{
			int x0 = 0;
			while (x0 < image.Width && image.GetPixel(x0, y).GetBrightness() >= 0.5f)
				x0++;
			StringBuilder row = new StringBuilder();
			for (int x = x0 + ModulePixels / 2; x < image.Width; x += ModulePixels)
				row.Append(image.GetPixel(x, y).GetBrightness() < 0.5f ? '1' : '0');
			return row.ToString().TrimEnd('0');
		}

		/// <summary>
		/// One pixel line of the image, every pixel ('1' dark).
		/// </summary>
		static string PixelLine(Bitmap image, int y)
		{
			return new string(Enumerable.Range(0, image.Width).Select(x => image.GetPixel(x, y).GetBrightness() < 0.5f ? '1' : '0').ToArray());
		}

		/// <summary>
		/// Whether the image holds each bar row of a figure (given as modules, light ones '0'), top
		/// to bottom, a row that is given twice drawn twice apart.
		/// </summary>
		static bool DrawsRows(Databar.Symbologies symbology, string data, int segments, string[] figureRows, Action<Databar> setUp = null)
		{
			return ReadSaved(symbology, data, segments, image =>
			{
				List<string> pixelLines = Enumerable.Range(0, image.Height).Select(y => ModuleRow(image, y)).ToList();
				List<string> lines = pixelLines.Where((line, y) => y == 0 || line != pixelLines[y - 1]).ToList();
				int at = -1;
				return figureRows.All(r => (at = lines.IndexOf(r.Trim('0'), at + 1)) >= 0);
			}, drawn => drawn, setUp);
		}

		[Theory]
		[InlineData(Databar.Symbologies.Databar, "(01)20012345678909", 22, "20012345678909")]
		[InlineData(Databar.Symbologies.Databar, "2001234567890", 22, "20012345678909")]
		[InlineData(Databar.Symbologies.DatabarTruncated, "(01)20012345678909", 22, "20012345678909")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231", 22, "(01)98898765432106(3202)012345(15)991231")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231", 2, "(01)98898765432106(3202)012345(15)991231")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)00012345678905(10)ABCDEF123456(21)XYZ", 4, "(01)00012345678905(10)ABCDEF123456(21)XYZ")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)00012345678905(10)ABCDEF123456(21)XYZ", 6, "(01)00012345678905(10)ABCDEF123456(21)XYZ")]
		public void FormDrawsOmniTruncatedAndExpandedThatZXingReadsBack(Databar.Symbologies symbology, string data, int segments, string read)
		{
			Assert.Equal(read, Decode(symbology, data, segments, symbology == Databar.Symbologies.DatabarExpanded ? BarcodeFormat.RSS_EXPANDED : BarcodeFormat.RSS_14));
		}

		[Theory]
		// ISO/IEC 24724:2011 Figure 7 (Limited), Figure 5 (Stacked, both rows), Figure 6 (Stacked
		// Omnidirectional, both rows), Figure 12 (Expanded Stacked, second row read right to left),
		// Figure 13 (its short last row starts with a two-module space), GS1 General Specifications
		// 2.6.2.1 Example 4 (three pairs a row).
		[InlineData(Databar.Symbologies.DatabarLimited, "(01)15012345678907", 22, new[] { "01000110011000110110101001110100101011010011010010010110001101110011001101" })]
		[InlineData(Databar.Symbologies.DatabarStacked, "(01)00012345678905", 22, new[] { "01010100100000000100111111100001011100101101111010", "10111001010110000101111111000111001100111101110101" })]
		[InlineData(Databar.Symbologies.DatabarStackedOmnidirectional, "(01)00034567890125", 22, new[] { "01010100100000000100111110000001010011100110011010", "10110111011101000101100000000111000010110010001101" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231", 4, new[] {
			"010010000110001101101111111100001011100001100101000110100000011000101011111100001110100111000000100101",
			"101000010111101100011100111111110100011010011110001001001000001101110100001111110001100111011111001010" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)95012345678903(3103)000123", 4, new[] {
			"010100010001111000101111111100001010111000001100010111000110001001101011110000001110010111000111011101",
			"001011110101111000110001111110000101000100100000011010" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(255)9501101534001012345(8111)0500", 6, new[] {
			"0101100111100011001011111111000010100000010101100001100001100111001010111110000001100100001110100001001000011011111010001111110000101001011111100111010",
			"1011001000111100100101111111100111011111011000100110011110011011101100011000000001010001001110000110100010011100010001011111111100110100000000000000000" })]
		public void LimitedAndStackedFormsDrawTheBarRowsOfTheStandardsFigures(Databar.Symbologies symbology, string data, int segments, string[] figureRows)
		{
			Assert.True(DrawsRows(symbology, data, segments, figureRows));
		}

		[Theory]
		// The separator rows between stacked rows: each module the complement of the bar row it
		// borders, four light modules at each end, and over a finder's light modules dark and light
		// in turn, dark first (ISO/IEC 24724 5.3.2.2, 7.2.8). Stacked Omnidirectional with right
		// finder value 3: over that finder one dark module only, at the start of its 3-module bar
		// (module 29), beside the complement's module 18. GS1 General Specifications Figure
		// 5.5.2.3.2-1 (the short last row's separator ends four modules short of the row) and
		// 2.6.2.1 Example 5 (three finders a row, the third and the second row's second finder
		// starting on a space). A row read right to left alternates over its finders from the
		// right, in the separators above and below it: ISO/IEC 24724 Figure 12 and, worked out by
		// hand, a 3-row symbol. A short last row read right to left without its last character
		// has its finders 17 modules left (worked out by hand); the special case's last row (one
		// module right, five light modules at its start) under a row of four finders: GS1 US North
		// American Coupon Application Guideline Figure 1; and four finders over a right-to-left row
		// (worked out by hand).
		[InlineData(Databar.Symbologies.DatabarStackedOmnidirectional, "(01)12380000000008", 22, new[] { "00001101100011001010000000000100101100111011110000" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)90614141000015(3202)000150", 4, new[] {
			"000001110011001111010000000010100101101110111100001000110001110101110100001010100001100010100000010000",
			"000001011111011111001010000001010010111111011100100000" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(255)9501101534001(3941)0035", 6, new[] {
			"0000110010100111100100000000101001011111101010011110011110011000110101000001010100011011110001011110110111100100000101010000001010010110100000011000000",
			"0000011011111011111010000000010000111100101011111001000100011100111010100001010100000" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231", 4, new[] {
			"000011101000010011100001000000001011100101100001110110110111110010001001010000001010011000100000110000" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(90)123456789012345678901234567", 4, new[] {
			"000010111011100011100001000000001011101111100011010111100011100110101001010000001010000100101110000000",
			"000010111011100011100001000000001011101111100011010111100011100110101001010000001010000100101110000000" })]
		// An odd segment count is rounded up to even: 3 lays the symbol out as 4 does.
		[InlineData(Databar.Symbologies.DatabarExpanded, "(90)123456789012345678901234567", 3, new[] {
			"000010111011100011100001000000001011101111100011010111100011100110101001010000001010000100101110000000",
			"000010111011100011100001000000001011101111100011010111100011100110101001010000001010000100101110000000" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(90)12345678901234567", 4, new[] {
			"0000001000000001011111101100011010111100011100110101001010000001010000100101110000" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(8110)106141416543213500110000310123196000", 8, new[] {
			"00000011010001110001000000001010010111110010111110101000011001000111010000010101000100101110111111001111000011110101010100000010100101111101010000111000101111100110010100000000100001111110010010110000",
			"000001000101100001101000000010101010101111001111011100101100011100111010000000001000100000110100100001000111101110110010001010101010100111011111110100000" })]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231(3203)001234(17)010203", 8, new[] {
			"0000110000010010011000010000000010111110011010001001111010011011100010010101010010101110100011111001011011100110000110000101000000101011011100000100011110111110110010100101010000101011110010110000" })]
		public void StackedFormsDrawTheSeparatorRowsOfTheStandard(Databar.Symbologies symbology, string data, int segments, string[] separatorRows)
		{
			Assert.True(DrawsRows(symbology, data, segments, separatorRows));
		}

		[Theory]
		// ISO/IEC 24724 Figure 6's bottom row; with a composite component above (which moves the
		// rows down) the linkage flag changes the row.
		[InlineData(false, "10110111011101000101100000000111000010110010001101")]
		[InlineData(true, "10100001011011100101111111110111000111011011110101")]
		public void StackedOmnidirectionalTextIsDrawnClearOfTheBottomRow(bool composite, string bottomRow)
		{
			// Bars 1 cm high at 254 dpi: each of the bottom row's 100 pixel lines reads the same,
			// with no text pixel in any.
			Assert.True(ReadSaved(Databar.Symbologies.DatabarStackedOmnidirectional, "(01)00034567890125", 22, image =>
			{
				int top = Enumerable.Range(0, image.Height).FirstOrDefault(y => ModuleRow(image, y) == bottomRow);
				string line = PixelLine(image, top);
				return ModuleRow(image, top) == bottomRow && top + 100 <= image.Height && Enumerable.Range(top, 100).All(y => PixelLine(image, y) == line);
			}, clear => clear, c => { c.BarHeightCM = 1f; c.IsComposite = composite; c.CompositeData = "(20)01"; }));
		}

		[Theory]
		// A 4-segment symbol's text takes two lines. Below the bars: both lines and then the
		// caption, each clear of the others; with the text on top the caption alone, whole inside
		// the image.
		[InlineData(Databar.HRTextPositions.Bottom, 3)]
		[InlineData(Databar.HRTextPositions.Top, 1)]
		public void ExpandedStackedCaptionIsDrawnBelowTheText(Databar.HRTextPositions location, int bandsBelowBars)
		{
			Assert.Equal(bandsBelowBars, ReadSaved(Databar.Symbologies.DatabarExpanded, "(01)98898765432106(3202)012345(15)991231", 4, image =>
			{
				// Runs of pixel lines that hold a dark pixel, as first and last line; the bars are
				// the tallest.
				List<int[]> bands = new List<int[]>();
				for (int y = 0; y < image.Height; y++)
					if (PixelLine(image, y).Contains('1'))
					{
						if (bands.Count > 0 && bands[bands.Count - 1][1] == y - 1)
							bands[bands.Count - 1][1] = y;
						else
							bands.Add(new[] { y, y });
					}
				int tallest = bands.Max(b => b[1] - b[0]);
				int bars = bands.FindIndex(b => b[1] - b[0] == tallest);
				return bands[bands.Count - 1][1] < image.Height - 1 ? bands.Count - 1 - bars : -1;
			}, n => n == bandsBelowBars, c => c.ShowTextLocation = location));
		}

		[Theory]
		// Encodation methods 0100 (ISO/IEC 24724 Figure 11), 0101 (GS1 General Specifications
		// Figure 5.5.2.3.1-1), 0111101 (ISO Figure 10), 1 (gs1.org DataBar page), 00 (ISO Figure
		// F.3; GGS 2.6.2.1 Example 2, which ends in ISO 646 mode, and Example 3, which ends on a
		// lone digit in 4 bits).
		[InlineData("(01)90012345678908(3103)001750", "0101110010000010011011111111000010111000010011000101011110111001100010111100000011100101110001110111011110101111000110001111110000101011000010011111010")]
		[InlineData("(01)90614141000015(3202)000150", "0101100011001100001011111111000010100100010000111101110011100010100010111100000011100111010111111011010100000100000110001111110000101000000100011010010")]
		[InlineData("(01)98898765432106(3202)012345(15)991231", "01001000011000110110111111110000101110000110010100011010000001100010101111110000111010011100000010010100111110111001100011111100001011101100000100100100011110010110001011111111001110001101111010000101")]
		[InlineData("(01)09501101530003(17)140704(10)AB-123", "01010111110000100110111111110000101110000111011001010000001101101000101111100000011001101000000100110001110100010001100011111100001010100000111100100100100111000001001011111111001110000011011001000100010000101000011000110000000010110000110011010001101100111000001010111111111001101")]
		[InlineData("(10)12A", "010100000110100000101111111100001010001000000010110101111100100111001011110000000010011101111111010101")]
		[InlineData("(255)95011015340010123456789(3900)000", "0101100011111010001011111111000010100001000001001101100001100111001010111110000001100100001110100001001000011011111010001111110000101001011111100111011001000111100100101111111100111011111001100100110010011100010111100011000000001010111111011101000100001000110001101011111111100110011110010010001101")]
		[InlineData("(255)9501101534001(17)160531(3902)050", "01011001000110011110111111110000101000000101011000011000011001110010101111100000011001000011101000010010000110111110100011111100001010010111111001110111000010010100001011111111001110000100001100110100010000001101001000110000000010111010011110011101110010110001100010111111111001101")]
		public void ExpandedDrawsEachEncodationMethodAsTheStandardsFigures(string data, string figureRow)
		{
			Assert.True(DrawsRows(Databar.Symbologies.DatabarExpanded, data, 22, new[] { figureRow }));
		}

		[Theory]
		// With a 2D composite component the linear symbol carries the linkage flag (Omnidirectional
		// adds 10^13 to the value, Limited 2015133531096): zint's published test rows.
		[InlineData(Databar.Symbologies.Databar, "(01)00007294761716", "010010111011100001011100000000010111100110100010101010110000000101111111100011011111111011010101")]
		[InlineData(Databar.Symbologies.DatabarLimited, "(01)00000000000000", "01010101010100000110000011110100101011010011010101010101000000100000011101")]
		public void CompositeDatabarCarriesTheLinkageFlag(Databar.Symbologies symbology, string data, string figureRow)
		{
			Assert.True(DrawsRows(symbology, data, 22, new[] { figureRow }, c => { c.IsComposite = true; c.CompositeData = "(20)01"; }));
		}

		[Theory]
		// 01100 puts the (392x) price after a 2-bit x and 01101 the (393x) currency in 10 bits: 7
		// and 8 symbol characters, where method 1 would need 8 and 9 (200 and 232 modules). From the
		// first dark module to the last the row is one module short of the symbol.
		[InlineData("(01)90012345678908(3922)795", 182)]
		[InlineData("(01)90012345678908(3932)0401234", 199)]
		public void ExpandedPriceMethodsAreReadBackAtTheirWidth(string data, int darkSpan)
		{
			Assert.Equal(data, Decode(Databar.Symbologies.DatabarExpanded, data, 22, BarcodeFormat.RSS_EXPANDED));
			Assert.True(ReadSaved(Databar.Symbologies.DatabarExpanded, data, 22, image => ModuleRows(image).Max(r => r.Length), span => span == darkSpan) == darkSpan);
		}

		[Fact]
		public void ExpandedFnc1BeforeANineIsReadBack()
		{
			// FNC1 then 9 is the numeric pair of value 127, which must take 7 bits like the others.
			Assert.Equal("(10)12(91)ABC", Decode(Databar.Symbologies.DatabarExpanded, "(10)12(91)ABC", 22, BarcodeFormat.RSS_EXPANDED));
		}

		[Theory]
		[InlineData(Databar.Symbologies.Databar, "(01)20012345678908", "AI (01) has a wrong check digit; it should be 9")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(01)20012345678909(89)12", "Unknown Application Identifier (89)")]
		[InlineData(Databar.Symbologies.DatabarLimited, "(01)150123456789071", "AI (01) holds more than 14 characters")]
		[InlineData(Databar.Symbologies.DatabarLimited, "(01)20012345678909", "GS1 DataBar Limited encodes only a GTIN that starts with 0 or 1")]
		[InlineData(Databar.Symbologies.DatabarStacked, "(01)20012345678909(10)A", "GS1 DataBar encodes only a GTIN, AI (01), of 14 digits")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(17)12AB56", "AI (17) takes digits only")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(17)1201", "AI (17) needs 6 characters")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(10)AB CD", "AI (10) holds a character GS1 does not allow: ' '")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "01)20012345678909", "The data must be written as (AI)value, e.g. (01)00012345678905")]
		[InlineData(Databar.Symbologies.DatabarExpanded, "(21)abcdefghijklmnopqrst(22)abcdefghijklmnopqrst(90)abcdefghijklmnopqrst", "Too much data for GS1 DataBar Expanded")]
		public void BadDataShowsTheControlsErrorText(Databar.Symbologies symbology, string data, string errorText)
		{
			using (Databar control = new Databar { SymbologyID = symbology, DataToEncode = data, ResolutionCustomDPI = 254 })
			{
				// The saved image of a data error is the error text, measured in the control's font.
				SizeF size;
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics grfx = Graphics.FromImage(bitmap))
				using (Font font = new Font(control.Font.Name, control.Font.Size / 72 * 254, GraphicsUnit.Pixel))
				{
					grfx.PageUnit = GraphicsUnit.Pixel;
					size = grfx.MeasureString(errorText, font);
				}
				string path = TestSupport.TempFile("databar", "png");
				using (Bitmap saved = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png))
				{
					File.Delete(path);
					Assert.Null(TestSupport.ReaderFor(BarcodeFormat.RSS_14).Decode(saved));
					Assert.Equal(new Size((int)size.Width + 1, (int)size.Height + 1), saved.Size);
				}
			}
		}
	}
}
