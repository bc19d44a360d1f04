namespace MidaDex.Windows.Forms.AztecBarcode.PropertyPage
{
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	/// <summary>
	/// Class to edit the barcode properties
	/// </summary>
	public partial class frmBarcodeProperties : System.Windows.Forms.Form
	{
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.tpPositionAndValue = new System.Windows.Forms.TabPage();
            this.cmbAngle = new System.Windows.Forms.ComboBox();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.nbLeft = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.nbTop = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.lblTopUnits = new System.Windows.Forms.Label();
            this.lblLeftUnits = new System.Windows.Forms.Label();
            this.lblAngle = new System.Windows.Forms.Label();
            this.lblTop = new System.Windows.Forms.Label();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblDataToEncode = new System.Windows.Forms.Label();
            this.txDataToEncode = new System.Windows.Forms.TextBox();
            this.tbSize = new System.Windows.Forms.TabPage();
            this.nbAztecXDim = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.nbAztecTopMargin = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.nbAztecLeftMargin = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
            this.lblAztecXDimUnits = new System.Windows.Forms.Label();
            this.lblAztecXDim = new System.Windows.Forms.Label();
            this.lblAztecLeftMarginUnits = new System.Windows.Forms.Label();
            this.lblAztecTopMarginUnits = new System.Windows.Forms.Label();
            this.lblAztecLeftMargin = new System.Windows.Forms.Label();
            this.lblAztecTopMargin = new System.Windows.Forms.Label();
            this.tpAZTEC = new System.Windows.Forms.TabPage();
            this.cmboAztecEncodingMode = new System.Windows.Forms.ComboBox();
            this.lblAztecEncodingMode = new System.Windows.Forms.Label();
            this.cmboAztecErrorCorrectionLevel = new System.Windows.Forms.ComboBox();
            this.lblAztecErrorCorrectionLevel = new System.Windows.Forms.Label();
            this.txAztecMessageAppend = new System.Windows.Forms.TextBox();
            this.ckAztecApplyTilde = new System.Windows.Forms.CheckBox();
            this.nudAztecNumberOfSymbols = new System.Windows.Forms.NumericUpDown();
            this.lblAztecApplyTilde = new System.Windows.Forms.Label();
            this.lblAztecMessageAppend = new System.Windows.Forms.Label();
            this.lblAztecNumberOfSymbols = new System.Windows.Forms.Label();
            this.tpColor = new System.Windows.Forms.TabPage();
            this.ckTransparent = new System.Windows.Forms.CheckBox();
            this.butBackgroundColor = new System.Windows.Forms.Button();
            this.butBarCodeColor = new System.Windows.Forms.Button();
            this.tpTopCaption = new System.Windows.Forms.TabPage();
            this.nbUpperSpace = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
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
            this.nbBottomSpace = new MidaDex.Windows.Forms.Maxicode.PropertyPage.NumberBox();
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
            this.tbSize.SuspendLayout();
            this.tpAZTEC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAztecNumberOfSymbols)).BeginInit();
            this.tpColor.SuspendLayout();
            this.tpTopCaption.SuspendLayout();
            this.tpBottomCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.tpPositionAndValue);
            this.TabControl1.Controls.Add(this.tbSize);
            this.TabControl1.Controls.Add(this.tpAZTEC);
            this.TabControl1.Controls.Add(this.tpColor);
            this.TabControl1.Controls.Add(this.tpTopCaption);
            this.TabControl1.Controls.Add(this.tpBottomCaption);
            this.TabControl1.Location = new System.Drawing.Point(8, 8);
            this.TabControl1.Multiline = true;
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(328, 336);
            this.TabControl1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.TabControl1, "Place your cursor over the text for a detailed description of the property");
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
            this.tpPositionAndValue.Size = new System.Drawing.Size(320, 288);
            this.tpPositionAndValue.TabIndex = 0;
            this.tpPositionAndValue.Text = "Position/Value";
            this.toolTip1.SetToolTip(this.tpPositionAndValue, "Place your cursor over the text for a detailed description of the property");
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
            this.nbLeft.Location = new System.Drawing.Point(64, 88);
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
            this.nbTop.Location = new System.Drawing.Point(232, 88);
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
            this.lblTopUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTopUnits.ForeColor = System.Drawing.Color.Black;
            this.lblTopUnits.Location = new System.Drawing.Point(280, 96);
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
            this.lblLeftUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLeftUnits.ForeColor = System.Drawing.Color.Black;
            this.lblLeftUnits.Location = new System.Drawing.Point(112, 96);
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
            this.lblAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTop.ForeColor = System.Drawing.Color.Black;
            this.lblTop.Location = new System.Drawing.Point(200, 96);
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
            this.lblLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLeft.ForeColor = System.Drawing.Color.Black;
            this.lblLeft.Location = new System.Drawing.Point(32, 96);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(22, 16);
            this.lblLeft.TabIndex = 23;
            this.lblLeft.Text = "Left";
            this.lblLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblLeft, "The left most position of the component");
            // 
            // lblDataToEncode
            // 
            this.lblDataToEncode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.txDataToEncode.Size = new System.Drawing.Size(297, 20);
            this.txDataToEncode.TabIndex = 19;
            this.txDataToEncode.Text = "";
            this.toolTip1.SetToolTip(this.txDataToEncode, "The value of the barcode");
            // 
            // tbSize
            // 
            this.tbSize.Controls.Add(this.nbAztecXDim);
            this.tbSize.Controls.Add(this.nbAztecTopMargin);
            this.tbSize.Controls.Add(this.nbAztecLeftMargin);
            this.tbSize.Controls.Add(this.lblAztecXDimUnits);
            this.tbSize.Controls.Add(this.lblAztecXDim);
            this.tbSize.Controls.Add(this.lblAztecLeftMarginUnits);
            this.tbSize.Controls.Add(this.lblAztecTopMarginUnits);
            this.tbSize.Controls.Add(this.lblAztecLeftMargin);
            this.tbSize.Controls.Add(this.lblAztecTopMargin);
            this.tbSize.Location = new System.Drawing.Point(4, 40);
            this.tbSize.Name = "tbSize";
            this.tbSize.Size = new System.Drawing.Size(320, 292);
            this.tbSize.TabIndex = 16;
            this.tbSize.Text = "Size";
            // 
            // nbAztecXDim
            // 
            this.nbAztecXDim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nbAztecXDim.Location = new System.Drawing.Point(168, 48);
            this.nbAztecXDim.Name = "nbAztecXDim";
            this.nbAztecXDim.numberOfDecimalPlaces = 3;
            this.nbAztecXDim.positiveNumbersOnly = false;
            this.nbAztecXDim.Size = new System.Drawing.Size(72, 21);
            this.nbAztecXDim.TabIndex = 61;
            this.toolTip1.SetToolTip(this.nbAztecXDim, "The X dimension describes the nominal width of the narrowest elements (both bars " +
                    "and spaces)");
            // 
            // nbAztecTopMargin
            // 
            this.nbAztecTopMargin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nbAztecTopMargin.Location = new System.Drawing.Point(168, 88);
            this.nbAztecTopMargin.Name = "nbAztecTopMargin";
            this.nbAztecTopMargin.numberOfDecimalPlaces = 3;
            this.nbAztecTopMargin.positiveNumbersOnly = false;
            this.nbAztecTopMargin.Size = new System.Drawing.Size(72, 21);
            this.nbAztecTopMargin.TabIndex = 55;
            this.toolTip1.SetToolTip(this.nbAztecTopMargin, "The margin between the barcode and the top of control");
            // 
            // nbAztecLeftMargin
            // 
            this.nbAztecLeftMargin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nbAztecLeftMargin.Location = new System.Drawing.Point(168, 128);
            this.nbAztecLeftMargin.Name = "nbAztecLeftMargin";
            this.nbAztecLeftMargin.numberOfDecimalPlaces = 3;
            this.nbAztecLeftMargin.positiveNumbersOnly = false;
            this.nbAztecLeftMargin.Size = new System.Drawing.Size(72, 21);
            this.nbAztecLeftMargin.TabIndex = 56;
            this.toolTip1.SetToolTip(this.nbAztecLeftMargin, "The margin between the barcode and the left of control");
            // 
            // lblAztecXDimUnits
            // 
            this.lblAztecXDimUnits.AutoSize = true;
            this.lblAztecXDimUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecXDimUnits.ForeColor = System.Drawing.Color.Black;
            this.lblAztecXDimUnits.Location = new System.Drawing.Point(240, 56);
            this.lblAztecXDimUnits.Name = "lblAztecXDimUnits";
            this.lblAztecXDimUnits.Size = new System.Drawing.Size(31, 17);
            this.lblAztecXDimUnits.TabIndex = 60;
            this.lblAztecXDimUnits.Text = "units";
            this.toolTip1.SetToolTip(this.lblAztecXDimUnits, "The X dimension describes the nominal width of the narrowest elements (both bars " +
                    "and spaces)");
            // 
            // lblAztecXDim
            // 
            this.lblAztecXDim.AutoSize = true;
            this.lblAztecXDim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecXDim.ForeColor = System.Drawing.Color.Black;
            this.lblAztecXDim.Location = new System.Drawing.Point(24, 56);
            this.lblAztecXDim.Name = "lblAztecXDim";
            this.lblAztecXDim.Size = new System.Drawing.Size(138, 17);
            this.lblAztecXDim.TabIndex = 59;
            this.lblAztecXDim.Text = "Bar Width (X dimension)";
            this.toolTip1.SetToolTip(this.lblAztecXDim, "The X dimension describes the nominal width of the narrowest elements (both bars " +
                    "and spaces)");
            // 
            // lblAztecLeftMarginUnits
            // 
            this.lblAztecLeftMarginUnits.AutoSize = true;
            this.lblAztecLeftMarginUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecLeftMarginUnits.ForeColor = System.Drawing.Color.Black;
            this.lblAztecLeftMarginUnits.Location = new System.Drawing.Point(240, 136);
            this.lblAztecLeftMarginUnits.Name = "lblAztecLeftMarginUnits";
            this.lblAztecLeftMarginUnits.Size = new System.Drawing.Size(31, 17);
            this.lblAztecLeftMarginUnits.TabIndex = 58;
            this.lblAztecLeftMarginUnits.Text = "units";
            this.toolTip1.SetToolTip(this.lblAztecLeftMarginUnits, "The margin between the barcode and the left of control");
            // 
            // lblAztecTopMarginUnits
            // 
            this.lblAztecTopMarginUnits.AutoSize = true;
            this.lblAztecTopMarginUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecTopMarginUnits.ForeColor = System.Drawing.Color.Black;
            this.lblAztecTopMarginUnits.Location = new System.Drawing.Point(240, 96);
            this.lblAztecTopMarginUnits.Name = "lblAztecTopMarginUnits";
            this.lblAztecTopMarginUnits.Size = new System.Drawing.Size(31, 17);
            this.lblAztecTopMarginUnits.TabIndex = 57;
            this.lblAztecTopMarginUnits.Text = "units";
            this.toolTip1.SetToolTip(this.lblAztecTopMarginUnits, "The margin between the barcode and the top of control");
            // 
            // lblAztecLeftMargin
            // 
            this.lblAztecLeftMargin.AutoSize = true;
            this.lblAztecLeftMargin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecLeftMargin.ForeColor = System.Drawing.Color.Black;
            this.lblAztecLeftMargin.Location = new System.Drawing.Point(40, 136);
            this.lblAztecLeftMargin.Name = "lblAztecLeftMargin";
            this.lblAztecLeftMargin.Size = new System.Drawing.Size(116, 17);
            this.lblAztecLeftMargin.TabIndex = 54;
            this.lblAztecLeftMargin.Text = "Barcode Left Margin";
            this.toolTip1.SetToolTip(this.lblAztecLeftMargin, "The margin between the barcode and the left of control");
            // 
            // lblAztecTopMargin
            // 
            this.lblAztecTopMargin.AutoSize = true;
            this.lblAztecTopMargin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecTopMargin.ForeColor = System.Drawing.Color.Black;
            this.lblAztecTopMargin.Location = new System.Drawing.Point(40, 96);
            this.lblAztecTopMargin.Name = "lblAztecTopMargin";
            this.lblAztecTopMargin.Size = new System.Drawing.Size(116, 17);
            this.lblAztecTopMargin.TabIndex = 53;
            this.lblAztecTopMargin.Text = "Barcode Top Margin";
            this.toolTip1.SetToolTip(this.lblAztecTopMargin, "The margin between the barcode and the top of control");
            // 
            // tpAZTEC
            // 
            this.tpAZTEC.Controls.Add(this.cmboAztecEncodingMode);
            this.tpAZTEC.Controls.Add(this.lblAztecEncodingMode);
            this.tpAZTEC.Controls.Add(this.cmboAztecErrorCorrectionLevel);
            this.tpAZTEC.Controls.Add(this.lblAztecErrorCorrectionLevel);
            this.tpAZTEC.Controls.Add(this.txAztecMessageAppend);
            this.tpAZTEC.Controls.Add(this.ckAztecApplyTilde);
            this.tpAZTEC.Controls.Add(this.nudAztecNumberOfSymbols);
            this.tpAZTEC.Controls.Add(this.lblAztecApplyTilde);
            this.tpAZTEC.Controls.Add(this.lblAztecMessageAppend);
            this.tpAZTEC.Controls.Add(this.lblAztecNumberOfSymbols);
            this.tpAZTEC.Location = new System.Drawing.Point(4, 44);
            this.tpAZTEC.Name = "tpAZTEC";
            this.tpAZTEC.Size = new System.Drawing.Size(320, 288);
            this.tpAZTEC.TabIndex = 15;
            this.tpAZTEC.Text = "Aztec";
            this.toolTip1.SetToolTip(this.tpAZTEC, "Place your cursor over the text for a detailed description of the property");
            // 
            // cmboAztecEncodingMode
            // 
            this.cmboAztecEncodingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboAztecEncodingMode.Items.AddRange(new object[] {
            "Auto",
            "Byte",
            "Text",
            "Numeric"});
            this.cmboAztecEncodingMode.Location = new System.Drawing.Point(160, 40);
            this.cmboAztecEncodingMode.Name = "cmboAztecEncodingMode";
            this.cmboAztecEncodingMode.Size = new System.Drawing.Size(96, 23);
            this.cmboAztecEncodingMode.TabIndex = 60;
            this.toolTip1.SetToolTip(this.cmboAztecEncodingMode, "Error Correction Level (More error correction creates a larger symbol that can wi" +
                    "thstand more damage)");
            // 
            // lblAztecEncodingMode
            // 
            this.lblAztecEncodingMode.AutoSize = true;
            this.lblAztecEncodingMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecEncodingMode.ForeColor = System.Drawing.Color.Black;
            this.lblAztecEncodingMode.Location = new System.Drawing.Point(51, 48);
            this.lblAztecEncodingMode.Name = "lblAztecEncodingMode";
            this.lblAztecEncodingMode.Size = new System.Drawing.Size(90, 17);
            this.lblAztecEncodingMode.TabIndex = 59;
            this.lblAztecEncodingMode.Text = "Encoding Mode";
            this.toolTip1.SetToolTip(this.lblAztecEncodingMode, "Error Correction Level (More error correction creates a larger symbol that can wi" +
                    "thstand more damage)");
            // 
            // cmboAztecErrorCorrectionLevel
            // 
            this.cmboAztecErrorCorrectionLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboAztecErrorCorrectionLevel.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59",
            "60",
            "61",
            "62",
            "63",
            "64",
            "65",
            "66",
            "67",
            "68",
            "69",
            "70",
            "71",
            "72",
            "73",
            "74",
            "75",
            "76",
            "77",
            "78",
            "79",
            "80",
            "81",
            "82",
            "83",
            "84",
            "85",
            "86",
            "87",
            "88",
            "89",
            "90",
            "91",
            "92",
            "93",
            "94",
            "95"});
            this.cmboAztecErrorCorrectionLevel.Location = new System.Drawing.Point(160, 80);
            this.cmboAztecErrorCorrectionLevel.Name = "cmboAztecErrorCorrectionLevel";
            this.cmboAztecErrorCorrectionLevel.Size = new System.Drawing.Size(48, 23);
            this.cmboAztecErrorCorrectionLevel.TabIndex = 58;
            this.toolTip1.SetToolTip(this.cmboAztecErrorCorrectionLevel, "Error Correction Level (More error correction creates a larger symbol that can wi" +
                    "thstand more damage)");
            // 
            // lblAztecErrorCorrectionLevel
            // 
            this.lblAztecErrorCorrectionLevel.AutoSize = true;
            this.lblAztecErrorCorrectionLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecErrorCorrectionLevel.ForeColor = System.Drawing.Color.Black;
            this.lblAztecErrorCorrectionLevel.Location = new System.Drawing.Point(16, 88);
            this.lblAztecErrorCorrectionLevel.Name = "lblAztecErrorCorrectionLevel";
            this.lblAztecErrorCorrectionLevel.Size = new System.Drawing.Size(125, 17);
            this.lblAztecErrorCorrectionLevel.TabIndex = 57;
            this.lblAztecErrorCorrectionLevel.Text = "Error Correction Level";
            this.toolTip1.SetToolTip(this.lblAztecErrorCorrectionLevel, "Error Correction Level (More error correction creates a larger symbol that can wi" +
                    "thstand more damage)");
            // 
            // txAztecMessageAppend
            // 
            this.txAztecMessageAppend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txAztecMessageAppend.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txAztecMessageAppend.Location = new System.Drawing.Point(160, 160);
            this.txAztecMessageAppend.Name = "txAztecMessageAppend";
            this.txAztecMessageAppend.Size = new System.Drawing.Size(136, 21);
            this.txAztecMessageAppend.TabIndex = 55;
            this.txAztecMessageAppend.Text = "";
            this.toolTip1.SetToolTip(this.txAztecMessageAppend, "Message Append (If Number of Symbols is greater than 1, specifies the message app" +
                    "ended across multiple symbols)");
            // 
            // ckAztecApplyTilde
            // 
            this.ckAztecApplyTilde.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckAztecApplyTilde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckAztecApplyTilde.ForeColor = System.Drawing.Color.Black;
            this.ckAztecApplyTilde.Location = new System.Drawing.Point(160, 200);
            this.ckAztecApplyTilde.Name = "ckAztecApplyTilde";
            this.ckAztecApplyTilde.Size = new System.Drawing.Size(14, 14);
            this.ckAztecApplyTilde.TabIndex = 37;
            this.ckAztecApplyTilde.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.ckAztecApplyTilde, "Apply Tilde (When true, the tilde (~) will be processed and the format ~d??? may" +
                    " be used to specify the ASCII code of the character to be encoded)");
            // 
            // nudAztecNumberOfSymbols
            // 
            this.nudAztecNumberOfSymbols.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nudAztecNumberOfSymbols.Location = new System.Drawing.Point(160, 120);
            this.nudAztecNumberOfSymbols.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudAztecNumberOfSymbols.Name = "nudAztecNumberOfSymbols";
            this.nudAztecNumberOfSymbols.Size = new System.Drawing.Size(48, 21);
            this.nudAztecNumberOfSymbols.TabIndex = 36;
            this.toolTip1.SetToolTip(this.nudAztecNumberOfSymbols, "Number of Symbols (Invokes Message Append across symbols)");
            this.nudAztecNumberOfSymbols.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblAztecApplyTilde
            // 
            this.lblAztecApplyTilde.AutoSize = true;
            this.lblAztecApplyTilde.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecApplyTilde.ForeColor = System.Drawing.Color.Black;
            this.lblAztecApplyTilde.Location = new System.Drawing.Point(80, 200);
            this.lblAztecApplyTilde.Name = "lblAztecApplyTilde";
            this.lblAztecApplyTilde.Size = new System.Drawing.Size(66, 17);
            this.lblAztecApplyTilde.TabIndex = 54;
            this.lblAztecApplyTilde.Text = "Apply Tilde";
            this.toolTip1.SetToolTip(this.lblAztecApplyTilde, "Apply Tilde (When true, the tilde (~) will be processed and the format ~d??? may" +
                    " be used to specify the ASCII code of the character to be encoded)");
            this.lblAztecApplyTilde.Click += new System.EventHandler(this.lblAztecApplyTilde_Click);
            // 
            // lblAztecMessageAppend
            // 
            this.lblAztecMessageAppend.AutoSize = true;
            this.lblAztecMessageAppend.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecMessageAppend.ForeColor = System.Drawing.Color.Black;
            this.lblAztecMessageAppend.Location = new System.Drawing.Point(48, 168);
            this.lblAztecMessageAppend.Name = "lblAztecMessageAppend";
            this.lblAztecMessageAppend.Size = new System.Drawing.Size(101, 17);
            this.lblAztecMessageAppend.TabIndex = 53;
            this.lblAztecMessageAppend.Text = "Message Append";
            this.toolTip1.SetToolTip(this.lblAztecMessageAppend, "Message Append (If Number of Symbols is greater than 1, specifies the message app" +
                    "ended across multiple symbols)");
            // 
            // lblAztecNumberOfSymbols
            // 
            this.lblAztecNumberOfSymbols.AutoSize = true;
            this.lblAztecNumberOfSymbols.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAztecNumberOfSymbols.ForeColor = System.Drawing.Color.Black;
            this.lblAztecNumberOfSymbols.Location = new System.Drawing.Point(32, 128);
            this.lblAztecNumberOfSymbols.Name = "lblAztecNumberOfSymbols";
            this.lblAztecNumberOfSymbols.Size = new System.Drawing.Size(113, 17);
            this.lblAztecNumberOfSymbols.TabIndex = 39;
            this.lblAztecNumberOfSymbols.Text = "Number of Symbols";
            this.toolTip1.SetToolTip(this.lblAztecNumberOfSymbols, "Number of Symbols (Invokes Message Append across symbols)");
            // 
            // tpColor
            // 
            this.tpColor.Controls.Add(this.ckTransparent);
            this.tpColor.Controls.Add(this.butBackgroundColor);
            this.tpColor.Controls.Add(this.butBarCodeColor);
            this.tpColor.Location = new System.Drawing.Point(4, 40);
            this.tpColor.Name = "tpColor";
            this.tpColor.Size = new System.Drawing.Size(320, 292);
            this.tpColor.TabIndex = 4;
            this.tpColor.Text = "Color";
            this.toolTip1.SetToolTip(this.tpColor, "Place your cursor over the text for a detailed description of the property");
            // 
            // ckTransparent
            // 
            this.ckTransparent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckTransparent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ckTransparent.Location = new System.Drawing.Point(112, 208);
            this.ckTransparent.Name = "ckTransparent";
            this.ckTransparent.Size = new System.Drawing.Size(108, 32);
            this.ckTransparent.TabIndex = 7;
            this.ckTransparent.Text = "Transparent";
            this.ckTransparent.Visible = false;
            // 
            // butBackgroundColor
            // 
            this.butBackgroundColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.butBarCodeColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.tpTopCaption.Size = new System.Drawing.Size(320, 292);
            this.tpTopCaption.TabIndex = 5;
            this.tpTopCaption.Text = "Top Caption";
            this.toolTip1.SetToolTip(this.tpTopCaption, "Place your cursor over the text for a detailed description of the property");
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
            this.lblTopCaptionSpaceUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblUpperCaptionFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblUpperCaptSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblUpperCaptColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblUpperCaptAlign.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblTopCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.tpBottomCaption.Size = new System.Drawing.Size(320, 292);
            this.tpBottomCaption.TabIndex = 6;
            this.tpBottomCaption.Text = "Bottom Caption";
            this.toolTip1.SetToolTip(this.tpBottomCaption, "Place your cursor over the text for a detailed description of the property");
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
            this.lblBottomCaptionSpaceUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBottomCaptionSpaceUnit.ForeColor = System.Drawing.Color.Black;
            this.lblBottomCaptionSpaceUnit.Location = new System.Drawing.Point(280, 176);
            this.lblBottomCaptionSpaceUnit.Name = "lblBottomCaptionSpaceUnit";
            this.lblBottomCaptionSpaceUnit.Size = new System.Drawing.Size(19, 16);
            this.lblBottomCaptionSpaceUnit.TabIndex = 32;
            this.lblBottomCaptionSpaceUnit.Text = "cm";
            // 
            // cmdCaptionFontBottom
            // 
            this.cmdCaptionFontBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblBottomCaptFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.cmdSetBottomColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblBottCaptSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblBotCaptColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblBottomCaptionAlign.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.lblBottomCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBottomCaption.ForeColor = System.Drawing.Color.Black;
            this.lblBottomCaption.Location = new System.Drawing.Point(32, 24);
            this.lblBottomCaption.Name = "lblBottomCaption";
            this.lblBottomCaption.Size = new System.Drawing.Size(82, 16);
            this.lblBottomCaption.TabIndex = 21;
            this.lblBottomCaption.Text = "Bottom Caption";
            toolTip1.ShowAlways = true;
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
            this.butCancel.Location = new System.Drawing.Point(192, 344);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(64, 23);
            this.butCancel.TabIndex = 6;
            this.butCancel.Text = "&Cancel";
            this.toolTip1.SetToolTip(this.butCancel, "Cancels configuration changes");
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(112, 344);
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
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmBarcodeProperties";
            this.Text = "Barcode Properties";
            this.Resize += new System.EventHandler(this.frmBarcodeProperties_Resize);
            this.Load += new System.EventHandler(this.frmBarcodeProperties_Load);
            this.TabControl1.ResumeLayout(false);
            this.tpPositionAndValue.ResumeLayout(false);
            this.tbSize.ResumeLayout(false);
            this.tpAZTEC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudAztecNumberOfSymbols)).EndInit();
            this.tpColor.ResumeLayout(false);
            this.tpTopCaption.ResumeLayout(false);
            this.tpBottomCaption.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
