using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Office.Interop.Visio;
using SPNetworkTopology.ExternalWindows.View;

namespace SPNetworkTopology
{
    /// <summary>
    /// Handles various application level events for Visio Addin
    /// </summary>
    class VisioEvents
    {
        private SharepointNetworkTopologyRibbon visRibbon = null;

        /// <summary>
        /// This event is triggered before the document is closed.
        /// </summary>
        /// <param name="visioDocument">The visio document closing.</param>
        public void visApplication_BeforeDocumentClose(Microsoft.Office.Interop.Visio.Document visioDocument)
        {
            // Only drawings built from this template ever got a ribbon registered, so stencils and
            // other documents are ignored on close as well.
            if (!IsSharepointNetworkTopologyTemplate(visioDocument))
            {
                return;
            }

            if (VisioObjects.visDocumentList.Contains(visioDocument))
            {
                visRibbon = null;
                // The ribbon must be found before it can be unregistered; when no ribbon was
                // stored for this document, both collections are left untouched.
                if (VisioObjects.visDocRibbonCollection.TryGetValue(visioDocument, out visRibbon))
                {
                    visioDocument.Application.UnregisterRibbonX(visRibbon, visioDocument);
                    // Both collections are cleared together so that a reopened document passes the
                    // Contains check below and receives a fresh ribbon.
                    VisioObjects.visDocRibbonCollection.Remove(visioDocument);
                    VisioObjects.visDocumentList.Remove(visioDocument);
                }
            }
        }

        /// <summary>
        /// This event is triggered when document is opened or created.
        /// </summary>
        /// <param name="visioDocument">The visio document opened or created.</param>
        public void visApplication_DocumentCreatedOpened(Microsoft.Office.Interop.Visio.Document visioDocument)
        {
            if (!IsSharepointNetworkTopologyTemplate(visioDocument))
            {
                return;
            }

            // Get the saved state of document.
            bool isDocumentSaved = visioDocument.Saved;

            // The list check stops a second ribbon being registered when the same document raises
            // the event again.
            if (!VisioObjects.visDocumentList.Contains(visioDocument))
            {
                visRibbon = new SharepointNetworkTopologyRibbon();
                // Registering the ribbon alters the document's saved state, which is why the value
                // read above is written back afterwards.
                visioDocument.Application.RegisterRibbonX(visRibbon, visioDocument, VisRibbonXModes.visRXModeDrawing, "SharePoint Network Topology");
                VisioObjects.visDocumentList.Add(visioDocument);
                VisioObjects.visDocRibbonCollection.Add(visioDocument, visRibbon);
            }

            //Set the saved state of document, the saved state should not get change because of addin.
            visioDocument.Saved = isDocumentSaved;
        }

        /// <summary>
        /// This method check if the document is SPNetwork Topology template.
        /// </summary>
        /// <param name="visioDocument">The visio document.</param>
        /// <returns>True if document is SPNetworkTopology</returns>
        private bool IsSharepointNetworkTopologyTemplate(Microsoft.Office.Interop.Visio.Document visioDocument)
        {
            // The lower-cased name lets the extension checks match ".VSS" and ".vss" alike.
            string fullname = visioDocument.FullName.ToLower(System.Globalization.CultureInfo.CurrentCulture);

            // if document is .vss or .vsx or stencil then return.
            if (fullname.EndsWith(".vss") || fullname.EndsWith(".vsx") || visioDocument.Type == VisDocumentTypes.visTypeStencil)
            {
                return false;
            }

            // If the user defined value doesnt exist then return.
            if (!Convert.ToBoolean(visioDocument.DocumentSheet.get_CellExistsU("User.IsSharePointNetworkTopologyTemplate", 0)))
            {
                return false;
            }

            return true;
        }


        
    }
}
