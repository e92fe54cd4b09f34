// Stand-in for the Microsoft Jet 4.0 OLE DB provider: a command and its parameters, run by SQLite
// through Mono.Data.Sqlite. SQLite binds the @ parameters by name. OleDbType stays System.Data's.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommand
    {
        internal SqliteCommand Sqlite;
        private OleDbParameterCollection m_parameters;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            Sqlite = new SqliteCommand(cmdText, connection.Sqlite);
            m_parameters = new OleDbParameterCollection(Sqlite.Parameters);
        }

        public OleDbParameterCollection Parameters
        {
            get { return m_parameters; }
        }
    }

    public class OleDbParameterCollection
    {
        private SqliteParameterCollection m_parameters;

        internal OleDbParameterCollection(SqliteParameterCollection parameters)
        {
            m_parameters = parameters;
        }

        /// <summary>
        /// The value is taken from the row's sourceColumn when the adapter sends a row, and its
        /// type from that value, so the OLE DB type and size are not needed.
        /// </summary>
        public SqliteParameter Add(string name, OleDbType oleDbType, int size, string sourceColumn)
        {
            SqliteParameter parameter = new SqliteParameter(name);
            parameter.SourceColumn = sourceColumn;
            m_parameters.Add(parameter);
            return parameter;
        }
    }
}
