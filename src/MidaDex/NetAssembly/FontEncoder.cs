/*
 * Turns input strings into the character sequences that a barcode font draws, with one public
 * method per symbology, and works out each symbology's check characters and readable text. Each
 * method filters the input down to the characters its symbology allows, computes a weighted
 * checksum, maps values onto font glyph codes, and wraps the result in start, stop or guard
 * characters. All methods share the instance fields as scratch space, and several call one
 * another: UCC128 feeds Code128, Code128 and SpliceText call ProcessTilde, which calls MOD10, UPCe
 * calls ExpandUPCe, and the UPC and EAN methods append the output of ProcessEAN2AddOn or
 * ProcessEAN5AddOn. Because a callee overwrites fields such as position, length and parityPattern,
 * a caller must be done with those fields before it makes the call.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace MidaDex.NetAssembly
{
    /// <summary>
    /// Encodes text into the character strings that barcode fonts expect, and computes the check
    /// digits and human-readable text for each symbology. All working state lives in instance
    /// fields that every method overwrites, so one instance must not run two calls at once. Some
    /// fields, such as parityPattern and length, keep their values from one call to the next.
    /// </summary>
    public class FontEncoder
    {
        /// <summary>
        /// position is the 1-based character index that most methods use as their loop variable.
        /// Several loops advance it inside the body to skip characters they have already consumed.
        /// I2of5Mod10, UPCa, UPCe, EAN13, EAN8 and Postnet also borrow it to hold a checksum
        /// remainder. The add-on methods reset it, so it carries no meaning from one call to the
        /// next.
        /// </summary>
        int position;
        /// <summary>
        /// counter is scratch space for Code128's scan of a digit run, and for the running count of
        /// printable characters in Code128's spaced-text modes and in SpliceText.
        /// </summary>
        int counter;
        /// <summary>
        /// encoded collects the glyph string of the symbology being built. Most of the fixed-set
        /// methods clear it at entry and then append glyphs to it one position at a time.
        /// </summary>
        string encoded;
        /// <summary>
        /// codeBuffer holds Code128's symbol characters, set switches included, between the
        /// encoding loop and the checksum loop. The checksum weights are positions in this buffer,
        /// so every switch character counts as a weighted symbol.
        /// </summary>
        string codeBuffer;
        /// <summary>
        /// filtered receives the input after disallowed characters have been removed. The UPC and
        /// EAN methods also reshape it to a base plus add-on length before reading digits from it.
        /// </summary>
        string filtered;
        /// <summary>
        /// output is the result string for the Code128 family and for I2of5. Code128 builds it
        /// inside the checksum loop, so it must be empty before that loop runs.
        /// </summary>
        string output;
        /// <summary>
        /// parityPattern holds one set letter per digit position. EAN13 and the add-on methods
        /// overwrite it outright. UPCe keeps the previous value when the check character is not a
        /// digit, so this field carries state between calls.
        /// </summary>
        string parityPattern;
        /// <summary>
        /// checkSum is a long accumulator for the weighted sums. The surrounding checked arithmetic
        /// turns any overflow into an OverflowException instead of a wrapped value.
        /// </summary>
        long checkSum;
        /// <summary>
        /// weight is the pair weight in Code128c, and the look-back count in ProcessTilde's ~mNN
        /// form.
        /// </summary>
        int weight;
        /// <summary>
        /// charValue is the symbol value of the current character or digit pair, first on its own
        /// and then multiplied by its weight.
        /// </summary>
        long charValue;
        /// <summary>
        /// checkValue is a checksum remainder before it is mapped to a character. ProcessTilde also
        /// stores MOD10 results here.
        /// </summary>
        int checkValue;
        /// <summary>
        /// factor switches between 3 and 1 through the expression 4 − factor in the mod 10 checks.
        /// Code11 instead cycles it from 1 to 10.
        /// </summary>
        int factor;
        /// <summary>
        /// checkDigit is the numeric check in the mod 10, mod 11 and add-on routines. In
        /// Code39Mod43 it holds the character code of the check character instead.
        /// </summary>
        int checkDigit;
        /// <summary>
        /// currentSet is Code128's active code set, "A", "B" or "C". In the UPC, EAN and add-on
        /// loops it holds the parity letter of the current digit.
        /// </summary>
        string currentSet;
        string character;
        /// <summary>
        /// charCode is usually the UTF-16 code of the current character. Several places store a
        /// parsed number in it instead, such as the two-digit identifier prefix in Code128's
        /// readable mode and the digit pairs in I2of5.
        /// </summary>
        int charCode;
        /// <summary>
        /// startChar is the start glyph Code128 chooses. Its code minus 100 seeds the checksum, so
        /// it must be set before the checksum loop runs.
        /// </summary>
        string startChar;
        string checkChar;
        string startCode;
        string stopCode;
        /// <summary>
        /// leadingDigit is the first EAN-13 digit. It picks the parity pattern and is drawn as a
        /// text glyph before the first guard.
        /// </summary>
        int leadingDigit;
        /// <summary>
        /// addOn2 and addOn5 hold the supplementary digits that UPCa and UPCe split off. An empty
        /// string means there is no add-on of that size.
        /// </summary>
        string addOn2;
        string addOn5;
        /// <summary>
        /// addOnText is the glyph string that ProcessEAN2AddOn and ProcessEAN5AddOn build and
        /// return.
        /// </summary>
        string addOnText;
        /// <summary>
        /// readableText is the human-readable string for Code128's text modes and for SpliceText.
        /// </summary>
        string readableText;
        /// <summary>
        /// length is the loop bound of the string currently being walked. Methods reassign it
        /// whenever that string changes, and ExpandUPCe and the add-on routines overwrite it as a
        /// side effect.
        /// </summary>
        int length;
        /// <summary>
        /// aiFound is a flag, 0 or 1, that is set once Code128's readable mode has written an
        /// application identifier at the current marker.
        /// </summary>
        int aiFound;

        /// <summary>
        /// Needs no setup. String fields start as null and numeric fields as 0 until some method
        /// assigns them.
        /// </summary>
        public FontEncoder()
        {
        }

        /// <summary>
        /// Builds a Code 128 string that picks sets A, B and C automatically. ReturnType 0 returns
        /// the full symbol (start, data, check, stop). 1 returns the readable text, with
        /// application identifiers shown in parentheses. 2 returns only the check character. 3 to 5
        /// return the printable text with a space after every N characters. Any other value falls
        /// back to 0.
        /// </summary>
        public string Code128(string DataToFormat, int ReturnType = 0, bool ApplyTilde = false)
        {
            // Reset here, and again at every position of the readable-text loop, so a marker never
            // sees a flag left over from earlier input.
            this.aiFound = 0;
            // output must start empty because the checksum loop appends each buffer character to
            // it. A value left from a previous call would otherwise be drawn in front of the new
            // symbol.
            this.output = "";
            // For example, a ReturnType of 7 or −1 is treated as 0 and yields the full symbol.
            if (ReturnType < 0 | ReturnType > 5)
            {
                ReturnType = 0;
            }
            // Tilde codes are expanded before anything is measured. "~065" therefore counts as the
            // single character "A" when the start set and the lengths are chosen.
            if (ApplyTilde)
            {
                DataToFormat = this.ProcessTilde(DataToFormat);
            }
            // Every ReturnType from 0 to 5 assigns text in one of the three branches at the end,
            // so the null initial value is never returned once the range check has run.
            string text = null;
            this.codeBuffer = "";
            if (ReturnType == 0 | ReturnType == 2)
            {
                // The first character decides the start set: a control character picks A,
                // printable ASCII picks B, and four leading digits pick C. Code 197 forces B, and
                // any code above 201 forces C. Later tests override earlier ones, so this order
                // matters.
                this.character = Strings.Left(DataToFormat, 1);
                this.charCode = (int)Strings.AscW(this.character);
                // length is taken after tilde expansion and bounds the encoding loop below.
                this.length = Strings.Len(DataToFormat);
                // B is the default start. A first character with code 127 to 196, or 198 to 201,
                // matches none of the tests below and still starts in set B.
                this.startChar = "Ì";
                if (this.charCode < 32)
                {
                    this.startChar = "Ë";
                }
                if (this.charCode > 31 & this.charCode < 127)
                {
                    this.startChar = "Ì";
                }
                // The && keeps IsNumeric from running on input shorter than four characters. For
                // example, "1234AB" starts in C, while "123A" and "AB1234" start in B.
                if ((this.length > 3) && Information.IsNumeric(Strings.Mid(DataToFormat, 1, 4)))
                {
                    this.startChar = "Í";
                }
                if (this.charCode == 197)
                {
                    this.startChar = "Ì";
                }
                if (this.charCode > 201)
                {
                    this.startChar = "Í";
                }
                // currentSet is derived from startChar so that the encoding loop does not emit a
                // switch into the set the symbol already starts in.
                if (Operators.CompareString(this.startChar, "Ë", false) == 0)
                {
                    this.currentSet = "A";
                }
                if (Operators.CompareString(this.startChar, "Ì", false) == 0)
                {
                    this.currentSet = "B";
                }
                if (Operators.CompareString(this.startChar, "Í", false) == 0)
                {
                    this.currentSet = "C";
                }
                // codeBuffer collects the symbol characters with set switches mixed in.
                for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
                {
                    // The code is read fresh on every pass, because the branches below may advance
                    // position past more than one character.
                    this.charCode = (int)Strings.AscW(Strings.Mid(DataToFormat, this.position, 1));
                    // Codes above 201 are sent as the single character Ê. Code 197 is sent as Å,
                    // and only from set B, so set C is left first with È.
                    if (this.charCode > 201)
                    {
                        this.codeBuffer = this.codeBuffer + "Ê";
                    }
                    else if (this.charCode == 197)
                    {
                        if (Operators.CompareString(this.currentSet, "C", false) == 0)
                        {
                            this.codeBuffer += "È";
                            this.currentSet = "B";
                        }
                        this.codeBuffer += "Å";
                    }
                    else if (((this.position < this.length - 2 & Information.IsNumeric(Strings.Mid(DataToFormat, this.position, 1)) & Information.IsNumeric(Strings.Mid(DataToFormat, this.position + 1, 1)) & Information.IsNumeric(Strings.Mid(DataToFormat, this.position, 4))) | (this.position < this.length & Information.IsNumeric(Strings.Mid(DataToFormat, this.position, 1)) & Information.IsNumeric(Strings.Mid(DataToFormat, this.position + 1, 1)) & Operators.CompareString(this.currentSet, "C", false) == 0)))
                    {
                        // When switching into C, the digit run is counted. factor flips between 3
                        // and 1 on each digit, so ending on 1 means the run is odd. For example,
                        // "12345" leaves factor 1, so "1" is sent in the current set and "23" and
                        // "45" go in C.
                        if (Operators.CompareString(this.currentSet, "C", false) != 0)
                        {
                            // The scan starts at the current digit and counts forward while
                            // characters are digits. Only the parity of the run length is used,
                            // through the factor flips.
                            this.counter = this.position;
                            this.factor = 3;
                            while (this.counter <= this.length & Information.IsNumeric(Strings.Mid(DataToFormat, this.counter, 1)))
                            {
                                this.factor = checked(4 - this.factor);
                                this.counter = this.counter + 1;
                            }
                            if (this.factor == 1)
                            {
                                // The odd leading digit is sent in the current set as its own
                                // character code. position then moves on, so the digits that
                                // remain pair up evenly once set C begins.
                                this.codeBuffer += Conversions.ToString(Strings.ChrW(this.charCode));
                                this.position = this.position + 1;
                            }
                        }
                        // A digit pair is taken in one of two cases. Either the four characters
                        // from here pass IsNumeric, start with two digits and lie within the input
                        // (position < length − 2, so position + 3 ≤ length), or the symbol is
                        // already in C and a digit pair fits before the end. For example, in
                        // "AB1234" position 3 passes the first test. In "AB123" it fails, so those
                        // digits go in set B.
                        if (Operators.CompareString(this.currentSet, "C", false) != 0)
                        {
                            // Ç is written only on entry into C. Later pairs in the same C run add
                            // no switch.
                            this.codeBuffer = this.codeBuffer + "Ç";
                        }
                        this.currentSet = "C";
                        // The digit pair becomes one value from 0 to 99. Values 1 to 94 add 32,
                        // values 95 and up add 100, and 0 uses Â, matching the checksum decoding
                        // further down.
                        this.character = Strings.Mid(DataToFormat, this.position, 2);
                        this.charValue = Conversions.ToLong(this.character);
                        if (this.charValue < 95L & this.charValue > 0L)
                        {
                            this.codeBuffer += Conversions.ToString(Strings.ChrW((int)(this.charValue + 32L)));
                        }
                        if (this.charValue > 94L)
                        {
                            this.codeBuffer += Conversions.ToString(Strings.ChrW((int)(this.charValue + 100L)));
                        }
                        if (this.charValue == 0L)
                        {
                            this.codeBuffer += "Â";
                        }
                        // Together with the loop increment this consumes two digits.
                        this.position = this.position + 1;
                    }
                    else if (this.position <= this.length && (Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) < 32L | (Operators.CompareString(this.currentSet, "A", false) == 0 && Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) > 32L && Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) < 96L)))
                    {
                        // Set A takes any control character, and also printable codes 33 to 95
                        // while the symbol is already in A. A space (32) fails the A test, so a
                        // space after a control character falls to the set B branch and costs a
                        // switch.
                        if (Operators.CompareString(this.currentSet, "A", false) != 0)
                        {
                            // É is written when leaving B or C for A. The checksum loop counts it
                            // as a weighted symbol like any other buffer character.
                            this.codeBuffer = this.codeBuffer + "É";
                        }
                        this.currentSet = "A";
                        this.charCode = (int)Strings.AscW(Strings.Mid(DataToFormat, this.position, 1));
                        if (this.charCode == 32)
                        {
                            this.codeBuffer = this.codeBuffer + "Â";
                        }
                        else if (this.charCode < 32)
                        {
                            // Control codes 0 to 31 are shifted up by 96 into the glyph range. For
                            // example, a tab (9) becomes code 105, which the checksum reads as 105
                            // − 32 = 73.
                            this.codeBuffer += Strings.ChrW((int)(this.charCode + 96));
                        }
                        else if (this.charCode > 32)
                        {
                            // Codes 33 to 95 are their own glyphs in set A, so they pass through
                            // unchanged.
                            this.codeBuffer += (Strings.ChrW(this.charCode));
                        }
                    }
                    else if (this.position <= this.length && Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) < 127)
                    {
                        // Every code below 127 that is not a set A case lands here. Codes 127 to
                        // 196 and 198 to 201 match none of the branches and are left out of the
                        // buffer.
                        if (Operators.CompareString(this.currentSet, "B", false) != 0)
                        {
                            this.codeBuffer = this.codeBuffer + "È";
                        }
                        this.currentSet = "B";
                        this.charCode = (int)Strings.AscW(Strings.Mid(DataToFormat, this.position, 1));
                        if (this.charCode == 32)
                        {
                            // Â keeps a space visible. Its checksum value of 0 equals the value a
                            // space would have, 32 − 32.
                            this.codeBuffer = this.codeBuffer + "Â";
                        }
                        else
                        {
                            this.codeBuffer += Strings.ChrW(this.charCode);
                        }
                    }
                }
            }
            // Readable-text mode. Markers 212 to 218 introduce an application identifier of 2 to 8
            // digits. Marker 202 uses the two digits after it to choose the identifier length.
            if (ReturnType == 1)
            {
                // Readable text is built from the caller's data, not from codeBuffer, so this mode
                // does not need the encoding branch to have run.
                this.readableText = "";
                this.length = Strings.Len(DataToFormat);
                for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
                {
                    // aiFound is cleared at each position, so every marker starts its own pass
                    // through the rules below.
                    this.aiFound = 0;
                    this.charCode = (int)Strings.AscW(Strings.Mid(DataToFormat, this.position, 1));
                    // A marker is only handled when at least three characters follow it, and each
                    // branch also checks that enough characters remain for its length.
                    if ((this.position < this.length - 2 & (this.charCode == 202 | this.charCode > 211 & this.charCode < 219)))
                    {
                        if ((Information.IsNumeric(Strings.Mid(DataToFormat, this.position + 1, 1)) & Information.IsNumeric(Strings.Mid(DataToFormat, this.position + 2, 1))))
                        {
                            // The two characters after the marker are parsed as the identifier's
                            // leading number. For example, a 202 marker followed by "01" gives 1,
                            // which selects the 2-digit rule and shows " (01) ".
                            this.character = Strings.Mid(DataToFormat, this.position + 1, 2);
                            this.charCode = Conversions.ToInteger(this.character);
                        }
                        else
                        {
                            // If the two characters after the marker are not both digits, 81 is
                            // used, which falls into the 4-digit rule below.
                            this.charCode = 81;
                        }
                        // Markers 212 to 218 fix the identifier length outright, whatever digits
                        // follow. 212 takes two digits, and each later marker takes one more.
                        if (this.aiFound == 0 & Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) == 212)
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 2) + ") ";
                            // position skips the identifier digits, and the loop increment then
                            // moves to the first character after them.
                            this.position = this.position + 2;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 3 & this.aiFound == 0 & Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) == 213))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 3) + ") ";
                            this.position = this.position + 3;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 4 & this.aiFound == 0 & Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) == 214))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 4) + ") ";
                            this.position = this.position + 4;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 5 & this.aiFound == 0 & Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) == 215))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 5) + ") ";
                            this.position = this.position + 5;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 6 & this.aiFound == 0 & Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) == 216))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 6) + ") ";
                            this.position = this.position + 6;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 7 & this.aiFound == 0 & Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) == 217))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 7) + ") ";
                            this.position = this.position + 7;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 8 & this.aiFound == 0 & Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) == 218))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 8) + ") ";
                            this.position = this.position + 8;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 4 & this.aiFound == 0 & ((this.charCode <= 81 & this.charCode >= 80) | (this.charCode <= 34 & this.charCode >= 31))))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 4) + ") ";
                            this.position = this.position + 4;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 3 & this.aiFound == 0 & ((this.charCode <= 49 & this.charCode >= 40) | (this.charCode <= 25 & this.charCode >= 23))))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 3) + ") ";
                            this.position = this.position + 3;
                            this.aiFound = 1;
                        }
                        else if ((((this.charCode <= 30 & this.aiFound == 0) & this.charCode >= 0) | (this.charCode <= 99 & this.charCode >= 90)))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 2) + ") ";
                            this.position = this.position + 2;
                            this.aiFound = 1;
                        }
                        else if ((this.position < this.length - 4 & this.aiFound == 0))
                        {
                            this.readableText = this.readableText + " (" + Strings.Mid(DataToFormat, this.position + 1, 4) + ") ";
                            this.position = this.position + 4;
                            this.aiFound = 1;
                        }
                    }
                    else if (Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) < 32)
                    {
                        // A control character outside a marker becomes a single space in the
                        // readable text.
                        this.readableText += " ";
                    }
                    else if ((Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) > 31 & Strings.AscW(Strings.Mid(DataToFormat, this.position, 1)) < 128))
                    {
                        // Printable ASCII is copied as it is. Codes of 128 and above are dropped
                        // unless they are handled as markers, and that includes a marker too close
                        // to the end.
                        this.readableText += Strings.Mid(DataToFormat, this.position, 1);
                    }
                }
            }
            // Spaced text: a space follows every ReturnType printable characters. A non-printable
            // character leaves the counter unchanged, so a space is added again at that point;
            // this includes a control character before the first printable one, where the counter
            // is still 0.
            if (ReturnType > 2)
            {
                this.readableText = "";
                this.length = Strings.Len(DataToFormat);
                this.counter = 0;
                for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
                {
                    this.charCode = (int)Strings.AscW(Strings.Mid(DataToFormat, this.position, 1));
                    if ((this.charCode > 31 & this.charCode < 128))
                    {
                        this.readableText += Strings.Mid(DataToFormat, this.position, 1);
                        this.counter = this.counter + 1;
                    }
                    // ReturnType is 3, 4 or 5 here. For example, "ABCDEFG" with 3 gives "ABC DEF
                    // G". An input whose printable count is a multiple of ReturnType ends with a
                    // trailing space.
                    if (((this.counter % ReturnType) == 0))
                    {
                        this.readableText += " ";
                    }
                }
            }
            // Checksum: the start value (start character code minus 100, so 103, 104 or 105) plus
            // each symbol value times its 1-based position, mod 103. Symbol values are code − 32
            // below 135 and code − 100 above, and Â counts as 0.
            if (ReturnType == 0 | ReturnType == 2)
            {
                // DataToFormat is not read after this point. The checksum works from codeBuffer
                // alone.
                DataToFormat = "";
                this.checkSum = checked((int)Strings.AscW(this.startChar) - 100);
                this.length = Strings.Len(this.codeBuffer);
                for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
                {
                    // For example, "12" is too short for set C, so the buffer is "12" in set B.
                    // This gives 104 + 17·1 + 18·2 = 157, and 157 mod 103 = 54, so the check is
                    // code 86, "V".
                    this.charCode = (int)Strings.AscW(Strings.Mid(this.codeBuffer, this.position, 1));
                    if ((this.charCode < 135))
                    {
                        this.charValue = checked(this.charCode - 32);
                    }
                    if ((this.charCode > 134))
                    {
                        this.charValue = checked(this.charCode - 100);
                    }
                    // Â is code 194, which the code − 100 rule above would read as 94. This test
                    // therefore has to run after that rule so that Â gets value 0.
                    if ((this.charCode == 194))
                    {
                        this.charValue = 0L;
                    }
                    // The start value enters the sum unweighted. Buffer characters, switches
                    // included, are weighted by their 1-based place in codeBuffer, so an extra
                    // switch shifts the weight of everything after it.
                    this.charValue = checked(this.charValue * this.position);
                    this.checkSum = checked(this.checkSum + this.charValue);
                    // A space in the buffer is written as Â so the font receives a visible glyph.
                    // Its value was already taken as 0 above.
                    if ((this.charCode == 32))
                    {
                        this.charCode = 194;
                    }
                    // output receives the buffer characters as they will be drawn, after the space
                    // substitution above.
                    this.output += Conversions.ToString(Strings.ChrW(this.charCode));
                }
                // The check value maps back to a character by the same rule: 1–94 add 32, 95–102
                // add 100, and 0 becomes Â.
                this.checkValue = checked((int)(this.checkSum % 103L));
                // The three tests cover 0 to 102 without overlap, so checkChar is assigned on
                // every call that reaches here. For example, 95 becomes code 195.
                if (this.checkValue < 95 & this.checkValue > 0)
                {
                    this.checkChar = (Conversions.ToString(Strings.ChrW(checked(this.checkValue + 32))));
                }
                if ((this.checkValue > 94))
                {
                    this.checkChar = (Conversions.ToString(Strings.ChrW(checked(this.checkValue + 100))));
                }
                if ((this.checkValue == 0))
                {
                    this.checkChar = "Â";
                }
            }
            // Clearing the buffer here keeps the next call from inheriting this call's symbols.
            this.codeBuffer = "";
            if (ReturnType == 0)
            {
                // The full symbol is start, data, check and the Î stop. For the "12" example this
                // gives "Ì12VÎ".
                text = this.startChar + this.output + this.checkChar + "Î";
            }
            if (ReturnType == 1 | ReturnType > 2)
            {
                // Modes 3 to 5 also reach this line and return the spaced text built above.
                text = this.readableText;
            }
            if (ReturnType == 2)
            {
                // Mode 2 returns the check character alone. The encoding loop still ran for it,
                // because the check depends on the set choices and switches.
                text = this.checkChar;
            }
            return text;
        }

        /// <summary>
        /// Set A only. The input must already hold symbol characters, since each character's value
        /// is read straight from its code and nothing is filtered. The checksum starts at 103, the
        /// value of the Ë start.
        /// </summary>
        public string Code128a(string DataToEncode)
        {
            this.output = "";
            this.checkSum = (103L);
            // The start glyph Ë goes first, and its value of 103 is already in checkSum.
            this.output = "Ë";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                // Values follow the same split as Code128, code − 32 or code − 100. For example,
                // "A" gives 103 + 33·1 = 136, and 136 mod 103 = 33, so the check is code 65 and
                // the result is "ËAAÎ".
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                if ((this.charCode < 135))
                {
                    this.charValue = checked(this.charCode - 32);
                }
                if ((this.charCode > 134))
                {
                    this.charValue = checked(this.charCode - 100);
                }
                // The weight is the character's 1-based position in the input, because no switch
                // characters are inserted here.
                this.charValue = checked(this.charValue * this.position);
                this.checkSum = checked(this.checkSum + this.charValue);
                // A space keeps its value of 0 in the checksum but is drawn as Â.
                if ((this.charCode == 32))
                {
                    this.charCode = 194;
                }
                this.output += Conversions.ToString(Strings.ChrW(this.charCode));
            }
            // The remainder is 0 to 102, and the three tests below give each value exactly one
            // check character.
            this.checkValue = checked((int)(this.checkSum % 103L));
            if (this.checkValue < 95 & this.checkValue > 0)
            {
                this.checkChar = (Conversions.ToString(Strings.ChrW(checked(this.checkValue + 32))));
            }
            if ((this.checkValue > 94))
            {
                this.checkChar = (Conversions.ToString(Strings.ChrW(checked(this.checkValue + 100))));
            }
            if ((this.checkValue == 0))
            {
                this.checkChar = ("Â");
            }
            // The Î stop follows the check, the same ending Code128 uses.
            this.output = this.output + this.checkChar + "Î";
            string text = this.output;
            return text;
        }

        /// <summary>
        /// Set B only, under the same rules as Code128a, with a start value of 104. For example,
        /// "AB" gives 104 + 33·1 + 34·2 = 205, and 205 mod 103 = 102, so the check character is
        /// code 202.
        /// </summary>
        public string Code128b(string DataToEncode)
        {
            this.output = "";
            // 104 is the value of the Ì start that is written next.
            this.checkSum = 104L;
            this.output = "Ì";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                // Characters are used as they are. No set switches or digit pairing take place, so
                // each digit costs one symbol.
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                if (this.charCode < 135)
                {
                    this.charValue = checked(this.charCode - 32);
                }
                if (this.charCode > 134)
                {
                    this.charValue = checked(this.charCode - 100);
                }
                this.charValue = checked(this.charValue * this.position);
                this.checkSum = checked(this.checkSum + this.charValue);
                // A space is drawn as Â after its value of 0 has been counted, as in Code128a.
                if (this.charCode == 32)
                {
                    this.charCode = 194;
                }
                this.output += Conversions.ToString(Strings.ChrW(this.charCode));
            }
            // For an empty string the sum stays 104, so the check value is 1 and the check
            // character is "!".
            this.checkValue = checked((int)(this.checkSum % 103L));
            if (this.checkValue < 95 & this.checkValue > 0)
            {
                this.checkChar = Conversions.ToString(Strings.ChrW(checked(this.checkValue + 32)));
            }
            if (this.checkValue > 94)
            {
                this.checkChar = Conversions.ToString(Strings.ChrW(checked(this.checkValue + 100)));
            }
            if (this.checkValue == 0)
            {
                this.checkChar = "Â";
            }
            // The result is the start, the data, the check and the Î stop.
            this.output = this.output + this.checkChar + "Î";
            string text = this.output;
            return text;
        }

        /// <summary>
        /// Set C: non-digits are dropped, and an odd count gets a leading zero so the digits pair
        /// up. For example, "123" becomes "0123", which holds the pairs 01 and 23.
        /// </summary>
        public string Code128c(string DataToEncode, int ReturnType = 0)
        {
            // Any ReturnType outside 0 to 2 falls back to the full symbol.
            if ((ReturnType != 0) && (ReturnType != 1) && (ReturnType != 2))
            {
                ReturnType = 0;
            }
            this.output = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            // Each single character is tested with IsNumeric, so digits are kept and letters are
            // dropped before pairing.
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                if (Information.IsNumeric(Strings.Mid(DataToEncode, this.position, 1)))
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            DataToEncode = this.filtered;
            // An empty filtered string has even length and gets no pad. The pair loop then adds
            // nothing and the sum stays 105, which gives check value 2, code 34.
            if ((Strings.Len(DataToEncode) % 2 == 1))
            {
                DataToEncode = "0" + DataToEncode;
            }
            this.output = "Í";
            // 105 is the start value of the set C start character Í, and each pair is weighted 1,
            // 2, 3 and so on.
            this.checkSum = (105L);
            this.weight = 1;
            this.length = Strings.Len(DataToEncode);
            // The loop steps by two, so each pass reads one pair. The pad above makes sure the
            // last pair is complete.
            for (this.position = 1; this.position <= this.length; this.position = this.position + 2)
            {
                // For example, "0123" gives the pairs 1 and 23, drawn as codes 33 and 55. The sum
                // 105 + 1·1 + 23·2 = 152 leaves 49, so the check is code 81, "Q".
                this.charValue = Conversions.ToLong(Strings.Mid(DataToEncode, this.position, 2));
                if ((this.charValue < 95L) & this.charValue > 0L)
                {
                    this.output += Conversions.ToString(Strings.ChrW(checked((int)(this.charValue + 32L))));
                }
                if ((this.charValue > 94L))
                {
                    this.output += Conversions.ToString(Strings.ChrW(checked((int)(this.charValue + 100L))));
                }
                if ((this.charValue == 0L))
                {
                    this.output += ("Â");
                }
                this.charValue = checked(this.charValue * this.weight);
                this.checkSum = checked(this.checkSum + this.charValue);
                this.weight = checked(this.weight + 1);
            }
            this.checkValue = checked((int)(this.checkSum % 103L));
            if (this.checkValue < 95 & this.checkValue > 0)
            {
                this.checkChar = (Conversions.ToString(Strings.ChrW(checked(this.checkValue + 32))));
            }
            if ((this.checkValue > 94))
            {
                this.checkChar = (Conversions.ToString(Strings.ChrW(checked(this.checkValue + 100))));
            }
            if ((this.checkValue == 0))
            {
                this.checkChar = ("Â");
            }
            string text = null;
            if (ReturnType == 0)
            {
                // Mode 0 gives the pair glyphs, the check and the Î stop. output already begins
                // with the Í start.
                text = this.output + this.checkChar + "Î";
            }
            else if (ReturnType == 1)
            {
                // ReturnType 1 appends the decimal check value, which can be one to three digits.
                // ReturnType 2 uses Str, which puts a leading space before a non-negative number.
                text = DataToEncode + Conversions.ToString(this.checkValue);
            }
            else if (ReturnType == 2)
            {
                // Mode 2 returns only the numeric check value as text, without its character form.
                text = Conversion.Str(this.checkValue);
            }
            return text;

        }

        /// <summary>
        /// Interleaved 2 of 5 without a check digit: keeps digits only and pads an odd count with a
        /// leading zero. Pairs 00–93 are written as code + 33 and 94–99 as code + 103. For example,
        /// "94" becomes code 197.
        /// </summary>
        public string I2of5(string DataToEncode)
        {
            this.encoded = "";
            DataToEncode = Strings.RTrim(Strings.LTrim(DataToEncode));
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Only the ASCII digits, codes 48 to 57, are kept.
                if ((this.charCode > 47 & this.charCode < 58))
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            DataToEncode = this.filtered;
            // A leading zero makes the count even so that every pair below is complete. For
            // example, "123" becomes "0123".
            if (Strings.Len(DataToEncode) % 2 == 1)
            {
                DataToEncode = "0" + DataToEncode;
            }
            this.startCode = "Ë";
            this.stopCode = "Ì";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 2)
            {
                // Val reads the two digits as a number, and Round turns the double into an int.
                this.charCode = (int)System.Math.Round(Conversion.Val(Strings.Mid(DataToEncode, this.position, 2)));
                // For example, "1234" gives the pairs 12 and 34, drawn as codes 45 ("-") and 67
                // ("C"), so the result is "Ë-CÌ". An empty input gives "ËÌ".
                if ((this.charCode < 94))
                {
                    this.encoded += (Conversions.ToString(Strings.ChrW(this.charCode + 33)));
                }
                if ((this.charCode > 93))
                {
                    this.encoded += (Conversions.ToString(Strings.ChrW(this.charCode + 103)));
                }
            }
            // The start and stop glyphs wrap the pair glyphs. No check character is added in this
            // method.
            this.output = this.startCode + this.encoded + this.stopCode;
            string text = this.output;
            return text;
        }

        /// <summary>
        /// Code 39 with a mod 43 check. Input is upper-cased, and only 0–9, A–Z, space and - . $ /
        /// + % are kept. ReturnType 0 returns the symbol with ! delimiters and a trailing space, 1
        /// returns data plus check, and 2 returns the check only.
        /// </summary>
        public string Code39Mod43(string DataToEncode, int ReturnType = 0)
        {
            if ((ReturnType != 0) && (ReturnType != 1) && (ReturnType != 2))
            {
                ReturnType = 0;
            }
            // Upper-casing comes first, so lower-case letters survive the filter as capitals.
            DataToEncode = Strings.UCase(DataToEncode);
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                // The tested codes do not overlap, so each character is appended at most once.
                // Anything else, such as "*" or "#", is dropped.
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                if (this.charCode < 58 && this.charCode > 47)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode < 91 && this.charCode > 64)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode == 32)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode == 45)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode == 46)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode == 36)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode == 47)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode == 43)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode == 37)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            DataToEncode = this.filtered;
            // The sum is unweighted. The check is the plain total of the character values mod 43.
            this.checkSum = 0L;
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Value table: digits are 0–9, letters are 10–35, then - . space $ / + % are
                // 36–42. For example, "AB" gives 10 + 11 = 21, so the check character is "L".
                if (this.charCode < 58 && this.charCode > 47)
                {
                    this.charValue = checked(this.charCode - 48);
                }
                if (this.charCode < 91 && this.charCode > 64)
                {
                    this.charValue = checked(this.charCode - 55);
                }
                if (this.charCode == 32)
                {
                    this.charValue = 38L;
                }
                if (this.charCode == 45)
                {
                    this.charValue = 36L;
                }
                if (this.charCode == 46)
                {
                    this.charValue = 37L;
                }
                if (this.charCode == 36)
                {
                    this.charValue = 39L;
                }
                if (this.charCode == 47)
                {
                    this.charValue = 40L;
                }
                if (this.charCode == 43)
                {
                    this.charValue = 41L;
                }
                if (this.charCode == 37)
                {
                    this.charValue = (42L);
                }
                // A space is written as "=" in the output. Its value of 38 was already set above.
                if (this.charCode == 32)
                {
                    this.charCode = 61;
                }
                this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                this.checkSum = checked(this.checkSum + this.charValue);
            }
            // The check value maps back through the same table, and 38 gives "=" to match the
            // space glyph. Empty input gives 0, so the check character is "0".
            this.checkValue = checked((int)(this.checkSum % 43L));
            // mod 43 keeps checkValue between 0 and 42, and every value in that range has one
            // assignment below, so checkDigit is set on each call.
            if (this.checkValue < 10)
            {
                this.checkDigit = checked(this.checkValue + 48);
            }
            if (this.checkValue < 36 && this.checkValue > 9)
            {
                this.checkDigit = checked(this.checkValue + 55);
            }
            if (this.checkValue == 38)
            {
                this.checkDigit = 61;
            }
            if (this.checkValue == 36)
            {
                this.checkDigit = 45;
            }
            if (this.checkValue == 37)
            {
                this.checkDigit = 46;
            }
            if (this.checkValue == 39)
            {
                this.checkDigit = 36;
            }
            if (this.checkValue == 40)
            {
                this.checkDigit = 47;
            }
            if (this.checkValue == 41)
            {
                this.checkDigit = 43;
            }
            if (this.checkValue == 42)
            {
                this.checkDigit = 37;
            }
            string text = null;
            if (ReturnType == 0)
            {
                // Mode 0 wraps the data and check in "!" delimiters and ends with a space, which
                // is part of the returned string.
                text = "!" + this.encoded + Strings.ChrW(this.checkDigit) + "! ";
            }
            else if (ReturnType == 1)
            {
                // Mode 1 has no delimiters, and a space in the data still appears as "=".
                text = this.encoded + Strings.ChrW(this.checkDigit);
            }
            else if (ReturnType == 2)
            {
                // Mode 2 returns the check character by itself, so a check of 38 comes back as
                // "=".
                text = Strings.ChrW(this.checkDigit).ToString();
            }
            return text;

        }

        /// <summary>
        /// Code 39 without a check: trims, turns spaces into "=", and wraps the result in "!".
        /// Nothing else is filtered, so the input must already be Code 39 characters.
        /// </summary>
        public string Code39(string DataToEncode)
        {
            this.encoded = "";
            DataToEncode = Strings.RTrim(Strings.LTrim(DataToEncode));
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                // Characters are copied one by one, and only a space is changed. For example, " AB
                // 12 " is trimmed and becomes "!AB=12!".
                this.character = Strings.Mid(DataToEncode, this.position, 1);
                if (Operators.CompareString(this.character, " ", false) == 0)
                {
                    this.character = "=";
                }
                this.encoded += this.character;
            }
            string text = "!" + this.encoded + "!";
            return text;
        }

        /// <summary>
        /// Interleaved 2 of 5 with a mod 10 check. The digits are weighted 3, 1, 3 and so on from
        /// the right, and the check digit is appended before padding. For example, "1234" gives 4·3
        /// + 3 + 2·3 + 1 = 22, so the check is 8. "12348" has odd length and becomes "012348".
        /// </summary>
        public string I2of5Mod10(string DataToEncode, int ReturnType = 0)
        {
            if ((ReturnType != 0) && (ReturnType != 1) && (ReturnType != 2))
            {
                ReturnType = 0;
            }
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                // Only ASCII digits pass, so the check and the pairs below never see other
                // characters.
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                if ((this.charCode > 47 & this.charCode < 58))
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            DataToEncode = this.filtered;
            // The rightmost digit gets weight 3, and 4 − factor switches the weight between 3 and
            // 1 for each digit further left.
            this.factor = 3;
            this.checkSum = (0L);
            for (this.position = Strings.Len(DataToEncode); this.position >= 1; this.position = this.position - 1)
            {
                this.charCode = Conversions.ToInteger(Strings.Mid(DataToEncode, this.position, 1));
                this.checkSum = checked(this.checkSum + (this.charCode * this.factor));
                this.factor = checked(4 - this.factor);
            }
            // position is reused to hold the remainder, since the loop is finished with it.
            this.position = checked((int)(this.checkSum % 10L));
            if (this.position != 0)
            {
                this.checkDigit = checked(10 - this.position);
            }
            else
            {
                this.checkDigit = 0;
            }
            // The check digit becomes part of the data, so both ReturnType 1 and the pair glyphs
            // include it.
            DataToEncode += Conversions.ToString(this.checkDigit);
            // The padding zero comes after the check, and a leading zero adds nothing to the
            // weighted sum, so the check stays valid.
            if (Strings.Len(DataToEncode) % 2 == 1)
            {
                DataToEncode = "0" + DataToEncode;
            }
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 2)
            {
                // Each pair is read as a number from 0 to 99 and drawn as in I2of5. For "012348"
                // the pairs 01, 23 and 48 give codes 34, 56 and 81.
                this.charCode = Conversions.ToInteger(Strings.Mid(DataToEncode, this.position, 2));
                if (this.charCode < 94)
                {
                    this.encoded += Conversions.ToString(Strings.ChrW(this.charCode + 33));
                }
                if (this.charCode > 93)
                {
                    this.encoded += Conversions.ToString(Strings.ChrW(this.charCode + 103));
                }
            }
            string text = null;
            if (ReturnType == 0)
            {
                // Mode 0 wraps the pair glyphs in the same Ë start and Ì stop that I2of5 uses.
                text = "Ë" + this.encoded + "Ì";
            }
            else if (ReturnType == 1)
            {
                // Mode 1 returns the digits with the check, including any padding zero, such as
                // "012348".
                text = DataToEncode;
            }
            else if (ReturnType == 2)
            {
                // Str puts a leading space before the digit.
                text = Conversion.Str(this.checkDigit);
            }
            return text;
        }

        /// <summary>
        /// MSI with a mod 10 check. Digits in odd places counted from the right are read as one
        /// number and doubled, and the digits of that product are summed. The other digits are
        /// added, and the check brings the total up to a multiple of 10. For example, "1234" gives
        /// odd digits "24" and 24·2 = 48, so 4 + 8 = 12; adding 3 + 1 gives 16, so the check is 4.
        /// </summary>
        public string MSI(string DataToEncode, int ReturnType = 0)
        {
            if ((ReturnType != 0) && (ReturnType != 1) && (ReturnType != 2))
            {
                ReturnType = 0;
            }
            string result = "";
            long evenSum;
            string doubledText;
            string digits = "";
            // dataLength is a long local. This method keeps its sums in locals and changes only
            // the position and charCode fields.
            long dataLength = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= dataLength; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                if ((this.charCode > 47 & this.charCode < 58))
                {
                    digits += (Strings.Mid(DataToEncode, this.position, 1));
                }
            }
            DataToEncode = digits;
            dataLength = Strings.Len(DataToEncode);
            string oddDigits = "";
            // takeDigit starts as true, so the rightmost digit is the first one taken into
            // oddDigits.
            bool takeDigit = true;
            evenSum = (0L);
            for (int i = (int)dataLength; i >= 1; i = i + -1)
            {
                if (takeDigit)
                {
                    // Prepending keeps the taken digits in their original order. For "12345" they
                    // are 1, 3 and 5, which gives "135".
                    oddDigits = Strings.Mid(DataToEncode, i, 1) + oddDigits;
                    takeDigit = false;
                }
                else
                {
                    // Each untaken digit is added as a plain value. For "12345" these are 4 and 2,
                    // so evenSum is 6.
                    evenSum = (long)System.Math.Round(evenSum + Conversion.Val(Strings.Mid(DataToEncode, i, 1)));
                    takeDigit = true;
                }
            }
            // The odd digits are read as a double through Val, so a very long run loses precision
            // before doubling.
            long doubled = (long)System.Math.Round(Conversion.Val(oddDigits) * 2d);
            // Format with an empty format string gives the plain decimal digits of the product,
            // for example "270" for 135 · 2.
            doubledText = Strings.Format(doubled, "");
            dataLength = Strings.Len(doubledText);
            long digitSum = 0L;
            int doubledLength = (int)dataLength;
            // The product's digits are summed one by one. For 270 this gives 2 + 7 + 0 = 9, and
            // with evenSum 6 the total for "12345" is 15, so its check is 5.
            for (int i = 1; i <= doubledLength; i = i + 1)
            {
                digitSum = (long)System.Math.Round(digitSum + Conversion.Val(Strings.Mid(doubledText, i, 1)));
            }
            // The sum of the untaken digits is added before the remainder is taken.
            digitSum = checked(digitSum + evenSum);
            digitSum %= 10L;
            string checkText;
            if (digitSum != (0L))
            {
                // For example, a total of 16 leaves 6, so the check is "4". A total of 20 gives
                // "0" through the else branch.
                checkText = Strings.Format(checked(10L - digitSum), "");
            }
            else
            {
                checkText = "0";
            }
            // ReturnType 0 returns the data and check inside parentheses, 1 returns the filtered
            // digits without the check, and 2 returns the check alone.
            switch (ReturnType)
            {
                case 0:
                    // Mode 0 wraps the digits and check in parentheses. An input with no digits
                    // gives "(0)", because an empty oddDigits reads as 0.
                    result = "(" + DataToEncode + checkText + ")";
                    break;
                case 1:
                    // Mode 1 returns the filtered digits without the check.
                    result = DataToEncode;
                    break;
                case 2:
                    // Mode 2 returns the check digit alone.
                    result = checkText;
                    break;
            }
            return result;
        }

        /// <summary>
        /// UPC-A. The filtered digit count decides the layout: 11 or 12 digits are the base (a 12th
        /// digit is dropped and recomputed), 13 or 14 add a 2-digit add-on, and 16 or 17 add a
        /// 5-digit one. For 14 and 17 the supplied check digit at position 12 is removed. Counts
        /// under 11, 15 or over 18 become all zeros.
        /// </summary>
        public string UPCa(String DataToEncode)
        {
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Only ASCII digits count toward the length rules below.
                if (this.charCode > 47 & this.charCode < 58)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }

            // A count of 18 is not listed, so it keeps its first 11 digits with no add-on.
            this.length = Strings.Len(this.filtered);
            // Every test reads the length taken before any of them changes filtered, and the
            // tested lengths do not overlap, so at most one reshaping branch applies.
            if (this.length < 11)
            {
                this.filtered = "00000000000";
            }
            if (this.length == 15)
            {
                this.filtered = "00000000000";
            }
            if (this.length > 18)
            {
                this.filtered = "00000000000";
            }
            if (this.length == 12)
            {
                // A supplied 12th digit is discarded. The check is computed again below and
                // appended in its place.
                this.filtered = Strings.Mid(this.filtered, 1, 11);
            }
            if (this.length == 14)
            {
                // For 14 digits, position 12 is the supplied check. It is skipped, and digits 13
                // and 14 become the 2-digit add-on.
                this.filtered = Strings.Mid(this.filtered, 1, 11) + Strings.Mid(this.filtered, 13, 2);
            }
            if (this.length == 17)
            {
                // For 17 digits, position 12 is skipped in the same way, and digits 13 to 17
                // become the 5-digit add-on.
                this.filtered = Strings.Mid(this.filtered, 1, 11) + Strings.Mid(this.filtered, 13, 5);
            }
            this.addOn2 = "";
            this.addOn5 = "";
            this.addOnText = "";
            this.length = Strings.Len(this.filtered);
            // After the reshaping above, a length of 16 means a 5-digit add-on, 13 means a 2-digit
            // one, and 11 means none.
            if (this.length == 16)
            {
                this.addOn5 = Strings.Mid(this.filtered, 12, 5);
            }
            if (this.length == 13)
            {
                this.addOn2 = Strings.Mid(this.filtered, 12, 2);
            }
            DataToEncode = Strings.Mid(this.filtered, 1, 11);
            // The check digit uses weights 3 and 1 from the right, and the result is 10 minus the
            // sum mod 10, or 0. The same rule is used in UPCe, EAN13, EAN8 and MOD10.
            this.factor = 3;
            this.checkSum = (0L);
            for (this.position = Strings.Len(DataToEncode); this.position >= 1; this.position = this.position - 1)
            {
                this.charCode = Conversions.ToInteger(Strings.Mid(DataToEncode, this.position, 1));
                this.checkSum = checked(this.checkSum + (this.charCode * this.factor));
                this.factor = checked(4 - this.factor);
            }
            // For example, "03600029145" sums to 5·3 + 4 + 1·3 + 9 + 2·3 + 6·3 + 3 = 58, so the
            // check is 2.
            this.position = checked((int)(this.checkSum % 10L));
            if (this.position != 0)
            {
                this.checkDigit = checked(10 - this.position);
            }
            else
            {
                this.checkDigit = 0;
            }
            DataToEncode += Conversions.ToString(this.checkDigit);
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                // charCode holds the digit's ASCII code, 48 to 57, and every offset below is added
                // to that code.
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // The first and last digits produce a pair of glyphs, a text digit plus a guard,
                // with different offsets for 0–4 and 5–9. Digits 2–6 use the left set as they are,
                // "*" marks the center, and digits 7–11 use the right set at code + 27.
                switch (this.position)
                {
                    case 1:
                        // For example, a first digit 0 (code 48) gives code 85, "U", then "(",
                        // then code 97, "a". A first digit 7 (code 55) gives "w", "(", "h".
                        if (checked(this.charCode - 48) > 4)
                        {
                            this.encoded = checked(Conversions.ToString(Strings.ChrW(this.charCode + 64)) + "(" + Conversions.ToString(Strings.ChrW(this.charCode + 49)));
                        }
                        if (checked(this.charCode - 48) < 5)
                        {
                            this.encoded = checked(Conversions.ToString(Strings.ChrW(this.charCode + 37)) + "(" + Conversions.ToString(Strings.ChrW(this.charCode + 49)));
                        }
                        break;
                    case 2:
                        this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                        break;
                    case 3:
                        this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                        break;
                    case 4:
                        this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                        break;
                    case 5:
                        this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                        break;
                    case 6:
                        // After the sixth digit, the "*" center glyph separates the two halves.
                        this.encoded = checked(this.encoded + (Conversions.ToString(Strings.ChrW(this.charCode)) + "*"));
                        break;
                    case 7:
                        // For example, the digit 3 (code 51) in the right half becomes code 78,
                        // "N".
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                        break;
                    case 8:
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                        break;
                    case 9:
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                        break;
                    case 10:
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                        break;
                    case 11:
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                        break;
                    case 12:
                        // For example, a last digit 2 (code 50) gives code 109, "m", then "(",
                        // then code 87, "W".
                        if (checked((int)(this.charCode - 48)) > 4)
                        {
                            this.encoded = checked(this.encoded + Conversions.ToString(Strings.ChrW(this.charCode + 59)) + "(" + Conversions.ToString(Strings.ChrW(this.charCode + 64)));
                        }
                        if (checked((int)(this.charCode - 48)) < 5)
                        {
                            this.encoded = checked(this.encoded + Conversions.ToString(Strings.ChrW(this.charCode + 59)) + "(" + Conversions.ToString(Strings.ChrW(this.charCode + 37)));
                        }
                        break;
                }
            }
            // The add-on glyphs follow the main symbol directly, with no space between them.
            if (Strings.Len(this.addOn2) == 2)
            {
                this.encoded += ProcessEAN2AddOn(this.addOn2);
            }
            if (Strings.Len(this.addOn5) == 5)
            {
                this.encoded += ProcessEAN5AddOn(this.addOn5);
            }
            string text = this.encoded;

            return text;
        }

        /// <summary>
        /// Expands a 7-digit UPC-E value (number system, six data digits) into the 11-digit UPC-A
        /// body without its check digit. The last digit picks where the zeros go. For example,
        /// "0123453" ends in 3, so it becomes "0123" + "00000" + "45", giving "01230000045". The
        /// length test uses the length read before the 6-digit pad. Any input that is not 7
        /// characters at that point is replaced by "0000000".
        /// </summary>
        internal string ExpandUPCe(string upcE)
        {
            this.length = Strings.Len(upcE);
            if (this.length == 6)
            {
                upcE = "0" + upcE;
            }
            if (this.length != 7)
            {
                upcE = "0000000";
            }
            // Each digit is pulled out once so the cases below can rearrange them by name.
            string digit1 = Strings.Mid(upcE, 1, 1);
            string digit2 = Strings.Mid(upcE, 2, 1);
            string digit3 = Strings.Mid(upcE, 3, 1);
            string digit4 = Strings.Mid(upcE, 4, 1);
            string digit5 = Strings.Mid(upcE, 5, 1);
            string digit6 = Strings.Mid(upcE, 6, 1);
            string digit7 = Strings.Mid(upcE, 7, 1);
            string result;
            // An ending of 0, 1 or 2 keeps three leading digits and moves that ending digit into
            // the manufacturer part. An ending of 3 keeps four leading digits, 4 keeps five, and 5
            // to 9 keep all six and put the ending digit last. Every branch yields 11 characters
            // from a 7-character input.
            switch (digit7)
            {
                case "0":
                    result = digit1 + digit2 + digit3 + "00000" + digit4 + digit5 + digit6;
                    break;
                case "1":
                    result = digit1 + digit2 + digit3 + digit7 + "0000" + digit4 + digit5 + digit6;
                    break;
                case "2":
                    result = digit1 + digit2 + digit3 + digit7 + "0000" + digit4 + digit5 + digit6;
                    break;
                case "3":
                    result = digit1 + digit2 + digit3 + digit4 + "00000" + digit5 + digit6;
                    break;
                case "4":
                    result = digit1 + digit2 + digit3 + digit4 + digit5 + "00000" + digit6;
                    break;
                case "5":
                    result = digit1 + digit2 + digit3 + digit4 + digit5 + digit6 + "0000" + digit7;
                    break;
                case "6":
                    result = digit1 + digit2 + digit3 + digit4 + digit5 + digit6 + "0000" + digit7;
                    break;
                case "7":
                    result = digit1 + digit2 + digit3 + digit4 + digit5 + digit6 + "0000" + digit7;
                    break;
                case "8":
                    result = digit1 + digit2 + digit3 + digit4 + digit5 + digit6 + "0000" + digit7;
                    break;
                case "9":
                    result = digit1 + digit2 + digit3 + digit4 + digit5 + digit6 + "0000" + digit7;
                    break;
                // A last character that is not a digit matches no case and yields null.
                default:
                    result = null;
                    break;
            }
            // The result length is stored in the shared field, but UPCe measures the returned
            // string again itself.
            this.length = Strings.Len(result);
            return result;
        }

        /// <summary>
        /// UPC-E. Input of 6, 7 or 8 digits is expanded to UPC-A first, and 8 digits drop the
        /// supplied check. The length rules then match UPCa, but the fallback value is
        /// "00005000000", which expands back to a valid zero-suppressed form.
        /// </summary>
        public string UPCe(string DataToEncode)
        {
            this.filtered = "";
            this.encoded = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Only ASCII digits count toward the length tests that follow.
                if (this.charCode > 47 & this.charCode < 58)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            this.length = Strings.Len(this.filtered);
            if (this.length == 6)
            {
                // Six digits are taken as number system 0 and get a leading zero, so ExpandUPCe
                // receives seven characters.
                this.filtered = ExpandUPCe("0" + this.filtered);
            }
            if (this.length == 7)
            {
                this.filtered = ExpandUPCe(this.filtered);
            }
            if (this.length == 8)
            {
                // Eight digits end with a supplied check. It is dropped here and computed again
                // later.
                this.filtered = ExpandUPCe(Strings.Mid(this.filtered, 1, 7));
            }
            // After an expansion the length is 11. A count other than 6, 7 or 8 skips expansion
            // and is then read as a UPC-A length.
            this.length = Strings.Len(this.filtered);
            if (this.length < 11)
            {
                this.filtered = "00005000000";
            }
            if (this.length == 15)
            {
                this.filtered = "00005000000";
            }
            if (this.length > 18)
            {
                this.filtered = "00005000000";
            }
            if (this.length == 12)
            {
                this.filtered = Strings.Mid(this.filtered, 1, 11);
            }
            if (this.length == 14)
            {
                this.filtered = Strings.Mid(this.filtered, 1, 11) + Strings.Mid(this.filtered, 13, 2);
            }
            if (this.length == 17)
            {
                this.filtered = Strings.Mid(this.filtered, 1, 11) + Strings.Mid(this.filtered, 13, 5);
            }
            this.addOn2 = "";
            this.addOn5 = "";
            this.addOnText = "";
            this.length = Strings.Len(this.filtered);
            if (this.length == 16)
            {
                this.addOn5 = Strings.Mid(this.filtered, 12, 5);
            }
            if (this.length == 13)
            {
                this.addOn2 = Strings.Mid(this.filtered, 12, 2);
            }
            // The check digit is always computed on the 11-digit UPC-A form, even when the result
            // is printed as UPC-E.
            DataToEncode = Strings.Mid(this.filtered, 1, 11);
            // The check uses the same 3 and 1 weighting from the right as UPCa, over the 11-digit
            // form.
            this.factor = 3;
            this.checkSum = (0L);
            for (this.position = Strings.Len(DataToEncode); this.position >= 1; this.position = this.position - 1)
            {
                this.charCode = Conversions.ToInteger(Strings.Mid(DataToEncode, this.position, 1));
                this.checkSum = checked(this.checkSum + (this.charCode * this.factor));
                this.factor = checked(4 - this.factor);
            }
            this.position = checked((int)(this.checkSum % 10L));
            if (this.position != 0)
            {
                this.checkDigit = checked(10 - this.position);
            }
            else
            {
                this.checkDigit = 0;
            }
            DataToEncode += Conversions.ToString(this.checkDigit);
            // digit12 is the check just appended. It chooses the UPC-E parity and is also drawn as
            // the closing text glyph.
            string digit1 = Strings.Mid(DataToEncode, 1, 1);
            string digit2 = Strings.Mid(DataToEncode, 2, 1);
            string digit3 = Strings.Mid(DataToEncode, 3, 1);
            string digit4 = Strings.Mid(DataToEncode, 4, 1);
            string digit5 = Strings.Mid(DataToEncode, 5, 1);
            string digit6 = Strings.Mid(DataToEncode, 6, 1);
            string digit7 = Strings.Mid(DataToEncode, 7, 1);
            string digit8 = Strings.Mid(DataToEncode, 8, 1);
            string digit9 = Strings.Mid(DataToEncode, 9, 1);
            string digit10 = Strings.Mid(DataToEncode, 10, 1);
            string digit11 = Strings.Mid(DataToEncode, 11, 1);
            string digit12 = Strings.Mid(DataToEncode, 12, 1);
            // Compression applies only to number systems 0 and 1. The rules are tried in order,
            // and a later match overwrites an earlier one. If no rule matches, DataToEncode keeps
            // its 12 digits and the UPC-A layout below is used.
            if (Operators.CompareString(digit1, "0", false) == 0 | Operators.CompareString(digit1, "1", false) == 0)
            {
                // Rule for the endings 5 to 9: digit 6 is not zero and digits 7 to 10 are zero,
                // while digit 11 is 5 to 9. Digits 2 to 6 are kept, and digit 11 becomes the last
                // compressed digit.
                if (((Operators.CompareString(digit11, "5", false) == 0 | Operators.CompareString(digit11, "6", false) == 0 | Operators.CompareString(digit11, "7", false) == 0 | Operators.CompareString(digit11, "8", false) == 0 | Operators.CompareString(digit11, "9", false) == 0) && !(Operators.CompareString(digit6, "0", false) == 0) && ((Operators.CompareString(digit7, "0", false) == 0 && Operators.CompareString(digit8, "0", false) == 0 && Operators.CompareString(digit9, "0", false) == 0 && Operators.CompareString(digit10, "0", false) == 0))))
                {
                    DataToEncode = digit2 + digit3 + digit4 + digit5 + digit6 + digit11;
                }
                // Rule for ending 4: digits 6 to 10 are zero and digit 5 is not. Digits 2 to 5 and
                // digit 11 are kept, and "4" is appended.
                if ((Operators.CompareString(digit6, "0", false) == 0 & Operators.CompareString(digit7, "0", false) == 0 & Operators.CompareString(digit8, "0", false) == 0 & Operators.CompareString(digit9, "0", false) == 0 & Operators.CompareString(digit10, "0", false) == 0) && !(Operators.CompareString(digit5, "0", false) == 0))
                {
                    DataToEncode = digit2 + digit3 + digit4 + digit5 + digit11 + "4";
                }
                // Rule for the endings 0 to 2: digits 5 to 8 are zero and digit 4 is 0, 1 or 2.
                // Digits 9 to 11 are kept, and digit 4 becomes the last compressed digit.
                if ((Operators.CompareString(digit5, "0", false) == 0) && (Operators.CompareString(digit6, "0", false) == 0 & Operators.CompareString(digit7, "0", false) == 0 & Operators.CompareString(digit8, "0", false) == 0) && (Operators.CompareString(digit4, "1", false) == 0 || Operators.CompareString(digit4, "2", false) == 0 || Operators.CompareString(digit4, "0", false) == 0))
                {
                    DataToEncode = digit2 + digit3 + digit9 + digit10 + digit11 + digit4;
                }
                // Rule for ending 3. For example, "01230000045" with check 1 passes this rule and
                // compresses to "123453", the digits that ExpandUPCe started from.
                if ((Operators.CompareString(digit5, "0", false) == 0) && (Operators.CompareString(digit6, "0", false) == 0 & Operators.CompareString(digit7, "0", false) == 0 & Operators.CompareString(digit8, "0", false) == 0 & Operators.CompareString(digit9, "0", false) == 0) && (Operators.CompareString(digit4, "3", false) == 0 | Operators.CompareString(digit4, "4", false) == 0 | Operators.CompareString(digit4, "5", false) == 0 | Operators.CompareString(digit4, "6", false) == 0 | Operators.CompareString(digit4, "7", false) == 0 | Operators.CompareString(digit4, "8", false) == 0 | Operators.CompareString(digit4, "9", false) == 0))
                {
                    DataToEncode = digit2 + digit3 + digit4 + digit10 + digit11 + "3";
                }
            }
            // The six compressed digits take their A/B pattern from the check digit. Number system
            // 1 uses the inverse of the system 0 patterns.
            if (Strings.Len(DataToEncode) == 6)
            {
                // Number system 1 picks its pattern from the first table and any other system from
                // the second. Both tables are indexed by the check digit.
                if (Operators.CompareString(digit1, "1", false) == 0)
                {
                    string parityDigit = digit12;
                    string pattern;
                    if (Operators.CompareString(parityDigit, "0", false) == 0)
                    {
                        pattern = "AAABBB";
                    }
                    else if (Operators.CompareString(parityDigit, "1", false) == 0)
                    {
                        pattern = "AABABB";
                    }
                    else if (Operators.CompareString(parityDigit, "2", false) == 0)
                    {
                        pattern = "AABBAB";
                    }
                    else if (Operators.CompareString(parityDigit, "3", false) == 0)
                    {
                        pattern = "AABBBA";
                    }
                    else if (Operators.CompareString(parityDigit, "4", false) == 0)
                    {
                        pattern = "ABAABB";
                    }
                    else if (Operators.CompareString(parityDigit, "5", false) == 0)
                    {
                        pattern = "ABBAAB";
                    }
                    else if (Operators.CompareString(parityDigit, "6", false) == 0)
                    {
                        pattern = "ABBBAA";
                    }
                    else if (Operators.CompareString(parityDigit, "7", false) == 0)
                    {
                        pattern = "ABABAB";
                    }
                    else if (Operators.CompareString(parityDigit, "8", false) == 0)
                    {
                        pattern = "ABABBA";
                    }
                    else if (Operators.CompareString(parityDigit, "9", false) == 0)
                    {
                        pattern = "ABBABA";
                    }
                    else
                    {
                        // An unexpected check character keeps the pattern left over from the
                        // previous call.
                        pattern = this.parityPattern;
                    }
                    // The chosen pattern is stored in the shared field, which the glyph loop below
                    // reads one letter at a time.
                    this.parityPattern = pattern;
                }
                else
                {
                    // Any number system other than 1 is shown as 0 here.
                    digit1 = "0";
                    string parityDigit = digit12;
                    string pattern;
                    if (Operators.CompareString(parityDigit, "0", false) == 0)
                    {
                        pattern = "BBBAAA";
                    }
                    else if (Operators.CompareString(parityDigit, "1", false) == 0)
                    {
                        pattern = "BBABAA";
                    }
                    else if (Operators.CompareString(parityDigit, "2", false) == 0)
                    {
                        pattern = "BBAABA";
                    }
                    else if (Operators.CompareString(parityDigit, "3", false) == 0)
                    {
                        pattern = "BBAAAB";
                    }
                    else if (Operators.CompareString(parityDigit, "4", false) == 0)
                    {
                        pattern = "BABBAA";
                    }
                    else if (Operators.CompareString(parityDigit, "5", false) == 0)
                    {
                        pattern = "BAABBA";
                    }
                    else if (Operators.CompareString(parityDigit, "6", false) == 0)
                    {
                        pattern = "BAAABB";
                    }
                    else if (Operators.CompareString(parityDigit, "7", false) == 0)
                    {
                        pattern = "BABABA";
                    }
                    else if (Operators.CompareString(parityDigit, "8", false) == 0)
                    {
                        pattern = "BABAAB";
                    }
                    else if (Operators.CompareString(parityDigit, "9", false) == 0)
                    {
                        pattern = "BAABAB";
                    }
                    else
                    {
                        pattern = this.parityPattern;
                    }
                    this.parityPattern = pattern;
                }
                this.length = Strings.Len(DataToEncode);
                for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
                {
                    this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                    this.currentSet = Strings.Mid(this.parityPattern, this.position, 1);
                    string setLetter = this.currentSet;
                    // Set A glyphs are the digit's own code, and set B glyphs are code + 17. For
                    // example, "1" in B is code 66, "B".
                    if (Operators.CompareString(setLetter, "A", false) == 0)
                    {
                        this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                    }
                    else if (Operators.CompareString(setLetter, "B", false) == 0)
                    {
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 17)));
                    }
                    // The first glyph gets a number-system prefix, "U(" for 0 and "V(" for 1.
                    // After the sixth glyph, the check digit is appended as a text glyph: code +
                    // 64 for 5–9, code + 37 for 0–4.
                    switch (this.position)
                    {
                        // For the "123453" example, with check 1 and system 0, the parity "BBABAA"
                        // gives "U(BC3E53" before the closing glyphs.
                        case 1:
                            if (Operators.CompareString(digit1, "0", false) == 0)
                            {
                                this.encoded = "U(" + this.encoded;
                            }
                            // For system 0 the prefix is already in place, so the loop moves on.
                            // Only system 1 gets "V(" instead.
                            if (Operators.CompareString(digit1, "1", false) != 0)
                            {
                                continue;
                            }
                            this.encoded = "V(" + this.encoded;
                            continue;
                        // Only the sixth glyph falls through to the closing check glyph below.
                        // Every other position continues the loop.
                        case 6:
                            break;
                        default:
                            continue;
                    }
                    // In the example the check 1 is below 5, so ")" and code 86, "V", finish the
                    // symbol as "U(BC3E53)V".
                    if (Conversions.ToInteger(digit12) > 4)
                    {
                        this.encoded = this.encoded + ")" + Conversions.ToString(Strings.ChrW(Strings.AscW(digit12) + 64));
                    }
                    if (Conversions.ToInteger(digit12) < 5)
                    {
                        this.encoded = this.encoded + ")" + Conversions.ToString(Strings.ChrW(Strings.AscW(digit12) + 37));
                    }
                }
            }
            // Falls back to the full UPC-A layout when the code cannot be compressed.
            if (Strings.Len(DataToEncode) != 6)
            {
                // This loop draws the 12 digits, check included, with the same layout UPCa uses.
                this.length = Strings.Len(DataToEncode);
                for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
                {
                    this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                    switch (this.position)
                    {
                        case 1:
                            // Val reads the digit's value, so the first and last glyph pairs use
                            // the same offsets as UPCa.
                            if (Conversion.Val(Strings.ChrW(this.charCode)) > 4)
                            {
                                this.encoded = checked(Conversions.ToString(Strings.ChrW(this.charCode + 64)) + "(" + Conversions.ToString(Strings.ChrW(this.charCode + 49)));
                            }
                            if (Conversion.Val(Strings.ChrW(this.charCode)) >= 5)
                            {
                                continue;
                            }
                            this.encoded = checked(Conversions.ToString(Strings.ChrW(this.charCode + 37)) + "(" + Conversions.ToString(Strings.ChrW(this.charCode + 49)));
                            continue;
                        case 2:
                            this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                            continue;
                        case 3:
                            this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                            continue;
                        case 4:
                            this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                            continue;
                        case 5:
                            this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                            continue;
                        case 6:
                            // The "*" center guard follows the sixth of the twelve UPC-A digits.
                            this.encoded = checked(this.encoded + (Conversions.ToString(Strings.ChrW(this.charCode)) + "*"));
                            continue;
                        case 7:
                            this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                            continue;
                        case 8:
                            this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                            continue;
                        case 9:
                            this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                            continue;
                        case 10:
                            this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                            continue;
                        case 11:
                            this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                            continue;
                        case 12:
                            break;
                        default:
                            continue;
                    }
                    if (Conversion.Val(Strings.ChrW(this.charCode)) > 4)
                    {
                        this.encoded = checked(this.encoded + (Conversions.ToString(Strings.ChrW(this.charCode + 59)) + "(" + Conversions.ToString(Strings.ChrW(this.charCode + 64))));
                    }
                    if (Conversion.Val(Strings.ChrW(this.charCode)) < 5)
                    {
                        this.encoded = checked(this.encoded + (Conversions.ToString(Strings.ChrW(this.charCode + 59)) + "(" + Conversions.ToString(Strings.ChrW(this.charCode + 37))));
                    }
                }
            }
            // Add-ons are appended after either layout, again without a space.
            if (Strings.Len(this.addOn2) == 2)
            {
                this.encoded += ProcessEAN2AddOn(this.addOn2);
            }
            if (Strings.Len(this.addOn5) == 5)
            {
                this.encoded += ProcessEAN5AddOn(this.addOn5);
            }
            string text = this.encoded;
            return text;
        }

        /// <summary>
        /// EAN-13. 12 or 13 digits form the base, and a 13th digit is recomputed. 14 or 15 add a
        /// 2-digit add-on and 17 or more add a 5-digit one; for 15 and above the supplied check at
        /// position 13 is dropped. Counts under 12 or exactly 16 become zeros.
        /// </summary>
        public string EAN13(string DataToEncode)
        {
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Only ASCII digits count toward the length rules below.
                if ((this.charCode > 47 & this.charCode < 58))
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            this.length = Strings.Len(this.filtered);
            // As in UPCa, every test reads the length taken before any reshaping.
            if (this.length < 12)
            {
                this.filtered = "0000000000000";
            }
            if (this.length == 16)
            {
                this.filtered = "0000000000000";
            }
            if (this.length == 13)
            {
                // A supplied 13th digit is replaced by the check computed below.
                this.filtered = Strings.Mid(this.filtered, 1, 12);
            }
            if (this.length == 15)
            {
                // For 15 digits, position 13 is skipped, and digits 14 and 15 become the 2-digit
                // add-on.
                this.filtered = Strings.Mid(this.filtered, 1, 12) + Strings.Mid(this.filtered, 14, 2);
            }
            if (this.length > 17)
            {
                // Above 17 digits, positions 14 to 18 become the 5-digit add-on, and anything
                // after them is ignored. At exactly 17, none of these tests fires, and positions
                // 13 to 17 are read as the add-on below.
                this.filtered = Strings.Mid(this.filtered, 1, 12) + Strings.Mid(this.filtered, 14, 5);
            }
            string twoDigitAddOn = "";
            string fiveDigitAddOn = "";
            this.length = Strings.Len(this.filtered);
            if (this.length == 17)
            {
                fiveDigitAddOn = Strings.Mid(this.filtered, 13, 5);
            }
            if (this.length == 14)
            {
                twoDigitAddOn = Strings.Mid(this.filtered, 13, 2);
            }
            DataToEncode = Strings.Mid(this.filtered, 1, 12);
            this.factor = 3;
            this.checkSum = (0L);
            for (this.position = Strings.Len(DataToEncode); this.position >= 1; this.position = this.position - 1)
            {
                this.charCode = Conversions.ToInteger(Strings.Mid(DataToEncode, this.position, 1));
                this.checkSum = checked(this.checkSum + (this.charCode * this.factor));
                this.factor = checked(4 - this.factor);
            }
            // For example, "400638133393" sums to 89 with weights 3 and 1 from the right, so the
            // check is 1.
            this.position = checked((int)(this.checkSum % 10L));
            if (this.position != 0)
            {
                this.checkDigit = checked(10 - this.position);
            }
            else
            {
                this.checkDigit = 0;
            }
            // The leading digit is not drawn as bars. It only chooses the A/B parity of the next
            // six digits, and the right half always uses set C.
            this.leadingDigit = Conversions.ToInteger(Strings.Mid(DataToEncode, 1, 1));
            // Converting a single ASCII digit gives 0 to 9, so one case here assigns the pattern
            // on every call. A leading 4 selects "ABAABBCCCCCC".
            switch (this.leadingDigit)
            {
                case 0:
                    this.parityPattern = "AAAAAACCCCCC";
                    break;
                case 1:
                    this.parityPattern = "AABABBCCCCCC";
                    break;
                case 2:
                    this.parityPattern = "AABBABCCCCCC";
                    break;
                case 3:
                    this.parityPattern = "AABBBACCCCCC";
                    break;
                case 4:
                    this.parityPattern = "ABAABBCCCCCC";
                    break;
                case 5:
                    this.parityPattern = "ABBAABCCCCCC";
                    break;
                case 6:
                    this.parityPattern = "ABBBAACCCCCC";
                    break;
                case 7:
                    this.parityPattern = "ABABABCCCCCC";
                    break;
                case 8:
                    this.parityPattern = "ABABBACCCCCC";
                    break;
                case 9:
                    this.parityPattern = "ABBABACCCCCC";
                    break;
            }
            // The first digit is removed and the check is appended, leaving 12 symbol digits.
            DataToEncode = Strings.Mid(DataToEncode, 2, 11) + Conversions.ToString(this.checkDigit);
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                // The loop position indexes parityPattern directly, so pattern letter N belongs to
                // symbol digit N.
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                this.currentSet = (Strings.Mid(this.parityPattern, this.position, 1));
                string setLetter = this.currentSet;
                // Set A is the digit as it is, B is code + 17, and C is code + 27.
                if (Operators.CompareString(setLetter, "A", false) == 0)
                {
                    this.encoded += (Conversions.ToString(Strings.ChrW(this.charCode)));
                }
                else if (Operators.CompareString(setLetter, "B", false) == 0)
                {
                    this.encoded += (Conversions.ToString(Strings.ChrW(checked(this.charCode + 17))));
                }
                else if (Operators.CompareString(setLetter, "C", false) == 0)
                {
                    this.encoded += (Conversions.ToString(Strings.ChrW(checked(this.charCode + 27))));
                }
                switch (this.position)
                {
                    // Puts the leading digit as a text glyph before the first "(" guard (code +
                    // 112 for 5–9, code + 85 for 0–4). "*" follows the sixth digit and "(" closes
                    // after the twelfth.
                    case 1:
                        // For a leading 4, code 4 + 48 + 37 = 89, "Y", comes before the "(" guard
                        // and the first digit's glyph.
                        if (this.leadingDigit > 4)
                        {
                            this.encoded = checked((Strings.ChrW(this.leadingDigit + 48 + 64).ToString()) + "(" + this.encoded);
                        }
                        if (this.leadingDigit >= 5)
                        {
                            continue;
                        }
                        this.encoded = checked((Strings.ChrW(this.leadingDigit + 48 + 37).ToString()) + "(" + this.encoded);
                        continue;
                    case 6:
                        this.encoded += "*";
                        continue;
                    case 12:
                        break;
                    default:
                        continue;
                }
                // This line is reached only at position 12, where the closing "(" guard follows
                // the last digit.
                this.encoded += "(";
            }
            // A space separates the main symbol from the add-on.
            if (Strings.Len(twoDigitAddOn) == 2)
            {
                // The 2-digit add-on is taken from positions 13 and 14 of the reshaped digits.
                this.encoded = this.encoded + " " + ProcessEAN2AddOn(twoDigitAddOn);
            }
            if (Strings.Len(fiveDigitAddOn) == 5)
            {
                this.encoded = this.encoded + " " + ProcessEAN5AddOn(fiveDigitAddOn);
            }
            string text = this.encoded;
            return text;
        }

        /// <summary>
        /// EAN-8. 7 or 8 digits form the base (the 8th is recomputed), 9 or 10 add 2 digits, and 12
        /// or more add 5. Counts under 7 or exactly 11 become zeros. The first four digits use the
        /// left set and the last four use code + 27, with "(" guards and "*" in the center.
        /// </summary>
        public string EAN8(string DataToEncode)
        {
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                if (this.charCode > 47 & this.charCode < 58)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            this.length = Strings.Len(this.filtered);
            // The tests read the length taken before any reshaping, as in the longer symbologies.
            if (this.length < 7)
            {
                this.filtered = "0000000";
            }
            if (this.length == 11)
            {
                this.filtered = "0000000";
            }
            if (this.length == 8)
            {
                // A supplied eighth digit is replaced by the check computed below.
                this.filtered = Strings.Mid(this.filtered, 1, 7);
            }
            if (this.length == 10)
            {
                // For 10 digits, position 8 is the supplied check, and digits 9 and 10 become the
                // 2-digit add-on.
                this.filtered = Strings.Mid(this.filtered, 1, 7) + Strings.Mid(this.filtered, 9, 2);
            }
            if (this.length > 12)
            {
                // Above 12 digits, positions 9 to 13 form the 5-digit add-on. At exactly 12, none
                // of these tests fires, and positions 8 to 12 are read as the add-on below.
                this.filtered = Strings.Mid(this.filtered, 1, 7) + Strings.Mid(this.filtered, 9, 5);
            }
            string twoDigitAddOn = "";
            string fiveDigitAddOn = "";
            this.length = Strings.Len(this.filtered);
            if (this.length == 12)
            {
                fiveDigitAddOn = Strings.Mid(this.filtered, 8, 5);
            }
            if (this.length == 9)
            {
                twoDigitAddOn = Strings.Mid(this.filtered, 8, 2);
            }
            DataToEncode = Strings.Mid(this.filtered, 1, 7);
            // For example, "1234567" sums to 7·3 + 6 + 5·3 + 4 + 3·3 + 2 + 1·3 = 60, so the check
            // is 0.
            this.factor = 3;
            this.checkSum = (0L);
            for (this.position = Strings.Len(DataToEncode); this.position >= 1; this.position = this.position - 1)
            {
                this.charCode = Conversions.ToInteger(Strings.Mid(DataToEncode, this.position, 1));
                this.checkSum = checked(this.checkSum + (this.charCode * this.factor));
                this.factor = checked(4 - this.factor);
            }
            this.position = checked((int)(this.checkSum % 10L));
            if (this.position != 0)
            {
                this.checkDigit = checked(10 - this.position);
            }
            else
            {
                this.checkDigit = 0;
            }
            DataToEncode += Conversions.ToString(this.checkDigit);
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                this.currentSet = (Strings.Mid(this.parityPattern, this.position, 1));
                switch (this.position)
                {
                    case 1:
                        // The first digit gets the opening "(" guard. Digits 1 to 4 are drawn as
                        // their own codes.
                        this.encoded = "(" + Conversions.ToString(Strings.ChrW(this.charCode));
                        continue;
                    case 2:
                        this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                        continue;
                    case 3:
                        this.encoded += Conversions.ToString(Strings.ChrW(this.charCode));
                        continue;
                    case 4:
                        this.encoded = checked(this.encoded + (Conversions.ToString(Strings.ChrW(this.charCode)) + "*"));
                        continue;
                    case 5:
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                        continue;
                    case 6:
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                        continue;
                    case 7:
                        this.encoded += Conversions.ToString(Strings.ChrW(checked(this.charCode + 27)));
                        continue;
                    case 8:
                        break;
                    default:
                        continue;
                }
                // The eighth digit is drawn in the right set and closed with "(". The example
                // above gives "(1234*PQRK(".
                this.encoded = checked(this.encoded + Conversions.ToString(Strings.ChrW(checked(this.charCode + 27))) + "(");
            }
            if (Strings.Len(twoDigitAddOn) == 2)
            {
                this.encoded = this.encoded + " " + ProcessEAN2AddOn(twoDigitAddOn);
            }
            if (Strings.Len(fiveDigitAddOn) == 5)
            {
                this.encoded = this.encoded + " " + ProcessEAN5AddOn(fiveDigitAddOn);
            }
            string text = this.encoded;
            return text;
        }

        /// <summary>
        /// GS1-128. Prepends Ê unless the input already begins with 202 or a 212–218 marker, then
        /// always applies tilde processing before Code128.
        /// </summary>
        public string UCC128(string UCCToEncode)
        {
            this.charCode = (int)Strings.AscW(Strings.Mid(UCCToEncode, 1, 1));
            // Input that already starts with 202 or with a marker from 212 to 218 is passed on as
            // it is. Anything else gets Ê prepended.
            if (this.charCode != 202 && (this.charCode <= 211 || this.charCode >= 219))
            {
                UCCToEncode = "Ê" + UCCToEncode;
            }
            // With Ê first, Code128's start test picks set C, because 202 is above 201. Any
            // character above 201, Ê included, is drawn as Ê.
            string text = Code128(UCCToEncode, 0, true);
            return text;
        }

        /// <summary>
        /// Code 11 with one check digit. Digits and "-" are kept, and "-" counts as 10. Weights go
        /// 1 to 10 from the right, starting again at 1 after 10, mod 11. A result of 10 is
        /// appended as "-".
        /// </summary>
        public string Code11(string DataToEncode)
        {
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Digits and the hyphen (code 45) are kept, and everything else is dropped.
                if ((this.charCode > 47 & this.charCode < 58) || this.charCode == 45)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            DataToEncode = this.filtered;
            this.factor = 1;
            this.checkSum = (0L);
            // For example, "123" gives 3·1 + 2·2 + 1·3 = 10, so the check is "-" and the result is
            // "(123-)".
            for (this.position = Strings.Len(DataToEncode); this.position >= 1; this.position = this.position - 1)
            {
                this.character = Strings.Mid(DataToEncode, this.position, 1);
                if (Operators.CompareString(this.character, "-", false) == 0)
                {
                    this.character = "10";
                }
                this.checkSum = checked((long)System.Math.Round(this.checkSum + Conversion.Val(this.character) * this.factor));
                // factor % 10 + 1 counts 1, 2 and so on up to 10, then starts again at 1.
                this.factor = this.factor % 10 + 1;
            }
            this.checkDigit = checked((int)(this.checkSum % 11L));
            string text = "(" + DataToEncode + (this.checkDigit == 10 ? "-" : Conversions.ToString(this.checkDigit)) + ")";
            return text;
        }

        /// <summary>
        /// Royal Mail 4-state. Only 0–9 and A–Z are kept. Each character has a row and column from
        /// 0 to 5, and the check is the character at (row sum mod 6, column sum mod 6). For
        /// example, "AB" is (2,5) + (2,0), which gives (4,5), so the check is "M". Empty input
        /// gives (0,0), which is "Z".
        /// </summary>
        public string RM4SCC(string DataToEncode)
        {
            DataToEncode = Strings.UCase(DataToEncode);
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Only 0 to 9 and A to Z pass. Upper-casing first keeps lower-case letters.
                if (this.charCode < 58 && this.charCode > 47)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (this.charCode < 91 && this.charCode > 64)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            DataToEncode = this.filtered;
            long rowSum = 0L;
            long columnSum = (0L);
            this.checkSum = (0L);
            int row = 0;
            int column = 0;
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.character = Strings.Mid(DataToEncode, this.position, 1);
                string letter = this.character;
                // Every character that passed the filter matches exactly one branch of this chain,
                // so row and column are set on each pass.
                if (Operators.CompareString(letter, "0", false) == 0)
                {
                    row = 1;
                    column = 1;
                }
                else if (Operators.CompareString(letter, "1", false) == 0)
                {
                    row = 1;
                    column = 2;
                }
                else if (Operators.CompareString(letter, "2", false) == 0)
                {
                    row = 1;
                    column = 3;
                }
                else if (Operators.CompareString(letter, "3", false) == 0)
                {
                    row = 1;
                    column = 4;
                }
                else if (Operators.CompareString(letter, "4", false) == 0)
                {
                    row = 1;
                    column = 5;
                }
                else if (Operators.CompareString(letter, "5", false) == 0)
                {
                    row = 1;
                    column = 0;
                }
                else if (Operators.CompareString(letter, "6", false) == 0)
                {
                    row = 2;
                    column = 1;
                }
                else if (Operators.CompareString(letter, "7", false) == 0)
                {
                    row = 2;
                    column = 2;
                }
                else if (Operators.CompareString(letter, "8", false) == 0)
                {
                    row = 2;
                    column = 3;
                }
                else if (Operators.CompareString(letter, "9", false) == 0)
                {
                    row = 2;
                    column = 4;
                }
                else if (Operators.CompareString(letter, "A", false) == 0)
                {
                    row = 2;
                    column = 5;
                }
                else if (Operators.CompareString(letter, "B", false) == 0)
                {
                    row = 2;
                    column = 0;
                }
                else if (Operators.CompareString(letter, "C", false) == 0)
                {
                    row = 3;
                    column = 1;
                }
                else if (Operators.CompareString(letter, "D", false) == 0)
                {
                    row = 3;
                    column = 2;
                }
                else if (Operators.CompareString(letter, "E", false) == 0)
                {
                    row = 3;
                    column = 3;
                }
                else if (Operators.CompareString(letter, "F", false) == 0)
                {
                    row = 3;
                    column = 4;
                }
                else if (Operators.CompareString(letter, "G", false) == 0)
                {
                    row = 3;
                    column = 5;
                }
                else if (Operators.CompareString(letter, "H", false) == 0)
                {
                    row = 3;
                    column = 0;
                }
                else if (Operators.CompareString(letter, "I", false) == 0)
                {
                    row = 4;
                    column = 1;
                }
                else if (Operators.CompareString(letter, "J", false) == 0)
                {
                    row = 4;
                    column = 2;
                }
                else if (Operators.CompareString(letter, "K", false) == 0)
                {
                    row = 4;
                    column = 3;
                }
                else if (Operators.CompareString(letter, "L", false) == 0)
                {
                    row = 4;
                    column = 4;
                }
                else if (Operators.CompareString(letter, "M", false) == 0)
                {
                    row = 4;
                    column = 5;
                }
                else if (Operators.CompareString(letter, "N", false) == 0)
                {
                    row = 4;
                    column = 0;
                }
                else if (Operators.CompareString(letter, "O", false) == 0)
                {
                    row = 5;
                    column = 1;
                }
                else if (Operators.CompareString(letter, "P", false) == 0)
                {
                    row = 5;
                    column = 2;
                }
                else if (Operators.CompareString(letter, "Q", false) == 0)
                {
                    row = 5;
                    column = 3;
                }
                else if (Operators.CompareString(letter, "R", false) == 0)
                {
                    row = 5;
                    column = 4;
                }
                else if (Operators.CompareString(letter, "S", false) == 0)
                {
                    row = 5;
                    column = 5;
                }
                else if (Operators.CompareString(letter, "T", false) == 0)
                {
                    row = 5;
                    column = 0;
                }
                else if (Operators.CompareString(letter, "U", false) == 0)
                {
                    row = 0;
                    column = 1;
                }
                else if (Operators.CompareString(letter, "V", false) == 0)
                {
                    row = 0;
                    column = 2;
                }
                else if (Operators.CompareString(letter, "W", false) == 0)
                {
                    row = 0;
                    column = 3;
                }
                else if (Operators.CompareString(letter, "X", false) == 0)
                {
                    row = 0;
                    column = 4;
                }
                else if (Operators.CompareString(letter, "Y", false) == 0)
                {
                    row = 0;
                    column = 5;
                }
                else if (Operators.CompareString(letter, "Z", false) == 0)
                {
                    row = 0;
                    column = 0;
                }
                // The sums are reduced mod 6 just once, after the loop.
                rowSum = checked(rowSum + row);
                columnSum = checked(columnSum + column);
            }
            rowSum %= 6L;
            columnSum %= 6L;
            // This must be the inverse of the character table above: row 1 holds 0–5, row 2 holds
            // 6–B, row 3 C–H, row 4 I–N, row 5 O–T, and row 0 U–Z, with column 0 last in each row.
            switch (rowSum)
            {
                case 1L:
                    {
                        switch (columnSum)
                        {
                            case 1L:
                                this.character = "0";
                                break;
                            case 2L:
                                this.character = "1";
                                break;
                            case 3L:
                                this.character = "2";
                                break;
                            case 4L:
                                this.character = "3";
                                break;
                            case 5L:
                                this.character = "4";
                                break;
                            case 0L:
                                this.character = "5";
                                break;
                        }
                        break;
                    }
                case 2L:
                    {
                        switch (columnSum)
                        {
                            case 1L:
                                this.character = "6";
                                break;
                            case 2L:
                                this.character = "7";
                                break;
                            case 3L:
                                this.character = "8";
                                break;
                            case 4L:
                                this.character = "9";
                                break;
                            case 5L:
                                this.character = "A";
                                break;
                            case 0L:
                                this.character = "B";
                                break;
                        }
                        break;
                    }
                case 3L:
                    {
                        switch (columnSum)
                        {
                            case 1L:
                                this.character = "C";
                                break;
                            case 2L:
                                this.character = "D";
                                break;
                            case 3L:
                                this.character = "E";
                                break;
                            case 4L:
                                this.character = "F";
                                break;
                            case 5L:
                                this.character = "G";
                                break;
                            case 0L:
                                this.character = "H";
                                break;
                        }
                        break;
                    }
                case 4L:
                    {
                        switch (columnSum)
                        {
                            case 1L:
                                this.character = "I";
                                break;
                            case 2L:
                                this.character = "J";
                                break;
                            case 3L:
                                this.character = "K";
                                break;
                            case 4L:
                                this.character = "L";
                                break;
                            case 5L:
                                this.character = "M";
                                break;
                            case 0L:
                                this.character = "N";
                                break;
                        }
                        break;
                    }
                case 5L:
                    {
                        switch (columnSum)
                        {
                            case 1L:
                                this.character = "O";
                                break;
                            case 2L:
                                this.character = "P";
                                break;
                            case 3L:
                                this.character = "Q";
                                break;
                            case 4L:
                                this.character = "R";
                                break;
                            case 5L:
                                this.character = "S";
                                break;
                            case 0L:
                                this.character = "T";
                                break;
                        }
                        break;
                    }
                case 0L:
                    {
                        switch (columnSum)
                        {
                            case 1L:
                                this.character = "U";
                                break;
                            case 2L:
                                this.character = "V";
                                break;
                            case 3L:
                                this.character = "W";
                                break;
                            case 4L:
                                this.character = "X";
                                break;
                            case 5L:
                                this.character = "Y";
                                break;
                            case 0L:
                                this.character = "Z";
                                break;
                        }
                        break;
                    }
            }
            // The check character follows the data inside parentheses, for example "(ABM)".
            string text = "(" + DataToEncode + this.character + ")";
            return text;
        }

        /// <summary>
        /// Codabar. Keeps digits and $ + - / . : and wraps them in the A start and B stop
        /// characters. No check digit is added.
        /// </summary>
        public string Codabar(string DataToEncode)
        {
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.character = Strings.Mid(DataToEncode, this.position, 1);
                this.charCode = (int)Strings.AscW(this.character);
                // Digits pass by code, and the six punctuation characters are matched one by one.
                // Letters are dropped, so the fixed A and B are the only letters in the result.
                if ((this.charCode > 47 & this.charCode < 58))
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (Operators.CompareString(this.character, "$", false) == 0)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (Operators.CompareString(this.character, "+", false) == 0)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (Operators.CompareString(this.character, "-", false) == 0)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (Operators.CompareString(this.character, "/", false) == 0)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (Operators.CompareString(this.character, ".", false) == 0)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
                if (Operators.CompareString(this.character, ":", false) == 0)
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            this.encoded = this.filtered;
            // For example, "12-34" gives "A12-34B".
            string text = "A" + this.encoded + "B";
            return text;
        }

        /// <summary>
        /// POSTNET. The check digit brings the plain sum of the digits up to a multiple of 10. For
        /// example, "12345" sums to 15, so the check is 5. ReturnType 2 uses Str, which puts a
        /// leading space before the digit.
        /// </summary>
        public string Postnet(string DataToEncode, int ReturnType = 0)
        {
            if ((ReturnType != 0) && (ReturnType != 1) && (ReturnType != 2))
            {
                ReturnType = 0;
            }
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Only ASCII digits are kept.
                if ((this.charCode > 47 & this.charCode < 58))
                {
                    this.filtered += Strings.Mid(DataToEncode, this.position, 1);
                }
            }
            DataToEncode = this.filtered;
            this.checkSum = (0L);
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = Conversions.ToInteger(Strings.Mid(DataToEncode, this.position, 1));
                // The digits are summed with no weights.
                this.checkSum = checked(this.checkSum + this.charCode);
            }
            this.position = checked((int)(this.checkSum % 10L));
            if (this.position != 0)
            {
                this.checkDigit = checked(10 - this.position);
            }
            else
            {
                this.checkDigit = 0;
            }
            string text = null;
            if (ReturnType == 0)
            {
                // Mode 0 wraps the digits and check in parentheses. An empty input gives "(0)".
                text = "(" + DataToEncode + Conversions.ToString(this.checkDigit) + ")";
            }
            else if (ReturnType == 1)
            {
                // Mode 1 returns the digits with the check and no parentheses.
                text = DataToEncode + Conversions.ToString(this.checkDigit);
            }
            else if (ReturnType == 2)
            {
                text = Conversion.Str(this.checkDigit);
            }
            return text;

        }
        /// <summary>
        /// Code 93 with two checks. The C check weights 1–20 from the right, repeating. The K check
        /// weights start at 2 and run to 15 before restarting at 1, and include C as its first
        /// term. For example, "A" has value 10, so C = 10 ("A") and K = 10·2 + 10 = 30 ("U"),
        /// giving "(AAU)".
        /// </summary>
        public string Code93(string DataToEncode)
        {
            DataToEncode = Strings.UCase(DataToEncode);
            this.encoded = "";
            this.filtered = "";
            this.length = Strings.Len(DataToEncode);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                // Characters whose value is 99 are dropped, and a space is stored as "=", which is
                // the font's space glyph.
                if (this.Code93Value(this.charCode) < 47)
                {
                    if (this.charCode == 32)
                    {
                        this.charCode = 61;
                    }
                    this.filtered += Conversions.ToString(Strings.ChrW(this.charCode));
                }
            }
            DataToEncode = this.filtered;
            // charCode is reset before the check loop reuses it.
            this.charCode = 0;
            this.length = Strings.Len(DataToEncode);
            // cWeight starts at 1 and kWeight at 2, because the K check later adds the C check as
            // its weight-1 term.
            int cWeight = 1;
            int kWeight = 2;
            int cSum = 0;
            int kSum = 0;
            // The loop walks from the right, so the weights count from the last character.
            for (this.position = this.length; this.position >= 1; this.position = this.position + -1)
            {
                this.charCode = Strings.AscW(Strings.Mid(DataToEncode, this.position, 1));
                this.charValue = this.Code93Value(this.charCode);
                cSum = checked((int)(cSum + this.charValue * cWeight));
                cWeight = checked(cWeight + 1);
                if (cWeight == 21)
                {
                    cWeight = 1;
                }
                kSum = checked((int)(kSum + this.charValue * kWeight));
                kWeight = checked(kWeight + 1);
                if (kWeight == 16)
                {
                    kWeight = 1;
                }
                // Prepending rebuilds the filtered data in its original order.
                this.encoded = Conversions.ToString(Strings.ChrW(this.charCode)) + this.encoded;
            }
            // Both remainders fall between 0 and 46, so Code93Char returns a glyph for each of
            // them.
            int cCheck = cSum % 47;
            kSum = checked(kSum + cCheck);
            int kCheck = kSum % 47;
            // The data and both checks are wrapped in parentheses.
            string text = "(" + this.encoded + this.Code93Char(cCheck) + this.Code93Char(kCheck) + ")";
            return text;
        }

        /// <summary>
        /// Maps a Code 93 value from 0 to 46 to its font character, and any other value to an empty
        /// string. Values 43–46 use ! # &amp; @, the font's glyphs for the shift characters.
        /// </summary>
        private string Code93Char(int value)
        {
            // text starts empty, so a value outside 0 to 46 adds nothing to the symbol.
            string text = "";
            if ((value < 10 & value > -1))
            {
                // For example, 7 gives "7", and 20 gives code 75, "K".
                text = Conversions.ToString(Strings.ChrW(checked(value + 48)));
            }
            if ((value < 36 & value > 9))
            {
                text = Conversions.ToString(Strings.ChrW(checked(value + 55)));
            }
            if (value == 36)
            {
                text = "-";
            }
            if (value == 37)
            {
                text = ".";
            }
            if (value == 38)
            {
                text = "=";
            }
            if (value == 39)
            {
                text = "$";
            }
            if (value == 40)
            {
                text = "/";
            }
            if (value == 41)
            {
                text = "+";
            }
            if (value == 42)
            {
                text = "%";
            }
            if (value == 43)
            {
                text = "!";
            }
            if (value == 44)
            {
                text = "#";
            }
            if (value == 45)
            {
                text = "&";
            }
            if (value == 46)
            {
                text = "@";
            }
            return text;
        }

        /// <summary>
        /// Code 93 value of a character code. Space and "=" both give 38. 99 marks an unsupported
        /// character, and Code93 tests for that.
        /// </summary>
        private int Code93Value(int code)
        {
            // 99 is returned for any code that no test below matches. Code93 drops those
            // characters by keeping only values under 47.
            int value = 99;
            if ((code < 58 & code > 47))
            {
                value = checked(code - 48);
            }
            if ((code < 91 & code > 64))
            {
                value = checked(code - 55);
            }
            if (code == 32)
            {
                value = 38;
            }
            // Code93 stores spaces as "=", so its check loop sees code 61 and must give it the
            // space value 38. A literal "=" in the input is therefore kept and counted as a space.
            if (code == 61)
            {
                value = 38;
            }
            if (code == 45)
            {
                value = 36;
            }
            if (code == 46)
            {
                value = 37;
            }
            if (code == 36)
            {
                value = 39;
            }
            if (code == 47)
            {
                value = 40;
            }
            if (code == 43)
            {
                value = 41;
            }
            if (code == 37)
            {
                value = 42;
            }
            if (code == 33)
            {
                // Codes 33, 35, 38 and 64 ("!", "#", "&" and "@") get the values 43 to 46, which
                // Code93Char maps back to the same characters.
                value = 43;
            }
            if (code == 35)
            {
                value = 44;
            }
            if (code == 38)
            {
                value = 45;
            }
            if (code == 64)
            {
                value = 46;
            }
            return value;
        }

        /// <summary>
        /// Returns the printable characters of the input with a space after every SpacingNumber of
        /// them. A non-printable character adds the space again when the count is at a multiple,
        /// including at the start. A SpacingNumber of 0 throws on the modulo.
        /// </summary>
        public string SpliceText(string DataToFormat, int SpacingNumber = 4, bool ApplyTilde = false)
        {
            // Tilde codes are expanded first, so "~065" counts as one printable character.
            if (ApplyTilde)
            {
                DataToFormat = this.ProcessTilde(DataToFormat);
            }
            this.readableText = "";
            this.length = Strings.Len(DataToFormat);
            this.counter = 0;
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(DataToFormat, this.position, 1));
                if ((this.charCode > 31 & this.charCode < 128))
                {
                    this.readableText += Strings.Mid(DataToFormat, this.position, 1);
                    this.counter = checked(this.counter + 1);
                }
                // For example, "ABCDEFGH" with the default of 4 gives "ABCD EFGH ", ending in a
                // space.
                if (((this.counter % SpacingNumber) == 0))
                {
                    this.readableText += " ";
                }
            }
            string text = this.readableText;
            return text;
        }

        /// <summary>
        /// Mod 10 check of the digits in the text, using weights 3, 1, 3 and so on from the right.
        /// For example, "123" gives 3·3 + 2 + 1·3 = 14, so the result is 6. Empty or digit-free
        /// text returns 0.
        /// </summary>
        public int MOD10(string M10NumberData)
        {
            // This method works with locals for the digits, the index and the sums, so a caller's
            // position and length are left as they were. Only charCode is overwritten.
            string text = "";
            int dataLength = Strings.Len(M10NumberData);
            int index;
            for (index = 1; index <= dataLength; index++)
            {
                this.charCode = (int)Strings.AscW(Strings.Mid(M10NumberData, index, 1));
                if ((this.charCode > 47 & this.charCode < 58))
                {
                    text += Strings.Mid(M10NumberData, index, 1);
                }
            }
            int factor = 3;
            int num = 0;
            dataLength = Strings.Len(text);
            for (index = dataLength; index >= 1; index--)
            {
                // Val reads one digit, and Round turns the product back into an int.
                num = checked((int)System.Math.Round(num + Conversion.Val(Strings.Mid(text, index, 1)) * factor));
                factor = checked(4 - factor);
            }
            // index is reused to hold the remainder.
            index = num % 10;
            int checkValue;
            if (index != 0)
            {
                checkValue = checked(10 - index);
            }
            else
            {
                checkValue = 0;
            }
            return checkValue;
        }

        /// <summary>
        /// Expands tilde codes. "~mNN" is replaced by the MOD10 digit of the NN characters before
        /// it, limited to what precedes it. "~NNN" is replaced by the character with decimal code
        /// NNN. For example, "123~m03" becomes "1236" and "~065" becomes "A".
        /// </summary>
        public string ProcessTilde(string StringToProcess)
        {
            // text starts as null, so an empty input returns null. Processing any character turns
            // it into a string.
            string text = null;
            string text2 = "";
            this.length = Strings.Len(StringToProcess);
            for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
            {
                // Both forms need at least three characters after the tilde.
                if ((this.position < this.length - 2 && Operators.CompareString(Strings.Mid(StringToProcess, this.position, 2), "~m", false) == 0 && Information.IsNumeric(Strings.Mid(StringToProcess, this.position + 2, 2))))
                {
                    // weight is the number of preceding characters to check.
                    this.weight = (int)System.Math.Round(Conversion.Val(Strings.Mid(StringToProcess, this.position + 2, 2)));
                    // The count is capped at what lies before the tilde. For example, at position
                    // 3 of "12~m05" it becomes 2. MOD10("12") gives 3, and the result is "123".
                    if ((this.position - this.weight < 1))
                    {
                        this.weight = this.position - 1;
                    }
                    // The characters checked come from the input, not from text, so an earlier
                    // tilde code counts as its raw characters.
                    this.checkValue = this.MOD10(Strings.Mid(StringToProcess, this.position - this.weight, this.weight));
                    // checkValue is 0 to 9, so adding 48 gives the digit character.
                    text += (Conversions.ToString(Strings.ChrW(this.checkValue + 48)));
                    // Skips the rest of the tilde code; the loop increment moves past its last
                    // character.
                    this.position = this.position + 3;
                }
                else if ((this.position < this.length - 2 && Operators.CompareString(Strings.Mid(StringToProcess, this.position, 1), "~", false) == 0 && Information.IsNumeric(Strings.Mid(StringToProcess, this.position + 1, 3))))
                {
                    // This form is tested after the ~m form, so "~m" followed by two digits is
                    // never read as a character code. For example, "~202" gives Ê.
                    this.charCode = (int)System.Math.Round(Conversion.Val(Strings.Mid(StringToProcess, this.position + 1, 3)));
                    text += (Conversions.ToString(Strings.ChrW(this.charCode)));
                    this.position = this.position + 3;
                }
                else
                {
                    // Characters outside a tilde code are copied unchanged. So is a tilde that
                    // lacks enough valid characters after it.
                    text += (Strings.Mid(StringToProcess, this.position, 1));
                }
            }
            text2 = text;
            return text2;
        }

        /// <summary>
        /// Draws a 5-digit supplement. It computes the weighted check, turns it into a parity
        /// pattern, and maps each digit to a set A or set B glyph. Input that is not five
        /// characters long gives an empty string. It overwrites position, length, factor, checkSum
        /// and parityPattern, so callers invoke it after their own loops.
        /// </summary>
        public string ProcessEAN5AddOn(string EAN5AddOn)
        {
            this.addOnText = "";
            if (Strings.Len(EAN5AddOn) == 5)
            {
                // The 5-digit add-on checksum weights the digits 3 and 9 alternately from the
                // right, and only the last decimal digit of the sum is used. For example, "12345"
                // gives 5·3 + 4·9 + 3·3 + 2·9 + 1·3 = 81, so the digit is 1 and the parity is
                // "BABAA".
                this.factor = 3;
                // checkSum starts at 0, and factor 3 selects weight 3 while factor 1 selects
                // weight 9, beginning at the rightmost digit.
                this.checkSum = (0L);
                for (this.position = Strings.Len(EAN5AddOn); this.position >= 1; this.position = this.position - 1)
                {
                    this.charCode = Conversions.ToInteger(Strings.Mid(EAN5AddOn, this.position, 1));
                    if (this.factor == 3)
                    {
                        this.checkSum = checked(this.checkSum + (this.charCode * 3L));
                    }
                    if (this.factor == 1)
                    {
                        this.checkSum = checked(this.checkSum + (this.charCode * 9L));
                    }
                    this.factor = checked(4 - this.factor);
                }
                // Taking the rightmost character of the decimal sum equals the sum mod 10 for any
                // non-negative total.
                this.checkDigit = (int)System.Math.Round(Conversion.Val(Strings.Right(Conversions.ToString(this.checkSum), 1)));
                // The ten cases cover every possible last digit of the sum, so a pattern is
                // assigned for any digit-only input.
                switch (this.checkDigit)
                {
                    case 0:
                        this.parityPattern = "BBAAA";
                        break;
                    case 1:
                        this.parityPattern = "BABAA";
                        break;
                    case 2:
                        this.parityPattern = "BAABA";
                        break;
                    case 3:
                        this.parityPattern = "BAAAB";
                        break;
                    case 4:
                        this.parityPattern = "ABBAA";
                        break;
                    case 5:
                        this.parityPattern = "AABBA";
                        break;
                    case 6:
                        this.parityPattern = "AAABB";
                        break;
                    case 7:
                        this.parityPattern = "ABABA";
                        break;
                    case 8:
                        this.parityPattern = "ABAAB";
                        break;
                    case 9:
                        this.parityPattern = "AABAB";
                        break;
                }
                this.length = Strings.Len(EAN5AddOn);
                for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
                {
                    this.character = Strings.Mid(EAN5AddOn, this.position, 1);
                    this.currentSet = (Strings.Mid(this.parityPattern, this.position, 1));
                    string setLetter = this.currentSet;
                    // Set A and set B glyphs for the digits 0 to 9 are fixed font characters, and
                    // these two tables must stay in step with the same tables in ProcessEAN2AddOn.
                    if (Operators.CompareString(setLetter, "A", false) == 0)
                    {
                        // Digit glyphs are chosen by comparing the character, so a non-digit adds
                        // nothing.
                        if (Operators.CompareString(this.character, "0", false) == 0)
                        {
                            this.addOnText = this.addOnText + "\"";
                        }
                        if (Operators.CompareString(this.character, "1", false) == 0)
                        {
                            this.addOnText += "#";
                        }
                        if (Operators.CompareString(this.character, "2", false) == 0)
                        {
                            this.addOnText += "$";
                        }
                        if (Operators.CompareString(this.character, "3", false) == 0)
                        {
                            this.addOnText += "%";
                        }
                        if (Operators.CompareString(this.character, "4", false) == 0)
                        {
                            this.addOnText += "&";
                        }
                        if (Operators.CompareString(this.character, "5", false) == 0)
                        {
                            this.addOnText += ",";
                        }
                        if (Operators.CompareString(this.character, "6", false) == 0)
                        {
                            this.addOnText += ".";
                        }
                        if (Operators.CompareString(this.character, "7", false) == 0)
                        {
                            this.addOnText += "/";
                        }
                        if (Operators.CompareString(this.character, "8", false) == 0)
                        {
                            this.addOnText += ":";
                        }
                        if (Operators.CompareString(this.character, "9", false) == 0)
                        {
                            this.addOnText += ";";
                        }
                    }
                    else if (Operators.CompareString(setLetter, "B", false) == 0)
                    {
                        if (Operators.CompareString(this.character, "0", false) == 0)
                        {
                            this.addOnText += "z";
                        }
                        if (Operators.CompareString(this.character, "1", false) == 0)
                        {
                            this.addOnText += "=";
                        }
                        if (Operators.CompareString(this.character, "2", false) == 0)
                        {
                            this.addOnText += "?";
                        }
                        if (Operators.CompareString(this.character, "3", false) == 0)
                        {
                            this.addOnText += "@";
                        }
                        if (Operators.CompareString(this.character, "4", false) == 0)
                        {
                            this.addOnText += "[";
                        }
                        if (Operators.CompareString(this.character, "5", false) == 0)
                        {
                            this.addOnText += "\\";
                        }
                        if (Operators.CompareString(this.character, "6", false) == 0)
                        {
                            this.addOnText += "]";
                        }
                        if (Operators.CompareString(this.character, "7", false) == 0)
                        {
                            this.addOnText += "_";
                        }
                        if (Operators.CompareString(this.character, "8", false) == 0)
                        {
                            this.addOnText += "{";
                        }
                        if (Operators.CompareString(this.character, "9", false) == 0)
                        {
                            this.addOnText += "}";
                        }
                    }
                    // The add-on starts with "+" and has "!" after each of the first four digits,
                    // so five digits produce four separators.
                    switch (this.position)
                    {
                        // For "12345", with parity "BABAA", the result is "+=!$!@!&!,".
                        case 1:
                            this.addOnText = "+" + this.addOnText + "!";
                            break;
                        case 2:
                            this.addOnText = this.addOnText + "!";
                            break;
                        case 3:
                            this.addOnText = this.addOnText + "!";
                            break;
                        case 4:
                            this.addOnText = this.addOnText + "!";
                            break;
                    }
                }
            }
            return this.addOnText;
        }

        /// <summary>
        /// Draws a 2-digit supplement whose parity comes from its value mod 4. It uses the same
        /// digit glyphs as ProcessEAN5AddOn. Input that is not two characters long gives an empty
        /// string. It overwrites position, length and parityPattern.
        /// </summary>
        public string ProcessEAN2AddOn(string EAN2AddOn)
        {
            this.addOnText = "";
            if (Strings.Len(EAN2AddOn) == 2)
            {
                // Picks the 2-digit add-on parity from the value modulo 4: 0 gives AA, 1 gives AB,
                // 2 gives BA and 3 gives BB. For example, "34" has 34 mod 4 = 2, so it gets "BA".
                // The loop walks every multiple of 4 up to 96, so exactly one test matches for any
                // value from 00 to 99.
                for (this.position = 0; this.position <= 99; this.position = this.position + 4)
                {
                    // Val parses the whole string, so "07" compares as 7.
                    if (Conversion.Val(EAN2AddOn) == this.position)
                    {
                        this.parityPattern = "AA";
                    }
                    if (Conversion.Val(EAN2AddOn) == checked(this.position + 1))
                    {
                        this.parityPattern = "AB";
                    }
                    if (Conversion.Val(EAN2AddOn) == checked(this.position + 2))
                    {
                        this.parityPattern = "BA";
                    }
                    if (Conversion.Val(EAN2AddOn) == checked(this.position + 3))
                    {
                        this.parityPattern = "BB";
                    }
                }
                this.length = Strings.Len(EAN2AddOn);
                // position is reset to 1 here after the parity loop left it past 99.
                for (this.position = 1; this.position <= this.length; this.position = this.position + 1)
                {
                    this.character = Strings.Mid(EAN2AddOn, this.position, 1);
                    this.currentSet = (Strings.Mid(this.parityPattern, this.position, 1));
                    string setLetter = this.currentSet;
                    if (Operators.CompareString(setLetter, "A", false) == 0)
                    {
                        if (Operators.CompareString(this.character, "0", false) == 0)
                        {
                            this.addOnText = this.addOnText + "\"";
                        }
                        if (Operators.CompareString(this.character, "1", false) == 0)
                        {
                            this.addOnText += "#";
                        }
                        if (Operators.CompareString(this.character, "2", false) == 0)
                        {
                            this.addOnText += "$";
                        }
                        if (Operators.CompareString(this.character, "3", false) == 0)
                        {
                            this.addOnText += "%";
                        }
                        if (Operators.CompareString(this.character, "4", false) == 0)
                        {
                            this.addOnText += "&";
                        }
                        if (Operators.CompareString(this.character, "5", false) == 0)
                        {
                            this.addOnText += ",";
                        }
                        if (Operators.CompareString(this.character, "6", false) == 0)
                        {
                            this.addOnText += ".";
                        }
                        if (Operators.CompareString(this.character, "7", false) == 0)
                        {
                            this.addOnText += "/";
                        }
                        if (Operators.CompareString(this.character, "8", false) == 0)
                        {
                            this.addOnText += ":";
                        }
                        if (Operators.CompareString(this.character, "9", false) == 0)
                        {
                            this.addOnText += ";";
                        }
                    }
                    else if (Operators.CompareString(setLetter, "B", false) == 0)
                    {
                        if (Operators.CompareString(this.character, "0", false) == 0)
                        {
                            this.addOnText += "z";
                        }
                        if (Operators.CompareString(this.character, "1", false) == 0)
                        {
                            this.addOnText += "=";
                        }
                        if (Operators.CompareString(this.character, "2", false) == 0)
                        {
                            this.addOnText += "?";
                        }
                        if (Operators.CompareString(this.character, "3", false) == 0)
                        {
                            this.addOnText += "@";
                        }
                        if (Operators.CompareString(this.character, "4", false) == 0)
                        {
                            this.addOnText += "[";
                        }
                        if (Operators.CompareString(this.character, "5", false) == 0)
                        {
                            this.addOnText += "\\";
                        }
                        if (Operators.CompareString(this.character, "6", false) == 0)
                        {
                            this.addOnText += "]";
                        }
                        if (Operators.CompareString(this.character, "7", false) == 0)
                        {
                            this.addOnText += "_";
                        }
                        if (Operators.CompareString(this.character, "8", false) == 0)
                        {
                            this.addOnText += "{";
                        }
                        if (Operators.CompareString(this.character, "9", false) == 0)
                        {
                            this.addOnText += "}";
                        }
                    }
                    // The 2-digit add-on gets the same "+" lead and a single "!" between its two
                    // digits.
                    switch (this.position)
                    {
                        // For "34", with parity "BA", the result is "+@!&".
                        case 1:
                            this.addOnText = "+" + this.addOnText + "!";
                            break;
                    }
                }
            }
            return this.addOnText;
        }
    }
}
