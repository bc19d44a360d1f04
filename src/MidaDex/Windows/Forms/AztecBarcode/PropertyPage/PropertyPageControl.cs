/*
 * Declares the units the properties dialog can measure in, and a value-changed event delegate.
 */
using System;

namespace MidaDex.Windows.Forms.AztecBarcode.PropertyPage
{
    public enum supportedUnits
    {
        cm,
        inch,
        display
    }

    public delegate void ValueChangedEventHandler(object sender, EventArgs e);
}
