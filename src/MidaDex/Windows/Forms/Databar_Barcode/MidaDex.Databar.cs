/*
 * Maps a numeric value to one row of a fixed group table holding the parameters used to encode it.
 * One table covers inside values up to 1596 and the other covers limited values up to 2013570.
 * Each class fills its fields from its table in a private SetValues, which both the constructor
 * and ResetCharacteristics call, so one instance can be reused for successive values. The public
 * setters can overwrite any field afterwards, and nothing ties the fields back to the table.
 * Values above the last range match no row and leave the fields as they were.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MidaDex.Windows.Forms.Databar_Barcode
{
	/// <summary>
	/// Holds one row of the inside table; in every row the odd and even module counts add up to 15.
	/// </summary>
	public class InsideDataCharacteristics 
	{
		private int groupNumber;
		/// <summary>
		/// Equals the first value of the selected group's range, so subtracting it from the input
		/// gives the value's offset within that group.
		/// </summary>
		private int sumOfPreviousGroups;
		private int oddSubsetModules;
		private int evenSubsetModules;
		private int oddWidestElements;
		private int evenWidestElements;
		/// <summary>
		/// In every row OddSubsetTotalValue times EvenSubsetTotalValue equals the number of values
		/// in the group's range; for example, 20 × 35 = 700 for group 2, which covers 336 to 1035.
		/// </summary>
		private int oddSubsetTotalValue;
		private int evenSubsetTotalValue;

		#region Properties

		public int GroupNumber 
		{
			get { return groupNumber; }
			set { groupNumber = value; }
		}

		public int SumOfPreviousGroups 
		{
			get  {  return sumOfPreviousGroups;  }
			set  {  sumOfPreviousGroups = value;   }
		}

		public int OddSubsetModules 
		{
			get  {  return oddSubsetModules;  }
			set  {  oddSubsetModules = value;   }
		}

		public int EvenSubsetModules 
		{
			get  {  return evenSubsetModules;  }
			set  {  evenSubsetModules = value;   }
		}

		public int OddWidestElements 
		{
			get  {  return oddWidestElements;  }
			set  {  oddWidestElements = value;   }
		}

		public int EvenWidestElements 
		{
			get    {  return evenWidestElements;  }
			set    {  evenWidestElements = value;   }
		}

		public int OddSubsetTotalValue 
		{
			get    {  return oddSubsetTotalValue;  }
			set    {  oddSubsetTotalValue = value;   }
		}

		public int EvenSubsetTotalValue 
		{
			get    {  return evenSubsetTotalValue;  }
			set    {  evenSubsetTotalValue = value;   }
		}
		#endregion

		/// <summary>
		/// Values above 1596 match no row, so a new instance then keeps all fields at zero.
		/// </summary>
		public InsideDataCharacteristics(Int64 ValueRange) 
		{
			SetValues(ValueRange);
		}

		/// <summary>
		/// A value outside every range leaves the previous row's fields in place rather than
		/// clearing them.
		/// </summary>
		public void ResetCharacteristics(Int64 intNewValueRange) 
		{
			SetValues(intNewValueRange);
		}

		/// <summary>
		/// The ranges are tested in ascending order and the first match wins; the lower-bound test
		/// in each later branch is already implied by the failed earlier tests.
		/// </summary>
		private void SetValues(Int64 iValueRange) {
			// Any value up to 335, including negatives, selects group 1. For example, 500 fails
			// this test, lands in group 2 and gives an offset of 500 − 336 = 164.
			if (iValueRange <= 335L) 
			{
				groupNumber = 1;
				sumOfPreviousGroups = 0;
				oddSubsetModules = 5;
				evenSubsetModules = 10;
				oddWidestElements = 2;
				evenWidestElements = 7;
				oddSubsetTotalValue = 4;
				evenSubsetTotalValue = 84;
			} else if (iValueRange > 335L && iValueRange <= 1035L) 
			{
				groupNumber = 2;
				sumOfPreviousGroups = 336;
				oddSubsetModules = 7;
				evenSubsetModules = 8;
				oddWidestElements = 4;
				evenWidestElements = 5;
				oddSubsetTotalValue = 20;
				evenSubsetTotalValue = 35;
			} else if (iValueRange > 1035L && iValueRange <= 1515L) 
			{
				groupNumber = 3;
				sumOfPreviousGroups = 1036;
				oddSubsetModules = 9;
				evenSubsetModules = 6;
				oddWidestElements = 6;
				evenWidestElements = 3;
				oddSubsetTotalValue = 48;
				evenSubsetTotalValue = 10;
			} else if (iValueRange > 1515L && iValueRange <= 1596L) 
			{
				groupNumber = 4;
				sumOfPreviousGroups = 1516;
				oddSubsetModules = 11;
				evenSubsetModules = 4;
				oddWidestElements = 8;
				evenWidestElements = 1;
				oddSubsetTotalValue = 81;
				evenSubsetTotalValue =  1;
			}
		}
	}

	/// <summary>
	/// Holds one row of the limited table; in every row the odd and even module counts add up to
	/// 26.
	/// </summary>
	public class LimitedDataCharacteristics
	{
		private int groupNumber;
		private int sumOfPreviousGroups;
		private int oddSubsetModules;
		private int evenSubsetModules;
		private int oddWidestElements;
		private int evenWidestElements;
		private int oddSubsetTotalValue;
		private int evenSubsetTotalValue;

		#region Properties

		[Description("The unique group identifier for the table")]
		public int GroupNumber 
		{
			get { return groupNumber; }
			set { groupNumber = value; }
		}

		[Description("The sum of all previous groups")]
		public int SumOfPreviousGroups 
		{
			get  {  return sumOfPreviousGroups;  }
			set  {  sumOfPreviousGroups = value;   }
		}

		[Description("The total number of single x dimensions in the odd bars for the section based on the data value.")]
		public int OddSubsetModules 
		{
			get  {  return oddSubsetModules;  }
			set  {  oddSubsetModules = value;   }
		}

		[Description("The total number of single x dimensions in the even bars for the section based on the data value.")]
		public int EvenSubsetModules 
		{
			get  {  return evenSubsetModules;  }
			set  {  evenSubsetModules = value;   }
		}

		[Description("The largest bar width for the odd bars in the section.")]
		public int OddWidestElements 
		{
			get  {  return oddWidestElements;  }
			set  {  oddWidestElements = value;   }
		}

		[Description("The largest bar width for the even bars in the section.")]
		public int EvenWidestElements 
		{
			get    {  return evenWidestElements;  }
			set    {  evenWidestElements = value;   }
		}

		[Description("Total value of the odd subset modules.")]
		public int OddSubsetTotalValue 
		{
			get    {  return oddSubsetTotalValue;  }
			set    {  oddSubsetTotalValue = value;   }
		}

		[Description("Total value of the even subset modules.")]
		public int EvenSubsetTotalValue 
		{
			get    {  return evenSubsetTotalValue;  }
			set    {  evenSubsetTotalValue = value;   }
		}
		#endregion

		/// <summary>
		/// Values above 2013570 match no row, so a new instance then keeps every field at zero.
		/// </summary>
		public LimitedDataCharacteristics(Int64 ValueRange) 
		{
			SetValues(ValueRange);
		}

		public void ResetCharacteristics(Int64 intNewValueRange) 
		{
			SetValues(intNewValueRange);
		}

		/// <summary>
		/// Follows the same scheme as the inside table but with seven groups. Each
		/// SumOfPreviousGroups is the previous group's upper bound plus one. Each group's size
		/// equals the product of its odd and even total values, so group 1 has 6538 × 28 = 183064
		/// values, from 0 to 183063.
		/// </summary>
		private void SetValues(Int64 iValueRange) {
			// Negative inputs also land in group 1.
			if (iValueRange <= 183063L) 
			{
				groupNumber = 1;
				sumOfPreviousGroups = 0;
				oddSubsetModules = 17;
				evenSubsetModules = 9;
				oddWidestElements = 6;
				evenWidestElements = 3;
				oddSubsetTotalValue = 6538;
				evenSubsetTotalValue = 28;
			} else if (iValueRange > 183063L && iValueRange <= 820063L) 
			{
				groupNumber = 2;
				sumOfPreviousGroups = 183064;
				oddSubsetModules = 13;
				evenSubsetModules = 13;
				oddWidestElements = 5;
				evenWidestElements = 4;
				oddSubsetTotalValue = 875;
				evenSubsetTotalValue = 728;
			} else if (iValueRange > 820063L && iValueRange <= 1000775L) 
			{
				groupNumber = 3;
				sumOfPreviousGroups = 820064;
				oddSubsetModules = 9;
				evenSubsetModules = 17;
				oddWidestElements = 3;
				evenWidestElements = 6;
				oddSubsetTotalValue = 28;
				evenSubsetTotalValue = 6454;
			} else if (iValueRange > 1000775L && iValueRange <= 1491020L) 
			{
				groupNumber = 4;
				sumOfPreviousGroups = 1000776;
				oddSubsetModules = 15;
				evenSubsetModules = 11;
				oddWidestElements = 5;
				evenWidestElements = 4;
				oddSubsetTotalValue = 2415;
				evenSubsetTotalValue = 203;
			} else if (iValueRange > 1491020L && iValueRange <= 1979844L) 
			{
				groupNumber = 5;
				sumOfPreviousGroups = 1491021;
				oddSubsetModules = 11;
				evenSubsetModules = 15;
				oddWidestElements = 4;
				evenWidestElements = 5;
				oddSubsetTotalValue = 203;
				evenSubsetTotalValue = 2408;
			} else if (iValueRange > 1979844L && iValueRange <= 1996938L) 
			{
				groupNumber = 6;
				sumOfPreviousGroups = 1979845;
				oddSubsetModules = 19;
				evenSubsetModules = 7;
				oddWidestElements = 8;
				evenWidestElements = 1;
				oddSubsetTotalValue = 17094;
				evenSubsetTotalValue = 1;
			} else if (iValueRange > 1996938L && iValueRange <= 2013570L) 
			{
				groupNumber = 7;
				sumOfPreviousGroups = 1996939;
				oddSubsetModules = 7;
				evenSubsetModules = 19;
				oddWidestElements = 1;
				evenWidestElements = 8;
				oddSubsetTotalValue = 1;
				evenSubsetTotalValue = 16632;
			}
		}
	}

}
