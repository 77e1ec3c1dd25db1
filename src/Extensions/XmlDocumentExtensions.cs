/*
 * Creates an element with the given name and text content. The element is not attached, so the
 * caller must append it, as Credentionals.SaveState does.
 */
using System.Xml;

namespace SOLTALIX.Extensions
{
    public static class XmlDocumentExtensions
    {
        public static XmlElement CreateElementOnFly (this XmlDocument document, string nodeName, string nodeValue)
        {
            document.EnsureNotNull ();

            XmlElement element = document.CreateElement (nodeName);
            element.InnerText = nodeValue;
            return element;
        }
    }
}
