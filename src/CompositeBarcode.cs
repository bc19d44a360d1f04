/*
 * Turns a GS1-style data string into a bit string, using a fixed pipeline driven by
 * GetCompositeBarcode. MakeLinearComponent picks method bits from the leading application
 * identifier. MakeLinkFlag adds date or AI 90 header bits and stores the data still to encode in
 * strBinaryLinearData. MakeRightPadder encodes that data by switching between numeric,
 * alphanumeric and wider-text modes. Get13BitRightMostPadder then pads the result to whole 8-bit
 * units, using the mode the encoder left in blnNumericLastCompaction. Character 202 ('Ê') is
 * treated as FNC1 throughout.
 */
using System;
using System.Text;
public class CompositeBarcode
{
    public enum CompositeCodeTypes
    {
        CCA,
        CCB,
        CCC
    }
    /// <summary>
    /// True when the last thing encoded was a numeric pair or digit. It starts true, so data that
    /// produces no encoded characters counts as numeric. The padding methods read it to choose
    /// between zero fill and the "00100" pattern.
    /// </summary>
    protected bool blnNumericLastCompaction = true;
    /// <summary>
    /// Holds the input with every '(' and ')' removed, so AI positions count from index 0 of the
    /// bare characters. For example, "(17)121231" is stored as "17121231".
    /// </summary>
    private string strData = "";
    /// <summary>
    /// Holds the part of strData still to be encoded after the header bits. MakeLinearComponent
    /// sets it for method "0", and MakeLinkFlag sets it for methods "10" and "11". When it stays
    /// empty, MakeRightPadder adds no bits.
    /// </summary>
    private string strBinaryLinearData = "";
    /// <summary>
    /// Selects the row of each size table. GetRightPadding and GetRightMax have rows for 1 to 4,
    /// and GetBCCLeftPadding for 2 to 4; any other value makes those lookups yield zero.
    /// </summary>
    private int intNumCols = 0;
    public CompositeBarcode(string strDataToEncode, int NumCols)
    {
        // Only parentheses are stripped; FNC1 and every other character is kept as given. A null
        // argument throws on Replace.
        string strDataToModify = strDataToEncode.Replace("(", "");
        strData = strDataToModify.Replace(")", "");
        intNumCols = NumCols;
    }
    public string GetCompositeBarcode()
    {
        string strResult = "";
        StringBuilder sbtResult = new StringBuilder();
        int intDataLength = strData.Length;
        // The order matters because of the fields. MakeLinkFlag needs the method bits returned
        // here. MakeRightPadder reads strBinaryLinearData, which the first two steps write. The
        // final padder both measures the complete string and reads the mode the encoder left
        // behind.
        strResult = MakeLinearComponent(); //Binary Linear Component
        sbtResult.Append(strResult);
        sbtResult.Append(MakeLinkFlag(strResult)); //Link flag
        // The argument is the bit count written so far. MakeRightPadder encodes
        // strBinaryLinearData and uses that count only to size a lone trailing digit.
        sbtResult.Append(MakeRightPadder(sbtResult.Length)); //Right padding
        // Runs last so the padding brings the total, not just one part, up to a multiple of 8.
        sbtResult.Append(Get13BitRightMostPadder(sbtResult.ToString()));
        return sbtResult.ToString();//Right 13 bit codeword padder   
    }
    //Get any left padding for the linear component, in BCC
    private string GetBCCLeftPadding(string strBCCLinear)
    {
        int intPad = 0;
        StringBuilder sbtResult = new StringBuilder();
        // Each column count has a list of allowed lengths, and intPad becomes the smallest one not
        // below the input length. For example, 2 columns and 70 bits give 78. A length past the
        // list, or a column count outside 2 to 4, leaves intPad at 0.
        if (intNumCols == 2)
        {
            if (strBCCLinear.Length <= 59)
                intPad = 59;
            else if (strBCCLinear.Length <= 78)
                intPad = 78;
            else if (strBCCLinear.Length <= 88)
                intPad = 88;
            else if (strBCCLinear.Length <= 108)
                intPad = 108;
            else if (strBCCLinear.Length <= 118)
                intPad = 118;
            else if (strBCCLinear.Length <= 138)
                intPad = 138;
            else if (strBCCLinear.Length <= 167)
                intPad = 167;
        }
        else if (intNumCols == 3)
        {
            // Lengths 168 to 170 match no row for 3 columns; only a length of exactly 171 maps to
            // 216.
            if (strBCCLinear.Length <= 78)
                intPad = 78;
            else if (strBCCLinear.Length <= 98)
                intPad = 98;
            else if (strBCCLinear.Length <= 118)
                intPad = 118;
            else if (strBCCLinear.Length <= 138)
                intPad = 138;
            else if (strBCCLinear.Length <= 167)
                intPad = 167;
            else if (strBCCLinear.Length == 171)
                intPad = 216;
        }
        else if (intNumCols == 4)
        {
            if (strBCCLinear.Length <= 78)
                intPad = 78;
            else if (strBCCLinear.Length <= 108)
                intPad = 108;
            else if (strBCCLinear.Length <= 138)
                intPad = 138;
            else if (strBCCLinear.Length <= 167)
                intPad = 167;
            else if (strBCCLinear.Length <= 197)
                intPad = 197;
        }
        // This is negative when intPad stayed 0. A negative count passes every branch below
        // without appending anything, so the result is an empty string.
        int intResult = intPad - strBCCLinear.Length;
        if (intResult == 0)
            return sbtResult.ToString(); //No left padding needed
        int i = 0;
        // After numeric mode, up to four missing bits are filled with zeros. Beyond four, "0000"
        // is followed by the "00100" pattern; after other modes the pattern is used alone. With 8
        // missing bits this gives "0000"+"0010" after numeric mode and "00100"+"001" otherwise.
        if (blnNumericLastCompaction && intResult <= 4)
        {
            for (i = 1; i <= intResult; i++)
            {
                sbtResult.Append("0");
            }
            return sbtResult.ToString();
        }
        else if (blnNumericLastCompaction && intResult > 4)
        {
            sbtResult.Append("0000");
            intResult -= 4;
        }
        // Appends whole copies of "00100" and then a prefix of it for the remainder. For example,
        // 7 bits give "00100"+"00".
        int intQty = intResult / 5;
        int intRemainder = intResult % 5;
        for (int intPos = 1; intPos <= intQty; intPos++)
        {
            sbtResult.Append("00100");
        }
        if (intRemainder > 0)
            sbtResult.Append("00100".Substring(0, intRemainder));
        return sbtResult.ToString();
    }
    //get the minimum number of 1 bits needed for the right padding.
    private int GetRightPadding(int intDataLength)
    {
        // Converts the bit count to 8-bit units, counting one more than the whole units used. For
        // example, 60 bits give 60/8+1 = 8.
        int intExcess = intDataLength / 8 + 1;
        int intResult = 0;
        // Each column count has its own ladder, and the result is the value paired with the first
        // bound not below intExcess. For 2 columns, intExcess 8 gives 8 and intExcess 9 gives 11.
        // Past the last bound, or for a column count outside 1 to 4, the result is 0.
        if (intNumCols == 1)
        {
            if (intExcess <= 3)
                intResult = 11;
            else if (intExcess <= 7)
                intResult = 14;
            else if (intExcess <= 10)
                intResult = 17;
            else if (intExcess <= 13)
                intResult = 20;
            else if (intExcess <= 18)
                intResult = 24;
            else if (intExcess <= 22)
                intResult = 28;
        }
        else if (intNumCols == 2)
        {
            if (intExcess <= 8)
                intResult = 8;
            else if (intExcess <= 14)
                intResult = 11;
            else if (intExcess <= 21)
                intResult = 14;
            else if (intExcess <= 27)
                intResult = 17;
            else if (intExcess <= 33)
                intResult = 20;
            else if (intExcess <= 38)
                intResult = 23;
            else if (intExcess <= 43)
                intResult = 26;
        }
        else if (intNumCols == 3)
        {
            if (intExcess <= 6)
                intResult = 6;
            else if (intExcess <= 10)
                intResult = 8;
            else if (intExcess <= 15)
                intResult = 10;
            else if (intExcess <= 20)
                intResult = 12;
            else if (intExcess <= 27)
                intResult = 15;
            else if (intExcess <= 39)
                intResult = 20;
            else if (intExcess <= 54)
                intResult = 26;
            else if (intExcess <= 68)
                intResult = 32;
            else if (intExcess <= 82)
                intResult = 38;
            else if (intExcess <= 97)
                intResult = 44;
        }
        else if (intNumCols == 4)
        {
            if (intExcess <= 8)
                intResult = 4;
            else if (intExcess <= 13)
                intResult = 6;
            else if (intExcess <= 20)
                intResult = 8;
            else if (intExcess <= 27)
                intResult = 10;
            else if (intExcess <= 34)
                intResult = 12;
            else if (intExcess <= 45)
                intResult = 15;
            else if (intExcess <= 63)
                intResult = 20;
            else if (intExcess <= 85)
                intResult = 26;
            else if (intExcess <= 106)
                intResult = 32;
            else if (intExcess <= 128)
                intResult = 38;
            else if (intExcess <= 150)
                intResult = 44;
        }
        return intResult;
    }
    //Get the maximum number of 1 bits for the right padding.
    private int GetRightMax(int intPadValue)
    {
        int intResult = 0;
        // Reverses GetRightPadding for the same column count: each value that method can return
        // maps back to the bound that produced it. So GetRightMax(GetRightPadding(n)) is the
        // capacity, in 8-bit units, of the size n fell into; for 2 columns, GetRightMax(11) = 14.
        // Values not in the ladder, including 0, return 0.
        if (intNumCols == 1)
        {
            if (intPadValue == 11)
                intResult = 3;
            else if (intPadValue == 14)
                intResult = 7;
            else if (intPadValue == 17)
                intResult = 10;
            else if (intPadValue == 20)
                intResult = 13;
            else if (intPadValue == 24)
                intResult = 18;
            else if (intPadValue == 28)
                intResult = 22;
        }
        else if (intNumCols == 2)
        {
            if (intPadValue == 8)
                intResult = 8;
            else if (intPadValue == 11)
                intResult = 14;
            else if (intPadValue == 14)
                intResult = 21;
            else if (intPadValue == 17)
                intResult = 27;
            else if (intPadValue == 20)
                intResult = 33;
            else if (intPadValue == 23)
                intResult = 38;
            else if (intPadValue == 26)
                intResult = 43;
        }
        else if (intNumCols == 3)
        {
            if (intPadValue == 6)
                intResult = 6;
            else if (intPadValue == 8)
                intResult = 10;
            else if (intPadValue == 10)
                intResult = 15;
            else if (intPadValue == 12)
                intResult = 20;
            else if (intPadValue == 15)
                intResult = 27;
            else if (intPadValue == 20)
                intResult = 39;
            else if (intPadValue == 26)
                intResult = 54;
            else if (intPadValue == 32)
                intResult = 68;
            else if (intPadValue == 38)
                intResult = 82;
            else if (intPadValue == 44)
                intResult = 97;
        }
        else if (intNumCols == 4)
        {
            if (intPadValue == 4)
                intResult = 8;
            else if (intPadValue == 6)
                intResult = 13;
            else if (intPadValue == 8)
                intResult = 20;
            else if (intPadValue == 10)
                intResult = 27;
            else if (intPadValue == 12)
                intResult = 34;
            else if (intPadValue == 15)
                intResult = 45;
            else if (intPadValue == 20)
                intResult = 63;
            else if (intPadValue == 26)
                intResult = 85;
            else if (intPadValue == 32)
                intResult = 106;
            else if (intPadValue == 38)
                intResult = 128;
            else if (intPadValue == 44)
                intResult = 150;
        }
        return intResult;
    }
    //Get the any right padding for the codewords.
    private string Get13BitRightMostPadder(string strBarcode)
    {
        int intSize = 0;
        StringBuilder sbtResult = new StringBuilder();
        // A length already on an 8-bit boundary needs nothing; otherwise 1 to 7 bits are added.
        // For example, 61 bits need 3.
        if (strBarcode.Length % 8 == 0)
            return "";
        intSize = strBarcode.Length + (8 - strBarcode.Length % 8);
        int intResult = intSize - strBarcode.Length;
        if (intResult == 0)
            return sbtResult.ToString(); //No padding needed
        int i = 0;
        // Uses the same fill rule as GetBCCLeftPadding. After numeric mode, up to four bits are
        // zeros, so 3 missing bits give "000" and 6 give "0000"+"00". After other modes the
        // "00100" pattern alone is used, so 3 give "001".
        if (blnNumericLastCompaction && intResult <= 4)
        {
            for (i = 1; i <= intResult; i++)
            {
                sbtResult.Append("0");
            }
            return sbtResult.ToString();
        }
        else if (blnNumericLastCompaction && intResult > 4)
        {
            sbtResult.Append("0000");
            intResult -= 4;
        }
        int intQty = intResult / 5;
        int intRemainder = intResult % 5;
        for (int intPos = 1; intPos <= intQty; intPos++)
        {
            sbtResult.Append("00100");
        }
        if (intRemainder > 0)
            sbtResult.Append("00100".Substring(0, intRemainder));
        return sbtResult.ToString();
    }
    //Determine the type of composite barcode to create using ANSI/AIM BC16:2008(E), 4.2.1.4
    private string MakeLinearComponent()
    {
        string strResult = "";
        // The method is "10" when the data starts with AI 10, or with AI 11 or 17 and its six
        // date digits.
        if ((strData.IndexOf("10") == 0) || (((strData.IndexOf("11") == 0) || (strData.IndexOf("17") == 0)) && System.Text.RegularExpressions.Regex.IsMatch(strData, "^..[0-9]{6}")))
        {
            strResult = "10";
        }
        // Data starting with "90" gets method "11" only when an upper-case character appears among
        // the first four after the AI, before any other non-digit. "90123A" gives "11"; "901234A"
        // (four digits first) and "9012a" fall back to "0".
        if (strData.IndexOf("90") == 0)
        {
            string strTest = strData.Substring(2);
            // Cuts everything after the first FNC1 but keeps the FNC1, so only the AI 90 field is
            // examined.
            int intFNC1 = strTest.IndexOf('Ê');
            if (intFNC1 >= 0)
            {
                strTest = strTest.Substring(0, intFNC1 + 1);
            }
            bool blnAllPrintable = false;
            int intNumToTest = 0;
            // A field shorter than four characters is tested in full. An empty field makes
            // intNumToTest -1, skips the loop and ends in "0".
            if (strTest.Length < 4) //All we need is Year/Month/Day
            {
                intNumToTest = strTest.Length - 1;
            }
            else
            {
                intNumToTest = 3;
            }
            for (int i = 0; i <= intNumToTest; i++)
            {
                // Char.IsUpper is also true for char 202, so an FNC1 within the first four
                // characters selects "11" too.
                if (Char.IsUpper(strTest, i)) //Special character control charactrers Alpha Compaction
                {
                    blnAllPrintable = true;
                    break;
                }
                else if (!Char.IsUpper(strTest, i) && (blnAllPrintable == false) && !Char.IsNumber(strTest, i)) //Not printable, so there are special/control characters, using binary, force full 90901B code
                {
                    blnAllPrintable = false;
                    break;
                }
            }
            if (blnAllPrintable == true)
            {
                strResult = "11";
            }
            else
            {
                strResult = "";
            }
        }
        // Method "0" is the fallback and the only path that passes all of strData, AI digits
        // included, to the encoder. MakeLinkFlag adds no bits for "0".
        if (strResult == "")
        {
            strResult = "0";
            strBinaryLinearData = strData;
        }
        return strResult;
    }
    //determine the link flag and any pre-CCA codewords using ANSI/AIM BC16:2008(E), 4.2.1.1
    private string MakeLinkFlag(string strCodeType)
    {
        StringBuilder sbtResult = new StringBuilder();
        // Method "10" writes either a 16-bit date followed by a 1-bit link flag, or "11" when the
        // data starts with AI 10. It then stores the data after those fields in
        // strBinaryLinearData.
        if (strCodeType == "10")
        { //Decode the 09 and 21, and GS1 CCA content
            string strData8Bytes = "";
            string strLink = "";
            try
            {
                int intAIPos17 = 0; //Application Identifier 17
                int intAIPos11 = 0; //Application Identifier 11
                int intAIPos10 = 0; //Application Identifier 10
                if ((strData.IndexOf("11") == 0) || (strData.IndexOf("17") == 0)) //510 000 000/630 000 000 If Not CCC
                {
                    if (strData.Length > 10)
                    {
                        // Searching a count of two characters from index 8 can only match at index
                        // 8, so this yields 8 or -1. Data of ten characters or fewer leaves
                        // intAIPos10 at 0, which the check below rejects.
                        intAIPos10 = strData.IndexOf("10", 8, 2);
                    }
                    intAIPos17 = strData.IndexOf("17");
                    intAIPos11 = strData.IndexOf("11");
                    bool isResults = false;
                    // Repeats the six-digit date test used by MakeLinearComponent to choose this
                    // method.
                    if (char.IsNumber(strData[2]) && char.IsNumber(strData[3]) && char.IsNumber(strData[4]) && char.IsNumber(strData[5]) && char.IsNumber(strData[6]) && char.IsNumber(strData[7]))
                    {
                        isResults = true;
                    }
                    if (isResults)
                    {
                        if (intAIPos17 == 0)
                        {
                            string strTest = strData.Substring(intAIPos17 + 2, 6);
                            strLink = "1"; //Expiration Date Link
                        }
                        if (intAIPos11 == 0)
                        {
                            string strTest = strData.Substring(intAIPos11 + 2, 6);
                            strLink = "0"; //Production Date Link  If an 11 and 17 both exists, the 11 will be first, so the 0 link is used.
                        }
                    }
                    if (strLink != "") //Format data for the link encodation.
                    {
                        // Reads the date at index 2 for both AIs, since whichever of 11 or 17 was
                        // found sits at index 0.
                        int intAPos = 0; //Postion of the 11
                        int intYear = System.Int32.Parse(strData.Substring(intAPos + 2, 2));
                        int intMonth = System.Int32.Parse(strData.Substring(intAPos + 4, 2));
                        int intDay = System.Int32.Parse(strData.Substring(intAPos + 6, 2));
                        // Packs YYMMDD as year*384 + (month-1)*32 + day. For 121231 that is 4608 +
                        // 352 + 31 = 4991, written in 16 bits; the largest value, 991231, gives
                        // 38399, which fits.
                        int intValue3Bytes = intYear * 384 + (intMonth - 1) * 32 + intDay;
                        strData8Bytes = ToBinary(intValue3Bytes);
                        strData8Bytes = strData8Bytes.PadLeft(16, '0');
                        sbtResult.Append(strData8Bytes);
                        sbtResult.Append(strLink);
                    }
                    else
                    {
                        sbtResult.Append("11");
                    }
                    if (intAIPos10 == 8) //Data comes before the 10, modify string to exclude the 11 or 17
                    {
                        strBinaryLinearData = strData.Substring(intAIPos10 + 2);
                    }
                }
                else if (strData.IndexOf("10") == 0)
                {
                    // With AI 10 first there is no date: only "11" is written, and the value after
                    // the AI goes to the encoder. For example, "10ABC" leaves "ABC".
                    strBinaryLinearData = strData.Substring(2);
                    sbtResult.Append("11");
                }
                // With no AI 10 right after the date, everything past the first eight characters
                // is encoded; for example, "171212311234" leaves "1234". Exactly eight characters
                // leaves nothing to encode.
                if ((strBinaryLinearData == "") && (strData.Length > 8)) //already data for the 2D, so remove the first 8 for the linear component.
                {
                    strBinaryLinearData = strData.Substring(8);
                }
            }
            catch
            {
                // Any exception ends this branch but keeps the bits appended before it. Appending
                // an empty string adds nothing.
                sbtResult.Append("");
            }
        }
        else if (strCodeType == "11") //Decode the 90 codeword 
        {
            // Method "11" starts from the AI 90 field, cut after its first FNC1 exactly as in
            // MakeLinearComponent.
            string strStart = strData.Substring(2);
            int intFNC1 = strStart.IndexOf('Ê');
            if (intFNC1 >= 0)
            {
                strStart = strStart.Substring(0, intFNC1 + 1);
            }

            // Then comes a flag. It is "11" if the field holds only digits, upper-case letters and
            // FNC1, "10" if it starts with two digits, and otherwise "0".
            if (IsAlphaCompaction(strStart.ToCharArray()))
            {
                sbtResult.Append("11");
            }
            else
            {
                if (strStart.Length >= 2)
                {
                    if (Char.IsNumber(strStart, 0) && Char.IsNumber(strStart, 1))
                    {
                        sbtResult.Append("10");
                    }
                    else
                    {
                        sbtResult.Append("0");
                    }
                }
                else
                {
                    sbtResult.Append("0");
                }
            }
            // A field without FNC1 gets a further "0"; with an FNC1 nothing is added here.
            if (intFNC1 >= 0)
            {
                string strTest = strData.Substring(2 + strStart.Length);
            }
            else
            {
                sbtResult.Append("0");
            }
            StringBuilder strNumbers = new StringBuilder();
            string strChar = "";
            // Gathers the digits before the first upper-case letter into one number and keeps
            // that letter.
            for (int i = 0 ; i <= strStart.Length - 1 ; i++)
            {
                if (Char.IsNumber(strStart, i))
                {
                    strNumbers.Append(strStart.Substring(i, 1));
                }
                else if (Char.IsUpper(strStart, i))
                {
                    strChar = strStart.Substring(i, 1);
                    break;
                }
            }
            // Method "11" guarantees an upper-case character within the first four, preceded only
            // by digits. At most three digits are gathered, so the number is at most 999 and fits
            // the 10-bit form below; no digits gives 0.
            int intNumbers = 0;
            if (strNumbers.ToString() == "")
            {
                intNumbers = 0;
            }
            else
            {
                intNumbers = Convert.ToInt32(strNumbers.ToString());
            }
            string strLatind = GetLatch(strChar);
            string strFNC2 = "";
            // The short form applies when the number is below 31 and the letter has a 4-bit code:
            // 5-bit number, then the code, so "12B" gives "01100"+"0000". Otherwise the output is
            // "11111", the number in 10 bits, then the letter's offset from 'A' in 5 bits; "123A"
            // gives "11111"+"0001111011"+"00000".
            if (intNumbers < 31 && strLatind != "11111")
            {
                strFNC2 = ToBinary(intNumbers);
                strFNC2 = strFNC2.PadLeft(5, '0');
                sbtResult.Append(strFNC2);
                sbtResult.Append(strLatind);
            }
            else
            {
                sbtResult.Append("11111");
                strFNC2 = ToBinary(intNumbers);
                strFNC2 = strFNC2.PadLeft(10, '0');
                sbtResult.Append(strFNC2);
                int intLatind = strChar.ToCharArray()[0] - 65;
                strFNC2 = ToBinary(intLatind);
                strFNC2 = strFNC2.PadLeft(5, '0');
                sbtResult.Append(strFNC2);
            }
            // The rest of the field after the letter, and any data after its FNC1, goes to general
            // compaction.
            strBinaryLinearData = strData.Substring(2 + strStart.IndexOf(strChar) + 1);
        }
        return sbtResult.ToString();
    }
    /// <summary>
    /// Gets the 4 bit code for a letter, or "11111" when the letter has none.
    /// </summary>
    private string GetLatch(string strLat)
    {
        // Codes run from 0000 to 1111 in the order the letters are tested, so "T", the thirteenth,
        // gets "1100". Any other input, including an empty string, returns the 5-character
        // "11111", which MakeLinkFlag tests for.
        if (strLat == "B")
        {
            return "0000";
        }
        else if (strLat == "D")
        {
            return "0001";
        }
        else if (strLat == "H")
        {
            return "0010";
        }
        else if (strLat == "I")
        {
            return "0011";
        }
        else if (strLat == "J")
        {
            return "0100";
        }
        else if (strLat == "K")
        {
            return "0101";
        }
        else if (strLat == "L")
        {
            return "0110";
        }
        else if (strLat == "N")
        {
            return "0111";
        }
        else if (strLat == "P")
        {
            return "1000";
        }
        else if (strLat == "Q")
        {
            return "1001";
        }
        else if (strLat == "R")
        {
            return "1010";
        }
        else if (strLat == "S")
        {
            return "1011";
        }
        else if (strLat == "T")
        {
            return "1100";
        }
        else if (strLat == "V")
        {
            return "1101";
        }
        else if (strLat == "W")
        {
            return "1110";
        }
        else if (strLat == "Z")
        {
            return "1111";
        }
        else
        {
            return "11111";
        }
    }
    /// <summary>
    /// Determines if all characters are digits, upper case letters or FNC1, so Alpha Compaction can be used.
    /// </summary>
    private bool IsAlphaCompaction(char[] charData)
    {
        // An empty array skips the loop and returns true.
        for (int i = 0 ; i <= charData.Length - 1 ; i++)
        {
            if (!Char.IsNumber(charData[i]) && !Char.IsUpper(charData[i]) && (charData[i] != (char)202))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Convert an integer to a binary string.
    /// </summary>
    private string ToBinary(int intData)
    {
        // Find the number of bits needed
        double intDividend = intData + 1;
        // Counts down from 31 to the first width whose top bit value 2^(width-1) is at most
        // intData+1. For example, 5 gives a dividend of 6 and a width of 3.
        int intCounter = 32;
        do
        {
            intCounter--;
        } while (!(intDividend >= Math.Pow(2, (intCounter - 1))));
        // Binary Conversion
        string strResults = "";
        // Writes 1 wherever the remainder strictly exceeds the bit value, which, with the
        // remainder one above intData, gives intData in binary. For 5: 6>4 gives 1, 2>2 gives 0,
        // 2>1 gives 1, so "101". Values one below a power of two get a leading zero (3 gives
        // "011"), 0 gives "0", and callers pad to width.
        for (int i = intCounter; i >= 1; i += -1)
        {
            if (intDividend > Math.Pow(2, (i - 1)))
            {
                intDividend -= Math.Pow(2, (i - 1));
                strResults += "1";
            }
            else
            {
                strResults += "0";
            }
        }
        return strResults;
    }
    private string MakeRightPadder(int intDataLength)
    {
        /* Calculate for codeword groups, and either 13 bit codewords for txt or byte compaction 
        * OR 16 bit codewords for numeric compaction.
        * 
        */
        char[] charArray = strBinaryLinearData.ToCharArray();
        StringBuilder sbtResult = new StringBuilder();
        int intValue = 0;
        string strCodeword = "";
        // Tracks the current mode: 1 for numeric pairs, 2 for the alphanumeric set (digits, A-Z,
        // FNC1, * , - . /), 3 for GetBasicText's wider set. Encoding starts in mode 1 with no
        // latch bits. The latches are "0000" from 1 to 2, "00100" from 2 to 3, "000" from 2 or 3
        // to 1, and "00100" from 3 back to 2.
        int intSwitch = 1;
        // The mode blocks are separate ifs. A block that latches forward falls into the next
        // block, so the current character is encoded in the same pass. A block that latches back
        // decrements i, so the loop revisits the character. Empty data skips the loop and returns
        // "".
        for (int i = 0 ; i <= strBinaryLinearData.Length - 1 ; i++)
        {
            bool isProcess = false;
            if (intSwitch == 1)
            {
                if (i <= strBinaryLinearData.Length - 2)
                {
                    // A digit pair, or a digit next to FNC1, becomes one 7-bit value and consumes
                    // two characters.
                    if ((Char.IsNumber(charArray[i]) && Char.IsNumber(charArray[i + 1])) || (Char.IsNumber(charArray[i]) && charArray[i + 1] == (char)202) || (Char.IsNumber(charArray[i + 1]) && charArray[i] == (char)202))
                    {
                        sbtResult.Append(GetNumeric(strBinaryLinearData.Substring(i, 2), 7));
                        i++;
                        blnNumericLastCompaction = true;
                    }
                    else
                    {
                        isProcess = true;
                    }
                }
                else
                {
                    isProcess = true;
                }
                // Numeric mode is left with a "0000" latch when two or more characters remain or
                // the last one is not a digit. The current character then goes straight to mode 2.
                if (isProcess)
                {
                    if (i <= strBinaryLinearData.Length - 2)
                    {
                        sbtResult.Append("0000");
                        intSwitch = 2;
                    }
                    if ((i == strBinaryLinearData.Length - 1) && !Char.IsNumber(charArray[i]))
                    {
                        sbtResult.Append("0000");
                        intSwitch = 2;
                    }
                    // A lone final digit is fitted to the room left in the symbol. The two size
                    // lookups give the capacity in 8-bit units for the bits written so far, and
                    // intMaxBitsToUse is what remains. For example, 2 columns and 60 bits give 8
                    // units, or 64 bits, leaving 4, so the 4-bit form is used.
                    if ((i == strBinaryLinearData.Length - 1) && Char.IsNumber(charArray[i]))
                    {
                        int intAvailSpace = GetRightPadding(intDataLength + sbtResult.Length);
                        int intMaxBitsToUse = GetRightMax(intAvailSpace) * 8 - (intDataLength + sbtResult.Length);
                        int intTwoNumber = 0;
                        // With seven or more bits left, the digit is paired with FNC1 (value 10),
                        // so 5 gives 55 + 10 + 8 = 73, "1001001".
                        if ((intMaxBitsToUse) >= 7)
                        {
                            intTwoNumber = System.Int32.Parse(strBinaryLinearData.Substring(i, 1));
                            intValue = intTwoNumber * 11 + 10 + 8;
                            strCodeword = ToBinary(intValue);
                            sbtResult.Append(strCodeword.PadLeft(7, '0'));
                        }
                        else if (intMaxBitsToUse >= 4 && intMaxBitsToUse <= 6)
                        {
                            // With only 4 to 6 bits left, the last digit is written as d+1 in 4
                            // bits. For example, 5 gives "0110".
                            intTwoNumber = System.Int32.Parse(strBinaryLinearData.Substring(i, 1)) + 1;
                            strCodeword = ToBinary(intTwoNumber);
                            sbtResult.Append(strCodeword.PadLeft(4, '0')); //4 bits
                        }
                        else
                        {
                            // With fewer than four bits left, including a negative result when the
                            // lookups return 0, GetNumeric writes the same 7-bit digit-plus-FNC1
                            // value as the first branch.
                            strCodeword = GetNumeric(strBinaryLinearData.Substring(i, 1) + "Ê", 7);
                            sbtResult.Append(strCodeword);
                        }
                        blnNumericLastCompaction = true;
                    }
                }
            }
            if (intSwitch == 2)
            {
                if (charArray[i] == (char)202)
                {
                    sbtResult.Append("01111");
                }
                else if (!((Char.IsNumber(charArray[i]) || charArray[i] == (char)202) || (charArray[i] <= 'Z' && charArray[i] >= 'A') || (charArray[i] == (char)42 || charArray[i] == (char)44 || charArray[i] == (char)45 || charArray[i] == (char)46 || charArray[i] == (char)47)))
                {
                    // A character outside the alphanumeric set writes the latch to mode 3, which
                    // encodes it in this same pass.
                    sbtResult.Append("00100");
                    intSwitch = 3;
                }
                else
                {
                    // Before encoding in mode 2, the code looks ahead. Six digits in a row with at
                    // least six characters left, or exactly four digits ending the data, trigger a
                    // "000" latch to numeric, and i-- hands this character to mode 1.
                    if (i <= strBinaryLinearData.Length - 6)
                    {
                        if (Char.IsNumber(charArray[i]) && Char.IsNumber(charArray[i + 1]) && Char.IsNumber(charArray[i + 2]) && Char.IsNumber(charArray[i + 3]) && Char.IsNumber(charArray[i + 4]) && Char.IsNumber(charArray[i + 5]))
                        {
                            sbtResult.Append("000"); //switch to numeric compaction
                            intSwitch = 1;
                            i--;
                        }
                    }
                    else if (i == strBinaryLinearData.Length - 4)
                    {
                        if (Char.IsNumber(charArray[i]) && Char.IsNumber(charArray[i + 1]) && Char.IsNumber(charArray[i + 2]) && Char.IsNumber(charArray[i + 3]))
                        {
                            sbtResult.Append("000"); //switch to numeric compaction
                            intSwitch = 1;
                            i--;
                        }
                    }
                }
                // In mode 2, the five punctuation marks take 6 bits counting up from 111010. A
                // digit takes 5 bits as its code minus 43, so '0' is 5 ("00101") and '9' is 14. An
                // upper-case letter takes 6 bits as its code minus 33, so 'A' is 32 ("100000") and
                // 'Z' is 57.
                if (intSwitch == 2)
                {
                    if (charArray[i] == (char)42)
                    {
                        sbtResult.Append("111010");
                    }
                    else if (charArray[i] == (char)44)
                    {
                        sbtResult.Append("111011");
                    }
                    else if (charArray[i] == (char)45)
                    {
                        sbtResult.Append("111100");
                    }
                    else if (charArray[i] == (char)46)
                    {
                        sbtResult.Append("111101");
                    }
                    else if (charArray[i] == (char)47)
                    {
                        sbtResult.Append("111110");
                    }
                    else if (Char.IsNumber(charArray[i]))
                    {
                        intValue = charArray[i] - 43;
                        strCodeword = ToBinary(intValue);
                        sbtResult.Append(strCodeword.PadLeft(5, '0')); //5 bits
                    }
                    else if (Char.IsUpper(charArray[i]))
                    {
                        intValue = charArray[i] - 33;
                        strCodeword = ToBinary(intValue);
                        sbtResult.Append(strCodeword.PadLeft(6, '0')); //6 bits
                    }
                    // Makes the final padding use the "00100" pattern unless numeric encoding
                    // follows.
                    blnNumericLastCompaction = false;
                }
            }
            if (intSwitch == 3)
            {
                if (charArray[i] == (char)202)
                {
                    sbtResult.Append("01111");
                }
                else
                {
                    string strResult = "";
                    // SwitchTest runs only with at least four characters left. Its "000" or
                    // "00100" is written as a latch, the mode changes, and i-- re-encodes this
                    // character in the new mode.
                    if (strBinaryLinearData.Substring(i).Length >= 4)
                    {
                        strResult = SwitchTest(strBinaryLinearData.Substring(i)); //Test for which compaction is best in this situation
                    }
                    // With no latch suggested, or fewer than four characters left, a digit still
                    // latches to numeric at once. Anything else is written by GetBasicText.
                    if (strResult == "")
                    {
                        if (Char.IsNumber(charArray[i]))
                        {
                            sbtResult.Append("000");
                            intSwitch = 1;
                            i--;
                        }
                        else
                        {
                            string strStaywithText = GetBasicText(charArray[i]);
                            sbtResult.Append(strStaywithText);
                            blnNumericLastCompaction = false;
                        }
                    }
                    else
                    {
                        sbtResult.Append(strResult);
                        if (strResult == "000")
                        {
                            intSwitch = 1;
                        }
                        else if (strResult == "00100")
                        {
                            intSwitch = 2;
                        }
                        i--;
                    }
                }
            }
        }
        return sbtResult.ToString();
    }
    /// <summary>
    /// Get the Numeric based off of 2 numbers at a time
    /// </summary>
    private string GetNumeric(string strNumerics, int intLength)
    {
        StringBuilder sbtResult = new StringBuilder();
        char[] charData = strNumerics.ToCharArray();
        // Steps two characters at a time and reads index i+1, so the string must have even length;
        // callers pass exactly two. Each pair becomes 11*first + second + 8, with a non-digit
        // counted as 10. For example, "12" gives 21 ("0010101") and "7Ê" gives 95 ("1011111").
        for (int i = 0 ; i <= strNumerics.Length - 1; i++,i++)
        {
            int intFirstNum = 0;
            int intSecNum = 0;
            int intValue = 0;
            if (Char.IsNumber(charData[i]))
            {
                intFirstNum = System.Int32.Parse(strNumerics.Substring(i, 1));
            }
            else
            {
                intFirstNum = 10;
            }
            if (Char.IsNumber(charData[i + 1]))
            {
                intSecNum = System.Int32.Parse(strNumerics.Substring(i + 1, 1));
            }
            else
            {
                intSecNum = 10;
            }
            intValue = 11 * intFirstNum + intSecNum + 8;
            sbtResult.Append(ToBinary(intValue).PadLeft(intLength, '0'));
        }
        return sbtResult.ToString();
    }
    private string SwitchTest(string strData)
    {
        string strResult = "";
        int intTestLen = 0;
        // Inspects at most the next ten characters.
        if (strData.Length >= 10)
        {
            intTestLen = 10;
        }
        else
        {
            intTestLen = strData.Length;
        }
        char[] charData = strData.ToCharArray(0, intTestLen);
        // Suggests the numeric latch "000" when the first four are digits or FNC1 and every later
        // inspected character is a digit, FNC1 or in the alphanumeric set. For example, "1234AB"
        // gives "000".
        if (GetNumber(charData[0]) && GetNumber(charData[1]) && GetNumber(charData[2]) && GetNumber(charData[3]))
        {
            bool isStrNumeric = true;
            for (int i = 4 ; i <= intTestLen - 1 ; i++)
            {
                if (!GetNumber(charData[i]) && !GetAnyText(charData[i]))
                {
                    isStrNumeric = false;
                    break;
                }
            }
            if (isStrNumeric)
            {
                strResult = "000"; //Switch to Numeric
            }
        }
        // Otherwise suggests "00100" when at least five characters are inspected and the first
        // five are all in the alphanumeric set, as in "ABCDE".
        if (strResult == "" && intTestLen >= 5 && GetAnyText(charData[0]) && GetAnyText(charData[1]) && GetAnyText(charData[2]) && GetAnyText(charData[3]) && GetAnyText(charData[4]))
        {
            bool isStrText = true;
            // The loop walks indices 4 down to 0 and stops at -1, covering only the five
            // characters the condition above already accepted. So isStrText stays true whenever
            // this point is reached.
            for (int i = 4 ; i <= intTestLen ; i--)
            {
                if (i < 0)
                {
                    break;
                }
                if (!GetAnyText(charData[i]))
                {
                    isStrText = false;
                    break;
                }
            }
            if (isStrText)
            {
                strResult = "00100"; //Latch back to Text
            }
        }
        return strResult;
    }
    /// <summary>
    /// Test for a valid character for text.  Returns true if valid.
    /// </summary>
    private bool GetAnyText(char charData)
    {
        // True for digits, upper-case letters and * , - . / (codes 42 and 44 to 47), the set mode
        // 2 encodes. Char.IsUpper also accepts char 202, so FNC1 counts too.
        bool blnIsValid = false;
        if (charData == (char)42)
        {
            blnIsValid = true;
        }
        else if (charData == (char)44)
        {
            blnIsValid = true;
        }
        else if (charData == (char)45)
        {
            blnIsValid = true;
        }
        else if (charData == (char)46)
        {
            blnIsValid = true;
        }
        else if (charData == (char)47)
        {
            blnIsValid = true;
        }
        else if (Char.IsNumber(charData))
        {
            blnIsValid = true;
        }
        else if (Char.IsUpper(charData))
        {
            blnIsValid = true;
        }
        else
        {
            blnIsValid = false;
        }
        return blnIsValid;
    }
    /// <summary>
    /// Test for a valid character for numbers.  Returns true if valid.
    /// </summary>
    private bool GetNumber(char charData)
    {
        // Accepts digits and FNC1 (char 202), the characters numeric mode can pair.
        bool blnIsValidNumberChar = false;
        if (Char.IsNumber(charData))
        {
            blnIsValidNumberChar = true;
        }
        else if (charData == (char)202)
        {
            blnIsValidNumberChar = true;
        }
        else
        {
            blnIsValidNumberChar = false;
        }
        return blnIsValidNumberChar;
    }
    /// <summary>
    /// Text and Byte compaction.  
    /// </summary>
    private string GetBasicText(char charData)
    {
        string strResults = "";
        int intValue = 0;
        // Mode 3 codes: digits take 5 bits as code minus 43, the same as mode 2, and FNC1 is
        // "01111". Upper-case letters take 7 bits as code minus 1 ('A' gives 64, "1000000");
        // lower-case letters take 7 bits as code minus 7 ('a' gives 90, "1011010").
        if (Char.IsNumber(charData))
        {
            intValue = charData - 43;
            strResults = ToBinary(intValue);
            strResults = strResults.PadLeft(5, '0');
        }
        else if (charData == (char)202)
        {
            strResults = "01111";
        }
        else if (Char.IsUpper(charData))
        {
            intValue = charData - 1;
            strResults = ToBinary(intValue);
            strResults = strResults.PadLeft(7, '0');
        }
        else if (Char.IsLower(charData))
        {
            intValue = charData - 7;
            strResults = ToBinary(intValue);
            strResults = strResults.PadLeft(7, '0');
        }
        else if (charData == '!')
        {
            // The listed punctuation and the space take 8-bit codes counting up by one, from
            // "11101000" for '!' to "11111100" for space, in the order tested.
            strResults = "11101000";
        }
        else if (charData == '"')
        {
            strResults = "11101001";
        }
        else if (charData == '%')
        {
            strResults = "11101010";
        }
        else if (charData == '&')
        {
            strResults = "11101011";
        }
        else if (charData == (char)39)
        {
            strResults = "11101100";
        }
        else if (charData == '(')
        {
            strResults = "11101101";
        }
        else if (charData == ')')
        {
            strResults = "11101110";
        }
        else if (charData == (char)42)
        {
            strResults = "11101111";
        }
        else if (charData == '+')
        {
            strResults = "11110000";
        }
        else if (charData == (char)44)
        {
            strResults = "11110001";
        }
        else if (charData == (char)45)
        {
            strResults = "11110010";
        }
        else if (charData == (char)46)
        {
            strResults = "11110011";
        }
        else if (charData == (char)47)
        {
            strResults = "11110100";
        }
        else if (charData == ':')
        {
            strResults = "11110101";
        }
        else if (charData == (char)59)
        {
            strResults = "11110110";
        }
        else if (charData == '<')
        {
            strResults = "11110111";
        }
        else if (charData == '=')
        {
            strResults = "11111000";
        }
        else if (charData == '>')
        {
            strResults = "11111001";
        }
        else if (charData == '?')
        {
            strResults = "11111010";
        }
        else if (charData == '_')
        {
            strResults = "11111011";
        }
        else if (charData == (char)32)
        {
            strResults = "11111100";
        }
        else
        {
            // Any other character returns an empty string and adds no bits to the output.
            strResults = "";
        }
        return strResults;
    }
}
