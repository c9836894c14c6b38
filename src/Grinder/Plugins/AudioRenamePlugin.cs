using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using File = TagLib.File;

namespace Grinder.Plugins
{
    /// <summary>
    /// Supplies the tags of audio files through taglib-sharp; a missing text tag gives an empty
    /// string.
    /// </summary>
    internal sealed class AudioRenamePlugin : IRenamePlugin
    {
        private readonly Dictionary<string, string> _tokens;

        public IEnumerable<string> Extensions
        {
            // Patterns are upper case; ToString lower-cases them only for display.
            get { return new List<string> { "*.MP3", "*.OGG", "*.FLAC", "*.WMA" }; }
        }

        public string Name
        {
            get { return "Audio Files"; }
        }

        public Dictionary<string, string> Tokens
        {
            get { return _tokens; }
        }

        public Image Icon
        {
            get { return renamer.Properties.Resources.music; }
        }

        public override string ToString()
        {
            return String.Format("{0} ({1})", Name, String.Join(",", Extensions.ToArray()).ToLower());
        }

        public AudioRenamePlugin()
        {
            // Keys here carry brackets and those in GetTokens do not; a token added in one place
            // needs its pair in the other.
            _tokens = new Dictionary<string, string>
                {
                    {"[artist]", "Artist"},
                    {"[album]", "Album"},
                    {"[title]", "Title"},
                    {"[track]", "Track number"},
                    {"[year]", "Year"},
                    {"[genre]", "Genre"}
                };
        }

        public Dictionary<string, object> GetTokens(FileInfo file)
        {
            // The tag file is disposed before returning; the values taken from it are strings and
            // numbers.
            using (File td = File.Create(file.FullName))
            {
                var tokens = new Dictionary<string, object>
                    {
                        {"artist", td.Tag.FirstPerformer ?? ""},
                        {"album", td.Tag.Album ?? ""},
                        {"title", td.Tag.Title ?? ""},
                        {"track", td.Tag.Track},
                        {"year", td.Tag.Year},
                        {"genre", td.Tag.FirstGenre ?? ""}
                    };
                return tokens;
            }
        }
    }
}
