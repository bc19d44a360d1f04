/*
 * Declares a value-changed event delegate and the unit choices cm, inch and display.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.LinearBarCode.PropertyPage
{
    public delegate void ValueChangedEventHandler(object sender, EventArgs e);

    public enum supportedUnits
    {
        cm,
        inch,
        display,
    }
}
