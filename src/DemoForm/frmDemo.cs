/*
 * An evaluation notice dialog built on the banner form, frmMessage. On load it fills in the
 * message text and attaches a link target to the link label. The Close button closes the dialog,
 * which ends the caller's ShowDialog call. Clicking the link marks it visited and hands its target
 * to the shell to open. Any failure on that path is caught and replaced by a message box telling
 * the user where to order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace DemoForm
{
	public class frmDemo : FreeForm.frmMessage
	{
		private System.Windows.Forms.Label lblDemo;
		private System.Windows.Forms.LinkLabel lnkBuyProduct;
		private System.Windows.Forms.Button cmdClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmDemo()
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
			this.lnkBuyProduct = new System.Windows.Forms.LinkLabel();
			this.lblDemo = new System.Windows.Forms.Label();
			this.cmdClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lnkBuyProduct
			// 
			this.lnkBuyProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkBuyProduct.Location = new System.Drawing.Point(124, 144);
			this.lnkBuyProduct.Name = "lnkBuyProduct";
			this.lnkBuyProduct.Size = new System.Drawing.Size(232, 16);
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
			this.lblDemo.Size = new System.Drawing.Size(465, 80);
			this.lblDemo.TabIndex = 1;
			this.lblDemo.Text = "Label1";
			this.lblDemo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblDemo.Click += new System.EventHandler(this.lblDemo_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.BackColor = System.Drawing.Color.LightGray;
			this.cmdClose.Location = new System.Drawing.Point(199, 168);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(80, 22);
			this.cmdClose.TabIndex = 0;
			this.cmdClose.Text = "&Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// frmDemo
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(478, 195);
			this.ControlBox = false;
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lblDemo);
			this.Controls.Add(this.lnkBuyProduct);
			this.Name = "frmDemo";
			this.Text = "MidaDex.com MICR Control Demo";
			this.Load += new System.EventHandler(this.frmDemo_Load);
			this.Controls.SetChildIndex(this.lnkBuyProduct, 0);
			this.Controls.SetChildIndex(this.lblDemo, 0);
			this.Controls.SetChildIndex(this.cmdClose, 0);
			this.ResumeLayout(false);

		}
		#endregion

		//these are the LinkLabel.Link items
		private void frmDemo_Load(object sender, System.EventArgs e)
		{
			// The link covers the first 48 characters of the label text, and its LinkData holds
			// the target that lnkBuyProduct_LinkClicked passes to Process.Start.
			lnkBuyProduct.Links.Add(0,48,"http://www.midadex.com/sitemap/index.html#components");
			// This replaces the designer placeholder "Label1", and the '\n' characters break the
			// message into lines inside the fixed 465 by 80 label.
			lblDemo.Text = "This is an evaluation version of an MidaDex.com product. " + '\n' + '\n' +
				"To permanently remove this pop-up screen," + '\n' + "please purchase the product by clicking the link below.";
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void lnkBuyProduct_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Marking the link visited and starting the target both sit in this try, so a failure
			// in either one still gives the user directions through the message box.
			try
			{
				//This call must be made to show the link as visited and to
				//add color to the link
				lnkBuyProduct.Links[lnkBuyProduct.Links.IndexOf(e.Link)].Visited = true;
				//deline how to process this request
				System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
			}
			catch
			{
				MessageBox.Show(this,
					"Please visit http://www.midadex.com to order this product.",
					"Site Visit",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		private void lblDemo_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
