using System;

namespace MidaDex.Windows.Forms.PDF417Barcode.PropertyPage
{
    /// <summary>
    /// The handler type of NumberBox.ValueChanged, which the PDF417 page wires to its boxes.
    /// </summary>
    public delegate void ValueChangedEventHandler(object sender, EventArgs e);
}
