/*
 * Defines the assembly's year and version parts as string constants, hidden from IntelliSense.
 */
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
internal static class DLLVersion
{

    public const string Year = "2015";
    public const string Major = "0";
    public const string Minor = "0";
}
