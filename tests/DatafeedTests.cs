/*
 * Tests Datafeed's imports and saves on a league made for each test. A TestLeague is started to
 * get a Datafeed, feed files are written, an import runs, and rows are checked by their two key
 * columns. Most checks open a second Datafeed on the same league, so they see what reached the
 * database file rather than the tables in memory.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using LacrosseScorebugClient;
using MineRia;
using Xunit;

namespace Tests
{
    public class DatafeedTests
    {
        /// <summary>
        /// More than one match fails the test, so a duplicated key shows up here. No match gives
        /// null.
        /// </summary>
        private static DataRow find(DataTable table, string strKey0, string strKey1, string strValue0, string strValue1)
        {
            DataRow[] rows = table.Select(strKey0 + " = '" + strValue0 + "' AND " + strKey1 + " = '" + strValue1 + "'");
            Assert.True(rows.Length <= 1);
            return rows.Length == 1 ? rows[0] : null;
        }

        private static void writeFeeds(TestLeague league, string strStandingsHeader, params string[] astrStandings)
        {
            // The "*" under Rookie, the "Pt/G" header and ".800" are later expected back as true,
            // the PTG column and 0.8.
            league.Write("player-stats.csv", "Team,Name,Num,GP,G,A,PTS,Pt/G,Rookie", "Rock,John Smith,12,10,20,15,35,3.5,*");
            league.Write("goalie-stats.csv", "Team,Name,Jersey Number,GP,W,SV%", "Rock,Mike Poulin,30,10,7,.800");
            string[] astrLines = new string[astrStandings.Length + 1];
            astrLines[0] = strStandingsHeader;
            astrStandings.CopyTo(astrLines, 1);
            league.Write("standings.csv", astrLines);
        }

        [Fact]
        public void Start_OnANewLeague_CopiesTheTemplate_ThenListsTheTeamsSortedWithControllers()
        {
            using (TestLeague league = new TestLeague())
            {
                // A league with no database starts from a copied template and its own
                // settings.ini, with no standings.
                Datafeed datafeed = league.Start();
                Assert.True(File.Exists(league.LeagueFolder("NLL") + "League.mdb"));
                Assert.True(File.Exists(league.LeagueFolder("NLL") + "settings.ini"));
                Assert.Equal(0, datafeed.Standings.Rows.Count);

                writeFeeds(league, "Division,Team", "West,Stealth", "East,Rock");
                Assert.True(datafeed.UpdateDatabase());

                // "rock" still matches "Rock" because GetTeamController ignores case, and Stealth,
                // with no entry, gets "". The list comes sorted although the feed gave Stealth
                // first.
                league.Start("rock,Daktronics2");
                FormMain formMain = new FormMain();
                formMain.RefreshTeams("NLL");
                Assert.Equal(new[] { "Rock", "Stealth" }, Globals.Teams.ConvertAll(team => team.name));
                Assert.Equal(new[] { "Daktronics2", "" }, Globals.Teams.ConvertAll(team => team.controller));
                formMain.Dispose();
            }
        }

        [Fact]
        public void UpdateDatabase_MatchesRowsOnTheTwoKeys_UpdatingOrAddingThem()
        {
            using (TestLeague league = new TestLeague())
            {
                Datafeed datafeed = league.Start();
                // The first import adds two Rock rows that differ only by division. The second
                // updates the Eastern one (W 7 to 8) and adds Bandits, while the Western row,
                // absent from it, stays: 3 rows. The stored division is expected as "Eastern".
                writeFeeds(league, "Division,Team,W,STK,PCT", "Eastern Division,Rock,7,W2,.700", "Western Division,Rock,1,L1,.100");
                Assert.True(datafeed.UpdateDatabase());
                writeFeeds(league, "Division,Team,W,STK,PCT", "Eastern Division,Rock,8,W3,.727", "Eastern Division,Bandits,5,L1,.500");
                Assert.True(datafeed.UpdateDatabase());

                Datafeed reopened = new Datafeed("NLL");
                Assert.Equal(3, reopened.Standings.Rows.Count);
                DataRow rock = find(reopened.Standings, "Division", "Team", "Eastern", "Rock");
                Assert.Equal(8, rock["W"]);
                Assert.Equal("W3", rock["STK"]);
                Assert.Equal(0.727f, rock["PCT"]);
                // The adapter's schema fill turns auto-increment columns into int.
                Assert.IsType<int>(rock["ID"]);
                Assert.Equal(1, find(reopened.Standings, "Division", "Team", "Western", "Rock")["W"]);
                Assert.NotNull(find(reopened.Standings, "Division", "Team", "Eastern", "Bandits"));

                DataRow player = find(reopened.PlayerStats, "Team", "Name", "Rock", "John Smith");
                Assert.Equal(35, player["PTS"]);
                Assert.Equal(3.5f, player["PTG"]);
                Assert.Equal(true, player["Rookie"]);
                Assert.Equal(0.8f, find(reopened.GoalieStats, "Team", "Name", "Rock", "Mike Poulin")["SVPCT"]);
            }
        }

        [Fact]
        public void UpdateDatabase_WithAFileMissing_ShowsTheMessageAndChangesNothing()
        {
            using (TestLeague league = new TestLeague())
            {
                Datafeed datafeed = league.Start();
                writeFeeds(league, "Division,Team", "East,Rock");
                File.Delete(Globals.GoalieStatsFN);

                string strMessage = null;
                // UpdateDatabase shows a modal message and waits. The WinForms timer ticks in that
                // modal loop, keeps the first modal form's title and closes it so the call
                // returns.
                Timer timer = new Timer();
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (!form.Modal) continue;
                        strMessage = form.Text;
                        form.Close();
                        timer.Stop();
                        break;
                    }
                };
                timer.Start();
                Assert.False(datafeed.UpdateDatabase());

                Assert.Equal("Datafeed UpdateDatabase", strMessage);
                // Even the player feed, which was present, is not saved.
                Assert.Equal(0, new Datafeed("NLL").PlayerStats.Rows.Count);
            }
        }

        [Fact]
        public void UpdateDatabase_SkipsAndLogsAHeaderWithoutAKeyColumn_ReadingShortLinesAsDefaults()
        {
            using (TestLeague league = new TestLeague())
            {
                Datafeed datafeed = league.Start();
                // The header has Club in place of Team, so standings are skipped with a log line.
                writeFeeds(league, "Division,Club,W", "East,Rock,7");
                league.Write("player-stats.csv", "Team,Name,Num,G", "Rock,John Smith,12,20", "Rock,John Smith,13", "Rock");
                Assert.True(datafeed.UpdateDatabase());

                Assert.Equal(0, datafeed.Standings.Rows.Count);
                Assert.Contains("Column 'Team' is missing", league.ErrorLog());
                Assert.Contains("The 'G' field is missing in on line 3", league.ErrorLog());
                DataRow player = find(datafeed.PlayerStats, "Team", "Name", "Rock", "John Smith");
                Assert.Equal(1, datafeed.PlayerStats.Rows.Count);
                Assert.Equal(13, player["Num"]);
                Assert.Equal(0, player["G"]);
            }
        }

        [Fact]
        public void UpdateDatabase_ReadsAColumnRenamedInTheWorkingFoldersIni()
        {
            using (TestLeague league = new TestLeague())
            {
                Datafeed datafeed = league.Start();
                // Under [Column Names], Team=Club lets the Club column fill Team, where the
                // previous test skipped the table.
                File.WriteAllLines(Path.Combine(league.Root, Globals.StandingsINI), new[] { "[Column Names]", "Team=Club" });
                writeFeeds(league, "Division,Club,W", "East,Rock,7");
                Assert.True(datafeed.UpdateDatabase());

                Assert.Equal(7, find(datafeed.Standings, "Division", "Team", "East", "Rock")["W"]);
            }
        }

        [Fact]
        public void UpdateDatabaseXml_ImportsPlayersGoaliesAndStandings_FoldingTotalsIntoThePlayersRow()
        {
            using (TestLeague league = new TestLeague())
            {
                Datafeed datafeed = league.Start();
                // The "(total)" entry folds into the plain "Pat Lee" row: its 9 goals replace 3
                // and its 1.5 fills PTG, leaving one player row.
                league.Write("playerstats.xml", "<stats><team><name>Rock</name>",
                    "<player><name>Pat Lee</name><goals>3</goals></player>",
                    "<player><name>Pat Lee (total)</name><goals>9</goals><points_per_game>1.5</points_per_game></player>",
                    "<goalie><name>Mike Poulin</name><wins>7</wins></goalie>",
                    "</team></stats>");
                league.Write("leaguestats.xml", "<LeagueStats><Division><DivisionName>Eastern Division</DivisionName>",
                    "<Team><TeamName>Rock</TeamName><Wins>7</Wins><Points>14</Points></Team>",
                    "</Division></LeagueStats>");
                Assert.True(datafeed.UpdateDatabaseXml());

                Datafeed reopened = new Datafeed("NLL");
                Assert.Equal(1, reopened.PlayerStats.Rows.Count);
                DataRow player = find(reopened.PlayerStats, "Team", "Name", "Rock", "Pat Lee");
                Assert.Equal(9, player["G"]);
                Assert.Equal(1.5f, player["PTG"]);
                Assert.Equal(7, find(reopened.GoalieStats, "Team", "Name", "Rock", "Mike Poulin")["W"]);
                Assert.Equal(14, find(reopened.Standings, "Division", "Team", "Eastern", "Rock")["PTS"]);
            }
        }

        [Fact]
        public void UpdateStandings_SavesAddedChangedAndDeletedRows_AndFlagsTheChange()
        {
            using (TestLeague league = new TestLeague())
            {
                Datafeed datafeed = league.Start();
                string strError = string.Empty;
                TestLeague.AddTeams(datafeed, "Rock", "Bandits");
                Assert.True(datafeed.UpdateStandings(ref strError));
                Assert.True(datafeed.StandingsChanged());
                datafeed.AcceptStandingsChanges();
                Assert.False(datafeed.StandingsChanged());

                // Sorted by team, rows[0] is Bandits and rows[1] is Rock. Bandits gets a city and
                // Rock is deleted.
                DataRow[] rows = datafeed.Standings.Select("", "Team");
                rows[0]["City"] = "Buffalo";
                rows[1].Delete();
                Assert.True(datafeed.UpdateStandings(ref strError));

                DataTable saved = new Datafeed("NLL").Standings;
                Assert.Equal(1, saved.Rows.Count);
                Assert.Equal("Buffalo", saved.Rows[0]["City"]);
                // The unchanged ID shows the edit was saved as an update of the existing row.
                Assert.Equal(rows[0]["ID"], saved.Rows[0]["ID"]);
            }
        }
    }
}
