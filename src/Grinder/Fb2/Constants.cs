/*
 * Holds the FictionBook 2.0 XML namespace, which element lookups combine with local names.
 */
using System.Xml.Linq;

namespace Grinder.Fb2
{
    internal static class Constants
    {
        public static XNamespace Xmlns = "http://www.gribuser.ru/xml/fictionbook/2.0";
    }
}
