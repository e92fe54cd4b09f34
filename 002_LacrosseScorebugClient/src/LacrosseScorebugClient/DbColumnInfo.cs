using System.Data.OleDb;

namespace LacrosseScorebugClient
{
    /// <summary>
    /// One column of a stats table: its database name, its column name in the comma-separated
    /// feed and its tag path in the XML feed. DatafeedIndex is the column's position in the last
    /// feed header read, or -1 while it has none.
    /// </summary>
    public class DbColumnInfo
    {
        public string DbName;
        public string DatafeedName;
        public string Title;
        public OleDbType DbType;
        public int DbSize;
        public string XmlTag;
        public int DatafeedIndex = -1;

        public DbColumnInfo(string strDbName, string strDatafeedName, string strTitle, int nPosition, string strDescription, OleDbType eDbType, int nDbSize, string strXmlTag)
        {
            DbName = strDbName;
            DatafeedName = strDatafeedName;
            Title = strTitle;
            DbType = eDbType;
            DbSize = nDbSize;
            XmlTag = strXmlTag;
        }
    }
}
