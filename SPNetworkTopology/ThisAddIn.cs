using System.Collections.Generic;
using Microsoft.Office.Interop.Visio;

namespace SPNetworkTopology
{
    /// <summary>
    /// The add-in that the Office tools runtime loads into Visio; on startup it joins VisioEvents to
    /// the application's document events.
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Visio.Application Application;

        public ThisAddIn(Microsoft.Office.Interop.Visio.Application application)
        {
            this.Application = application;
        }

        protected override void Initialize()
        {
            Globals.ThisAddIn = this;
            this.InternalStartup();
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            VisioObjects.visApplication = this.Application;
            VisioObjects.visDocumentList = new List<Document>();
            VisioObjects.visDocRibbonCollection = new Dictionary<Document, SharepointNetworkTopologyRibbon>();

            VisioEvents visioEvents = new VisioEvents();
            this.Application.DocumentCreated += visioEvents.visApplication_DocumentCreatedOpened;
            this.Application.DocumentOpened += visioEvents.visApplication_DocumentCreatedOpened;
            this.Application.BeforeDocumentClose += visioEvents.visApplication_BeforeDocumentClose;
        }

        /// <summary>
        /// Wires the startup handler, as the Office tools' designer does.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
        }
    }
}
