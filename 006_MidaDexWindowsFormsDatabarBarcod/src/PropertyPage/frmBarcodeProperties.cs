using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.Databar_Barcode.PropertyPage {
	/// <summary>
	/// The property page of the Databar control: a grid of the control's barcode settings on a
	/// working copy. Apply and OK write the copy back to the control; Cancel drops it.
	/// </summary>
	public class frmBarcodeProperties : Form {
		private Databar mBarcode;
		private Databar workingCopy = new Databar();
		private bool blnShowCaptions;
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
			grid.BrowsableAttributes = new AttributeCollection(new CategoryAttribute("Barcode"));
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
		/// The control's barcode settings that the page writes, without the captions when the page
		/// was made without them.
		/// </summary>
		private PropertyDescriptorCollection BarcodeProperties() {
			PropertyDescriptorCollection all = TypeDescriptor.GetProperties(typeof(Databar), new Attribute[] { new CategoryAttribute("Barcode") });
			PropertyDescriptorCollection shown = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor property in all) {
				if (!property.IsReadOnly && (blnShowCaptions || !property.Name.StartsWith("Caption")))
					shown.Add(property);
			}
			return shown;
		}

		/// <summary>
		/// Loads the control's settings into the page and shows it as a dialog. Sizes are edited
		/// in centimetres, the unit of the control's properties, whatever units names.
		/// </summary>
		public void showPropertyDialogBox(supportedUnits units) {
			foreach (PropertyDescriptor property in BarcodeProperties())
				property.SetValue(workingCopy, property.GetValue(mBarcode));
			grid.SelectedObject = workingCopy;
			ShowDialog();
		}

		private void butApply_Click(object sender, EventArgs e) {
			foreach (PropertyDescriptor property in BarcodeProperties())
				property.SetValue(mBarcode, property.GetValue(workingCopy));
		}

		protected override void Dispose(bool disposing) {
			if (disposing)
				workingCopy.Dispose();
			base.Dispose(disposing);
		}
	}
}
