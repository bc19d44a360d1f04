using System;
using System.Collections.Generic;
using System.Text;

namespace MidaDex.Windows.Forms.Databar_Barcode
{
	/// <summary>
	/// The GS1 DataBar encoder of ISO/IEC 24724, shared by the Windows Forms Databar control and the
	/// DatabarBarcode server control. VerifyUserData checks the GS1 data and gives the form the three
	/// width builders take; each builder returns one digit per element width, or "-1" when the data
	/// does not fit its symbol. The group tables are the Outside, Inside, Limited and Expanded
	/// DataCharacteristics classes; the general-purpose compaction of Expanded is CompositeBarcode's.
	/// </summary>
	public static class DatabarEncoder
	{
		/// <summary>
		/// The FNC1 marker between fields, as CompositeBarcode reads it.
		/// </summary>
		private const char FNC1 = (char)202;

		/// <summary>
		/// The nine DataBar-14 finder patterns (left-hand reading), by finder value.
		/// </summary>
		private static readonly string[] finderPatterns = { "38211", "35511", "33711", "31911", "27411", "25611", "23811", "15711", "13911" };

		/// <summary>
		/// The six Expanded finder patterns A to F; the reversed forms are these read backwards.
		/// </summary>
		private static readonly string[] expandedFinderPatterns = { "18411", "36411", "34611", "32811", "26511", "22911" };

		/// <summary>
		/// Expanded finder sequences by number of pairs (2 to 11). A pattern in an odd position (the
		/// second, fourth ...) is the reversed one, e.g. "ACBD" stands for A1 C2 B1 D2.
		/// </summary>
		private static readonly string[] finderSequences = { "AA", "ABB", "ACBD", "AEBDC", "AEBDDF", "AEBDEFF", "AABBCCDD", "AABBCCDEE", "AABBCCDEFF", "AABBCDDEEFF" };

		/// <summary>
		/// The 89 Limited check characters (14 element widths, 18 modules each), by checksum value.
		/// </summary>
		internal static readonly string[] limitedCheckCharacters = {
			"11111111113311", "11111111123211", "11111111133111", "11111112113211", "11111112123111", "11111113113111",
			"11111211113211", "11111211123111", "11111212113111", "11111311113111", "11121111113211", "11121111123111",
			"11121112113111", "11121211113111", "11131111113111", "12111111113211", "12111111123111", "12111112113111",
			"12111211113111", "12121111113111", "13111111113111", "11111111212311", "11111111222211", "11111111232111",
			"11111112212211", "11111112222111", "11111113212111", "11111211212211", "11111211222111", "11111212212111",
			"11111311212111", "11121111212211", "11121111222111", "11121112212111", "11121211212111", "11131111212111",
			"12111111212211", "12111111222111", "12111112212111", "12111211212111", "12121111212111", "13111111212111",
			"11111111311311", "11111111321211", "11111112311211", "11121111311211", "12111111311211", "11111121112311",
			"11111121122211", "11111121132111", "11111122112211", "11121121112211", "11121121122111", "11121122112111",
			"11121221112111", "11131121112111", "12111121112211", "12111121122111", "12121121112111", "11112111112311",
			"11112111122211", "11112111132111", "11112112112211", "11112112122111", "11112211112211", "12112111112211",
			"12112111122111", "12112112112111", "12112211112111", "12122111112111", "13112111112111", "11211111112311",
			"11211111122211", "11211111132111", "11211112112211", "11211112122111", "11211113112111", "11211211112211",
			"11211211122111", "11221111112211", "21111111122211", "21111111132111", "21111112112211", "21111112122111",
			"21111113112111", "21111211122111", "21111212112111", "21121111122111", "21111111221211" };

		/// <summary>
		/// GS1 Application Identifiers and their data formats: N digits, X characters of the GS1 set,
		/// a bare count is fixed, "..n" is up to n, parts joined by "+". A trailing "n" in the AI
		/// stands for any digit (e.g. 310n is 3100 to 3109). A "*" marks a GS1 check digit in the
		/// first (numeric) part.
		/// </summary>
		private static readonly string[] applicationIdentifiers = {
			"00 N18*", "01 N14*", "02 N14*", "10 X..20", "11 N6", "12 N6", "13 N6", "15 N6", "16 N6", "17 N6", "20 N2",
			"21 X..20", "22 X..20", "30 N..8", "37 N..8", "90 X..30", "91 X..90", "92 X..90", "93 X..90", "94 X..90",
			"95 X..90", "96 X..90", "97 X..90", "98 X..90", "99 X..90",
			"235 X..28", "240 X..30", "241 X..30", "242 N..6", "243 X..20", "250 X..30", "251 X..30", "253 N13*+X..17",
			"254 X..20", "255 N13*+N..12", "400 X..30", "401 X..30", "402 N17*", "403 X..30", "410 N13*", "411 N13*",
			"412 N13*", "413 N13*", "414 N13*", "415 N13*", "416 N13*", "417 N13*", "420 X..20", "421 N3+X..9", "422 N3",
			"423 N3+N..12", "424 N3", "425 N3+N..12", "426 N3", "427 X..3",
			"310n N6", "311n N6", "312n N6", "313n N6", "314n N6", "315n N6", "316n N6", "320n N6", "321n N6", "322n N6",
			"323n N6", "324n N6", "325n N6", "326n N6", "327n N6", "328n N6", "329n N6", "330n N6", "331n N6", "332n N6",
			"333n N6", "334n N6", "335n N6", "336n N6", "337n N6", "340n N6", "341n N6", "342n N6", "343n N6", "344n N6",
			"345n N6", "346n N6", "347n N6", "348n N6", "349n N6", "350n N6", "351n N6", "352n N6", "353n N6", "354n N6",
			"355n N6", "356n N6", "357n N6", "360n N6", "361n N6", "362n N6", "363n N6", "364n N6", "365n N6", "366n N6",
			"367n N6", "368n N6", "369n N6", "390n N..15", "391n N3+N..15", "392n N..15", "393n N3+N..15", "394n N4",
			"395n N6", "7001 N13", "7002 X..30", "7003 N10", "7004 N..4", "7005 X..12", "7006 N6", "7007 N6..12",
			"7008 X..3", "7009 X..10", "7010 X..2", "7020 X..20", "7021 X..20", "7022 X..20", "7023 X..30",
			"703n N3+X..27", "710 X..20", "711 X..20", "712 X..20", "713 X..20", "714 X..20", "8001 N14", "8002 X..20",
			"8003 N14*+X..16", "8004 X..30", "8005 N6", "8006 N14*+N4", "8007 X..34", "8008 N8+N..4", "8010 X..30",
			"8011 N..12", "8012 X..20", "8013 X..25", "8017 N18*", "8018 N18*", "8019 N..10", "8020 X..25", "8110 X..70",
			"8111 N4", "8112 X..70", "8200 X..70" };

		/// <summary>
		/// The first two digits of the AIs whose fields have a predefined length, so that no FNC1
		/// follows them.
		/// </summary>
		private static readonly string[] predefinedLengthPrefixes = { "00", "01", "02", "03", "04", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "31", "32", "33", "34", "35", "36", "41" };

		#region GS1 data checks

		/// <summary>
		/// Checks data given as "(AI)value(AI)value..." (for DataBar-14 and Limited also the bare 13
		/// or 14 digits of the GTIN). For Expanded it returns the element string with FNC1 after each
		/// field of no predefined length but the last; otherwise the 14 digits of the GTIN with its
		/// check digit. On a fault it returns "" and says why in errorDescription.
		/// </summary>
		public static string VerifyUserData(string data, bool expanded, out string errorDescription, out string humanReadableText)
		{
			errorDescription = "";
			humanReadableText = "";
			List<string[]> fields = new List<string[]>();
			if (!expanded && data.Length > 0 && data[0] != '(')
				fields.Add(new string[] { "01", data.Length == 13 ? data + GS1CheckDigit(data) : data });
			else if (!SplitElementString(data, fields, out errorDescription))
				return "";
			if (!expanded && (fields.Count != 1 || fields[0][0] != "01")) {
				errorDescription = "GS1 DataBar encodes only a GTIN, AI (01), of 14 digits";
				return "";
			}
			StringBuilder verified = new StringBuilder();
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < fields.Count; i++) {
				string ai = fields[i][0], value = fields[i][1];
				string format = FindFormat(ai);
				if (format == null) {
					errorDescription = "Unknown Application Identifier (" + ai + ")";
					return "";
				}
				errorDescription = CheckField(ai, value, format);
				if (errorDescription != "")
					return "";
				verified.Append(ai).Append(value);
				if (i < fields.Count - 1 && Array.IndexOf(predefinedLengthPrefixes, ai.Substring(0, 2)) < 0)
					verified.Append(FNC1);
				text.Append('(').Append(ai).Append(')').Append(value);
			}
			humanReadableText = text.ToString();
			return expanded ? verified.ToString() : verified.ToString().Substring(2);
		}

		/// <summary>
		/// Splits "(AI)value(AI)value..." into its fields. An AI is two to four digits in brackets.
		/// </summary>
		private static bool SplitElementString(string data, List<string[]> fields, out string errorDescription)
		{
			errorDescription = "";
			int position = 0;
			while (position < data.Length) {
				int close = data.IndexOf(')', position);
				if (data[position] != '(' || close < position + 3 || close > position + 5 || !IsDigits(data.Substring(position + 1, close - position - 1))) {
					errorDescription = "The data must be written as (AI)value, e.g. (01)00012345678905";
					return false;
				}
				int next = close + 1;
				while (next < data.Length && !StartsAI(data, next))
					next++;
				fields.Add(new string[] { data.Substring(position + 1, close - position - 1), data.Substring(close + 1, next - close - 1) });
				position = next;
			}
			if (fields.Count == 0)
				errorDescription = "The data to encode field is empty";
			return fields.Count > 0;
		}

		private static bool StartsAI(string data, int position)
		{
			int close = data.IndexOf(')', position);
			return data[position] == '(' && close >= position + 3 && close <= position + 5 && IsDigits(data.Substring(position + 1, close - position - 1));
		}

		private static string FindFormat(string ai)
		{
			foreach (string entry in applicationIdentifiers) {
				string key = entry.Substring(0, entry.IndexOf(' '));
				if (key.Length == ai.Length && (key == ai || (key.EndsWith("n") && ai.StartsWith(key.Substring(0, key.Length - 1)))))
					return entry.Substring(key.Length + 1);
			}
			return null;
		}

		/// <summary>
		/// Checks one value against its AI's format; "" when it fits.
		/// </summary>
		private static string CheckField(string ai, string value, string format)
		{
			int position = 0;
			foreach (string part in format.Split('+')) {
				bool numeric = part[0] == 'N', checkDigit = part.EndsWith("*");
				string size = part.Substring(1).TrimEnd('*');
				int dots = size.IndexOf("..");
				int min = dots < 0 ? int.Parse(size) : (dots == 0 ? 1 : int.Parse(size.Substring(0, dots)));
				int max = dots < 0 ? min : int.Parse(size.Substring(dots + 2));
				if (position == value.Length && dots == 0 && position > 0)
					break;
				int length = Math.Min(max, value.Length - position);
				if (length < min)
					return "AI (" + ai + ") needs " + (min == max ? "" : "at least ") + (position + min) + " characters";
				string piece = value.Substring(position, length);
				if (numeric && !IsDigits(piece))
					return "AI (" + ai + ") takes digits only";
				foreach (char c in piece)
					if (!IsGS1Character(c))
						return "AI (" + ai + ") holds a character GS1 does not allow: '" + c + "'";
				if (checkDigit && piece.Substring(length - 1) != GS1CheckDigit(piece.Substring(0, length - 1)))
					return "AI (" + ai + ") has a wrong check digit; it should be " + GS1CheckDigit(piece.Substring(0, length - 1));
				position += length;
			}
			if (position < value.Length)
				return "AI (" + ai + ") holds more than " + position + " characters";
			return "";
		}

		/// <summary>
		/// The GS1 character set 82: digits, letters and the listed marks.
		/// </summary>
		private static bool IsGS1Character(char c)
		{
			return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || "!\"%&'()*+,-./:;<=>?_".IndexOf(c) >= 0;
		}

		private static bool IsDigits(string s)
		{
			if (s.Length == 0)
				return false;
			foreach (char c in s)
				if (c < '0' || c > '9')
					return false;
			return true;
		}

		/// <summary>
		/// The GS1 mod 10 check digit of digits: weights 3 and 1 from the right.
		/// </summary>
		private static string GS1CheckDigit(string digits)
		{
			int sum = 0;
			for (int i = 0; i < digits.Length; i++)
				sum += (digits[digits.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
			return ((10 - sum % 10) % 10).ToString();
		}

		#endregion

		#region Element widths

		/// <summary>
		/// The widths of a set of elements for one value (the ISO/IEC 24724 widths step): modules
		/// shared out over elements, none wider than maxWidth; unless noNarrow, at least one is one
		/// module wide. The sets are counted in order of their widths, first element first, and the
		/// one numbered value is returned, one digit per element.
		/// </summary>
		public static string CalculateSubWidths(long value, int modules, int elements, int maxWidth, bool noNarrow)
		{
			StringBuilder widths = new StringBuilder();
			bool narrowSeen = false;
			for (int element = 0; element < elements - 1; element++) {
				int width = 1;
				for (; ; width++) {
					if (modules - width < elements - element - 1)
						return "";
					bool narrow = narrowSeen || width == 1;
					long sets = CountWidthSets(modules - width, elements - element - 1, maxWidth, !noNarrow && !narrow);
					if (width <= maxWidth && value < sets) {
						narrowSeen = narrow;
						break;
					}
					if (width <= maxWidth)
						value -= sets;
				}
				widths.Append(width);
				modules -= width;
			}
			widths.Append(modules);
			return widths.ToString();
		}

		/// <summary>
		/// How many ways modules can be shared out over elements widths of 1 to maxWidth (with at least
		/// one width of 1 when needNarrow).
		/// </summary>
		private static long CountWidthSets(int modules, int elements, int maxWidth, bool needNarrow)
		{
			long sets = CountWidthSets(modules, elements, 1, maxWidth);
			return needNarrow ? sets - CountWidthSets(modules, elements, 2, maxWidth) : sets;
		}

		private static long CountWidthSets(int modules, int elements, int minWidth, int maxWidth)
		{
			long[] ways = new long[modules + 1];
			ways[0] = 1;
			for (int e = 0; e < elements; e++) {
				long[] next = new long[modules + 1];
				for (int m = 0; m <= modules; m++)
					for (int w = minWidth; w <= maxWidth && w <= m; w++)
						next[m] += ways[m - w];
				ways = next;
			}
			return ways[modules];
		}

		/// <summary>
		/// Interleaves the odd (first, third ...) and even element widths of a character.
		/// </summary>
		private static string Interleave(string odd, string even)
		{
			StringBuilder widths = new StringBuilder();
			for (int i = 0; i < odd.Length; i++)
				widths.Append(odd[i]).Append(even[i]);
			return widths.ToString();
		}

		private static string Reverse(string s)
		{
			char[] chars = s.ToCharArray();
			Array.Reverse(chars);
			return new string(chars);
		}

		/// <summary>
		/// The weighted sum of a character's element widths, weight multiplier * 3^i (mod modulus) for
		/// element i.
		/// </summary>
		private static long WeightedSum(string widths, long multiplier, int modulus)
		{
			long sum = 0, weight = multiplier % modulus;
			foreach (char w in widths) {
				sum += (w - '0') * weight;
				weight = weight * 3 % modulus;
			}
			return sum;
		}

		#endregion

		#region DataBar-14 (Omnidirectional, Truncated, Stacked, Stacked Omnidirectional)

		/// <summary>
		/// The 46 element widths of a DataBar-14 symbol for the 14 GTIN digits (the check digit is not
		/// encoded): guard, left outer character, left finder, left inner character (reversed), right
		/// inner character, right finder (reversed), right outer character (reversed), guard.
		/// specialCaseStackedOmni is set when the right finder has value 3, whose stacked
		/// omnidirectional separator is drawn differently. linked sets the linkage flag of a symbol
		/// that carries a 2D composite component.
		/// </summary>
		public static string GetDatabarBarWidths(string verified, bool linked, out bool specialCaseStackedOmni)
		{
			specialCaseStackedOmni = false;
			if (verified.Length != 14 || !IsDigits(verified))
				return "-1";
			long value = long.Parse(verified.Substring(0, 13)) + (linked ? 10000000000000L : 0);
			long left = value / 4537077, right = value % 4537077;
			long[] characters = { left / 1597, left % 1597, right / 1597, right % 1597 };
			string[] widths = new string[4];
			long checksum = 0;
			for (int i = 0; i < 4; i++) {
				long v = characters[i];
				if (i % 2 == 0) {
					OutsideDataCharacteristics outside = new OutsideDataCharacteristics(v);
					v -= outside.SumOfPreviousGroups;
					widths[i] = Interleave(CalculateSubWidths(v / outside.EvenSubsetTotalValue, outside.OddSubsetModules, 4, outside.OddWidestElements, true),
						CalculateSubWidths(v % outside.EvenSubsetTotalValue, outside.EvenSubsetModules, 4, outside.EvenWidestElements, false));
				} else {
					InsideDataCharacteristics inside = new InsideDataCharacteristics(v);
					v -= inside.SumOfPreviousGroups;
					widths[i] = Interleave(CalculateSubWidths(v % inside.OddSubsetTotalValue, inside.OddSubsetModules, 4, inside.OddWidestElements, false),
						CalculateSubWidths(v / inside.OddSubsetTotalValue, inside.EvenSubsetModules, 4, inside.EvenWidestElements, true));
				}
				checksum += WeightedSum(widths[i], 1L << (2 * i), 79);
			}
			// Of the 81 finder pairs, (0, 8) and (8, 0) are not used.
			checksum %= 79;
			if (checksum >= 8)
				checksum++;
			if (checksum >= 72)
				checksum++;
			specialCaseStackedOmni = checksum % 9 == 3;
			return "11" + widths[0] + finderPatterns[checksum / 9] + Reverse(widths[1]) + widths[3]
				+ Reverse(finderPatterns[checksum % 9]) + Reverse(widths[2]) + "11";
		}

		#endregion

		#region DataBar Limited

		/// <summary>
		/// The 46 element widths of a DataBar Limited symbol: guard, left character, check character,
		/// right character, guard. The GTIN must start with 0 or 1. linked sets the linkage flag of a
		/// symbol that carries a 2D composite component.
		/// </summary>
		public static string GetDatabarLimitedBarWidths(string verified, bool linked)
		{
			if (verified.Length != 14 || !IsDigits(verified) || verified[0] > '1')
				return "-1";
			long value = long.Parse(verified.Substring(0, 13)) + (linked ? 2015133531096L : 0);
			string leftWidths = LimitedCharacter(value / 2013571), rightWidths = LimitedCharacter(value % 2013571);
			long checksum = (WeightedSum(leftWidths, 1, 89) + WeightedSum(rightWidths, 20, 89)) % 89;
			return "11" + leftWidths + limitedCheckCharacters[checksum] + rightWidths + "11";
		}

		private static string LimitedCharacter(long value)
		{
			LimitedDataCharacteristics group = new LimitedDataCharacteristics(value);
			value -= group.SumOfPreviousGroups;
			return Interleave(CalculateSubWidths(value / group.EvenSubsetTotalValue, group.OddSubsetModules, 7, group.OddWidestElements, true),
				CalculateSubWidths(value % group.EvenSubsetTotalValue, group.EvenSubsetModules, 7, group.EvenWidestElements, false));
		}

		#endregion

		#region DataBar Expanded

		/// <summary>
		/// The encodation method (ISO/IEC 24724 Table 10) for an element string from VerifyUserData:
		/// "0100" (01)+(3103), "0101" (01)+(3202/3203), "01100" (01)+(392x), "01101" (01)+(393x),
		/// "0111000" to "0111111" (01)+(310x/320x)+(11/13/15/17), "1" other data that starts with
		/// (01), and "00" any other. The compressed methods need a GTIN that starts with 9.
		/// </summary>
		public static string GetEncodationMethod(string verified)
		{
			if (verified.Length < 16 || !verified.StartsWith("01"))
				return "00";
			string rest = verified.Substring(16);
			if (verified[2] != '9' || rest.Length < 5 || rest[0] != '3')
				return "1";
			int weight = rest.Length >= 10 && IsDigits(rest.Substring(4, 6)) ? int.Parse(rest.Substring(4, 6)) : -1;
			string ai = rest.Substring(0, 4);
			if (rest.Length == 10 && ai == "3103" && weight <= 32767)
				return "0100";
			if (rest.Length == 10 && ((ai == "3202" && weight <= 9999) || (ai == "3203" && weight <= 22767)))
				return "0101";
			if ((ai.StartsWith("310") || ai.StartsWith("320")) && weight >= 0 && weight <= 99999 && rest.Length == 18 && "1357".IndexOf(rest[11]) >= 0
				&& rest[10] == '1' && IsDigits(rest.Substring(12)) && int.Parse(rest.Substring(14, 2)) >= 1 && int.Parse(rest.Substring(14, 2)) <= 12 && int.Parse(rest.Substring(16, 2)) <= 31)
				return "0111" + Convert.ToString((rest[11] - '1') + (ai[1] == '2' ? 1 : 0), 2).PadLeft(3, '0');
			if (ai.StartsWith("392") && ai[3] <= '3')
				return "01100";
			if (ai.StartsWith("393") && ai[3] <= '3' && rest.Length >= 7)
				return "01101";
			return "1";
		}

		/// <summary>
		/// The element widths of a DataBar Expanded symbol without its guards: per pair a left
		/// character, a finder and a right character (reversed), 21 widths a pair, the last pair
		/// perhaps without its right character. segmentsPerRow (rounded up to even; 22 for one row)
		/// keeps a stacked symbol's last row from holding a single character. numFinderPatterns is
		/// the number of pairs. linked sets the linkage flag of a symbol that carries a 2D composite
		/// component.
		/// </summary>
		public static string GetDatabarExpandedBarWidths(string verified, int segmentsPerRow, bool linked, out int numFinderPatterns)
		{
			numFinderPatterns = 0;
			string method = GetEncodationMethod(verified);
			StringBuilder bits = new StringBuilder((linked ? "1" : "0") + method);
			bool variableLength = method == "1" || method == "00" || method == "01100" || method == "01101";
			if (variableLength)
				bits.Append("00");
			string generalPurpose = verified;
			if (method != "00") {
				// The GTIN without its indicator and check digit, three digits to 10 bits.
				if (method == "1")
					bits.Append(Binary(verified[2] - '0', 4));
				for (int i = 3; i < 15; i += 3)
					bits.Append(Binary(int.Parse(verified.Substring(i, 3)), 10));
				generalPurpose = verified.Substring(16);
			}
			if (method == "0100" || method == "0101") {
				bits.Append(Binary(int.Parse(generalPurpose.Substring(4, 6)) + (generalPurpose[3] == '3' && method == "0101" ? 10000 : 0), 15));
				generalPurpose = "";
			} else if (method.StartsWith("0111")) {
				bits.Append(Binary((generalPurpose[3] - '0') * 100000 + int.Parse(generalPurpose.Substring(4, 6)), 20));
				string date = generalPurpose.Substring(12, 6);
				bits.Append(Binary(int.Parse(date.Substring(0, 2)) * 384 + (int.Parse(date.Substring(2, 2)) - 1) * 32 + int.Parse(date.Substring(4, 2)), 16));
				generalPurpose = "";
			} else if (method == "01100" || method == "01101") {
				bits.Append(Binary(generalPurpose[3] - '0', 2));
				if (method == "01101")
					bits.Append(Binary(int.Parse(generalPurpose.Substring(4, 3)), 10));
				generalPurpose = generalPurpose.Substring(method == "01101" ? 7 : 4);
			}
			int charactersPerRow = segmentsPerRow < 2 || segmentsPerRow > 22 ? 22 : segmentsPerRow + (segmentsPerRow & 1);
			bool numericLast;
			bits.Append(CompositeBarcode.CompactGeneralPurposeField(generalPurpose, bits.Length, out numericLast));
			if (numericLast && generalPurpose.Length > 0 && generalPurpose[generalPurpose.Length - 1] != FNC1 && bits.Length >= 7
				&& Convert.ToInt32(bits.ToString(bits.Length - 7, 7), 2) % 11 == 7) {
				// A last lone digit was written with FNC1 in 7 bits; where only 4 to 6 bits of the
				// last character are left it goes into 4 bits as digit + 1 instead.
				int before = bits.Length - 7;
				int room = 12 * (SymbolCharacters(before, charactersPerRow) - 1) - before;
				if (room >= 4 && room <= 6) {
					int digit = (Convert.ToInt32(bits.ToString(before, 7), 2) - 18) / 11;
					bits.Length = before;
					bits.Append(Binary(digit + 1, 4));
				}
			}
			if (bits.Length > 252)
				return "-1";
			int symbolCharacters = SymbolCharacters(bits.Length, charactersPerRow);
			int padding = 12 * (symbolCharacters - 1) - bits.Length;
			StringBuilder pad = new StringBuilder(numericLast ? "0000" : "");
			while (pad.Length < padding)
				pad.Append("00100");
			bits.Append(pad.ToString(0, padding));
			if (variableLength) {
				// The variable length field: odd number of symbol characters, more than 14.
				bits[1 + method.Length] = (symbolCharacters & 1) == 1 ? '1' : '0';
				bits[2 + method.Length] = symbolCharacters > 14 ? '1' : '0';
			}

			int dataCharacters = symbolCharacters - 1;
			int pairs = (symbolCharacters + 1) / 2;
			string sequence = finderSequences[pairs - 2];
			string[] characters = new string[symbolCharacters];
			long checksum = 0;
			for (int i = 0; i < dataCharacters; i++) {
				characters[i + 1] = ExpandedCharacter(Convert.ToInt32(bits.ToString(12 * i, 12), 2));
				int pair = (i + 1) / 2;
				int row = 4 * (sequence[pair] - 'A') + 2 * (pair & 1) + (i + 1) % 2 - 1;
				checksum += WeightedSum(characters[i + 1], ModPower(3, 8 * row, 211), 211);
			}
			characters[0] = ExpandedCharacter(211 * (symbolCharacters - 4) + (int)(checksum % 211));
			StringBuilder widths = new StringBuilder();
			for (int pair = 0; pair < pairs; pair++) {
				string finder = expandedFinderPatterns[sequence[pair] - 'A'];
				widths.Append(characters[2 * pair]).Append((pair & 1) == 1 ? Reverse(finder) : finder);
				if (2 * pair + 1 < symbolCharacters)
					widths.Append(Reverse(characters[2 * pair + 1]));
			}
			numFinderPatterns = pairs;
			return widths.ToString();
		}

		/// <summary>
		/// The number of symbol characters (check character included) for a bit count: at least 4,
		/// and never one alone in a stacked symbol's last row.
		/// </summary>
		private static int SymbolCharacters(int bitCount, int charactersPerRow)
		{
			int characters = (bitCount + 11) / 12 + 1;
			if (characters % charactersPerRow == 1)
				characters++;
			return Math.Max(characters, 4);
		}

		private static string ExpandedCharacter(int value)
		{
			ExpandedDataCharacteristics group = new ExpandedDataCharacteristics(value);
			value -= group.SumOfPreviousGroups;
			return Interleave(CalculateSubWidths(value / group.EvenSubsetTotalValue, group.OddSubsetModules, 4, group.OddWidestElements, false),
				CalculateSubWidths(value % group.EvenSubsetTotalValue, group.EvenSubsetModules, 4, group.EvenWidestElements, true));
		}

		private static string Binary(int value, int bits)
		{
			return Convert.ToString(value, 2).PadLeft(bits, '0');
		}

		private static long ModPower(long b, int exponent, int modulus)
		{
			long result = 1;
			for (int i = 0; i < exponent; i++)
				result = result * b % modulus;
			return result;
		}

		#endregion
	}
}
