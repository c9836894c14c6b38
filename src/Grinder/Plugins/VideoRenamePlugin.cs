/*
 * Supplies video frame width and height as rename tokens, read with TagLib from MPG, MPEG and AVI
 * files. The constructor sets the token help list and a process-wide TagLib flag. GetTokens opens
 * each file, copies the two sizes and disposes the file before returning them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using TagLib;
using File = TagLib.File;

namespace Grinder.Plugins
{
    internal sealed class VideoRenamePlugin : IRenamePlugin
    {
        private readonly Dictionary<string, string> _tokens;

        public IEnumerable<string> Extensions
        {
            get { return new List<string> { "*.MPG", "*.MPEG", "*.AVI" }; }
        }

        public string Name
        {
            get { return "Video Files"; }
        }

        public Dictionary<string, string> Tokens
        {
            get { return _tokens; }
        }

        public Image Icon
        {
            get { return renamer.Properties.Resources.film; }
        }

        public override string ToString()
        {
            return String.Format("{0} ({1})", Name, String.Join(",", Extensions.ToArray()).ToLower());
        }

        public VideoRenamePlugin()
        {
            _tokens = new Dictionary<string, string>
                {
                    {"[width]", "Video width"},
                    {"[height]", "Video height"}
                };
            // A static TagLib setting, so creating this plugin changes Latin-1 handling for every
            // later TagLib read in the process, not only for video files.
            ByteVector.UseBrokenLatin1Behavior = true;
        }

        public Dictionary<string, object> GetTokens(FileInfo file)
        {
            // An unsupported or corrupt file makes Create throw out of name building.
            using (File td = File.Create(file.FullName))
            {
                // Keys omit brackets to equal Token.Name. The values are integers, so a template
                // "[width:####]" pads 640 to "0640" in FileRenamer.
                var tokens = new Dictionary<string, object>
                    {
                        {"width", td.Properties.VideoWidth},
                        {"height", td.Properties.VideoHeight}
                    };
                return tokens;
            }
        }
    }
}
