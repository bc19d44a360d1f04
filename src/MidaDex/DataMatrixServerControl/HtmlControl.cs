/*
 * Declares the option sets for encoding mode, preferred symbol format and rotation, each as an
 * enum with explicit numbers.
 */
using System.Web.UI;
using System.Web.UI.WebControls;


namespace MidaDex.DataMatrixServerControl
{
	public enum EncodingModes
	{
		Ascii = 0,
		Auto = 1,
		C40 = 2,
		Text = 3,
		Base256 = 4
	}
	public enum PreferredFormats
	{
		Auto = 0,
		/// <summary>
		/// Auto is 0. Values 1 to 24 are named with equal dimensions, and values 25 to 30 with
		/// unequal ones.
		/// </summary>
		C10X10 = 1,
		C12X12 = 2,
		C14X14 = 3,
		C16X16 = 4,
		C18X18 = 5,
		C20X20 = 6,
		C22X22 = 7,
		C24X24 = 8,
		C26X26 = 9,
		C32X32 = 10,
		C36X36 = 11,
		C40X40 = 12,
		C44X44 = 13,
		C48X48 = 14,
		C52X52 = 15,
		C64X64 = 16,
		C72X72 = 17,
		C80X80 = 18,
		C88X88 = 19,
		C96X96 = 20,
		C104X104 = 21,
		C120X120 = 22,
		C132X132 = 23,
		C144X144 = 24,
		C8X18 = 25,
		C8X32 = 26,
		C12X26 = 27,
		C12X36 = 28,
		C16X36 = 29,
		C16X48 = 30
	}
	public enum RotationAngles
	{
		/// <summary>
		/// These numbers are step indices from 0 to 3, not degree counts.
		/// </summary>
		Zero_Degrees = 0,
		Ninety_Degrees = 1,
		One_Hundred_Eighty_Degrees = 2,
		Two_Hundred_Seventy_Degrees = 3
	}
}
