#region Using

using System;
using System.Text;
using System.Windows.Forms;

#endregion

namespace MidaDex.Windows.Forms.Databar_Barcode
{
    public partial class CompositeBarcode
    {
        #region Private Constants

        /// <summary>
        /// Character code used in the data to mark an FNC1 separator.
        /// </summary>
        private const int FNC_1 = 202;
        private const string ALPHA_TO_NUMERIC_LATCH = "000";
        /// <summary>
        /// Numeric-to-alpha latch is four bits. The padding code subtracts exactly 4 after
        /// appending it.
        /// </summary>
        private const string NUMERIC_TO_ALPHA_LATCH = "0000";
        private const string ALPHA_TO_ISO_LATCH = "00100";
        private const string ISO_TO_NUMERIC_LATCH = "000";
        private const string ISO_TO_ALPHANUMERIC_LATCH = "00100";

        #endregion

        #region Public Enumerations

        public enum CompositeCodeTypes
        {
            CCA, CCB, CCC
        };

        #endregion

        int NumberColumns;

        /// <summary>
        /// A CC-C, which the constructor's NumCols marks negative (minus the data columns that the
        /// linear symbol's width gives): the PDF417 error-correction level to use, -1 for the one
        /// ISO/IEC 15438 recommends for the data. GetCompositeBarcode pads to fill the CC-C of
        /// CCCColumns data columns and error-correction level CCCLevel that holds the data.
        /// </summary>
        internal int CCCErrorCorrectionLevel = -1;
        internal int CCCColumns, CCCLevel;

        protected bool blnNumericLastCompaction = true;
        // The mode general-purpose compaction starts in: 1 numeric, 2 alphanumeric (after method 11).
        private int StartCompaction = 1;

        private string UserDataToEncode = "";
        private string GeneralPurposeData = "";

        /// <summary>
        /// Brackets are removed so that element identifiers such as "(17)" become the bare digits
        /// the method tests look for. GS1 data written "(AI)value..." becomes the element string of
        /// DatabarEncoder, with FNC1 after each field of no predefined length but the last.
        /// </summary>
        public CompositeBarcode(string strDataToEncode, int NumCols)
        {
            string ErrorDescription, HumanReadable;
            UserDataToEncode = strDataToEncode.Replace("(","").Replace(")","");
            string ElementString = strDataToEncode.StartsWith("(") ? DatabarEncoder.VerifyUserData(strDataToEncode, true, out ErrorDescription, out HumanReadable) : "";
            if (ElementString != "")
                UserDataToEncode = ElementString;
            NumberColumns = NumCols;
        }

        /// <summary>
        /// Order matters. The method prefix and compressed field set GeneralPurposeData, which the
        /// compaction then reads. The prefix length feeds the bit budget for a trailing digit, and
        /// the final padding brings the total to a CC-A size, else to a CC-B size (past those, to
        /// a multiple of 8), or for a CC-C to the bits its symbol holds.
        /// </summary>
        public string GetCompositeBarcode()
        {   //Calling functions and building compaction and encodes additional bits in each portion

            string EncodationMethod = "";
            StringBuilder MethodAndCompactedData = new StringBuilder();

            //Determine encodation method and get values to encode from the Compressed Data Field
            EncodationMethod = GetCompositeEncodationMethod();
            MethodAndCompactedData.Append(EncodationMethod);
            MethodAndCompactedData.Append(GetCompressedDataField(EncodationMethod));
            
            //Do the General Purpose Compaction routine
            MethodAndCompactedData.Append(DoGeneralPurposeCompaction(MethodAndCompactedData.Length));

            //Pad Data to Encode: to the next CC-A size when the bits fit a CC-A of these columns
            //(167 bits, 197 with 4 columns), else to the next CC-B size, in whole bytes; a CC-C
            //(negative columns) to fill its symbol
            if (NumberColumns >= 2 && NumberColumns <= 4 && MethodAndCompactedData.Length <= (NumberColumns == 4 ? 197 : 167))
                MethodAndCompactedData.Append(PadDataToEncode(MethodAndCompactedData.ToString()));
            else
                MethodAndCompactedData.Append(PadDataToEncodeCCB(MethodAndCompactedData.ToString()));
                        
            return MethodAndCompactedData.ToString();

        }

        /// <summary>
        /// Pads to the next fixed capacity for 2, 3 or 4 columns. If the length is past the table,
        /// or the column count is something else, PaddedLength stays 0. The negative padding count
        /// then skips the loops and returns an empty string.
        /// </summary>
        private string PadDataToEncode(string dataToEncode)
        {
            int PaddedLength = 0;
            StringBuilder Padding = new StringBuilder();

            //First determine the number of columns and set the padded length to the next number
            //higher than the data, that goes into the correct number of columns.

            if (NumberColumns == 2)
            {

                if (dataToEncode.Length <= 59)
                {
                    PaddedLength = 59;
                }
                else if (dataToEncode.Length <= 78)
                {
                    PaddedLength = 78;
                }
                else if (dataToEncode.Length <= 88)
                {
                    PaddedLength = 88;
                }
                else if (dataToEncode.Length <= 108)
                {
                    PaddedLength = 108;
                }
                else if (dataToEncode.Length <= 118)
                {
                    PaddedLength = 118;
                }
                else if (dataToEncode.Length <= 138)
                {
                    PaddedLength = 138;
                }
                else if (dataToEncode.Length <= 167)
                {
                    PaddedLength = 167;
                }

            }
            else if (NumberColumns == 3)
            {

                if (dataToEncode.Length <= 78)
                {
                    PaddedLength = 78;
                }
                else if (dataToEncode.Length <= 98)
                {
                    PaddedLength = 98;
                }
                else if (dataToEncode.Length <= 118)
                {
                    PaddedLength = 118;
                }
                else if (dataToEncode.Length <= 138)
                {
                    PaddedLength = 138;
                }
                else if (dataToEncode.Length <= 167)
                {
                    PaddedLength = 167;
                }
                else if (dataToEncode.Length == 171)
                {
                    PaddedLength = 216;
                }

            }
            else if (NumberColumns == 4)
            {
                if (dataToEncode.Length <= 78)
                {
                    PaddedLength = 78;
                }
                else if (dataToEncode.Length <= 108)
                {
                    PaddedLength = 108;
                }
                else if (dataToEncode.Length <= 138)
                {
                    PaddedLength = 138;
                }
                else if (dataToEncode.Length <= 167)
                {
                    PaddedLength = 167;
                }
                else if (dataToEncode.Length <= 197)
                {
                    PaddedLength = 197;
                }

            }

            //Put padding amount into an integer, determined by how much a string should be
            //padded vs. how long it is
            int HowMuchPadding = PaddedLength - dataToEncode.Length;
            

            if (HowMuchPadding == 0) //No padding needed
            {
                return Padding.ToString();
            }
            else if ((blnNumericLastCompaction) && (HowMuchPadding <= 4))
            { //If this is true, the padding is added numerically, not with the Alpha to Numeric latch.
              //This allows more padding to be added.  The original code of the GeneralPurposeCompaction
              //routine always comes out as alpha and adds the values as alpha

                for (int i = 1; i <= HowMuchPadding; i++)
                {
                    Padding.Append("0");
                }

                return Padding.ToString();
            }
            else if ((blnNumericLastCompaction) && (HowMuchPadding > 4))
            {
                Padding.Append(NUMERIC_TO_ALPHA_LATCH);
                HowMuchPadding = HowMuchPadding - 4;
            }

            // Example: 13 bits left after the latch gives two full "00100" groups plus the first 3
            // bits "001".
            int NumberOfFiveCharPads = HowMuchPadding/5;
            int NumberOfExtraPads = HowMuchPadding % 5;

            //Do the big portion of padding with 5 bits ("00100")
            for (int i = 1; i <= NumberOfFiveCharPads; i++)
            {
                Padding.Append("00100");
            }

            //With the balance, do the extra amount of padding bits
            if (NumberOfExtraPads > 0)
            {
                Padding.Append("00100".Substring(0,NumberOfExtraPads));
            }

            return Padding.ToString();
        }

        /// <summary>
        /// TotalBytes is bits/8 + 1, so an exact multiple of 8 still counts one extra byte.
        /// Example: 64 bits gives 9. Returns 0 when the size exceeds the table for the column
        /// count.
        /// </summary>
        private int NumberOfRows(int SizeOfBitString)
        {
            //This function will return the number of rows to encode into based upon the priority in Appendix D

            int TotalBytes = (SizeOfBitString / 8) + 1;
            int NumRows = 0;

            if (NumberColumns == 1)
            {
                if (TotalBytes <= 3)
                {
                    NumRows = 11;
                }
                else if (TotalBytes <= 7)
                {
                    NumRows = 14;
                }
                else if (TotalBytes <= 10)
                {
                    NumRows = 17;
                }
                else if (TotalBytes <= 13)
                {
                    NumRows = 20;
                }
                else if (TotalBytes <= 18)
                {
                    NumRows = 24;
                }
                else if (TotalBytes <= 22)
                {
                    NumRows = 28;
                }
            }
            else if (NumberColumns == 2)
            {
                if (TotalBytes <= 8)
                {
                    NumRows = 8;
                }
                else if (TotalBytes <= 14)
                {
                    NumRows = 11;
                }
                else if (TotalBytes <= 21)
                {
                    NumRows = 14;
                }
                else if (TotalBytes <= 27)
                {
                    NumRows = 17;
                }
                else if (TotalBytes <= 33)
                {
                    NumRows = 20;
                }
                else if (TotalBytes <= 38)
                {
                    NumRows = 23;
                }
                else if (TotalBytes <= 43)
                {
                    NumRows = 26;
                }

            }
            else if (NumberColumns == 3)
            {
                if (TotalBytes <= 6)
                {
                    NumRows = 6;
                }
                else if (TotalBytes <= 10)
                {
                    NumRows = 8;
                }
                else if (TotalBytes <= 15)
                {
                    NumRows = 10;
                }
                else if (TotalBytes <= 20)
                {
                    NumRows = 12;
                }
                else if (TotalBytes <= 27)
                {
                    NumRows = 15;
                }
                else if (TotalBytes <= 39)
                {
                    NumRows = 20;
                }
                else if (TotalBytes <= 53)
                {
                    NumRows = 26;
                }
                else if (TotalBytes <= 68)
                {
                    NumRows = 32;
                }
                else if (TotalBytes <= 82)
                {
                    NumRows = 38;
                }
                else if (TotalBytes <= 97)
                {
                    NumRows = 44;
                }

            }
            else if (NumberColumns == 4)
            {
                if (TotalBytes <= 8)
                {
                    NumRows = 4;
                }
                else if (TotalBytes <= 13)
                {
                    NumRows = 6;
                }
                else if (TotalBytes <= 20)
                {
                    NumRows = 8;
                }
                else if (TotalBytes <= 27)
                {
                    NumRows = 10;
                }
                else if (TotalBytes <= 34)
                {
                    NumRows = 12;
                }
                else if (TotalBytes <= 45)
                {
                    NumRows = 15;
                }
                else if (TotalBytes <= 63)
                {
                    NumRows = 20;
                }
                else if (TotalBytes <= 85)
                {
                    NumRows = 26;
                }
                else if (TotalBytes <= 106)
                {
                    NumRows = 32;
                }
                else if (TotalBytes <= 128)
                {
                    NumRows = 38;
                }
                else if (TotalBytes <= 149)
                {
                    NumRows = 44;
                }
            }

            return NumRows;

        }

        /// <summary>
        /// Gives the byte capacity for a row count taken from NumberOfRows. Any other row count
        /// returns 0.
        /// </summary>
        private int MaxSymbolBytes(int NumberOfRows)
        {
            //This will return the maximum symbol bytes allowed
            int MaximumBytes = 0;

            if (NumberColumns == 1)
            {
                if (NumberOfRows == 11)
                {
                    MaximumBytes = 3;
                }
                else if (NumberOfRows == 14)
                {
                    MaximumBytes = 7;
                }
                else if (NumberOfRows == 17)
                {
                    MaximumBytes = 10;
                }
                else if (NumberOfRows == 20)
                {
                    MaximumBytes = 13;
                }
                else if (NumberOfRows == 24)
                {
                    MaximumBytes = 18;
                }
                else if (NumberOfRows == 28)
                {
                    MaximumBytes = 22;
                }
            }
            else if (NumberColumns == 2)
            {

                if (NumberOfRows == 8)
                {
                    MaximumBytes = 8;
                }
                else if (NumberOfRows == 11)
                {
                    MaximumBytes = 14;
                }
                else if (NumberOfRows == 14)
                {
                    MaximumBytes = 21;
                }
                else if (NumberOfRows == 17)
                {
                    MaximumBytes = 27;
                }
                else if (NumberOfRows == 20)
                {
                    MaximumBytes = 33;
                }
                else if (NumberOfRows == 23)
                {
                    MaximumBytes = 38;
                }
                else if (NumberOfRows == 26)
                {
                    MaximumBytes = 43;
                }

            }
            else if (NumberColumns == 3)
            {

                if (NumberOfRows == 6)
                {
                    MaximumBytes = 6;
                }
                else if (NumberOfRows == 8)
                {
                    MaximumBytes = 10;
                }
                else if (NumberOfRows == 10)
                {
                    MaximumBytes = 15;
                }
                else if (NumberOfRows == 12)
                {
                    MaximumBytes = 20;
                }
                else if (NumberOfRows == 15)
                {
                    MaximumBytes = 27;
                }
                else if (NumberOfRows == 20)
                {
                    MaximumBytes = 39;
                }
                else if (NumberOfRows == 26)
                {
                    MaximumBytes = 53;
                }
                else if (NumberOfRows == 32)
                {
                    MaximumBytes = 68;
                }
                else if (NumberOfRows == 38)
                {
                    MaximumBytes = 82;
                }
                else if (NumberOfRows == 44)
                {
                    MaximumBytes = 97;
                }

            }
            else if (NumberColumns == 4)
            {
                if (NumberOfRows == 4)
                {
                    MaximumBytes = 8;
                }
                else if (NumberOfRows == 6)
                {
                    MaximumBytes = 13;
                }
                else if (NumberOfRows == 8)
                {
                    MaximumBytes = 20;
                }
                else if (NumberOfRows == 10)
                {
                    MaximumBytes = 27;
                }
                else if (NumberOfRows == 12)
                {
                    MaximumBytes = 34;
                }
                else if (NumberOfRows == 15)
                {
                    MaximumBytes = 45;
                }
                else if (NumberOfRows == 20)
                {
                    MaximumBytes = 63;
                }
                else if (NumberOfRows == 26)
                {
                    MaximumBytes = 85;
                }
                else if (NumberOfRows == 32)
                {
                    MaximumBytes = 106;
                }
                else if (NumberOfRows == 38)
                {
                    MaximumBytes = 128;
                }
                else if (NumberOfRows == 44)
                {
                    MaximumBytes = 149;
                }

            }

            return MaximumBytes;

        }

        /// <summary>
        /// The bits of the smallest CC-A or CC-B of 2 to 4 columns that holds length bits, or of the
        /// CC-C with negative columns; 0 past them or with other columns. A CC-A size is where
        /// PadDataToEncode pads to; a CC-B holds one byte less than MaxSymbolBytes of the rows that
        /// NumberOfRows gives, which counts length / 8 + 1 bytes, for the whole bytes of length.
        /// </summary>
        private int SymbolBits(int length)
        {
            if (NumberColumns < 0)
            {
                return CCCBits(length);
            }
            if (NumberColumns < 2 || NumberColumns > 4)
            {
                return 0;
            }
            if (length <= (NumberColumns == 4 ? 197 : 167))
            {
                return length + PadDataToEncode(new string('0', length)).Length;
            }
            return Math.Max(0, MaxSymbolBytes(NumberOfRows(length + 7)) - 1) * 8;
        }

        /// <summary>
        /// The bits of the CC-C (ISO/IEC 24723) that holds length bits: their bytes in byte
        /// compaction give the codewords, and those the error-correction level (unless one is set);
        /// with the length descriptor, 920 and the byte latch they give the rows, 3 to 30, the
        /// columns growing past 30 rows. The codewords left in that symbol hold the bytes returned.
        /// Example: 15 bits in 5 columns, 2 codewords, level 2 (8 error-correction codewords),
        /// 3 rows; 15 - 3 - 8 leaves 4 codewords, 4 bytes, 32 bits.
        /// </summary>
        private int CCCBits(int length)
        {
            int Bytes = (length + 7) / 8;
            int Codewords = Bytes / 6 * 5 + Bytes % 6;
            CCCLevel = CCCErrorCorrectionLevel >= 0 ? CCCErrorCorrectionLevel : PDF417.RecommendedLevel(Codewords);
            int Overhead = 3 + (2 << CCCLevel);
            CCCColumns = -NumberColumns;
            while (CCCColumns < 30 && (Codewords + Overhead + CCCColumns - 1) / CCCColumns > 30)
            {
                CCCColumns++;
            }
            int Capacity = CCCColumns * Math.Max(3, (Codewords + Overhead + CCCColumns - 1) / CCCColumns) - Overhead;
            return (Capacity / 5 * 6 + Capacity % 5) * 8;
        }

        /// <summary>
        /// Pads the bit string to the next CC-B size of the columns (ISO/IEC 24723: the bytes that
        /// the MicroPDF417 sizes past the CC-A capacity hold after the 920 and byte latch
        /// codewords), past those or with other columns to a whole number of bytes. Example:
        /// length 45 with 1 column gives 48, so 3 padding bits; when the last compaction was
        /// numeric, those 3 bits are zeros.
        /// </summary>
        private string PadDataToEncodeCCB(string dataToEncode)
        {
            int PaddedLength = 0;
            StringBuilder Padding = new StringBuilder();
            PaddedLength = SymbolBits(dataToEncode.Length);
            // Already byte-aligned past the CC-B sizes, so nothing is added.
            if (PaddedLength == 0 && dataToEncode.Length % 8 == 0)
            {
                return "";
            }
            else if (PaddedLength == 0)
            {
                PaddedLength = dataToEncode.Length + (8 - (dataToEncode.Length % 8));
            }

            //Put padding amount into an integer, determined by how much a string should be
            //padded vs. how long it is
            int HowMuchPadding = PaddedLength - dataToEncode.Length;


            if (HowMuchPadding == 0) //No padding needed
            {
                return Padding.ToString();
            }
            else if ((blnNumericLastCompaction) && (HowMuchPadding <= 4))
            { //If this is true, the padding is added numerically, not with the Alpha to Numeric latch.
              //This allows more padding to be added.  The original code of the GeneralPurposeCompaction
              //routine always comes out as alpha and adds the values as alpha

                for (int i = 1; i <= HowMuchPadding; i++)
                {
                    Padding.Append("0");
                }

                return Padding.ToString();
            }
            else if ((blnNumericLastCompaction) && (HowMuchPadding > 4))
            {
                Padding.Append(NUMERIC_TO_ALPHA_LATCH);
                HowMuchPadding = HowMuchPadding - 4;
            }

            int NumberOfFiveCharPads = HowMuchPadding / 5;
            int NumberOfExtraPads = HowMuchPadding % 5;

            //Do the big portion of padding with 5 bits ("00100")
            for (int i = 1; i <= NumberOfFiveCharPads; i++)
            {
                Padding.Append("00100");
            }

            //With the balance, do the extra amount of padding bits
            if (NumberOfExtraPads > 0)
            {
                Padding.Append("00100".Substring(0, NumberOfExtraPads));
            }

            return Padding.ToString();

        }

        #region Compaction and Encoding Methods

        private string GetCompositeEncodationMethod()
        {   //Correctly determines the encodation character depending upon what's in the data in the General Purpose
            //Data Compaction method

            string Encode = "";

            //Encodation method 10, for data that starts with AI 10, or with AI 11 or 17 and its six
            //date digits (the compressed field takes nothing from further on)
            if ((UserDataToEncode.IndexOf("10") == 0) || (((UserDataToEncode.IndexOf("11") == 0) || (UserDataToEncode.IndexOf("17") == 0)) && System.Text.RegularExpressions.Regex.IsMatch(UserDataToEncode, "^..[0-9]{6}")))
            {
                Encode = "10";
            }

            //Encodation Method 11
            if (UserDataToEncode.IndexOf("90") == 0)
            {
                string TempData = UserDataToEncode.Substring(2);
                int FNCIndex = TempData.IndexOf((Char)FNC_1);

                if (FNCIndex >= 0)
                {
                    TempData = TempData.Substring(0, FNCIndex + 1);
                }

                bool UpperLetterFound = false;
                int LastCheckedIndex = 0;

                // Caps the scan at four characters. When TempData is empty, LastCheckedIndex is -1 and
                // the loop does not run.
                if (TempData.Length < 4)
                {
                    LastCheckedIndex = TempData.Length - 1;
                }
                else
                {
                    LastCheckedIndex = 3;
                }

                for (int i = 0; i <= LastCheckedIndex; i++)
                {
                    if (Char.IsUpper(TempData, i))
                    {
                        UpperLetterFound = true;
                        break;
                    }
                    else if (!Char.IsUpper(TempData, i) && (UpperLetterFound == false) && !Char.IsNumber(TempData, i))
                    {
                        UpperLetterFound = false;
                        break;
                    }
                       
                }

                // Not for a field that starts with 0, whose number would lose the zero (ISO/IEC
                // 24723 5.3.2).
                if (UpperLetterFound == true && TempData[0] != '0')
                {
                    Encode = "11";
                }
                else
                {
                    // Clearing Encode here also cancels a "10" picked above. The code then falls
                    // back to method "0".
                    Encode = "";
                }
            }
            //End of Encodation Method 11

            if (Encode == "") //Encodation Method 00
            {
                Encode = "0";
                GeneralPurposeData = UserDataToEncode;
            }

            return Encode;
        }

        private string GetCompressedDataField(string EncodationMethod)
        {   //This function gets the correct compressed data field and puts it into the binary values that follow the
            //encodation method for the barcode.  The GeneralPurpose string must then be built on what's left in the 
            //data to convert.  The data also determines if it's numeric or alpha to correctly pad the XX values

            StringBuilder CompressedDataField = new StringBuilder();

            if (EncodationMethod == "10")
            {
                string Binary = "";
                string DateAIBit = "";

                try
                {
                    int Ai17Index = 0;
                    int Ai11Index = 0;
                    int Ai10Index = 0;

                    //Set index values, start looking after the encodation method because they could be either a 0 or a 1 after
                    //the fnc
                    if (((UserDataToEncode.IndexOf("11") == 0) || (UserDataToEncode.IndexOf("17") == 0)))
                    {
                        if (UserDataToEncode.Length > 10)
                        {
                            // Looks for "10" only at index 8 or 9, right after the 8-character
                            // date element. Ai10Index stays 0 when the input is 10 characters or
                            // shorter.
                            Ai10Index = UserDataToEncode.IndexOf("10", 8, 2);
                        }

                        Ai17Index = UserDataToEncode.IndexOf("17");
                        Ai11Index = UserDataToEncode.IndexOf("11");

                        bool DateIsDigits = false;

                        // Method 10 is chosen for AI 11 or 17 only with six digits at positions 2
                        // to 7.
                        if (Char.IsNumber(UserDataToEncode[2]) &&
                            Char.IsNumber(UserDataToEncode[3]) &&
                            Char.IsNumber(UserDataToEncode[4]) &&
                            Char.IsNumber(UserDataToEncode[5]) &&
                            Char.IsNumber(UserDataToEncode[6]) &&
                            Char.IsNumber(UserDataToEncode[7]))
                        {
                            DateIsDigits = true;
                        }

                        if (DateIsDigits == true)
                        {
                            // The single bit after the date is 1 when the data starts with 17 and
                            // 0 when it starts with 11.
                            if (Ai17Index == 0)
                            {
                                DateAIBit = "1";
                            }
                            else if (Ai11Index == 0)
                            {
                                DateAIBit = "0";
                            }
                        }

                        if (DateAIBit != "")
                        {
                            int Temp = 0;

                            int Year = int.Parse(UserDataToEncode.Substring(Temp + 2, 2));
                            int Month = int.Parse(UserDataToEncode.Substring(Temp + 4, 2));
                            int Day = int.Parse(UserDataToEncode.Substring(Temp + 6, 2));

                            // Packs a YYMMDD date into one number with 384 per year and 32 per
                            // month. Example: 230415 gives 23*384 + 3*32 + 15 = 8943. The largest
                            // possible value, 99*384 + 11*32 + 31 = 38399, fits in the 16 bits
                            // padded next.
                            int CalcVal = (Year * 384) + ((Month - 1) * 32) + Day;

                            Binary = ConvertToBinary(CalcVal);
                            Binary = Binary.PadLeft(16, '0');

                            CompressedDataField.Append(Binary);
                            CompressedDataField.Append(DateAIBit);
                        }
                        else
                        {
                            // Emitted only when DateAIBit stayed empty: digits are present but
                            // neither 17 nor 11 sits at index 0. The shown code cannot reach this
                            // from the enclosing condition.
                            CompressedDataField.Append("11");
                        }

                        if (Ai10Index == 8)
                        {
                            GeneralPurposeData = UserDataToEncode.Substring(Ai10Index + 2); //Unicode
                        }
                        else if (UserDataToEncode.Length >= 8)
                        {
                            // No lot number follows the date: an FNC1 says so (ISO/IEC 24723 5.3.1).
                            GeneralPurposeData = (Char)FNC_1 + UserDataToEncode.Substring(8);
                        }
                    }
                    else if (UserDataToEncode.IndexOf("10") == 0)
                    {
                        GeneralPurposeData = UserDataToEncode.Substring(2);
                        CompressedDataField.Append("11");
                    }

                    // Falls back to everything after the first 8 characters when no "10" element
                    // was found at index 8.
                    if ((GeneralPurposeData == "") && (UserDataToEncode.Length > 8))
                    {
                        GeneralPurposeData = UserDataToEncode.Substring(8);
                    }

                }
                catch
                {
                    CompressedDataField.Append("");
                }

            }
            else if (EncodationMethod == "11")
            {
                // Keeps the text after "90", up to and including the first FNC1 if one exists.
                string GetData = UserDataToEncode.Substring(2);
                int IndexOfFNC1 = GetData.IndexOf((Char)FNC_1);

                if (IndexOfFNC1 >= 0)
                {
                    GetData = GetData.Substring(0, IndexOfFNC1 + 1);
                }

                StringBuilder Digits = new StringBuilder();
                string AlphaLetter = "";
                int TempDigit;
                int LetterIndex = 0;

                // The number is the digits before the first upper-case letter: three at most, as
                // method 11 is chosen only for a letter in the first four places.
                for (int i = 0; i <= GetData.Length - 1; i++)
                {
                    if (Char.IsNumber(GetData, i))
                    {
                        Digits.Append(GetData.Substring(i, 1));
                    }
                    else if (Char.IsUpper(GetData, i))
                    {
                        AlphaLetter = GetData.Substring(i, 1);
                        LetterIndex = i;
                        break;
                    }
                }

                // The rest of the AI 90 data (ISO/IEC 24723 5.3.2) follows the compressed field in
                // general-purpose compaction, numeric (10) unless a character other than a digit
                // comes in its first four places: then alphanumeric (0), which also stands in
                // for the upper-case-only mode (11). One 0 bit: no AI 21 or 8004 compressed.
                string Rest = GetData.Substring(LetterIndex + 1).TrimEnd((Char)FNC_1);
                int FirstOther = 0;
                while (FirstOther < Rest.Length && Char.IsNumber(Rest, FirstOther))
                {
                    FirstOther++;
                }
                if (FirstOther < Rest.Length && FirstOther < 4)
                {
                    CompressedDataField.Append("0");
                    StartCompaction = 2;
                }
                else
                {
                    CompressedDataField.Append("10");
                }
                CompressedDataField.Append("0");

                if (Digits.ToString() == "")
                {
                    TempDigit = 0;
                }
                else
                {
                    TempDigit = Convert.ToInt32(Digits.ToString());
                }

                string TempChar = IsInEncodation11Table(AlphaLetter);
                string TempValue = "";

                // Short form: a 5-bit number followed by the 4-bit table code, used when the
                // digits are under 31 and the letter is in the table. Otherwise the long form is
                // "11111", a 10-bit number, and a 5-bit letter index counted from 'A'.
                if ((TempDigit < 31) && (TempChar != "11111"))
                {
                    TempValue = ConvertToBinary(TempDigit);
                    TempValue = TempValue.PadLeft(5, '0');
                    CompressedDataField.Append(TempValue);
                    CompressedDataField.Append(TempChar);
                }
                else
                {
                    CompressedDataField.Append("11111");

                    TempValue = ConvertToBinary(TempDigit);
                    TempValue = TempValue.PadLeft(10, '0');
                    CompressedDataField.Append(TempValue);

                    // Throws IndexOutOfRange when no upper-case letter was found, because
                    // AlphaLetter is then empty.
                    char[] CharTest = AlphaLetter.ToCharArray();
                    int ValueOfAlpha = CharTest[0] - 65;
                    TempValue = ConvertToBinary(ValueOfAlpha);
                    TempValue = TempValue.PadLeft(5, '0');
                    CompressedDataField.Append(TempValue);
                }

                GeneralPurposeData = UserDataToEncode.Substring(2 + LetterIndex + 1);
            }

            return CompressedDataField.ToString();

        }

        /// <summary>
        /// Returns a 4-bit code for the listed letters. The 5-character "11111" means the letter is
        /// not in the table, and the caller tests for exactly that value.
        /// </summary>
        private string IsInEncodation11Table(string LetterToCheck)
        {
            //Hard-coded values of a table in Appendix B
            if (LetterToCheck == "B") { return "0000"; }
            else if (LetterToCheck == "D") { return "0001"; }
            else if (LetterToCheck == "H") { return "0010"; }
            else if (LetterToCheck == "I") { return "0011"; }
            else if (LetterToCheck == "J") { return "0100"; }
            else if (LetterToCheck == "K") { return "0101"; }
            else if (LetterToCheck == "L") { return "0110"; }
            else if (LetterToCheck == "N") { return "0111"; }
            else if (LetterToCheck == "P") { return "1000"; }
            else if (LetterToCheck == "Q") { return "1001"; }
            else if (LetterToCheck == "R") { return "1010"; }
            else if (LetterToCheck == "S") { return "1011"; }
            else if (LetterToCheck == "T") { return "1100"; }
            else if (LetterToCheck == "V") { return "1101"; }
            else if (LetterToCheck == "W") { return "1110"; }
            else if (LetterToCheck == "Z") { return "1111"; }
            else
            {
                return "11111";
            }
        }

        /// <summary>
        /// Returns true only when every character is a digit, an upper-case letter or FNC1. An
        /// empty array returns true.
        /// </summary>
        private bool IsAlphaEncodable(Char[] DataToTest)
        {
            for (int i = 0; i <= DataToTest.Length - 1; i++)
            {
                if (!Char.IsNumber(DataToTest[i]) && !Char.IsUpper(DataToTest[i]) && (DataToTest[i] != (Char)FNC_1))
                {
                    return false;
                }
            }

            return true;
        }

        private string ConvertToBinary(int ValToConvert)
        {
            //The function in this case converts a decimal value to the binary equivilent.  The power
            //function calculates the number of bits to return.
            
            double ConvVal = ValToConvert + 1;
            int PowerCalc = 32;

            do
            {
                // Lowers PowerCalc until 2^(PowerCalc-1) is below input+1, which sets the bit
                // count. Callers PadLeft to a fixed width because the result is only as wide as
                // the value needs.
                PowerCalc--;

            }while (ConvVal <= Math.Pow(2,(PowerCalc - 1)));

            string Binary = "";

            for (int i = PowerCalc; i >= 1; i--)
            {
                if (ConvVal > (Math.Pow(2, (i - 1))))
                {
                    ConvVal = ConvVal - (Math.Pow(2, (i - 1)));
                    Binary += "1";
                }
                else
                {
                    Binary += "0";
                }
            }

            return Binary;
        }

        private string DoGeneralPurposeCompaction(int LengthOfEncodingMethodAndCompressed)
        {   //Throws GeneralPurpose data to either the ISOEncoding method, AlphaEncoding or the NumericEncoding
            //functions in an attempt to build a continuous string of binary data

            char[] GeneralPurpose = GeneralPurposeData.ToCharArray();
            StringBuilder GeneralPurposeCompactedData = new StringBuilder();

            int DecValue = 0;
            string BinValue = "";

            int CurrentCompaction = StartCompaction; //1 Numeric Compaction, 2 Alpha Compaction, 3 ISO646 Compaction

            for (int i = 0; i <= GeneralPurposeData.Length - 1; i++)
            {
                //Numeric Compaction
                bool blnLoopEnd = false;
                
                if (CurrentCompaction == 1)
                {
                    // A pair qualifies if both are digits or one is a digit and the other FNC1.
                    // Two FNC1s do not.
                    if ((i <= GeneralPurposeData.Length - 2) && 
                        (   (Char.IsNumber(GeneralPurpose[i]) && Char.IsNumber(GeneralPurpose[i + 1])) ||
                            (Char.IsNumber(GeneralPurpose[i]) && GeneralPurpose[i+1] == (Char)FNC_1) || 
                            (Char.IsNumber(GeneralPurpose[i+1]) && GeneralPurpose[i] == (Char)FNC_1)
                        )
                       )
                    {
                        GeneralPurposeCompactedData.Append(DoNumericEncoding(GeneralPurposeData.Substring(i, 2), 7));
                        i++;
                        blnNumericLastCompaction = true;

                    }
                    else
                    {
                        blnLoopEnd = true;  
                    }

                    if (blnLoopEnd)
                    {
                        // The latch is emitted only when at least two characters remain; a single
                        // trailing digit is handled by the block below instead.
                        if (i <= GeneralPurposeData.Length - 2)
                        { //If we don't have a non-numeric char to end out the compaction section
                            GeneralPurposeCompactedData.Append(NUMERIC_TO_ALPHA_LATCH);
                            CurrentCompaction = 2;
                        }

                        if ((i == GeneralPurposeData.Length - 1) && (!Char.IsNumber(GeneralPurpose[i])))
                        {
                            GeneralPurposeCompactedData.Append(NUMERIC_TO_ALPHA_LATCH);
                            CurrentCompaction = 2;
                        }

                        // A lone last digit is sized to the room left in the smallest CC-A or
                        // CC-B (or the CC-C) that holds the bits so far. With 7 or more bits it is paired with
                        // FNC1: 11*d + 10 + 8. With 4 to 6 bits it is written as d+1 in 4 bits.
                        // Otherwise it uses the same FNC1 pair through DoNumericEncoding.
                        if ((i == GeneralPurposeData.Length - 1) && Char.IsNumber(GeneralPurpose[i]))
                        {   //Maximum Allowable Bits Exception

                            int MaxSymbolBits;
                            int BitsAvailable;
                            int ValueToEncode;

                            MaxSymbolBits = SymbolBits(LengthOfEncodingMethodAndCompressed + GeneralPurposeCompactedData.Length);
                            BitsAvailable = MaxSymbolBits - (LengthOfEncodingMethodAndCompressed + GeneralPurposeCompactedData.Length);

                            ValueToEncode = 0;

                            if (BitsAvailable >= 7)
                            {
                                ValueToEncode =
                                    int.Parse(GeneralPurposeData.Substring(i, 1));

                                DecValue = ((ValueToEncode * 11) + 10) + 8;
                                BinValue = ConvertToBinary(DecValue);

                                GeneralPurposeCompactedData.Append(BinValue.PadLeft(7, '0'));
                            }
                            else if (( BitsAvailable >= 4) && (BitsAvailable <= 6))
                            {
                                ValueToEncode =
                                    int.Parse(GeneralPurposeData.Substring(i, 1)) + 1;

                                BinValue = ConvertToBinary(ValueToEncode);

                                GeneralPurposeCompactedData.Append(BinValue.PadLeft(4, '0'));
                            }
                            else
                            {
                                BinValue = DoNumericEncoding(GeneralPurposeData.Substring(i, 1) + (Char)FNC_1, 7);
                                GeneralPurposeCompactedData.Append(BinValue);
                            }

                            blnNumericLastCompaction = true;

                        }
                    }
                }

                //Alpha Compaction
                if (CurrentCompaction == 2)
                {
                    // FNC1 also latches back to numeric (ISO/IEC 24723 Table 6 and 7).
                    if (GeneralPurpose[i] == (Char)FNC_1)
                    {
                        GeneralPurposeCompactedData.Append("01111");
                        CurrentCompaction = 1;
                    }
                    else
                    {
                        if (!Char.IsNumber(GeneralPurpose[i]) && (GeneralPurpose[i] != (Char)FNC_1) &&
                            (!(GeneralPurpose[i] <= 'Z' && GeneralPurpose[i] >= 'A')) &&
                            (GeneralPurpose[i] != '*') && (GeneralPurpose[i] != ',') &&
                            (GeneralPurpose[i] != '-') && (GeneralPurpose[i] != '.') &&
                            (GeneralPurpose[i] != '/'))
                        {
                            GeneralPurposeCompactedData.Append(ALPHA_TO_ISO_LATCH);
                            CurrentCompaction = 3;

                        }
                        else
                        {
                            // Returns to numeric only for a run of six digits, or for exactly four
                            // digits at the very end. The i-- makes the next pass re-read this
                            // character in numeric mode.
                            if (i <= GeneralPurposeData.Length - 6)
                            {
                                if (Char.IsNumber(GeneralPurpose[i]) &&
                                    Char.IsNumber(GeneralPurpose[i + 1]) &&
                                    Char.IsNumber(GeneralPurpose[i + 2]) &&
                                    Char.IsNumber(GeneralPurpose[i + 3]) &&
                                    Char.IsNumber(GeneralPurpose[i + 4]) &&
                                    Char.IsNumber(GeneralPurpose[i + 5]))
                                {
                                    GeneralPurposeCompactedData.Append(ALPHA_TO_NUMERIC_LATCH);
                                    CurrentCompaction = 1;
                                    i--;
                                }
                            }
                            else if (i == GeneralPurposeData.Length - 4)
                            {
                                if (Char.IsNumber(GeneralPurpose[i]) &&
                                    Char.IsNumber(GeneralPurpose[i + 1]) &&
                                    Char.IsNumber(GeneralPurpose[i + 2]) &&
                                    Char.IsNumber(GeneralPurpose[i + 3]))
                                {
                                    GeneralPurposeCompactedData.Append(ALPHA_TO_NUMERIC_LATCH);
                                    CurrentCompaction = 1;
                                    i--;
                                }
                            }
                        }

                        //Values Change here on numeric state, can't do twice
                        if (CurrentCompaction == 2) //Needed to verify it is still in alpha state
                        {
                            if (GeneralPurpose[i] == '*')
                            {
                                GeneralPurposeCompactedData.Append("111010");
                            }
                            else if (GeneralPurpose[i] == ',')
                            {
                                GeneralPurposeCompactedData.Append("111011");
                            }
                            else if (GeneralPurpose[i] == '-')
                            {
                                GeneralPurposeCompactedData.Append("111100");
                            }
                            else if (GeneralPurpose[i] == '.')
                            {
                                GeneralPurposeCompactedData.Append("111101");
                            }
                            else if (GeneralPurpose[i] == '/')
                            {
                                GeneralPurposeCompactedData.Append("111110");
                            }
                            else if (Char.IsNumber(GeneralPurpose[i]))
                            {
                                //Appendix B Table for numeric values
                                DecValue = GeneralPurpose[i] - 43;
                                BinValue = ConvertToBinary(DecValue);
                                GeneralPurposeCompactedData.Append(BinValue.PadLeft(5, '0'));
                            }
                            else if (Char.IsUpper(GeneralPurpose[i]))
                            {
                                // Upper-case letters map to their code minus 33 in 6 bits.
                                // Example: 'A' (65) gives 32, written "100000".
                                DecValue = GeneralPurpose[i] - 33;
                                BinValue = ConvertToBinary(DecValue);
                                GeneralPurposeCompactedData.Append(BinValue.PadLeft(6, '0'));
                            }

                            blnNumericLastCompaction = false;
                        }
                    }
                }//End if Current Compaction = 2 'ALpha

                //ISO646 Compaction
                if (CurrentCompaction == 3)
                {
                    if(GeneralPurpose[i] == (Char)FNC_1)
                    {
                        GeneralPurposeCompactedData.Append("01111");
                        CurrentCompaction = 1;
                    }
                    else 
                    { 
                        string ReturnCheck = "";
                        
                        // Look-ahead needs at least four characters; fewer leaves ReturnCheck
                        // empty.
                        if (GeneralPurposeData.Substring(i).Length >= 4)
                        {
                            ReturnCheck = ISOEncodingCheckAhead(GeneralPurposeData.Substring(i));
                        }
                        
                        if (ReturnCheck == "")
                        {
                            if (Char.IsNumber(GeneralPurpose[i]))
                            {
                                // A lone digit in ISO mode latches back to numeric and is re-read
                                // there.
                                GeneralPurposeCompactedData.Append(ISO_TO_NUMERIC_LATCH);
                                CurrentCompaction = 1;
                                i--;
                            }
                            else
                            {
                                GeneralPurposeCompactedData.Append(GetISO646BinaryValue(GeneralPurpose[i]));
                                blnNumericLastCompaction = false;
                            }
                        }
                        else
                        {
                            // A latch was written, so i-- re-reads the current character under the
                            // new mode. When the pattern matches neither constant the mode does
                            // not change, because both latches share values with other constants.
                            GeneralPurposeCompactedData.Append(ReturnCheck);

                            if(ReturnCheck == ISO_TO_NUMERIC_LATCH)
                            {
                                CurrentCompaction = 1;
                            }
                            else if(ReturnCheck == ISO_TO_ALPHANUMERIC_LATCH)
                            {
                                CurrentCompaction = 2;
                            }

                            i--;
                        }
                    }
                }//end if = 3 'ISO
            }//End for next

            //Return GeneralPurpose

            return GeneralPurposeCompactedData.ToString();
        }

        private string DoNumericEncoding(string NumbersToEncode, int NumPadChars) //Can be up to 2 chars
        {
            StringBuilder NumericEncoding = new StringBuilder();
            Char[] NumberTest = NumbersToEncode.ToCharArray();

            for (int i = 0; i <= NumbersToEncode.Length - 1; i++, i++)
            {
                int FirstDigit = 0;
                int SecondDigit = 0;

                int Total = 0;

                if (Char.IsNumber(NumberTest[i]))
                {
                    FirstDigit = int.Parse(NumbersToEncode.Substring(i, 1));
                }
                else
                {
                    FirstDigit = 10;
                }

                // Reads NumberTest[i+1] with no length check, so an odd-length argument throws
                // IndexOutOfRange. Every caller passes exactly two characters.
                if (Char.IsNumber(NumberTest[i+1]))
                {
                    SecondDigit = int.Parse(NumbersToEncode.Substring(i + 1, 1));
                }
                else
                {
                    SecondDigit = 10;
                }
                
                // Two symbols packed into one value: 11 * first + second + 8, where an FNC1 side
                // counts as 10. Example "37" gives 11*3 + 7 + 8 = 48; "5" followed by FNC1 gives
                // 11*5 + 10 + 8 = 73. Both fit in the 7 bits requested by callers.
                Total = (11 * FirstDigit) + SecondDigit + 8;
                
                NumericEncoding.Append(ConvertToBinary(Total).PadLeft(NumPadChars, '0'));

            }

            return NumericEncoding.ToString();

        }

        /// <summary>
        /// Returns the numeric latch when the first four characters are digits or FNC1 and the rest
        /// of the first ten fit numeric or alpha. Failing that, it returns the alpha latch when the
        /// first five fit alpha. Returns empty when neither holds.
        /// </summary>
        private string ISOEncodingCheckAhead(string StringToCheck)
        {
            //This will do the ISO646 encoding to check what characters are ahead with the current
            //encodation method to determine String to numeric / string to alpha and return it.

            string Pattern = "";

            //Test the first 10 characters or the rest if they're less than 10 signs left
            int LimitTest = 0;

            if (StringToCheck.Length >= 10)
            {
                LimitTest = 10;
            }
            else
            {
                LimitTest = StringToCheck.Length;
            }

            Char[] TestString = StringToCheck.ToCharArray(0, LimitTest);

            if ((IsNumericEncodingChar(TestString[0])) && (IsNumericEncodingChar(TestString[1])) &&
                (IsNumericEncodingChar(TestString[2])) && (IsNumericEncodingChar(TestString[3])))
            {
                bool blnTest = true;

                for (int i = 4; i <= LimitTest - 1; i++)
                {
                    if (!(IsNumericEncodingChar(TestString[i])) && !(IsAlphanumericEncodingChar(TestString[i])))
                    {
                        blnTest = false;
                        break;
                    }
                }

                if (blnTest == true)
                {
                    Pattern = ALPHA_TO_NUMERIC_LATCH;
                }
            }

            if ((Pattern == "") && (LimitTest >= 5) &&
                 (IsAlphanumericEncodingChar(TestString[0])) && (IsAlphanumericEncodingChar(TestString[1])) &&
                (IsAlphanumericEncodingChar(TestString[2])) && (IsAlphanumericEncodingChar(TestString[3])) &&
                (IsAlphanumericEncodingChar(TestString[4])))
            {
                bool blnTest = true;

                // Counts down from 4 to 0 and exits through the i < 0 break, so it checks the same
                // first five characters already tested above.
                for (int i = 4; i <= LimitTest; i--)
                {
                    if (i < 0)
                    {
                        break;
                    }
                    if (!(IsAlphanumericEncodingChar((TestString[i]))))
                    {
                        blnTest = false;
                        break;
                    }

                }

                if (blnTest == true)
                {
                    Pattern = ALPHA_TO_ISO_LATCH;
                }

            }

            return Pattern;

        }

        private bool IsAlphanumericEncodingChar(Char CharToCheck)
        {
	
            bool blnAnswer = false;
	
            if(CharToCheck == '*')
            {
                blnAnswer = true;
            }
            else if(CharToCheck == ',')
            {
                blnAnswer = true;
            }
            else if(CharToCheck == '-')
            {
                blnAnswer = true;
            }
            else if(CharToCheck == '.')
            {
                blnAnswer = true;
            }
            else if(CharToCheck == '/')
            {
                blnAnswer = true;
            }              
            else if(Char.IsNumber(CharToCheck))
            {
                blnAnswer = true;
            }
            else if(Char.IsUpper(CharToCheck))
            {
                blnAnswer = true;
            }
            else
            {
                blnAnswer = false;
            }

            return blnAnswer;
        }

        private bool IsNumericEncodingChar(Char CharToCheck)
        {
            //This function checks if a character is a numeric encoding character.
 
            bool blnAnswer = false;
 
            if (Char.IsNumber(CharToCheck))
            {
                blnAnswer = true;
            }
            else if (CharToCheck == (Char)FNC_1)
            {
                blnAnswer = true;
            }
            else
            {
                blnAnswer = false;
            }

            return blnAnswer;

        }

        /// <summary>
        /// Digits take 5 bits (code - 43), upper case 7 bits (code - 1) and lower case 7 bits (code
        /// - 7). Listed punctuation takes fixed 8-bit codes. Anything else returns empty and adds
        /// no bits.
        /// </summary>
        private string GetISO646BinaryValue(Char CharToConvert)
        {
            string BinaryValue = "";
            int CodeValue = 0;

            //Numbers
            if (Char.IsNumber(CharToConvert))
            {
                CodeValue = CharToConvert - 43;
                BinaryValue = (ConvertToBinary(CodeValue).PadLeft(5, '0'));
            }
            //FNC
            else if (CharToConvert == (Char)FNC_1)
            {
                BinaryValue = "01111";
            }
            //Uppers
            else if (Char.IsUpper(CharToConvert))
            {
                CodeValue = CharToConvert - 1;
                BinaryValue = (ConvertToBinary(CodeValue).PadLeft(7, '0'));
            }
            //lowers
            else if (Char.IsLower(CharToConvert))
            {
                CodeValue = CharToConvert - 7;
                BinaryValue = (ConvertToBinary(CodeValue).PadLeft(7, '0'));
            }
            //Char Values
            else
            {
                #region Static ISO646 Characters

                if (CharToConvert == '!')
                {
                    BinaryValue = "11101000";
                }
                else if (CharToConvert == '\"')
                {
                    BinaryValue = "11101001";
                }
                else if (CharToConvert == '%')
                {
                    BinaryValue = "11101010";
                }
                else if (CharToConvert == '&')
                {
                    BinaryValue = "11101011";
                }
                else if (CharToConvert == '\'')
                {
                    BinaryValue = "11101100";
                }
                else if (CharToConvert == '(')
                {
                    BinaryValue = "11101101";
                }
                else if (CharToConvert == ')')
                {
                    BinaryValue = "11101110";
                }
                else if (CharToConvert == '*')
                {
                    BinaryValue = "11101111";
                }
                else if (CharToConvert == '+')
                {
                    BinaryValue = "11110000";
                }
                else if (CharToConvert == ',')
                {
                    BinaryValue = "11110001";
                }
                else if (CharToConvert == '-')
                {
                    BinaryValue = "11110010";
                }
                else if (CharToConvert == '.')
                {
                    BinaryValue = "11110011";
                }
                else if (CharToConvert == '/')
                {
                    BinaryValue = "11110100";
                }
                else if (CharToConvert == ':')
                {
                    BinaryValue = "11110101";
                }
                else if (CharToConvert == ';')
                {
                    BinaryValue = "11110110";
                }
                else if (CharToConvert == '<')
                {
                    BinaryValue = "11110111";
                }
                else if (CharToConvert == '=')
                {
                    BinaryValue = "11111000";
                }
                else if (CharToConvert == '>')
                {
                    BinaryValue = "11111001";
                }
                else if (CharToConvert == '?')
                {
                    BinaryValue = "11111010";
                }
                else if (CharToConvert == '_')
                {
                    BinaryValue = "11111011";
                }
                else if (CharToConvert == ' ')
                {
                    BinaryValue = "11111100";
                }
                else //Not Found
                {
                    BinaryValue = "";
                }
                #endregion
            }

            return BinaryValue;
        }


        #endregion

    }
}
