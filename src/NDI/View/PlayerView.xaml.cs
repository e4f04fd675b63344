/*
 * Loads the player control's markup, then, when not hosted by a designer, sets a transparent
 * background.
 */
using SuperTicker.Player.NDI.ViewModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using telerik = Telerik.Windows.Controls;

namespace SuperTicker.Player.NDI.View
{
    /// <summary>
    /// Interaction logic for PlayerView.xaml
    /// </summary>
    public partial class PlayerView : UserControl
    {
        public PlayerView()
        {
            this.InitializeComponent();

            // In design mode the background from markup is left in place.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Background = Brushes.Transparent;
            }
        }
    }
}
