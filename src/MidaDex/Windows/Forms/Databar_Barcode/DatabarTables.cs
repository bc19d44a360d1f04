using System;
using System.Text;
using MidaDex.NetAssembly;
using MidaDex.Windows.Forms.LinearBarCode;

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
		/// seven widths by PaintCode128New. The DataBar server control takes its linkage and check
		/// characters' widths from here.
		/// </summary>
		internal static readonly string[] set128 = BuildSet128Widths();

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
		private static readonly string[] UPCESystem0 = LinearEncoder.UpcESystem0Parities;

		/// <summary>UPC-E number system 1 parities: system 0 with O and E swapped.</summary>
		private static readonly string[] UPCESystem1 = { "OOOEEE", "OOEOEE", "OOEEOE", "OOEEEO", "OEOOEE", "OEEOOE", "OEEEOO", "OEOEOE", "OEOEEO", "OEEOEO" };

		/// <summary>Five-digit add-on parities, chosen by its check value 0 to 9.</summary>
		private static readonly string[] fiveSuplement = { "EEOOO", "EOEOO", "EOOEO", "EOOOE", "OEEOO", "OOEEO", "OOOEE", "OEOEO", "OEOOE", "OOEOE" };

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

		/// <summary>
		/// Builds the widths of set128 from the font encoder's (011) Code 128 letters, read as
		/// LinearEncoder (001) reads them: set A's characters 32 to 137 are the values 0 to 105 in
		/// turn, between the start and the check character; the stop ends without its last space.
		/// </summary>
		private static string[] BuildSet128Widths()
		{
			StringBuilder values = new StringBuilder();
			for (int v = 0; v < 106; v++)
			{
				values.Append((char)(v + 32));
			}
			StringBuilder bars = new StringBuilder();
			StringBuilder widths = new StringBuilder();
			LinearEncoder.AppendLetters(new UniversalFontEncoder().MidaDex_Uni_C128a(values.ToString()), false, bars, widths);
			string[] table = new string[107];
			for (int v = 0; v < 106; v++)
			{
				table[v] = widths.ToString(6 + 6 * v, 6);
			}
			table[106] = widths.ToString(widths.Length - 7, 7);
			return table;
		}

		/// <summary>Builds { digit, widths } rows from LinearEncoder's EanOddWidths, reversed for even parity (G).</summary>
		private static string[][] BuildDigitTable(bool even)
		{
			string[][] table = new string[10][];
			for (int d = 0; d < 10; d++)
			{
				char[] widths = LinearEncoder.EanOddWidths[d].ToCharArray();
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
