/*
 * Tests the application layer: the extension manager's naming rules, per-extension XML state, and
 * startup and shutdown; saving, copying and reopening a session file together with the extensions'
 * states; refusal of incomplete credentials; and the localization manager's culture list and
 * switching. NoteExtension is a minimal extension that stores its Note as the XML text of its
 * element. Each test works in a fresh temporary folder, made in the constructor and deleted with
 * its contents in Dispose. Every application in a test shares that folder's global.sqlite.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using SOLTALIX.Database;
using SOLTALIX.Database.SQLite3;
using SOLTALIX.Travian.Entities;
using SOLTALIX.Travian.Entities.Gameplay;
using SOLTALIX.Travian.Framework;
using Xunit;

namespace SOLTALIX.Tests
{
    public sealed class FrameworkTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance keeps the session files and the database of different tests
        /// from colliding.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public FrameworkTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// An extension as a caller writes one: it keeps a note in the session file.
        /// </summary>
        private sealed class NoteExtension : IExtension
        {
            public NoteExtension(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
            public string Note { get; set; }
            public IApplication StartedBy { get; private set; }
            public bool IsShutDown { get; private set; }

            public void Shutdown()
            {
                IsShutDown = true;
            }

            public void Startup(IApplication application)
            {
                StartedBy = application;
            }

            public void SaveGlobalState(IRepository repository)
            {
            }

            public void LoadGlobalState(IRepository repository)
            {
            }

            /// <summary>
            /// LoadState reads back exactly the text that SaveState wrote, so a note survives a
            /// save and load through its own element.
            /// </summary>
            public void LoadState(XmlElement fromRootElement)
            {
                Note = fromRootElement.InnerText;
            }

            public void SaveState(XmlDocument document, XmlElement toRootElement)
            {
                toRootElement.InnerText = Note;
            }
        }

        [Fact]
        public void ExtensionsAreStartedShutDownAndKeepTheirStatesInXml()
        {
            var manager = new ExtensionManager();
            manager.AddExtension(new NoteExtension("farms") {Note = "raid at dawn"});
            manager.AddExtension(new NoteExtension("market") {Note = "sell iron"});
            // Names must be unique and not blank. A second farms is expected to throw
            // ArgumentException, and a whitespace name ArgumentNullException.
            Assert.Throws<ArgumentException>(() => manager.AddExtension(new NoteExtension("farms")));
            Assert.Throws<ArgumentNullException>(() => manager.AddExtension(new NoteExtension(" ")));

            var document = new XmlDocument();
            var root = document.CreateElement("extensions");
            document.AppendChild(root);
            manager.SaveExtensionStates(document, root);

            var loaded = new ExtensionManager();
            // These are added in the opposite order to the saved ones, yet each state still
            // reaches the extension with the same name. Extensions lists them in the order they
            // were added, so the market note comes first.
            loaded.AddExtension(new NoteExtension("market"));
            loaded.AddExtension(new NoteExtension("farms"));
            loaded.LoadExtensionStates(root);
            Assert.Equal(new[] {"sell iron", "raid at dawn"}, loaded.Extensions.Cast<NoteExtension>().Select(e => e.Note));

            // StartupExtensions hands this application to every extension and ShutdownExtensions
            // shuts each one down, as the two Assert.All checks confirm.
            var application = new TravianApplication(loaded, new TravianSessionFactory(), new SQLiteRepository(Path.Combine(folder, "global.sqlite")));
            loaded.StartupExtensions(application);
            loaded.ShutdownExtensions();
            Assert.All(loaded.Extensions.Cast<NoteExtension>(), e => Assert.Same(application, e.StartedBy));
            Assert.All(loaded.Extensions.Cast<NoteExtension>(), e => Assert.True(e.IsShutDown));
        }

        private TravianApplication NewApplication(NoteExtension extension, List<ITravianSession> changes)
        {
            var manager = new ExtensionManager();
            manager.AddExtension(extension);
            var application = new TravianApplication(manager, new TravianSessionFactory(), new SQLiteRepository(Path.Combine(folder, "global.sqlite")));
            // Each session the application makes current is added to the list, so a test can count
            // SessionChanged notifications.
            application.SessionChanged.Subscribe(changes.Add);
            return application;
        }

        [Fact]
        public void SessionIsSavedAndOpenedWithTheExtensionsStates()
        {
            var changes = new List<ITravianSession>();
            var application = NewApplication(new NoteExtension("farms") {Note = "raid at dawn"}, changes);
            var session = application.NewSession(new Credentionals("ts1.example", "aldo", "secret"));
            // With complete credentials, NewSession returns the new session, makes it Session and
            // raises SessionChanged once with it.
            Assert.Equal(new[] {session}, changes);
            Assert.Same(session, application.Session);

            string path = Path.Combine(folder, "aldo.session");
            application.SaveSession(path);
            string copyPath = Path.Combine(folder, "copy.session");
            // SaveAsSession to a new path, with true as its second argument, writes a file
            // identical to the one SaveSession wrote.
            application.SaveAsSession(copyPath, true);
            Assert.Equal(File.ReadAllText(path), File.ReadAllText(copyPath));

            var reopenedChanges = new List<ITravianSession>();
            var extension = new NoteExtension("farms");
            // A fresh application with an empty extension opens the copy. The credentials and the
            // extension's note come back from the file, and SessionChanged fires once with the
            // reopened session.
            var reopened = NewApplication(extension, reopenedChanges).OpenSession(copyPath);

            Assert.Equal("aldo", reopened.Credentionals.Login);
            Assert.Equal("secret", reopened.Credentionals.Password);
            Assert.Equal("ts1.example", reopened.Credentionals.Domain);
            Assert.Equal("raid at dawn", extension.Note);
            Assert.Equal(new[] {reopened}, reopenedChanges);
        }

        [Fact]
        public void IncompleteCredentionalsStartNoSession()
        {
            var changes = new List<ITravianSession>();
            var application = NewApplication(new NoteExtension("farms"), changes);

            // An empty login keeps the session from starting, so NewSession returns null and
            // raises no SessionChanged.
            Assert.Null(application.NewSession(new Credentionals("ts1.example", "", "secret")));

            string path = Path.Combine(folder, "blank.session");
            // SaveSession still runs when no session has started. Opening what it wrote is
            // expected to give null without any SessionChanged notification.
            application.SaveSession(path);
            var extension = new NoteExtension("farms");
            Assert.Null(NewApplication(extension, changes).OpenSession(path));
            Assert.Empty(changes);
            // Null credentials are refused with ArgumentNullException instead of a null result.
            Assert.Throws<ArgumentNullException>(() => application.NewSession(null));
        }

        [Fact]
        public void CulturesWithAFolderAreOfferedAndSwitched()
        {
            // A de folder beside the entry assembly makes German available, and the helper
            // restores the thread's cultures afterwards.
            Languages.WithGermanFolder(() =>
                {
                    var manager = new LocalizationManager(new SQLiteRepository(Path.Combine(folder, "global.sqlite")));
                    var changed = new List<string>();
                    manager.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

                    Assert.Contains(new CultureInfo("de"), manager.AvailableLocalies);
                    Assert.DoesNotContain(new CultureInfo("fr"), manager.AvailableLocalies);

                    // Setting de-AT selects the neutral de culture, which has a folder. It is
                    // applied to both thread cultures and raises exactly one CurrentCulture
                    // change.
                    manager.CurrentCulture = new CultureInfo("de-AT");
                    Assert.Equal(new CultureInfo("de"), manager.CurrentCulture);
                    Assert.Equal(new CultureInfo("de"), Thread.CurrentThread.CurrentUICulture);
                    Assert.Equal(new CultureInfo("de"), Thread.CurrentThread.CurrentCulture);
                    Assert.Equal(new[] {"CurrentCulture"}, changed);

                    // fr-FR has no folder, so CurrentCulture is expected to become null while the
                    // thread's UI culture is still set to fr-FR.
                    manager.CurrentCulture = new CultureInfo("fr-FR");
                    Assert.Null(manager.CurrentCulture);
                    Assert.Equal(new CultureInfo("fr-FR"), Thread.CurrentThread.CurrentUICulture);
                });
        }
    }
}
