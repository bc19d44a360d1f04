using System;
using System.Collections.Generic;

namespace MidaDex.NetStandard.MaxiCode.FontEncoder
{
	/// <summary>
	///	Encodes data into a MaxiCode symbol (ISO/IEC 16023): 144 six-bit codewords laid out on the
	///	33 row by 30 column hexagonal grid around the bullseye.
	/// </summary>
	/// <remarks>
	/// Codewords 0-9 are the primary message and 10-19 its check words. The secondary message
	/// follows from codeword 20: 84 data and 40 check words (standard error correction, modes 2,
	/// 3, 4 and 6) or 68 data and 56 check words (enhanced error correction, mode 5), split into
	/// an even and an odd interleave. Bad data throws an ArgumentException.
	/// </remarks>
	public class MaxiCodeEncoder
	{
		/// <summary>
		/// Rows and columns of the module grid. Odd rows sit half a module to the right and use
		/// only 29 of their 30 places.
		/// </summary>
		public const int Rows = 33;
		public const int Columns = 30;

		/// <summary>
		/// Value in the grid table below of a place that is always dark. 0 and above is a bit
		/// number: codeword bit/6, with bit 0 of each codeword its most significant (value 32);
		/// -1 is always light and -3 is no module (the bullseye's area and the odd rows' last place).
		/// </summary>
		public const int FixedDark = -2;

		#region "Code sets"
		// Characters of code sets A to E, 64 values each (ISO/IEC 16023 table 2). Special values
		// stand in for the function characters, marked below with the constants beneath.
		private const char PAD = '\uFFFC', NS = '\uFFFB', ECI = '\uFFFA', LOCK = '\uFFF9';
		private const char LATCHA = '\uFFF7', LATCHB = '\uFFF8', SHIFTA = '\uFFF0', SHIFTB = '\uFFF1';
		private const char SHIFTC = '\uFFF2', SHIFTD = '\uFFF3', SHIFTE = '\uFFF4';
		private const char SHIFT2A = '\uFFF5', SHIFT3A = '\uFFF6';

		private static readonly string[] CodeSets =
		{
			// Set A: upper case, digits and common punctuation.
			"\rABCDEFGHIJKLMNOPQRSTUVWXYZ" + ECI + "\u001C\u001D\u001E" + NS + " " + PAD
				+ "\"#$%&'()*+,-./0123456789:" + SHIFTB + SHIFTC + SHIFTD + SHIFTE + LATCHB,
			// Set B: lower case and the remaining punctuation.
			"`abcdefghijklmnopqrstuvwxyz" + ECI + "\u001C\u001D\u001E" + NS + "{" + PAD
				+ "}~\u007F;<=>?[\\]^_ ,./:@!|" + PAD + SHIFT2A + SHIFT3A + PAD
				+ SHIFTA + SHIFTC + SHIFTD + SHIFTE + LATCHA,
			// Set C: accented capitals and Latin-1 symbols.
			"\u00C0\u00C1\u00C2\u00C3\u00C4\u00C5\u00C6\u00C7\u00C8\u00C9\u00CA\u00CB\u00CC\u00CD"
				+ "\u00CE\u00CF\u00D0\u00D1\u00D2\u00D3\u00D4\u00D5\u00D6\u00D7\u00D8\u00D9\u00DA"
				+ ECI + "\u001C\u001D\u001E" + NS
				+ "\u00DB\u00DC\u00DD\u00DE\u00DF\u00AA\u00AC\u00B1\u00B2\u00B3\u00B5\u00B9\u00BA\u00BC\u00BD\u00BE"
				+ "\u0080\u0081\u0082\u0083\u0084\u0085\u0086\u0087\u0088\u0089"
				+ LATCHA + " " + LOCK + SHIFTD + SHIFTE + LATCHB,
			// Set D: accented lower case and Latin-1 symbols.
			"\u00E0\u00E1\u00E2\u00E3\u00E4\u00E5\u00E6\u00E7\u00E8\u00E9\u00EA\u00EB\u00EC\u00ED"
				+ "\u00EE\u00EF\u00F0\u00F1\u00F2\u00F3\u00F4\u00F5\u00F6\u00F7\u00F8\u00F9\u00FA"
				+ ECI + "\u001C\u001D\u001E" + NS
				+ "\u00FB\u00FC\u00FD\u00FE\u00FF\u00A1\u00A8\u00AB\u00AF\u00B0\u00B4\u00B7\u00B8\u00BB\u00BF"
				+ "\u008A\u008B\u008C\u008D\u008E\u008F\u0090\u0091\u0092\u0093\u0094"
				+ LATCHA + " " + SHIFTC + LOCK + SHIFTE + LATCHB,
			// Set E: control characters and the rest of Latin-1.
			"\u0000\u0001\u0002\u0003\u0004\u0005\u0006\u0007\u0008\u0009\n\u000B\u000C\r"
				+ "\u000E\u000F\u0010\u0011\u0012\u0013\u0014\u0015\u0016\u0017\u0018\u0019\u001A"
				+ ECI + PAD + PAD + "\u001B" + NS + "\u001C\u001D\u001E\u001F"
				+ "\u009F\u00A0\u00A2\u00A3\u00A4\u00A5\u00A6\u00A7\u00A9\u00AD\u00AE\u00B6"
				+ "\u0095\u0096\u0097\u0098\u0099\u009A\u009B\u009C\u009D\u009E"
				+ LATCHA + " " + SHIFTC + SHIFTD + LOCK + LATCHB
		};

		private const int SetA = 0, SetB = 1, SetC = 2, SetD = 3, SetE = 4;
		#endregion

		#region "Module map"
		// Bit number of every grid place, row by row (ISO/IEC 16023 annex: symbol character
		// placement). The two dark places at the top right and the dark and light places around
		// the bullseye show the symbol's orientation.
		private static readonly short[] ModuleMap =
		{
			121,120,127,126,133,132,139,138,145,144,151,150,157,156,163,162,169,168,175,174,181,180,187,186,193,192,199,198,-2,-2,
			123,122,129,128,135,134,141,140,147,146,153,152,159,158,165,164,171,170,177,176,183,182,189,188,195,194,201,200,816,-3,
			125,124,131,130,137,136,143,142,149,148,155,154,161,160,167,166,173,172,179,178,185,184,191,190,197,196,203,202,818,817,
			283,282,277,276,271,270,265,264,259,258,253,252,247,246,241,240,235,234,229,228,223,222,217,216,211,210,205,204,819,-3,
			285,284,279,278,273,272,267,266,261,260,255,254,249,248,243,242,237,236,231,230,225,224,219,218,213,212,207,206,821,820,
			287,286,281,280,275,274,269,268,263,262,257,256,251,250,245,244,239,238,233,232,227,226,221,220,215,214,209,208,822,-3,
			289,288,295,294,301,300,307,306,313,312,319,318,325,324,331,330,337,336,343,342,349,348,355,354,361,360,367,366,824,823,
			291,290,297,296,303,302,309,308,315,314,321,320,327,326,333,332,339,338,345,344,351,350,357,356,363,362,369,368,825,-3,
			293,292,299,298,305,304,311,310,317,316,323,322,329,328,335,334,341,340,347,346,353,352,359,358,365,364,371,370,827,826,
			409,408,403,402,397,396,391,390,79,78,-2,-2,13,12,37,36,2,-1,44,43,109,108,385,384,379,378,373,372,828,-3,
			411,410,405,404,399,398,393,392,81,80,40,-2,15,14,39,38,3,-1,-1,45,111,110,387,386,381,380,375,374,830,829,
			413,412,407,406,401,400,395,394,83,82,41,-3,-3,-3,-3,-3,5,4,47,46,113,112,389,388,383,382,377,376,831,-3,
			415,414,421,420,427,426,103,102,55,54,16,-3,-3,-3,-3,-3,-3,-3,20,19,85,84,433,432,439,438,445,444,833,832,
			417,416,423,422,429,428,105,104,57,56,-3,-3,-3,-3,-3,-3,-3,-3,22,21,87,86,435,434,441,440,447,446,834,-3,
			419,418,425,424,431,430,107,106,59,58,-3,-3,-3,-3,-3,-3,-3,-3,-3,23,89,88,437,436,443,442,449,448,836,835,
			481,480,475,474,469,468,48,-2,30,-3,-3,-3,-3,-3,-3,-3,-3,-3,-3,0,53,52,463,462,457,456,451,450,837,-3,
			483,482,477,476,471,470,49,-1,-2,-3,-3,-3,-3,-3,-3,-3,-3,-3,-3,-3,-2,-1,465,464,459,458,453,452,839,838,
			485,484,479,478,473,472,51,50,31,-3,-3,-3,-3,-3,-3,-3,-3,-3,-3,1,-2,42,467,466,461,460,455,454,840,-3,
			487,486,493,492,499,498,97,96,61,60,-3,-3,-3,-3,-3,-3,-3,-3,-3,26,91,90,505,504,511,510,517,516,842,841,
			489,488,495,494,501,500,99,98,63,62,-3,-3,-3,-3,-3,-3,-3,-3,28,27,93,92,507,506,513,512,519,518,843,-3,
			491,490,497,496,503,502,101,100,65,64,17,-3,-3,-3,-3,-3,-3,-3,18,29,95,94,509,508,515,514,521,520,845,844,
			559,558,553,552,547,546,541,540,73,72,32,-3,-3,-3,-3,-3,-3,10,67,66,115,114,535,534,529,528,523,522,846,-3,
			561,560,555,554,549,548,543,542,75,74,-2,-1,7,6,35,34,11,-2,69,68,117,116,537,536,531,530,525,524,848,847,
			563,562,557,556,551,550,545,544,77,76,-2,33,9,8,25,24,-1,-2,71,70,119,118,539,538,533,532,527,526,849,-3,
			565,564,571,570,577,576,583,582,589,588,595,594,601,600,607,606,613,612,619,618,625,624,631,630,637,636,643,642,851,850,
			567,566,573,572,579,578,585,584,591,590,597,596,603,602,609,608,615,614,621,620,627,626,633,632,639,638,645,644,852,-3,
			569,568,575,574,581,580,587,586,593,592,599,598,605,604,611,610,617,616,623,622,629,628,635,634,641,640,647,646,854,853,
			727,726,721,720,715,714,709,708,703,702,697,696,691,690,685,684,679,678,673,672,667,666,661,660,655,654,649,648,855,-3,
			729,728,723,722,717,716,711,710,705,704,699,698,693,692,687,686,681,680,675,674,669,668,663,662,657,656,651,650,857,856,
			731,730,725,724,719,718,713,712,707,706,701,700,695,694,689,688,683,682,677,676,671,670,665,664,659,658,653,652,858,-3,
			733,732,739,738,745,744,751,750,757,756,763,762,769,768,775,774,781,780,787,786,793,792,799,798,805,804,811,810,860,859,
			735,734,741,740,747,746,753,752,759,758,765,764,771,770,777,776,783,782,789,788,795,794,801,800,807,806,813,812,861,-3,
			737,736,743,742,749,748,755,754,761,760,767,766,773,772,779,778,785,784,791,790,797,796,803,802,809,808,815,814,863,862
		};
		#endregion

		private bool[,] modules = new bool[Rows, Columns];

		/// <summary>
		/// Dark modules of the last Encode call, [row, column]. The bullseye is not part of it.
		/// </summary>
		public bool[,] Modules
		{
			get { return modules; }
		}

		/// <summary>
		/// Encodes data in the given mode. Modes 2 and 3 put the postal code, country and class
		/// of service in the primary message and data in the secondary message; modes 4, 5 and 6
		/// spread data over both. With applyTilde, "~dNNN" stands for the character with code NNN.
		/// </summary>
		public void Encode(string data, EncodingModes mode, bool applyTilde, string zipCode, string countryCode, string serviceClass)
		{
			if (applyTilde)
				data = MidaDex.Windows.Forms.AztecBarcode.AztecBarcodeEncoder.ProcessTilde(data);

			int modeNumber = (int)mode + 2;
			bool structured = mode == EncodingModes.Mode2 || mode == EncodingModes.Mode3;
			int secondaryData = mode == EncodingModes.Mode5 ? 68 : 84;
			int[] cw = new int[144];

			// Message characters: 84 in the secondary message for modes 2 and 3, otherwise 9 in
			// the primary message followed by the secondary message's data.
			int messageLength = structured ? secondaryData : 9 + secondaryData;
			int endSet;
			List<int> message = EncodeText(data, out endSet);
			if (message.Count > messageLength)
				throw new ArgumentException("Data too long for MaxiCode " + mode + ": " + message.Count + " codewords, at most " + messageLength + ".");
			// Code sets A and B pad with value 33; after a lock in C, D or E a latch to A comes first.
			if (message.Count < messageLength && endSet > SetB)
				message.Add(58);
			while (message.Count < messageLength)
				message.Add(33);

			if (structured)
			{
				SetPrimaryMessage(cw, modeNumber, zipCode, countryCode, serviceClass);
				for (int i = 0; i < secondaryData; i++)
					cw[20 + i] = message[i];
			}
			else
			{
				cw[0] = modeNumber;
				for (int i = 0; i < 9; i++)
					cw[1 + i] = message[i];
				for (int i = 0; i < secondaryData; i++)
					cw[20 + i] = message[9 + i];
			}

			// Primary check words over codewords 0-9; the secondary message's two interleaves
			// (even and odd places from codeword 20) each get half of the secondary check words.
			ReedSolomon.AddCheckWords(cw, 0, 10, 10, 1);
			int secondaryCheck = 124 - secondaryData;
			ReedSolomon.AddCheckWords(cw, 20, secondaryData / 2, secondaryCheck / 2, 2);
			ReedSolomon.AddCheckWords(cw, 21, secondaryData / 2, secondaryCheck / 2, 2);

			modules = new bool[Rows, Columns];
			for (int r = 0; r < Rows; r++)
			{
				for (int c = 0; c < Columns; c++)
				{
					int bit = ModuleMap[r * Columns + c];
					if (bit >= 0)
						modules[r, c] = (cw[bit / 6] & (1 << (5 - bit % 6))) != 0;
					else
						modules[r, c] = bit == FixedDark;
				}
			}
		}

		/// <summary>
		/// The structured carrier message of modes 2 and 3: a 36-bit postal code field (mode 2: 30
		/// bits of number and 6 of digit count; mode 3: six set A characters), a 10-bit country
		/// code and a 10-bit class of service, packed around the mode in codewords 0-9.
		/// </summary>
		private static void SetPrimaryMessage(int[] cw, int modeNumber, string zipCode, string countryCode, string serviceClass)
		{
			long postal = 0;
			if (modeNumber == 2)
			{
				if (zipCode.Length < 1 || zipCode.Length > 9 || !IsDigits(zipCode))
					throw new ArgumentException("Mode 2 needs a numeric postal code of 1 to 9 digits.");
				postal = ((long)zipCode.Length << 30) | long.Parse(zipCode);
			}
			else
			{
				zipCode = zipCode.ToUpperInvariant();
				if (zipCode.Length < 1 || zipCode.Length > 6)
					throw new ArgumentException("Mode 3 needs a postal code of 1 to 6 characters.");
				// Set A characters, padded with spaces to six.
				zipCode = zipCode.PadRight(6);
				for (int i = 0; i < 6; i++)
				{
					int value = CodeSets[SetA].IndexOf(zipCode[i]);
					if (value < 0 || value > 58 || value == 27 || value == 31 || value == 33)
						throw new ArgumentException("Mode 3 postal code character '" + zipCode[i] + "' is not in code set A.");
					postal = (postal << 6) | (long)value;
				}
			}
			int country = ThreeDigits(countryCode, "country code");
			int service = ThreeDigits(serviceClass, "service class");

			cw[0] = (int)((postal & 3) << 4) | modeNumber;
			cw[1] = (int)(postal >> 2) & 63;
			cw[2] = (int)(postal >> 8) & 63;
			cw[3] = (int)(postal >> 14) & 63;
			cw[4] = (int)(postal >> 20) & 63;
			cw[5] = (int)(postal >> 26) & 63;
			cw[6] = ((country & 3) << 4) | (int)((postal >> 32) & 15);
			cw[7] = (country >> 2) & 63;
			cw[8] = ((service & 15) << 2) | (country >> 8);
			cw[9] = (service >> 4) & 63;
		}

		private static int ThreeDigits(string value, string name)
		{
			if (value == null || value.Length < 1 || value.Length > 3 || !IsDigits(value))
				throw new ArgumentException("The " + name + " must be 1 to 3 digits.");
			return int.Parse(value);
		}

		private static bool IsDigits(string s)
		{
			foreach (char c in s)
			{
				if (c < '0' || c > '9')
					return false;
			}
			return true;
		}

		#region "Text to codewords"
		/// <summary>
		/// Turns text into codeword values. It starts in code set A, uses the numeric shift for
		/// runs of nine digits, shifts for a character or three and latches (or locks, for sets C
		/// to E) for longer runs. endSet is the code set in force at the end.
		/// </summary>
		private static List<int> EncodeText(string text, out int endSet)
		{
			List<int> output = new List<int>();
			int set = SetA;
			int i = 0;
			while (i < text.Length)
			{
				// Nine digits in a row go as NS and five codewords holding a 30-bit number.
				if (i + 9 <= text.Length && IsDigits(text.Substring(i, 9)))
				{
					int number = int.Parse(text.Substring(i, 9));
					output.Add(31);
					for (int k = 4; k >= 0; k--)
						output.Add((number >> (6 * k)) & 63);
					i += 9;
					continue;
				}

				char ch = text[i];
				int inSet = Find(set, ch);
				if (inSet >= 0)
				{
					output.Add(inSet);
					i++;
					continue;
				}

				int target = SetOf(ch);
				if (target < 0)
					throw new ArgumentException("Character U+" + ((int)ch).ToString("X4") + " cannot be encoded in MaxiCode.");
				int run = RunLength(text, i, target);

				if (target == SetA && set == SetB)
				{
					// Set B shifts to A for one, two or three characters; a longer run latches.
					if (run == 1) output.Add(59);
					else if (run == 2) output.Add(56);
					else if (run == 3) output.Add(57);
					else
					{
						output.Add(63);
						set = SetA;
						run = 1;
					}
					for (int k = 0; k < run; k++)
						output.Add(Find(SetA, text[i + k]));
					i += run;
					continue;
				}

				if (target <= SetB)
				{
					if (set == SetA && run == 1)
					{
						// Shift B for one character.
						output.Add(59);
						output.Add(Find(SetB, ch));
						i++;
						continue;
					}
					// Set A latches to B with 63; sets C, D and E latch to A with 58 and to B with 63.
					output.Add(target == SetA ? 58 : 63);
					set = target;
					continue;
				}

				// Sets C, D and E: shift from the current set for one character, otherwise shift
				// and then lock with the set's own shift value.
				output.Add(ShiftValue(set, target));
				if (run == 1)
				{
					output.Add(Find(target, ch));
					i++;
					continue;
				}
				output.Add(ShiftValue(target, target));
				set = target;
			}
			endSet = set;
			return output;
		}

		/// <summary>
		/// Value of ch in the set, or -1. Function characters are never matched.
		/// </summary>
		private static int Find(int set, char ch)
		{
			if (ch >= '\uFFF0')
				return -1;
			return CodeSets[set].IndexOf(ch);
		}

		/// <summary>
		/// First code set (A to E) holding ch, or -1.
		/// </summary>
		private static int SetOf(char ch)
		{
			for (int s = SetA; s <= SetE; s++)
			{
				if (Find(s, ch) >= 0)
					return s;
			}
			return -1;
		}

		/// <summary>
		/// How many characters from start are in the set, counting no further than a run of nine
		/// digits (which goes by numeric shift instead).
		/// </summary>
		private static int RunLength(string text, int start, int set)
		{
			int n = 0;
			while (start + n < text.Length && Find(set, text[start + n]) >= 0)
			{
				if (n > 0 && start + n + 9 <= text.Length && IsDigits(text.Substring(start + n, 9)))
					break;
				n++;
			}
			return n;
		}

		/// <summary>
		/// Value that shifts from one set to another (60, 61, 62 for C, D, E); shifting from a
		/// set to itself is its lock.
		/// </summary>
		private static int ShiftValue(int from, int to)
		{
			return 58 + to;
		}
		#endregion

		/// <summary>
		/// Reed-Solomon check words over GF(64) with the field polynomial x^6 + x + 1 (67) and
		/// generator roots alpha^1 to alpha^n, as in 004's Aztec encoder for its 6-bit words.
		/// </summary>
		internal static class ReedSolomon
		{
			private const int Field = 64;
			private const int Poly = 67;
			private static readonly int[] log = new int[Field];
			private static readonly int[] alog = new int[Field];

			static ReedSolomon()
			{
				alog[0] = 1;
				for (int i = 1; i < Field; i++)
				{
					alog[i] = alog[i - 1] * 2;
					if (alog[i] >= Field)
						alog[i] ^= Poly;
					log[alog[i]] = i;
				}
			}

			private static int Prod(int x, int y)
			{
				if (x == 0 || y == 0)
					return 0;
				return alog[(log[x] + log[y]) % (Field - 1)];
			}

			/// <summary>
			/// Reads ndata words from cw at start, start+step, ... and writes ncheck check words
			/// after them on the same step, highest power first.
			/// </summary>
			public static void AddCheckWords(int[] cw, int start, int ndata, int ncheck, int step)
			{
				// Generator polynomial: gen[k] is the coefficient of x^k, gen[ncheck] = 1.
				int[] gen = new int[ncheck + 1];
				gen[0] = 1;
				for (int i = 1; i <= ncheck; i++)
				{
					gen[i] = gen[i - 1];
					for (int j = i - 1; j >= 1; j--)
						gen[j] = gen[j - 1] ^ Prod(gen[j], alog[i]);
					gen[0] = Prod(gen[0], alog[i]);
				}

				// Division by the generator; check[0] holds the highest power of the remainder.
				int[] check = new int[ncheck + 1];
				for (int i = 0; i < ndata; i++)
				{
					int c = check[0] ^ cw[start + i * step];
					for (int j = 0; j < ncheck; j++)
						check[j] = check[j + 1] ^ Prod(c, gen[ncheck - j - 1]);
				}
				for (int j = 0; j < ncheck; j++)
					cw[start + (ndata + j) * step] = check[j];
			}
		}
	}
}
