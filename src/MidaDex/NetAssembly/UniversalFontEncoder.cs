/*
 * Converts text into strings of font letters for several linear barcode symbologies, and formats
 * plain text to print under them. The symbologies are Code 128 (fixed subsets A, B and C, an
 * automatic subset switcher and a wrapper that forces FNC1), Interleaved 2 of 5, POSTNET, PLANET,
 * Code 39, MSI and Codabar. Each encoder filters or maps the input characters, computes the
 * symbology's check value where the symbology has one, looks up a pattern per symbol in a local
 * table, and adds fixed start and stop letters. The Code 128 methods map each symbol value
 * straight to a three-letter string. The other encoders read pairs of n/w pattern elements and
 * emit one letter per pair, from a letter set chosen by N_Dimension. Every method uses the
 * instance fields as scratch. Three methods expand tilde escapes with the same loop, and that loop
 * calls MODU10 to produce the digit for the "~m" escape.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace MidaDex.NetAssembly
{
    /// <summary>
    /// Every public method is an instance method that writes the fields below as working storage
    /// and returns a new string, or an object that holds one. One instance therefore carries the
    /// state of only one call at a time, so a call must finish before the next call on the same
    /// instance begins.
    /// </summary>
    public class UniversalFontEncoder
    {
        /// <summary>
        /// wi is the 1-based position that Strings.Mid expects, and most loops advance it. MODU10
        /// declares locals with the same names as these fields, so calling it from inside a tilde
        /// loop leaves the caller's wi and wl unchanged.
        /// </summary>
        private Int32 wi;
        private Int32 wl;
        private Int32 wc;
        /// <summary>
        /// Holds the last computed check value: 0-102 for Code 128, 0-9 for the mod-10 symbologies
        /// and 0-42 for Code 39. Each encoder assigns it before reading it.
        /// </summary>
        private Int32 checkCharacterValue;
        /// <summary>
        /// In the "~m" escape this is the count of preceding characters to check. In Code 39 and
        /// Codabar it is the table index of the current character, where 99 means the character has
        /// no entry and is skipped.
        /// </summary>
        private Int32 wd;
        /// <summary>
        /// Receives the MODU10 digit in the tilde loops before that digit is turned into a
        /// character by adding 48.
        /// </summary>
        private Int32 wf;
        /// <summary>
        /// Holds a character code: the three-digit value of a "~NNN" escape, the current character
        /// in Code 39, or, in MidaDex_Uni_C128HR, first the character and then the two-digit prefix
        /// that follows an FNC1 character.
        /// </summary>
        private Int32 wh;
        /// <summary>
        /// Holds the first character code in MidaDex_Uni_C128, where it decides the start subset,
        /// and the current digit in the Interleaved 2 of 5 checksum.
        /// </summary>
        private Int32 wm;
        /// <summary>
        /// Used only by MidaDex_Uni_C128c, where it counts digit pairs starting at 1, because that
        /// loop moves two characters per pass.
        /// </summary>
        private Int32 Weight;
        /// <summary>
        /// Holds the code of the character being processed, before or after the Code 128
        /// transformation.
        /// </summary>
        private Int32 AscChr;
        /// <summary>
        /// PosCont scans forward through a run of digits. NumCont alternates 3 and 1 on each digit,
        /// so its final value tells whether the run length is odd.
        /// </summary>
        private Int32 PosCont;
        private Int32 NumCont;
        private Int32 Flag;
        /// <summary>
        /// Weighted sums can exceed Int32 for long inputs in principle, so the sum is kept as long
        /// and reduced with % only at the end.
        /// </summary>
        private long checksum;
        private long wp;
        /// <summary>
        /// Collects the three-letter table strings for the data and check symbols. The Code 128
        /// methods reset it at entry, so it never carries over from a previous call.
        /// </summary>
        private string code128Letters;
        /// <summary>
        /// Holds one of the three start strings ("EDB", "EBD", "EBJ"), which are the table entries
        /// for values 103, 104 and 105. Its value also decides the checksum seed.
        /// </summary>
        private string startLetters;
        private string wkText;
        /// <summary>
        /// Collects the digits filtered from the input in several methods. Code 39 and Codabar
        /// reuse it as a two-character slice of a pattern.
        /// </summary>
        private string AccNumeric;
        private string ConvertedData;
        /// <summary>
        /// Tracks the active Code 128 subset ("A", "B" or "C") while characters are translated, so
        /// switch characters are inserted only when the subset changes.
        /// </summary>
        private string AccCurrSubset;
        /// <summary>
        /// Keeps the tilde-expanded source text in MidaDex_Uni_C128 while DataToEncode is reused as
        /// the output buffer.
        /// </summary>
        private string wSC128_Data;
        private string StrText;
        private string bch;
        /// <summary>
        /// Accumulates the pattern letters in the width-ratio encoders before start and stop
        /// letters are added around them.
        /// </summary>
        private string hold_data;
        /// <summary>
        /// The Code 39 pattern for the current character. It keeps its value between loop passes
        /// and is replaced when a check character is encoded.
        /// </summary>
        private string C39_curN_pattern;

        public UniversalFontEncoder()
        {
        }

        // MidaDex_Uni_C128a
        ///   <summary>
        /// Encode data using Universal Font Standard Code 128 Function and return a string
        /// </summary>
        /// <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        /// <returns>String</returns>
        public string MidaDex_Uni_C128a(string DataToEncode)
        {

            // Uses fixed subset A: the start symbol seeds both the output and the checksum with
            // 103, and then every character becomes value code minus 32. Empty input therefore
            // gives start + entry 0 (because 103 % 103 = 0) + the stop string.
            code128Letters = "";

            // Has 106 entries, indexed by Code 128 symbol value 0-105. The same list is repeated
            // in all four Code 128 methods, so any change must be made in every copy.
            string[] C128_fnc_a = { "EFF", "FEF", "FFE", "BBG", "BCF", "CBF", "BFC", "BGB", "CFB", "FBC", "FCB", "GBB", "AFJ", "BEJ", "BFI", "AJF", "BIF", "BJE", "FJA", "FAJ", "FBI", "EJB", "FIB", "IEI", "IBF", "JAF", "JBE", "IFB", "JEB", "JFA", "EEG", "EGE", "GEE", "ACG", "CAG", "CCE", "AGC", "CEC", "CGA", "ECC", "GAC", "GCA", "AEK", "AGI", "CEI", "AIG", "AKE", "CIE", "IIE", "ECI", "GAI", "EIC", "EKA", "EII", "IAG", "ICE", "KAE", "IEC", "IGA", "KEA", "IMA", "FDA", "OAA", "ABH", "ADF", "BAH", "BDE", "DAF", "DBE", "AFD", "AHB", "BED", "BHA", "DEB", "DFA", "HBA", "FAD", "MIA", "HAB", "CMA", "ABN", "BAN", "BBM", "ANB", "BMB", "BNA", "MBB", "NAB", "NBA", "EEM", "EME", "MEE", "AAO", "ACM", "CAM", "AMC", "AOA", "MAC", "MCA", "AIM", "AMI", "IAM", "MAI", "EDB", "EBD", "EBJ" };

            //**Weighted check digit calculation.
            //First check digit weighting is 1 (Start character)
            checksum = 103;
            // Reads the start symbol at the same value that seeds the checksum, which keeps the
            // two tied to 103.
            code128Letters = C128_fnc_a[Convert.ToInt32(checksum)];

            wl = Strings.Len(DataToEncode);

            // Each value is weighted by its 1-based position, and the seed counts as weight 1. For
            // example, "AB" gives 103 + 33×1 + 34×2 = 204, and 204 % 103 = 101, which selects the
            // check entry.
            for (wi = 1; wi <= wl; ++wi)
            {
                // Code minus 32 is used directly as the table index: space gives 0 and 'A' (65)
                // gives 33. A character below space, or above code 137, falls outside the table
                // and the array lookup throws IndexOutOfRangeException.
                wc = Strings.AscW(Strings.Mid(DataToEncode, wi, 1)) - 32;
                wp = wc * wi;
                checksum = checksum + wp;
                code128Letters = code128Letters + C128_fnc_a[wc];
            }
            // The remainder is always 0-102, so the check lookup always stays inside the table.
            checkCharacterValue = Convert.ToInt32(checksum % 103);
            code128Letters = code128Letters + C128_fnc_a[checkCharacterValue];

            //***Final***
            string symbolLetters = code128Letters + "GIAH";
            // Assigning to the parameter changes only this method's copy of the reference; the
            // caller's string is not affected.
            DataToEncode = "";
            return symbolLetters;
        }
        ///   <summary>
        ///   Encode data using Universal Font Standard Code 128 Function and return a string
        ///   </summary>
        ///   <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        ///   <returns>String</returns>
        public string MidaDex_Uni_C128b(string DataToEncode)
        {

            // VARIABLE
            code128Letters = "";

            // Uses the same table and per-character mapping as MidaDex_Uni_C128a; only the seed
            // and start symbol differ, so lowercase 'a' (97) maps to 65.
            string[] C128_fnc_b = { "EFF", "FEF", "FFE", "BBG", "BCF", "CBF", "BFC", "BGB", "CFB", "FBC", "FCB", "GBB", "AFJ", "BEJ", "BFI", "AJF", "BIF", "BJE", "FJA", "FAJ", "FBI", "EJB", "FIB", "IEI", "IBF", "JAF", "JBE", "IFB", "JEB", "JFA", "EEG", "EGE", "GEE", "ACG", "CAG", "CCE", "AGC", "CEC", "CGA", "ECC", "GAC", "GCA", "AEK", "AGI", "CEI", "AIG", "AKE", "CIE", "IIE", "ECI", "GAI", "EIC", "EKA", "EII", "IAG", "ICE", "KAE", "IEC", "IGA", "KEA", "IMA", "FDA", "OAA", "ABH", "ADF", "BAH", "BDE", "DAF", "DBE", "AFD", "AHB", "BED", "BHA", "DEB", "DFA", "HBA", "FAD", "MIA", "HAB", "CMA", "ABN", "BAN", "BBM", "ANB", "BMB", "BNA", "MBB", "NAB", "NBA", "EEM", "EME", "MEE", "AAO", "ACM", "CAM", "AMC", "AOA", "MAC", "MCA", "AIM", "AMI", "IAM", "MAI", "EDB", "EBD", "EBJ" };

            //**Weighted check digit calculation.
            //First check digit weighting is 1 (Start character)
            checksum = 104;
            // Index 104 gives the start entry "EBD", the same value used to seed the checksum.
            code128Letters = C128_fnc_b[Convert.ToInt32(checksum)];

            wl = Strings.Len(DataToEncode);
            // Example: "AB" gives 104 + 33×1 + 34×2 = 205, and 205 % 103 = 102, so the check
            // symbol is table entry 102.
            for (wi = 1; wi <= wl; ++wi)
            {
                wc = Strings.AscW(Strings.Mid(DataToEncode, wi, 1)) - 32;
                wp = wc * wi;
                checksum = checksum + wp;
                code128Letters = code128Letters + C128_fnc_b[wc];
            }
            checkCharacterValue = Convert.ToInt32(checksum % 103);
            code128Letters = code128Letters + C128_fnc_b[checkCharacterValue];

            //***Final***
            string symbolLetters = code128Letters + "GIAH";
            DataToEncode = "";
            return symbolLetters;
        }

        ///   <summary>
        ///   Encode data using Universal Font Standard Code 128 Function and return a string
        ///   </summary>  
        ///   <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        ///   <returns>String</returns>
        public string MidaDex_Uni_C128c(string DataToEncode)
        {

            // VARIABLES
            code128Letters = "";
            // The field may still hold digits from an earlier call, so it is cleared before
            // filtering.
            AccNumeric = "";

            // Pairs of digits 00-99 index this table directly, and the three start symbols sit at
            // 103-105.
            string[] C128_fnc_c = { "EFF", "FEF", "FFE", "BBG", "BCF", "CBF", "BFC", "BGB", "CFB", "FBC", "FCB", "GBB", "AFJ", "BEJ", "BFI", "AJF", "BIF", "BJE", "FJA", "FAJ", "FBI", "EJB", "FIB", "IEI", "IBF", "JAF", "JBE", "IFB", "JEB", "JFA", "EEG", "EGE", "GEE", "ACG", "CAG", "CCE", "AGC", "CEC", "CGA", "ECC", "GAC", "GCA", "AEK", "AGI", "CEI", "AIG", "AKE", "CIE", "IIE", "ECI", "GAI", "EIC", "EKA", "EII", "IAG", "ICE", "KAE", "IEC", "IGA", "KEA", "IMA", "FDA", "OAA", "ABH", "ADF", "BAH", "BDE", "DAF", "DBE", "AFD", "AHB", "BED", "BHA", "DEB", "DFA", "HBA", "FAD", "MIA", "HAB", "CMA", "ABN", "BAN", "BBM", "ANB", "BMB", "BNA", "MBB", "NAB", "NBA", "EEM", "EME", "MEE", "AAO", "ACM", "CAM", "AMC", "AOA", "MAC", "MCA", "AIM", "AMI", "IAM", "MAI", "EDB", "EBD", "EBJ" };

            //Remove all non numeric characters
            wl = Strings.Len(DataToEncode);
            // Keeps only the characters that IsNumeric accepts one at a time; for example, "12-34"
            // becomes "1234".
            for (wi = 1; wi <= wl; ++wi)
            {
                if (Information.IsNumeric(Strings.Mid(DataToEncode, wi, 1)))
                {
                    AccNumeric = AccNumeric + Strings.Mid(DataToEncode, wi, 1);
                }
            }
            DataToEncode = AccNumeric;
            // Subset C encodes two digits per symbol, so odd-length data gets a leading zero; for
            // example, "12345" becomes "012345".
            if (Strings.Len(DataToEncode) % 2 == 1)
            {
                DataToEncode = "0" + DataToEncode;
            }

            //**Weighted check digit calculation.
            //First check digit weighting is 1 (Start character)
            checksum = 105;
            // Weight counts pairs, not characters, because wi advances two positions per pass.
            Weight = 1;

            // Entry 105 is the start symbol that matches the 105 seed above.
            code128Letters = C128_fnc_c[105];

            wl = Strings.Len(DataToEncode);
            // Example: "012345" gives 105 + 1×1 + 23×2 + 45×3 = 287, and 287 % 103 = 81. Empty or
            // all-non-numeric input skips this loop, so the check value is 105 % 103 = 2.
            for (wi = 1; wi <= wl; ++wi)
            {
                // The padding above guarantees that a two-character slice always exists here, and
                // its value 0-99 is the symbol value itself.
                Int32 wPair = Convert.ToInt32(Strings.Mid(DataToEncode, wi, 2));
                code128Letters = code128Letters + C128_fnc_c[wPair];
                wp = wPair * Weight;
                checksum = checksum + wp;
                Weight = Weight + 1;
                // This second step, together with ++wi, moves the loop to the next pair.
                wi = wi + 1;
            }
            checkCharacterValue = Convert.ToInt32(checksum % 103);
            code128Letters = code128Letters + C128_fnc_c[checkCharacterValue];

            //***Final***
            string symbolLetters = code128Letters + "GIAH";
            DataToEncode = "";
            return symbolLetters;
        }

        // MidaDex_Uni_UCC128
        ///   <summary>
        ///   Encode data using Universal Font Type C UCC128 Standard and return a string
        ///   </summary>
        ///   <param name="TextToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        ///   <returns>String</returns>
        public string MidaDex_Uni_UCC128(string TextToEncode)
        {

            Int32 wChr = Strings.AscW(Strings.Mid(TextToEncode, 1, 1));
            // Because & binds tighter than |, the test reads "202, or 212 to 218". Any other first
            // character gets 'Ê' (202) added in front, which MidaDex_Uni_C128 treats as FNC1 and
            // as a reason to start in subset C.
            if (!((wChr == 202 | wChr > 211 & wChr < 219)))
            {
                TextToEncode = "Ê" + TextToEncode;
            }

            // Tilde expansion is turned on, so escapes such as "~202" can supply the FNC1 form.
            // Convert.ToString unwraps the object that MidaDex_Uni_C128 returns.
            string strUCC128HR = Convert.ToString(MidaDex_Uni_C128(TextToEncode, true));
            return strUCC128HR;
        }

        // MidaDex_Uni_C128
        ///   <summary>
        ///   Encode data using Universal Font Standard Code 128 Function and return a string
        ///   </summary> 
        ///   <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        ///   <param name="ApplyTilde"> Type Boolean (Optional) - Specifies if ~ will be interpreted. Default is False.</param>
        ///   <returns>String</returns>
        public object MidaDex_Uni_C128(string DataToEncode, bool ApplyTilde = false)
        {

            // Output is built in three parts: startLetters chosen from the first character,
            // code128Letters for the translated body, and a check symbol added at the end.
            code128Letters = "";

            // HANDLE TILDE
            if (ApplyTilde)
            {
                // ConvertedData collects the expanded text. Escapes are read from the raw input
                // and never from text already expanded.
                ConvertedData = "";
                wl = Strings.Len(DataToEncode);
                for (wi = 1; wi <= wl; ++wi)
                {
                    // "~mNN" needs four characters at wi (so wi < wl - 2) and two digits after
                    // "~m". StrComp uses binary compare here, so "~M" is copied as plain text.
                    if (wi < wl - 2 & Strings.StrComp(Strings.Mid(DataToEncode, wi, 2), "~m") == 0 & Information.IsNumeric(Strings.Mid(DataToEncode, wi + 2, 2)))
                    {
                        // wd is the number of characters before the tilde to include in the mod-10
                        // check digit.
                        wd = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(DataToEncode, wi + 2, 2))));
                        // Limits the count to the characters that actually precede the tilde, so
                        // the Mid start position never drops below 1.
                        if (wi - wd < 1)
                            wd = wi - 1;
                        // Example: "1234~m04" at wi = 5 checks Mid(1, 4) = "1234", which yields 8,
                        // so '8' replaces the escape and the result is "12348".
                        wf = MODU10(Strings.Mid(DataToEncode, wi - wd, wd));
                        // Adding 48 turns the digit 0-9 into the character '0'-'9'.
                        ConvertedData = ConvertedData + Convert.ToString(Strings.ChrW(wf + 48));
                        // Together with the loop's ++wi, this skips all four escape characters.
                        wi = wi + 3;
                    }
                    else if (wi < wl - 2 & Strings.StrComp(Strings.Mid(DataToEncode, wi, 1), "~") == 0 & Information.IsNumeric(Strings.Mid(DataToEncode, wi + 1, 3)))
                    {
                        // "~NNN" becomes the character with decimal code NNN; for example, "~202"
                        // becomes 'Ê', the FNC1 marker used below.
                        wh = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(DataToEncode, wi + 1, 3))));
                        ConvertedData = ConvertedData + Strings.ChrW(wh);
                        wi = wi + 3;
                    }
                    else
                    {
                        // Any character that starts no complete escape is copied unchanged,
                        // including a tilde too close to the end.
                        ConvertedData = ConvertedData + Strings.Mid(DataToEncode, wi, 1);
                    }
                }
                // From here on, only the expanded text is encoded.
                DataToEncode = ConvertedData;
            }

            // The source moves to wSC128_Data, and DataToEncode becomes the empty buffer that the
            // translation loop fills.
            wSC128_Data = DataToEncode;
            DataToEncode = "";

            // The same 106-entry table as the fixed-subset methods. Its entries 103-105 equal the
            // three start strings chosen below.
            string[] C128_fnc_c = { "EFF", "FEF", "FFE", "BBG", "BCF", "CBF", "BFC", "BGB", "CFB", "FBC", "FCB", "GBB", "AFJ", "BEJ", "BFI", "AJF", "BIF", "BJE", "FJA", "FAJ", "FBI", "EJB", "FIB", "IEI", "IBF", "JAF", "JBE", "IFB", "JEB", "JFA", "EEG", "EGE", "GEE", "ACG", "CAG", "CCE", "AGC", "CEC", "CGA", "ECC", "GAC", "GCA", "AEK", "AGI", "CEI", "AIG", "AKE", "CIE", "IIE", "ECI", "GAI", "EIC", "EKA", "EII", "IAG", "ICE", "KAE", "IEC", "IGA", "KEA", "IMA", "FDA", "OAA", "ABH", "ADF", "BAH", "BDE", "DAF", "DBE", "AFD", "AHB", "BED", "BHA", "DEB", "DFA", "HBA", "FAD", "MIA", "HAB", "CMA", "ABN", "BAN", "BBM", "ANB", "BMB", "BNA", "MBB", "NAB", "NBA", "EEM", "EME", "MEE", "AAO", "ACM", "CAM", "AMC", "AOA", "MAC", "MCA", "AIM", "AMI", "IAM", "MAI", "EDB", "EBD", "EBJ" };

            //**Start character processing before encoding. No check digit with this
            wl = Strings.Len(wSC128_Data);

            // The first character decides the start subset. Because the tests run in order and
            // later matches override earlier ones, a leading run of four numeric characters, or
            // codes 202 and above 211, force start C.
            wm = Strings.AscW(Strings.Mid(wSC128_Data, 1, 1));
            if (wm < 32)
            {
                startLetters = "EDB";
            }
            if (wm > 31 & wm < 127)
            {
                startLetters = "EBD";
            }
            if (wm == 197)
            {
                startLetters = "EBD";
            }
            // wl > 3 ensures that the four-character slice exists. For example, "1234AB" starts in
            // C, while "123AB" starts in B.
            if (wl > 3 & Information.IsNumeric(Strings.Mid(wSC128_Data, 1, 4)))
            {
                startLetters = "EBJ";
            }
            if (wm == 202)
            {
                startLetters = "EBJ";
            }
            if (wm > 211)
            {
                startLetters = "EBJ";
            }
            // Sets the working subset to match the chosen start symbol, so the first data
            // character inserts a switch only when it needs a different subset.
            if (Strings.StrComp(startLetters, "EDB") == 0)
            {
                AccCurrSubset = "A";
            }
            if (Strings.StrComp(startLetters, "EBD") == 0)
            {
                AccCurrSubset = "B";
            }
            if (Strings.StrComp(startLetters, "EBJ") == 0)
            {
                AccCurrSubset = "C";
            }

            // The start character is kept in startLetters, outside DataToEncode. Its value enters the
            // checksum only as its initial value (103, 104 or 105), with weight 1.
            for (wi = 1; wi <= wl; ++wi)
            {
                // Each character falls into one branch: FNC1 range, 197, digit pair, subset A, or
                // subset B. Codes that match none of them (127-196 except 197, and 219 and above)
                // produce no output.
                AscChr = Strings.AscW(Strings.Mid(wSC128_Data, wi, 1));
                // Codes 202-218 all become the single 'Ê' (202). The explicit-length markers
                // 212-218 are kept apart only by MidaDex_Uni_C128HR.
                if (AscChr > 201 & AscChr < 219) // FNC1
                {
                    DataToEncode = DataToEncode + "Ê";
                }
                else if (AscChr == 197)
                {
                    // Code 197 has no meaning inside subset C, so 'È' is emitted first and the
                    // subset becomes B.
                    if (Strings.StrComp(AccCurrSubset, "C") == 0)
                    {
                        DataToEncode = DataToEncode + "È";
                        AccCurrSubset = "B";
                    }
                    // 'Å' is carried into the output, where the checksum loop gives it value 197 -
                    // 100 = 97.
                    DataToEncode = DataToEncode + "Å"; // FNC4
                }
                else if (wi < wl - 2 & Information.IsNumeric(Strings.Mid(wSC128_Data, wi, 1)) & Information.IsNumeric(Strings.Mid(wSC128_Data, wi + 1, 1)) & Information.IsNumeric(Strings.Mid(wSC128_Data, wi, 4)) | wi < wl & Information.IsNumeric(Strings.Mid(wSC128_Data, wi, 1)) & Information.IsNumeric(Strings.Mid(wSC128_Data, wi + 1, 1)) & Strings.StrComp(AccCurrSubset, "C") == 0)
                {
                    // numeric
                    if (Strings.StrComp(AccCurrSubset, "C") != 0)
                    {
                        // This branch is entered only when four digits lie ahead (or two digits
                        // while already in C). The run length then decides parity: NumCont ends at
                        // 1 after an odd count and at 3 after an even count.
                        PosCont = wi;
                        NumCont = 3;
                        while (PosCont <= wl & Information.IsNumeric(Strings.Mid(wSC128_Data, PosCont, 1)))
                        {
                            NumCont = 4 - NumCont;
                            PosCont = PosCont + 1;
                        }
                        // For an odd run, the first digit goes out in the current subset so that
                        // the remaining digits pair exactly. For example, "A12345" emits '1', then
                        // 'Ç', then the pairs 23 and 45.
                        if (NumCont == 1)
                        {
                            DataToEncode = DataToEncode + Convert.ToString(Strings.ChrW(AscChr));
                            wi = wi + 1;
                        }
                    }
                    if (Strings.StrComp(AccCurrSubset, "C") != 0)
                    {
                        // 'Ç' (199) is the switch into subset C; the checksum loop turns it into
                        // value 99.
                        DataToEncode = DataToEncode + "Ç";
                    }
                    AccCurrSubset = "C";
                    // The two digits are read as one number 0-99.
                    wkText = Strings.Mid(wSC128_Data, wi, 2);
                    wc = Convert.ToInt32(Math.Round(Conversion.Val(wkText)));
                    // The pair is stored as code value+32, so the checksum loop recovers it with -
                    // 32. For example, "23" is stored as code 55 ('7') and read back as 23.
                    DataToEncode = DataToEncode + Convert.ToString(Strings.ChrW(Convert.ToInt32(wc + 32)));
                    wi = wi + 1;
                }
                // chars
                else if (wi <= wl & (Strings.AscW(Strings.Mid(wSC128_Data, wi, 1)) < 32 | Strings.StrComp(AccCurrSubset, "A") == 0 & (Strings.AscW(Strings.Mid(wSC128_Data, wi, 1)) > 32 & Strings.AscW(Strings.Mid(wSC128_Data, wi, 1)) < 96)))
                {
                    // Subset A is used for control characters, and for codes 33-95 when already in
                    // A, so uppercase text after a control character does not keep switching back
                    // to B.
                    if (Strings.StrComp(AccCurrSubset, "A") != 0)
                    {
                        DataToEncode = DataToEncode + "É";
                    }
                    AccCurrSubset = "A";
                    AscChr = Strings.AscW(Strings.Mid(wSC128_Data, wi, 1));
                    if (AscChr < 32)
                    {
                        // A control code gets 96 added so that code minus 32 gives its subset A
                        // value. For example, tab (9) becomes 105, and 105 - 32 = 73.
                        DataToEncode = DataToEncode + Convert.ToString(Strings.ChrW(AscChr + 96));
                    }
                    else if (AscChr > 32)
                    {
                        DataToEncode = DataToEncode + Convert.ToString(Strings.ChrW(AscChr));
                    }

                }
                else if (wi <= wl & (Strings.AscW(Strings.Mid(wSC128_Data, wi, 1)) > 31 & Strings.AscW(Strings.Mid(wSC128_Data, wi, 1)) < 127))
                {
                    // Printable ASCII 32-126 that did not stay in A is emitted in B. 'È' (200) is
                    // inserted only when the subset changes.
                    if (Strings.StrComp(AccCurrSubset, "B") != 0)
                    {
                        DataToEncode = DataToEncode + "È";
                    }

                    AccCurrSubset = "B";
                    AscChr = Strings.AscW(Strings.Mid(wSC128_Data, wi, 1));

                    DataToEncode = DataToEncode + Convert.ToString(Strings.ChrW(AscChr));
                }
            }

            //**Weighted check digit calculation.
            if (Strings.StrComp(startLetters, "EDB") == 0)
            {
                // The seed is the start value with weight 1, so the start symbol itself never
                // appears in the loop below.
                checksum = 103;
            }
            if (Strings.StrComp(startLetters, "EBD") == 0)
            {
                checksum = 104;
            }
            if (Strings.StrComp(startLetters, "EBJ") == 0)
            {
                checksum = 105;
            }
            // Length is taken again from the translated text, which can be longer or shorter than
            // the source because of switches and digit pairs.
            wl = Strings.Len(DataToEncode);

            // Example: "12345678" starts in C with no switch, giving 105 + 12×1 + 34×2 + 56×3 +
            // 78×4 = 665, and 665 % 103 = 47.
            for (wi = 1; wi <= wl; ++wi)
            {
                AscChr = Strings.AscW(Strings.Mid(DataToEncode, wi, 1));
                // Below 135, value = code - 32. This covers printable text, shifted control codes
                // and stored digit pairs.
                if (AscChr < 135)
                {
                    wc = AscChr - 32;
                }
                // From 135 up, value = code - 100: 'Ç' 199 → 99, 'È' 200 → 100, 'É' 201 → 101, 'Ê'
                // 202 → 102, 'Å' 197 → 97.
                if (AscChr > 134)
                {
                    wc = AscChr - 100;
                }
                // Code 194 is caught by the test above and then overridden to value 0.
                if (AscChr == 194)
                {
                    wc = 0;
                }
                code128Letters = code128Letters + C128_fnc_c[wc];
                // Weights follow positions in the translated text, so switch characters count
                // toward the checksum like data.
                wp = wc * wi;
                checksum = checksum + wp;
            }
            // The stop string is added last, after the check symbol taken from entry 0-102.
            checkCharacterValue = Convert.ToInt32(checksum % 103);
            DataToEncode = "";

            //***Final***
            string symbolLetters = startLetters + code128Letters + C128_fnc_c[checkCharacterValue] + "GIAH";
            return symbolLetters;
        }

        // MidaDex_Uni_C128HR
        ///   <summary>
        ///   Function to Convert data in readable format for Universal Code 128 barcodes
        ///   </summary> 
        ///   <param name="DataToFormat"> Type String (Required) - Specifies the string to be formatted.</param>
        ///   <param name="ApplyTilde"> Type Boolean (Optional) - Specifies if ~ will be interpreted. Default is True.</param>
        ///   <returns>Object</returns>
        public object MidaDex_Uni_C128HR(string DataToFormat, bool ApplyTilde = true)
        {

            // VARIABLES        
            StrText = DataToFormat;
            object Result;

            // HANDLE TILDE
            if (ApplyTilde)
            {
                // This tilde expansion behaves exactly like the one in MidaDex_Uni_C128, so "~m"
                // digits and "~NNN" characters appear in the readable text as well.
                ConvertedData = "";
                wl = Strings.Len(StrText);
                for (wi = 1; wi <= wl; ++wi)
                {
                    if (wi < wl - 2 & Strings.StrComp(Strings.Mid(StrText, wi, 2), "~m") == 0 & Information.IsNumeric(Strings.Mid(StrText, wi + 2, 2)))
                    {
                        wd = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(StrText, wi + 2, 2))));
                        if (wi - wd < 1)
                            wd = wi - 1;
                        wf = MODU10(Strings.Mid(StrText, wi - wd, wd));
                        ConvertedData = ConvertedData + Convert.ToString(Strings.ChrW(wf + 48));
                        wi = wi + 3;
                    }
                    else if (wi < wl - 2 & Strings.StrComp(Strings.Mid(StrText, wi, 1), "~") == 0 & Information.IsNumeric(Strings.Mid(StrText, wi + 1, 3)))
                    {
                        wh = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(StrText, wi + 1, 3))));
                        ConvertedData = ConvertedData + Strings.ChrW(wh);
                        wi = wi + 3;
                    }
                    else
                    {
                        ConvertedData = ConvertedData + Strings.Mid(StrText, wi, 1);
                    }
                }
                StrText = ConvertedData;
            }

            // The expanded text replaces the input, and the shared fields are cleared before
            // formatting.
            DataToFormat = StrText;
            StrText = "";
            ConvertedData = "";

            // BCHR collects the readable text: application identifiers are wrapped as " (xx) ",
            // switch and control characters become spaces or are dropped, and printable ASCII
            // passes through.
            string BCHR = "";
            wl = Strings.Len(DataToFormat);
            for (wi = 1; wi <= wl; ++wi)
            {
                // Flag is set to 0 at the start of every character, so within one pass it shows
                // only whether an identifier branch has fired.
                Flag = 0;
                wh = Strings.AscW(Strings.Mid(DataToFormat, wi, 1));
                // An FNC1-type character (202, or 212-218) is treated as the start of an
                // application identifier only when at least three characters follow it.
                if (wi < wl - 2 & (wh == 202 | wh > 211 & wh < 219))
                {
                    // When two digits follow, wh is replaced with that prefix, which decides the
                    // identifier length in the fallback branches below.
                    if (Information.IsNumeric(Strings.Mid(DataToFormat, wi + 1, 1)) & Information.IsNumeric(Strings.Mid(DataToFormat, wi + 2, 1)))
                    {
                        wkText = Strings.Mid(DataToFormat, wi + 1, 2);
                        wh = Convert.ToInt32(wkText);
                    }
                    else
                    {
                        // Any non-numeric prefix is treated as 81, which falls into the
                        // four-character branch.
                        wh = 81;
                    }
                    //**Start tag***
                    if (Flag == 0 & Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) == 212)
                    {
                        // Codes 212-218 state the identifier length directly, from 2 to 8
                        // characters. The test reads the character again because wh now holds the
                        // prefix. Each length guard ensures that the identifier fits before the
                        // end of the text.
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 2) + ") ";
                        wi = wi + 2;
                        Flag = 1;
                    }
                    //GS1-128
                    else if (wi < wl - 3 & Flag == 0 & Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) == 213)
                    {
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 3) + ") ";
                        wi = wi + 3;
                        Flag = 1;
                    }
                    else if (wi < wl - 4 & Flag == 0 & Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) == 214)
                    {
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 4) + ") ";
                        wi = wi + 4;
                        Flag = 1;
                    }
                    else if (wi < wl - 5 & Flag == 0 & Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) == 215)
                    {
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 5) + ") ";
                        wi = wi + 5;
                        Flag = 1;
                    }
                    else if (wi < wl - 6 & Flag == 0 & Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) == 216)
                    {
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 6) + ") ";
                        wi = wi + 6;
                        Flag = 1;
                    }
                    else if (wi < wl - 7 & Flag == 0 & Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) == 217)
                    {
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 7) + ") ";
                        wi = wi + 7;
                        Flag = 1;
                    }
                    else if (wi < wl - 8 & Flag == 0 & Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) == 218)
                    {
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 8) + ") ";
                        wi = wi + 8;
                        Flag = 1;
                    }
                    else if (wi < wl - 4 & Flag == 0 & (wh <= 81 & wh >= 80 | wh <= 34 & wh >= 31))//  long number at the end
                    {
                        // With an 'Ê' marker, prefixes 80-81 and 31-34 take four characters. For
                        // example, "Ê3103000123" becomes " (3103) 000123".
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 4) + ") ";
                        wi = wi + 4;
                        Flag = 1;
                    }
                    else if (wi < wl - 3 & Flag == 0 & (wh <= 49 & wh >= 40 | wh <= 25 & wh >= 23))// long numbers in the middle
                    {
                        // Prefixes 40-49 and 23-25 take three characters. For example, "Ê400ABC"
                        // becomes " (400) ABC".
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 3) + ") ";
                        wi = wi + 3;
                        Flag = 1;
                    }
                    else if (wh <= 30 & Flag == 0 & wh >= 0 | wh <= 99 & wh >= 90)//**Numeric**   
                    {
                        // Prefixes 00-30 and 90-99 take two characters. For example,
                        // "Ê0112345678901231" becomes " (01) 12345678901231".
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 2) + ") ";
                        wi = wi + 2;
                        Flag = 1;
                    }
                    //***Chars***                        
                    else if (wi < wl - 4 & Flag == 0)
                    {
                        // Any other prefix takes four characters. If no branch fires because the
                        // text is too short, the marker produces nothing and the following digits
                        // are copied as plain text.
                        BCHR = BCHR + " (" + Strings.Mid(DataToFormat, wi + 1, 4) + ") ";
                        wi = wi + 4;
                        Flag = 1;
                    }
                }
                else if (Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) == 197)
                {
                    // Code 197 becomes a single space.
                    BCHR = BCHR + " ";
                }
                else if (Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) < 32)
                {
                    BCHR = BCHR + " ";
                }
                else if (Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) > 31 & Strings.AscW(Strings.Mid(DataToFormat, wi, 1)) < 128)
                {
                    // Printable codes 32-127 are copied. Codes 128 and above that reach here, such
                    // as the switch characters 'Ç' and 'È' or a marker too near the end, are
                    // dropped.
                    BCHR = BCHR + Strings.Mid(DataToFormat, wi, 1);
                }
            }

            DataToFormat = "";
            // The text is returned inside an object, so callers must convert it back to a string.
            Result = BCHR;
            return Result;
        }

        // MidaDex_Uni_SpliceText
        ///   <summary>
        ///   Function for spliting an string at a specific legnth
        ///   </summary> 
        ///   <param name="DataToFormat"> Type String (Required) - Specifies the string to be formatted.</param>
        ///   <param name="SpacingNumber"> Type Int32 (Optional) - Specifies the spacing number. Default is 4</param>
        ///   <param name="ApplyTilde"> Type Boolean (Optional) - Specifies if ~ will be interpreted.Default is False.</param>
        ///   <returns>String</returns>
        public string MidaDex_Uni_SpliceText(string DataToFormat, Int32 SpacingNumber = 4, bool ApplyTilde = false)
        {

            string Result;

            // HANDLE TILDE
            if (ApplyTilde)
            {
                // When ApplyTilde is true, the text goes through the same escape expansion as the
                // encoders, so the spaced text matches the encoded data.
                StrText = DataToFormat;
                DataToFormat = "";
                ConvertedData = "";
                wl = Strings.Len(StrText);
                for (wi = 1; wi <= wl; ++wi)
                {
                    if (wi < wl - 2 & Strings.StrComp(Strings.Mid(StrText, wi, 2), "~m") == 0 & Information.IsNumeric(Strings.Mid(StrText, wi + 2, 2)))
                    {
                        wd = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(StrText, wi + 2, 2))));
                        if (wi - wd < 1)
                            wd = wi - 1;
                        wf = MODU10(Strings.Mid(StrText, wi - wd, wd));
                        ConvertedData = ConvertedData + Convert.ToString(Strings.ChrW(wf + 48));
                        wi = wi + 3;
                    }
                    else if (wi < wl - 2 & Strings.StrComp(Strings.Mid(StrText, wi, 1), "~") == 0 & Information.IsNumeric(Strings.Mid(StrText, wi + 1, 3)))
                    {
                        wh = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(StrText, wi + 1, 3))));
                        ConvertedData = ConvertedData + Strings.ChrW(wh);
                        wi = wi + 3;
                    }
                    else
                    {
                        ConvertedData = ConvertedData + Strings.Mid(StrText, wi, 1);
                    }
                }
                DataToFormat = ConvertedData;
                StrText = "";
            }

            // bch collects the printable characters, with a space inserted after each group.
            bch = "";

            wl = Strings.Len(DataToFormat);
            // wz counts only the characters kept, so groups are measured in printed characters.
            Int32 wz = 0;
            for (wi = 1; wi <= wl; ++wi)
            {
                AscChr = Strings.AscW(Strings.Mid(DataToFormat, wi, 1));
                // Only codes 32-127 are kept, so switch and control characters do not take up
                // group positions.
                if (AscChr > 31 & AscChr < 128)
                {
                    bch = bch + Strings.Mid(DataToFormat, wi, 1);
                    wz = wz + 1;
                }
                // The test runs on every position, so a full final group also gets a trailing
                // space: "ABCDEFGH" with 4 gives "ABCD EFGH ". A SpacingNumber of 0 throws
                // DivideByZeroException.
                if (wz % SpacingNumber == 0)
                {
                    bch = bch + " ";
                }
            }
            Result = bch;
            return Result;
        }
        // MidaDex_Uni_I2of5
        /// <summary>
        /// Encode data using Universal Font Standard INTERLEAVED 2 OF 5 Function and return a string
        /// </summary>
        /// <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        /// <param name="N_Dimension"> Type Double (Optional) - Specifies the N Dimesion for the barcode to be encoded (Wide Bar). Default is 2.</param>
        /// <param name="IncludeCheckDigit"> Type Boolean (Optional) - Specifies if the barcode will be encoded with check digit.Default is false.</param>
        /// <returns>String</returns>
        public string MidaDex_Uni_I2of5(string DataToEncode, double N_Dimension = 2, bool IncludeCheckDigit = false)
        {

            // VARIABLES
            string I2of5_curN_pattern = "";
            // These fields may hold output from an earlier call, so they are cleared first.
            StrText = "";
            hold_data = "";
            AccNumeric = "";

            // Doubles are compared exactly, so only 3 and 2.5 are kept and any other value, such
            // as 2.4, becomes 2.
            if (N_Dimension != 3 & N_Dimension != 2.5)
            {
                N_Dimension = 2;
            }
            // removes all  none number chars
            string[] ILV_pattern = { "nnwwn", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "nwnwn" };
            // Only digits are encoded, so separators such as "12-34" simply vanish.
            wl = Strings.Len(DataToEncode);
            for (wi = 1; wi <= wl; ++wi)
            {
                if (Information.IsNumeric(Strings.Mid(DataToEncode, wi, 1)))
                {
                    AccNumeric = AccNumeric + Strings.Mid(DataToEncode, wi, 1);
                }
            }
            DataToEncode = AccNumeric;
            // Weights alternate 3, 1, 3, … starting from the rightmost digit.
            Int32 wWeight = 3;
            checksum = 0;
            wl = Strings.Len(DataToEncode);
            // Example: "1234" gives 4×3 + 3×1 + 2×3 + 1×1 = 22. Then 22 % 10 = 2, so the check
            // digit is 10 - 2 = 8.
            for (wi = wl; wi >= 1; --wi)
            {
                wm = Convert.ToInt32(Strings.Mid(DataToEncode, wi, 1));
                checksum = checksum + wm * wWeight;
                wWeight = 4 - wWeight;
            }
            // wi is reused here for the remainder; it is safe because the next loop assigns wi
            // again.
            wi = Convert.ToInt32(checksum % 10);
            if (wi != 0)
            {
                checkCharacterValue = 10 - wi;
            }
            else
            {
                checkCharacterValue = 0;
            }
            // The check digit is always computed but is appended only on request, and always
            // before padding.
            if (IncludeCheckDigit)
            {
                DataToEncode = DataToEncode + Convert.ToString(checkCharacterValue);
            }
            // Digits are encoded in pairs, so an odd count gets a leading zero: "1234" plus check
            // 8 becomes "12348", then "012348".
            if (Strings.Len(DataToEncode) % 2 == 1)
            {
                DataToEncode = "0" + DataToEncode;
            }

            wl = Strings.Len(DataToEncode);

            // Each pass consumes two digits. The padding above guarantees that wi + 1 always
            // exists.
            for (wi = 1; wi <= wl; ++wi)
            {
                // These local strings hide the integer fields of the same name. wh holds the
                // pattern of the first digit of the pair and wf the pattern of the second.
                string wh = ILV_pattern[Strings.Asc(Strings.Mid(DataToEncode, wi, 1)) - 48];
                string wf = ILV_pattern[Strings.Asc(Strings.Mid(DataToEncode, wi + 1, 1)) - 48];

                I2of5_curN_pattern = "";
                // Encode barcode to user input data
                if (N_Dimension == 3)
                {
                    // Each of the five positions combines the element from the first digit with
                    // the element from the second into one letter: nn→A, nw→C, wn→I, ww→K at ratio
                    // 3.
                    for (Int32 wj = 1; wj <= 5; ++wj)
                    {
                        I2of5_curN_pattern = Strings.Mid(wh, wj, 1) + Strings.Mid(wf, wj, 1);
                        string wc = I2of5_curN_pattern;
                        if (Strings.StrComp(wc, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wc, "nw") == 0)
                        {
                            hold_data = hold_data + "C";
                        }
                        else if (Strings.StrComp(wc, "wn") == 0)
                        {
                            hold_data = hold_data + "I";
                        }
                        else if (Strings.StrComp(wc, "ww") == 0)
                        {
                            hold_data = hold_data + "K";
                        }
                    }
                }

                // At ratio 2.5 the same four pairs map to W, X, Y and Z.
                if (N_Dimension == 2.5)
                {
                    for (Int32 wj = 1; wj <= 5; ++wj)
                    {
                        I2of5_curN_pattern = Strings.Mid(wh, wj, 1) + Strings.Mid(wf, wj, 1);
                        string wb = I2of5_curN_pattern;
                        if (Strings.StrComp(wb, "nn") == 0)
                        {
                            hold_data = hold_data + "W";
                        }
                        else if (Strings.StrComp(wb, "nw") == 0)
                        {
                            hold_data = hold_data + "X";
                        }
                        else if (Strings.StrComp(wb, "wn") == 0)
                        {
                            hold_data = hold_data + "Y";
                        }
                        else if (Strings.StrComp(wb, "ww") == 0)
                        {
                            hold_data = hold_data + "Z";
                        }
                    }
                }

                // At ratio 2 the pairs map to A, B, E and F. Each digit pair therefore yields five
                // letters in every ratio.
                if (N_Dimension == 2)
                {
                    for (Int32 wj = 1; wj <= 5; ++wj)
                    {
                        I2of5_curN_pattern = Strings.Mid(wh, wj, 1) + Strings.Mid(wf, wj, 1);
                        string wa = I2of5_curN_pattern;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "B";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "E";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "F";
                        }
                    }
                }
                // Together with ++wi, this moves the loop to the next pair.
                wi = wi + 1;
            }

            // Each ratio adds its own two-letter start and stop around the body. For ratio 2,
            // "012348" becomes "AA" + 15 letters + "EA".
            if (N_Dimension == 3)
            {
                StrText = "AA" + hold_data + "IA";
            }
            if (N_Dimension == 2.5)
            {
                StrText = "WW" + hold_data + "YW";
            }
            if (N_Dimension == 2)
            {
                StrText = "AA" + hold_data + "EA";
            }

            return StrText;
        }

        // MidaDex_Uni_Postnet
        /// <summary>
        /// Encode data using Universal Font Standard POSTNET Function and return a string
        /// </summary>
        /// <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        /// <param name="IncludeCheckDigit"> Type Boolean (Optional) - Specifies if the barcode will be encoded with check digit.Default is true.</param>
        /// <returns>String</returns>
        public string MidaDex_Uni_Postnet(string DataToEncode, bool IncludeCheckDigit = true)
        {

            // VARIABLES
            string post_ln = "";
            // The check sum is kept in the local mod rather than the shared checksum field.
            AccNumeric = "";
            long mod = 0;

            // Ten entries, one three-letter string per digit 0-9, indexed by the digit's value.
            string[] Postnet_fnc = { "mjo", "jkn", "jln", "jmo", "kjn", "kko", "klo", "ljn", "lko", "llo" };
            wl = Strings.Len(DataToEncode);
            for (wi = 1; wi <= wl; ++wi)
            {
                if (Information.IsNumeric(Strings.Mid(DataToEncode, wi, 1)))
                {
                    AccNumeric = AccNumeric + Strings.Mid(DataToEncode, wi, 1);
                }
            }

            DataToEncode = AccNumeric;
            wl = Strings.Len(DataToEncode);
            for (wi = 1; wi <= wl; ++wi)
            {
                // Val of a single filtered digit gives 0-9, so the index always stays inside the
                // table.
                wc = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(DataToEncode, wi, 1))));
                post_ln = post_ln + Postnet_fnc[wc];
                mod = mod + wc;
            }
            // Example: "12345" sums to 15, so 15 % 10 = 5 and the check digit is 10 - 5 = 5. A sum
            // ending in 0 gives check 0.
            wi = Convert.ToInt32(mod % 10);
            if (wi != 0)
            {
                checkCharacterValue = 10 - wi;
            }
            else
            {
                checkCharacterValue = 0;
            }
            if (IncludeCheckDigit)
            {
                post_ln = post_ln + Postnet_fnc[checkCharacterValue];
            }

            // A single "n" is added at each end, around the digit strings and the optional check
            // string.
            StrText = "n" + post_ln + "n";
            DataToEncode = "";
            return StrText;
        }


        // MidaDex_Uni_Planet
        /// <summary>
        /// Encode data using Universal Font Standard PLANET Function and return a string
        /// </summary>
        /// <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        /// <param name="IncludeCheckDigit"> Type Boolean (Optional) - Specifies if the barcode will be  encoded with check digit.Default is true.</param>
        /// <returns>String</returns>
        public string MidaDex_Uni_Planet(string DataToEncode, bool IncludeCheckDigit = true)
        {

            // VARIABLES
            string post_ln = "";
            AccNumeric = "";
            long mod = 0;

            // Uses a different ten-entry table but the same digit-sum check rule as
            // MidaDex_Uni_Postnet.
            string[] Plant_fnc = { "jmn", "mlo", "mko", "mjn", "lmo", "lln", "lkn", "kmo", "kln", "kkn" };
            wl = Strings.Len(DataToEncode);
            for (wi = 1; wi <= wl; ++wi)
            {
                if (Information.IsNumeric(Strings.Mid(DataToEncode, wi, 1)))
                {
                    AccNumeric = AccNumeric + Strings.Mid(DataToEncode, wi, 1);
                }
            }

            DataToEncode = AccNumeric;
            wl = Strings.Len(DataToEncode);
            for (wi = 1; wi <= wl; ++wi)
            {
                wc = Convert.ToInt32(Math.Round(Conversion.Val(Strings.Mid(DataToEncode, wi, 1))));
                post_ln = post_ln + Plant_fnc[wc];
                mod = mod + wc;
            }
            // Example: "55" sums to 10, so 10 % 10 = 0 and the check digit stays 0 instead of
            // becoming 10.
            wi = Convert.ToInt32(mod % 10);
            if (wi != 0)
            {
                checkCharacterValue = 10 - wi;
            }
            else
            {
                checkCharacterValue = 0;
            }
            if (IncludeCheckDigit)
            {
                post_ln = post_ln + Plant_fnc[checkCharacterValue];
            }

            StrText = "n" + post_ln + "n";
            DataToEncode = "";
            return StrText;
        }

        // MidaDex_Uni_C39
        /// <summary>
        /// Encode data using Universal Font Standard 3 OF 9 Function and return a string
        /// </summary>
        /// <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        /// <param name="N_Dimension"> Type Double (Optional) - Specifies the N Dimesion for the barcode to be encoded(Wide Bar). Default is 2.</param>
        /// <param name="IncludeCheckDigit"> Type Boolean (Optional) - Specifies if the barcode will be encoded with check digit. Default is false.</param>
        /// <returns>String</returns>
        public string MidaDex_Uni_C39(string DataToEncode, double N_Dimension = 2, bool IncludeCheckDigit = false)
        {

            // VARIABLES
            StrText = "";
            // These fields may still hold results of a previous call, so they are cleared first.
            hold_data = "";
            AccNumeric = "";
            if (N_Dimension != 3 & N_Dimension != 2.5)
            {
                N_Dimension = 2;
            }

            // GET DATA FROM TEXT INPUT AND CONVERT IT TO ASCII NUMBER
            string[] C39_N_Pattern = { "nnnwwnwnnn", "wnnwnnnnwn", "nnwwnnnnwn", "wnwwnnnnnn", "nnnwwnnnwn", "wnnwwnnnnn", "nnwwwnnnnn", "nnnwnnwnwn", "wnnwnnwnnn", "nnwwnnwnnn", "wnnnnwnnwn", "nnwnnwnnwn", "wnwnnwnnnn", "nnnnwwnnwn", "wnnnwwnnnn", "nnwnwwnnnn", "nnnnnwwnwn", "wnnnnwwnnn", "nnwnnwwnnn", "nnnnwwwnnn", "wnnnnnnwwn", "nnwnnnnwwn", "wnwnnnnwnn", "nnnnwnnwwn", "wnnnwnnwnn", "nnwnwnnwnn", "nnnnnnwwwn", "wnnnnnwwnn", "nnwnnnwwnn", "nnnnwnwwnn", "wwnnnnnnwn", "nwwnnnnnwn", "wwwnnnnnnn", "nwnnwnnnwn", "wwnnwnnnnn", "nwwnwnnnnn", "nwnnnnwnwn", "wwnnnnwnnn", "nwwnnnwnnn", "nwnwnwnnnn", "nwnwnnnwnn", "nwnnnwnwnn", "nnnwnwnwnn", "nwnnwnwnnn" };
            // Input is upper-cased first, so lowercase letters are encoded as their capitals.
            DataToEncode = Strings.UCase(DataToEncode);

            wl = Strings.Len(DataToEncode);
            checksum = 0;
            for (wi = 1; wi <= wl; ++wi)
            {
                wh = Strings.AscW(Strings.Mid(DataToEncode, wi, 1));
                // AccNumeric here holds two-character slices of the pattern, not digits.
                AccNumeric = "";

                // 99 marks a character with no table entry. Such characters add no pattern and no
                // checksum value.
                wd = 99;
                // get the ASCII code for things between 0 and 9
                if (wh < 58 & wh > 47)
                {
                    wd = wh - 48;
                }
                // get the ASCII code for things between A and Z
                if (wh < 91 & wh > 64)
                {
                    // 'A' (65) - 55 = 10, so the letters take indices 10-35 after the digits 0-9.
                    wd = wh - 55;
                    // -7 (for not using extended ASCII)
                }
                if (wh == 32) // Space
                {
                    wd = 38;
                }
                if (wh == 45) // -
                {
                    wd = 36;
                }
                if (wh == 46) // .
                {
                    wd = 37;
                }
                if (wh == 36) // $
                {
                    wd = 39;
                }
                if (wh == 47) // /
                {
                    wd = 40;
                }
                if (wh == 43) // +
                {
                    wd = 41;
                }
                if (wh == 37) // %
                {
                    wd = 42;
                }
                // Conversion.Val("99") equals 99, so this only adds the value of a mapped
                // character, and only when a check character is wanted.
                if (wd != Conversion.Val("99") & IncludeCheckDigit)
                {
                    checksum = checksum + wd;
                }
                // The pattern is looked up only for mapped characters, so an unmapped character
                // leaves the previous pattern in the field.
                if (wd != Conversion.Val("99"))
                {
                    C39_curN_pattern = C39_N_Pattern[wd];
                }
                // Encode barcode to user input data
                if (N_Dimension == 3 & wd != Conversion.Val("99"))
                {
                    // The loop reads pairs at positions 1, 3, 5, 7, 9 and 11. Each pattern has 10
                    // letters, so the slice at 11 is empty and matches nothing, and every
                    // character yields five letters. For example, 'A' (index 10) gives "EABAE" at
                    // ratio 2.
                    for (Int32 wb = 1; wb <= 12; wb += 2)
                    {
                        AccNumeric = Strings.Mid(C39_curN_pattern, wb, 2);
                        string wa = AccNumeric;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "C";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "I";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "K";
                        }
                    }
                }
                if (N_Dimension == 2.5 & wd != Conversion.Val("99"))
                {
                    for (Int32 wb = 1; wb <= 12; wb += 2)
                    {
                        AccNumeric = Strings.Mid(C39_curN_pattern, wb, 2);
                        string wa = AccNumeric;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "W";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "X";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "Y";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "Z";
                        }
                    }
                }
                if (N_Dimension == 2 & wd != Conversion.Val("99"))
                {
                    for (Int32 wb = 1; wb <= 12; wb += 2)
                    {
                        AccNumeric = Strings.Mid(C39_curN_pattern, wb, 2);
                        string wa = AccNumeric;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "B";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "E";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "F";
                        }
                    }
                }
            }
            // The check character is the sum of the indices mod 43. For example, "AB1" gives 10 +
            // 11 + 1 = 22, and pattern 22 is appended after the data.
            if (IncludeCheckDigit)
            {
                checkCharacterValue = Convert.ToInt32(checksum % 43);
                C39_curN_pattern = C39_N_Pattern[checkCharacterValue];
                if (N_Dimension == 3 & wd != Conversion.Val("99"))
                {
                    for (Int32 wb = 1; wb <= 12; wb += 2)
                    {
                        AccNumeric = Strings.Mid(C39_curN_pattern, wb, 2);
                        string wa = AccNumeric;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "C";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "I";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "K";
                        }
                    }
                }
                if (N_Dimension == 2.5 & wd != Conversion.Val("99"))
                {
                    for (Int32 wb = 1; wb <= 12; wb += 2)
                    {
                        AccNumeric = Strings.Mid(C39_curN_pattern, wb, 2);
                        string wa = AccNumeric;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "W";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "X";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "Y";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "Z";
                        }
                    }
                }
                if (N_Dimension == 2 & wd != Conversion.Val("99"))
                {
                    for (Int32 wb = 1; wb <= 12; wb += 2)
                    {
                        AccNumeric = Strings.Mid(C39_curN_pattern, wb, 2);
                        string wa = AccNumeric;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "B";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "E";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "F";
                        }
                    }
                }
            }


            // The same five-letter frame is placed at both ends for each ratio.
            if (N_Dimension == 3)
            {
                StrText = "CAIIA" + hold_data + "CAIIA";
            }
            if (N_Dimension == 2.5)
            {
                StrText = "XWYYW" + hold_data + "XWYYW";
            }
            if (N_Dimension == 2)
            {
                StrText = "BAEEA" + hold_data + "BAEEA";
            }
            return StrText;
        }

        // MODU10
        /// <summary>
        /// Obtain the mod 10 value of a specified number string
        /// </summary>
        /// <param name="M10NumberData"> Type String (Required) - Specifies the string for the calculation.</param>
        /// <returns>Int32</returns>
        public Int32 MODU10(string M10NumberData)
        {

            Int32 CheckValue;
            Int32 MODIntermidiate = 0;
            Int32 wp;
            Int32 wl;
            Int32 wi;
            string MODIntermidiateString = "";

            // Non-numeric characters are dropped before weighting, so "12-34" is treated as
            // "1234".
            wp = Strings.Len(M10NumberData);

            for (wl = 1; wl <= wp; ++wl)
            {
                if (Information.IsNumeric(Strings.Mid(M10NumberData, wl, 1)))
                {
                    MODIntermidiateString = MODIntermidiateString + Strings.Mid(M10NumberData, wl, 1);
                }
            }

            // Weights alternate 3 and 1 from the rightmost digit. For example, "1234" gives 4×3 +
            // 3×1 + 2×3 + 1×1 = 22, and the result is 8.
            wi = 3;
            MODIntermidiate = 0;
            wp = Strings.Len(MODIntermidiateString);
            for (wl = wp; wl >= 1; --wl)
            {
                MODIntermidiate = Convert.ToInt32(Math.Round(Convert.ToDouble(MODIntermidiate) + Conversion.Val(Strings.Mid(MODIntermidiateString, wl, 1)) * wi));
                wi = Convert.ToInt32(4 - wi);
            }

            // A remainder of 0 gives 0 rather than 10, so the result is always a single digit.
            wl = Convert.ToInt32(MODIntermidiate % 10);
            if (wl != 0)
            {
                CheckValue = 10 - wl;
            }
            else
            {
                CheckValue = 0;
            }

            // Conversion.Str gives a leading space for non-negative numbers. Convert.ToInt32
            // accepts that space, so the value 0-9 returns unchanged.
            wp = Convert.ToInt32(Conversion.Str(CheckValue));

            return wp;
        }

        // MidaDex_Uni_MSI
        /// <summary>
        /// Encode data using Universal Font Standard MSI Function and return a string
        /// </summary>
        /// <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        /// <param name="N_Dimension"> Type Double (Optional) - Specifies the N Dimesion for the barcode to be encoded (Wide Bar). Default is 2.</param>
        /// <param name="IncludeCheckDigit"> Type Boolean (Optional) - Specifies if the barcode will be encoded with check digit.Default is true.</param>
        /// <returns>String</returns>
        public string MidaDex_Uni_MSI(string DataToEncode, double N_Dimension = 2, bool IncludeCheckDigit = true)
        {

            // VARIABLES
            AccNumeric = "";
            // The fields are cleared first so output from an earlier call does not leak into this
            // one.
            StrText = "";
            hold_data = "";
            string MSI_curN_pattern = "";

            // Each digit has an eight-element pattern, read below as four n/w pairs.
            string[] MSI_N_Pattern = { "nwnwnwnw", "nwnwnwwn", "nwnwwnnw", "nwnwwnwn", "nwwnnwnw", "nwwnnwwn", "nwwnwnnw", "nwwnwnwn", "wnnwnwnw", "wnnwnwwn" };
            if (N_Dimension != 3 & N_Dimension != 2.5)
            {
                N_Dimension = 2;
            }
            //removing all non numbers

            wl = Strings.Len(DataToEncode);
            for (wi = 1; wi <= wl; ++wi)
            {
                if (Information.IsNumeric(Strings.Mid(DataToEncode, wi, 1)))
                {
                    AccNumeric = AccNumeric + Strings.Mid(DataToEncode, wi, 1);
                }
            }
            DataToEncode = AccNumeric;
            wl = Strings.Len(DataToEncode);

            // Walking from the right, the rightmost digit and every second digit after it are
            // collected in order into wpStr, and the other digits are summed into wpTot.
            string wpStr = "";
            bool wpFlag = true;
            long wpTot = 0;
            for (wi = wl; wi >= 1; --wi)
            {
                if (wpFlag)
                {
                    wpStr = Strings.Mid(DataToEncode, wi, 1) + wpStr;
                    wpFlag = false;
                }
                else
                {
                    wpTot = Convert.ToInt64(Math.Round(Convert.ToDouble(wpTot) + Conversion.Val(Strings.Mid(DataToEncode, wi, 1))));
                    wpFlag = true;
                }
            }
            // The collected digits are read as one number and doubled. Empty data gives 0.
            long FinalNb = Convert.ToInt64(Math.Round(Conversion.Val(wpStr) * 2));
            string FNb = Strings.Format(FinalNb, "");

            //takes the number of FNb, then sums each digit
            wl = Strings.Len(FNb);
            // Adds up the decimal digits of the doubled number.
            Int64 TotalNb = 0;
            for (wi = 1; wi <= wl; ++wi)
            {
                TotalNb = Convert.ToInt64(Math.Round(Convert.ToDouble(TotalNb) + Conversion.Val(Strings.Mid(FNb, wi, 1))));
            }

            // Example: "1234" gives wpStr "24" and wpTot 3 + 1 = 4. Then 24×2 = 48, 4 + 8 = 12,
            // and 12 + 4 = 16, so the check digit is 10 - 6 = 4.
            TotalNb = TotalNb + wpTot;
            TotalNb = TotalNb % 10;

            if (TotalNb != 0)
            {
                // 10 minus the remainder is always 1-9 here, and it round-trips through text to an
                // Int32.
                checkCharacterValue = Convert.ToInt32(Strings.Format(10 - TotalNb, ""));
            }
            else
            {
                checkCharacterValue = Convert.ToInt32("0");
            }


            if (IncludeCheckDigit)
            {
                DataToEncode = DataToEncode + Convert.ToString(checkCharacterValue);
            }


            wl = Strings.Len(DataToEncode);

            for (wi = 1; wi <= wl; ++wi)
            {
                // Subtracting 48 turns '0'-'9' into the index 0-9. Only digits remain at this
                // point.
                wh = Convert.ToInt32(Strings.AscW(Strings.Mid(DataToEncode, wi, 1)) - 48);
                string wf = MSI_N_Pattern[wh];
                // Encode barcode to user input data
                if (N_Dimension == 3)
                {
                    // Four pairs per digit yield four letters. The letter sets per ratio are the
                    // same as in the other encoders.
                    for (Int32 wj = 1; wj <= 8; wj += 2)
                    {
                        MSI_curN_pattern = Strings.Mid(wf, wj, 2);
                        string wc = MSI_curN_pattern;
                        if (Strings.StrComp(wc, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wc, "nw") == 0)
                        {
                            hold_data = hold_data + "C";
                        }
                        else if (Strings.StrComp(wc, "wn") == 0)
                        {
                            hold_data = hold_data + "I";
                        }
                        else if (Strings.StrComp(wc, "ww") == 0)
                        {
                            hold_data = hold_data + "K";
                        }
                    }
                }

                if (N_Dimension == 2.5)
                {
                    for (Int32 wj = 1; wj <= 8; wj += 2)
                    {
                        MSI_curN_pattern = Strings.Mid(wf, wj, 2);
                        string wb = MSI_curN_pattern;
                        if (Strings.StrComp(wb, "nn") == 0)
                        {
                            hold_data = hold_data + "W";
                        }
                        else if (Strings.StrComp(wb, "nw") == 0)
                        {
                            hold_data = hold_data + "X";
                        }
                        else if (Strings.StrComp(wb, "wn") == 0)
                        {
                            hold_data = hold_data + "Y";
                        }
                        else if (Strings.StrComp(wb, "ww") == 0)
                        {
                            hold_data = hold_data + "Z";
                        }
                    }
                }

                if (N_Dimension == 2)
                {
                    for (Int32 wj = 1; wj <= 8; wj += 2)
                    {
                        MSI_curN_pattern = Strings.Mid(wf, wj, 2);
                        string wa = MSI_curN_pattern;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "B";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "E";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "F";
                        }
                    }
                }
            }
            // A fixed start letter and a two-letter stop are placed around the body. For ratio 2,
            // "1234" plus check 4 gives "E" + 20 letters + "BB".
            if (N_Dimension == 3)
            {
                StrText = "I" + hold_data + "CC";
            }
            if (N_Dimension == 2.5)
            {
                StrText = "Y" + hold_data + "XX";
            }
            if (N_Dimension == 2)
            {
                StrText = "E" + hold_data + "BB";
            }
            return StrText;
        }
        // MidaDex_Uni_Codabar
        /// <summary>
        /// Encode data using Universal Font Standard Codabar Function and return a string
        /// </summary>
        /// <param name="DataToEncode"> Type String (Required) - Specifies the string to be encoded.</param>
        /// <param name="N_Dimension"> Type Double (Optional) - Specifies the N Dimesion for the barcode to be encoded (Wide Bar). Default is 2.</param>
        /// <param name="CodabarStart"> Type String (Optional) - Specifies the starting character.Default is "A".</param>
        /// <param name="CodabarStop"> Type String (Optional) - Specifies the stopping character.Default is "B".</param>
        /// <returns>String</returns>
        public string MidaDex_Uni_Codabar(string DataToEncode, double N_Dimension = 2, string CodabarStart = "A", string CodabarStop = "B")
        {

            // VARIABLES
            AccNumeric = "";
            // The fields are cleared first; this method has no check digit, so only these buffers
            // matter.
            StrText = "";
            hold_data = "";

            if (N_Dimension != 3 & N_Dimension != 2.5)
            {
                N_Dimension = 2;
            }

            //Notice: This script does not use start or stop characters check matching here
            //This allows the end user to decide on which start stop character to use.
            //The user just inputs the start and stop characters for the data then.

            string[] Codabar_N_Pattern = { "nnnnnwwn", "nnnnwwnn", "nnnwnnwn", "wwnnnnnn", "nnwnnwnn", "wnnnnwnn", "nwnnnnwn", "nwnnwnnn", "nwwnnnnn", "wnnwnnnn", "nnnwwnnn", "nnwwnnnn", "wnnnwnwn", "wnwnnnwn", "wnwnwnnn", "nnwnwnwn", "nnwwnwnn", "nwnwnnwn", "nnnwnwwn", "nnnwwwnn" };
            // The start and stop characters are encoded like data, so any character the table maps
            // can serve as a frame. Characters it does not map simply drop out.
            DataToEncode = CodabarStart + DataToEncode + CodabarStop;
            wl = Strings.Len(DataToEncode);
            string wf = "";

            for (wi = 1; wi <= wl; ++wi)
            {
                // 99 marks an unmapped character, which is skipped without output.
                wd = 99;
                wh = Strings.AscW(Strings.Mid(DataToEncode, wi, 1));
                if (wh < 58 & wh > 47)
                {
                    wd = wh - 48;
                }
                if (wh == 45)
                {
                    wd = 10;
                }
                if (wh == 36)
                {
                    wd = 11;
                }
                if (wh == 58)
                {
                    wd = 12;
                }
                if (wh == 47)
                {
                    wd = 13;
                }
                if (wh == 46)
                {
                    wd = 14;
                }
                if (wh == 43)
                {
                    wd = 15;
                }
                // Both upper and lower case A-D map to indices 16-19. For example, the defaults
                // "A" and "B" become 16 and 17.
                if (wh == 65 | wh == 97)
                {
                    wd = 16;
                }
                if (wh == 66 | wh == 98)
                {
                    wd = 17;
                }
                if (wh == 67 | wh == 99)
                {
                    wd = 18;
                }
                if (wh == 68 | wh == 100)
                {
                    wd = 19;
                }
                // wf is a local string here; it holds the pattern of the last mapped character.
                if (wd != 99)
                {
                    wf = Codabar_N_Pattern[wd];
                }
                if (N_Dimension == 3 & wd != 99)
                {
                    // Each eight-element pattern yields four letters, one per n/w pair.
                    for (Int32 wb = 1; wb <= 8; wb += 2)
                    {
                        AccNumeric = Strings.Mid(wf, wb, 2);
                        string wc = AccNumeric;
                        if (Strings.StrComp(wc, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wc, "nw") == 0)
                        {
                            hold_data = hold_data + "C";
                        }
                        else if (Strings.StrComp(wc, "wn") == 0)
                        {
                            hold_data = hold_data + "I";
                        }
                        else if (Strings.StrComp(wc, "ww") == 0)
                        {
                            hold_data = hold_data + "K";
                        }
                    }
                }
                if (N_Dimension == 2.5 & wd != 99)
                {
                    for (Int32 wb = 1; wb <= 8; wb += 2)
                    {
                        AccNumeric = Strings.Mid(wf, wb, 2);
                        string wa = AccNumeric;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "W";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "X";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "Y";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "Z";
                        }
                    }
                }
                if (N_Dimension == 2 & wd != 99)
                {
                    for (Int32 wb = 1; wb <= 8; wb += 2)
                    {
                        AccNumeric = Strings.Mid(wf, wb, 2);
                        string wa = AccNumeric;
                        if (Strings.StrComp(wa, "nn") == 0)
                        {
                            hold_data = hold_data + "A";
                        }
                        else if (Strings.StrComp(wa, "nw") == 0)
                        {
                            hold_data = hold_data + "B";
                        }
                        else if (Strings.StrComp(wa, "wn") == 0)
                        {
                            hold_data = hold_data + "E";
                        }
                        else if (Strings.StrComp(wa, "ww") == 0)
                        {
                            hold_data = hold_data + "F";
                        }
                    }
                }

            }

            // No extra frame is added, because the start and stop characters are already in the
            // data. For example, "1" with the defaults encodes "A1B" as 12 letters.
            StrText = hold_data;
            return StrText;
        }

    }
}
