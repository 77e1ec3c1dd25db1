using System;
using System.Xml;
using SOLTALIX.Extensions;

namespace SOLTALIX.Travian.Entities.Gameplay
{
    /// <summary>
    /// The player's session: it holds the credentials and keeps them in the session file.
    /// </summary>
    public class TravianSession : ITravianSession
    {
        public ICredentionals Credentionals { get; set; }

        /// <summary>
        /// Missing credentials, or a blank login, password or domain, keep the session from
        /// starting.
        /// </summary>
        public bool Start()
        {
            try
            {
                Credentionals.EnsureCorrect();
            }
            catch (ArgumentNullException)
            {
                return false;
            }

            return true;
        }

        void IXmlPersist.SaveState(XmlDocument document, XmlElement toRootElement)
        {
            Credentionals.SaveState(document, toRootElement);
        }

        void IXmlPersist.LoadState(XmlElement fromRootElement)
        {
            ICredentionals credentionals = new Credentionals();
            credentionals.LoadState(fromRootElement);
            Credentionals = credentionals;
        }
    }
}
