// Stand-in for the Microsoft Jet 4.0 OLE DB provider: the data adapter, handing its work to
// Mono.Data.Sqlite's adapter.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataAdapter
    {
        public MissingSchemaAction MissingSchemaAction = MissingSchemaAction.Add;
        public OleDbCommand SelectCommand;
        public OleDbCommand InsertCommand;
        public OleDbCommand UpdateCommand;
        public OleDbCommand DeleteCommand;

        /// <summary>
        /// With AddWithKey an empty table first gets the schema, primary key included. Its
        /// auto-increment ID becomes a 32-bit integer counting from 1, as Jet's AutoNumber is,
        /// before the rows load, so that new rows get IDs past the highest loaded one.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.Sqlite);
            adapter.MissingSchemaAction = MissingSchemaAction;
            if (MissingSchemaAction == MissingSchemaAction.AddWithKey && dataTable.Columns.Count == 0)
            {
                adapter.FillSchema(dataTable, SchemaType.Source);
                foreach (DataColumn column in dataTable.Columns)
                {
                    if (!column.AutoIncrement) continue;
                    column.DataType = typeof(int);
                    column.AutoIncrementSeed = 1;
                }
            }
            return adapter.Fill(dataTable);
        }

        /// <summary>
        /// Sends the table's added, changed and deleted rows through the insert, update and delete
        /// commands.
        /// </summary>
        public int Update(DataTable dataTable)
        {
            SqliteDataAdapter adapter = new SqliteDataAdapter();
            adapter.InsertCommand = InsertCommand.Sqlite;
            adapter.UpdateCommand = UpdateCommand.Sqlite;
            adapter.DeleteCommand = DeleteCommand.Sqlite;
            return adapter.Update(dataTable);
        }
    }
}
