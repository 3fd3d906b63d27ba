/*
 * Drives the Visio add-in end to end through one Application that Host builds on first use, with
 * ThisAddIn loaded into it. Because the add-in's document list and ribbon map in VisioObjects are
 * static and shared across tests, parallel test runs are switched off for the assembly. One test
 * checks that only a drawing made from the topology template gets the ribbon and loses it on
 * close. Another checks the ribbon XML against the ribbon class's public callbacks. The third runs
 * install, Link Data and Configure in that order, then calls GenerateDiagram and inspects the
 * drawn page.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.Visio;
using SPNetworkTopology.ExternalWindows.ViewModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SPNetworkTopology.Tests
{
    /// <summary>
    /// The stand-in Visio with the add-in started in it, once for the whole run: Globals.ThisAddIn
    /// can be set once per process, and VisioObjects is static.
    /// </summary>
    static class Host
    {
        /// <summary>
        /// The trailing separator is trimmed so Path.Combine and the "Folder + separator" target
        /// directory used by the installer tests each yield exactly one separator; the expected
        /// manifest string depends on that.
        /// </summary>
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        public static readonly string Template = Path.Combine(Folder, "Visio Templates", "SharePoint Topology.vtx");
        /// <summary>
        /// Start runs once, when Host is first touched, so the add-in is loaded a single time for
        /// the whole run.
        /// </summary>
        public static readonly Application Application = Start();

        static Application Start()
        {
            Application application = new Application();
            // The ThisAddIn reference is not kept; tests see its effects only through the
            // application's documents and the static VisioObjects state.
            new ThisAddIn(application).Load();
            return application;
        }

        /// <summary>Writes a SharePoint list as the stand-in site reads it, and returns the site.</summary>
        public static string WriteFarmList()
        {
            // A fresh random temp folder per call gives each test its own site, so earlier runs
            // cannot leave lists behind; the folder is not deleted afterwards.
            string site = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(site);
            // A header row with four columns, then three rows that the list reader numbers as
            // items 1 to 3; SPAPP01 appears twice, and its Disabled Secure Store row is the one
            // the diagram test deselects.
            File.WriteAllLines(Path.Combine(site, "Farm.csv"), new[]
            {
                "Server Name,Service Name,Object Type,Status",
                "SPWEB01,Microsoft SharePoint Foundation Web Application,Web Front End,Online",
                "SPAPP01,Excel Calculation Services,Application Server,Online",
                "SPAPP01,Secure Store Service,Application Server,Disabled",
            });
            return site;
        }
    }

    public class AddInTests
    {
        [Fact]
        public void OnlyTheTemplateDrawingGetsTheRibbonUntilItCloses()
        {
            Application application = Host.Application;
            // Only the drawing made from the template should get the ribbon; the blank document
            // (empty template name) and the docked stencil are the negative cases.
            Document drawing = application.Documents.Add(Host.Template);
            Document blank = application.Documents.Add("");
            Document stencil = application.Documents.OpenEx(Path.Combine(Host.Folder, "Visio Templates", "SharePoint Topology.vss"), (short)VisOpenSaveArgs.visOpenDocked);

            Assert.IsType<SharepointNetworkTopologyRibbon>(drawing.RibbonX);
            Assert.Equal("SharePoint Network Topology", drawing.RibbonXName);
            // Saved still being true shows that attaching the ribbon did not mark the new drawing
            // as modified.
            Assert.True(drawing.Saved);
            Assert.Null(blank.RibbonX);
            Assert.Null(stencil.RibbonX);

            // Closing must also purge the drawing from VisioObjects.visDocumentList and
            // visDocRibbonCollection, otherwise the shared application would keep closed documents
            // in the add-in's static state.
            drawing.Close();
            blank.Close();
            stencil.Close();
            Assert.Null(drawing.RibbonX);
            Assert.DoesNotContain(drawing, VisioObjects.visDocumentList);
            Assert.False(VisioObjects.visDocRibbonCollection.ContainsKey(drawing));
        }

        [Fact]
        public void RibbonXmlNamesTheFourButtonsAndCallbacksTheRibbonHas()
        {
            // Buttons are looked up in the root element's own namespace, so the query works with
            // whatever customUI namespace the XML declares.
            XElement customUI = XElement.Parse(new SharepointNetworkTopologyRibbon().GetCustomUI("Microsoft.Visio.Drawing"));
            XElement[] buttons = customUI.Descendants(customUI.Name.Namespace + "button").ToArray();

            // Assert.Equal compares the sequences in order, so the button order in the XML is part
            // of the contract.
            Assert.Equal(new[] { "btnLinkData", "btnConfigure", "btnDiagramGeneration", "btnAbout" }, buttons.Select(button => (string)button.Attribute("id")));
            Assert.All(buttons, button => Assert.Equal("OnAction", (string)button.Attribute("onAction")));
            Assert.Equal("Ribbon_Load", (string)customUI.Attribute("onLoad"));
            // GetMethod without binding flags finds only public methods, so the callbacks named in
            // the XML must stay public on the ribbon class.
            Assert.NotNull(typeof(SharepointNetworkTopologyRibbon).GetMethod("OnAction"));
            Assert.NotNull(typeof(SharepointNetworkTopologyRibbon).GetMethod("Ribbon_Load"));
        }

        [Fact]
        public void GenerateDiagramDrawsTheServersAndTheChosenServicesOfTheLinkedList()
        {
            // The order matters: install, then link the Farm list, then confirm the service
            // choice, because GenerateDiagram reads all three results from static state.
            InstallerTests.Install(Host.Folder + Path.DirectorySeparatorChar, new Hashtable());
            DialogTests.Link(Host.WriteFarmList(), "Farm");
            ServiceLinkingViewModel configure = new ServiceLinkingViewModel();
            // Unticking Secure Store Service drops the third CSV row, leaving 2 servers + 2
            // services + 2 connectors = 6 shapes, which the count at the end checks.
            configure.SPServiceColumnCollection.Single(option => option.DisplayName == "Secure Store Service").IsSelected = false;
            configure.OkCommand.Execute(null);

            Application application = Host.Application;
            // The blank document and a two-page .vdx are opened first and the template drawing is
            // added last; the final assertions require the other two to report no pages while the
            // drawing holds exactly one.
            Document blank = application.Documents.Add("");
            string twoPages = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".vdx");
            File.WriteAllText(twoPages, "<VisioDocument xmlns='http://schemas.microsoft.com/visio/2003/core'><Pages><Page/><Page/></Pages></VisioDocument>");
            Document emptyPages = application.Documents.OpenEx(twoPages, 0);
            Document drawing = application.Documents.Add(Host.Template);
            // GenerateDiagram takes no document; it works from the linked list and the selected
            // services.
            new VisioOperation().GenerateDiagram();

            Shapes shapes = drawing.Pages.Cast<Page>().Single().Shapes;
            Shape web = shapes.Single(shape => shape.Text == "SPWEB01");
            Shape app = shapes.Single(shape => shape.Text == "SPAPP01");
            Shape webApplication = shapes.Single(shape => shape.Text == "Microsoft SharePoint Foundation Web Application");
            Shape excel = shapes.Single(shape => shape.Text == "Excel Calculation Services");
            Assert.Equal("Web Front End", web.Master.NameU);
            Assert.Equal("Application Server", app.Master.NameU);
            Assert.Equal("Excel Calculation Services", excel.Master.NameU);
            // With the all-nodes flag, ConnectedShapes returns the IDs of shapes glued to either
            // end of the shape's connectors, so each service must be connected only to its own
            // server.
            Assert.Equal(new[] { web.ID }, webApplication.ConnectedShapes(VisConnectedShapesFlags.visConnectedShapesAllNodes, ""));
            Assert.Equal(new[] { app.ID }, excel.ConnectedShapes(VisConnectedShapesFlags.visConnectedShapesAllNodes, ""));
            // FormulaU holds a quoted string literal, hence the escaped quotes; Status comes from
            // the column that Link ticks.
            Assert.Equal("\"Online\"", excel.get_CellsU("Prop.Status").FormulaU);
            Assert.Equal("\"SPAPP01\"", excel.get_CellsU("Prop.ServerName").FormulaU);
            Assert.Equal(2, shapes.Count(shape => shape.Master.NameU == "Dynamic connector"));
            Assert.Equal(6, shapes.Count);
            // A value of 0 means generation turned the grid off in the active window.
            Assert.Equal(0, application.ActiveWindow.ShowGrid);
            Assert.Equal(0, blank.Pages.Count);
            Assert.Equal(0, emptyPages.Pages.Count);

            drawing.Close();
            blank.Close();
            emptyPages.Close();
        }
    }
}
