using System.Collections.Generic;

namespace SPNetworkTopology.ExternalWindows.ViewModel
{
    /// <summary>
    /// What the pages of the data linking wizard share: the SharePoint site and list, the list's
    /// columns and the columns chosen from them.
    /// </summary>
    public class DataLinking
    {
        public string SiteName { get; set; }

        public string ListName { get; set; }

        /// <summary>
        /// The titles of the list's columns, read from SharePoint when the wizard leaves the input page.
        /// </summary>
        public List<string> ExpectedSPColumns { get; set; }

        public List<string> SelectedColumns { get; set; }

        /// <summary>
        /// Set when the data linking wizard finishes; it stays null until then.
        /// </summary>
        public static DataLinking LinkedData { get; set; }
    }
}
