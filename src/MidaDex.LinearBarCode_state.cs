/*
 * Holds version constants as strings and three static string-to-int dictionaries, which have no
 * initializer here and so stay null until assigned.
 */
using System.Collections.Generic;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
static class DLLVersion
{
    public const string Year = "2015";
    public const string Major = "0";
    public const string Minor = "0";
}

class SharedLookups
{
    internal static Dictionary<string, int> FirstLookup;
    internal static Dictionary<string, int> SecondLookup;
    internal static Dictionary<string, int> ThirdLookup;
}
