/*
 * Coordinates the current session with the extensions. It creates or loads a session, starts the
 * extensions, starts the session and then publishes it to SessionChanged subscribers. Saving
 * writes one XML file whose TravianAgent root holds an optional session element and an extensions
 * element, and it also stores each extension's global state in the repository. Opening reads that
 * same layout back.
 */
using System.Xml;
using SOLTALIX.Database;
using SOLTALIX.Extensions;
using SOLTALIX.Travian.Entities;
using SOLTALIX.Travian.Entities.Gameplay;
using System;
using System.Reactive.Subjects;

namespace SOLTALIX.Travian.Framework
{
    public class TravianApplication : IApplication
    {
        private readonly IExtensionManager extensionManager;
        private readonly TravianSessionFactory sessionFactory;
        private readonly IRepository repository;
        
        /// <summary>
        /// Subscribers receive each session that was created or opened and then started
        /// successfully; a failed start publishes nothing.
        /// </summary>
        private readonly Subject<ITravianSession> sessionChanged = new Subject<ITravianSession>();

        private ITravianSession travianSession;

        public TravianApplication(IExtensionManager extensionManager, TravianSessionFactory sessionFactory, IRepository repository)
        {
            extensionManager.EnsureNotNull();
            sessionFactory.EnsureNotNull();
            repository.EnsureNotNull();

            this.extensionManager = extensionManager;
            this.sessionFactory = sessionFactory;
            this.repository = repository;

            this.SessionChanged = sessionChanged;
        }

        public IObservable<ITravianSession> SessionChanged
        {
            get; private set;
        }

        public IExtensionManager ExtensionManager
        {
            get { return extensionManager; }
        }

        public ITravianSession Session
        {
            get { return this.travianSession; }
        }

        /// <summary>
        /// The application keeps no current path, so a copy and a save as write the same file.
        /// </summary>
        public void SaveAsSession(string path, bool saveAsCopy)
        {
            SaveSession(path);
        }

        public void SaveSession(string path)
        {
            var document = new XmlDocument();
            XmlNode docNode = document.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            document.AppendChild(docNode);


            XmlElement rootNode = document.CreateElement("", "TravianAgent", "");
            document.AppendChild(rootNode);

            // With no current session, the file holds only the extensions element.
            if (this.travianSession != null)
            {
                XmlElement sessNode = document.CreateElement("session");
                rootNode.AppendChild(sessNode);
                this.travianSession.SaveState(document, sessNode);
            }

            XmlElement extsNode = document.CreateElement("extensions");
            rootNode.AppendChild(extsNode);
            this.extensionManager.SaveExtensionStates(document, extsNode);
            // Global states reach the repository before the file is written, so they stay stored
            // even if document.Save throws.
            this.extensionManager.SaveGlobalExtensionStates(repository);

            document.Save(path);
        }

        public ITravianSession OpenSession(string path)
        {
            var document = new XmlDocument();
            document.Load(path);

            // If the file has no session element, the indexer yields null and that null is passed
            // to LoadState.
            XmlElement sessNode = document.DocumentElement["session"];
            // The field is replaced before Start runs, so after a failed start Session returns the
            // new, unstarted session even though this method returns null.
            this.travianSession = sessionFactory.CreateNewInstance();
            this.travianSession.LoadState(sessNode); 

            // Every open or new session calls Startup on every extension again. Extensions can
            // already read the new session through Session.
            this.extensionManager.StartupExtensions(this);

            if (!this.travianSession.Start())
            {
                return null;
            }

            // Extension states are loaded only after the session has started, so a failed start
            // skips them.
            XmlElement extsNode = document.DocumentElement["extensions"];
            this.extensionManager.LoadExtensionStates(extsNode);
            this.extensionManager.LoadGlobalExtensionStates(repository);

            this.sessionChanged.OnNext(this.travianSession);

            return this.travianSession;
        }

        public ITravianSession NewSession(ICredentionals credentionals)
        {
            credentionals.EnsureNotNull();

            this.travianSession = sessionFactory.CreateNewInstance();
            // Credentials are set before the extensions start, so Startup can already see them
            // through Session.
            this.travianSession.Credentionals = credentionals;

            this.extensionManager.StartupExtensions(this);

            if (!this.travianSession.Start())
            {
                return null;
            }

            this.sessionChanged.OnNext(this.travianSession);

            return this.travianSession;
        }
    }
}
