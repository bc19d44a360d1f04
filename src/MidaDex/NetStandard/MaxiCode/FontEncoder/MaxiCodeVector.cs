namespace MidaDex.NetStandard.MaxiCode.FontEncoder
{
	/// <summary>
	///	Defines encoding modes supported by MaxiCode
	/// </summary>
	public enum EncodingModes
	{
		/// <summary>
		/// Mode 2 for structured carrier message with numeric postal code.
		/// </summary>
		Mode2 = 0,
		
		/// <summary>
		/// Mode 3 for structured carrier message with alphanumeric postal code
		/// </summary>
		Mode3,
		
		/// <summary>
		/// Mode 4 for Standard Symbol with Standard Error Correction
		/// </summary>
		Mode4,
		
		/// <summary>
		/// Mode 5 for Standard Symbol with Full Enhanced Error Correction
		/// </summary>
		Mode5,
		
		/// <summary>
		/// Mode 6 for Reader Programming
		/// </summary>
		Mode6
	}

	/// <summary>
	///	Defines available vector file types
	/// </summary>
	public enum VectorTypes
	{
		/// <summary>
		/// SVG vector type
		/// </summary>
		VecSVG = 0,

		/// <summary>
		/// EPS vector type
		/// </summary>
		VecEPS,

		/// <summary>
		/// HTML vector type
		/// </summary>
		VecHTML

	}

}
