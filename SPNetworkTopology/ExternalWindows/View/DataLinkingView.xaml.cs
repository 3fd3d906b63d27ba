/*
 * Code-behind for the DataLinkingView user control; the constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SPNetworkTopology.ExternalWindows.View
{
    /// <summary>
    /// Interaction logic for DataLinkingView.xaml
    /// </summary>
    public partial class DataLinkingView : UserControl
    {
        public DataLinkingView()
        {
            InitializeComponent();
        }
    }
}
