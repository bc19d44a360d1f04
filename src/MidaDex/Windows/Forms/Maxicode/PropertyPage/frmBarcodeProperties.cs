/*
 * A modal property dialog for a Maxicode barcode object, with tabs for position and data, Maxicode
 * fields, colors and optional top and bottom captions. showPropertyDialogBox loads the barcode's
 * current settings into the controls through ReInitializePropertyPageValues and then shows the
 * form with ShowDialog. Apply or OK copies the controls back through the apply_ methods and
 * redraws the preview. Colors and fonts picked in dialogs wait in fields until Apply, and
 * userDefUnits remembers the unit used when values were loaded so they can be converted back the
 * same way. Closing only hides the form, so one instance can be shown again and again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MidaDex;
using MidaDex.NetStandard.MaxiCode.FontEncoder;

namespace MidaDex.Windows.Forms.Maxicode.PropertyPage
{
	/// <summary>
	/// Summary description for frmBarcodeProperties.
	/// </summary>
	public class frmBarcodeProperties : Form
	{
		/// <summary>
		/// Gap in pixels that the label placement helpers leave between a label and its control. It
		/// is static, so changing it moves the labels on every instance of the form.
		/// </summary>
		public static int ConstantGapSizeBetweenControls = 4;
		#region " Windows Form Designer generated code "

		/// <summary>
		/// Captions is stored in bAddCaption, which also decides whether ReInitializeCaptions and
		/// apply_CaptionProperties run. When it is false, both caption tab pages are taken out of
		/// the tab control, so the user never sees them.
		/// </summary>
		public frmBarcodeProperties(Maxicode srcBarCode, System.Boolean Captions)
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// Makes Enter trigger butOK_Click, which applies the changes and then hides the form.
			this.AcceptButton = butOK;
			bAddCaption = Captions;
			objBarCode = srcBarCode;
			cmbAngle.Text = cmbAngle.Text;
            if (!bAddCaption)
            {
                TabControl1.Controls.Remove(tpBottomCaption);
                TabControl1.Controls.Remove(tpTopCaption);
            }
		}

        /// <summary>
        /// Leaves objBarCode null and bAddCaption false. ReInitializePropertyPageValues then loads
        /// no barcode values, and the caption tabs stay in place.
        /// </summary>
        public frmBarcodeProperties()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Only the reference is dropped. The barcode object belongs to the caller and is not
			// disposed here.
			objBarCode = null;
            base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.TabControl TabControl1;
		internal System.Windows.Forms.TabPage tpPositionAndValue;
		private System.Windows.Forms.TextBox txDataToEncode;
		private System.Windows.Forms.Label lblDataToEncode;
		private System.Windows.Forms.TabPage tpColor;
		private System.Windows.Forms.ColorDialog dlgColor;
		public System.Windows.Forms.ToolTip toolTip1;
		protected NumberBox nbTop;
		protected NumberBox nbLeft;
		protected System.Windows.Forms.Label lblTopUnits;
		protected System.Windows.Forms.Label lblLeftUnits;
		protected System.Windows.Forms.Label lblAngle;
		protected System.Windows.Forms.Label lblTop;
		protected System.Windows.Forms.Label lblLeft;
		protected System.Windows.Forms.Button butApply;
		protected System.Windows.Forms.Button butCancel;
		protected System.Windows.Forms.Button butOK;
		internal System.Windows.Forms.CheckBox ckTransparent;
		internal System.Windows.Forms.Button butBackgroundColor;
		internal System.Windows.Forms.Button butBarCodeColor;
		/// <summary>
		/// Colors picked in the color dialog are kept in these two fields. They reach the barcode
		/// only when apply_ColorProperites runs, and ReInitializePropertyPageValues reloads them
		/// from the barcode.
		/// </summary>
		private System.Drawing.Color clrBarColor;
		private System.Drawing.Color clrBackGroundColor;
		internal System.Windows.Forms.PictureBox PictureBox1;
		private System.Windows.Forms.TabPage tpBottomCaption;
		protected System.Windows.Forms.ComboBox cmbAngle;
		internal System.Windows.Forms.Label lblUpperCaptionColor;
		internal System.Windows.Forms.TextBox txtUpperCaption;
		internal System.Windows.Forms.TextBox txtUpperSpace;
		internal System.Windows.Forms.Button cmdSetUpperColor;
		internal System.Windows.Forms.ComboBox cboUpperAlignment;
		internal System.Windows.Forms.Label Label15;
		internal System.Windows.Forms.Label Label16;
		internal System.Windows.Forms.Label Label17;
		internal System.Windows.Forms.Label Label18;
		private System.Windows.Forms.FontDialog dlgFont;
		private System.Windows.Forms.TabPage tpTopCaption;
		internal System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtBottomCaption;
		internal System.Windows.Forms.Button cmdUpperCaptionFont;
		internal System.Windows.Forms.Button cmdCaptionFontBottom;
		internal System.Windows.Forms.Label lblUpperCaptionFont;
		private System.Windows.Forms.Label lblBottomCaptionColor;
		private System.Windows.Forms.TextBox txtBottomSpace;
		private System.Windows.Forms.Button cmdSetBottomColor;
		private System.Windows.Forms.ComboBox cboBottomAlignment;
		private System.Windows.Forms.TabPage tpMaxicode;
		internal System.Windows.Forms.TextBox txtServiceClass;
		internal System.Windows.Forms.TextBox txtCountryCode;
		internal System.Windows.Forms.Label lblCountryCode;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		internal System.Windows.Forms.Label lblBottomCaptionSpaceUnit;
		internal System.Windows.Forms.Label lblTopCaptionSpaceUnit;
		internal System.Windows.Forms.Label lblApplyTildeMX;
		internal System.Windows.Forms.CheckBox chkApplyTildeMX;
		internal System.Windows.Forms.ComboBox cboMXEncodingMode;
		internal System.Windows.Forms.TextBox txtZipCode;
		internal System.Windows.Forms.Label lblZipCode;
		internal System.Windows.Forms.Label lblServiceClass;
		internal System.Windows.Forms.Label lblMXEncodingMode;
		internal System.Windows.Forms.Label lblMode;
		private System.Drawing.Color clrCaptionColor;
		/// <summary>
		/// Set by ReInitializePropertyPageValues. apply_PositionAndValueProperites and
		/// apply_CaptionProperties read the text boxes back in this unit, so loading and applying
		/// must use the same unit.
		/// </summary>
		private supportedUnits userDefUnits;
	
		private System.Boolean bAddCaption = false;
		/// <summary>
		/// butApply_Click clears this on every Apply. While it is true, the preview shows only the
		/// error text instead of the barcode image.
		/// </summary>
		private System.Boolean bInvalidDataToEncode = false;
		/// <summary>
		/// Stay null until a font dialog is used. apply_CaptionProperties replaces a caption font
		/// only when its field is not null, so an untouched font stays as it is.
		/// </summary>
		private System.Drawing.Font fntUpper = null;
		private System.Drawing.Font fntBottom = null;

        private MidaDex.Windows.Forms.Maxicode.Maxicode objBarCode = null;
		/// <summary>
		/// Holds the angle text that was shown after the last load of the form.
		/// </summary>
		private System.String strRotationAngle = "";
		
		//NOTE: The following declaration is required by the Windows Form Designer.
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TabControl1 = new System.Windows.Forms.TabControl();
			this.tpPositionAndValue = new System.Windows.Forms.TabPage();
			this.cmbAngle = new System.Windows.Forms.ComboBox();
			this.PictureBox1 = new System.Windows.Forms.PictureBox();
			this.nbLeft = new NumberBox();
			this.nbTop = new NumberBox();
			this.lblTopUnits = new System.Windows.Forms.Label();
			this.lblLeftUnits = new System.Windows.Forms.Label();
			this.lblAngle = new System.Windows.Forms.Label();
			this.lblTop = new System.Windows.Forms.Label();
			this.lblLeft = new System.Windows.Forms.Label();
			this.lblDataToEncode = new System.Windows.Forms.Label();
			this.txDataToEncode = new System.Windows.Forms.TextBox();
			this.tpMaxicode = new System.Windows.Forms.TabPage();
			this.lblApplyTildeMX = new System.Windows.Forms.Label();
			this.chkApplyTildeMX = new System.Windows.Forms.CheckBox();
			this.cboMXEncodingMode = new System.Windows.Forms.ComboBox();
			this.txtZipCode = new System.Windows.Forms.TextBox();
			this.lblMXEncodingMode = new System.Windows.Forms.Label();
			this.txtServiceClass = new System.Windows.Forms.TextBox();
			this.lblServiceClass = new System.Windows.Forms.Label();
			this.txtCountryCode = new System.Windows.Forms.TextBox();
			this.lblCountryCode = new System.Windows.Forms.Label();
			this.lblMode = new System.Windows.Forms.Label();
			this.lblZipCode = new System.Windows.Forms.Label();
			this.tpColor = new System.Windows.Forms.TabPage();
			this.ckTransparent = new System.Windows.Forms.CheckBox();
			this.butBackgroundColor = new System.Windows.Forms.Button();
			this.butBarCodeColor = new System.Windows.Forms.Button();
			this.tpTopCaption = new System.Windows.Forms.TabPage();
			this.lblTopCaptionSpaceUnit = new System.Windows.Forms.Label();
			this.lblUpperCaptionColor = new System.Windows.Forms.Label();
			this.txtUpperCaption = new System.Windows.Forms.TextBox();
			this.cmdUpperCaptionFont = new System.Windows.Forms.Button();
			this.txtUpperSpace = new System.Windows.Forms.TextBox();
			this.cmdSetUpperColor = new System.Windows.Forms.Button();
			this.cboUpperAlignment = new System.Windows.Forms.ComboBox();
			this.lblUpperCaptionFont = new System.Windows.Forms.Label();
			this.Label18 = new System.Windows.Forms.Label();
			this.Label17 = new System.Windows.Forms.Label();
			this.Label16 = new System.Windows.Forms.Label();
			this.Label15 = new System.Windows.Forms.Label();
			this.tpBottomCaption = new System.Windows.Forms.TabPage();
			this.lblBottomCaptionSpaceUnit = new System.Windows.Forms.Label();
			this.cmdCaptionFontBottom = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.lblBottomCaptionColor = new System.Windows.Forms.Label();
			this.txtBottomCaption = new System.Windows.Forms.TextBox();
			this.txtBottomSpace = new System.Windows.Forms.TextBox();
			this.cmdSetBottomColor = new System.Windows.Forms.Button();
			this.cboBottomAlignment = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.dlgColor = new System.Windows.Forms.ColorDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.butApply = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.butOK = new System.Windows.Forms.Button();
			this.dlgFont = new System.Windows.Forms.FontDialog();
            this.TabControl1.SuspendLayout();
			this.tpPositionAndValue.SuspendLayout();
			this.tpMaxicode.SuspendLayout();
			this.tpColor.SuspendLayout();
			this.tpTopCaption.SuspendLayout();
			this.tpBottomCaption.SuspendLayout();
			this.SuspendLayout();
			// 
			// TabControl1
			// 
			this.TabControl1.Controls.Add(this.tpPositionAndValue);
			this.TabControl1.Controls.Add(this.tpMaxicode);
			this.TabControl1.Controls.Add(this.tpColor);
			this.TabControl1.Controls.Add(this.tpTopCaption);
			this.TabControl1.Controls.Add(this.tpBottomCaption);
			this.TabControl1.Location = new System.Drawing.Point(8, 8);
			this.TabControl1.Multiline = true;
			this.TabControl1.Name = "TabControl1";
			this.TabControl1.SelectedIndex = 0;
			this.TabControl1.Size = new System.Drawing.Size(328, 328);
			this.TabControl1.TabIndex = 0;
			this.toolTip1.SetToolTip(this.TabControl1, "Place you cursor over the text for a detailed description of the property");
			// 
			// tpPositionAndValue
			// 
			this.tpPositionAndValue.Controls.Add(this.cmbAngle);
			this.tpPositionAndValue.Controls.Add(this.PictureBox1);
			this.tpPositionAndValue.Controls.Add(this.nbLeft);
			this.tpPositionAndValue.Controls.Add(this.nbTop);
			this.tpPositionAndValue.Controls.Add(this.lblTopUnits);
			this.tpPositionAndValue.Controls.Add(this.lblLeftUnits);
			this.tpPositionAndValue.Controls.Add(this.lblAngle);
			this.tpPositionAndValue.Controls.Add(this.lblTop);
			this.tpPositionAndValue.Controls.Add(this.lblLeft);
			this.tpPositionAndValue.Controls.Add(this.lblDataToEncode);
			this.tpPositionAndValue.Controls.Add(this.txDataToEncode);
			this.tpPositionAndValue.Location = new System.Drawing.Point(4, 40);
			this.tpPositionAndValue.Name = "tpPositionAndValue";
			this.tpPositionAndValue.Size = new System.Drawing.Size(320, 284);
			this.tpPositionAndValue.TabIndex = 0;
			this.tpPositionAndValue.Text = "Position/Value";
			this.toolTip1.SetToolTip(this.tpPositionAndValue, "Place you cursor over the text for a detailed description of the property");
			// 
			// cmbAngle
			// 
			this.cmbAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAngle.Items.AddRange(new object[] {
								 "0",
								 "90",
								 "180",
								 "270"});
			this.cmbAngle.Location = new System.Drawing.Point(64, 160);
			this.cmbAngle.Name = "cmbAngle";
			this.cmbAngle.Size = new System.Drawing.Size(64, 23);
			this.cmbAngle.TabIndex = 32;
			this.toolTip1.SetToolTip(this.cmbAngle, "The angle of the component");
			// 
			// PictureBox1
			// 
			this.PictureBox1.BackColor = System.Drawing.Color.White;
			this.PictureBox1.Location = new System.Drawing.Point(192, 124);
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.Size = new System.Drawing.Size(104, 104);
			this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PictureBox1.TabIndex = 31;
			this.PictureBox1.TabStop = false;
			// 
			// nbLeft
			// 
			this.nbLeft.Location = new System.Drawing.Point(64, 96);
			this.nbLeft.Name = "nbLeft";
			this.nbLeft.numberOfDecimalPlaces = 3;
			this.nbLeft.positiveNumbersOnly = true;
			this.nbLeft.Size = new System.Drawing.Size(48, 20);
			this.nbLeft.TabIndex = 21;
			this.nbLeft.TabStop = false;
			this.toolTip1.SetToolTip(this.nbLeft, "The left most position of the component");
			// 
			// nbTop
			// 
			this.nbTop.Location = new System.Drawing.Point(200, 96);
			this.nbTop.Name = "nbTop";
			this.nbTop.numberOfDecimalPlaces = 3;
			this.nbTop.positiveNumbersOnly = false;
			this.nbTop.Size = new System.Drawing.Size(48, 20);
			this.nbTop.TabIndex = 22;
			this.toolTip1.SetToolTip(this.nbTop, "The top most position of the component");
			// 
			// lblTopUnits
			// 
			this.lblTopUnits.AutoSize = true;
			this.lblTopUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTopUnits.ForeColor = System.Drawing.Color.Black;
			this.lblTopUnits.Location = new System.Drawing.Point(248, 103);
			this.lblTopUnits.Name = "lblTopUnits";
			this.lblTopUnits.Size = new System.Drawing.Size(27, 16);
			this.lblTopUnits.TabIndex = 30;
			this.lblTopUnits.Text = "units";
			this.lblTopUnits.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.lblTopUnits, "The top most position of the component");
			// 
			// lblLeftUnits
			// 
			this.lblLeftUnits.AutoSize = true;
			this.lblLeftUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLeftUnits.ForeColor = System.Drawing.Color.Black;
			this.lblLeftUnits.Location = new System.Drawing.Point(112, 103);
			this.lblLeftUnits.Name = "lblLeftUnits";
			this.lblLeftUnits.Size = new System.Drawing.Size(27, 16);
			this.lblLeftUnits.TabIndex = 29;
			this.lblLeftUnits.Text = "units";
			this.lblLeftUnits.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.lblLeftUnits, "The left most position of the component");
			// 
			// lblAngle
			// 
			this.lblAngle.AutoSize = true;
			this.lblAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAngle.ForeColor = System.Drawing.Color.Black;
			this.lblAngle.Location = new System.Drawing.Point(22, 168);
			this.lblAngle.Name = "lblAngle";
			this.lblAngle.Size = new System.Drawing.Size(32, 16);
			this.lblAngle.TabIndex = 28;
			this.lblAngle.Text = "Angle";
			this.toolTip1.SetToolTip(this.lblAngle, "The angle of the component");
			// 
			// lblTop
			// 
			this.lblTop.AutoSize = true;
			this.lblTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTop.ForeColor = System.Drawing.Color.Black;
			this.lblTop.Location = new System.Drawing.Point(168, 103);
			this.lblTop.Name = "lblTop";
			this.lblTop.Size = new System.Drawing.Size(23, 16);
			this.lblTop.TabIndex = 25;
			this.lblTop.Text = "Top";
			this.lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.lblTop, "The top most position of the component");
			// 
			// lblLeft
			// 
			this.lblLeft.AutoSize = true;
			this.lblLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLeft.ForeColor = System.Drawing.Color.Black;
			this.lblLeft.Location = new System.Drawing.Point(32, 103);
			this.lblLeft.Name = "lblLeft";
			this.lblLeft.Size = new System.Drawing.Size(22, 16);
			this.lblLeft.TabIndex = 23;
			this.lblLeft.Text = "Left";
			this.lblLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.lblLeft, "The left most position of the component");
			// 
			// lblDataToEncode
			// 
			this.lblDataToEncode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDataToEncode.ForeColor = System.Drawing.Color.Black;
			this.lblDataToEncode.Location = new System.Drawing.Point(7, 15);
			this.lblDataToEncode.Name = "lblDataToEncode";
			this.lblDataToEncode.Size = new System.Drawing.Size(87, 14);
			this.lblDataToEncode.TabIndex = 20;
			this.lblDataToEncode.Text = "Data To Encode";
			this.lblDataToEncode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txDataToEncode
			// 
			this.txDataToEncode.AcceptsReturn = true;
			this.txDataToEncode.Location = new System.Drawing.Point(7, 34);
			this.txDataToEncode.Multiline = true;
			this.txDataToEncode.Name = "txDataToEncode";
			this.txDataToEncode.Size = new System.Drawing.Size(305, 20);
			this.txDataToEncode.TabIndex = 19;
			this.txDataToEncode.Text = "";
			this.toolTip1.SetToolTip(this.txDataToEncode, "The value of the barcode");
			// 
			// tpMaxicode
			// 
			this.tpMaxicode.Controls.Add(this.chkApplyTildeMX);
			this.tpMaxicode.Controls.Add(this.cboMXEncodingMode);
			this.tpMaxicode.Controls.Add(this.txtZipCode);
			this.tpMaxicode.Controls.Add(this.txtServiceClass);
			this.tpMaxicode.Controls.Add(this.txtCountryCode);
			this.tpMaxicode.Controls.Add(this.lblApplyTildeMX);
			this.tpMaxicode.Controls.Add(this.lblMXEncodingMode);
			this.tpMaxicode.Controls.Add(this.lblServiceClass);
			this.tpMaxicode.Controls.Add(this.lblCountryCode);
			this.tpMaxicode.Controls.Add(this.lblMode);
			this.tpMaxicode.Controls.Add(this.lblZipCode);
			this.tpMaxicode.Location = new System.Drawing.Point(4, 44);
			this.tpMaxicode.Name = "tpMaxicode";
			this.tpMaxicode.Size = new System.Drawing.Size(320, 280);
			this.tpMaxicode.TabIndex = 9;
			this.tpMaxicode.Text = "Maxicode";
			this.toolTip1.SetToolTip(this.tpMaxicode, "Place you cursor over the text for a detailed description of the property");
			// 
			// lblApplyTildeMX
			// 
			this.lblApplyTildeMX.AutoSize = true;
			this.lblApplyTildeMX.ForeColor = System.Drawing.Color.Black;
			this.lblApplyTildeMX.Location = new System.Drawing.Point(94, 69);
			this.lblApplyTildeMX.Name = "lblApplyTildeMX";
			this.lblApplyTildeMX.Size = new System.Drawing.Size(66, 17);
			this.lblApplyTildeMX.TabIndex = 22;
			this.lblApplyTildeMX.Text = "Apply Tilde";
			this.toolTip1.SetToolTip(this.lblApplyTildeMX, "If enabled, performs special processing routines after the tilde character is encountered as described in the help file");
			this.lblApplyTildeMX.Click += new System.EventHandler(this.lblApplyTilde_Click);
			// 
			// chkApplyTildeMX
			// 
			this.chkApplyTildeMX.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkApplyTildeMX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkApplyTildeMX.ForeColor = System.Drawing.Color.Black;
			this.chkApplyTildeMX.Location = new System.Drawing.Point(176, 72);
			this.chkApplyTildeMX.Name = "chkApplyTildeMX";
			this.chkApplyTildeMX.Size = new System.Drawing.Size(14, 14);
			this.chkApplyTildeMX.TabIndex = 21;
			this.chkApplyTildeMX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.chkApplyTildeMX, "If enabled, performs special processing routines after the tilde character is encountered as described in the help file");
			// 
			// cboMXEncodingMode
			// 
			this.cboMXEncodingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMXEncodingMode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboMXEncodingMode.Items.AddRange(new object[] {
									   "Mode2",
									   "Mode3",
									   "Mode4",
									   "Mode5",
									   "Mode6"});
			this.cboMXEncodingMode.Location = new System.Drawing.Point(176, 24);
			this.cboMXEncodingMode.Name = "cboMXEncodingMode";
			this.cboMXEncodingMode.Size = new System.Drawing.Size(72, 23);
			this.cboMXEncodingMode.TabIndex = 20;
			this.toolTip1.SetToolTip(this.cboMXEncodingMode, "The mode used to encode data in the barcode");
			// 
			// txtZipCode
			// 
			this.txtZipCode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtZipCode.Location = new System.Drawing.Point(176, 224);
			this.txtZipCode.Name = "txtZipCode";
			this.txtZipCode.Size = new System.Drawing.Size(72, 20);
			this.txtZipCode.TabIndex = 19;
			this.txtZipCode.Text = "";
			this.toolTip1.SetToolTip(this.txtZipCode, "Zip code to encode in the Maxicode barcode");
			// 
			// lblMXEncodingMode
			// 
			this.lblMXEncodingMode.AutoSize = true;
			this.lblMXEncodingMode.ForeColor = System.Drawing.Color.Black;
			this.lblMXEncodingMode.Location = new System.Drawing.Point(70, 30);
			this.lblMXEncodingMode.Name = "lblMXEncodingMode";
			this.lblMXEncodingMode.Size = new System.Drawing.Size(90, 17);
			this.lblMXEncodingMode.TabIndex = 16;
			this.lblMXEncodingMode.Text = "Encoding Mode";
			this.toolTip1.SetToolTip(this.lblMXEncodingMode, "The mode used to encode data in the barcode");
			// 
			// txtServiceClass
			// 
			this.txtServiceClass.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtServiceClass.Location = new System.Drawing.Point(176, 180);
			this.txtServiceClass.Name = "txtServiceClass";
			this.txtServiceClass.Size = new System.Drawing.Size(72, 20);
			this.txtServiceClass.TabIndex = 15;
			this.txtServiceClass.Text = "";
			this.toolTip1.SetToolTip(this.txtServiceClass, "Class of Service to encode in the Maxicode barcode");
			// 
			// lblServiceClass
			// 
			this.lblServiceClass.AutoSize = true;
			this.lblServiceClass.ForeColor = System.Drawing.Color.Black;
			this.lblServiceClass.Location = new System.Drawing.Point(80, 183);
			this.lblServiceClass.Name = "lblServiceClass";
			this.lblServiceClass.Size = new System.Drawing.Size(80, 17);
			this.lblServiceClass.TabIndex = 14;
			this.lblServiceClass.Text = "Service Class";
			this.toolTip1.SetToolTip(this.lblServiceClass, "Class of Service to encode in the Maxicode barcode");
			// 
			// txtCountryCode
			// 
			this.txtCountryCode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCountryCode.Location = new System.Drawing.Point(176, 136);
			this.txtCountryCode.Name = "txtCountryCode";
			this.txtCountryCode.Size = new System.Drawing.Size(72, 20);
			this.txtCountryCode.TabIndex = 13;
			this.txtCountryCode.Text = "";
			this.toolTip1.SetToolTip(this.txtCountryCode, "Country code to encode in the Maxicode barcode");
			// 
			// lblCountryCode
			// 
			this.lblCountryCode.AutoSize = true;
			this.lblCountryCode.ForeColor = System.Drawing.Color.Black;
			this.lblCountryCode.Location = new System.Drawing.Point(79, 139);
			this.lblCountryCode.Name = "lblCountryCode";
			this.lblCountryCode.Size = new System.Drawing.Size(81, 17);
			this.lblCountryCode.TabIndex = 12;
			this.lblCountryCode.Text = "Country Code";
			this.toolTip1.SetToolTip(this.lblCountryCode, "Country code to encode in the Maxicode barcode");
			// 
			// lblMode
			// 
			this.lblMode.AutoSize = true;
			this.lblMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMode.ForeColor = System.Drawing.Color.Black;
			this.lblMode.Location = new System.Drawing.Point(32, 112);
			this.lblMode.Name = "lblMode";
			this.lblMode.Size = new System.Drawing.Size(267, 17);
			this.lblMode.TabIndex = 17;
			this.lblMode.Text = "The following are only used in modes 2 and 3:";
			this.lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblZipCode
			// 
			this.lblZipCode.AutoSize = true;
			this.lblZipCode.ForeColor = System.Drawing.Color.Black;
			this.lblZipCode.Location = new System.Drawing.Point(105, 227);
			this.lblZipCode.Name = "lblZipCode";
			this.lblZipCode.Size = new System.Drawing.Size(55, 17);
			this.lblZipCode.TabIndex = 18;
			this.lblZipCode.Text = "Zip Code";
			this.toolTip1.SetToolTip(this.lblZipCode, "Zip code to encode in the Maxicode barcode");
			// 
			// tpColor
			// 
			this.tpColor.Controls.Add(this.ckTransparent);
			this.tpColor.Controls.Add(this.butBackgroundColor);
			this.tpColor.Controls.Add(this.butBarCodeColor);
			this.tpColor.Location = new System.Drawing.Point(4, 40);
			this.tpColor.Name = "tpColor";
			this.tpColor.Size = new System.Drawing.Size(320, 284);
			this.tpColor.TabIndex = 4;
			this.tpColor.Text = "Color";
			this.toolTip1.SetToolTip(this.tpColor, "Place you cursor over the text for a detailed description of the property");
			// 
			// ckTransparent
			// 
			this.ckTransparent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ckTransparent.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ckTransparent.Location = new System.Drawing.Point(112, 200);
			this.ckTransparent.Name = "ckTransparent";
			this.ckTransparent.Size = new System.Drawing.Size(96, 32);
			this.ckTransparent.TabIndex = 7;
			this.ckTransparent.Text = "Transparent";
			this.ckTransparent.Visible = false;
			// 
			// butBackgroundColor
			// 
			this.butBackgroundColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.butBackgroundColor.Location = new System.Drawing.Point(96, 136);
			this.butBackgroundColor.Name = "butBackgroundColor";
			this.butBackgroundColor.Size = new System.Drawing.Size(128, 32);
			this.butBackgroundColor.TabIndex = 6;
			this.butBackgroundColor.Text = "Background Color";
			this.toolTip1.SetToolTip(this.butBackgroundColor, "Select the color of the background of the barcode component");
			this.butBackgroundColor.Click += new System.EventHandler(this.butBackgroundColor_Click);
			// 
			// butBarCodeColor
			// 
			this.butBarCodeColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.butBarCodeColor.Location = new System.Drawing.Point(96, 64);
			this.butBarCodeColor.Name = "butBarCodeColor";
			this.butBarCodeColor.Size = new System.Drawing.Size(128, 32);
			this.butBarCodeColor.TabIndex = 5;
			this.butBarCodeColor.Text = "Barcode Color";
			this.toolTip1.SetToolTip(this.butBarCodeColor, "Select the color of the barcode");
			this.butBarCodeColor.Click += new System.EventHandler(this.butBarCodeColor_Click);
			// 
			// tpTopCaption
			// 
			this.tpTopCaption.Controls.Add(this.lblTopCaptionSpaceUnit);
			this.tpTopCaption.Controls.Add(this.lblUpperCaptionColor);
			this.tpTopCaption.Controls.Add(this.txtUpperCaption);
			this.tpTopCaption.Controls.Add(this.cmdUpperCaptionFont);
			this.tpTopCaption.Controls.Add(this.txtUpperSpace);
			this.tpTopCaption.Controls.Add(this.cmdSetUpperColor);
			this.tpTopCaption.Controls.Add(this.cboUpperAlignment);
			this.tpTopCaption.Controls.Add(this.lblUpperCaptionFont);
			this.tpTopCaption.Controls.Add(this.Label18);
			this.tpTopCaption.Controls.Add(this.Label17);
			this.tpTopCaption.Controls.Add(this.Label16);
			this.tpTopCaption.Controls.Add(this.Label15);
			this.tpTopCaption.Location = new System.Drawing.Point(4, 40);
			this.tpTopCaption.Name = "tpTopCaption";
			this.tpTopCaption.Size = new System.Drawing.Size(320, 284);
			this.tpTopCaption.TabIndex = 5;
			this.tpTopCaption.Text = "Top Caption";
			this.toolTip1.SetToolTip(this.tpTopCaption, "Place you cursor over the text for a detailed description of the property");
			// 
			// lblTopCaptionSpaceUnit
			// 
			this.lblTopCaptionSpaceUnit.AutoSize = true;
			this.lblTopCaptionSpaceUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTopCaptionSpaceUnit.ForeColor = System.Drawing.Color.Black;
			this.lblTopCaptionSpaceUnit.Location = new System.Drawing.Point(280, 175);
			this.lblTopCaptionSpaceUnit.Name = "lblTopCaptionSpaceUnit";
			this.lblTopCaptionSpaceUnit.Size = new System.Drawing.Size(19, 16);
			this.lblTopCaptionSpaceUnit.TabIndex = 22;
			this.lblTopCaptionSpaceUnit.Text = "cm";
			// 
			// lblUpperCaptionColor
			// 
			this.lblUpperCaptionColor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblUpperCaptionColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblUpperCaptionColor.Location = new System.Drawing.Point(200, 132);
			this.lblUpperCaptionColor.Name = "lblUpperCaptionColor";
			this.lblUpperCaptionColor.Size = new System.Drawing.Size(25, 16);
			this.lblUpperCaptionColor.TabIndex = 16;
			// 
			// txtUpperCaption
			// 
			this.txtUpperCaption.AcceptsReturn = true;
			this.txtUpperCaption.Location = new System.Drawing.Point(32, 40);
			this.txtUpperCaption.Multiline = true;
			this.txtUpperCaption.Name = "txtUpperCaption";
			this.txtUpperCaption.Size = new System.Drawing.Size(248, 40);
			this.txtUpperCaption.TabIndex = 12;
			this.txtUpperCaption.Text = "";
			// 
			// cmdUpperCaptionFont
			// 
			this.cmdUpperCaptionFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.cmdUpperCaptionFont.ForeColor = System.Drawing.Color.Black;
			this.cmdUpperCaptionFont.Location = new System.Drawing.Point(240, 200);
			this.cmdUpperCaptionFont.Name = "cmdUpperCaptionFont";
			this.cmdUpperCaptionFont.Size = new System.Drawing.Size(40, 24);
			this.cmdUpperCaptionFont.TabIndex = 21;
			this.cmdUpperCaptionFont.Text = "Set";
			this.cmdUpperCaptionFont.Click += new System.EventHandler(this.cmdUpperCaptionFont_Click);
			// 
			// txtUpperSpace
			// 
			this.txtUpperSpace.Location = new System.Drawing.Point(248, 168);
			this.txtUpperSpace.Name = "txtUpperSpace";
			this.txtUpperSpace.Size = new System.Drawing.Size(32, 21);
			this.txtUpperSpace.TabIndex = 19;
			this.txtUpperSpace.Text = "";
			// 
			// cmdSetUpperColor
			// 
			this.cmdSetUpperColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.cmdSetUpperColor.ForeColor = System.Drawing.Color.Black;
			this.cmdSetUpperColor.Location = new System.Drawing.Point(240, 128);
			this.cmdSetUpperColor.Name = "cmdSetUpperColor";
			this.cmdSetUpperColor.Size = new System.Drawing.Size(40, 24);
			this.cmdSetUpperColor.TabIndex = 17;
			this.cmdSetUpperColor.Text = "Set";
			this.cmdSetUpperColor.Click += new System.EventHandler(this.cmdSetUpperColor_Click);
			// 
			// cboUpperAlignment
			// 
			this.cboUpperAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUpperAlignment.Items.AddRange(new object[] {
									    "Left",
									    "Center",
									    "Right"});
			this.cboUpperAlignment.Location = new System.Drawing.Point(216, 93);
			this.cboUpperAlignment.Name = "cboUpperAlignment";
			this.cboUpperAlignment.Size = new System.Drawing.Size(64, 21);
			this.cboUpperAlignment.TabIndex = 14;
			// 
			// lblUpperCaptionFont
			// 
			this.lblUpperCaptionFont.AutoSize = true;
			this.lblUpperCaptionFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUpperCaptionFont.ForeColor = System.Drawing.Color.Black;
			this.lblUpperCaptionFont.Location = new System.Drawing.Point(32, 211);
			this.lblUpperCaptionFont.Name = "lblUpperCaptionFont";
			this.lblUpperCaptionFont.Size = new System.Drawing.Size(103, 16);
			this.lblUpperCaptionFont.TabIndex = 20;
			this.lblUpperCaptionFont.Text = "Upper Caption Font";
			// 
			// Label18
			// 
			this.Label18.AutoSize = true;
			this.Label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label18.ForeColor = System.Drawing.Color.Black;
			this.Label18.Location = new System.Drawing.Point(32, 175);
			this.Label18.Name = "Label18";
			this.Label18.Size = new System.Drawing.Size(112, 16);
			this.Label18.TabIndex = 18;
			this.Label18.Text = "Upper Caption Space";
			// 
			// Label17
			// 
			this.Label17.AutoSize = true;
			this.Label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label17.ForeColor = System.Drawing.Color.Black;
			this.Label17.Location = new System.Drawing.Point(32, 139);
			this.Label17.Name = "Label17";
			this.Label17.Size = new System.Drawing.Size(107, 16);
			this.Label17.TabIndex = 15;
			this.Label17.Text = "Upper Caption Color";
			// 
			// Label16
			// 
			this.Label16.AutoSize = true;
			this.Label16.BackColor = System.Drawing.Color.Transparent;
			this.Label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label16.ForeColor = System.Drawing.Color.Black;
			this.Label16.Location = new System.Drawing.Point(32, 101);
			this.Label16.Name = "Label16";
			this.Label16.Size = new System.Drawing.Size(131, 16);
			this.Label16.TabIndex = 13;
			this.Label16.Text = "Upper Caption Alignment";
			// 
			// Label15
			// 
			this.Label15.AutoSize = true;
			this.Label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label15.ForeColor = System.Drawing.Color.Black;
			this.Label15.Location = new System.Drawing.Point(32, 24);
			this.Label15.Name = "Label15";
			this.Label15.Size = new System.Drawing.Size(77, 16);
			this.Label15.TabIndex = 11;
			this.Label15.Text = "Upper Caption";
			// 
			// tpBottomCaption
			// 
			this.tpBottomCaption.Controls.Add(this.lblBottomCaptionSpaceUnit);
			this.tpBottomCaption.Controls.Add(this.cmdCaptionFontBottom);
			this.tpBottomCaption.Controls.Add(this.label3);
			this.tpBottomCaption.Controls.Add(this.lblBottomCaptionColor);
			this.tpBottomCaption.Controls.Add(this.txtBottomCaption);
			this.tpBottomCaption.Controls.Add(this.txtBottomSpace);
			this.tpBottomCaption.Controls.Add(this.cmdSetBottomColor);
			this.tpBottomCaption.Controls.Add(this.cboBottomAlignment);
			this.tpBottomCaption.Controls.Add(this.label5);
			this.tpBottomCaption.Controls.Add(this.label6);
			this.tpBottomCaption.Controls.Add(this.label7);
			this.tpBottomCaption.Controls.Add(this.label8);
			this.tpBottomCaption.Location = new System.Drawing.Point(4, 40);
			this.tpBottomCaption.Name = "tpBottomCaption";
			this.tpBottomCaption.Size = new System.Drawing.Size(320, 284);
			this.tpBottomCaption.TabIndex = 6;
			this.tpBottomCaption.Text = "Bottom Caption";
			this.toolTip1.SetToolTip(this.tpBottomCaption, "Place you cursor over the text for a detailed description of the property");
			// 
			// lblBottomCaptionSpaceUnit
			// 
			this.lblBottomCaptionSpaceUnit.AutoSize = true;
			this.lblBottomCaptionSpaceUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBottomCaptionSpaceUnit.ForeColor = System.Drawing.Color.Black;
			this.lblBottomCaptionSpaceUnit.Location = new System.Drawing.Point(280, 176);
			this.lblBottomCaptionSpaceUnit.Name = "lblBottomCaptionSpaceUnit";
			this.lblBottomCaptionSpaceUnit.Size = new System.Drawing.Size(19, 16);
			this.lblBottomCaptionSpaceUnit.TabIndex = 32;
			this.lblBottomCaptionSpaceUnit.Text = "cm";
			// 
			// cmdCaptionFontBottom
			// 
			this.cmdCaptionFontBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdCaptionFontBottom.ForeColor = System.Drawing.Color.Black;
			this.cmdCaptionFontBottom.Location = new System.Drawing.Point(240, 200);
			this.cmdCaptionFontBottom.Name = "cmdCaptionFontBottom";
			this.cmdCaptionFontBottom.Size = new System.Drawing.Size(40, 24);
			this.cmdCaptionFontBottom.TabIndex = 31;
			this.cmdCaptionFontBottom.Text = "Set";
			this.cmdCaptionFontBottom.Click += new System.EventHandler(this.cmdCaptionFontBottom_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point(32, 211);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(108, 16);
			this.label3.TabIndex = 30;
			this.label3.Text = "Bottom Caption Font";
			// 
			// lblBottomCaptionColor
			// 
			this.lblBottomCaptionColor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblBottomCaptionColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblBottomCaptionColor.Location = new System.Drawing.Point(200, 134);
			this.lblBottomCaptionColor.Name = "lblBottomCaptionColor";
			this.lblBottomCaptionColor.Size = new System.Drawing.Size(25, 16);
			this.lblBottomCaptionColor.TabIndex = 26;
			// 
			// txtBottomCaption
			// 
			this.txtBottomCaption.AcceptsReturn = true;
			this.txtBottomCaption.Location = new System.Drawing.Point(32, 40);
			this.txtBottomCaption.Multiline = true;
			this.txtBottomCaption.Name = "txtBottomCaption";
			this.txtBottomCaption.Size = new System.Drawing.Size(248, 40);
			this.txtBottomCaption.TabIndex = 22;
			this.txtBottomCaption.Text = "";
			// 
			// txtBottomSpace
			// 
			this.txtBottomSpace.Location = new System.Drawing.Point(248, 168);
			this.txtBottomSpace.Name = "txtBottomSpace";
			this.txtBottomSpace.Size = new System.Drawing.Size(32, 21);
			this.txtBottomSpace.TabIndex = 29;
			this.txtBottomSpace.Text = "";
			// 
			// cmdSetBottomColor
			// 
			this.cmdSetBottomColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdSetBottomColor.ForeColor = System.Drawing.Color.Black;
			this.cmdSetBottomColor.Location = new System.Drawing.Point(240, 130);
			this.cmdSetBottomColor.Name = "cmdSetBottomColor";
			this.cmdSetBottomColor.Size = new System.Drawing.Size(40, 24);
			this.cmdSetBottomColor.TabIndex = 27;
			this.cmdSetBottomColor.Text = "Set";
			this.cmdSetBottomColor.Click += new System.EventHandler(this.cmdSetBottomColor_Click);
			// 
			// cboBottomAlignment
			// 
			this.cboBottomAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBottomAlignment.ItemHeight = 13;
			this.cboBottomAlignment.Items.AddRange(new object[] {
									       "Left",
									       "Center",
									       "Right"});
			this.cboBottomAlignment.Location = new System.Drawing.Point(216, 93);
			this.cboBottomAlignment.Name = "cboBottomAlignment";
			this.cboBottomAlignment.Size = new System.Drawing.Size(64, 21);
			this.cboBottomAlignment.TabIndex = 24;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.ForeColor = System.Drawing.Color.Black;
			this.label5.Location = new System.Drawing.Point(32, 176);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(117, 16);
			this.label5.TabIndex = 28;
			this.label5.Text = "Bottom Caption Space";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.ForeColor = System.Drawing.Color.Black;
			this.label6.Location = new System.Drawing.Point(32, 141);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.TabIndex = 25;
			this.label6.Text = "Bottom Caption Color";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.ForeColor = System.Drawing.Color.Black;
			this.label7.Location = new System.Drawing.Point(32, 101);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 16);
			this.label7.TabIndex = 23;
			this.label7.Text = "Bottom Caption Alignment";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.Black;
			this.label8.Location = new System.Drawing.Point(32, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(82, 16);
			this.label8.TabIndex = 21;
			this.label8.Text = "Bottom Caption";
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// butApply
			// 
			this.butApply.Location = new System.Drawing.Point(272, 344);
			this.butApply.Name = "butApply";
			this.butApply.Size = new System.Drawing.Size(64, 24);
			this.butApply.TabIndex = 7;
			this.butApply.Text = "&Apply";
			this.toolTip1.SetToolTip(this.butApply, "Applies configuration changes");
			this.butApply.Click += new System.EventHandler(this.butApply_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(200, 344);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(64, 24);
			this.butCancel.TabIndex = 6;
			this.butCancel.Text = "&Cancel";
			this.toolTip1.SetToolTip(this.butCancel, "Cancels configuration changes");
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(128, 344);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(64, 24);
			this.butOK.TabIndex = 5;
			this.butOK.Text = "&OK";
			this.toolTip1.SetToolTip(this.butOK, "Applies and Closes");
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// frmBarcodeProperties
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(340, 371);
			this.Controls.Add(this.butApply);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.TabControl1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "frmBarcodeProperties";
			this.Text = "Barcode Properties";
			this.TabControl1.ResumeLayout(false);
			this.tpPositionAndValue.ResumeLayout(false);
			this.tpMaxicode.ResumeLayout(false);
			this.tpColor.ResumeLayout(false);
			this.tpTopCaption.ResumeLayout(false);
			this.tpBottomCaption.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region "Public interface to hide or show the tabpages"
			/// <summary>
			/// These accessors return the tab pages so a caller can show, hide or reorder them. The
			/// caption pages may already have been removed from the tab control by the constructor.
			/// </summary>
			public TabPage get_PositionValueTabPage()
			{
				return tpPositionAndValue;
			}

			public TabPage get_ColorTabPage()
			{
				return tpColor;
			}

			public TabPage get_MaxicodeTabPage()
			{
				return tpMaxicode;
			}

			public TabPage get_BottomCaptionTabPage()
			{
				return tpBottomCaption;
			}

			public TabPage get_TopCaptionTabPage()
			{
				return tpTopCaption;
			}
		#endregion
		private void ckPreview_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			UpdateForm();
		}

		#region "Click events"
		
			/// <summary>
			/// The dialog starts from the cached color. Only OK replaces the cached value, and the
			/// barcode itself changes only on Apply. Any exception is logged and the cached color
			/// stays as it was.
			/// </summary>
			private void butBackgroundColor_Click(System.Object sender, System.EventArgs e)
			{
				//make a new dialog for the color picker and set it up
				try
				{
					dlgColor.Color = clrBackGroundColor;
					if(dlgColor.ShowDialog(this.ParentForm) == DialogResult.OK)
					{
						clrBackGroundColor = dlgColor.Color;
					}
				}	// end of try
				catch(Exception Ex)
				{
					Debugger.errorOut("Error during butBackgroundColor_Click",Ex);
				}	// end of catch
			}
		
			private void butBarCodeColor_Click(System.Object sender, System.EventArgs e)
			{
				//make a new dialog for the color picker and set it up
				try
				{
					dlgColor.Color = clrBarColor;
					if(dlgColor.ShowDialog(this.ParentForm) == DialogResult.OK)
					{
						clrBarColor = dlgColor.Color;
					}
				}	// end of try
				catch(Exception Ex)
				{
					Debugger.errorOut("Error during butBarCodeColor_Click",Ex);
				}	// end of catch
			}

			/// <summary>
			/// Works like the other color buttons, but it fills clrCaptionColor. Its error message
			/// names the barcode color handler.
			/// </summary>
			private void butCaptionColor_Click(System.Object sender, System.EventArgs e)
			{
				//make a new dialog for the color picker and set it up
				try
				{
					dlgColor.Color = clrCaptionColor;
					if(dlgColor.ShowDialog(this.ParentForm) == DialogResult.OK)
					{
						clrCaptionColor = dlgColor.Color;
					}
				}	// end of try
				catch(Exception Ex)
				{
					Debugger.errorOut("Error during butBarCodeColor_Click",Ex);
				}	// end of catch
			}
		#endregion
		#region " Update Form "
			/// <summary>
			/// Turns the barcode's RotationAngles value into the matching cmbAngle item text: "0",
			/// "90", "180" or "270". Any other value gives an empty string.
			/// </summary>
			private System.String GetRotationAngle()
			{
				System.String strAngle = "";
				if(objBarCode.RotationAngle == RotationAngles.Zero_Degrees)
				{
					strAngle = "0";
				}
				else if(objBarCode.RotationAngle == RotationAngles.Ninety_Degrees)
				{
					strAngle = "90";
				}
				else if(objBarCode.RotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
				{
					strAngle = "180";
				}
				else if(objBarCode.RotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
				{
					strAngle = "270";
				}
				return strAngle;
			}

			/// <summary>
			/// Copies the barcode's settings into every control and refreshes the preview. The
			/// label alignment and the stored units happen even when no barcode is attached. Any
			/// exception is logged, not rethrown, so the form can be left partly filled.
			/// </summary>
			public void ReInitializePropertyPageValues(supportedUnits units)
			{
				//Updates the form to reflect the barcode's internal settings.
				try
				{
					//line up the labels with their input controls
					LabelCenterSupplementLeft(lblMXEncodingMode, cboMXEncodingMode);
					LabelCenterSupplementLeft(lblApplyTildeMX, chkApplyTildeMX);
					LabelCenterSupplementLeft(lblCountryCode, txtCountryCode);
					LabelCenterSupplementLeft(lblServiceClass, txtServiceClass);
					LabelCenterSupplementLeft(lblZipCode, txtZipCode);

					// Stored before any conversion is done, because the apply methods later
					// convert the text back with this same unit.
					userDefUnits = units;
					// With no barcode attached, nothing below runs and the controls keep their
					// designer values.
					if(objBarCode == null == false)
					{
                        // Left and Top are pixels at 96 dpi, and *72/96 turns them into points.
                        // For example, 96 px becomes 72 pt, which is 1 inch. This is
                        // arithmetic in floating point, so 50 px gives 3600/96 = 37.5.
                        nbLeft.Text = MidaDex.UnitConverter.PointsToUnits(objBarCode.Left * 72f / 96, units).ToString();
                        nbTop.Text = MidaDex.UnitConverter.PointsToUnits(objBarCode.Top * 72f / 96, units).ToString();
						lblLeftUnits.Text = UnitConverter.UnitsName(units);
						lblTopUnits.Text = UnitConverter.UnitsName(units);
						// cmbAngle is a DropDownList, so this text must match one of its four
						// items to select one.
						cmbAngle.Text = GetRotationAngle();
						//Encoding Properties
						txDataToEncode.Text = objBarCode.DataToEncode;

						// FindString returns the index of the first item that starts with the enum
						// name. For example, Mode4 gives index 2. If nothing matches it returns
						// -1, and the combo is left with no selection.
						cboMXEncodingMode.SelectedIndex = cboMXEncodingMode.FindString(objBarCode.EncodingMode.ToString());
						chkApplyTildeMX.Checked = objBarCode.ApplyTilde;
						txtCountryCode.Text = objBarCode.CountryCode;
						txtServiceClass.Text = objBarCode.ServiceClass;
						txtZipCode.Text = objBarCode.ZipCode;

						//The next group of Properties all relate to the captions

						if(bAddCaption)
						{

							ReInitializeCaptions(units);
						}


						//Color Properties
						if(objBarCode.BackColor.Name == System.Drawing.Color.Transparent.Name)
						{
							// The hidden Transparent check box is set by comparing color names.
							// Its state is read again by apply_ColorProperites to decide whether a
							// transparent background survives Apply.
							ckTransparent.Checked = true;
						}
						else
						{
							ckTransparent.Checked = false;
						}
						clrBackGroundColor = objBarCode.BackColor;
						clrBarColor = objBarCode.ForeColor;

						// Redraws the preview from the barcode's current image, after the barcode
						// and background colors have been cached.
						if(PictureBox1 != null)
						{
							UpdatePictureBox();
						}

						// Records the angle text as it was loaded.
						strRotationAngle = cmbAngle.Text;
					}
				}	// end of try
				catch(Exception Ex)
				{
					// Errors are only logged here. The caller of showPropertyDialogBox still gets
					// the dialog shown.
					Debugger.errorOut("Error ReInitializePropertyPageValues",Ex);
				}	// end of catch
			}


			/// <summary>
			/// Renders the preview into a new bitmap the size of PictureBox1 and then swaps it in.
			/// The barcode's IndependentEMF is stretched to fill the whole box, so its aspect ratio
			/// is not kept. The old image is disposed before the new one is assigned, so each call
			/// leaves exactly one bitmap in the box.
			/// </summary>
			private void UpdatePictureBox()
			{
				//First create a dummy bitmap this bitmap is draw into video
				Bitmap dummyBitmap = new Bitmap(PictureBox1.Width,PictureBox1.Height);
			    
				//then we need a graphics object for that dummy bitmap so
				//we can draw into it
				Graphics dummyGraphic = Graphics.FromImage(dummyBitmap);
				// With bInvalidDataToEncode set, only the error text is drawn and the barcode
				// image is not touched.
				if(!bInvalidDataToEncode)
				{
					// If reading or drawing IndependentEMF throws, for example because the data
					// cannot be encoded, the error text is drawn instead and the method still
					// installs the bitmap.
					try
					{
						dummyGraphic.DrawImage(objBarCode.IndependentEMF,0,0,PictureBox1.Width-0,PictureBox1.Height-0);
					}
					catch
					{
						dummyGraphic.DrawString("Invalid Data for Symbology",new Font("Arial",8),new SolidBrush(System.Drawing.Color.Black),new RectangleF(0,0,PictureBox1.Width,PictureBox1.Height));
					}
						
						
					// The Graphics is released before the bitmap is handed to the picture box. The
					// picture box then owns the bitmap until the next redraw disposes it.
					dummyGraphic.Dispose();	
					if(object.ReferenceEquals(PictureBox1.Image, null) == false)
					{
						PictureBox1.Image.Dispose();		
					}
					//Then we set the image in the picturebox to the dummy bitmap which
					//shows a representation of the barcode
					PictureBox1.Image = dummyBitmap;
				}
				else
				{
					// This branch draws the same error text and follows the same
					// dispose-then-assign order as the branch above.
					dummyGraphic.DrawString("Invalid Data for Symbology",new Font("Arial",8),new SolidBrush(System.Drawing.Color.Black),new RectangleF(0,0,PictureBox1.Width,PictureBox1.Height));
					dummyGraphic.Dispose();	
					if(object.ReferenceEquals(PictureBox1.Image, null) == false)
					{
						PictureBox1.Image.Dispose();		
					}
					//Then we set the image in the picturebox to the dummy bitmap which
					//shows a representation of the barcode
					PictureBox1.Image = dummyBitmap;
				}
			}

			private void UpdateForm()
			{
			}

			/// <summary>
			/// Fits the barcode image inside PictureBox1 while keeping its aspect ratio, and
			/// centers it. The longer side of the EMF is scaled to the box's matching side. For
			/// example, with a 200x100 EMF and a 104x104 box, the size is 104x52, drawn at (0, 26).
			/// All failures return early or are logged.
			/// </summary>
			private void ScalePictureBox()
			{
				try
				{
					// Reading IndependentEMF may throw. Any exception here, or a null image, ends
					// the method without touching the preview.
					try
					{
						if(objBarCode.IndependentEMF == null)
						{
							return;
						}
					}
					catch
					{
						return;
					}

					// A zero width or height returns early. Without this, the ratio below would
					// divide by zero.
					if(objBarCode.IndependentEMF.Height == 0 || objBarCode.IndependentEMF.Width == 0 )
					{
						return;
					}
					// The ratio is worked out in float, so for example 104 * 100 / 200 gives
					// exactly 52 and no pixels are lost to rounding.
					float adjWidthOfEMF,adjHeightOfEMF;
				
					//is the barcode wider than tall
					if(objBarCode.IndependentEMF.Width > objBarCode.IndependentEMF.Height)
					{
						//then find ratio of width to adjWidth
						adjWidthOfEMF = PictureBox1.Width;
						if(adjWidthOfEMF > objBarCode.Width)
						{
							adjHeightOfEMF = adjWidthOfEMF * objBarCode.IndependentEMF.Height / objBarCode.IndependentEMF.Width;		
						}
						else
						{			
							adjHeightOfEMF = adjWidthOfEMF * objBarCode.IndependentEMF.Height / objBarCode.IndependentEMF.Width;		
						}
					}
					else
					{
						//find ratio of height to adjHeight
						adjHeightOfEMF = PictureBox1.Height;
						if(adjHeightOfEMF > objBarCode.Height)
						{
							adjWidthOfEMF = adjHeightOfEMF * objBarCode.IndependentEMF.Width / objBarCode.IndependentEMF.Height;
						}
						else
						{
							adjWidthOfEMF = adjHeightOfEMF * objBarCode.IndependentEMF.Width / objBarCode.IndependentEMF.Height;
						}
					}	
						
					//First create a dummy bitmap this bitmap is draw into video
					Bitmap dummyBitmap = new Bitmap(PictureBox1.Width,PictureBox1.Height);
			    
					//then we need a graphics object for that dummy bitmap so
					//we can draw into it
					Graphics dummyGraphic = Graphics.FromImage(dummyBitmap);
					if(!bInvalidDataToEncode)
					{
						//Draw it centered with the adjWidthOfEMF and 
						//heights respectively
						try
						{
							// Subtracting the scaled size from the box size and halving it centers
							// the image. For a 52-pixel height in a 104-pixel box, that is (104 -
							// 52) / 2 = 26.
							dummyGraphic.DrawImage(objBarCode.IndependentEMF,(PictureBox1.Width-adjWidthOfEMF)/2,(PictureBox1.Height-adjHeightOfEMF)/2,adjWidthOfEMF,adjHeightOfEMF);
						}
						catch
						{
							dummyGraphic.DrawString("Invalid Data for Symbology",new Font("Arial",8),new SolidBrush(System.Drawing.Color.Black),new RectangleF(0,0,PictureBox1.Width,PictureBox1.Height));
						}
						
									
						dummyGraphic.Dispose();
						if(PictureBox1.Image == null == false)
						{
							PictureBox1.Image.Dispose();
						}
						//Then we set the image in the picturebox to the dummy bitmap which
						//shows a representation of the barcode
						PictureBox1.Image = dummyBitmap;
					}
					else
					{
						dummyGraphic.DrawString("Invalid Data for Symbology",new Font("Arial",8),new SolidBrush(System.Drawing.Color.Black),new RectangleF(0,0,PictureBox1.Width,PictureBox1.Height));
						dummyGraphic.Dispose();
						if(PictureBox1.Image == null == false)
						{
							PictureBox1.Image.Dispose();
						}
						//Then we set the image in the picturebox to the dummy bitmap which
						//shows a representation of the barcode
						PictureBox1.Image = dummyBitmap;
					}
				}
				catch(Exception Ex)
				{
					Debugger.errorOut("Error UpdatePictureBox",Ex);
				}
			}
			
			/// <summary>
			/// Loads both caption tabs from the barcode. Caption spaces are kept on the barcode in
			/// centimeters, because apply_CaptionProperties stores them through convertToCms, and
			/// they are shown here in the chosen unit.
			/// </summary>
			private void ReInitializeCaptions(supportedUnits units)
			{
				txtBottomCaption.Text = objBarCode.CaptionBelow;
				System.String val = objBarCode.CaptionBottomAlignment.ToString();
				
				//updat the space units label
				lblBottomCaptionSpaceUnit.Text = UnitConverter.UnitsName(units);
				lblTopCaptionSpaceUnit.Text = UnitConverter.UnitsName(units);			
				// Only inches get a conversion here. Lines further down then overwrite both space
				// boxes with values converted to userDefUnits anyway.
				if(units == supportedUnits.inch)
				{
					txtUpperSpace.Text = ConvertUnits(objBarCode.CaptionTopSpace,units).ToString();
					txtBottomSpace.Text = ConvertUnits(objBarCode.CaptionBottomSpace,units).ToString();
				}
				else
				{
					txtUpperSpace.Text = objBarCode.CaptionTopSpace.ToString();
					txtBottomSpace.Text = objBarCode.CaptionBottomSpace.ToString();
				}
				// StringAlignment names Near and Far are mapped to the combo items Left and Right.
				// Center already matches its item and passes through unchanged.
				if(val == "Near")
				{
					val = "Left";
				}
				else if(val == "Far")
				{
					val = "Right";
				}
				// As with the encoding mode, a name that matches no item gives -1 and leaves the
				// combo with no selection.
				cboBottomAlignment.SelectedIndex = cboBottomAlignment.FindString(val);
				lblBottomCaptionColor.ForeColor = objBarCode.CaptionBottomColor;
				lblBottomCaptionColor.BackColor = objBarCode.CaptionBottomColor;
				// This replaces the bottom space set above. userDefUnits was set to units just
				// before this method was called, so for example 2.54 cm stored on the barcode
				// shows as 1 when the unit is inch.
				txtBottomSpace.Text = ConvertUnits(objBarCode.CaptionBottomSpace,userDefUnits).ToString();
				toolTip1.SetToolTip(cmdCaptionFontBottom,"Currently bottom caption font is "+objBarCode.CaptionFontBelow.Name+", "+objBarCode.CaptionFontBelow.Size);
				txtUpperCaption.Text = objBarCode.CaptionAbove;
				val = objBarCode.CaptionTopAlignment.ToString();

				if(val == "Near")
				{
					val = "Left";
				}
				else if(val == "Far")
				{
					val = "Right";
				}
				
			
				cboUpperAlignment.SelectedIndex = cboUpperAlignment.FindString(val);
				lblUpperCaptionColor.ForeColor = objBarCode.CaptionTopColor;
				lblUpperCaptionColor.BackColor = objBarCode.CaptionTopColor;
				// Replaces the upper space text in the same way, using the same unit conversion as
				// the bottom space.
				txtUpperSpace.Text = ConvertUnits(objBarCode.CaptionTopSpace,userDefUnits).ToString();
				toolTip1.SetToolTip(cmdUpperCaptionFont,"Currently upper caption font is "+objBarCode.CaptionFontAbove.Name+", "+objBarCode.CaptionFontAbove.Size);
			}

		#endregion
		#region " Overridden Methods"
			/// <summary>
			/// Closing is always cancelled and the form is hidden instead. This keeps the instance
			/// and its controls alive for the next showPropertyDialogBox call. The owner has to
			/// dispose it explicitly.
			/// </summary>
			protected override void OnClosing(CancelEventArgs e)
			{
				base.OnClosing(e);
				e.Cancel = true;
				this.Hide();
			}
		#endregion
		#region " Show and Hide"
			/// <summary>
			/// Uses centimeters when the caller gives no unit.
			/// </summary>
			public void showPropertyDialogBox()
			{
				showPropertyDialogBox(supportedUnits.cm);
			}

			/// <summary>
			/// Refreshes the controls from the barcode, selects the first tab, then blocks in
			/// ShowDialog until OK, Cancel or the close box hides the form.
			/// </summary>
			public void showPropertyDialogBox(supportedUnits units)
			{
				//This subroutine can be called by the
				//custom action class to display this modal form.
				
				//Update the form to show the latest info.
				ReInitializePropertyPageValues(units);
				//Show the first tab
				TabControl1.SelectedIndex = 0;
				//Show this as a Modal Dialog.
				this.ShowDialog();
			}		
		#endregion
		#region " Button Clicks "

		/// <summary>
		/// Copies every tab back into the barcode as one batch, then redraws the preview.
		/// </summary>
		private void butApply_Click(object sender, System.EventArgs e)
		{
			// Painting is turned off while the properties change one by one. It is turned back on
			// after the catch, so it is restored even when an apply step throws.
			objBarCode.DoPaint = false;
			bInvalidDataToEncode = false;
			// The steps run in a fixed order, and an exception stops the remaining steps. For
			// example, bad caption space text leaves position and data applied but the Maxicode
			// fields unchanged.
			try
			{
				apply_SizeProperites();
				apply_EncodingProperites();
				apply_TextProperites();
				apply_ColorProperites();
				apply_PositionAndValueProperites();
				if (bAddCaption)
					apply_CaptionProperties();
				apply_MX_Properties();
				UpdateForm();
			}
			catch(Exception Ex)
			{
				Debugger.errorOut("Error during butApply_Click",Ex);
			}
			// The preview is redrawn after painting is turned back on, so it shows whatever was
			// applied before any failure.
			objBarCode.DoPaint = true;
			UpdatePictureBox();
		}
		
		private void butOK_Click(object sender, System.EventArgs e)
		{
			// Runs the same apply path as the Apply button. Hiding the form then ends the
			// ShowDialog call in showPropertyDialogBox.
			butApply_Click(null, null);
			this.Hide();
		}	

		/// <summary>
		/// Changes already applied stay applied. Fonts picked in the font dialogs stay in fntUpper
		/// and fntBottom, so a later Apply still writes them.
		/// </summary>
		private void butCancel_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		#endregion
		#region " Apply Properties "
		/// <summary>
		/// Maps the selected combo text to EncodingModes and copies the tilde flag and the three
		/// postal text fields as typed, without checking them.
		/// </summary>
		public void apply_MX_Properties()
		{
		    // With no item selected, SelectedItem is null and this throws. butApply_Click's catch
		    // then logs the error.
		    if(cboMXEncodingMode.SelectedItem.ToString() == "Mode2")
		    {
		    	objBarCode.EncodingMode = EncodingModes.Mode2;
		    }    
			else if(cboMXEncodingMode.SelectedItem.ToString() == "Mode3")
		    {
		    	objBarCode.EncodingMode = EncodingModes.Mode3;
		    }		
			else if(cboMXEncodingMode.SelectedItem.ToString() == "Mode4")
		    {
		    	objBarCode.EncodingMode = EncodingModes.Mode4;
		    }    
			else if(cboMXEncodingMode.SelectedItem.ToString() == "Mode5")
		    {
		    	objBarCode.EncodingMode = EncodingModes.Mode5;
		    }
			else if(cboMXEncodingMode.SelectedItem.ToString() == "Mode6")
		    {
		    	objBarCode.EncodingMode = EncodingModes.Mode6;
		    }
		     
		    objBarCode.ApplyTilde = chkApplyTildeMX.Checked;
	    	objBarCode.CountryCode = txtCountryCode.Text;
            objBarCode.ServiceClass = txtServiceClass.Text;
	    	objBarCode.ZipCode = txtZipCode.Text;		
		}
 
	
		public void apply_PositionAndValueProperites()
		{
			// Does the reverse of the load step: units go to points, and points times 96/72 give
			// pixels. For example, 1 inch is 72 pt, which gives 96 px. Convert.ToInt32 rounds to
			// the nearest whole pixel. Empty text or text such as "-" or "." makes
			// Convert.ToSingle throw.
			objBarCode.Location  = new System.Drawing.Point(Convert.ToInt32((UnitConverter.UnitsToPoints(Convert.ToSingle(nbLeft.Text),userDefUnits)*96/72)), Convert.ToInt32((UnitConverter.UnitsToPoints(Convert.ToSingle(nbTop.Text),userDefUnits) * 96/72)));
			// Text other than the four angles leaves the barcode's rotation unchanged.
			switch(cmbAngle.Text)
			{
				case "0":
					objBarCode.RotationAngle = RotationAngles.Zero_Degrees;
					break;
				case "90":
					objBarCode.RotationAngle = RotationAngles.Ninety_Degrees;
					break;
				case "180":
					objBarCode.RotationAngle = RotationAngles.One_Hundred_Eighty_Degrees;
					break;
				case "270" :
					objBarCode.RotationAngle = RotationAngles.Two_Hundred_Seventy_Degrees;
					break;
				default:
					break;
			}
			//Encoding Properties
			objBarCode.DataToEncode = txDataToEncode.Text;
			
		}
		
		public void apply_SizeProperites()
		{
		}

		/// <summary>
		/// Writes both captions' text, alignment, color, spacing and any picked fonts to the
		/// barcode. It runs only when the form was built with captions.
		/// </summary>
		public void apply_CaptionProperties()
		{
				objBarCode.CaptionAbove = txtUpperCaption.Text;						
				if(cboUpperAlignment.SelectedItem.ToString() == "Center")
				{
					objBarCode.CaptionTopAlignment = StringAlignment.Center;					
				}
				else if (cboUpperAlignment.SelectedItem.ToString() == "Left")
				{
					objBarCode.CaptionTopAlignment = StringAlignment.Near;
				}
				else if(cboUpperAlignment.SelectedItem.ToString() == "Right")
				{
					objBarCode.CaptionTopAlignment = StringAlignment.Far;
				}
				// The caption color is read from the preview label's ForeColor, which
				// cmdSetUpperColor_Click sets. No separate color field is used.
				objBarCode.CaptionTopColor = lblUpperCaptionColor.ForeColor;

				// Only a font picked since the form was created replaces the barcode's caption
				// font.
				if(!(object.ReferenceEquals(fntUpper,null)))
				{
					objBarCode.CaptionFontAbove = fntUpper;
					
					toolTip1.SetToolTip(cmdUpperCaptionFont,"Currently top caption font is "+objBarCode.CaptionFontAbove.Name+", "+objBarCode.CaptionFontAbove.Size);
				}
			
				objBarCode.CaptionBelow = txtBottomCaption.Text;
				if(cboBottomAlignment.SelectedItem.ToString() == "Center")
				{
					objBarCode.CaptionBottomAlignment = StringAlignment.Center;					
				}
				else if(cboBottomAlignment.SelectedItem.ToString() == "Left")
				{
					objBarCode.CaptionBottomAlignment = StringAlignment.Near;
				}
				else if(cboBottomAlignment.SelectedItem.ToString() == "Right")
				{
					objBarCode.CaptionBottomAlignment = StringAlignment.Far;
				}
				objBarCode.CaptionBottomColor = lblBottomCaptionColor.ForeColor;

				// The space text is parsed and stored in centimeters, which matches how
				// ReInitializeCaptions reads it back. Text that is not a number throws at this
				// point, after the earlier caption properties have already been set.
				objBarCode.CaptionBottomSpace = convertToCms(Convert.ToSingle(txtBottomSpace.Text),userDefUnits);
				objBarCode.CaptionTopSpace = convertToCms(Convert.ToSingle(txtUpperSpace.Text),userDefUnits);
				
				if(!(object.ReferenceEquals(fntBottom,null)))
				{
					objBarCode.CaptionFontBelow = fntBottom;
					toolTip1.SetToolTip(cmdCaptionFontBottom,"Currently bottom caption font is "+objBarCode.CaptionFontBelow.Name+", "+objBarCode.CaptionFontBelow.Size);
				}
			}

		public void apply_EncodingProperites()
		{
		}
		
		public void apply_TextProperites()
		{
		}
		
		/// <summary>
		/// A background that is Transparent becomes White unless the hidden Transparent check box
		/// is ticked. Every other background color is copied as is. The barcode color is copied in
		/// every case.
		/// </summary>
		public void apply_ColorProperites()
		{
			// The single & evaluates both sides. That is harmless here, because both operands are
			// plain reads.
			if(clrBackGroundColor.Name == Color.Transparent.Name & !ckTransparent.Checked)
			{
				objBarCode.BackColor  = Color.White;
			}
			else
			{
				objBarCode.BackColor  = clrBackGroundColor;				
			}
			objBarCode.ForeColor = clrBarColor;
		}

		#endregion
		#region " Units Conversions "
			
			//Converts a value in centimeters to the given units.
			private float ConvertUnits(float inValue, supportedUnits units)
			{
				// Goes through points: centimeters are turned into points, and then points into
				// the target unit.
				return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints(inValue,supportedUnits.cm),units);
			}

			/// <summary>
			/// Does the reverse of ConvertUnits: the value is turned from the given unit into
			/// points, and then into centimeters.
			/// </summary>
			private float convertToCms(float inValue, supportedUnits units)
			{
				return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints(inValue,units),supportedUnits.cm);
			}

		#endregion
		#region " Pickup Color "
			/// <summary>
			/// Starts the shared color dialog from the barcode's current top caption color. The
			/// label takes on the dialog's color whether or not OK was pressed.
			/// </summary>
			private void cmdSetUpperColor_Click(System.Object sender, System.EventArgs e)
			{
				dlgColor.Color = objBarCode.CaptionTopColor;
				// The result is not checked, so after Cancel the label gets back the seeded value,
				// which is the barcode's current top caption color.
				dlgColor.ShowDialog();
				lblUpperCaptionColor.ForeColor = dlgColor.Color;
				lblUpperCaptionColor.BackColor = dlgColor.Color;
			}

			/// <summary>
			/// Stores the dialog's font for the next Apply. The tooltip still names the barcode's
			/// current font, because the barcode has not been changed yet.
			/// </summary>
			private void cmdUpperCaptionFont_Click(System.Object sender, System.EventArgs e)
			 {
				dlgFont.Font = objBarCode.CaptionFontAbove;
				dlgFont.ShowDialog();
				fntUpper = dlgFont.Font;
				toolTip1.SetToolTip(cmdUpperCaptionFont,"Sets the font of the top caption. Currently font is "+objBarCode.CaptionFontAbove.Name+", "+objBarCode.CaptionFontAbove.Size);
				
				
			}

			/// <summary>
			/// Does the same as the upper color handler for the bottom caption preview label.
			/// </summary>
			private void cmdSetBottomColor_Click(System.Object sender, System.EventArgs e)
			{
				dlgColor.Color = objBarCode.CaptionBottomColor;
				dlgColor.ShowDialog();
				lblBottomCaptionColor.ForeColor = dlgColor.Color;
				lblBottomCaptionColor.BackColor = dlgColor.Color;
			}
			/// <summary>
			/// Does the same as the upper font handler, storing the result in fntBottom.
			/// </summary>
			private void cmdCaptionFontBottom_Click(System.Object sender, System.EventArgs e)
			 {
				dlgFont.Font = objBarCode.CaptionFontBelow;
				dlgFont.ShowDialog();
				fntBottom = dlgFont.Font;
				toolTip1.SetToolTip(cmdCaptionFontBottom,"Sets the font of the bottom caption. Currently font is "+objBarCode.CaptionFontBelow.Name+", "+objBarCode.CaptionFontBelow.Size);
			 }
		#endregion
		#region " Order Link "
			/// <summary>
			/// Opens a web address through the shell. If starting it throws, a message box owned by
			/// the barcode's parent shows the address instead.
			/// </summary>
			private void OrderLink_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
			{
				System.String url = "http://www.vendor.example/labeldesign/";
				try
				{
					System.Diagnostics.Process.Start(url);
				}
				catch
				{
					MessageBox.Show(objBarCode.Parent,"Please open "+url+" to order the standard version.","NOTE:");
				}
			}
		#endregion
		#region " Command Button Functions for Label Values "

			//These routines center controls over their associated command boxes

		
			//This routine will get the width of the text

			private static int MeasureText(System.Drawing.Graphics g,System.String txt, System.Drawing.Font fnt)
			{
				// Measures how wide the text really draws, using MeasureCharacterRanges over the
				// whole string inside a 1000x1000 layout box.
				StringFormat fmt = new StringFormat();
				RectangleF rect = new RectangleF(0, 0, 1000, 1000);
				CharacterRange[] ranges = {new CharacterRange(0, txt.Length)};
				Region[] regions;
				fmt.SetMeasurableCharacterRanges(ranges);
				regions = g.MeasureCharacterRanges(txt,fnt,rect,fmt);
				// The bounds of the single measured range give the right edge of the drawn text.
				rect = regions[0].GetBounds(g);
				// One is added before truncating, so a right edge of 37.4 gives 38 and the result
				// is never narrower than the ink.
				return (int)(rect.Right + 1.0f);
			}
			//Handling Centering for Labels
			private static void TextBoxLeftCalculator(System.Windows.Forms.Label objTempLabel,System.Windows.Forms.Control objControl)
			{
				// Works out how far the label's drawn text starts from its left edge, and moves
				// the label so that this offset lines up with objControl.Left. Labels that match
				// neither branch keep an offset of zero.
				int leftPos = 0;
				//if autosize is off and the text is right aligned, move by the free space.
				if((!(objTempLabel.AutoSize) & (objTempLabel.TextAlign == ContentAlignment.BottomRight | objTempLabel.TextAlign == ContentAlignment.MiddleRight | objTempLabel.TextAlign == ContentAlignment.TopRight)))
				{
					Label objTemp = objTempLabel;
					Graphics g = objTemp.CreateGraphics();
					leftPos = objTemp.Width - frmBarcodeProperties.MeasureText(g,objTemp.Text,objTemp.Font);
					g.Dispose();
				}
				//if the autosize is turned on, then we want
				//to center it right over the command box so that it looks nice.
				else if((objTempLabel.AutoSize | 
					(!(objTempLabel.AutoSize) 
					& (objTempLabel.TextAlign == ContentAlignment.BottomCenter | objTempLabel.TextAlign == ContentAlignment.MiddleCenter | objTempLabel.TextAlign == ContentAlignment.TopCenter))))
				{
					Label objTemp = objTempLabel;
					Graphics g = objTemp.CreateGraphics();
					// Division binds before subtraction, so this is Width minus half the text. For
					// example, a width of 80 and text 60 wide gives 80 - 30 = 50.
					leftPos = objTemp.Width - frmBarcodeProperties.MeasureText(g,objTemp.Text,objTemp.Font) / 2;
					g.Dispose();
				}
				// Moves the label left by the computed offset, measured from the control's left
				// edge.
				objTempLabel.Left = objControl.Left - leftPos;
			}
		#endregion
		#region " Routines For Center and Len Labels "
				
			//just make sure the label is centered with the command box that it goes with
			private static void LabelCenter(System.Windows.Forms.Control objControl,System.Windows.Forms.Label objLabel)
			{
				// Does the mirror of TextBoxLeftCalculator: the control is moved, and the label
				// stays where it is.
				int leftPos = 0;
				//if autosize is off and the text is right aligned, move by the free space.
				if((!(objLabel.AutoSize) & (objLabel.TextAlign == ContentAlignment.BottomRight | objLabel.TextAlign == ContentAlignment.MiddleRight | objLabel.TextAlign == ContentAlignment.TopRight)))
				{
					Label objTemp = objLabel;
					Graphics g = objTemp.CreateGraphics();
					leftPos = objTemp.Width - frmBarcodeProperties.MeasureText(g,objTemp.Text,objTemp.Font);
					g.Dispose();
				}
				//if the autosize is turned on, then we want
				//to center it right over the command box so that it looks nice.
				else if((objLabel.AutoSize | (!(objLabel.AutoSize) 
					& (objLabel.TextAlign == ContentAlignment.BottomCenter | objLabel.TextAlign == ContentAlignment.MiddleCenter | objLabel.TextAlign == ContentAlignment.TopCenter))))
				{
					Label objTemp = objLabel;
					Graphics g = objTemp.CreateGraphics();
					leftPos = objTemp.Width - frmBarcodeProperties.MeasureText(g,objTemp.Text,objTemp.Font) / 2;
					g.Dispose();
				}
				// Puts the control at the label's left edge plus the offset. For example, with an
				// offset of 50 and the label at 10, the control moves to 60.
				objControl.Left = objLabel.Left + leftPos;
			}


			private static void TextBoxRightCalculator(System.Windows.Forms.Control objControl,System.Windows.Forms.Label objTempLabel)
			{
				// Places the control to the left of the label, leaving the gap. For autosized or
				// right-aligned labels, it also subtracts the label's empty space, so the gap is
				// measured to the drawn text.
				int leftPos = ConstantGapSizeBetweenControls;
				if(objTempLabel.AutoSize | (!(objTempLabel.AutoSize) 
					& (objTempLabel.TextAlign == ContentAlignment.BottomRight | objTempLabel.TextAlign == ContentAlignment.MiddleRight | objTempLabel.TextAlign == ContentAlignment.TopRight)))
				{
					Label objTemp = objTempLabel;
					Graphics g = objTemp.CreateGraphics();
					leftPos = leftPos + objTemp.Width - frmBarcodeProperties.MeasureText(g,objTemp.Text,objTemp.Font);
					g.Dispose();
				}
				// For example, with the label at 200, a control 72 wide and an offset of 4, the
				// control's left edge is 200 - 72 - 4 = 124.
				objControl.Left = objTempLabel.Left - objControl.Width - leftPos;
			}

			private static void LabelCenterSupplementRight(System.Windows.Forms.Control objControl,Label objLabel)
			{
				// Places the control to the right of the label. The gap is counted from the end of
				// the measured text when the text sits at the left, and from the label's full
				// width otherwise.
				int leftPos = ConstantGapSizeBetweenControls;
				if(objLabel.AutoSize | (!(objLabel.AutoSize) 
					& (objLabel.TextAlign == ContentAlignment.BottomLeft | objLabel.TextAlign == ContentAlignment.MiddleLeft | objLabel.TextAlign == ContentAlignment.TopLeft)))
				{
					Label objTemp = objLabel;
					Graphics g = objTemp.CreateGraphics();
					leftPos = leftPos + frmBarcodeProperties.MeasureText(g,objTemp.Text,objTemp.Font);
					g.Dispose();
				}
				else
				{
					leftPos = leftPos + objLabel.Width;
				}
				// For example, with the label at 30, text 60 wide and a gap of 4, the control
				// moves to 30 + 64 = 94.
				objControl.Left = objLabel.Left + leftPos;
			}

			private static void LabelCenterSupplementLeft(System.Windows.Forms.Label objTempLabel,System.Windows.Forms.Control objControl)
			{
				// Moves the label to the left of its control; ReInitializePropertyPageValues uses
				// this for the Maxicode tab. An autosized label counts its measured text plus half
				// its spare width, and any other label counts its full width.
				int leftPos = ConstantGapSizeBetweenControls;
				if(objTempLabel.AutoSize)
				{
					Label objTemp = objTempLabel;
					Graphics g = objTemp.CreateGraphics();
					int measure = frmBarcodeProperties.MeasureText(g,objTemp.Text,objTemp.Font);
					// For example, a width of 90, text 86 wide and a gap of 4 give 4 + 86 + (90 -
					// 86) / 2 = 92, using integer division. The label's left edge then sits 92
					// pixels before the control.
					leftPos = leftPos + measure + (objTemp.Width - measure) / 2;
					g.Dispose();
				}
				else
				{
					leftPos = leftPos + objTempLabel.Width;
				}
				objTempLabel.Left =	objControl.Left - leftPos;
			}

			private static void LabelSupplementRight(System.Windows.Forms.Label objTempLabel,System.Windows.Forms.Control objControl)
			{
				int leftPos = ConstantGapSizeBetweenControls;
				//place the label right after the control, corrected by its free space.
				Label objTemp = objTempLabel;
				Graphics g = objTemp.CreateGraphics();
				// Puts the label just past the control's right edge plus the gap. It then pulls
				// the label back by half its spare width so the drawn text starts near that point.
				objTempLabel.Left = objControl.Left + objControl.Width + 
					leftPos - 
					((objTemp.Width - frmBarcodeProperties.MeasureText(g,objTemp.Text,objTemp.Font))/2) ;
				g.Dispose();
			}
		#endregion


			/// <summary>
			/// The tilde check box is 14x14 with no text of its own, so clicking its label also
			/// toggles it.
			/// </summary>
			private void lblApplyTilde_Click(System.Object sender, System.EventArgs e)
			{
				chkApplyTildeMX.Checked = !chkApplyTildeMX.Checked;
			}

	}
}
