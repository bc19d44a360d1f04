namespace MidaDex.Windows.Forms.Databar_Barcode
{

/// <summary>
    /// Built-in module for outside data pair.
    /// The key to each of the following pairs of characteristics is group number, which 
    /// is determined by the Total Value (TV) of the outside data pair. These variables 
    /// are also used in the calculation of the odd checksum character of the outside 
    /// data pair. These characteristics are used with the characteristics in the 
    /// inside data pair module in order to create a boundary box.<br/><br/>
    /// The OutsideDataCharacteristics class was developed to produce embedded integers 
    /// that serve as a link between a tables logic statements and modules variables. 
    /// </summary>
public class OutsideDataCharacteristics
{
	// characteristics for outside data pair:
	private int groupNumber;
	private int sumOfPreviousGroups;
	private int oddSubsetModules;
	private int evenSubsetModules;
	private int oddWidestElements;
	private int evenWidestElements;
	private int oddSubsetTotalValue;
	private int evenSubsetTotalValue;

/// <summary>
    /// Key to characteristics.  Determined based on value of data character.
    /// </summary>
public int GroupNumber {
		get { return groupNumber; }
		set { groupNumber = value; }
	}
	
	/// <summary>
	/// All characteristics come from SetValues, so a new instance and a reset use the same table.
	/// </summary>
	public OutsideDataCharacteristics(long ValueRange) { //constructor
		SetValues(ValueRange);
	}
	
    /// <summary>
    /// Resets values for new outside data pair
    /// </summary>
    /// <param name="intNewValueRange">New characteristic values are obtained by using the value range of the single total value character (between 0 and 2840)
    /// </param>
public void ResetCharacteristics(long intNewValueRange) {
		SetValues(intNewValueRange);
	}

	public int SumOfPreviousGroups { get { return sumOfPreviousGroups; } set { sumOfPreviousGroups = value; } }
	public int OddSubsetModules { get { return oddSubsetModules; } set { oddSubsetModules = value; } }
	public int EvenSubsetModules { get { return evenSubsetModules; } set { evenSubsetModules = value; } }
	public int OddWidestElements { get { return oddWidestElements; } set { oddWidestElements = value; } }
	public int EvenWidestElements { get { return evenWidestElements; } set { evenWidestElements = value; } }
	public int OddSubsetTotalValue { get { return oddSubsetTotalValue; } set { oddSubsetTotalValue = value; } }
	public int EvenSubsetTotalValue { get { return evenSubsetTotalValue; } set { evenSubsetTotalValue = value; } }

	/// <summary>
	/// Each branch's SumOfPreviousGroups equals the lowest value of its range, and
	/// OddSubsetTotalValue times EvenSubsetTotalValue equals the range's size (group 2: 161..960
	/// holds 800 = 80 * 10). Keep both rules when editing a row. For example, 1000 falls in group 3
	/// with an offset of 1000 - 961 = 39 inside that group.
	/// </summary>
	private void SetValues(long iValueRange) {
        // values for outside data pair groups:
        if (iValueRange <= 160)
        {
            groupNumber = 1;
            sumOfPreviousGroups = 0;
            // In every group the odd and even module counts add to 16, and they trade places from
            // group 1 to group 5.
            oddSubsetModules = 12;
            evenSubsetModules = 4;
            oddWidestElements = 8;
            evenWidestElements = 1;
            oddSubsetTotalValue = 161;
            evenSubsetTotalValue = 1;
        }
        else if (iValueRange > 160 && iValueRange <= 960)
        {
            groupNumber = 2;
            sumOfPreviousGroups = 161;
            oddSubsetModules = 10;
            evenSubsetModules = 6;
            oddWidestElements = 6;
            evenWidestElements = 3;
            oddSubsetTotalValue = 80;
            evenSubsetTotalValue = 10;
        }
        else if (iValueRange > 960 && iValueRange <= 2014)
        {
            groupNumber = 3;
            sumOfPreviousGroups = 961;
            oddSubsetModules = 8;
            evenSubsetModules = 8;
            oddWidestElements = 4;
            evenWidestElements = 5;
            oddSubsetTotalValue = 31;
            evenSubsetTotalValue = 34;
        }
        else if (iValueRange > 2014 && iValueRange <= 2714)
        {
            groupNumber = 4;
            sumOfPreviousGroups = 2015;
            oddSubsetModules = 6;
            evenSubsetModules = 10;
            oddWidestElements = 3;
            evenWidestElements = 6;
            oddSubsetTotalValue = 10;
            evenSubsetTotalValue = 70;
        }
        else if (iValueRange > 2714 && iValueRange <= 2840)
        {
            // A value above 2840 matches no branch and changes nothing. After the constructor the
            // fields stay 0; after ResetCharacteristics they keep the previous pair's values.
            groupNumber = 5;
            sumOfPreviousGroups = 2715;
            oddSubsetModules = 4;
            evenSubsetModules = 12;
            oddWidestElements = 1;
            evenWidestElements = 8;
            oddSubsetTotalValue = 1;
            evenSubsetTotalValue = 126;
        }
    }
}

}
