using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;

[assembly: InternalsVisibleTo("MidaDex.Tests")]

namespace MidaDex
{
	/// <summary>
	/// The PDF417 symbol (ISO/IEC 15438): compaction of the data into codewords, Macro PDF417
	/// control block, Reed-Solomon error correction over GF(929), row layout with row indicators,
	/// start and stop patterns, and painting of the rows on a Graphics. The PDF417Barcode control
	/// and the DataBar controls build their PDF417 symbols with this one class.
	/// </summary>
	/// <remarks>SymbolWidth and SymbolHeight are in modules; a row is XtoYRatio modules high.
	/// Encoding errors (characters above 255, data too long, bad sizes) throw an ArgumentException.</remarks>
	public class PDF417
	{
		/// <summary>
		/// Binary puts every character in byte compaction. Text uses text compaction and switches to
		/// numeric compaction for 13 digits or more in a row and to byte compaction for other
		/// characters. Numeric is Text with every run of digits in numeric compaction.
		/// </summary>
		public enum PDF417Modes
		{
			Binary,
			Text,
			Numeric
		}

		/// <summary>
		/// Automatic picks the level that ISO/IEC 15438 recommends for the number of data codewords.
		/// Level n adds 2^(n+1) error-correction codewords.
		/// </summary>
		public enum ErrorCorrectionLevels
		{
			Automatic = -1,
			Level_0 = 0,
			Level_1 = 1,
			Level_2 = 2,
			Level_3 = 3,
			Level_4 = 4,
			Level_5 = 5,
			Level_6 = 6,
			Level_7 = 7,
			Level_8 = 8
		}

		internal const int TextLatch = 900;
		internal const int ByteLatch = 901;
		internal const int NumericLatch = 902;
		internal const int CompositeLinkFlag = 920;
		internal const int MacroTerminator = 922;
		internal const int ByteLatchMultipleOfSix = 924;
		internal const int MacroControlBlock = 928;

		// 81111113 and 711311121 as modules, a set bit for a bar.
		const int StartPattern = 0x1fea8;
		const int StopPattern = 0x3fa29;

		#region "Settings"
		internal string Data = "";
		internal bool ApplyTilde = false;
		internal PDF417Modes Mode = PDF417Modes.Text;
		internal float ModulePixels = 1f;
		internal double XtoYRatio = 3;
		internal bool Truncated = false;
		internal Color ForeColor = Color.Black;
		internal Color BackColor = Color.White;
		internal bool IsComposite = false;
		internal int ErrorCorrectionLevel = -1;
		internal int Columns = 0;
		internal int Rows = 0;
		internal bool MacroPDF = false;
		internal int MacroSegmentIndex = 0;
		internal int MacroFileID = 0;
		internal bool MacroLastSegment = false;
		float leftMarginPixels = 0;
		float topMarginPixels = 0;
		Graphics pdfGraphics = null;
		#endregion

		#region "Results of Encode"
		/// <summary>
		/// Codewords of the symbol in reading order: length descriptor, data, pad, macro block,
		/// then error correction.
		/// </summary>
		internal int[] Codewords = new int[0];
		internal int RowCount = 0;
		internal int ColumnCount = 0;
		internal int LevelUsed = 0;
		/// <summary>
		/// One entry a row: the modules of that row from the start pattern to the stop pattern, true for a bar.
		/// </summary>
		internal bool[][] Modules = new bool[0][];
		#endregion

		/// <summary>
		/// An empty symbol; set the settings and call Encode.
		/// </summary>
		public PDF417()
		{
		}

		/// <summary>
		/// Encodes the data at once, for a symbol whose top left corner is at (left, top) in pixels.
		/// </summary>
		/// <param name="isComposite">The data is a string of '0' and '1' bits (the CC-C part of a GS1
		/// composite), encoded after the 920 linkage codeword.</param>
		public PDF417(float top, float left, string data, bool applyTilde, PDF417Modes mode, float xDimensionPixels, double xToYRatio, bool truncate, Color foreColor, Color backColor, bool isComposite, ErrorCorrectionLevels ecLevel, int columns)
		{
			topMarginPixels = top;
			leftMarginPixels = left;
			Data = data;
			ApplyTilde = applyTilde;
			Mode = mode;
			ModulePixels = xDimensionPixels;
			XtoYRatio = xToYRatio;
			Truncated = truncate;
			ForeColor = foreColor;
			BackColor = backColor;
			IsComposite = isComposite;
			ErrorCorrectionLevel = (int)ecLevel;
			Columns = columns;
			Encode();
		}

		/// <summary>
		/// As the form above; a caption above the symbol moves it down by captionHeight plus captionSpacing.
		/// </summary>
		public PDF417(float top, float left, string data, bool applyTilde, PDF417Modes mode, float xDimensionPixels, double xToYRatio, bool truncate, Color foreColor, Color backColor, bool isComposite, ErrorCorrectionLevels ecLevel, int columns, string captionAbove, float captionHeight, float captionSpacing)
			: this(top, left, data, applyTilde, mode, xDimensionPixels, xToYRatio, truncate, foreColor, backColor, isComposite, ecLevel, columns)
		{
			if (captionAbove != null && captionAbove != "")
			{
				topMarginPixels += captionHeight + captionSpacing;
			}
		}

		#region "Public members"
		/// <summary>
		/// Width of the symbol in modules, start and stop patterns included.
		/// </summary>
		public float SymbolWidth
		{
			get
			{
				return RowCount == 0 ? 0 : Modules[0].Length;
			}
		}

		/// <summary>
		/// Height of the symbol in modules: rows times XtoYRatio.
		/// </summary>
		public float SymbolHeight
		{
			get
			{
				return (float)(RowCount * XtoYRatio);
			}
		}

		public float LeftMarginPixels
		{
			get
			{
				return leftMarginPixels;
			}
			set
			{
				leftMarginPixels = value;
			}
		}

		public float TopMarginPixels
		{
			get
			{
				return topMarginPixels;
			}
			set
			{
				topMarginPixels = value;
			}
		}

		/// <summary>
		/// The Graphics that DrawPDF417Barcode() paints on.
		/// </summary>
		public Graphics PDFGraphics
		{
			get
			{
				return pdfGraphics;
			}
			set
			{
				pdfGraphics = value;
			}
		}

		public void DrawPDF417Barcode()
		{
			DrawPDF417Barcode(pdfGraphics);
		}

		/// <summary>
		/// Paints the bars of each row in ForeColor, one module ModulePixels wide and a row
		/// ModulePixels * XtoYRatio high, from (LeftMarginPixels, TopMarginPixels). The spaces are
		/// left as they are.
		/// </summary>
		public void DrawPDF417Barcode(Graphics grfx)
		{
			PaintRows(grfx, Modules, leftMarginPixels, topMarginPixels, ModulePixels, (float)(ModulePixels * XtoYRatio), ForeColor);
		}

		/// <summary>
		/// Paints the bars of the rows of modules from (leftMarginPixels, topMarginPixels); MicroPDF417 paints with it too.
		/// </summary>
		internal static void PaintRows(Graphics grfx, bool[][] Modules, float leftMarginPixels, float topMarginPixels, float ModulePixels, float rowHeight, Color ForeColor)
		{
			SolidBrush barBrush = new SolidBrush(ForeColor);
			for (int row = 0; row < Modules.Length; row++)
			{
				bool[] line = Modules[row];
				int x = 0;
				while (x < line.Length)
				{
					if (!line[x])
					{
						x++;
						continue;
					}
					int start = x;
					while (x < line.Length && line[x])
					{
						x++;
					}
					grfx.FillRectangle(barBrush, leftMarginPixels + start * ModulePixels, topMarginPixels + row * rowHeight, (x - start) * ModulePixels, rowHeight);
				}
			}
			barBrush.Dispose();
		}
		#endregion

		#region "Tilde"
		/// <summary>
		/// "~ddd" becomes the character of code ddd and "~mNN" a MOD10 digit, by the rules of
		/// FontEncoder.ProcessTilde, which the linear and Data Matrix controls use too: "A~009B" is
		/// "A", tab, "B". A code above 255 is then refused by the encoder.
		/// </summary>
		internal static string ProcessTilde(string data)
		{
			// FontEncoder gives null for empty data.
			return new MidaDex.NetAssembly.FontEncoder().ProcessTilde(data) ?? "";
		}
		#endregion

		#region "Encode"
		/// <summary>
		/// Builds Codewords and Modules from the settings.
		/// </summary>
		public void Encode()
		{
			string text = Data == null ? "" : Data;
			if (ApplyTilde)
			{
				text = ProcessTilde(text);
			}

			List<int> data = new List<int>();
			if (IsComposite)
			{
				data.Add(CompositeLinkFlag);
				EncodeBytes(BitsToBytes(text), data);
			}
			else
			{
				HighLevelEncode(text, Mode, data);
			}
			List<int> macro = MacroPDF ? MacroBlock(MacroSegmentIndex, MacroFileID, MacroLastSegment) : new List<int>();

			// The length descriptor counts itself.
			int needed = 1 + data.Count + macro.Count;
			int level = ErrorCorrectionLevel;
			if (level < 0 || level > 8)
			{
				level = RecommendedLevel(needed);
			}
			int ecCount = 2 << level;
			if (needed + ecCount > 928)
			{
				throw new ArgumentException("The data is too long for a PDF417 symbol: " + needed + " data and " + ecCount + " error-correction codewords, 928 at most.");
			}

			int cols;
			int rows;
			ChooseSize(needed + ecCount, out cols, out rows);

			// Pad codewords (900) go between the data and the macro block.
			int dataLength = cols * rows - ecCount;
			List<int> all = new List<int>();
			all.Add(dataLength);
			all.AddRange(data);
			while (all.Count + macro.Count < dataLength)
			{
				all.Add(TextLatch);
			}
			all.AddRange(macro);
			all.AddRange(ErrorCorrection(all, level));

			Codewords = all.ToArray();
			RowCount = rows;
			ColumnCount = cols;
			LevelUsed = level;
			Modules = LayRows(Codewords, rows, cols, level, Truncated);
		}

		/// <summary>
		/// Recommended levels of ISO/IEC 15438 by the number of data codewords.
		/// </summary>
		internal static int RecommendedLevel(int dataCodewords)
		{
			if (dataCodewords <= 40)
			{
				return 2;
			}
			if (dataCodewords <= 160)
			{
				return 3;
			}
			if (dataCodewords <= 320)
			{
				return 4;
			}
			return 5;
		}

		/// <summary>
		/// Columns (1 to 30) and rows (3 to 90) for total codewords, at most 928 codewords in all
		/// (rows x columns). Zero means automatic. With both fixed and too small, rows grow. Automatic
		/// columns give a symbol about three times as wide as high.
		/// </summary>
		void ChooseSize(int total, out int cols, out int rows)
		{
			if (Columns < 0 || Columns > 30 || Rows < 0 || Rows > 90)
			{
				throw new ArgumentException("PDF417 columns must be 0 (automatic) to 30 and rows 0 (automatic) to 90.");
			}
			cols = Columns;
			rows = Rows;
			if (cols == 0 && rows == 0)
			{
				double best = double.MaxValue;
				for (int c = 1; c <= 30; c++)
				{
					int r = Math.Max(3, (total + c - 1) / c);
					if (r > 90 || r * c > 928)
					{
						continue;
					}
					double ratio = (17.0 * c + 69) / (r * XtoYRatio);
					if (Math.Abs(ratio - 3) < best)
					{
						best = Math.Abs(ratio - 3);
						cols = c;
						rows = r;
					}
				}
			}
			else if (cols == 0)
			{
				rows = Math.Max(3, rows);
				cols = (total + rows - 1) / rows;
			}
			else if (rows == 0 || rows * cols < total)
			{
				rows = Math.Max(3, Math.Max(rows, (total + cols - 1) / cols));
			}
			rows = Math.Max(3, rows);
			if (cols < 1 || cols > 30 || rows > 90)
			{
				throw new ArgumentException("The data does not fit in " + (Columns == 0 ? "30" : Columns.ToString()) + " columns and 90 rows.");
			}
			if (rows * cols > 928)
			{
				throw new ArgumentException("A PDF417 symbol holds 928 codewords at most; " + cols + " columns and " + rows + " rows make " + rows * cols + ".");
			}
		}
		#endregion

		#region "Compaction"
		// Values of the characters in the four text sub-modes; -1 where a character is missing.
		const string AlphaChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ ";
		const string LowerChars = "abcdefghijklmnopqrstuvwxyz ";
		const string MixedChars = "0123456789&\r\t,:#-.$/+%*=^\0 ";
		const string PunctChars = ";<>@[\\]_`~!\r\t,:\n-.$/\"|*()?{}'";

		const int Alpha = 0;
		const int Lower = 1;
		const int Mixed = 2;
		const int Punct = 3;

		static bool IsText(char c)
		{
			return c != '\0' && (AlphaChars.IndexOf(c) >= 0 || LowerChars.IndexOf(c) >= 0 || MixedChars.IndexOf(c) >= 0 || PunctChars.IndexOf(c) >= 0);
		}

		static int DigitRun(string s, int p)
		{
			int n = 0;
			while (p + n < s.Length && s[p + n] >= '0' && s[p + n] <= '9')
			{
				n++;
			}
			return n;
		}

		/// <summary>
		/// Splits the text into numeric, text and byte segments by the rules of PDF417Modes and
		/// appends their codewords. The symbol starts in text compaction, so a first text segment
		/// needs no latch.
		/// </summary>
		internal static void HighLevelEncode(string s, PDF417Modes mode, List<int> output)
		{
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] > 255)
				{
					throw new ArgumentException("PDF417 encodes characters 0 to 255 only; '" + s[i] + "' at position " + i + " is outside.");
				}
			}
			if (mode == PDF417Modes.Binary)
			{
				if (s.Length > 0)
				{
					EncodeBytes(Latin1(s, 0, s.Length), output);
				}
				return;
			}

			int numericRun = mode == PDF417Modes.Numeric ? 1 : 13;
			bool inText = true;
			int p = 0;
			while (p < s.Length)
			{
				int digits = DigitRun(s, p);
				if (digits >= numericRun)
				{
					output.Add(NumericLatch);
					EncodeNumeric(s.Substring(p, digits), output);
					p += digits;
					inText = false;
					continue;
				}
				int textCount = TextRun(s, p, numericRun);
				if (textCount > 0 && (textCount >= 5 || inText || p + textCount == s.Length))
				{
					if (!inText)
					{
						output.Add(TextLatch);
					}
					EncodeText(s.Substring(p, textCount), output);
					p += textCount;
					inText = true;
					continue;
				}
				// Bytes up to the next text run of 5 or more or the next numeric run.
				int end = p + Math.Max(1, textCount);
				while (end < s.Length && DigitRun(s, end) < numericRun && TextRun(s, end, numericRun) < 5)
				{
					end++;
				}
				EncodeBytes(Latin1(s, p, end - p), output);
				p = end;
				inText = false;
			}
		}

		/// <summary>
		/// Number of text characters from p, up to a run of digits long enough for numeric compaction.
		/// </summary>
		static int TextRun(string s, int p, int numericRun)
		{
			int n = 0;
			while (p + n < s.Length && IsText(s[p + n]) && DigitRun(s, p + n) < numericRun)
			{
				n++;
			}
			return n;
		}

		static byte[] Latin1(string s, int start, int count)
		{
			byte[] bytes = new byte[count];
			for (int i = 0; i < count; i++)
			{
				bytes[i] = (byte)s[start + i];
			}
			return bytes;
		}

		/// <summary>
		/// "0" and "1" characters, eight to a byte, first bit highest; other characters are skipped.
		/// </summary>
		internal static byte[] BitsToBytes(string bits)
		{
			List<byte> bytes = new List<byte>();
			int value = 0;
			int count = 0;
			foreach (char c in bits)
			{
				if (c != '0' && c != '1')
				{
					continue;
				}
				value = (value << 1) | (c - '0');
				if (++count == 8)
				{
					bytes.Add((byte)value);
					value = 0;
					count = 0;
				}
			}
			if (count > 0)
			{
				bytes.Add((byte)(value << (8 - count)));
			}
			return bytes.ToArray();
		}

		/// <summary>
		/// Text compaction: two sub-mode values a codeword (30 * first + second), latches and shifts
		/// between Alpha, Lower, Mixed and Punctuation, an odd count padded with 29. Starts in Alpha.
		/// </summary>
		static void EncodeText(string s, List<int> output)
		{
			List<int> values = new List<int>();
			int sub = Alpha;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (Has(sub, c))
				{
					values.Add(ValueIn(sub, c));
					continue;
				}
				// A single character of another sub-mode, with the next one back in this one, is shifted.
				bool nextStays = i + 1 < s.Length && Has(sub, s[i + 1]);
				if (sub == Lower && AlphaChars.IndexOf(c) >= 0 && nextStays)
				{
					values.Add(27);
					values.Add(ValueIn(Alpha, c));
					continue;
				}
				if (sub != Punct && PunctChars.IndexOf(c) >= 0 && nextStays)
				{
					values.Add(29);
					values.Add(ValueIn(Punct, c));
					continue;
				}
				int target = AlphaChars.IndexOf(c) >= 0 ? Alpha : LowerChars.IndexOf(c) >= 0 ? Lower : MixedChars.IndexOf(c) >= 0 ? Mixed : Punct;
				values.AddRange(Latch(sub, target));
				sub = target;
				values.Add(ValueIn(sub, c));
			}
			if (values.Count % 2 != 0)
			{
				values.Add(29);
			}
			for (int i = 0; i < values.Count; i += 2)
			{
				output.Add(values[i] * 30 + values[i + 1]);
			}
		}

		static bool Has(int sub, char c)
		{
			return ValueIn(sub, c) >= 0;
		}

		static int ValueIn(int sub, char c)
		{
			if (c == '\0')
			{
				return -1;
			}
			switch (sub)
			{
				case Alpha:
					return AlphaChars.IndexOf(c);
				case Lower:
					return LowerChars.IndexOf(c);
				case Mixed:
					return MixedChars.IndexOf(c);
				default:
					return PunctChars.IndexOf(c);
			}
		}

		/// <summary>
		/// Latch values from one sub-mode to another: ll 27, ml 28, al 28 (from Mixed), pl 25,
		/// al 29 (from Punctuation). Lower reaches Alpha through Mixed.
		/// </summary>
		static int[] Latch(int from, int to)
		{
			if (from == to)
			{
				return new int[0];
			}
			switch (from)
			{
				case Alpha:
					return to == Lower ? new int[] { 27 } : to == Mixed ? new int[] { 28 } : new int[] { 28, 25 };
				case Lower:
					return to == Alpha ? new int[] { 28, 28 } : to == Mixed ? new int[] { 28 } : new int[] { 28, 25 };
				case Mixed:
					return to == Alpha ? new int[] { 28 } : to == Lower ? new int[] { 27 } : new int[] { 25 };
				default:
					return to == Alpha ? new int[] { 29 } : to == Lower ? new int[] { 29, 27 } : new int[] { 29, 28 };
			}
		}

		/// <summary>
		/// Byte compaction: latch 924 when the count is a multiple of 6, else 901; each 6 bytes
		/// become 5 base-900 codewords, and the bytes left over (901 only) one codeword each.
		/// </summary>
		internal static void EncodeBytes(byte[] bytes, List<int> output)
		{
			output.Add(bytes.Length % 6 == 0 ? ByteLatchMultipleOfSix : ByteLatch);
			int i = 0;
			for (; i + 6 <= bytes.Length; i += 6)
			{
				long value = 0;
				for (int j = 0; j < 6; j++)
				{
					value = (value << 8) | bytes[i + j];
				}
				int[] group = new int[5];
				for (int j = 4; j >= 0; j--)
				{
					group[j] = (int)(value % 900);
					value /= 900;
				}
				output.AddRange(group);
			}
			for (; i < bytes.Length; i++)
			{
				output.Add(bytes[i]);
			}
		}

		/// <summary>
		/// Numeric compaction: groups of up to 44 digits, each with a leading 1, written in base 900.
		/// </summary>
		internal static void EncodeNumeric(string digits, List<int> output)
		{
			for (int start = 0; start < digits.Length; start += 44)
			{
				string group = "1" + digits.Substring(start, Math.Min(44, digits.Length - start));
				List<int> number = new List<int>();
				foreach (char c in group)
				{
					number.Add(c - '0');
				}
				List<int> base900 = new List<int>();
				while (number.Count > 0)
				{
					// Long division of the decimal digits by 900.
					List<int> quotient = new List<int>();
					int remainder = 0;
					foreach (int d in number)
					{
						remainder = remainder * 10 + d;
						int q = remainder / 900;
						remainder %= 900;
						if (quotient.Count > 0 || q > 0)
						{
							quotient.Add(q);
						}
					}
					base900.Insert(0, remainder);
					number = quotient;
				}
				output.AddRange(base900);
			}
		}

		/// <summary>
		/// Macro PDF417 control block: 928, the segment index as two codewords (numeric compaction of
		/// the five-digit index), the file ID as one codeword, and 922 on the last segment.
		/// </summary>
		internal static List<int> MacroBlock(int segmentIndex, int fileID, bool lastSegment)
		{
			if (segmentIndex < 0 || segmentIndex > 99998 || fileID < 0 || fileID > 899)
			{
				throw new ArgumentException("The Macro PDF417 segment index must be 0 to 99998 and the file ID 0 to 899.");
			}
			List<int> block = new List<int>();
			block.Add(MacroControlBlock);
			EncodeNumeric(segmentIndex.ToString("00000"), block);
			block.Add(fileID);
			if (lastSegment)
			{
				block.Add(MacroTerminator);
			}
			return block;
		}
		#endregion

		#region "Error correction"
		/// <summary>
		/// The 2^(level+1) Reed-Solomon codewords over GF(929) for the data codewords, with the
		/// generator (x - 3)(x - 3^2)...(x - 3^k), written negated as ISO/IEC 15438 asks.
		/// </summary>
		internal static int[] ErrorCorrection(IList<int> data, int level)
		{
			return ErrorCorrectionCodewords(data, 2 << level);
		}

		/// <summary>
		/// k error-correction codewords with the same generator; MicroPDF417 gives k by symbol size.
		/// </summary>
		internal static int[] ErrorCorrectionCodewords(IList<int> data, int k)
		{
			// Generator coefficients, lowest power first, the leading 1 left out.
			int[] g = new int[k + 1];
			g[0] = 1;
			int root = 1;
			for (int i = 1; i <= k; i++)
			{
				root = root * 3 % 929;
				for (int j = i; j >= 0; j--)
				{
					int shifted = j > 0 ? g[j - 1] : 0;
					g[j] = (shifted + (929 - root) * g[j]) % 929;
				}
			}
			int[] e = new int[k];
			foreach (int d in data)
			{
				int t = (d + e[k - 1]) % 929;
				for (int j = k - 1; j > 0; j--)
				{
					e[j] = (e[j - 1] + 929 - t * g[j] % 929) % 929;
				}
				e[0] = (929 - t * g[0] % 929) % 929;
			}
			int[] result = new int[k];
			for (int j = 0; j < k; j++)
			{
				result[j] = (929 - e[k - 1 - j]) % 929;
			}
			return result;
		}
		#endregion

		#region "Rows"
		/// <summary>
		/// Lays the codewords out row by row: start pattern, left row indicator, data columns, right
		/// row indicator, stop pattern. Row r uses cluster r mod 3. A truncated symbol has no right
		/// indicator and a one-module stop bar.
		/// </summary>
		internal static bool[][] LayRows(int[] codewords, int rows, int cols, int level, bool truncated)
		{
			bool[][] result = new bool[rows][];
			for (int r = 0; r < rows; r++)
			{
				int cluster = r % 3;
				int rowGroup = 30 * (r / 3);
				int rowsValue = (rows - 1) / 3;
				int levelValue = level * 3 + (rows - 1) % 3;
				int colsValue = cols - 1;
				int left = rowGroup + (cluster == 0 ? rowsValue : cluster == 1 ? levelValue : colsValue);
				int right = rowGroup + (cluster == 0 ? colsValue : cluster == 1 ? rowsValue : levelValue);

				List<bool> line = new List<bool>();
				AddPattern(line, StartPattern, 17);
				AddPattern(line, PDF417Patterns.Clusters[cluster][left], 17);
				for (int c = 0; c < cols; c++)
				{
					AddPattern(line, PDF417Patterns.Clusters[cluster][codewords[r * cols + c]], 17);
				}
				if (truncated)
				{
					line.Add(true);
				}
				else
				{
					AddPattern(line, PDF417Patterns.Clusters[cluster][right], 17);
					AddPattern(line, StopPattern, 18);
				}
				result[r] = line.ToArray();
			}
			return result;
		}

		internal static void AddPattern(List<bool> line, int pattern, int width)
		{
			for (int bit = width - 1; bit >= 0; bit--)
			{
				line.Add(((pattern >> bit) & 1) != 0);
			}
		}
		#endregion
	}
}
