/*
 * Selects whether ProcessFile renames in place, or moves or copies to Destination.
 */
namespace Grinder.Renamer
{
    public enum FileProcessingMode
    {
        Rename,
        Move,
        Copy
    }
}
