/* These DataBar Characteristics Classes are pretty simple and don't require much documentation. For each value range, a different
 * number of modules are required. In addition, the modules of an even subset are a different width than the modules of an odd subset.
 * These classes keep track of these characteristics.*/


public class OutsideDataCharacteristics
{

    /// <summary>
    /// Stays 0 until setupCharacteristics matches a range. After that it holds 1 through 5, naming
    /// which of the five ranges the last value range fell into.
    /// </summary>
    private int intGroupNumber = 0;
    public int GroupNumber
    {
        get { return intGroupNumber; }
        set { intGroupNumber = value; }
    }

    /// <summary>
    /// Holds the lower bound of the matched range, so subtracting it from the value range gives the
    /// offset within the group. For example, 500 falls in group 2 and gives 500 - 161 = 339.
    /// </summary>
    private int intSumOfPreviousGroups = 0;
    public int SumOfPreviousGroups
    {
        get { return intSumOfPreviousGroups; }
        set { intSumOfPreviousGroups = value; }
    }

    /// <summary>
    /// In every group the odd and even module counts add up to 16, and the split shifts by two from
    /// odd to even as the group number rises.
    /// </summary>
    private int intOddSubsetModules = 0;
    public int OddSubsetModules
    {
        get { return intOddSubsetModules; }
        set { intOddSubsetModules = value; }
    }

    private int intEvenSubsetModules = 0;
    public int EvenSubsetModules
    {
        get { return intEvenSubsetModules; }
        set { intEvenSubsetModules = value; }
    }

    private int intOddWidestElements = 0;
    public int OddWidestElements
    {
        get { return intOddWidestElements; }
        set { intOddWidestElements = value; }
    }

    private int intEvenWidestElements = 0;
    public int EvenWidestElements
    {
        get { return intEvenWidestElements; }
        set { intEvenWidestElements = value; }
    }

    /// <summary>
    /// In every group, the odd total value times the even total value equals the number of values
    /// in that group's range: 161 * 1 = 161 for 0..160, 80 * 10 = 800 for 161..960, 31 * 34 = 1054
    /// for 961..2014, and so on.
    /// </summary>
    private int intOddSubsetTotalValue = 0;
    public int OddSubsetTotalValue
    {
        get { return intOddSubsetTotalValue; }
        set { intOddSubsetTotalValue = value; }
    }

    private int intEvenSubsetTotalValue = 0;
    public int EvenSubsetTotalValue
    {
        get { return intEvenSubsetTotalValue; }
        set { intEvenSubsetTotalValue = value; }
    }

    /// <summary>
    /// Delegates to setupCharacteristics, so a newly built object and a reset one take their values
    /// from the same table.
    /// </summary>
    public OutsideDataCharacteristics(long ValueRange)
    {
        /* Simple constructor that chooses all of the characteristics for us based on the size of the valuerange. */
        setupCharacteristics(ValueRange);
    }

    /// <summary>
    /// Overwrites all eight fields when the new range is at most 2840. The public setters can also
    /// change single values, and a later reset replaces those changes.
    /// </summary>
    public void ResetCharacteristics(long intNewValueRange)
    {

        //changes the characteristics based on a new value range
        setupCharacteristics(intNewValueRange);
    }

    /// <summary>
    /// Picks the first range that contains i and copies its eight values into the fields. Any value
    /// at or below 160, including zero and negative values, lands in group 1. Above 2840 no branch
    /// matches, so every field keeps its prior value, which is 0 for a freshly constructed object.
    /// </summary>
    private void setupCharacteristics(long i)
    {
        if (i <= 160)
        {
            intGroupNumber = 1;
            intSumOfPreviousGroups = 0;
            intOddSubsetModules = 12;
            intEvenSubsetModules = 4;
            intOddWidestElements = 8;
            intEvenWidestElements = 1;
            intOddSubsetTotalValue = 161;
            intEvenSubsetTotalValue = 1;
        }
        else
        {
            // Each upper bound is one less than the next group's SumOfPreviousGroups, so the
            // ranges meet without gaps or overlap.
            if ((i > 160) && (i <= 960))
            {
                intGroupNumber = 2;
                intSumOfPreviousGroups = 161;
                intOddSubsetModules = 10;
                intEvenSubsetModules = 6;
                intOddWidestElements = 6;
                intEvenWidestElements = 3;
                intOddSubsetTotalValue = 80;
                intEvenSubsetTotalValue = 10;
            }
            else
            {
                // Group 3 is the only group with equal odd and even module counts, 8 each.
                if ((i > 960) && (i <= 2014))
                {
                    intGroupNumber = 3;
                    intSumOfPreviousGroups = 961;
                    intOddSubsetModules = 8;
                    intEvenSubsetModules = 8;
                    intOddWidestElements = 4;
                    intEvenWidestElements = 5;
                    intOddSubsetTotalValue = 31;
                    intEvenSubsetTotalValue = 34;
                }
                else
                {
                    if ((i > 2014) && (i <= 2714))
                    {
                        intGroupNumber = 4;
                        intSumOfPreviousGroups = 2015;
                        intOddSubsetModules = 6;
                        intEvenSubsetModules = 10;
                        intOddWidestElements = 3;
                        intEvenWidestElements = 6;
                        intOddSubsetTotalValue = 10;
                        intEvenSubsetTotalValue = 70;
                    }
                    else
                    {
                        // The last range ends at 2840. Since 2715 + 1 * 126 = 2841, the five
                        // groups together cover the values 0 through 2840.
                        if ((i > 2714) && (i <= 2840))
                        {
                            intGroupNumber = 5;
                            intSumOfPreviousGroups = 2715;
                            intOddSubsetModules = 4;
                            intEvenSubsetModules = 12;
                            intOddWidestElements = 1;
                            intEvenWidestElements = 8;
                            intOddSubsetTotalValue = 1;
                            intEvenSubsetTotalValue = 126;
                        }
                    }
                }
            }
        }
    }

}
