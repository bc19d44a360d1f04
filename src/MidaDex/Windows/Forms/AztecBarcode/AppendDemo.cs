/*
 * Randomly puts a DEMO line in front of the given text, or returns it unchanged.
 */
#region Imports
using System;
using System.ComponentModel;
#endregion

namespace MidaDex.Windows.Forms.AztecBarcode
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class AppendDemo
    {
        internal string appendDemo(string Data)
        {
            // Calls within the same clock second get the same seed, so they get the same outcome.
            Random r = new Random(System.DateTime.Now.Second);

            // NextDouble is below 1, so the prefix is added about 40 percent of the time.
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
