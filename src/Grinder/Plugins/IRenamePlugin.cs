/*
 * Contract for a token source: FileRenamer picks implementations by Extensions and fills template
 * tokens from the dictionaries that GetTokens returns.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Grinder.Plugins
{
    public interface IRenamePlugin
    {
        IEnumerable<string> Extensions { get; }
        string Name { get; }
        Dictionary<string, string> Tokens { get; }
        Image Icon { get; }
        Dictionary<string, object> GetTokens(FileInfo file);
    }
}
