using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace MidaDex
{
	/// <summary>
	/// The MicroPDF417 symbol (ISO/IEC 24728): 1 to 4 data columns in one of the standard's 34 sizes,
	/// each row framed by 10-module row address patterns (left, right, and a centre one for 3 and 4
	/// columns) and a one-module stop bar. Compaction, Reed-Solomon error correction and the cluster
	/// tables are those of the PDF417 encoder. The DataBar controls draw their MicroPDF417 symbols and
	/// their CC-A and CC-B composite components with it.
	/// </summary>
	/// <remarks>SymbolWidth and SymbolHeight are in modules; a row is XtoYRatio modules high (the
	/// standard asks 2 or more). The quiet zone (1 module at least) is the caller's margin. Data that
	/// fits no size throws an ArgumentException.</remarks>
	public class MicroPDF417
	{
		/// <summary>
		/// Binary puts every character in byte compaction; Auto (also named Text and _Auto) uses text
		/// compaction with numeric compaction for 13 digits or more and byte compaction for other
		/// characters; Numeric puts every run of digits in numeric compaction. As PDF417Modes.
		/// </summary>
		public enum MicroPDF417_CompactionModes
		{
			Binary,
			Auto,
			Numeric,
			Text = Auto,
			_Auto = Auto
		}

		/// <summary>
		/// The 34 sizes of ISO/IEC 24728: data columns, rows, error-correction codewords, the left,
		/// centre and right row address patterns of the first row (1 to 52) and its cluster (0, 3, 6).
		/// </summary>
		static readonly int[,] Sizes = new int[,]
		{
			{ 1, 11, 7, 1, 0, 9, 0 }, { 1, 14, 7, 8, 0, 8, 3 }, { 1, 17, 7, 36, 0, 36, 6 },
			{ 1, 20, 8, 19, 0, 19, 0 }, { 1, 24, 8, 9, 0, 17, 6 }, { 1, 28, 8, 25, 0, 33, 0 },
			{ 2, 8, 8, 1, 0, 1, 0 }, { 2, 11, 9, 1, 0, 9, 0 }, { 2, 14, 9, 8, 0, 8, 3 },
			{ 2, 17, 10, 36, 0, 36, 6 }, { 2, 20, 11, 19, 0, 19, 0 }, { 2, 23, 13, 9, 0, 17, 6 },
			{ 2, 26, 15, 27, 0, 35, 6 },
			{ 3, 6, 12, 1, 1, 1, 0 }, { 3, 8, 14, 7, 7, 7, 0 }, { 3, 10, 16, 15, 15, 15, 6 },
			{ 3, 12, 18, 25, 25, 25, 0 }, { 3, 15, 21, 37, 37, 37, 0 }, { 3, 20, 26, 1, 17, 33, 0 },
			{ 3, 26, 32, 1, 9, 17, 0 }, { 3, 32, 38, 21, 29, 37, 6 }, { 3, 38, 44, 15, 31, 47, 6 },
			{ 3, 44, 50, 1, 25, 49, 0 },
			{ 4, 4, 8, 47, 19, 43, 3 }, { 4, 6, 12, 1, 1, 1, 0 }, { 4, 8, 14, 7, 7, 7, 0 },
			{ 4, 10, 16, 15, 15, 15, 6 }, { 4, 12, 18, 25, 25, 25, 0 }, { 4, 15, 21, 37, 37, 37, 0 },
			{ 4, 20, 26, 1, 17, 33, 0 }, { 4, 26, 32, 1, 9, 17, 0 }, { 4, 32, 38, 21, 29, 37, 6 },
			{ 4, 38, 44, 15, 31, 47, 6 }, { 4, 44, 50, 1, 25, 49, 0 }
		};

		/// <summary>
		/// The 17 CC-A sizes of ISO/IEC 24723 (2 to 4 columns), laid out as Sizes. A 3-column CC-A
		/// has no left row address pattern.
		/// </summary>
		static readonly int[,] CCASizes = new int[,]
		{
			{ 2, 5, 4, 39, 0, 19, 6 }, { 2, 6, 4, 1, 0, 33, 0 }, { 2, 7, 5, 32, 0, 12, 3 },
			{ 2, 8, 5, 8, 0, 40, 3 }, { 2, 9, 6, 14, 0, 46, 3 }, { 2, 10, 6, 43, 0, 23, 0 },
			{ 2, 12, 7, 20, 0, 52, 3 },
			{ 3, 4, 4, 11, 43, 23, 3 }, { 3, 5, 5, 1, 33, 13, 0 }, { 3, 6, 6, 5, 37, 17, 3 },
			{ 3, 7, 7, 15, 47, 27, 6 }, { 3, 8, 7, 21, 1, 33, 6 },
			{ 4, 3, 4, 40, 20, 52, 0 }, { 4, 4, 5, 43, 23, 3, 0 }, { 4, 5, 6, 46, 26, 6, 0 },
			{ 4, 6, 7, 34, 14, 46, 0 }, { 4, 7, 8, 29, 9, 41, 3 }
		};

		/// <summary>
		/// Left and right row address patterns 1 to 52: bar, space, bar, space, bar, space widths.
		/// </summary>
		static readonly string[] SideRAP = new string[]
		{
			"221311", "311311", "312211", "222211", "213211", "214111", "223111", "313111", "322111", "412111",
			"421111", "331111", "241111", "232111", "231211", "321211", "411211", "411121", "411112", "321112",
			"312112", "311212", "311221", "311131", "311122", "311113", "221113", "221122", "221131", "221221",
			"222121", "312121", "321121", "231121", "231112", "222112", "213112", "212212", "212221", "212131",
			"212122", "212113", "211213", "211123", "211132", "211141", "211231", "211222", "211312", "211321",
			"211411", "212311"
		};

		/// <summary>
		/// Centre row address patterns 1 to 52, widths as SideRAP.
		/// </summary>
		static readonly string[] CentreRAP = new string[]
		{
			"112231", "121231", "122131", "131131", "131221", "132121", "141121", "141211", "142111", "133111",
			"132211", "131311", "122311", "123211", "124111", "115111", "114211", "114121", "123121", "123112",
			"122212", "122221", "121321", "121411", "112411", "113311", "113221", "113212", "113122", "122122",
			"131122", "131113", "122113", "113113", "112213", "112222", "112312", "112321", "111421", "111331",
			"111322", "111232", "111223", "111133", "111124", "111214", "112114", "121114", "121123", "121132",
			"112132", "112141"
		};

		#region "Settings"
		internal string Data = "";
		internal bool ApplyTilde = false;
		internal MicroPDF417_CompactionModes Mode = MicroPDF417_CompactionModes.Auto;
		internal float ModulePixels = 1f;
		internal double XtoYRatio = 2;
		internal Color ForeColor = Color.Black;
		internal Color BackColor = Color.White;
		internal bool IsComposite = false;
		internal int Columns = 0;
		float leftMarginPixels = 0;
		float topMarginPixels = 0;
		Graphics microPDFGraphics = null;
		#endregion

		#region "Results of Encode"
		/// <summary>
		/// Codewords in reading order: data (text led by its 900 latch; a CC-B led by 920; a CC-A the
		/// bits in base 928), pad (900), then error correction.
		/// </summary>
		internal int[] Codewords = new int[0];
		internal int RowCount = 0;
		internal int ColumnCount = 0;
		/// <summary>
		/// One entry a row: its modules from the left row address pattern to the stop bar, true for a bar.
		/// </summary>
		internal bool[][] Modules = new bool[0][];
		#endregion

		/// <summary>
		/// An empty symbol, for funcApplyTilde; or set the settings and call Encode.
		/// </summary>
		public MicroPDF417()
		{
		}

		/// <summary>
		/// Encodes the data at once, for a symbol whose top left corner is at (left, top) in pixels.
		/// </summary>
		/// <param name="columns">1 to 4 data columns, or 0 for the smallest size that holds the data.</param>
		/// <param name="isComposite">The data is a string of '0' and '1' bits (a GS1 composite
		/// component, ISO/IEC 24723): a CC-A when the bits fill a CC-A size of these columns exactly,
		/// else a CC-B, the bits in byte compaction after the 920 linkage codeword.</param>
		public MicroPDF417(float left, float top, float xDimensionPixels, double xToYRatio, string data, Color foreColor, Color backColor, int columns, MicroPDF417_CompactionModes mode, bool isComposite, bool applyTilde)
		{
			leftMarginPixels = left;
			topMarginPixels = top;
			ModulePixels = xDimensionPixels;
			XtoYRatio = xToYRatio;
			Data = data;
			ForeColor = foreColor;
			BackColor = backColor;
			Columns = columns;
			Mode = mode;
			IsComposite = isComposite;
			ApplyTilde = applyTilde;
			Encode();
		}

		/// <summary>
		/// As the form above; a caption above the symbol moves it down by captionHeight plus captionSpacing.
		/// </summary>
		public MicroPDF417(float left, float top, float xDimensionPixels, double xToYRatio, string data, Color foreColor, Color backColor, int columns, MicroPDF417_CompactionModes mode, bool isComposite, bool applyTilde, string captionAbove, float captionHeight, float captionSpacing)
			: this(left, top, xDimensionPixels, xToYRatio, data, foreColor, backColor, columns, mode, isComposite, applyTilde)
		{
			if (captionAbove != null && captionAbove != "")
			{
				topMarginPixels += captionHeight + captionSpacing;
			}
		}

		/// <summary>
		/// A composite component: the bit string data in the given columns.
		/// </summary>
		public MicroPDF417(float top, float xDimensionPixels, double xToYRatio, float left, string data, int columns, Color foreColor, Color backColor)
			: this(left, top, xDimensionPixels, xToYRatio, data, foreColor, backColor, columns, MicroPDF417_CompactionModes.Binary, true, false)
		{
		}

		#region "Public members"
		/// <summary>
		/// Width of the symbol in modules, row address patterns and stop bar included: 38, 55, 82 or 99.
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
		/// The Graphics that PaintMicroPDF417() paints on.
		/// </summary>
		public Graphics MicroPDFGraphics
		{
			get
			{
				return microPDFGraphics;
			}
			set
			{
				microPDFGraphics = value;
			}
		}

		public void PaintMicroPDF417()
		{
			PaintMicroPDF417(microPDFGraphics);
		}

		/// <summary>
		/// Paints the bars of each row in ForeColor, one module ModulePixels wide and a row
		/// ModulePixels * XtoYRatio high, from (LeftMarginPixels, TopMarginPixels).
		/// </summary>
		public void PaintMicroPDF417(Graphics grfx)
		{
			PDF417.PaintRows(grfx, Modules, leftMarginPixels, topMarginPixels, ModulePixels, (float)(ModulePixels * XtoYRatio), ForeColor);
		}

		/// <summary>
		/// "~ddd" (000 to 255) becomes the character of that code, as in PDF417.
		/// </summary>
		public string funcApplyTilde(string data)
		{
			return PDF417.ProcessTilde(data);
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
				text = PDF417.ProcessTilde(text);
			}

			List<int> data = new List<int>();
			int[,] sizes = Sizes;
			int size = -1;
			if (IsComposite && (size = CCASize(text, Columns)) >= 0)
			{
				// CC-A: the bits straight in base 928, with no mode codeword.
				sizes = CCASizes;
				Base928(text, data);
			}
			else if (IsComposite)
			{
				data.Add(PDF417.CompositeLinkFlag);
				PDF417.EncodeBytes(PDF417.BitsToBytes(text), data);
			}
			else
			{
				PDF417.PDF417Modes mode = Mode == MicroPDF417_CompactionModes.Binary ? PDF417.PDF417Modes.Binary : Mode == MicroPDF417_CompactionModes.Numeric ? PDF417.PDF417Modes.Numeric : PDF417.PDF417Modes.Text;
				PDF417.HighLevelEncode(text, mode, data);
				// A MicroPDF417 symbol starts in byte compaction (ISO/IEC 24728, 5.4.3), so text needs its latch.
				if (data.Count > 0 && data[0] < PDF417.TextLatch)
				{
					data.Insert(0, PDF417.TextLatch);
				}
			}

			if (sizes == Sizes)
			{
				size = ChooseSize(data.Count, Columns);
			}
			int cols = sizes[size, 0];
			int rows = sizes[size, 1];
			int ecCount = sizes[size, 2];
			while (data.Count < cols * rows - ecCount)
			{
				data.Add(PDF417.TextLatch);
			}
			data.AddRange(PDF417.ErrorCorrectionCodewords(data, ecCount));

			Codewords = data.ToArray();
			RowCount = rows;
			ColumnCount = cols;
			Modules = LayRows(Codewords, sizes, size);
		}

		/// <summary>
		/// The size (index in Sizes) for the data codewords: with columns 1 to 4 the fewest rows of
		/// that many columns, with columns 0 the size of least area (width in modules times rows).
		/// </summary>
		internal static int ChooseSize(int dataCodewords, int columns)
		{
			if (columns < 0 || columns > 4)
			{
				throw new ArgumentException("MicroPDF417 columns must be 0 (automatic) to 4.");
			}
			int best = -1;
			for (int i = 0; i < Sizes.GetLength(0); i++)
			{
				int cols = Sizes[i, 0];
				if ((columns != 0 && cols != columns) || cols * Sizes[i, 1] - Sizes[i, 2] < dataCodewords)
				{
					continue;
				}
				if (best < 0 || RowWidth(cols) * Sizes[i, 1] < RowWidth(Sizes[best, 0]) * Sizes[best, 1])
				{
					best = i;
				}
			}
			if (best < 0)
			{
				throw new ArgumentException("The data is too long for a MicroPDF417 symbol" + (columns == 0 ? "" : " of " + columns + " columns") + ": " + dataCodewords + " data codewords.");
			}
			return best;
		}

		/// <summary>
		/// The CC-A size (index in CCASizes) of that many columns whose data codewords hold exactly
		/// the bits of the composite data, as CC-A padding leaves them; -1 for none (then CC-B).
		/// Each 7 codewords hold 69 bits, and a last group of n codewords 10 n - 1.
		/// </summary>
		internal static int CCASize(string bits, int columns)
		{
			int count = Bits(bits).Length;
			for (int i = 0; i < CCASizes.GetLength(0); i++)
			{
				int n = CCASizes[i, 0] * CCASizes[i, 1] - CCASizes[i, 2];
				if (CCASizes[i, 0] == columns && count == 69 * (n / 7) + (n % 7 == 0 ? 0 : 10 * (n % 7) - 1))
				{
					return i;
				}
			}
			return -1;
		}

		static string Bits(string text)
		{
			StringBuilder bits = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '0' || c == '1')
				{
					bits.Append(c);
				}
			}
			return bits.ToString();
		}

		/// <summary>
		/// Each group of 69 bits (the last may be shorter: n bits) as a number written in 7 (n / 10 + 1)
		/// base-928 codewords, highest first.
		/// </summary>
		static void Base928(string text, List<int> output)
		{
			string bits = Bits(text);
			for (int start = 0; start < bits.Length; start += 69)
			{
				int count = Math.Min(69, bits.Length - start);
				int[] digits = new int[count / 10 + 1];
				for (int b = start; b < start + count; b++)
				{
					int carry = bits[b] - '0';
					for (int j = digits.Length - 1; j >= 0; j--)
					{
						int v = digits[j] * 2 + carry;
						digits[j] = v % 928;
						carry = v / 928;
					}
				}
				output.AddRange(digits);
			}
		}

		/// <summary>
		/// Modules in a row: row address patterns of 10, codewords of 17 and the stop bar.
		/// </summary>
		static int RowWidth(int cols)
		{
			return 17 * cols + (cols >= 3 ? 31 : 21);
		}

		/// <summary>
		/// Lays the codewords out row by row: left pattern, the data columns with the centre pattern
		/// after the first (3 columns) or second (4 columns), right pattern and stop bar. From one row
		/// to the next the row address patterns step on (52 is followed by 1) and the cluster turns
		/// 0, 3, 6. A 3-column CC-A row starts with its first codeword.
		/// </summary>
		static bool[][] LayRows(int[] codewords, int[,] table, int size)
		{
			int cols = table[size, 0];
			int rows = table[size, 1];
			bool[][] result = new bool[rows][];
			for (int r = 0; r < rows; r++)
			{
				int cluster = (table[size, 6] / 3 + r) % 3;
				List<bool> line = new List<bool>();
				if (table == Sizes || cols != 3)
				{
					AddWidths(line, SideRAP[(table[size, 3] - 1 + r) % 52]);
				}
				for (int c = 0; c < cols; c++)
				{
					if ((cols == 3 && c == 1) || (cols == 4 && c == 2))
					{
						AddWidths(line, CentreRAP[(table[size, 4] - 1 + r) % 52]);
					}
					PDF417.AddPattern(line, PDF417Patterns.Clusters[cluster][codewords[r * cols + c]], 17);
				}
				AddWidths(line, SideRAP[(table[size, 5] - 1 + r) % 52]);
				line.Add(true);
				result[r] = line.ToArray();
			}
			return result;
		}

		/// <summary>
		/// Element widths, a bar first.
		/// </summary>
		static void AddWidths(List<bool> line, string widths)
		{
			for (int i = 0; i < widths.Length; i++)
			{
				for (int m = 0; m < widths[i] - '0'; m++)
				{
					line.Add(i % 2 == 0);
				}
			}
		}
		#endregion
	}
}
