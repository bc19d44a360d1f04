/*
 * Classifies parenthesised GS1 element strings and builds GS1 DataBar width strings and checksums
 * for the DatabarBarcode web control. GetEncodingPrefix matches the text after (01) against fixed
 * AI combinations and returns a leading bit string, falling back to "00". EncodeDatabarBits splits
 * a GTIN value into two characters of seven odd and seven even widths, picks the finder from
 * ComputeCombinedChecksum over those widths, and reports rejected input through errorSink; its
 * result also depends on the shared isComposite flag. ComputeStackedChecksum and
 * ComputeFinderChecksum apply weighted modulo 211 and modulo 79 sums to digit width strings.
 * UpdateScaledDimensions converts the control's base sizes into integer fields using one
 * multiplier.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Imaging;  
using System.Text;
using MidaDex.Windows.Forms.Databar_Barcode;

namespace MidaDex.DatabarServerControl
{
	#region <DatabarBarcode Class>
	
	public partial class DatabarBarcode : WebControl
	{
		#region "GTIN Prefix Code"
		/// <summary>
		/// Returns "1" for "(01)" alone, or when (01) is followed by more than 13 characters that
		/// don't start with 9. When (01) is followed by 9 and a recognised AI combination passes
		/// its parse and range check, it returns that combination's DataBar Expanded bit code.
		/// Anything else gives "00". A failed check leaves the result empty, and the end of the
		/// method turns that into "00".
		/// </summary>
		private string GetEncodingPrefix(string DataToEncode)
		{
			string BarTypeByTestProgramRet = "";
			// This guard keeps the Substring(0, 4) calls below from running on a string shorter
			// than four characters; "abc" gives "00".
			if (DataToEncode.Length < 4)
			{
				BarTypeByTestProgramRet = "00";
				return BarTypeByTestProgramRet;
			}

			if (DataToEncode == "(01)")
			{
				BarTypeByTestProgramRet = "1";
				return BarTypeByTestProgramRet;
			}


			//Databar Expanded

			if (DataToEncode.Substring(0, 4) == "(01)" && DataToEncode.Substring(4, 1) == "9")
			{
				// IndexOf > 0 rather than >= 0 skips index 0, where (01) already sits. The
				// non-short-circuit & always runs both searches. Branch order matters: data
				// holding both (310x and (11) takes this branch, and if a value is out of range it
				// ends as "00" without trying the (3103) branch.
				if (DataToEncode.IndexOf("(310") > 0 & DataToEncode.IndexOf("(11)") > 0)
				{
					int Start1 = 0;
					int Start2 = 0;
					// +6 skips a whole six-character AI such as (3103) and +4 skips (11). For
					// "(01)90012345678908(3103)001750(11)100312", Value1 is "001750" = 1750 and
					// Value2 is "100312" = 100312, both in range, so the result is "0111000".
					Start1 = DataToEncode.IndexOf("(310") + 6;
					Start2 = DataToEncode.IndexOf("(11)") + 4;

					string Value1 = DataToEncode.Substring(Start1, 6);
					// Value2 runs to the end of the string, so conversion succeeds only when the
					// date AI comes last; otherwise it holds more AI text and the parse fails.
					string Value2 = DataToEncode.Substring(Start2);

					long Int1 = 0;
					long Int2 = 0;

					try
					{
						// Convert.ToInt32 throws on non-digit text and the empty catch swallows
						// it, leaving "" and so "00". The six digits read must stay within
						// 1..99999, so the first must be 0.
						Int1 = Convert.ToInt32(Value1);
						Int2 = Convert.ToInt32(Value2);
						if (Int1 > 0 & Int1 <= 99999 & Int2 > 0 & Int2 <= 999999)
						{
							BarTypeByTestProgramRet = "0111000";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(320") > 0 & DataToEncode.IndexOf("(11)") > 0)
				{
					int Start1 = 0;
					int Start2 = 0;
					// This branch parses exactly like the (310x)/(11) one, with a (320x) weight
					// AI. The branches through (17) repeat the pattern, and each weight/date pair
					// gets its own seven-bit code.
					Start1 = DataToEncode.IndexOf("(320") + 6;
					Start2 = DataToEncode.IndexOf("(11)") + 4;

					string Value1 = DataToEncode.Substring(Start1, 6);
					string Value2 = DataToEncode.Substring(Start2);

					long Int1 = 0;
					long Int2 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						Int2 = Convert.ToInt32(Value2);
						if (Int1 > 0 & Int1 <= 99999 & Int2 > 0 & Int2 <= 999999)
						{
							BarTypeByTestProgramRet = "0111001";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(310") > 0 & DataToEncode.IndexOf("(13)") > 0)
				{
					int Start1 = 0;
					int Start2 = 0;
					Start1 = DataToEncode.IndexOf("(310") + 6;
					Start2 = DataToEncode.IndexOf("(13)") + 4;

					string Value1 = DataToEncode.Substring(Start1, 6);
					string Value2 = DataToEncode.Substring(Start2);

					long Int1 = 0;
					long Int2 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						Int2 = Convert.ToInt32(Value2);

						if (Int1 > 0 & Int1 <= 99999 & Int2 > 0 & Int2 <= 999999)
						{
							BarTypeByTestProgramRet = "0111010";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(320") > 0 & DataToEncode.IndexOf("(13)") > 0)
				{
					int Start1 = 0;
					int Start2 = 0;
					Start1 = DataToEncode.IndexOf("(320") + 6;
					Start2 = DataToEncode.IndexOf("(13)") + 4;

					string Value1 = DataToEncode.Substring(Start1, 6);
					string Value2 = DataToEncode.Substring(Start2);

					long Int1 = 0;
					long Int2 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						Int2 = Convert.ToInt32(Value2);
						if (Int1 > 0 & Int1 <= 99999 & Int2 > 0 & Int2 <= 999999)
						{
							BarTypeByTestProgramRet = "0111011";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(310") > 0 & DataToEncode.IndexOf("(15)") > 0)
				{
					int Start1 = 0;
					int Start2 = 0;
					Start1 = DataToEncode.IndexOf("(310") + 6;
					Start2 = DataToEncode.IndexOf("(15)") + 4;

					string Value1 = DataToEncode.Substring(Start1, 6);
					string Value2 = DataToEncode.Substring(Start2);

					long Int1 = 0;
					long Int2 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						Int2 = Convert.ToInt32(Value2);

						if (Int1 > 0 & Int1 <= 99999 & Int2 > 0 & Int2 <= 999999)
						{
							BarTypeByTestProgramRet = "0111100";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(320") > 0 & DataToEncode.IndexOf("(15)") > 0)
				{
					int Start1 = 0;
					int Start2 = 0;
					Start1 = DataToEncode.IndexOf("(320") + 6;
					Start2 = DataToEncode.IndexOf("(15)") + 4;

					string Value1 = DataToEncode.Substring(Start1, 6);
					string Value2 = DataToEncode.Substring(Start2);

					long Int1 = 0;
					long Int2 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						Int2 = Convert.ToInt32(Value2);
						if (Int1 > 0 & Int1 <= 99999 & Int2 > 0 & Int2 <= 999999)
						{
							BarTypeByTestProgramRet = "0111101";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(310") > 0 & DataToEncode.IndexOf("(17)") > 0)
				{
					int Start1 = 0;
					int Start2 = 0;
					Start1 = DataToEncode.IndexOf("(310") + 6;
					Start2 = DataToEncode.IndexOf("(17)") + 4;

					string Value1 = DataToEncode.Substring(Start1, 6);
					string Value2 = DataToEncode.Substring(Start2);

					long Int1 = 0;
					long Int2 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						Int2 = Convert.ToInt32(Value2);

						if (Int1 > 0 & Int1 <= 99999 & Int2 > 0 & Int2 <= 999999)
						{
							BarTypeByTestProgramRet = "0111110";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(320") > 0 & DataToEncode.IndexOf("(17)") > 0)
				{
					int Start1 = 0;
					int Start2 = 0;
					Start1 = DataToEncode.IndexOf("(320") + 6;
					Start2 = DataToEncode.IndexOf("(17)") + 4;

					string Value1 = DataToEncode.Substring(Start1, 6);
					string Value2 = DataToEncode.Substring(Start2);

					long Int1 = 0;
					long Int2 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						Int2 = Convert.ToInt32(Value2);

						if (Int1 > 0 & Int1 <= 99999 & Int2 > 0 & Int2 <= 999999)
						{
							BarTypeByTestProgramRet = "0111111";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(3103)") > 0)
				{
					int Start1 = 0;
					// (3103) alone: the value runs to the end of the string and must be 1..32767.
					// For example, "...(3103)001750" gives 1750 and "0100".
					Start1 = DataToEncode.IndexOf("(3103)") + 6;

					string Value1 = DataToEncode.Substring(Start1);

					long Int1 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						if (Int1 > 0 & Int1 <= 32767)
						{
							BarTypeByTestProgramRet = "0100";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(3202)") > 0 | DataToEncode.IndexOf("(3203)") > 0)
				{
					int Start1 = 0;
					int Limit = 0;

					// If both AIs appear, (3202) wins. Its limit is 9999, while (3203) allows up
					// to 22767.
					if (DataToEncode.IndexOf("(3202)") > 0)
					{
						Start1 = DataToEncode.IndexOf("(3202)") + 6;
						Limit = 9999;
					}
					else
					{
						Start1 = DataToEncode.IndexOf("(3203)") + 6;
						Limit = 22767;
					}

					string Value1 = DataToEncode.Substring(Start1);
					


					long Int1 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						if (Int1 > 0 & Int1 <= Limit)
						{
							BarTypeByTestProgramRet = "0101";
						}
					}
					catch (Exception ex)
					{
					}
				}
				else if (DataToEncode.IndexOf("(3920)") > 0 | DataToEncode.IndexOf("(3921)") > 0 | DataToEncode.IndexOf("(3922)") > 0 | DataToEncode.IndexOf("(3923)") > 0)
				{
					// IndexOf("(392") finds whichever of (3920)-(3923) comes first, and +6 skips
					// that AI. The rest of the string must parse to 1..999999.
					int Start1 = DataToEncode.IndexOf("(392") + 6;


					string Value1 = DataToEncode.Substring(Start1);

					long Int1 = 0;

					try
					{
						Int1 = Convert.ToInt32(Value1);
						if (Int1 > 0 & Int1 <= 999999)
						{
							BarTypeByTestProgramRet = "01100";
						}
					}
					catch (Exception ex)
					{
						//nothing to do!
					}
				}
				else if (DataToEncode.IndexOf("(3930)") > 0 | DataToEncode.IndexOf("(3931)") > 0 | DataToEncode.IndexOf("(3932)") > 0 | DataToEncode.IndexOf("(3933)") > 0)
				{
					// (393x) data is accepted with no parsing or range check.
					BarTypeByTestProgramRet = "01101";
				}
				//DataBar Expanded
			}

			else if (DataToEncode.Substring(0, 4) == "(01)" && DataToEncode.Substring(4, DataToEncode.Length - 4).Length > 13)
			{
				// Reached when (01) is not followed by 9. For example, "(01)12345678901234" has 14
				// characters after (01) and gives "1"; 13 or fewer fall to the else and give "00".
				BarTypeByTestProgramRet = "1";
			}

			//Not Match
			else
			{
				BarTypeByTestProgramRet = "00";
			}

			// This catches the Expanded branch when no combination matched or a parse or range
			// check failed.
			if (BarTypeByTestProgramRet == "")
			{
				BarTypeByTestProgramRet = "00";
			}

			return BarTypeByTestProgramRet;
		}
		#endregion
		#region "Encoding Function"
		/// <summary>
		/// DataBar Limited of the first 13 digits of the GTIN. long.Parse throws on non-digit input.
		/// The result is "11", fourteen widths, the finder pattern, fourteen widths, then "11"; a
		/// GTIN that starts with neither 0 nor 1 gives "" and the reason, as 006's encoder.
		/// </summary>
		private string EncodeDatabarBits(string Value)
		{
			// This compares the character itself, so '0' and '1' pass, while '2'-'9' and any other
			// character above '1' are rejected before long.Parse runs.
			if (Value[0] > '1')
			{
				errorSink.Message = "GS1 DataBar Limited encodes only a GTIN that starts with 0 or 1";
				return "";
			}
			StringBuilder StBuilder = new StringBuilder();

			long Value1 = 0;
			long Sub1 = 0;
			long Value2 = 0;

			long Sub2 = 0;
			long Value3 = 0;

			string OddBinary = "";
			string EvenBinary = "";
			string FinderBinary = "";

			string Bar1 = "";
			string Bar2 = "";
			string Space1 = "";
			string Space2 = "";

			StringBuilder Left = new StringBuilder();
			StringBuilder Right = new StringBuilder();

			//Convert To Number for separation

			Value1 = long.Parse(Value);
			// The linkage offset is added before the split, so the same GTIN yields different
			// characters in linked and stand-alone symbols.
			if (isComposite)
			{
					Value1 += 2015133531096L;
			}


			//See 5.3.4

			Sub1 = Value1 / 2013571;
			// Sub1 and Value2 are the quotient and remainder by 2013571, one per character. For
			// example, 6040718 = 3 × 2013571 + 5 gives Sub1 3 and Value2 5.
			Value2 = Value1 % 2013571;

			LimitedDataCharacteristics Info = new LimitedDataCharacteristics(Sub1);
			// Subtracting the group's SumOfPreviousGroups and dividing by EvenSubsetTotalValue
			// gives the odd-set value (quotient) and the even-set value (remainder).
			Sub2 = (Sub1 - Info.SumOfPreviousGroups) / Info.EvenSubsetTotalValue;
			Value3 = (Sub1 - Info.SumOfPreviousGroups) % Info.EvenSubsetTotalValue;

			// Each call yields seven width digits. The boolean is true for the odd set and false
			// for the even set.
			OddBinary = CalculateSubWidths(Sub2, Info.OddSubsetModules, 7, Info.OddWidestElements, true);
			EvenBinary = CalculateSubWidths(Value3, Info.EvenSubsetModules, 7, Info.EvenWidestElements, false);

			// Info is reused for the second character. The reset must follow the two Sub1 calls
			// above, which read Info's properties for Sub1.
			Info.ResetCharacteristics(Value2);

			//Get the Widths of the Left half

			Sub2 = (Value2 - Info.SumOfPreviousGroups) / Info.EvenSubsetTotalValue;
			Value3 = (Value2 - Info.SumOfPreviousGroups) % Info.EvenSubsetTotalValue;

			Bar1 = CalculateSubWidths(Sub2, Info.OddSubsetModules, 7, Info.OddWidestElements, true);
			Space1 = CalculateSubWidths(Value3, Info.EvenSubsetModules, 7, Info.EvenWidestElements, false);

			Info = null;
			//Separate Widths into Vertical Symbols
			for (int i = 0; i < 7; i++)
			{
				// Alternating odd and even digits gives 14 bar/space widths per character. Right
				// holds the widths from Sub1 and is appended first; Left holds those from Value2.
				Left.Append(Bar1.Substring(i, 1));
				Left.Append(Space1.Substring(i, 1));

				Right.Append(OddBinary.Substring(i, 1));
				Right.Append(EvenBinary.Substring(i, 1));
			}

			//Add Guards
			StBuilder.Append("11");

			StBuilder.Append(Right.ToString());

			// Sub1's widths are passed as RightElements and Value2's as LeftElements.
			// ConvertToString turns the 0-88 checksum into the finder placed between the two
			// characters.
			FinderBinary = ConvertToString(ComputeCombinedChecksum(Right.ToString(), Left.ToString()));

			StBuilder.Append(FinderBinary);

			StBuilder.Append(Left.ToString());

			StBuilder.Append("11");

			Left = null;
			Right = null;

			return StBuilder.ToString();

		}

		/// <summary>
		/// Computes a weighted sum over ElementsWidth[0..Symbols-1] modulo 211. Symbols must be 3
		/// to 21, since only those counts fill the Weight rows the loop reads.
		/// </summary>
		private int ComputeStackedChecksum(string[] ElementsWidth, int Symbols)
		{
			//Calulation Checksum
			int[][] Weight = new int[22][];
			// Each row has eight weights, one per width digit, so an element string may hold at
			// most eight single-digit widths.
			int[] Position1 = new int[] {1, 3, 9, 27, 81, 32, 96, 77};

			int[] Position2 = new int[] {20, 60, 180, 118, 143, 7, 21, 63};

			int[] Position3 = new int[] {189, 145, 13, 39, 117, 140, 209, 205};

			int[] Position4 = new int[] {193, 157, 49, 147, 19, 57, 171, 91};

			int[] Position5 = new int[] {62, 186, 136, 197, 169, 85, 44, 132};

			int[] Position6 = new int[] {185, 133, 188, 142, 4, 12, 36, 108};

			int[] Position7 = new int[] {113, 128, 173, 97, 80, 29, 87, 50};

			int[] Position8 = new int[] {150, 28, 84, 41, 123, 158, 52, 156};

			int[] Position9 = new int[] {46, 138, 203, 187, 139, 206, 196, 166};

			int[] Position10 = new int[] {76, 17, 51, 153, 37, 111, 122, 155};

			int[] Position11 = new int[] {43, 129, 176, 106, 107, 110, 119, 146};

			int[] Position12 = new int[] {16, 48, 144, 10, 30, 90, 59, 177};

			int[] Position13 = new int[] {109, 116, 137, 200, 178, 112, 125, 164};

			int[] Position14 = new int[] {70, 210, 208, 202, 184, 130, 179, 115};

			int[] Position15 = new int[] {134, 191, 151, 31, 93, 68, 204, 190};

			int[] Position16 = new int[] {148, 22, 66, 198, 172, 94, 71, 2};

			int[] Position17 = new int[] {6, 18, 54, 162, 64, 192, 154, 40};

			int[] Position18 = new int[] {120, 149, 25, 75, 14, 42, 126, 167};

			int[] Position19 = new int[] {79, 26, 78, 23, 69, 207, 199, 175};

			int[] Position20 = new int[] {103, 98, 83, 38, 114, 131, 182, 124};

			int[] Position21 = new int[] {161, 61, 183, 127, 170, 88, 53, 159};

			int[] Position22 = new int[] {55, 165, 73, 8, 24, 72, 5, 15};

			int[] Position23 = new int[] {45, 135, 194, 160, 58, 174, 100, 89};
			// Counts that share a branch, such as 4 and 5, get the same rows. The loop reads only
			// the first Symbols rows, so the extra row is unused for the even count.
			if (Symbols == 3)
			{
				Weight[0] = Position1;

				Weight[1] = Position2;
				Weight[2] = Position3;
			}
			else if (Symbols == 4 | Symbols == 5)
			{
				Weight[0] = Position1;

				Weight[1] = Position6;
				Weight[2] = Position7;
				Weight[3] = Position4;

				Weight[4] = Position5;
			}
			else if (Symbols == 6 | Symbols == 7)
			{
				Weight[0] = Position1;

				Weight[1] = Position10;
				Weight[2] = Position11;
				Weight[3] = Position4;

				Weight[4] = Position5;
				Weight[5] = Position14;

				Weight[6] = Position15;
			}
			else if (Symbols == 8 | Symbols == 9)
			{
				Weight[0] = Position1;

				Weight[1] = Position18;

				Weight[2] = Position19;
				Weight[3] = Position4;

				Weight[4] = Position5;
				Weight[5] = Position14;

				Weight[6] = Position15;
				Weight[7] = Position8;
				Weight[8] = Position9;
			}
			else if (Symbols == 10 | Symbols == 11)
			{
				Weight[0] = Position1;

				Weight[1] = Position18;
				Weight[2] = Position19;
				Weight[3] = Position4;

				Weight[4] = Position5;
				Weight[5] = Position14;
				Weight[6] = Position15;

				Weight[7] = Position12;
				Weight[8] = Position13;
				Weight[9] = Position22;

				Weight[10] = Position23;
			}
			else if (Symbols == 12 | Symbols == 13)
			{
				Weight[0] = Position1;

				Weight[1] = Position18;
				Weight[2] = Position19;
				Weight[3] = Position4;

				Weight[4] = Position5;
				Weight[5] = Position14;

				Weight[6] = Position15;
				Weight[7] = Position16;

				Weight[8] = Position17;
				Weight[9] = Position22;

				Weight[10] = Position23;
				Weight[11] = Position20;
				Weight[12] = Position21;
			}
			else if (Symbols == 14 | Symbols == 15)
			{
				Weight[0] = Position1;
				Weight[1] = Position2;
				Weight[2] = Position3;

				Weight[3] = Position4;

				Weight[4] = Position5;
				Weight[5] = Position6;

				Weight[6] = Position7;
				Weight[7] = Position8;

				Weight[8] = Position9;
				Weight[9] = Position10;

				Weight[10] = Position11;
				Weight[11] = Position12;

				Weight[12] = Position13;
				Weight[13] = Position14;

				Weight[14] = Position15;
			}
			else if (Symbols == 16 | Symbols == 17)
			{
				Weight[0] = Position1;
				Weight[1] = Position2;
				Weight[2] = Position3;

				Weight[3] = Position4;

				Weight[4] = Position5;
				Weight[5] = Position6;

				Weight[6] = Position7;
				Weight[7] = Position8;

				Weight[8] = Position9;
				Weight[9] = Position10;

				Weight[10] = Position11;
				Weight[11] = Position12;

				Weight[12] = Position13;
				Weight[13] = Position18;

				Weight[14] = Position19;
				Weight[15] = Position16;

				Weight[16] = Position17;
			}
			else if (Symbols == 18 | Symbols == 19)
			{
				Weight[0] = Position1;
				Weight[1] = Position2;
				Weight[2] = Position3;

				Weight[3] = Position4;

				Weight[4] = Position5;
				Weight[5] = Position6;

				Weight[6] = Position7;
				Weight[7] = Position8;

				Weight[8] = Position9;
				Weight[9] = Position10;

				Weight[10] = Position11;
				Weight[11] = Position12;

				Weight[12] = Position13;
				Weight[13] = Position18;

				Weight[14] = Position19;
				Weight[15] = Position20;

				Weight[16] = Position21;
				Weight[17] = Position22;

				Weight[18] = Position23;
			}
			else if (Symbols == 20 | Symbols == 21)
			{
				Weight[0] = Position1;
				Weight[1] = Position2;
				Weight[2] = Position3;

				Weight[3] = Position4;

				Weight[4] = Position5;
				Weight[5] = Position6;

				Weight[6] = Position7;
				Weight[7] = Position8;

				Weight[8] = Position9;

				Weight[9] = Position14;
				Weight[10] = Position15;

				Weight[11] = Position12;
				Weight[12] = Position13;

				Weight[13] = Position18;
				Weight[14] = Position19;

				Weight[15] = Position16;
				Weight[16] = Position17;

				Weight[17] = Position22;
				Weight[18] = Position23;

				Weight[19] = Position20;
				Weight[20] = Position21;
			}

			//Calculate using Modulus 211

			int Value = 0;
			for (int i = 0; i <= Symbols - 1; i++)
			{
				//Elements at even indexes are read from last to first

				if ((i + 1) % 2 != 0)
				{
					int k = 0;
					// k restarts at 0 for each element, so the last digit takes the row's first
					// weight. For example, "12" with row {1, 3, ...} adds 2×1 + 1×3 = 5.
					for (int j = ElementsWidth[i].Length - 1; j >= 0; j--)
					{
						Value += (int) (Convert.ToInt32(ElementsWidth[i].Substring(j, 1)) * Weight[i][k]);
						k++;
					}
				}
				//Elements at odd indexes are read from first to last
				else
				{
					for (int j = 0; j <= ElementsWidth[i].Length - 1; j++)
					{
						Value += Convert.ToInt32(ElementsWidth[i].Substring(j, 1)) * Weight[i][j];
					}
				}
			}
			//Get Modulus 211
			Value %= 211;

			//Calculate check character value
			int Value1 = 211 * (Symbols + 1 - 4) + Value;
			// Symbols+1 also counts the check character, so the offset is 211 × (Symbols − 3).
			// With 3 symbols the offset is 0; 6 symbols with remainder 50 give 211×3 + 50 = 683.
			return Value1;
		}
		/// <summary>
		/// Each of the four strings needs eight single-digit widths, and the result is 0 to 78.
		/// LeftBars and RightSpaces are weighted first to last; RightBars and LeftSpaces last to
		/// first, with Count pairing their last digit with the first weight.
		/// </summary>
		private int ComputeFinderChecksum(string LeftBars, string RightBars, string LeftSpaces, string RightSpaces)
		{
			//CheckSum Function
			int[] BarsWeight = new int[] {1, 3, 9, 27, 2, 6, 18, 54};

			int[] SpacesWeight = new int[] {4, 12, 36, 29, 8, 24, 72, 58};

			int[] ReverseBarsWeight = new int[] {16, 48, 65, 37, 32, 17, 51, 74};

			int[] ReverseSpacesWeight = new int[] {64, 34, 23, 69, 49, 68, 46, 59};
			int LeftBarsValue = 0;
			int RightBarsValue = 0;
			int LeftSpacesValue = 0;

			int RightSpacesValue = 0;
			int Value = 0;

			int Converted;
			for (Converted = 0; Converted <= 7; Converted++)
			{
				LeftBarsValue += Convert.ToInt32(LeftBars.Substring(Converted, 1)) * BarsWeight[Converted];

				RightSpacesValue += Convert.ToInt32(RightSpaces.Substring(Converted, 1)) * ReverseSpacesWeight[Converted];
			}

			int Count = 0;
			for (int i = 7; i >= 0; i--)
			{
				int Converted1 = Convert.ToInt32(RightBars.Substring(i, 1));

				RightBarsValue += Converted1 * SpacesWeight[Count];

				Converted1 = Convert.ToInt32(LeftSpaces.Substring(i, 1));

				LeftSpacesValue += Converted1 * ReverseBarsWeight[Count];

				Count++;
			}

			// With every digit 1, the four sums are 120, 243, 340 and 412, totalling 1115, and
			// 1115 mod 89... mod 79 = 9.
			Value = LeftBarsValue + RightBarsValue + LeftSpacesValue + RightSpacesValue;

			Value %= 79;
			return Value;
		}
		/// <summary>
		/// Only the first 14 single-digit widths of each string are weighted, and the total modulo
		/// 89 gives 0 to 88.
		/// </summary>
		private int ComputeCombinedChecksum(string RightElements, string LeftElements)
		{
			//CheckSum Function
			int[] RightWeight = new int[] {1, 3, 9, 27, 81, 65, 17, 51, 64, 14, 42, 37, 22, 66};

			int[] LeftWeight = new int[] {20, 60, 2, 6, 18, 54, 73, 41, 34, 13, 39, 28, 84, 74};
			int Value = 0;
			int RightValue = 0;
			int LeftValue = 0;

			for (int i = 0; i <= 13; i++)
			{
				RightValue += Convert.ToInt32(RightElements.Substring(i, 1)) * RightWeight[i];

				LeftValue += Convert.ToInt32(LeftElements.Substring(i, 1)) * LeftWeight[i];
			}

			// With every digit 1, the right weights sum to 499 and the left to 546; 1045 mod 89 =
			// 66.
			Value = RightValue + LeftValue;

			Value %= 89;
			return Value;
		}
		#endregion

		//set the scaled dimensions of this control from the base dimensions
		private void UpdateScaledDimensions(float Multiplier)
		{
			// The int cast truncates toward zero, and the clamp raises the result to at least 1.
			// For example, 0.25 × 3 = 0.75 becomes 0 and then 1, while 0.25 × 10 = 2.5 becomes 2.
			scaledTextMargin = (int) (textMarginCm * Multiplier);
			if (scaledTextMargin < 1)
			{
				scaledTextMargin = 1;
			}

			scaledBarHeight = (int) (barHeight * Multiplier);
			if (scaledBarHeight < 1)
			{
				scaledBarHeight = 1;
			}

			scaledXDimension = (int) (xDimensionCm * Multiplier);
			if (scaledXDimension < 1)
			{
				scaledXDimension = 1;
			}

			// This is derived from the already scaled scaledXDimension, so it must follow that
			// step. It is not clamped and can be 0.
			scaledSecondaryHeight = (int) (scaledXDimension * secondaryRatio);

			scaledTopMargin = (int) (topMarginCm * Multiplier);
			if (scaledTopMargin < 1)
			{
				scaledTopMargin = 1;
			}

			// Unlike scaledSuppSeparation, this margin is not clamped and can be 0.
			leftMargin = (int) (leftMarginCm * Multiplier);

			scaledSuppSeparation = (int) (suppSeparationCm * Multiplier);
			if (scaledSuppSeparation < 1)
			{
				scaledSuppSeparation = 1;
			}

			// The caption gaps follow the same truncate-then-clamp rule, so neither falls below
			// one unit even when the multiplier would round it to zero.
			captionSpacing = (int) (captionTopSpace * Multiplier);
			if (captionSpacing < 1)
			{
				captionSpacing = 1;
			}

			bottomPadding = (int) (captionBottomSpace * Multiplier);
			if (bottomPadding < 1)
			{
				bottomPadding = 1;
			}


		}//UpdateScaledDimensions
		
	}//DatabarBarcode Class
	#endregion
} //MidaDex.DatabarServerControl Namespace
