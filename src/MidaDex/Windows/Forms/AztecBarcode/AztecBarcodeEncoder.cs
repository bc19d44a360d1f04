/*
 * Encodes text as an Aztec barcode, returned by EncodeMatrix as a grid of 0/1 modules or by
 * FontEncodeAztec as lines of letters A to P, where each letter stands for four stacked modules of
 * one column. EncodeMatrix applies tilde escapes and mode filtering. AztecEncode then calls
 * BestPattern (the cheapest chain of set latches and shifts), FindSize (the symbol size), HLEncode
 * (packing bits into codewords), ReedSolomon (check codewords) and CreateBitMap (the packed
 * bitmap). These steps pass their state through instance fields such as xin, word, gfield, rows
 * and cols, so they must run in that order, and one encode must finish before another starts on
 * the same instance.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace MidaDex.Windows.Forms.AztecBarcode
{
    /// <summary>
    /// The attribute keeps this control out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class AztecBarcodeEncoder : UserControl
    {
        /// <summary>
        /// FontEncodeAztec passes its input through appDemo.appendDemo, and the returned string is
        /// what actually gets encoded.
        /// </summary>
        private AppendDemo appDemo = new AppendDemo();

        /// <summary>
        /// UserData is the raw text that EncodeMatrix reads. FontEncodeAztec swaps in its own
        /// argument for one call and puts the old value back in its finally block.
        /// </summary>
        internal string UserData = "MidaDex.com, Inc.";
        /// <summary>
        /// Holds UserData after tilde processing and mode filtering. NextC walks it with xin, and
        /// for ecLevel 300 CreateBitMap parses it as a number.
        /// </summary>
        private string dataToEncode = "";
        /// <summary>
        /// NextC treats an ESC character followed by digits as the special value 260 only when this
        /// is nonzero.
        /// </summary>
        private int flags = 0;
        /// <summary>
        /// Below 100 this is the share of check bits, in percent, that FindSize aims for, and 0
        /// selects a default estimate. Values from 101 up pick fixed sizes. AztecEncode raises it
        /// while searching for a symbol that fits, then restores it.
        /// </summary>
        private int ecLevel = 0;
        /// <summary>
        /// Number of side-by-side symbols the data is split across. Any value other than 1 turns on
        /// the header and splitting logic in FindSize, HLEncode and AztecEncode.
        /// </summary>
        private int numOfSymbols = 1;

        /// <summary>
        /// Clamps to 1..5. For example, 0 is stored as 1 and 9 as 5.
        /// </summary>
        internal int inNumberOfSymbols
        {
            get { return numOfSymbols; }
            set
            {
                if (value < 1)
                {
                    numOfSymbols = 1;
                }
                else if (value > 5)
                {
                    numOfSymbols = 5;
                }
                else
                {
                    numOfSymbols = value;
                }
            }
        }

        /// <summary>
        /// Clamps to 0..99. For example, -3 is stored as 0 and 150 as 99.
        /// </summary>
        internal int inErrorCorrectionLevel
        {
            get { return ecLevel; }
            set
            {
                if (value <= 0)
                {
                    ecLevel = 0;
                }
                else if (value > 99)
                {
                    ecLevel = 99;
                }
                else
                {
                    ecLevel = value;
                }
            }
        }

        /// <summary>
        /// When true, FindSize limits the size (a compact symbol gets one layer, and no symbol gets
        /// more than 22 layers), and CreateBitMap sets a flag bit in the mode message.
        /// </summary>
        internal bool readerIni = false;
        /// <summary>
        /// Used only with more than one symbol. The text is written between two spaces into each
        /// symbol's header, and FindSize reserves 10 plus 5 bits per character for it.
        /// </summary>
        internal string msgApp = "";
        internal bool applyTilde = true;//true=Process Tilde; false = Do not process tilde. Default is true.

        /// <summary>
        /// Besides choosing a filter in EncodeMatrix, the mode restricts which character sets
        /// Member accepts: Byte allows only set 5, Numeric only set 4, and Text every set except 5.
        /// </summary>
        internal EncodingModes encodingMode = EncodingModes.Auto;//Auto = Auto mode; Numeric = Numeric mode; Text = Alphanumeric mode

        /// <summary>
        /// Only "~d" followed by three digits is an escape. Those five characters become one
        /// character whose code is the number, capped at 255. For example, "x~d065y" yields 'x',
        /// the character with code 65, then 'y'. Every other character, including a tilde not
        /// followed by 'd', is copied unchanged.
        /// </summary>
        internal static String ProcessTilde(String UserDataToEncode)
        {
            int i;
            int j = 0;
            int dataLength = UserDataToEncode.Length;
            string buffer = "";

            //Assign a value to variables
            for (i = 0; i < dataLength; i++)
            {
                // j holds the numeric code of the current character, which is why it is compared
                // with '~' and cast back to Char when copied.
                j = UserDataToEncode[i];
                //If the character is a tilde, check for properties
                if (j == '~')
                {
                    try
                    {
                        Char buffernextchar = UserDataToEncode[i + 1];
                        if (j == '~' & buffernextchar == 'd')
                        {
                            // This always takes three characters after "~d". A short tail or a
                            // non-number throws and is caught below, which keeps the tilde.
                            string buffertilde = UserDataToEncode.Substring(i + 2, (i + 4 + 1) - (i + 2));
                            int charCode = 0;
                            charCode = int.Parse(buffertilde);
                            // For example, "~d300" produces the character with code 255.
                            if (charCode > 255)
                            {
                                charCode = 255;
                            }
                            buffer += (Char)charCode;
                            // Together with the loop's own i++, this steps past all five
                            // characters of "~dNNN".
                            i = i + 4;
                        }
                        else
                        {
                            buffer += (Char)j;
                        }
                    }
                    catch (Exception exc)
                    {
                        // A lone tilde at the very end fails on the [i + 1] read, and a short or
                        // non-numeric tail fails in Substring or Parse. In each case only the
                        // tilde is copied here, and the characters after it are handled on later
                        // passes.
                        buffer += (Char)j;
                    }
                }
                else
                {
                    buffer += (Char)j;
                }
            }

            return buffer;
        }

        //Start Font Encoding
        internal string FontEncodeAztec(string DataToEncode, bool ProcessTilde, int ErrorCorrectionLevel, bool ReaderInitialization)
        {
            // Each output line stands for four module rows. A line starts and ends with a space
            // and finishes with CRLF. Each letter is 'A' + 15 - v, where v reads the column's four
            // modules top to bottom as bits with dark = 1. For example, dark, light, dark, light
            // gives 1010 = 10, which becomes 'F'. The result is "" for empty input, for data that
            // fits no symbol, or after an index error.
            if (DataToEncode == "")
            {
                return "";
            }

            StringBuilder mybuilder = new StringBuilder();

            // These four fields are overwritten below, and the finally block restores them whether
            // encoding succeeds, returns early or throws.
            bool oldapply = applyTilde;
            bool oldreader = readerIni;
            int oldecLevel = ecLevel;
            string olddataToEncode = UserData;

            DataToEncode = appDemo.appendDemo(DataToEncode);
            UserData = DataToEncode;

            //Set data to encode
            applyTilde = ProcessTilde;
            // Same clamping as inErrorCorrectionLevel, so the ecLevel values of 100 and above that
            // FindSize understands cannot come in through this method.
            if (ErrorCorrectionLevel <= 0)
            {
                ecLevel = 0;
            }
            else if (ErrorCorrectionLevel > 99)
            {
                ecLevel = 99;
            }
            else
            {
                ecLevel = ErrorCorrectionLevel;
            }

            if (ReaderInitialization == true)
            {
                readerIni = true;
            }
            else
            {
                readerIni = false;
            }

            try
            {
                // EncodeMatrix also sets rows and cols, and the loops below depend on both, so
                // they are read only after this call.
                int[][] buffer = EncodeMatrix();
                if (buffer == null)
                {
                    // Nothing is left to encode, or the data is too long for the largest symbol.
                    return "";
                }
                // Pix gets one more row than the symbol has. After CopyTo the last slot still
                // holds a zeroed array, so reading the row just past the symbol sees light
                // modules. For example, with rows = 15 the last group (i = 12) reads rows 12 to 14
                // plus the zero row 15.
                int[][] Pix = new int[rows + 1][];
                for (int k = 0; k < rows + 1; k++)
                {
                    Pix[k] = new int[cols];
                }
                buffer.CopyTo(Pix, 0);

                //Build the barcode using the ASCII font
                for (int i = 0; i < rows; i += 4)
                {
                    // Each outer pass turns module rows i..i+3 into one text line, so 15 rows give
                    // 4 lines (i = 0, 4, 8, 12).
                    mybuilder.Append(" ");
                    for (int j = 0; j < cols; j++)
                    {
                        if (Pix[i][j] != 0)
                        {
                            if (Pix[i + 1][j] != 0)
                            {
                                //Checking for the end of the rows and columns array
                                if (i + 2 >= rows)
                                {
                                    // When i + 2 lies past the symbol, rows i+2 and i+3 count as
                                    // light, so only D, H, L or P can appear. This happens when
                                    // rows leaves a remainder of 1 after division by 4, for
                                    // example 37 rows, where i = 36.
                                    mybuilder.Append("D");
                                }
                                else
                                {
                                    if (Pix[i + 2][j] != 0)
                                    {
                                        if (Pix[i + 3][j] != 0)
                                        {
                                            mybuilder.Append("A");
                                        }
                                        else
                                        {
                                            mybuilder.Append("B");
                                        }
                                    }
                                    else
                                    {
                                        if (Pix[i + 3][j] != 0)
                                        {
                                            mybuilder.Append("C");
                                        }
                                        else
                                        {
                                            mybuilder.Append("D");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //Checking for the end of the rows and columns array
                                if (i + 2 >= rows)
                                {
                                    mybuilder.Append("H");
                                }
                                else
                                {
                                    if (Pix[i + 2][j] != 0)
                                    {
                                        if (Pix[i + 3][j] != 0)
                                        {
                                            mybuilder.Append("E");
                                        }
                                        else
                                        {
                                            mybuilder.Append("F");
                                        }
                                    }
                                    else
                                    {
                                        if (Pix[i + 3][j] != 0)
                                        {
                                            mybuilder.Append("G");
                                        }
                                        else
                                        {
                                            mybuilder.Append("H");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (Pix[i + 1][j] != 0)
                            {
                                //Checking for the end of the rows and columns array
                                if (i + 2 >= rows)
                                {
                                    mybuilder.Append("L");
                                }
                                else
                                {
                                    if (Pix[i + 2][j] != 0)
                                    {
                                        if (Pix[i + 3][j] != 0)
                                        {
                                            mybuilder.Append("I");
                                        }
                                        else
                                        {
                                            mybuilder.Append("J");
                                        }
                                    }
                                    else
                                    {
                                        if (Pix[i + 3][j] != 0)
                                        {
                                            mybuilder.Append("K");
                                        }
                                        else
                                        {
                                            mybuilder.Append("L");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //Checking for the end of the rows and columns array
                                if (i + 2 >= rows)
                                {
                                    mybuilder.Append("P");
                                }
                                else
                                {
                                    if (Pix[i + 2][j] != 0)
                                    {
                                        if (Pix[i + 3][j] != 0)
                                        {
                                            mybuilder.Append("M");
                                        }
                                        else
                                        {
                                            mybuilder.Append("N");
                                        }
                                    }
                                    else
                                    {
                                        if (Pix[i + 3][j] != 0)
                                        {
                                            mybuilder.Append("O");
                                        }
                                        else
                                        {
                                            mybuilder.Append("P");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Closes the text line with a trailing space and CRLF.
                    mybuilder.Append(" ");
                    mybuilder.Append('\r');
                    mybuilder.Append('\n');
                }  //for (int i = 0; i < rows; i+= 4)
            }  //Try
            catch (IndexOutOfRangeException)
            {
                // Any IndexOutOfRangeException from inside EncodeMatrix, or from the grid reads
                // above, also ends up here, and the finally block still runs.
                return ""; //This happens when we don't have enough data to encode
            }
            finally
            {
                // The caller's data and settings come back on every path, so the control keeps
                // drawing its own DataToEncode.
                UserData = olddataToEncode;

                applyTilde = oldapply;
                readerIni = oldreader;
                ecLevel = oldecLevel;
            }

            return mybuilder.ToString();
        } //End Font Encoding
        /// <summary>
        /// Log and antilog tables for the current Galois field. ReedSolomon rebuilds them each time
        /// it runs. 5000 entries cover the largest field used here, which has 4096 elements.
        /// </summary>
        private int[] log = new int[5000];
        private int[] alog = new int[5000];
        /// <summary>
        /// Zeroes the pattern, codeword, per-set and log tables so that nothing from an earlier
        /// encode leaks into the next one. EncodeMatrix calls it first. sah, xin, xsa and the size
        /// fields are reset later by AztecEncode, BestPattern and HLEncode.
        /// </summary>
        private void InitializeEncodingArrays()
        {
            int i = 0;
            for (i = 0; i < bpat.Length; i++)
            {
                bpat[i] = '\0';
            }
            for (i = 0; i < word.Length; i++)
            {
                word[i] = 0;
            }
            for (i = 0; i < len.Length; i++)
            {
                len[i] = 0;
            }
            for (i = 0; i < flen.Length; i++)
            {
                flen[i] = 0;
            }
            for (i = 0; i < ndat.Length; i++)
            {
                ndat[i] = 0;
            }
            for (i = 0; i < fndat.Length; i++)
            {
                fndat[i] = 0;
            }
            for (i = 0; i < pat.Length; i++)
            {
                pat[i] = "";
            }
            for (i = 0; i < fpat.Length; i++)
            {
                fpat[i] = "";
            }
            for (i = 0; i < log.Length; i++)
            {
                log[i] = 0;
            }
            for (i = 0; i < alog.Length; i++)
            {
                alog[i] = 0;
            }
        }
        //Start Matrix Code
        private char[] bpat = new char[2048];
        /// <summary>
        /// core is 0 for the compact layout (11 + 4 * layers rows, finder rings out to distance 4).
        /// It is 1 for the full layout (finder out to 6, plus reference grid lines every 16
        /// modules). FindSize sets it.
        /// </summary>
        private int core = 0;
        /// <summary>
        /// centerx and centery give the module at the centre of the symbol being drawn, and SetBit
        /// measures all its coordinates from there. AztecEncode moves centerx right by rows + 1 for
        /// each following symbol.
        /// </summary>
        private int centery = 0;
        private int centerx = 0;
        private int nlayers = 0;
        /// <summary>
        /// After FindSize this is the symbol's capacity in bits. AztecEncode divides it by the
        /// codeword width, so HLEncode and CreateBitMap see a codeword count instead.
        /// </summary>
        private int nwords = 0;
        /// <summary>
        /// BestPattern stores a bit estimate here. HLEncode replaces it with the count of completed
        /// data codewords, and CreateBitMap finally reuses it for the mode message length.
        /// </summary>
        private int ndata = 0;
        /// <summary>
        /// Number of check codewords: whatever is left of nwords after the data.
        /// </summary>
        private int ncheck = 0;
        /// <summary>
        /// gfield is 2 to the power of the codeword width (64, 256, 1024 or 4096 for data, 16 for
        /// the mode message). ppoly is the value XORed in when doubling overflows the field in
        /// ReedSolomon.
        /// </summary>
        private int gfield = 0;
        private int ppoly = 0;
        /// <summary>
        /// Holds the data codewords and then the check codewords that ReedSolomon appends.
        /// CreateBitMap overwrites the start of it with the mode message, but only after the data
        /// modules have been placed.
        /// </summary>
        private int[] word = new int[1665];
        //data pointers 
        private int xin = 0;
        /// <summary>
        /// sah holds header text that NextC feeds out before the data, ending at its first NUL,
        /// with xsa as the read position. Only multi-symbol runs fill it.
        /// </summary>
        private char[] sah = new char[50];
        private int xsa = 0;
        /// <summary>
        /// Bit budget that BestPattern uses for every symbol except the last, which takes whatever
        /// data remains.
        /// </summary>
        private int symmax = 0;
        /// <summary>
        /// cols covers every symbol plus a one-module gap between neighbours, so with one symbol it
        /// equals rows.
        /// </summary>
        internal int cols = 0;
        internal int rows = 0;
        /// <summary>
        /// Index k means set k as Member defines it: 0 upper, 1 lower, 2 mixed/control, 3
        /// punctuation, 4 digits, 5 bytes. len, pat and ndat hold the cheapest cost in bits, the
        /// pattern text and the run of characters not yet written into pat. The f* arrays are the
        /// next-step copies built by BestPattern.
        /// </summary>
        private int[] len = new int[6];
        private int[] flen = new int[6];
        private int[] ndat = new int[6];
        private int[] fndat = new int[6];
        private string[] pat = new string[6];
        private string[] fpat = new string[6];

        //data pointers 2
        private int idx = 0;
        /// <summary>
        /// idx and bmsk point at the current codeword and bit for NextMM and NextDat. pix is
        /// NextZ's read position in bpat.
        /// </summary>
        private int bmsk = 0;
        private int pix = 0;

        /// <summary>
        /// Builds pat[dest] as the pattern of src, plus src's pending run count written as decimal
        /// digits, plus the latch letters from mpat[src][dest]. For example, with pat[0] = "" and
        /// ndat[0] = 4, the call SwitchSets(0, 3) gives "4MP": four characters in upper, then latch
        /// to mixed, then latch to punctuation.
        /// </summary>
        private void SwitchSets(int src, int dest)
        {
            string[][] mpat = new string[6][];
            mpat[0] = new string[] { "", "L", "M", "MP", "D", "B" };
            mpat[1] = new string[] { "MU", "", "M", "MP", "D", "B" };
            mpat[2] = new string[] { "U", "L", "", "P", "UD", "B" };
            mpat[3] = new string[] { "U", "UL", "UM", "", "UD", "UB" };
            mpat[4] = new string[] { "U", "UL", "UM", "UMP", "", "UB" };
            mpat[5] = new string[] { "U", "L", "M", "P", "D", "" };

            pat[dest] = pat[src];
            if (ndat[src] != 0)
            {
                pat[dest] = pat[dest] + ndat[src].ToString();
            }
            pat[dest] = pat[dest] + mpat[src][dest];
            // The pending count now lives in the text of pat[dest], so dest starts a fresh run.
            ndat[dest] = 0;
        }

        /// <summary>
        /// Like SwitchSets, but it writes into the f* arrays for the current character and appends
        /// a lowercase shift letter, which HLEncode reads as "emit one character in another set,
        /// then stay". The shifted character is written by the shift itself, so fndat starts at 0.
        /// v is the bit cost of the shift code plus the character code.
        /// </summary>
        private void SwitchShift(int cset, string s, int v)
        {
            fpat[cset] = pat[cset];
            if (ndat[cset] != 0)
            {
                fpat[cset] = fpat[cset] + ndat[cset].ToString();
            }
            fpat[cset] = fpat[cset] + s;
            fndat[cset] = 0;
            flen[cset] = len[cset] + v;
        }

        /// <summary>
        /// Returns the next input value, reading header characters from sah before dataToEncode. A
        /// CR LF pair, or a period, comma or colon followed by a space, is merged into one value
        /// from 256 to 259. For example, "a. b" yields 'a', 257, 'b'. The result is -1 when input
        /// runs out, and -2 for a rejected escape, which makes BestPattern give up.
        /// </summary>
        private int NextC()
        {
            int m = 0;
            if (sah[xsa] != 0)
            {
                m = sah[xsa++];
                if (m == 13 && sah[xsa] == '\n')
                {
                    m = 256; xsa++;
                }
                if (m == 46 && sah[xsa] == ' ')
                {
                    m = 257;
                    xsa++;
                }
                if (m == 44 && sah[xsa] == ' ')
                {
                    m = 258;
                    xsa++;
                }
                if (m == 58 && sah[xsa] == ' ')
                {
                    m = 259;
                    xsa++;
                }
                if (flags == 1 && m == 27)
                {
                    switch (dataToEncode[xin])
                    {
                        case (char)27:
                            xin++;
                            break;
                        case '0':
                            m = 260;
                            break;
                        case '1': case '2': case '3': case '4': case '5': case '6':
                            m = 1;
                            while (m <= dataToEncode[xin] - 48)
                            {
                                if (dataToEncode[xin + m] < '0' || dataToEncode[xin + m] > '9')
                                {
                                    m = 10;
                                }
                                m++;
                            }
                            if (m < 10)
                            {
                                m = 260;
                            }
                            else
                            {
                                m = -1;
                            }
                            break;
                        default:
                            m = -1;
                            break;
                    }
                }
            }
            else
            {
                if (xin < dataToEncode.Length)
                {
                    m = dataToEncode[xin++];
                    // Pairing is checked only when another character follows, so a CR at the very
                    // end stays a single value of 13.
                    if (xin < dataToEncode.Length)
                    {
                        if (m == 13 && dataToEncode[xin] == '\n')
                        {
                            m = 256;
                            xin++;
                        }
                        if (m == 46 && dataToEncode[xin] == ' ')
                        {
                            m = 257;
                            xin++;
                        }
                        if (m == 44 && dataToEncode[xin] == ' ')
                        {
                            m = 258;
                            xin++;
                        }
                        if (m == 58 && dataToEncode[xin] == ' ')
                        {
                            m = 259;
                            xin++;
                        }
                        // With flags set, ESC ESC keeps one ESC. ESC '0', or ESC n followed by n
                        // digits with n from 1 to 6, becomes 260. For example, ESC '3' '1' '2' '5'
                        // gives 260, and the digits are left for the caller to read. Anything else
                        // returns -2.
                        if ((flags) != 0 && m == 27)
                        {
                            switch (dataToEncode[xin])
                            {
                                case (char)27:
                                    xin++;
                                    break;
                                case '0':
                                    m = 260;
                                    break;
                                case '1': case '2': case '3': case '4': case '5': case '6':
                                    m = 1;
                                    while (m <= dataToEncode[xin] - 48)
                                    {
                                        if (dataToEncode[xin + m] < '0' || dataToEncode[xin + m] > '9')
                                        {
                                            m = 10;
                                        }
                                        m++;
                                    }
                                    if (m < 10)
                                    {
                                        m = 260;
                                    }
                                    else
                                    {
                                        m = -2;
                                    }
                                    break;
                                default:
                                    m = -2;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    m = -1;
                }
            }
            return m;
        }

        /// <summary>
        /// Returns 0 if value c cannot be coded in set sett. Otherwise it returns code + 1 for a
        /// single code, or (second + 1) * 256 + first + 1 for a two-code value, which MStuff writes
        /// low part first. For example, Member('A', 0) = 3 means the 5-bit code 2, and Member(256,
        /// 2) = 12 * 256 + 15 means codes 14 then 11. 257 flags the special 260 sequence.
        /// </summary>
        private int Member(int c, int sett)
        {
            // The mode restrictions run before the tables, so a forced mode simply makes every
            // other set look empty to BestPattern and MStuff.
            if (encodingMode == EncodingModes.Byte)
            {
                if (sett != 5) return 0;
            }
            else if (encodingMode == EncodingModes.Numeric)
            {
                if (sett != 4) return 0;
            }
            else if (encodingMode == EncodingModes.Text)
            {
                if (sett == 5) return 0;
            }

            switch (sett)
            {
                case 0:
                    if (c == ' ') return 2;
                    if (c >= 'A' && c <= 'Z') return c - 'A' + 3;
                    break;
                case 1:
                    if (c == ' ') return 2;
                    if (c >= 'a' && c <= 'z') return c - 'a' + 3;
                    break;
                case 2:
                    if (c == ' ') return 2;
                    if (c >= 1 && c <= 13) return c - 1 + 3;
                    if (c >= 27 && c <= 31) return c - 27 + 16;
                    if (c == '@') return 21;
                    if (c == '\\') return 22;
                    if (c >= '^' && c <= '`') return c - '^' + 23;
                    if (c == '|') return 26;
                    if (c == '~') return 27;
                    if (c == '\x7f') return 28;
                    if (c == 256) return 12 * 256 + 15;
                    break;
                case 3:
                    if (c == 260) return 257;
                    // A lone CR is a single punctuation code. The merged pairs 256 to 259 take the
                    // four codes after it.
                    if (c == 13) return 2; if (c >= 256 && c <= 259) return c - 256 + 3;
                    if (c >= '!' && c <= '/') return c - '!' + 7;
                    if (c >= ':' && c <= '?') return c - ':' + 22;
                    if (c == '[') return 28;
                    if (c == ']') return 29;
                    if (c == '{') return 30;
                    if (c == '}') return 31;
                    break;
                case 4:
                    if (c == ' ') return 2;
                    if (c >= '0' && c <= '9') return c - '0' + 3;
                    if (c == ',') return 13;
                    if (c == '.') return 14;
                    // In the digit set a merged ". " or ", " costs two 4-bit codes. For example,
                    // 257 gives 13 then 1.
                    if (c == 257) return 2 * 256 + 14;
                    if (c == 258) return 2 * 256 + 13;
                    break;
                case 5:
                    // The byte set takes any value below 256 as itself, and a merged pair goes
                    // back to its two source bytes. For example, 257 emits 46 then 32.
                    if (c < 256) return c + 1;
                    if (c == 256) return 11 * 256 + 14;
                    if (c == 257) return 33 * 256 + 47;
                    if (c == 258) return 33 * 256 + 45;
                    if (c == 259) return 33 * 256 + 59;
                    break;
            }
            return 0;
        }

        /// <summary>
        /// The set to return to after a byte run. Leaving byte mode costs no bits, so the byte
        /// set's cost can be copied straight into this set.
        /// </summary>
        private int backto;
        /// <summary>
        /// Finds the cheapest way, in bits, to code input from xin onward using the six sets. For
        /// each value it first relaxes latch costs between sets, then extends every set that can
        /// hold the value, then tries one-character shifts. It stops when the cheapest cost reaches
        /// max or the input ends. It then leaves the winning pattern, NUL-terminated, in bpat and
        /// its bit cost in ndata, and returns 1. It returns 0 on a -2 escape or a pattern too long
        /// for bpat.
        /// </summary>
        private int BestPattern(int max)
        {
            int i, k;
            int c = 0;
            int n, cn;
            int[] extra;
            char[] btmp;
            int z;
            int[][] cost = new int[6][];
            // cost[from][to] is the bit cost of latching between sets, matching the codes HLEncode
            // writes. For example, upper to punctuation costs 10 because mpat gives "MP", two
            // 5-bit latches. The digit row starts from 4 because digit codes are 4 bits wide.
            cost[0] = new int[] { 0, 5, 5, 10, 5, 10 };
            cost[1] = new int[] { 10, 0, 5, 10, 5, 10 };
            cost[2] = new int[] { 5, 5, 0, 5, 10, 10 };
            cost[3] = new int[] { 5, 10, 10, 0, 10, 15 };
            cost[4] = new int[] { 4, 9, 9, 14, 0, 14 };
            // All zero because HLEncode leaves a byte run by changing sett without writing any
            // bits.
            cost[5] = new int[6];
            // Bits per character in each set: 5 in the letter and symbol sets, 4 in digits, 8 in
            // bytes.
            extra = new int[] { 5, 5, 5, 5, 4, 8 };
            // n keeps the start so xin can be rewound at the end. HLEncode then re-reads the same
            // input through the counts stored in bpat.
            n = xin;
            xsa = 0;

            for (i = 0; i < 6; i++)
            {
                // 30000 marks a set as not reachable yet. Only set 0 starts live, at cost 0.
                len[i] = 30000;
                pat[i] = "";
                fpat[i] = "";
                ndat[i] = 0;
            }
            len[0] = 0;
            backto = 1;
            i = 0;
            // i is the cheapest set from the previous step. Because of short-circuiting, NextC is
            // not called once that cost reaches max, so no input is consumed past the budget.
            while (len[i] < max && (c = NextC()) >= 0)
            {
                if (len[5] < len[backto])
                {
                    SwitchSets(5, backto);
                    len[backto] = len[5] + cost[5][backto];
                }

                // Only sets 0 to 4 act as latch sources here. Byte runs return through the backto
                // copy above instead.
                for (i = 0; i < 5; i++)
                {
                    for (k = 0; k < 6; k++)
                    {
                        if (len[k] > len[i] + cost[i][k])
                        {
                            SwitchSets(i, k);
                            len[k] = len[i] + cost[i][k];
                            if (k == 5)
                            {
                                // After a byte run, control goes back to the set it came from,
                                // unless that set was punctuation or digits, in which case it goes
                                // back to upper.
                                if (i <= 2) backto = i;
                                else backto = 0;
                            }
                        }

                    }
                }

                for (i = 0; i < 6; i++)
                    flen[i] = 30000;

                cn = 0;

                for (i = 0; i < 6; i++)
                {
                    // Every set that holds c gets an extended path. A set that cannot hold it
                    // stays at 30000 for this step and so drops out unless a later latch revives
                    // it.
                    k = Member(c, i);
                    if (k != 0)
                    {
                        fpat[i] = pat[i];
                        fndat[i] = ndat[i] + 1;
                        flen[i] = len[i] + extra[i];

                        // The 32nd byte of a run switches HLEncode to the long length header (5
                        // zero bits plus 11 bits instead of 5 bits), so 11 bits are added once.
                        if (i == 5 && fndat[5] == 32)
                            flen[5] = flen[5] + 11;

                        // The 260 sequence costs a 3-bit count plus 4 bits per following digit.
                        // Those digits are consumed here, and cn carries their bits into the
                        // punctuation shift costs below.
                        if (k == 257)
                        {
                            cn = 3;
                            flen[i] += 3;
                            k = NextC();
                            if (k > '0' && k < '8')
                            {
                                while (k > '0')
                                {
                                    flen[i] += 4;
                                    cn += 4;
                                    NextC();
                                    k--;
                                }
                            }
                        }
                        else
                            if (k > 257)
                            {
                                // A two-code value pays for a second character and counts twice
                                // toward the run length.
                                flen[i] += extra[i];
                                fndat[i]++;
                                if (i == 5 && fndat[5] == 32)
                                    flen[5] = flen[5] + 11;
                            }
                    }
                }

                // An upper character can also be reached by a one-character shift: 5 + 5 bits from
                // lower, or 4 + 5 bits from digits. The shift is used only when it is cheaper than
                // what the extension step found.
                if (Member(c, 0) != 0)
                {
                    if (flen[1] > len[1] + 10) SwitchShift(1, "u", 10);
                    if (flen[4] > len[4] + 9) SwitchShift(4, "u", 9);
                }

                // Punctuation by shift costs 10 bits from sets 0 to 2 and 9 from digits, plus any
                // digit bits that came with a 260 sequence.
                if ((k = Member(c, 3)) != 0)
                {
                    for (i = 0; i <= 2; i++)
                        if (flen[i] > len[i] + 10 + cn) { SwitchShift(i, "p", 10 + cn); }
                    if (flen[4] > len[4] + 9 + cn) { SwitchShift(4, "p", 9 + cn); }
                }

                // Commits the step and records in i the cheapest set, which the loop test and the
                // final pick both use.
                i = 0;
                for (k = 0; k < 6; k++)
                {
                    len[k] = flen[k];
                    if (len[k] < len[i]) i = k;
                    ndat[k] = fndat[k];
                    pat[k] = fpat[k];

                    // 2044 leaves room in the 2048-character bpat for the trailing count digits
                    // and the terminating NUL.
                    if (pat[k].Length > 2044)
                    {
                        return 0;
                    }
                }
            }
            // A -2 from NextC aborts, and the caller gets 0 with bpat unchanged.
            if (c == -2)
            {
                i = 0;
            }
            else
            {
                // The last run's count has not yet been written into the text, so it is added
                // here. For input "AB" the pattern is just "2" at 10 bits.
                if (ndat[i] != 0)
                {
                    pat[i] = pat[i] + ndat[i].ToString();
                }
                // bpat is cleared first so the NUL that follows the new pattern ends HLEncode's
                // loop.
                btmp = pat[i].ToCharArray();
                for (z = 0; z < bpat.Length; z++)
                {
                    bpat[z] = '\0';
                }
                btmp.CopyTo(bpat, 0);

                // ndata becomes the bit count that FindSize sizes the symbol from.
                ndata = len[i];
                xin = n;
                i = 1;
            }
            return i;
        }

        /// <summary>
        /// Rounds a bit count down to whole codewords, using the codeword width a symbol of that
        /// size would use: 6 bits up to 382, 8 up to 2046, 10 up to 10234, 12 beyond. For example,
        /// 390 bits use 8-bit words and give 384.
        /// </summary>
        private static int BitCapacity(int nbits)
        {
            int lb;
            if (nbits <= 382) lb = 6;
            else if (nbits <= 256 * 8 - 2) lb = 8;
            else if (nbits <= 10234) lb = 10;
            else lb = 12;
            return nbits - nbits % lb;
        }

        /// <summary>
        /// Picks a layout and layer count from ndata and ecLevel, and sets core, nlayers, nwords
        /// (in bits), rows, cols and the centre. It returns the packed bitmap size in bytes, or 0
        /// when nothing fits, which AztecEncode uses both as the array length and as the success
        /// flag.
        /// </summary>
        private int FindSize()
        {
            if (numOfSymbols > 1)
            {
                // Per-symbol estimate. For example, 300 bits over 3 symbols with msgApp "ID" gives
                // 100 + 20 + 10 + 10 = 140, and symmax = 130.
                ndata = ndata / numOfSymbols + 20;
                if (msgApp.Length != 0)
                {
                    ndata = ndata + 10 + 5 * (msgApp.Length);
                }
                symmax = ndata - 10;
            }

            int work;
            core = nlayers = nwords = 0;

            if (ecLevel < 100)
            {
                if (ecLevel == 0)
                {
                    // The default margin. For example, ndata = 10 gives (28 / 0.77) = 36 after
                    // truncation.
                    work = (int)((float)(ndata + 18) / 0.77);
                }
                else
                {
                    // This is a ceiling division, so check bits make up at least ecLevel percent
                    // of the total. For example, ecLevel 23 with 100 bits gives (2300 + 76) / 77 =
                    // 30, so work = 130.
                    work = ndata + (ecLevel * ndata + 99 - ecLevel) / (100 - ecLevel);
                }
                // 608 bits is the capacity of four compact layers (104 + 136 + 168 + 200). 102 is
                // one compact layer's 104 bits rounded down to 6-bit words, and that size is
                // allowed even with readerIni.
                if ((readerIni == false && ndata <= 512 && work <= 608) || work <= 102)
                {
                    do
                    {
                        nlayers++;
                        nwords += (nlayers + 2) * 32 + 8;
                    } while (BitCapacity(nwords) < work);
                }
                else
                {
                    do
                    {
                        nlayers++;
                        nwords += (nlayers + 3) * 32;
                    } while (BitCapacity(nwords) < work);
                    // A full symbol may have up to 32 layers, or 22 with readerIni. Anything
                    // larger leaves nwords at 0, which means no fit.
                    if ((readerIni == false && nlayers <= 32) || nlayers <= 22)
                        core = 1;
                    else
                        nwords = 0;
                }
            }
            else
            {
                // Fixed sizes: 101 to 104 pick 1 to 4 compact layers, 201 to 232 pick 1 to 32 full
                // layers, and 300 picks a single symbol with no data layers and nwords = 7.
                if (ecLevel >= 101 && ecLevel <= 104)
                {
                    core = 0;
                    nlayers = ecLevel - 100;
                }
                else if (ecLevel >= 201 && ecLevel <= 232)
                {
                    core = 1;
                    nlayers = ecLevel - 200;
                }
                else if (ecLevel == 300)
                {
                    numOfSymbols = 1;
                    nwords = 7;
                }

                if (readerIni)
                {
                    // readerIni cancels any fixed size it does not allow, and nlayers = 0 then
                    // leads to failure below, except for the 300 case.
                    if ((core == 0 && nlayers > 1) || nlayers > 22) nlayers = 0;
                }

                if (nlayers != 0)
                {
                    for (int i = 1; i <= nlayers; i++) //this will set how big the matrix is
                    {
                        if (core != 0)
                            nwords += (i + 3) * 32;
                        else
                            nwords += (i + 2) * 32 + 8;
                    }
                    // Fixed sizes are checked against the bare data bits, with no margin for check
                    // words.
                    if (BitCapacity(nwords) < ndata)
                    {
                        nwords = 0;
                    }
                }

            }

            if (nwords != 0)
            {
                // Compact rows are 11 + 4 per layer, so one layer gives 15 rows.
                if (core == 0)
                    rows = 11 + (nlayers << 2);
                else
                {
                    // Full rows are 15 + 4 per layer, plus two more for each reference grid pair.
                    // For example, 5 layers give 35 + 2 = 37.
                    rows = 15 + nlayers * 4;
                    rows += 2 * ((rows - 2) / 30);
                }
                // Symbols sit in a row with one blank column between them. For example, three
                // 15-row symbols give 47 columns.
                cols = numOfSymbols * rows + numOfSymbols - 1;
                centery = rows >> 1;
                centerx = rows >> 1;
            }

            // + binds tighter than >>, so this is (cols + 7) / 8 bytes per row times rows. For
            // example, 15 columns and 15 rows give 30 bytes.
            if (nwords != 0)
                return ((cols + 7 >> 3) * rows);
            else
                return 0;
        }

        /// <summary>
        /// Appends the low n bits of v, most significant first, to the codeword stream. Each
        /// codeword starts as a lone 1 that acts as a marker bit and is shifted up as bits come in.
        /// Once the marker passes gfield, the codeword is complete. Codewords whose leading bits
        /// would be all zeros or all ones get one extra bit of the opposite value.
        /// </summary>
        private void Stuff(int n, int v)
        {
            while (n-- != 0)
            {
                // (v >> n) % 2 uses n after the decrement, so bits n-1 down to 0 are taken, and
                // any higher bits of v are ignored. MStuff relies on this when it passes two-code
                // values.
                word[ndata] = (word[ndata] << 1) + ((v >> n) % 2);
                if (word[ndata] >= gfield)
                {
                    word[ndata] = word[ndata] - gfield;
                    word[++ndata] = 1;
                }
                // For example, with gfield 64 and five zero bits, the word reaches 32. The
                // codeword is stored as 000001 = 1, and the inserted 1 is not taken from the
                // input.
                if (word[ndata] == gfield / 2)
                {
                    word[ndata] = 1;
                    word[++ndata] = 1;
                }
                // For example, with gfield 64 and five one bits, the word reaches 63 and is stored
                // as 111110 = 62.
                if (word[ndata] == gfield - 1)
                {
                    word[ndata] = gfield - 2;
                    word[++ndata] = 1;
                }
            }
        }

        /// <summary>
        /// Reads one value with NextC and writes it in the width of set sett. It returns 1 when it
        /// wrote two codes, so HLEncode's run counter moves past both. The 257 path writes a 3-bit
        /// digit count and then that many 4-bit digits.
        /// </summary>
        private int MStuff(int sett)
        {
            int c, i;
            int[] extra = new int[] { 5, 5, 5, 5, 4, 8 };
            c = Member(NextC(), sett);
            if (c > 0)
            {
                Stuff(extra[sett], c - 1);
            }
            if (c == 257)
            {
                i = NextC() - 48;
                Stuff(3, i);
                if (i > 0 && i < 8)
                    while (i > 0)
                    {
                        c = Member(NextC(), 4);
                        if (c > 0)
                        {
                            Stuff(4, c - 1);
                        }
                        i = i - 1;
                    }
            }
            else if (c > 257)
            {
                Stuff(extra[sett], (c >> 8) - 1);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Reads the next token from bpat at pix. A letter comes back as its character code. A run
        /// of digits comes back as 256 + the number. For example, "12MP" yields 268, 'M', 'P'.
        /// </summary>
        private int NextZ()
        {
            int c;
            c = bpat[pix++];
            if (c >= '0' && c <= '9')
            {
                c -= '0';
                while (bpat[pix] >= '0' && bpat[pix] <= '9')
                {
                    c = 10 * c + bpat[pix++] - '0';
                }
                c += 256;
            }
            return c;
        }

        /// <summary>
        /// Replays the bpat pattern into word as codewords of the current gfield width: latch and
        /// shift letters become mode codes, and run counts pull characters through MStuff.
        /// Afterwards ndata holds the count of completed data codewords and ncheck holds the space
        /// left for check words.
        /// </summary>
        private void HLEncode()
        {
            int sett, n, c;

            // word[0] = 1 is the starting marker bit that Stuff needs.
            xsa = ndata = pix = 0;
            word[0] = 1;
            sett = 0;

            //start
            if (numOfSymbols > 1)
            {
                // Each symbol of a multi-symbol set begins with two 5-bit values of 29, written
                // while sett is still 0.
                Stuff(5, 29);
                Stuff(5, 29);
            }

            do
            {
                c = NextZ();
                // In sets 0 to 2, lowercase letters are shifts (write one character, then stay),
                // and capitals latch by changing sett. From upper, the codes 28, 29, 30 and 31
                // latch to lower, mixed, digits and bytes, and 0 starts a punctuation shift.
                if (c != 0)
                    switch (sett)
                    {
                        case 0:
                            if (c < 256)
                            {
                                if (c == 'p') { Stuff(5, 0); MStuff(3); }
                                if (c == 'L') { Stuff(5, 28); sett = 1; }
                                if (c == 'M') { Stuff(5, 29); sett = 2; }
                                if (c == 'D') { Stuff(5, 30); sett = 4; }
                                if (c == 'B') { Stuff(5, 31); sett = 5; }
                            }
                            else
                            {
                                // The run count is the token minus 256. n starts at 256 and gains
                                // an extra 1 whenever MStuff reports a two-code value, matching
                                // how BestPattern counted the run.
                                n = 256;
                                while (n < c)
                                {
                                    n += MStuff(0);
                                    n++;
                                }
                            }
                            break;
                        case 1:
                            if (c < 256)
                            {
                                if (c == 'p') { Stuff(5, 0); MStuff(3); }
                                if (c == 'u') { Stuff(5, 28); MStuff(0); }
                                if (c == 'M') { Stuff(5, 29); sett = 2; }
                                if (c == 'D') { Stuff(5, 30); sett = 4; }
                                if (c == 'B') { Stuff(5, 31); sett = 5; }
                            }
                            else
                            {
                                n = 256;
                                while (n < c)
                                {
                                    n += MStuff(1);
                                    n++;
                                }
                            }
                            break;
                        case 2:
                            if (c < 256)
                            {
                                if (c == 'p') { Stuff(5, 0); MStuff(3); }
                                if (c == 'L') { Stuff(5, 28); sett = 1; }
                                if (c == 'U') { Stuff(5, 29); sett = 0; }
                                if (c == 'P') { Stuff(5, 30); sett = 3; }
                                if (c == 'B') { Stuff(5, 31); sett = 5; }

                            }
                            else
                            {
                                n = 256;
                                while (n < c)
                                {
                                    n += MStuff(2);
                                    n++;
                                }
                            }
                            break;
                        case 3:
                            if (c < 256)
                            {
                                // The only exit from the punctuation set is the 5-bit code 31,
                                // which returns to upper.
                                if (c == 'U') { Stuff(5, 31); sett = 0; }
                            }
                            else
                            {
                                n = 256;
                                while (n < c)
                                {
                                    n += MStuff(3);
                                    n++;
                                }
                            }
                            break;
                        case 4: // Digit
                            if (c < 256)
                            {
                                // The digit set uses 4-bit codes: 0 shifts to punctuation, 14
                                // latches to upper, and 15 shifts to upper for one character.
                                if (c == 'p') { Stuff(4, 0); MStuff(3); }
                                if (c == 'U') { Stuff(4, 14); sett = 0; }
                                if (c == 'u') { Stuff(4, 15); MStuff(0); }
                            }
                            else
                            {
                                n = 256;
                                while (n < c)
                                {
                                    n += MStuff(4);
                                    n++;
                                }
                            }
                            break;
                        default: // Byte mode
                            if (c < 256)
                            {
                                // A byte run ends on a latch letter without writing any bits,
                                // which is why cost[5] is all zeros.
                                if (c == 'U') sett = 0;
                                if (c == 'L') sett = 1;
                                if (c == 'M') sett = 2;
                            }
                            else
                            {
                                // Run lengths below 32 take 5 bits. Longer ones take 5 zero bits
                                // followed by the length minus 31 in 11 bits. For example, a run
                                // of 40 writes 0 and then 9.
                                c -= 256;
                                if (c < 32)
                                {
                                    Stuff(5, c);
                                }
                                else
                                {
                                    Stuff(5, 0);
                                    Stuff(11, c - 31);
                                }
                                n = 0;
                                while (n < c)
                                {
                                    n += MStuff(5);
                                    n++;
                                }
                            }
                            break;
                    }
            } while (bpat[pix] != 0);

            // Fills the last partial codeword with 1 bits until only a fresh marker remains. For
            // example, a 6-bit word holding 01 becomes 011111 = 31.
            while (word[ndata] > 1)
            {
                Stuff(1, 1);
            }

            // AztecEncode treats fewer than 2 check codewords as no room left.
            ncheck = nwords - ndata;
        }

        /// <summary>
        /// Multiplies in the Galois field by adding logs modulo gf - 1. Zero is handled first
        /// because zero has no log.
        /// </summary>
        private int prod(int x, int y, int gf)
        {
            if (x == 0 || y == 0)
                return 0;
            return alog[(log[x] + log[y]) % (gf - 1)];
        }

        /// <summary>
        /// Rebuilds the log and antilog tables for gfield and ppoly, and forms the generator
        /// polynomial with roots alog[1]..alog[ncheck]. It then divides the ndata data words by
        /// that polynomial, leaving ncheck check words at word[ndata] onward. It returns 1.
        /// </summary>
        private int ReedSolomon()
        {
            int i, j, c;
            int n = 0;
            int[] cc = new int[ncheck + 1];

            log[0] = 1 - gfield;
            alog[0] = 1;
            for (i = 1; i < gfield; i++)
            {
                // Antilogs are successive doublings, and ppoly is XORed in whenever the value
                // reaches gfield, which keeps it inside the field.
                alog[i] = alog[i - 1] * 2;
                if (alog[i] >= gfield)
                    alog[i] ^= ppoly;
                log[alog[i]] = i;
            }

            n = 1;
            for (i = 1; i <= ncheck; i++)
            {
                cc[i] = 0;
            }
            cc[0] = 1;
            // Each pass multiplies the polynomial in cc by (x + alog[i]). The leading coefficient
            // stays 1 and is not stored.
            for (i = 1; i <= ncheck; i++)
            {
                cc[i] = cc[i - 1];
                for (j = i - 1; j >= 1; j--)
                {
                    cc[j] = cc[j - 1] ^ prod(cc[j], alog[i], gfield);
                }
                cc[0] = prod(cc[0], alog[i], gfield);
            }

            // Clears the check area plus one slot past it, which feeds zeros into the shift below.
            for (i = ndata; i <= ndata + ncheck; i++)
                word[i] = 0;

            // Runs a shift-register division. On each pass the words at ndata..ndata+ncheck-1
            // slide down one place and pick up the feedback c times the generator coefficients.
            for (i = 0; i < ndata; i++)
            {
                c = word[ndata] ^ word[i];
                for (j = 0; j < ncheck; j++)
                {
                    word[ndata + j] = word[ndata + j + 1] ^ prod(c, cc[ncheck - j - 1], gfield);
                }
            }
            return n;
        }

        /// <summary>
        /// Sets one module in the packed bitmap, (cols + 7) / 8 bytes per row with the most
        /// significant bit leftmost, at an offset from the current centre. For example, with 15
        /// columns and the centre at (7, 7), SetBit(-7, -7) sets bit 128 of byte 0.
        /// </summary>
        private void SetBit(int x, int y, int[] bitmap)
        {
            bitmap[(centerx + x) / 8 + ((7 + cols) / 8) * (centery + y)] |= 1 << (7 - ((centerx + x) % 8));
        }

        /// <summary>
        /// Places mode message bits: 4-bit words, most significant bit first, with bmsk running 8,
        /// 4, 2, 1 before idx moves on.
        /// </summary>
        private void NextMM(int x, int y, int[] bitmap)
        {
            if ((word[idx] & bmsk) != 0)
            {
                SetBit(x, y, bitmap);
            }
            if (bmsk > 1)
                bmsk = bmsk >> 1;
            else
            {
                bmsk = 8;
                idx++;
            }
        }

        /// <summary>
        /// Places data bits, starting from the last codeword and working backwards, least
        /// significant bit first up to gfield / 2. Once idx drops below 0, any remaining positions
        /// stay light.
        /// </summary>
        private void NextDat(int x, int y, int[] bitmap)
        {
            if (idx >= 0)
            {
                if ((word[idx] & bmsk) != 0)
                {
                    SetBit(x, y, bitmap);
                }
                if (bmsk < gfield / 2)
                    bmsk <<= 1;
                else
                {
                    bmsk = 1;
                    idx--;
                }
            }
        }

        /// <summary>
        /// Draws one symbol into bitmap around the current centre. It draws the finder rings, the
        /// orientation marks, the full layout's reference grid, the data layers from the innermost
        /// outward, and finally the mode message ring.
        /// </summary>
        private void CreateBitMap(int[] bitmap)
        {
            int i, j, n;

            // s is the finder radius. Dark square rings lie at distances 0, 2 and 4, plus 6 in the
            // full layout, and the ring at distance s carries the marks and the mode message.
            int s = (core != 0 ? 7 : 5);
            int o = s;

            for (i = 0; i < s; i += 2)
                for (j = -i; j <= i; j++)
                {
                    SetBit(i, j, bitmap);
                    SetBit(-i, j, bitmap);
                    SetBit(j, i, bitmap);
                    SetBit(j, -i, bitmap);
                }

            // The orientation marks are three modules at the upper-left corner, two at the
            // upper-right and one at the lower-right.
            SetBit(-s, -(s - 1), bitmap);
            SetBit(-s, -s, bitmap);
            SetBit(-(s - 1), -s, bitmap);

            SetBit(s, -s, bitmap);
            SetBit(s, -(s - 1), bitmap);
            SetBit(s, s - 1, bitmap);

            if (core != 0)
            {
                // Grid points lie every 16 modules through the centre. Only even positions along
                // those lines are dark, so the lines alternate dark and light.
                for (i = -(rows >> 2); i <= rows >> 2; i++)
                    for (j = -(rows >> 2); j <= rows >> 2; j++)
                    {
                        if (i % 8 == 0 || j % 8 == 0)
                        {
                            SetBit(i + i, j + j, bitmap);
                        }
                    }
            }

            // Data placement begins with the last codeword's lowest bit and the innermost layer.
            idx = nwords - 1;
            bmsk = 1;

            for (j = 0; j < nlayers; j++)
            {
                // Each layer is two modules thick, with n the inner ring and o the outer ring. In
                // the full layout, distances that are multiples of 16 belong to the grid, so n and
                // o skip them, as do the i values in the loops.
                n = o + 1;
                if (core != 0 && n % 16 == 0) n++;
                o = n + 1;
                if (core != 0 && o % 16 == 0) o++;
                for (i = 1 - n; i <= o; i++)
                    if (core == 0 || i % 16 != 0)
                    {
                        NextDat(i, -n, bitmap);
                        NextDat(i, -o, bitmap);
                    }
                for (i = 1 - n; i <= o; i++)
                    if (core == 0 || i % 16 != 0)
                    {
                        NextDat(n, i, bitmap);
                        NextDat(o, i, bitmap);
                    }
                for (i = n - 1; i >= -o; i--)
                    if (core == 0 || i % 16 != 0)
                    {
                        NextDat(i, n, bitmap);
                        NextDat(i, o, bitmap);
                    }
                for (i = n - 1; i >= -o; i--)
                    if (core == 0 || i % 16 != 0)
                    {
                        NextDat(-n, i, bitmap);
                        NextDat(-o, i, bitmap);
                    }
            }

            // The mode message uses a 16-element field. The data field is saved here and restored
            // at the end, so later symbols in the same run still use it.
            int gp = gfield;
            int pp = ppoly;
            if (core != 0)
            {
                // Full mode message: layers - 1 is spread over word[0] and the top bit of word[1],
                // and data words - 1 uses 11 bits. For example, 5 layers and 100 data words give
                // 2, 0, 6, 3.
                word[0] = (nlayers - 1) >> 1;
                word[1] = 8 * ((nlayers - 1) % 2) + ((ndata - 1) >> 8);
                word[2] = ((ndata - 1) >> 4) & 15;
                word[3] = (ndata - 1) & 15;
                if (readerIni)
                    word[1] |= 4;
                // 4 data nibbles and 6 check nibbles make 40 bits, 10 per side, placed around the
                // centre column without touching it.
                ndata = 4;
                ncheck = 6;
                gfield = (1 << 4);
                ppoly = 19;
                ReedSolomon();
                bmsk = 8;
                idx = 0;

                for (i = -5; i < 0; i++) NextMM(i, -7, bitmap);
                for (i = 1; i < 6; i++) NextMM(i, -7, bitmap);

                for (i = -5; i < 0; i++) NextMM(7, i, bitmap);
                for (i = 1; i < 6; i++) NextMM(7, i, bitmap);

                for (i = 5; i > 0; i--) NextMM(i, 7, bitmap);
                for (i = -1; i > -6; i--) NextMM(i, 7, bitmap);

                for (i = 5; i > 0; i--) NextMM(-7, i, bitmap);
                for (i = -1; i > -6; i--) NextMM(-7, i, bitmap);
            }
            else
            {
                if (nlayers != 0)
                {
                    // Compact mode message: 2 bits for layers - 1 and 6 bits for data words - 1.
                    // For example, 2 layers and 20 words give 5, 3.
                    word[0] = (((nlayers) - 1) << 2) + ((ndata - 1) >> 4);
                    word[1] = (ndata - 1) & 15;
                    if (readerIni)
                        word[0] |= 2;
                }
                else
                {
                    // For ecLevel 300 the text is read as a whole number with Convert.ToInt32, and
                    // its value modulo 256 is split into two nibbles.
                    int runeValue = Convert.ToInt32(dataToEncode) % 256;

                    word[0] = runeValue / 16;
                    word[1] = runeValue % 16;
                }
                // 2 data nibbles and 5 check nibbles make 28 bits, 7 per side from -3 to 3.
                ndata = 2;
                ncheck = 5;
                gfield = (1 << 4);
                ppoly = 19;
                ReedSolomon();

                if (nlayers == 0)
                    for (i = 0; i < 7; i++)
                    {
                        word[i] ^= 10;
                    }
                bmsk = 8;
                idx = 0;

                for (i = -3; i <= 3; i++) NextMM(i, -5, bitmap);
                for (i = -3; i <= 3; i++) NextMM(5, i, bitmap);
                for (i = 3; i >= -3; i--) NextMM(i, 5, bitmap);
                for (i = 3; i >= -3; i--) NextMM(-5, i, bitmap);

            }
            // Restores the data field. ndata and the start of word now hold mode message values.
            gfield = gp;
            ppoly = pp;
        }

        /// <summary>
        /// Searches for a size that fits, then encodes and draws every symbol. It returns a packed
        /// bitmap of FindSize's byte count, empty when nothing fits. fill = 0 would stop after the
        /// search. show is not read.
        /// </summary>
        private int[] AztecEncode(int fill, int show)
        {
            int i, n, tn;
            int repeat = 0;
            string idSeparator = " ";
            string tmp = "";
            // The search below may raise ecLevel, and the saved value is put back before
            // returning.
            int savedEcLevel = 0; ;

            //frees buffers
            savedEcLevel = ecLevel;
            tn = 1;
            for (i = 0; i < sah.Length; i++) sah[i] = '\0';

            // ecLevel 300 skips the pattern search and leaves tn at 1, so FindSize alone decides.
            if (ecLevel != 300)
            {
                xin = 0;
                tn = BestPattern(20000);//enbiggen to force single
            }
            int[] bitmap;

            if (tn != 0)
            {
                do
                {
                    repeat = 0;
                    tn = FindSize();
                    // The trial encode runs only for sizes with data layers.
                    if (tn != 0 && nlayers != 0)
                    {
                        // The header is " " + msgApp + " " when msgApp is set, followed by "A" and
                        // a letter counting symbols from 'A'. For example, 3 symbols with msgApp
                        // "ID" give " ID AC".
                        tmp = "AA";
                        for (i = 0; i < sah.Length; i++) sah[i] = '\0';
                        if (numOfSymbols > 1)
                        {
                            if (msgApp.Length != 0)
                            {
                                for (i = 0; i < sah.Length; i++)
                                {
                                    if (sah[i] == 0)
                                    {
                                        idSeparator.ToCharArray().CopyTo(sah, i);
                                        break;
                                    }
                                }
                                for (i = 0; i < sah.Length; i++)
                                {
                                    if (sah[i] == 0)
                                    {
                                        msgApp.ToCharArray().CopyTo(sah, i);
                                        break;
                                    }
                                }
                                for (i = 0; i < sah.Length; i++)
                                {
                                    if (sah[i] == 0)
                                    {
                                        idSeparator.ToCharArray().CopyTo(sah, i);
                                        break;
                                    }
                                }
                            }
                            string tmp1 = tmp[0].ToString();
                            int tmp2 = tmp[1];
                            tmp2 = tmp2 + (numOfSymbols - 1);
                            tmp = tmp1 + (char)tmp2;
                            for (i = 0; i < sah.Length; i++)
                            {
                                if (sah[i] == 0)
                                {
                                    tmp.ToCharArray().CopyTo(sah, i);
                                    break;
                                }
                            }
                        }
                        // n keeps the bit capacity so the trial's division can be undone
                        // afterwards.
                        n = nwords;


                        // Codeword width depends on the layer count: 1–2 layers use 6 bits, 3–8
                        // use 8, 9–22 use 10, and more use 12. For example, one compact layer of
                        // 104 bits gives 17 six-bit codewords.
                        if (nlayers <= 2)
                        {
                            nwords /= 6;
                            gfield = (1 << 6);
                            ppoly = 67;
                        }
                        else if (nlayers <= 8)
                        {
                            nwords /= 8;
                            gfield = (1 << 8);
                            ppoly = 301;
                        }
                        else if (nlayers <= 22)
                        {
                            nwords /= 10;
                            gfield = (1 << 10);
                            ppoly = 1033;
                        }
                        else
                        {
                            nwords /= 12;
                            gfield = (1 << 12);
                            ppoly = 4201;
                        }


                        // A trial encode of every symbol, used only to check that each one leaves
                        // at least two check words.
                        do
                        {
                            xin = repeat = 0;
                            if (numOfSymbols > 1)
                            {
                                for (i = 1; i < numOfSymbols && tn != 0; i++)
                                {
                                    BestPattern(symmax);
                                    HLEncode();
                                    if (ncheck < 2)
                                    {
                                        tn = 0;//no solution
                                    }
                                }
                                if (tn != 0) { BestPattern(20000); }
                            }
                            if (tn != 0)
                            {
                                HLEncode();
                                if (ncheck < 2)
                                {
                                    // For fixed multi-symbol sizes, the earlier symbols get one
                                    // more bit of budget, so more data moves out of the last
                                    // symbol, and the trial runs again.
                                    if ((ecLevel >= 100) && (numOfSymbols > 1))
                                    {
                                        symmax++; repeat = 1;
                                    }
                                    else tn = 0;
                                }
                            }
                        } while (repeat != 0);
                        // Restores the bit count so that FindSize, on a retry, and the fill pass
                        // both start from bits.
                        nwords = n;
                    }
                    // On failure, ecLevel 0 becomes 24, and otherwise ecLevel goes up by one. This
                    // continues until a size fits or ecLevel reaches 99.
                    if (tn == 0 && ecLevel < 99)
                    {
                        if (ecLevel != 0)
                            ecLevel += 1;
                        else ecLevel = 24; //Default of 24
                        repeat = 1;
                    }
                } while (repeat != 0);
            }

            int z;
            // When no size fits tn is 0, and this returns an empty array, which EncodeMatrix
            // treats as no symbol.
            bitmap = new int[tn];
            // The fill pass rebuilds the header and the field because the trial loop restored
            // nwords to bits.
            if (tn != 0 && fill != 0)
            {
                if (nlayers != 0)
                {
                    for (i = 0; i < sah.Length; i++) sah[i] = '\0';
                    tmp = "AA";
                    if (numOfSymbols > 1)
                    {
                        if (msgApp.Length != 0)
                        {
                            for (i = 0; i < sah.Length; i++)
                            {
                                if (sah[i] == 0)
                                {
                                    idSeparator.ToCharArray().CopyTo(sah, i);
                                    break;
                                }
                            }
                            for (i = 0; i < sah.Length; i++)
                            {
                                if (sah[i] == 0)
                                {
                                    msgApp.ToCharArray().CopyTo(sah, i);
                                    break;
                                }
                            }
                            for (i = 0; i < sah.Length; i++)
                            {
                                if (sah[i] == 0)
                                {
                                    idSeparator.ToCharArray().CopyTo(sah, i);
                                    break;
                                }
                            }
                        }
                        string tmp1 = tmp[0].ToString();
                        int tmp2 = tmp[1];
                        tmp2 = tmp2 + (numOfSymbols - 1);
                        tmp = tmp1 + (char)tmp2;
                        for (i = 0; i < sah.Length; i++)
                        {
                            if (sah[i] == 0)
                            {
                                tmp.ToCharArray().CopyTo(sah, i);
                                break;
                            }
                        }
                    }

                    if (nlayers <= 2)
                    {
                        nwords /= 6;
                        gfield = (1 << 6);
                        ppoly = 67;
                    }
                    else if (nlayers <= 8)
                    {
                        nwords /= 8;
                        gfield = (1 << 8);
                        ppoly = 301;
                    }
                    else if (nlayers <= 22)
                    {
                        nwords /= 10;
                        gfield = (1 << 10);
                        ppoly = 1033;
                    }
                    else
                    {
                        nwords /= 12;
                        gfield = (1 << 12);
                        ppoly = 4201;
                    }

                    // xin restarts at 0 so the fill pass reads the same data the trial did.
                    xin = 0;

                    if (numOfSymbols > 1)
                    {
                        for (i = 1; i < numOfSymbols; i++)
                        {
                            BestPattern(symmax);
                            HLEncode();
                            if (ReedSolomon() != 0)
                            {
                                CreateBitMap(bitmap);
                                // The next symbol is drawn one column gap to the right of this
                                // one.
                                centerx = centerx + rows + 1;
                                n = 0;
                                // Steps the symbol letter two places before the header's end. For
                                // example, " ID AC" becomes " ID BC" and then " ID CC".
                                for (z = 0; z < sah.Length; z++)
                                {
                                    if (sah[z] == 0)
                                    {
                                        n = sah[z - 2];
                                        n = n + 1;
                                        sah[z - 2] = (Char)n;
                                        break;
                                    }
                                }
                            }
                        }
                        // The last symbol takes all remaining data, with no bit budget.
                        BestPattern(20000);
                    }
                    HLEncode();
                    if (ReedSolomon() == 0)
                    {
                        tn = 0;
                    }
                }
                if (tn != 0)
                {
                    CreateBitMap(bitmap);
                }
            }
            // Restores the caller's ecLevel even when the search raised it.
            ecLevel = savedEcLevel;
            return bitmap;
        }

        /// <summary>
        /// Unpacks the bitmap into bitmapToDraw, one int per module. A new byte is taken every 8
        /// columns and read from the most significant bit. For example, with 15 columns, columns
        /// 0–7 come from byte 0, and columns 8–14 come from byte 1, whose lowest bit is skipped.
        /// </summary>
        private int[][] PlotSymbol(int[][] bitmapToDraw, int[] bitmap)
        {
            int x, y, n, c = 0;
            int j = 0;

            n = 0;
            for (x = 0; x < rows; x++)
            {
                for (y = 0; y < cols; y++)
                {
                    if (y % 8 == 0)
                    {
                        c = bitmap[n++];
                        j = 128;
                    }
                    if (y < cols)
                    {
                        if ((c & j) != 0)
                        {
                            bitmapToDraw[x][y] = 1;
                        }
                        else
                        {
                            bitmapToDraw[x][y] = 0;
                        }
                        j >>= 1;
                    }
                }
            }

            return bitmapToDraw;
        }

        /// <summary>
        /// Keeps only the characters '0' to '9'. For example, "12-34" becomes "1234".
        /// </summary>
        private string getNumericData(string DataToCheck)
        {
            string tempBuffer = "";
            for (int i = 0; i < DataToCheck.Length; i++)
            {
                if (DataToCheck[i] >= '0' & DataToCheck[i] <= '9') tempBuffer += DataToCheck[i];
            }
            return tempBuffer;
        }

        /// <summary>
        /// Keeps '!' to '~', CR, tab and space, and drops every other character, including LF. For
        /// example, "a\nb" becomes "ab".
        /// </summary>
        private string getAlphaNumericData(string DataToCheck)
        {
            string tempBuffer = "";
            for (int i = 0; i < DataToCheck.Length; i++)
            {
                if (DataToCheck[i] >= '!' & DataToCheck[i] <= '~' || DataToCheck[i] == '\r' || DataToCheck[i] == '\t' || DataToCheck[i] == ' ') tempBuffer += DataToCheck[i];
            }
            return tempBuffer;
        }

        //Accessed externally
        internal int[][] EncodeMatrix()
        {
            // Turns UserData into a rows × cols grid of 0/1 modules, using applyTilde,
            // encodingMode, ecLevel and numOfSymbols. It returns null, with rows and cols set to
            // 0, when filtering leaves nothing or no symbol fits. Callers read rows and cols after
            // this call.
            InitializeEncodingArrays();

            if (applyTilde)
            {
                dataToEncode = ProcessTilde(UserData);
            }
            else
            {
                dataToEncode = UserData;
            }

            // A filter that removes every character leaves an empty string, which takes the null
            // branch below.
            if (encodingMode == EncodingModes.Numeric)
            {
                dataToEncode = getNumericData(dataToEncode);
            }
            else if (encodingMode == EncodingModes.Text)
            {
                dataToEncode = getAlphaNumericData(dataToEncode);
            }

            //make sure there is a string to encode
            if (dataToEncode.Length > 0)
            {
                int[] bitmap = AztecEncode(1, 0);
                // An empty array from AztecEncode means no size could hold the data.
                if (bitmap.Length == 0)
                {
                    rows = 0;
                    cols = 0;
                    return null;
                }
                int[][] bitmapToDraw = new int[rows][];
                for (int i = 0; i < rows; i++)
                {
                    bitmapToDraw[i] = new int[cols];
                }
                return PlotSymbol(bitmapToDraw, bitmap);
            }
            else
            {
                rows = 0;
                cols = 0;
                return null;
            }

        }

        //End Matrix Code
    }

}
