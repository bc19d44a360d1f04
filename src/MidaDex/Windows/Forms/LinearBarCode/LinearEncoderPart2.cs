using System;
using System.Text;
using MidaDex.NetAssembly;

namespace MidaDex.Windows.Forms.LinearBarCode
{
    /// <summary>
    /// Turns data into bars and spaces for Code 11, Code 93 (plain and full ASCII), Industrial
    /// and Matrix 2 of 5, Postnet, Planet, Telepen and the USPS Intelligent Mail barcode.
    /// Elements are written one character each: "bars" holds 'b' for a bar and 'w' for a space,
    /// "pattern" its width ('n' narrow, 'w' wide, '1' to '4' modules). The postal codes give
    /// every element width 'n' and mark each bar's height in "pattern" instead: 'f' full or
    /// 'h' half for Postnet and Planet; 'F' full, 'A' ascender, 'D' descender and 'T' tracker
    /// for Intelligent Mail.
    /// </summary>
    internal class LinearEncoderPart2
    {
        private readonly bool checkCharacter;
        private readonly bool checkCharacterInText;

        /// <summary>The check character text of the current run.</summary>
        private string checkText = "";

        /// <summary>
        /// Code 93 values 0 to 46 in the notation of FontEncoder.Code93: "=" is the space and
        /// ! # &amp; @ are the shifts ($) (%) (/) (+).
        /// </summary>
        private const string Code93Values = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-.=$/+%!#&@";

        /// <summary>
        /// The 43 data characters of plain Code 93.
        /// </summary>
        private const string Code93Set = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        /// <summary>
        /// Module widths (bar, space, bar, space, bar, space) of Code 93 values 0 to 46.
        /// </summary>
        private static readonly string[] Code93Widths =
        {
            "131112", "111213", "111312", "111411", "121113", "121212", "121311", "111114", "131211", "141111",
            "211113", "211212", "211311", "221112", "221211", "231111", "112113", "112212", "112311", "122112",
            "132111", "111123", "111222", "111321", "121122", "131121", "212112", "212211", "211122", "211221",
            "221121", "222111", "112122", "112221", "122121", "123111", "121131", "311112", "311211", "321111",
            "112131", "113121", "211131", "121221", "312111", "311121", "122211",
        };

        private const string Code93Start = "111141";

        /// <summary>
        /// The stop character followed by the termination bar.
        /// </summary>
        private const string Code93Stop = "1111411";

        private const string Code11Set = "0123456789-";

        /// <summary>
        /// Code 11 widths (bar, space, bar, space, bar) of 0 to 9 and "-".
        /// </summary>
        private static readonly string[] Code11Widths = { "nnnnw", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "wnnnn", "nnwnn" };

        private const string Code11StartStop = "nnwwn";

        /// <summary>
        /// The five elements of digits 0 to 9 in the 2 of 5 codes, two of them wide.
        /// </summary>
        private static readonly string[] TwoOfFive = { "nnwwn", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "nwnwn" };

        /// <summary>
        /// Bar heights of the postal font glyphs that UniversalFontEncoder writes for Postnet and
        /// Planet: j to m hold two bars, n and o one.
        /// </summary>
        private const string PostalGlyphs = "jklmno";
        private static readonly string[] PostalGlyphHeights = { "hh", "hf", "fh", "ff", "f", "h" };

        /// <summary>
        /// Intelligent Mail bar-to-character map, bar 1 to 65: the character (A to J) and bit
        /// (0 to 12) that extend the bar downwards, then those that extend it upwards.
        /// </summary>
        private static readonly string[] IntelligentMailBars =
        {
            "H2E3", "B10A0", "J12C8", "F5G11", "I9D1", "A1F12", "C5B8", "E4J11", "G3I10", "D9H6",
            "F11B4", "I5C12", "J10A2", "H1G7", "D6E9", "A3I6", "G4C7", "B1J9", "H10F2", "E0D8",
            "G2A4", "I11B0", "J8D12", "C6H7", "F1E10", "B12G9", "H3I0", "F8J7", "E6C10", "D4A5",
            "I4F7", "H11B9", "G0J6", "A6E8", "C1D2", "F9I12", "E11G1", "J5H4", "D3B2", "A7C0",
            "B3E1", "G10D5", "I7J4", "C11F6", "A8H12", "E2I1", "F10D0", "J3A9", "G5C4", "H8B7",
            "F0E5", "C3A10", "G12J2", "D11B6", "I8H9", "F4A11", "B5C2", "J1E12", "I3G6", "H0D7",
            "E7H5", "A12B11", "C9J0", "G8F3", "D10I2",
        };

        private static ushort[] fiveOfThirteen;
        private static ushort[] twoOfThirteen;

        internal LinearEncoderPart2(bool checkCharacter, bool checkCharacterInText)
        {
            this.checkCharacter = checkCharacter;
            this.checkCharacterInText = checkCharacterInText;
        }

        /// <summary>
        /// Encodes data; returns null on success or the message for bad data, and then writes
        /// nothing. Checks that the standard requires (Code 93 C and K, Postnet and Planet,
        /// Telepen, the Intelligent Mail CRC) are always added; CheckCharacter adds the optional
        /// ones of Code 11, Industrial and Matrix 2 of 5.
        /// </summary>
        internal string Encode(Symbologies symbology, string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            switch (symbology)
            {
                case Symbologies.Code11:
                    return Code11(data, bars, pattern, encoded, hr);
                case Symbologies.Code93:
                case Symbologies.Code93Ext:
                    return Code93(data, symbology == Symbologies.Code93Ext, bars, pattern, encoded, hr);
                case Symbologies.Ind25:
                case Symbologies.Mat25:
                    return TwoOf5(data, symbology == Symbologies.Mat25, bars, pattern, encoded, hr);
                case Symbologies.Postnet:
                case Symbologies.Planet:
                    return Postal(data, symbology == Symbologies.Planet, bars, pattern, encoded, hr);
                case Symbologies.Telepen:
                    return Telepen(data, bars, pattern, encoded, hr);
                default:
                    // IntelligentMail, the last of the nine that CalculateSizePaint sends here.
                    return IntelligentMail(data, bars, pattern, encoded, hr);
            }
        }

        //******************************************************************************
        // Code 11
        //******************************************************************************
        /// <summary>
        /// Code 11: start, characters, the C check from FontEncoder.Code11 when CheckCharacter is
        /// set, stop, each character followed by a narrow space.
        /// </summary>
        private string Code11(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!LinearEncoder.AllIn(data, Code11Set))
                return "Code 11 encodes only digits and -.";
            if (checkCharacter)
                checkText = new FontEncoder().Code11(data).Trim('(', ')').Substring(data.Length);
            string text = data + checkText;
            LinearEncoder.AppendModules(Code11StartStop + "n", 'b', bars, pattern);
            foreach (char c in text)
                LinearEncoder.AppendModules(Code11Widths[Code11Set.IndexOf(c)] + "n", 'b', bars, pattern);
            LinearEncoder.AppendModules(Code11StartStop, 'b', bars, pattern);
            encoded.Append(text);
            hr.Append(data);
            if (checkCharacterInText)
                hr.Append(checkText);
            return null;
        }

        //******************************************************************************
        // Code 93
        //******************************************************************************
        /// <summary>
        /// Code 93 with its C and K checks from FontEncoder.Code93. Full ASCII maps each character
        /// to one or two Code 93 characters first. Plain Code 93 takes lower case as upper case,
        /// as FontEncoder does.
        /// </summary>
        private static string Code93(string data, bool fullAscii, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            string source;
            if (fullAscii)
            {
                StringBuilder mapped = new StringBuilder();
                foreach (char c in data)
                {
                    if (c > 127)
                        return "Code 93 Extended encodes only ASCII characters (0-127).";
                    mapped.Append(Code93FullAscii(c));
                }
                source = mapped.ToString();
            }
            else
            {
                source = data.ToUpperInvariant();
                if (!LinearEncoder.AllIn(source, Code93Set))
                    return "Code 93 encodes only 0-9, A-Z, space and - . $ / + %.";
            }
            string text = new FontEncoder().Code93(source);
            text = text.Substring(1, text.Length - 2);
            LinearEncoder.AppendModules(Code93Start, 'b', bars, pattern);
            foreach (char c in text)
                LinearEncoder.AppendModules(Code93Widths[Code93Values.IndexOf(c)], 'b', bars, pattern);
            LinearEncoder.AppendModules(Code93Stop, 'b', bars, pattern);
            encoded.Append(text.Replace('=', ' '));
            hr.Append(fullAscii ? data : data.ToUpperInvariant());
            return null;
        }

        /// <summary>
        /// The Code 93 characters of one ASCII character: Code 93 shares the full ASCII table of
        /// Code 39 Extended, with the shifts $ % / + written ! # &amp; @.
        /// </summary>
        private static string Code93FullAscii(char c)
        {
            string code39 = LinearEncoder.Code39ExtendedMap[c];
            if (code39.Length == 1)
                return code39;
            return "!#&@"["$%/+".IndexOf(code39[0])] + code39.Substring(1);
        }

        //******************************************************************************
        // Industrial and Matrix 2 of 5
        //******************************************************************************
        /// <summary>
        /// Industrial 2 of 5 puts the five widths of a digit in its bars, with narrow spaces;
        /// Matrix 2 of 5 spreads them over bar, space, bar, space, bar and adds a narrow space;
        /// its start and stop open with a 4-module bar. The check added when CheckCharacter is set
        /// is FontEncoder.MOD10.
        /// </summary>
        private string TwoOf5(string data, bool matrix, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!LinearEncoder.AllDigits(data))
                return (matrix ? "Matrix 2 of 5 encodes only digits." : "Industrial 2 of 5 encodes only digits.");
            if (checkCharacter)
                checkText = new FontEncoder().MOD10(data).ToString();
            string text = data + checkText;
            LinearEncoder.AppendModules(matrix ? "4nnnnn" : "wnwnnn", 'b', bars, pattern);
            foreach (char c in text)
            {
                string widths = TwoOfFive[c - '0'];
                if (matrix)
                {
                    LinearEncoder.AppendModules(widths + "n", 'b', bars, pattern);
                }
                else
                {
                    foreach (char w in widths)
                        LinearEncoder.AppendModules(w + "n", 'b', bars, pattern);
                }
            }
            LinearEncoder.AppendModules(matrix ? "4nnnn" : "wnnnw", 'b', bars, pattern);
            encoded.Append(text);
            hr.Append(data);
            if (checkCharacterInText)
                hr.Append(checkText);
            return null;
        }

        //******************************************************************************
        // Postnet and Planet
        //******************************************************************************
        /// <summary>
        /// Postnet and Planet from the glyphs of UniversalFontEncoder (frame bar, five bars a digit,
        /// the check digit, frame bar); the check digit comes from FontEncoder.Postnet.
        /// </summary>
        private static string Postal(string data, bool planet, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!LinearEncoder.AllDigits(data))
                return (planet ? "Planet encodes only digits." : "Postnet encodes only digits.");
            UniversalFontEncoder fonts = new UniversalFontEncoder();
            string glyphs = planet ? fonts.MidaDex_Uni_Planet(data, true) : fonts.MidaDex_Uni_Postnet(data, true);
            bool first = true;
            foreach (char g in glyphs)
            {
                foreach (char height in PostalGlyphHeights[PostalGlyphs.IndexOf(g)])
                {
                    if (!first)
                    {
                        bars.Append('w');
                        pattern.Append('n');
                    }
                    bars.Append('b');
                    pattern.Append(height);
                    first = false;
                }
            }
            encoded.Append(new FontEncoder().Postnet(data, 1));
            hr.Append(data);
            return null;
        }

        //******************************************************************************
        // Telepen
        //******************************************************************************
        /// <summary>
        /// Telepen (full ASCII): start "_", the characters, the check 127 - (sum mod 127) (0 for
        /// 127), stop "z".
        /// </summary>
        private static string Telepen(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            int sum = 0;
            foreach (char c in data)
            {
                if (c > 127)
                    return "Telepen encodes only ASCII characters (0-127).";
                sum += c;
            }
            int check = (127 - sum % 127) % 127;
            string text = data + (char)check;
            LinearEncoder.AppendModules(TelepenWidths('_'), 'b', bars, pattern);
            foreach (char c in text)
                LinearEncoder.AppendModules(TelepenWidths(c), 'b', bars, pattern);
            LinearEncoder.AppendModules(TelepenWidths('z'), 'b', bars, pattern);

            // The stop character's last narrow space falls in the quiet zone.
            bars.Length--;
            pattern.Length--;
            encoded.Append(text);
            hr.Append(data);
            return null;
        }

        /// <summary>
        /// The 16 modules of a Telepen character. Its seven bits and an even parity bit are read
        /// from the lowest: a 1 is narrow bar, narrow space; 00 is wide bar, narrow space; a 0
        /// with ones before the next 0 is wide bar, wide space for one 1, otherwise narrow bar,
        /// wide space at each end with narrow pairs between.
        /// </summary>
        private static string TelepenWidths(char c)
        {
            int value = c;
            int ones = 0;
            for (int i = 0; i < 7; i++)
                ones += (value >> i) & 1;
            value |= (ones & 1) << 7;
            StringBuilder widths = new StringBuilder();
            int bit = 0;
            while (bit < 8)
            {
                if (((value >> bit) & 1) == 1)
                {
                    widths.Append("11");
                    bit++;
                }
                else if (((value >> (bit + 1)) & 1) == 0)
                {
                    widths.Append("31");
                    bit += 2;
                }
                else
                {
                    int next = bit + 1;
                    while (((value >> next) & 1) == 1)
                        next++;
                    int run = next - bit - 1;
                    widths.Append(run == 1 ? "33" : "13");
                    for (int i = 2; i < run; i++)
                        widths.Append("11");
                    widths.Append(run == 1 ? "" : "13");
                    bit = next + 1;
                }
            }
            return widths.ToString();
        }

        //******************************************************************************
        // Intelligent Mail
        //******************************************************************************
        /// <summary>
        /// USPS Intelligent Mail: a 20-digit tracking code (second digit 0 to 4) and a routing code
        /// of 0, 5, 9 or 11 digits, given as one string of digits.
        /// </summary>
        private static string IntelligentMail(string data, StringBuilder bars, StringBuilder pattern, StringBuilder encoded, StringBuilder hr)
        {
            if (!LinearEncoder.AllDigits(data))
                return "Intelligent Mail encodes only digits.";
            int routingLength = data.Length - 20;
            if (routingLength != 0 && routingLength != 5 && routingLength != 9 && routingLength != 11)
                return "Intelligent Mail needs a 20-digit tracking code and a routing code of 0, 5, 9 or 11 digits.";
            if (data[1] > '4')
                return "The second digit of the tracking code must be 0 to 4.";

            // The routing code plus 1, 100001 or 1000100001 (by its length) starts the value.
            long routing = routingLength == 0 ? 0 : long.Parse(data.Substring(20));
            routing += routingLength == 11 ? 1000100001L : routingLength == 9 ? 100001L : routingLength == 5 ? 1L : 0L;
            byte[] value = new byte[13];
            for (int i = 12; i >= 5; i--)
            {
                value[i] = (byte)(routing & 0xFF);
                routing >>= 8;
            }

            // Then each tracking digit is a mixed-radix digit: base 5 for the second, 10 for the rest.
            for (int i = 0; i < 20; i++)
            {
                NumberRecordType digit;
                digit.Base = i == 1 ? 5 : 10;
                digit.Number = data[i] - '0';
                MultiplyAdd(value, digit);
            }
            int crc = Crc11(value);

            // Codewords J (base 636) and I to B (base 1365) are the remainders; A is what is left.
            int[] codewords = new int[10];
            for (int i = 9; i >= 1; i--)
            {
                NumberRecordType digit;
                digit.Base = i == 9 ? 636 : 1365;
                digit.Number = 0;
                DivideInto(value, ref digit);
                codewords[i] = digit.Number;
            }
            codewords[0] = (value[11] << 8) | value[12];
            codewords[9] *= 2;
            if ((crc & 0x400) != 0)
                codewords[0] += 659;

            if (fiveOfThirteen == null)
            {
                fiveOfThirteen = NOfThirteen(5, 1287);
                twoOfThirteen = NOfThirteen(2, 78);
            }
            int[] characters = new int[10];
            for (int i = 0; i < 10; i++)
            {
                characters[i] = codewords[i] < 1287 ? fiveOfThirteen[codewords[i]] : twoOfThirteen[codewords[i] - 1287];
                if ((crc & (1 << i)) != 0)
                    characters[i] = ~characters[i] & 0x1FFF;
            }

            for (int i = 0; i < 65; i++)
            {
                string map = IntelligentMailBars[i];
                int split = map.IndexOfAny("ABCDEFGHIJ".ToCharArray(), 1);
                bool down = CharacterBit(characters, map.Substring(0, split));
                bool up = CharacterBit(characters, map.Substring(split));
                if (i > 0)
                {
                    bars.Append('w');
                    pattern.Append('n');
                }
                bars.Append('b');
                pattern.Append(down ? (up ? 'F' : 'D') : (up ? 'A' : 'T'));
            }
            encoded.Append(data);
            hr.Append(data);
            return null;
        }

        /// <summary>
        /// Whether the bit named like "H2" (character H, bit 2) is set.
        /// </summary>
        private static bool CharacterBit(int[] characters, string name)
        {
            return ((characters[name[0] - 'A'] >> int.Parse(name.Substring(1))) & 1) == 1;
        }

        /// <summary>
        /// value = value * digit.Base + digit.Number, on a big-endian number.
        /// </summary>
        private static void MultiplyAdd(byte[] value, NumberRecordType digit)
        {
            int carry = digit.Number;
            for (int i = value.Length - 1; i >= 0; i--)
            {
                int product = value[i] * digit.Base + carry;
                value[i] = (byte)product;
                carry = product >> 8;
            }
        }

        /// <summary>
        /// Divides a big-endian number by digit.Base and leaves the remainder in digit.Number.
        /// </summary>
        private static void DivideInto(byte[] value, ref NumberRecordType digit)
        {
            int remainder = 0;
            for (int i = 0; i < value.Length; i++)
            {
                int part = (remainder << 8) | value[i];
                value[i] = (byte)(part / digit.Base);
                remainder = part % digit.Base;
            }
            digit.Number = remainder;
        }

        /// <summary>
        /// The 11-bit frame check sequence (generator 0xF35, preset 0x7FF) of the low 102 bits,
        /// most significant first.
        /// </summary>
        private static int Crc11(byte[] value)
        {
            int crc = 0x7FF;
            for (int bit = 101; bit >= 0; bit--)
            {
                int data = (value[12 - bit / 8] >> (bit % 8)) & 1;
                bool feedback = (((crc >> 10) ^ data) & 1) == 1;
                crc = (crc << 1) & 0x7FF;
                if (feedback)
                    crc ^= 0xF35;
            }
            return crc;
        }

        /// <summary>
        /// The table of 13-bit characters with n bits set: each character is followed by its
        /// bit-reversal, and characters equal to their reversal fill the table from the end.
        /// </summary>
        private static ushort[] NOfThirteen(int n, int size)
        {
            ushort[] table = new ushort[size];
            int lower = 0;
            int upper = size - 1;
            for (int count = 0; count < 8192; count++)
            {
                int bits = 0;
                int reverse = 0;
                for (int i = 0; i < 13; i++)
                {
                    bits += (count >> i) & 1;
                    reverse |= ((count >> i) & 1) << (12 - i);
                }
                if (bits != n || reverse < count)
                    continue;
                if (reverse == count)
                {
                    table[upper--] = (ushort)count;
                }
                else
                {
                    table[lower++] = (ushort)count;
                    table[lower++] = (ushort)reverse;
                }
            }
            return table;
        }
    }
}
