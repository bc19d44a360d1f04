/*
 * Exposes a single static Hashtable shared by all code in the assembly.
 */
using System.Web;
using System.Web.UI;
using System.Drawing.Imaging;
using System.Reflection.Emit;
using System.Collections;

internal class LookupCache
{
    /// <summary>
    /// Has no initializer, so it stays null until some caller assigns it.
    /// </summary>
    internal static Hashtable LookupTable;
}
