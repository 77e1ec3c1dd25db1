/*
 * Holds a domain, login and password as settable strings and moves them to and from XML. SaveState
 * appends three child elements under the given root. LoadState reads those same three children
 * back by name, so a root filled by SaveState can be loaded again.
 */
using System.Xml;
using SOLTALIX.Extensions;

namespace SOLTALIX
{
    public class Credentionals : ICredentionals
    {
        /// <summary>
        /// Every field starts as an empty string, not null.
        /// </summary>
        public Credentionals ()
        {
            Domain = string.Empty;
            Login = string.Empty;
            Password = string.Empty;
        }

        public Credentionals (string domain, string login, string password)
        {
            Domain = domain;
            Login = login;
            Password = password;
        }

        public string Login {
            get;
            set;
        }

        public string Password {
            get;
            set;
        }

        public string Domain {
            get;
            set;
        }

        #region IXmlPersist implementation

        void IXmlPersist.SaveState (XmlDocument document, XmlElement toRootElement)
        {
            var domainNode = document.CreateElementOnFly ("domain", Domain);
            toRootElement.AppendChild (domainNode);
            var loginNode = document.CreateElementOnFly ("login", Login);
            toRootElement.AppendChild (loginNode);
            var passwordNode = document.CreateElementOnFly ("password", Password);
            toRootElement.AppendChild (passwordNode);
        }

        /// <summary>
        /// Each child must exist: the XmlElement indexer gives null for a missing name, and reading
        /// InnerText from it then throws.
        /// </summary>
        void IXmlPersist.LoadState (XmlElement fromRootElement)
        {
            Login = fromRootElement ["login"].InnerText;
            Domain = fromRootElement ["domain"].InnerText;
            Password = fromRootElement ["password"].InnerText;
        }

        #endregion
    }
}
