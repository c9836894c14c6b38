/*
 * Builds new file names from a bracketed template, then renames, moves or copies files. Setting
 * Template parses its tokens once. GetNewName then gathers one token dictionary per matching
 * plugin, replaces counter and substr tokens, fills the rest from plugin values, applies
 * find/replace items, strips InvalidChars and appends the original extension. Template must be set
 * and RenamePlugins non-null before GetNewName is called. ProcessFile is static and takes the
 * finished name, refusing any target that resolves outside its base folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Grinder.Exif;
using Grinder.Plugins;

namespace Grinder.Renamer
{
    public sealed class FileRenamer
    {
        /// <summary>
        /// Removed, or replaced with ReplaceInvalidCharsWith, in every generated name; the
        /// backslash is not in this list.
        /// </summary>
        public static readonly string[] InvalidChars =
            new[] { "/", ":", "*", "?", "|", "<", ">", "«", "»", "\"", "—" };

        private readonly bool _enableCaching;
        private string _template;
        /// <summary>
        /// Keyed by full path, with one dictionary per matching plugin in RenamePlugins order.
        /// Entries are never refreshed, so a file changed on disk keeps its old values until
        /// ClearCache runs.
        /// </summary>
        private readonly Dictionary<string, ICollection<Dictionary<string, object>>> _cache;
        private List<Token> _tokens = new List<Token>();
        private string _replaceInvalidCharsWith = "";

        public FileRenamer(bool enableCaching)
        {
            _enableCaching = enableCaching;
            FindReplaceItems = new List<FindReplaceItem>();
            _cache = new Dictionary<string, ICollection<Dictionary<string, object>>>();
        }

        public IEnumerable<FindReplaceItem> FindReplaceItems { get; set; }
        public IList<IRenamePlugin> RenamePlugins { get; set; } 

        public string Template
        {
          get { return _template; }
          set
          {
            _template = value;
            // Re-parsing on each set keeps _tokens in step with the template; a null value makes
            // the regex match throw.
            _tokens = ParseTokens(_template);
          }
        }

        public string ReplaceInvalidCharsWith
        {
            get { return _replaceInvalidCharsWith; }
            set { _replaceInvalidCharsWith = value; }
        }

        public void ClearCache()
        {
            _cache.Clear();
        }

        private static List<Token> ParseTokens(string template)
        {
          var result = new List<Token>();
          // Lazy match between escaped delimiters, so "[#] [substr:0,3]" yields "#" and
          // "substr:0,3". An empty "[]" is skipped, and a repeated token is listed twice.
          var r = new Regex(@"\" + RenamerConstants.LeftDelim + @"(?<token>.*?)\" +
                            RenamerConstants.RightDelim);
          foreach (Match m in r.Matches(template))
          {
            string tok = m.Groups["token"].ToString();
            if (!String.IsNullOrEmpty(tok))
            {
              result.Add(new Token(tok));
            }
          }
          return result;
        }

        private static string FormatNumber(int number, int digits)
        {
          string num = number.ToString();
          var result = new StringBuilder();
          for (int i = 0; i < digits - num.Length; i++)
          {
            result.Append("0");
          }
          result.Append(num);
          return result.ToString();
        }


        private string ProcessCoreTokens(FileInfo file, int counter)
        {
          string result = _template;
          foreach (Token tok in _tokens)
          {
            // Defaults to the token's own text, so a token that is neither a counter nor substr
            // stays in place for GetNewName to fill from plugin values.
            string replacement = tok.ToString();

            string nameWoutExt = file.GetNameWithoutExtension();
            if (tok.Name.StartsWith("#"))
            {
              // The width is the name's length, so "[###]" with counter 7 gives "007" and counter
              // 1234 stays "1234".
              replacement = FormatNumber(counter, tok.Name.Length);
            }
            else if (tok.Name.ToLower() == "substr" && tok.Arguments.Count == 2)
            {
              try
              {
                // The arguments are a start and an exclusive end on the name without extension, so
                // "[substr:0,3]" on "holiday" gives "hol". Non-numeric arguments leave the token
                // unchanged through the FormatException catch, but a number beyond Int32 throws
                // OverflowException out of GetNewName.
                var startIndex = Convert.ToInt32(tok.Arguments[0]);
                var endIndex = Convert.ToInt32(tok.Arguments[1]);
                // An out-of-range start falls back to 0, and an out-of-range end or one before the
                // start to the full length, so "[substr:2,99]" on "holiday" gives "liday" and
                // "[substr:5,2]" gives "ay".
                if (startIndex >= nameWoutExt.Length || startIndex < 0)
                {
                  startIndex = 0;
                }
                if (endIndex > nameWoutExt.Length || endIndex <= 0 || endIndex < startIndex)
                {
                  endIndex = nameWoutExt.Length;
                }
                replacement = nameWoutExt.Substring(startIndex, endIndex - startIndex);
              }
              catch (FormatException)
              {}
            }
            // Replace changes every occurrence, so a repeated token is fully handled on its first
            // pass.
            result = result.Replace(tok.ToString(), replacement);
          }
          return result;
        }

        /// <summary>
        /// Fills the cache even when caching is disabled, and does nothing if the path is already
        /// present. An exception from a plugin propagates, and nothing is cached for that file.
        /// </summary>
        public void CacheFileTokens(FileInfo file)
        {
            if (!_cache.ContainsKey(file.FullName))
            {
                // "a.jpg" is matched as "*.JPG"; a file with no extension gives "*", which reaches
                // only plugins listing "*.*".
                IEnumerable<IRenamePlugin> plugins = RenamePlugins.Where(s =>
                    s.Extensions.Contains("*" + file.Extension.ToUpper()) ||
                    s.Extensions.Contains("*.*"));
                var tokens = new List<Dictionary<string, object>>();
                foreach (IRenamePlugin plugin in plugins)
                {
                    tokens.Add(plugin.GetTokens(file));
                }
                _cache.Add(file.FullName, tokens);
            }
        }

        /// <summary>
        /// Returns cached dictionaries when present. Otherwise it queries plugins with the same
        /// selection as CacheFileTokens and stores the result only if caching was enabled in the
        /// constructor.
        /// </summary>
        private ICollection<Dictionary<string, object>> GetTokenContainers(FileInfo file)
        {
            ICollection<Dictionary<string, object>> tokens;
            if (_cache.ContainsKey(file.FullName))
            {
                tokens = _cache[file.FullName];
            }
            else
            {
                IEnumerable<IRenamePlugin> plugins = RenamePlugins.Where(s =>
                    s.Extensions.Contains("*" + file.Extension.ToUpper()) ||
                    s.Extensions.Contains("*.*"));
                tokens = new List<Dictionary<string, object>>();
                foreach (IRenamePlugin plugin in plugins)
                {
                    tokens.Add(plugin.GetTokens(file));
                }

                if (_enableCaching)
                {
                    _cache.Add(file.FullName, tokens);
                }
            }
            return tokens;
        }

        public string GetNewName(FileInfo file, int counter)
        {
            // Core tokens are replaced first; any token still in the text afterwards is looked up
            // in the plugin dictionaries.
            ICollection<Dictionary<string, object>> tokenContainers = GetTokenContainers(file);
            string nameFromTemplate = ProcessCoreTokens(file, counter);

            foreach (Token tok in _tokens)
            {
                // Once one container has replaced the token text, later containers find nothing to
                // replace, so the first matching plugin wins. A null value or an absent key leaves
                // the token text in place.
                foreach (Dictionary<string, object> container in tokenContainers)
                {
                    if (container.ContainsKey(tok.Name))
                    {
                        object value = container[tok.Name];
                        if (value != null)
                        {
                            int number;
                            // Any value whose text parses as Int32, numeric strings included,
                            // takes this branch and never the date or GPS ones.
                            if (Int32.TryParse(value.ToString(), out number))
                            {
                              if (tok.Arguments.Count > 0 && tok.Arguments[0].StartsWith("#"))
                              {
                                value = FormatNumber(number, tok.Arguments[0].Length);
                              }
                            }
                            else if (value is DateTime)
                            {
                                var dateTime = (DateTime) value;
                                // Uses the current culture's general format unless an argument
                                // gives a custom one, and an invalid format keeps this default.
                                // Formats containing ':' or ',' cannot be given, because Token
                                // splits on them.
                                value = dateTime.ToString("G");
                                if (tok.Arguments.Count > 0)
                                {
                                    try
                                    {
                                        value = dateTime.ToString(tok.Arguments[0]);

                                    }
                                    catch (FormatException)
                                    {}

                                }
                            }
                            else if (value is GPSCoordinate)
                            {
                                var coordinate = (GPSCoordinate)value;
                                // "D", "M" or "S", in any case, picks one part; any other argument
                                // or argument count leaves the coordinate's own ToString.
                                if (tok.Arguments.Count == 1)
                                {
                                    string arg = tok.Arguments[0];
                                    if (arg.ToUpper() == "D")
                                    {
                                        value = coordinate.Degrees;
                                    }
                                    else if (arg.ToUpper() == "M")
                                    {
                                        value = coordinate.Minutes;
                                    }
                                    else if (arg.ToUpper() == "S")
                                    {
                                        value = coordinate.Seconds;
                                    }
                                }
                            }
                            // Separators inside values are replaced, so tag text cannot add folder
                            // levels. A backslash typed in the template is kept, and on Windows it
                            // becomes a subfolder when the name is passed to ProcessFile.
                            string text = value.ToString()
                                .Replace(Path.DirectorySeparatorChar.ToString(), _replaceInvalidCharsWith)
                                .Replace(Path.AltDirectorySeparatorChar.ToString(), _replaceInvalidCharsWith);
                            nameFromTemplate = nameFromTemplate.Replace(tok.ToString(), text);
                        }
                    }
                }
            }

            // Runs before trimming, so invalid characters it introduces are still removed, and
            // before the extension is appended, so it never alters the extension.
            nameFromTemplate = ProcessFindReplaceItems(nameFromTemplate);

            return nameFromTemplate.TrimInvalidCharacters(_replaceInvalidCharsWith) + file.Extension;
        }

        private static bool IsInsideDirectory(string baseDirectory, string fullPath)
        {
            // The trailing separator stops a sibling such as C:\out2\x counting as inside C:\out.
            // GetFullPath resolves ".." first, so base C:\out with name ..\a.jpg gives C:\a.jpg
            // and false. The base folder itself also gives false.
            string root = Path.GetFullPath(baseDirectory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(fullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private string ProcessFindReplaceItems(string newFileName)
        {
            string result = newFileName;
            foreach (FindReplaceItem item in FindReplaceItems)
            {
                // Items apply in sequence, each on the previous result. Regex items use .NET
                // replacement syntax such as $1, and an invalid pattern throws ArgumentException.
                result = item.IsRegexp ? Regex.Replace(result, item.Find, item.Replace) : result.Replace(item.Find, item.Replace);
            }
            return result;
        }

        public static void ProcessFile(ProcessFileParams processFileParams)
        {
            if (processFileParams == null)
            {
                throw new ArgumentNullException("processFileParams");
            }
            if (processFileParams.File == null)
            {
                throw new ArgumentNullException("file");
            }
            // Destination is required only for Move and Copy; Rename ignores it and stays in the
            // file's own folder.
            if ((processFileParams.ProcessingMode == FileProcessingMode.Move ||
                processFileParams.ProcessingMode == FileProcessingMode.Copy) &&
                String.IsNullOrEmpty(processFileParams.Destination))
            {
                throw new ArgumentNullException("destination");
            }

            FileInfo newFile;
            string baseDirectory;

            if (processFileParams.ProcessingMode == FileProcessingMode.Rename)
            {
                baseDirectory = processFileParams.File.Directory.FullName;
                newFile = new FileInfo(Path.Combine(processFileParams.File.Directory.FullName,
                                        processFileParams.NewFileName));
            }
            else
            {
                baseDirectory = processFileParams.Destination;
                newFile = new FileInfo(Path.Combine(processFileParams.Destination, processFileParams.NewFileName));
            }

            // Checked before any folder is created, so a rejected name leaves the disk untouched.
            if (!IsInsideDirectory(baseDirectory, newFile.FullName))
            {
                throw new ArgumentException("The new file name points outside the target folder.", "processFileParams");
            }

            // Creates any subfolders that the new name adds under the base folder.
            newFile.Directory.Create();

            switch (processFileParams.ProcessingMode)
            {
                case FileProcessingMode.Copy:
                    // With Overwrite false, an existing target makes Copy throw IOException.
                    File.Copy(processFileParams.File.FullName, newFile.FullName, processFileParams.Overwrite);
                    break;
                case FileProcessingMode.Move:
                case FileProcessingMode.Rename:
                    // A failed move leaves the source in place, and a new name equal to the old one,
                    // or differing only in case, keeps the file.
                    File.Move(processFileParams.File.FullName, newFile.FullName, processFileParams.Overwrite);
                    break;
            }
        }
    }
}
