/*
 * Helpers for the renamer: dropping a file's extension, removing FileRenamer.InvalidChars, and
 * zero-padding numbers.
 */
using System.IO;

namespace Grinder.Renamer
{
    internal static class ExtensionMethods
    {
        public static string GetNameWithoutExtension(this FileSystemInfo file)
        {
            // Only the last dot splits, so "a.tar.gz" gives "a.tar", ".profile" gives an empty
            // name, and a name without a dot is returned whole.
            var pos = file.Name.LastIndexOf('.');
            return pos != -1 ? file.Name.Substring(0, pos) : file.Name;
        }

        public static string TrimInvalidCharacters(this string str, string replaceWith)
        {
            foreach (string invalidChar in FileRenamer.InvalidChars)
            {
                str = str.Replace(invalidChar, replaceWith);
            }
            return str;
        }

        public static string Format(this int num, int digits)
        {
            int curLen = num.ToString().Length;
            int addDigits = digits - curLen;
            string result = num.ToString();
            // A number already as wide as digits is unchanged: 7.Format(3) is "007", while
            // 1234.Format(2) stays "1234".
            if (addDigits > 0)
            {
                for (int i = 0; i < addDigits; i++)
                {
                    result = "0" + result;
                }
            }
            return result;
        }
    }
}
