/*
 * OkCommand builds one RelayCommand on its first read and hands out that same instance afterwards.
 * Running it raises RequestClose with this model as sender, and does nothing when no handler is
 * subscribed.
 */
using System;
using System.Windows.Input;

namespace SPNetworkTopology.ExternalWindows.ViewModel
{
    /// <summary>
    /// The About dialog's model; OK asks the dialog to close.
    /// </summary>
    class FrmAboutViewModel
    {
        private RelayCommand okCommand;

        public event EventHandler RequestClose;

        public ICommand OkCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    okCommand = new RelayCommand(() => this.OnRequestClose());
                }

                return this.okCommand;
            }
        }

        private void OnRequestClose()
        {
            if (RequestClose != null)
                RequestClose(this, EventArgs.Empty);
        }
    }
}
