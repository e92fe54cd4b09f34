using System;
using System.Collections.Generic;
using System.IO;

namespace MineRia
{
    public class Utils
    {
        /// <summary>
        /// The folder of the application's settings.ini and error log, made when missing. It ends
        /// in a separator, so a file name can be added directly.
        /// </summary>
        public static string SystemDataFolder()
        {
            string strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LacrosseScorebugClient") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(strFolder);
            return strFolder;
        }

        /// <summary>
        /// Writes one "Team,Controller" line a team.
        /// </summary>
        public static void SaveControllers(string strFile, List<ControllerInfo> lstControllers)
        {
            List<string> lstLines = new List<string>();
            foreach (ControllerInfo info in lstControllers)
            {
                lstLines.Add(info.Team + "," + info.Controller);
            }
            File.WriteAllLines(strFile, lstLines.ToArray());
        }

        /// <summary>
        /// Adds the file's entries to the list. A missing file adds nothing.
        /// </summary>
        public static void ReadControllers(string strFile, List<ControllerInfo> lstControllers)
        {
            if (!File.Exists(strFile)) return;

            foreach (string strLine in File.ReadAllLines(strFile))
            {
                int nComma = strLine.LastIndexOf(',');
                if (nComma > 0) lstControllers.Add(new ControllerInfo(strLine.Substring(0, nComma).Trim(), strLine.Substring(nComma + 1).Trim()));
            }
        }

        /// <summary>
        /// The controller of the first entry for the team, matched without regard to case, or ""
        /// when there is none.
        /// </summary>
        public static string GetTeamController(string strTeam, List<ControllerInfo> lstControllers)
        {
            foreach (ControllerInfo info in lstControllers)
            {
                if (string.Compare(strTeam, info.Team, true) == 0) return info.Controller;
            }
            return "";
        }
    }
}
