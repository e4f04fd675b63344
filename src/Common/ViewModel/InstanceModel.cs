/*
 * Bundles one instance's settings model with a player server and a show player, both built from
 * the settings' backing store, and disposes the two together. The add and remove commands are
 * plain slots that are filled in from outside this class.
 */
using RMUtility.ViewModel;
using SuperTicker.PlayerServer;
using System.Windows.Input;

namespace SuperTicker.Player.Common.ViewModel
{
    /// <summary>
    /// One instance: its settings, its player server and its show player.
    /// </summary>
    public class InstanceModel : ModelBase
    {
        public InstanceModel(InstanceSettingsModel settings, string projectFormat)
        {
            this.Settings = settings;
            this.Server = new Server(settings.BackingStore);
            this.Player = new ShowPlayer(settings.BackingStore.PlayerSettings, projectFormat);
        }

        public InstanceSettingsModel Settings { get; }

        public Server Server { get; private set; }

        public ShowPlayer Player { get; private set; }

        public ICommand AddInstanceCommand { get; set; }
        public ICommand RemoveInstanceCommand { get; set; }

        /// <summary>
        /// Disposes the server and then the player, setting each to null, so a second call finds
        /// both null and does nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.Server != null)
            {
                this.Server.Dispose();
                this.Server = null;
            }

            if (this.Player != null)
            {
                this.Player.Dispose();
                this.Player = null;
            }
        }
    }
}
