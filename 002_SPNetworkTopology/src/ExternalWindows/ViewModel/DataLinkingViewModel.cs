using System.ComponentModel;
using Microsoft.Office.Tools;
using Microsoft.Office.Interop.Visio;
using Microsoft.SharePoint.Client;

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
}
