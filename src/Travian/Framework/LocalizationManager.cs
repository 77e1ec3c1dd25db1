/*
 * Chooses the UI culture from the cultures whose names match subdirectories next to the entry
 * assembly, and applies it to the calling thread. A requested culture falls back to its parent
 * when only the parent is offered. The property setter raises a change notification after applying
 * the culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using SOLTALIX.Database;
using SOLTALIX.Extensions;

namespace SOLTALIX.Travian.Framework
{
    public class LocalizationManager : NotifyPropertyChangedBase, ILocalizationManager
    {
        private readonly IRepository repository;
        private readonly IEnumerable<CultureInfo> availableLocalies;
        private CultureInfo currentCulture;

        public LocalizationManager(IRepository repository)
        {
            repository.EnsureNotNull();
            this.repository = repository;

            // A culture is offered when a folder named exactly like it, for example "fr" or
            // "de-DE", sits in the entry assembly's directory.
            var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            var asmPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var dir = new DirectoryInfo(asmPath);
            var subDirs = dir.GetDirectories().Select(d => d.Name);
            this.availableLocalies = cultures.Where(c => subDirs.Contains(c.Name)).ToArray();

            // The constructor applies the thread's UI culture but raises no change notification.
            this.SetCurrentCulture(Thread.CurrentThread.CurrentUICulture);
        }

        public IEnumerable<CultureInfo> AvailableLocalies
        {
            get { return availableLocalies; }
        }

        public CultureInfo CurrentCulture
        {
            get { return currentCulture; }
            set
            {
                // value must not be null, because SetCurrentCulture reads its Name. The
                // notification fires even when the culture did not change.
                this.SetCurrentCulture(value);
                this.PublishPropertyChanged("CurrentCulture");
            }
        }

        private void SetCurrentCulture(CultureInfo newCultureInfo)
        {
            // get culture or its fallback if it doesn't exists
            currentCulture = availableLocalies.SingleOrDefault(c => c.Name == newCultureInfo.Name) ??
                             availableLocalies.SingleOrDefault(c => c.Name == newCultureInfo.Parent.Name);

            // Example: requesting de-AT with only a "de" folder yields de. With neither folder,
            // currentCulture stays null, so the getter returns null while the thread still uses
            // de-AT. Only the calling thread's cultures change.
            if (currentCulture != null)
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentCulture;
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = newCultureInfo;
                Thread.CurrentThread.CurrentUICulture = newCultureInfo;
            }
        }
    }
}
