// Stand-in for the Microsoft Jet 4.0 OLE DB provider, which needs Windows COM: the connection
// that Datafeed opens, kept on an SQLite file through Mono.Data.Sqlite. Compiled in only when
// not building on Windows.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private string m_strConnectionString = string.Empty;
        internal SqliteConnection Sqlite = new SqliteConnection();

        /// <summary>
        /// Takes the Jet connection string as it is and opens its Data Source with SQLite. SQLite
        /// opens the path as it is, so the Windows backslashes become slashes.
        /// </summary>
        public string ConnectionString
        {
            get { return m_strConnectionString; }
            set
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = value;
                Sqlite.ConnectionString = "Data Source=" + ((string)builder["Data Source"]).Replace('\\', '/');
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
    }
}
