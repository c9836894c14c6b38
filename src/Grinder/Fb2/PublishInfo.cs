/*
 * Reads publishing details from an XML element into four strings. Each child is looked up by local
 * name qualified with Constants.Xmlns. An absent child yields an empty string, and when a name
 * repeats only the first match counts. The parameterless constructor leaves all four null.
 */
using System.Xml.Linq;

namespace Grinder.Fb2
{
    public sealed class PublishInfo
    {
        public string BookName { get; set; }
        public string Publisher { get; set; }
        public string City { get; set; }
        public string Year { get; set; }

        public PublishInfo()
        {}

        public PublishInfo(XContainer element)
        {
            XElement bookNameElement = element.Element(Constants.Xmlns + "book-name");
            BookName = bookNameElement == null ? "" : bookNameElement.Value;
            XElement publisherElement = element.Element(Constants.Xmlns + "publisher");
            Publisher = publisherElement == null ? "" : publisherElement.Value;
            XElement cityElement = element.Element(Constants.Xmlns + "city");
            City = cityElement == null ? "" : cityElement.Value;
            XElement yearElement = element.Element(Constants.Xmlns + "year");
            Year = yearElement == null ? "" : yearElement.Value;
        }
    }
}
