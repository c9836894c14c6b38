/*
 * Supplies EXIF values from image files as rename tokens. The constructor builds the token help
 * list from SupportedTags.Instance. GetTokens reads a file's tags with ExifTags and returns one
 * entry per name in ExifTags.SupportedTagNames.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Grinder.Exif;

namespace Grinder.Plugins
{
    internal sealed class JpegRenamePlugin : IRenamePlugin
    {
        private readonly Dictionary<string, string> _tokens;

        public IEnumerable<string> Extensions
        {
            // Upper case because FileRenamer matches these against "*" plus the file extension in
            // upper case, so "photo.jpg" matches "*.JPG".
            get { return new List<string> { "*.JPEG", "*.JPG" }; }
        }

        public string Name
        {
            get { return "JPEG files"; }
        }

        public Dictionary<string, string> Tokens
        {
            get { return _tokens; }
        }

        public Image Icon
        {
            get { return renamer.Properties.Resources.pictures; }
        }

        public override string ToString()
        {
            return String.Format("{0} ({1})", Name, String.Join(",", Extensions.ToArray()).ToLower());
        }

        public JpegRenamePlugin()
        {
            _tokens = new Dictionary<string, string>();
            foreach (ExifTag tag in SupportedTags.Instance)
            {
                // Keys are bracketed and lower-cased for display; a repeated field name would make
                // Add throw.
                _tokens.Add(string.Format("[{0}]", tag.FieldName.ToLower()), tag.Description);
            }
        }

        public Dictionary<string, object> GetTokens(FileInfo file)
        {
            var result = new Dictionary<string, object>();
            var tags = new ExifTags(file.FullName);
            foreach (string tagName in ExifTags.SupportedTagNames)
            {
                object value = tags.ContainsKey(tagName) ? tags[tagName].Value : "";
                // Lower-cased without brackets so the key equals Token.Name. Lookups are
                // case-sensitive, so only a lowercase template token finds these values. A tag
                // absent from the file gives an empty string.
                result.Add(tagName.ToLower(), value);
            }
            return result;
        }
    }
}
