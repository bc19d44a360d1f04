namespace MidaDex.MICRControl;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;

/// <summary>
/// The Print Character Intensities enumeration.
/// </summary>
public enum PrintCharacterIntensities
{
    /// <summary>
    /// Use the maximum print intensity.
    /// </summary>
    Maximum = 0,

    /// <summary>
    /// Use the minimum print intensity.
    /// </summary>
    Minimum = 1,

    /// <summary>
    /// Use the nominal print intensity.
    /// </summary>
    Nominal = 2,
}

/// <summary>
/// The Rotation Angles enumeration.
/// </summary>
public enum RotationAngles
{
    /// <summary>
    /// Rotate the output at zero degrees.
    /// </summary>
    Zero_Degrees = 0,

    /// <summary>
    /// Rotate the output at 90 degrees.
    /// </summary>
    Ninety_Degrees = 1,

    /// <summary>
    /// Rotate the output at 180 degrees.
    /// </summary>
    One_Hundred_Eighty_Degrees = 2,

    /// <summary>
    /// Rotate the output at 270 degrees.
    /// </summary>
    Two_Hundred_Seventy_Degrees = 3,
}
