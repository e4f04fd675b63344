/*
 * Builds the stream control from its markup and makes its background transparent at run time,
 * leaving designer previews unchanged.
 */
using SuperTicker.Player.NDI.ViewModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace SuperTicker.Player.NDI.View
{
    /// <summary>
    /// Interaction logic for StreamView.xaml
    /// </summary>
    public partial class StreamView : UserControl
    {
        public StreamView()
        {
            this.InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // Overrides any background set in markup.
                this.Background = Brushes.Transparent;
            }
        }
    }
}
