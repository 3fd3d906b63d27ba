using System;
using System.Windows;
using System.Windows.Controls;
using SPNetworkTopology.ExternalWindows.ViewModel;

namespace SPNetworkTopology.ExternalWindows.View
{
    /// <summary>
    /// Interaction logic for ServiceSelectionView.xaml
    /// </summary>
    public partial class ServiceSelectionView : Window
    {
        /// <summary>
        /// Initiailizes a new instance of the <see cref="ServiceSelectionView"/> class.
        /// </summary>
        public ServiceSelectionView()
        {
            InitializeComponent();
            ServiceLinkingViewModel viewModel = new ServiceLinkingViewModel();
            // The view model asks the window to close by raising RequestClose, so it never needs a
            // reference to the window.
            viewModel.RequestClose += new EventHandler(serviceViewModel_RequestClose);
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arg.</param>
        void serviceViewModel_RequestClose(object sender, EventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and returns true
            // to LaunchDialog.
            this.DialogResult = true;
        }
    }
}
