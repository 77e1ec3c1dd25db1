/*
 * Contract for the host application, which exposes the current session, an observable of session
 * changes and the extension manager, and opens, creates and saves sessions by file path.
 */
using System;
using SOLTALIX.Travian.Entities;

namespace SOLTALIX.Travian.Framework
{
    public interface IApplication
    {
        ITravianSession Session {get;}
        IObservable<ITravianSession> SessionChanged { get; }
        IExtensionManager ExtensionManager { get; }

        void SaveAsSession(string path, bool saveAsCopy);
        void SaveSession(string path);

        ITravianSession OpenSession(string path);
        ITravianSession NewSession(ICredentionals credentionals); 
    }
}
