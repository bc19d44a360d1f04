using System;
using System.ComponentModel;
using System.Windows.Forms;
using MidaDex.Windows.Forms;

namespace MidaDex.Windows.Forms.Maxicode.PropertyPage
{
	//This class is defined to accept only numeric values and does not allow the user to
	//type anything else directly to the input textbox.

		/// <summary>
		/// Summary description for NumberBox.
		/// We are selecting the superclass which is base class for all the 
		/// visual controls. This class will give us more flexibility to change the
		/// functionality of the object and use its characteristics
		/// </summary>
	
		public class NumberBox : System.Windows.Forms.TextBox
		{
			/// <summary>
			/// Backing field for positiveNumbersOnly. The constructor sets it to false, so a minus
			/// sign is allowed until a caller turns this on.
			/// </summary>
			private bool mAcceptPositiveNumberOnly;
			private int mNumberOfDecimalPlaces;

			/// <summary>
			/// When true, CheckKey rejects the minus sign like any other character that is not a
			/// digit; digits and one decimal point are accepted either way.
			/// </summary>
			public bool positiveNumbersOnly
			{

				get
				{
					return mAcceptPositiveNumberOnly;
				}
				set
				{
					mAcceptPositiveNumberOnly = value;
					
				}
			}

			//Used to define how many decimal points should be allowed.
			public int numberOfDecimalPlaces
			{
	
				// The limit is checked in CheckKey against the characters after the first '.'. The
				// constructor sets it to 1, and the dialog sets 3 for nbLeft and nbTop.
				get
				{
					return mNumberOfDecimalPlaces;
				}
				set
				{
					mNumberOfDecimalPlaces = value;
					
				}
			}

			//Constructor
			public NumberBox()
			{
				//Initialization of private variables
				//and adding the event listener.
				numberOfDecimalPlaces = 1;
				mAcceptPositiveNumberOnly = false;
				// Filtering happens on KeyPress, so text that is pasted or set through Text
				// bypasses these rules.
				this.KeyPress += new KeyPressEventHandler(CheckKey);
			}

			/// <summary>
			/// The number in the box, or null while the text is not a number.
			/// </summary>
			public decimal? Value
			{
				get
				{
					decimal number;
					if (decimal.TryParse(this.Text, out number)) return number;
					return null;
				}
			}

			/// <summary>
			/// Raised whenever the text, and so Value, changes (the PDF417 page listens to it).
			/// </summary>
			public event MidaDex.Windows.Forms.PDF417Barcode.PropertyPage.ValueChangedEventHandler ValueChanged;

			protected override void OnTextChanged(EventArgs e)
			{
				base.OnTextChanged(e);
				if (ValueChanged != null) ValueChanged(this, e);
			}

			//On destroying or finalization destroy the event listener.
			~NumberBox()
			{
				//Remove the event listener
				this.KeyPress -= new KeyPressEventHandler(CheckKey);
                
			}

			#region " Windows Form Designer generated code "
			#endregion

			/// <summary>
			/// Rejects a keystroke by setting e.Handled, which stops the character from reaching
			/// the text. Returning without setting it lets the character through.
			/// </summary>
			private void CheckKey(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
			{
				//keycode should be valid
				if(((e.KeyChar + 0) != 0) == false) return;
				//boolean variable used to keep track whether the new 
				//entered charecter is a valid number or not.
				Boolean flgAcceptKeyEntry = true;
				
				//if the key code is a non displayable charecter then let it 'do the work.
				//.i.e.: Control charecters
				if((System.Windows.Forms.Keys)e.KeyChar == System.Windows.Forms.Keys.Back)	// BACKSPACE
					return;	//Do not do any thing go back

				//digits and the decimal point are allowed either way
				if (e.KeyChar.CompareTo('0') < 0 || e.KeyChar.CompareTo('9') > 0) flgAcceptKeyEntry = false;
				if (e.KeyChar == '.' && this.Text.IndexOf('.') == -1) flgAcceptKeyEntry = true;

				//if not positive then allow '-' sign
				if(mAcceptPositiveNumberOnly == false)
				{
					// The minus key is accepted only once, because any '-' already in the text
					// rejects another.
					if(e.KeyChar == '-')
					{
						// - VE sign is already there in the textbox
						flgAcceptKeyEntry = this.Text.IndexOf("-") == -1;
					}
				}


				// A rejected key is discarded here and the method stops, so the decimal-place
				// check below never sees it.
				if(flgAcceptKeyEntry == false)
				{
					e.Handled = true;
                

					return;
				}
				//At this point the given character is a valid number or a valid
				//operation that should occur on a number.

				
				//The idea is to accept only specific characters as
				//inputs and filter out the other charecters.
				//In this section of the code all the unnecessary 
				//charecters are filtered out.
                // A key typed after the '.' is rejected once the decimals are full: Text.Length
                // minus the index of the '.' is then more than numberOfDecimalPlaces. For "1.234"
                // with 3 decimal places that is 5 - 1 = 4, which is >= 4. Digits before the '.'
                // or in text without one are not limited. Any selection skips this check, because
                // typing replaces the selected text.
                if (this.Text.IndexOf('.') != -1 && this.SelectionStart > this.Text.IndexOf('.') && (this.Text.Length - this.Text.IndexOf('.')) >= this.numberOfDecimalPlaces + 1 && this.SelectionLength <= 0)
				{
					e.Handled = true;
					return;
				}


				//One last time filter out all the charecters that are not accepted.
				//if there is invalid numeric character input then do not accept the input.
				if(((e.KeyChar + 0) != 0) && flgAcceptKeyEntry == false) e.Handled = true;
                

			}

		}
	}
