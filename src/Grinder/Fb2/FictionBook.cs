using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Grinder.Fb2
{
    /// <summary>
    /// Only the description header is mapped to properties. The rest of the tree is held in _root
    /// but not read.
    /// </summary>
    public sealed class FictionBook
    {
        private readonly XElement _root;
        private readonly TitleInfo _titleInfo;
        private readonly DocumentInfo _documentInfo;
        private readonly PublishInfo _publishInfo;

        public TitleInfo TitleInfo { get { return _titleInfo; } }
        public DocumentInfo DocumentInfo { get { return _documentInfo; } }
        public PublishInfo PublishInfo { get { return _publishInfo; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="FictionBook"/> class.
        /// </summary>
        /// <param name="filepath">
        /// The filepath.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Input parameter is null
        /// </exception>
        /// <exception cref="FictionBookParseException">
        /// Wrong Fb formatting
        /// </exception>
        public FictionBook(string filepath)
        {
            // DTDs are parsed, so entities declared in the file expand, but the null resolver
            // means no external resource is fetched. Expansion beyond 10,000,000 characters makes
            // the reader throw.
            XmlReaderSettings settings = new XmlReaderSettings
                                             {
                                                 DtdProcessing = DtdProcessing.Parse,
                                                 MaxCharactersFromEntities = 10000000,
                                                 XmlResolver = null
                                             };
            using (XmlReader reader = XmlReader.Create(filepath, settings))
            {
                // The whole document is loaded before the reader is disposed. After that, _root
                // alone holds the tree.
                _root = XElement.Load(reader);
            }
            XElement description = _root.Element(Constants.Xmlns + "description");

            // description is the only required section. Without it, construction ends with
            // FictionBookParseException carrying the path.
            if (description == null)
            {
                throw new FictionBookParseException("No <description> tag found", filepath);
            }

            XElement element = description.Element(Constants.Xmlns + "title-info");
            // A missing title-info, document-info or publish-info falls back to an empty instance,
            // so the three properties are never null.
            _titleInfo = element == null ? new TitleInfo() : new TitleInfo(element);

            element = description.Element(Constants.Xmlns + "document-info");
            _documentInfo = element == null ? new DocumentInfo() : new DocumentInfo(element);

            element = description.Element(Constants.Xmlns + "publish-info");
            _publishInfo = element == null ? new PublishInfo() : new PublishInfo(element);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FictionBook"/> class.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        /// <exception cref="FictionBookParseException">
        /// Wrong Fb formatting
        /// </exception>
        public FictionBook(FileInfo file) : this(file.FullName)
        { }
    }
}
