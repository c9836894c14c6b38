/*
 * Template syntax characters: a token is written as "[name:arg1,arg2]".
 */
namespace Grinder.Renamer
{
    internal static class RenamerConstants
    {
        public const char LeftDelim = '[';
        public const char RightDelim = ']';
        public const char ArgumentDelim = ':';
        public const char MultiArgDelim = ',';
    }
}
