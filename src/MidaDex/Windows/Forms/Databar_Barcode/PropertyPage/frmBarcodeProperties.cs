using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.Databar_Barcode.PropertyPage {
	/// <summary>
	/// The property page of the Databar control: a grid of the control's barcode settings, colours
	/// and font on a working copy. Apply and OK write the copy back to the control; Cancel drops it.
	/// </summary>
	public class frmBarcodeProperties : Form {
		private Databar mBarcode;
		private Databar workingCopy = new Databar();
		private bool blnShowCaptions;
		private supportedUnits mUnits;
		private PropertyGrid grid = new PropertyGrid();
		private Button butOK = new Button();
		private Button butApply = new Button();
		private Button butCancel = new Button();

		/// <param name="srcBarCode">The control whose properties the page edits.</param>
		/// <param name="Captions">false: the page leaves the control's captions as they are.</param>
		public frmBarcodeProperties(Databar srcBarCode, bool Captions) {
			mBarcode = srcBarCode;
			blnShowCaptions = Captions;
			InitializeComponent();
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			grid.Name = "grid";
			grid.Dock = DockStyle.Fill;
			grid.ToolbarVisible = false;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 36;
			butCancel.Name = "butCancel";
			butCancel.Text = "Cancel";
			butCancel.DialogResult = DialogResult.Cancel;
			butApply.Name = "butApply";
			butApply.Text = "&Apply";
			butApply.Click += new EventHandler(butApply_Click);
			butOK.Name = "butOK";
			butOK.Text = "OK";
			butOK.DialogResult = DialogResult.OK;
			butOK.Click += new EventHandler(butApply_Click);
			buttons.Controls.Add(butCancel);
			buttons.Controls.Add(butApply);
			buttons.Controls.Add(butOK);
			this.Controls.Add(grid);
			this.Controls.Add(buttons);
			this.AcceptButton = butOK;
			this.CancelButton = butCancel;
			this.ClientSize = new Size(420, 520);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "frmBarcodeProperties";
			this.Text = "Barcode properties";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The control's barcode settings, colours and font that the page shows and writes, without
		/// the captions when the page was made without them.
		/// </summary>
		private PropertyDescriptorCollection BarcodeProperties() {
			PropertyDescriptorCollection all = TypeDescriptor.GetProperties(typeof(Databar), new Attribute[] { new CategoryAttribute("Barcode") });
			PropertyDescriptorCollection shown = new PropertyDescriptorCollection(null);
			foreach (string name in new string[] { "ForeColor", "BackColor", "Font" })
				shown.Add(TypeDescriptor.GetProperties(typeof(Databar))[name]);
			foreach (PropertyDescriptor property in all) {
				if (!property.IsReadOnly && (blnShowCaptions || !property.Name.StartsWith("Caption")))
					shown.Add(property);
			}
			return shown;
		}

		/// <summary>
		/// Loads the control's settings into the page and shows it as a dialog. Sizes are edited
		/// in units, named in the title.
		/// </summary>
		public void showPropertyDialogBox(supportedUnits units) {
			mUnits = units;
			foreach (PropertyDescriptor property in BarcodeProperties())
				property.SetValue(workingCopy, InUnits(property, property.GetValue(mBarcode), supportedUnits.cm, units));
			grid.SelectedObject = new ShownCopy(workingCopy, BarcodeProperties());
			this.Text = "Barcode properties (sizes in " + UnitConverter.UnitsName(units) + ")";
			ShowDialog();
		}

		private void butApply_Click(object sender, EventArgs e) {
			foreach (PropertyDescriptor property in BarcodeProperties())
				property.SetValue(mBarcode, InUnits(property, property.GetValue(workingCopy), mUnits, supportedUnits.cm));
		}

		/// <summary>
		/// A size in cm (the properties named ...CM and the caption spaces) converted from one unit
		/// to the other; any other value as it is.
		/// </summary>
		private object InUnits(PropertyDescriptor property, object value, supportedUnits from, supportedUnits to) {
			if (property.Name.EndsWith("CM") || property.Name.EndsWith("Space"))
				return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints((float)value, from), to);
			return value;
		}

		/// <summary>
		/// The working copy as the grid lists it: the properties that the page writes and no more.
		/// A Category filter would drop the colours and font, and Mono's grid keeps no
		/// BrowsableAttributes.
		/// </summary>
		private class ShownCopy : CustomTypeDescriptor {
			private PropertyDescriptorCollection properties;
			public ShownCopy(Databar copy, PropertyDescriptorCollection properties) : base(TypeDescriptor.GetProvider(copy).GetTypeDescriptor(copy)) {
				this.properties = properties;
			}
			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
				return properties;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing)
				workingCopy.Dispose();
			base.Dispose(disposing);
		}
	}
}
