using System;
using System.Windows;
using SPNetworkTopology.ExternalWindows.ViewModel;

namespace SPNetworkTopology.ExternalWindows.View
{
    /// <summary>
    /// Interaction logic for FrmAbout.xaml
    /// </summary>
    public partial class FrmAbout : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FrmAbout()
        {
            // InitializeComponent must run first so the named labels and hyperlink exist before
            // the view model is attached as the data context.
            this.InitializeComponent();

            FrmAboutViewModel viewModel = new FrmAboutViewModel();
            // Subscribing before the view model is exposed means the OK command's close request
            // always reaches this window.
            viewModel.RequestClose += viewModel_RequestClose;
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Closes the dialog when the view model requests it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewModel_RequestClose(object sender, EventArgs e)
        {
            // Setting DialogResult on a window shown modally closes it, so no separate Close call
            // is needed.
            this.DialogResult = true;
        }
    }
}
