/*
 * Drives FormLeagueEditor through private members reached by reflection: the league combo box, the
 * teams grid with its CellEndEdit handler, and the delete button. open() sets up a current league
 * NLL with two teams and a second league OHL with its own controllers file, then shows the editor.
 * Each test edits cells, switches leagues or clicks, and checks what the editor saved to the
 * standings, the controllers file, Globals and the league folders. Yes answers to the confirmation
 * box come from a WinForms timer that ticks while the modal box runs its message loop.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LacrosseScorebugClient;
using MineRia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The League Editor as the main window opens it. A grid edit is a cell value followed by
    /// the grid's CellEndEdit, as when the user leaves the cell.
    /// </summary>
    public class LeagueEditorTests
    {
        /// <summary>
        /// Grid column indexes; column 0 holds the team ID, as the add test checks.
        /// </summary>
        private const int COL_NAME = 1, COL_CITY = 2, COL_CTRL = 4;

        /// <summary>
        /// Reads a private instance field by name; with a wrong name GetField returns null and the
        /// call throws.
        /// </summary>
        private static T field<T>(object target, string strName)
        {
            return (T)target.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void endEdit(FormLeagueEditor editor, DataGridViewRow row, int nColumn, object value)
        {
            // Setting Value from code does not raise CellEndEdit, so the private handler is
            // invoked directly with the cell's column and row index to run the editor's save.
            row.Cells[nColumn].Value = value;
            typeof(FormLeagueEditor).GetMethod("DgvTeams_CellEndEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(editor, new object[] { editor, new DataGridViewCellEventArgs(nColumn, row.Index) });
        }

        /// <summary>
        /// The current league NLL with Stealth and Rock, Rock on Daktronics2, and a league OHL
        /// whose Rock is on Daktronics. The editor is open on NLL.
        /// </summary>
        private static FormLeagueEditor open(TestLeague league)
        {
            Datafeed datafeed = league.Start("Rock,Daktronics2");
            string strError = string.Empty;
            // Teams are added to the standings and saved so the editor finds them when it loads
            // NLL.
            TestLeague.AddTeams(datafeed, "Stealth", "Rock");
            Assert.True(datafeed.UpdateStandings(ref strError));
            Directory.CreateDirectory(league.LeagueFolder("OHL"));
            // OHL gives Rock a different controller and lists Generals, so a test can see whether
            // OHL's entries leak into NLL.
            File.WriteAllLines(league.LeagueFolder("OHL") + "Controllers.txt", new[] { "Rock,Daktronics", "Generals,Daktronics" });

            // A main window is assigned before the editor is built; the closing test checks
            // effects reached through it.
            Globals.formMain = new FormMain();
            FormLeagueEditor editor = new FormLeagueEditor();
            editor.Show();
            return editor;
        }

        /// <summary>Clicks the button and answers Yes to the question box that it shows.</summary>
        private static void clickAndAnswerYes(Button button)
        {
            // PerformClick blocks while the button's modal box is open; the timer ticks inside
            // that modal loop and sets DialogResult Yes on the first modal form, which closes it
            // and lets the click return.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) => { foreach (Form form in Application.OpenForms) if (form.Modal) { form.DialogResult = DialogResult.Yes; break; } };
                timer.Start();
                button.PerformClick();
            }
        }

        private static List<string> teams(DataGridView grid, int nColumn)
        {
            List<string> lstValues = new List<string>();
            // Count - 1 leaves out the grid's trailing new-row placeholder.
            for (int i = 0; i < grid.Rows.Count - 1; i++) lstValues.Add((string)grid.Rows[i].Cells[nColumn].Value);
            return lstValues;
        }

        [Fact]
        public void Open_ListsTheLeaguesInUpperCase_AndTheCurrentLeaguesTeamsSortedWithControllers()
        {
            using (TestLeague league = new TestLeague())
            {
                // A lower-case folder "wll" is expected to be listed as "WLL".
                Directory.CreateDirectory(Globals.LeaguesFolder + "wll");
                FormLeagueEditor editor = open(league);
                ComboBox combo = field<ComboBox>(editor, "comboBoxLeague");
                DataGridView grid = field<DataGridView>(editor, "DgvTeams");
                List<string> lstLeagues = new List<string>();
                foreach (object item in combo.Items) lstLeagues.Add((string)item);
                lstLeagues.Sort();
                Assert.Equal(new[] { "NLL", "OHL", "WLL" }, lstLeagues);
                Assert.Equal("NLL", combo.Text);
                Assert.Equal(new[] { "Rock", "Stealth" }, teams(grid, COL_NAME));
                // Stealth has no controllers line, so its cell is empty.
                Assert.Equal(new[] { "Daktronics2", "" }, teams(grid, COL_CTRL));
                Assert.Equal(new[] { "Daktronics", "Daktronics2" }, (List<string>)((DataGridViewComboBoxColumn)grid.Columns[COL_CTRL]).DataSource);
                editor.Dispose();
            }
        }

        [Fact]
        public void AddTeam_InsertsTheTypedTeam_AndSavesItsController()
        {
            using (TestLeague league = new TestLeague())
            using (FormLeagueEditor editor = open(league))
            {
                DataGridView grid = field<DataGridView>(editor, "DgvTeams");
                // Each CellEndEdit saves, so name, city and controller are entered one after
                // another as a user would.
                DataGridViewRow row = grid.Rows[grid.Rows.Add()];
                endEdit(editor, row, COL_NAME, "Bandits");
                endEdit(editor, row, COL_CITY, "Buffalo");
                endEdit(editor, row, COL_CTRL, "Daktronics");

                // A new Datafeed reads the standings from disk, so this checks what was saved, not
                // the editor's table.
                DataRow saved = new Datafeed("NLL").Standings.Select("Team = 'Bandits'")[0];
                Assert.Equal("Buffalo", saved["City"]);
                Assert.Equal(saved["ID"], row.Cells[0].Value);
                Assert.Contains("Bandits,Daktronics", File.ReadAllLines(Globals.ControllersFile));
                Assert.Equal("Daktronics", Utils.GetTeamController("Bandits", Globals.TeamControllers));
            }
        }

        [Fact]
        public void EditTeam_SavesTheNewNameAndController_AndClosingRefreshesTheMainWindow()
        {
            using (TestLeague league = new TestLeague())
            using (FormLeagueEditor editor = open(league))
            {
                DataGridView grid = field<DataGridView>(editor, "DgvTeams");
                // Rows are sorted by name, so row 1 is Stealth, renamed here to Swarm.
                endEdit(editor, grid.Rows[1], COL_NAME, "Swarm");
                endEdit(editor, grid.Rows[1], COL_CTRL, "Daktronics");
                // Closing is expected to rebuild Globals.Teams, clear the standings' changed state
                // and write NLL's settings file.
                editor.Close();

                DataRow[] saved = new Datafeed("NLL").Standings.Select("", "Team");
                Assert.Equal(new[] { "Rock", "Swarm" }, System.Array.ConvertAll(saved, row => (string)row["Team"]));
                Assert.Contains("Swarm,Daktronics", File.ReadAllLines(Globals.ControllersFile));
                Assert.Equal(new[] { "Rock", "Swarm" }, Globals.Teams.ConvertAll(team => team.name));
                Assert.Equal(new[] { "Daktronics2", "Daktronics" }, Globals.Teams.ConvertAll(team => team.controller));
                Assert.False(Globals.Datafeed.StandingsChanged());
                Assert.True(File.Exists(league.LeagueFolder("NLL") + Globals.SettingsFile));
            }
        }

        [Fact]
        public void ShowingAnotherLeagueFirst_KeepsItsControllersOutOfTheCurrentLeague()
        {
            using (TestLeague league = new TestLeague())
            using (FormLeagueEditor editor = open(league))
            {
                ComboBox combo = field<ComboBox>(editor, "comboBoxLeague");
                DataGridView grid = field<DataGridView>(editor, "DgvTeams");
                // OHL has no standings, so its grid is empty; after switching back, an edit to
                // Stealth must write NLL's lines only, keeping Rock on Daktronics2 and leaving out
                // Generals.
                combo.Text = "OHL";
                Assert.Equal(0, grid.Rows.Count - 1);
                combo.Text = "NLL";
                endEdit(editor, grid.Rows[1], COL_CTRL, "Daktronics");

                Assert.Equal(new[] { "Rock,Daktronics2", "Stealth,Daktronics" }, File.ReadAllLines(Globals.ControllersFile));
                Assert.Equal(2, Globals.TeamControllers.Count);
            }
        }

        [Fact]
        public void DeleteLeague_DeletesTheShownLeagues_AndWithNoLeagueLeftKeepsTheLeaguesFolder()
        {
            using (TestLeague league = new TestLeague())
            using (FormLeagueEditor editor = open(league))
            {
                Button delete = field<Button>(editor, "buttonDelete");
                // The first delete removes the shown NLL and the combo moves to OHL; the second
                // removes OHL, leaving no league folders.
                clickAndAnswerYes(delete);
                Assert.False(Directory.Exists(league.LeagueFolder("NLL")));
                Assert.Equal("OHL", field<ComboBox>(editor, "comboBoxLeague").Text);
                clickAndAnswerYes(delete);
                Assert.Empty(Directory.GetDirectories(Globals.LeaguesFolder));

                // A plain file in the leagues folder; with no league left, a further delete is
                // expected to keep both the folder and the file.
                File.WriteAllText(Globals.LeaguesFolder + "notes.txt", "kept");
                clickAndAnswerYes(delete);
                Assert.True(File.Exists(Globals.LeaguesFolder + "notes.txt"));
            }
        }
    }
}
