#region Imports
using System;
using System.ComponentModel;
#endregion

namespace MidaDex.Windows.Forms.PDF417Barcode
{
	/// <summary>
	/// The evaluation mark of the font-encoder path: FontEncoder passes its data through
	/// FormatMessage before encoding.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class MessageFormatter
	{
		internal string FormatMessage(string Data)
		{
			// Seeded with the clock second, so calls within the same second decide alike; about
			// 40% of calls put "DEMO" and a line break in front of the data.
			Random r = new Random(System.DateTime.Now.Second);

			if (r.NextDouble() > 0.6)
			{
				return "DEMO" + "\r\n" + Data;
			}
			else
			{
				return Data;
			}
		}
	}
}
