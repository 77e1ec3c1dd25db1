/*
 * Runs a console demo in two parts. First it loads a saved overview page with HtmlAgilityPack,
 * reads the village's troops and movements from it and prints them. Then it starts a session from
 * the given domain, login and password, saves it to the session file, and reopens that file with a
 * second application to print the login it holds. Both applications share one SQLite repository,
 * kept beside the session file under the .sqlite extension. It returns 2 on a wrong argument
 * count, 1 when the session does not start and 0 otherwise.
 */
using System;
using System.IO;
using HtmlAgilityPack;
using SOLTALIX.Database.SQLite3;
using SOLTALIX.Travian.Entities.Gameplay;
using SOLTALIX.Travian.Entities.Military;
using SOLTALIX.Travian.Entities.Movements;
using SOLTALIX.Travian.Framework;

namespace SOLTALIX.Example
{
    /// <summary>
    /// Reads a saved village overview page, then starts a session, saves it and opens it again.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: SOLTALIX.Example.exe <overview page> <domain> <login> <password> <session file>");
                return 2;
            }

            var page = new HtmlDocument();
            page.Load(args[0]);

            var troops = new VillageTroops(page);
            troops.UpdateInfo();
            Console.WriteLine(troops.BoardTitle);
            foreach (var troop in troops)
            {
                Console.WriteLine("  {0}", troop);
            }

            var movements = new MovementCollection(page);
            movements.UpdateInfo();
            Console.WriteLine(movements.BoardTitle);
            foreach (var movement in movements)
            {
                Console.WriteLine("  {0} {1} {2} ({3}), {4}, in {5}", movement.Type, movement.Count, movement.Title,
                                  movement.FullName, movement.IsToVillage ? "to the village" : "from the village",
                                  movement.Duration);
            }

            string sessionPath = args[4];
            // Path.ChangeExtension turns a session path such as game.session into game.sqlite in
            // the same folder. The using block disposes the repository only after both
            // applications have used it.
            using (var repository = new SQLiteRepository(Path.ChangeExtension(sessionPath, ".sqlite")))
            {
                var application = new TravianApplication(new ExtensionManager(), new TravianSessionFactory(), repository);
                // NewSession returns null when the credentials cannot start a session, for example
                // when one of the three values is blank.
                if (application.NewSession(new Credentionals(args[1], args[2], args[3])) == null)
                {
                    Console.Error.WriteLine("The session did not start: domain, login and password are needed.");
                    return 1;
                }

                application.SaveSession(sessionPath);

                // A second application, with a fresh extension manager, reads the saved file, so
                // the printed login is the one that came back from that file.
                var reopened = new TravianApplication(new ExtensionManager(), new TravianSessionFactory(), repository)
                    .OpenSession(sessionPath);
                Console.WriteLine("Session saved to {0}; login read back: {1}", sessionPath, reopened.Credentionals.Login);
            }

            return 0;
        }
    }
}
