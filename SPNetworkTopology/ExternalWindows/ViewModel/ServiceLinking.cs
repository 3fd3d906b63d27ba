/*
 * Holds the static state shared by service selection: a fixed list of service names offered for
 * choosing, and the list of names last confirmed. ServiceLinkingViewModel reads AvailableServices
 * to build its options and writes SelectedService when its OK command runs. Both members are
 * static, so every caller sees the same values.
 */
using System.Collections.Generic;
using SPNetworkTopology.SharePointOperation;
using Microsoft.SharePoint.Client;
using Microsoft.Office.Tools;
using Microsoft.Office.Interop.Visio;

namespace SPNetworkTopology.ExternalWindows.ViewModel
{
    /// <summary>
    /// Has only static members, so it is used through the class name and carries no per-instance
    /// data.
    /// </summary>
    class ServiceLinking
    {
        /// <summary>
        /// The array holds 39 entries but 37 distinct names: 'SharePoint Server Search' and
        /// 'SharePoint Foundation Search' each appear twice. Each entry becomes its own option in
        /// ServiceLinkingViewModel, in this order after 'Select All'. Because List.Remove drops one
        /// occurrence at a time, a duplicated name stays in the selected list until both of its
        /// options are cleared.
        /// </summary>
        public static string[] AvailableServices = { 
                                                        "SharePoint Foundation Search"
                                                        ,"Microsoft SharePoint Foundation Database"
                                                        ,"Microsoft.Office.RecordsManagement.Internal.PolicyConfigService"
                                                        ,"SharePoint Server Search"
                                                        ,"Managed Metadata Web Service"
                                                        ,"User Profile Synchronization Service"
                                                        ,"Microsoft SharePoint Foundation Usage"
                                                        ,"Business Data Connectivity Service"
                                                        ,"Search Administration Web Service"
                                                        ,"Secure Store Service"
                                                        ,"Claims to Windows Token Service"
                                                        ,"Microsoft SharePoint Foundation Tracing"
                                                        ,"Microsoft SharePoint Foundation Workflow Timer Service"
                                                        ,"PerformancePoint Service"
                                                        ,"Microsoft.Office.Server.ApplicationRegistry.SharedService.ApplicationRegistryService"
                                                        ,"SSP Job Control Service"
                                                        ,"Microsoft SharePoint Foundation Sandboxed Code Service"
                                                        ,"Portal Service"
                                                        ,"Visio Graphics Service"
                                                        ,"SharePoint Server Search"
                                                        ,"Document Conversions Launcher Service"
                                                        ,"Document Conversions Load Balancer Service"
                                                        ,"Microsoft.Office.Server.Search.Administration.SearchQueryAndSiteSettingsService"
                                                        ,"Web Analytics Web Service"
                                                        ,"Security Token Service"
                                                        ,"Microsoft SharePoint Foundation Web Application"
                                                        ,"Central Administration"
                                                        ,"Excel Calculation Services"
                                                        ,"Microsoft SharePoint Foundation Incoming E-Mail"
                                                        ,"User Profile Service"
                                                        ,"Access Services"
                                                        ,"Microsoft SharePoint Foundation Subscription Settings Service"
                                                        ,"Microsoft SharePoint Foundation Administration"
                                                        ,"SharePoint Foundation Search"
                                                        ,"Microsoft SharePoint Foundation Timer"
                                                        ,"Microsoft.Office.Server.Search.Administration.NotesWebService"
                                                        ,"Web Analytics Data Processing Service"
                                                        ,"Word Automation Services"
                                                        ,"Application Discovery and Load Balancer Service"
                                                        };

        /// <summary>
        /// Has no value until assigned. ServiceLinkingViewModel's OK command assigns its own
        /// private list here, so the two share one list object rather than holding a copy.
        /// </summary>
        public static List<string> SelectedService { get; set; }
    }
}
