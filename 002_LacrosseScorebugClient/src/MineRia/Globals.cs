/*
 * Holds the client's application-wide settings as static fields, and loads and saves them from two
 * INI files that share the name in SettingsFile. The machine-level file lives in the system data
 * folder and holds the network address, the league selection and the serial-port (AutoPilot)
 * options. The league-level file lives under LeaguePath and holds display, clock and shot clock
 * options. Both readers pass each field's current value as the fallback, so the initialisers at
 * the bottom act as defaults. LeaguePath must be assigned before InitLeaguePaths and
 * ReadPreferences run, because both build their paths from it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Xml.XPath;
using SciCom.PortController;

namespace MineRia
{
    public class Globals
    {
        #region public, static database fields
        /// <summary>
        /// Composite format for an OLE DB connection to a Jet database file. {0} takes the full
        /// path of one of the .mdb names below, and the connection opens read-write.
        /// </summary>
        public const string DbConnFmtString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0};Mode=ReadWrite;Persist Security Info=false";

        public const string SupportDbName = "Support.mdb";
        public const string LeagueDbName = "League.mdb";
        public const string EmptySupportDbName = "empty_Support.mdb";
        public const string EmptyLeagueDbName = "empty_League.mdb";
        #endregion


        #region AutoPilot settings
        /// <summary>
        /// Turns the INI text into the serial stop-bits value by exact string match. Anything
        /// unrecognised falls back to one stop bit, so "1.50" or an empty value both give
        /// StopBitsValue.one.
        /// </summary>
        public static StopBitsValue SetStopBits(string stopBits)
        {
            switch (stopBits)
            {
                case "1":
                    return StopBitsValue.one;
                case "1.5":
                    return StopBitsValue.onePointFive;
                case "2":
                    return StopBitsValue.two;
                default:
                    return StopBitsValue.one;
            }
        }

        /// <summary>
        /// Inverse of SetStopBits, used both when writing the INI and to form the fallback text
        /// when reading it. Any value outside the three listed maps to "1", which keeps the round
        /// trip stable.
        /// </summary>
        public static string GetStopBits(StopBitsValue stopBits)
        {
            switch (stopBits)
            {
                case StopBitsValue.one:
                    return "1";
                case StopBitsValue.onePointFive:
                    return "1.5";
                case StopBitsValue.two:
                    return "2";
                default:
                    return "1";
            }
        }
        /// <summary>
        /// Matching is case-sensitive: "Odd" gives ParityValue.odd, but "odd" or "ODD" falls
        /// through to the default and gives none.
        /// </summary>
        public static ParityValue SetParity(string parity)
        {
            switch (parity)
            {
                case "None":
                return ParityValue.none;
                case "Odd":
                return ParityValue.odd;
                case "Even":
                return ParityValue.even;
                case "Mark":
                return ParityValue.mark;
                case "Space":
                return ParityValue.space;
                default:
                return ParityValue.none;
            }
        }
        /// <summary>
        /// Produces exactly the strings SetParity accepts, so a value written here reads back
        /// unchanged.
        /// </summary>
        public static string GetParity(ParityValue parity)
        {
            switch (parity)
            {
                case ParityValue.none:
                    return "None";
                case ParityValue.odd:
                    return "Odd";
                case ParityValue.even:
                    return "Even";
                case ParityValue.mark:
                    return "Mark";
                case ParityValue.space:
                    return "Space";
                default:
                    return "None";
            }
        }
        public static bool EnableLockout = false;
        public static DateTime LockoutDate = new DateTime(2013, 1, 31); // the date we will start locking out
        #endregion

        #region app preferences
        /// <summary>
        /// Reads the machine-level settings. If the file is missing, it writes the current
        /// in-memory defaults and returns, so the fields keep their initialiser values for this
        /// run.
        /// </summary>
        public static void ReadInitPreferences()
        {
            // The folder and the file name are joined by plain concatenation, so the folder string
            // must already end with a separator.
            string strFN = Utils.SystemDataFolder() + SettingsFile;

            if (!File.Exists(strFN))
            {
                WriteInitPreferences();	// write a default one if the file does not exist
                return;
            }

            IniFile cBSinfo = new IniFile(strFN);

            IPaddress = cBSinfo.ReadValueSaveIfMissing("Network", "IP Address", IPaddress);
            Port = cBSinfo.ReadValueSaveIfMissing("Network", "Port", Port);

            League = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "League", League);
            LeaguesFolder = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "LeaguesFolder", LeaguesFolder);

            AutoPilotPortName = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Port", AutoPilotPortName);
            AutoPilotBaudRate = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "BaudRate", AutoPilotBaudRate);
            // The INI helper has no short overload here, so the value widens to int for the
            // fallback and narrows back. For example, the default 8 goes out and comes back as 8.
            AutoPilotDataBits = (short)cBSinfo.ReadValueSaveIfMissing("AutoPilot", "DataBits", (int)AutoPilotDataBits);
            // Stop bits and parity are stored as text. The current enum is converted to its string
            // to serve as the fallback, then the text read is mapped back, so unknown text resets
            // the field to the default value.
            AutoPilotStopBits = SetStopBits(cBSinfo.ReadValueSaveIfMissing("AutoPilot", "StopBits", GetStopBits(AutoPilotStopBits)));
            AutoPilotParity = SetParity(cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Parity", GetParity(AutoPilotParity)));

            // Key names differ from field names in places, such as "Manual Periods" for
            // AutoPilotManualQuarters. Any key renamed here must also be renamed in
            // WriteInitPreferences, or the value will not round-trip.
            AutoPilotManualScores = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Manual Scores", AutoPilotManualScores);
            AutoPilotManualClock = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Manual Clock", AutoPilotManualClock);
            AutoPilotManualShotClock = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Manual ShotClock", AutoPilotManualShotClock);
            AutoPilotManualQuarters = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Manual Periods", AutoPilotManualQuarters);
            AutoPilotManualPenalties = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Manual Penalties", AutoPilotManualPenalties);
            AutoPilotManualShotsOnGoal = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Manual ShotsOnGoal", AutoPilotManualShotsOnGoal);

            AutoPilotShowSec10 = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "Show 10ths of a Second", AutoPilotShowSec10);
            AutoPilotShotClockShowSec10 = cBSinfo.ReadValueSaveIfMissing("AutoPilot", "ShotClock Show 10ths of a Second", AutoPilotShotClockShowSec10);
        }

        /// <summary>
        /// Writes every field that ReadInitPreferences reads, under the same section and key names,
        /// and overwrites what is on disk with the in-memory values.
        /// </summary>
        public static void WriteInitPreferences()
        {
            IniFile cBSinfo = new IniFile(Utils.SystemDataFolder() + SettingsFile);

            cBSinfo.WriteValue("Network", "IP Address", IPaddress);
            cBSinfo.WriteValue("Network", "Port", Port.ToString());
            cBSinfo.WriteValue("Lacrosse", "League", League);
            cBSinfo.WriteValue("Lacrosse", "LeaguesFolder", LeaguesFolder);
            cBSinfo.WriteValue("AutoPilot", "Port", AutoPilotPortName);
            cBSinfo.WriteValue("AutoPilot", "BaudRate", AutoPilotBaudRate.ToString());
            cBSinfo.WriteValue("AutoPilot", "DataBits", AutoPilotDataBits.ToString());
            cBSinfo.WriteValue("AutoPilot", "StopBits", GetStopBits(AutoPilotStopBits));
            cBSinfo.WriteValue("AutoPilot", "Parity", GetParity(AutoPilotParity));
            cBSinfo.WriteValue("AutoPilot", "Manual Scores", AutoPilotManualScores);
            cBSinfo.WriteValue("AutoPilot", "Manual Clock", AutoPilotManualClock);
            cBSinfo.WriteValue("AutoPilot", "Manual ShotClock", AutoPilotManualShotClock);
            cBSinfo.WriteValue("AutoPilot", "Manual Periods", AutoPilotManualQuarters);
            cBSinfo.WriteValue("AutoPilot", "Manual Penalties", AutoPilotManualPenalties);
            cBSinfo.WriteValue("AutoPilot", "Manual ShotsOnGoal", AutoPilotManualShotsOnGoal);

            cBSinfo.WriteValue("AutoPilot", "Show 10ths of a Second", AutoPilotShowSec10);
            cBSinfo.WriteValue("AutoPilot", "ShotClock Show 10ths of a Second", AutoPilotShotClockShowSec10);
        }
        #endregion

        #region League settings
        // Folder to Headshots must be created before use
        public static string GetHeadshotsPath(string strLeague)
        {
            // Built by string concatenation, so LeaguesFolder must end with a backslash. With
            // league "East", the result is LeaguesFolder + "East\Headshots\", which has a trailing
            // separator so callers can append a file name directly.
            return LeaguesFolder + strLeague + @"\Headshots" + @"\";
        }

        public static string GetLeagueLogosPath(string strLeague)
        {
            return LeaguesFolder + strLeague + @"\Logos" + @"\";
        }

        public static string GetSponsorsPath(string strLeague)
        {
            return LeaguesFolder + strLeague + @"\Sponsors" + @"\";
        }

        /// <summary>
        /// Makes sure the league folder and its three media subfolders exist. Failures are written
        /// to the error log rather than thrown, so callers continue even when a folder could not be
        /// made.
        /// </summary>
        public static void CreateLeaguePaths(string strLeague)
        {
            // Path.Combine is used here while the subfolder getters concatenate. The two give the
            // same prefix as long as LeaguesFolder ends with a backslash.
            string path = Path.Combine(LeaguesFolder, strLeague);

            try
            {
                // The three subfolders are created only inside this branch. They are made only
                // when the league folder itself did not already exist.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);

                    path = GetHeadshotsPath(strLeague);
                    // Each subfolder has its own try block, so a failure on one is logged and the
                    // remaining subfolders are still attempted.
                    try
                    {
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                    }
                    catch(Exception ex)
                    {
                        ErrorLog.Log(ErrorLogType.MyError, "Unable to create Headshots folder for the '" + strLeague + "'. Reason: " + ex.Message);
                    }

                    path = GetLeagueLogosPath(strLeague);
                    try
                    {
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Log(ErrorLogType.MyError, "Unable to create League Logos folder for the '" + strLeague + "'. Reason: " + ex.Message);
                    }

                    path = GetSponsorsPath(strLeague);
                    try
                    {
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Log(ErrorLogType.MyError, "Unable to create Sponsors folder for the '" + strLeague + "'. Reason: " + ex.Message);
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.MyError, "Unable to create League folder for the '" + strLeague + "'. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Turns the bare data-file names into full paths by prefixing the current values with
        /// LeaguePath. Calling it a second time would prefix them again, so it relies on running
        /// once after LeaguePath is set. The CSV and XML names have no leading separator, so
        /// LeaguePath needs a trailing one for those. ControllersFile starts with a backslash.
        /// </summary>
        public static void InitLeaguePaths()
        {
            GoalieStatsFN = LeaguePath + GoalieStatsFN;
            PlayerStatsFN = LeaguePath + PlayerStatsFN;
            StandingsFN = LeaguePath + StandingsFN;
            PlayerStatsXmlFN = LeaguePath + PlayerStatsXmlFN;
            LeagueStatsXmlFN = LeaguePath + LeagueStatsXmlFN;
            ControllersFile = LeaguePath + ControllersFile;

            // The media folders come from LeaguesFolder and League rather than from LeaguePath,
            // and CreateLeaguePaths then creates them on disk if the league folder is new.
            HeadshotsPath = GetHeadshotsPath(League);
            LogosPath = GetLeagueLogosPath(League);
            SponsorsPath = GetSponsorsPath(League);
            CreateLeaguePaths(League);
        }

        /// <summary>
        /// Reads the league-level settings from a file with the same name as the machine-level one,
        /// but located under LeaguePath. As with ReadInitPreferences, a missing file is written out
        /// with the current defaults and nothing is read.
        /// </summary>
        public static void ReadPreferences()
        {
            string strFN = LeaguePath + SettingsFile;

            if (!File.Exists(strFN))
            {
                WritePreferences();	// write a default one if the file does not exist
                return;
            }

            IniFile cBSinfo = new IniFile(strFN);

            AnimateOff = cBSinfo.ReadValueSaveIfMissing("Output", "AnimateOff", AnimateOff);
            AutoStartClockOnScoreBugOn = cBSinfo.ReadValueSaveIfMissing("Output", "AutoStartClockOnScoreBugOn", AutoStartClockOnScoreBugOn);

            ClockCountUp = cBSinfo.ReadValueSaveIfMissing("Clock", "CountUp", ClockCountUp);
            // The loaded value is kept twice. ClockCountUp can change while running, but
            // WritePreferences saves ClockCountUpWanted, so only the wanted value persists.
            ClockCountUpWanted = ClockCountUp;

            VTeam = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "Visitor Team", VTeam);
            HTeam = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "Home Team", HTeam);

            BigScoreTitle = cBSinfo.ReadValueSaveIfMissing("BigScore", "Title", BigScoreTitle);

            PPAutoShowStats = cBSinfo.ReadValueSaveIfMissing("Power Play", "AutoShowStats", PPAutoShowStats);

            // These use ReadValue rather than ReadValueSaveIfMissing, and WritePreferences does
            // not write them, so they come only from entries added to the file by hand. When
            // present, they replace the paths InitLeaguePaths built, so the order of those two
            // calls decides which value wins.
            GoalieStatsFN = cBSinfo.ReadValue("Datafeed", "Goalie Stats", GoalieStatsFN);
            PlayerStatsFN = cBSinfo.ReadValue("Datafeed", "Player Stats", PlayerStatsFN);
            StandingsFN = cBSinfo.ReadValue("Datafeed", "Standings", StandingsFN);
            
            LeagueLogoFN = cBSinfo.ReadValue("League", "LogoFN", LeagueLogoFN);

            ShowFinal = cBSinfo.ReadValueSaveIfMissing("Final", "Show", ShowFinal);

            PowerPlaySponsorON = cBSinfo.ReadValueSaveIfMissing("Power Play Sponsor", "Enabled", PowerPlaySponsorON);
            PowerPlaySponsorFile = cBSinfo.ReadValueSaveIfMissing("Power Play Sponsor", "File", PowerPlaySponsorFile);
            
            ShotClockUsePrefix = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Show Prefix", ShotClockUsePrefix);
            ShotClockPrefix = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Prefix", ShotClockPrefix);
            ShotClockDuration = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Duration", ShotClockDuration);
            ShotClockReset1 = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Reset1 Seconds", ShotClockReset1);
            ShotClockReset2 = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Reset2 Seconds", ShotClockReset2);
            ShotClockShow10s = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Show 10ths of Second", ShotClockShow10s);
            ShotClockShow10sOn = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Show 10ths On Count", ShotClockShow10sOn);
            ShotClockAutoStartOnShow = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Auto Start on Show", ShotClockAutoStartOnShow);
            ShotClockAutoStopOnHide = cBSinfo.ReadValueSaveIfMissing("Lacrosse", "ShotClock Auto Stop on Hide", ShotClockAutoStopOnHide);
        }

        /// <summary>
        /// Writes the league-level settings under the same section and key names that
        /// ReadPreferences uses. The Datafeed file names and LeagueLogoFN are not part of what it
        /// saves.
        /// </summary>
        public static void WritePreferences()
        {
            IniFile cBSinfo = new IniFile(LeaguePath + SettingsFile);

            cBSinfo.WriteValue("Output", "AnimateOff", AnimateOff);
            cBSinfo.WriteValue("Output", "AutoStartClockOnScoreBugOn", AutoStartClockOnScoreBugOn);
            // Saves the wanted clock direction, not the live ClockCountUp value.
            cBSinfo.WriteValue("Clock", "CountUp", ClockCountUpWanted);

            cBSinfo.WriteValue("Lacrosse", "Visitor Team", VTeam);
            cBSinfo.WriteValue("Lacrosse", "Home Team", HTeam);

            cBSinfo.WriteValue("BigScore", "Title", BigScoreTitle);

            cBSinfo.WriteValue("Power Play", "AutoShowStats", PPAutoShowStats);

            cBSinfo.WriteValue("Final", "Show", ShowFinal);

            cBSinfo.WriteValue("Power Play Sponsor", "Enabled", PowerPlaySponsorON);
            cBSinfo.WriteValue("Power Play Sponsor", "File", PowerPlaySponsorFile);

            cBSinfo.WriteValue("Lacrosse", "ShotClock Show Prefix", ShotClockUsePrefix);
            cBSinfo.WriteValue("Lacrosse", "ShotClock Prefix", ShotClockPrefix);
            cBSinfo.WriteValue("Lacrosse", "ShotClock Duration", ShotClockDuration);
            cBSinfo.WriteValue("Lacrosse", "ShotClock Reset1 Seconds", ShotClockReset1);
            cBSinfo.WriteValue("Lacrosse", "ShotClock Reset2 Seconds", ShotClockReset2);
            cBSinfo.WriteValue("Lacrosse", "ShotClock Show 10ths of Second", ShotClockShow10s);
            cBSinfo.WriteValue("Lacrosse", "ShotClock Show 10ths On Count", ShotClockShow10sOn);
            cBSinfo.WriteValue("Lacrosse", "ShotClock Auto Start on Show", ShotClockAutoStartOnShow);
            cBSinfo.WriteValue("Lacrosse", "ShotClock Auto Stop on Hide", ShotClockAutoStopOnHide);
        }
        #endregion

        #region public, static controller and datafeed fields
        /// <summary>
        /// These initialisers are the defaults. They are written out when a settings file is
        /// missing, and used as fallbacks for any key absent from an existing file.
        /// </summary>
        public static bool OfflineMode = false;
        public static bool AnimateOff = false;
        public static bool AutoStartClockOnScoreBugOn = true;
        public static string League = "NLL";
        /// <summary>
        /// Must keep its trailing backslash, because the path getters above append the league name
        /// by concatenation.
        /// </summary>
        public static string LeaguesFolder = @"C:\Scorebug Studio\Lacrosse\Leagues\";
        /// <summary>
        /// Empty until assigned. While it is empty, the league settings file and data file names
        /// resolve relative to the working directory.
        /// </summary>
        public static string LeaguePath = string.Empty;
        /// <summary>
        /// Placeholder values that InitLeaguePaths replaces with full per-league paths.
        /// </summary>
        public static string SponsorsPath = @"\Sponsors";
        public static string LogosPath = @"\Logos";
        public static string HeadshotsPath = @"\Headshots";
        public static string BaseControllersFile = @"\Controllers.txt";
        /// <summary>
        /// Starts equal to BaseControllersFile and is rewritten by InitLeaguePaths to LeaguePath +
        /// "\Controllers.txt". BaseControllersFile keeps the unprefixed value.
        /// </summary>
        public static string ControllersFile = BaseControllersFile;

        public static string ClientID = string.Empty;
        public static LacrosseRemote.ILacrosseRemote xpr = null;

        public static string IPaddress = "127.0.0.1";
        public static int Port = 65100;

        public static LacrosseScorebugClient.IDatafeed Datafeed = null;
        public static LacrosseScorebugClient.FormMain formMain = null;
        
        /// <summary>
        /// One file name is shared by the machine-level and league-level settings, and only the
        /// folder tells the two files apart.
        /// </summary>
        public static string SettingsFile = "settings.ini";
        public static List<TeamInfo> Teams = new List<TeamInfo>();
        public static List<ControllerInfo> TeamControllers = new List<ControllerInfo>();
        public static string VTeam = string.Empty;
        public static string HTeam = string.Empty;
        public static string VTeamShort = string.Empty;
        public static string HTeamShort = string.Empty;
        public static string VTeamCity = string.Empty;
        public static string HTeamCity = string.Empty;
        public static string BigScoreTitle = string.Empty;

        public static string GoalieStatsINI = "goalie-stats.ini";
        public static string PlayerStatsINI = "player-stats.ini";
        public static string StandingsINI = "standings.ini";

        /// <summary>
        /// Bare file names until InitLeaguePaths prefixes them with LeaguePath. A hand-entered
        /// Datafeed value in the league settings can then replace them.
        /// </summary>
        public static string GoalieStatsFN = "goalie-stats.csv";
        public static string PlayerStatsFN = "player-stats.csv";
        public static string StandingsFN = "standings.csv";

        public static string PlayerStatsXmlFN = "playerstats.xml";
        public static string LeagueStatsXmlFN = "leaguestats.xml";
        public static string PlayerStatsXmlUrl = "http://cluster.leaguestat.com/xml/team/ohl/-1/YOUR_FEED_KEY";

        public static string LeagueStatsXmlUrl = "http://cluster.leaguestat.com/xml/?client_code=ohl&league_code=ohl&standings=1";

        /// <summary>
        /// Both start false and are set together by ReadPreferences. See the note there on which
        /// one is saved.
        /// </summary>
        public static bool ClockCountUp = false;
        public static bool ClockCountUpWanted = false;
        public static int ShootOutShotsPerRound = 3;

        public static string LeagueLogoFN = string.Empty;

        public static bool PowerPlaySponsorON = true;
        public static string PowerPlaySponsorFile = "Gatorade.png";

        public static bool ShowFinal = false;
        public static bool ShotClockUsePrefix = true;
        public static string ShotClockPrefix = ":";
        /// <summary>
        /// Persisted under the "Lacrosse" section of the league settings. The reset keys there are
        /// labelled as seconds.
        /// </summary>
        public static int ShotClockDuration = 30;
        public static int ShotClockReset1 = 15;
        public static int ShotClockReset2 = 5;
        public static bool ShotClockShow10s = true;
        public static double ShotClockShow10sOn = 5;
        public static bool ShotClockAutoStartOnShow = false;
        public static bool ShotClockAutoStopOnHide = false;

        public static bool LogoScoreBugPPAutoShow = false;
        public static bool PPAutoShowStats = false;
        public static bool AutoPilot = false;
        public static bool AutoPilotManualClock = false;
        public static bool AutoPilotManualShotClock = false;
        public static bool AutoPilotManualPenalties = false;
        public static bool AutoPilotManualQuarters = false;
        public static bool AutoPilotManualScores = false;
        public static bool AutoPilotManualShotsOnGoal = false;
        public static bool AutoPilotShowSec10 = true;
        public static bool AutoPilotShotClockShowSec10 = true;
        public static bool AutoPilotLogPackets = false;

        /// <summary>
        /// Created when the class is first touched, so it exists before any settings are read.
        /// </summary>
        public static LacrosseController Controller = new LacrosseController();
        /// <summary>
        /// Serial defaults of COM1, 9600 baud, 8 data bits, no parity and one stop bit. They are
        /// loaded and saved through the machine-level settings file.
        /// </summary>
        public static string AutoPilotPortName = "COM1";
        public static int AutoPilotBaudRate = 9600;
        public static short AutoPilotDataBits = 8;
        public static StopBitsValue AutoPilotStopBits = StopBitsValue.one;
        public static ParityValue AutoPilotParity = ParityValue.none;
        #endregion
    }
}
