/*
 * Contract for objects that write their state into an XML element and read it back.
 */
using System.Xml;

namespace SOLTALIX
{
    public interface IXmlPersist
    {
        void LoadState (XmlElement fromRootElement);

        void SaveState (XmlDocument document, XmlElement toRootElement);
    }
}
