/*
 * Keeps one league's database of player stats, goalie stats and standings in step with datafeed
 * files, either comma-separated text or XML. Initialize fills three static column maps, and every
 * constructor builds its select, insert, update and delete SQL from them, so Initialize must run
 * before any instance is created. The constructor makes sure the league's database file exists by
 * copying a template, then fills three DataTables through one shared OleDb connection.
 * UpdateDatabase or UpdateDatabaseXml reads the feed files and matches each row by a group key and
 * a row key, updating the matching row or adding a new one, then pushes all pending rows through
 * the table's adapter. The Update* methods save edits made by callers and raise a per-table
 * changed flag, which the *Changed methods report until the matching Accept*Changes call clears
 * it.
 */
namespace LacrosseScorebugClient
{
    using MineRia;
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Linq;

    /// <summary>
    /// One instance serves one league, named at construction, and exposes its three live DataTables
    /// through the properties at the end of the class.
    /// </summary>
    public class Datafeed : IDatafeed
    {
        /// <summary>
        /// Each adapter serves exactly one table, and all its commands are built in the constructor
        /// from that table's static column map.
        /// </summary>
        protected OleDbDataAdapter m_adapterGoalieStats;
        protected OleDbDataAdapter m_adapterPlayerStats;
        protected OleDbDataAdapter m_adapterStandings;
        /// <summary>
        /// All three adapters share this connection. DbDataAdapter opens a closed connection for
        /// Fill or Update and closes it again afterwards, so no code here opens it.
        /// </summary>
        protected OleDbConnection m_dbConn;
        /// <summary>
        /// Holds the path of the database file the connection string points at. It starts empty and
        /// is set only after the connection string has been assigned.
        /// </summary>
        protected string m_dbFile = string.Empty;
        /// <summary>
        /// In-memory copies of the three tables. Loaders and callers edit these, and the Update*
        /// and load methods send the pending rows to the database.
        /// </summary>
        protected DataTable m_dtGoalieStats;
        protected DataTable m_dtPlayerStats;
        protected DataTable m_dtStandings;
        /// <summary>
        /// Raised by a successful Update* call and cleared only by the matching Accept*Changes
        /// method, so they tell a reader that a save happened since it last acknowledged one.
        /// </summary>
        protected bool m_bGoalieStatsChanged;
        protected bool m_bPlayerStatsChanged;
        protected bool m_bStandingsChanged;
        protected string m_strLeague = string.Empty;
        /// <summary>
        /// Shared by every instance and filled by Initialize. processStatsFields writes
        /// DatafeedIndex into these entries, so the header-to-column mapping always reflects the
        /// most recently parsed file of that kind.
        /// </summary>
        public static DbColumnInfo[] GoalieStatsColInfo;
        public static DbColumnInfo[] PlayerStatsColInfo;
        public static DbColumnInfo[] StandingsColInfo;

        /// <summary>
        /// Builds the adapter commands for all three tables, makes sure the league database file
        /// exists, points the connection at it and fills the tables. Any failure is logged rather
        /// than thrown, which can leave the tables empty. Reads the static column arrays, so
        /// Initialize must have run first, or formAdapterSelectString fails on a null array.
        /// </summary>
        public Datafeed(string strLeague)
        {
            this.m_strLeague = strLeague;
            this.m_dbConn = new OleDbConnection();
            this.m_adapterPlayerStats = new OleDbDataAdapter();
            // AddWithKey makes Fill bring key information along with the columns. Without it, the
            // empty table would get columns only.
            this.m_adapterPlayerStats.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            this.m_dtPlayerStats = new DataTable();
            // The column order is ID, then the map's DbName values in array order, and the insert
            // and update text follows the same order.
            this.m_adapterPlayerStats.SelectCommand = new OleDbCommand("SELECT " + this.formAdapterSelectString(PlayerStatsColInfo) + " FROM PlayerStats", this.m_dbConn);
            string strSql = "INSERT INTO PlayerStats " + this.formAdapterInsertString(PlayerStatsColInfo);
            this.m_adapterPlayerStats.InsertCommand = new OleDbCommand(strSql, this.m_dbConn);
            // OleDb binds parameters by position, not by name, so they are added in exactly the
            // order formAdapterInsertString writes its placeholders: @ID first, then each column
            // in array order.
            this.m_adapterPlayerStats.InsertCommand.Parameters.Add("@ID", OleDbType.Integer, 1, "ID");
            for (int i = 0; i < PlayerStatsColInfo.Length; i++)
            {
                string strDbName = PlayerStatsColInfo[i].DbName;
                this.m_adapterPlayerStats.InsertCommand.Parameters.Add("@" + strDbName, PlayerStatsColInfo[i].DbType, PlayerStatsColInfo[i].DbSize, strDbName);
            }
            // The SET list comes first and the WHERE placeholder last, which is why @oldID is
            // added after the column loop.
            strSql = "UPDATE PlayerStats SET " + this.formAdapterUpdateString(PlayerStatsColInfo) + " WHERE ID=@oldID";
            this.m_adapterPlayerStats.UpdateCommand = new OleDbCommand(strSql, this.m_dbConn);
            for (int i = 0; i < PlayerStatsColInfo.Length; i++)
            {
                string strDbName = PlayerStatsColInfo[i].DbName;
                this.m_adapterPlayerStats.UpdateCommand.Parameters.Add("@" + strDbName, PlayerStatsColInfo[i].DbType, PlayerStatsColInfo[i].DbSize, strDbName);
            }
            // The Original version makes the WHERE clause match the ID the row had when it was
            // loaded, even if the current ID value was edited.
            this.m_adapterPlayerStats.UpdateCommand.Parameters.Add("@oldID", OleDbType.Integer, 1, "ID").SourceVersion = DataRowVersion.Original;
            strSql = "DELETE FROM PlayerStats WHERE ID=@ID";
            this.m_adapterPlayerStats.DeleteCommand = new OleDbCommand(strSql, this.m_dbConn);
            // Deleted rows have no current version, so the key must come from the Original
            // version.
            this.m_adapterPlayerStats.DeleteCommand.Parameters.Add("@ID", OleDbType.Integer, 1, "ID").SourceVersion = DataRowVersion.Original;
            this.m_adapterGoalieStats = new OleDbDataAdapter();
            this.m_adapterGoalieStats.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            this.m_dtGoalieStats = new DataTable();
            this.m_adapterGoalieStats.SelectCommand = new OleDbCommand("SELECT " + this.formAdapterSelectString(GoalieStatsColInfo) + " FROM GoalieStats", this.m_dbConn);
            strSql = "INSERT INTO GoalieStats " + this.formAdapterInsertString(GoalieStatsColInfo);
            this.m_adapterGoalieStats.InsertCommand = new OleDbCommand(strSql, this.m_dbConn);
            this.m_adapterGoalieStats.InsertCommand.Parameters.Add("@ID", OleDbType.Integer, 1, "ID");
            for (int i = 0; i < GoalieStatsColInfo.Length; i++)
            {
                string strDbName = GoalieStatsColInfo[i].DbName;
                this.m_adapterGoalieStats.InsertCommand.Parameters.Add("@" + strDbName, GoalieStatsColInfo[i].DbType, GoalieStatsColInfo[i].DbSize, strDbName);
            }
            strSql = "UPDATE GoalieStats SET " + this.formAdapterUpdateString(GoalieStatsColInfo) + " WHERE ID=@oldID";
            this.m_adapterGoalieStats.UpdateCommand = new OleDbCommand(strSql, this.m_dbConn);
            for (int i = 0; i < GoalieStatsColInfo.Length; i++)
            {
                string strDbName = GoalieStatsColInfo[i].DbName;
                this.m_adapterGoalieStats.UpdateCommand.Parameters.Add("@" + strDbName, GoalieStatsColInfo[i].DbType, GoalieStatsColInfo[i].DbSize, strDbName);
            }
            this.m_adapterGoalieStats.UpdateCommand.Parameters.Add("@oldID", OleDbType.Integer, 1, "ID").SourceVersion = DataRowVersion.Original;
            strSql = "DELETE FROM GoalieStats WHERE ID=@ID";
            this.m_adapterGoalieStats.DeleteCommand = new OleDbCommand(strSql, this.m_dbConn);
            this.m_adapterGoalieStats.DeleteCommand.Parameters.Add("@ID", OleDbType.Integer, 1, "ID").SourceVersion = DataRowVersion.Original;
            this.m_adapterStandings = new OleDbDataAdapter();
            this.m_adapterStandings.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            this.m_dtStandings = new DataTable();
            this.m_adapterStandings.SelectCommand = new OleDbCommand("SELECT " + this.formAdapterSelectString(StandingsColInfo) + " FROM Standings", this.m_dbConn);
            strSql = "INSERT INTO Standings " + this.formAdapterInsertString(StandingsColInfo);
            this.m_adapterStandings.InsertCommand = new OleDbCommand(strSql, this.m_dbConn);
            this.m_adapterStandings.InsertCommand.Parameters.Add("@ID", OleDbType.Integer, 1, "ID");
            for (int i = 0; i < StandingsColInfo.Length; i++)
            {
                string strDbName = StandingsColInfo[i].DbName;
                this.m_adapterStandings.InsertCommand.Parameters.Add("@" + strDbName, StandingsColInfo[i].DbType, StandingsColInfo[i].DbSize, strDbName);
            }
            strSql = "UPDATE Standings SET " + this.formAdapterUpdateString(StandingsColInfo) + " WHERE ID=@oldID";
            this.m_adapterStandings.UpdateCommand = new OleDbCommand(strSql, this.m_dbConn);
            for (int i = 0; i < StandingsColInfo.Length; i++)
            {
                string strDbName = StandingsColInfo[i].DbName;
                this.m_adapterStandings.UpdateCommand.Parameters.Add("@" + strDbName, StandingsColInfo[i].DbType, StandingsColInfo[i].DbSize, strDbName);
            }
            this.m_adapterStandings.UpdateCommand.Parameters.Add("@oldID", OleDbType.Integer, 1, "ID").SourceVersion = DataRowVersion.Original;
            strSql = "DELETE FROM Standings WHERE ID=@ID";
            this.m_adapterStandings.DeleteCommand = new OleDbCommand(strSql, this.m_dbConn);
            this.m_adapterStandings.DeleteCommand.Parameters.Add("@ID", OleDbType.Integer, 1, "ID").SourceVersion = DataRowVersion.Original;
            // The path is formed as LeaguesFolder + league + backslash + LeagueDbName, so
            // LeaguesFolder must already end in a separator.
            string strLeagueFolder = Globals.LeaguesFolder + this.m_strLeague + @"\";
            string strDbFile = strLeagueFolder + Globals.LeagueDbName;
            // m_dbFile is still empty here and strDbFile always contains a backslash, so this
            // branch always runs during construction.
            if (string.Compare(strDbFile, this.m_dbFile) != 0)
            {
                if (!File.Exists(strDbFile))
                {
                    try
                    {
                        if (!Directory.Exists(strLeagueFolder))
                        {
                            Directory.CreateDirectory(strLeagueFolder);
                        }
                        // A league with no database yet gets a copy of the empty template from the
                        // application folder, and its folder is created first if needed.
                        File.Copy(Application.StartupPath + @"\" + Globals.EmptyLeagueDbName, strDbFile);
                    }
                    catch (Exception ex)
                    {
                        ErrorLog.Log(ErrorLogType.Error, "Datafeed: Failed to copy empty_League.mdb file to League.mdb for League '" + this.m_strLeague + "'. Reason: " + ex.Message);
                        // Returning here leaves the connection string unset and skips every Fill,
                        // so the instance has three empty tables with no columns.
                        return;
                    }
                }
                string strConnString = string.Format(Globals.DbConnFmtString, strDbFile);
                try
                {
                    // Changing ConnectionString on an open OleDbConnection throws, so an open
                    // connection is closed first.
                    if (this.m_dbConn.State == ConnectionState.Open)
                    {
                        this.m_dbConn.Close();
                    }
                    this.m_dbConn.ConnectionString = strConnString;
                }
                catch (Exception ex)
                {
                    ErrorLog.Log(ErrorLogType.Error, "Datafeed: Failed to connect to " + this.m_strLeague + ".mdb. Reason: " + ex.Message);
                    return;
                }
                // Recorded only after the connection string was accepted, so m_dbFile never names
                // a file the connection does not point at.
                this.m_dbFile = strDbFile;
            }
            try
            {
                // Each Fill opens and closes the shared connection itself. The tables start empty,
                // so Fill also creates their columns from the SELECT.
                this.m_adapterPlayerStats.Fill(this.m_dtPlayerStats);
                // This must follow Fill, because the ID column does not exist until Fill creates
                // it. Rows added later by the loaders then get local ID values, which the insert
                // command sends explicitly as @ID.
                this.m_dtPlayerStats.Columns["ID"].AutoIncrement = true;
                this.m_adapterGoalieStats.Fill(this.m_dtGoalieStats);
                this.m_dtGoalieStats.Columns["ID"].AutoIncrement = true;
                this.m_adapterStandings.Fill(this.m_dtStandings);
                this.m_dtStandings.Columns["ID"].AutoIncrement = true;
            }
            catch (Exception ex)
            {
                // A failure in any Fill is only logged, and tables after the failing one stay
                // unfilled.
                ErrorLog.Log(ErrorLogType.Error, "Datafeed: Unable to load databases from " + this.m_strLeague + ".mdb. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Defines the column maps for standings (17 entries), player stats (30) and goalie stats
        /// (24). The array sizes must equal the number of entries written, or an entry is left null
        /// or the index runs past the end. In every map, entry 0 is the group key and entry 1 is
        /// the row key that the loaders match rows on.
        /// </summary>
        public static void Initialize()
        {
            // num1 counts the entries as they are added, and num1 + 1 passes a 1-based position to
            // each entry.
            StandingsColInfo = new DbColumnInfo[17];
            int num1 = 0;
            // Division and Team are entries 0 and 1, so standings rows are matched by division and
            // team. The XML path Division/DivisionName means the value is read from a DivisionName
            // child of each Division element.
            StandingsColInfo[num1] = new DbColumnInfo("Division", "Division", "", num1 + 1, "Division Name", OleDbType.VarChar, 255, "Division/DivisionName");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("Team", "Team", "", num1 + 1, "Team Name", OleDbType.VarChar, 255, "Team/TeamName");
            num1++;
            // Entries whose last argument is empty have no XML tag, so the XML loaders never write
            // them and they keep whatever value the row already has.
            StandingsColInfo[num1] = new DbColumnInfo("City", "", "", num1 + 1, "City", OleDbType.VarChar, 255, "");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("ShortName", "", "Code", num1 + 1, "Team Code", OleDbType.VarChar, 255, "");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("Conference", "", "", num1 + 1, "Conference", OleDbType.VarChar, 255, "");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("GP", "GP", "", num1 + 1, "Games Played", OleDbType.Integer, 1, "GamesPlayed");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("W", "W", "", num1 + 1, "Wins", OleDbType.Integer, 1, "Wins");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("L", "L", "", num1 + 1, "Losses", OleDbType.Integer, 1, "Losses");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("T", "", "", num1 + 1, "Ties", OleDbType.Integer, 1, "Ties");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("OTL", "OTL", "", num1 + 1, "Over time Losses", OleDbType.Integer, 1, "OvertimeLosses");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("SL", "SL", "", num1 + 1, "Shootout Losses", OleDbType.Integer, 1, "ShootoutLosses");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("GF", "GF", "", num1 + 1, "Goals For", OleDbType.Integer, 1, "GoalsFor");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("GA", "GA", "", num1 + 1, "Goals Against", OleDbType.Integer, 1, "GoalsAgainst");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("STK", "STK", "", num1 + 1, "Winning Streak", OleDbType.VarChar, 255, "");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("P10", "P10", "", num1 + 1, "Last 10 Games", OleDbType.VarChar, 255, "");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("PTS", "PTS", "", num1 + 1, "Points", OleDbType.Integer, 1, "Points");
            num1++;
            StandingsColInfo[num1] = new DbColumnInfo("PCT", "PCT", "Win%", num1 + 1, "Winning Percentage", OleDbType.Single, 1, "");
            // Team and Name are the key pair for player rows. In XML, players are found under each
            // team element, and each player's name is read from a name child of its player
            // element.
            PlayerStatsColInfo = new DbColumnInfo[30];
            num1 = 0;
            PlayerStatsColInfo[num1] = new DbColumnInfo("Team", "Team", "", num1 + 1, "Team Name", OleDbType.VarChar, 255, "team/name");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("Name", "Name", "", num1 + 1, "Player Name", OleDbType.VarChar, 255, "player/name");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("Num", "Num", "", num1 + 1, "Jersey Number", OleDbType.Integer, 1, "jersey_number");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("POS", "", "", num1 + 1, "Position", OleDbType.VarChar, 255, "position");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("GP", "GP", "", num1 + 1, "Games Played", OleDbType.Integer, 1, "games_played");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("G", "G", "", num1 + 1, "Goals", OleDbType.Integer, 1, "goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("A", "A", "", num1 + 1, "Assists", OleDbType.Integer, 1, "assists");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("PTS", "PTS", "", num1 + 1, "Points", OleDbType.Integer, 1, "points");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("Plusminus", "+/-", "+/-", num1 + 1, "+/- rating", OleDbType.Integer, 1, "plus_minus");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("PIM", "PIM", "", num1 + 1, "Penalties in minutes", OleDbType.Integer, 1, "penalty_minutes");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("PPG", "PPG", "", num1 + 1, "Power Play Goals", OleDbType.Integer, 1, "power_play_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("SHG", "SHG", "", num1 + 1, "Short-handed Goals", OleDbType.Integer, 1, "short_handed_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("FG", "FG", "", num1 + 1, "First Goals", OleDbType.Integer, 1, "first_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("GWG", "GWG", "", num1 + 1, "Game Winning Goals", OleDbType.Integer, 1, "game_winning_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("GTG", "", "", num1 + 1, "Game Tieing Goals", OleDbType.Integer, 1, "game_tieing_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("IG", "IG", "", num1 + 1, "Insurance Goals", OleDbType.Integer, 1, "insurance_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("OT", "OT", "", num1 + 1, "Overtime Goals", OleDbType.Integer, 1, "overtime_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("UA", "UA", "", num1 + 1, "Unassisted Goals", OleDbType.Integer, 1, "unassisted_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("EN", "EN", "", num1 + 1, "Empty Net Goals", OleDbType.Integer, 1, "empty_net_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("SOG", "SOG", "", num1 + 1, "Shootout Goals", OleDbType.Integer, 1, "shootout_goals");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("SOA", "SOA", "", num1 + 1, "Shootout Attempts", OleDbType.Integer, 1, "shootout_attempts");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("SOPCT", "SO%", "SO%", num1 + 1, "Shootout Percentage", OleDbType.Single, 1, "shootout_percentage");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("PTG", "Pt/G", "Pt/G", num1 + 1, "Points per Game", OleDbType.Single, 1, "points_per_game");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("PIMG", "PIM/G", "PIM/G", num1 + 1, "Penalties in minutes per Game", OleDbType.Single, 1, "penalty_minutes_per_game");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("SHOTS", "Shots", "Shots", num1 + 1, "Shots", OleDbType.Integer, 1, "shots");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("SHOTPCT", "Sh%", "Shot%", num1 + 1, "Shooting Percentage", OleDbType.Single, 1, "shooting_percentage");
            num1++;
            // Dressed has no XML tag, so only the text feed or the program itself can set it.
            PlayerStatsColInfo[num1] = new DbColumnInfo("Dressed", "", "", num1 + 1, "Dressed", OleDbType.Boolean, 1, "");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("Rookie", "Rookie", "", num1 + 1, "Rookie", OleDbType.Boolean, 1, "rookie");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("Headshot", "", "", num1 + 1, "Headshot", OleDbType.VarChar, 255, "");
            num1++;
            PlayerStatsColInfo[num1] = new DbColumnInfo("Profile", "", "", num1 + 1, "Profile", OleDbType.VarChar, 255, "");
            // Goalie rows use the same Team and Name key pair as player rows, with goalie/name as
            // the row path in XML.
            GoalieStatsColInfo = new DbColumnInfo[24];
            num1 = 0;
            GoalieStatsColInfo[num1] = new DbColumnInfo("Team", "Team", "", num1 + 1, "Team Name", OleDbType.VarChar, 255, "team/name");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("Name", "Name", "", num1 + 1, "Goalie Name", OleDbType.VarChar, 255, "goalie/name");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("Num", "Jersey Number", "Num", num1 + 1, "Jersey Number", OleDbType.Integer, 1, "jersey_number");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("GP", "GP", "", num1 + 1, "Games Played", OleDbType.Integer, 1, "games_played");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("Mins", "Mins", "", num1 + 1, "Minutes Played", OleDbType.Integer, 1, "minutes_played");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("W", "W", "", num1 + 1, "Wins", OleDbType.Integer, 1, "wins");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("L", "L", "", num1 + 1, "Losses", OleDbType.Integer, 1, "losses");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("T", "T", "", num1 + 1, "Ties", OleDbType.Integer, 1, "ties");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("OTL", "OTL", "", num1 + 1, "Overtime Losses", OleDbType.Integer, 1, "ot_losses");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SO", "SO", "", num1 + 1, "Shutouts", OleDbType.Integer, 1, "shutouts");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("EN", "EN", "", num1 + 1, "Empty Net Goals Against", OleDbType.Integer, 1, "empty_net_goals_against");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("GA", "GA", "", num1 + 1, "Goals Against", OleDbType.Integer, 1, "goals_against");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("GAA", "GAA", "", num1 + 1, "Goals Against Average", OleDbType.Single, 1, "goals_against_average");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SOW", "SOW", "", num1 + 1, "Shootout Wins", OleDbType.Integer, 1, "shootout_wins");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SOL", "SOL", "", num1 + 1, "Shootout Losses", OleDbType.Integer, 1, "shootout_losses");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SOGA", "SOGA", "", num1 + 1, "Shootout Goals Against", OleDbType.Integer, 1, "shootout_goals_against");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SOA", "SOA", "", num1 + 1, "Shootout Attempts", OleDbType.Integer, 1, "shootout_attempts");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SOPCT", "SO%", "SO%", num1 + 1, "Shootout Percentage", OleDbType.Single, 1, "shootout_percentage");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SA", "SA", "", num1 + 1, "Shots Against", OleDbType.Integer, 1, "shots");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SV", "SV", "", num1 + 1, "Saves", OleDbType.Integer, 1, "saves");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("SVPCT", "SV%", "SV%", num1 + 1, "Save Percentage", OleDbType.Single, 1, "save_percentage");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("Rookie", "Rookie", "", num1 + 1, "Rookie", OleDbType.Boolean, 1, "rookie");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("Headshot", "", "", num1 + 1, "Headshot", OleDbType.VarChar, 255, "");
            num1++;
            GoalieStatsColInfo[num1] = new DbColumnInfo("Profile", "", "", num1 + 1, "Profile", OleDbType.VarChar, 255, "");
        }

        /// <summary>
        /// Loads the three text feed files. All three paths are checked before any loading starts,
        /// so one missing file leaves the database untouched and shows a message box.
        /// </summary>
        public bool UpdateDatabase()
        {
            string playerStatsFN = Globals.PlayerStatsFN;
            if (!File.Exists(playerStatsFN))
            {
                MessageBox.Show("Unable to update Database. PlayerStats file not found - '" + playerStatsFN + "'.", "Datafeed UpdateDatabase", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            string goalieStatsFN = Globals.GoalieStatsFN;
            if (!File.Exists(goalieStatsFN))
            {
                MessageBox.Show("Unable to update Database. GoalieStats file not found - '" + goalieStatsFN + "'.", "Datafeed UpdateDatabase", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            string standingsFN = Globals.StandingsFN;
            if (!File.Exists(standingsFN))
            {
                MessageBox.Show("Unable to update Database. Standings file not found - '" + standingsFN + "'.", "Datafeed UpdateDatabase", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // The loaders' results are ignored, so true means only that the three files existed.
            // Parse and save failures reach only the error log.
            this.loadPlayerStats(playerStatsFN);
            this.loadGoalieStats(goalieStatsFN);
            this.loadStandings(standingsFN);
            return true;
        }

        /// <summary>
        /// XML counterpart of UpdateDatabase. It needs two files, because goalie stats are read
        /// from the same XML file as player stats.
        /// </summary>
        public bool UpdateDatabaseXml()
        {
            string playerStatsXmlFN = Globals.PlayerStatsXmlFN;
            if (!File.Exists(playerStatsXmlFN))
            {
                MessageBox.Show("Unable to update Database. PlayerStats file not found - '" + playerStatsXmlFN + "'.", "Datafeed UpdateDatabase", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            string leagueStatsXmlFN = Globals.LeagueStatsXmlFN;
            if (!File.Exists(leagueStatsXmlFN))
            {
                MessageBox.Show("Unable to update Database. Standings file not found - '" + leagueStatsXmlFN + "'.", "Datafeed UpdateDatabase", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            this.loadPlayerStatsXml(playerStatsXmlFN);
            // Passing the player stats file here is consistent with the goalie map's XML paths,
            // which look for goalie elements under team elements.
            this.loadGoalieStatsXml(playerStatsXmlFN);
            this.loadStandingsXml(leagueStatsXmlFN);
            return true;
        }

        /// <summary>
        /// Saves edits that callers made to GoalieStats. Returns true and raises the changed flag
        /// on success. On failure, it returns false and writes the exception message into
        /// strErrorMsg, and the rows stay pending for a later call.
        /// </summary>
        public bool UpdateGoalieStats(ref string strErrorMsg)
        {
            try
            {
                // GetChanges returns a copy holding only the added, modified and deleted rows, or
                // null when there are none.
                DataTable changes = this.m_dtGoalieStats.GetChanges();
                if ((changes != null) && (changes.Rows.Count > 0))
                {
                    this.m_adapterGoalieStats.Update(changes);
                    // The adapter worked on the copy, so the original table still marks its rows
                    // as changed. AcceptChanges clears them, so the next call does not send the
                    // same rows again.
                    this.m_dtGoalieStats.AcceptChanges();
                }
                // The flag is raised even when there was nothing to save.
                this.m_bGoalieStatsChanged = true;
                return true;
            }
            catch (Exception ex)
            {
                strErrorMsg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Same save-and-flag sequence as UpdateGoalieStats, applied to the player stats table and
        /// adapter.
        /// </summary>
        public bool UpdatePlayerStats(ref string strErrorMsg)
        {
            try
            {
                DataTable changes = this.m_dtPlayerStats.GetChanges();
                if ((changes != null) && (changes.Rows.Count > 0))
                {
                    this.m_adapterPlayerStats.Update(changes);
                    this.m_dtPlayerStats.AcceptChanges();
                }
                this.m_bPlayerStatsChanged = true;
                return true;
            }
            catch (Exception ex)
            {
                strErrorMsg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Same save-and-flag sequence as UpdateGoalieStats, applied to the standings table and
        /// adapter.
        /// </summary>
        public bool UpdateStandings(ref string strErrorMsg)
        {
            try
            {
                DataTable changes = this.m_dtStandings.GetChanges();
                if ((changes != null) && (changes.Rows.Count > 0))
                {
                    this.m_adapterStandings.Update(changes);
                    this.m_dtStandings.AcceptChanges();
                }
                this.m_bStandingsChanged = true;
                return true;
            }
            catch (Exception ex)
            {
                strErrorMsg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Trims the field, then removes every double quote. For example, ` "Toronto" ` becomes
        /// `Toronto`. Spaces inside the quotes are not trimmed again, so `" Toronto "` keeps its
        /// inner spaces.
        /// </summary>
        protected string cleanFileData(string strData)
        {
            string strClean = strData.Trim();
            if (strClean.Length > 0)
            {
                strClean = strClean.Replace("\"", "");
            }
            return strClean;
        }

        /// <summary>
        /// Clears the flag that UpdateGoalieStats raised. A reader is expected to check
        /// GoalieStatsChanged, act on it, then call this.
        /// </summary>
        public void AcceptGoalieStatsChanges()
        {
            this.m_bGoalieStatsChanged = false;
        }

        public void AcceptPlayerStatsChanges()
        {
            this.m_bPlayerStatsChanged = false;
        }

        public void AcceptStandingsChanges()
        {
            this.m_bStandingsChanged = false;
        }

        protected string formAdapterInsertString(DbColumnInfo[] arrColInfo)
        {
            StringBuilder sbColumns = new StringBuilder("(ID, ");
            StringBuilder sbValues = new StringBuilder("VALUES (@ID, ");
            for (int i = 0; i < arrColInfo.Length; i++)
            {
                string strDbName = arrColInfo[i].DbName;
                sbColumns.Append(strDbName);
                sbValues.Append("@" + strDbName);
                if (i < (arrColInfo.Length - 1))
                {
                    sbColumns.Append(", ");
                    sbValues.Append(", ");
                }
            }
            sbValues.Append(")");
            sbColumns.Append(") " + sbValues.ToString());
            return sbColumns.ToString();
        }

        /// <summary>
        /// For DbNames Team and Name, this gives "ID, Team, Name". ID is always first and is the
        /// only column not taken from the map.
        /// </summary>
        protected string formAdapterSelectString(DbColumnInfo[] arrColInfo)
        {
            StringBuilder sbColumns = new StringBuilder("ID, ");
            for (int i = 0; i < arrColInfo.Length; i++)
            {
                string strDbName = arrColInfo[i].DbName;
                sbColumns.Append(strDbName);
                if (i < (arrColInfo.Length - 1))
                {
                    sbColumns.Append(", ");
                }
            }
            return sbColumns.ToString();
        }

        protected string formAdapterUpdateString(DbColumnInfo[] arrColInfo)
        {
            StringBuilder sbSetList = new StringBuilder();
            for (int i = 0; i < arrColInfo.Length; i++)
            {
                string strDbName = arrColInfo[i].DbName;
                sbSetList.Append(strDbName + "=@" + strDbName);
                if (i < (arrColInfo.Length - 1))
                {
                    sbSetList.Append(", ");
                }
            }
            return sbSetList.ToString();
        }

        /// <summary>
        /// Case-insensitive search that returns the first matching header position, or -1 when no
        /// header matches. For example, "gp" matches a header "GP" at index 3 and returns 3.
        /// </summary>
        protected int findFieldIndex(string strField, string[] astrFields)
        {
            for (int i = 0; i < astrFields.Length; i++)
            {
                if (string.Compare(strField, astrFields[i], true) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Exact, case-sensitive match on DbName. Returns the entry's Title when it is not empty,
        /// and otherwise returns the field name unchanged, which is also the result for an unknown
        /// field.
        /// </summary>
        public string GoalieStatsTitleForField(string strDbField)
        {
            for (int num1 = 0; num1 < GoalieStatsColInfo.Length; num1++)
            {
                if (GoalieStatsColInfo[num1].DbName == strDbField)
                {
                    if (GoalieStatsColInfo[num1].Title.Length > 0)
                    {
                        return GoalieStatsColInfo[num1].Title;
                    }
                    break;
                }
            }
            return strDbField;
        }

        /// <summary>
        /// Converts a feed string to a value of the column's OleDb type. Parse failures fall back
        /// to false, 0 or 0.0 rather than throwing. Types not listed here return null, which is
        /// then stored in the row.
        /// </summary>
        protected object getDbValueFromString(string strData, OleDbType eDbType)
        {
            switch (eDbType)
            {
                case OleDbType.Boolean:
                {
                    bool bValue = false;
                    // Feeds mark a true flag with "*", and "yes" and "no" are matched
                    // case-insensitively before the general parse, which accepts "True" or
                    // "false".
                    if (strData == "*")
                    {
                        return true;
                    }
                    if (string.Compare(strData, "yes", true) == 0)
                    {
                        return true;
                    }
                    if (string.Compare(strData, "no", true) == 0)
                    {
                        return false;
                    }
                    // TryParse leaves bValue false on failure, so an empty string stores false.
                    bool.TryParse(strData, out bValue);
                    return bValue;
                }
                case OleDbType.Integer:
                {
                    int nValue = 0;
                    // "12" gives 12. Both "" and "12.5" fail to parse and give 0.
                    int.TryParse(strData, out nValue);
                    return nValue;
                }
                case OleDbType.Single:
                {
                    float fValue = 0f;
                    // float.TryParse uses the current culture, so "0.875" gives 0.875 only where
                    // the period is the decimal separator.
                    float.TryParse(strData, out fValue);
                    return fValue;
                }
                case OleDbType.Double:
                {
                    double dValue = 0.0;
                    double.TryParse(strData, out dValue);
                    return dValue;
                }
                case OleDbType.VarChar:
                    return strData;
            }
            return null;
        }

        /// <summary>
        /// Follows the path in astrElemTags one level at a time, starting at nStartIndex below
        /// xelParent, and takes the first matching child at each level. For example, a team element
        /// with tags ["team","name"] and start 1 returns the trimmed text of its name child. A
        /// missing step, or a start past the end, yields an empty string.
        /// </summary>
        protected virtual string getChildElemValue(XElement xelParent, string[] astrElemTags, int nStartIndex)
        {
            if (nStartIndex >= astrElemTags.Length)
            {
                return string.Empty;
            }
            XElement xelChild = xelParent.Element(astrElemTags[nStartIndex]);
            if (xelChild != null)
            {
                if (nStartIndex == (astrElemTags.Length - 1))
                {
                    return xelChild.Value.Trim();
                }
                nStartIndex++;
                return this.getChildElemValue(xelChild, astrElemTags, nStartIndex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Stays true from the last successful UpdateGoalieStats until AcceptGoalieStatsChanges is
        /// called.
        /// </summary>
        public bool GoalieStatsChanged()
        {
            return this.m_bGoalieStatsChanged;
        }

        public bool PlayerStatsChanged()
        {
            return this.m_bPlayerStatsChanged;
        }

        /// <summary>
        /// Applies one text data line to tblStats. It reads the group and row keys through the
        /// DatafeedIndex values set by processStatsFields, finds or adds the matching row, then
        /// writes each mapped value column. Returns false when a key is unmapped or empty, or when
        /// an exception occurs. The caller ignores the result.
        /// </summary>
        protected virtual bool processStatsData(string[] astrFields, string[] astrRowData, int nLineNdx, DbColumnInfo[] arrColInfo, DataTable tblStats, string strStatsType)
        {
            try
            {
                // A negative index means the header lacked the key column, and processStatsFields
                // would already have refused the file.
                int nFeedIndex = arrColInfo[0].DatafeedIndex;
                if (nFeedIndex < 0)
                {
                    return false;
                }
                string strGroupKey = string.Empty;
                // A short line, for example one with fewer commas than the header, leaves the key
                // empty after logging, and the check below then rejects the line.
                if (astrRowData.Length > nFeedIndex)
                {
                    strGroupKey = this.cleanFileData(astrRowData[nFeedIndex]);
                }
                else
                {
                    ErrorLog.Log(ErrorLogType.Error, this.m_strLeague + "Datafeed: The '" + arrColInfo[0].DatafeedName + "' field is missing in on line " + nLineNdx.ToString() + ".");
                }
                // The first step of entry 0's XML path is removed from the key. For example, with
                // path Division/DivisionName, "Eastern Division" becomes "Eastern". The search
                // ignores case but Replace does not, so "eastern division" is found and left as it
                // is.
                string[] astrGroupTags = arrColInfo[0].XmlTag.Split(new char[] { '/' });
                if (strGroupKey.IndexOf(astrGroupTags[0], StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    strGroupKey = strGroupKey.Replace(astrGroupTags[0], "").Trim();
                }
                string strRowKey = string.Empty;
                nFeedIndex = arrColInfo[1].DatafeedIndex;
                if (nFeedIndex < 0)
                {
                    return false;
                }
                if (astrRowData.Length > nFeedIndex)
                {
                    strRowKey = this.cleanFileData(astrRowData[nFeedIndex]);
                }
                else
                {
                    ErrorLog.Log(ErrorLogType.Error, this.m_strLeague + "Datafeed: The '" + arrColInfo[1].DatafeedName + "' field is missing in on line " + nLineNdx.ToString() + ".");
                }
                // Both keys must be present. Otherwise no row is looked up or created.
                if ((strGroupKey.Length < 1) || (strRowKey.Length < 1))
                {
                    return false;
                }
                DataRow dr = null;
                DataView dvMatches = new DataView(tblStats);
                try
                {
                    // Single quotes are doubled because the DataView filter uses quoted string
                    // literals. For example, O'Brien becomes 'O''Brien'. A filter error is only
                    // logged and leads to a new row below.
                    dvMatches.RowFilter = "( " + arrColInfo[0].DbName + " = '" + strGroupKey.Replace("'", "''") + "') AND (" + arrColInfo[1].DbName + " = '" + strRowKey.Replace("'", "''") + "')";
                    if (dvMatches.Count > 0)
                    {
                        // With duplicates, only the first match is updated, and the count is
                        // logged.
                        dr = dvMatches[0].Row;
                        if (dvMatches.Count > 1)
                        {
                            ErrorLog.Log(ErrorLogType.Warning, this.m_strLeague + "Datafeed: " + dvMatches.Count.ToString() + " duplicate entries found for " + arrColInfo[0].DbName + "='" + strGroupKey + "' and " + arrColInfo[1].DbName + "='" + strRowKey + "' on line " + nLineNdx.ToString() + ".");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.Log(ErrorLogType.Warning, this.m_strLeague + "Datafeed: Unable to find data for " + arrColInfo[0].DbName + "='" + strGroupKey + "' and " + arrColInfo[1].DbName + "='" + strRowKey + "' on line " + nLineNdx.ToString() + ". Reason: " + ex.Message);
                }
                // No match adds a new row that holds only the keys at first, in the Added state,
                // so the next save inserts it.
                if (dr == null)
                {
                    dr = tblStats.NewRow();
                    dr[arrColInfo[0].DbName] = strGroupKey;
                    dr[arrColInfo[1].DbName] = strRowKey;
                    tblStats.Rows.Add(dr);
                }
                // Columns 0 and 1 are the keys, so values start at index 2. Columns with a
                // negative DatafeedIndex are skipped and keep their existing value.
                for (int col = 2; col < arrColInfo.Length; col++)
                {
                    nFeedIndex = arrColInfo[col].DatafeedIndex;
                    if (nFeedIndex >= 0)
                    {
                        string strValue = string.Empty;
                        if (astrRowData.Length > nFeedIndex)
                        {
                            strValue = this.cleanFileData(astrRowData[nFeedIndex]);
                        }
                        else
                        {
                            ErrorLog.Log(ErrorLogType.Warning, this.m_strLeague + "Datafeed: The '" + arrColInfo[col].DatafeedName + "' field is missing in on line " + nLineNdx.ToString() + ".");
                        }
                        // A field missing from a short line is written as the empty-string
                        // conversion, which is 0, false or "" depending on the type.
                        dr[arrColInfo[col].DbName] = this.getDbValueFromString(strValue, arrColInfo[col].DbType);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any other failure aborts only this line. Writes already made to the row stay
                // pending.
                ErrorLog.Log(ErrorLogType.Error, this.m_strLeague + "Datafeed: failed to parse " + strStatsType + " file data on line " + nLineNdx.ToString() + ". Reason: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Maps each column's DatafeedName to its position in the header line and stores it in
        /// DatafeedIndex. Returns false if either key column is missing, and only warns about other
        /// missing columns. Entries with an empty DatafeedName are left unmapped.
        /// </summary>
        protected virtual bool processStatsFields(string[] astrFields, DbColumnInfo[] arrColInfo, string strStatsType)
        {
            IniFile iniFile = null;
            string strIniFile = string.Empty;
            // The INI file is chosen by array reference, so any other array passed in gets no
            // renaming.
            if (arrColInfo == StandingsColInfo)
            {
                strIniFile = Globals.StandingsINI;
            }
            else if (arrColInfo == PlayerStatsColInfo)
            {
                strIniFile = Globals.PlayerStatsINI;
            }
            else if (arrColInfo == GoalieStatsColInfo)
            {
                strIniFile = Globals.GoalieStatsINI;
            }
            // The INI file is optional. Without it, each DatafeedName is looked for in the header
            // as it stands.
            if ((strIniFile.Length > 0) && File.Exists(strIniFile))
            {
                iniFile = new IniFile(strIniFile);
            }
            for (int col = 0; col < arrColInfo.Length; col++)
            {
                string strFieldName = arrColInfo[col].DatafeedName;
                if (strFieldName.Length >= 1)
                {
                    if (iniFile != null)
                    {
                        // The "Column Names" section can rename a header. The key is the
                        // DatafeedName and the value is the header text the feed actually uses,
                        // and the default keeps the name unchanged.
                        strFieldName = iniFile.ReadValue("Column Names", strFieldName, strFieldName);
                    }
                    int nIndex = this.findFieldIndex(strFieldName, astrFields);
                    // This writes into the shared static map, so every instance sees the mapping
                    // from the header parsed most recently.
                    arrColInfo[col].DatafeedIndex = nIndex;
                    if (nIndex < 0)
                    {
                        // Positions 0 and 1 are the keys that processStatsData needs, so missing
                        // either one makes the whole file unusable.
                        if (col < 2)
                        {
                            ErrorLog.Log(ErrorLogType.Error, this.m_strLeague + "Datafeed: unable to load " + strStatsType + " file. Reason: Column '" + arrColInfo[col].DatafeedName + "' is missing.");
                            return false;
                        }
                        ErrorLog.Log(ErrorLogType.Warning, this.m_strLeague + "Datafeed: " + strStatsType + " file format may be incorrect. Reason: Column '" + arrColInfo[col].DatafeedName + "' is missing.");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same lookup as GoalieStatsTitleForField, over the player stats map.
        /// </summary>
        public string PlayerStatsTitleForField(string strDbField)
        {
            for (int num1 = 0; num1 < PlayerStatsColInfo.Length; num1++)
            {
                if (PlayerStatsColInfo[num1].DbName == strDbField)
                {
                    if (PlayerStatsColInfo[num1].Title.Length > 0)
                    {
                        return PlayerStatsColInfo[num1].Title;
                    }
                    break;
                }
            }
            return strDbField;
        }

        /// <summary>
        /// The loader wrappers pass the matching map, table, adapter and label to the shared
        /// routines.
        /// </summary>
        protected virtual bool loadGoalieStats(string strFile)
        {
            return this.loadStats(strFile, GoalieStatsColInfo, this.m_dtGoalieStats, this.m_adapterGoalieStats, "GoalieStats");
        }

        /// <summary>
        /// Goalie XML rows go through the same routine as player XML rows, including its "(total)"
        /// handling.
        /// </summary>
        protected virtual bool loadGoalieStatsXml(string strFile)
        {
            return this.loadPlayerStatsXml(strFile, GoalieStatsColInfo, this.m_dtGoalieStats, this.m_adapterGoalieStats, "GoalieStats");
        }

        protected virtual bool loadPlayerStats(string strFile)
        {
            return this.loadStats(strFile, PlayerStatsColInfo, this.m_dtPlayerStats, this.m_adapterPlayerStats, "PlayerStats");
        }

        protected virtual bool loadPlayerStatsXml(string strFile)
        {
            return this.loadPlayerStatsXml(strFile, PlayerStatsColInfo, this.m_dtPlayerStats, this.m_adapterPlayerStats, "PlayerStats");
        }

        /// <summary>
        /// Loads team-grouped XML into tblStats. For each element named by the first step of entry
        /// 0's path, found anywhere in the document, it reads the group key, then walks that
        /// element's descendants named by entry 1's path and updates or adds one row for each. All
        /// pending rows are saved at the end. Any exception aborts the load, and rows already
        /// changed stay pending for a later save.
        /// </summary>
        protected virtual bool loadPlayerStatsXml(string strFile, DbColumnInfo[] arrColInfo, DataTable tblStats, OleDbDataAdapter adpStats, string strStatsType)
        {
            try
            {
                XDocument xdoc = XDocument.Load(strFile);
                if (xdoc != null)
                {
                    string strGroupKey = string.Empty;
                    string strRowKey = string.Empty;
                    string[] astrGroupTags = arrColInfo[0].XmlTag.Split(new char[] { '/' });
                    // For players, this visits every team element and reads its key from the
                    // team's name child.
                    foreach (XElement xelGroup in xdoc.Descendants(astrGroupTags[0]))
                    {
                        if (astrGroupTags.Length > 1)
                        {
                            // A path with one step takes the whole element text as the key
                            // instead.
                            strGroupKey = this.getChildElemValue(xelGroup, astrGroupTags, 1);
                        }
                        else
                        {
                            strGroupKey = xelGroup.Value.Trim();
                        }
                        if (strGroupKey.Length < 1)
                        {
                            continue;
                        }
                        // Row elements are searched through all levels below the group, not only
                        // among its direct children.
                        string[] astrRowTags = arrColInfo[1].XmlTag.Split(new char[] { '/' });
                        foreach (XElement xelRow in xelGroup.Descendants(astrRowTags[0]))
                        {
                            if (xelRow != null)
                            {
                                if (astrRowTags.Length > 1)
                                {
                                    strRowKey = this.getChildElemValue(xelRow, astrRowTags, 1);
                                }
                                else
                                {
                                    strRowKey = xelRow.Value.Trim();
                                }
                            }
                            // strRowKey is declared outside the loops and not reset, so if a
                            // descendant yields an empty name this check skips it only when no
                            // earlier name was read.
                            if (strRowKey.Length >= 1)
                            {
                                // A name such as "J. Smith (total)" is stored as "J. Smith", so a
                                // total entry updates the same row as the plain name.
                                if (arrColInfo[1].DbName == "Name" && strRowKey.Contains("(total)"))
                                {
                                    strRowKey = strRowKey.Replace("(total)", string.Empty).Trim();
                                }

                                DataRow dr = null;
                                DataView dvMatches = new DataView(tblStats);
                                try
                                {
                                    // The quotes are escaped the same way as in processStatsData.
                                    // Duplicate matches update the first row and log the count.
                                    dvMatches.RowFilter = "( " + arrColInfo[0].DbName + " = '" + strGroupKey.Replace("'", "''") + "') AND (" + arrColInfo[1].DbName + " = '" + strRowKey.Replace("'", "''") + "')";
                                    if (dvMatches.Count > 0)
                                    {
                                        dr = dvMatches[0].Row;
                                        if (dvMatches.Count > 1)
                                        {
                                            ErrorLog.Log(ErrorLogType.Warning, this.m_strLeague + "Datafeed: " + dvMatches.Count.ToString() + " duplicate entries found for " + arrColInfo[0].DbName + @"='" + strGroupKey + @"' and " + arrColInfo[1].DbName + @"='" + strRowKey + "'.");
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorLog.Log(ErrorLogType.Warning, this.m_strLeague + "Datafeed: Unable to find data for " + arrColInfo[0].DbName + "='" + strGroupKey + "' and " + arrColInfo[1].DbName + "='" + strRowKey + "'. Reason: " + ex.Message);
                                }
                                if (dr == null)
                                {
                                    dr = tblStats.NewRow();
                                    dr[arrColInfo[0].DbName] = strGroupKey;
                                    dr[arrColInfo[1].DbName] = strRowKey;
                                    tblStats.Rows.Add(dr);
                                }
                                // Only columns with an XML tag are written. A value is read from a
                                // direct child of the row element, so for example goals is read
                                // from player/goals. A missing element stores the empty-string
                                // conversion.
                                for (int col = 2; col < arrColInfo.Length; col++)
                                {
                                    if (arrColInfo[col].XmlTag.Length >= 1)
                                    {
                                        string strValue = string.Empty;
                                        string[] astrValueTags = arrColInfo[col].XmlTag.Split(new char[] { '/' });
                                        XElement xelValue = xelRow.Element(astrValueTags[0]);
                                        if (xelValue != null)
                                        {
                                            if (astrValueTags.Length > 1)
                                            {
                                                strValue = this.getChildElemValue(xelValue, astrValueTags, 1);
                                            }
                                            else
                                            {
                                                strValue = xelValue.Value.Trim();
                                            }
                                        }
                                        dr[arrColInfo[col].DbName] = this.getDbValueFromString(strValue, arrColInfo[col].DbType);
                                    }
                                }
                            }
                        }
                    }
                    // The save happens once, after the whole document has been applied.
                    DataTable changes = tblStats.GetChanges();
                    if ((changes != null) && (changes.Rows.Count > 0))
                    {
                        adpStats.Update(changes);
                        tblStats.AcceptChanges();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The message joins strStatsType and "Xml" with no space, for example
                // "GoalieStatsXml".
                ErrorLog.Log(ErrorLogType.Error, this.m_strLeague + "Datafeed: failed to load " + strStatsType + "Xml file. Reason: " + ex.Message);
            }
            return false;
        }

        protected virtual bool loadStandings(string strFile)
        {
            return this.loadStats(strFile, StandingsColInfo, this.m_dtStandings, this.m_adapterStandings, "Standings");
        }

        protected virtual bool loadStandingsXml(string strFile)
        {
            return this.loadStatsXml(strFile, StandingsColInfo, this.m_dtStandings, this.m_adapterStandings, "Standings");
        }

        /// <summary>
        /// Reads a comma-separated file in which the first non-blank line is the header and each
        /// later non-blank line is a data row, then saves all pending rows in one adapter Update.
        /// Fields are split on every comma, so quoted values containing commas split too. Returns
        /// false if the header is rejected or any exception occurs, for example a missing file or a
        /// failed save.
        /// </summary>
        protected virtual bool loadStats(string strFile, DbColumnInfo[] arrColInfo, DataTable tblStats, OleDbDataAdapter adpStats, string strStatsType)
        {
            try
            {
                using (StreamReader reader = new StreamReader(strFile))
                {
                    string[] astrFields = null;
                    string strLine;
                    // Counts every physical line, including blank ones, so the 1-based line
                    // numbers in the log match the file.
                    int nLineNdx = 0;
                    while ((strLine = reader.ReadLine()) != null)
                    {
                        string[] astrRowData = null;
                        nLineNdx++;
                        strLine = strLine.Trim();
                        if (strLine.Length >= 1)
                        {
                            astrRowData = strLine.Split(new char[] { ',' });
                            // The header array is trimmed in place and kept for the rest of the
                            // file.
                            if (astrFields == null)
                            {
                                astrFields = astrRowData;
                                for (int i = 0; i < astrFields.Length; i++)
                                {
                                    astrFields[i] = astrFields[i].Trim();
                                }
                                if (!this.processStatsFields(astrFields, arrColInfo, strStatsType))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // A bad line is logged inside processStatsData and skipped, and
                                // the load goes on.
                                this.processStatsData(astrFields, astrRowData, nLineNdx, arrColInfo, tblStats, strStatsType);
                            }
                        }
                    }
                }
                // The reader has been closed by now, so the save does not overlap with reading the
                // file.
                DataTable changes = tblStats.GetChanges();
                if ((changes != null) && (changes.Rows.Count > 0))
                {
                    adpStats.Update(changes);
                    tblStats.AcceptChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, this.m_strLeague + "Datafeed: failed to load " + strStatsType + " file. Reason: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Standings counterpart of loadPlayerStatsXml. It walks group elements and their row
        /// descendants the same way, but also removes the group tag from the key and skips rows
        /// whose key is empty.
        /// </summary>
        protected virtual bool loadStatsXml(string strFile, DbColumnInfo[] arrColInfo, DataTable tblStats, OleDbDataAdapter adpStats, string strStatsType)
        {
            try
            {
                XDocument xdoc = XDocument.Load(strFile);
                if (xdoc != null)
                {
                    string strGroupKey = string.Empty;
                    string strRowKey = string.Empty;
                    string[] astrGroupTags = arrColInfo[0].XmlTag.Split(new char[] { '/' });
                    // For standings, this visits every Division element and reads the key from its
                    // DivisionName child.
                    foreach (XElement xelGroup in xdoc.Descendants(astrGroupTags[0]))
                    {
                        if (astrGroupTags.Length > 1)
                        {
                            strGroupKey = this.getChildElemValue(xelGroup, astrGroupTags, 1);
                        }
                        else
                        {
                            strGroupKey = xelGroup.Value.Trim();
                        }
                        if (strGroupKey.Length < 1)
                        {
                            continue;
                        }
                        // This is the same removal as in processStatsData: "Atlantic Division"
                        // becomes "Atlantic", matched case-sensitively by Replace.
                        if (strGroupKey.IndexOf(astrGroupTags[0], StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            strGroupKey = strGroupKey.Replace(astrGroupTags[0], "").Trim();
                        }
                        string[] astrRowTags = arrColInfo[1].XmlTag.Split(new char[] { '/' });
                        // For standings, this visits each Team element below the division and
                        // reads the row key from its TeamName child.
                        foreach (XElement xelRow in xelGroup.Descendants(astrRowTags[0]))
                        {
                            if (astrRowTags.Length > 1)
                            {
                                strRowKey = this.getChildElemValue(xelRow, astrRowTags, 1);
                            }
                            else
                            {
                                strRowKey = xelRow.Value.Trim();
                            }
                            // strRowKey is reassigned for every row element, so an empty key
                            // always skips that element.
                            if (strRowKey.Length < 1)
                            {
                                continue;
                            }
                            DataRow dr = null;
                            DataView dvMatches = new DataView(tblStats);
                            try
                            {
                                dvMatches.RowFilter = "( " + arrColInfo[0].DbName + " = '" + strGroupKey.Replace("'", "''") + "') AND (" + arrColInfo[1].DbName + " = '" + strRowKey.Replace("'", "''") + "')";
                                if (dvMatches.Count > 0)
                                {
                                    dr = dvMatches[0].Row;
                                    if (dvMatches.Count > 1)
                                    {
                                        ErrorLog.Log(ErrorLogType.Warning, this.m_strLeague + "Datafeed: " + dvMatches.Count.ToString() + " duplicate entries found for " + arrColInfo[0].DbName + @"='" + strGroupKey + @"' and " + arrColInfo[1].DbName + @"='" + strRowKey + "'.");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.Log(ErrorLogType.Warning, this.m_strLeague + "Datafeed: Unable to find data for " + arrColInfo[0].DbName + "='" + strGroupKey + "' and " + arrColInfo[1].DbName + "='" + strRowKey + "'. Reason: " + ex.Message);
                            }
                            if (dr == null)
                            {
                                dr = tblStats.NewRow();
                                dr[arrColInfo[0].DbName] = strGroupKey;
                                dr[arrColInfo[1].DbName] = strRowKey;
                                tblStats.Rows.Add(dr);
                            }
                            for (int col = 2; col < arrColInfo.Length; col++)
                            {
                                if (arrColInfo[col].XmlTag.Length >= 1)
                                {
                                    string strValue = string.Empty;
                                    string[] astrValueTags = arrColInfo[col].XmlTag.Split(new char[] { '/' });
                                    XElement xelValue = xelRow.Element(astrValueTags[0]);
                                    if (xelValue != null)
                                    {
                                        if (astrValueTags.Length > 1)
                                        {
                                            strValue = this.getChildElemValue(xelValue, astrValueTags, 1);
                                        }
                                        else
                                        {
                                            strValue = xelValue.Value.Trim();
                                        }
                                    }
                                    dr[arrColInfo[col].DbName] = this.getDbValueFromString(strValue, arrColInfo[col].DbType);
                                }
                            }
                        }
                    }
                    // Any rows added or changed during the walk are saved together, then marked
                    // unchanged.
                    DataTable changes = tblStats.GetChanges();
                    if ((changes != null) && (changes.Rows.Count > 0))
                    {
                        adpStats.Update(changes);
                        tblStats.AcceptChanges();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Error, this.m_strLeague + "Datafeed: failed to load " + strStatsType + "Xml file. Reason: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Same lookup as GoalieStatsTitleForField, over the standings map.
        /// </summary>
        public string StandingsTitleForField(string strDbField)
        {
            for (int num1 = 0; num1 < StandingsColInfo.Length; num1++)
            {
                if (StandingsColInfo[num1].DbName == strDbField)
                {
                    if (StandingsColInfo[num1].Title.Length > 0)
                    {
                        return StandingsColInfo[num1].Title;
                    }
                    break;
                }
            }
            return strDbField;
        }

        /// <summary>
        /// The league name this instance was built for, which selects its database folder.
        /// </summary>
        public string League
        {
            get
            {
                return this.m_strLeague;
            }
        }

        /// <summary>
        /// Returns the live table, not a copy, so caller edits become pending rows that
        /// UpdateGoalieStats will save.
        /// </summary>
        public DataTable GoalieStats
        {
            get
            {
                return this.m_dtGoalieStats;
            }
        }

        public DataTable PlayerStats
        {
            get
            {
                return this.m_dtPlayerStats;
            }
        }

        public DataTable Standings
        {
            get
            {
                return this.m_dtStandings;
            }
        }

        /// <summary>
        /// Stays true from the last successful UpdateStandings until AcceptStandingsChanges is
        /// called.
        /// </summary>
        public bool StandingsChanged()
        {
            return this.m_bStandingsChanged;
        }
    }
}
