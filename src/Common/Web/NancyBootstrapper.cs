namespace SuperTicker.Player.Common.Web
{
    public class NancyBootstrapper
    {
        /// <summary>
        /// The folder that debug builds take the player's scripts from.
        /// </summary>
        public static string DebugScriptFolder { get; set; }
    }
}
