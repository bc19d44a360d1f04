/*
 * Provides a modal, reusable dialog that copies the settings of a Barcode object into tabbed
 * controls, lets the user edit them, and writes them back. showPropertyDialogBox calls
 * ReInitializePropertyPageValues, which places labels beside their controls and converts the
 * barcode's centimetre and pixel values into the chosen units. It then fills the encoding list and
 * selects the current symbology, so cmboEncoding_SelectedIndexChanged shows the matching options,
 * and renders a preview. Apply and OK run the apply_* methods in a fixed order with the barcode's
 * painting switched off, converting back with the units stored in mUnits at load time. Colours and
 * caption fonts wait in pending fields until an apply copies them to the barcode, and closing only
 * hides the form, so the same instance is reused.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Drawing.Drawing2D;
using NumberBox = MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox;
#pragma warning disable 618

namespace MidaDex.Windows.Forms.LinearBarCode.PropertyPage
{
	/// <summary>
	/// The barcode is fixed at construction; nothing here replaces mBarcode afterwards, so an
	/// instance edits one barcode until Dispose clears the reference.
	/// </summary>
	public class frmBarcodeProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// Copied from the constructor's Captions argument. The parameterless constructor leaves it
		/// false, so caption values are then neither loaded nor applied, even though both caption
		/// tabs stay in the tab control.
		/// </summary>
		private bool blnShowCaptions;
        /// <summary>
        /// Pixel gap used by the align helpers. It is public, static and not readonly, so a change
        /// reaches every instance at its next load.
        /// </summary>
        static public int ConstantGapSizeBetweenControls = 4;
		/// <summary>
		/// Set by apply_PositionAndValueProperites when numeric-only data fails the test, and
		/// cleared at the start of each apply. Both preview methods draw error text instead of the
		/// barcode while it is true. A load does not clear it, so a rejected value still shows the
		/// error preview when the dialog is shown again, until the next apply.
		/// </summary>
		private bool blnInvalidDataToEncode;
		/// <summary>
		/// Pending caption fonts, null until a font dialog sets them.
		/// ReInitializePropertyPageValues does not reset them, so a font chosen during one showing
		/// is still applied by an Apply in a later showing.
		/// </summary>
		private Font TopFont;
		private Font BottomFont;
		protected System.Windows.Forms.TabControl TabControl1;
		internal System.Windows.Forms.TabPage tpPositionAndValue;
		private System.Windows.Forms.TextBox txDataToEncode;
		private System.Windows.Forms.Label lblDataToEncode;
		private System.Windows.Forms.TabPage tpSize;
		private System.Windows.Forms.TabPage tpEncoding;
		private System.Windows.Forms.TabPage tpText;
		private System.Windows.Forms.TabPage tpColor;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColorDialog colorDialog1;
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
		internal NumberBox nbBarCodeLeftMargin;
		internal NumberBox nbBarCodeTopMargin;
		internal NumberBox nbXdimension;
		internal NumberBox nbBarCodeHeight;
		private NumberBox nbTextMargins;
		protected System.Windows.Forms.Button butOK;
		internal System.Windows.Forms.Label lblBarCodeLeftMarginUnits;
		internal System.Windows.Forms.Label lblBarCodeTopMarginUnits;
		internal System.Windows.Forms.Label lblBarCodeLeftMargin;
		internal System.Windows.Forms.Label lblBarCodeTopMargin;
		internal System.Windows.Forms.NumericUpDown nudNarrowtoWideRatio;
		internal System.Windows.Forms.Label lblBarCodeHeightUnits;
		internal System.Windows.Forms.Label lblBarWidthUnits;
		internal System.Windows.Forms.Label lblNarrowtoWide;
		internal System.Windows.Forms.Label lblBarWidth;
		internal System.Windows.Forms.Label lblBarCodeHeight;
		internal System.Windows.Forms.CheckBox ckUseCheckDigit;
		internal System.Windows.Forms.CheckBox ckApplyCode128Tilde;
		internal System.Windows.Forms.Label lblCode128Set;
		internal System.Windows.Forms.ComboBox cmboCode128Set;
		internal System.Windows.Forms.Label lblUPCE;
		internal System.Windows.Forms.Label lblBarCodeEndoding;
		internal System.Windows.Forms.ComboBox cmboUPCE;
		internal System.Windows.Forms.ComboBox cmboEncoding;
		internal System.Windows.Forms.Label lblTextMarginUnits;
		internal System.Windows.Forms.Label lblTextMargins;
		internal System.Windows.Forms.Label lblFontName;
		internal System.Windows.Forms.ComboBox cmboFontNames;
		internal System.Windows.Forms.ComboBox cmboFontSize;
		internal System.Windows.Forms.CheckBox ckShowCheckDigit;
		internal System.Windows.Forms.RadioButton rbTextNone;
		internal System.Windows.Forms.RadioButton rbTextAbove;
		internal System.Windows.Forms.RadioButton rbTextBelow;
		internal System.Windows.Forms.Label lblFontSize;
		internal System.Windows.Forms.CheckBox ckTransparent;
		internal System.Windows.Forms.Button butBackgroundColor;
		internal System.Windows.Forms.Button butBarCodeColor;
		internal System.Windows.Forms.Button butTextColor;
		/// <summary>
		/// Pending bar and background colours. Each load copies them from the barcode, a colour
		/// dialog changes them only when it returns OK, and apply_ColorProperites copies them to
		/// the barcode.
		/// </summary>
		private Color tmpBarColor;
		private Color tmpBarBackColor;
		internal System.Windows.Forms.PictureBox PictureBox1;
		private System.Windows.Forms.TabPage tpBottomCaption;
		protected System.Windows.Forms.ComboBox cmbAngle;
		internal System.Windows.Forms.Label lblUpperCaptionColor;
		internal System.Windows.Forms.TextBox txtUpperCaption;
		internal System.Windows.Forms.Button cmdSetUpperColor;
		internal System.Windows.Forms.ComboBox cboUpperAlignment;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.TabPage tpTopCaption;
		private System.Windows.Forms.TextBox txtBottomCaption;
		internal System.Windows.Forms.Button cmdCaptionFontBottom;
		internal System.Windows.Forms.Button cmdUpperCaptionFont;
		internal System.Windows.Forms.Label lblUpperCaptionFont;
		private System.Windows.Forms.Label lblBottomCaptionColor;
		private System.Windows.Forms.Button cmdSetBottomColor;
		private System.Windows.Forms.ComboBox cboBottomAlignment;
		internal System.Windows.Forms.Label lblTopCaptionSpaceUnit;
		internal System.Windows.Forms.Label lblBottomCaptionSpaceUnit;
		internal System.Windows.Forms.Label lblBottomCaptFont;
		private System.Windows.Forms.Label lblBottCaptSpace;
		private System.Windows.Forms.Label lblBotCaptColor;
		private System.Windows.Forms.Label lblBottomCaptionAlign;
		private System.Windows.Forms.Label lblBottomCaption;
		internal System.Windows.Forms.Label lblUpperCaptSpace;
		internal System.Windows.Forms.Label lblUpperCaptColor;
		internal System.Windows.Forms.Label lblUpperCaptAlign;
		internal System.Windows.Forms.Label lblTopCaption;
		/// <summary>
		/// Pending text colour, handled like the bar colours and written to TextFontColor on apply.
		/// </summary>
		private Color tmpTextColor;
		protected NumberBox nbUpperSpace;
		protected NumberBox nbBottomSpace;
        private string lastAngle = "";
		internal System.Windows.Forms.ComboBox cmboBarCodeCharacterGrouping;
		internal System.Windows.Forms.ComboBox cmboBearerBarsHorizontal;
        internal System.Windows.Forms.ComboBox cmboBearerBarsVertical;
		internal System.Windows.Forms.Label lblShowCheckDigit;
		internal System.Windows.Forms.Label lblTextBelow;
		internal System.Windows.Forms.Label lblTextAbove;
		internal System.Windows.Forms.Label lblTextNone;
		internal System.Windows.Forms.Label lblApplyTilde;
		internal System.Windows.Forms.Label lblUseCheckDigit;
		internal System.Windows.Forms.Label lblBearerBarsVertical;
		internal System.Windows.Forms.Label lblBearerBarsHorizontal;
		internal System.Windows.Forms.Label lblBarCodeCharacterGrouping;
		/// <summary>
		/// The barcode being edited. The load and apply methods read and write it directly, and
		/// Dispose sets it to null.
		/// </summary>
		private Barcode mBarcode;
		/// <summary>
		/// Units captured by the last load. The apply methods convert every box back to centimetres
		/// or pixels with it, so the boxes are read in the same units they were filled in.
		/// </summary>
		private PropertyPage.supportedUnits mUnits;

        /// <summary>
        /// Captions controls whether the two caption tabs exist and whether caption values are
        /// loaded and applied.
        /// </summary>
        public frmBarcodeProperties(Barcode srcBarCode, bool Captions)
		{
            // Hooked here and again in InitializeComponent, so each Resize runs the handler twice.
            // It assigns absolute positions, so the second run gives the same layout.
            Resize += new EventHandler(frmBarcodeProperties_Resize);
			
			//This call is required by the Windows Form Designer.
			InitializeComponent();

            // Pressing Enter triggers butOK_Click, which applies and hides. The data and caption
            // boxes accept returns, so Enter inside them adds a line instead.
            AcceptButton = butOK;

            blnShowCaptions = Captions;
			mBarcode = srcBarCode;

			cmbAngle.Text = cmbAngle.Text;
			// Shown here, but once an encoding is selected, cmboEncoding_SelectedIndexChanged
			// hides the ratio again for symbologies outside its list.
			lblNarrowtoWide.Visible = true;
			nudNarrowtoWideRatio.Visible = true;
			
			// These three subscriptions exist only in this constructor. With the parameterless
			// constructor, choosing a text position neither shows nor hides the font controls.
			rbTextAbove.CheckedChanged += new EventHandler(showFontSizeSelection);
			rbTextBelow.CheckedChanged += new EventHandler(showFontSizeSelection);
			rbTextNone.CheckedChanged += new EventHandler(hideFontSizeSelection);

			// The caption tab pages are taken out of the tab control, but the fields still refer
			// to them.
			if (!blnShowCaptions)
			{
				TabControl1.Controls.Remove(tpBottomCaption);
				TabControl1.Controls.Remove(tpTopCaption);
			}
		}
		/// <summary>
		/// No barcode is set here, so ReInitializePropertyPageValues loads nothing while mBarcode
		/// is null.
		/// </summary>
		public frmBarcodeProperties()
		{
            // Only the designer setup runs. blnShowCaptions stays false, the caption tabs stay in
            // the tab control, and neither the text-position handlers nor the extra Resize
            // subscription are added.
            InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// components is the container toolTip1 was created with in InitializeComponent, so
			// disposing it also releases the tooltip component.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The barcode reference is dropped so the dialog no longer refers to it after
			// disposal.
			mBarcode = null;
			base.Dispose(disposing);
		}

        /// <summary>
        /// Creates the seven tab pages and their controls and wires the click and selection
        /// handlers. The Code 128 set, UPCE system, tilde, use-check-digit and narrow-to-wide
        /// controls start hidden and are revealed at runtime. The ratio box is limited to 1 to 10
        /// in steps of 0.1 and starts at 2.0; the int arrays are decimal bits with the scale in the
        /// fourth element, so {1,0,0,65536} is 0.1. Text Below is the checked position at start.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBarcodeProperties));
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
            this.tpSize = new System.Windows.Forms.TabPage();
            this.lblBarCodeLeftMarginUnits = new System.Windows.Forms.Label();
            this.lblBarCodeTopMarginUnits = new System.Windows.Forms.Label();
            this.lblBarCodeLeftMargin = new System.Windows.Forms.Label();
            this.lblBarCodeTopMargin = new System.Windows.Forms.Label();
            this.nudNarrowtoWideRatio = new System.Windows.Forms.NumericUpDown();
            this.lblBarCodeHeightUnits = new System.Windows.Forms.Label();
            this.lblBarWidthUnits = new System.Windows.Forms.Label();
            this.lblNarrowtoWide = new System.Windows.Forms.Label();
            this.lblBarWidth = new System.Windows.Forms.Label();
            this.lblBarCodeHeight = new System.Windows.Forms.Label();
            this.nbBarCodeHeight = new NumberBox();
            this.nbBarCodeTopMargin = new NumberBox();
            this.nbBarCodeLeftMargin = new NumberBox();
            this.nbXdimension = new NumberBox();
            this.tpText = new System.Windows.Forms.TabPage();
            this.lblTextNone = new System.Windows.Forms.Label();
            this.lblTextAbove = new System.Windows.Forms.Label();
            this.lblTextBelow = new System.Windows.Forms.Label();
            this.lblShowCheckDigit = new System.Windows.Forms.Label();
            this.lblTextMarginUnits = new System.Windows.Forms.Label();
            this.lblTextMargins = new System.Windows.Forms.Label();
            this.lblFontName = new System.Windows.Forms.Label();
            this.cmboFontNames = new System.Windows.Forms.ComboBox();
            this.cmboFontSize = new System.Windows.Forms.ComboBox();
            this.ckShowCheckDigit = new System.Windows.Forms.CheckBox();
            this.rbTextNone = new System.Windows.Forms.RadioButton();
            this.rbTextAbove = new System.Windows.Forms.RadioButton();
            this.rbTextBelow = new System.Windows.Forms.RadioButton();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.nbTextMargins = new NumberBox();
            this.tpColor = new System.Windows.Forms.TabPage();
            this.ckTransparent = new System.Windows.Forms.CheckBox();
            this.butBackgroundColor = new System.Windows.Forms.Button();
            this.butBarCodeColor = new System.Windows.Forms.Button();
            this.butTextColor = new System.Windows.Forms.Button();
            this.tpEncoding = new System.Windows.Forms.TabPage();
            this.ckUseCheckDigit = new System.Windows.Forms.CheckBox();
            this.ckApplyCode128Tilde = new System.Windows.Forms.CheckBox();
            this.lblUseCheckDigit = new System.Windows.Forms.Label();
            this.lblApplyTilde = new System.Windows.Forms.Label();
            this.lblBearerBarsVertical = new System.Windows.Forms.Label();
            this.cmboBearerBarsVertical = new System.Windows.Forms.ComboBox();
            this.lblBearerBarsHorizontal = new System.Windows.Forms.Label();
            this.cmboBearerBarsHorizontal = new System.Windows.Forms.ComboBox();
            this.lblBarCodeCharacterGrouping = new System.Windows.Forms.Label();
            this.cmboBarCodeCharacterGrouping = new System.Windows.Forms.ComboBox();
            this.lblCode128Set = new System.Windows.Forms.Label();
            this.cmboCode128Set = new System.Windows.Forms.ComboBox();
            this.lblUPCE = new System.Windows.Forms.Label();
            this.lblBarCodeEndoding = new System.Windows.Forms.Label();
            this.cmboUPCE = new System.Windows.Forms.ComboBox();
            this.cmboEncoding = new System.Windows.Forms.ComboBox();
            this.tpTopCaption = new System.Windows.Forms.TabPage();
            this.nbUpperSpace = new NumberBox();
            this.lblTopCaptionSpaceUnit = new System.Windows.Forms.Label();
            this.lblUpperCaptionColor = new System.Windows.Forms.Label();
            this.txtUpperCaption = new System.Windows.Forms.TextBox();
            this.cmdUpperCaptionFont = new System.Windows.Forms.Button();
            this.cmdSetUpperColor = new System.Windows.Forms.Button();
            this.cboUpperAlignment = new System.Windows.Forms.ComboBox();
            this.lblUpperCaptionFont = new System.Windows.Forms.Label();
            this.lblUpperCaptSpace = new System.Windows.Forms.Label();
            this.lblUpperCaptColor = new System.Windows.Forms.Label();
            this.lblUpperCaptAlign = new System.Windows.Forms.Label();
            this.lblTopCaption = new System.Windows.Forms.Label();
            this.tpBottomCaption = new System.Windows.Forms.TabPage();
            this.nbBottomSpace = new NumberBox();
            this.lblBottomCaptionSpaceUnit = new System.Windows.Forms.Label();
            this.cmdCaptionFontBottom = new System.Windows.Forms.Button();
            this.lblBottomCaptFont = new System.Windows.Forms.Label();
            this.lblBottomCaptionColor = new System.Windows.Forms.Label();
            this.txtBottomCaption = new System.Windows.Forms.TextBox();
            this.cmdSetBottomColor = new System.Windows.Forms.Button();
            this.cboBottomAlignment = new System.Windows.Forms.ComboBox();
            this.lblBottCaptSpace = new System.Windows.Forms.Label();
            this.lblBotCaptColor = new System.Windows.Forms.Label();
            this.lblBottomCaptionAlign = new System.Windows.Forms.Label();
            this.lblBottomCaption = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butApply = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.TabControl1.SuspendLayout();
            this.tpPositionAndValue.SuspendLayout();
            this.tpSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNarrowtoWideRatio)).BeginInit();
            this.tpText.SuspendLayout();
            this.tpColor.SuspendLayout();
            this.tpEncoding.SuspendLayout();
            this.tpTopCaption.SuspendLayout();
            this.tpBottomCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.tpPositionAndValue);
            this.TabControl1.Controls.Add(this.tpSize);
            this.TabControl1.Controls.Add(this.tpText);
            this.TabControl1.Controls.Add(this.tpColor);
            this.TabControl1.Controls.Add(this.tpEncoding);
            this.TabControl1.Controls.Add(this.tpTopCaption);
            this.TabControl1.Controls.Add(this.tpBottomCaption);
            this.TabControl1.Location = new System.Drawing.Point(8, 8);
            this.TabControl1.Multiline = true;
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(328, 328);
            this.TabControl1.TabIndex = 0;
            this.TabControl1.SelectedIndexChanged += new System.EventHandler(this.TabControl1_SelectedIndexChanged);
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
            this.tpPositionAndValue.Location = new System.Drawing.Point(4, 44);
            this.tpPositionAndValue.Name = "tpPositionAndValue";
            this.tpPositionAndValue.Size = new System.Drawing.Size(320, 280);
            this.tpPositionAndValue.TabIndex = 0;
            this.tpPositionAndValue.Text = "Position/Value";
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
            this.PictureBox1.Location = new System.Drawing.Point(200, 136);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(104, 104);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureBox1.TabIndex = 31;
            this.PictureBox1.TabStop = false;
            // 
            // nbLeft
            // 
            this.nbLeft.Location = new System.Drawing.Point(64, 92);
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
            this.nbTop.Location = new System.Drawing.Point(232, 92);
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
            this.lblTopUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblTopUnits.ForeColor = System.Drawing.Color.Black;
            this.lblTopUnits.Location = new System.Drawing.Point(280, 96);
            this.lblTopUnits.Name = "lblTopUnits";
            this.lblTopUnits.Size = new System.Drawing.Size(27, 16);
            this.lblTopUnits.TabIndex = 30;
            this.lblTopUnits.Text = "units";
            this.lblTopUnits.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.toolTip1.SetToolTip(this.lblTopUnits, "The top most position of the component");
            // 
            // lblLeftUnits
            // 
            this.lblLeftUnits.AutoSize = true;
            this.lblLeftUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblLeftUnits.ForeColor = System.Drawing.Color.Black;
            this.lblLeftUnits.Location = new System.Drawing.Point(112, 96);
            this.lblLeftUnits.Name = "lblLeftUnits";
            this.lblLeftUnits.Size = new System.Drawing.Size(27, 16);
            this.lblLeftUnits.TabIndex = 29;
            this.lblLeftUnits.Text = "units";
            this.lblLeftUnits.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.toolTip1.SetToolTip(this.lblLeftUnits, "The left most position of the component");
            // 
            // lblAngle
            // 
            this.lblAngle.AutoSize = true;
            this.lblAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblAngle.ForeColor = System.Drawing.Color.Black;
            this.lblAngle.Location = new System.Drawing.Point(32, 168);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Size = new System.Drawing.Size(32, 16);
            this.lblAngle.TabIndex = 28;
            this.lblAngle.Text = "Angle";
            this.toolTip1.SetToolTip(this.lblAngle, "The angle of the component");
            // 
            // lblTop
            // 
            this.lblTop.AutoSize = true;
            this.lblTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblTop.ForeColor = System.Drawing.Color.Black;
            this.lblTop.Location = new System.Drawing.Point(208, 96);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(23, 16);
            this.lblTop.TabIndex = 25;
            this.lblTop.Text = "Top";
            this.lblTop.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip(this.lblTop, "The top most position of the component");
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.lblLeft.ForeColor = System.Drawing.Color.Black;
            this.lblLeft.Location = new System.Drawing.Point(40, 96);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(22, 16);
            this.lblLeft.TabIndex = 23;
            this.lblLeft.Text = "Left";
            this.lblLeft.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip(this.lblLeft, "The left most position of the component");
            // 
            // lblDataToEncode
            // 
            this.lblDataToEncode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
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
            this.txDataToEncode.Size = new System.Drawing.Size(329, 20);
            this.txDataToEncode.TabIndex = 19;
            this.txDataToEncode.Text = "";
            this.toolTip1.SetToolTip(this.txDataToEncode, "The value of the barcode");
            // 
            // tpSize
            // 
            this.tpSize.Controls.Add(this.lblBarCodeLeftMarginUnits);
            this.tpSize.Controls.Add(this.lblBarCodeTopMarginUnits);
            this.tpSize.Controls.Add(this.lblBarCodeLeftMargin);
            this.tpSize.Controls.Add(this.lblBarCodeTopMargin);
            this.tpSize.Controls.Add(this.nudNarrowtoWideRatio);
            this.tpSize.Controls.Add(this.lblBarCodeHeightUnits);
            this.tpSize.Controls.Add(this.lblBarWidthUnits);
            this.tpSize.Controls.Add(this.lblNarrowtoWide);
            this.tpSize.Controls.Add(this.lblBarWidth);
            this.tpSize.Controls.Add(this.lblBarCodeHeight);
            this.tpSize.Controls.Add(this.nbBarCodeHeight);
            this.tpSize.Controls.Add(this.nbBarCodeTopMargin);
            this.tpSize.Controls.Add(this.nbBarCodeLeftMargin);
            this.tpSize.Controls.Add(this.nbXdimension);
            this.tpSize.Location = new System.Drawing.Point(4, 40);
            this.tpSize.Name = "tpSize";
            this.tpSize.Size = new System.Drawing.Size(320, 284);
            this.tpSize.TabIndex = 1;
            this.tpSize.Text = "Size";
            this.tpSize.Click += new System.EventHandler(this.tpSize_Click);
            // 
            // lblBarCodeLeftMarginUnits
            // 
            this.lblBarCodeLeftMarginUnits.AutoSize = true;
            this.lblBarCodeLeftMarginUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarCodeLeftMarginUnits.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeLeftMarginUnits.Location = new System.Drawing.Point(264, 223);
            this.lblBarCodeLeftMarginUnits.Name = "lblBarCodeLeftMarginUnits";
            this.lblBarCodeLeftMarginUnits.Size = new System.Drawing.Size(31, 17);
            this.lblBarCodeLeftMarginUnits.TabIndex = 43;
            this.lblBarCodeLeftMarginUnits.Text = "units";
            this.toolTip1.SetToolTip(this.lblBarCodeLeftMarginUnits, "The margin between the barcode and the left of control");
            // 
            // lblBarCodeTopMarginUnits
            // 
            this.lblBarCodeTopMarginUnits.AutoSize = true;
            this.lblBarCodeTopMarginUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarCodeTopMarginUnits.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeTopMarginUnits.Location = new System.Drawing.Point(264, 178);
            this.lblBarCodeTopMarginUnits.Name = "lblBarCodeTopMarginUnits";
            this.lblBarCodeTopMarginUnits.Size = new System.Drawing.Size(31, 17);
            this.lblBarCodeTopMarginUnits.TabIndex = 42;
            this.lblBarCodeTopMarginUnits.Text = "units";
            this.toolTip1.SetToolTip(this.lblBarCodeTopMarginUnits, "The margin between the barcode and the top of control");
            // 
            // lblBarCodeLeftMargin
            // 
            this.lblBarCodeLeftMargin.AutoSize = true;
            this.lblBarCodeLeftMargin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarCodeLeftMargin.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeLeftMargin.Location = new System.Drawing.Point(64, 223);
            this.lblBarCodeLeftMargin.Name = "lblBarCodeLeftMargin";
            this.lblBarCodeLeftMargin.Size = new System.Drawing.Size(116, 17);
            this.lblBarCodeLeftMargin.TabIndex = 37;
            this.lblBarCodeLeftMargin.Text = "Barcode Left Margin";
            this.toolTip1.SetToolTip(this.lblBarCodeLeftMargin, "The margin between the barcode and the left of control");
            // 
            // lblBarCodeTopMargin
            // 
            this.lblBarCodeTopMargin.AutoSize = true;
            this.lblBarCodeTopMargin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarCodeTopMargin.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeTopMargin.Location = new System.Drawing.Point(63, 178);
            this.lblBarCodeTopMargin.Name = "lblBarCodeTopMargin";
            this.lblBarCodeTopMargin.Size = new System.Drawing.Size(116, 17);
            this.lblBarCodeTopMargin.TabIndex = 36;
            this.lblBarCodeTopMargin.Text = "Barcode Top Margin";
            this.toolTip1.SetToolTip(this.lblBarCodeTopMargin, "The margin between the barcode and the top of control");
            // 
            // nudNarrowtoWideRatio
            // 
            this.nudNarrowtoWideRatio.DecimalPlaces = 1;
            this.nudNarrowtoWideRatio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.nudNarrowtoWideRatio.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudNarrowtoWideRatio.Location = new System.Drawing.Point(192, 130);
            this.nudNarrowtoWideRatio.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudNarrowtoWideRatio.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNarrowtoWideRatio.Name = "nudNarrowtoWideRatio";
            this.nudNarrowtoWideRatio.Size = new System.Drawing.Size(48, 21);
            this.nudNarrowtoWideRatio.TabIndex = 35;
            this.toolTip1.SetToolTip(this.nudNarrowtoWideRatio, "The ratio between the wide element and the narrow element");
            this.nudNarrowtoWideRatio.Value = new decimal(new int[] {
            20,
            0,
            0,
            65536});
            this.nudNarrowtoWideRatio.Visible = false;
            this.nudNarrowtoWideRatio.Leave += new System.EventHandler(this.nudNarrowtoWideRatio_Leave);
            // 
            // lblBarCodeHeightUnits
            // 
            this.lblBarCodeHeightUnits.AutoSize = true;
            this.lblBarCodeHeightUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarCodeHeightUnits.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeHeightUnits.Location = new System.Drawing.Point(264, 44);
            this.lblBarCodeHeightUnits.Name = "lblBarCodeHeightUnits";
            this.lblBarCodeHeightUnits.Size = new System.Drawing.Size(31, 17);
            this.lblBarCodeHeightUnits.TabIndex = 34;
            this.lblBarCodeHeightUnits.Text = "units";
            this.toolTip1.SetToolTip(this.lblBarCodeHeightUnits, "The Height of the bars in the barcode");
            // 
            // lblBarWidthUnits
            // 
            this.lblBarWidthUnits.AutoSize = true;
            this.lblBarWidthUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarWidthUnits.ForeColor = System.Drawing.Color.Black;
            this.lblBarWidthUnits.Location = new System.Drawing.Point(264, 88);
            this.lblBarWidthUnits.Name = "lblBarWidthUnits";
            this.lblBarWidthUnits.Size = new System.Drawing.Size(31, 17);
            this.lblBarWidthUnits.TabIndex = 33;
            this.lblBarWidthUnits.Text = "units";
            this.toolTip1.SetToolTip(this.lblBarWidthUnits, "The X dimension describes the nominal width of the narrowest elements (both bars " +
        "and spaces)");
            // 
            // lblNarrowtoWide
            // 
            this.lblNarrowtoWide.AutoSize = true;
            this.lblNarrowtoWide.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblNarrowtoWide.ForeColor = System.Drawing.Color.Black;
            this.lblNarrowtoWide.Location = new System.Drawing.Point(6, 134);
            this.lblNarrowtoWide.Name = "lblNarrowtoWide";
            this.lblNarrowtoWide.Size = new System.Drawing.Size(179, 17);
            this.lblNarrowtoWide.TabIndex = 32;
            this.lblNarrowtoWide.Text = "Narrow Bars to Wide Bars Ratio";
            this.toolTip1.SetToolTip(this.lblNarrowtoWide, "The ratio between the wide element and the narrow element");
            this.lblNarrowtoWide.Visible = false;
            this.lblNarrowtoWide.Click += new System.EventHandler(this.lblNarrowtoWide_Click);
            // 
            // lblBarWidth
            // 
            this.lblBarWidth.AutoSize = true;
            this.lblBarWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarWidth.ForeColor = System.Drawing.Color.Black;
            this.lblBarWidth.Location = new System.Drawing.Point(43, 88);
            this.lblBarWidth.Name = "lblBarWidth";
            this.lblBarWidth.Size = new System.Drawing.Size(138, 17);
            this.lblBarWidth.TabIndex = 31;
            this.lblBarWidth.Text = "Bar Width (X dimension)";
            this.toolTip1.SetToolTip(this.lblBarWidth, "The X dimension describes the nominal width of the narrowest elements (both bars " +
        "and spaces)");
            // 
            // lblBarCodeHeight
            // 
            this.lblBarCodeHeight.AutoSize = true;
            this.lblBarCodeHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarCodeHeight.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeHeight.Location = new System.Drawing.Point(88, 44);
            this.lblBarCodeHeight.Name = "lblBarCodeHeight";
            this.lblBarCodeHeight.Size = new System.Drawing.Size(90, 17);
            this.lblBarCodeHeight.TabIndex = 30;
            this.lblBarCodeHeight.Text = "Barcode Height";
            this.toolTip1.SetToolTip(this.lblBarCodeHeight, "The Height of the bars in the barcode");
            // 
            // nbBarCodeHeight
            // 
            this.nbBarCodeHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.nbBarCodeHeight.Location = new System.Drawing.Point(192, 40);
            this.nbBarCodeHeight.Name = "nbBarCodeHeight";
            this.nbBarCodeHeight.numberOfDecimalPlaces = 3;
            this.nbBarCodeHeight.positiveNumbersOnly = false;
            this.nbBarCodeHeight.Size = new System.Drawing.Size(72, 21);
            this.nbBarCodeHeight.TabIndex = 38;
            this.toolTip1.SetToolTip(this.nbBarCodeHeight, "The Height of the bars in the barcode");
            // 
            // nbBarCodeTopMargin
            // 
            this.nbBarCodeTopMargin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.nbBarCodeTopMargin.Location = new System.Drawing.Point(192, 174);
            this.nbBarCodeTopMargin.Name = "nbBarCodeTopMargin";
            this.nbBarCodeTopMargin.numberOfDecimalPlaces = 3;
            this.nbBarCodeTopMargin.positiveNumbersOnly = false;
            this.nbBarCodeTopMargin.Size = new System.Drawing.Size(72, 21);
            this.nbBarCodeTopMargin.TabIndex = 40;
            this.toolTip1.SetToolTip(this.nbBarCodeTopMargin, "The margin between the barcode and the top of control");
            // 
            // nbBarCodeLeftMargin
            // 
            this.nbBarCodeLeftMargin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.nbBarCodeLeftMargin.Location = new System.Drawing.Point(192, 219);
            this.nbBarCodeLeftMargin.Name = "nbBarCodeLeftMargin";
            this.nbBarCodeLeftMargin.numberOfDecimalPlaces = 3;
            this.nbBarCodeLeftMargin.positiveNumbersOnly = false;
            this.nbBarCodeLeftMargin.Size = new System.Drawing.Size(72, 21);
            this.nbBarCodeLeftMargin.TabIndex = 41;
            this.toolTip1.SetToolTip(this.nbBarCodeLeftMargin, "The margin between the barcode and the left of control");
            // 
            // nbXdimension
            // 
            this.nbXdimension.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.nbXdimension.Location = new System.Drawing.Point(192, 84);
            this.nbXdimension.Name = "nbXdimension";
            this.nbXdimension.numberOfDecimalPlaces = 3;
            this.nbXdimension.positiveNumbersOnly = false;
            this.nbXdimension.Size = new System.Drawing.Size(72, 21);
            this.nbXdimension.TabIndex = 39;
            this.toolTip1.SetToolTip(this.nbXdimension, "The X dimension describes the nominal width of the narrowest elements (both bars " +
        "and spaces)");
            // 
            // tpText
            // 
            this.tpText.Controls.Add(this.lblTextNone);
            this.tpText.Controls.Add(this.lblTextAbove);
            this.tpText.Controls.Add(this.lblTextBelow);
            this.tpText.Controls.Add(this.lblShowCheckDigit);
            this.tpText.Controls.Add(this.lblTextMarginUnits);
            this.tpText.Controls.Add(this.lblTextMargins);
            this.tpText.Controls.Add(this.lblFontName);
            this.tpText.Controls.Add(this.cmboFontNames);
            this.tpText.Controls.Add(this.cmboFontSize);
            this.tpText.Controls.Add(this.ckShowCheckDigit);
            this.tpText.Controls.Add(this.rbTextNone);
            this.tpText.Controls.Add(this.rbTextAbove);
            this.tpText.Controls.Add(this.rbTextBelow);
            this.tpText.Controls.Add(this.lblFontSize);
            this.tpText.Controls.Add(this.nbTextMargins);
            this.tpText.Location = new System.Drawing.Point(4, 40);
            this.tpText.Name = "tpText";
            this.tpText.Size = new System.Drawing.Size(320, 284);
            this.tpText.TabIndex = 3;
            this.tpText.Text = "Text";
            this.tpText.Click += new System.EventHandler(this.tpText_Click);
            // 
            // lblTextNone
            // 
            this.lblTextNone.AutoSize = true;
            this.lblTextNone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblTextNone.ForeColor = System.Drawing.Color.Black;
            this.lblTextNone.Location = new System.Drawing.Point(248, 40);
            this.lblTextNone.Name = "lblTextNone";
            this.lblTextNone.Size = new System.Drawing.Size(48, 17);
            this.lblTextNone.TabIndex = 44;
            this.lblTextNone.Text = "No Text";
            this.toolTip1.SetToolTip(this.lblTextNone, "Do not display human readable text");
            this.lblTextNone.Click += new System.EventHandler(this.lblTextNone_Click);
            // 
            // lblTextAbove
            // 
            this.lblTextAbove.AutoSize = true;
            this.lblTextAbove.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblTextAbove.ForeColor = System.Drawing.Color.Black;
            this.lblTextAbove.Location = new System.Drawing.Point(144, 40);
            this.lblTextAbove.Name = "lblTextAbove";
            this.lblTextAbove.Size = new System.Drawing.Size(67, 17);
            this.lblTextAbove.TabIndex = 43;
            this.lblTextAbove.Text = "Text Above";
            this.toolTip1.SetToolTip(this.lblTextAbove, "Place the human readable text above the barcode");
            this.lblTextAbove.Click += new System.EventHandler(this.lblTextAbove_Click);
            // 
            // lblTextBelow
            // 
            this.lblTextBelow.AutoSize = true;
            this.lblTextBelow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblTextBelow.ForeColor = System.Drawing.Color.Black;
            this.lblTextBelow.Location = new System.Drawing.Point(40, 40);
            this.lblTextBelow.Name = "lblTextBelow";
            this.lblTextBelow.Size = new System.Drawing.Size(66, 17);
            this.lblTextBelow.TabIndex = 42;
            this.lblTextBelow.Text = "Text Below";
            this.toolTip1.SetToolTip(this.lblTextBelow, "Place the human readable text below the barcode");
            this.lblTextBelow.Click += new System.EventHandler(this.lblTextBelow_Click);
            // 
            // lblShowCheckDigit
            // 
            this.lblShowCheckDigit.AutoSize = true;
            this.lblShowCheckDigit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblShowCheckDigit.ForeColor = System.Drawing.Color.Black;
            this.lblShowCheckDigit.Location = new System.Drawing.Point(40, 197);
            this.lblShowCheckDigit.Name = "lblShowCheckDigit";
            this.lblShowCheckDigit.Size = new System.Drawing.Size(142, 17);
            this.lblShowCheckDigit.TabIndex = 41;
            this.lblShowCheckDigit.Text = "Show Check Digit in Text";
            this.toolTip1.SetToolTip(this.lblShowCheckDigit, "Show Check Digit in Text");
            this.lblShowCheckDigit.Click += new System.EventHandler(this.lblShowCheckDigit_Click);
            // 
            // lblTextMarginUnits
            // 
            this.lblTextMarginUnits.AutoSize = true;
            this.lblTextMarginUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblTextMarginUnits.ForeColor = System.Drawing.Color.Black;
            this.lblTextMarginUnits.Location = new System.Drawing.Point(224, 159);
            this.lblTextMarginUnits.Name = "lblTextMarginUnits";
            this.lblTextMarginUnits.Size = new System.Drawing.Size(31, 17);
            this.lblTextMarginUnits.TabIndex = 40;
            this.lblTextMarginUnits.Text = "units";
            this.toolTip1.SetToolTip(this.lblTextMarginUnits, "The margin between the human readable text and the barcode");
            // 
            // lblTextMargins
            // 
            this.lblTextMargins.AutoSize = true;
            this.lblTextMargins.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblTextMargins.ForeColor = System.Drawing.Color.Black;
            this.lblTextMargins.Location = new System.Drawing.Point(40, 159);
            this.lblTextMargins.Name = "lblTextMargins";
            this.lblTextMargins.Size = new System.Drawing.Size(76, 17);
            this.lblTextMargins.TabIndex = 39;
            this.lblTextMargins.Text = "Text Margins";
            this.toolTip1.SetToolTip(this.lblTextMargins, "The margin between the human readable text and the barcode");
            // 
            // lblFontName
            // 
            this.lblFontName.AutoSize = true;
            this.lblFontName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblFontName.ForeColor = System.Drawing.Color.Black;
            this.lblFontName.Location = new System.Drawing.Point(48, 120);
            this.lblFontName.Name = "lblFontName";
            this.lblFontName.Size = new System.Drawing.Size(65, 17);
            this.lblFontName.TabIndex = 37;
            this.lblFontName.Text = "Font Name";
            this.toolTip1.SetToolTip(this.lblFontName, "The Font Name of the human readable text");
            // 
            // cmboFontNames
            // 
            this.cmboFontNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboFontNames.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmboFontNames.Location = new System.Drawing.Point(128, 114);
            this.cmboFontNames.Name = "cmboFontNames";
            this.cmboFontNames.Size = new System.Drawing.Size(168, 23);
            this.cmboFontNames.TabIndex = 36;
            this.toolTip1.SetToolTip(this.cmboFontNames, "The Font Name of the human readable text");
            // 
            // cmboFontSize
            // 
            this.cmboFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboFontSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmboFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.cmboFontSize.Location = new System.Drawing.Point(128, 72);
            this.cmboFontSize.Name = "cmboFontSize";
            this.cmboFontSize.Size = new System.Drawing.Size(80, 23);
            this.cmboFontSize.TabIndex = 35;
            this.toolTip1.SetToolTip(this.cmboFontSize, "The Font Size of the human readable text");
            // 
            // ckShowCheckDigit
            // 
            this.ckShowCheckDigit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckShowCheckDigit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ckShowCheckDigit.ForeColor = System.Drawing.Color.Black;
            this.ckShowCheckDigit.Location = new System.Drawing.Point(194, 200);
            this.ckShowCheckDigit.Name = "ckShowCheckDigit";
            this.ckShowCheckDigit.Size = new System.Drawing.Size(14, 14);
            this.ckShowCheckDigit.TabIndex = 34;
            this.ckShowCheckDigit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.ckShowCheckDigit, "Show Check Digit in Text");
            // 
            // rbTextNone
            // 
            this.rbTextNone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rbTextNone.ForeColor = System.Drawing.Color.Black;
            this.rbTextNone.Location = new System.Drawing.Point(232, 45);
            this.rbTextNone.Name = "rbTextNone";
            this.rbTextNone.Size = new System.Drawing.Size(12, 12);
            this.rbTextNone.TabIndex = 33;
            this.rbTextNone.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.rbTextNone, "Do not display human readable text");
            // 
            // rbTextAbove
            // 
            this.rbTextAbove.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rbTextAbove.ForeColor = System.Drawing.Color.Black;
            this.rbTextAbove.Location = new System.Drawing.Point(128, 45);
            this.rbTextAbove.Name = "rbTextAbove";
            this.rbTextAbove.Size = new System.Drawing.Size(12, 12);
            this.rbTextAbove.TabIndex = 32;
            this.rbTextAbove.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.rbTextAbove, "Place the human readable text above the barcode");
            // 
            // rbTextBelow
            // 
            this.rbTextBelow.Checked = true;
            this.rbTextBelow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rbTextBelow.ForeColor = System.Drawing.Color.Black;
            this.rbTextBelow.Location = new System.Drawing.Point(24, 45);
            this.rbTextBelow.Name = "rbTextBelow";
            this.rbTextBelow.Size = new System.Drawing.Size(12, 12);
            this.rbTextBelow.TabIndex = 31;
            this.rbTextBelow.TabStop = true;
            this.rbTextBelow.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.rbTextBelow, "Place the human readable text below the barcode");
            // 
            // lblFontSize
            // 
            this.lblFontSize.AutoSize = true;
            this.lblFontSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblFontSize.ForeColor = System.Drawing.Color.Black;
            this.lblFontSize.Location = new System.Drawing.Point(32, 78);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(84, 17);
            this.lblFontSize.TabIndex = 30;
            this.lblFontSize.Text = "Text Font Size";
            this.toolTip1.SetToolTip(this.lblFontSize, "The Font Size of the human readable text");
            // 
            // nbTextMargins
            // 
            this.nbTextMargins.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.nbTextMargins.Location = new System.Drawing.Point(128, 156);
            this.nbTextMargins.Name = "nbTextMargins";
            this.nbTextMargins.numberOfDecimalPlaces = 3;
            this.nbTextMargins.positiveNumbersOnly = false;
            this.nbTextMargins.Size = new System.Drawing.Size(80, 21);
            this.nbTextMargins.TabIndex = 38;
            this.toolTip1.SetToolTip(this.nbTextMargins, "The margin between the human readable text and the barcode");
            // 
            // tpColor
            // 
            this.tpColor.Controls.Add(this.ckTransparent);
            this.tpColor.Controls.Add(this.butBackgroundColor);
            this.tpColor.Controls.Add(this.butBarCodeColor);
            this.tpColor.Controls.Add(this.butTextColor);
            this.tpColor.Location = new System.Drawing.Point(4, 40);
            this.tpColor.Name = "tpColor";
            this.tpColor.Size = new System.Drawing.Size(320, 284);
            this.tpColor.TabIndex = 4;
            this.tpColor.Text = "Color";
            // 
            // ckTransparent
            // 
            this.ckTransparent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ckTransparent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ckTransparent.Location = new System.Drawing.Point(112, 232);
            this.ckTransparent.Name = "ckTransparent";
            this.ckTransparent.Size = new System.Drawing.Size(96, 32);
            this.ckTransparent.TabIndex = 7;
            this.ckTransparent.Text = "Transparent";
            this.ckTransparent.Visible = false;
            // 
            // butBackgroundColor
            // 
            this.butBackgroundColor.Location = new System.Drawing.Point(96, 168);
            this.butBackgroundColor.Name = "butBackgroundColor";
            this.butBackgroundColor.Size = new System.Drawing.Size(128, 32);
            this.butBackgroundColor.TabIndex = 6;
            this.butBackgroundColor.Text = "Background Color";
            this.toolTip1.SetToolTip(this.butBackgroundColor, "Select the color of the background of the barcode component");
            this.butBackgroundColor.Click += new System.EventHandler(this.butBackgroundColor_Click);
            // 
            // butBarCodeColor
            // 
            this.butBarCodeColor.Location = new System.Drawing.Point(96, 96);
            this.butBarCodeColor.Name = "butBarCodeColor";
            this.butBarCodeColor.Size = new System.Drawing.Size(128, 32);
            this.butBarCodeColor.TabIndex = 5;
            this.butBarCodeColor.Text = "Barcode Color";
            this.toolTip1.SetToolTip(this.butBarCodeColor, "Select the color of the barcode");
            this.butBarCodeColor.Click += new System.EventHandler(this.butBarCodeColor_Click);
            // 
            // butTextColor
            // 
            this.butTextColor.Location = new System.Drawing.Point(96, 24);
            this.butTextColor.Name = "butTextColor";
            this.butTextColor.Size = new System.Drawing.Size(128, 32);
            this.butTextColor.TabIndex = 4;
            this.butTextColor.Text = "Text Color";
            this.toolTip1.SetToolTip(this.butTextColor, "Select the color of the human readable text");
            this.butTextColor.Click += new System.EventHandler(this.butTextColor_Click);
            // 
            // tpEncoding
            // 
            this.tpEncoding.Controls.Add(this.ckUseCheckDigit);
            this.tpEncoding.Controls.Add(this.ckApplyCode128Tilde);
            this.tpEncoding.Controls.Add(this.lblUseCheckDigit);
            this.tpEncoding.Controls.Add(this.lblApplyTilde);
            this.tpEncoding.Controls.Add(this.lblBearerBarsVertical);
            this.tpEncoding.Controls.Add(this.cmboBearerBarsVertical);
            this.tpEncoding.Controls.Add(this.lblBearerBarsHorizontal);
            this.tpEncoding.Controls.Add(this.cmboBearerBarsHorizontal);
            this.tpEncoding.Controls.Add(this.lblBarCodeCharacterGrouping);
            this.tpEncoding.Controls.Add(this.cmboBarCodeCharacterGrouping);
            this.tpEncoding.Controls.Add(this.lblCode128Set);
            this.tpEncoding.Controls.Add(this.cmboCode128Set);
            this.tpEncoding.Controls.Add(this.lblUPCE);
            this.tpEncoding.Controls.Add(this.lblBarCodeEndoding);
            this.tpEncoding.Controls.Add(this.cmboUPCE);
            this.tpEncoding.Controls.Add(this.cmboEncoding);
            this.tpEncoding.Location = new System.Drawing.Point(4, 44);
            this.tpEncoding.Name = "tpEncoding";
            this.tpEncoding.Size = new System.Drawing.Size(320, 280);
            this.tpEncoding.TabIndex = 2;
            this.tpEncoding.Text = "Encoding";
            // 
            // ckUseCheckDigit
            // 
            this.ckUseCheckDigit.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckUseCheckDigit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ckUseCheckDigit.ForeColor = System.Drawing.Color.Black;
            this.ckUseCheckDigit.Location = new System.Drawing.Point(136, 143);
            this.ckUseCheckDigit.Name = "ckUseCheckDigit";
            this.ckUseCheckDigit.Size = new System.Drawing.Size(14, 14);
            this.ckUseCheckDigit.TabIndex = 19;
            this.ckUseCheckDigit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.ckUseCheckDigit, "Use Check Digit");
            // 
            // ckApplyCode128Tilde
            // 
            this.ckApplyCode128Tilde.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckApplyCode128Tilde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ckApplyCode128Tilde.ForeColor = System.Drawing.Color.Black;
            this.ckApplyCode128Tilde.Location = new System.Drawing.Point(136, 118);
            this.ckApplyCode128Tilde.Name = "ckApplyCode128Tilde";
            this.ckApplyCode128Tilde.Size = new System.Drawing.Size(14, 14);
            this.ckApplyCode128Tilde.TabIndex = 18;
            this.ckApplyCode128Tilde.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.ckApplyCode128Tilde, "Apply Tilde");
            this.ckApplyCode128Tilde.Visible = false;
            // 
            // lblUseCheckDigit
            // 
            this.lblUseCheckDigit.AutoSize = true;
            this.lblUseCheckDigit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblUseCheckDigit.ForeColor = System.Drawing.Color.Black;
            this.lblUseCheckDigit.Location = new System.Drawing.Point(37, 140);
            this.lblUseCheckDigit.Name = "lblUseCheckDigit";
            this.lblUseCheckDigit.Size = new System.Drawing.Size(93, 17);
            this.lblUseCheckDigit.TabIndex = 27;
            this.lblUseCheckDigit.Text = "Use Check Digit";
            this.toolTip1.SetToolTip(this.lblUseCheckDigit, "Use Check Digit");
            this.lblUseCheckDigit.Visible = false;
            this.lblUseCheckDigit.Click += new System.EventHandler(this.lblUseCheckDigit_Click);
            // 
            // lblApplyTilde
            // 
            this.lblApplyTilde.AutoSize = true;
            this.lblApplyTilde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblApplyTilde.ForeColor = System.Drawing.Color.Black;
            this.lblApplyTilde.Location = new System.Drawing.Point(64, 115);
            this.lblApplyTilde.Name = "lblApplyTilde";
            this.lblApplyTilde.Size = new System.Drawing.Size(66, 17);
            this.lblApplyTilde.TabIndex = 26;
            this.lblApplyTilde.Text = "Apply Tilde";
            this.toolTip1.SetToolTip(this.lblApplyTilde, "Apply Tilde");
            this.lblApplyTilde.Visible = false;
            this.lblApplyTilde.Click += new System.EventHandler(this.lblApplyTilde_Click);
            // 
            // lblBearerBarsVertical
            // 
            this.lblBearerBarsVertical.AutoSize = true;
            this.lblBearerBarsVertical.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBearerBarsVertical.ForeColor = System.Drawing.Color.Black;
            this.lblBearerBarsVertical.Location = new System.Drawing.Point(21, 242);
            this.lblBearerBarsVertical.Name = "lblBearerBarsVertical";
            this.lblBearerBarsVertical.Size = new System.Drawing.Size(109, 17);
            this.lblBearerBarsVertical.TabIndex = 25;
            this.lblBearerBarsVertical.Text = "Bearer Bar Vertical";
            // 
            // cmboBearerBarsVertical
            // 
            this.cmboBearerBarsVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBearerBarsVertical.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmboBearerBarsVertical.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cmboBearerBarsVertical.Location = new System.Drawing.Point(136, 236);
            this.cmboBearerBarsVertical.Name = "cmboBearerBarsVertical";
            this.cmboBearerBarsVertical.Size = new System.Drawing.Size(64, 23);
            this.cmboBearerBarsVertical.TabIndex = 24;
            // 
            // lblBearerBarsHorizontal
            // 
            this.lblBearerBarsHorizontal.AutoSize = true;
            this.lblBearerBarsHorizontal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBearerBarsHorizontal.ForeColor = System.Drawing.Color.Black;
            this.lblBearerBarsHorizontal.Location = new System.Drawing.Point(7, 208);
            this.lblBearerBarsHorizontal.Name = "lblBearerBarsHorizontal";
            this.lblBearerBarsHorizontal.Size = new System.Drawing.Size(123, 17);
            this.lblBearerBarsHorizontal.TabIndex = 23;
            this.lblBearerBarsHorizontal.Text = "Bearer Bar Horizontal";
            // 
            // cmboBearerBarsHorizontal
            // 
            this.cmboBearerBarsHorizontal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBearerBarsHorizontal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmboBearerBarsHorizontal.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cmboBearerBarsHorizontal.Location = new System.Drawing.Point(136, 202);
            this.cmboBearerBarsHorizontal.Name = "cmboBearerBarsHorizontal";
            this.cmboBearerBarsHorizontal.Size = new System.Drawing.Size(64, 23);
            this.cmboBearerBarsHorizontal.TabIndex = 22;
            this.cmboBearerBarsHorizontal.SelectedIndexChanged += new System.EventHandler(this.cmboBearerBarsHorizontal_SelectedIndexChanged);
            // 
            // lblBarCodeCharacterGrouping
            // 
            this.lblBarCodeCharacterGrouping.AutoSize = true;
            this.lblBarCodeCharacterGrouping.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarCodeCharacterGrouping.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeCharacterGrouping.Location = new System.Drawing.Point(17, 174);
            this.lblBarCodeCharacterGrouping.Name = "lblBarCodeCharacterGrouping";
            this.lblBarCodeCharacterGrouping.Size = new System.Drawing.Size(113, 17);
            this.lblBarCodeCharacterGrouping.TabIndex = 21;
            this.lblBarCodeCharacterGrouping.Text = "Character Grouping";
            // 
            // cmboBarCodeCharacterGrouping
            // 
            this.cmboBarCodeCharacterGrouping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboBarCodeCharacterGrouping.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmboBarCodeCharacterGrouping.Items.AddRange(new object[] {
            "0",
            "3",
            "4",
            "5"});
            this.cmboBarCodeCharacterGrouping.Location = new System.Drawing.Point(136, 168);
            this.cmboBarCodeCharacterGrouping.Name = "cmboBarCodeCharacterGrouping";
            this.cmboBarCodeCharacterGrouping.Size = new System.Drawing.Size(64, 23);
            this.cmboBarCodeCharacterGrouping.TabIndex = 20;
            // 
            // lblCode128Set
            // 
            this.lblCode128Set.AutoSize = true;
            this.lblCode128Set.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCode128Set.ForeColor = System.Drawing.Color.Black;
            this.lblCode128Set.Location = new System.Drawing.Point(50, 56);
            this.lblCode128Set.Name = "lblCode128Set";
            this.lblCode128Set.Size = new System.Drawing.Size(80, 17);
            this.lblCode128Set.TabIndex = 17;
            this.lblCode128Set.Text = "Code 128 Set";
            this.lblCode128Set.Visible = false;
            // 
            // cmboCode128Set
            // 
            this.cmboCode128Set.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboCode128Set.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmboCode128Set.Items.AddRange(new object[] {
            "Auto",
            "A",
            "B",
            "C"});
            this.cmboCode128Set.Location = new System.Drawing.Point(136, 50);
            this.cmboCode128Set.Name = "cmboCode128Set";
            this.cmboCode128Set.Size = new System.Drawing.Size(64, 23);
            this.cmboCode128Set.TabIndex = 16;
            this.toolTip1.SetToolTip(this.cmboCode128Set, "Code 128 Set");
            this.cmboCode128Set.Visible = false;
            // 
            // lblUPCE
            // 
            this.lblUPCE.AutoSize = true;
            this.lblUPCE.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblUPCE.ForeColor = System.Drawing.Color.Black;
            this.lblUPCE.Location = new System.Drawing.Point(47, 90);
            this.lblUPCE.Name = "lblUPCE";
            this.lblUPCE.Size = new System.Drawing.Size(83, 17);
            this.lblUPCE.TabIndex = 15;
            this.lblUPCE.Text = "UPCE System";
            this.lblUPCE.Visible = false;
            // 
            // lblBarCodeEndoding
            // 
            this.lblBarCodeEndoding.AutoSize = true;
            this.lblBarCodeEndoding.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBarCodeEndoding.ForeColor = System.Drawing.Color.Black;
            this.lblBarCodeEndoding.Location = new System.Drawing.Point(25, 22);
            this.lblBarCodeEndoding.Name = "lblBarCodeEndoding";
            this.lblBarCodeEndoding.Size = new System.Drawing.Size(105, 17);
            this.lblBarCodeEndoding.TabIndex = 14;
            this.lblBarCodeEndoding.Text = "Barcode Encoding";
            this.toolTip1.SetToolTip(this.lblBarCodeEndoding, ". (Code 128 Recommended)");
            // 
            // cmboUPCE
            // 
            this.cmboUPCE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboUPCE.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmboUPCE.Items.AddRange(new object[] {
            "0",
            "1"});
            this.cmboUPCE.Location = new System.Drawing.Point(136, 84);
            this.cmboUPCE.Name = "cmboUPCE";
            this.cmboUPCE.Size = new System.Drawing.Size(64, 23);
            this.cmboUPCE.TabIndex = 13;
            this.cmboUPCE.Visible = false;
            // 
            // cmboEncoding
            // 
            this.cmboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboEncoding.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmboEncoding.Location = new System.Drawing.Point(136, 16);
            this.cmboEncoding.Name = "cmboEncoding";
            this.cmboEncoding.Size = new System.Drawing.Size(178, 23);
            this.cmboEncoding.TabIndex = 12;
            this.toolTip1.SetToolTip(this.cmboEncoding, "The encoding used to create the barcode. (Code 128 Recommended)");
            this.cmboEncoding.SelectedIndexChanged += new System.EventHandler(this.cmboEncoding_SelectedIndexChanged);
            // 
            // tpTopCaption
            // 
            this.tpTopCaption.Controls.Add(this.nbUpperSpace);
            this.tpTopCaption.Controls.Add(this.lblTopCaptionSpaceUnit);
            this.tpTopCaption.Controls.Add(this.lblUpperCaptionColor);
            this.tpTopCaption.Controls.Add(this.txtUpperCaption);
            this.tpTopCaption.Controls.Add(this.cmdUpperCaptionFont);
            this.tpTopCaption.Controls.Add(this.cmdSetUpperColor);
            this.tpTopCaption.Controls.Add(this.cboUpperAlignment);
            this.tpTopCaption.Controls.Add(this.lblUpperCaptionFont);
            this.tpTopCaption.Controls.Add(this.lblUpperCaptSpace);
            this.tpTopCaption.Controls.Add(this.lblUpperCaptColor);
            this.tpTopCaption.Controls.Add(this.lblUpperCaptAlign);
            this.tpTopCaption.Controls.Add(this.lblTopCaption);
            this.tpTopCaption.Location = new System.Drawing.Point(4, 40);
            this.tpTopCaption.Name = "tpTopCaption";
            this.tpTopCaption.Size = new System.Drawing.Size(320, 284);
            this.tpTopCaption.TabIndex = 5;
            this.tpTopCaption.Text = "Top Caption";
            // 
            // nbUpperSpace
            // 
            this.nbUpperSpace.Location = new System.Drawing.Point(200, 168);
            this.nbUpperSpace.Name = "nbUpperSpace";
            this.nbUpperSpace.numberOfDecimalPlaces = 3;
            this.nbUpperSpace.positiveNumbersOnly = true;
            this.nbUpperSpace.Size = new System.Drawing.Size(80, 20);
            this.nbUpperSpace.TabIndex = 23;
            this.nbUpperSpace.TabStop = false;
            // 
            // lblTopCaptionSpaceUnit
            // 
            this.lblTopCaptionSpaceUnit.AutoSize = true;
            this.lblTopCaptionSpaceUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblTopCaptionSpaceUnit.ForeColor = System.Drawing.Color.Black;
            this.lblTopCaptionSpaceUnit.Location = new System.Drawing.Point(280, 175);
            this.lblTopCaptionSpaceUnit.Name = "lblTopCaptionSpaceUnit";
            this.lblTopCaptionSpaceUnit.Size = new System.Drawing.Size(19, 16);
            this.lblTopCaptionSpaceUnit.TabIndex = 22;
            this.lblTopCaptionSpaceUnit.Text = "cm";
            // 
            // lblUpperCaptionColor
            // 
            this.lblUpperCaptionColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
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
            this.cmdUpperCaptionFont.Click += new System.EventHandler(this.cmdCaptionFont_Click);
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
            this.cboUpperAlignment.Size = new System.Drawing.Size(64, 23);
            this.cboUpperAlignment.TabIndex = 14;
            // 
            // lblUpperCaptionFont
            // 
            this.lblUpperCaptionFont.AutoSize = true;
            this.lblUpperCaptionFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblUpperCaptionFont.ForeColor = System.Drawing.Color.Black;
            this.lblUpperCaptionFont.Location = new System.Drawing.Point(32, 211);
            this.lblUpperCaptionFont.Name = "lblUpperCaptionFont";
            this.lblUpperCaptionFont.Size = new System.Drawing.Size(103, 16);
            this.lblUpperCaptionFont.TabIndex = 20;
            this.lblUpperCaptionFont.Text = "Upper Caption Font";
            // 
            // lblUpperCaptSpace
            // 
            this.lblUpperCaptSpace.AutoSize = true;
            this.lblUpperCaptSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblUpperCaptSpace.ForeColor = System.Drawing.Color.Black;
            this.lblUpperCaptSpace.Location = new System.Drawing.Point(32, 175);
            this.lblUpperCaptSpace.Name = "lblUpperCaptSpace";
            this.lblUpperCaptSpace.Size = new System.Drawing.Size(112, 16);
            this.lblUpperCaptSpace.TabIndex = 18;
            this.lblUpperCaptSpace.Text = "Upper Caption Space";
            // 
            // lblUpperCaptColor
            // 
            this.lblUpperCaptColor.AutoSize = true;
            this.lblUpperCaptColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblUpperCaptColor.ForeColor = System.Drawing.Color.Black;
            this.lblUpperCaptColor.Location = new System.Drawing.Point(32, 139);
            this.lblUpperCaptColor.Name = "lblUpperCaptColor";
            this.lblUpperCaptColor.Size = new System.Drawing.Size(107, 16);
            this.lblUpperCaptColor.TabIndex = 15;
            this.lblUpperCaptColor.Text = "Upper Caption Color";
            // 
            // lblUpperCaptAlign
            // 
            this.lblUpperCaptAlign.AutoSize = true;
            this.lblUpperCaptAlign.BackColor = System.Drawing.Color.Transparent;
            this.lblUpperCaptAlign.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblUpperCaptAlign.ForeColor = System.Drawing.Color.Black;
            this.lblUpperCaptAlign.Location = new System.Drawing.Point(32, 101);
            this.lblUpperCaptAlign.Name = "lblUpperCaptAlign";
            this.lblUpperCaptAlign.Size = new System.Drawing.Size(131, 16);
            this.lblUpperCaptAlign.TabIndex = 13;
            this.lblUpperCaptAlign.Text = "Upper Caption Alignment";
            // 
            // lblTopCaption
            // 
            this.lblTopCaption.AutoSize = true;
            this.lblTopCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblTopCaption.ForeColor = System.Drawing.Color.Black;
            this.lblTopCaption.Location = new System.Drawing.Point(32, 24);
            this.lblTopCaption.Name = "lblTopCaption";
            this.lblTopCaption.Size = new System.Drawing.Size(77, 16);
            this.lblTopCaption.TabIndex = 11;
            this.lblTopCaption.Text = "Upper Caption";
            // 
            // tpBottomCaption
            // 
            this.tpBottomCaption.Controls.Add(this.nbBottomSpace);
            this.tpBottomCaption.Controls.Add(this.lblBottomCaptionSpaceUnit);
            this.tpBottomCaption.Controls.Add(this.cmdCaptionFontBottom);
            this.tpBottomCaption.Controls.Add(this.lblBottomCaptFont);
            this.tpBottomCaption.Controls.Add(this.lblBottomCaptionColor);
            this.tpBottomCaption.Controls.Add(this.txtBottomCaption);
            this.tpBottomCaption.Controls.Add(this.cmdSetBottomColor);
            this.tpBottomCaption.Controls.Add(this.cboBottomAlignment);
            this.tpBottomCaption.Controls.Add(this.lblBottCaptSpace);
            this.tpBottomCaption.Controls.Add(this.lblBotCaptColor);
            this.tpBottomCaption.Controls.Add(this.lblBottomCaptionAlign);
            this.tpBottomCaption.Controls.Add(this.lblBottomCaption);
            this.tpBottomCaption.Location = new System.Drawing.Point(4, 40);
            this.tpBottomCaption.Name = "tpBottomCaption";
            this.tpBottomCaption.Size = new System.Drawing.Size(320, 284);
            this.tpBottomCaption.TabIndex = 6;
            this.tpBottomCaption.Text = "Bottom Caption";
            // 
            // nbBottomSpace
            // 
            this.nbBottomSpace.Location = new System.Drawing.Point(200, 168);
            this.nbBottomSpace.Name = "nbBottomSpace";
            this.nbBottomSpace.numberOfDecimalPlaces = 3;
            this.nbBottomSpace.positiveNumbersOnly = true;
            this.nbBottomSpace.Size = new System.Drawing.Size(80, 20);
            this.nbBottomSpace.TabIndex = 33;
            this.nbBottomSpace.TabStop = false;
            // 
            // lblBottomCaptionSpaceUnit
            // 
            this.lblBottomCaptionSpaceUnit.AutoSize = true;
            this.lblBottomCaptionSpaceUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblBottomCaptionSpaceUnit.ForeColor = System.Drawing.Color.Black;
            this.lblBottomCaptionSpaceUnit.Location = new System.Drawing.Point(280, 176);
            this.lblBottomCaptionSpaceUnit.Name = "lblBottomCaptionSpaceUnit";
            this.lblBottomCaptionSpaceUnit.Size = new System.Drawing.Size(19, 16);
            this.lblBottomCaptionSpaceUnit.TabIndex = 32;
            this.lblBottomCaptionSpaceUnit.Text = "cm";
            // 
            // cmdCaptionFontBottom
            // 
            this.cmdCaptionFontBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmdCaptionFontBottom.ForeColor = System.Drawing.Color.Black;
            this.cmdCaptionFontBottom.Location = new System.Drawing.Point(240, 200);
            this.cmdCaptionFontBottom.Name = "cmdCaptionFontBottom";
            this.cmdCaptionFontBottom.Size = new System.Drawing.Size(40, 24);
            this.cmdCaptionFontBottom.TabIndex = 31;
            this.cmdCaptionFontBottom.Text = "Set";
            this.cmdCaptionFontBottom.Click += new System.EventHandler(this.cmdCaptionFontBottom_Click);
            // 
            // lblBottomCaptFont
            // 
            this.lblBottomCaptFont.AutoSize = true;
            this.lblBottomCaptFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblBottomCaptFont.ForeColor = System.Drawing.Color.Black;
            this.lblBottomCaptFont.Location = new System.Drawing.Point(32, 211);
            this.lblBottomCaptFont.Name = "lblBottomCaptFont";
            this.lblBottomCaptFont.Size = new System.Drawing.Size(108, 16);
            this.lblBottomCaptFont.TabIndex = 30;
            this.lblBottomCaptFont.Text = "Bottom Caption Font";
            // 
            // lblBottomCaptionColor
            // 
            this.lblBottomCaptionColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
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
            // cmdSetBottomColor
            // 
            this.cmdSetBottomColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmdSetBottomColor.ForeColor = System.Drawing.Color.Black;
            this.cmdSetBottomColor.Location = new System.Drawing.Point(240, 130);
            this.cmdSetBottomColor.Name = "cmdSetBottomColor";
            this.cmdSetBottomColor.Size = new System.Drawing.Size(40, 24);
            this.cmdSetBottomColor.TabIndex = 27;
            this.cmdSetBottomColor.Text = "Set";
            this.cmdSetBottomColor.Click += new System.EventHandler(this.cmdSetLowerColor_Click);
            // 
            // cboBottomAlignment
            // 
            this.cboBottomAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBottomAlignment.ItemHeight = 15;
            this.cboBottomAlignment.Items.AddRange(new object[] {
            "Left",
            "Center",
            "Right"});
            this.cboBottomAlignment.Location = new System.Drawing.Point(216, 93);
            this.cboBottomAlignment.Name = "cboBottomAlignment";
            this.cboBottomAlignment.Size = new System.Drawing.Size(64, 23);
            this.cboBottomAlignment.TabIndex = 24;
            // 
            // lblBottCaptSpace
            // 
            this.lblBottCaptSpace.AutoSize = true;
            this.lblBottCaptSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblBottCaptSpace.ForeColor = System.Drawing.Color.Black;
            this.lblBottCaptSpace.Location = new System.Drawing.Point(32, 176);
            this.lblBottCaptSpace.Name = "lblBottCaptSpace";
            this.lblBottCaptSpace.Size = new System.Drawing.Size(117, 16);
            this.lblBottCaptSpace.TabIndex = 28;
            this.lblBottCaptSpace.Text = "Bottom Caption Space";
            // 
            // lblBotCaptColor
            // 
            this.lblBotCaptColor.AutoSize = true;
            this.lblBotCaptColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblBotCaptColor.ForeColor = System.Drawing.Color.Black;
            this.lblBotCaptColor.Location = new System.Drawing.Point(32, 141);
            this.lblBotCaptColor.Name = "lblBotCaptColor";
            this.lblBotCaptColor.Size = new System.Drawing.Size(112, 16);
            this.lblBotCaptColor.TabIndex = 25;
            this.lblBotCaptColor.Text = "Bottom Caption Color";
            // 
            // lblBottomCaptionAlign
            // 
            this.lblBottomCaptionAlign.AutoSize = true;
            this.lblBottomCaptionAlign.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblBottomCaptionAlign.ForeColor = System.Drawing.Color.Black;
            this.lblBottomCaptionAlign.Location = new System.Drawing.Point(32, 101);
            this.lblBottomCaptionAlign.Name = "lblBottomCaptionAlign";
            this.lblBottomCaptionAlign.Size = new System.Drawing.Size(136, 16);
            this.lblBottomCaptionAlign.TabIndex = 23;
            this.lblBottomCaptionAlign.Text = "Bottom Caption Alignment";
            // 
            // lblBottomCaption
            // 
            this.lblBottomCaption.AutoSize = true;
            this.lblBottomCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblBottomCaption.ForeColor = System.Drawing.Color.Black;
            this.lblBottomCaption.Location = new System.Drawing.Point(32, 24);
            this.lblBottomCaption.Name = "lblBottomCaption";
            this.lblBottomCaption.Size = new System.Drawing.Size(82, 16);
            this.lblBottomCaption.TabIndex = 21;
            this.lblBottomCaption.Text = "Bottom Caption";
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // butApply
            // 
            this.butApply.Location = new System.Drawing.Point(272, 344);
            this.butApply.Name = "butApply";
            this.butApply.Size = new System.Drawing.Size(64, 23);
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
            this.butCancel.Size = new System.Drawing.Size(64, 23);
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
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(344, 375);
            this.Controls.Add(this.butApply);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.TabControl1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmBarcodeProperties";
            this.Text = "Barcode Properties";
            this.Resize += new System.EventHandler(this.frmBarcodeProperties_Resize);
            this.Load += new System.EventHandler(this.frmBarcodeProperties_Load);
            this.TabControl1.ResumeLayout(false);
            this.tpPositionAndValue.ResumeLayout(false);
            this.tpSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudNarrowtoWideRatio)).EndInit();
            this.tpText.ResumeLayout(false);
            this.tpColor.ResumeLayout(false);
            this.tpEncoding.ResumeLayout(false);
            this.tpTopCaption.ResumeLayout(false);
            this.tpBottomCaption.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		/// <summary>
		/// Each getter returns the page object held in its field, with its child controls still
		/// attached.
		/// </summary>
		public TabPage get_PositionValueTabPage()
		{
			return tpPositionAndValue;
		}

		public TabPage get_SizeTabPage()
		{
			return tpSize;
		}
		public TabPage get_EncodingTabPage()
		{
			return tpEncoding;
		}
		public TabPage get_TextTabPage()
		{
			return tpText;
		}
		public TabPage get_ColorTabPage()
		{
			return tpColor;
		}

		/// <summary>
		/// The caption pages are returned even after the constructor removed them from TabControl1,
		/// because the fields keep their references.
		/// </summary>
		public TabPage get_BottomCaptionTabPage()
		{
			return tpBottomCaption;
		}
		public TabPage get_TopCaptionTabPage()
		{
			return tpTopCaption;
		}
		private void updateComponentPreviewAngle()
		{
		}
		private void cmbAngle_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			updateComponentPreviewAngle();
		}

		/// <summary>
		/// Shows only the options that belong to the chosen symbology. Code128 gets the set and
		/// tilde, UPCe gets the system and check digit, IntelligentMail gets none, and any other
		/// symbology gets the check digit only.
		/// </summary>
		private void cmboEncoding_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// The checks compare the exact, case-sensitive Text, which equals the selected list
			// entry. With nothing selected, Text is empty and the default branch applies, so after
			// a load whose symbology name is missing from the list, only Use Check Digit is
			// offered.
			try
			{
				//Code 128
				switch (cmboEncoding.Text)
				{
					case "Code128" :
						lblCode128Set.Visible = true;
						cmboCode128Set.Visible = true;
						lblApplyTilde.Visible = true;
						ckApplyCode128Tilde.Visible = true;
						lblUseCheckDigit.Visible = false;
						ckUseCheckDigit.Visible = false;
						lblUPCE.Visible = false;
						cmboUPCE.Visible = false;
						break;
					case "UPCe" :
						lblCode128Set.Visible = false;
						cmboCode128Set.Visible = false;
						lblApplyTilde.Visible = false;
						ckApplyCode128Tilde.Visible = false;
						lblUPCE.Visible = true;
						cmboUPCE.Visible = true;
						lblUseCheckDigit.Visible = true;
						ckUseCheckDigit.Visible = true;
						break;
					case "IntelligentMail" :
						lblCode128Set.Visible = false;
						cmboCode128Set.Visible = false;
						lblApplyTilde.Visible = false;
						ckApplyCode128Tilde.Visible = false;
						lblUPCE.Visible = false;
						cmboUPCE.Visible = false;
						lblUseCheckDigit.Visible = false;
						ckUseCheckDigit.Visible = false;
						break;
					default :
						lblCode128Set.Visible = false;
						cmboCode128Set.Visible = false;
						lblApplyTilde.Visible = false;
						ckApplyCode128Tilde.Visible = false;
						lblUPCE.Visible = false;
						cmboUPCE.Visible = false;
						lblUseCheckDigit.Visible = true;
						ckUseCheckDigit.Visible = true;
						break;
				}

				// The narrow-to-wide ratio is offered only for the listed symbologies.
				switch (cmboEncoding.Text)
				{
					case "Codabar" :
					case "Code39" :
					case "Code39Ext" :
					case "Code93" :
					case "Code93Ext" :
					case "Interleaved25" :
					case "MSI" :
						nudNarrowtoWideRatio.Visible = true;
						lblNarrowtoWide.Visible = true;
						break;
					default :
						nudNarrowtoWideRatio.Visible = false;
						lblNarrowtoWide.Visible = false;
						break;
				}
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error Selecting Encoding ", ex);
			}
						
		}
		/// <summary>
		/// Clears first, so each showing calls this again and rebuilds the same nineteen entries
		/// without duplicates. apply_EncodingProperites passes the selected entry to
		/// sybologyIDfromName, and the load selects by the name that symbologyNamefromID returns,
		/// so each string serves as a symbology name in both directions.
		/// </summary>
		private void fillEncodingListLinear()
		{
			try
			{
				cmboEncoding.Items.Clear();
				cmboEncoding.Items.Add("Codabar");
				cmboEncoding.Items.Add("Code11");
				cmboEncoding.Items.Add("Code128");
				cmboEncoding.Items.Add("Code39");
				cmboEncoding.Items.Add("Code39Ext");
				cmboEncoding.Items.Add("Code93");
				cmboEncoding.Items.Add("Code93Ext");
				cmboEncoding.Items.Add("Ean13");
				cmboEncoding.Items.Add("Ean8");
				cmboEncoding.Items.Add("Ind25");
				cmboEncoding.Items.Add("Interleaved25");
				cmboEncoding.Items.Add("Mat25");
				cmboEncoding.Items.Add("MSI");
				cmboEncoding.Items.Add("Planet");
				cmboEncoding.Items.Add("Postnet");
				cmboEncoding.Items.Add("Telepen");
				cmboEncoding.Items.Add("UPCa");
				cmboEncoding.Items.Add("UPCe");
				cmboEncoding.Items.Add("IntelligentMail");
			}
			catch (Exception e)
			{
				Debugger.errorOut("Error Filling Encoding List", e);
			}
		}
		/// <summary>
		/// Appends thirteen entries without clearing, so it adds to whatever the combo already
		/// holds.
		/// </summary>
		private void fillEncodingListRSS()
		{
			try
			{
				cmboEncoding.Items.Add("Code128");
				cmboEncoding.Items.Add("Ean13");
				cmboEncoding.Items.Add("Ean8");
				cmboEncoding.Items.Add("MicroPDF417");
				cmboEncoding.Items.Add("PDF417");
				cmboEncoding.Items.Add("RSS14");
				cmboEncoding.Items.Add("RSSExpanded");
				cmboEncoding.Items.Add("RSSLimited");
				cmboEncoding.Items.Add("RSSStacked");
				cmboEncoding.Items.Add("RSSStackedOmnidirectional");
				cmboEncoding.Items.Add("RSSTruncated");
				cmboEncoding.Items.Add("UPCa");
				cmboEncoding.Items.Add("UPCe");
			}
			catch (Exception e)
			{
				Debugger.errorOut("Error Filling Encoding List", e);
			}
		}
		/// <summary>
		/// Showing the check digit in the text is offered only while a check digit is used.
		/// </summary>
		private void ckUseCheckDigit_CheckedChanged(object sender, System.EventArgs e)
		{
			// This handler and the text-position handlers both set the same check-digit row, so
			// whichever runs last decides whether that row is visible.
			try
			{
				if (ckUseCheckDigit.Checked)
				{
					lblShowCheckDigit.Visible = true;
					ckShowCheckDigit.Visible = true;
				}
				else
				{
					lblShowCheckDigit.Visible = false;
					ckShowCheckDigit.Visible = false;
				}
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error changing check status for CheckDigit", ex);
			}
		}
		/// <summary>
		/// Wired in the constructor to the Above and Below radio buttons; hideFontSizeSelection is
		/// wired to None.
		/// </summary>
		private void showFontSizeSelection(object sender, EventArgs e)
		{
			// Also shows the check-digit row, whether or not a check digit is in use.
			try
			{
				lblFontSize.Visible = true;
				cmboFontSize.Visible = true;
				lblFontName.Visible = true;
				cmboFontNames.Visible = true;
				nbTextMargins.Visible = true;
				lblTextMargins.Visible = true;
				lblTextMarginUnits.Visible = true;
				lblShowCheckDigit.Visible = true;
				ckShowCheckDigit.Visible = true;
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during showFontSizeSelection", ex);
			}
		}
		/// <summary>
		/// Hides every text setting, but their values stay in the controls; apply_TextProperites
		/// ignores them while None is chosen.
		/// </summary>
		private void hideFontSizeSelection(object sender, EventArgs e)
		{
			try
			{
				lblFontSize.Visible = false;
				cmboFontSize.Visible = false;
				lblFontName.Visible = false;
				cmboFontNames.Visible = false;
				nbTextMargins.Visible = false;
				lblTextMargins.Visible = false;
				lblTextMarginUnits.Visible = false;
				lblShowCheckDigit.Visible = false;
				ckShowCheckDigit.Visible = false;
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during hideFontSizeSelection", ex);
			}
		}
		/// <summary>
		/// Selects the family whose first name equals selectFontName, or index 0 when none matches.
		/// </summary>
		private void FillComboBoxFontName(string selectFontName)
		{
			try
			{
				// Rebuilt on every load from the installed families, using each family's name for
				// language 0. If no family matches, index 0 is selected, so a later apply writes
				// the first family's name. With no families at all, setting index 0 throws and the
				// error is logged.
				cmboFontNames.Items.Clear();
				System.Drawing.Text.InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();
				int selectFontNameIndex = 0;
				for (int w=0;w < ifc.Families.Length;w++)
				{
					if (ifc.Families[w].GetName(0) == selectFontName)
					{
						// Recorded before Add, so the current Count is exactly the index the new
						// item will receive.
						selectFontNameIndex = cmboFontNames.Items.Count;
					}
					cmboFontNames.Items.Add(ifc.Families[w].GetName(0));
				}
				cmboFontNames.SelectedIndex = selectFontNameIndex;
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during hideFontSizeSelection", ex);
			}
		}

		private void butBackgroundColor_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				// The dialog starts from the pending colour. Cancel keeps it, and the barcode
				// changes only when apply_ColorProperites runs.
				colorDialog1.Color = tmpBarBackColor;
				if (colorDialog1.ShowDialog(this) == DialogResult.OK)
				{
					tmpBarBackColor = colorDialog1.Color;
				}
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during butBackgroundColor_Click", ex);
			}
		}

		private void butBarCodeColor_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Same pattern for the bar colour, which apply writes to ForeColor.
				colorDialog1.Color = tmpBarColor;
				if (colorDialog1.ShowDialog(this) == DialogResult.OK)
				{
					tmpBarColor = colorDialog1.Color;
				}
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
				// Same pattern for the text colour, which apply writes to TextFontColor.
				colorDialog1.Color = tmpTextColor;
				if (colorDialog1.ShowDialog(this) == DialogResult.OK)
				{
					tmpTextColor = colorDialog1.Color;
				}
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during butBarCodeColor_Click", ex);
			}
		}

		/// <summary>
		/// Any angle other than the four listed gives "0".
		/// </summary>
		private string GetRotationAngleValue()
		{
			// The strings match the entries of cmbAngle, so assigning the result to its Text
			// selects that entry; apply_PositionAndValueProperites maps the entry back to the
			// enum.
			string tmpAngle = "0";

			if (mBarcode.RotationAngle == RotationAngles.Zero_Degrees)
			{
				tmpAngle = "0";
			}
			else if (mBarcode.RotationAngle == RotationAngles.Ninety_Degrees)
			{
				tmpAngle = "90";
			}
			else if (mBarcode.RotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
			{
				tmpAngle = "180";
			}
			else if (mBarcode.RotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
			{
				tmpAngle = "270";
			}
			return tmpAngle;
		}
        public void ReInitializePropertyPageValues(PropertyPage.supportedUnits units)
		{
			try
			{

				//First Alight everything
                alignLabelLeftOfControl(lblBarCodeHeight, nbBarCodeHeight);
                // Each label is placed from its control's Left, and none of these calls moves a
                // control, so repeating the layout on every showing gives the same positions.
                alignLabelLeftOfControl(lblBarWidth, nbXdimension);
                alignLabelLeftOfControl(lblNarrowtoWide, nudNarrowtoWideRatio);
                alignLabelLeftOfControl(lblBarCodeTopMargin, nbBarCodeTopMargin);
                alignLabelLeftOfControl(lblBarCodeLeftMargin, nbBarCodeLeftMargin);
                alignLabelLeftOfControl(lblFontSize, cmboFontSize);
                alignLabelLeftOfControl(lblFontName, cmboFontNames);
                alignLabelLeftOfControl(lblTextMargins, nbTextMargins);
                alignLabelLeftOfControl(lblShowCheckDigit, ckShowCheckDigit);
                alignLabelLeftOfControl(lblBarCodeEndoding, cmboEncoding);
                alignLabelLeftOfControl(lblCode128Set, cmboCode128Set);
                alignLabelLeftOfControl(lblUPCE, cmboUPCE);
                alignLabelLeftOfControl(lblApplyTilde, ckApplyCode128Tilde);
                alignLabelLeftOfControl(lblUseCheckDigit, ckUseCheckDigit);
                alignLabelLeftOfControl(lblBarCodeCharacterGrouping, cmboBarCodeCharacterGrouping);
                alignLabelLeftOfControl(lblBearerBarsHorizontal, cmboBearerBarsHorizontal);
                alignLabelLeftOfControl(lblBearerBarsVertical, cmboBearerBarsVertical);

                // These labels go to the right of their controls. Their text is assigned later in
                // this method, so each layout measures the text left from the designer or from the
                // previous showing.
                alignLabelRightOfControl(lblBarCodeHeightUnits, nbBarCodeHeight);
                alignLabelRightOfControl(lblBarWidthUnits, nbXdimension);
                alignLabelRightOfControl(lblBarCodeTopMarginUnits, nbBarCodeTopMargin);
                alignLabelRightOfControl(lblBarCodeLeftMarginUnits, nbBarCodeLeftMargin);
                alignLabelRightOfControl(lblTextBelow, rbTextBelow);
                alignLabelRightOfControl(lblTextAbove, rbTextAbove);
                alignLabelRightOfControl(lblTextNone, rbTextNone);
                alignLabelRightOfControl(lblTextMarginUnits, nbTextMargins);

				// These are hidden first and shown again below once a barcode is present; the
				// final visibility is set by the encoding selection handler.
				lblApplyTilde.Visible = false;
				ckApplyCode128Tilde.Visible = false;

                // Stored before the null check, so even without a barcode the apply methods
                // convert with these units.
                mUnits = units;
				// Without a barcode, only the layout and the tilde hiding above take effect, and
				// every box keeps its current content.
				if (!(mBarcode == null))
				{
					// Left and Top are held in pixels at 96 per inch and converted to points (72
					// per inch) before conversion to units. For example 96 px gives 72 pt, which
					// is 1 inch.
					nbLeft.Text = UnitConverter.PointsToUnits(mBarcode.Left * 72f / 96, units).ToString();
					nbTop.Text = UnitConverter.PointsToUnits(mBarcode.Top * 72f / 96, units).ToString();
                    lblLeftUnits.Text = UnitConverter.UnitsName(units);
                    lblTopUnits.Text = UnitConverter.UnitsName(units);
					cmbAngle.Text = GetRotationAngleValue();
					txDataToEncode.Text = mBarcode.DataToEncode;
					float tmpValue;
					float tmpValue1;
					// In inches the X dimension is shown in mils, a thousandth of an inch. For
					// example 0.0254 cm is 0.01 in, shown as 10.
					if (units == PropertyPage.supportedUnits.inch)
					{
                        tmpValue = CMToUnits(mBarcode.XDimensionCM, units);
						nbXdimension.Text = (tmpValue * 1000).ToString();
					}
					else
					{
                        tmpValue1 = CMToUnits(mBarcode.XDimensionCM, units);
						nbXdimension.Text = tmpValue1.ToString();
					}
					// Margins use the plain conversion with no mils scaling. For example, 0.5 cm
					// shows as about 0.19685 in.
					tmpValue = CMToUnits(mBarcode.LeftMarginCM, units);
					nbBarCodeLeftMargin.Text = tmpValue.ToString();
					tmpValue = CMToUnits(mBarcode.TopMarginCM, units);
					nbBarCodeTopMargin.Text = tmpValue.ToString();
					// The unit label follows the same rule as the value: "mils" for inches,
					// otherwise the name of the units.
					if (units == PropertyPage.supportedUnits.inch)
					{
						lblBarWidthUnits.Text = "mils";
					}
					else
					{
                        lblBarWidthUnits.Text = UnitConverter.UnitsName(units);
					}
                    lblBarCodeHeightUnits.Text = UnitConverter.UnitsName(units);
                    lblBarCodeLeftMarginUnits.Text = UnitConverter.UnitsName(units);
                    lblBarCodeTopMarginUnits.Text = UnitConverter.UnitsName(units);
					// Any UPCE system other than "0" or "1" leaves the combo as it was.
					switch (mBarcode.UPCESystem)
					{
						case "0" :
							cmboUPCE.Text = "0";
							break;
						case "1" :
							cmboUPCE.Text = "1";
							break;
					}
					// Each number is selected by matching its text to a list entry. For example,
					// BearerBarVertical 2 selects "2".
					cmboBearerBarsVertical.Text = mBarcode.BearerBarVertical.ToString();
					cmboBearerBarsHorizontal.Text = mBarcode.BearerBarHorizontal.ToString();
					cmboBarCodeCharacterGrouping.Text = mBarcode.CharacterGrouping.ToString();

                    nbTextMargins.Text = CMToUnits(mBarcode.TextMarginCM, units).ToString();
					//Text
					rbTextNone.Checked = mBarcode.ShowText;
					// This line and the two colour assignments near the end reset the pending
					// colours from the barcode, so a colour picked but never applied is discarded
					// at the next showing.
					tmpTextColor = mBarcode.TextFontColor;
                    nbBarCodeHeight.Text = CMToUnits(mBarcode.BarHeightCM, units).ToString();
					ckApplyCode128Tilde.Checked = mBarcode.ApplyTilde;
					lblApplyTilde.Visible = true;
					ckApplyCode128Tilde.Visible = true;
                    lblTextMarginUnits.Text = UnitConverter.UnitsName(units);

					// The list must be filled before the encoding is selected further down, or
					// FindString would find nothing.
					fillEncodingListLinear();
					// A location other than Top or Bottom leaves the radio choice from the earlier
					// assignment.
					if (mBarcode.ShowTextLocation == HRTextPositions.Bottom)
					{
						if (mBarcode.ShowText)
						{
							rbTextBelow.Checked = true;
						}
						else
						{
							rbTextNone.Checked = true;
						}
					}
					else if (mBarcode.ShowTextLocation == HRTextPositions.Top)
					{
						if (mBarcode.ShowText)
						{
							rbTextAbove.Checked = true;
						}
						else
						{
							rbTextNone.Checked = true;
						}
					}

					nudNarrowtoWideRatio.Text = mBarcode.NarrowToWideRatio.ToString();

					// Each set maps to the list entry of the same name, which
					// apply_EncodingProperites turns back into the same set.
					switch (mBarcode.Code128Set)
					{
						case Code128CharacterSets.Auto :
							cmboCode128Set.Text = "Auto";
							break;
						case Code128CharacterSets.A :
							cmboCode128Set.Text = "A";
							break;
						case Code128CharacterSets.B :
							cmboCode128Set.Text = "B";
							break;
						case Code128CharacterSets.C :
							cmboCode128Set.Text = "C";
							break;
					}

					// Both checkboxes are loaded before the encoding is selected, so their values
					// are in place when the visibility handler runs.
					ckShowCheckDigit.Checked = mBarcode.CheckCharacterInText;
					ckUseCheckDigit.Checked = mBarcode.CheckCharacter;
					// The inner try keeps a failed symbology lookup from skipping the caption,
					// font, colour and preview steps that follow.
					try
					{
						string symbologyName = mBarcode.symbologyNamefromID(mBarcode.SymbologyID);
						// FindString returns -1 when the name is not in the list, and that clears
						// the selection. Setting SelectedIndex raises
						// cmboEncoding_SelectedIndexChanged, which sets which symbology options
						// are visible.
						cmboEncoding.SelectedIndex = cmboEncoding.FindString(symbologyName);

					}
					catch (Exception ex)
					{
						Debugger.errorOut("Error ReInitializePropertyPageValues -- Could not find Symbology Type " + mBarcode.SymbologyID + "(" + mBarcode.symbologyNamefromID(mBarcode.SymbologyID) + ")", ex);
					}

					// Caption values are loaded only when captions are enabled, because the
					// caption tabs are removed in the constructor otherwise.
					if (blnShowCaptions)
					{
						LoadCaptionValues(units);
					}

					FillComboBoxFontName(mBarcode.Font.Name);
					// The size is rounded to a whole number to match the list entries. For example
					// 9.75 shows as "10"; a size that is not in the list leaves no item selected.
					cmboFontSize.Text = System.Convert.ToInt32(mBarcode.Font.Size).ToString();

					// Transparency is detected by comparing colour names, so any colour named
					// "Transparent" counts.
					if (!(ckTransparent == null))
					{
						if (mBarcode.BackColor.Name == (Color.Transparent).Name)
						{
							ckTransparent.Checked = true;
						}
						else
						{
							ckTransparent.Checked = false;
						}
					}

					tmpBarBackColor = mBarcode.BackColor;
					tmpBarColor = mBarcode.ForeColor;
					if (!(PictureBox1 == null))
					{
						UpdatePictureBox();
					}
					lastAngle = cmbAngle.Text;
				}
			}
			catch (Exception e)
			{
				Debugger.errorOut("Error ReInitializePropertyPageValues", e);
			}
		}


		/// <summary>
		/// Stretches the barcode image over the whole preview without keeping its proportions. It
		/// draws the error text when the data was rejected or when drawing throws, including a
		/// throw from reading IndependentEMF inside the try.
		/// </summary>
		private void UpdatePictureBoxDataMatrix()
		{
            Bitmap b = new Bitmap(PictureBox1.Width, PictureBox1.Height);
            Graphics g = Graphics.FromImage(b);
            
			if (!blnInvalidDataToEncode)
			{
                try
                {
                    g.DrawImage(mBarcode.IndependentEMF, 0, 0, PictureBox1.Width, PictureBox1.Height);
                }
                catch
                {
                    g.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(System.Drawing.Color.Black), new RectangleF(0, 0, PictureBox1.Width, PictureBox1.Height));
                }
                g.Dispose();
                if (!(PictureBox1.Image == null))
                {
                    PictureBox1.Image.Dispose();
                }
                PictureBox1.Image = b;
			}
			else
			{
				g.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(System.Drawing.Color.Black), new RectangleF(0, 0, PictureBox1.Width, PictureBox1.Height));
                g.Dispose();
                if (!(PictureBox1.Image == null))
                {
                    PictureBox1.Image.Dispose();
                }
                PictureBox1.Image = b;
			}
		}
		/// <summary>
		/// Scales the barcode image into the square preview along its longer side and centres it,
		/// drawing the error text when the data was rejected or drawing fails.
		/// </summary>
		private void UpdatePictureBox()
		{
			float newWidth;
			float newHeight;
			// The longer side of the image fills the preview, and the other side keeps the image's
			// proportions. For example, a 200 by 50 image in the 104 by 104 box gets width 104 and
			// height 104 * 50 / 200 = 26.
			if (mBarcode.IndependentEMF.Width > mBarcode.IndependentEMF.Height)
			{
				newWidth = PictureBox1.Width;
				if (newWidth > mBarcode.Width)
				{
					newHeight = (newWidth * mBarcode.IndependentEMF.Height) / mBarcode.IndependentEMF.Width;
				}
				else
				{
					newHeight = (newWidth * mBarcode.IndependentEMF.Height) / mBarcode.IndependentEMF.Width;
				}
			}
			else
			{
				newHeight = PictureBox1.Height;
				if (newHeight > mBarcode.Height)
				{
					newWidth = (newHeight * mBarcode.IndependentEMF.Width) / mBarcode.IndependentEMF.Height;
				}
				else
				{
					newWidth = newHeight * mBarcode.IndependentEMF.Width / mBarcode.IndependentEMF.Height;
				}
			}
			// The bitmap is the size of the picture box, so its stretch mode shows the drawing one
			// to one.
			Bitmap b = new Bitmap(PictureBox1.Width, PictureBox1.Height);
			Graphics g = Graphics.FromImage(b);
            
			// Both branches assign the new bitmap, so every call replaces the preview, either with
			// the centred barcode or with error text filling the box.
			if (!blnInvalidDataToEncode)
			{
                try
                {
                    // Centred by halving the spare space. In the 200 by 50 example, that is (104 -
                    // 26) / 2 = 39 from the top and 0 from the left.
                    g.DrawImage(mBarcode.IndependentEMF, (PictureBox1.Width - newWidth) / 2, (PictureBox1.Height - newHeight) / 2, newWidth, newHeight);
                }
                catch
                {
                    g.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(System.Drawing.Color.Black), new RectangleF(0, 0, PictureBox1.Width, PictureBox1.Height));
                }
                g.Dispose();
                // The previous preview bitmap is disposed before being replaced, so each update
                // holds only one image.
                if (!(PictureBox1.Image == null))
                {
                    PictureBox1.Image.Dispose();
                }
                PictureBox1.Image = b;	
			}
			else
			{
				g.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(System.Drawing.Color.Black), new RectangleF(0, 0, PictureBox1.Width, PictureBox1.Height));
                g.Dispose();
                if (!(PictureBox1.Image == null))
                {
                    PictureBox1.Image.Dispose();
                }
                PictureBox1.Image = b;
			}
		}
		/// <summary>
		/// Fills both caption tabs from the barcode. It is called only when captions are enabled
		/// and mBarcode has already been checked for null.
		/// </summary>
		private void LoadCaptionValues(PropertyPage.supportedUnits units)
		{
			txtBottomCaption.Text = mBarcode.CaptionBelow;
			string tmpValue = mBarcode.CaptionBottomAlignment.ToString();
			lblBottomCaptionSpaceUnit.Text = UnitConverter.UnitsName(units);
			lblTopCaptionSpaceUnit.Text = UnitConverter.UnitsName(units);
			if (units == PropertyPage.supportedUnits.inch)
			{
				nbUpperSpace.Text = CMToUnits(mBarcode.CaptionTopSpace, units).ToString();
				nbBottomSpace.Text = CMToUnits(mBarcode.CaptionBottomSpace, units).ToString();
			}
			else
			{
                nbUpperSpace.Text = mBarcode.CaptionTopSpace.ToString();
                nbBottomSpace.Text = mBarcode.CaptionBottomSpace.ToString();
			}

			// Caption alignments are stored as StringAlignment; Near and Far are shown in the list
			// as Left and Right, and Center keeps its name.
			if (tmpValue == "Near")
			{
				tmpValue = "Left";
			}
			else if (tmpValue == "Far")
			{
				tmpValue = "Right";
			}
			// FindString matches list entries by prefix, ignoring case. For example, Near becomes
			// "Left" and selects index 0, while a name not in the list gives -1 and clears the
			// selection.
			int tmpIndex = cboBottomAlignment.FindString(tmpValue);
			cboBottomAlignment.SelectedIndex = tmpIndex;

			// BackColor makes the swatch show the colour as a fill; ForeColor is the value that
			// apply reads.
			lblBottomCaptionColor.ForeColor = mBarcode.CaptionBottomColor;
			lblBottomCaptionColor.BackColor = mBarcode.CaptionBottomColor;
			// The bottom space shown is always this conversion, whichever branch ran above.
			nbBottomSpace.Text = CMToUnits(mBarcode.CaptionBottomSpace, units).ToString();

			// The tooltip names the barcode's applied font, not a pending TopFont or BottomFont.
			toolTip1.SetToolTip(this.cmdCaptionFontBottom, "Currently bottom caption font is " + mBarcode.CaptionFontBelow.Name + ", " + mBarcode.CaptionFontBelow.Size);


			txtUpperCaption.Text = mBarcode.CaptionAbove;
			tmpValue = mBarcode.CaptionTopAlignment.ToString();
			if (tmpValue == "Near")
			{
				tmpValue = "Left";
			}
			else if (tmpValue == "Far")
			{
				tmpValue = "Right";
			}
			tmpIndex = cboUpperAlignment.FindString(tmpValue);
			cboUpperAlignment.SelectedIndex = tmpIndex;

			lblUpperCaptionColor.ForeColor = mBarcode.CaptionTopColor;
			lblUpperCaptionColor.BackColor = mBarcode.CaptionTopColor;

			// As with the bottom space, this conversion is what finally remains in the box.
			nbUpperSpace.Text = CMToUnits(mBarcode.CaptionTopSpace, units).ToString();


			toolTip1.SetToolTip(this.cmdUpperCaptionFont, "Currently upper caption font is " + mBarcode.CaptionFontAbove.Name + ", " + mBarcode.CaptionFontAbove.Size);
		}

		/// <summary>
		/// Closing is always cancelled and the form is hidden instead, so one instance can be shown
		/// again and again; its controls and state outlive each showing until Dispose is called.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// The base call runs first, so Closing subscribers see the event, and the cancel set
			// afterwards overrides whatever they chose.
			base.OnClosing(e);
			e.Cancel = true;
			Hide();
		}

		public void showPropertyDialogBox()
		{
            // Centimetres are the units used when the caller names none.
            showPropertyDialogBox(PropertyPage.supportedUnits.cm);
		}
        /// <summary>
        /// Values are reloaded from the barcode each time the dialog is shown, so edits that were
        /// never applied are discarded.
        /// </summary>
        public void showPropertyDialogBox(PropertyPage.supportedUnits units)
		{
			ReInitializePropertyPageValues(units);
			//Set the tab back to position and value
			TabControl1.SelectedIndex = 0;
			// ShowDialog blocks until the form is hidden by OK, Cancel or the close box; its
			// result is not used.
			ShowDialog();
		}

		private void butApply_Click(System.Object sender, System.EventArgs e)
		{
			// Painting is switched off while the properties are written one by one, and switched
			// back on only after all of them are set.
			mBarcode.DoPaint = false;
			try
			{
				// Cleared before each apply. apply_PositionAndValueProperites sets it again when the
				// data is rejected, and UpdatePictureBox then draws the error text instead of the
				// barcode.
				blnInvalidDataToEncode = false;
				// Encoding is applied before position and value on purpose. The numeric-only check in
				// apply_PositionAndValueProperites reads mBarcode.SymbologyID, so the symbology must
				// already be the newly chosen one.
				apply_SizeProperites();
				apply_EncodingProperites();
				apply_TextProperites();
				apply_ColorProperites();
				apply_PositionAndValueProperites();

				if (blnShowCaptions)
				{
					apply_CaptionProperties();
				}

				updateComponentPreviewAngle();
			}
			catch (Exception ex)
			{
				Debugger.errorOut("Error during butApply_Click", ex);
			}
			finally
			{
				// finally also restores painting when an apply step throws. The catch has logged
				// the exception, and the steps after the failing one were skipped.
				mBarcode.DoPaint = true;
			}

            // The preview is redrawn after painting is restored and outside the try. It reflects
            // whatever was applied, including the error text when the data was rejected.
            UpdatePictureBox();
		}

		private void butOK_Click(System.Object sender, System.EventArgs e)
		{
			// OK runs the same apply as the Apply button before hiding.
			butApply_Click(null, null);
			// Hide runs even when an apply step showed a message or failed, so the dialog closes
			// with whatever was written.
			Hide();
		}

		private void butCancel_Click(System.Object sender, System.EventArgs e)
		{
			// Cancel only hides; nothing written by an earlier Apply is undone.
			Hide();
		}
		/// <summary>
		/// Non-numeric text in the Left or Top box makes Convert.ToSingle throw before anything in
		/// this method is written. Inside butApply_Click, that also skips the caption step.
		/// </summary>
		public void apply_PositionAndValueProperites()
		{
            // This is the reverse of the load conversion: units go to points, then points * 96 /
            // 72 give pixels, rounded by Convert.ToInt32. For example 1 inch gives 72 pt, which
            // gives 96 px.
            mBarcode.Location = new System.Drawing.Point(System.Convert.ToInt32((UnitConverter.UnitsToPoints(System.Convert.ToSingle(nbLeft.Text), mUnits) * 96) / 72), System.Convert.ToInt32((UnitConverter.UnitsToPoints(System.Convert.ToSingle(nbTop.Text), mUnits) * 96) / 72));
			string tmpAngle = cmbAngle.Text;
			// Text outside the four listed angles leaves RotationAngle unchanged.
			switch (tmpAngle)
			{
				case "0" :
					mBarcode.RotationAngle = RotationAngles.Zero_Degrees;
					break;
				case "90" :
					mBarcode.RotationAngle = RotationAngles.Ninety_Degrees;
					break;
				case "180" :
					mBarcode.RotationAngle = RotationAngles.One_Hundred_Eighty_Degrees;
					break;
				case "270" :
					mBarcode.RotationAngle = RotationAngles.Two_Hundred_Seventy_Degrees;
					break;
			}

            // These four symbologies accept only data that Convert.ToSingle can parse. For example
            // "012345" passes, while "12A45" or an empty box throws and the previous DataToEncode
            // is kept.
            if (mBarcode.SymbologyID == Symbologies.Ean13 || mBarcode.SymbologyID == Symbologies.Ean8 || mBarcode.SymbologyID == Symbologies.UPCa || mBarcode.SymbologyID == Symbologies.UPCe)
            {
                // The current data is saved so it can be put back when the new text fails the
                // numeric test.
                string tempDataToEncode = mBarcode.DataToEncode;
                // The test is a float parse in the current culture, so signed or decimal text such
                // as "-1.5" also passes.
                try
                {
                    // The converted value is discarded; the call only serves as a numeric test,
                    // and the text itself is what gets stored.
                    System.Convert.ToSingle(txDataToEncode.Text);
                    mBarcode.DataToEncode = txDataToEncode.Text;
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Text is not supported by this symbology.\nThe follow symbologies can only except numeric values: Ean8, Ean13, UPCa and UPCe.");
                    mBarcode.DataToEncode = tempDataToEncode;
                    blnInvalidDataToEncode = true;
                    if (mBarcode.SymbologyID == Symbologies.Ean13)
                        mBarcode.DataToEncode = tempDataToEncode;
                    else if (mBarcode.SymbologyID == Symbologies.Ean8)
                        mBarcode.DataToEncode = tempDataToEncode;
                    else if (mBarcode.SymbologyID == Symbologies.UPCa)
                        mBarcode.DataToEncode = tempDataToEncode;
                    else if (mBarcode.SymbologyID == Symbologies.UPCe)
                        mBarcode.DataToEncode = tempDataToEncode;
                    else
                        mBarcode.DataToEncode = txDataToEncode.Text;
                }
            }
            else
            {
                // Every other symbology takes the text as entered, including empty text.
                mBarcode.DataToEncode = txDataToEncode.Text;
            }



		}
		public void apply_SizeProperites()
		{
			// Width and height are applied only when both are greater than zero; otherwise the
			// ratio, height and X dimension stay as they were. The margins below are applied
			// either way.
			if ((System.Convert.ToSingle(nbXdimension.Value.Value) > 0) && (System.Convert.ToSingle(nbBarCodeHeight.Value.Value) > 0))
			{

				// The ratio is read from the up-down box's Text, which holds a number within its 1
				// to 10 range.
				mBarcode.NarrowToWideRatio = System.Convert.ToSingle(nudNarrowtoWideRatio.Text);
                // Height uses the plain conversion with no mils scaling. For example, 1 inch gives
                // 2.54 cm.
                mBarcode.BarHeightCM = UnitsToCM(System.Convert.ToSingle(nbBarCodeHeight.Value.Value), mUnits);
				// This matches the mils display on load. For example 10 mils converts to 25.4 cm,
				// and dividing by 1000 gives 0.0254 cm.
				if (mUnits == PropertyPage.supportedUnits.inch)
				{
					mBarcode.XDimensionCM = UnitsToCM(System.Convert.ToSingle(nbXdimension.Value.Value), mUnits) / 1000;
				}
				else
				{
                    // In units other than inches the box holds the X dimension itself. For
                    // example, 0.03 cm stays 0.03 cm.
                    mBarcode.XDimensionCM = UnitsToCM(System.Convert.ToSingle(nbXdimension.Value.Value), mUnits);
				}
			}
			else
			{
                System.Windows.Forms.MessageBox.Show("Error: Bad input for either Bar Width or Height value: Size not changed");
			}

            mBarcode.LeftMarginCM = UnitsToCM(System.Convert.ToSingle(nbBarCodeLeftMargin.Value.Value), mUnits);
            mBarcode.TopMarginCM = UnitsToCM(System.Convert.ToSingle(nbBarCodeTopMargin.Value.Value), mUnits);
		}
		public void apply_CaptionProperties()
		{
			// Each alignment combo needs a selection. With none, SelectedItem is null and ToString
			// throws, which butApply_Click logs, and the later caption values stay unwritten.
			mBarcode.CaptionAbove = txtUpperCaption.Text;
			if (cboUpperAlignment.SelectedItem.ToString() == "Center")
			{
				mBarcode.CaptionTopAlignment = StringAlignment.Center;
			}
			else if (cboUpperAlignment.SelectedItem.ToString() == "Left")
			{
				mBarcode.CaptionTopAlignment = StringAlignment.Near;
			}
			else if (cboUpperAlignment.SelectedItem.ToString() == "Right")
			{
				mBarcode.CaptionTopAlignment = StringAlignment.Far;
			}
			// The swatch label's ForeColor holds the pending caption colour, and it is copied to
			// the barcode here.
			mBarcode.CaptionTopColor = lblUpperCaptionColor.ForeColor;
			// TopFont and BottomFont are set only by the font dialogs, so a caption font changes
			// only after one has been used.
			if (! (TopFont == null))
			{
				mBarcode.CaptionFontAbove = TopFont;
				toolTip1.SetToolTip(this.cmdUpperCaptionFont, "Currently top caption font is " + mBarcode.CaptionFontAbove.Name + ", " + mBarcode.CaptionFontAbove.Size);
			}
			mBarcode.CaptionBelow = txtBottomCaption.Text;
			if (cboBottomAlignment.SelectedItem.ToString() == "Center")
			{
				mBarcode.CaptionBottomAlignment = StringAlignment.Center;
			}
			else if (cboBottomAlignment.SelectedItem.ToString() == "Left")
			{
				mBarcode.CaptionBottomAlignment = StringAlignment.Near;
			}
			else if (cboBottomAlignment.SelectedItem.ToString() == "Right")
			{
				mBarcode.CaptionBottomAlignment = StringAlignment.Far;
			}
			mBarcode.CaptionBottomColor = lblBottomCaptionColor.ForeColor;
			// Spaces are converted from the shown units to centimetres. For example, 0.5 in
			// becomes 1.27 cm.
			mBarcode.CaptionBottomSpace = UnitsToCM(System.Convert.ToSingle(nbBottomSpace.Text), mUnits);
			mBarcode.CaptionTopSpace = UnitsToCM(System.Convert.ToSingle(nbUpperSpace.Text), mUnits);
			if (! (BottomFont == null))
			{
				mBarcode.CaptionFontBelow = BottomFont;
				toolTip1.SetToolTip(cmdCaptionFontBottom, "Currently bottom caption font is " + mBarcode.CaptionFontBelow.Name + ", " + mBarcode.CaptionFontBelow.Size);
			}
		}
		public void apply_EncodingProperites()
		{
			// The ID is looked up from the selected entry's text. The options below are read and
			// written for every symbology, even while their controls are hidden.
			mBarcode.SymbologyID = mBarcode.sybologyIDfromName(cmboEncoding.Text);
			// Text outside the four entries leaves Code128Set unchanged.
			switch (cmboCode128Set.Text)
			{
				case "Auto" :
					mBarcode.Code128Set = Code128CharacterSets.Auto;
					break;
				case "A" :
					mBarcode.Code128Set = Code128CharacterSets.A;
					break;
				case "B" :
					mBarcode.Code128Set = Code128CharacterSets.B;
					break;
				case "C" :
					mBarcode.Code128Set = Code128CharacterSets.C;
					break;
			}

			// Any selection other than "0", including none, stores system "1".
			if (cmboUPCE.Text == "0")
			{
				mBarcode.UPCESystem = "0";
			}
			else
			{
				mBarcode.UPCESystem = "1";
			}

			// The combo lists hold only integer strings, so these conversions read the selected
			// number.
			mBarcode.CharacterGrouping = System.Convert.ToInt32(cmboBarCodeCharacterGrouping.Text);
			mBarcode.BearerBarVertical = System.Convert.ToInt32(cmboBearerBarsVertical.Text);
			mBarcode.BearerBarHorizontal = System.Convert.ToInt32(cmboBearerBarsHorizontal.Text);

			mBarcode.CheckCharacter = ckUseCheckDigit.Checked;
			mBarcode.ApplyTilde = ckApplyCode128Tilde.Checked;
		}
		public void apply_TextProperites()
		{
			// Font, location and margin are written only when text is shown; choosing none changes
			// ShowText alone.
			if (rbTextAbove.Checked || rbTextBelow.Checked)
			{
				mBarcode.ShowText = true;
				mBarcode.CheckCharacterInText = ckShowCheckDigit.Checked;

				try
				{
					FontStyle newStyle = FontStyle.Regular;
					// Uses the first style the family supports, in the order Regular, Italic,
					// Bold, Underline, Strikeout. If the name or size is invalid, a message is
					// shown and the font stays unchanged.
					FontFamily ff = new FontFamily(cmboFontNames.Text);
					if (ff.IsStyleAvailable(FontStyle.Regular))
						newStyle = FontStyle.Regular;
					else if (ff.IsStyleAvailable(FontStyle.Italic))
						newStyle = FontStyle.Italic;
					else if (ff.IsStyleAvailable(FontStyle.Bold))
						newStyle = FontStyle.Bold;
					else if (ff.IsStyleAvailable(FontStyle.Underline))
						newStyle = FontStyle.Underline;
					else if (ff.IsStyleAvailable(FontStyle.Strikeout))
						newStyle = FontStyle.Strikeout;

					// The size comes from the fixed size list, so "12" gives a 12 point font in
					// the first style the family supports.
					mBarcode.Font = new Font(cmboFontNames.Text, System.Convert.ToSingle(cmboFontSize.Text), newStyle);
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("An invalid font was selected for the human readable text.  Please select another font.", "Invalid Selection");
				}

				if (rbTextAbove.Checked)
				{
					mBarcode.ShowTextLocation = HRTextPositions.Top;
				}
				else
				{
					mBarcode.ShowTextLocation = HRTextPositions.Bottom;
				}
				// The margin uses the plain conversion. For example, 0.1 in becomes 0.254 cm.
				mBarcode.TextMarginCM = UnitsToCM(System.Convert.ToSingle(nbTextMargins.Value.Value), mUnits);
			}
			else
			{
				mBarcode.ShowText = false;
			}
		}
		public void apply_ColorProperites()
		{
			// A transparent background is kept only when ckTransparent is checked; otherwise white
			// is used instead.
			if (tmpBarBackColor.Name == Color.Transparent.Name)
			{
				// ckTransparent is hidden, but each load checks it when the barcode's background
				// is transparent. A transparent background therefore survives apply unless the
				// colour dialog picked another colour.
				if (! ckTransparent.Checked)
				{
					mBarcode.BackColor = Color.White;
				}
				else
				{
					mBarcode.BackColor = tmpBarBackColor;
				}
			}
			else
			{
				mBarcode.BackColor = tmpBarBackColor;
			}
			mBarcode.ForeColor = tmpBarColor;
			mBarcode.TextFontColor = tmpTextColor;
		}

		/// <summary>
		/// Converts through points rather than directly, so UnitConverter only needs point
		/// conversions for each unit. For example 2.54 cm gives 72 pt, which gives 1 inch.
		/// </summary>
		private float CMToUnits(float cmValue, PropertyPage.supportedUnits units)
		{
            return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints(cmValue, PropertyPage.supportedUnits.cm), units);
		}

		/// <summary>
		/// Reverse of CMToUnits. For example, 1 inch gives 72 pt, which gives 2.54 cm.
		/// </summary>
		private float UnitsToCM(float unitsValue, PropertyPage.supportedUnits units)
		{
            return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints(unitsValue, units), PropertyPage.supportedUnits.cm);
		}

		private void cmdSetUpperColor_Click(System.Object sender, System.EventArgs e)
		{
			colorDialog1.Color = mBarcode.CaptionTopColor;
			// The result of ShowDialog is not checked, so the swatch takes the dialog's Color
			// whether the user confirms or cancels. The dialog starts from the barcode's applied
			// colour, not from the pending swatch.
			colorDialog1.ShowDialog();
			// The swatch shows the pending colour, and apply_CaptionProperties reads it back from
			// ForeColor.
			lblUpperCaptionColor.ForeColor = colorDialog1.Color;
			lblUpperCaptionColor.BackColor = colorDialog1.Color;
		}

		private void cmdCaptionFont_Click(System.Object sender, System.EventArgs e)
		{
			fontDialog1.Font = mBarcode.CaptionFontAbove;
			// As with the colour buttons, the result is not checked, so TopFont is set after
			// Cancel too. The tooltip built next names the barcode's applied font, not the one
			// just chosen.
			fontDialog1.ShowDialog();
			// The chosen font is kept pending in TopFont and reaches the barcode only on apply.
			TopFont = fontDialog1.Font;
			toolTip1.SetToolTip(this.cmdUpperCaptionFont, "Sets the font of the top caption. Currently font is " + mBarcode.CaptionFontAbove.Name + ", " + mBarcode.CaptionFontAbove.Size);
		}

		private void cmdSetLowerColor_Click(System.Object sender, System.EventArgs e)
		{
			// Same pattern as the upper caption colour, for the bottom swatch.
			colorDialog1.Color = mBarcode.CaptionBottomColor;
			colorDialog1.ShowDialog();
			lblBottomCaptionColor.ForeColor = colorDialog1.Color;
			lblBottomCaptionColor.BackColor = colorDialog1.Color;
		}

		private void cmdCaptionFontBottom_Click(System.Object sender, System.EventArgs e)
		{
			// Same pattern as the upper caption font, storing the font in BottomFont.
			fontDialog1.Font = mBarcode.CaptionFontBelow;
			fontDialog1.ShowDialog();
			BottomFont = fontDialog1.Font;
			toolTip1.SetToolTip(cmdCaptionFontBottom, "Sets the font of the bottom caption. Currently font is " + mBarcode.CaptionFontBelow.Name + ", " + mBarcode.CaptionFontBelow.Size);
		}

		private void TabControl1_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Runs only while the form is visible and a tab is selected.
			if (! (! Visible || TabControl1.SelectedIndex == -1))
			{
				if (TabControl1.SelectedTab.Name == "tpRFIDDiag")
				{
				}
			}
		}

		private void frmBarcodeProperties_Load(object sender, System.EventArgs e)
		{

		}

        /// <summary>
        /// Keeps the three buttons right-aligned with the tab control, 5 px apart, in the order OK,
        /// Cancel, Apply from left to right.
        /// </summary>
        private void frmBarcodeProperties_Resize(object sender, System.EventArgs e)
        {
            // With TabControl1 at Left 8 and 328 wide and 64-wide buttons, Apply goes to 272,
            // Cancel to 272 - 64 - 5 = 203 and OK to 203 - 64 - 5 = 134.
            butApply.Left = TabControl1.Left + TabControl1.Width - butApply.Width;
            butCancel.Left = butApply.Left - butCancel.Width - 5;
            butOK.Left = butCancel.Left - butOK.Width - 5;
        }

		private void tpRFIDDiag_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Clamps the ratio to the range 1.1 to 10.0 when focus leaves the box. For example 1.0
		/// becomes 1.1, and anything above 10 is set to 10.0.
		/// </summary>
		private void nudNarrowtoWideRatio_Leave(object sender, System.EventArgs e)
		{
            // new decimal(11, 0, 0, false, 1) is 11 scaled by one decimal place, that is 1.1;
            // likewise 100 with scale 1 is 10.0.
            if (nudNarrowtoWideRatio.Value < new decimal(11, 0, 0, false, 1))
			{
                nudNarrowtoWideRatio.Value = new decimal(11, 0, 0, false, 1);
			}
            else if (nudNarrowtoWideRatio.Value > new decimal(10))
			{
                nudNarrowtoWideRatio.Value = new decimal(100, 0, 0, false, 1);
			}
		}

		private void tpText_Click(object sender, System.EventArgs e)
		{

		}

		private void tpSize_Click(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Returns the right edge of the measured text plus one, truncated to an int. The 1000 by
		/// 1000 layout box bounds how wide a text can be measured.
		/// </summary>
		private static int MeasureDisplayStringWidth(System.Drawing.Graphics graphics, string text, Font font)
		{
			// A default StringFormat is used, and one character range covers the whole text, so a
			// single region comes back.
			StringFormat format = new StringFormat();
			RectangleF rect = new RectangleF(0, 0, 1000, 1000);
			CharacterRange[] ranges = {new CharacterRange(0, text.Length)};
			Region[] regions = new Region[1];
			format.SetMeasurableCharacterRanges(ranges);
			regions = graphics.MeasureCharacterRanges(text, font, rect, format);
			rect = regions[0].GetBounds(graphics);

			// The cast truncates, so a right edge of 57.3 becomes 58.3 and then 58.
			return (int) (rect.Right + 1f);
		}

		private static void alignLabelLeftWithControl(Label ControlToSet, Control SetterControl)
		{
			// & and | here are the non-short-circuit boolean operators, and & binds tighter, so
			// the second test reads AutoSize | (!AutoSize & centred).
			int Offset = 0;
			if (!ControlToSet.AutoSize & (ControlToSet.TextAlign == ContentAlignment.BottomRight | ControlToSet.TextAlign == ContentAlignment.TopRight | ControlToSet.TextAlign == ContentAlignment.MiddleRight)) //Text is measured from left to right but left edge of label is used to place it. So there is some white space that we need to allow for
			{
				Label MyLabel = ControlToSet;
				Graphics g = MyLabel.CreateGraphics();
				// For right-aligned text the spare width lies left of the text, so shifting by it
				// puts the text's left edge at the control's left. For example, a label 100 wide
				// with text 60 wide gets Left = control.Left - 40.
				Offset = MyLabel.Width - MeasureDisplayStringWidth(g, MyLabel.Text, MyLabel.Font);
				g.Dispose();
			}
			else if (ControlToSet.AutoSize | !ControlToSet.AutoSize & (ControlToSet.TextAlign == ContentAlignment.BottomCenter | ControlToSet.TextAlign == ContentAlignment.MiddleCenter | ControlToSet.TextAlign == ContentAlignment.TopCenter))
			{
				Label MyLabel = ControlToSet;
				Graphics g = MyLabel.CreateGraphics();
				// Only the text width is halved, because / binds tighter than -. For example, 100
				// - 60 / 2 = 70.
				Offset = MyLabel.Width - MeasureDisplayStringWidth(g, MyLabel.Text, MyLabel.Font) / 2;
				g.Dispose();
			}
			ControlToSet.Left = SetterControl.Left - Offset;
		}

		private static void alignControlLeftWithLabel(Control ControlToSet, Label SetterControl)
		{
			// Mirror of alignLabelLeftWithControl: the label stays and the control moves. For
			// example, a label 100 wide with right-aligned text 60 wide puts the control at
			// label.Left + 40, where that text starts.
			int Offset = 0;
			if (!SetterControl.AutoSize & (SetterControl.TextAlign == ContentAlignment.BottomRight | SetterControl.TextAlign == ContentAlignment.TopRight | SetterControl.TextAlign == ContentAlignment.MiddleRight))
			{
				Label MyLabel = SetterControl;//Text is measured from left to right but left edge of label is used to place it. So there is some white space that we need to allow for
				Graphics g = MyLabel.CreateGraphics();
				Offset = MyLabel.Width - MeasureDisplayStringWidth(g, MyLabel.Text, MyLabel.Font);
				g.Dispose();
			}
			else if (SetterControl.AutoSize | !SetterControl.AutoSize & (SetterControl.TextAlign == ContentAlignment.BottomCenter | SetterControl.TextAlign == ContentAlignment.MiddleCenter | SetterControl.TextAlign == ContentAlignment.TopCenter))
			{
				Label MyLabel = SetterControl;
				Graphics g = MyLabel.CreateGraphics();
				Offset = MyLabel.Width - MeasureDisplayStringWidth(g, MyLabel.Text, MyLabel.Font) / 2;
				g.Dispose();
			}
			ControlToSet.Left = SetterControl.Left + Offset;
		}

		private static void alignControlLeftOfLabel(Control ControlToSet, Label SetterControl)
		{
			// The control's right edge ends Offset pixels before the label's left edge. For
			// autosized or right-aligned labels the spare width is added, for example 4 + (100 -
			// 60) = 44.
			int Offset = ConstantGapSizeBetweenControls;
			if (SetterControl.AutoSize | !SetterControl.AutoSize & (SetterControl.TextAlign == ContentAlignment.BottomRight | SetterControl.TextAlign == ContentAlignment.TopRight | SetterControl.TextAlign == ContentAlignment.MiddleRight))
			{
				Label MyLabel = SetterControl;
				Graphics g = MyLabel.CreateGraphics();
				Offset += MyLabel.Width - MeasureDisplayStringWidth(g, MyLabel.Text, MyLabel.Font);
				g.Dispose();
			}
			ControlToSet.Left = SetterControl.Left - ControlToSet.Width - Offset;
		}

		/// <summary>
		/// Offsets are measured from the label's left edge; left-aligned or autosized labels add
		/// the text width, and others add the full label width.
		/// </summary>
		private static void alignControlRightOfLabel(Control ControlToSet, Label SetterControl) //Top left corner is considiered for comparison
		{
			int Offset = ConstantGapSizeBetweenControls;
			if (SetterControl.AutoSize | !SetterControl.AutoSize & (SetterControl.TextAlign == ContentAlignment.BottomLeft | SetterControl.TextAlign == ContentAlignment.TopLeft | SetterControl.TextAlign == ContentAlignment.MiddleLeft))
			{
				Label MyLabel = SetterControl; //Since label top left side is aligned to its Left, hence add extra Width in the offset
				Graphics g = MyLabel.CreateGraphics();
				Offset += MeasureDisplayStringWidth(g, MyLabel.Text, MyLabel.Font);
				g.Dispose();
			}
			else
			{
				Offset += SetterControl.Width;
			}
			// For example, an autosized label at Left 10 with text 58 wide puts the control at 10
			// + 4 + 58 = 72.
			ControlToSet.Left = SetterControl.Left + Offset;
		}

		/// <summary>
		/// Places an autosized label to the left of a control with a gap of 4. For example, text 60
		/// wide in a label 70 wide gives an offset of 4 + 60 + 5 = 69.
		/// </summary>
		private static void alignLabelLeftOfControl(Label ControlToSet, Control SetterControl)
		{
			int Offset = ConstantGapSizeBetweenControls;
			if (ControlToSet.AutoSize)
			{
				Label MyLabel = ControlToSet;
				Graphics g = MyLabel.CreateGraphics();
				int TextWidth = MeasureDisplayStringWidth(g, MyLabel.Text, MyLabel.Font);
				Offset += TextWidth + (MyLabel.Width - TextWidth) / 2;
				g.Dispose();
			}
			else
			{
				// A fixed-size label is placed by its full width. For example, a label 80 wide
				// beside a control at 192 gets Left 192 - 84 = 108.
				Offset += ControlToSet.Width;
			}
			ControlToSet.Left = SetterControl.Left - Offset;
		}

		/// <summary>
		/// Places the label 4 px right of the control, shifted left by half the label's spare width
		/// around its text.
		/// </summary>
		private static void alignLabelRightOfControl(Label ControlToSet, Control SetterControl)
		{
			int Offset = ConstantGapSizeBetweenControls;
			Label MyLabel = ControlToSet;
			Graphics g = MyLabel.CreateGraphics();
			// For example, a control at 192 that is 72 wide, with a label 31 wide holding text 29
			// wide, gives 192 + 72 + 4 - 1 = 267; the halving uses integer division.
			ControlToSet.Left = SetterControl.Left + SetterControl.Width + Offset - (MyLabel.Width - MeasureDisplayStringWidth(g, MyLabel.Text, MyLabel.Font)) / 2;
			g.Dispose();
		}

		/// <summary>
		/// The checkboxes and radio buttons carry no text of their own, so these label handlers let
		/// a click on the label toggle or select them.
		/// </summary>
		private void lblShowCheckDigit_Click(object sender, System.EventArgs e)
		{
			ckShowCheckDigit.Checked = !ckShowCheckDigit.Checked;
		}

		private void lblTextBelow_Click(object sender, System.EventArgs e)
		{
			rbTextBelow.Checked = true;
		}

		private void lblTextAbove_Click(object sender, System.EventArgs e)
		{
			rbTextAbove.Checked = true;
		}

		private void lblTextNone_Click(object sender, System.EventArgs e)
		{
			rbTextNone.Checked = true;
		}

		private void lblApplyTilde_Click(object sender, System.EventArgs e)
		{
			ckApplyCode128Tilde.Checked = !ckApplyCode128Tilde.Checked;
		}

		private void lblUseCheckDigit_Click(object sender, System.EventArgs e)
		{
			ckUseCheckDigit.Checked = !ckUseCheckDigit.Checked;
		}

		private void lblNarrowtoWide_Click(object sender, System.EventArgs e)
		{

		}

		private void cmboBearerBarsHorizontal_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
	}

}
