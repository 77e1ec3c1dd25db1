/*
 * Loads saved HTML from a Pages folder beside the test assembly, so the parsers run on fixed
 * markup.
 */
using System.IO;
using HtmlAgilityPack;

namespace SOLTALIX.Tests
{
    /// <summary>
    /// The saved pages beside the tests.
    /// </summary>
    internal static class Pages
    {
        public static HtmlDocument Load(string fileName)
        {
            var document = new HtmlDocument();
            document.Load(Path.Combine(Path.GetDirectoryName(typeof (Pages).Assembly.Location), "Pages", fileName));
            return document;
        }
    }
}
