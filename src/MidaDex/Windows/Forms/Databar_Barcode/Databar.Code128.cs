/*
 * Encodes data as Code 128 and draws it on the Databar control, with two helpers that draw a
 * "DEMO" label over the symbol. EncodeCode128 turns UserData into three outputs: a start
 * character, a stream of internal symbol characters and a mod-103 check character. The stream
 * holds digit pairs for set C, 'É', 'È' and 'Ç' for switches, and 'Ê' for FNC_1 and AI markers.
 * EncodeCode128 also appends the readable caption to HRText. PaintCode128New walks such a stream
 * and hands each symbol's width string to DrawBar. In Auto mode, ProcessCode128AutoTilde expands
 * the ~ddd, ~xNN and ~mNN escapes first, and a ~m digit is kept in mod10CheckDigit for the caption
 * pass; EncodeCode128 rewrites UserData there, and PaintCode128New grows topMarginPixels for
 * composite symbols.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Color = System.Drawing.Color;
using Message = System.Windows.Forms.Message;


namespace MidaDex.Windows.Forms.Databar_Barcode
{
	public partial class Databar : System.Windows.Forms.UserControl
	{
	/// <summary>
	/// Height kept free above the bars for the upper caption: the caption font height plus
	/// captionTopSpacePixels, or 0 when captionAbove is empty. PaintDemo uses it to place its label
	/// just under that caption.
	/// </summary>
	private float getCaptionAboveHeight()
		{
			if (this.captionAbove.Length != 0)
			{
				return (float)(this.CaptionTextFontHeightAbove + this.captionTopSpacePixels);
			}

			return (float)0;
		}

		internal void PaintDemo(Graphics grfx, float fltResolution)
		{
			// Seeded with the current second (0 to 59), so calls within the same second make the
			// same choice. The label is drawn only when the draw exceeds 0.6, about two times in
			// five.
			Random rand = new Random(DateTime.Now.Second);
			double rndNumber = rand.NextDouble();
			if (rndNumber > 0.6)
			{
				string tempString = "DEMO";
				Font tempFont = null;

				// The box behind the label is filled in the control's background colour to hide
				// the bars under it; the same brush is recoloured black for the text afterwards.
				SolidBrush DemoBrush = new SolidBrush(BackColor);

				StringFormat stringFormat = StringFormat.GenericTypographic;

				stringFormat.Alignment = StringAlignment.Center;
				stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
				grfx.SmoothingMode = SmoothingMode.AntiAlias;
				grfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

				// Font size in pixels: res is 72 / 12 = 6, so 96 / res is 16, scaled by
				// fltResolution / 96 and never below 1x. At 300 dpi adj is 3.125 and the size is
				// (int)50.0 = 50 pixels; at 96 dpi or less it stays 16.
				const float INITIAL_FONT_SIZE = 12;
				float res = 72F / INITIAL_FONT_SIZE;
				float adj = (float)fltResolution / 96F;
				if (adj < 1)
				{
					adj = 1;
				}
				float imgFontSize = (int)((96F / res) * adj);
				tempFont = new Font(DemoFont.Name, imgFontSize, DemoFont.Style, GraphicsUnit.Pixel);

				// The width comes from MeasureStringOnPageUnits, so it is in the Graphics page
				// units, the same units as the offsets below.
				float w = MeasureStringOnPageUnits(grfx, tempFont, tempString);
				float h = 0;
				// Pixel pages take the font height at fltResolution. Other units use line spacing
				// over em height in design units, scaled by Size / 72; for example Size 16, line
				// spacing 2355 and em height 2048 give 2355 × (16 / 72) / 2048 ≈ 0.256.
				if (grfx.PageUnit == GraphicsUnit.Pixel)
					h = tempFont.GetHeight(fltResolution);
				else
				{
					//else, Measure the String (get the height) for Points, Inches, etc
					float numLogicalUnitsPerLineInFontDesignSpace = tempFont.FontFamily.GetLineSpacing(tempFont.Style);
					float numLogicalUnitsPerEMInFontDesignSpace = tempFont.FontFamily.GetEmHeight(tempFont.Style);
					float visualFontSizeInUnits = tempFont.Size;
					h = (float)(numLogicalUnitsPerLineInFontDesignSpace * ((visualFontSizeInUnits / (float)72) / numLogicalUnitsPerEMInFontDesignSpace));
				}

				// Centred across the symbol width; vertically it sits one unit above the point
				// just below the top margin and the upper caption. mXOffset and mYOffset shift it
				// along with the rest of the symbol.
				float horzOffset = (BarcodeHeightWidth.Width - w) / 2;
				float vertOffset = topMarginPixels + this.getCaptionAboveHeight() - (1);
				RectangleF stringBounds = new RectangleF(horzOffset + this.mXOffset, vertOffset + this.mYOffset, w, h);

				grfx.FillRectangle(DemoBrush, stringBounds);
				DemoBrush.Color = Color.Black;
				grfx.DrawString(tempString, tempFont, DemoBrush, stringBounds, stringFormat);

				// The font and the brush are both created in this method, so they are disposed
				// here once the label is drawn.
				tempFont.Dispose();
				tempFont = null;

				DemoBrush.Dispose();
				DemoBrush = null;
			}

		}
		/// <summary>
		/// Draws the "DEMO" label on every call, unlike PaintDemo, and puts it at the very top of
		/// the symbol: its box starts at mYOffset itself, with no margin or caption allowance.
		/// </summary>
		private void DrawDemo(Graphics grfx, float fltResolution)
		{
			Random rand = new Random(DateTime.Now.Second);
			float rndNumber = (float)rand.NextDouble();
				string tempString = "DEMO";
				Font tempFont = null;

			SolidBrush DemoBrush = new SolidBrush(this.BackColor);

			StringFormat stringFormat = StringFormat.GenericTypographic;

			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
			grfx.SmoothingMode = SmoothingMode.AntiAlias;
			grfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

			if (grfx.PageUnit == GraphicsUnit.Inch)
			{
				// With inch units a copy of the shared DemoFont is used, so the dispose below
				// leaves DemoFont intact.
				tempFont = (Font)DemoFont.Clone();
			}
			else
			{
				// Same pixel size as in PaintDemo: 16 scaled by fltResolution / 96, at least 1x.
				// This font takes the regular style because no style is passed, while PaintDemo
				// keeps DemoFont.Style.
				float INITIAL_FONT_SIZE = 12;
				float res = 72F / INITIAL_FONT_SIZE;
				float adj = (float)fltResolution / (float)96;
				if (adj < 1)
				{
					adj = 1;
				}
				float imgFontSize = (int)((96F / res) * adj);
				tempFont = new Font(DemoFont.Name, imgFontSize, GraphicsUnit.Pixel);
			}
			float w = MeasureStringOnPageUnits(grfx, tempFont, tempString);
			float h = 0;
			if (grfx.PageUnit == GraphicsUnit.Pixel)
				h = tempFont.GetHeight(fltResolution);
			else
			{
				// Same design-unit height as in PaintDemo, used for every page unit but pixels,
				// including inches with the cloned font.
				float numLogicalUnitsPerLineInFontDesignSpace = tempFont.FontFamily.GetLineSpacing(tempFont.Style);
				float numLogicalUnitsPerEMInFontDesignSpace = tempFont.FontFamily.GetEmHeight(tempFont.Style);
				float visualFontSizeInUnits = tempFont.Size;
				h = (float)(numLogicalUnitsPerLineInFontDesignSpace * ((visualFontSizeInUnits / (float)72) / numLogicalUnitsPerEMInFontDesignSpace));
			}

			float horzOffset = (BarcodeHeightWidth.Width - w) / 2;
			RectangleF stringBounds = new RectangleF(horzOffset + this.mXOffset, this.mYOffset, w, h);

			grfx.FillRectangle(DemoBrush, stringBounds);
			DemoBrush.Color = Color.Black;
			grfx.DrawString(tempString, tempFont, DemoBrush, stringBounds, stringFormat);

			tempFont.Dispose();
			tempFont = null;

			DemoBrush.Dispose();
			DemoBrush = null;

		}

		/// <summary>
		/// Draws one bar group per symbol of UserDataEncoded through DrawBar. findChar gives the
		/// symbol's position in the chosen set's table, and set128 at that position gives the width
		/// string; the marker characters 199 to 206 use fixed width strings instead.
		/// </summary>
		private void PaintCode128New(Graphics grfx, StringBuilder UserDataEncoded)
		{
			string strPattern = CODE128_BAR_PATTERN;
			string strCharacterBars = "";

			string[] strcurrent128 = set128B;
			string[] strnext128 = set128;

			// strcurrent128 is only the lookup table; Auto falls to set128B here, the same as
			// fixed set B.
			if (this.propCode128CharSet == Code128CharacterSets.A)
			{
				strcurrent128 = set128A;
			}
			else if (this.propCode128CharSet == Code128CharacterSets.C)
			{
				strcurrent128 = set128C;
			}
			else
			{
				strcurrent128 = set128B;
			}

			char[] dataArr = UserDataEncoded.ToString().ToCharArray();

			// Composite symbols move the bars down by one X dimension. The field keeps the
			// increase after this method returns.
			if (this.isComposite)
			{
				this.topMarginPixels += this.XDimensionPixels;
			}

			for (int i = 0; i <= UserDataEncoded.Length - 1; i++)
			{
				int currentCharacterIndex = 0;
				// Reset on each pass; only the stop symbol (206) uses a different bar/space
				// pattern.
				strPattern = CODE128_BAR_PATTERN;

				// In fixed A and C the symbol second from the end is looked up in set128B, then
				// the set's own table is restored for the rest. EncodeCode128 takes the check
				// character for sets other than C from set128B.
				if (this.propCode128CharSet == Code128CharacterSets.A && i == (UserDataEncoded.Length - 2))
				{
					strcurrent128 = set128B;
					currentCharacterIndex = findChar(strcurrent128, UserDataEncoded.ToString().Substring(i, 1));
					strcurrent128 = set128A;
				}
				else if (this.propCode128CharSet == Code128CharacterSets.C && i == (UserDataEncoded.Length - 2))
				{
					strcurrent128 = set128B;
					currentCharacterIndex = findChar(strcurrent128, UserDataEncoded.ToString().Substring(i, 1));
					strcurrent128 = set128C;
				}
				else if (this.propCode128CharSet == Code128CharacterSets.C && dataArr[i] != 205 && dataArr[i] != 206 && dataArr[i] != 199 && dataArr[i] != SWITCH_TO_B && dataArr[i] != SWITCH_TO_A)
				{
					currentCharacterIndex = findChar(strcurrent128, UserDataEncoded.ToString().Substring(i, 2));
					i++;
				}
				else
				{
					currentCharacterIndex = findChar(strcurrent128, UserDataEncoded.ToString().Substring(i, 1));
				}

				// After a pair was read, i points at its second digit, which is never a marker, so
				// the switch takes the default.
				int asId = dataArr[i];
				//Select the AutoSwitch Code
				switch (asId)
				{
					case 203:
						strPattern = CODE128_BAR_PATTERN;
						strCharacterBars = "211412";
						break;

					case 204:
						strPattern = CODE128_BAR_PATTERN;
						strCharacterBars = "211214";
						break;

					case 205:
						strPattern = CODE128_BAR_PATTERN;
						strCharacterBars = "211232";
						break;

					case 206:
						strPattern = "bwbwbwb";
						strCharacterBars = "2331112";
						break;

					case 199:
						strPattern = CODE128_BAR_PATTERN;
						strCharacterBars = "113141";
						break;

					case 200:
						strPattern = CODE128_BAR_PATTERN;
						strCharacterBars = "114131";
						break;

					case 201:
						strPattern = CODE128_BAR_PATTERN;
						strCharacterBars = "311141";
						break;

					default:
						// Any other symbol takes the width string that set128 holds at its
						// position in the chosen set's table.
						strCharacterBars = strnext128[currentCharacterIndex];
						break;
				}
				
				DrawBar(grfx, strPattern, strCharacterBars, false, false);
			}
			strcurrent128 = null;
			strnext128 = null;
			dataArr = null;

		}

		/// <summary>
		/// Expands the tilde escapes of UserData when applyTilde is set and returns the result;
		/// other characters are copied unchanged. i is one-based: currentChar[i - 1] is the
		/// character being read and UserData[i] is the one after it. Each branch needs three more
		/// characters, so a '~' in the last three positions stays literal.
		/// </summary>
		private string ProcessCode128AutoTilde()
		{
			
			char[] currentChar = this.UserData.ToCharArray();

			System.Text.StringBuilder sbTilde = new System.Text.StringBuilder();
			for (int i = 1; i <= this.UserData.Length; i++)
			{
				// ~ddd with a value from 1 to 256 becomes the one character of that code, so
				// "~013" becomes a carriage return; i += 3 plus the loop's step skips the digits.
				// A value of 0 or above 256, or a failed conversion, keeps the '~', and the digits
				// are then copied as plain characters.
				if ((this.UserData.Length >= 4)	&& (i <= this.UserData.Length - 3) && (currentChar[i-1] == '~')  && (this.applyTilde) && (char.IsNumber(this.UserData,i)) && (char.IsNumber(this.UserData,i+1))&& char.IsNumber(this.UserData,i+2))
				{
					//verify decimal value
					try{
					
						if ((Convert.ToInt32(this.UserData.Substring(i,3)) > 0) && (Convert.ToInt32(this.UserData.Substring(i,3)) < 257))
						{
							int high = Convert.ToInt32(this.UserData.Substring(i,3));
							sbTilde.Append((char)high);
							i += 3;

						}
						else
						{
							sbTilde.Append(currentChar[i - 1]);
						}
						
					}
					catch
					{
						sbTilde.Append(currentChar[i - 1]);
					}
				}
				else if ((this.UserData.Length >= 4)	&& (i <= this.UserData.Length - 3) && (currentChar[i-1] == '~')  && (this.applyTilde) && (currentChar[i]=='x'))
				{
					try
					{
					
						if (char.IsDigit(this.UserData,i+1)&& char.IsDigit(this.UserData,i+2))
						{ 
							// ~xNN writes the hex codes of the next NN characters, so "~x02AB"
							// becomes "4142". The length test needs those NN characters to fit
							// after the digits: for "~x02AB" at i = 1 it gives 6 − (1 + 2 + 2) = 1
							// > 0.
							int Hlength = Convert.ToInt32(this.UserData.Substring(i + 1, 2));
							if (this.UserData.Length - (i + Hlength + 2) > 0)
							{
								sbTilde.Append(this.ConvertStringToHex(this.UserData.Substring((i + 3), Hlength)));
								i += 3 + Hlength;

							}
							else
							{
								sbTilde.Append(currentChar[i - 1]);
							}
						}
						else
						{
							sbTilde.Append(currentChar[i - 1]);
						}
						
					}
						catch
					{
						sbTilde.Append(currentChar[i - 1]);
					}
				}
				else if ((this.UserData.Length > 5) && (i > 1) && (i <= this.UserData.Length - 3) && (currentChar[i-1] == '~')  && (this.applyTilde) && (currentChar[i]=='m'))
				{
					try
					{
						if (char.IsDigit(this.UserData,i+1)&& char.IsDigit(this.UserData,i+2))
						{ 
							// ~mNN appends the mod-10 check digit of the last NN digits before the
							// '~', and needs at least NN characters before it. Digits are
							// collected walking backward and other characters are passed over, so
							// "12345~m05" becomes "123457". The digit also goes into
							// mod10CheckDigit for EncodeCode128's caption pass.
							int Mlength = Convert.ToInt32(this.UserData.Substring(i + 1, 2));
							if (i - 1 - Mlength >= 0)
							{
								int iBegin = i - 1;
								string dataBegin = this.UserData.Substring(0, iBegin);
								string numbers = "";
								bool containsNumbers = true;
								// j counts from 1: the character looked at is j - 1.
								for (int j = iBegin; j > 0; j--)
								{
										// The digits of a ~ddd escape before are no data: they
										// are skipped.
										if (j >= 4 && currentChar[j - 4] == '~')
										{
											j = j - 3;
										}
										if (char.IsDigit(dataBegin, j - 1))
										{
											if (numbers.Length >= Mlength)
											{
												break;
											}
											numbers = numbers + dataBegin.Substring(j - 1, 1);
											if (numbers.Length == Mlength)
											{
												break;
											}
										}
								}
								// If fewer than NN digits are found, the escape stays literal;
								// otherwise numbers, gathered right to left, is reversed back to
								// reading order.
								if (numbers.Length != Mlength)
								{
									containsNumbers = false;
								}
								else
								{

									char[] charArray = numbers.ToCharArray();
									System.Array.Reverse(charArray);
									dataBegin = new string(charArray);
								}
								if (containsNumbers)
								{
									this.mod10CheckDigit = FindMod10Digit(dataBegin);
									sbTilde.Append(this.mod10CheckDigit);
									i += 3;
								}
								else
								{
									sbTilde.Append(currentChar[i - 1]);
								}
							}
							else
							{
								sbTilde.Append(currentChar[i - 1]);
							}
						}
						else
						{
							sbTilde.Append(currentChar[i - 1]);
						}
						
					}
					catch
					{
						sbTilde.Append(currentChar[i - 1]);
					}
				}
				else{
					sbTilde.Append(currentChar[i-1]);
				}
			}
			return sbTilde.ToString();
		}

		/// <summary>
		/// Builds three outputs for Code 128: the start character, the encoded data stream and the
		/// check character. The data stream uses the control's internal symbol characters, and
		/// HRText gains the caption text. In Auto mode with applyTilde set, UserData is reworked
		/// for the encoding ('(' becomes "~"+FNC_1 and ')' is removed); the caller puts the
		/// user's data back afterwards.
		/// </summary>
		private void EncodeCode128(StringBuilder UserCheckDigit, StringBuilder UserStartChar, StringBuilder UserDataEncoded)
		{
			char[] dataArr;
			string[] strcurrent128 = set128B;
			char currentChar = 'B';

			// x is the one-based weight of the next symbol in the check sum; y is the running sum,
			// seeded below from the start character.
			int x = 1;
			int y = 0;
			string ChkSum;

			if (this.propCode128CharSet == Code128CharacterSets.Auto)
			{
				if (this.applyTilde)
				{
					// String.Replace changes every occurrence at once, so the first '(' or ')'
					// found rewrites all of them, and the loop bound is read again because
					// UserData changes length. For example "(01)123" becomes "~" + FNC_1 +
					// "01123".
					for (int i = 0; i <= this.UserData.Length - 1; i++)
					{
						if (this.UserData.Substring(i, 1) == "(")
						{
							this.UserData = this.UserData.Replace("(", ("~" + FNC_1.ToString()));
						}
						if (this.UserData.Substring(i, 1) == ")")
						{
							this.UserData = this.UserData.Replace(")", "");
						}
					}
				}
			}

			if (this.propCode128CharSet != Code128CharacterSets.Auto)
			{
				dataArr = this.UserData.ToCharArray();
				// Where the run of set C digits after the last control character starts, in the
				// data and in the caption.
				int runStart = 0;
				int hrRunStart = 0;
				for (int i = 1; i <= this.UserData.Length; i++)
				{
					// Control codes 1 to 31 are handled per set here; NUL and all other characters
					// go to the else branch.
					if (dataArr[i - 1] < ' ' && dataArr[i - 1] > 0)
					{
						switch (this.propCode128CharSet)
						{
							case Code128CharacterSets.A:
								// Set A carries control code c as the character c + 96, for
								// example tab (9) as 'i' (105).
								UserDataEncoded.Append((char)(dataArr[i - 1] + 96));
								break;

							case Code128CharacterSets.B:
								// Set B switches to set A with 'É' for the control code and back
								// to B with 'È'; "A\tB" gives A, 'É', 'i', 'È', B.
								if (i < this.UserData.Length && dataArr[i] < ' ' && dataArr[i] > 0)
								{
									UserDataEncoded.Append('É');
									UserDataEncoded.Append((char)(dataArr[i - 1] + 96));
									// A second control character in a row goes into the same
									// switch to set A; the i++ consumes it.
									UserDataEncoded.Append((char)(dataArr[i] + 96));
									UserDataEncoded.Append('È');
									i++;
								}
								else
								{
									UserDataEncoded.Append('É');
									UserDataEncoded.Append((char)(dataArr[i - 1] + 96));
									UserDataEncoded.Append('È');
								}
								break;

							case Code128CharacterSets.C:
								// An odd run of digits before the switch gets its leading '0'. In
								// set A control code c is the value 64 + c, written as its digit
								// pair; "99" is Code C back.
								if ((UserDataEncoded.Length - runStart) % 2 != 0)
								{
									UserDataEncoded.Insert(runStart, "0");
									HRText.Insert(hrRunStart, "0");
								}
								if (i < this.UserData.Length && dataArr[i] < ' ' && dataArr[i] > 0)
								{
									UserDataEncoded.Append('É');
									// Each value is 64 + c, always two digits because c runs from
									// 1 to 31; a carriage return (13) is written as "77".
									UserDataEncoded.Append((dataArr[i - 1] + 64).ToString());
									UserDataEncoded.Append((dataArr[i] + 64).ToString());
									UserDataEncoded.Append("99");
									i++;
								}
								else
								{
									UserDataEncoded.Append('É');
									UserDataEncoded.Append((dataArr[i - 1] + 64).ToString());
									UserDataEncoded.Append("99");
								}
								break;
						}
						// In the caption, carriage return and tab show as a space; other control
						// codes show nothing.
						if ((dataArr[i - 1] == '\r') || (dataArr[i - 1] == '\t'))
						{
							HRText.Append(" ");
						}
						// A new digit run starts after the control's symbols, so the odd count is
						// checked for each run on its own.
						runStart = UserDataEncoded.Length;
						hrRunStart = HRText.Length;
					}
					else
					{
						string strcurrentChar = UserData.Substring(i - 1, 1);
						
						// Set A has no '`' to '~': lower-case letters are upper-cased below, and the
						// others take the control code of their value (c - 96), carried as c.
						if ((dataArr[i - 1] <= '~' && dataArr[i - 1] >= '`' && !Char.IsLower(UserData, i - 1) && this.propCode128CharSet == Code128CharacterSets.A))
						{
							UserDataEncoded.Append(dataArr[i - 1]);
							HRText.Append(strcurrentChar);
						}
						else if(Char.IsLower(UserData,i-1)&& this.propCode128CharSet == Code128CharacterSets.A)
						{
							UserDataEncoded.Append(UserData.Substring(i-1,1).ToUpper());
							HRText.Append(UserData.Substring(i-1,1).ToUpper());
						}
						else if (this.propCode128CharSet == Code128CharacterSets.C)
						{
							// Fixed set C keeps only characters that char.IsNumber accepts;
							// anything else is left out of both the data and the caption.
							if (Char.IsNumber(strcurrentChar, 0))
							{
								UserDataEncoded.Append(this.UserData.Substring(i-1, 1));
								HRText.Append(this.UserData, i-1, 1);
							}
						}
						else if (dataArr[i - 1] < 203)
						{
							// Characters of 203 and above are left out. In set A, characters from
							// 127 to 195 are left out as well; in set B every character below 203
							// is kept.
							if (this.propCode128CharSet != Code128CharacterSets.A || dataArr[i - 1] <= '~' || dataArr[i - 1] >= 196)
							{
								UserDataEncoded.Append(this.UserData.Substring(i-1, 1));
								HRText.Append(this.UserData,i-1, 1);
							}
						}
					}
				}

				// Set C encodes digit pairs, so an odd count in the last run gets a leading '0' in
				// both the data and the caption. For example, "123" becomes "0123".
				if (((UserDataEncoded.Length - runStart) % 2 != 0 && this.propCode128CharSet == Code128CharacterSets.C))
				{
					UserDataEncoded.Insert(runStart, "0");
					HRText.Insert(hrRunStart, "0");
				}

			}
			else
			{
				dataArr = this.UserData.ToCharArray();
				// Cleared so the caption pass below shows only a ~m digit computed in this call.
				this.mod10CheckDigit = "";

				char Mod10Check;

				string displayedtext = this.ProcessCode128AutoTilde();
				dataArr = displayedtext.ToCharArray();
				// These tests overwrite one another in order, so the last match wins. Four leading
				// digits, or a leading FNC_1 or AI marker (212 to 217), force start C over A or B.
				// Data the bracket rules left empty keeps the caller's start B.
				if (dataArr.Length > 0 && dataArr[0] < ' ')
				{
					Mod10Check = 'Ë';
					UserStartChar.Remove(0, UserStartChar.Length);
					UserStartChar.Append(Mod10Check.ToString());
					currentChar = 'A';
				}
				if (dataArr.Length > 0 && dataArr[0] > 31 && dataArr[0] < 127)
				{
					Mod10Check = 'Ì';
					UserStartChar.Remove(0, UserStartChar.Length);
					UserStartChar.Append(Mod10Check.ToString());
					currentChar = 'B';
				}
				if ((displayedtext.Length > 3) && Char.IsNumber(dataArr[0]) && Char.IsNumber(dataArr[1]) && Char.IsNumber(dataArr[2]) && Char.IsNumber(dataArr[3]))
				{
					Mod10Check = 'Í';
					UserStartChar.Remove(0, UserStartChar.Length);
					UserStartChar.Append(Mod10Check.ToString());
					currentChar = 'C';
				}
				if (dataArr.Length > 0 && (dataArr[0] == FNC_1 || (dataArr[0] >= (217 - 5) && dataArr[0] <= (224 - 7))))
				{
					Mod10Check = 'Í';
					UserStartChar.Remove(0, UserStartChar.Length);
					UserStartChar.Append(Mod10Check.ToString());
					currentChar = 'C';
				}

				string tempString = displayedtext;
				dataArr = tempString.ToCharArray();

				// Main pass over the expanded text, one-based like ProcessCode128AutoTilde.
				// currentChar tracks the set in force, so a switch marker is written only when the
				// set changes.
				for (int i = 1; i <= tempString.Length; i++)
				{
                    if (i < tempString.Length - 1)
                    {
                        // FNC_1 and the AI markers 212 to 217 are written as 'Ê', except in the
                        // last two positions, where they fall through to the branches below.
                        if (dataArr[i - 1] == FNC_1 || dataArr[i - 1] == 212 || dataArr[i - 1] == 213 || dataArr[i - 1] == 214 || dataArr[i - 1] == 215 || dataArr[i - 1] == 216 || dataArr[i - 1] == 217)
                        {
                            UserDataEncoded.Append('Ê');
                            continue;
                        }
                    }

					// Set C starts when four digits begin here, and stays while two digits remain.
					// Coming from another set, Numberlength flips between 3 and 1 for each further
					// digit up to the second-last position; 1 means the run is odd, so its first
					// digit goes in the current set. "A12345" gives A and 1 in set B, then 'Ç' and
					// the pairs 23 and 45.
					if ((((tempString.Length > 3) && (i < tempString.Length - 2) && Char.IsNumber(dataArr[i - 1]) && Char.IsNumber(dataArr[i]) && Char.IsNumber(dataArr[i + 1]) && Char.IsNumber(dataArr[i + 2])) || (i <= (tempString.Length - 1) && Char.IsNumber(dataArr[i - 1]) && Char.IsNumber(dataArr[i]) && currentChar == 'C')))
					{
						if (currentChar != 'C')
						{
							int z = i;
							int Numberlength = 3;
							while (z < tempString.Length - 1)
							{
								if (Char.IsNumber(dataArr[z]))
								{
									Numberlength = 4 - Numberlength;
									z++;
								}
								else
								{
									break;
								}
							}
							if (Numberlength == 1)
							{
								UserDataEncoded.Append(dataArr[i-1]);
								i++;
							}
						}
						if (currentChar != 'C')
						{
							UserDataEncoded.Append('Ç');
							currentChar = 'C';
						}

						// A pair value v is carried as v + 32 below 95 and as v + 100 from 95 to
						// 99, so "23" becomes '7' (55) and "95" becomes 195; i++ plus the loop's
						// step moves past both digits.
						if (Convert.ToInt32(tempString.Substring(i - 1, 2)) >= 0 &&
							Convert.ToInt32(tempString.Substring(i - 1, 2)) < 95)
						{
							UserDataEncoded.Append((char)(Convert.ToInt32(tempString.Substring(i - 1, 2)) + 32));
						}
						else if (Convert.ToInt32(tempString.Substring(i - 1, 2)) > (126 - 126 - 4))
						{
							UserDataEncoded.Append((char)(Convert.ToInt32(tempString.Substring(i - 1, 2)) + 96 + 4));
						}
						i++;
					}
					else
					{
						//ControlOrNumbers
						if (i <= tempString.Length)
						{
							// Control codes, and in set A anything below '`', are written in set
							// A, with a switch to it first if needed. Control code c goes as c +
							// 96, as in the fixed sets, and the set stays A afterwards.
							if (dataArr[i - 1] < ' ' || (currentChar == 'A' && dataArr[i - 1] < '`'))
							{
								if (currentChar != 'A')
								{
									UserDataEncoded.Append('É');
									currentChar = 'A';
								}
								if (dataArr[i - 1] < ' ')
								{
									UserDataEncoded.Append((char)(dataArr[i - 1] + 96));
									continue;
								}
								else if (dataArr[i - 1] > 31)
								{
									UserDataEncoded.Append(dataArr[i - 1]);
									continue;
								}
							}
						}

						// Character 197 is kept as it is; only set C is left for B first, and in
						// set A or B no switch is written.
						if (dataArr[i - 1] == 197)
						{
							if (currentChar == 'C')
							{
								UserDataEncoded.Append('È');
								currentChar = 'B';
							}
							UserDataEncoded.Append(dataArr[i - 1]);
						}						
						else if ((i <= tempString.Length && dataArr[i - 1] > 31 && dataArr[i - 1] < 127))
						{
							if (currentChar != 'B')
							{
								UserDataEncoded.Append('È');
								currentChar = 'B';
							}

							
							// Tilde escapes are read again in the expanded text. For a '~' with
							// three digits, values from 1 to below ASCII_SPACE_CHARACTER become
							// that control code wrapped in 'É' and 'È'. Values 197 and 212 to 217
							// become that character, and any other value keeps the '~' literal.
							if (tempString.Length >= 4 && (i <= tempString.Length - 3) && (dataArr[i - 1] == '~') && (this.applyTilde) && (char.IsNumber(tempString, i)) && (char.IsNumber(tempString, i + 1)) && (char.IsNumber(tempString, i + 2)))
							{
								//verify decimal value
								
								if (Convert.ToInt32(tempString.Substring(i, 3)) > 0 && Convert.ToInt32(tempString.Substring(i, 3)) < ASCII_SPACE_CHARACTER)
								{
									int decimalValue = (Convert.ToInt32(tempString.Substring(i, 3)));
									UserDataEncoded.Append('É');
									UserDataEncoded.Append((char)(decimalValue + 96));
									UserDataEncoded.Append('È');
									i += 3;

								}
								else if (Convert.ToInt32(tempString.Substring(i, 3)) == 197 || (Convert.ToInt32(tempString.Substring(i, 3)) > 211 && Convert.ToInt32(tempString.Substring(i, 3)) < 218))
								{
									int decimalValue = (Convert.ToInt32(tempString.Substring(i, 3)));
									UserDataEncoded.Append((char)decimalValue);
									i += 3;
								
								}
								else
								{
									UserDataEncoded.Append(dataArr[i - 1]);
								}

							}
							else if (tempString.Length >= 4 && (i <= tempString.Length - 3) && (dataArr[i - 1] == '~') && (this.applyTilde) && (dataArr[i] == 'x'))
							{
								try
								{
									
									// ~xNN writes the hex codes of the next NN characters, as in
									// ProcessCode128AutoTilde; a run that does not fit, or a
									// failure, keeps the '~'.
									if (char.IsDigit(tempString, i + 1) && char.IsDigit(tempString, i + 2))
									{
										int Hlength = Convert.ToInt32(tempString.Substring(i + 1, 2));
										if (tempString.Length - (i + Hlength + 2) > 0)
										{
											UserDataEncoded.Append(this.ConvertStringToHex(tempString.Substring((i + 3), Hlength)));
											i += 3 + Hlength;

										}
										else
										{
											UserDataEncoded.Append(dataArr[i - 1]);
										}
									}
									else
									{
										UserDataEncoded.Append(dataArr[i - 1]);
									}
									
								}
								catch
								{
									UserDataEncoded.Append(dataArr[i - 1]);
								}
							}
							else if ((tempString.Length > 5) && (i > 1) && (i <= (tempString.Length - 3)) && (dataArr[i - 1] == '~') && (this.applyTilde) && (dataArr[i] == 'm'))
							{
								try
								{
									if (char.IsDigit(tempString, i + 1) && char.IsDigit(tempString, i + 2))
									{
										// ~mNN writes the mod-10 digit of the last NN digits
										// before it, as in ProcessCode128AutoTilde. Unlike there,
										// the digits of a ~ddd escape are not passed over.
										// mod10CheckDigit is updated for the caption.
										int Mlength = Convert.ToInt32(tempString.Substring(i + 1, 2));
										if (i - 1 - Mlength >= 0)
										{
											int iBegin = i - 1;
											string dataBegin = tempString.Substring(0, iBegin);
											string numbers = "";
											bool containsNumbers = true;
											for (int j = dataBegin.Length; j > 0; j--)
											{
												containsNumbers = char.IsDigit(dataBegin, j - 1);
												if (containsNumbers)
												{
													if (numbers.Length >= Mlength)
													{
														break;
													}
													numbers = numbers + dataBegin.Substring(j - 1, 1);
													if (numbers.Length == Mlength)
													{
														break;
													}
												}
											}
											if (numbers.Length != Mlength)
											{
												containsNumbers = false;
											}
											else
											{

												char[] charArray = numbers.ToCharArray();
												System.Array.Reverse(charArray);
												dataBegin = new string(charArray);
											}
											if (containsNumbers)
											{
												this.mod10CheckDigit = FindMod10Digit(dataBegin);
												string strTemp = tempString.Substring(i-1,4);
												UserDataEncoded.Append(this.mod10CheckDigit);
												i += 3;
											}
											else
											{
												UserDataEncoded.Append(dataArr[i - 1]);
											}
										}
										else
										{
											UserDataEncoded.Append(dataArr[i - 1]);
										}
									}
									else
									{
										UserDataEncoded.Append(dataArr[i - 1]);
									}
									
								}
								catch
								{
									UserDataEncoded.Append(dataArr[i - 1]);
								}
							}
							else
							{
								UserDataEncoded.Append(dataArr[i - 1]);
							}
							
						}
					}
				}

				// Caption pass: the expanded text is built again, and HRText gets the readable
				// form. Application identifiers go in parentheses, tilde escapes are dropped or
				// replaced, and control codes become spaces.
				string tempStringNew = this.ProcessCode128AutoTilde();
				dataArr = tempStringNew.ToCharArray();
				for (int i = 0; i <= tempStringNew.Length - 1; i++)
				{
                    if (i < tempStringNew.Length - 1)
                    {
                        // FNC_1, or any character above 211, followed by two digits starts a
                        // bracketed identifier; markers 212 to 217 set its length at 2 to 7
                        // digits. After FNC_1 the first two digits decide: 00 to 30 and 90 to 99
                        // take two, 40 to 49 three, 31 to 34, 80 to 81 and any others four. FNC_1
                        // + "0112345" gives " (01) " and then 12345.
                        if (dataArr[i] == FNC_1 || dataArr[i] > 211)
                        {
                            if ((tempStringNew.Length > i + 2) && Char.IsDigit(dataArr[i + 1]) && Char.IsDigit(dataArr[i + 2]))
                            {
                                string strtest = "";
                                int tempNum = 0;
                                int change = 0;
                                strtest = tempStringNew.Substring(i + 1, 2);
                                tempNum = Convert.ToInt32(strtest);
                                if (dataArr[i] == 212)
                                {
                                    HRText.Append(" (");
                                    HRText.Append(tempStringNew, i + 1, 2);
                                    HRText.Append(") ");
                                    i += 2;
                                    change = 1;
                                    continue;
                                }
                                if (i < tempStringNew.Length - 2 && dataArr[i] == 213 && tempStringNew.Length > i + 3)
                                {
                                    HRText.Append(" (");
                                    HRText.Append(tempStringNew, i + 1, 3);
                                    HRText.Append(") ");
                                    i += 3;
                                    change = 1;
                                    continue;
                                }
                                if (i < tempStringNew.Length - 3 && dataArr[i] == 214 && tempStringNew.Length > i + 4)
                                {
                                    HRText.Append(" (");
                                    HRText.Append(tempStringNew, i + 1, 4);
                                    HRText.Append(") ");
                                    i += 4;
                                    change = 1;
                                    continue;
                                }
                                if (i < tempStringNew.Length - 4 && dataArr[i] == 215 && tempStringNew.Length > i + 5)
                                {
                                    HRText.Append(" (");
                                    HRText.Append(tempStringNew, i + 1, 5);
                                    HRText.Append(") ");
                                    i += 5;
                                    change = 1;
                                    continue;
                                }
                                if (i < tempStringNew.Length - 5 && dataArr[i] == 216 && tempStringNew.Length > i + 6)
                                {
                                    HRText.Append(" (");
                                    HRText.Append(tempStringNew, i + 1, 6);
                                    HRText.Append(") ");
                                    i += 6;
                                    change = 1;
                                    continue;
                                }
                                if (i < tempStringNew.Length - 6 && dataArr[i] == 217 && tempStringNew.Length > i + 7)
                                {
                                    HRText.Append(" (");
                                    HRText.Append(tempStringNew, i + 1, 7);
                                    HRText.Append(") ");
                                    i += 7;
                                    change = 1;
                                    continue;
                                }
                                if ((tempNum <= 30 && tempNum >= 0)
                                    || (tempNum <= 99 && tempNum >= 90)
                                    )
                                {
                                    HRText.Append(" (");
                                    HRText.Append(tempStringNew, i + 1, 2);
                                    HRText.Append(") ");
                                    i += 2;
                                    change = 1;
                                    continue;
                                }
                                
                                if (i < tempStringNew.Length - 2)
                                {
                                    if (tempNum <= 49 && tempNum >= 40
                                        || tempNum <= 25 && tempNum >= 23
                                        )
                                    {
                                        if (tempStringNew.Length > i + 3)
                                        {
                                            HRText.Append(" (");
                                            HRText.Append(tempStringNew, i + 1, 3);
                                            HRText.Append(") ");
                                            i += 3;
                                            change = 1;
                                            continue;
                                        }

                                        
                                    }
                                }

                                if (i < tempStringNew.Length - 3)
                                {
                                    if (tempNum <= 81 && tempNum >= 80
                                        || tempNum <= 34 && tempNum >= 31
                                        )
                                    {
                                        if (tempStringNew.Length > i + 4)
                                        {
                                            HRText.Append(" (");
                                            HRText.Append(tempStringNew, i + 1, 4);
                                            HRText.Append(") ");
                                            i += 4;
                                            change = 1;
                                            continue;
                                        }
                                    }
                                }

                                if (i < tempStringNew.Length - 3 && change == 0 && tempStringNew.Length > i + 4)
                                {
                                    HRText.Append(" (");
                                    HRText.Append(tempStringNew, i + 1, 4);
                                    HRText.Append(") ");
                                    i += 4;
                                    change = 1;
                                    continue;
                                }
                            }
                        }
                    }
					// A '~' with three digits from 1 to below ASCII_SPACE_CHARACTER shows as one
					// space; other values show the '~' and then the digits.
					if (tempStringNew.Length >= 4 && i <= tempStringNew.Length-4 && tempStringNew.Substring(i,1)== "~" && this.applyTilde && char.IsNumber(tempStringNew,i+1) && char.IsNumber(tempStringNew,i+2)&& char.IsNumber(tempStringNew,i+3))
					{
						if (Convert.ToInt32(tempStringNew.Substring(i + 1, 3)) > 0 && Convert.ToInt32(tempStringNew.Substring(i + 1, 3)) < ASCII_SPACE_CHARACTER)
						{
							HRText.Append(" ");
							i += 3;
						}
						else
						{
							HRText.Append(tempStringNew, i,1);
						}
					}else if(tempStringNew.Length > 5 && i >= 1 && i < tempStringNew.Length-1 && dataArr[i]=='~'&& (this.applyTilde)  && dataArr[i+1]=='m') 
					{
						// A ~m left in the expanded text shows the check digit when one was
						// computed in this call, and "~mNN" itself is skipped.
						if (this.mod10CheckDigit != "")
						{
							HRText.Append (this.mod10CheckDigit);
							i += 3;
						}
						else
						{
							HRText.Append (tempStringNew,i,1);
						}
					}else if(tempStringNew.Length >= 4	&& (i <= tempStringNew.Length - 4)  && (dataArr[i] == '~') && (this.applyTilde)  && dataArr[i+1]=='x')
					{
						try
						{
							// For ~xNN the four-character prefix is skipped when the data fits,
							// and the data characters after it go into the caption as they are.
							if (char.IsDigit(tempStringNew, i + 2) && char.IsDigit(tempStringNew, i + 3))
							{
								int Hlength = Convert.ToInt32(tempStringNew.Substring(i + 2, 2));
								if (tempStringNew.Length - (i + 1 + Hlength + 2) > 0)
								{
									i += 3;
								}
								else
								{
									HRText.Append(tempStringNew, i, 1);
								}
							}
							else
							{
								HRText.Append(tempStringNew, i, 1);
							}

						}
						catch
						{
							HRText.Append(tempStringNew, i, 1);
						}

					}
					else if (dataArr[i] < ' ')
					{
						// Control codes show as a space; characters from 128 up that no branch
						// above handled show nothing.
						HRText.Append(" ");
					}
					else if (dataArr[i] > 31 && dataArr[i] < 128)
					{
						HRText.Append(tempStringNew, i, 1);
					}
				}
			}

			// Composite Auto symbols end with one more switch marker, chosen by the set in force:
			// A appends 'Ç' (to C), B appends 'É' (to A) and C appends 'È' (to B).
			if (this.isComposite && propCode128CharSet == Code128CharacterSets.Auto)
			{
				if (currentChar == 'A')
				{
					UserDataEncoded.Append('Ç');
				}
				else if (currentChar == 'B')
				{
					UserDataEncoded.Append('É');
				}
				else if (currentChar == 'C')
				{
					UserDataEncoded.Append('È');
				}
			}

			// The check sum starts at the start character's value: 203, 204 and 205 give 103, 104
			// and 105, and they also pick the table for fixed sets. UserStartChar must hold at
			// least one character, and any other start leaves y at 0.
			dataArr = UserStartChar.ToString().ToCharArray();
			if (dataArr[0] == 203)
			{
				y = 103;
				strcurrent128 = set128A;
			}
			else if (dataArr[0] == 204)
			{
				y = 104;
				strcurrent128 = set128B;
			}
			else if (dataArr[0] == 205)
			{
				y = 105;
				strcurrent128 = set128C;
			}

			dataArr = UserStartChar.ToString().ToCharArray();
			if (this.propCode128CharSet != Code128CharacterSets.C)
			{
				if (this.propCode128CharSet == Code128CharacterSets.Auto)
				{
					// Auto mode scores every symbol in set128B, whatever the start character.
					strcurrent128 = set128B;
				}
				for (int i = 0; i <= UserDataEncoded.Length - 1; i++)
				{
					string tString = UserDataEncoded.ToString().Substring(i, 1);
					int tempNum = 0;
					// Each character is counted as encoded: in set A the lower-case ones are
					// control codes.
					tempNum = findChar(strcurrent128, UserDataEncoded.ToString().Substring(i, 1));
					// Each symbol adds its findChar index times its one-based place, so start 104
					// with indexes 33 and 34 gives 104 + 33 × 1 + 34 × 2 = 205.
					y += tempNum * x;
					++x;
				}

			}
			else
			{
				// In fixed set C, each two characters form one symbol and count as one position,
				// but for the switch to set A. The padding of odd runs above is needed for
				// Substring(i, 2).
				for (int i = 0; i <= UserDataEncoded.Length - 1; i++)
				{
					string tString = UserDataEncoded.ToString().Substring(i, UserDataEncoded[i] == SWITCH_TO_A ? 1 : 2);
					int tempNum = 0;

					tempNum = findChar(strcurrent128, tString);

					tempNum = tempNum * x;
					y += tempNum;
					i += tString.Length - 1;
					++x;
				}

			}


			// With no encoded data no check character is written. The sum is reduced mod 103, so
			// 205 % 103 = 102. Sets other than C take the check character from set128B at that
			// index. Fixed C uses the same +32 / +100 mapping as the pairs, so 102 becomes 202.
			if ((UserDataEncoded.ToString() != ""))
			{
				int tempYY = 0;
				tempYY = y % 103;
				if (this.propCode128CharSet != Code128CharacterSets.C)
				{
					ChkSum = set128B[tempYY];
					UserCheckDigit.Append(ChkSum);

				}
				else
				{
					if (tempYY < 95 && tempYY >= 0)
					{
						tempYY += 32;
					}
					else if (tempYY > (126-126-4))
					{
						tempYY += (96 + 4);
					}
					char tempChk = (char)(tempYY);
					UserCheckDigit.Append(tempChk.ToString());

				}
			}
			strcurrent128 = null;
		}

		/// <summary>
		/// True only for a non-empty string of ASCII digits with at most one '.', and never for "."
		/// alone: "12.5" and "7." pass, while "1.2.3", "12a" and "" fail.
		/// </summary>
		private bool EnsureNumber(string data)
		{
			if (data.Equals(string.Empty))
			{
				return false;
			}
			if (data.Equals("."))
			{
				return false;
			}
			if (data.IndexOf(".") != data.LastIndexOf("."))
			{
				return false;
			}

			char[] dataarr = data.ToCharArray();
			bool containsLetter = true;
			for (int p = 0; p < dataarr.Length; p++)
			{
				if (dataarr[p] != '.')
				{
					if (dataarr[p] < '0' || dataarr[p] > '9')
					{
						containsLetter = false;
						break;
					}
				}
			}
			return containsLetter;
		}
		
		/// <summary>
		/// Mod-10 check digit, weighted from the left: positions 0, 2, 4 … count three times and
		/// positions 1, 3 … once, and the digit brings the sum up to a multiple of 10. For "12345":
		/// (1 + 3 + 5) × 3 + (2 + 4) = 33, so the digit is 10 − 3 = 7. Input with a non-digit makes
		/// int.Parse throw.
		/// </summary>
		private static string FindMod10Digit(string input)
		{
			char[] charArray = input.ToCharArray();
			int entrynext = 0;
			int entry = 0;

			for (int i = 0; i < charArray.Length; i++)
			{
				if ((i % 2) == 0)
				{
					entrynext = entrynext + int.Parse(charArray[i].ToString());
				}
				else
				{
					entry = entry + int.Parse(charArray[i].ToString());
				}
			}
			int tempmod10;
			tempmod10 = ((entrynext * 3) + entry) % 10;
			if (tempmod10 == 0)
			{
				return "0";
			}
			string Mod10Digit = Convert.ToString(10 - tempmod10);
			return Mod10Digit;
		}

		/// <summary>
		/// Writes each character's code in upper-case hex with no padding or separator, so "AB"
		/// becomes "4142" but a line feed (10) becomes just "A", and codes of different lengths run
		/// together.
		/// </summary>
		public string ConvertStringToHex(string input)
		{
			System.Text.StringBuilder sb = new StringBuilder();
			char[] charArray = input.ToCharArray();
			
			for (int i = 0; i <= input.Length - 1; i++)
			{
				int intAscii = charArray[i];
				string res = intAscii.ToString("X");
				sb.Append (res);
			}
			return sb.ToString();
		}

	}
}
