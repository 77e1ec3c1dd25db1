/*
 * Contract for registering extensions and driving all of them together through startup, shutdown,
 * repository-backed global state and per-session XML state, with one call per operation that
 * covers every registered extension.
 */
using System.Collections.Generic;
using System.Xml;
using SOLTALIX.Database;

namespace SOLTALIX.Travian.Framework
{
    public interface IExtensionManager
    {
        IEnumerable<IExtension> Extensions { get; }

        void AddExtension(IExtension extension);

        void ShutdownExtensions();
        void StartupExtensions(IApplication application);

        void SaveGlobalExtensionStates(IRepository repository);
        void LoadGlobalExtensionStates(IRepository repository);

        void SaveExtensionStates(XmlDocument document, XmlElement toRootElement);
        void LoadExtensionStates(XmlElement fromRootElement);
    }
}
