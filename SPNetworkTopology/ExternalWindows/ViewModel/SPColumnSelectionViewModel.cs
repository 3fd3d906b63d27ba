using System;
using System.Collections.Generic;
using System.Linq;

namespace SPNetworkTopology.ExternalWindows.ViewModel
{
    /// <summary>
    /// Dialog page for choosing the SharePoint list columns; the chosen columns are kept in
    /// DataLinking.SelectedColumns.
    /// </summary>
    class SPColumnSelectionViewModel : DataLinkingViewModelBase
    {
        private List<OptionViewModel<String>> sharePointColumnCollection;
        public List<OptionViewModel<String>> SPColumnCollection
        {
            get
            {
                // The collection is built on first access, after the constructor has reset
                // SelectedColumns, so the preselected columns below land in the fresh list.
                if(sharePointColumnCollection == null)
                {
                    CreateSPColumnCreation();
                }

                return sharePointColumnCollection;
            }
        }

        /// <summary>
        /// Creates the collection of SharePoint Columns.
        /// </summary>
        private void CreateSPColumnCreation()
        {
            sharePointColumnCollection = new List<OptionViewModel<String>>();
            List<string> options = this.DataLinking.ExpectedSPColumns.ToList<string>();
            // "Select All" is placed first as an ordinary option, and its changes are handled
            // separately in SelectionChangedAction.
            options.Insert(0, "Select All");
            foreach (string option in options)
            {
                OptionViewModel<String> viewModel = new OptionViewModel<String>(option, option);
                // The handler is attached before IsSelected is set, so the three mandatory columns
                // raise the event and are added to SelectedColumns.
                viewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(columnCol_PropertyChanged);
                if (option.Equals("Server Name") || option.Equals("Service Name") || option.Equals("Object Type"))
                {
                    viewModel.IsSelected = true;
                }

                sharePointColumnCollection.Add(viewModel);
            }
        }

        /// <summary>
        /// Captures the SharePoint Column selection change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Event argument.</param>
        void columnCol_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OptionViewModel<string> optionsViewModel = sender as OptionViewModel<string>;
            SelectionChangedAction(optionsViewModel, optionsViewModel.IsSelected);

            // The page is valid only while at least one column is selected; with the three
            // mandatory columns preselected, it starts with three.
            isValid = !this.DataLinking.SelectedColumns.Count.Equals(0);
        }

        /// <summary>
        /// Defines the action based on SharePoint column selection.
        /// </summary>
        /// <param name="option">The option selected.</param>
        /// <param name="isSelected">Is the option selected or not.</param>
        private void SelectionChangedAction(OptionViewModel<string> option, bool isSelected)
        {
            if (option.GetValue().Equals("Select All"))
            {
                // Toggling each item raises its own change event, and that event adds or removes
                // its column, so "Select All" never enters SelectedColumns itself.
                sharePointColumnCollection.ForEach((item) =>
                    {
                        // Server Name, Service Name and Object Type are left out so that clearing
                        // "Select All" never deselects them.
                        if (!item.DisplayName.Equals("Server Name") && !item.DisplayName.Equals("Service Name") && !item.DisplayName.Equals("Object Type"))
                        {
                            item.IsSelected = isSelected;
                        }
                    });
            }
            else
            {
                if (isSelected)
                {
                    this.DataLinking.SelectedColumns.Add(option.GetValue());
                }
                else
                {
                    this.DataLinking.SelectedColumns.Remove(option.GetValue());
                }
            }
        }

        /// <summary>
        /// Represents is the selection is valid or not.
        /// </summary>
        private bool isValid = true;

        /// <summary>
        /// Initiailizes a new instance of the <see cref="SPColumnSelectionViewModel"/> class.
        /// </summary>
        public SPColumnSelectionViewModel(DataLinking dataLinking)
            : base(dataLinking)
        {
            this.DataLinking.SelectedColumns = new List<string>();
            // The list has just been emptied, so this sets isValid to false until columns are
            // selected.
            isValid = !this.DataLinking.SelectedColumns.Count.Equals(0);
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return SPNetworkTopologyResource.SharePointColumnsSelectionHeader;
            }
        }

        /// <summary>
        /// Check is the user input is valid or not.
        /// </summary>
        /// <returns>True if the optionSelected is valid.</returns>
        internal override bool IsValid()
        {
            return isValid;
        }
    }
}
