/*
 * Drives the dialog view models through their commands, as their buttons would, and checks what
 * they leave in DataLinking.LinkedData and ServiceLinking.SelectedService, both static. The list
 * reader is exercised too, against the CSV folders that Host.WriteFarmList creates. Link is reused
 * by the diagram test in AddInTests to run the Link Data wizard to completion.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.Client;
using SPNetworkTopology.ExternalWindows.ViewModel;
using SPNetworkTopology.SharePointOperation;
using Xunit;

namespace SPNetworkTopology.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// These columns are selected from the start without any tick; in the Farm list, Status is
        /// the only optional column.
        /// </summary>
        static readonly string[] RequiredColumns = { "Server Name", "Service Name", "Object Type" };

        /// <summary>Runs the Link Data wizard through, with every column of the list.</summary>
        internal static void Link(string site, string list)
        {
            DataLinkingViewModel wizard = new DataLinkingViewModel();
            // The first Next leaves the opening page for the list input page.
            wizard.NextCommand.Execute(null);
            wizard.CurrentPage.DataLinking.SiteName = site;
            wizard.CurrentPage.DataLinking.ListName = list;
            // The second Next reads the list's columns and shows the column selection page.
            wizard.NextCommand.Execute(null);
            ((SPColumnSelectionViewModel)wizard.CurrentPage).SPColumnCollection[0].IsSelected = true;
            // Item 0 ticked above selects every optional column, as the wizard test shows. This
            // third Next moves on to the summary page.
            wizard.NextCommand.Execute(null);
            // The fourth Next closes the wizard and stores DataLinking.LinkedData.
            wizard.NextCommand.Execute(null);
        }

        [Fact]
        public void ConfigureStoresTheTickedServicesOnOkAndNothingOnCancel()
        {
            // The reference is kept so that Assert.Same can prove Cancel left the stored list
            // untouched.
            List<string> before = ServiceLinking.SelectedService;
            ServiceLinkingViewModel model = new ServiceLinkingViewModel();
            int closeRequests = 0;
            model.RequestClose += (sender, e) => closeRequests++;
            List<OptionViewModel<string>> options = model.SPServiceColumnCollection;

            // The first option is a "Select All" entry, followed by the available services in
            // their own order; every option starts ticked.
            Assert.Equal(new[] { "Select All" }.Concat(ServiceLinking.AvailableServices), options.Select(option => option.DisplayName));
            Assert.All(options, option => Assert.True(option.IsSelected));

            // Unticking "Select All" unticks every option, and OK is then disabled because no
            // service would be chosen.
            options[0].IsSelected = false;
            Assert.All(options, option => Assert.False(option.IsSelected));
            Assert.False(model.OkCommand.CanExecute(null));
            model.CancelCommand.Execute(null);
            Assert.Equal(1, closeRequests);
            Assert.Same(before, ServiceLinking.SelectedService);

            options.Single(option => option.DisplayName == "Secure Store Service").IsSelected = true;
            Assert.True(model.OkCommand.CanExecute(null));
            // OK replaces SelectedService with the ticked service names only, without the "Select
            // All" entry, and also requests close, which makes the second close request.
            model.OkCommand.Execute(null);
            Assert.Equal(new[] { "Secure Store Service" }, ServiceLinking.SelectedService);
            Assert.Equal(2, closeRequests);
        }

        [Fact]
        public void AboutOkRequestsClose()
        {
            FrmAboutViewModel model = new FrmAboutViewModel();
            bool closeRequested = false;
            model.RequestClose += (sender, e) => closeRequested = true;
            model.OkCommand.Execute(null);
            Assert.True(closeRequested);
        }

        [Fact]
        public void OptionsSortBySortValueThenByNameAndBeforeNull()
        {
            // The third argument is a sort value. The asserts show that lower values come first,
            // so five sorts before seven even though "z" > "a". Options with a value sort before
            // those without one (seven before alpha). Options without a value compare by name. Any
            // option sorts before null.
            OptionViewModel<string> five = new OptionViewModel<string>("z", "z", 5);
            OptionViewModel<string> seven = new OptionViewModel<string>("a", "a", 7);
            OptionViewModel<string> alpha = new OptionViewModel<string>("alpha", "alpha");
            OptionViewModel<string> beta = new OptionViewModel<string>("beta", "beta");

            Assert.True(five.CompareTo(seven) < 0);
            Assert.True(beta.CompareTo(alpha) > 0);
            Assert.True(seven.CompareTo(alpha) < 0);
            Assert.True(alpha.CompareTo(five) > 0);
            Assert.True(alpha.CompareTo(null) < 0);
        }

        [Fact]
        public void LinkDataWizardReadsTheColumnsAndLinksTheChosenOnes()
        {
            string site = Host.WriteFarmList();
            DataLinkingViewModel wizard = new DataLinkingViewModel();
            bool closeRequested = false;
            wizard.RequestClose += (sender, e) => closeRequested = true;
            // Back is disabled on the first page.
            Assert.False(wizard.BackCommand.CanExecute(null));
            wizard.NextCommand.Execute(null);

            SPListInputViewModel input = Assert.IsType<SPListInputViewModel>(wizard.CurrentPage);
            input.DataLinking.SiteName = site;
            // Next stays disabled until both the site and the list name are set.
            Assert.False(wizard.NextCommand.CanExecute(null));
            input.DataLinking.ListName = "Farm";
            Assert.True(wizard.NextCommand.CanExecute(null));
            wizard.NextCommand.Execute(null);

            SPColumnSelectionViewModel columns = Assert.IsType<SPColumnSelectionViewModel>(wizard.CurrentPage);
            // ExpectedSPColumns follows the CSV header, in file order.
            Assert.Equal(new[] { "Server Name", "Service Name", "Object Type", "Status" }, input.DataLinking.ExpectedSPColumns);
            List<OptionViewModel<string>> options = columns.SPColumnCollection;
            // The required columns are selected without ticking; option 0 adds Status after them
            // and takes it away again.
            Assert.Equal(RequiredColumns, input.DataLinking.SelectedColumns);
            options[0].IsSelected = true;
            Assert.Equal(RequiredColumns.Concat(new[] { "Status" }), input.DataLinking.SelectedColumns);
            options[0].IsSelected = false;
            Assert.Equal(RequiredColumns, input.DataLinking.SelectedColumns);

            // Back returns the same input page instance and moves the IsCurrentPage flags back to
            // it.
            wizard.BackCommand.Execute(null);
            Assert.Same(input, wizard.CurrentPage);
            Assert.True(input.IsCurrentPage);
            Assert.False(columns.IsCurrentPage);

            wizard.NextCommand.Execute(null);
            ((SPColumnSelectionViewModel)wizard.CurrentPage).SPColumnCollection.Single(option => option.DisplayName == "Status").IsSelected = true;
            wizard.NextCommand.Execute(null);
            Assert.IsType<SPListSummaryViewModel>(wizard.CurrentPage);
            Assert.False(closeRequested);
            // Next on the summary page closes the wizard and publishes the choices as
            // DataLinking.LinkedData.
            wizard.NextCommand.Execute(null);

            Assert.True(closeRequested);
            Assert.Equal(site, DataLinking.LinkedData.SiteName);
            Assert.Equal("Farm", DataLinking.LinkedData.ListName);
            Assert.Equal(RequiredColumns.Concat(new[] { "Status" }), DataLinking.LinkedData.SelectedColumns);

            // Cancelling a fresh wizard requests close but keeps the earlier LinkedData instance.
            DataLinking linked = DataLinking.LinkedData;
            DataLinkingViewModel cancelled = new DataLinkingViewModel();
            bool cancelRequested = false;
            cancelled.RequestClose += (sender, e) => cancelRequested = true;
            cancelled.CancelCommand.Execute(null);
            Assert.True(cancelRequested);
            Assert.Same(linked, DataLinking.LinkedData);
        }

        [Fact]
        public void ListOperationNamesAMissingListAndReadsItemsWithTheirIds()
        {
            string site = Host.WriteFarmList();
            // For a missing list, a ServerException is thrown whose message quotes the list name.
            ServerException error = Assert.Throws<ServerException>(() => new SPListOperation().GetColumns(site, "Servers"));
            Assert.Contains("'Servers'", error.Message);

            // Items are keyed 1, 2, 3 in row order. Each item holds only the requested columns, in
            // the order they were requested.
            Dictionary<int, Dictionary<string, string>> items = new SPListOperation().GetItems(site, "Farm", new List<string> { "Server Name", "Status" });
            Assert.Equal(new[] { 1, 2, 3 }, items.Keys);
            Assert.Equal(new[] { "Server Name", "Status" }, items[3].Keys);
            Assert.Equal("SPAPP01", items[3]["Server Name"]);
            Assert.Equal("Disabled", items[3]["Status"]);
        }
    }
}
