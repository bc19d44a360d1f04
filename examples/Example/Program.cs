/*
 * Prints a sample text's Code 128 font-encoder string to the console, then shows one form whose
 * scrolling flow panel holds MICR, Aztec, MaxiCode, Code 128, EAN-13 and PDF417 controls, each
 * with sample data.
 */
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
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The string reads as a barcode only when set in the Code 128 font.
            Console.WriteLine("Code 128 of \"MidaDex 123\" in the Code 128 font: " + new FontEncoder().Code128("MidaDex 123"));

            // Must run before any control is created to take effect.
            Application.EnableVisualStyles();
            Form form = new Form { Text = "MidaDex example", ClientSize = new Size(900, 640) };
            // AutoScroll keeps controls that overflow the 900×640 client area reachable.
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            form.Controls.Add(panel);
            panel.Controls.Add(new MidaDex.Windows.Forms.MICRControl.MICRControl { DataToEncode = "C101C  A123456789A 123456C" });
            panel.Controls.Add(new MidaDex.Windows.Forms.AztecBarcode.AztecBarcode { DataToEncode = "MidaDex Aztec 2026", CaptionBelow = "Aztec" });
            panel.Controls.Add(new MidaDex.Windows.Forms.Maxicode.Maxicode { DataToEncode = "MidaDex MaxiCode sample", EncodingMode = MidaDex.NetStandard.MaxiCode.FontEncoder.EncodingModes.Mode2, ZipCode = "152382802", CountryCode = "840", ServiceClass = "001", CaptionBelow = "MaxiCode mode 2" });
            panel.Controls.Add(new MidaDex.Windows.Forms.LinearBarCode.Barcode { SymbologyID = MidaDex.Windows.Forms.LinearBarCode.Symbologies.Code128, DataToEncode = "MidaDex 128" });
            // Twelve digits are the EAN-13 body without its check digit.
            panel.Controls.Add(new MidaDex.Windows.Forms.Databar_Barcode.Databar { SymbologyID = MidaDex.Windows.Forms.Databar_Barcode.Databar.Symbologies.Ean13, DataToEncode = "590123412345", CaptionBelow = "EAN-13" });
            panel.Controls.Add(new MidaDex.Windows.Forms.PDF417Barcode.PDF417Barcode { DataToEncode = "MidaDex PDF417 sample 0123456789", CaptionBelow = "PDF417" });
            // Blocks until the form closes.
            Application.Run(form);
        }
    }
}
