/*
 * Declares the public enums for linear barcode settings (symbology, Code 128 character set,
 * human-readable text position, resolution and rotation) plus an internal struct holding two
 * integers.
 */
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.LinearBarCode
{
    public enum Code128CharacterSets
    {
        /// <summary>
        /// Auto is the zero value, so an unset field of this enum reads as Auto.
        /// </summary>
        Auto,
        A,
        B,
        C,
    }

    public enum HRTextPositions
    {
        Top,
        Bottom,
    }

    internal struct NumberRecordType
    {
        public int Base;
        public int Number;
    }

    public enum Resolutions
    {
        Printer,
        Screen,
        Custom,
    }

    public enum RotationAngles
    {
        Zero_Degrees,
        Ninety_Degrees,
        One_Hundred_Eighty_Degrees,
        Two_Hundred_Seventy_Degrees,
    }

    public enum Symbologies
    {
        Codabar,
        Code11,
        Code128,
        Code39,
        Code39Ext,
        Code93,
        Code93Ext,
        Ean13,
        Ean8,
        Ind25,
        Interleaved25,
        Mat25,
        MSI,
        Postnet,
        Planet,
        Telepen,
        UPCa,
        UPCe,
        IntelligentMail,
    }
}
