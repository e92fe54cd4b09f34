using System;
using System.Data;
using System.Windows.Forms;

using MineRia;

namespace LacrosseScorebugClient
{
	/// <summary>
	/// The main window: the current league's teams and the database buttons.
	/// </summary>
	public partial class FormMain : Form
	{
		public FormMain()
		{
			InitializeComponent();
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			RefreshTeams(Globals.League);
		}

		/// <summary>
		/// Refills Globals.Teams from the current league's standings, sorted by team, and the list
		/// from Globals.Teams. Other leagues are ignored. The list is cleared and refilled, never
		/// replaced, because other holders share it.
		/// </summary>
		public void RefreshTeams(string strLeague)
		{
			if (strLeague != Globals.League) return;

			Globals.Teams.Clear();
			DataView dvTeams = new DataView(Globals.Datafeed.Standings);
			dvTeams.Sort = "Team Asc";
			foreach (DataRowView row in dvTeams)
			{
				TeamInfo team = new TeamInfo();
				team.name = row["Team"].ToString();
				team.city = row["City"].ToString();
				team.code = row["ShortName"].ToString();
				team.controller = Utils.GetTeamController(team.name, Globals.TeamControllers);
				team.makeLongName();
				Globals.Teams.Add(team);
			}

			listViewTeams.Items.Clear();
			foreach (TeamInfo team in Globals.Teams)
			{
				listViewTeams.Items.Add(new ListViewItem(new string[] { team.longName, team.code, team.controller }));
			}
		}

		public void UpdateTeams()
		{
			RefreshTeams(Globals.League);
			Globals.Datafeed.AcceptStandingsChanges();
		}

		private void buttonLeagueEditor_Click(object sender, EventArgs e)
		{
			using (FormLeagueEditor dlg = new FormLeagueEditor())
			{
				dlg.ShowDialog(this);
			}
		}

		private void buttonUpdateDatabase_Click(object sender, EventArgs e)
		{
			if (Globals.Datafeed.UpdateDatabase()) UpdateTeams();
		}

		private void buttonUpdateDatabaseXml_Click(object sender, EventArgs e)
		{
			if (Globals.Datafeed.UpdateDatabaseXml()) UpdateTeams();
		}
	}
}
