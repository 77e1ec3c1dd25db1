/*
 * Contract for a pluggable extension: a name, startup and shutdown hooks, global state kept in a
 * repository, and per-session XML state through IXmlPersist.
 */
using SOLTALIX.Database;

namespace SOLTALIX.Travian.Framework
{
    public interface IExtension : IXmlPersist
    {
        string Name { get; }

        void Shutdown();
        void Startup(IApplication application);
        
        void SaveGlobalState(IRepository repository);
        void LoadGlobalState(IRepository repository);
    }
}
