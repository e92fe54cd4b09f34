/*
 * Starts the desktop client. It reads the start-up settings and stops with a message if the
 * lockout is on and its date has come. Otherwise it sets up the league's paths, database and
 * controller list in Globals, then runs the main window.
 */
using System;
using System.Windows.Forms;

using MineRia;

namespace LacrosseScorebugClient
{
	static class Program
	{
		/// <summary>
		/// Reads the settings, opens the current league's database and shows the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Globals.ReadInitPreferences();

			if (Globals.EnableLockout && DateTime.Today >= Globals.LockoutDate)
			{
				MessageBox.Show("This version of the Lacrosse Scorebug Client has expired.", "Lacrosse Scorebug Client", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			Globals.LeaguePath = Globals.LeaguesFolder + Globals.League + @"\";
			Globals.InitLeaguePaths();
			Globals.ReadPreferences();

			Datafeed.Initialize();
			Globals.Datafeed = new Datafeed(Globals.League);

			// ReadControllers adds to Globals.TeamControllers and adds nothing when the file is
			// missing, so the window then shows no controllers.
			Utils.ReadControllers(Globals.ControllersFile, Globals.TeamControllers);

			Globals.formMain = new FormMain();
			Application.Run(Globals.formMain);
		}
	}
}
