using System;
using System.Drawing;
using System.Windows.Forms;
using MidaDex.NetAssembly;

namespace Example
{
    /// <summary>
    /// Hosts the library's controls on one form, each with sample data, and writes one font
    /// encoder result to the console.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Console.WriteLine("Code 128 of \"MidaDex 123\" in the Code 128 font: " + new FontEncoder().Code128("MidaDex 123"));

            Application.EnableVisualStyles();
            Form form = new Form { Text = "MidaDex example", ClientSize = new Size(900, 640) };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            form.Controls.Add(panel);
            panel.Controls.Add(new MidaDex.Windows.Forms.PDF417Barcode.PDF417Barcode { DataToEncode = "MidaDex PDF417 sample 0123456789", CaptionBelow = "PDF417" });
            Application.Run(form);
        }
    }
}
