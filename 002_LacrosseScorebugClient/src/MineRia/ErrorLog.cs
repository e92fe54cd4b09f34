using System;
using System.IO;

namespace MineRia
{
    public enum ErrorLogType
    {
        Error,
        Warning,
        MyError,
        BLS_WARN
    }

    /// <summary>
    /// Appends each message, with its time and type, as one line of ErrorLog.txt in the system
    /// data folder.
    /// </summary>
    public class ErrorLog
    {
        public static string LogFile = "ErrorLog.txt";

        public static void Log(ErrorLogType eType, string strMsg)
        {
            File.AppendAllText(Utils.SystemDataFolder() + LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + eType.ToString() + ": " + strMsg + Environment.NewLine);
        }
    }
}
