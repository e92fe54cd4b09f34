// Stand-in for the Microsoft Jet 4.0 OLE DB provider, which needs Windows COM: the connection
// that Datafeed opens, kept on an SQLite file through Mono.Data.Sqlite. Compiled in only when
// not building on Windows.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private string m_strConnectionString = string.Empty;
        internal SqliteConnection Sqlite = new SqliteConnection();

        /// <summary>
        /// Takes the Jet connection string as it is and opens its Data Source with SQLite.
        /// </summary>
        public string ConnectionString
        {
            get { return m_strConnectionString; }
            set
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = value;
                Sqlite.ConnectionString = "Data Source=" + diskPath((string)builder["Data Source"]);
                m_strConnectionString = value;
            }
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Close()
        {
            Sqlite.Close();
        }

        /// <summary>
        /// Jet opens files as Windows names them: backslashes, and names that match without case,
        /// as MONO_IOMAP lets the managed file calls do. SQLite opens the path as it is, so each
        /// part takes the case that it has on disk.
        /// </summary>
        private static string diskPath(string strPath)
        {
            string[] astrParts = strPath.Replace('\\', '/').Split('/');
            string strResult = astrParts[0];
            for (int i = 1; i < astrParts.Length; i++)
            {
                if (astrParts[i].Length == 0) continue;
                string strFolder = strResult.Length > 0 ? strResult : "/";
                string strPart = astrParts[i];
                if (Directory.Exists(strFolder))
                {
                    foreach (string strEntry in Directory.GetFileSystemEntries(strFolder))
                    {
                        string strName = Path.GetFileName(strEntry);
                        if (strName == astrParts[i]) { strPart = strName; break; }
                        if (string.Compare(strName, astrParts[i], true) == 0) strPart = strName;
                    }
                }
                strResult += "/" + strPart;
            }
            return strResult;
        }
    }
}
