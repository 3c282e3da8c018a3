// Stand-in for UnityScript's built-in functions (UnityScript.Lang.UnityBuiltins): parseInt alone.
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}
