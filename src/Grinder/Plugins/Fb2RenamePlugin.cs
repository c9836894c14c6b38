/*
 * Supplies FB2 book metadata to the renamer as named tokens. The constructor builds a fixed map
 * from bracketed token names to display labels, exposed through Tokens. GetTokens loads a book
 * with FictionBook and returns a separate dictionary keyed by the same names without brackets. Its
 * values come from the book's title, document and publish info. Author, genre and sequence entries
 * are added only when the book has at least one of each, and they then come from the first one;
 * the remaining keys are added for every book.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Grinder.Fb2;

namespace Grinder.Plugins
{
    internal sealed class Fb2RenamePlugin : IRenamePlugin
    {
        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public Fb2RenamePlugin()
        {
            // These keys keep their brackets while GetTokens uses bare names, so "[title]" here
            // pairs with "title" there.
            _tokens = new Dictionary<string, string>
                          {
                              { "[authorfirst]", "Author first name" },
                              { "[authorlast]", "Author last name" },
                              { "[authormiddle]", "Author middle name" },
                              { "[title]", "Book title" },
                              { "[date]", "Date" },
                              { "[genre]", "Genre" },
                              { "[lang]", "Language" },
                              { "[srclang]", "Source language" },
                              { "[seqname]", "Sequence name" },
                              { "[seqnum]", "Number of book in sequence" },
                              { "[docdate]", "Document date" },
                              { "[id]", "Document ID" },
                              { "[program]", "Program used" },
                              { "[sourceocr]", "Source OCR" },
                              { "[version]", "Document version" },
                              { "[bookname]", "Published book name" },
                              { "[city]", "Publish city" },
                              { "[publisher]", "Publisher name" },
                              { "[publishyear]", "Publish year" }
                          };
        }

        #endregion

        #region Properties

        public string Name { get { return "FB2 Files"; } }
        /// <summary>
        /// A new list is built on each read; the pattern is upper case, and ToString lowers it.
        /// </summary>
        public IEnumerable<string> Extensions { get { return new List<string> { "*.FB2" }; } }
        public Dictionary<string, string> Tokens { get { return _tokens; } }
        public Image Icon { get { return renamer.Properties.Resources.book_open; } }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Only the joined pattern list is lowered, so this gives "FB2 Files (*.fb2)".
            return string.Format("{0} ({1})", Name, string.Join(",",
                                                                Extensions.
                                                                    ToArray()).
                                                            ToLower());
        }

        /// <summary>
        /// Возвращает тэги fb2 файла
        /// </summary>
        /// <param name="file">FileInfo некоторого fb2 файла</param>
        /// <returns>Коллекцию тэгов, применимых для данного плагина</returns>
        public Dictionary<string, object> GetTokens(FileInfo file)
        {
            // FictionBook throws FictionBookParseException when the root has no description
            // element; that exception and any XML reading error leave this method uncaught.
            FictionBook fb2 = new FictionBook(file);
            Dictionary<string, object> tokens = new Dictionary<string, object>();

            // Данные об авторе
            if (fb2.TitleInfo.Authors.Count > 0)
            {
                // Only the first author is used, and any further authors are ignored.
                tokens.Add("authorfirst", fb2.TitleInfo.Authors[0].FirstName);
                tokens.Add("authorlast", fb2.TitleInfo.Authors[0].LastName);
                tokens.Add("authormiddle", fb2.TitleInfo.Authors[0].MiddleName);
            }

            // Данные о жанре
            if (fb2.TitleInfo.Genres.Count > 0)
            {
                // Only the first genre becomes the token.
                tokens.Add("genre", fb2.TitleInfo.Genres[0]);
            }

            // Данные о серии
            if (fb2.TitleInfo.Sequences.Count > 0)
            {
                // Sequence turns a missing name or number attribute into an empty string, so these
                // values are never null.
                tokens.Add("seqname", fb2.TitleInfo.Sequences[0].Name);
                tokens.Add("seqnum", fb2.TitleInfo.Sequences[0].Number);
            }

            // Остальное
            tokens.Add("title", fb2.TitleInfo.BookTitle);
            // Each of these keys is added without a check, so every result holds them even when
            // the book lacks the matching section; the keys are all distinct, so Add cannot throw
            // on a duplicate.
            tokens.Add("date", fb2.TitleInfo.Date);
            tokens.Add("lang", fb2.TitleInfo.Language);
            tokens.Add("srclang", fb2.TitleInfo.SrcLanguage);
            tokens.Add("docdate", fb2.DocumentInfo.Date);
            tokens.Add("id", fb2.DocumentInfo.Id);
            tokens.Add("program", fb2.DocumentInfo.ProgramUsed);
            tokens.Add("sourceocr", fb2.DocumentInfo.SourceOcr);
            tokens.Add("version", fb2.DocumentInfo.Version);
            tokens.Add("bookname", fb2.PublishInfo.BookName);
            tokens.Add("city", fb2.PublishInfo.City);
            tokens.Add("publisher", fb2.PublishInfo.Publisher);
            tokens.Add("publishyear", fb2.PublishInfo.Year);

            return tokens;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// The dictionary is filled once in the constructor, and Tokens hands out this same
        /// instance, so changes made through Tokens persist.
        /// </summary>
        private readonly Dictionary<string, string> _tokens;

        #endregion
    }
}
