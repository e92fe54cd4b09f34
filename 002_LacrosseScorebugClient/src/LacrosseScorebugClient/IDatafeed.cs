using System.Data;

namespace LacrosseScorebugClient
{
    /// <summary>
    /// The league database as Globals, the main window and the League Editor use it.
    /// </summary>
    public interface IDatafeed
    {
        string League { get; }
        DataTable Standings { get; }
        bool StandingsChanged();
        void AcceptStandingsChanges();
        bool UpdateStandings(ref string strErrorMsg);
        bool UpdateDatabase();
        bool UpdateDatabaseXml();
    }
}
