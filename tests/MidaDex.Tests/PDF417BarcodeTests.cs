/*
 * Tests the PDF417 Windows Forms control and its encoder, aliased Encoder417, by reading symbols
 * back with ZXing.Net and by comparing codeword arrays with values from ISO/IEC 15438. Control
 * tests build each control through NewControl and read images through Decode. Decode redraws on
 * each try because the evaluation banner depends on the clock second. Encoder tests call the
 * static encoding steps directly, or set properties and call Encode before reading the grid size,
 * width and codewords. Bad input must raise ArgumentException in the encoder; the control must
 * draw the reason as text instead of a symbol, and its font strings must come back empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MidaDex.Windows.Forms.PDF417Barcode;
using MidaDex.Windows.Forms.PDF417Barcode.PropertyPage;
using Xunit;
using ZXing;
using ZXing.PDF417;
using Control417 = MidaDex.Windows.Forms.PDF417Barcode.PDF417Barcode;
using Encoder417 = MidaDex.PDF417;

namespace MidaDex.Tests
{
	public class PDF417BarcodeTests
	{
		/// <summary>
		/// Builds a control as a program does; a timer clicks "&amp;Close" on the evaluation notice
		/// if the constructor shows it.
		/// </summary>
		static Control417 NewControl()
		{
			return TestSupport.ConstructClosingEvaluationNotice(() => new Control417());
		}

		/// <summary>
		/// Decodes what render draws. The evaluation banner over the symbol is drawn on a draw seeded
		/// with the clock second, so a failed read is tried again in the next second.
		/// </summary>
		static Result Decode(Func<Bitmap> render)
		{
			BarcodeReader reader = TestSupport.ReaderFor(BarcodeFormat.PDF_417);
			// AutoRotate is on so symbols drawn at any RotationAngle can be read.
			reader.AutoRotate = true;
			// render runs again on every try, so each attempt reads a fresh drawing with the
			// banner of that second.
			return TestSupport.ReadRetryingEachSecond(() => TestSupport.DecodeDrawing(reader, render), r => r != null, 6);
		}

		static Result DecodeOnForm(Action<Control417> setUp)
		{
			using (Form form = new Form { ClientSize = new Size(900, 900) })
			{
				Control417 control = NewControl();
				form.Controls.Add(control);
				// setUp runs before Show, so the first paint already uses the test's settings.
				setUp(control);
				form.Show();
				Application.DoEvents();
				// The snapshot is taken inside the using block, while the form and control still
				// exist.
				return Decode(() => TestSupport.Snapshot(control));
			}
		}

		[Fact]
		public void FormDrawsDataToEncodeAsASymbolThatDecodesBack()
		{
			string text = "MidaDex PDF417, text mode: 12345678901234567890 and more";
			Assert.Equal(text, DecodeOnForm(c => c.DataToEncode = text).Text);
			string binary = "\u0000\u0001\u00ff\u0080 bytes \u00e9";
			// Binary mode must carry NUL, 0x80 and 0xFF bytes through unchanged.
			Assert.Equal(binary, DecodeOnForm(c => { c.PDFMode = PDF417Modes.Binary; c.DataToEncode = binary; }).Text);
			Assert.Equal("0123456789012345", DecodeOnForm(c => { c.PDFMode = PDF417Modes.Numeric; c.DataToEncode = "0123456789012345"; }).Text);
			// Fixed 5 columns and 20 rows must still hold and decode a short text.
			Assert.Equal("fixed", DecodeOnForm(c => { c.PDFColumns = 5; c.PDFRows = 20; c.DataToEncode = "fixed"; }).Text);
			// Levels 0 to 8 are each read back through the reader's error correction level
			// metadata.
			for (int level = 0; level <= 8; level++)
			{
				Result r = DecodeOnForm(c => { c.PDFErrorCorrectionLevel = level; c.DataToEncode = "level " + level; });
				Assert.Equal("level " + level, r.Text);
				Assert.Equal(level.ToString(), r.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL].ToString());
			}
			Assert.Equal("truncated", DecodeOnForm(c => { c.Truncated = true; c.DataToEncode = "truncated"; }).Text);
			// The file ID 45 comes back as the three-digit "045" and the segment index as 3.
			Result macro = DecodeOnForm(c => { c.MacroPDFEnable = true; c.MacroPDFSegmentIndex = 3; c.MacroPDFFileID = 45; c.MacroPDFLastSegment = true; c.DataToEncode = "segment 4"; });
			PDF417ResultMetadata fields = (PDF417ResultMetadata)macro.ResultMetadata[ResultMetadataType.PDF417_EXTRA_METADATA];
			Assert.Equal("segment 4", macro.Text);
			Assert.Equal(3, fields.SegmentIndex);
			Assert.Equal("045", fields.FileId);
			Assert.True(fields.IsLastSegment);
			foreach (RotationAngles angle in Enum.GetValues(typeof(RotationAngles)))
			{
				// Every RotationAngles value, with captions above and below, must still decode,
				// which AutoRotate allows.
				Assert.Equal("turned " + angle, DecodeOnForm(c => { c.RotationAngle = angle; c.CaptionAbove = "Above"; c.CaptionBelow = "Below"; c.DataToEncode = "turned " + angle; }).Text);
			}
		}

		[Fact]
		public void SaveImageAsWritesEachFormat()
		{
			Control417 control = NewControl();
			control.DataToEncode = "saved image";
			// A fresh folder per run keeps saves from different runs apart; it is deleted at the
			// end.
			string dir = Path.Combine(Path.GetTempPath(), "pdf417-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			foreach (ImageFormat format in new[] { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif })
			{
				// ImageFormat.ToString gives names such as "Png" for the standard formats, used as
				// the file extension.
				string path = Path.Combine(dir, "symbol." + format);
				// Jpeg is lossy and Gif is paletted, and both must still decode.
				Result r = Decode(() => TestSupport.SaveAndLoad(control.SaveImageAs, path, format));
				Assert.Equal("saved image", r.Text);
			}
			Directory.Delete(dir, true);
		}

		[Fact]
		public void PaintOnGraphicsDrawsAtTheGivenOffsetAndLeavesTheRest()
		{
			Control417 control = NewControl();
			control.DataToEncode = "painted at 30, 40";
			// last keeps the most recent drawing for the pixel checks after decoding.
			Bitmap last = null;
			Result r = Decode(() =>
			{
				last = new Bitmap(500, 300);
				using (Graphics g = Graphics.FromImage(last))
				{
					g.Clear(Color.Gray);
					control.PaintOnGraphics(g, 30, 40);
				}
				// Returns a copy, so the reader gets its own bitmap and last is kept for the
				// checks below.
				return (Bitmap)last.Clone();
			});
			Assert.Equal("painted at 30, 40", r.Text);
			// The pixel diagonally before the offset keeps the gray background, so nothing is
			// drawn before x 30, y 40.
			Assert.Equal(Color.Gray.ToArgb(), last.GetPixel(29, 39).ToArgb());
			// The pixel exactly at the offset is white, so the drawing starts there with white,
			// not with a bar.
			Assert.Equal(Color.White.ToArgb(), last.GetPixel(30, 40).ToArgb());
		}

		[Fact]
		public void FitControlToBarcodeDecidesWhetherAPaintResizesTheControl()
		{
			using (Form form = new Form { ClientSize = new Size(900, 900) })
			{
				Control417 kept = NewControl();
				// With FitControlToBarcode off, a paint must leave the 700 by 20 size as set.
				kept.FitControlToBarcode = false;
				kept.Size = new Size(700, 20);
				Control417 fitted = NewControl();
				// The same 20-pixel height with fitting on, which a paint must change.
				fitted.Bounds = new Rectangle(0, 100, 700, 20);
				form.Controls.Add(kept);
				form.Controls.Add(fitted);
				form.Show();
				Application.DoEvents();
				Assert.Equal(new Size(700, 20), kept.Size);
				Assert.NotEqual(new Size(700, 20), fitted.Size);
			}
		}

		/// <summary>
		/// Draws a font string ("A" bar, "P" space, one line a row) as 2-pixel modules in 6-pixel rows.
		/// </summary>
		static Bitmap RenderFontString(string font)
		{
			// Lines are CRLF separated, and empty entries are dropped so a trailing break adds no
			// row.
			string[] lines = font.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			// Two pixels per character plus 20 pixels of white margin on each side; for example,
			// 122-character lines and 10 rows give a 284 by 100 bitmap.
			Bitmap bm = new Bitmap(lines[0].Length * 2 + 40, lines.Length * 6 + 40);
			using (Graphics g = Graphics.FromImage(bm))
			{
				g.Clear(Color.White);
				for (int row = 0; row < lines.Length; row++)
				{
					for (int x = 0; x < lines[row].Length; x++)
					{
						if (lines[row][x] == 'A')
						{
							// Only 'A' is filled; 'P' and the leading and trailing spaces stay
							// white.
							g.FillRectangle(Brushes.Black, 20 + 2 * x, 20 + 6 * row, 2, 6);
						}
					}
				}
			}
			return bm;
		}

		[Fact]
		public void FontEncoderStringsDecodeBackWithTheirSettings()
		{
			Control417 control = NewControl();
			control.DataToEncode = "the control's own data";
			// The string is built from its own arguments, not from the control's DataToEncode, and
			// ~066 is read as the character B.
			string font = control.FontEncoder("A~066C font", 4, 3, 0, false, PDF417Modes.Text, true);
			string[] lines = font.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			// 3 columns: 17 * 3 + 69 modules between the leading and trailing space.
			Assert.All(lines, l => Assert.Matches("^ [AP]{120} $", l));
			Result r = Decode(() => RenderFontString(font));
			// The evaluation mark may put "DEMO" and a line break in front.
			Assert.Matches("^(DEMO\r\n)?ABC font$", r.Text);
			// The error correction level argument 4 is read back from the symbol.
			Assert.Equal("4", r.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL].ToString());

			// Segment index 12 and file ID 7 are passed directly; the file ID comes back as "007".
			string macro = control.fontEncodeMacroPDF("part", 2, 0, 0, false, PDF417Modes.Binary, false, 12, 7, false);
			Result m = Decode(() => RenderFontString(macro));
			PDF417ResultMetadata fields = (PDF417ResultMetadata)m.ResultMetadata[ResultMetadataType.PDF417_EXTRA_METADATA];
			Assert.Matches("^(DEMO\r\n)?part$", m.Text);
			Assert.Equal(12, fields.SegmentIndex);
			Assert.Equal("007", fields.FileId);
			Assert.False(fields.IsLastSegment);
			// Building a macro font string must leave the control's own macro setting and data as
			// they were.
			Assert.False(control.MacroPDFEnable);
			Assert.Equal("the control's own data", control.DataToEncode);
		}

		[Fact]
		public void PropertiesDialogAppliesItsChangesToTheControl()
		{
			using (Form form = new Form { ClientSize = new Size(600, 400) })
			{
				Control417 control = NewControl();
				form.Controls.Add(control);
				form.Show();
				Application.DoEvents();
				// Set after showing the form, so the dialog shows this position and must read it
				// back unchanged on OK.
				control.Left = 10;
				bool seen = TestSupport.UseDialogWhenItOpens<frmBarcodeProperties>(() => control.ShowPropertiesDialogBox(), page =>
				{
					TestSupport.Find<Control>(page, "txDataToEncode").Text = "set on the page";
					// The level is typed as text into the page's field, then applied on OK.
					TestSupport.Find<Control>(page, "nbECLevel").Text = "5";
					TestSupport.Find<Button>(page, "butOK").PerformClick();
				});
				Assert.True(seen);
				Assert.Equal("set on the page", control.DataToEncode);
				Assert.Equal(5, control.PDFErrorCorrectionLevel);
				Assert.Equal(10, control.Left); // 7.5 pt, shown and read back without a loss
				Result r = Decode(() => TestSupport.Snapshot(control));
				Assert.Equal("set on the page", r.Text);
			}
		}

		static int[] HighLevel(string data, Encoder417.PDF417Modes mode)
		{
			List<int> codewords = new List<int>();
			// HighLevelEncode appends to the list it is given, so a fresh list holds only this
			// string's codewords.
			Encoder417.HighLevelEncode(data, mode, codewords);
			return codewords.ToArray();
		}

		[Fact]
		public void CompactionSwitchesBetweenTextByteAndNumeric()
		{
			// ISO/IEC 15438 example: "PDF417" in text compaction, Alpha then Mixed, padded with 29.
			Assert.Equal(new[] { 453, 178, 121, 239 }, HighLevel("PDF417", Encoder417.PDF417Modes.Text));
			// Text, a byte latch for the two control bytes, then back to text.
			Assert.Equal(new[] { 1, 63, 149, 901, 1, 2, 900, 156, 218, 299 }, HighLevel("ABCDE\u0001\u0002FGHIJ", Encoder417.PDF417Modes.Text));
			// 13 digits switch to numeric compaction; 12 stay in text.
			Assert.Equal(new[] { 810, 32, 902, 17, 110, 836, 811, 223 }, HighLevel("abc1234567890123", Encoder417.PDF417Modes.Text));
			// Twelve digits in a row are not enough to switch to numeric compaction, so 902 never
			// appears.
			Assert.DoesNotContain(902, HighLevel("abc123456789012", Encoder417.PDF417Modes.Text));
			// Numeric mode takes every digit run; Binary takes 6 bytes to 5 codewords after 924.
			Assert.Equal(new[] { 810, 59, 902, 11 }, HighLevel("ab1", Encoder417.PDF417Modes.Numeric));
			// Six bytes are a whole group, so 924 is used and they pack into five codewords.
			Assert.Equal(new[] { 924, 109, 326, 368, 127, 330 }, HighLevel("ABCDEF", Encoder417.PDF417Modes.Binary));
			// Three bytes are not a multiple of six, so 901 sends one codeword per byte: 97, 98
			// and 49 are the ASCII values of a, b and 1.
			Assert.Equal(new[] { 901, 97, 98, 49 }, HighLevel("ab1", Encoder417.PDF417Modes.Binary));
		}

		[Fact]
		public void ErrorCorrectionCodewordsFollowTheStandard()
		{
			// ISO/IEC 15438 example at level 1.
			Assert.Equal(new[] { 452, 327, 657, 619 }, Encoder417.ErrorCorrection(new[] { 5, 453, 178, 121, 239 }, 1));
			// At level 8 that is 2^9 = 512 codewords, even for one data word.
			Assert.Equal(512, Encoder417.ErrorCorrection(new[] { 1 }, 8).Length);
			// The automatic level follows the data codeword count.
			Assert.Equal(2, Encoder417.RecommendedLevel(40));
			Assert.Equal(3, Encoder417.RecommendedLevel(41));
			Assert.Equal(5, Encoder417.RecommendedLevel(321));
		}

		static Encoder417 Encoded(string data, int columns, int rows)
		{
			Encoder417 p = new Encoder417 { Data = data, Columns = columns, Rows = rows };
			p.Encode();
			return p;
		}

		[Fact]
		public void RowsAndColumnsFollowTheFixedOnesAndFillTheRest()
		{
			// 1 + 1 data codewords and 8 error correction: automatic gives 1 column of 10 rows, about 3:1.
			Encoder417 auto = Encoded("x", 0, 0);
			Assert.Equal(1, auto.ColumnCount);
			Assert.Equal(10, auto.RowCount);
			// 17 modules per data column plus 69 for the start, stop and both row indicators.
			Assert.Equal(17 + 69, auto.SymbolWidth);
			Encoder417 fixedColumns = Encoded("x", 4, 0);
			// With 4 columns fixed, 10 codewords need 3 rows, and padding fills all 12 slots.
			Assert.Equal(3, fixedColumns.RowCount);
			Assert.Equal(12, fixedColumns.Codewords.Length);
			Encoder417 fixedRows = Encoded("x", 0, 5);
			// With 5 rows fixed, 10 codewords need 2 columns.
			Assert.Equal(2, fixedRows.ColumnCount);
			// Both fixed and too small: the rows grow.
			Encoder417 grown = Encoded(new string('x', 100), 2, 3);
			Assert.Equal(2, grown.ColumnCount);
			// 100 characters cannot fit in 2 by 3, so the columns stay fixed and the rows grow
			// until every codeword has a slot.
			Assert.True(grown.RowCount * 2 >= grown.Codewords.Length && grown.RowCount > 3);
			// Truncated: no right row indicator, a one-module stop bar.
			Encoder417 truncated = new Encoder417 { Data = "x", Columns = 1, Truncated = true };
			truncated.Encode();
			// Truncation drops 34 modules: the right row indicator and all but one module of the
			// stop pattern.
			Assert.Equal(17 + 35, truncated.SymbolWidth);
		}

		[Fact]
		public void MacroBlockFollowsThePadCodewords()
		{
			// With last-segment true, the block ends in 922 after the 928 marker, segment index
			// and file ID.
			Assert.Equal(new[] { 928, 111, 103, 45, 922 }, Encoder417.MacroBlock(3, 45, true).ToArray());
			Encoder417 p = new Encoder417 { Data = "segment", MacroPDF = true, MacroSegmentIndex = 3, MacroFileID = 45, Columns = 2 };
			p.Encode();
			// The macro block is placed after the 900 pad codeword, and the first word, 10, is the
			// data region's length.
			Assert.Equal(new[] { 10, 828, 126, 364, 409, 900, 928, 111, 103, 45 }, p.Codewords.Take(10).ToArray());
			// A segment index of 99999 is out of range, so MacroBlock refuses it.
			Assert.Throws<ArgumentException>(() => Encoder417.MacroBlock(99999, 0, false));
		}

		/// <summary>
		/// Saves the control's image and checks that it shows reason where the symbol would stand:
		/// black Arial 10 pt at the resolution of the bitmap, at the margins, on white.
		/// </summary>
		static void AssertShowsTheReason(Control417 control, string reason)
		{
			string path = TestSupport.TempFile("pdf417-bad", "png");
			using (Bitmap saved = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png))
			using (Bitmap expected = new Bitmap(saved.Width, saved.Height))
			{
				float dpi = control.BitmapCache.HorizontalResolution / 2.54f * 2.54f;
				// The margin is 0.2 cm in whole pixels and the font 10 pt in pixels; at 300 dpi
				// that is 24 pixels and about 41.7 pixels.
				float margin = (float)Math.Round(0.2f * dpi / 2.54f);
				using (Graphics g = Graphics.FromImage(expected))
				using (Font font = new Font("Arial", 10f * dpi / 72f, GraphicsUnit.Pixel))
				{
					g.Clear(Color.White);
					g.DrawString(reason, font, Brushes.Black, margin, margin);
				}
				int differing = 0;
				for (int y = 0; y < saved.Height; y++)
				{
					for (int x = 0; x < saved.Width; x++)
					{
						differing += saved.GetPixel(x, y).ToArgb() == expected.GetPixel(x, y).ToArgb() ? 0 : 1;
					}
				}
				// Every pixel must match, so any change to the reason text's font, size, colour,
				// position or background fails here.
				Assert.Equal(0, differing);
			}
			File.Delete(path);
		}

		[Fact]
		public void BadDataIsRefusedAndTheControlShowsTheReason()
		{
			// U+4E2D lies outside bytes 0 to 255, 2000 characters exceed the symbol's capacity, 31
			// columns are more than are allowed, and 800 digits in one column need too many rows.
			Assert.Throws<ArgumentException>(() => Encoded("\u4e2d", 0, 0));
			Assert.Throws<ArgumentException>(() => Encoded(new string('x', 2000), 0, 0));
			Assert.Throws<ArgumentException>(() => Encoded("x", 31, 0));
			Assert.Throws<ArgumentException>(() => Encoded(new string('7', 800), 1, 0));

			Control417 control = NewControl();
			control.DataToEncode = "\u4e2d";
			AssertShowsTheReason(control, "PDF417 encodes characters 0 to 255 only; '\u4e2d' at position 0 is outside.");
			// The font encoder returns an empty string for data the encoder refuses.
			Assert.Equal("", control.FontEncoder("\u4e2d", 2, 0, 0, false, PDF417Modes.Text, false));
		}

		[Fact]
		public void SymbolsHoldAtMost928Codewords()
		{
			// 1025 bytes at the automatic level make 921 codewords, and 20 columns of 47 rows would be 940.
			string bytes = new string('\u00b5', 1025);
			Encoder417 auto = new Encoder417 { Data = bytes, Mode = Encoder417.PDF417Modes.Binary };
			auto.Encode();
			// The chosen grid must hold all 921 codewords within the 928 limit.
			Assert.InRange(auto.ColumnCount * auto.RowCount, 921, 928);
			Encoder417 level0 = new Encoder417 { Data = new string('b', 1100), Mode = Encoder417.PDF417Modes.Binary, ErrorCorrectionLevel = 0 };
			level0.Encode();
			// At level 0, 1100 bytes must likewise fit a grid of at most 928 slots.
			Assert.InRange(level0.ColumnCount * level0.RowCount, level0.Codewords.Length, 928);
			// The largest symbol decodes back.
			Control417 control = NewControl();
			string font = control.FontEncoder(bytes, -1, 0, 0, false, PDF417Modes.Binary, false);
			// Only 1025 µ characters may follow the optional evaluation prefix.
			Assert.Matches("^(DEMO\r\n)?\u00b5{1025}$", Decode(() => RenderFontString(font)).Text);

			// A fixed grid over 928 is refused even for one character, and so are fixed columns
			// whose rows would grow past it.
			Assert.Throws<ArgumentException>(() => Encoded("x", 30, 40));
			// With 30 columns fixed, the rows needed for 1025 bytes would take the grid past 928.
			Assert.Throws<ArgumentException>(() => new Encoder417 { Data = bytes, Mode = Encoder417.PDF417Modes.Binary, Columns = 30 }.Encode());
			control.PDFColumns = 30;
			control.PDFRows = 40;
			control.DataToEncode = "x";
			// The control draws the same limit as text: 30 times 40 makes 1200.
			AssertShowsTheReason(control, "A PDF417 symbol holds 928 codewords at most; 30 columns and 40 rows make 1200.");
			Assert.Equal("", control.FontEncoder("x", 2, 30, 40, false, PDF417Modes.Text, false));
		}
	}
}
