/*
 * Backs a checklist of services. The option list is built on first read from
 * ServiceLinking.AvailableServices, with a 'Select All' entry placed first and every option
 * checked. Each option's change handler keeps a private list of chosen names in step. OK publishes
 * that list to ServiceLinking.SelectedService and raises RequestClose, while Cancel only raises
 * RequestClose. OK can run only while isValid holds, and isValid is recomputed after each option
 * change.
 */
using System;
using Microsoft.Office.Interop.Visio;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using System.ComponentModel;

namespace SPNetworkTopology.ExternalWindows.ViewModel
{
    class ServiceLinkingViewModel : INotifyPropertyChanged
    {
        List<OptionViewModel<string>> serviceColumnCollection;
        private RelayCommand cancelCommand;
        private RelayCommand okCommand;
        /// <summary>
        /// Starts true because every service begins selected.
        /// </summary>
        private bool isValid = true;

        public List<OptionViewModel<string>> SPServiceColumnCollection
        {
            get
            {
                // The selected list is filled only here, so it stays empty until this property is
                // first read; OK pressed before that would publish an empty list.
                if (serviceColumnCollection == null)
                {
                    SPServiceColumnCreation();
                }

                return serviceColumnCollection;
            }
        }

        #region listcolumn selection

        #region ok command

        public ICommand OkCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    okCommand = new RelayCommand(() => this.OkOrder(),
                                                 () => this.isValid
                                                 );
                }

                return this.okCommand;
            }
        }

        private void OkOrder()
        {
            // Names are kept in the order they were selected, not the order of AvailableServices:
            // a service that is cleared and then checked again is appended at the end.
            ServiceLinking.SelectedService = selectedService;
            this.OnRequestClose();
        }

        #endregion

        #region cancel command
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(() => this.CancelOrder());
                }

                return this.cancelCommand;
            }
        }

        private void CancelOrder()
        {
           this.OnRequestClose();
        }

        #endregion

        private List<string> selectedService = new List<string>();

        public event EventHandler RequestClose;

        private void OnRequestClose()
        {
            if (RequestClose != null)
                RequestClose(this, EventArgs.Empty);
        }

        /// <summary>
        /// Create all the column instnce to be displayed in list view
        /// </summary>
        private void SPServiceColumnCreation()
        {
            serviceColumnCollection = new List<OptionViewModel<string>>();
            List<string> serviceColumn = ServiceLinking.AvailableServices.ToList();
            // 'Select All' is inserted only into this copy at index 0, so
            // ServiceLinking.AvailableServices keeps only service names.
            serviceColumn.Insert(0, "Select All");

            foreach (string serviceName in serviceColumn)
            {
                OptionViewModel<string> column = new OptionViewModel<string>(serviceName, serviceName);
                // IsSelected is set before the handler is attached, so building the list runs no
                // selection logic and does not add any name a second time.
                column.IsSelected = true;

                column.PropertyChanged += columnCol_PropertyChanged;

                selectedService.Add(serviceName);

                serviceColumnCollection.Add(column);
            }

            // 'Select All' was added along with the rest and is removed here, so only service
            // names remain: 39 array entries give 40 options and 39 selected names.
            selectedService.Remove("Select All");
        }

        /// <summary>
        /// raised when a property is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void columnCol_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property name is not checked, so any change notification from an option is
            // treated as a selection change, using the option's current IsSelected.
            OptionViewModel<string> opt = sender as OptionViewModel<string>;
            SelectionChangedAction(opt, opt.IsSelected);

            // Recomputed after every change. For example, when clearing 'Select All' makes every
            // option report that it was cleared, each one removes its name, the count reaches 0,
            // and OK becomes unavailable.
            isValid = !selectedService.Count.Equals(0);
        }

        /// <summary>
        /// decides what actin to tak when selction and deselcoitn of properties happen
        /// </summary>
        /// <param name="option"></param>
        /// <param name="isSelected"></param>
        private void SelectionChangedAction(OptionViewModel<string> option, bool isSelected)
        {
            // Toggling 'Select All' sets every option to the same state. Those changes return
            // through columnCol_PropertyChanged when the options raise PropertyChanged, and that
            // keeps 'Select All' out of the selected list.
            if (option.GetValue().Equals("Select All"))
            {
                serviceColumnCollection.ForEach(item =>
                {
                    if (!item.DisplayName.Equals("Server Name")
                        && !item.DisplayName.Equals("Service Name"))
                        item.IsSelected = isSelected;
                });
            }
            else
            {
                if (isSelected)
                    selectedService.Add(option.GetValue());
                else
                    selectedService.Remove(option.GetValue());
           }
        }
        #endregion
         
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        } 
    }
}
