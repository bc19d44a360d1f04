using System;
using System.Collections.Generic;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;

namespace MidaDex.DataMatrixServerControl
{
    /// <summary>
    /// Module rows and columns of the symbol chosen by the last EncodeSymbol call, finder and
    /// alignment patterns included.
    /// </summary>
    internal class DataMatrixSymbolInfo
    {
        private int rows;
        private int cols;

        internal DataMatrixSymbolInfo(int rows, int cols)
        {
            this.rows = rows;
            this.cols = cols;
        }

        public int NumRows()
        {
            return rows;
        }

        public int NumCols()
        {
            return cols;
        }
    }

    /// <summary>
    /// Builds the ECC200 Data Matrix symbol for DataMatrixBarcode. The encodation, error
    /// correction and module placement are done by ZXing.Net's DataMatrixWriter; this class picks
    /// its shape, size and starting encodation and hands the modules back column first.
    /// </summary>
    internal class DataMatrixEncoder
    {
        /// <summary>
        /// The data to encode. Starts null; the control's OnInit puts "TestData" in its place.
        /// </summary>
        public string dataToEncode = null;
        /// <summary>
        /// When true, "~NNN" in the data is replaced by the character with decimal code NNN (and
        /// "~mNN" by a MOD10 digit): FontEncoder.ProcessTilde does it.
        /// </summary>
        public bool applyTilde = false;
        /// <summary>
        /// The encodation the symbol starts in. ZXing's look-ahead (ISO/IEC 16022 annex P) may
        /// latch to another one later in the data; Auto asks ZXing for its shortest encodation.
        /// </summary>
        public EncodingModes mode = EncodingModes.Auto;
        /// <summary>
        /// Auto takes the smallest square that fits. A named size is used as it stands; data too
        /// long for it falls back to Auto.
        /// </summary>
        public PreferredFormats preferredSize = PreferredFormats.Auto;
        /// <summary>
        /// The evaluation flag: while true the control adds its demo text strip.
        /// </summary>
        public bool enableTextPreparation = true;
        public DataMatrixSymbolInfo symbolInfo = new DataMatrixSymbolInfo(10, 10);

        /// <summary>
        /// Returns the whole symbol as [column][row], 1 for a dark module, and sets symbolInfo to
        /// its size. Empty data, or data too long for any symbol, gives a blank 10×10 symbol
        /// instead of an exception, since the control renders without a catch.
        /// </summary>
        public int[][] EncodeSymbol()
        {
            string data = dataToEncode ?? "";
            if (applyTilde)
            {
                // ProcessTilde gives null for empty data.
                data = new MidaDex.NetAssembly.FontEncoder().ProcessTilde(data) ?? "";
            }

            BitMatrix bits = null;
            if (data.Length > 0)
            {
                bits = Encode(data, preferredSize);
                if (bits == null && preferredSize != PreferredFormats.Auto)
                {
                    bits = Encode(data, PreferredFormats.Auto);
                }
            }

            int cols = bits == null ? 10 : bits.Width;
            int rows = bits == null ? 10 : bits.Height;
            int[][] symbol = new int[cols][];
            for (int x = 0; x < cols; x++)
            {
                symbol[x] = new int[rows];
                for (int y = 0; y < rows && bits != null; y++)
                {
                    symbol[x][y] = bits[x, y] ? 1 : 0;
                }
            }
            symbolInfo = new DataMatrixSymbolInfo(rows, cols);
            return symbol;
        }

        /// <summary>
        /// One module per pixel, no quiet zone; null when the data does not fit the size.
        /// </summary>
        private BitMatrix Encode(string data, PreferredFormats size)
        {
            var hints = new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.DATA_MATRIX_SHAPE] = SymbolShapeHint.FORCE_SQUARE;
            if (size != PreferredFormats.Auto)
            {
                // The names read C<rows>X<columns>, e.g. C8X18 is 8 rows of 18 modules.
                string[] rowsCols = size.ToString().Substring(1).Split('X');
                int rows = int.Parse(rowsCols[0]);
                int cols = int.Parse(rowsCols[1]);
                var dimension = new Dimension(cols, rows);
                hints[EncodeHintType.MIN_SIZE] = dimension;
                hints[EncodeHintType.MAX_SIZE] = dimension;
                if (rows != cols)
                {
                    hints[EncodeHintType.DATA_MATRIX_SHAPE] = SymbolShapeHint.FORCE_RECTANGLE;
                }
            }
            switch (mode)
            {
                case EncodingModes.Ascii:
                    hints[EncodeHintType.DATA_MATRIX_DEFAULT_ENCODATION] = Encodation.ASCII;
                    break;
                case EncodingModes.C40:
                    hints[EncodeHintType.DATA_MATRIX_DEFAULT_ENCODATION] = Encodation.C40;
                    break;
                case EncodingModes.Text:
                    hints[EncodeHintType.DATA_MATRIX_DEFAULT_ENCODATION] = Encodation.TEXT;
                    break;
                case EncodingModes.Base256:
                    hints[EncodeHintType.DATA_MATRIX_DEFAULT_ENCODATION] = Encodation.BASE256;
                    break;
                default:
                    // ZXing's minimal encoder pads for the smallest symbol it finds, so with a
                    // named size Auto stays with the annex P look-ahead from ASCII.
                    if (size == PreferredFormats.Auto)
                    {
                        hints[EncodeHintType.DATA_MATRIX_COMPACT] = true;
                    }
                    break;
            }
            try
            {
                return new DataMatrixWriter().encode(data, BarcodeFormat.DATA_MATRIX, 0, 0, hints);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
