using System.Xml.Linq;

namespace Grinder.Fb2
{
    public sealed class Sequence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Sequence"/> class.
        /// </summary>
        /// <param name="element">
        /// XML element of the document
        /// </param>
        public Sequence(XElement element)
        {
            XAttribute att;

            att = element.Attribute("name");
            Name = att == null ? "" : att.Value;

            att = element.Attribute("number");
            // The number is kept as the raw attribute text and never parsed.
            Number = att == null ? "" : att.Value;
        }

        /// <summary>
        /// The Sequence name. Gets or sets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The Sequence number. Gets or sets Number
        /// </summary>
        public string Number { get; set; }
    }
}
