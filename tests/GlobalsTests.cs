/*
 * Tests the static Globals settings: the init preferences file in the system data folder, the
 * per-league preferences round trip, and the league folders and feed file names made from the
 * league path. The init preferences file is written with defaults when it is absent, then reparsed
 * after hand edits, including values it does not recognise. Each test runs inside a TestLeague, so
 * every file lands in a temporary folder. Globals is shared static state, so the tests set the
 * values they change back before they leave.
 */
using System.IO;
using MineRia;
using SciCom.PortController;
using Xunit;

namespace Tests
{
    public class GlobalsTests
    {
        [Fact]
        public void ReadInitPreferences_WritesDefaultsWhenMissing_ThenReadsEditedValues()
        {
            using (TestLeague league = new TestLeague())
            {
                string strFile = Utils.SystemDataFolder() + Globals.SettingsFile;
                // Port is set before the first read so the test can check that the newly written
                // file carries the in-memory value, 65100.
                Globals.Port = 65100;
                // The fixture's folder is new, so there is no settings file yet; the assertions
                // below expect this read to have created one with defaults.
                Globals.ReadInitPreferences();
                string strText = File.ReadAllText(strFile);
                Assert.Contains("League=NLL", strText);
                Assert.Contains("Port=65100", strText);
                Assert.Contains("Parity=None", strText);

                // Editing the file as text makes the next read parse hand-entered values: "1.5"
                // stop bits and "Mark" parity must map to the enum members asserted below.
                File.WriteAllText(strFile, strText.Replace("League=NLL", "League=OHL").Replace("Port=65100", "Port=5000")
                    .Replace("StopBits=1", "StopBits=1.5").Replace("Parity=None", "Parity=Mark").Replace("Manual Scores=False", "Manual Scores=True"));
                Globals.ReadInitPreferences();
                Assert.Equal("OHL", Globals.League);
                Assert.Equal(5000, Globals.Port);
                Assert.Equal(StopBitsValue.onePointFive, Globals.AutoPilotStopBits);
                Assert.Equal(ParityValue.mark, Globals.AutoPilotParity);
                Assert.True(Globals.AutoPilotManualScores);

                // The values are written, then overwritten in memory, so the following read can
                // only pass by taking them back from the file.
                Globals.AutoPilotStopBits = StopBitsValue.two;
                Globals.AutoPilotParity = ParityValue.space;
                Globals.WriteInitPreferences();
                Globals.AutoPilotStopBits = StopBitsValue.one;
                Globals.AutoPilotParity = ParityValue.none;
                Globals.ReadInitPreferences();
                Assert.Equal(StopBitsValue.two, Globals.AutoPilotStopBits);
                Assert.Equal(ParityValue.space, Globals.AutoPilotParity);

                strText = File.ReadAllText(strFile);
                // "3" is no stop-bits value, and lower-case "space" differs from the written
                // "Space"; the read is expected to fall back to one stop bit and no parity rather
                // than keep the previous two and space.
                File.WriteAllText(strFile, strText.Replace("StopBits=2", "StopBits=3").Replace("Parity=Space", "Parity=space"));
                Globals.ReadInitPreferences();
                Assert.Equal(StopBitsValue.one, Globals.AutoPilotStopBits);
                Assert.Equal(ParityValue.none, Globals.AutoPilotParity);
                // Set back so later tests sharing the static Globals don't start with manual
                // scores on.
                Globals.AutoPilotManualScores = false;
            }
        }

        [Fact]
        public void WritePreferences_ThenReadPreferences_RoundTripsTheLeagueSettings()
        {
            using (TestLeague league = new TestLeague())
            {
                // Preferences are stored under LeaguePath, so pointing it at the temporary root
                // keeps the file inside the fixture.
                Globals.LeaguePath = league.Root + "/";
                Globals.VTeam = "Rock";
                Globals.ClockCountUpWanted = true;
                Globals.ShotClockDuration = 24;
                Globals.ShotClockShow10sOn = 2.5;
                Globals.PowerPlaySponsorON = false;
                Globals.WritePreferences();

                // Each value is changed before reading so the read must restore it; ClockCountUp
                // is cleared too because the read of a true ClockCountUpWanted is expected to set
                // ClockCountUp.
                Globals.VTeam = string.Empty;
                Globals.ClockCountUp = Globals.ClockCountUpWanted = false;
                Globals.ShotClockDuration = 30;
                Globals.ShotClockShow10sOn = 5;
                Globals.PowerPlaySponsorON = true;
                Globals.ReadPreferences();

                Assert.Equal("Rock", Globals.VTeam);
                Assert.True(Globals.ClockCountUp);
                Assert.Equal(24, Globals.ShotClockDuration);
                Assert.Equal(2.5, Globals.ShotClockShow10sOn);
                Assert.False(Globals.PowerPlaySponsorON);
                // Puts back the values the other tests rely on, since Globals outlives this test.
                Globals.VTeam = string.Empty;
                Globals.ClockCountUp = Globals.ClockCountUpWanted = false;
                Globals.ShotClockDuration = 30;
                Globals.ShotClockShow10sOn = 5;
                Globals.PowerPlaySponsorON = true;
            }
        }

        [Fact]
        public void InitLeaguePaths_MakesTheLeagueFoldersAndPrefixesTheFeedFiles()
        {
            using (TestLeague league = new TestLeague())
            {
                // InitLeaguePaths is expected to create the three image folders and prefix
                // LeaguePath onto the bare feed file names that TestLeague set, e.g.
                // "player-stats.csv".
                Globals.LeaguePath = Globals.LeaguesFolder + Globals.League + @"\";
                Globals.InitLeaguePaths();

                Assert.True(Directory.Exists(Globals.HeadshotsPath));
                Assert.True(Directory.Exists(Globals.LogosPath));
                Assert.True(Directory.Exists(Globals.SponsorsPath));
                Assert.Equal(Globals.LeaguePath + "player-stats.csv", Globals.PlayerStatsFN);
            }
        }
    }
}
