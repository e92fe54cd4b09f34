/*
 * Gives each test a fresh temporary root with XDG_CONFIG_HOME, the current directory and
 * Globals.LeaguesFolder pointed inside it, and resets Globals' league file names and team lists.
 * Start() then runs the league start steps in order: controllers file, name reset, LeaguePath,
 * InitLeaguePaths, ReadPreferences, Datafeed.Initialize, a new Datafeed and ReadControllers.
 * Dispose leaves the root and deletes it. The assembly attribute turns off parallel runs because
 * all tests share static Globals, environment variables and the current directory.
 */
using System;
using System.IO;
using LacrosseScorebugClient;
using MineRia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A temporary settings folder and leagues folder, with Globals pointed at them and its league
    /// file names set back to their bare defaults.
    /// </summary>
    public class TestLeague : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each fixture gets its own folder.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "lsc-" + Guid.NewGuid().ToString("N"));

        public TestLeague()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.CurrentDirectory = Root;
            Globals.League = "NLL";
            Globals.LeaguesFolder = Path.Combine(Root, "leagues") + "/";
            resetLeagueFileNames();
        }

        private void resetLeagueFileNames()
        {
            Globals.GoalieStatsFN = "goalie-stats.csv";
            Globals.PlayerStatsFN = "player-stats.csv";
            Globals.StandingsFN = "standings.csv";
            Globals.PlayerStatsXmlFN = "playerstats.xml";
            Globals.LeagueStatsXmlFN = "leaguestats.xml";
            // Names go back to bare values so InitLeaguePaths doesn't build on names an earlier
            // test already prefixed.
            Globals.ControllersFile = Globals.BaseControllersFile;
            Globals.TeamControllers.Clear();
            Globals.Teams.Clear();
        }

        public string LeagueFolder(string strLeague)
        {
            return Globals.LeaguesFolder + strLeague + "/";
        }

        /// <summary>
        /// The start's steps from the league path to the controllers. The build puts the runner
        /// beside the template, which Datafeed copies from the runner's folder.
        /// </summary>
        public Datafeed Start(params string[] astrControllerLines)
        {
            Directory.CreateDirectory(LeagueFolder(Globals.League));
            File.WriteAllLines(LeagueFolder(Globals.League) + "Controllers.txt", astrControllerLines);
            // Reset again, as InitLeaguePaths may already have prefixed the names within this
            // fixture and would otherwise prefix them twice.
            resetLeagueFileNames();

            Globals.LeaguePath = Globals.LeaguesFolder + Globals.League + @"\";
            Globals.InitLeaguePaths();
            Globals.ReadPreferences();
            Datafeed.Initialize();
            Datafeed datafeed = new Datafeed(Globals.League);
            Globals.Datafeed = datafeed;
            // Controllers are read last, after InitLeaguePaths has set ControllersFile.
            Utils.ReadControllers(Globals.ControllersFile, Globals.TeamControllers);
            return datafeed;
        }

        public static void AddTeams(Datafeed datafeed, params string[] astrTeams)
        {
            foreach (string strTeam in astrTeams)
            {
                // Only Team is set; the other columns keep the table's defaults.
                System.Data.DataRow row = datafeed.Standings.NewRow();
                row["Team"] = strTeam;
                datafeed.Standings.Rows.Add(row);
            }
        }

        public void Write(string strFile, params string[] astrLines)
        {
            File.WriteAllLines(LeagueFolder(Globals.League) + strFile, astrLines);
        }

        public string ErrorLog()
        {
            string strFile = Utils.SystemDataFolder() + MineRia.ErrorLog.LogFile;
            return File.Exists(strFile) ? File.ReadAllText(strFile) : string.Empty;
        }

        public void Dispose()
        {
            // The current directory is moved out of the root before it is deleted.
            Environment.CurrentDirectory = Path.GetTempPath();
            // An IOException from a file still in use is ignored, so clean-up can't fail a test
            // whose assertions have passed.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
