/*
 * Tests view models against fake sources. NavigationLoggerViewModel takes addresses from
 * ISiteBrowser.WhenNavigated and must raise its collection changes on the synchronization context
 * it was built under, even when the browser pushes from another thread. ErrorDialogViewModel shows
 * either the message alone or the full exception text. LocalizationManagerViewModel passes a
 * culture change to its manager and raises one notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Reactive.Subjects;
using System.Threading;
using SOLTALIX.Communication;
using SOLTALIX.Communication.Controls.ViewModels;
using SOLTALIX.Database.SQLite3;
using SOLTALIX.Travian.Framework;
using SOLTALIX.Travian.Framework.Controls.ViewModels;
using Xunit;

namespace SOLTALIX.Tests
{
    public class ViewModelTests
    {
        private sealed class SiteBrowser : ISiteBrowser
        {
            /// <summary>
            /// Tests push addresses into this Subject, and each push reaches subscribers on the
            /// pushing thread.
            /// </summary>
            public readonly Subject<string> Navigated = new Subject<string>();

            public IObservable<string> WhenNavigated
            {
                get { return Navigated; }
            }
        }

        /// <summary>
        /// A UI thread's context as far as the collection sees it: it records the thread that
        /// sends and runs the work at once.
        /// </summary>
        private sealed class RecordingContext : SynchronizationContext
        {
            public int Sends;

            /// <summary>
            /// The context installs itself as Current while the callback runs, so handlers can see
            /// which context they were raised on. The finally block restores the earlier context
            /// even if the callback throws.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state)
            {
                Sends++;
                var previous = Current;
                SetSynchronizationContext(this);
                try
                {
                    d(state);
                }
                finally
                {
                    SetSynchronizationContext(previous);
                }
            }
        }

        [Fact]
        public void NavigationLoggerListsEachAddressInOrder()
        {
            var browser = new SiteBrowser();
            var viewModel = new NavigationLoggerViewModel(browser);
            var changed = new List<string>();
            // The count is taken inside the handler, so "Navigations:1" shows the notification
            // follows the add.
            viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName + ":" + viewModel.Navigations.Count);

            browser.Navigated.OnNext("dorf1.php");
            browser.Navigated.OnNext("dorf2.php");

            Assert.Equal(new[] {"dorf1.php", "dorf2.php"}, viewModel.Navigations);
            Assert.Equal(new[] {"Navigations:1", "Navigations:2"}, changed);
        }

        [Fact]
        public void NavigationsFromAnotherThreadAreRaisedOnTheViewModelsContext()
        {
            var context = new RecordingContext();
            var browser = new SiteBrowser();
            var previous = SynchronizationContext.Current;
            // The context is current only while the view model is constructed, so it must be
            // captured then for the later navigation to reach it.
            SynchronizationContext.SetSynchronizationContext(context);
            NavigationLoggerViewModel viewModel;
            try
            {
                viewModel = new NavigationLoggerViewModel(browser);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            var raisedOn = new List<SynchronizationContext>();
            viewModel.Navigations.CollectionChanged += (s, e) => raisedOn.Add(SynchronizationContext.Current);
            // The push comes from a new thread that has no context, yet the handler sees the
            // recording context. So the view model forwards the change through the context it
            // captured.
            var browserThread = new Thread(() => browser.Navigated.OnNext("dorf1.php"));
            browserThread.Start();
            browserThread.Join();

            Assert.Equal(new SynchronizationContext[] {context}, raisedOn);
            Assert.Equal(new[] {"dorf1.php"}, viewModel.Navigations);
        }

        [Fact]
        public void ErrorDialogShowsTheShortOrTheFullError()
        {
            Exception error;
            try
            {
                // Throwing gives the exception a stack trace, which the full text must contain
                // along with the inner exception.
                throw new InvalidOperationException("The village is gone.", new IOException("Lost page."));
            }
            catch (Exception e)
            {
                error = e;
            }

            // With false only the message is shown. With true the full text includes the type
            // names, the inner exception and the stack trace.
            var brief = new ErrorDialogViewModel(error, false);
            var full = new ErrorDialogViewModel(error, true);

            Assert.Equal("Error", brief.DialogName);
            Assert.Equal("The village is gone.", brief.ErrorMessage);
            Assert.Contains("System.InvalidOperationException: The village is gone.", full.ErrorMessage);
            Assert.Contains("System.IO.IOException: Lost page.", full.ErrorMessage);
            Assert.Contains(nameof(ErrorDialogShowsTheShortOrTheFullError), full.ErrorMessage);
        }

        [Fact]
        public void LanguageChangeReachesTheViewModel()
        {
            // A fresh temporary database file per run keeps runs apart. It is deleted once the
            // body returns.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            Languages.WithGermanFolder(() =>
                {
                    var manager = new LocalizationManager(new SQLiteRepository(path));
                    var viewModel = new LocalizationManagerViewModel(manager);
                    var changed = new List<string>();
                    viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

                    Assert.Contains(new CultureInfo("de"), viewModel.AvailableLocalies);
                    // Setting the culture passes it to the manager and raises exactly one
                    // CurrentCulture notification.
                    viewModel.CurrentCulture = new CultureInfo("de");

                    Assert.Equal(new CultureInfo("de"), manager.CurrentCulture);
                    Assert.Equal(new[] {"CurrentCulture"}, changed);
                });
            File.Delete(path);
        }
    }
}
