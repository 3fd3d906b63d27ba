/*
 * Hosts the data linking wizard. The constructor binds a new DataLinkingViewModel as the data
 * context and closes the window with DialogResult true whenever that view model raises
 * RequestClose, which happens both when the wizard finishes and when it is cancelled.
 */
using System;
using System.Windows;
using SPNetworkTopology.ExternalWindows.ViewModel;

namespace SPNetworkTopology
{
    /// <summary>
    /// Dialog, ShowDialogBox which Open the Dialog Box
    /// </summary>
    public partial class DataLinkingDialog : Window
    {
        DataLinkingViewModel datalinkingModel;

        public DataLinkingDialog()
        {
            InitializeComponent(); 

            datalinkingModel = new DataLinkingViewModel();
            datalinkingModel.RequestClose += this.OnViewModelRequestClose;
            this.DataContext = datalinkingModel;
        }

        private void OnViewModelRequestClose(object sender, EventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
