/*
 * Code-behind for the SPListSummaryView user control; the constructor only loads its XAML and adds
 * no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace SPNetworkTopology.ExternalWindows.View
{
    /// <summary>
    /// Interaction logic for SPListSummaryView.xaml
    /// </summary>
    public partial class SPListSummaryView : UserControl
    {
        public SPListSummaryView()
        {
            InitializeComponent();
        }
    }
}
