using System;
using System.ComponentModel;

namespace SPNetworkTopology.ExternalWindows.ViewModel
{
    /// <summary>
    /// Selectable item for option lists; IsSelected raises PropertyChanged so that views and
    /// handlers can react.
    /// </summary>
    public class OptionViewModel<TValue> : INotifyPropertyChanged, IComparable<OptionViewModel<TValue>>
    {
        /// <summary>
        /// Int32.MinValue marks "no sort value", so that number can never be used as a real sort
        /// value.
        /// </summary>
        private const Int32 UNSET_SORT_VALUE = Int32.MinValue;

        private readonly String _displayName;
        private Boolean _isSelected;
        private readonly Int32 _sortValue;
        private readonly TValue _value;

        /// <summary>
        /// Initiailizes an instance of the <see cref="OptionViewModel"/> class.
        /// </summary>
        /// <param name="displayName">The name to revealed to the user.</param>
        /// <param name="value">The associated value.</param>
        public OptionViewModel(string displayName, TValue value)
            : this(displayName, value, UNSET_SORT_VALUE) { }

        /// <summary>
        /// Initiailizes an instance of the <see cref="OptionViewModel"/> class.
        /// </summary>
        /// <param name="displayName">The name to revealed to the user.</param>
        /// <param name="value">The associated value.</param>
        /// <param name="sortValue">The value used for option sorting.</param>
        public OptionViewModel(String displayName, TValue value, Int32 sortValue)
        {
            _displayName = displayName;
            _value = value;
            _sortValue = sortValue;
        }

        /// <summary>
        /// Gets the name to revealed to the user.
        /// </summary>
        public String DisplayName
        {
            get { return _displayName; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this option is selected.
        /// </summary>
        public Boolean IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Assigning the current value does nothing, so handlers run only on a real change;
                // this also stops cascades such as Select All from looping.
                if (value == _isSelected) return;
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Gets the value used for option sorting.
        /// </summary>
        public Int32 SortValue
        {
            get { return _sortValue; }
        }

        internal TValue GetValue()
        {
            return _value;
        }

        #region IComparable<OptionViewModel<TValue>> Members

        /// <summary>
        /// Returns an integer value indicating whether the current option
        /// sorts less than, equal to, or after the specified option.
        /// </summary>
        /// <param name="other">An OptionViewModel instance.</param>
        /// <returns>-1, 0, or 1, if less, equal, or after.</returns>
        public Int32 CompareTo(OptionViewModel<TValue> other)
        {
            // A null option sorts after any real option.
            if (other == null) return -1; // Anything beats null.

            // When both sort values are unset, the display name decides, using a culture-sensitive
            // string comparison.
            if (SortValue == UNSET_SORT_VALUE && other.SortValue == UNSET_SORT_VALUE)
                return DisplayName.CompareTo(other.DisplayName);
            if (SortValue != UNSET_SORT_VALUE && other.SortValue != UNSET_SORT_VALUE)
                return SortValue.CompareTo(other.SortValue);
            // An option with a sort value sorts before one without, so with sort values 5 and
            // unset, the 5 comes first.
            if (SortValue != UNSET_SORT_VALUE && other.SortValue == UNSET_SORT_VALUE)
                return -1; // This one has a sort value, the other doesn't.

            // The only case left is this option unset and the other set, so this one sorts after.
            return 1;
        }

        #endregion


        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// Is raised when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first so that a handler removed between the null
            // check and the call cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
