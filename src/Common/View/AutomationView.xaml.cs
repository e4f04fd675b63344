/*
 * Builds a user control from its markup and, at run time only, gives it a transparent background.
 */
using SuperTicker.Player.Common.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using telerik = Telerik.Windows.Controls;

namespace SuperTicker.Player.Common.View
{
    /// <summary>
    /// Interaction logic for AutomationView.xaml
    /// </summary>
    public partial class AutomationView : UserControl
    {
        public AutomationView()
        {
            this.InitializeComponent();

            // The designer keeps its default background; only running instances become
            // see-through.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Background = Brushes.Transparent;
            }
        }
    }
}
