using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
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
			System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
			closer.Tick += (s, e) => ClickInOpenForm<DemoForm.frmDemo>("&Close");
			closer.Start();
			Control417 control = new Control417();
			closer.Stop();
			closer.Dispose();
			return control;
		}

		static void ClickInOpenForm<T>(string buttonText) where T : Form
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (f is T && f.Visible)
				{
					AllControls(f).OfType<Button>().First(b => b.Text == buttonText).PerformClick();
				}
			}
		}

		static IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control child in AllControls(c))
				{
					yield return child;
				}
			}
		}

		/// <summary>
		/// Decodes what render draws. The evaluation banner over the symbol is drawn on a draw seeded
		/// with the clock second, so a failed read is tried again in the next second.
		/// </summary>
		static Result Decode(Func<Bitmap> render)
		{
			BarcodeReader reader = new BarcodeReader { AutoRotate = true };
			reader.Options.PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.PDF_417 };
			reader.Options.TryHarder = true;
			for (int attempt = 0; attempt < 6; attempt++)
			{
				using (Bitmap bm = render())
				{
					Result r = reader.Decode(bm);
					if (r != null)
					{
						return r;
					}
				}
				Thread.Sleep(1010 - DateTime.Now.Millisecond);
			}
			return null;
		}

		static Result DecodeOnForm(Action<Control417> setUp)
		{
			using (Form form = new Form { ClientSize = new Size(900, 900) })
			{
				Control417 control = NewControl();
				form.Controls.Add(control);
				setUp(control);
				form.Show();
				Application.DoEvents();
				return Decode(() =>
				{
					Bitmap bm = new Bitmap(control.Width, control.Height);
					control.DrawToBitmap(bm, new Rectangle(0, 0, bm.Width, bm.Height));
					return bm;
				});
			}
		}

		[Fact]
		public void FormDrawsDataToEncodeAsASymbolThatDecodesBack()
		{
			string text = "MidaDex PDF417, text mode: 12345678901234567890 and more";
			Assert.Equal(text, DecodeOnForm(c => c.DataToEncode = text).Text);
			string binary = "\u0000\u0001\u00ff\u0080 bytes \u00e9";
			Assert.Equal(binary, DecodeOnForm(c => { c.PDFMode = PDF417Modes.Binary; c.DataToEncode = binary; }).Text);
			Assert.Equal("0123456789012345", DecodeOnForm(c => { c.PDFMode = PDF417Modes.Numeric; c.DataToEncode = "0123456789012345"; }).Text);
			Assert.Equal("fixed", DecodeOnForm(c => { c.PDFColumns = 5; c.PDFRows = 20; c.DataToEncode = "fixed"; }).Text);
			for (int level = 0; level <= 8; level++)
			{
				Result r = DecodeOnForm(c => { c.PDFErrorCorrectionLevel = level; c.DataToEncode = "level " + level; });
				Assert.Equal("level " + level, r.Text);
				Assert.Equal(level.ToString(), r.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL].ToString());
			}
			Assert.Equal("truncated", DecodeOnForm(c => { c.Truncated = true; c.DataToEncode = "truncated"; }).Text);
			Result macro = DecodeOnForm(c => { c.MacroPDFEnable = true; c.MacroPDFSegmentIndex = 3; c.MacroPDFFileID = 45; c.MacroPDFLastSegment = true; c.DataToEncode = "segment 4"; });
			PDF417ResultMetadata fields = (PDF417ResultMetadata)macro.ResultMetadata[ResultMetadataType.PDF417_EXTRA_METADATA];
			Assert.Equal("segment 4", macro.Text);
			Assert.Equal(3, fields.SegmentIndex);
			Assert.Equal("045", fields.FileId);
			Assert.True(fields.IsLastSegment);
			foreach (RotationAngles angle in Enum.GetValues(typeof(RotationAngles)))
			{
				Assert.Equal("turned " + angle, DecodeOnForm(c => { c.RotationAngle = angle; c.CaptionAbove = "Above"; c.CaptionBelow = "Below"; c.DataToEncode = "turned " + angle; }).Text);
			}
		}
	}
}
