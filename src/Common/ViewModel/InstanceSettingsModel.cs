/*
 * Exposes one CoreSettings' server and player settings as bindable properties. Each getter reads
 * the store's nested settings objects on every call, so a change made directly on the store shows
 * up on the next read. No change notice is raised for such a change.
 */
using RMUtility.ViewModel;
using SuperTicker.PlayerServer.Core;

namespace SuperTicker.Player.Common.ViewModel
{
    /// <summary>
    /// The server and player settings of one instance. Each setter writes straight to the store and
    /// then raises a change.
    /// </summary>
    public class InstanceSettingsModel : ModelBase<CoreSettings>
    {
        public InstanceSettingsModel(CoreSettings data) : base(data)
        {
        }

        /// <summary>
        /// Name and PlayerName read the same value, but only PlayerName has a setter. That setter
        /// raises a change for PlayerName alone, so a binding to Name is not told when the name
        /// changes.
        /// </summary>
        public string Name => this.BackingStore.PlayerSettings.Name;

        public string PlayerName
        {
            get => this.BackingStore.PlayerSettings.Name;
            set
            {
                this.BackingStore.PlayerSettings.Name = value;
                this.NotifyPropertyChanged(nameof(PlayerName));
            }
        }

        public int ServerPort
        {
            get => this.BackingStore.ServerSettings.Port;
            set
            {
                this.BackingStore.ServerSettings.Port = value;
                this.NotifyPropertyChanged(nameof(ServerPort));
            }
        }

        public string Endpoint
        {
            get => this.BackingStore.ServerSettings.Endpoint;
            set
            {
                this.BackingStore.ServerSettings.Endpoint = value;
                this.NotifyPropertyChanged(nameof(Endpoint));
            }
        }

        public bool AutoStartServer
        {
            get => this.BackingStore.ServerSettings.AutoStartServer;
            set
            {
                this.BackingStore.ServerSettings.AutoStartServer = value;
                this.NotifyPropertyChanged(nameof(AutoStartServer));
            }
        }
    }
}
