/*
 * Contract for a named step that turns one file string into another string.
 */
namespace Grinder.Plugins
{
    public interface IPostProcessPlugin
    {
        string Name { get; }
        string ProcessFile(string file);
    }
}
