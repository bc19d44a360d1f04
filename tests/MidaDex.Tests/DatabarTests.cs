using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MidaDex.Windows.Forms.Databar_Barcode;
using MidaDex.Windows.Forms.Databar_Barcode.PropertyPage;
using Xunit;
using ZXing;
using ZXing.Common;

namespace MidaDex.Tests
{
	public class DatabarTests
	{
		/// <summary>
		/// A reader of one format; for UPC/EAN, addOn names the add-on length it must also read.
		/// </summary>
		static BarcodeReader Reader(BarcodeFormat format, int addOn = 0)
		{
			BarcodeReader reader = TestSupport.ReaderFor(format);
			reader.AutoRotate = true;
			if (addOn != 0)
				reader.Options.AllowedEANExtensions = new[] { addOn };
			return reader;
		}

		/// <summary>
		/// Decodes what render draws; a random DEMO mark can spoil one draw, so a failed read is
		/// tried again in the next second.
		/// </summary>
		static Result Decode(BarcodeReader reader, Func<Bitmap> render)
		{
			return TestSupport.ReadRetryingEachSecond(() => TestSupport.DecodeDrawing(reader, render), r => r != null, 6);
		}

		static string AddOn(Result result)
		{
			return result.ResultMetadata != null && result.ResultMetadata.ContainsKey(ResultMetadataType.UPC_EAN_EXTENSION) ? result.ResultMetadata[ResultMetadataType.UPC_EAN_EXTENSION].ToString() : "";
		}

		/// <summary>
		/// A Databar on a shown form, set up by setUp, decoded from what it draws.
		/// </summary>
		static Result DecodeOnForm(BarcodeReader reader, Action<Databar> setUp)
		{
			using (Form form = new Form { ClientSize = new Size(900, 700) })
			{
				Databar control = new Databar();
				form.Controls.Add(control);
				control.XDimensionCM = 0.06f;
				setUp(control);
				form.Show();
				Application.DoEvents();
				return Decode(reader, () => TestSupport.Snapshot(control));
			}
		}

		/// <summary>
		/// A Databar, set up by setUp, decoded from the image SaveImageAs writes.
		/// </summary>
		static Result DecodeSaved(BarcodeReader reader, Action<Databar> setUp, ImageFormat format)
		{
			using (Databar control = new Databar())
			{
				setUp(control);
				string path = TestSupport.TempFile("databar", format.ToString().ToLowerInvariant());
				try
				{
					return Decode(reader, () => TestSupport.SaveAndLoad(control.SaveImageAs, path, format));
				}
				finally
				{
					File.Delete(path);
				}
			}
		}

		[Fact]
		public void FormDrawsCode128InEachSetAndRotation()
		{
			BarcodeReader reader = Reader(BarcodeFormat.CODE_128);
			Assert.Equal("MidaDex 128 auto", DecodeOnForm(reader, c => c.DataToEncode = "MidaDex 128 auto").Text);
			Assert.Equal("UPPER CASE 12", DecodeOnForm(reader, c => { c.Code128Set = Databar.Code128CharacterSets.A; c.DataToEncode = "UPPER CASE 12"; }).Text);
			Assert.Equal("lower case b", DecodeOnForm(reader, c => { c.Code128Set = Databar.Code128CharacterSets.B; c.DataToEncode = "lower case b"; }).Text);
			Assert.Equal("123456", DecodeOnForm(reader, c => { c.Code128Set = Databar.Code128CharacterSets.C; c.DataToEncode = "123456"; }).Text);
			foreach (Databar.RotationAngles angle in Enum.GetValues(typeof(Databar.RotationAngles)))
			{
				Assert.Equal("turned " + (int)angle, DecodeOnForm(reader, c => { c.RotationAngle = angle; c.CaptionAbove = "Above"; c.CaptionBelow = "Below"; c.DataToEncode = "turned " + (int)angle; }).Text);
			}
		}
	}
}
