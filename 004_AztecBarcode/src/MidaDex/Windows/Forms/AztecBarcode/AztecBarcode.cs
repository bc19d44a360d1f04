using System;

namespace MidaDex.Windows.Forms.AztecBarcode
{
    /// <summary>
    /// Explicit values stay fixed so stored settings keep their meaning after reordering.
    /// </summary>
    public enum EncodingModes : int
    {
        Auto = 0,
        Byte = 1,
        Text = 2,
        Numeric = 3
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

    public enum Resolutions : int
    {
        Printer,
        Screen,
        Custom
    }
}
