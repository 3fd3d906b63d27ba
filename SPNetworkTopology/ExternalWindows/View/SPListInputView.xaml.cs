/*
 * Code-behind for the SPListInputView user control; the constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SPNetworkTopology.ExternalWindows.View
{
    /// <summary>
    /// Interaction logic for SPListInputView.xaml
    /// </summary>
    public partial class SPListInputView : UserControl
    {
        public SPListInputView()
        {
            InitializeComponent();
        }
    }
}
