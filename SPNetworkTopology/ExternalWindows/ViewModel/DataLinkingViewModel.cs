using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Office.Tools;
using Microsoft.Office.Interop.Visio;
using Microsoft.SharePoint.Client;
using SPNetworkTopology.SharePointOperation;

namespace SPNetworkTopology.ExternalWindows.ViewModel
{
    /// <summary>
    /// The base for each page of the data linking wizard; each page reports its own title and
    /// whether it is valid.
    /// </summary>
    public abstract class DataLinkingViewModelBase : INotifyPropertyChanged
    {
        DataLinking _dataLinking;
        bool _isCurrentPage;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dataLinking"></param>
        public DataLinkingViewModelBase(DataLinking dataLinking)
        {
            this._dataLinking = dataLinking;
        }

        /// <summary>
        /// returns dataLinking object
        /// </summary>
        public DataLinking DataLinking
        {
            get
            {
                return this._dataLinking;
            }
        }

        /// <summary>
        /// gets or seyt the IsCurrentpage propert
        /// </summary>
        public bool IsCurrentPage
        {
            get
            {
                return this._isCurrentPage;
            }
            set
            {
                // The event is raised only on a real change, so bindings are not refreshed for the
                // same value.
                if (value == this._isCurrentPage)
                {
                    return;
                }

                this._isCurrentPage = value;
                OnPropertyChanged("IsCurrentPage");
            }
        }

        /// <summary>
        /// returns the display name.
        /// </summary>
        public abstract string DisplayName
        {
            get;
        }

        /// <summary>
        /// Returns if this particila view is valid or not
        /// </summary>
        /// <returns></returns>
        internal abstract bool IsValid();

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }


    /// <summary>
    /// The first wizard page, which holds no DataLinking data, so DataLinking is null for it.
    /// </summary>
    public class WelcomePageViewModel : DataLinkingViewModelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WelcomePageViewModel() : base(null)
        {
        }

        /// <summary>
        /// display name
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return SPNetworkTopologyResource.WelcomePageHeaderBlurb;
            }
        }

        /// <summary>
        /// WelcomePageViewModel is always valid
        /// as per design
        /// </summary>
        /// <returns></returns>
        internal override bool IsValid()
        {
            // Nothing can be entered on this page, so it never blocks moving on.
            return true;
        }


    }

    /// <summary>
    /// The page on which the SharePoint site and list are entered.
    /// </summary>
    public class SPListInputViewModel : DataLinkingViewModelBase
    {
        public SPListInputViewModel(DataLinking dataLinking) : base(dataLinking)
        {
        }

        public override string DisplayName
        {
            get
            {
                return SPNetworkTopologyResource.SPListInputHeader;
            }
        }

        /// <summary>
        /// Valid when both the site and the list are filled in.
        /// </summary>
        internal override bool IsValid()
        {
            return !string.IsNullOrEmpty(this.DataLinking.SiteName) && !string.IsNullOrEmpty(this.DataLinking.ListName);
        }
    }

    /// <summary>
    /// The last page, which shows the site, the list and the selected columns.
    /// </summary>
    public class SPListSummaryViewModel : DataLinkingViewModelBase
    {
        public SPListSummaryViewModel(DataLinking dataLinking) : base(dataLinking)
        {
        }

        public override string DisplayName
        {
            get
            {
                return SPNetworkTopologyResource.SPListSummaryHeader;
            }
        }

        internal override bool IsValid()
        {
            return true;
        }
    }

    /// <summary>
    /// The data linking wizard: walks its pages on one DataLinking, and keeps it in
    /// DataLinking.LinkedData when it finishes.
    /// </summary>
    public class DataLinkingViewModel : INotifyPropertyChanged
    {
        private readonly DataLinking dataLinking = new DataLinking();
        private readonly List<DataLinkingViewModelBase> pages;
        private DataLinkingViewModelBase currentPage;
        private RelayCommand backCommand;
        private RelayCommand nextCommand;
        private RelayCommand cancelCommand;

        public DataLinkingViewModel()
        {
            pages = new List<DataLinkingViewModelBase>
            {
                new WelcomePageViewModel(),
                new SPListInputViewModel(dataLinking),
                new SPColumnSelectionViewModel(dataLinking),
                new SPListSummaryViewModel(dataLinking)
            };
            this.CurrentPage = pages[0];
        }

        public event EventHandler RequestClose;

        public event PropertyChangedEventHandler PropertyChanged;

        public DataLinkingViewModelBase CurrentPage
        {
            get
            {
                return this.currentPage;
            }
            private set
            {
                if (this.currentPage != null)
                    this.currentPage.IsCurrentPage = false;
                this.currentPage = value;
                this.currentPage.IsCurrentPage = true;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CurrentPage"));
            }
        }

        public ICommand BackCommand
        {
            get
            {
                if (this.backCommand == null)
                {
                    backCommand = new RelayCommand(() => this.CurrentPage = pages[pages.IndexOf(this.CurrentPage) - 1],
                                                   () => pages.IndexOf(this.CurrentPage) > 0);
                }

                return this.backCommand;
            }
        }

        public ICommand NextCommand
        {
            get
            {
                if (this.nextCommand == null)
                {
                    nextCommand = new RelayCommand(() => this.MoveNext(), () => this.CurrentPage.IsValid());
                }

                return this.nextCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(() => this.OnRequestClose());
                }

                return this.cancelCommand;
            }
        }

        /// <summary>
        /// Moves to the next page; on the last page it finishes the wizard.
        /// </summary>
        private void MoveNext()
        {
            int index = pages.IndexOf(this.CurrentPage);
            if (index == pages.Count - 1)
            {
                DataLinking.LinkedData = dataLinking;
                this.OnRequestClose();
                return;
            }

            if (this.CurrentPage is SPListInputViewModel)
            {
                // The list's columns are read anew each time the input page is left, and the column
                // page is made again from them.
                try
                {
                    dataLinking.ExpectedSPColumns = new SPListOperation().GetColumns(dataLinking.SiteName, dataLinking.ListName);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(SPNetworkTopologyResource.SharePointErrorMessage, ex.Message));
                    return;
                }

                pages[index + 1] = new SPColumnSelectionViewModel(dataLinking);
            }

            this.CurrentPage = pages[index + 1];
        }

        private void OnRequestClose()
        {
            if (RequestClose != null)
                RequestClose(this, EventArgs.Empty);
        }
    }
}
