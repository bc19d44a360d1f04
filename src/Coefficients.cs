/// <summary>
/// Holds five float coefficients and two extra float values, each read and written only through its
/// own get and set pair. Because this is a mutable struct, calling a setter on a copy, such as one
/// returned by a property, changes only that copy.
/// </summary>
internal struct Coefficients
{
    private float coefficientA;
    private float coefficientB;
    private float coefficientC;
    private float coefficientD;
    private float coefficientE;
    /// <summary>
    /// The two extra values are stored apart from the coefficients and keep their values through
    /// Reset.
    /// </summary>
    private float extraA;
    private float extraB;
    
    public float GetExtraA()
    {
        return extraA;
    }
    
    public void SetExtraA(float i)
    {
        extraA = i;
    }
        
    public float GetExtraB()
    {
        return extraB;
    }
    
    public void SetExtraB(float i)
    {
        extraB = i;
    }
    
    public float GetCoefficientA()
    {
        return coefficientA;
    }
    
    public void SetCoefficientA(float i)
    {
        coefficientA = i;
    }
    
    public float GetCoefficientB()
    {
        return coefficientB;
    }
    
    public void SetCoefficientB(float i)
    {
        coefficientB = i;
    }
    
    public float GetCoefficientC()
    {
        return coefficientC;
    }
    
    public void SetCoefficientC(float i)
    {
        coefficientC = i;
    }
    
    public float GetCoefficientD()
    {
        return coefficientD;
    }
    
    public void SetCoefficientD(float i)
    {
        coefficientD = i;
    }
    
    public float GetCoefficientE()
    {
        return coefficientE;
    }
    
    public void SetCoefficientE(float i)
    {
        coefficientE = i;
    }
    
    /// <summary>
    /// Zeroes only the five coefficients. To clear extraA and extraB as well, call SetExtraA(0f)
    /// and SetExtraB(0f).
    /// </summary>
    public void Reset()
    {
        coefficientA = 0f;
        coefficientB = 0f;
        coefficientC = 0f;
        coefficientD = 0f;
        coefficientE = 0f;
    }
}
