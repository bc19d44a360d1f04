using System;

internal partial class BarcodeEncoder
{
    internal int Accumulator1 = 0;
    internal int Accumulator2 = 0;
    internal int Accumulator3 = 0;
    private System.Text.StringBuilder copyrightNotice = new System.Text.StringBuilder("Sample Vendor Ltd");
    private bool optionFlag = false;
    private string encodingMode = "Byte";
    private string errorCorrectionLevel = "M";
    private int versionSetting = 0;

    /// <summary>
    /// Emulates a zero-filling right shift; non-negative values need only the arithmetic shift.
    /// </summary>
    private static int UnsignedShiftRight(int value, int bits)
    {
        if (value >= 0)
        {
            return value >> bits;
        }
        else
        {
            // The shift count is masked to 5 bits, so 2 << ~bits is 2 << (31 - bits), which
            // cancels the sign-extended ones: -1 shifted by 28 gives -1 + 16 = 15.
            return (value >> bits) + (2 << ~bits);
        }
    }

    private static int UnsignedShiftRight(int value, long bits)
    {
        return UnsignedShiftRight(value, (int)bits);
    }

    private static long UnsignedShiftRight(long value, int bits)
    {
        if (value >= 0)
        {
            return value >> bits;
        }
        else
        {
            // Long shift counts are masked to 6 bits, so this adds 2L << (63 - bits).
            return (value >> bits) + (2L << ~bits);
        }
    }

    private static long UnsignedShiftRight(long value, long bits)
    {
        return UnsignedShiftRight(value, (int)bits);
    }

    /// <summary>
    /// Keeps each char's low 8 bits, one byte per char; an empty string yields an empty array.
    /// </summary>
    private byte[] ToByteArray(string text)
    {
        byte[] bytes = new byte[text.Length];
        if (text.Length == 0)
        {
            return bytes;
        }
        for (int index = 0; index < text.Length; index++)
        {
            bytes[index] = (byte)text[index];
        }

        return bytes;
    }
}
