namespace MineRia
{
    /// <summary>
    /// One team of the current league, as the main window lists it.
    /// </summary>
    public class TeamInfo
    {
        public string name = string.Empty;
        public string city = string.Empty;
        public string code = string.Empty;
        public string controller = string.Empty;
        public string longName = string.Empty;

        /// <summary>
        /// City and name, such as "Toronto Rock"; either part alone when the other is empty.
        /// </summary>
        public void makeLongName()
        {
            longName = (city + " " + name).Trim();
        }
    }
}
