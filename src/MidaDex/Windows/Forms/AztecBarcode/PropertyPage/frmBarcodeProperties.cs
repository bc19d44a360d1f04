using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NumberBox = MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox;


namespace MidaDex.Windows.Forms.AztecBarcode.PropertyPage
{
	//Class to edit the barcode properties
	public partial class frmBarcodeProperties : Form
	{
		/// <summary>
		/// Gap in pixels that the align helpers leave between a label and the control it is placed
		/// against.
		/// </summary>
		public static int ConstantGapSizeBetweenControls = 4;
		internal TabPage tpPositionAndValue;
		private TextBox txDataToEncode;
		private Label lblDataToEncode;
		private TabPage tpColor;
		private System.ComponentModel.IContainer components;
		private ColorDialog colorDialog1;
		public ToolTip toolTip1;
		internal CheckBox ckTransparent;
		internal Button butBackgroundColor;
		internal Button butBarCodeColor;
		private Color tmpBarColor;
		private Color tmpBarBackColor;
		internal PictureBox PictureBox1;
		private TabPage tpBottomCaption;
		private TabPage tpTopCaption;
		internal Label lblUpperCaptionColor;
		internal TextBox txtUpperCaption;
		internal Button cmdSetUpperColor;
		internal ComboBox cboUpperAlignment;
		private FontDialog fontDialog1;
		internal System.Windows.Forms.Label lblUpperCaptionFont;
		internal Button cmdCaptionFontBottom;
		internal Button cmdUpperCaptionFont;
		private TextBox txtBottomCaption;
		internal Label lblTopCaptionSpaceUnit;
		internal Label lblBottomCaptionSpaceUnit;
		internal Label lblUpperCaptSpace;
		internal Label lblBottomCaptFont;
		private Label lblBottCaptSpace;
		private Label lblBottomCaptionColor;
		private Label lblBotCaptColor;
		private Button cmdSetBottomColor;
		private ComboBox cboBottomAlignment;
		private Label lblBottomCaptionAlign;
		private Label lblBottomCaption;
		internal Label lblUpperCaptColor;
		internal Label lblUpperCaptAlign;
		internal Label lblTopCaption;
		private Color tmpTextColor;
		protected ComboBox cmbAngle;
		protected TabControl TabControl1;
		protected NumberBox nbTop;
		protected NumberBox nbLeft;
		protected Label lblTopUnits;
		protected Label lblLeftUnits;
		protected Label lblAngle;
		protected Label lblTop;
		protected Label lblLeft;
		protected Button butApply;
		protected Button butCancel;
		protected Button butOK;
		protected NumberBox nbUpperSpace;
		protected NumberBox nbBottomSpace;
		private supportedUnits mUnits;
		private TabPage tpAZTEC;
		internal NumericUpDown nudAztecNumberOfSymbols;
		internal CheckBox ckAztecApplyTilde;
		internal Label lblAztecNumberOfSymbols;
		internal Label lblAztecMessageAppend;
		internal Label lblAztecApplyTilde;
		private TextBox txAztecMessageAppend;
		internal Label lblAztecErrorCorrectionLevel;
		private ComboBox cmboAztecErrorCorrectionLevel;
		private TabPage tbSize;
		internal NumberBox nbAztecXDim;
		internal NumberBox nbAztecTopMargin;
		internal NumberBox nbAztecLeftMargin;
		internal Label lblAztecXDimUnits;
		internal Label lblAztecXDim;
		internal Label lblAztecLeftMarginUnits;
		internal Label lblAztecTopMarginUnits;
		internal Label lblAztecLeftMargin;
		internal Label lblAztecTopMargin;
		private ComboBox cmboAztecEncodingMode;
		internal Label lblAztecEncodingMode;
		private bool blnShowCaptions = true;
		private bool blnInvalidDataToEncode = false;
		private Font TopFont = null;
		private Font BottomFont = null;

		/// <summary>
		/// The barcode being edited. Nothing is written to it until Apply or OK, except through the
		/// caption and font dialogs' starting values.
		/// </summary>
		private AztecBarcode mBarcode = null;
		private string lastAngle = "";

		//required because of the following initialization code
		//samples do a default conctructor followed by initialize component
		// and specify the prop class source according to that
		public frmBarcodeProperties(AztecBarcode srcBarCode, bool Captions)
		{
			// Buttons are repositioned on every resize so they stay right-aligned under the tab
			// control.
			this.Resize += new EventHandler(frmBarcodeProperties_Resize);
			InitializeComponent();
			// Pressing Enter anywhere on the form triggers OK, which applies and then hides.
			this.AcceptButton = this.butOK;
			mBarcode = srcBarCode;
			this.blnShowCaptions = Captions;
			this.cmbAngle.Text = this.cmbAngle.Text;
			// With captions off, both caption tabs are removed. Their values are then neither
			// loaded (see ReInitializePropertyPageValues) nor applied (see butApply_Click).
			if (!this.blnShowCaptions)
			{
				this.TabControl1.Controls.Remove(this.tpBottomCaption);
				this.TabControl1.Controls.Remove(this.tpTopCaption);
			}
		}

		public frmBarcodeProperties()
		{
			InitializeComponent();
		}

		//Overriden dispose to clean up objects
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			// The reference to the barcode is dropped so the form keeps nothing alive after
			// disposal.
			mBarcode = null;
			base.Dispose(disposing);
		}

		public TabPage get_PositionValueTabPage()
		{
			return this.tpPositionAndValue;
		}

		public TabPage get_AZTECTabPage()
		{
			return this.tpAZTEC;
		}

		public TabPage get_ColorTabPage()
		{
			return this.tpColor;
		}

		public TabPage get_BottomCaptionTabPage()
		{
			return this.tpBottomCaption;
		}

		public TabPage get_TopCaptionTabPage()
		{
			return this.tpTopCaption;
		}

		private void updateComponentPreviewAngle()
		{
			try
			{
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error updateComponentPreviewAngle", ex);
			}
		}

		private void cmbAngle_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			updateComponentPreviewAngle();
		}

		//////// BUTTON EVENTS ///////////////////
		//For Property Pages colorchanges do
		//not change until either OK or Apply is hit

		//Sets Background Color
		private void butBackgroundColor_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Colors go only into the temporary fields here and reach the barcode in
				// apply_ColorProperites. Cancel therefore leaves the barcode untouched.
				this.colorDialog1.Color = this.tmpBarBackColor;
				if (colorDialog1.ShowDialog(this) == DialogResult.OK) this.tmpBarBackColor = colorDialog1.Color;
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during butBackgroundColor_Click", ex);
			}
		}

		//Sets Barcode Color
		private void butBarCodeColor_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				this.colorDialog1.Color = this.tmpBarColor;
				if (colorDialog1.ShowDialog(this) == DialogResult.OK) this.tmpBarColor = colorDialog1.Color;
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during butBarCodeColor_Click", ex);
			}
		}

		private void butTextColor_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				this.colorDialog1.Color = this.tmpTextColor;
				if (colorDialog1.ShowDialog(this) == DialogResult.OK) this.tmpTextColor = colorDialog1.Color;
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during butBarCodeColor_Click", ex);
			}
		}
		/// <summary>
		/// Returns the rotation angle string
		/// </summary>
		/// <returns></returns>
		private string GetRotationAngleValue()
		{
			string selectedAngle = "0";

			// Any angle not listed falls through to "0", so the combo always gets one of its four
			// items.
			if ((mBarcode.RotationAngle == RotationAngles.Zero_Degrees))
				selectedAngle = "0";
			else if ((mBarcode.RotationAngle == RotationAngles.Ninety_Degrees))
				selectedAngle = "90";
			else if ((mBarcode.RotationAngle == RotationAngles.One_Hundred_Eighty_Degrees))
				selectedAngle = "180";
			else if ((mBarcode.RotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees))
				selectedAngle = "270";

			return selectedAngle;
		}
		/// <summary>
		/// Returns the properties of the current barcode to the prop pages
		/// </summary>
		/// <param name="units"></param>
		/// <remarks></remarks>
		public void ReInitializePropertyPageValues(supportedUnits units)
		{
			//NOTE: Proper order of UI updates here is important,
			//	1) alignLabelLeftOfControl(lblAztecEncodingMode, cmboAztecEncodingMode);
			//  2) MUST update all values of specific control
			//	3) Any further positioning/aligning of other control MUST be after values are updated
			try
			{
				// The units are kept for the apply methods, which convert the edited text back
				// from these same units. Loading in one unit and applying in another would rescale
				// every value.
				mUnits = units;
				alignLabelLeftOfControl(lblAztecEncodingMode, cmboAztecEncodingMode);
				alignLabelLeftOfControl(lblAztecErrorCorrectionLevel, cmboAztecErrorCorrectionLevel);
				alignLabelLeftOfControl(lblAztecNumberOfSymbols, nudAztecNumberOfSymbols);
				alignLabelLeftOfControl(lblAztecMessageAppend, txAztecMessageAppend);
				alignLabelLeftOfControl(lblAztecApplyTilde, ckAztecApplyTilde);

				alignLabelLeftOfControl(lblAztecXDim, nbAztecXDim);
				alignLabelLeftOfControl(lblAztecTopMargin, nbAztecTopMargin);
				alignLabelLeftOfControl(lblAztecLeftMargin, nbAztecLeftMargin);


				alignLabelRightOfControl(lblAztecXDimUnits, nbAztecXDim);
				alignLabelRightOfControl(lblAztecTopMarginUnits, nbAztecTopMargin);
				alignLabelRightOfControl(lblAztecLeftMarginUnits, nbAztecLeftMargin);

				if ((mBarcode != null))
				{
					// Left and Top are pixels at 96 per inch. Multiplying by 72/96 gives points
					// before converting to the display units, for example 96 px gives 72 pt, which
					// is 1 inch. The arithmetic is in float, so 10 px gives 720/96 = 7.5.
					nbLeft.Text = UnitConverter.PointsToUnits((mBarcode.Left * 72f / 96), units).ToString();
					nbTop.Text = UnitConverter.PointsToUnits((mBarcode.Top * 72f / 96), units).ToString();
					lblLeftUnits.Text = UnitConverter.UnitsName(units);
					lblTopUnits.Text = UnitConverter.UnitsName(units);
					cmbAngle.Text = GetRotationAngleValue();
					txDataToEncode.Text = mBarcode.DataToEncode;
					// In inches the X dimension is shown in mils, thousandths of an inch. For
					// example, 0.0254 cm is 0.01 inch and displays as 10.
					if (units == supportedUnits.inch)
					{
						nbAztecXDim.Text = (CMToUnits(mBarcode.XDimensionCM, units) * 1000).ToString();
					}
					else
					{
						nbAztecXDim.Text = CMToUnits(mBarcode.XDimensionCM, units).ToString();
					}
					nbAztecLeftMargin.Text = CMToUnits(mBarcode.LeftMarginCM, units).ToString();
					nbAztecTopMargin.Text = CMToUnits(mBarcode.TopMarginCM, units).ToString();
					if (units == supportedUnits.inch)
					{
						lblAztecXDimUnits.Text = "mils";
					}
					else
					{
						lblAztecXDimUnits.Text = UnitConverter.UnitsName(units);
					}
					lblAztecLeftMarginUnits.Text = UnitConverter.UnitsName(units);
					lblAztecTopMarginUnits.Text = UnitConverter.UnitsName(units);
				}

				if ((this.blnShowCaptions)) LoadCaptionValues(units);

				// These reads use mBarcode without the null check above. They run whenever the
				// form was built with a barcode.
				this.ckAztecApplyTilde.Checked = mBarcode.ApplyTilde;
				// NumericUpDown throws if the value is outside its Minimum of 1 and its Maximum.
				// The catch below then skips every later step, leaving colors and preview not
				// reloaded.
				this.nudAztecNumberOfSymbols.Value = mBarcode.NumberOfSymbols;
				this.txAztecMessageAppend.Text = mBarcode.MessageAppend;
				// The list holds the levels 5 to 95, so level 0 (automatic) and any level outside
				// the list select nothing.
				this.cmboAztecErrorCorrectionLevel.SelectedIndex = this.cmboAztecErrorCorrectionLevel.FindStringExact(mBarcode.ErrorCorrectionLevel.ToString());
				// The case order must match the combo items Auto, Byte, Text, Numeric. An unlisted
				// mode leaves the previous selection in place.
				switch (mBarcode.EncodingMode)
				{
					case EncodingModes.Auto:
						this.cmboAztecEncodingMode.SelectedIndex = 0;
						break;
					case EncodingModes.Byte:
						this.cmboAztecEncodingMode.SelectedIndex = 1;
						break;
					case EncodingModes.Text:
						this.cmboAztecEncodingMode.SelectedIndex = 2;
						break;
					case EncodingModes.Numeric:
						this.cmboAztecEncodingMode.SelectedIndex = 3;
						break;
				}


				// Colors are compared by Name. A color created from ARGB values with the same
				// channels as Transparent does not match.
				if ((mBarcode.BackColor.Name == System.Drawing.Color.Transparent.Name)) ckTransparent.Checked = true; else ckTransparent.Checked = false;
				tmpBarBackColor = mBarcode.BackColor;
				tmpBarColor = mBarcode.ForeColor;
				if ((this.PictureBox1 != null))
				{
					UpdatePictureBox();
				}
				// Remembers the angle shown after loading, so later code can tell whether the user
				// changed it.
				lastAngle = this.cmbAngle.Text;
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error ReInitializePropertyPageValues", ex);
			}
		}

		private void UpdatePictureBoxStretched()
		{
			// The preview bitmap is the picture box's size, and the EMF is stretched over all of
			// it without keeping its aspect ratio.
			Bitmap newImage = new Bitmap(PictureBox1.Width, PictureBox1.Height);
			Graphics g = Graphics.FromImage(newImage);

			//if the data to encode is valid
			if (!blnInvalidDataToEncode)
			{
				try
				{
					g.DrawImage(mBarcode.IndependentEMF, 0, 0, PictureBox1.Width, PictureBox1.Height);
				}
				catch
				{
					// If drawing the EMF throws, the error text is shown in place of the barcode
					// instead of leaving a stale image.
					g.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(Color.Black), new RectangleF(0, 0, PictureBox1.Width, PictureBox1.Height));
				}
				finally
				{
					g.Dispose();
					// The old bitmap is disposed before it is replaced, so repeated previews do
					// not pile up GDI handles.
					if ((PictureBox1.Image != null)) PictureBox1.Image.Dispose();
					this.PictureBox1.Image = newImage;
				}
			}
			else
			{
				g.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(Color.Black), new RectangleF(0, 0, PictureBox1.Width, PictureBox1.Height));
				g.Dispose();
				if ((PictureBox1.Image != null)) PictureBox1.Image.Dispose();
				this.PictureBox1.Image = newImage;
			}
		}

		private void UpdatePictureBox()
		{
			//This function is used to stretch preview bitmap to fit the picturebox
			//It increses or decreases image size and centers it in picturebox
			//Least margin of picturebox is used to stretch preview bitmap
			float drawnHeight;
			float drawnWidth;

			// The longer side of the EMF decides which side of the picture box is filled. The
			// other side is scaled, and the result is centred using (box size - drawn size) / 2.
			if (mBarcode.IndependentEMF.Width > mBarcode.IndependentEMF.Height)
			{
				drawnWidth = PictureBox1.Width;
				if (drawnWidth > mBarcode.Width) //if picturebox width is greater than barcode width
					drawnHeight = ((drawnWidth * mBarcode.IndependentEMF.Height) / mBarcode.IndependentEMF.Width);
				else //if picturebox width is less than barcode width
					drawnHeight = ((drawnWidth * mBarcode.IndependentEMF.Height) / mBarcode.IndependentEMF.Width);
			}
			else
			{
				drawnHeight = PictureBox1.Height;
				if (drawnHeight > mBarcode.Height) //if picturebox height is greater than barcode height
					drawnWidth = ((drawnHeight * mBarcode.IndependentEMF.Width) / mBarcode.IndependentEMF.Height);
				else //if picturebox height is less than barcode height
					drawnWidth = ((drawnHeight * mBarcode.IndependentEMF.Width) / mBarcode.IndependentEMF.Height);
			}
			Bitmap newImage = new Bitmap(PictureBox1.Width, PictureBox1.Height);
			Graphics g = Graphics.FromImage(newImage);
			//if the data to encode is valid
			if (!blnInvalidDataToEncode)
			{
				try
				{
					// The image is centred. For example, in a 104 px box with a drawn width of 80,
					// it starts at x = 12.
					g.DrawImage(mBarcode.IndependentEMF, (PictureBox1.Width - drawnWidth) / 2, (PictureBox1.Height - drawnHeight) / 2, drawnWidth, drawnHeight);
				}
				catch
				{
					g.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(Color.Black), new RectangleF(0, 0, PictureBox1.Width, PictureBox1.Height));
				}
				finally
				{
					g.Dispose();
					if ((PictureBox1.Image != null)) PictureBox1.Image.Dispose();
					this.PictureBox1.Image = newImage;
				}
			}
			else
			{
				g.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(Color.Black), new RectangleF(0, 0, PictureBox1.Width, PictureBox1.Height));
				g.Dispose();
				if ((PictureBox1.Image != null)) PictureBox1.Image.Dispose();
				this.PictureBox1.Image = newImage;
			}
		}

		private void LoadCaptionValues(supportedUnits units)
		{
			// Caption spaces are stored in cm and shown in the chosen units.
			this.txtBottomCaption.Text = mBarcode.CaptionBelow;
			string alignment = mBarcode.CaptionBottomAlignment.ToString();
			lblBottomCaptionSpaceUnit.Text = UnitConverter.UnitsName(units);
			lblTopCaptionSpaceUnit.Text = UnitConverter.UnitsName(units);
			//load captions with right unit
			if (units == supportedUnits.inch)
			{
				this.nbUpperSpace.Text = CMToUnits(mBarcode.CaptionTopSpace, units).ToString();
				this.nbBottomSpace.Text = CMToUnits(mBarcode.CaptionBottomSpace, units).ToString();
			}
			else
			{
				// For cm the stored values are shown as they are. Lines further down overwrite
				// both boxes with converted values for every unit anyway.
				this.nbUpperSpace.Text = mBarcode.CaptionTopSpace.ToString();
				this.nbBottomSpace.Text = mBarcode.CaptionBottomSpace.ToString();
			}
			//Get the name of the string
			if (alignment == System.Drawing.StringAlignment.Near.ToString())
			{
				alignment = "Left";
			}
			else if (alignment == System.Drawing.StringAlignment.Far.ToString())
			{
				alignment = "Right";
			}
			// FindString matches by prefix and returns -1 when nothing matches. Index -1 clears
			// the selection, which apply_CaptionProperties cannot read.
			this.cboBottomAlignment.SelectedIndex = this.cboBottomAlignment.FindString(alignment);
			// The color swatch label carries the chosen color in ForeColor.
			// apply_CaptionProperties reads it back from there.
			this.lblBottomCaptionColor.ForeColor = mBarcode.CaptionBottomColor;
			this.lblBottomCaptionColor.BackColor = mBarcode.CaptionBottomColor;
			nbBottomSpace.Text = CMToUnits(mBarcode.CaptionBottomSpace, units).ToString();
			toolTip1.SetToolTip(this.cmdCaptionFontBottom, "Currently bottom caption font is " + mBarcode.CaptionFontBelow.Name + ", " + mBarcode.CaptionFontBelow.Size);

			this.txtUpperCaption.Text = mBarcode.CaptionAbove;
			alignment = this.mBarcode.CaptionTopAlignment.ToString();
			if (alignment == System.Drawing.StringAlignment.Near.ToString())
			{
				alignment = "Left";
			}
			else if (alignment == System.Drawing.StringAlignment.Far.ToString())
			{
				alignment = "Right";
			}
			this.cboUpperAlignment.SelectedIndex = this.cboUpperAlignment.FindString(alignment);
			this.lblUpperCaptionColor.ForeColor = mBarcode.CaptionTopColor;
			this.lblUpperCaptionColor.BackColor = mBarcode.CaptionTopColor;
			nbUpperSpace.Text = CMToUnits(mBarcode.CaptionTopSpace, units).ToString();
			toolTip1.SetToolTip(this.cmdUpperCaptionFont, "Currently upper caption font is " + mBarcode.CaptionFontAbove.Name + ", " + mBarcode.CaptionFontAbove.Size);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Closing is cancelled and the form only hides, so the same instance and its controls
			// are reused the next time it is shown.
			e.Cancel = true;
			this.Hide();
		}

		//Modal
		public void showPropertyDialogBox()
		{
			showPropertyDialogBox(supportedUnits.cm);
		}

		//Modal
		public void showPropertyDialogBox(supportedUnits units)
		{
			ReInitializePropertyPageValues(units);
			// Always opens on the first tab, whichever tab was last shown.
			TabControl1.SelectedIndex = 0;
			// this (the form) is the visible object
			this.ShowDialog();
		}

		//Common Button Events

		private void butApply_Click(System.Object sender, System.EventArgs e)
		{
			//Applies changes to the barcode

			mBarcode.DoPaint = false;
			//assume valid barcode
			blnInvalidDataToEncode = false;
			// Painting is off while the properties are set, so the control does not redraw after
			// each one. It is turned back on before the preview is rebuilt from the new EMF.
			try
			{
				apply_ColorProperites();
				// Position is converted back with the units remembered at load time: units to points,
				// then times 96/72 to pixels. For example, 1 inch gives 72 pt, which gives 96 px.
				// Convert.ToInt32 rounds to the nearest whole pixel.
				apply_PositionAndValueProperites();
				if (this.blnShowCaptions) apply_CaptionProperties();
				apply_AZTEC_Properties();
				updateComponentPreviewAngle();
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during butApply_Click", ex);
			}
			finally
			{
				mBarcode.DoPaint = true;
			}

			// The preview is rebuilt after painting is back on, so it reflects the values just
			// applied.
			UpdatePictureBox();
		}

		private void butOK_Click(System.Object sender, System.EventArgs e)
		{
			//applies and hides the dialog
			butApply_Click(null, null);
			// Hiding ends ShowDialog without disposing the form.
			this.Hide();
		}

		private void butCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Hide();
		}

		public void apply_PositionAndValueProperites()
		{
			mBarcode.Location = new Point(System.Convert.ToInt32(((UnitConverter.UnitsToPoints(System.Convert.ToSingle(nbLeft.Text), mUnits) * 96f) / 72f)), System.Convert.ToInt32(((UnitConverter.UnitsToPoints(System.Convert.ToSingle(nbTop.Text), mUnits) * 96f) / 72f)));

			// The combo is a DropDownList, so its text is always one of these four strings or
			// empty. Empty leaves the angle unchanged.
			switch (cmbAngle.Text)
			{
				case "0":
					mBarcode.RotationAngle = RotationAngles.Zero_Degrees;
					break;
				case "90":
					mBarcode.RotationAngle = RotationAngles.Ninety_Degrees;
					break;
				case "180":
					mBarcode.RotationAngle = RotationAngles.One_Hundred_Eighty_Degrees;
					break;
				case "270":
					mBarcode.RotationAngle = RotationAngles.Two_Hundred_Seventy_Degrees;
					break;
			}
			mBarcode.DataToEncode = txDataToEncode.Text;
		}

		public void apply_AZTEC_Properties()
		{
			mBarcode.NumberOfSymbols = (int)this.nudAztecNumberOfSymbols.Value;
			mBarcode.ApplyTilde = this.ckAztecApplyTilde.Checked;
			// The selected text is the level. With nothing selected, -1 is passed through and
			// the barcode clamps it to 0 (automatic).
			mBarcode.ErrorCorrectionLevel = this.cmboAztecErrorCorrectionLevel.SelectedIndex < 0 ? -1 : int.Parse(this.cmboAztecErrorCorrectionLevel.Text);
			mBarcode.MessageAppend = this.txAztecMessageAppend.Text;
			switch (this.cmboAztecEncodingMode.SelectedIndex)
			{
				case 0:
					mBarcode.EncodingMode = EncodingModes.Auto;
					break;
				case 1:
					mBarcode.EncodingMode = EncodingModes.Byte;
					break;
				case 2:
					mBarcode.EncodingMode = EncodingModes.Text;
					break;
				case 3:
					mBarcode.EncodingMode = EncodingModes.Numeric;
					break;
			}

			// A zero or negative X dimension is rejected with a message. The margins below are
			// still applied.
			if (System.Convert.ToSingle(nbAztecXDim.Value.Value) > 0)
			{
				// Inch input is in mils, so dividing by 1000 gives inches before the cm
				// conversion. For example, 10 mils gives 0.01 inch, which is 0.0254 cm.
				if (mUnits == supportedUnits.inch)
					mBarcode.XDimensionCM = UnitsToCM(System.Convert.ToSingle(nbAztecXDim.Value.Value), mUnits) / 1000f;
				else
					mBarcode.XDimensionCM = UnitsToCM(System.Convert.ToSingle(nbAztecXDim.Value.Value), mUnits);
			}
			else
			{
				MessageBox.Show("Error: Bad input for XDimensions value: Size not changed");
			}

			mBarcode.LeftMarginCM = UnitsToCM(System.Convert.ToSingle(nbAztecLeftMargin.Value.Value), mUnits);
			mBarcode.TopMarginCM = UnitsToCM(System.Convert.ToSingle(nbAztecTopMargin.Value.Value), mUnits);
		}

		public void apply_CaptionProperties()
		{
			mBarcode.CaptionAbove = this.txtUpperCaption.Text;
			// SelectedItem must not be null here, or ToString throws. LoadCaptionValues must have
			// found a matching item first.
			if (this.cboUpperAlignment.SelectedItem.ToString() == "Center")
				mBarcode.CaptionTopAlignment = System.Drawing.StringAlignment.Center;
			else if (this.cboUpperAlignment.SelectedItem.ToString() == "Left")
				mBarcode.CaptionTopAlignment = System.Drawing.StringAlignment.Near;
			else if (this.cboUpperAlignment.SelectedItem.ToString() == "Right")
				mBarcode.CaptionTopAlignment = System.Drawing.StringAlignment.Far;
			mBarcode.CaptionTopColor = this.lblUpperCaptionColor.ForeColor;
			// A null font means the user never opened the font dialog, and the barcode keeps its
			// current font.
			if ((TopFont != null))
			{
				mBarcode.CaptionFontAbove = TopFont;
				toolTip1.SetToolTip(this.cmdUpperCaptionFont, "Currently top caption font is " + mBarcode.CaptionFontAbove.Name + ", " + mBarcode.CaptionFontAbove.Size);
			}
			mBarcode.CaptionBelow = this.txtBottomCaption.Text;
			if (this.cboBottomAlignment.SelectedItem.ToString() == "Center")
				mBarcode.CaptionBottomAlignment = System.Drawing.StringAlignment.Center;
			else if (this.cboBottomAlignment.SelectedItem.ToString() == "Left")
				mBarcode.CaptionBottomAlignment = System.Drawing.StringAlignment.Near;
			else if (this.cboBottomAlignment.SelectedItem.ToString() == "Right")
				mBarcode.CaptionBottomAlignment = System.Drawing.StringAlignment.Far;
			mBarcode.CaptionBottomColor = this.lblBottomCaptionColor.ForeColor;
			// Spaces are converted back to cm, the unit the barcode stores them in.
			mBarcode.CaptionBottomSpace = UnitsToCM(System.Convert.ToSingle(nbBottomSpace.Text), mUnits);
			mBarcode.CaptionTopSpace = UnitsToCM(System.Convert.ToSingle(nbUpperSpace.Text), mUnits);
			if ((this.BottomFont != null))
			{
				mBarcode.CaptionFontBelow = this.BottomFont;
				toolTip1.SetToolTip(this.cmdCaptionFontBottom, "Currently bottom caption font is " + mBarcode.CaptionFontBelow.Name + ", " + mBarcode.CaptionFontBelow.Size);
			}
		}

		public void apply_ColorProperites()
		{
			// Transparent is only kept when the check box is ticked. Otherwise it is replaced with
			// White.
			if ((tmpBarBackColor.Name == System.Drawing.Color.Transparent.Name) && !(ckTransparent.Checked)) mBarcode.BackColor = System.Drawing.Color.White; else mBarcode.BackColor = tmpBarBackColor;
			mBarcode.ForeColor = tmpBarColor;

		}
		private float CMToUnits(float cmValue, supportedUnits units)
		{
			// Converts through points. For example, 2.54 cm gives 72 pt, which gives 1 inch.
			return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints(cmValue, supportedUnits.cm), units);
		}

		//This is used as a scaling function
		// it changes x values to cm
		private float UnitsToCM(float unitsValue, supportedUnits units)
		{
			// Inverse of CMToUnits. For example, 1 inch gives 72 pt, which gives 2.54 cm.
			return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints(unitsValue, units), supportedUnits.cm);
		}

		private void cmdSetUpperColor_Click(System.Object sender, System.EventArgs e)
		{
			// The dialog starts from the barcode's color, not from the swatch, so a color picked
			// earlier but not yet applied is not its starting point.
			colorDialog1.Color = mBarcode.CaptionTopColor;
			colorDialog1.ShowDialog();
			this.lblUpperCaptionColor.ForeColor = colorDialog1.Color;
			this.lblUpperCaptionColor.BackColor = colorDialog1.Color;
		}

		private void cmdCaptionFont_Click(object sender, System.EventArgs e)
		{
			fontDialog1.Font = mBarcode.CaptionFontAbove;
			fontDialog1.ShowDialog();
			// The font is held until Apply. The tooltip still names the barcode's current font,
			// which has not changed yet.
			TopFont = fontDialog1.Font;
			toolTip1.SetToolTip(this.cmdUpperCaptionFont, "Sets the font of the top caption. Currently font is " + mBarcode.CaptionFontAbove.Name + ", " + mBarcode.CaptionFontAbove.Size);
		}

		private void cmdSetLowerColor_Click(System.Object sender, System.EventArgs e)
		{
			colorDialog1.Color = mBarcode.CaptionBottomColor;
			colorDialog1.ShowDialog();
			this.lblBottomCaptionColor.ForeColor = colorDialog1.Color;
			this.lblBottomCaptionColor.BackColor = colorDialog1.Color;
		}

		private void cmdCaptionFontBottom_Click(object sender, System.EventArgs e)
		{
			fontDialog1.Font = mBarcode.CaptionFontBelow;
			fontDialog1.ShowDialog();
			BottomFont = fontDialog1.Font;
			toolTip1.SetToolTip(this.cmdCaptionFontBottom, "Sets the font of the bottom caption. Currently font is " + mBarcode.CaptionFontBelow.Name + ", " + mBarcode.CaptionFontBelow.Size);
		}

		private void frmBarcodeProperties_Resize(System.Object sender, System.EventArgs e)
		{
			// Apply is right-aligned with the tab control, and Cancel and OK follow to its left
			// with 5 px gaps. With the tab control at left 8 and width 328, Apply is at 272,
			// Cancel at 203 and OK at 134.
			butApply.Left = TabControl1.Left + TabControl1.Width - butApply.Width;
			butCancel.Left = butApply.Left - butCancel.Width - 5;
			butOK.Left = butCancel.Left - butOK.Width - 5;
		}

		private void nbLeft_Load(System.Object sender, System.EventArgs e)
		{

		}

		private void frmBarcodeProperties_Load(System.Object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Measures the rendered width of the text in a 1000 by 1000 box. The right edge is rounded
		/// up by one pixel, then truncated. Longer text is clipped to that box.
		/// </summary>
		private static int MeasureDisplayStringWidth(System.Drawing.Graphics graphics, string text, System.Drawing.Font font)
		{
			System.Drawing.StringFormat format = new System.Drawing.StringFormat();
			System.Drawing.RectangleF rect = new System.Drawing.RectangleF(0, 0, 1000, 1000);
			System.Drawing.CharacterRange[] ranges = {new System.Drawing.CharacterRange(0, text.Length)};
			System.Drawing.Region[] regions = new System.Drawing.Region[1];

			format.SetMeasurableCharacterRanges(ranges);

			// One character range covering the whole string yields exactly one region, which is
			// read below.
			regions = graphics.MeasureCharacterRanges(text, font, rect, format);
			rect = regions[0].GetBounds(graphics);

			return (int)(rect.Right + 1.0f);
		}

		////
		//Sub Procedure:  alignLabelLeftWithControl
		//Arguments: [ control to be aligned, control that will set the alignment ]
		//Aligns the left edge of the label with the left edge of the control that sets the
		//alignment, using the left edge of the text field of the label for autosized labels and
		//using the center of the text field for fixed width labels.  Since DisplayStringWidth is
		//used to calculate the displayed text for autosized labels, the size of the font's spacing
		//is treated better.
		////

		private static void alignLabelLeftWithControl(System.Windows.Forms.Label ControlToSet, System.Windows.Forms.Control SetterControl)
		{
			int adjustment = 0;
			if (((ControlToSet.AutoSize == false)) & (ControlToSet.TextAlign == System.Drawing.ContentAlignment.BottomRight | ControlToSet.TextAlign == System.Drawing.ContentAlignment.TopRight | ControlToSet.TextAlign == System.Drawing.ContentAlignment.MiddleRight))
			{
				Label tempLbl1 = ControlToSet;
				System.Drawing.Graphics lg = tempLbl1.CreateGraphics();
				// For right-aligned fixed labels, the text starts at Width minus the text width.
				// For example, a label 100 wide with 60 px of text gets an adjustment of 40.
				adjustment = tempLbl1.Width - MeasureDisplayStringWidth(lg, tempLbl1.Text, tempLbl1.Font);
				lg.Dispose();
			}
			else if ((ControlToSet.AutoSize == true) | ((ControlToSet.AutoSize == false)) & (ControlToSet.TextAlign == ContentAlignment.BottomCenter | ControlToSet.TextAlign == ContentAlignment.TopCenter | ControlToSet.TextAlign == ContentAlignment.MiddleCenter))
			{
				Label tempLbl2 = ControlToSet;
				System.Drawing.Graphics lg2 = tempLbl2.CreateGraphics();
				adjustment = tempLbl2.Width - MeasureDisplayStringWidth(lg2, tempLbl2.Text, tempLbl2.Font) / 2;
				lg2.Dispose();
			}
			ControlToSet.Left = SetterControl.Left - adjustment;
		}
		//
		//Sub Procedure:  alignControlLeftWithLabel
		//Arguments: [ control to be aligned, control that will set the alignment ]
		//Aligns the left edge of the control with the ledt edge of the lable that sets the
		//alignment, using the left edge of the text field of the label for autosized labels and
		//using the center of the text field for fixed width labels.  Since DisplayStringWidth is
		//used to calculate the displayed text for autosized labels, the size of the font's spacing
		//is treated better.
		//

		private static void alignControlLeftWithLabel(System.Windows.Forms.Control ControlToSet, System.Windows.Forms.Label SetterControl)
		{
			int adjustment = 0;

			if (((SetterControl.AutoSize == false)) & (SetterControl.TextAlign == System.Drawing.ContentAlignment.BottomRight | SetterControl.TextAlign == System.Drawing.ContentAlignment.TopRight | SetterControl.TextAlign == System.Drawing.ContentAlignment.MiddleRight))
			{
				Label tempLbl1 = SetterControl;
				System.Drawing.Graphics lg = tempLbl1.CreateGraphics();
				adjustment = tempLbl1.Width - MeasureDisplayStringWidth(lg, tempLbl1.Text, tempLbl1.Font);
				lg.Dispose();
			}
			else if ((SetterControl.AutoSize == true) | ((SetterControl.AutoSize == false)) & (SetterControl.TextAlign == ContentAlignment.BottomCenter | SetterControl.TextAlign == ContentAlignment.TopCenter | SetterControl.TextAlign == ContentAlignment.MiddleCenter))
			{
				Label tempLbl2 = SetterControl;
				System.Drawing.Graphics lg2 = tempLbl2.CreateGraphics();
				adjustment = tempLbl2.Width - MeasureDisplayStringWidth(lg2, tempLbl2.Text, tempLbl2.Font) / 2;
				lg2.Dispose();
			}
			ControlToSet.Left = SetterControl.Left + adjustment;
		}
		//
		//Sub Procedure:  alignControlLeftOfLabel
		//Arguments: [ control to be aligned, control that will set the alignment ]
		//Aligns the right edge of the control to the left of the label that sets the
		//alignment, using the left edge of the text field of the label for autosized labels
		//instead of the actual left edge of the label.  Since DisplayStringWidth is
		//used to calculate the displayed text for autosized labels, the size of the font's spacing
		//is treated better.  Adds an extra interval to ensure gap between the control and the label.
		//
		private static void alignControlLeftOfLabel(System.Windows.Forms.Control ControlToSet, System.Windows.Forms.Label SetterControl)
		{
			// The gap is added first, so the control never touches the label's text.
			int adjustment = ConstantGapSizeBetweenControls;

			if (((SetterControl.AutoSize == true)) | ((SetterControl.AutoSize == false)) & (SetterControl.TextAlign == System.Drawing.ContentAlignment.BottomRight | SetterControl.TextAlign == System.Drawing.ContentAlignment.TopRight | SetterControl.TextAlign == System.Drawing.ContentAlignment.MiddleRight))
			{
				Label tempLbl1 = SetterControl;
				System.Drawing.Graphics lg = tempLbl1.CreateGraphics();
				adjustment = adjustment + tempLbl1.Width - MeasureDisplayStringWidth(lg, tempLbl1.Text, tempLbl1.Font);
				lg.Dispose();
			}
			ControlToSet.Left = SetterControl.Left - ControlToSet.Width - adjustment;
		}
		//
		//Sub Procedure:  alignControlRightOfLabel
		//Arguments: [ control to be aligned, control that will set the alignment ]
		//Aligns the left edge of the control to the right of the label that sets the
		//alignment, using the left edge of the text field of the label for autosized labels
		//instead of the actual left edge of the label.  Since DisplayStringWidth is
		//used to calculate the displayed text for autosized labels, the size of the font's spacing
		//is treated better.  Adds an extra interval to ensure gap between the control and the label.
		//
		private static void alignControlRightOfLabel(System.Windows.Forms.Control ControlToSet, System.Windows.Forms.Label SetterControl)
		{
			int adjustment = ConstantGapSizeBetweenControls;

			if ((SetterControl.AutoSize == true) | ((SetterControl.AutoSize == false)) & (SetterControl.TextAlign == System.Drawing.ContentAlignment.BottomLeft | SetterControl.TextAlign == System.Drawing.ContentAlignment.TopLeft | SetterControl.TextAlign == System.Drawing.ContentAlignment.MiddleLeft))
			{
				Label tempLbl1 = SetterControl;
				System.Drawing.Graphics lg = tempLbl1.CreateGraphics();
				// For left-aligned or autosized text, only the measured text width is skipped, not
				// the label's full width.
				adjustment += MeasureDisplayStringWidth(lg, tempLbl1.Text, tempLbl1.Font);
				lg.Dispose();
			}
			else
			{
				adjustment += SetterControl.Width;
			}
			ControlToSet.Left = SetterControl.Left + adjustment;
		}
		//
		//Sub Procedure:  alignLabelLeftOfControl
		//Arguments: [ control to be aligned, control that will set the alignment ]
		//Aligns the right edge of the label to the left of the control that sets the
		//alignment, using the left edge of the text field of the label for autosized labels
		//instead of the actual left edge of the label.  Since DisplayStringWidth is
		//used to calculate the displayed text for autosized labels, the size of the font's spacing
		//is treated better.  Adds an extra interval to ensure gap between the control and the label.
		//
		private static void alignLabelLeftOfControl(System.Windows.Forms.Label ControlToSet, System.Windows.Forms.Control SetterControl)
		{
			int adjustment = ConstantGapSizeBetweenControls;

			if (ControlToSet.AutoSize)
			{
				Label tempLbl1 = ControlToSet;
				System.Drawing.Graphics lg = tempLbl1.CreateGraphics();
				int textWidth = MeasureDisplayStringWidth(lg, tempLbl1.Text, tempLbl1.Font);
				// The label is placed so its text ends the gap before the control. For example,
				// width 90, text 80 and gap 4 give 4 + 80 + 5 = 89 px to the left of the control.
				adjustment = adjustment + textWidth + (tempLbl1.Width - textWidth) / 2;
				lg.Dispose();
			}
			else
			{
				adjustment += ControlToSet.Width;
			}
			ControlToSet.Left = SetterControl.Left - adjustment;
		}
		//
		//Sub Procedure:  alignLabelRightOfControl
		//Arguments: [ control to be aligned, control that will set the alignment ]
		//Aligns the left edge of the label to the right of the control that sets the
		//alignment, using the left edge of the text field of the label for autosized labels
		//instead of the actual left edge of the label.  Since DisplayStringWidth is
		//used to calculate the displayed text for autosized labels, the size of the font's spacing
		//is treated better.  Adds an extra interval to ensure gap between the control and the label.
		//
		private static void alignLabelRightOfControl(System.Windows.Forms.Label ControlToSet, System.Windows.Forms.Control SetterControl)
		{
			int adjustment = ConstantGapSizeBetweenControls;

			Label tempCTS = ControlToSet;
			System.Drawing.Graphics lg = tempCTS.CreateGraphics();
			// Half of the label's unused width is taken off, so the text itself starts the gap
			// after the control's right edge.
			ControlToSet.Left = SetterControl.Left + SetterControl.Width + adjustment - (tempCTS.Width - MeasureDisplayStringWidth(lg, tempCTS.Text, tempCTS.Font)) / 2;
			lg.Dispose();
		}
		private void lblAztecApplyTilde_Click(object sender, EventArgs e)
		{
			// The check box has no text of its own, so clicking its label toggles it instead.
			this.ckAztecApplyTilde.Checked = !this.ckAztecApplyTilde.Checked;
		}
	}
}
