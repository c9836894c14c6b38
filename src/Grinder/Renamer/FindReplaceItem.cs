namespace Grinder.Renamer
{
    /// <summary>
    /// One find-and-replace rule for the new name; Find is a regular expression when IsRegexp is
    /// set, plain text otherwise.
    /// </summary>
    public sealed class FindReplaceItem
    {
        public string Find { get; set; }
        public string Replace { get; set; }
        public bool IsRegexp { get; set; }
    }
}
