/*
 * Lets the user edit one league's teams at a time in a grid, along with the controller chosen for
 * each team. Picking a league in the combo loads its standings table and controller list into the
 * grid. The shared Globals.Datafeed is used when that league is the active one; otherwise a new
 * Datafeed is opened. Each finished cell edit inserts or updates a standings row, and deleting a
 * row removes one. After a successful insert, update or delete, the change is pushed with
 * UpdateStandings and the controller list is saved to the league's controllers file. The league
 * list is read from the subfolders of Globals.LeaguesFolder, so creating, renaming and deleting a
 * league act on folders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using MineRia;

namespace LacrosseScorebugClient
{
	public partial class FormLeagueEditor : Form
	{
		/// <summary>
		/// Indexes into DgvTeams.Columns. They follow the order in which the designer adds the
		/// columns (ID, name, city, code, controller), so they must change if the columns are
		/// reordered.
		/// </summary>
		private const int COL_ID = 0;
		private const int COL_NAME = 1;
		private const int COL_CITY = 2;
		private const int COL_CODE = 3;
		private const int COL_CTRL = 4;

		#region Members

		/// <summary>
		/// True only while Load runs. CellEndEdit returns at once while it is set.
		/// </summary>
		private bool m_bIniting;
		private bool m_bFillData;
		/// <summary>
		/// While true, the combo handler skips its comparison with the loaded league and always
		/// reloads the grid.
		/// </summary>
		private bool m_ignoreEvents;

		/// <summary>
		/// Trimmed name of the league shown in the grid. Empty means no league is loaded, and
		/// writeLeague and Delete League both check for that.
		/// </summary>
		private string m_strLeague = string.Empty;
		/// <summary>
		/// Null when no league is loaded, and briefly while the combo handler switches leagues.
		/// </summary>
		private IDatafeed m_dfLeague;
		/// <summary>
		/// Team/controller pairs for the loaded league, matched by team name ignoring case. The
		/// list is saved to file after each successful insert, update or delete.
		/// </summary>
		private List<ControllerInfo> m_lstControllers = new List<ControllerInfo>();
		/// <summary>
		/// Filled from the ControllerType enum names. It is the controller column's data source and
		/// also the set that loaded controller names are checked against.
		/// </summary>
		private List<string> m_lstAvailControllerNames = new List<string>();

		#endregion

		#region FormLeagueEditor Event Handlers

		public FormLeagueEditor()
		{
			InitializeComponent();
		}

		private void FormLeagueEditor_Load(object sender, EventArgs e)
		{
			m_bIniting = true;
			m_ignoreEvents = true;

			DataGridViewComboBoxColumn dgvcboCtrl = DgvTeams.Columns[COL_CTRL] as DataGridViewComboBoxColumn;
			if (dgvcboCtrl != null)
			{
				foreach (String cntrl in Enum.GetNames(typeof(MineRia.LacrosseController.ControllerType)))
				{
					m_lstAvailControllerNames.Add(cntrl);
				}
				dgvcboCtrl.DataSource = m_lstAvailControllerNames;
				// MaxDropDownItems must be at least 1, hence the fallback when the enum has no
				// names.
				dgvcboCtrl.MaxDropDownItems = m_lstAvailControllerNames.Count > 0 ? m_lstAvailControllerNames.Count : 1;
			}
			
			refreshLeagueCombo();
			// Setting the text selects a matching item and fires SelectedIndexChanged, which fills
			// the grid. The items are upper-cased folder names, so Globals.League is expected to
			// match that form.
			comboBoxLeague.Text = Globals.League;

			m_ignoreEvents = false;
			m_bIniting = false;
		}

		private void FormLeagueEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Committing the open cell first lets CellEndEdit insert or update it while m_dfLeague
			// is still set.
			DgvTeams.EndEdit();

			writeLeague();

			// The main form refreshes its teams only when the loaded league is the active one and
			// its standings changed.
			if (m_dfLeague != null && m_dfLeague.StandingsChanged() && m_dfLeague.League == Globals.League)
			{
				Globals.formMain.UpdateTeams();
			}

			Globals.WritePreferences();

			e.Cancel = false;
		}

		#endregion

		#region Other Event Handlers

		private void DgvTeams_SelectionChanged(object sender, EventArgs e)
		{
			// The new-row placeholder has no database record, so it cannot be deleted.
			buttonDeleteTeam.Enabled = DgvTeams.CurrentRow != null && !DgvTeams.CurrentRow.IsNewRow;
		}

		private void comboBoxLeague_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_ignoreEvents && m_dfLeague != null)
			{
				// Reselecting the loaded league returns without rebuilding the grid. For a
				// different league, EndEdit runs while m_dfLeague still points at the old league,
				// so a pending edit is saved there before the reference is cleared.
				if (m_dfLeague.League != comboBoxLeague.Text)
				{
					DgvTeams.EndEdit();
					m_dfLeague = null;
				}
				else return;
			}


			// With no item selected, m_strLeague keeps its previous value. After Delete League
			// that value is empty, so the grid is cleared.
			if (comboBoxLeague.SelectedIndex >= 0) m_strLeague = comboBoxLeague.Text.Trim();

			m_bFillData = true;
			fillLeagueGrid(DgvTeams, m_strLeague);
			m_bFillData = false;

			// Skipped for an empty name, so league paths are created only for a real league.
			if (m_strLeague.Length > 0)
			{
				Globals.CreateLeaguePaths(m_strLeague);
			}
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			// With no league loaded the name is empty, and the path would be the whole leagues folder.
			if (m_strLeague.Length > 0 && MessageBox.Show("Are you sure you want to delete league '" + m_strLeague + "'?\nWarning! You will lose all data related to the league.",
								"Delete League", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				DirectoryInfo dirInfo = new DirectoryInfo(Globals.LeaguesFolder + m_strLeague);
				if (dirInfo.Exists)
				{
					this.Cursor = Cursors.WaitCursor;

					// Recursive delete removes the league folder with everything in it.
					dirInfo.Delete(true);

					// The folder list is reread only after this pause, while the wait cursor is
					// still shown.
					Thread.Sleep(650);

					this.Cursor = this.DefaultCursor;
				}

				refreshLeagueCombo();

				m_strLeague = string.Empty;
				// m_dfLeague still refers to the deleted league, so the handler sees a different
				// name and loads the first remaining league. If no leagues remain, the text is
				// cleared instead.
				if (comboBoxLeague.Items.Count > 0) comboBoxLeague.Text = comboBoxLeague.Items[0].ToString();
				else comboBoxLeague.Text = string.Empty;
			}
		}

		private void buttonRename_Click(object sender, EventArgs e)
		{
			FormDialog dlg = new FormDialog();
			dlg.SetQuestionAndAnswer("Rename " + comboBoxLeague.Text + " to:", comboBoxLeague.Text);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				string NewName = dlg.Answer.Trim();
				if (NewName == comboBoxLeague.Text) return;

				// The duplicate check is an exact, case-sensitive match against the listed names,
				// which are upper-cased.
				foreach (String league in comboBoxLeague.Items)
				{
					if (NewName == league)
					{
						MessageBox.Show("League '" + league + "' already exists.", "League Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}

				try
				{
					DirectoryInfo dirInfo = new DirectoryInfo(Globals.LeaguesFolder + comboBoxLeague.Text);
					// Only an existing folder is moved. If the move throws, the error is shown and
					// the combo list is left as it was.
					if (dirInfo.Exists)
					{
						string strNewPath = Globals.LeaguesFolder + NewName;
						dirInfo.MoveTo(strNewPath);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("Unable to rename League '" + comboBoxLeague.Text + "' to '" + NewName + "'. Reason: " + ex.Message, 
									"League Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				refreshLeagueCombo();

				m_ignoreEvents = true;
				// With m_ignoreEvents set, the handler skips the EndEdit and compare step and
				// reloads the grid under the new name.
				comboBoxLeague.Text = NewName;
				m_ignoreEvents = false;
			}
		}

		private void buttonNew_Click(object sender, EventArgs e)
		{
			FormDialog dlg = new FormDialog();
			dlg.SetQuestionAndAnswer("Enter a new league name:", string.Empty);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				string NewName = dlg.Answer.Trim();
				// A blank or all-space answer creates nothing.
				if (NewName.Length < 1) return;

				foreach (String league in comboBoxLeague.Items)
				{
					if (NewName == league)
					{
						MessageBox.Show("League '" + league + "' already exists.", "League Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}

                Globals.CreateLeaguePaths(NewName);                

				// The name is added exactly as typed, not upper-cased. Selecting it fires the
				// combo handler, which loads that league into the grid.
				comboBoxLeague.Items.Add(NewName);
				comboBoxLeague.Text = NewName;
			}
		}

		#endregion

		#region Support Methods

		/// <summary>
		/// Rebuilds the league list with one upper-cased entry per subfolder of LeaguesFolder. The
		/// list stays empty if that folder does not exist.
		/// </summary>
		private void refreshLeagueCombo()
		{
			comboBoxLeague.Items.Clear();

			DirectoryInfo dirLeagues = new DirectoryInfo(Globals.LeaguesFolder);
			if (dirLeagues.Exists)
			{
				foreach (DirectoryInfo league in dirLeagues.GetDirectories())
				{
					comboBoxLeague.Items.Add(league.Name.ToUpper());
				}
			}
		}

		/// <summary>
		/// Commits any open edit and, when the loaded league is the active one, asks the main form
		/// to refresh its teams. Any exception is logged as a warning, not shown to the user.
		/// </summary>
		private void writeLeague()
		{
			try
			{
				DgvTeams.EndEdit();

				if (!string.IsNullOrEmpty(m_strLeague))
				{
                    List<TeamInfo> lstTeams = new List<TeamInfo>();

                    // Write league teams
                    for (int rowIndex = 0; rowIndex < DgvTeams.Rows.Count - 1; rowIndex++)
                    {
                        // The loop stops one short of Rows.Count to leave out the new-row
                        // placeholder, which is the last row.
                        DataGridViewRow dgvRow = DgvTeams.Rows[rowIndex];

                        string name = dgvRow.Cells[COL_NAME].Value != null ? dgvRow.Cells[COL_NAME].Value.ToString() : string.Empty;
                        string city = dgvRow.Cells[COL_CITY].Value != null ? dgvRow.Cells[COL_CITY].Value.ToString() : string.Empty;
                        string code = dgvRow.Cells[COL_CODE].Value != null ? dgvRow.Cells[COL_CODE].Value.ToString() : string.Empty;
                        string controller = dgvRow.Cells[COL_CTRL].Value != null ? dgvRow.Cells[COL_CTRL].Value.ToString() : string.Empty;

                        // A row is kept when at least one of its four cells has text. Rows with
                        // all four cells empty are skipped.
                        if (!string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(city) || !string.IsNullOrEmpty(code) || !string.IsNullOrEmpty(controller))
                        {
                            TeamInfo team = new TeamInfo();
                            team.name = name;
                            team.city = city;
                            team.code = code;
                            team.controller = controller;
                            team.makeLongName();

                            lstTeams.Add(team);
                        }
                    }
				}

				if (m_strLeague == Globals.League)
				{
					Globals.formMain.RefreshTeams(m_strLeague);
				}
			}
			catch (Exception ex)
			{
                ErrorLog.Log(ErrorLogType.BLS_WARN, "Unable to save info for the '" + comboBoxLeague.Text + "' league. Reason: " + ex.Message);
			}
		}

        private void buttonDeleteTeam_Click(object sender, EventArgs e)
        {
            if (DgvTeams.CurrentRow != null)
            {
                if (deleteTeam(DgvTeams.CurrentRow))
                {
                    DgvTeams.Rows.Remove(DgvTeams.CurrentRow);
                }
            }
        }

        private void buttonAddTeam_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in DgvTeams.Rows)
            {
                if (row.IsNewRow)
                {
                    DgvTeams.CurrentCell = row.Cells[COL_NAME];
                    DgvTeams.BeginEdit(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Appends a standings row built from the grid cells, with null cells stored as DBNull,
        /// then pushes it with UpdateStandings. On success, the ID the table assigned is copied
        /// into the hidden ID cell, so later edits of that row go to updateTeam. On failure, the
        /// row is taken back out of the table.
        /// </summary>
        private bool insertTeam(DataGridViewRow dgvRow)
        {
            string strErr = string.Empty;
            bool bOk = false;
            
            // get POD values from Grid
			string strTeam = string.Empty;
			string strController = "";
            
			try
			{
				// add new row
				DataTable dtTeam = m_dfLeague.Standings;
				DataRow dr = dtTeam.NewRow();
				object value = dgvRow.Cells[COL_NAME].Value;
				dr["Team"] = value != null ? value : DBNull.Value;
				// The name is kept for the controller lookup below. The cast assumes the cell
				// holds a string, as text-box editing gives.
				if (value != null) strTeam = (string)value;
				value = dgvRow.Cells[COL_CITY].Value;
				dr["City"] = value != null ? value : DBNull.Value;
				value = dgvRow.Cells[COL_CODE].Value;
				dr["ShortName"] = value != null ? value : DBNull.Value;
				value = dgvRow.Cells[COL_CTRL].Value;
				strController = value != null ? (string)value : "";
				dtTeam.Rows.Add(dr);
				if (m_dfLeague.UpdateStandings(ref strErr))
				{
					bOk = true;
					value = dr["ID"];
					dgvRow.Cells[COL_ID].Value = value == null ? DBNull.Value : value;

					int index = -1;
					for (int i = 0; i < m_lstControllers.Count; i++)
					{
						if (string.Compare(strTeam, m_lstControllers[i].Team, true) == 0)
						{
							index = i;
							break;
						}
					}
					// Example: a grid name "Hawks" with an existing entry "HAWKS" compares equal
					// ignoring case, so that entry's controller is replaced and no second entry is
					// added.
					if (index < 0) m_lstControllers.Add(new ControllerInfo(strTeam, strController));
					else m_lstControllers[index].Controller = strController;
				}
				else
				{
					// remove it
					dtTeam.Rows.Remove(dr);
				}
			}
			catch (Exception ex)
			{
				strErr = ex.Message;
			}

			if (!bOk)
			{
				string strMsg = "Unable to insert new League Team.";
				MessageBox.Show(strMsg + "\nReason: " + strErr, "Insert League Team", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Log(ErrorLogType.BLS_WARN, strMsg + " Reason: " + strErr);
			}
			else
			{
				// save teams controllers to file
                Utils.SaveControllers(Globals.LeaguesFolder + "\\" + m_dfLeague.League + Globals.BaseControllersFile, m_lstControllers);

				// update main if this is the current league
				if (m_dfLeague.League == Globals.League)
				{
					// changed the current league, so update it
					Globals.TeamControllers.Clear();
					// ControllerInfo is a class, since its Controller is set through the list
					// indexer. The global list therefore holds the same objects as
					// m_lstControllers, not copies.
					Globals.TeamControllers.AddRange(m_lstControllers);
				}
			}
    
            return bOk;
        }

		/// <summary>
		/// Writes the row's cell values onto the standings record found by its ID, then pushes them
		/// with UpdateStandings. The controller entry is matched on the row's current name and
		/// added if none matches.
		/// </summary>
		private bool updateTeam(DataGridViewRow dgvRow)
		{
			string strErr = string.Empty;
			bool bOk = false;

			// get POD values from Grid
			string strNewTeam = string.Empty;
			string strController = string.Empty;
			
			try
			{
				// change row
				DataTable dtTeam = m_dfLeague.Standings;
				// The hidden ID cell holds an int, set by fillLeagueGrid or written back by
				// insertTeam. Rows.Find looks it up by the table's primary key.
				int id = (int)dgvRow.Cells[COL_ID].Value;
				DataRow dr = dtTeam.Rows.Find(id);
				if (dr != null)
				{
					object value = dgvRow.Cells[COL_NAME].Value;
					dr["Team"] = value != null ? value : DBNull.Value;
					if (value != null) strNewTeam = (string)value;
					value = dgvRow.Cells[COL_CITY].Value;
					dr["City"] = value != null ? value : DBNull.Value;
					value = dgvRow.Cells[COL_CODE].Value;
					dr["ShortName"] = value != null ? value : DBNull.Value;
					value = dgvRow.Cells[COL_CTRL].Value;
					strController = value != null ? (string)value : "";

					bOk = m_dfLeague.UpdateStandings(ref strErr);
					if (bOk)
					{
						int index = -1;
						for (int i = 0; i < m_lstControllers.Count; i++)
						{
							if (string.Compare(strNewTeam, m_lstControllers[i].Team, true) == 0)
							{
								index = i;
								break;
							}
						}
						if (index < 0) m_lstControllers.Add(new ControllerInfo(strNewTeam, strController));
						else m_lstControllers[index].Controller = strController;
					}
				}
				else strErr = "Database record not found.";
			}
			catch (Exception ex)
			{
				strErr = ex.Message;
			}

			if (bOk)
			{
				// save teams controllers to file
                Utils.SaveControllers(Globals.LeaguesFolder + "\\" + m_dfLeague.League + Globals.BaseControllersFile, m_lstControllers);

				// update main if this is the current league
				if (m_dfLeague.League == Globals.League)
				{
					// changed the current league, so update it
					Globals.TeamControllers.Clear();
					Globals.TeamControllers.AddRange(m_lstControllers);
				}
			}
			else
			{
				string strMsg = "Unable to update League Team.";
				MessageBox.Show(strMsg + "\nReason: " + strErr, "Update League Team", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Log(ErrorLogType.BLS_WARN, strMsg + " Reason: " + strErr);
			}

			return bOk;
		}

		private bool deleteTeam(DataGridViewRow dgvRow)
		{
			// The placeholder row has no record, so it returns false without prompting.
			if (dgvRow.IsNewRow) return false;

			string strErr = string.Empty;
			bool bOk = false;

			try
			{
				DataTable dtTeam = m_dfLeague.Standings;
				int id = (int)dgvRow.Cells[COL_ID].Value;
				DataRow dr = dtTeam.Rows.Find(id);
				
				if (dr != null)
				{
                    // Cancelling discards an in-progress cell value, so no edit is left pending on
                    // the row being deleted.
                    if (DgvTeams.IsCurrentCellInEditMode) DgvTeams.CancelEdit();

					string strTeam = dr["Team"].ToString();
					if (MessageBox.Show("Delete '" + strTeam + "'?", "Delete League Team", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						// A "No" answer returns false without any error message.
						return false;
					}

					// Delete only marks the row. UpdateStandings pushes the removal, and the
					// controller entry is dropped only after that succeeds; a failure undoes the mark.
					dr.Delete();
					bOk = m_dfLeague.UpdateStandings(ref strErr);
					if (!bOk) dr.RejectChanges();
					if (bOk)
					{
						for (int i = 0; i < m_lstControllers.Count; i++)
						{
							// Only the first entry whose name matches, ignoring case, is removed.
							if (string.Compare(m_lstControllers[i].Team, strTeam, true) == 0)
							{
								m_lstControllers.RemoveAt(i);
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				strErr = ex.Message;
			}

			if (!bOk)
			{
				string strMsg = "Unable to delete League Team.";
				MessageBox.Show(strMsg + "\nReason: " + strErr, "Delete Team Standings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Log(ErrorLogType.BLS_WARN, strMsg + " Reason: " + strErr);
			}
			else
			{
				// save teams controllers to file
                Utils.SaveControllers(Globals.LeaguesFolder + "\\" + m_dfLeague.League + Globals.BaseControllersFile, m_lstControllers);

				// update main if this is the current league
				if (m_dfLeague.League == Globals.League)
				{
					// changed the current league, so update it
					Globals.TeamControllers.Clear();
					Globals.TeamControllers.AddRange(m_lstControllers);
				}
			}

			return bOk;
		}

		/// <summary>
		/// Clears the grid and the controller list first, and a blank name leaves m_dfLeague null.
		/// The active league reuses the global datafeed and controllers. Any other league opens its
		/// own Datafeed and reads its controllers from file.
		/// </summary>
		private void fillLeagueGrid(DataGridView grdLeague, string strLeague)
		{
			try
			{
				grdLeague.Rows.Clear();
				m_lstControllers.Clear();
				buttonDeleteTeam.Enabled = false;

				if (strLeague.Trim().Length < 1) 
				{
					m_dfLeague = null;
					return;
				}

                if (strLeague != Globals.League)
				{
                    m_dfLeague = new Datafeed(strLeague);
                    Utils.ReadControllers(Globals.LeaguesFolder + strLeague + Globals.BaseControllersFile, m_lstControllers);
				}
				else
				{
					m_dfLeague = Globals.Datafeed;
					m_lstControllers.AddRange(Globals.TeamControllers);
				}

				// validate controllers
				foreach (ControllerInfo info in m_lstControllers)
				{
					// Controller names outside the enum are blanked. A combo cell only accepts
					// values that are in its data source.
					if (!m_lstAvailControllerNames.Contains(info.Controller)) info.Controller = "";
				}

				DataView dvTeams = new DataView(m_dfLeague.Standings);
				// Rows are loaded in ascending team-name order. DBNull values become 0 for the ID
				// and an empty string for text.
				dvTeams.Sort = "Team Asc";

				for (int row = 0; row < dvTeams.Count; row++)
				{
					object value = dvTeams[row]["ID"];
					int iID = value != DBNull.Value ? (int)value : 0;
					value = dvTeams[row]["Team"];
					string strTeam = value != DBNull.Value ? (string)value : "";
					value = dvTeams[row]["ShortName"];
					string strCode = value != DBNull.Value ? (string)value : "";
					value = dvTeams[row]["City"];
					string strCity = value != DBNull.Value ? (string)value : "";

					DgvTeams.Rows.Add(iID,
									  strTeam,
									  strCity,
									  strCode,
									  Utils.GetTeamController(strTeam, m_lstControllers));
				}
			}
			catch (Exception ex)
			{
				ErrorLog.Log(ErrorLogType.BLS_WARN, "LeagueEditor: Unable to fill grid. Reason: " + ex.Message);
			}
		}

		#endregion

		#region DgvTeams Event Handlers

		/// <summary>
		/// The grid has already removed the row when this fires, so deleteTeam's return value is
		/// not used here.
		/// </summary>
		private void DgvTeams_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
			deleteTeam(e.Row);
		}

		private void DgvTeams_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (m_bIniting) return;

            DataGridViewRow dgvRow = DgvTeams.Rows[e.RowIndex];

			// A row with no ID has not been saved yet. It is inserted only once its name cell has
			// a value, so editing other cells first does nothing. Rows that already have an ID are
			// updated each time an edit ends.
			if (dgvRow.Cells[COL_ID].Value == null)
			{
				if (dgvRow.Cells[COL_NAME].Value != null) insertTeam(dgvRow);
			}
			else
			{
				updateTeam(dgvRow);
			}
		}

		#endregion
	}
}
