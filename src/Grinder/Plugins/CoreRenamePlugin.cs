using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Grinder.Renamer;

namespace Grinder.Plugins
{
    /// <summary>
    /// Supplies the old name and the file times of every file.
    /// </summary>
    internal sealed class CoreRenamePlugin : IRenamePlugin
    {
        private readonly Dictionary<string, string> _tokens;

        public IEnumerable<string> Extensions
        {
            // "*.*" makes this plugin apply to every file.
            get { return new List<string> { "*.*" }; }
        }

        public string Name
        {
            get { return "All Files"; }
        }

        public Dictionary<string, string> Tokens
        {
            get { return _tokens; }
        }

        public Image Icon
        {
            get { return renamer.Properties.Resources.asterisk_orange; }
        }

        public override string ToString()
        {
            return String.Format("{0} ({1})", Name, String.Join(",", Extensions.ToArray()).ToLower());
        }

        public CoreRenamePlugin()
        {
            _tokens = new Dictionary<string, string>
                {
                    {"[name]", "Old file name without extension"},
                    {"[created]", "Creation time"},
                    {"[modified]", "Modification time"}
                };
        }

        /// <summary>
        /// Values go to the renamer without brackets; a format after a colon applies, e.g.
        /// [modified:yyyy-MM-dd] gives "2020-01-02".
        /// </summary>
        public Dictionary<string, object> GetTokens(FileInfo file)
        {
            var tokens = new Dictionary<string, object>
                {
                    {"name", file.GetNameWithoutExtension()},
                    {"created", file.CreationTime},
                    {"modified", file.LastWriteTime}
                };
            return tokens;
        }
    }
}
