/*
 * Reads document metadata from an XML element into strings and an author list. The parsing
 * constructor looks up each child by its local name qualified with Constants.Xmlns. Each missing
 * element becomes an empty string, so a parsed instance never holds null text. The parameterless
 * constructor leaves the strings null.
 */
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace Grinder.Fb2
{
    public sealed class DocumentInfo
    {
        /// <summary>
        /// Created once and exposed only through a getter, so the list object never changes, though
        /// callers may still add or remove authors.
        /// </summary>
        private readonly Collection<Author> _authors = new Collection<Author>();

        public Collection<Author> Authors
        {
            get { return _authors; }
        }

        public string ProgramUsed { get; set; }
        public string Date { get; set; }
        public string SourceOcr { get; set; }
        public string Id { get; set; }
        public string Version { get; set; }
        public string History { get; set; }

        public DocumentInfo()
        {}

        public DocumentInfo(XContainer element)
        {
            // Each author child becomes one Author, in document order.
            var authors = element.Elements(Constants.Xmlns + "author");
            if (authors != null)
            {
                foreach (XElement authorElement in authors)
                {
                    _authors.Add(new Author(authorElement));
                }
            }
            XElement programUsedElement = element.Element(Constants.Xmlns + "program-used");
            // Value joins the text of the element and all its descendants, so nested markup is
            // flattened into plain text.
            ProgramUsed = programUsedElement == null ? "" : programUsedElement.Value;
            XElement dateElement = element.Element(Constants.Xmlns + "date");
            Date = dateElement == null ? "" : dateElement.Value;
            XElement srcOcrElement = element.Element(Constants.Xmlns + "src-ocr");
            SourceOcr = srcOcrElement == null ? "" : srcOcrElement.Value;
            XElement idElement = element.Element(Constants.Xmlns + "id");
            Id = idElement == null ? "" : idElement.Value;
            XElement versionElement = element.Element(Constants.Xmlns + "version");
            Version = versionElement == null ? "" : versionElement.Value;
            XElement historyElement = element.Element(Constants.Xmlns + "history");
            History = historyElement == null ? "" : historyElement.Value;
        }
    }
}
