/*
 * Holds the registered extensions in a name-indexed collection and passes each lifecycle and
 * persistence call to all of them in registration order. AddExtension rejects empty and duplicate
 * names, which keeps the name lookup used by LoadExtensionStates unambiguous. Session state goes
 * into one XML child element per extension, named after that extension, while global state goes to
 * a repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SOLTALIX.Database;
using SOLTALIX.Extensions;

namespace SOLTALIX.Travian.Framework
{
    public class ExtensionManager : IExtensionManager
    {
        private readonly ExtensionCollection extensions;

        public ExtensionManager()
        {
            this.extensions = new ExtensionCollection();
        }

        /// <summary>
        /// Returns the live collection rather than a snapshot, so extensions registered later also
        /// appear through a reference obtained earlier.
        /// </summary>
        public IEnumerable<IExtension> Extensions
        {
            get { return extensions; }
        }

        public void AddExtension(IExtension extension)
        {
            extension.EnsureNotNull();
            extension.Name.EnsureNotNullOrEmpty("extension name");

            // The indexer returns null when no extension has this name. Refusing duplicates here
            // means the indexer's SingleOrDefault never meets two matches.
            if (this.extensions[extension.Name] != null)
            {
                throw new ArgumentException("The extension with specified name already registred.");
            }
            this.extensions.Add(extension);
        }

        public void ShutdownExtensions()
        {
            // Nothing is caught, so an exception from one extension ends the loop and later
            // extensions are not reached; the other loops behave the same way.
            foreach (IExtension e in this.extensions)
            {
                e.Shutdown();
            }
        }

        public void StartupExtensions(IApplication application)
        {
            application.EnsureNotNull();
            
            foreach (IExtension e in this.extensions)
            {
                e.Startup(application);
            }
        }

        public void SaveGlobalExtensionStates(IRepository repository)
        {
            foreach (IExtension e in this.extensions)
            {
                e.SaveGlobalState(repository);
            }
        }

        public void LoadGlobalExtensionStates(IRepository repository)
        {
            foreach (IExtension e in extensions)
            {
                e.LoadGlobalState(repository);
            }
        }

        public void SaveExtensionStates(XmlDocument document, XmlElement toRootElement)
        {
            foreach (IExtension e in this.extensions)
            {
                // The extension name becomes the element name, so it must be a valid XML name or
                // CreateElement throws.
                var el = document.CreateElement(e.Name);
                toRootElement.AppendChild(el);
                e.SaveState(document, el);
            }
        }

        public void LoadExtensionStates(XmlElement fromRootElement)
        {
            // Elements with no matching extension are ignored, and an extension with no element
            // gets no LoadState call.
            foreach (XmlElement el in fromRootElement.ChildNodes)
            {
                var ext = this.extensions[el.Name];
                if (ext != null)
                {
                    ext.LoadState(el);
                }
            }
        }
    }

    public class ExtensionCollection : System.Collections.ObjectModel.Collection<IExtension>
    {
        public IExtension this[string name]
        {
            get
            {
                // Names are compared with string ==, which is ordinal and case-sensitive.
                return this.SingleOrDefault(e => e.Name == name);
            }
        }
    }
}
