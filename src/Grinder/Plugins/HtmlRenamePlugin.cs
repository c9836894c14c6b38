using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Grinder.Plugins
{
    /// <summary>
    /// Supplies the title of HTML pages; a page with no title element gives an empty string.
    /// </summary>
    internal sealed class HtmlRenamePlugin : IRenamePlugin
    {
        /// <summary>
        /// The lazy group takes the first title only; Singleline lets it span lines, IgnoreCase
        /// matches &lt;TITLE&gt;, and [^&gt;]* allows attributes.
        /// </summary>
        private static readonly Regex TitleRegex =
            new Regex(@"<title[^>]*>(?<title>.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly Dictionary<string, string> _tokens;

        public IEnumerable<string> Extensions
        {
            get { return new List<string> { "*.HTM", "*.HTML" }; }
        }

        public string Name
        {
            get { return "HTML Files"; }
        }

        public Dictionary<string, string> Tokens
        {
            get { return _tokens; }
        }

        public Image Icon
        {
            get { return renamer.Properties.Resources.html; }
        }

        public override string ToString()
        {
            return String.Format("{0} ({1})", Name, String.Join(",", Extensions.ToArray()).ToLower());
        }

        public HtmlRenamePlugin()
        {
            _tokens = new Dictionary<string, string>
                {
                    {"[title]", "Page title"}
                };
        }

        public Dictionary<string, object> GetTokens(FileInfo file)
        {
            // The whole page is read as text; no charset from the page is consulted.
            Match match = TitleRegex.Match(File.ReadAllText(file.FullName));
            var tokens = new Dictionary<string, object>
                {
                    {"title", WebUtility.HtmlDecode(match.Groups["title"].Value).Trim()}
                };
            return tokens;
        }
    }
}
