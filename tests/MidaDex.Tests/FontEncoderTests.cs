using System;
using MidaDex.NetAssembly;
using Xunit;

namespace MidaDex.Tests
{
    public class FontEncoderTests
    {
        [Fact]
        public void Code128AutoStartsInSetCForLeadingDigits()
        {
            // Start C Í(105), "12"=12 ',', "34"=34 'B', Code B È(100), '5'=21; 105+12·1+34·2+100·3+21·4=569, 569%103=54 → 'V'(54+32).
            Assert.Equal("Í,BÈ5VÎ", new FontEncoder().Code128("12345"));
        }

        [Fact]
        public void Code39Mod43AppendsTheCheckCharacter()
        {
            // "CODE 39": C12+O24+D13+E14+space38+3+9=113, 113%43=27 → 'R'; space is the glyph '='.
            Assert.Equal("!CODE=39R! ", new FontEncoder().Code39Mod43("Code 39"));
        }

        [Fact]
        public void UpcAComputesTheCheckDigitAndGuards()
        {
            // Check: 5·3+4+1·3+9+2·3+0+0+0+6·3+3+0·3=58 → 10-8=2. First '0': text 'U'(48+37), '(', bars 'a'(48+49);
            // 3600,0 as they are, '*'; 2,9,1,4,5 +27 → MTLOP; last '2': bars 'm'(50+59), '(', text 'W'(50+37).
            Assert.Equal("U(a36000*MTLOPm(W", new FontEncoder().UPCa("03600029145"));
        }

        [Fact]
        public void Ean13WithFiveDigitAddOn()
        {
            // Check of 400638133393: 3·3+9+3·3+3+3·3+1+8·3+3+6·3+0+0·3+4=89 → 1 (the supplied 1 is recomputed).
            // Lead 4: text 'Y'(52+37), '(', parity ABAABB: 0,'A'(48+17),6,3,'I'(56+17),'B'(49+17), '*', right +27: NNNTNL, '('.
            // Add-on 12345: 5·3+4·9+3·3+2·9+1·3=81 → 1 → BABAA: '=' '$' '@' '&' ',' after "+", '!' between.
            Assert.Equal("Y(0A63IB*NNNTNL( +=!$!@!&!,", new FontEncoder().EAN13("4006381333931 12345"));
        }

        [Fact]
        public void Code93AppendsCAndKChecks()
        {
            // T29 E14 S28 T29 9 3 from the right: C=3·1+9·2+29·3+28·4+14·5+29·6=464, 464%47=41 '+';
            // K=3·2+9·3+29·4+28·5+14·6+29·7+41·1=617, 617%47=6 '6'.
            Assert.Equal("(TEST93+6)", new FontEncoder().Code93("test93"));
        }

        [Fact]
        public void PostnetAppendsTheCheckDigit()
        {
            // 5+5+5+5+5+1+2+3+7=38 → 10-8=2; the '-' is filtered out.
            Assert.Equal("(5555512372)", new FontEncoder().Postnet("55555-1237"));
        }

        [Fact]
        public void UniversalCode128AutoSwitchesToSetC()
        {
            // Start B EBD(211214), 'A'=33 ACG, 'b'=66 BDE, Code C 99 AIM, 12 AFJ, 34 CAG;
            // 104+33·1+66·2+99·3+12·4+34·5=784, 784%103=63 → ABH(111224); stop GIAH.
            Assert.Equal("EBDACGBDEAIMAFJCAGABHGIAH", (string)new UniversalFontEncoder().MidaDex_Uni_C128("Ab1234"));
        }

        [Fact]
        public void UniversalCode39WithCheckCharacter()
        {
            // Letters are bar+space pairs (nn A, nw B, wn E, ww F). C12+3+9=24 → 'O'.
            // '*' nwnnwnwnnn BAEEA, C wnwnnwnnnn EEBAA, 3 wnwwnnnnnn EFAAA, 9 nnwwnnwnnn AFAEA, O wnnnwnnwnn EAEBA.
            Assert.Equal("BAEEAEEBAAEFAAAAFAEAEAEBABAEEA", new UniversalFontEncoder().MidaDex_Uni_C39("c39", 2, true));
        }

        [Fact]
        public void UniversalInterleaved2of5WithCheckAtRatio3()
        {
            // 4·3+3+2·3+1=22 → 8; "12348" padded to 012348. Bars of the 1st digit, spaces of the 2nd (nn A, nw C, wn I, ww K):
            // 0/1 nnwwn/wnnnw CAIIC, 2/3 nwnnw/wwnnn CKAAI, 4/8 nnwnw/wnnwn CAICI; start AA, stop IA.
            Assert.Equal("AACAIICCKAAICAICIIA", new UniversalFontEncoder().MidaDex_Uni_I2of5("1234", 3, true));
        }

        [Fact]
        public void Character31IsEncodedInSetA()
        {
            // FontEncoder: start B 104, 'A'=33, Code A É(101), US=95 as char 127 (31+96); 104+33·1+101·2+95·3=624, 624%103=6 → '&'(6+32).
            Assert.Equal("ÌAÉ\u007F&Î", new FontEncoder().Code128("A\u001F"));
            // Universal: same values, EBD + ACG(33) + IAM(101) + AMC(95, 114113) + BFC(6, 122213) + GIAH.
            Assert.Equal("EBDACGIAMAMCBFCGIAH", (string)new UniversalFontEncoder().MidaDex_Uni_C128("A\u001F"));
        }

        [Fact]
        public void Code11CheckUsesDashForTenAndWrapsWeights()
        {
            // "-"=10, 10·1=10, 10%11=10 → '-'.
            Assert.Equal("(--)", new FontEncoder().Code11("-"));
            // From the right 1·1+0·2+9·3+8·4+7·5+6·6+5·7+4·8+3·9+2·10+1·1=246 (weight wraps to 1), 246%11=4.
            Assert.Equal("(123456789014)", new FontEncoder().Code11("12345678901"));
        }

        [Fact]
        public void Code128StartsEachCallClean()
        {
            FontEncoder encoder = new FontEncoder();
            // Start A 103+HT 73 ('i')·1+'A'33·2=242, 242%103=36 → 'D'.
            Assert.Equal("ËiADÎ", encoder.Code128("\tA"));
            // µ (181) has no Code 128 value and picks no start, so B applies, not the A of the call
            // before: 104+33·1+34·2=205, 205%103=102 → Ê(102+100). µ used to throw with "AB" left
            // in the buffer.
            Assert.Equal("ÌABÊÎ", encoder.Code128("µAB"));
            // Empty input is the failing call left (no first character).
            Assert.Throws<ArgumentException>(() => encoder.Code128(""));
            // Start B 104+'C'35·1+'D'36·2=211, 211%103=5 → '%'(5+32).
            Assert.Equal("ÌCD%Î", encoder.Code128("CD"));
        }
    }
}
