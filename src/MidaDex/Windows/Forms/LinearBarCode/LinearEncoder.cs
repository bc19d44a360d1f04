using System;
using System.Text;
using MidaDex.NetAssembly;

namespace MidaDex.Windows.Forms.LinearBarCode
{
    /// <summary>
    /// Turns data into element strings for Code 39, Code 39 Extended, Code 128, Codabar,
    /// Interleaved 2 of 5, MSI, UPC-A, UPC-E, EAN-13 and EAN-8. bars gets one character per
    /// element, 'b' for a bar and 'w' for a space; pattern gets its width, 'n' narrow, 'w' wide
    /// (NarrowToWideRatio modules) or '1'-'4' modules. The check characters, Code 128 set choice,
    /// tilde escapes and UPC-E expansion come from the font encoders (011), whose bar and space
    /// letters A-P stand for (bar, space) widths of 1-4 modules; only the EAN/UPC tables are
    /// kept here.
    /// </summary>
    internal class LinearEncoder
    {
        private readonly bool checkCharacter;
        private readonly bool checkCharacterInText;
        private readonly bool applyTilde;
        private readonly Code128CharacterSets code128Set;
        private readonly string upceSystem;

        /// <summary>The check character text of the current run.</summary>
        private string checkText = "";

        private const string Code39Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
        private const string CodabarCharacters = "0123456789-$:/.+ABCD";

        /// <summary>
        /// EAN/UPC left-hand odd parity (L) digit widths as space, bar, space, bar. The even
        /// parity (G) widths are these reversed, and the right-hand (R) digits are these widths
        /// starting with a bar.
        /// </summary>
        internal static readonly string[] EanOddWidths = { "3211", "2221", "2122", "1411", "1132", "1231", "1114", "1312", "1213", "3112" };

        /// <summary>EAN-13 left-half parities chosen by the first digit (O odd, E even).</summary>
        private static readonly string[] Ean13Parities = { "OOOOOO", "OOEOEE", "OOEEOE", "OOEEEO", "OEOOEE", "OEEOOE", "OEEEOO", "OEOEOE", "OEOEEO", "OEEOEO" };

        /// <summary>UPC-E number system 0 parities chosen by the check digit; system 1 swaps O and E.</summary>
        internal static readonly string[] UpcESystem0Parities = { "EEEOOO", "EEOEOO", "EEOOEO", "EEOOOE", "EOEEOO", "EOOEEO", "EOOOEE", "EOEOEO", "EOEOOE", "EOOEOE" };

        /// <summary>
        /// Code 39 Extended: each ASCII code 0-127 as one or two Code 39 characters. Code 93 full
        /// ASCII uses the same table.
        /// </summary>
        internal static readonly string[] Code39ExtendedMap = BuildCode39ExtendedMap();

        internal LinearEncoder(bool checkCharacter, bool checkCharacterInText, bool applyTilde, Code128CharacterSets code128Set, string upceSystem)
        {
            this.checkCharacter = checkCharacter;
            this.checkCharacterInText = checkCharacterInText;
            this.applyTilde = applyTilde;
            this.code128Set = code128Set;
            this.upceSystem = upceSystem;
        }

        /// <summary>
        /// Encodes data; returns null on success or the message for bad data.
        /// </summary>
        internal string Encode(Symbologies symbology, string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            switch (symbology)
            {
                case Symbologies.Code39:
                    return Code39(data.ToUpperInvariant(), data.ToUpperInvariant(), bars, pattern, encoded, hr);
                case Symbologies.Code39Ext:
                    return Code39Extended(data, bars, pattern, encoded, hr);
                case Symbologies.Code128:
                    return Code128(data, bars, pattern, encoded, hr);
                case Symbologies.Codabar:
                    return Codabar(data, bars, pattern, encoded, hr);
                case Symbologies.Interleaved25:
                    return Interleaved25(data, bars, pattern, encoded, hr);
                case Symbologies.MSI:
                    return Msi(data, bars, pattern, encoded, hr);
                case Symbologies.Ean13:
                    return Ean13(data, false, bars, pattern, encoded, hr);
                case Symbologies.UPCa:
                    return Ean13(data, true, bars, pattern, encoded, hr);
                case Symbologies.Ean8:
                    return Ean8(data, bars, pattern, encoded, hr);
                default:
                    // UPCe, the last of the ten that CalculateSizePaint sends here.
                    return UpcE(data, bars, pattern, encoded, hr);
            }
        }

        //******************************************************************************
        // Element strings
        //******************************************************************************
        /// <summary>
        /// Appends the font encoder's bar and space letters: letter index i (A = 0) is a bar of
        /// i / 4 + 1 modules and a space of i % 4 + 1 modules, so "EFF" is 2 1 2 2 2 2. With
        /// wideNarrow the widths 1 and 2 become 'n' and 'w'. The space after the last bar is part
        /// of the quiet zone and is dropped.
        /// </summary>
        internal static void AppendLetters(string letters, bool wideNarrow, StringBuilder bars, StringBuilder pattern)
        {
            foreach (char letter in letters)
            {
                int index = letter - 'A';
                AppendElement('b', index / 4 + 1, wideNarrow, bars, pattern);
                AppendElement('w', index % 4 + 1, wideNarrow, bars, pattern);
            }
            if (bars.Length > 0 && bars[bars.Length - 1] == 'w')
            {
                bars.Length--;
                pattern.Length--;
            }
        }

        private static void AppendElement(char colour, int modules, bool wideNarrow, StringBuilder bars, StringBuilder pattern)
        {
            bars.Append(colour);
            if (wideNarrow)
                pattern.Append(modules == 1 ? 'n' : 'w');
            else
                pattern.Append((char)('0' + modules));
        }

        /// <summary>
        /// Appends element widths (modules, or 'n' and 'w'), alternating bar and space from
        /// firstColour.
        /// </summary>
        internal static void AppendModules(string widths, char firstColour, StringBuilder bars, StringBuilder pattern)
        {
            char colour = firstColour;
            foreach (char width in widths)
            {
                bars.Append(colour);
                pattern.Append(width);
                colour = colour == 'b' ? 'w' : 'b';
            }
        }

        internal static bool AllIn(string data, string allowed)
        {
            foreach (char c in data)
            {
                if (allowed.IndexOf(c) < 0)
                    return false;
            }
            return true;
        }

        internal static bool AllDigits(string data)
        {
            foreach (char c in data)
            {
                if (c < '0' || c > '9')
                    return false;
            }
            return data.Length > 0;
        }

        //******************************************************************************
        // Code 39
        //******************************************************************************
        /// <summary>
        /// Code 39 from characters of its 43-character set; the mod 43 check is added when
        /// CheckCharacter is set. readable is the text printed under the bars.
        /// </summary>
        private string Code39(string data, string readable, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!AllIn(data, Code39Characters))
                return "Code 39 encodes only 0-9, A-Z, space and - . $ / + %.";
            string letters = new UniversalFontEncoder().MidaDex_Uni_C39(data, 2, checkCharacter);
            AppendLetters(letters, true, bars, pattern);
            // The font encoder writes the space (value 38) as its glyph "=".
            if (checkCharacter)
                checkText = new FontEncoder().Code39Mod43(data, 2).Replace('=', ' ');
            encoded.Append(data + checkText);
            hr.Append(readable);
            if (checkCharacterInText)
                hr.Append(checkText);
            return null;
        }

        /// <summary>
        /// Full ASCII Code 39: every character 0-127 becomes one or two Code 39 characters.
        /// </summary>
        private string Code39Extended(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            StringBuilder mapped = new StringBuilder();
            foreach (char c in data)
            {
                if (c > 127)
                    return "Code 39 Extended encodes only ASCII characters (0-127).";
                mapped.Append(Code39ExtendedMap[c]);
            }
            StringBuilder readable = new StringBuilder();
            foreach (char c in data)
            {
                if (c >= 32 && c < 127)
                    readable.Append(c);
            }
            return Code39(mapped.ToString(), readable.ToString(), bars, pattern, encoded, hr);
        }

        /// <summary>
        /// 0: %U, 1-26: $A-$Z, 27-31: %A-%E, 33-44 and 47: /A-/O, 58: /Z, 59-63: %F-%J,
        /// 64: %V, 91-95: %K-%O, 96: %W, 97-122: +A-+Z, 123-127: %P-%T; space, - . digits and
        /// capitals stand for themselves.
        /// </summary>
        private static string[] BuildCode39ExtendedMap()
        {
            string[] map = new string[128];
            map[0] = "%U";
            for (int c = 1; c <= 26; c++)
                map[c] = "$" + (char)('A' + c - 1);
            for (int c = 27; c <= 31; c++)
                map[c] = "%" + (char)('A' + c - 27);
            map[32] = " ";
            for (int c = 33; c <= 47; c++)
                map[c] = "/" + (char)('A' + c - 33);
            map[45] = "-";
            map[46] = ".";
            for (int c = 48; c <= 57; c++)
                map[c] = ((char)c).ToString();
            map[58] = "/Z";
            for (int c = 59; c <= 63; c++)
                map[c] = "%" + (char)('F' + c - 59);
            map[64] = "%V";
            for (int c = 65; c <= 90; c++)
                map[c] = ((char)c).ToString();
            for (int c = 91; c <= 95; c++)
                map[c] = "%" + (char)('K' + c - 91);
            map[96] = "%W";
            for (int c = 97; c <= 122; c++)
                map[c] = "+" + (char)('A' + c - 97);
            for (int c = 123; c <= 127; c++)
                map[c] = "%" + (char)('P' + c - 123);
            return map;
        }

        //******************************************************************************
        // Code 128
        //******************************************************************************
        /// <summary>
        /// Code 128 in the chosen set. Auto lets the font encoder switch between A, B and C (four
        /// or more digits go to C); A takes ASCII 0-95, B 32-127 and C digit pairs (an odd count
        /// gets a leading zero). The check character is always present and never printed. With
        /// ApplyTilde, ~NNN stands for the character of code NNN and ~mNN for a mod 10 digit.
        /// </summary>
        private string Code128(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            FontEncoder fontEncoder = new FontEncoder();
            UniversalFontEncoder universal = new UniversalFontEncoder();
            string text = applyTilde ? fontEncoder.ProcessTilde(data) : data;
            if (text.Length == 0)
                return "The data to encode is empty.";
            string letters;
            switch (code128Set)
            {
                case Code128CharacterSets.A:
                    StringBuilder setA = new StringBuilder();
                    foreach (char c in text)
                    {
                        if (c > 95)
                            return "Code 128 set A encodes only ASCII 0-95 (no lower case).";
                        // Control characters take the values 64-95, carried as code + 96.
                        setA.Append(c < 32 ? (char)(c + 96) : c);
                    }
                    letters = universal.MidaDex_Uni_C128a(setA.ToString());
                    break;
                case Code128CharacterSets.B:
                    foreach (char c in text)
                    {
                        if (c < 32 || c > 127)
                            return "Code 128 set B encodes only ASCII 32-127.";
                    }
                    letters = universal.MidaDex_Uni_C128b(text);
                    break;
                case Code128CharacterSets.C:
                    if (!AllDigits(text))
                        return "Code 128 set C encodes only digits.";
                    if (text.Length % 2 == 1)
                        text = "0" + text;
                    letters = universal.MidaDex_Uni_C128c(text);
                    break;
                default:
                    foreach (char c in text)
                    {
                        // Codes above 127 are kept only for FNC4 (197) and FNC1 (202-218).
                        if (c > 127 && c != 197 && (c < 202 || c > 218))
                            return "Code 128 encodes only ASCII characters (0-127).";
                    }
                    letters = Convert.ToString(universal.MidaDex_Uni_C128(text, false));
                    break;
            }
            AppendLetters(letters, false, bars, pattern);
            encoded.Append(text);
            foreach (char c in text)
            {
                if (c >= 32 && c < 127)
                    hr.Append(c);
            }
            return null;
        }

        //******************************************************************************
        // Codabar
        //******************************************************************************
        /// <summary>
        /// Codabar between start and stop characters A-D: taken from the data when it begins and
        /// ends with one, otherwise A and B. With CheckCharacter a mod 16 character goes before
        /// the stop.
        /// </summary>
        private string Codabar(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            string upper = data.ToUpperInvariant();
            string start = "A";
            string stop = "B";
            string body = upper;
            if (upper.Length >= 2 && "ABCD".IndexOf(upper[0]) >= 0 && "ABCD".IndexOf(upper[upper.Length - 1]) >= 0)
            {
                start = upper.Substring(0, 1);
                stop = upper.Substring(upper.Length - 1, 1);
                body = upper.Substring(1, upper.Length - 2);
            }
            if (body.Length == 0 || !AllIn(body, CodabarCharacters.Substring(0, 16)))
                return "Codabar encodes only 0-9 and - $ : / . + between the start and stop characters A-D.";
            string symbolData = body;
            if (checkCharacter)
            {
                int sum = 0;
                foreach (char c in start + body + stop)
                    sum += CodabarCharacters.IndexOf(c);
                checkText = CodabarCharacters[(16 - sum % 16) % 16].ToString();
                symbolData += checkText;
            }
            string letters = new UniversalFontEncoder().MidaDex_Uni_Codabar(symbolData, 2, start, stop);
            AppendLetters(letters, true, bars, pattern);
            encoded.Append(start + symbolData + stop);
            hr.Append(body);
            if (checkCharacterInText)
                hr.Append(checkText);
            return null;
        }

        //******************************************************************************
        // Interleaved 2 of 5 and MSI
        //******************************************************************************
        /// <summary>
        /// Interleaved 2 of 5 from digits, with the mod 10 check when CheckCharacter is set; an odd
        /// count gets a leading zero.
        /// </summary>
        private string Interleaved25(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!AllDigits(data))
                return "Interleaved 2 of 5 encodes only digits.";
            if (checkCharacter)
                checkText = new FontEncoder().MOD10(data).ToString();
            string digits = data + checkText;
            string shown = checkCharacterInText ? digits : data;
            if (digits.Length % 2 == 1)
            {
                digits = "0" + digits;
                shown = "0" + shown;
            }
            string letters = new UniversalFontEncoder().MidaDex_Uni_I2of5(data, 2, checkCharacter);
            AppendLetters(letters, true, bars, pattern);
            encoded.Append(digits);
            hr.Append(shown);
            return null;
        }

        /// <summary>
        /// MSI from digits, with the mod 10 check when CheckCharacter is set.
        /// </summary>
        private string Msi(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!AllDigits(data))
                return "MSI encodes only digits.";
            if (checkCharacter)
                checkText = new FontEncoder().MSI(data, 2);
            string letters = new UniversalFontEncoder().MidaDex_Uni_MSI(data, 2, checkCharacter);
            AppendLetters(letters, true, bars, pattern);
            encoded.Append(data + checkText);
            hr.Append(data);
            if (checkCharacterInText)
                hr.Append(checkText);
            return null;
        }

        //******************************************************************************
        // EAN and UPC
        //******************************************************************************
        private static string OddWidths(char digit)
        {
            return EanOddWidths[digit - '0'];
        }

        private static string EvenWidths(char digit)
        {
            char[] widths = EanOddWidths[digit - '0'].ToCharArray();
            Array.Reverse(widths);
            return new string(widths);
        }

        /// <summary>
        /// Appends left-hand digits (space first) with the given parities, O odd and E even.
        /// </summary>
        private static void AppendLeftDigits(string digits, string parities, StringBuilder bars, StringBuilder pattern)
        {
            for (int i = 0; i < digits.Length; i++)
                AppendModules(parities[i] == 'E' ? EvenWidths(digits[i]) : OddWidths(digits[i]), 'w', bars, pattern);
        }

        private static void AppendRightDigits(string digits, StringBuilder bars, StringBuilder pattern)
        {
            foreach (char digit in digits)
                AppendModules(OddWidths(digit), 'b', bars, pattern);
        }

        /// <summary>
        /// The check digit is computed (a supplied one is replaced), as the font encoders do.
        /// </summary>
        private string WithCheckDigit(string body)
        {
            checkText = new FontEncoder().MOD10(body).ToString();
            return body + checkText;
        }

        /// <summary>
        /// EAN-13 from 12 or 13 digits, or UPC-A from 11 or 12 digits (an EAN-13 with a leading
        /// zero): start guard, six left digits with the parities of the first digit, centre guard,
        /// six right digits, end guard.
        /// </summary>
        private string Ean13(string data, bool upcA, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            int bodyLength = upcA ? 11 : 12;
            if (!AllDigits(data) || (data.Length != bodyLength && data.Length != bodyLength + 1))
                return (upcA ? "UPC-A needs 11 or 12 digits." : "EAN-13 needs 12 or 13 digits.");
            string digits = WithCheckDigit(data.Substring(0, bodyLength));
            string ean = upcA ? "0" + digits : digits;

            AppendModules("111", 'b', bars, pattern);
            AppendLeftDigits(ean.Substring(1, 6), Ean13Parities[ean[0] - '0'], bars, pattern);
            AppendModules("11111", 'w', bars, pattern);
            AppendRightDigits(ean.Substring(7, 6), bars, pattern);
            AppendModules("111", 'b', bars, pattern);
            encoded.Append(digits);
            hr.Append(digits);
            return null;
        }

        /// <summary>EAN-8 from 7 or 8 digits.</summary>
        private string Ean8(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!AllDigits(data) || (data.Length != 7 && data.Length != 8))
                return "EAN-8 needs 7 or 8 digits.";
            string digits = WithCheckDigit(data.Substring(0, 7));

            AppendModules("111", 'b', bars, pattern);
            AppendLeftDigits(digits.Substring(0, 4), "OOOO", bars, pattern);
            AppendModules("11111", 'w', bars, pattern);
            AppendRightDigits(digits.Substring(4, 4), bars, pattern);
            AppendModules("111", 'b', bars, pattern);
            encoded.Append(digits);
            hr.Append(digits);
            return null;
        }

        /// <summary>
        /// UPC-E from 6 digits (number system from UPCESystem), 7 (number system first) or 8 (the
        /// last, a check digit, is recomputed). The check digit is that of the expanded UPC-A
        /// number; it and the number system choose the parities of the six digits.
        /// </summary>
        private string UpcE(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!AllDigits(data) || data.Length < 6 || data.Length > 8)
                return "UPC-E needs 6, 7 or 8 digits.";
            string sevenDigits = data.Length == 6 ? (upceSystem == "1" ? "1" : "0") + data : data.Substring(0, 7);
            if (sevenDigits[0] != '0' && sevenDigits[0] != '1')
                return "The UPC-E number system must be 0 or 1.";
            string upcA = new FontEncoder().ExpandUPCe(sevenDigits);
            checkText = new FontEncoder().MOD10(upcA).ToString();
            string parities = UpcESystem0Parities[checkText[0] - '0'];
            if (sevenDigits[0] == '1')
                parities = parities.Replace('E', 'x').Replace('O', 'E').Replace('x', 'O');

            AppendModules("111", 'b', bars, pattern);
            AppendLeftDigits(sevenDigits.Substring(1, 6), parities, bars, pattern);
            AppendModules("111111", 'w', bars, pattern);
            encoded.Append(sevenDigits + checkText);
            hr.Append(sevenDigits + checkText);
            return null;
        }
    }
}
