/*
 * Implements a reusable, modal properties dialog for one PDF417 barcode control. The caller builds
 * it with the control and a captions flag, then calls showPropertyDialogBox, which runs
 * ReInitializePropertyPageValues to fix the display unit, place the labels, copy every value from
 * the control into the tab pages and draw a preview before ShowDialog. Apply and OK both go
 * through butApply_Click, which turns off painting, runs the apply_ steps in a fixed order to
 * write the boxes back to the control, then turns painting on again and redraws the preview. The
 * unit chosen at load is kept in _unit and reused when applying, so boxes are always read in the
 * unit they were shown in. The colour and caption-font picks are held in fields until Apply.
 * Closing only hides the form, so the same instance can be loaded and shown again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using NumberBox = MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox;
namespace MidaDex.Windows.Forms.PDF417Barcode.PropertyPage
{
    /// <summary>
    /// Every load reads from _SrcBarCode and every apply writes to it directly, so changes reach
    /// the control as soon as Apply runs, not when the form closes.
    /// </summary>
    public class frmBarcodeProperties : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once by the constructor and read at load (SetCaption) and at Apply
        /// (apply_CaptionProperties).
        /// </summary>
        bool _Captions = false;
        /// <summary>
        /// When true, the preview shows only the invalid-data message instead of drawing the
        /// metafile; Apply sets it to false before writing values.
        /// </summary>
        bool _InvalidData = false;

        /// <summary>
        /// Pending caption fonts from the font dialogs; null means nothing was picked, so Apply
        /// keeps the control's font. They are not cleared after Apply or reload, so a font picked
        /// once is written again on every later Apply.
        /// </summary>
        Font _UpperCaptionFontCopy = null;
        Font _LowerCaptionFontCopy = null;


        /// <summary>
        /// Null when the parameterless constructor is used, in which case loading only lays out
        /// labels and fills no values.
        /// </summary>
        PDF417Barcode _SrcBarCode = null;
        protected TabControl TabControl1;
        internal TabPage PositionValueTabPage;
        TextBox txDataToEncode;
        protected NumberBox nbTop;
        protected NumberBox nbLeft;
        protected Label lblTopUnits;
        protected Label lblLeftUnits;
        string _LastRotationAngle = "";
        protected Label lblAngle;
        protected Label lblTop;
        protected Label lblLeft;
        Label lblDataToEncode;
        protected Button butApply;
        protected Button butCancel;
        protected Button butOK;

        TabPage tpSize;
        internal Label LeftMarginUnitsLabel;
        internal Label TopMarginUnitsLabel;
        internal NumberBox LeftMarginBox;
        internal NumberBox TopMarginBox;
        internal NumberBox XDimensionBox;
        internal Label LeftMarginLabel;
        internal Label TopMarginLabel;
        internal Label XDimensionUnitsLabel;
        internal Label XDimensionLabel;
        internal CheckBox TransparentCheckBox;
        TabPage tpColor;

        internal Button BackgroundColorButton;
        internal Button BarcodeColorButton;
        /// <summary>
        /// Pending colours: filled from the control at load, changed by the colour buttons, and
        /// written back only by apply_ColorProperites.
        /// </summary>
        Color _BackgroundColor;
        Color _BarCodeColor;

        internal PictureBox previewPictureBox;
        TabPage tpPDF417;
        internal Label XToYRatioLabel;
        internal Label TruncatedLabel;
        internal Label PdfModeLabel;
        internal CheckBox TruncatedCheckBox;
        internal ComboBox PdfModeComboBox;
        internal Label PdfColumnsLabel;
        internal Label PdfRowsLabel;
        internal Label PdfErrorCorrectionLabel;
        protected ComboBox cmbAngle;
        internal ComboBox UpperAlignmentComboBox;
        internal Label UpperCaptionFontLabel;
        internal Label UpperCaptionSpaceLabel;
        internal Label UpperCaptionColorLabel;
        internal Label UpperCaptionAlignmentLabel;
        internal Label UpperCaptionLabel;
        System.Windows.Forms.FontDialog dlgFont;
        TabPage tpTopCaption;
        internal Label TopCaptionSpaceUnitLabel;
        internal Label UpperCaptionSwatchLabel;
        internal TextBox UpperCaptionTextBox;
        internal Button UpperCaptionFontButton;
        internal TextBox UpperSpaceTextBox;
        internal Button SetUpperColorButton;
        TabPage tpBottomCaption;
        internal Label BottomCaptionSpaceUnitLabel;
        internal Button BottomCaptionFontButton;
        internal Label BottomCaptionFontLabel;
        Label lblBottomCaptionColor;
        TextBox txtBottomCaption;
        TextBox txtBottomSpace;
        Button cmdSetBottomColor;
        ComboBox cboBottomAlignment;
        Label Label5;
        Label Label6;
        Label Label7;
        Label Label8;
        ColorDialog dlgColor;
        public ToolTip toolTip1;
        internal Label AutomaticModeNoteLabel;
        NumberBox nbXtoYRatio;
        NumberBox nbECLevel;
        NumberBox nbPDFRows;
        NumberBox nbPDFColumns;
        internal CheckBox ApplyTildeCheckBox;
        internal Label ApplyTildeLabel;



        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Builds the controls only; no barcode is bound, so _SrcBarCode stays null.
        /// </summary>
        public frmBarcodeProperties()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        public frmBarcodeProperties(PDF417Barcode srcBarCode, bool Captions)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            // Enter runs OK, which applies and hides. The multiline data box accepts Return, so
            // Enter inside that box adds a new line instead.
            this.AcceptButton = butOK;

            // When captions are off the caption tabs are removed, and their fields are neither
            // loaded nor applied.
            _Captions = Captions;
            _SrcBarCode = srcBarCode;
            cmbAngle.Text = this.cmbAngle.Text;
            if (_Captions == false)
            {
                // Removing the pages only detaches them from the tab control; the fields still
                // hold them, so the page getters keep returning them.
                TabControl1.Controls.Remove(this.tpBottomCaption);
                TabControl1.Controls.Remove(this.tpTopCaption);

            }

        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            // Drops the reference to the edited control so the form no longer holds it after
            // disposal.
            _SrcBarCode = null;
            base.Dispose(disposing);
        }
        // 
        //     ''This method is required by the Windows Form Designer.
        //     'Do not modify it using the code editor.

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.PositionValueTabPage = new System.Windows.Forms.TabPage();
            this.cmbAngle = new System.Windows.Forms.ComboBox();
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.nbLeft = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.nbTop = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.lblTopUnits = new System.Windows.Forms.Label();
            this.lblLeftUnits = new System.Windows.Forms.Label();
            this.lblAngle = new System.Windows.Forms.Label();
            this.lblTop = new System.Windows.Forms.Label();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblDataToEncode = new System.Windows.Forms.Label();
            this.txDataToEncode = new System.Windows.Forms.TextBox();
            this.tpSize = new System.Windows.Forms.TabPage();
            this.TopMarginBox = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.LeftMarginBox = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.XDimensionBox = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.LeftMarginUnitsLabel = new System.Windows.Forms.Label();
            this.TopMarginUnitsLabel = new System.Windows.Forms.Label();
            this.LeftMarginLabel = new System.Windows.Forms.Label();
            this.TopMarginLabel = new System.Windows.Forms.Label();
            this.XDimensionUnitsLabel = new System.Windows.Forms.Label();
            this.XDimensionLabel = new System.Windows.Forms.Label();
            this.tpPDF417 = new System.Windows.Forms.TabPage();
            this.ApplyTildeLabel = new System.Windows.Forms.Label();
            this.TruncatedLabel = new System.Windows.Forms.Label();
            this.ApplyTildeCheckBox = new System.Windows.Forms.CheckBox();
            this.nbXtoYRatio = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.nbECLevel = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.nbPDFRows = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.nbPDFColumns = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.AutomaticModeNoteLabel = new System.Windows.Forms.Label();
            this.PdfColumnsLabel = new System.Windows.Forms.Label();
            this.XToYRatioLabel = new System.Windows.Forms.Label();
            this.TruncatedCheckBox = new System.Windows.Forms.CheckBox();
            this.PdfModeComboBox = new System.Windows.Forms.ComboBox();
            this.PdfModeLabel = new System.Windows.Forms.Label();
            this.PdfRowsLabel = new System.Windows.Forms.Label();
            this.PdfErrorCorrectionLabel = new System.Windows.Forms.Label();
            this.tpColor = new System.Windows.Forms.TabPage();
            this.TransparentCheckBox = new System.Windows.Forms.CheckBox();
            this.BackgroundColorButton = new System.Windows.Forms.Button();
            this.BarcodeColorButton = new System.Windows.Forms.Button();
            this.tpTopCaption = new System.Windows.Forms.TabPage();
            this.TopCaptionSpaceUnitLabel = new System.Windows.Forms.Label();
            this.UpperCaptionSwatchLabel = new System.Windows.Forms.Label();
            this.UpperCaptionTextBox = new System.Windows.Forms.TextBox();
            this.UpperCaptionFontButton = new System.Windows.Forms.Button();
            this.UpperSpaceTextBox = new System.Windows.Forms.TextBox();
            this.SetUpperColorButton = new System.Windows.Forms.Button();
            this.UpperAlignmentComboBox = new System.Windows.Forms.ComboBox();
            this.UpperCaptionFontLabel = new System.Windows.Forms.Label();
            this.UpperCaptionSpaceLabel = new System.Windows.Forms.Label();
            this.UpperCaptionColorLabel = new System.Windows.Forms.Label();
            this.UpperCaptionAlignmentLabel = new System.Windows.Forms.Label();
            this.UpperCaptionLabel = new System.Windows.Forms.Label();
            this.tpBottomCaption = new System.Windows.Forms.TabPage();
            this.BottomCaptionSpaceUnitLabel = new System.Windows.Forms.Label();
            this.BottomCaptionFontButton = new System.Windows.Forms.Button();
            this.BottomCaptionFontLabel = new System.Windows.Forms.Label();
            this.lblBottomCaptionColor = new System.Windows.Forms.Label();
            this.txtBottomCaption = new System.Windows.Forms.TextBox();
            this.txtBottomSpace = new System.Windows.Forms.TextBox();
            this.cmdSetBottomColor = new System.Windows.Forms.Button();
            this.cboBottomAlignment = new System.Windows.Forms.ComboBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butApply = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.dlgFont = new System.Windows.Forms.FontDialog();
            this.TabControl1.SuspendLayout();
            this.PositionValueTabPage.SuspendLayout();
            this.tpSize.SuspendLayout();
            this.tpPDF417.SuspendLayout();
            this.tpColor.SuspendLayout();
            this.tpTopCaption.SuspendLayout();
            this.tpBottomCaption.SuspendLayout();
            this.SuspendLayout();
            //'
            //'TabControl1
            //'
            this.TabControl1.Controls.Add(this.PositionValueTabPage);
            this.TabControl1.Controls.Add(this.tpSize);
            this.TabControl1.Controls.Add(this.tpPDF417);
            this.TabControl1.Controls.Add(this.tpColor);
            this.TabControl1.Controls.Add(this.tpTopCaption);
            this.TabControl1.Controls.Add(this.tpBottomCaption);
            this.TabControl1.Location = new System.Drawing.Point(8, 8);
            this.TabControl1.Multiline = true;
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(328, 320);
            this.TabControl1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.TabControl1, "Place your cursor over the text for a detailed description of the property");
            //         '
            //         'tpPositionAndValue
            //         '
            this.PositionValueTabPage.Controls.Add(this.cmbAngle);
            this.PositionValueTabPage.Controls.Add(this.previewPictureBox);
            this.PositionValueTabPage.Controls.Add(this.nbLeft);
            this.PositionValueTabPage.Controls.Add(this.nbTop);
            this.PositionValueTabPage.Controls.Add(this.lblTopUnits);
            this.PositionValueTabPage.Controls.Add(this.lblLeftUnits);
            this.PositionValueTabPage.Controls.Add(this.lblAngle);
            this.PositionValueTabPage.Controls.Add(this.lblTop);
            this.PositionValueTabPage.Controls.Add(this.lblLeft);
            this.PositionValueTabPage.Controls.Add(this.lblDataToEncode);
            this.PositionValueTabPage.Controls.Add(this.txDataToEncode);
            this.PositionValueTabPage.Location = new System.Drawing.Point(4, 44);
            this.PositionValueTabPage.Name = "tpPositionAndValue";
            this.PositionValueTabPage.Size = new System.Drawing.Size(320, 272);
            this.PositionValueTabPage.TabIndex = 0;
            this.PositionValueTabPage.Text = "Position/Value";
            this.toolTip1.SetToolTip(this.PositionValueTabPage, "Place your cursor over the text for a detailed description of the property");
            //             'cmbAngle
            //             '
            this.cmbAngle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAngle.Items.AddRange(new object[] { "0", "90", "180", "270" });
            this.cmbAngle.Location = new System.Drawing.Point(64, 160);
            this.cmbAngle.Name = "cmbAngle";
            this.cmbAngle.Size = new System.Drawing.Size(64, 23);
            this.cmbAngle.TabIndex = 32;
            this.toolTip1.SetToolTip(this.cmbAngle, "The angle of the component");
            //             'PictureBox1
            //             '
            this.previewPictureBox.BackColor = System.Drawing.Color.White;
            this.previewPictureBox.Location = new System.Drawing.Point(192, 124);
            this.previewPictureBox.Name = "PictureBox1";
            this.previewPictureBox.Size = new System.Drawing.Size(104, 104);
            this.previewPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.previewPictureBox.TabIndex = 31;
            this.previewPictureBox.TabStop = false;
            //'nbLeft
            //'
            this.nbLeft.Location = new System.Drawing.Point(64, 96);
            this.nbLeft.Name = "nbLeft";
            this.nbLeft.numberOfDecimalPlaces = 3;
            this.nbLeft.positiveNumbersOnly = true;
            this.nbLeft.Size = new System.Drawing.Size(48, 20);
            this.nbLeft.TabIndex = 21;
            this.nbLeft.TabStop = false;
            this.toolTip1.SetToolTip(this.nbLeft, "The left most position of the component");
            this.nbLeft.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbLeft_ValueChanged);
            //'nbTop
            //'
            this.nbTop.Location = new System.Drawing.Point(200, 96);
            this.nbTop.Name = "nbTop";
            this.nbTop.numberOfDecimalPlaces = 3;
            this.nbTop.positiveNumbersOnly = false;
            this.nbTop.Size = new System.Drawing.Size(48, 20);
            this.nbTop.TabIndex = 22;
            this.toolTip1.SetToolTip(this.nbTop, "The top most position of the component");
            this.nbTop.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbLeft_ValueChanged);
            //'lblTopUnits
            //'
            this.lblTopUnits.AutoSize = true;
            this.lblTopUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.lblTopUnits.ForeColor = System.Drawing.Color.Black;
            this.lblTopUnits.Location = new System.Drawing.Point(248, 103);
            this.lblTopUnits.Name = "lblTopUnits";
            this.lblTopUnits.Size = new System.Drawing.Size(27, 16);
            this.lblTopUnits.TabIndex = 30;
            this.lblTopUnits.Text = "units";
            this.lblTopUnits.TextAlign = ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblTopUnits, "The top most position of the component");
            //'lblLeftUnits
            //'
            this.lblLeftUnits.AutoSize = true;
            this.lblLeftUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.lblLeftUnits.ForeColor = System.Drawing.Color.Black;
            this.lblLeftUnits.Location = new System.Drawing.Point(112, 103);
            this.lblLeftUnits.Name = "lblLeftUnits";
            this.lblLeftUnits.Size = new System.Drawing.Size(27, 16);
            this.lblLeftUnits.TabIndex = 29;
            this.lblLeftUnits.Text = "units";
            this.lblLeftUnits.TextAlign = ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblLeftUnits, "The left most position of the component");
            //'lblAngle
            //'
            this.lblAngle.AutoSize = true;
            this.lblAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.lblAngle.ForeColor = System.Drawing.Color.Black;
            this.lblAngle.Location = new System.Drawing.Point(22, 168);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Size = new System.Drawing.Size(32, 16);
            this.lblAngle.TabIndex = 28;
            this.lblAngle.Text = "Angle";
            this.toolTip1.SetToolTip(this.lblAngle, "The angle of the component");
            //'lblTop
            //'
            this.lblTop.AutoSize = true;
            this.lblTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.lblTop.ForeColor = System.Drawing.Color.Black;
            this.lblTop.Location = new System.Drawing.Point(168, 103);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(23, 16);
            this.lblTop.TabIndex = 25;
            this.lblTop.Text = "Top";
            this.lblTop.TextAlign = ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblTop, "The top most position of the component");
            //'lblLeft
            //'
            this.lblLeft.AutoSize = true;
            this.lblLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.lblLeft.ForeColor = System.Drawing.Color.Black;
            this.lblLeft.Location = new System.Drawing.Point(32, 103);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(22, 16);
            this.lblLeft.TabIndex = 23;
            this.lblLeft.Text = "Left";
            this.lblLeft.TextAlign = ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblLeft, "The left most position of the component");
            //'lblDataToEncode
            //'
            this.lblDataToEncode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.lblDataToEncode.ForeColor = System.Drawing.Color.Black;
            this.lblDataToEncode.Location = new System.Drawing.Point(7, 15);
            this.lblDataToEncode.Name = "lblDataToEncode";
            this.lblDataToEncode.Size = new System.Drawing.Size(87, 14);
            this.lblDataToEncode.TabIndex = 20;
            this.lblDataToEncode.Text = "Data To Encode";
            this.lblDataToEncode.TextAlign = ContentAlignment.MiddleLeft;
            //'txDataToEncode
            //'
            this.txDataToEncode.AcceptsReturn = true;
            this.txDataToEncode.Location = new System.Drawing.Point(7, 34);
            this.txDataToEncode.Multiline = true;
            this.txDataToEncode.Name = "txDataToEncode";
            this.txDataToEncode.Size = new System.Drawing.Size(305, 20);
            this.txDataToEncode.TabIndex = 19;
            this.txDataToEncode.Text = "";
            this.toolTip1.SetToolTip(this.txDataToEncode, "The value of the barcode");
            //         '
            //         'tpSize
            //         '
            this.tpSize.Controls.Add(this.TopMarginBox);
            this.tpSize.Controls.Add(this.LeftMarginBox);
            this.tpSize.Controls.Add(this.XDimensionBox);
            this.tpSize.Controls.Add(this.LeftMarginUnitsLabel);
            this.tpSize.Controls.Add(this.TopMarginUnitsLabel);
            this.tpSize.Controls.Add(this.LeftMarginLabel);
            this.tpSize.Controls.Add(this.TopMarginLabel);
            this.tpSize.Controls.Add(this.XDimensionUnitsLabel);
            this.tpSize.Controls.Add(this.XDimensionLabel);
            this.tpSize.Location = new System.Drawing.Point(4, 44);
            this.tpSize.Name = "tpSize";
            this.tpSize.Size = new System.Drawing.Size(320, 272);
            this.tpSize.TabIndex = 1;
            this.tpSize.Text = "Size";
            this.toolTip1.SetToolTip(this.tpSize, "Place your cursor over the text for a detailed description of the property");
            //'nbBarCodeTopMargin
            //'
            this.TopMarginBox.Location = new System.Drawing.Point(168, 120);
            this.TopMarginBox.Name = "nbBarCodeTopMargin";
            this.TopMarginBox.numberOfDecimalPlaces = 3;
            this.TopMarginBox.positiveNumbersOnly = false;
            this.TopMarginBox.Size = new System.Drawing.Size(72, 20);
            this.TopMarginBox.TabIndex = 40;
            this.toolTip1.SetToolTip(this.TopMarginBox, "This is the extra space added to the top and bottom of the barcode");
            this.TopMarginBox.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbLeft_ValueChanged);
            //'nbBarCodeLeftMargin
            //'
            this.LeftMarginBox.Location = new System.Drawing.Point(168, 176);
            this.LeftMarginBox.Name = "nbBarCodeLeftMargin";
            this.LeftMarginBox.numberOfDecimalPlaces = 3;
            this.LeftMarginBox.positiveNumbersOnly = false;
            this.LeftMarginBox.Size = new System.Drawing.Size(72, 20);
            this.LeftMarginBox.TabIndex = 41;
            this.toolTip1.SetToolTip(this.LeftMarginBox, "This is the extra space added to the left and right of the barcode");
            this.LeftMarginBox.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbLeft_ValueChanged);
            //'nbXdimension
            //'
            this.XDimensionBox.Location = new System.Drawing.Point(168, 64);
            this.XDimensionBox.Name = "nbXdimension";
            this.XDimensionBox.numberOfDecimalPlaces = 3;
            this.XDimensionBox.positiveNumbersOnly = false;
            this.XDimensionBox.Size = new System.Drawing.Size(72, 20);
            this.XDimensionBox.TabIndex = 39;
            this.toolTip1.SetToolTip(this.XDimensionBox, "The X dimension describes the nominal width of the narrowest elements (both bars and" + " spaces)");
            this.XDimensionBox.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbLeft_ValueChanged);
            //'lblBarCodeLeftMarginUnits
            //'
            this.LeftMarginUnitsLabel.AutoSize = true;
            this.LeftMarginUnitsLabel.ForeColor = System.Drawing.Color.Black;
            this.LeftMarginUnitsLabel.Location = new System.Drawing.Point(240, 179);
            this.LeftMarginUnitsLabel.Name = "lblBarCodeLeftMarginUnits";
            this.LeftMarginUnitsLabel.Size = new System.Drawing.Size(31, 17);
            this.LeftMarginUnitsLabel.TabIndex = 43;
            this.LeftMarginUnitsLabel.Text = "units";
            this.toolTip1.SetToolTip(this.LeftMarginUnitsLabel, "This is the extra space added to the left and right of the barcode");
            //'lblBarCodeTopMarginUnits
            //'
            this.TopMarginUnitsLabel.AutoSize = true;
            this.TopMarginUnitsLabel.ForeColor = System.Drawing.Color.Black;
            this.TopMarginUnitsLabel.Location = new System.Drawing.Point(240, 123);
            this.TopMarginUnitsLabel.Name = "lblBarCodeTopMarginUnits";
            this.TopMarginUnitsLabel.Size = new System.Drawing.Size(31, 17);
            this.TopMarginUnitsLabel.TabIndex = 42;
            this.TopMarginUnitsLabel.Text = "units";
            this.toolTip1.SetToolTip(this.TopMarginUnitsLabel, "This is the extra space added to the top and bottom of the barcode");
            //'lblBarCodeLeftMargin
            //'
            this.LeftMarginLabel.AutoSize = true;
            this.LeftMarginLabel.ForeColor = System.Drawing.Color.Black;
            this.LeftMarginLabel.Location = new System.Drawing.Point(53, 179);
            this.LeftMarginLabel.Name = "lblBarCodeLeftMargin";
            this.LeftMarginLabel.Size = new System.Drawing.Size(116, 17);
            this.LeftMarginLabel.TabIndex = 37;
            this.LeftMarginLabel.Text = "Barcode Left Margin";
            this.toolTip1.SetToolTip(this.LeftMarginLabel, "This is the extra space added to the left and right of the barcode");
            //'lblBarCodeTopMargin
            //'
            this.TopMarginLabel.AutoSize = true;
            this.TopMarginLabel.ForeColor = System.Drawing.Color.Black;
            this.TopMarginLabel.Location = new System.Drawing.Point(52, 123);
            this.TopMarginLabel.Name = "lblBarCodeTopMargin";
            this.TopMarginLabel.Size = new System.Drawing.Size(116, 17);
            this.TopMarginLabel.TabIndex = 36;
            this.TopMarginLabel.Text = "Barcode Top Margin";
            this.toolTip1.SetToolTip(this.TopMarginLabel, "This is the extra space added to the top and bottom of the barcode");
            //'lblBarWidthUnits
            //'
            this.XDimensionUnitsLabel.AutoSize = true;
            this.XDimensionUnitsLabel.ForeColor = System.Drawing.Color.Black;
            this.XDimensionUnitsLabel.Location = new System.Drawing.Point(240, 67);
            this.XDimensionUnitsLabel.Name = "lblBarWidthUnits";
            this.XDimensionUnitsLabel.Size = new System.Drawing.Size(31, 17);
            this.XDimensionUnitsLabel.TabIndex = 33;
            this.XDimensionUnitsLabel.Text = "units";
            this.toolTip1.SetToolTip(this.XDimensionUnitsLabel, "The X dimension describes the nominal width of the narrowest elements (both bars and" + " spaces)");
            //'lblBarWidth
            //'
            this.XDimensionLabel.AutoSize = true;
            this.XDimensionLabel.ForeColor = System.Drawing.Color.Black;
            this.XDimensionLabel.Location = new System.Drawing.Point(32, 67);
            this.XDimensionLabel.Name = "lblBarWidth";
            this.XDimensionLabel.Size = new System.Drawing.Size(138, 17);
            this.XDimensionLabel.TabIndex = 31;
            this.XDimensionLabel.Text = "Bar Width (X dimension)";
            this.toolTip1.SetToolTip(this.XDimensionLabel, "The X dimension describes the nominal width of the narrowest elements (both bars and" + " spaces)");
            //         '
            //         'tpPDF417
            //         '
            this.tpPDF417.Controls.Add(this.ApplyTildeLabel);
            this.tpPDF417.Controls.Add(this.TruncatedLabel);
            this.tpPDF417.Controls.Add(this.ApplyTildeCheckBox);
            this.tpPDF417.Controls.Add(this.nbXtoYRatio);
            this.tpPDF417.Controls.Add(this.nbECLevel);
            this.tpPDF417.Controls.Add(this.nbPDFRows);
            this.tpPDF417.Controls.Add(this.nbPDFColumns);
            this.tpPDF417.Controls.Add(this.AutomaticModeNoteLabel);
            this.tpPDF417.Controls.Add(this.PdfColumnsLabel);
            this.tpPDF417.Controls.Add(this.XToYRatioLabel);
            this.tpPDF417.Controls.Add(this.TruncatedCheckBox);
            this.tpPDF417.Controls.Add(this.PdfModeComboBox);
            this.tpPDF417.Controls.Add(this.PdfModeLabel);
            this.tpPDF417.Controls.Add(this.PdfRowsLabel);
            this.tpPDF417.Controls.Add(this.PdfErrorCorrectionLabel);
            this.tpPDF417.Location = new System.Drawing.Point(4, 44);
            this.tpPDF417.Name = "tpPDF417";
            this.tpPDF417.Size = new System.Drawing.Size(320, 272);
            this.tpPDF417.TabIndex = 7;
            this.tpPDF417.Text = "PDF417 Properties";
            this.toolTip1.SetToolTip(this.tpPDF417, "Place your cursor over the text for a detailed description of the property");
            //'lblApplyTilde
            //'
            this.ApplyTildeLabel.AutoSize = true;
            this.ApplyTildeLabel.ForeColor = System.Drawing.Color.Black;
            this.ApplyTildeLabel.Location = new System.Drawing.Point(60, 217);
            this.ApplyTildeLabel.Name = "lblApplyTilde";
            this.ApplyTildeLabel.Size = new System.Drawing.Size(66, 17);
            this.ApplyTildeLabel.TabIndex = 41;
            this.ApplyTildeLabel.Text = "Apply Tilde";
            this.toolTip1.SetToolTip(this.ApplyTildeLabel, "If enabled, performs special processing routines after the tilde character is encountered as described in the help file");
            this.ApplyTildeLabel.Click += new System.EventHandler(this.lblApplyTilde_Click);
            //'lblTruncated
            //'
            this.TruncatedLabel.AutoSize = true;
            this.TruncatedLabel.ForeColor = System.Drawing.Color.Black;
            this.TruncatedLabel.Location = new System.Drawing.Point(66, 190);
            this.TruncatedLabel.Name = "lblTruncated";
            this.TruncatedLabel.Size = new System.Drawing.Size(60, 17);
            this.TruncatedLabel.TabIndex = 40;
            this.TruncatedLabel.Text = "Truncated";
            this.toolTip1.SetToolTip(this.TruncatedLabel, "By selecting this option, the right hand side of the symbol is removed or \"truncated" + "\"; This option should only be used in clean environments, since it is less immune" + " to damage");
            this.TruncatedLabel.Click += new System.EventHandler(this.Label12_Click);
            //'chkApplyTildePDF
            //'
            this.ApplyTildeCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this.ApplyTildeCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            this.ApplyTildeCheckBox.ForeColor = System.Drawing.Color.Black;
            this.ApplyTildeCheckBox.Location = new System.Drawing.Point(144, 220);
            this.ApplyTildeCheckBox.Name = "chkApplyTildePDF";
            this.ApplyTildeCheckBox.Size = new System.Drawing.Size(14, 14);
            this.ApplyTildeCheckBox.TabIndex = 39;
            this.ApplyTildeCheckBox.TextAlign = ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.ApplyTildeCheckBox, "If enabled, performs special processing routines after the tilde character is encountered as described in the help file");
            //'nbXtoYRatio
            //'
            this.nbXtoYRatio.Location = new System.Drawing.Point(144, 123);
            this.nbXtoYRatio.Name = "nbXtoYRatio";
            this.nbXtoYRatio.numberOfDecimalPlaces = 0;
            this.nbXtoYRatio.positiveNumbersOnly = true;
            this.nbXtoYRatio.Size = new System.Drawing.Size(40, 20);
            this.nbXtoYRatio.TabIndex = 37;
            this.toolTip1.SetToolTip(this.nbXtoYRatio, "Ratio of width to height of modules in the PDF417 barcode");
            this.nbXtoYRatio.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbXtoYRatio_ValueChanged);
            //'nbECLevel
            //'
            this.nbECLevel.Location = new System.Drawing.Point(144, 90);
            this.nbECLevel.Name = "nbECLevel";
            this.nbECLevel.numberOfDecimalPlaces = 0;
            this.nbECLevel.positiveNumbersOnly = true;
            this.nbECLevel.Size = new System.Drawing.Size(40, 20);
            this.nbECLevel.TabIndex = 36;
            this.toolTip1.SetToolTip(this.nbECLevel, "Level of error correction for the PDF417 barcode");
            this.nbECLevel.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbECLevel_ValueChanged);
            //'nbPDFRows
            //'
            this.nbPDFRows.Location = new System.Drawing.Point(144, 57);
            this.nbPDFRows.Name = "nbPDFRows";
            this.nbPDFRows.numberOfDecimalPlaces = 0;
            this.nbPDFRows.positiveNumbersOnly = true;
            this.nbPDFRows.Size = new System.Drawing.Size(40, 20);
            this.nbPDFRows.TabIndex = 35;
            this.toolTip1.SetToolTip(this.nbPDFRows, "Number of rows in the PDF417 barcode");
            this.nbPDFRows.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbPDFRows_ValueChanged);
            //'nbPDFColumns
            //'
            this.nbPDFColumns.Location = new System.Drawing.Point(144, 24);
            this.nbPDFColumns.Name = "nbPDFColumns";
            this.nbPDFColumns.numberOfDecimalPlaces = 0;
            this.nbPDFColumns.positiveNumbersOnly = true;
            this.nbPDFColumns.Size = new System.Drawing.Size(40, 20);
            this.nbPDFColumns.TabIndex = 34;
            this.toolTip1.SetToolTip(this.nbPDFColumns, "Number of columns in the PDF417 barcode");
            this.nbPDFColumns.ValueChanged += new MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler(this.nbPDFColumns_ValueChanged);
            //'Label1
            //'
            this.AutomaticModeNoteLabel.ForeColor = System.Drawing.Color.Black;
            this.AutomaticModeNoteLabel.Location = new System.Drawing.Point(200, 24);
            this.AutomaticModeNoteLabel.Name = "Label1";
            this.AutomaticModeNoteLabel.Size = new System.Drawing.Size(104, 64);
            this.AutomaticModeNoteLabel.TabIndex = 33;
            this.AutomaticModeNoteLabel.Text = "* 0 indicates automatic mode for these fields";
            //'lblPDFColumns
            //'
            this.PdfColumnsLabel.AutoSize = true;
            this.PdfColumnsLabel.ForeColor = System.Drawing.Color.Black;
            this.PdfColumnsLabel.Location = new System.Drawing.Point(40, 27);
            this.PdfColumnsLabel.Name = "lblPDFColumns";
            this.PdfColumnsLabel.Size = new System.Drawing.Size(86, 17);
            this.PdfColumnsLabel.TabIndex = 25;
            this.PdfColumnsLabel.Text = "PDF Columns*";
            this.toolTip1.SetToolTip(this.PdfColumnsLabel, "Number of columns in the PDF417 barcode");
            //'lblXtoYRatio
            //'
            this.XToYRatioLabel.AutoSize = true;
            this.XToYRatioLabel.ForeColor = System.Drawing.Color.Black;
            this.XToYRatioLabel.Location = new System.Drawing.Point(56, 126);
            this.XToYRatioLabel.Name = "lblXtoYRatio";
            this.XToYRatioLabel.RightToLeft = RightToLeft.Yes;
            this.XToYRatioLabel.Size = new System.Drawing.Size(70, 17);
            this.XToYRatioLabel.TabIndex = 21;
            this.XToYRatioLabel.Text = "X to Y Ratio";
            this.toolTip1.SetToolTip(this.XToYRatioLabel, "Ratio of width to height of modules in the PDF417 barcode");
            //'chkTruncated
            //'
            this.TruncatedCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this.TruncatedCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            this.TruncatedCheckBox.ForeColor = System.Drawing.Color.Black;
            this.TruncatedCheckBox.Location = new System.Drawing.Point(144, 193);
            this.TruncatedCheckBox.Name = "chkTruncated";
            this.TruncatedCheckBox.Size = new System.Drawing.Size(14, 14);
            this.TruncatedCheckBox.TabIndex = 32;
            this.TruncatedCheckBox.TextAlign = ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.TruncatedCheckBox, "By selecting this option, the right hand side of the symbol is removed or \"truncated" + "\"; This option should only be used in clean environments, since it is less immune" + " to damage");
            //'cboPDFMode
            //'
            this.PdfModeComboBox.BackColor = System.Drawing.Color.White;
            this.PdfModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PdfModeComboBox.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.PdfModeComboBox.Items.AddRange(new object[] { "Binary", "Text" });
            this.PdfModeComboBox.Location = new System.Drawing.Point(144, 156);
            this.PdfModeComboBox.Name = "cboPDFMode";
            this.PdfModeComboBox.Size = new System.Drawing.Size(72, 24);
            this.PdfModeComboBox.Sorted = true;
            this.PdfModeComboBox.TabIndex = 24;
            this.toolTip1.SetToolTip(this.PdfModeComboBox, "The mode used to encode data in the barcode");
            //'lblPDFMode
            //'
            this.PdfModeLabel.AutoSize = true;
            this.PdfModeLabel.ForeColor = System.Drawing.Color.Black;
            this.PdfModeLabel.Location = new System.Drawing.Point(63, 163);
            this.PdfModeLabel.Name = "lblPDFMode";
            this.PdfModeLabel.Size = new System.Drawing.Size(63, 17);
            this.PdfModeLabel.TabIndex = 23;
            this.PdfModeLabel.Text = "PDF Mode";
            this.toolTip1.SetToolTip(this.PdfModeLabel, "The mode used to encode data in the barcode");
            //'lblPDFRows
            //'
            this.PdfRowsLabel.AutoSize = true;
            this.PdfRowsLabel.ForeColor = System.Drawing.Color.Black;
            this.PdfRowsLabel.Location = new System.Drawing.Point(58, 60);
            this.PdfRowsLabel.Name = "lblPDFRows";
            this.PdfRowsLabel.Size = new System.Drawing.Size(68, 17);
            this.PdfRowsLabel.TabIndex = 27;
            this.PdfRowsLabel.Text = "PDF Rows*";
            this.toolTip1.SetToolTip(this.PdfRowsLabel, "Number of rows in the PDF417 barcode");
            //'lblPDFEC
            //'
            this.PdfErrorCorrectionLabel.AutoSize = true;
            this.PdfErrorCorrectionLabel.ForeColor = System.Drawing.Color.Black;
            this.PdfErrorCorrectionLabel.Location = new System.Drawing.Point(72, 93);
            this.PdfErrorCorrectionLabel.Name = "lblPDFEC";
            this.PdfErrorCorrectionLabel.Size = new System.Drawing.Size(54, 17);
            this.PdfErrorCorrectionLabel.TabIndex = 29;
            this.PdfErrorCorrectionLabel.Text = "PDF EC*";
            this.toolTip1.SetToolTip(this.PdfErrorCorrectionLabel, "Level of error correction for the PDF417 barcode");
            //         '
            //         'tpColor
            //         '
            this.tpColor.Controls.Add(this.TransparentCheckBox);
            this.tpColor.Controls.Add(this.BackgroundColorButton);
            this.tpColor.Controls.Add(this.BarcodeColorButton);
            this.tpColor.Location = new System.Drawing.Point(4, 44);
            this.tpColor.Name = "tpColor";
            this.tpColor.Size = new System.Drawing.Size(320, 272);
            this.tpColor.TabIndex = 4;
            this.tpColor.Text = "Color";
            this.toolTip1.SetToolTip(this.tpColor, "Place your cursor over the text for a detailed description of the property");
            //'ckTransparent
            //'
            this.TransparentCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.TransparentCheckBox.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.TransparentCheckBox.Location = new System.Drawing.Point(112, 216);
            this.TransparentCheckBox.Name = "ckTransparent";
            this.TransparentCheckBox.Size = new System.Drawing.Size(96, 32);
            this.TransparentCheckBox.TabIndex = 7;
            this.TransparentCheckBox.Text = "Transparent";
            this.TransparentCheckBox.Visible = false;
            //'butBackgroundColor
            //'
            this.BackgroundColorButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.BackgroundColorButton.Location = new System.Drawing.Point(96, 152);
            this.BackgroundColorButton.Name = "butBackgroundColor";
            this.BackgroundColorButton.Size = new System.Drawing.Size(128, 32);
            this.BackgroundColorButton.TabIndex = 6;
            this.BackgroundColorButton.Text = "Background Color";
            this.toolTip1.SetToolTip(this.BackgroundColorButton, "Select the color of the background of the barcode component");
            this.BackgroundColorButton.Click += new System.EventHandler(this.butBackgroundColor_Click);
            //'butBarCodeColor
            //'
            this.BarcodeColorButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.BarcodeColorButton.Location = new System.Drawing.Point(96, 80);
            this.BarcodeColorButton.Name = "butBarCodeColor";
            this.BarcodeColorButton.Size = new System.Drawing.Size(128, 32);
            this.BarcodeColorButton.TabIndex = 5;
            this.BarcodeColorButton.Text = "Barcode Color";
            this.toolTip1.SetToolTip(this.BarcodeColorButton, "Select the color of the barcode");
            this.BarcodeColorButton.Click += new System.EventHandler(this.butBarCodeColor_Click);
            //         '
            //         'tpTopCaption
            //         '
            this.tpTopCaption.Controls.Add(this.TopCaptionSpaceUnitLabel);
            this.tpTopCaption.Controls.Add(this.UpperCaptionSwatchLabel);
            this.tpTopCaption.Controls.Add(this.UpperCaptionTextBox);
            this.tpTopCaption.Controls.Add(this.UpperCaptionFontButton);
            this.tpTopCaption.Controls.Add(this.UpperSpaceTextBox);
            this.tpTopCaption.Controls.Add(this.SetUpperColorButton);
            this.tpTopCaption.Controls.Add(this.UpperAlignmentComboBox);
            this.tpTopCaption.Controls.Add(this.UpperCaptionFontLabel);
            this.tpTopCaption.Controls.Add(this.UpperCaptionSpaceLabel);
            this.tpTopCaption.Controls.Add(this.UpperCaptionColorLabel);
            this.tpTopCaption.Controls.Add(this.UpperCaptionAlignmentLabel);
            this.tpTopCaption.Controls.Add(this.UpperCaptionLabel);
            this.tpTopCaption.Location = new System.Drawing.Point(4, 44);
            this.tpTopCaption.Name = "tpTopCaption";
            this.tpTopCaption.Size = new System.Drawing.Size(320, 272);
            this.tpTopCaption.TabIndex = 5;
            this.tpTopCaption.Text = "Top Caption";
            this.toolTip1.SetToolTip(this.tpTopCaption, "Place your cursor over the text for a detailed description of the property");
            //'lblTopCaptionSpaceUnit
            //'
            this.TopCaptionSpaceUnitLabel.AutoSize = true;
            this.TopCaptionSpaceUnitLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.TopCaptionSpaceUnitLabel.ForeColor = System.Drawing.Color.Black;
            this.TopCaptionSpaceUnitLabel.Location = new System.Drawing.Point(280, 175);
            this.TopCaptionSpaceUnitLabel.Name = "lblTopCaptionSpaceUnit";
            this.TopCaptionSpaceUnitLabel.Size = new System.Drawing.Size(19, 16);
            this.TopCaptionSpaceUnitLabel.TabIndex = 22;
            this.TopCaptionSpaceUnitLabel.Text = "cm";
            //'lblUpperCaptionColor
            //'
            this.UpperCaptionSwatchLabel.BackColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.UpperCaptionSwatchLabel.BorderStyle = BorderStyle.FixedSingle;
            this.UpperCaptionSwatchLabel.Location = new System.Drawing.Point(200, 132);
            this.UpperCaptionSwatchLabel.Name = "lblUpperCaptionColor";
            this.UpperCaptionSwatchLabel.Size = new System.Drawing.Size(25, 16);
            this.UpperCaptionSwatchLabel.TabIndex = 16;
            //'txtUpperCaption
            //'
            this.UpperCaptionTextBox.AcceptsReturn = true;
            this.UpperCaptionTextBox.Location = new System.Drawing.Point(32, 40);
            this.UpperCaptionTextBox.Multiline = true;
            this.UpperCaptionTextBox.Name = "txtUpperCaption";
            this.UpperCaptionTextBox.Size = new System.Drawing.Size(248, 40);
            this.UpperCaptionTextBox.TabIndex = 12;
            this.UpperCaptionTextBox.Text = "";
            //'cmdUpperCaptionFont
            //'
            this.UpperCaptionFontButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.UpperCaptionFontButton.ForeColor = System.Drawing.Color.Black;
            this.UpperCaptionFontButton.Location = new System.Drawing.Point(240, 200);
            this.UpperCaptionFontButton.Name = "cmdUpperCaptionFont";
            this.UpperCaptionFontButton.Size = new System.Drawing.Size(40, 24);
            this.UpperCaptionFontButton.TabIndex = 21;
            this.UpperCaptionFontButton.Text = "Set";
            this.UpperCaptionFontButton.Click += new System.EventHandler(this.cmdUpperCaptionFont_Click);
            //'txtUpperSpace
            //'
            this.UpperSpaceTextBox.Location = new System.Drawing.Point(248, 168);
            this.UpperSpaceTextBox.Name = "txtUpperSpace";
            this.UpperSpaceTextBox.Size = new System.Drawing.Size(32, 21);
            this.UpperSpaceTextBox.TabIndex = 19;
            this.UpperSpaceTextBox.Text = "";
            //'cmdSetUpperColor
            //'
            this.SetUpperColorButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.SetUpperColorButton.ForeColor = System.Drawing.Color.Black;
            this.SetUpperColorButton.Location = new System.Drawing.Point(240, 128);
            this.SetUpperColorButton.Name = "cmdSetUpperColor";
            this.SetUpperColorButton.Size = new System.Drawing.Size(40, 24);
            this.SetUpperColorButton.TabIndex = 17;
            this.SetUpperColorButton.Text = "Set";
            this.SetUpperColorButton.Click += new System.EventHandler(this.cmdSetUpperColor_Click);
            //'cboUpperAlignment
            //'
            this.UpperAlignmentComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.UpperAlignmentComboBox.Items.AddRange(new object[] { "Left", "Center", "Right" });
            this.UpperAlignmentComboBox.Location = new System.Drawing.Point(216, 93);
            this.UpperAlignmentComboBox.Name = "cboUpperAlignment";
            this.UpperAlignmentComboBox.Size = new System.Drawing.Size(64, 23);
            this.UpperAlignmentComboBox.TabIndex = 14;
            //'lblUpperCaptionFont
            //'
            this.UpperCaptionFontLabel.AutoSize = true;
            this.UpperCaptionFontLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.UpperCaptionFontLabel.ForeColor = System.Drawing.Color.Black;
            this.UpperCaptionFontLabel.Location = new System.Drawing.Point(32, 211);
            this.UpperCaptionFontLabel.Name = "lblUpperCaptionFont";
            this.UpperCaptionFontLabel.Size = new System.Drawing.Size(103, 16);
            this.UpperCaptionFontLabel.TabIndex = 20;
            this.UpperCaptionFontLabel.Text = "Upper Caption Font";
            //'Label18
            //'
            this.UpperCaptionSpaceLabel.AutoSize = true;
            this.UpperCaptionSpaceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.UpperCaptionSpaceLabel.ForeColor = System.Drawing.Color.Black;
            this.UpperCaptionSpaceLabel.Location = new System.Drawing.Point(32, 175);
            this.UpperCaptionSpaceLabel.Name = "Label18";
            this.UpperCaptionSpaceLabel.Size = new System.Drawing.Size(112, 16);
            this.UpperCaptionSpaceLabel.TabIndex = 18;
            this.UpperCaptionSpaceLabel.Text = "Upper Caption Space";
            //'Label17
            //'
            this.UpperCaptionColorLabel.AutoSize = true;
            this.UpperCaptionColorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.UpperCaptionColorLabel.ForeColor = System.Drawing.Color.Black;
            this.UpperCaptionColorLabel.Location = new System.Drawing.Point(32, 139);
            this.UpperCaptionColorLabel.Name = "Label17";
            this.UpperCaptionColorLabel.Size = new System.Drawing.Size(107, 16);
            this.UpperCaptionColorLabel.TabIndex = 15;
            this.UpperCaptionColorLabel.Text = "Upper Caption Color";
            //'Label16
            //'
            this.UpperCaptionAlignmentLabel.AutoSize = true;
            this.UpperCaptionAlignmentLabel.BackColor = System.Drawing.Color.Transparent;
            this.UpperCaptionAlignmentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.UpperCaptionAlignmentLabel.ForeColor = System.Drawing.Color.Black;
            this.UpperCaptionAlignmentLabel.Location = new System.Drawing.Point(32, 101);
            this.UpperCaptionAlignmentLabel.Name = "Label16";
            this.UpperCaptionAlignmentLabel.Size = new System.Drawing.Size(131, 16);
            this.UpperCaptionAlignmentLabel.TabIndex = 13;
            this.UpperCaptionAlignmentLabel.Text = "Upper Caption Alignment";
            //'Label15
            //'
            this.UpperCaptionLabel.AutoSize = true;
            this.UpperCaptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.UpperCaptionLabel.ForeColor = System.Drawing.Color.Black;
            this.UpperCaptionLabel.Location = new System.Drawing.Point(32, 24);
            this.UpperCaptionLabel.Name = "Label15";
            this.UpperCaptionLabel.Size = new System.Drawing.Size(77, 16);
            this.UpperCaptionLabel.TabIndex = 11;
            this.UpperCaptionLabel.Text = "Upper Caption";
            //'tpBottomCaption
            //'
            this.tpBottomCaption.Controls.Add(this.BottomCaptionSpaceUnitLabel);
            this.tpBottomCaption.Controls.Add(this.BottomCaptionFontButton);
            this.tpBottomCaption.Controls.Add(this.BottomCaptionFontLabel);
            this.tpBottomCaption.Controls.Add(this.lblBottomCaptionColor);
            this.tpBottomCaption.Controls.Add(this.txtBottomCaption);
            this.tpBottomCaption.Controls.Add(this.txtBottomSpace);
            this.tpBottomCaption.Controls.Add(this.cmdSetBottomColor);
            this.tpBottomCaption.Controls.Add(this.cboBottomAlignment);
            this.tpBottomCaption.Controls.Add(this.Label5);
            this.tpBottomCaption.Controls.Add(this.Label6);
            this.tpBottomCaption.Controls.Add(this.Label7);
            this.tpBottomCaption.Controls.Add(this.Label8);
            this.tpBottomCaption.Location = new System.Drawing.Point(4, 44);
            this.tpBottomCaption.Name = "tpBottomCaption";
            this.tpBottomCaption.Size = new System.Drawing.Size(320, 272);
            this.tpBottomCaption.TabIndex = 6;
            this.tpBottomCaption.Text = "Bottom Caption";
            this.toolTip1.SetToolTip(this.tpBottomCaption, "Place your cursor over the text for a detailed description of the property");
            // 
            // lblBottomCaptionSpaceUnit
            // 
            this.BottomCaptionSpaceUnitLabel.AutoSize = true;
            this.BottomCaptionSpaceUnitLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.BottomCaptionSpaceUnitLabel.ForeColor = System.Drawing.Color.Black;
            this.BottomCaptionSpaceUnitLabel.Location = new System.Drawing.Point(280, 176);
            this.BottomCaptionSpaceUnitLabel.Name = "lblBottomCaptionSpaceUnit";
            this.BottomCaptionSpaceUnitLabel.Size = new System.Drawing.Size(19, 16);
            this.BottomCaptionSpaceUnitLabel.TabIndex = 32;
            this.BottomCaptionSpaceUnitLabel.Text = "cm";
            // 
            // cmdCaptionFontBottom
            // 
            this.BottomCaptionFontButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.BottomCaptionFontButton.ForeColor = System.Drawing.Color.Black;
            this.BottomCaptionFontButton.Location = new System.Drawing.Point(240, 200);
            this.BottomCaptionFontButton.Name = "cmdCaptionFontBottom";
            this.BottomCaptionFontButton.Size = new System.Drawing.Size(40, 24);
            this.BottomCaptionFontButton.TabIndex = 31;
            this.BottomCaptionFontButton.Text = "Set";
            this.BottomCaptionFontButton.Click += new System.EventHandler(this.cmdCaptionFontBottom_Click);
            // 
            // label3
            // 
            this.BottomCaptionFontLabel.AutoSize = true;
            this.BottomCaptionFontLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.BottomCaptionFontLabel.ForeColor = System.Drawing.Color.Black;
            this.BottomCaptionFontLabel.Location = new System.Drawing.Point(32, 211);
            this.BottomCaptionFontLabel.Name = "label3";
            this.BottomCaptionFontLabel.Size = new System.Drawing.Size(108, 16);
            this.BottomCaptionFontLabel.TabIndex = 30;
            this.BottomCaptionFontLabel.Text = "Bottom Caption Font";
            // 
            // lblBottomCaptionColor
            // 
            this.lblBottomCaptionColor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblBottomCaptionColor.BorderStyle = BorderStyle.FixedSingle;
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
            this.cmdSetBottomColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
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
            this.cboBottomAlignment.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboBottomAlignment.ItemHeight = 15;
            this.cboBottomAlignment.Items.AddRange(new object[] {"Left","Center","Right"});
            this.cboBottomAlignment.Location = new System.Drawing.Point(216, 93);
            this.cboBottomAlignment.Name = "cboBottomAlignment";
            this.cboBottomAlignment.Size = new System.Drawing.Size(64, 23);
            this.cboBottomAlignment.TabIndex = 24;
            // 
            // label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.Label5.ForeColor = System.Drawing.Color.Black;
            this.Label5.Location = new System.Drawing.Point(32, 176);
            this.Label5.Name = "label5";
            this.Label5.Size = new System.Drawing.Size(117, 16);
            this.Label5.TabIndex = 28;
            this.Label5.Text = "Bottom Caption Space";
            // 
            // label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.Label6.ForeColor = System.Drawing.Color.Black;
            this.Label6.Location = new System.Drawing.Point(32, 141);
            this.Label6.Name = "label6";
            this.Label6.Size = new System.Drawing.Size(112, 16);
            this.Label6.TabIndex = 25;
            this.Label6.Text = "Bottom Caption Color";
            // 
            // label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.Label7.ForeColor = System.Drawing.Color.Black;
            this.Label7.Location = new System.Drawing.Point(32, 101);
            this.Label7.Name = "label7";
            this.Label7.Size = new System.Drawing.Size(136, 16);
            this.Label7.TabIndex = 23;
            this.Label7.Text = "Bottom Caption Alignment";
            // 
            // label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.Label8.ForeColor = System.Drawing.Color.Black;
            this.Label8.Location = new System.Drawing.Point(32, 24);
            this.Label8.Name = "label8";
            this.Label8.Size = new System.Drawing.Size(82, 16);
            this.Label8.TabIndex = 21;
            this.Label8.Text = "Bottom Caption";
            //'
            //'toolTip1
            //'
            this.toolTip1.ShowAlways = true;
            //'
            //'butApply
            //'
            this.butApply.Location = new System.Drawing.Point(272, 336);
            this.butApply.Name = "butApply";
            this.butApply.Size = new System.Drawing.Size(64, 24);
            this.butApply.TabIndex = 7;
            this.butApply.Text = "&Apply";
            this.toolTip1.SetToolTip(this.butApply, "Applies configuration changes");
            this.butApply.Click += new System.EventHandler(this.butApply_Click);
            //'
            //'butCancel
            //'
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(200, 336);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(64, 24);
            this.butCancel.TabIndex = 6;
            this.butCancel.Text = "&Cancel";
            this.toolTip1.SetToolTip(this.butCancel, "Cancels configuration changes");
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            //'
            //'butOK
            //'
            this.butOK.Location = new System.Drawing.Point(128, 336);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(64, 24);
            this.butOK.TabIndex = 5;
            this.butOK.Text = "&OK";
            this.toolTip1.SetToolTip(this.butOK, "Applies and Closes");
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            //'
            //'frmBarcodeProperties
            //'
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(340, 371);
            this.Controls.Add(this.butApply);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.TabControl1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "frmBarcodeProperties";
            this.Text = "Barcode Properties";
            this.TabControl1.ResumeLayout(false);
            this.PositionValueTabPage.ResumeLayout(false);
            this.tpSize.ResumeLayout(false);
            this.tpPDF417.ResumeLayout(false);
            this.tpColor.ResumeLayout(false);
            this.tpTopCaption.ResumeLayout(false);
            this.tpBottomCaption.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public TabPage get_PositionValueTabPage()
        {
            return PositionValueTabPage;
        }

        public TabPage get_SizeTabPage()
        {
            return tpSize;
        }

        public TabPage get_ColorTabPage()
        {
            return tpColor;
        }
        public TabPage get_PDF417TabPage()
        {
            return tpPDF417;
        }
        /// <summary>
        /// The getters return the page fields, so the two caption pages come back even after the
        /// constructor has removed them from the tab control.
        /// </summary>
        public TabPage get_BottomCaptionTabPage()
        {
            return tpBottomCaption;
        }
        public TabPage get_TopCaptionTabPage()
        {
            return tpTopCaption;
        }

        void refreshProperties()
        {
        }

        void butOK_Click(object sender, EventArgs e)
        {
            // OK applies through the same path as Apply before hiding.
            butApply_Click(null, null);
            this.Hide();
        }
        /// <summary>
        /// Cancel writes nothing back, but values already written by an earlier Apply stay on the
        /// control. The ShowDialog result is ignored at 1444, so OK and Cancel differ only in
        /// whether Apply runs.
        /// </summary>
        void butCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Only the pending field changes here; the control gets the colour on Apply through
        /// apply_ColorProperites.
        /// </summary>
        void butBackgroundColor_Click(object sender, System.EventArgs e)
        {
            try
            {
                dlgColor.Color = _BackgroundColor;
                // On cancel the stored colour stays unchanged.
                if (dlgColor.ShowDialog(base.ParentForm) == DialogResult.OK)
                    _BackgroundColor = dlgColor.Color;
            }
            catch (System.Exception ex)
            {
                Debugger.errorOut("Error during butBackgroundColor_Click", ex);
            }
        }
        /// <summary>
        /// Same pattern as the background button: a cancelled dialog keeps the pending colour, and
        /// the control changes only on Apply.
        /// </summary>
        void butBarCodeColor_Click(object sender, System.EventArgs e)
        {
            try
            {
                dlgColor.Color = _BarCodeColor;
                if (dlgColor.ShowDialog(base.ParentForm) == DialogResult.OK)
                    _BarCodeColor = dlgColor.Color;
            }
            catch (System.Exception ex)
            {
                Debugger.errorOut("Error during butBarCodeColor_Click", ex);
            }
        }
        /// <summary>
        /// An angle outside the four listed values gives an empty string.
        /// </summary>
        string getAngle()
        {
            string returnvalue = "";
            // Maps the quarter-turn count to the exact item text of cmbAngle, which
            // apply_PositionAndValueProperites turns back into the enum with a switch.
            if (_SrcBarCode.RotationAngle == RotationAngles.Zero_Degrees)
                returnvalue = "0";
            else if (_SrcBarCode.RotationAngle == RotationAngles.Ninety_Degrees)
                returnvalue = "90";
            else if (_SrcBarCode.RotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
                returnvalue = "180";
            else if (_SrcBarCode.RotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
                returnvalue = "270";
            return returnvalue;
        }

        /// <summary>
        /// Set only by ReInitializePropertyPageValues and read by every apply_ conversion. Before
        /// any load it holds cm, the first enum member.
        /// </summary>
        supportedUnits _unit;

        /// <summary>
        /// Must be called before showing; it fixes the unit later used by Apply, lays out labels,
        /// and loads every value from the control.
        /// </summary>
        public void ReInitializePropertyPageValues(supportedUnits units)
        {
            // Any exception ends the load part-way, so later boxes keep whatever they showed
            // before.
            try
            {

                _unit = units;
                // Each label's Left is worked out from its box's current Left, not from the
                // label's old position, so repeating this on every load gives the same layout.
                alignRightOfLabel(this.XDimensionLabel, this.XDimensionBox);
                alignRightOfLabel(this.TopMarginLabel, this.TopMarginBox);
                alignRightOfLabel(this.LeftMarginLabel, this.LeftMarginBox);

                // The PDF page labels are aligned the same way, with the combo box and the two
                // check boxes as targets.
                alignRightOfLabel(this.PdfColumnsLabel, this.nbPDFColumns);
                alignRightOfLabel(this.PdfRowsLabel, this.nbPDFRows);
                alignRightOfLabel(this.PdfErrorCorrectionLabel, this.nbECLevel);
                alignRightOfLabel(this.XToYRatioLabel, this.nbXtoYRatio);
                alignRightOfLabel(this.PdfModeLabel, this.PdfModeComboBox);
                alignRightOfLabel(this.TruncatedLabel, this.TruncatedCheckBox);
                alignRightOfLabel(this.ApplyTildeLabel, this.ApplyTildeCheckBox);

                alignCenterOfLabelOverControl(this.XDimensionUnitsLabel, this.XDimensionBox);
                alignCenterOfLabelOverControl(this.TopMarginUnitsLabel, this.TopMarginBox);
                alignCenterOfLabelOverControl(this.LeftMarginUnitsLabel, this.LeftMarginBox);

                // Without a bound barcode only the layout above is done.
                if (_SrcBarCode != null)
                {
                    // The control's Left and Top are treated as pixels at 96 per inch; times 72 /
                    // 96 gives points before converting to the display unit. Example: Left 96
                    // gives 72 points, one inch.
                    this.nbLeft.Text = UnitConverter.PointsToUnits(_SrcBarCode.Left * 72f / 96, units).ToString();
                    this.nbTop.Text = UnitConverter.PointsToUnits(_SrcBarCode.Top * 72f / 96, units).ToString();
                    this.lblLeftUnits.Text = UnitConverter.UnitsName(units);
                    this.lblTopUnits.Text = UnitConverter.UnitsName(units);
                    // Uses getAngle, so an angle outside the four enum values sets empty text.
                    this.cmbAngle.Text = this.getAngle();

                    txDataToEncode.Text = _SrcBarCode.DataToEncode;

                    // In inch mode the bar width is shown in mils (thousandths of an inch), so the
                    // inch value is multiplied by 1000. Example: 0.0254 cm is 0.01 inch, shown as
                    // 10.
                    if (units == supportedUnits.inch)
                        XDimensionBox.Text = (ConvertLenghts(_SrcBarCode.XDimensionCM, units) * 1000).ToString();
                    else
                        XDimensionBox.Text = ConvertLenghts(_SrcBarCode.XDimensionCM, units).ToString();

                    // Margins are stored in centimetres and, unlike the bar width, are shown in
                    // the plain display unit with no mils scaling.
                    LeftMarginBox.Text = ConvertLenghts(_SrcBarCode.LeftMarginCM, units).ToString();
                    TopMarginBox.Text = ConvertLenghts(_SrcBarCode.TopMarginCM, units).ToString();
                    if (units == supportedUnits.inch)
                        this.XDimensionUnitsLabel.Text = "mils";
                    else
                        this.XDimensionUnitsLabel.Text = UnitConverter.UnitsName(units);

                    this.LeftMarginUnitsLabel.Text = UnitConverter.UnitsName(units);
                    this.TopMarginUnitsLabel.Text = UnitConverter.UnitsName(units);

                    // Loaded as plain integer text; 0 means automatic mode, as the note label on
                    // this page says.
                    nbPDFColumns.Text = _SrcBarCode.PDFColumns.ToString();
                    nbPDFRows.Text = _SrcBarCode.PDFRows.ToString();
                    nbECLevel.Text = _SrcBarCode.PDFErrorCorrectionLevel.ToString();
                    nbXtoYRatio.Text = _SrcBarCode.XtoYRatio.ToString();
                    TruncatedCheckBox.Checked = _SrcBarCode.Truncated;
                    ApplyTildeCheckBox.Checked = _SrcBarCode.ApplyTilde;
                    ApplyTildeCheckBox.Visible = true;
                    // FindString matches by prefix, ignoring case. The items are sorted, so Binary
                    // is index 0 and Text is index 1.
                    string sMode = _SrcBarCode.PDFMode.ToString();
                    // FindString gives -1 when no item matches, which clears the selection.
                    int n = PdfModeComboBox.FindString(sMode);
                    PdfModeComboBox.SelectedIndex = n;

                    // Caption boxes are loaded only when the caption pages are present.
                    if (_Captions)
                        SetCaption(units);

                    // Compared by colour name, so only the named Transparent colour counts, not
                    // another colour with zero alpha.
                    if (_SrcBarCode.BackColor.Name == Color.Transparent.Name)
                        TransparentCheckBox.Checked = true;
                    else
                        TransparentCheckBox.Checked = false;

                    // The pending colours start from the control's current colours, so Apply
                    // without a colour pick writes the same colours back.
                    _BackgroundColor = _SrcBarCode.BackColor;
                    _BarCodeColor = _SrcBarCode.ForeColor;

                    // The preview is drawn last, after every box is filled.
                    if (previewPictureBox != null)
                        updatePictureBox();
                    // Keeps the angle shown on load.
                    _LastRotationAngle = this.cmbAngle.Text;
                }
            }
            catch (System.Exception ex)
            {
                Debugger.errorOut("Error ReInitializePropertyPageValues", ex);

            }
        }


        void updatePictureBox()
        {
            try
            {
                try
                {
                    // Reading the metafile may throw, so any failure here skips the preview
                    // instead of reaching the outer handler.
                    if (_SrcBarCode.IndependentEMF == null)
                        return;
                }
                catch
                {
                    return;
                }
                // A zero-sized metafile would make the scale divisions below meaningless, so the
                // preview is left as it is.
                if (_SrcBarCode.IndependentEMF.Height == 0 || _SrcBarCode.IndependentEMF.Width == 0)
                    return;

                float targetWidth;
                float targetHeight;
                // The longer side of the metafile fills the preview box and the other side is
                // scaled from it.
                if (_SrcBarCode.IndependentEMF.Width > _SrcBarCode.IndependentEMF.Height)
                {
                    // The side comparison picks the fitted side. Example: preview 104 by 104 and a
                    // metafile 400 wide and 100 high gives width 104 and height 104 × 100 / 400 =
                    // 26. targetWidth is a float, so the division keeps fractions.
                    targetWidth = previewPictureBox.Width;
                    if (targetWidth > _SrcBarCode.Width)
                    {
                        targetHeight = (targetWidth * _SrcBarCode.IndependentEMF.Height / _SrcBarCode.IndependentEMF.Width);
                    }
                    else
                    {
                        targetHeight = (targetWidth * _SrcBarCode.IndependentEMF.Height / _SrcBarCode.IndependentEMF.Width);
                    }
                }
                else
                {
                    // Equal sides fall here, so height fills the box. Example: metafile 100 wide
                    // and 300 high gives height 104 and width 104 × 100 / 300, about 34.67.
                    targetHeight = previewPictureBox.Height;
                    if (targetHeight > _SrcBarCode.Height)
                    {
                        targetWidth = (targetHeight * _SrcBarCode.IndependentEMF.Width / _SrcBarCode.IndependentEMF.Height);
                    }
                    else
                    {
                        targetWidth = (targetHeight * _SrcBarCode.IndependentEMF.Width / _SrcBarCode.IndependentEMF.Height);
                    }
                }
                // The drawing goes to an off-screen bitmap first, and the old image is disposed
                // only after the new one is ready.
                Image Img = new Bitmap(previewPictureBox.Width, previewPictureBox.Height);
                // The bitmap is exactly the preview size, so StretchImage shows it unscaled, and
                // centring comes only from the offsets passed to DrawImage.
                Graphics bufferedG = Graphics.FromImage(Img);

                if (_InvalidData == false)
                {
                    try
                    {
                        // The offsets centre the fitted image. With the 104 by 26 example the
                        // image is drawn at x 0 and y (104 − 26) / 2 = 39.
                        bufferedG.DrawImage(_SrcBarCode.IndependentEMF, ((previewPictureBox.Width - targetWidth) / 2), (previewPictureBox.Height - targetHeight) / 2, targetWidth, targetHeight);
                    }
                    catch
                    {
                        // A failed draw still produces a bitmap, holding the message, which
                        // replaces the old preview below.
                        bufferedG.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(Color.Black), new RectangleF(0, 0, previewPictureBox.Width, previewPictureBox.Height));
                    }
                    // The Graphics is disposed before the bitmap is handed to the picture box, so
                    // the drawing is complete when it is shown.
                    bufferedG.Dispose();
                    // The previous preview bitmap is disposed before being replaced so each
                    // refresh releases the image it owned.
                    if (!(previewPictureBox.Image == null))
                        previewPictureBox.Image.Dispose();
                    previewPictureBox.Image = Img;
                }
                else
                {
                    // Same replace-and-dispose sequence as the drawing branch, but the bitmap
                    // holds only the message.
                    bufferedG.DrawString("Invalid Data for Symbology", new Font("Arial", 8), new SolidBrush(Color.Black), new RectangleF(0, 0, previewPictureBox.Width, previewPictureBox.Height));
                    bufferedG.Dispose();
                    if (!(previewPictureBox.Image == null))
                        previewPictureBox.Image.Dispose();
                    previewPictureBox.Image = Img;
                }
            }
            catch (System.Exception ex)
            {
                // Errors from the metafile size checks or the bitmap steps land here, and the old
                // preview stays in place.
                Debugger.errorOut("Error UpdatePictureBox", ex);
            }
        }

        /// <summary>
        /// Fills both caption pages from the control. Space values are stored in centimetres and
        /// shown in the given unit, the same way as the margins.
        /// </summary>
        void SetCaption(supportedUnits units)
        {
            txtBottomCaption.Text = _SrcBarCode.CaptionBelow;

            // The enum's ToString gives Near, Center or Far. Center already matches a combo item
            // by name; the other two are renamed below.
            string align = _SrcBarCode.CaptionBottomAlignment.ToString();
            BottomCaptionSpaceUnitLabel.Text = UnitConverter.UnitsName(units);
            TopCaptionSpaceUnitLabel.Text = UnitConverter.UnitsName(units);

            if (units == supportedUnits.inch)
            {
                UpperSpaceTextBox.Text = ConvertLenghts(_SrcBarCode.CaptionTopSpace, units).ToString();
                txtBottomSpace.Text = ConvertLenghts(_SrcBarCode.CaptionBottomSpace, units).ToString();
            }
            else
            {
                UpperSpaceTextBox.Text = _SrcBarCode.CaptionTopSpace.ToString();
                txtBottomSpace.Text = _SrcBarCode.CaptionBottomSpace.ToString();
            }

            // StringAlignment names Near and Far are mapped to the combo items Left and Right;
            // Center already matches by name.
            if (align == StringAlignment.Near.ToString())
                align = "Left";
            else if (align == StringAlignment.Far.ToString())
                align = "Right";

            //cboBottomAlignment
            int n = cboBottomAlignment.FindString(align);
            // FindString gives -1 when no item matches, which leaves the combo empty.
            // apply_CaptionProperties then reads a null SelectedItem.
            cboBottomAlignment.SelectedIndex = n;

            // Fore and back colour are both set so the label shows a solid swatch; Apply reads the
            // colour back from ForeColor.
            lblBottomCaptionColor.ForeColor = _SrcBarCode.CaptionBottomColor;
            lblBottomCaptionColor.BackColor = _SrcBarCode.CaptionBottomColor;
            // This overwrites the value set in the unit-specific branch above, so the space is
            // always converted from centimetres.
            txtBottomSpace.Text = ConvertLenghts(_SrcBarCode.CaptionBottomSpace, units).ToString();
            // The tooltip reports the control's current font, not a pending pick.
            this.toolTip1.SetToolTip(BottomCaptionFontButton, "Currently bottom caption font is " + _SrcBarCode.CaptionFontBelow.Name + ", " + _SrcBarCode.CaptionFontBelow.Size);

            UpperCaptionTextBox.Text = _SrcBarCode.CaptionAbove;

            align = _SrcBarCode.CaptionTopAlignment.ToString();

            if (align == StringAlignment.Near.ToString())
                align = "Left";
            else if (align == StringAlignment.Far.ToString())
                align = "Right";

            n = UpperAlignmentComboBox.FindString(align);
            UpperAlignmentComboBox.SelectedIndex = n;
            UpperCaptionSwatchLabel.ForeColor = _SrcBarCode.CaptionTopColor;
            UpperCaptionSwatchLabel.BackColor = _SrcBarCode.CaptionTopColor;
            // As with the bottom space, this replaces the value set by the unit branch above with
            // one converted from centimetres.
            UpperSpaceTextBox.Text = ConvertLenghts(_SrcBarCode.CaptionTopSpace, units).ToString();
            this.toolTip1.SetToolTip(UpperCaptionFontButton, "Currently upper caption font is " + _SrcBarCode.CaptionFontAbove.Name + ", " + _SrcBarCode.CaptionFontAbove.Size);

        }

        /// <summary>
        /// Closing is always cancelled and the form hidden, so one instance can be shown again;
        /// Dispose must be called explicitly.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handler runs first, so Closing subscribers still see the event before it is
            // cancelled.
            base.OnClosing(e);
            e.Cancel = true;
            base.Hide();
        }
        /// <summary>
        /// Without an argument the dialog shows centimetres.
        /// </summary>
        public void showPropertyDialogBox()
        {
            showPropertyDialogBox(supportedUnits.cm);
        }
        public void showPropertyDialogBox(supportedUnits units)
        {
            // Values are loaded before showing, and the first tab is selected so each opening
            // starts on Position/Value.
            ReInitializePropertyPageValues(units);
            TabControl1.SelectedIndex = 0;

            // Blocks until OK, Cancel or the close box hides the form.
            this.ShowDialog();
        }
        void butApply_Click(object sender, System.EventArgs e)
        {
            // Painting is turned off while properties are written one by one so the control does
            // not redraw in between, and turned back on before the preview refresh.
            _SrcBarCode.DoPaint = false;
            _InvalidData = false;
            try
            {
                // The steps run in a fixed order: size, then colour, then position and value, then
                // captions, then symbol settings. Only apply_PDF_Properties catches its own
                // errors, so an exception in an earlier step skips every later step.
                apply_SizeProperites();
                apply_EncodingProperites();
                apply_TextProperites();
                apply_ColorProperites();
                apply_PositionAndValueProperites();
                if (_Captions)
                {
                    // The caption tabs are removed when captions are off, so caption values are
                    // written only in that mode.
                    apply_CaptionProperties();
                }
                // The symbol settings are applied last; any parse or null-selection failure inside is
                // swallowed, which can leave some of them unapplied.
                apply_PDF_Properties();

                refreshProperties();
            }
            catch (System.Exception ex)
            {
                Debugger.errorOut("Error during butApply_Click", ex);
            }
            // The catch above swallows every exception, so painting is always turned back on and
            // the preview always redrawn.
            _SrcBarCode.DoPaint = true;

            updatePictureBox();
        }

        public void apply_MX_Properties()
        {
        }

        public void apply_PDF_Properties()
        {
            try
            {
                // Empty boxes leave the value unchanged. Non-integer text makes Convert.ToInt32
                // throw, which ends the method in the empty catch and skips every later setting in
                // it.
                if (nbPDFColumns.Text != "")
                    _SrcBarCode.PDFColumns = Convert.ToInt32(nbPDFColumns.Text);

                if (nbPDFRows.Text != "")
                    _SrcBarCode.PDFRows = Convert.ToInt32(nbPDFRows.Text);

                if (nbECLevel.Text != "")
                    _SrcBarCode.PDFErrorCorrectionLevel = Convert.ToInt32(nbECLevel.Text);

                if (nbXtoYRatio.Text != "")
                    _SrcBarCode.XtoYRatio = Convert.ToInt32(nbXtoYRatio.Text);

                // Both branches also set the check box to the value just written, so the box and
                // the control agree after Apply.
                if (ApplyTildeCheckBox.Checked == true)
                {
                    _SrcBarCode.ApplyTilde = true;
                    ApplyTildeCheckBox.Checked = true;
                }
                else
                {
                    ApplyTildeCheckBox.Checked = false;
                    _SrcBarCode.ApplyTilde = false;
                }

                // Truncated is copied as is, with no dependency on the other settings.
                _SrcBarCode.Truncated = TruncatedCheckBox.Checked;

                // SelectedItem is null when no mode matched on load, which throws into the empty
                // catch and leaves the mode unchanged.
                if (PdfModeComboBox.SelectedItem.ToString() == "Binary")
                {
                    _SrcBarCode.PDFMode = PDF417Modes.Binary;
                }
                else
                {
                    _SrcBarCode.PDFMode = PDF417Modes.Text;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Position, angle and data come from the Position/Value page. Example in inch mode: Left 1
        /// becomes 72 points, and 72 × 96 / 72 = 96 pixels.
        /// </summary>
        public void apply_PositionAndValueProperites()
        {
            // Inverse of the load step: display units to points, then times 96 / 72 to pixels,
            // rounded by Convert.ToInt32. Throws if either box is empty or not a number.
            _SrcBarCode.Location = new System.Drawing.Point(
            Convert.ToInt32(UnitConverter.UnitsToPoints(Convert.ToSingle(this.nbLeft.Text), _unit) * 96 / 72),
            Convert.ToInt32(UnitConverter.UnitsToPoints(Convert.ToSingle(this.nbTop.Text), _unit) * 96 / 72)
            );

            // Any other text leaves the rotation unchanged.
            switch (this.cmbAngle.Text)
            {
                case "0":
                    _SrcBarCode.RotationAngle = RotationAngles.Zero_Degrees;
                    break;
                case "90":
                    _SrcBarCode.RotationAngle = RotationAngles.Ninety_Degrees;
                    break;
                case "180":
                    _SrcBarCode.RotationAngle = RotationAngles.One_Hundred_Eighty_Degrees;
                    break;
                case "270":
                    _SrcBarCode.RotationAngle = RotationAngles.Two_Hundred_Seventy_Degrees;
                    break;
            }

            // The data text is written last in this step, after the location and the angle.
            _SrcBarCode.DataToEncode = txDataToEncode.Text;

        }
        /// <summary>
        /// Example in inch mode: 10 mils converts to 25.4 cm and is divided by 1000, giving 0.0254
        /// cm, the inverse of the load example.
        /// </summary>
        public void apply_SizeProperites()
        {
            // Only a positive width is applied; zero or negative keeps the old width and shows a
            // message, while the margins below are still applied.
            if (Convert.ToSingle(XDimensionBox.Value.Value) > 0)
            {
                // Inverse of the mils display: the entered value is in mils, so the centimetre
                // result is divided by 1000.
                if (_unit == supportedUnits.inch)
                    _SrcBarCode.XDimensionCM = ConvertToCentimeters(Convert.ToSingle(XDimensionBox.Value.Value), _unit) / 1000;
                else
                    _SrcBarCode.XDimensionCM = ConvertToCentimeters(Convert.ToSingle(XDimensionBox.Value.Value), _unit);
            }
            else
                System.Windows.Forms.MessageBox.Show(_SrcBarCode.Parent, "Error: Bad input for either Bar Width or Height value: Size not changed");

            // Margins get no sign check; these boxes allow negatives, and any value is stored as
            // entered after conversion to centimetres.
            _SrcBarCode.LeftMarginCM = ConvertToCentimeters(Convert.ToSingle(LeftMarginBox.Value.Value), _unit);
            _SrcBarCode.TopMarginCM = ConvertToCentimeters(Convert.ToSingle(TopMarginBox.Value.Value), _unit);

        }

        /// <summary>
        /// Runs only in caption mode, after the size, colour and position steps have already
        /// written their values.
        /// </summary>
        public void apply_CaptionProperties()
        {

            //Top caption
            _SrcBarCode.CaptionAbove = UpperCaptionTextBox.Text;
            // SelectedItem is null if nothing was selected on load, and this line then throws.
            if (UpperAlignmentComboBox.SelectedItem.ToString() == "Center")
            {
                _SrcBarCode.CaptionTopAlignment = StringAlignment.Center;
            }
            else if (UpperAlignmentComboBox.SelectedItem.ToString() == "Left")
            {
                _SrcBarCode.CaptionTopAlignment = StringAlignment.Near;
            }
            else if (UpperAlignmentComboBox.SelectedItem.ToString() == "Right")
            {
                _SrcBarCode.CaptionTopAlignment = StringAlignment.Far;
            }
            // Reads the swatch's ForeColor, which the colour button and the load both keep equal
            // to its BackColor.
            _SrcBarCode.CaptionTopColor = UpperCaptionSwatchLabel.ForeColor;

            // Only a font picked in this session replaces the control's font, and the tooltip is
            // then updated to name it.
            if (_UpperCaptionFontCopy != null)
            {
                _SrcBarCode.CaptionFontAbove = _UpperCaptionFontCopy;
                this.toolTip1.SetToolTip(UpperCaptionFontButton, "Currently top caption font is " + _SrcBarCode.CaptionFontAbove.Name + ", " + _SrcBarCode.CaptionFontAbove.Size);
            }

            //Bottom caption
            _SrcBarCode.CaptionBelow = txtBottomCaption.Text;

            if (cboBottomAlignment.SelectedItem.ToString() == "Center")
            {
                _SrcBarCode.CaptionBottomAlignment = StringAlignment.Center;
            }
            else if (cboBottomAlignment.SelectedItem.ToString() == "Left")
            {
                _SrcBarCode.CaptionBottomAlignment = StringAlignment.Near;
            }
            else if (cboBottomAlignment.SelectedItem.ToString() == "Right")
            {
                _SrcBarCode.CaptionBottomAlignment = StringAlignment.Far;
            }
            _SrcBarCode.CaptionBottomColor = lblBottomCaptionColor.ForeColor;
            // Both space boxes must hold numbers; an empty box throws here, after the earlier
            // caption values are already written.
            _SrcBarCode.CaptionBottomSpace = ConvertToCentimeters(Convert.ToSingle(txtBottomSpace.Text), _unit);
            // Both spaces are entered in the display unit and stored in centimetres.
            _SrcBarCode.CaptionTopSpace = ConvertToCentimeters(Convert.ToSingle(UpperSpaceTextBox.Text), _unit);

            if (_LowerCaptionFontCopy != null)
            {
                _SrcBarCode.CaptionFontBelow = _LowerCaptionFontCopy;
                this.toolTip1.SetToolTip(BottomCaptionFontButton, "Currently bottom caption font is " + _SrcBarCode.CaptionFontBelow.Name + ", " + _SrcBarCode.CaptionFontBelow.Size);
            }
        }

        public void apply_EncodingProperites()
        {
        }

        public void apply_TextProperites()
        {
        }

        /// <summary>
        /// The Transparent box is hidden, so the user cannot change it. Load checks it when the
        /// control's background is Transparent, so an unchanged transparent background survives
        /// Apply. A background that is transparent while the box is unchecked becomes white.
        /// </summary>
        public void apply_ColorProperites()
        {
            // A transparent background is kept only while the Transparent box is checked;
            // otherwise it is replaced with white.
            if (_BackgroundColor.Name == Color.Transparent.Name & TransparentCheckBox.Checked == false)
            {
                _SrcBarCode.BackColor = Color.White;
            }
            else
            {
                _SrcBarCode.BackColor = _BackgroundColor;
            }
            // The bar colour is written without any check.
            _SrcBarCode.ForeColor = _BarCodeColor;
        }


        // Converts a length in cm to the given units
        static float ConvertLenghts(float val, supportedUnits themode)
        {
            // The value is read as centimetres, converted to points, then to the target unit.
            return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints(val, supportedUnits.cm), themode);

        }

        // Converts a length in the given units to cm
        static float ConvertToCentimeters(float val, supportedUnits themode)
        {
            // Inverse of ConvertLenghts: the target unit to points, then to centimetres.
            return UnitConverter.PointsToUnits(UnitConverter.UnitsToPoints(val, themode), supportedUnits.cm);
        }


        #region "Alignments"
        /// <summary>
        /// Measures the rendered width of the string inside a 1000 by 1000 area, plus one pixel to
        /// round up.
        /// </summary>
        private static int GetStrWidth(Graphics g, string s, Font f)
        {
            StringFormat sf = new StringFormat();
            CharacterRange[] cr = new CharacterRange[1];
            RectangleF rc1 = new RectangleF(0, 0, 1000, 1000);
            Region[] region = new Region[1];

            cr[0] = new CharacterRange(0, s.Length);
            sf.SetMeasurableCharacterRanges(cr);
            region = g.MeasureCharacterRanges(s, f, rc1, sf);
            rc1 = region[0].GetBounds(g);

            // Right is used rather than Width, so any left offset in the measured bounds is
            // counted in the width.
            return (int)((rc1.Right) + 1);

        }
        /// <summary>
        /// Public and static, so changing it moves the labels in every later layout pass.
        /// </summary>
        public static int ConstantGapSizeBetweenControls = 4;
        /// <summary>
        /// Moves the label so its visible text ends a fixed gap left of the control. For auto-sized
        /// labels the measured text width plus half the unused label width is used; otherwise the
        /// full label width.
        /// </summary>
        private static void alignRightOfLabel(Label label, Control control)
        {
            // Example: box Left 144, auto-sized label 86 wide, measured text 80. The gap is 4 + 80
            // + (86 − 80) / 2 = 87, so the label Left becomes 57.
            int gap = ConstantGapSizeBetweenControls;
            if ((label.AutoSize == true))
            {
                Graphics g = label.CreateGraphics();
                int textWidth = GetStrWidth(g, label.Text, label.Font);
                gap = gap + textWidth + (label.Width - textWidth) / 2;
                g.Dispose();
            }
            else
            {
                // Fixed-size labels count their full width, with no text measurement.
                gap += label.Width;
            }
            label.Left = (control.Left - gap);
        }
        /// <summary>
        /// Places the units label just right of the control, shifted left by half its unused width
        /// so the text starts at the gap.
        /// </summary>
        private static void alignCenterOfLabelOverControl(Label label, Control control)
        {
            // Example: box Left 168 and Width 72, units label 31 wide with text measuring 27. Left
            // = 168 + 72 + 4 − (31 − 27) / 2 = 242.
            int gap = ConstantGapSizeBetweenControls;

            Graphics g = label.CreateGraphics();
            label.Left = (control.Left + control.Width + gap - (label.Width - GetStrWidth(g, label.Text, label.Font)) / 2);
            g.Dispose();
        }
        #endregion

        /// <summary>
        /// The dialog starts from the control's applied caption colour, not the swatch, so a second
        /// pick before Apply opens with the applied colour.
        /// </summary>
        private void cmdSetUpperColor_Click(object sender, System.EventArgs e)
        {
            dlgColor.Color = _SrcBarCode.CaptionTopColor;
            // The dialog result is ignored, so a cancelled dialog still writes back the colour it
            // was opened with.
            dlgColor.ShowDialog();
            UpperCaptionSwatchLabel.ForeColor = dlgColor.Color;
            UpperCaptionSwatchLabel.BackColor = dlgColor.Color;
        }

        /// <summary>
        /// The one font dialog serves both captions, so it is reset to the matching caption's font
        /// on every opening. The tooltip still names the control's font until Apply updates it.
        /// </summary>
        private void cmdUpperCaptionFont_Click(object sender, System.EventArgs e)
        {
            dlgFont.Font = _SrcBarCode.CaptionFontAbove;
            // The dialog result is ignored; the font is only stored here and written to the
            // control on Apply.
            dlgFont.ShowDialog();
            _UpperCaptionFontCopy = dlgFont.Font;
            this.toolTip1.SetToolTip(this.UpperCaptionFontButton, "Sets the font of the top caption. Currently font is " + _SrcBarCode.CaptionFontAbove.Name + ", " + _SrcBarCode.CaptionFontAbove.Size);
        }

        /// <summary>
        /// Same flow as the upper colour, but for the bottom swatch and the control's bottom
        /// caption colour.
        /// </summary>
        private void cmdSetBottomColor_Click(object sender, System.EventArgs e)
        {
            dlgColor.Color = _SrcBarCode.CaptionBottomColor;
            dlgColor.ShowDialog();
            lblBottomCaptionColor.ForeColor = dlgColor.Color;
            lblBottomCaptionColor.BackColor = dlgColor.Color;
        }

        /// <summary>
        /// Same flow as the upper font button; the pick goes to _LowerCaptionFontCopy and is
        /// written on Apply.
        /// </summary>
        private void cmdCaptionFontBottom_Click(object sender, System.EventArgs e)
        {
            dlgFont.Font = _SrcBarCode.CaptionFontBelow;
            dlgFont.ShowDialog();
            _LowerCaptionFontCopy = dlgFont.Font;
            this.toolTip1.SetToolTip(this.BottomCaptionFontButton, "Sets the font of the bottom caption. Currently font is " + _SrcBarCode.CaptionFontBelow.Name + ", " + _SrcBarCode.CaptionFontBelow.Size);
        }

        private void nbLeft_ValueChanged(System.Object sender, System.EventArgs e)
        {
        }

        private void nbPDFColumns_ValueChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Keeps rows times columns within 928; on overflow columns become 927 divided by
                // rows, capped at 30. Example: rows 40, columns 30 gives 1200, so columns become
                // 927 / 40 = 23 (integer division). An empty or non-numeric box throws and both
                // fields reset to 0, which the dialog treats as automatic mode.
                if (928 < Convert.ToInt32(nbPDFRows.Text) * Convert.ToInt32(nbPDFColumns.Text))
                {
                    // With rows at 0 the division throws, which lands in the catch and clears both
                    // fields to 0.
                    if (927 / Convert.ToInt32(nbPDFRows.Text) > 30)
                    {
                        nbPDFColumns.Text = "30";
                    }
                    else
                    {
                        nbPDFColumns.Text = Convert.ToString(927 / Convert.ToInt32(nbPDFRows.Text));
                    }
                }
                else if (Convert.ToInt32(this.nbPDFColumns.Text) > 30)
                {
                    this.nbPDFColumns.Text = "30";
                }
            }
            catch
            {
                this.nbPDFColumns.Text = "0";
                this.nbPDFRows.Text = "0";
            }
        }
        private void nbPDFRows_ValueChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Same product limit as the columns handler, but the capped field is rows with a
                // limit of 90. Example: columns 20, rows 60 gives 1200, so rows become 927 / 20 =
                // 46.
                if (928 < Convert.ToInt32(nbPDFColumns.Text) * Convert.ToInt32(nbPDFRows.Text))
                {
                    // With columns at 0 the division throws, so both fields drop back to 0 through
                    // the catch.
                    if (927 / Convert.ToInt32(nbPDFColumns.Text) > 90)
                    {
                        nbPDFRows.Text = "90";
                    }
                    else
                    {
                        nbPDFRows.Text = Convert.ToString(927 / Convert.ToInt32(nbPDFColumns.Text));
                    }
                }
                else if (Convert.ToInt32(this.nbPDFRows.Text) > 90)
                {
                    this.nbPDFRows.Text = "90";
                }
            }
            catch
            {
                this.nbPDFColumns.Text = "0";
                this.nbPDFRows.Text = "0";
            }
        }
        private void nbECLevel_ValueChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Error correction level is capped at 8; a non-numeric entry resets it to 0.
                if (8 < Convert.ToInt32(nbECLevel.Text))
                {
                    nbECLevel.Text = "8";
                }
            }
            catch
            {
                nbECLevel.Text = "0";
            }
        }
        private void nbXtoYRatio_ValueChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Ratio is capped at 100, and unparseable input also becomes 100 rather than 0.
                if (100 < Convert.ToInt32(nbXtoYRatio.Text))
                {
                    nbXtoYRatio.Text = "100";
                }
            }
            catch
            {
                nbXtoYRatio.Text = "100";
            }
        }

        /// <summary>
        /// The check box has no text of its own, so clicking its label toggles it.
        /// </summary>
        private void Label12_Click(System.Object sender, System.EventArgs e)
        {
            TruncatedCheckBox.Checked = !TruncatedCheckBox.Checked;
        }
        /// <summary>
        /// Same label-click toggle for the tilde check box.
        /// </summary>
        private void lblApplyTilde_Click(System.Object sender, System.EventArgs e)
        {
            ApplyTildeCheckBox.Checked = !ApplyTildeCheckBox.Checked;
        }
    }

}
