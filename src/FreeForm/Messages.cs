/*
 * Shows license notice dialogs: frmMessage is a fixed-border base form holding a header picture
 * and icon loaded from resources, and frmFree and frmFreeStartup derive from it and add a message
 * label, link labels and a Close button. The base constructor runs before each derived
 * constructor, so the header is in place before the derived InitializeComponent adds its controls.
 * On Load, each derived form replaces the designer label text and attaches target addresses to its
 * link labels. Clicking a link marks it visited and opens its target, showing a message box
 * instead if that fails.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

namespace FreeForm
{
	/// <summary>
	/// Summary description for frmMessage.
	/// </summary>
	public class frmMessage : System.Windows.Forms.Form
	{
		/// <summary>
		/// Header image across the top of the form, so every derived dialog shows it above its own
		/// controls.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Derived constructors call this implicitly first, so the picture box and icon exist
		/// before their own layout code runs.
		/// </summary>
		public frmMessage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMessage));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(464, 56);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// frmMessage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 219);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmMessage";
			this.Text = "frmMessage";
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Summary description for frmFree.
	/// </summary>
	public class frmFree : frmMessage
	{
		private System.Windows.Forms.Label lblDemo;
		private System.Windows.Forms.LinkLabel lnkBuyProduct;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.LinkLabel lnkLicences;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmFree()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lnkBuyProduct = new System.Windows.Forms.LinkLabel();
			this.lblDemo = new System.Windows.Forms.Label();
			this.cmdClose = new System.Windows.Forms.Button();
			this.lnkLicences = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lnkBuyProduct
			// 
			this.lnkBuyProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkBuyProduct.Location = new System.Drawing.Point(119, 226);
			this.lnkBuyProduct.Name = "lnkBuyProduct";
			this.lnkBuyProduct.Size = new System.Drawing.Size(240, 16);
			this.lnkBuyProduct.TabIndex = 1;
			this.lnkBuyProduct.TabStop = true;
			this.lnkBuyProduct.Text = "http://www.midadex.com/sitemap";
			this.lnkBuyProduct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkBuyProduct_LinkClicked);
			// 
			// lblDemo
			// 
			this.lblDemo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDemo.Location = new System.Drawing.Point(7, 64);
			this.lblDemo.Name = "lblDemo";
			this.lblDemo.Size = new System.Drawing.Size(465, 176);
			this.lblDemo.TabIndex = 1;
			this.lblDemo.Text = "The barcode type or property you have chosen is only available in the purchased v" +
				"ersion of this product.If you desire to purchase this product, please visit www." +
				"midadex.com/sitemap/This free product may only be used by organizations tha" +
				"t are non-profit, educational or have a gross annual revenue of less than $500," +
				"000 USD; see the license agreement for details at http://www.midadex.com/l" +
				"icenses.html";
			this.lblDemo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// cmdClose
			// 
			this.cmdClose.BackColor = System.Drawing.Color.LightGray;
			this.cmdClose.Location = new System.Drawing.Point(199, 264);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(80, 22);
			this.cmdClose.TabIndex = 0;
			this.cmdClose.Text = "&Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// lnkLicences
			// 
			this.lnkLicences.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkLicences.Location = new System.Drawing.Point(103, 182);
			this.lnkLicences.Name = "lnkLicences";
			this.lnkLicences.Size = new System.Drawing.Size(272, 16);
			this.lnkLicences.TabIndex = 5;
			this.lnkLicences.TabStop = true;
			this.lnkLicences.Text = "http://www.midadex.com/licenses.html";
			this.lnkLicences.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLicenses_LinkClicked);
			// 
			// frmFree
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(478, 291);
			this.ControlBox = false;
			this.Controls.Add(this.lnkBuyProduct);
			this.Controls.Add(this.lnkLicences);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lblDemo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "frmFree";
			this.Text = "MidaDex.com Linear Barcode FREE Control";
			this.Load += new System.EventHandler(this.frmFree_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs after both InitializeComponent calls, so the text set here overrides the designer
		/// text shown in the label.
		/// </summary>
		private void frmFree_Load(object sender, System.EventArgs e)
		{
			// Adds a link over characters 0–47 of the link label text, and its LinkData is the
			// string later passed to Process.Start on click.
			lnkBuyProduct.Links.Add(0, 48, "http://www.midadex.com/sitemap/index.html#components");
			lnkLicences.Links.Add(0, 41, "http://www.midadex.com/licenses.html");
			// The empty lines and the trailing lead-in phrases leave space that the two link
			// labels, placed inside this label's area, fill on screen.
			lblDemo.Text = "This free version only works with Code 39 and Extended Code 39." + '\n' + "The barcode type you have chosen is only available" + '\n' + "in the purchased version of this product. " + '\n' + '\n' + "This free product may only be used by organizations that are non-profit, educational or have a gross annual revenue of less than $500,000 USD." + '\n' + '\n' + "For more information, see the license agreement at" + '\n' + '\n' + '\n' + "If you desire to purchase this product, please visit ";
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			// ControlBox is false, so this button is the form's own visible way to close the
			// dialog.
			this.Close();
		}

		private void lnkBuyProduct_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try 
				{
				// Marks the clicked link visited so it is drawn in the visited link colour.
				lnkBuyProduct.Links[lnkBuyProduct.Links.IndexOf( e.Link )].Visited = true;
				// Passing an address string opens it with the shell's default handler, and any
				// exception from this or the line above falls to the catch below.
				Process.Start(e.Link.LinkData.ToString());
				}
			catch  
				{
				// The catch takes any exception and shows the address as text so the user can open
				// it by hand.
				MessageBox.Show(this, "Please visit http://www.midadex.com to order this product.", "Site Visit", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
		}
        
		private void lnkLicenses_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try 
				{
				
				lnkLicences.Links[lnkLicences.Links.IndexOf( e.Link )].Visited = true;
				Process.Start(e.Link.LinkData.ToString());
				}
			catch 
				{
				MessageBox.Show(this, "Please visit http://www.midadex.com for more information.", "Site Visit", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
		}

	}

	/// <summary>
	/// Summary description for frmFreeStartup.
	/// </summary>
	public class frmFreeStartup : frmMessage
	{
		private System.Windows.Forms.Label lblDemo;
		private System.Windows.Forms.LinkLabel lnkBuyProduct;
		private System.Windows.Forms.Button cmdClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmFreeStartup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lnkBuyProduct = new System.Windows.Forms.LinkLabel();
			this.lblDemo = new System.Windows.Forms.Label();
			this.cmdClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lnkBuyProduct
			// 
			this.lnkBuyProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkBuyProduct.Location = new System.Drawing.Point(120, 184);
			this.lnkBuyProduct.Name = "lnkBuyProduct";
			this.lnkBuyProduct.Size = new System.Drawing.Size(232, 16);
			this.lnkBuyProduct.TabIndex = 1;
			this.lnkBuyProduct.TabStop = true;
			this.lnkBuyProduct.Text = "http://midadex.com/licenses.html";
			this.lnkBuyProduct.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkBuyProduct_LinkClicked);
			// 
			// lblDemo
			// 
			this.lblDemo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDemo.Location = new System.Drawing.Point(7, 64);
			this.lblDemo.Name = "lblDemo";
			this.lblDemo.Size = new System.Drawing.Size(465, 120);
			this.lblDemo.TabIndex = 1;
			this.lblDemo.Text = "The barcode type or property you have chosen is only available in the purchased v" +
				"ersion of this product.If you desire to purchase this product, please visit www." +
				"midadex.com/sitemap/This free product may only be used by organizations tha" +
				"t are non-profit, educational or have a gross annual revenue of less than $500," +
				"000 USD; see the license agreement for details at http://www.midadex.com/l" +
				"icenses.html";
			this.lblDemo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// cmdClose
			// 
			this.cmdClose.BackColor = System.Drawing.Color.LightGray;
			this.cmdClose.Location = new System.Drawing.Point(200, 208);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(80, 22);
			this.cmdClose.TabIndex = 0;
			this.cmdClose.Text = "&Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// frmFreeStartup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(478, 235);
			this.ControlBox = false;
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lblDemo);
			this.Controls.Add(this.lnkBuyProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "frmFreeStartup";
			this.Text = "MidaDex.com Linear Barcode FREE Control";
			this.Load += new System.EventHandler(this.frmFree_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Same role as frmFree's Load handler, but this form has a single link to the license
		/// terms.
		/// </summary>
		private void frmFree_Load(object sender, System.EventArgs e)
		{
			// Gives the only link its click target; the handler below reads it through
			// e.Link.LinkData.
			lnkBuyProduct.Links.Add(0, 48, "http://midadex.com/licenses.html");
			lblDemo.Text = "This free product may be used by individuals and organizations that have a gross annual revenue of less than $500,000 USD or are classified as nonprofit for tax purposes excluding government and military organizations." + '\n' + '\n' + "This product may also be freely used by educational organizations such as schools and universities." + '\n' + '\n' + "For details please review the license agreement at";
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Works like frmFree's handler: it marks the link visited, opens its LinkData, and on any
		/// exception falls back to a message box.
		/// </summary>
		private void lnkBuyProduct_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try 
				{
				lnkBuyProduct.Links[lnkBuyProduct.Links.IndexOf( e.Link )].Visited = true;
				Process.Start(e.Link.LinkData.ToString());
				}
			catch  
				{
				MessageBox.Show(this, "Please visit http://www.midadex.com to order this product.", "Site Visit", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
		}
	}
}
