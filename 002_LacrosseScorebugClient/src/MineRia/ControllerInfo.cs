namespace MineRia
{
    /// <summary>
    /// The scoreboard controller that a team's arena uses, one line of Controllers.txt.
    /// </summary>
    public class ControllerInfo
    {
        public string Team { get; set; }
        public string Controller { get; set; }

        public ControllerInfo(string team, string controller)
        {
            Team = team;
            Controller = controller;
        }
    }
}
