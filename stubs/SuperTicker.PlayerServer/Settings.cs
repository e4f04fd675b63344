// Plain stand-in for SuperTicker.PlayerServer, the player server and its graphics player: the
// settings of one instance's server and player.
namespace SuperTicker.PlayerServer.Core
{
    public class CoreSettings
    {
        public CoreSettings()
        {
            this.ServerSettings = new ServerSettings();
            this.PlayerSettings = new PlayerSettings();
        }

        public CoreSettings(CoreSettings original)
        {
            this.ServerSettings = new ServerSettings
            {
                Port = original.ServerSettings.Port,
                Endpoint = original.ServerSettings.Endpoint,
                AutoStartServer = original.ServerSettings.AutoStartServer
            };
            this.PlayerSettings = new PlayerSettings
            {
                Name = original.PlayerSettings.Name,
                ProjectFolder = original.PlayerSettings.ProjectFolder
            };
        }

        public ServerSettings ServerSettings { get; set; }

        public PlayerSettings PlayerSettings { get; set; }
    }

    public class ServerSettings
    {
        public int Port { get; set; }

        public string Endpoint { get; set; }

        public bool AutoStartServer { get; set; } = true;
    }

    public class PlayerSettings
    {
        public string Name { get; set; }

        public string ProjectFolder { get; set; }
    }
}
