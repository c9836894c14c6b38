using System.Xml.Linq;

namespace Grinder.Fb2
{
    public sealed class Author
    {
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }

        /// <summary>
        /// Reads the FB2 author children; a missing element gives an empty string, never null.
        /// </summary>
        public Author(XContainer element)
        {
            // Names are looked up in the FictionBook namespace, so unqualified elements read as
            // empty. Only the first element of each kind is read.
            XElement firstNameElement = element.Element(Constants.Xmlns + "first-name");
            FirstName = firstNameElement == null ? "" : firstNameElement.Value;
            XElement middleNameElement = element.Element(Constants.Xmlns + "middle-name");
            MiddleName = middleNameElement == null ? "" : middleNameElement.Value;
            XElement lastNameElement = element.Element(Constants.Xmlns + "last-name");
            LastName = lastNameElement == null ? "" : lastNameElement.Value;
        }
    }
}
