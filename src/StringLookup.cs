using System.Globalization;

namespace VelviBex
{
    /// <summary>
    /// Stands for the strings the original build hid: each id gives an opaque key, not the text.
    /// </summary>
    public static class StringLookup
    {
        public static string GetString(string prefix, int id)
        {
            return prefix + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
