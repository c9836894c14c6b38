using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace Grinder.Fb2
{
    /// <summary>
    /// Title metadata of an FB2 book; genres, authors and sequences are kept in document order.
    /// </summary>
    public sealed class TitleInfo
    {
        private readonly Collection<string> _genres = new Collection<string>();
        private readonly Collection<Author> _authors = new Collection<Author>();
        private readonly Collection<Sequence> _sequences = new Collection<Sequence>();

        /// <summary>
        /// The property cannot be replaced, but callers can add to or remove from the collection.
        /// </summary>
        public Collection<string> Genres
        {
            get { return _genres; }
        }

        public Collection<Author> Authors
        {
            get { return _authors; }
        }

        public Collection<Sequence> Sequences
        {
            get { return _sequences; }
        }

        public string BookTitle { get; set; }
        public string Date { get; set; }
        public string Language { get; set; }
        public string SrcLanguage { get; set; }

        /// <summary>
        /// This constructor leaves the string properties null, unlike the XML one, which gives
        /// empty strings.
        /// </summary>
        public TitleInfo()
        {}

        /// <summary>
        /// Missing text elements become empty strings.
        /// </summary>
        public TitleInfo(XContainer element)
        {
            // Every genre is kept in order, duplicates included.
            foreach (XElement genreElement in element.Elements(Constants.Xmlns + "genre"))
            {
                _genres.Add(genreElement.Value);
            }
            foreach (XElement authorElement in element.Elements(Constants.Xmlns + "author"))
            {
                _authors.Add(new Author(authorElement));
            }
            // Element takes the first match, so a second book-title is ignored.
            XElement bookTitleElement = element.Element(Constants.Xmlns + "book-title");
            BookTitle = bookTitleElement == null ? "" : bookTitleElement.Value;
            XElement dateElement = element.Element(Constants.Xmlns + "date");
            // The date is kept as the raw text of the element and is not parsed.
            Date = dateElement == null ? "" : dateElement.Value;
            XElement langElement = element.Element(Constants.Xmlns + "lang");
            Language = langElement == null ? "" : langElement.Value;
            XElement srcLangElement = element.Element(Constants.Xmlns + "src-lang");
            SrcLanguage = srcLangElement == null ? "" : srcLangElement.Value;
            foreach (XElement sequenceElement in element.Elements(Constants.Xmlns + "sequence"))
            {
                _sequences.Add(new Sequence(sequenceElement));
            }
        }
    }
}
