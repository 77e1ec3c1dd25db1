using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace SOLTALIX.Tests
{
    /// <summary>
    /// Runs a test with a German folder beside the program, and gives the thread its cultures
    /// back afterwards.
    /// </summary>
    internal static class Languages
    {
        public static void WithGermanFolder(Action test)
        {
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "de"));
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                test();
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
