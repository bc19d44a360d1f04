using System;

namespace MidaDex.Windows.Forms.Databar_Barcode
{
	/// <summary>
	/// Pattern tables for the Code 128 and EAN/UPC paths. Widths are in modules, starting with
	/// the colour the caller's pattern string names.
	/// </summary>
	public partial class Databar
	{
		/// <summary>
		/// Code 128 bar/space widths by symbol value 0 to 106. The stop (106) is drawn from its own
		/// seven widths by PaintCode128New.
		/// </summary>
		private static readonly string[] set128 = {
			"212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
			"221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
			"221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
			"212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
			"231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
			"231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
			"314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
			"112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
			"111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
			"214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
			"114131", "311141", "411131", "211412", "211214", "211232", "2331112" };

		/// <summary>
		/// Set A: the encoder's character for each symbol value. Values 0 to 95 are (char)(v + 32),
		/// so control code c (value 64 + c) is (char)(c + 96); 96 to 106 are (char)(v + 100).
		/// </summary>
		private static readonly string[] set128A = BuildSet128(96);

		/// <summary>
		/// Set B, also used for the check character and for Auto: values 0 to 94 are
		/// (char)(v + 32), 95 to 106 are (char)(v + 100), so 199 'Ç' is Code C, 200 'È' Code B,
		/// 201 'É' Code A, 202 'Ê' FNC1, 203 to 205 start A/B/C and 206 'Î' stop.
		/// </summary>
		private static readonly string[] set128B = BuildSet128(95);

		/// <summary>Set C: digit pairs "00" to "99" for values 0 to 99, then (char)(v + 100).</summary>
		private static readonly string[] set128C = BuildSet128(100);

		/// <summary>EAN-13 parity of the five digits after the second, chosen by the first digit.</summary>
		private static readonly string[] setEANCode = { "AAAAA", "ABABB", "ABBAB", "ABBBA", "BAABB", "BBAAB", "BBBAA", "BABAB", "BABBA", "BBABA" };

		/// <summary>UPC-E number system 0 parities of the six digits, chosen by the check digit.</summary>
		private static readonly string[] UPCESystem0 = { "EEEOOO", "EEOEOO", "EEOOEO", "EEOOOE", "EOEEOO", "EOOEEO", "EOOOEE", "EOEOEO", "EOEOOE", "EOOEOE" };

		/// <summary>UPC-E number system 1 parities: system 0 with O and E swapped.</summary>
		private static readonly string[] UPCESystem1 = { "OOOEEE", "OOEOEE", "OOEEOE", "OOEEEO", "OEOOEE", "OEEOOE", "OEEEOO", "OEOEOE", "OEOEEO", "OEEOEO" };

		/// <summary>Five-digit add-on parities, chosen by its check value 0 to 9.</summary>
		private static readonly string[] fiveSuplement = { "EEOOO", "EOEOO", "EOOEO", "EOOOE", "OEEOO", "OOEEO", "OOOEE", "OEOEO", "OEOOE", "OOEOE" };

		/// <summary>EAN/UPC odd parity (L) widths of digits 0 to 9, space first.</summary>
		private static readonly string[] eanOddWidths = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "1312", "1213", "3112" };

		/// <summary>Rows of { digit, widths }: L and right-hand (R, bar first) share the widths, G reverses them.</summary>
		private static readonly string[][] setEANLeftA = BuildDigitTable(false);
		private static readonly string[][] setEANLeftB = BuildDigitTable(true);
		private static readonly string[][] setEANRight = BuildDigitTable(false);
		private static readonly string[][] setUPCALeft = BuildDigitTable(false);
		private static readonly string[][] setUPCARight = BuildDigitTable(false);
		private static readonly string[][] setUPCEOdd = BuildDigitTable(false);
		private static readonly string[][] setUPCEEven = BuildDigitTable(true);

		/// <summary>
		/// Builds a value-to-character table of 107 entries: values below firstHigh are
		/// (char)(v + 32) (set C: the two-digit pair), the rest (char)(v + 100).
		/// </summary>
		private static string[] BuildSet128(int firstHigh)
		{
			string[] table = new string[107];
			for (int v = 0; v < table.Length; v++)
			{
				if (v >= firstHigh)
				{
					table[v] = ((char)(v + 100)).ToString();
				}
				else if (firstHigh == 100)
				{
					table[v] = v.ToString("00");
				}
				else
				{
					table[v] = ((char)(v + 32)).ToString();
				}
			}
			return table;
		}

		/// <summary>Builds { digit, widths } rows from eanOddWidths, reversed for even parity (G).</summary>
		private static string[][] BuildDigitTable(bool even)
		{
			string[][] table = new string[10][];
			for (int d = 0; d < 10; d++)
			{
				char[] widths = eanOddWidths[d].ToCharArray();
				if (even)
				{
					Array.Reverse(widths);
				}
				table[d] = new string[] { d.ToString(), new string(widths) };
			}
			return table;
		}
	}
}
