/*
 * Turns the linked list into a Visio drawing on the active page. CreateDiagram reads the site,
 * list and columns from DataLinking.LinkedData, fetches every item through SPListOperation and
 * keeps only the items whose Service Name is among the chosen services. Each distinct Server Name
 * gets one shape. Each kept item gets a service shape below its server, which holds the item's
 * column values as shape data and is connected to that server.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Visio;
using SPNetworkTopology.ExternalWindows.ViewModel;
using SPNetworkTopology.SharePointOperation;

namespace SPNetworkTopology
{
    /// <summary>
    /// Draws the servers of the linked SharePoint list and their chosen services on the active page.
    /// </summary>
    class GenerateDiagram
    {
        public void CreateDiagram()
        {
            DataLinking linkedData = DataLinking.LinkedData;
            if (linkedData == null)
            {
                System.Windows.Forms.MessageBox.Show(SPNetworkTopologyResource.NoLinkedDataMessage);
                return;
            }

            // SelectedColumns must include Server Name, Service Name and Object Type, since each
            // item's values are read by those keys below.
            Dictionary<int, Dictionary<string, string>> items = new SPListOperation().GetItems(linkedData.SiteName, linkedData.ListName, linkedData.SelectedColumns);

            // Until services are chosen with Configure, every available service is drawn.
            List<string> services = ServiceLinking.SelectedService ?? ServiceLinking.AvailableServices.ToList();
            List<ServerRowIDCollection> rows = items.Where(item => services.Contains(item.Value["Service Name"]))
                                                    .Select(item => new ServerRowIDCollection { RowID = item.Key, ServerName = item.Value["Server Name"], ServiceName = item.Value["Service Name"] })
                                                    .ToList();

            Document stencil = VisioObjects.visApplication.Documents.OpenEx(new Utility().StencilName, (short)VisOpenSaveArgs.visOpenDocked);
            Page page = VisioObjects.visApplication.ActivePage;
            Dictionary<string, Shape> servers = new Dictionary<string, Shape>();
            foreach (ServerRowIDCollection row in rows)
            {
                Shape server;
                if (!servers.TryGetValue(row.ServerName, out server))
                {
                    // A server's master is named by the Object Type of its first kept item, and
                    // servers go left to right at y 10; for example, the third server goes at x =
                    // 2 + 3 * 2 = 8.
                    server = page.Drop(stencil.Masters.get_ItemU(items[row.RowID]["Object Type"]), 2 + 3 * servers.Count, 10);
                    server.Text = row.ServerName;
                    servers.Add(row.ServerName, server);
                }

                // Services sit at their server's PinX and y 5, so all services of one server share
                // the same spot.
                Shape service = page.Drop(stencil.Masters.get_ItemU(row.ServiceName), server.get_CellsU("PinX").ResultIU, 5);
                service.Text = row.ServiceName;
                foreach (KeyValuePair<string, string> column in items[row.RowID])
                {
                    // Shape data rows are named after the column without its spaces.
                    string rowName = column.Key.Replace(" ", "");
                    service.AddNamedRow((short)VisSectionIndices.visSectionProp, rowName, (short)VisRowTags.visTagDefault);
                    service.get_CellsU("Prop." + rowName + ".Label").FormulaU = Quote(column.Key);
                    service.get_CellsU("Prop." + rowName).FormulaU = Quote(column.Value);
                }

                service.AutoConnect(server, VisAutoConnectDir.visAutoConnectDirNone);
            }

            new AlterVisioEnvironment();
        }

        /// <summary>
        /// Writes a text as a Visio string formula.
        /// </summary>
        private static string Quote(string text)
        {
            // A text a"b becomes "a""b", because Visio formulas write a quote inside a string by
            // doubling it.
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
