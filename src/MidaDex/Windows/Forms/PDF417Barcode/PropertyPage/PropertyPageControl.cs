using System;

namespace MidaDex.Windows.Forms.PDF417Barcode.PropertyPage
{
    /// <summary>
    /// The handler type of NumberBox.ValueChanged, which the PDF417 page wires to its boxes.
    /// </summary>
    public delegate void ValueChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Units the settings page can show measurements in.
    /// </summary>
    public enum supportedUnits
    {
        cm,
        inch,
        display
    }

    /// <summary>
    /// Where the control takes its resolution from: the default printer, the display, or
    /// ResolutionCustomDPI.
    /// </summary>
    public enum Resolutions : int
    {
        Printer,
        Screen,
        Custom
    }

    /// <summary>
    /// Values are quarter-turn counts, so degrees equal value times 90.
    /// </summary>
    public enum RotationAngles : int
    {
        Zero_Degrees = 0,
        Ninety_Degrees = 1,
        One_Hundred_Eighty_Degrees = 2,
        Two_Hundred_Seventy_Degrees = 3
    }
}
