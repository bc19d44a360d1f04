/*
 * These tests set up a Databar control, let it draw in several ways, and check the result with
 * ZXing readers that decode the pixels back to text. The ways it draws are on a shown form,
 * through SaveImageAs to a file, and through PaintOnGraphics onto a bitmap. The helpers form a
 * chain: Reader picks a format, Decode retries a draw until it reads, Read joins any UPC/EAN
 * add-on, and ReadOnForm or ReadSaved put these around a setup action. Symbols ZXing cannot check
 * are judged by pixels instead, such as widths, dark columns or image height. Other tests drive
 * the property dialog and assert on what it copies back to the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MidaDex.Windows.Forms.Databar_Barcode;
using MidaDex.Windows.Forms.Databar_Barcode.PropertyPage;
using Xunit;
using ZXing;

namespace MidaDex.Tests
{
	public class DatabarTests
	{
		/// <summary>
		/// A reader of one format; UPC/EAN readers also read a 2- or 5-digit add-on.
		/// </summary>
		static BarcodeReader Reader(BarcodeFormat format)
		{
			BarcodeReader reader = TestSupport.ReaderFor(format);
			// Needed because the rotation test draws symbols at every RotationAngles value and
			// expects each one to decode.
			reader.AutoRotate = true;
			// With both add-on lengths allowed, ZXing reports a supplement in the
			// UPC_EAN_EXTENSION metadata that Read appends.
			reader.Options.AllowedEANExtensions = new[] { 2, 5 };
			return reader;
		}

		/// <summary>
		/// Decodes what render draws; a random DEMO mark can spoil one draw, so a failed read is
		/// tried again in the next second.
		/// </summary>
		static Result Decode(BarcodeReader reader, Func<Bitmap> render)
		{
			// The lambda passed in runs DecodeDrawing again on each attempt, so a retry decodes a
			// new draw from render rather than the bitmap that failed. A result counts as success
			// only when it is non-null.
			return TestSupport.ReadRetryingEachSecond(() => TestSupport.DecodeDrawing(reader, render), r => r != null, 6);
		}

		/// <summary>
		/// The decoded data, with a UPC/EAN add-on after a '+'.
		/// </summary>
		static string Read(Result result)
		{
			// A failed read yields null, so a test sees a mismatch against its expected text
			// rather than an exception.
			if (result == null)
				return null;
			object addOn;
			// For example, UPC-A text "036000291452" with metadata "12" becomes "036000291452+12",
			// the form the expected strings use.
			if (result.ResultMetadata != null && result.ResultMetadata.TryGetValue(ResultMetadataType.UPC_EAN_EXTENSION, out addOn))
				return result.Text + "+" + addOn;
			return result.Text;
		}

		/// <summary>
		/// A Databar on a shown form, set up by setUp, decoded from what it draws.
		/// </summary>
		static string ReadOnForm(BarcodeFormat format, Action<Databar> setUp)
		{
			using (Form form = new Form { ClientSize = new Size(1000, 800) })
			{
				Databar control = new Databar();
				form.Controls.Add(control);
				// These sizes are set before setUp runs, so a test's setUp can still override
				// them.
				control.XDimensionCM = 0.06f;
				control.SuppSeparationCM = 0.4f;
				setUp(control);
				// The form is shown and its messages are pumped so the control has painted before
				// Snapshot copies it.
				form.Show();
				Application.DoEvents();
				return Read(Decode(Reader(format), () => TestSupport.Snapshot(control)));
			}
		}

		/// <summary>
		/// A Databar, set up by setUp, decoded from the image SaveImageAs writes in format.
		/// </summary>
		static string ReadSaved(BarcodeFormat format, Action<Databar> setUp, ImageFormat imageFormat)
		{
			using (Databar control = new Databar())
			{
				setUp(control);
				// The file extension comes from the format name, so ImageFormat.Png gives "png".
				string path = TestSupport.TempFile("databar", imageFormat.ToString().ToLowerInvariant());
				try
				{
					return Read(Decode(Reader(format), () => TestSupport.SaveAndLoad(control.SaveImageAs, path, imageFormat)));
				}
				finally
				{
					// The file is deleted in finally, so it goes even when a decode or a Read
					// throws.
					File.Delete(path);
				}
			}
		}

		static Action<Databar> Symbol(Databar.Symbologies symbology, string data)
		{
			// Returns a setup action for the Theory tests; the same delegate can be passed to
			// ReadOnForm or ReadSaved.
			return c => { c.SymbologyID = symbology; c.DataToEncode = data; };
		}

		static bool HasDarkPixels(Bitmap bitmap)
		{
			// Scans row by row and stops at the first pixel darker than half brightness; a bitmap
			// with no such pixel gives false.
			for (int y = 0; y < bitmap.Height; y++)
				for (int x = 0; x < bitmap.Width; x++)
					if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
						return true;
			return false;
		}

		[Fact]
		public void FormDrawsCode128InEachSetWithTildeEscapesAndFnc1()
		{
			Assert.Equal("MidaDex 128 auto", ReadOnForm(BarcodeFormat.CODE_128, c => c.DataToEncode = "MidaDex 128 auto"));
			Assert.Equal("UPPER CASE\t12", ReadOnForm(BarcodeFormat.CODE_128, c => { c.Code128Set = Databar.Code128CharacterSets.A; c.DataToEncode = "UPPER CASE\t12"; }));
			Assert.Equal("lower\t\rb", ReadOnForm(BarcodeFormat.CODE_128, c => { c.Code128Set = Databar.Code128CharacterSets.B; c.DataToEncode = "lower\t\rb"; }));
			Assert.Equal("123456", ReadOnForm(BarcodeFormat.CODE_128, c => { c.Code128Set = Databar.Code128CharacterSets.C; c.DataToEncode = "123456"; }));
			// ~ddd is a character, ~xNN the hex codes of the next NN characters, ~mNN the check
			// digit of the NN digits before.
			Assert.Equal("ABC\t" + "414243" + "D 123457", ReadOnForm(BarcodeFormat.CODE_128, c => { c.ApplyTilde = true; c.DataToEncode = "~065BC~009~x03ABCD 12345~m05"; }));
			// "(" … ")" marks a GS1 application identifier: FNC1 before it.
			BarcodeReader gs1 = Reader(BarcodeFormat.CODE_128);
			gs1.Options.AssumeGS1 = true;
			using (Databar control = new Databar { ApplyTilde = true, DataToEncode = "(01)09501101530003(10)AB12" })
			{
				string path = TestSupport.TempFile("databar", "png");
				Result result = Decode(gs1, () => TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png));
				File.Delete(path);
				Assert.Equal("]C10109501101530003\u001d10AB12", result.Text);
				// Encoding leaves the property as typed, parentheses included.
				Assert.Equal("(01)09501101530003(10)AB12", control.DataToEncode);
			}
		}

		[Fact]
		public void EachSymbologyDrawsWithCaptionsTextAboveAndBelowAndEachRotation()
		{
			// Each tuple holds the symbology, the data given to it, the ZXing format and the
			// expected read. For UPCa, "03600029145" takes the computed check digit 2 and the
			// trailing "12" becomes the add-on; likewise Ean8 "9638507" gets check 4 and add-on
			// "12".
			var symbols = new[] {
				Tuple.Create(Databar.Symbologies.Code128, "Code 128", BarcodeFormat.CODE_128, "Code 128"),
				Tuple.Create(Databar.Symbologies.UPCa, "0360002914512", BarcodeFormat.UPC_A, "036000291452+12"),
				Tuple.Create(Databar.Symbologies.UPCe, "0120000034512345", BarcodeFormat.UPC_E, "01234505+12345"),
				Tuple.Create(Databar.Symbologies.Ean13, "59012341234512345", BarcodeFormat.EAN_13, "5901234123457+12345"),
				Tuple.Create(Databar.Symbologies.Ean8, "963850712", BarcodeFormat.EAN_8, "96385074+12"),
				Tuple.Create(Databar.Symbologies.PDF417, "PDF417 of the Databar control", BarcodeFormat.PDF_417, "PDF417 of the Databar control") };
			// Every symbol is tried at every rotation and every text position, both on screen and
			// saved, with captions above and below.
			foreach (var symbol in symbols)
				foreach (Databar.RotationAngles angle in Enum.GetValues(typeof(Databar.RotationAngles)))
					foreach (Databar.HRTextPositions place in Enum.GetValues(typeof(Databar.HRTextPositions)))
					{
						Action<Databar> setUp = c => { c.SymbologyID = symbol.Item1; c.DataToEncode = symbol.Item2; c.RotationAngle = angle; c.ShowTextLocation = place; c.CaptionAbove = "Above"; c.CaptionBelow = "Below"; };
						// Assert.True with == is used so the failure message names the symbology,
						// angle and text position.
						Assert.True(symbol.Item4 == ReadOnForm(symbol.Item3, setUp), symbol.Item1 + " on the form, " + angle + ", text " + place);
						Assert.True(symbol.Item4 == ReadSaved(symbol.Item3, setUp, ImageFormat.Png), symbol.Item1 + " saved, " + angle + ", text " + place);
					}
			// ZXing reads no MicroPDF417: the control draws it, in the size its encoder gives.
			using (Databar control = new Databar { SymbologyID = Databar.Symbologies.MicroPDF417, DataToEncode = "MicroPDF417", CaptionAbove = "Above", ResolutionCustomDPI = 254, XDimensionCM = 0.1f })
			{
				// A separate encoder is built from the same text only to obtain SymbolWidth for
				// the width check below.
				MidaDex.MicroPDF417 encoder = new MidaDex.MicroPDF417(0, 0, 10, 3, "MicroPDF417", Color.Black, Color.White, 0, MidaDex.MicroPDF417.MicroPDF417_CompactionModes.Binary, false, false);
				string path = TestSupport.TempFile("databar", "png");
				using (Bitmap saved = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png))
				{
					// At 254 DPI, 1 cm is 100 pixels, so an X dimension of 0.1 cm is 10 pixels per
					// module, plus the fixed 2·20 pixels.
					Assert.Equal(encoder.SymbolWidth * 10 + 2 * 20, saved.Width);
					// ZXing cannot confirm the symbol, so any dark pixel is taken as proof that
					// something was drawn.
					Assert.True(HasDarkPixels(saved));
				}
				File.Delete(path);
			}
		}

		[Fact]
		public void SaveImageAsWritesEachFormat()
		{
			foreach (ImageFormat format in new[] { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Tiff })
				Assert.Equal("Saved 128", ReadSaved(BarcodeFormat.CODE_128, c => c.DataToEncode = "Saved 128", format));
			// A 1-bit-per-pixel image is still expected to decode, here saved as BMP.
			Assert.Equal("One bit", ReadSaved(BarcodeFormat.CODE_128, c => { c.OneBitPerPixelImage = true; c.DataToEncode = "One bit"; }, ImageFormat.Bmp));
		}

		[Fact]
		public void PaintOnGraphicsDrawsAtTheOffsetAndKeepsTheRest()
		{
			using (Databar control = new Databar { DataToEncode = "On graphics", RotationAngle = Databar.RotationAngles.Ninety_Degrees })
			{
				Func<Bitmap> paint = () =>
				{
					Bitmap page = new Bitmap(600, 900);
					using (Graphics grfx = Graphics.FromImage(page))
					{
						// The grey fill shows which pixels PaintOnGraphics leaves alone.
						grfx.Clear(Color.LightGray);
						control.PaintOnGraphics(grfx, 100, 50);
					}
					// (90, 45) lies above and to the left of the (100, 50) offset, so it must stay
					// grey; this runs inside render, so it is checked on every retry.
					Assert.Equal(Color.LightGray.ToArgb(), page.GetPixel(90, 45).ToArgb());
					return page;
				};
				Assert.Equal("On graphics", Read(Decode(Reader(BarcodeFormat.CODE_128), paint)));
			}
		}

		[Fact]
		public void PropertyPageAppliesAChangeToTheControl()
		{
			using (Form form = new Form { ClientSize = new Size(600, 400) })
			{
				Databar control = new Databar { DataToEncode = "Before" };
				form.Controls.Add(control);
				form.Show();
				// Edits DataToEncode on the dialog grid's SelectedObject through TypeDescriptor,
				// refreshes the grid, clicks the named button, then closes the page if the click
				// left it open.
				Action<frmBarcodeProperties, string, string> edit = (page, value, button) =>
				{
					PropertyGrid grid = TestSupport.Find<PropertyGrid>(page, "grid");
					TypeDescriptor.GetProperties(grid.SelectedObject)["DataToEncode"].SetValue(grid.SelectedObject, value);
					grid.Refresh();
					TestSupport.Find<Button>(page, button).PerformClick();
					if (page.Visible)
						page.Close();
				};
				// Cancel must drop the edit: the next assertion expects the earlier value.
				Assert.True(TestSupport.UseDialogWhenItOpens<frmBarcodeProperties>(() => control.ShowPropertiesDialogBox(), page => edit(page, "Dropped", "butCancel")));
				Assert.Equal("Before", control.DataToEncode);
				// OK must copy the edited copy back to the control.
				Assert.True(TestSupport.UseDialogWhenItOpens<frmBarcodeProperties>(() => control.ShowPropertiesDialogBox(), page => edit(page, "After", "butOK")));
				Assert.Equal("After", control.DataToEncode);
				// The messages are pumped so the control repaints with the new data before the
				// snapshot.
				Application.DoEvents();
				Assert.Equal("After", Read(Decode(Reader(BarcodeFormat.CODE_128), () => TestSupport.Snapshot(control))));
			}
		}

		[Theory]
		[InlineData(Databar.Symbologies.UPCa, "036000291459", "036000291452")]
		[InlineData(Databar.Symbologies.Ean13, "5901234123450", "5901234123457")]
		[InlineData(Databar.Symbologies.Ean8, "96385070", "96385074")]
		public void CheckDigitIsComputedAndASuppliedOneReplaced(Databar.Symbologies symbology, string data, string read)
		{
			// Any symbology other than UPCa or Ean13 is read as EAN_8.
			BarcodeFormat format = symbology == Databar.Symbologies.UPCa ? BarcodeFormat.UPC_A : symbology == Databar.Symbologies.Ean13 ? BarcodeFormat.EAN_13 : BarcodeFormat.EAN_8;
			// The last digit supplied is replaced. For EAN-13,
			// 5+9·3+0+1·3+2+3·3+4+1·3+2+3·3+4+5·3=83, so the check digit is 7, not the 0 given.
			Assert.Equal(read, ReadSaved(format, Symbol(symbology, data), ImageFormat.Png));
		}

		/// <summary>
		/// Every UPC/EAN digit is printed: no group of digits wraps in its place and loses its last
		/// one. Below the guard bars each digit is one run of dark columns.
		/// </summary>
		[Theory]
		[InlineData(Databar.Symbologies.Ean13, "400638133393", 13)]
		[InlineData(Databar.Symbologies.UPCe, "0425261", 8)]
		[InlineData(Databar.Symbologies.Ean8, "9635072", 8)]
		public void UpcAndEanTextShowsEveryDigit(Databar.Symbologies symbology, string data, int digits)
		{
			using (Databar control = new Databar { SymbologyID = symbology, DataToEncode = data })
			{
				string path = TestSupport.TempFile("databar", "png");
				using (Bitmap saved = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png))
				{
					File.Delete(path);
					Func<int, int, bool> dark = (x, y) => saved.GetPixel(x, y).GetBrightness() < 0.5f;
					// Along the row at a third of the height, the first dark column is taken as
					// the leftmost guard bar.
					int guard = Enumerable.Range(0, saved.Width).First(x => dark(x, saved.Height / 3));
					// The row after the guard bar's last dark pixel is where the digits begin.
					int below = Enumerable.Range(0, saved.Height).Last(y => dark(guard, y)) + 1;
					bool[] columns = Enumerable.Range(0, saved.Width).Select(x => Enumerable.Range(below, saved.Height - below).Any(y => dark(x, y))).ToArray();
					// Counts dark runs, each starting at a dark column whose left neighbour is
					// light or at x=0. EAN-13 data "400638133393" shows 12 digits plus the
					// computed check digit, giving 13 runs.
					Assert.Equal(digits, columns.Where((d, x) => d && (x == 0 || !columns[x - 1])).Count());
				}
			}
		}

		[Theory]
		[InlineData("01200000345", "01234505")]
		[InlineData("01230000045", "01234531")]
		[InlineData("01234000005", "01234543")]
		[InlineData("01234500007", "01234572")]
		[InlineData("0123450", "01234505")]
		public void UpcEIsTheZeroSuppressedFormOfUpcA(string data, string read)
		{
			// "01200000345" ends its maker part in 000 with product 00345, so it reads as 0 + 12 +
			// 345 + 0 + check 5 = "01234505".
			Assert.Equal(read, ReadSaved(BarcodeFormat.UPC_E, Symbol(Databar.Symbologies.UPCe, data), ImageFormat.Png));
		}

		[Theory]
		[InlineData(Databar.Code128CharacterSets.Auto, "ab12345cd")]
		[InlineData(Databar.Code128CharacterSets.Auto, "1234ab\tcd")]
		[InlineData(Databar.Code128CharacterSets.C, "12345")]
		public void Code128SwitchesSetsAsTheDataNeeds(Databar.Code128CharacterSets set, string data)
		{
			string read = ReadSaved(BarcodeFormat.CODE_128, c => { c.Code128Set = set; c.DataToEncode = data; }, ImageFormat.Png);
			// Set C codes digit pairs, so an odd count such as "12345" reads back with a leading
			// zero as "012345".
			Assert.Equal(set == Databar.Code128CharacterSets.C && data.Length % 2 == 1 ? "0" + data : data, read);
		}

		/// <summary>
		/// A fixed set writes what it lacks another way: set A upper-cases lower-case letters and
		/// gives '`' to '~' the control code of their symbol value ('{' is ESC); set C switches to
		/// set A for control characters, alone, in pairs or last, and pads each odd run of digits
		/// with a leading '0'.
		/// </summary>
		[Theory]
		[InlineData(Databar.Code128CharacterSets.A, "Abc{", "ABC\u001b")]
		[InlineData(Databar.Code128CharacterSets.C, "1234\t", "1234\t")]
		[InlineData(Databar.Code128CharacterSets.C, "12\t\r34", "12\t\r34")]
		[InlineData(Databar.Code128CharacterSets.C, "123\t4", "0123\t04")]
		[InlineData(Databar.Code128CharacterSets.C, "12\t34\r56\t78\r90", "12\t34\r56\t78\r90")]
		public void Code128FixedSetsEncodeWhatTheSetLacks(Databar.Code128CharacterSets set, string data, string read)
		{
			// In "123\t4", each odd digit run is padded separately: "123" becomes "0123" and "4"
			// becomes "04".
			Assert.Equal(read, ReadSaved(BarcodeFormat.CODE_128, c => { c.Code128Set = set; c.DataToEncode = data; }, ImageFormat.Png));
		}

		/// <summary>
		/// With ApplyTilde a ')' only closes an application identifier and is taken out, so ")"
		/// leaves nothing to encode: start and stop are drawn, as for any data the set cannot hold.
		/// </summary>
		[Fact]
		public void Code128AutoDrawsDataThatTheTildeRulesEmpty()
		{
			using (Databar control = new Databar { ApplyTilde = true, DataToEncode = ")" })
			{
				string path = TestSupport.TempFile("databar", "png");
				using (Bitmap saved = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png))
					Assert.True(HasDarkPixels(saved));
				File.Delete(path);
				// The property keeps ")"; only the encoded form is emptied.
				Assert.Equal(")", control.DataToEncode);
			}
		}

		[Fact]
		public void Code128AutoIsNarrowerThanSetBForRunsOfDigits()
		{
			// Returns the saved image width for the same data in the given set, so the two sets
			// can be compared.
			Func<Databar.Code128CharacterSets, int> width = set =>
			{
				using (Databar control = new Databar { Code128Set = set, DataToEncode = "AB12345678901234CD" })
				{
					string path = TestSupport.TempFile("databar", "png");
					using (Bitmap saved = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png))
					{
						File.Delete(path);
						return saved.Width;
					}
				}
			};
			// Auto can code the 14-digit run "12345678901234" as 7 set C pairs, where set B needs
			// 14 symbols.
			Assert.True(width(Databar.Code128CharacterSets.Auto) < width(Databar.Code128CharacterSets.B));
		}

		[Theory]
		[InlineData(Databar.Symbologies.UPCa, "03600A29145")]
		[InlineData(Databar.Symbologies.UPCa, "")]
		[InlineData(Databar.Symbologies.UPCe, "01234500004")]
		[InlineData(Databar.Symbologies.Ean13, "5901234")]
		[InlineData(Databar.Symbologies.MicroPDF417, "x", 400)]
		[InlineData(Databar.Symbologies.PDF417, "x", 2000)]
		[InlineData(Databar.Symbologies.UPCe, "0425261", 1, 100)]
		public void BadDataShowsTheErrorTextNeverTheSymbolBefore(Databar.Symbologies symbology, string data, int repeat = 1, int compositeDigits = 0)
		{
			// The repeat count makes the data too long for the symbol: 400 "x" for MicroPDF417 and
			// 2000 for PDF417.
			data = string.Concat(Enumerable.Repeat(data, repeat));
			BarcodeReader reader = TestSupport.ReaderFor(BarcodeFormat.UPC_A);
			// With no format limit the reader tries every format it knows, so any readable symbol
			// still on screen would be caught.
			reader.Options.PossibleFormats = null;
			using (Form form = new Form { ClientSize = new Size(1000, 400) })
			{
				// A valid UPC-A is drawn first so that the checks can tell the error text apart
				// from this earlier symbol left in place.
				Databar control = new Databar { SymbologyID = Databar.Symbologies.UPCa, DataToEncode = "03600029145" };
				form.Controls.Add(control);
				form.Show();
				Application.DoEvents();
				string path = TestSupport.TempFile("databar", "png");
				int symbolHeight;
				using (Bitmap good = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png))
					symbolHeight = good.Height;
				control.SymbologyID = symbology;
				control.DataToEncode = data;
				// A composite component too long for the symbol's columns.
				control.CompositeData = "(99)" + new string('1', compositeDigits);
				// CompositeData is always set, but it counts only when compositeDigits is above
				// zero.
				control.IsComposite = compositeDigits > 0;
				Application.DoEvents();
				using (Bitmap screen = TestSupport.Snapshot(control))
				{
					// No decode plus some dark pixels means the error text was drawn rather than a
					// symbol or a blank.
					Assert.Null(reader.Decode(screen));
					Assert.True(HasDarkPixels(screen));
				}
				using (Bitmap saved = TestSupport.SaveAndLoad(control.SaveImageAs, path, ImageFormat.Png))
				{
					File.Delete(path);
					Assert.Null(reader.Decode(saved));
					Assert.True(HasDarkPixels(saved));
					// The error image must be under half the height of the good symbol image.
					Assert.True(saved.Height < symbolHeight / 2);
				}
			}
		}

		[Fact]
		public void PropertyPageEditsSizesInTheUnitAskedAndAppliesTheColours()
		{
			using (Form form = new Form())
			{
				// 2.54 cm is exactly 1 inch, so the dialog should show 1.
				Databar control = new Databar { BarHeightCM = 2.54f };
				form.Controls.Add(control);
				form.Show();
				float shown = 0;
				string title = null;
				Assert.True(TestSupport.UseDialogWhenItOpens<frmBarcodeProperties>(() => control.ShowPropertiesDialogBox(supportedUnits.inch), page =>
				{
					object copy = TestSupport.Find<PropertyGrid>(page, "grid").SelectedObject;
					PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(copy);
					shown = (float)properties["BarHeightCM"].GetValue(copy);
					title = page.Text;
					properties["BarHeightCM"].SetValue(copy, 0.5f);
					properties["ForeColor"].SetValue(copy, Color.Red);
					TestSupport.Find<Button>(page, "butOK").PerformClick();
				}));
				// The copy in the grid holds the value in inches, even under the name BarHeightCM.
				Assert.Equal(1f, shown, 4);
				Assert.Contains("inch", title);
				// The 0.5 inch entered comes back as 0.5·2.54 = 1.27 cm.
				Assert.Equal(1.27f, control.BarHeightCM, 4);
				Assert.Equal(Color.Red, control.ForeColor);
			}
		}
	}
}
