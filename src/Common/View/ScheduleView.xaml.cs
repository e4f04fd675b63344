/*
 * Builds a user control from its markup; outside the designer its background becomes transparent
 * so content behind it shows through.
 */
using SuperTicker.Player.Common.ViewModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using telerik = Telerik.Windows.Controls;

namespace SuperTicker.Player.Common.View
{
    public partial class ScheduleView : UserControl
    {
        public ScheduleView()
        {
            this.InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Background = Brushes.Transparent;
            }
        }
    }
}
