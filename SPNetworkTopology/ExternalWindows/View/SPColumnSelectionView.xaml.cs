/*
 * Code-behind for the SPColumnSelectionView user control; the constructor only loads its XAML and
 * adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace SPNetworkTopology.ExternalWindows.View
{
    /// <summary>
    /// Interaction logic for SPColumnSelectionView.xaml
    /// </summary>
    /// 
    public partial class SPColumnSelectionView : UserControl
    {
        public SPColumnSelectionView()
        {
            InitializeComponent();
        }
    }  
}
