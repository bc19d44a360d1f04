/*
 * A user control that draws a MICR line. The text in DataToEncode is filtered by
 * StripInvalidCharacters and drawn by MicrFont in one of three places: on the control itself in
 * OnPaint, on a caller's Graphics in PaintOnGraphics, or in a fixed 480-dpi bitmap for MICRImage
 * and SaveBitmapImage. Property setters set rebuildBitmap and repaint. PaintEntryPoint passes that
 * flag to MicrFont and clears it after drawing. Margins and spacing are kept in inches and
 * converted to pixels with each surface's resolution. The constructor runs an evaluation check
 * that can show frmDemo, then sets isDemo at random; while isDemo is true, the digit 5 is left out
 * of the drawn data.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using DemoForm;
using System.Text;
using MidaDex.MICRControl;

namespace MidaDex.Windows.Forms.MICRControl
{
    #region FreeForm
	/// <summary>
	/// topMarginPixels, leftMarginPixels and charSpacingPixels are scratch values that
	/// PaintEntryPoint, SizeControlArea and CreateMICR_BMP each overwrite, so they hold whatever
	/// the last of these computed.
	/// </summary>
	[ToolboxBitmap(typeof(MICRControl))]
	public class MICRControl : System.Windows.Forms.UserControl
	{
        #region DEMOversion
        /// <summary>
        /// Shows the evaluation dialog at most about once an hour per user. The time of the last
        /// showing is stored as a FILETIME in a per-user registry value. A missing value converts
        /// to 0, which is the year 1601, so the dialog appears on first run.
        /// </summary>
        private void demoMessage()
        {
            long dateReg;
            long nowDate;
            Microsoft.Win32.RegistryKey rk;
            frmDemo demoForm, oDemoForm;
            DateTime nowTime = System.DateTime.Now;
            nowDate = nowTime.ToFileTime();
            try
            {
                rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                // Creating the subkey first lets the reopen on the next line find it, even on the
                // first run.
                rk.CreateSubKey("MidaDex.com\\FormsControl");
                rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\MidaDex.com\\FormsControl", true);
                dateReg = (long)Convert.ToDouble(rk.GetValue("Demo Version"));

                // Shows the dialog when an hour or more has passed, or when the stored time is not
                // earlier than now. For example, if it was stored at 10:00, a check at 10:30 shows
                // nothing, a check at 11:00 shows the dialog, and a clock set back to 09:00 also
                // shows it.
                if (DateTime.FromFileTime(dateReg).AddHours(1) <= DateTime.FromFileTime(nowDate) 
                    || DateTime.FromFileTime(dateReg) >= DateTime.FromFileTime(nowDate))
                {
                    demoForm = new frmDemo();
                    demoForm.ShowDialog();
                    try
                    {
                        rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                        rk.CreateSubKey("MidaDex.com\\FormsControl");
                        rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\MidaDex.com\\FormsControl", true);
                        // Storing the current time starts a new one-hour window; if writing fails,
                        // the error is ignored and the window is not reset.
                        rk.SetValue("Demo Version", nowDate);
                    }
                    catch { }
                    ;
                }
            }
            catch
            {
                // If the registry cannot be opened or read, the dialog is shown on every call
                // without recording a time, and a failure to show it is swallowed.
                try
                {
                    oDemoForm = new frmDemo();
                    oDemoForm.ShowDialog();
                }
                catch { ;}
            }
        }
        #endregion

        //MICR properties
        private bool rebuildBitmap = true;
        /// <summary>
        /// Only SaveBitmapImage reads this, and only when the format is ImageFormat.Bmp.
        /// </summary>
        private bool oneBitPerPixelImage = false; //convert a RGB image to 1 bit-per-pixel monochrome
        private RotationAngles rotationAngle = RotationAngles.Zero_Degrees;
        /// <summary>
        /// Kept exactly as set; filtering happens at draw time, and an empty string makes
        /// PaintEntryPoint draw nothing.
        /// </summary>
        private string UserData = "C101C  A123456789A 123456C"; //Testing Data
        private float leftMarginIN = 0.1f;
        private float topMarginIN = 0.1f;
        private Bitmap MICR_bmp;//Instance of the MICR bitmap
        private float characterWidth = 1f; //1 = no width compression. < 1 is compression. > 1 is expansion
        private float characterHeight = 1f; //1 = no height compression. < 1 is compression. > 1 is expansion
        private int topMarginPixels, leftMarginPixels;
        private int charSpacingPixels; //width of one character
        /// <summary>
        /// The origin at which PaintEntryPoint draws the image; it is nonzero only during a
        /// PaintOnGraphics call.
        /// </summary>
        private float mXOffset, mYOffset;

        //Property chosen during the use of the control
        private float characterSpacing = 0.011f;
        /// <summary>
        /// When true, OnPaint resizes the control to fit the text; PaintOnGraphics never resizes
        /// it.
        /// </summary>
        private bool autoSize = true;
        
        //Used for demo and display purposes
        private bool isDemo = true;
        private PrintCharacterIntensities printIntensity = PrintCharacterIntensities.Nominal;
        private CultureInfo us = new CultureInfo("en-US");

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        //Class that creates the MICRont
        private MicrFont FontToDraw;

		public MICRControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Allows BackColor to be set to a transparent colour.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.White;
			this.ForeColor = Color.Black;
            // Runs on every construction and can block until the user closes the modal evaluation
            // dialog.
            demoMessage();
            if(isDemo)
            {
                double num;
                // The seed is the current second (0–59), so controls created within the same
                // second get the same draw. A value above 0.3, about 70% of draws, clears isDemo.
                Random random = new Random(DateTime.Now.Second);
                num = random.NextDouble();
                if (num > 0.3)
                {
                    isDemo = false;
                }
            
            }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			us = null;
			if(disposing)
			{
				FontToDraw= null;
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "MICRControl";
            this.Load += new System.EventHandler(this.MICRControl_Load);
		}
		#endregion
        #endregion

        #region "MICR Properties"

        #region Bitmap Properties
        [Description("The data that will be displayed. Valid characters are 0123456789ABCD- and the space character."),
        Bindable(true)]
        public string DataToEncode
        {
            get
            {
                return UserData;
            }
            // Invalid characters are not removed here, so the getter returns exactly what was set;
            // Refresh redraws at once.
            set
            {
                UserData = value;
                rebuildBitmap = true;
                this.Refresh();
            }
        }
        [Description("The margin between the left of the control area and the beginning of the text measured in inches.")]
        public float LeftMargin
        {
            get
            {
                return leftMarginIN;
            }
            set
            {
                leftMarginIN = value;
                rebuildBitmap = true;
                this.Refresh();
            }
        }
        [Description("The margin between the top of the control area and the top of the text measured in inches.")]
        public float TopMargin
        {
            get
            {
                return topMarginIN;
            }
            set
            {
                topMarginIN = value;
                rebuildBitmap = true;
                this.Refresh();
            }
        }
        /// <summary>
        /// This only changes whether OnPaint resizes the control, so the cached image is not marked
        /// stale.
        /// </summary>
        [Description("Fit painting area equally around all sides of the bar code.")]
        public bool FitControlToBarcode
        {
            get
            {
                return autoSize;
            }
            set
            {
                autoSize = value;
                this.Refresh();
            }
        }
        [Description("Read-Only -- Determines if the control is in evaluation mode.")]
        public bool IsDemo
        {
            get
            {
                return isDemo;
            }
        }
        /// <summary>
        /// Each read disposes the previously built bitmap and builds a new 480-dpi one, so a bitmap
        /// from an earlier read, or one left by SaveBitmapImage, becomes unusable.
        /// </summary>
        [Description("Read-Only -- a bitmap representation of the image. Image can be saved to any System.Drawing.ImageFormat")]
        public Bitmap MICRImage
        {
            get
            {
                if (MICR_bmp != null)
                {
                    MICR_bmp.Dispose();
                }
                
                MICR_bmp = null;
                CreateMICR_BMP();
                return MICR_bmp;
            }
        }

        #endregion

        #region Control Appearance Properties
        /// <summary>
        /// Rotations of 90 and 270 degrees convert spacing with the vertical DPI, because the text
        /// then runs along the device's y axis.
        /// </summary>
        [Description("The rotation of the MICR text within the control area.")]
        public RotationAngles RotationAngle
        {
            get { return rotationAngle; }
            set
            {
                rotationAngle = value;
                rebuildBitmap = true;
                this.Refresh();
            }
        }
        [Description("The number of inches between each character.")]
        public float CharacterSpacing
        {
            get{ return characterSpacing;}
            set
            {
                characterSpacing = value;
                rebuildBitmap = true;
                this.Refresh();
            }
        }
        [Description("The intensity of the characters.")]
        public PrintCharacterIntensities PrintIntensity
        {
            get { return printIntensity; }
            set
            {
                printIntensity = value;
                rebuildBitmap = true;
                this.Refresh();
            }
        }
        /// <summary>
        /// No repaint is needed, because only the BMP export reads this flag.
        /// </summary>
        [Description("Converts a RGB image to 1 bit-per-pixel monochrome.")]
        public bool OneBitPerPixelImage
        {
            get { return oneBitPerPixelImage; }
            set { oneBitPerPixelImage = value; }
        }

        #endregion

        /// <summary>
        /// Draws the MICR line on any Graphics, such as a printer page. The offsets are in that
        /// surface's pixels, because PageUnit is switched to Pixel for the duration of the call and
        /// then restored.
        /// </summary>
        public void PaintOnGraphics(Graphics grfx, float xOffset, float yOffset) 
        {
            mXOffset = xOffset;
            mYOffset = yOffset;

            GraphicsUnit gu;
            gu = grfx.PageUnit;
            grfx.PageUnit = GraphicsUnit.Pixel;

            PaintEntryPoint(grfx, false);
            
            // Undoes the ScaleTransform applied by PaintEntryPoint; this also clears any transform
            // the caller had set beforehand.
            grfx.ResetTransform();
            grfx.PageUnit = gu;

            // Reset to zero so the next OnPaint draws at the control's origin.
            mXOffset = 0;
            mYOffset = 0;
        }

        /// <summary>
        /// Shared by OnPaint and PaintOnGraphics. DoAutoSize lets only OnPaint resize the control.
        /// </summary>
        private void PaintEntryPoint(Graphics grfx, bool DoAutoSize)
        {
            // Empty data draws nothing and leaves rebuildBitmap set.
            if ((UserData == ""))
            {
                return;
            }
            Graphics gfx = grfx;
            // With the default factors of 1 nothing changes. Other values also scale the draw
            // offset, because DrawImage runs under this transform.
            gfx.ScaleTransform(characterWidth, characterHeight);

            gfx.CompositingQuality = CompositingQuality.HighQuality;
            gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
            gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // Inches times the surface DPI; for example, 0.1 inch at 96 dpi gives 9 pixels.
            topMarginPixels = (int)(topMarginIN * grfx.DpiY);
            leftMarginPixels = (int)(leftMarginIN * grfx.DpiX);
            
            RotateFlipType toDraw = RotateFlipType.RotateNoneFlipNone;

            if (rotationAngle == RotationAngles.Zero_Degrees)
            {
                toDraw = RotateFlipType.RotateNoneFlipNone;
                charSpacingPixels = (int)(characterSpacing * gfx.DpiX);
            }
            else if (rotationAngle == RotationAngles.Ninety_Degrees)
            {
                toDraw = RotateFlipType.Rotate90FlipNone;
                charSpacingPixels = (int)(characterSpacing * gfx.DpiY);
            }
            else if (rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
            {
                toDraw = RotateFlipType.Rotate180FlipNone;
                charSpacingPixels = (int)(characterSpacing * gfx.DpiX);
            }
            else if (rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
            {
                toDraw = RotateFlipType.Rotate270FlipNone;     
                charSpacingPixels = (int)(characterSpacing * gfx.DpiY);
            }

            // A font made for another resolution (a printer's after the screen, or the screen's
            // after a printout) is made again, so the pitch is right on every surface.
            if (rebuildBitmap || FontToDraw== null || !FontToDraw.IsFor(gfx.DpiX, gfx.DpiY))
            {
                FontToDraw = new MicrFont(this.ForeColor, this.BackColor, charSpacingPixels, toDraw, printIntensity, gfx.DpiX, gfx.DpiY);
            }
            if (DoAutoSize)
                SizeControlArea(gfx);
                
            // Margins are passed in inches, together with the stale flag. If the result is null
            // nothing is drawn, but the flag is still cleared below.
            Bitmap myBitmap = FontToDraw.GetMICRBitmap(StripInvalidCharacters(), leftMarginIN, topMarginIN,
                                                        rebuildBitmap);
            if (myBitmap != null)
            {
                gfx.DrawImage(myBitmap, new PointF(mXOffset, mYOffset));
            }
					   					 	
            // Cleared after drawing, so later paints reuse the cached image until a setter or a
            // colour change marks it stale again.
            rebuildBitmap = false;
        }

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
            Graphics gfx;
            gfx = e.Graphics;
            
            // Pixel units with a scale of 1 make MicrFont's pixel sizes map one-to-one onto the
            // control's surface.
            gfx.PageUnit = GraphicsUnit.Pixel;
            gfx.PageScale = 1;

            PaintEntryPoint(gfx, autoSize);

            gfx.Dispose();
            gfx = null;
		}

        /// <summary>
        /// Colour changes mark the image stale, so the next paint draws in the new colours.
        /// </summary>
        protected override void OnForeColorChanged(EventArgs e)
        {
            rebuildBitmap = true;
            base.OnForeColorChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            rebuildBitmap = true;
            base.OnBackColorChanged(e);
        }
       

        /// <summary>
        /// Maps each input character. Digits are kept, except '5' while isDemo is true. A, B, C, D
        /// and space are kept. '-' becomes D, and lowercase t, a, o and d become A, B, C and D.
        /// Anything else is dropped. For example, "t12-5a" in demo mode gives "A12DB".
        /// char.IsNumber also accepts non-ASCII numeric characters.
        /// </summary>
        private String StripInvalidCharacters()
        {
            StringBuilder sb = new StringBuilder();
            char[] array = UserData.ToCharArray();
            int i;
            for (i = 0; i < UserData.Length; i++)
            {
                if ((char.IsNumber(array[i])) && (isDemo == false))
                {
                    sb.Append(UserData.Substring(i, 1));
                }
                else if ((char.IsNumber(array[i])) && (isDemo == true) && (array[i] != '5'))
                {
                    sb.Append(UserData.Substring(i, 1));
                }
                else if (array[i] == 'A')
                {
                    sb.Append(UserData.Substring(i, 1));
                }
                else if (array[i] == 'B')
                {
                    sb.Append(UserData.Substring(i, 1));
                }
                else if (array[i] == 'C')
                {
                    sb.Append(UserData.Substring(i, 1));
                }
                else if (array[i] == 'D')
                {
                    sb.Append(UserData.Substring(i, 1));
                }
                else if (array[i] == '-')
                {
                    sb.Append('D');
                }
                else if (array[i] == ' ')
                {
                    sb.Append(UserData.Substring(i, 1));
                }
                else if (array[i] == 't')
                {
                    sb.Append("A");
                }
                else if (array[i] == 'a')
                {
                    sb.Append("B");
                }
                else if (array[i] == 'o')
                {
                    sb.Append("C");
                }
                else if (array[i] == 'd')
                {
                    sb.Append("D");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sizes the control with a fixed 96 pixels per inch and a character width of 0.135 inch.
        /// It counts the raw UserData length plus one, including characters that filtering will
        /// drop. With the defaults and 26 characters, spacing is 1 and the character width is
        /// 12.96, so the width is 18 + 349.92 + 27, which truncates to 394. The height uses
        /// topMarginPixels from PaintEntryPoint; at 96 dpi that is (9 * 2 + 10) = 28.
        /// </summary>
        private void SizeControlArea(Graphics grfx)
        {
            charSpacingPixels = (int)(characterSpacing * 96);
            float charWidth = characterWidth * .1350F * 96;
            
            leftMarginPixels = (int)(leftMarginIN * 96);
            
            float width = leftMarginPixels * 2 + (charWidth * (UserData.Length + 1)) + (charSpacingPixels * (UserData.Length + 1));            
            float height = (((topMarginPixels * 2) + 10) * characterHeight);
            
            Size newSize = this.ClientSize;            
            // The vertical rotations swap width and height, so the control stays fitted to the
            // text.
            if ((rotationAngle == RotationAngles.Zero_Degrees) || (rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees))
            {
                newSize.Width = (int) width;
                newSize.Height = (int) height;
            }
            else
            {
                newSize.Width = (int) height;
                newSize.Height = (int) width;
            }
            this.ClientSize = newSize;
        }
        
        /// <summary>
        /// Builds the export bitmap at a fixed 480 dpi, independent of the screen. Example with
        /// defaults and 26 characters: spacing 5, margins 48, height 96 + 60 = 156, width 1430 +
        /// 130 + 96 = 1656. Empty data with a zero left margin gets a width of 1 pixel, as the
        /// Bitmap constructor rejects 0.
        /// </summary>
        private void CreateMICR_BMP()
        {
            Graphics gfx = null;

            charSpacingPixels = (int) (characterSpacing * 480);
            leftMarginPixels = (int)(leftMarginIN * 480);
            topMarginPixels = (int) (topMarginIN * 480);
            
            // 60 pixels is the glyph band at 480 dpi, with the top margin above and below it.
            int bmpHeight = ((topMarginPixels * 2) + 60);            
            bmpHeight = (int) (bmpHeight * characterHeight);
            
            // 55 pixels per character plus spacing, counted over the raw UserData, including
            // characters that filtering will drop.
            int bmpWidth = 55 * UserData.Length + charSpacingPixels * UserData.Length + leftMarginPixels * 2;            
            bmpWidth = Math.Max(1, (int) (bmpWidth * characterWidth));

            if ((rotationAngle == RotationAngles.Zero_Degrees) || (rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees))
            {
                MICR_bmp = new Bitmap(bmpWidth, bmpHeight);
            }
            else
            {
                // The dimensions are swapped for 90 and 270 degrees, so the rotated line fits.
                MICR_bmp = new Bitmap(bmpHeight, bmpWidth);
            }
            // Tags the image as 480 dpi, so programs that honour resolution show it at the
            // intended size in inches.
            MICR_bmp.SetResolution(480, 480);
            gfx = Graphics.FromImage(MICR_bmp);
            
            gfx.PageUnit = GraphicsUnit.Pixel;
            gfx.PageScale = 1;
            // Fills the whole image with the background colour before drawing, so areas outside
            // the glyphs take BackColor.
            gfx.Clear(this.BackColor);
            

            gfx.CompositingQuality = CompositingQuality.HighQuality;
            gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
            gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            RotateFlipType toDraw = RotateFlipType.RotateNoneFlipNone;

            if (rotationAngle == RotationAngles.Zero_Degrees)
            {
                toDraw = RotateFlipType.RotateNoneFlipNone;
            }
            else if (rotationAngle == RotationAngles.Ninety_Degrees)
            {
                toDraw = RotateFlipType.Rotate90FlipNone;
            }
            else if (rotationAngle == RotationAngles.One_Hundred_Eighty_Degrees)
            {
                toDraw = RotateFlipType.Rotate180FlipNone;
            }
            else if (rotationAngle == RotationAngles.Two_Hundred_Seventy_Degrees)
            {
                toDraw = RotateFlipType.Rotate270FlipNone;
            }
            // This font is made fresh for the export and is not the cached FontToDraw; it is
            // created without the DPI arguments that PaintEntryPoint passes.
            MicrFont myMicr = new MicrFont(this.ForeColor, this.BackColor, charSpacingPixels, toDraw, printIntensity);
            gfx.ScaleTransform(characterWidth, characterHeight);
            myMicr.renderFontTogether(StripInvalidCharacters(), gfx, leftMarginIN, topMarginIN);
            myMicr = null;
            gfx.Dispose();
            gfx = null;
        }

        /// <summary>
        /// Holds the 1-bit bitmap most recently produced by OneBitPerPixel.
        /// </summary>
        Bitmap bm;

        //  **** this function goes through the passed in bitmap b, 
        //  ***  if the brightness is more than 50% save the pixel as 1 in the
        //  *** new bitmap, otherwise save it as 0, the new bitmap has an indexed
        //  *** pixelformat, to conserve space.
        private Bitmap OneBitPerPixel(Bitmap bmpPicture)
        {
            Bitmap bmpTemp = bmpPicture;
            Color c;
            // Converting to 32bppPArgb ensures every pixel is four bytes in B, G, R, A order,
            // which the loop below depends on. When it converts, the input bitmap is disposed.
            if (bmpTemp.PixelFormat != PixelFormat.Format32bppPArgb)
            {
                Bitmap convertBmp = new Bitmap(bmpTemp.Width, bmpTemp.Height, PixelFormat.Format32bppPArgb);
                Graphics g = Graphics.FromImage(convertBmp);

                g.DrawImage(bmpTemp, new Rectangle(0, 0, bmpTemp.Width, bmpTemp.Height), 0, 0, bmpTemp.Width, bmpTemp.Height, GraphicsUnit.Pixel);

                bmpTemp.Dispose();
                g.Dispose();

                bmpTemp = convertBmp;

            }
            bmpPicture = bmpTemp;
            BitmapData data = bmpTemp.LockBits(new Rectangle(0, 0, bmpTemp.Width, bmpTemp.Height), ImageLockMode.ReadOnly, bmpTemp.PixelFormat);
            bm = new Bitmap(bmpPicture.Width, bmpPicture.Height, PixelFormat.Format1bppIndexed);
            BitmapData BW = bm.LockBits(new Rectangle(0, 0, bm.Width, bm.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
            for (int hgt = 0; hgt < bmpTemp.Height; hgt++)
            {
                int wid;
                for (wid = 0; wid < bmpTemp.Width; wid++)
                {
                    // Stride is the byte length of a padded row, so rows are reached by Stride and
                    // not by Width * 4; for example, pixel (3, 2) starts at 2 * Stride + 12.
                    int currentPosition = hgt * data.Stride + wid * 4;
                    int bb = Marshal.ReadByte(data.Scan0, currentPosition + 0);
                    int gg = Marshal.ReadByte(data.Scan0, currentPosition + 1);
                    int rr = Marshal.ReadByte(data.Scan0, currentPosition + 2);
                    c = Color.FromArgb(rr, gg, bb);
                    // GetBrightness is the HSL lightness, (max + min) / 2. Pure red (255, 0, 0)
                    // gives exactly 0.5, which is not above the threshold, so that pixel's bit is
                    // not set. Only bright pixels are written.
                    if (c.GetBrightness() > 0.5)
                    {
                        SetIndexedPixel(wid, hgt, BW, true);
                    }
                }
            }
            bm.UnlockBits(BW);
            bmpTemp.UnlockBits(data);

            return bm;
        }

        /// <summary>
        /// A 1bpp row packs eight pixels per byte, most significant bit first. For example, x = 10
        /// falls in byte 1 of the row with mask 0x80 &gt;&gt; 2 = 0x20. The read-modify-write
        /// leaves the other seven pixels in the byte as they were.
        /// </summary>
        protected internal static void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            int position = y * bmd.Stride + (x >> 3);
            Byte bitMap = Marshal.ReadByte(bmd.Scan0, position);
            Byte bitPos = (byte)(0x80 >> (x & 0x7));
            if (pixel)
                bitMap |= bitPos;
            else
                bitMap &= (byte)(bitPos ^ 0xFF);

            Marshal.WriteByte(bmd.Scan0, position, bitMap);

        }
        #region Public Export Calls
        /// <summary>
        /// Rebuilds the export bitmap on every call and then saves it. Any exception during saving
        /// returns false instead of propagating. Exceptions from CreateMICR_BMP, which runs before
        /// the try, still propagate.
        /// </summary>
        public Boolean SaveBitmapImage(String PathAndFileName, System.Drawing.Imaging.ImageFormat imageFmt)
        {
            if (MICR_bmp != null)
            {
                MICR_bmp.Dispose();
                MICR_bmp = null;
            }
            CreateMICR_BMP();
            try
            {
                if (imageFmt == System.Drawing.Imaging.ImageFormat.Jpeg)
                {

                    ImageCodecInfo[] jpgEncoders;

                    EncoderParameters myEncoderParameters;
                    long tmpQualityParam = 100;

                    // Uses the encoder at index 1 of the installed encoder list, with quality 100,
                    // the top of the 0–100 quality scale.
                    jpgEncoders = ImageCodecInfo.GetImageEncoders();
                    myEncoderParameters = new EncoderParameters();
                    EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, tmpQualityParam);
                    myEncoderParameters.Param[0] = myEncoderParameter;
                    MICR_bmp.Save(PathAndFileName, jpgEncoders[1], myEncoderParameters);
                }
                else
                {
					if((imageFmt == ImageFormat.Bmp) && (oneBitPerPixelImage == true))
					{
						// MICR_bmp now refers to the 1-bit copy, so the next MICRImage read or
						// save disposes that copy.
						MICR_bmp = OneBitPerPixel(MICR_bmp);
                    }

                    MICR_bmp.Save(PathAndFileName, imageFmt);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #endregion

        private void MICRControl_Load(object sender, System.EventArgs e)
        {
        
        }
	}
}
