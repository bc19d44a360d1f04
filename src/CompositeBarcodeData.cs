/// <summary>
/// Maps a value to the group of a range table, one table per class. Each class finds the range the
/// value falls in and fills eight integer fields describing that group, exposed as read-write
/// properties. The constructor and ResetCharacteristics both go through SetCharacteristics, so an
/// instance can be reused for another value. In every group of all three tables, OddWidestElements
/// + EvenWidestElements is 9, and each range holds exactly OddSubsetTotalValue ×
/// EvenSubsetTotalValue values.
/// </summary>
public class ExpandedDataCharacteristics
{
    public int GroupNumber
    {
        get
        {
            return intGroup;
        }
        set
        {
            intGroup = value;
        }
    }
    public int SumOfPreviousGroups
    {
        get
        {
            return intSPG;
        }
        set
        {
            intSPG = value;
        }
    }
    public int OddSubsetModules
    {
        get
        {
            return intOdd;
        }
        set
        {
            intOdd = value;
        }
    }
    public int EvenSubsetModules
    {
        get
        {
            return intEven;
        }
        set
        {
            intEven = value;
        }
    }
    public int OddWidestElements
    {
        get
        {
            return intOddWidth;
        }
        set
        {
            intOddWidth = value;
        }
    }
    public int EvenWidestElements
    {
        get
        {
            return intEvenWidth;
        }
        set
        {
            intEvenWidth = value;
        }
    }
    public int OddSubsetTotalValue
    {
        get
        {
            return intValueOdd;
        }
        set
        {
            intValueOdd = value;
        }
    }
    public int EvenSubsetTotalValue
    {
        get
        {
            return intValueEven;
        }
        set
        {
            intValueEven = value;
        }
    }
    /// <summary>
    /// All eight fields start at 0 and change only in SetCharacteristics or through the property
    /// setters.
    /// </summary>
    private int intGroup = 0;
    private int intSPG = 0;
    private int intOdd = 0;
    private int intEven = 0;
    private int intOddWidth = 0;
    private int intEvenWidth = 0;
    private int intValueOdd = 0;
    private int intValueEven = 0;
    /// <summary>
    /// The value is not stored; only the group found for it is kept.
    /// </summary>
    public ExpandedDataCharacteristics(long ValueRange)
    {
        SetCharacteristics(ValueRange);
    }
    /// <summary>
    /// Overwrites all eight fields when the value lies in the table. A value above 4191 matches no
    /// branch and keeps the previous group, or zeros on a new instance.
    /// </summary>
    public void ResetCharacteristics(long intNewValueRange)
    {
        SetCharacteristics(intNewValueRange);
    }
    /// <summary>
    /// The ranges are 0–347, 348–1387, 1388–2947, 2948–3987 and 3988–4191, and each
    /// SumOfPreviousGroups is the start of its range. Group 2, for example, holds 1040 = 52 × 20
    /// values. The first test has no lower bound, so negative values land in group 1, and odd plus
    /// even modules is 17 in every group.
    /// </summary>
    private void SetCharacteristics(long intData)
    {
        if (intData <= 347)
        {
            intGroup = 1;
            intSPG = 0;
            intOdd = 12;
            intEven = 5;
            intOddWidth = 7;
            intEvenWidth = 2;
            intValueOdd = 87;
            intValueEven = 4;
        }
        else if ((intData > 347) && (intData <= 1387))
        {
            intGroup = 2;
            intSPG = 348;
            intOdd = 10;
            intEven = 7;
            intOddWidth = 5;
            intEvenWidth = 4;
            intValueOdd = 52;
            intValueEven = 20;
        }
        else if ((intData > 1387) && (intData <= 2947))
        {
            intGroup = 3;
            intSPG = 1388;
            intOdd = 8;
            intEven = 9;
            intOddWidth = 4;
            intEvenWidth = 5;
            intValueOdd = 30;
            intValueEven = 52;
        }
        else if ((intData > 2947) && (intData <= 3987))
        {
            intGroup = 4;
            intSPG = 2948;
            intOdd = 6;
            intEven = 11;
            intOddWidth = 3;
            intEvenWidth = 6;
            intValueOdd = 10;
            intValueEven = 104;
        }
        else if ((intData > 3987) && (intData <= 4191))
        {
            intGroup = 5;
            intSPG = 3988;
            intOdd = 4;
            intEven = 13;
            intOddWidth = 1;
            intEvenWidth = 8;
            intValueOdd = 1;
            intValueEven = 204;
        }
    }
}
/// <summary>
/// Follows the same layout and reset behaviour as ExpandedDataCharacteristics, but with a
/// four-group table.
/// </summary>
public class InsideDataCharacteristics
{
    public int GroupNumber
    {
        get
        {
            return intGroup;
        }
        set
        {
            intGroup = value;
        }
    }
    public int SumOfPreviousGroups
    {
        get
        {
            return intSPG;
        }
        set
        {
            intSPG = value;
        }
    }
    public int OddSubsetModules
    {
        get
        {
            return intOdd;
        }
        set
        {
            intOdd = value;
        }
    }
    public int EvenSubsetModules
    {
        get
        {
            return intEven;
        }
        set
        {
            intEven = value;
        }
    }
    public int OddWidestElements
    {
        get
        {
            return intOddWidth;
        }
        set
        {
            intOddWidth = value;
        }
    }
    public int EvenWidestElements
    {
        get
        {
            return intEvenWidth;
        }
        set
        {
            intEvenWidth = value;
        }
    }
    public int OddSubsetTotalValue
    {
        get
        {
            return intValueOdd;
        }
        set
        {
            intValueOdd = value;
        }
    }
    public int EvenSubsetTotalValue
    {
        get
        {
            return intValueEven;
        }
        set
        {
            intValueEven = value;
        }
    }
    private int intGroup = 0;
    private int intSPG = 0;
    private int intOdd = 0;
    private int intEven = 0;
    private int intOddWidth = 0;
    private int intEvenWidth = 0;
    private int intValueOdd = 0;
    private int intValueEven = 0;
    /// <summary>
    /// Like the other tables, it keeps only the group found, not the value.
    /// </summary>
    public InsideDataCharacteristics(long ValueRange)
    {
        SetCharacteristics(ValueRange);
    }
    public void ResetCharacteristics(long intNewValueRange)
    {
        SetCharacteristics(intNewValueRange);
    }
    /// <summary>
    /// The ranges are 0–335, 336–1035, 1036–1515 and 1516–1596; group 3, for example, holds 480 =
    /// 48 × 10 values starting at 1036. Odd plus even modules is 15 in every group. A value above
    /// 1596 leaves the fields unchanged, and negative values fall into group 1.
    /// </summary>
    private void SetCharacteristics(long intData)
    {
        if (intData <= 335)
        {
            intGroup = 1;
            intSPG = 0;
            intOdd = 5;
            intEven = 10;
            intOddWidth = 2;
            intEvenWidth = 7;
            intValueOdd = 4;
            intValueEven = 84;
        }
        else if ((intData > 335) && (intData <= 1035))
        {
            intGroup = 2;
            intSPG = 336;
            intOdd = 7;
            intEven = 8;
            intOddWidth = 4;
            intEvenWidth = 5;
            intValueOdd = 20;
            intValueEven = 35;
        }
        else if ((intData > 1035) && (intData <= 1515))
        {
            intGroup = 3;
            intSPG = 1036;
            intOdd = 9;
            intEven = 6;
            intOddWidth = 6;
            intEvenWidth = 3;
            intValueOdd = 48;
            intValueEven = 10;
        }
        else if ((intData > 1515) && (intData <= 1596))
        {
            intGroup = 4;
            intSPG = 1516;
            intOdd = 11;
            intEven = 4;
            intOddWidth = 8;
            intEvenWidth = 1;
            intValueOdd = 81;
            intValueEven = 1;
        }
    }
}
/// <summary>
/// Uses the same shape as the other two tables, with seven groups.
/// </summary>
public class LimitedDataCharacteristics
{
    [System.ComponentModel.DescriptionAttribute("The unique group identifier for the table")]
    public int GroupNumber
    {
        get
        {
            return intGroup;
        }
        set
        {
            intGroup = value;
        }
    }
    [System.ComponentModel.DescriptionAttribute("The sum of all previous groups")]
    public int SumOfPreviousGroups
    {
        get
        {
            return intSPG;
        }
        set
        {
            intSPG = value;
        }
    }
    [System.ComponentModel.DescriptionAttribute("The total number of single x dimensions in the odd bars for the section based on the data value.")]
    public int OddSubsetModules
    {
        get
        {
            return intOdd;
        }
        set
        {
            intOdd = value;
        }
    }
    [System.ComponentModel.DescriptionAttribute("The total number of single x dimensions in the even bars for the section based on the data value.")]
    public int EvenSubsetModules
    {
        get
        {
            return intEven;
        }
        set
        {
            intEven = value;
        }
    }
    [System.ComponentModel.DescriptionAttribute("The largest bar width for the odd bars in the section.")]
    public int OddWidestElements
    {
        get
        {
            return intOddWidth;
        }
        set
        {
            intOddWidth = value;
        }
    }
    [System.ComponentModel.DescriptionAttribute("The largest bar width for the even bars in the section.")]
    public int EvenWidestElements
    {
        get
        {
            return intEvenWidth;
        }
        set
        {
            intEvenWidth = value;
        }
    }
    [System.ComponentModel.DescriptionAttribute("Total value of the odd subset modules.")]
    public int OddSubsetTotalValue
    {
        get
        {
            return intValueOdd;
        }
        set
        {
            intValueOdd = value;
        }
    }
    [System.ComponentModel.DescriptionAttribute("Total value of the even subset modules.")]
    public int EvenSubsetTotalValue
    {
        get
        {
            return intValueEven;
        }
        set
        {
            intValueEven = value;
        }
    }
    private int intGroup = 0;
    private int intSPG = 0;
    private int intOdd = 0;
    private int intEven = 0;
    private int intOddWidth = 0;
    private int intEvenWidth = 0;
    private int intValueOdd = 0;
    private int intValueEven = 0;
    ///<summary>
    /// Sets the table to the group containing the valueRange.
    ///</summary>
    public LimitedDataCharacteristics(long ValueRange)
    {
        SetCharacteristics(ValueRange);
    }
    ///<summary>
    /// Resets the table to a group containing the valueRange.
    ///</summary>
    public void ResetCharacteristics(long intNewValueRange)
    {
        SetCharacteristics(intNewValueRange);
    }
    /// <summary>
    /// The seven ranges are contiguous from 0–183063 up to 1996939–2013570, and each
    /// SumOfPreviousGroups is its range's start. For example, 200000 falls in group 2 at offset
    /// 200000 − 183064 = 16936, below its 875 × 728 = 637000 values. Odd plus even modules is 26 in
    /// every group, and a value above 2013570 changes nothing.
    /// </summary>
    private void SetCharacteristics(long intData)
    {
        if (intData <= 183063)
        {
            intGroup = 1;
            intSPG = 0;
            intOdd = 17;
            intEven = 9;
            intOddWidth = 6;
            intEvenWidth = 3;
            intValueOdd = 6538;
            intValueEven = 28;
        }
        else if ((intData > 183063) && (intData <= 820063))
        {
            intGroup = 2;
            intSPG = 183064;
            intOdd = 13;
            intEven = 13;
            intOddWidth = 5;
            intEvenWidth = 4;
            intValueOdd = 875;
            intValueEven = 728;
        }
        else if ((intData > 820063) && (intData <= 1000775))
        {
            intGroup = 3;
            intSPG = 820064;
            intOdd = 9;
            intEven = 17;
            intOddWidth = 3;
            intEvenWidth = 6;
            intValueOdd = 28;
            intValueEven = 6454;
        }
        else if ((intData > 1000775) && (intData <= 1491020))
        {
            intGroup = 4;
            intSPG = 1000776;
            intOdd = 15;
            intEven = 11;
            intOddWidth = 5;
            intEvenWidth = 4;
            intValueOdd = 2415;
            intValueEven = 203;
        }
        else if ((intData > 1491020) && (intData <= 1979844))
        {
            intGroup = 5;
            intSPG = 1491021;
            intOdd = 11;
            intEven = 15;
            intOddWidth = 4;
            intEvenWidth = 5;
            intValueOdd = 203;
            intValueEven = 2408;
        }
        else if ((intData > 1979844) && (intData <= 1996938))
        {
            intGroup = 6;
            intSPG = 1979845;
            intOdd = 19;
            intEven = 7;
            intOddWidth = 8;
            intEvenWidth = 1;
            intValueOdd = 17094;
            intValueEven = 1;
        }
        else if ((intData > 1996938) && (intData <= 2013570))
        {
            intGroup = 7;
            intSPG = 1996939;
            intOdd = 7;
            intEven = 19;
            intOddWidth = 1;
            intEvenWidth = 8;
            intValueOdd = 1;
            intValueEven = 16632;
        }
    }
}
