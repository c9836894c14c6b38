/*
 * Holds one instance of each rename plugin in a shared list. When this list is given to
 * FileRenamer, the earlier plugin's value wins for a token name that two plugins share.
 */
using System.Collections.Generic;

namespace Grinder.Plugins
{
    public static class PluginManager
    {
        public static readonly IList<IRenamePlugin> RenamePlugins = new List<IRenamePlugin>
            {
                new CoreRenamePlugin(),
                new Fb2RenamePlugin(),
                new AudioRenamePlugin(),
                new VideoRenamePlugin(),
                new JpegRenamePlugin(),
                new HtmlRenamePlugin()
            };
    }
}
