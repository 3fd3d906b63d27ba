using System.Collections.Generic;
using Microsoft.Office.Interop.Visio;
using System.Windows.Controls;

namespace SPNetworkTopology
{
    /// <summary>
    /// Class representing the visio application objects.
    /// </summary>
    public static class VisioObjects
    {
        /// <summary>
        /// A visio application object.
        /// </summary>
        public static Microsoft.Office.Interop.Visio.Application visApplication;

        /// <summary>
        /// A visio document object.
        /// </summary>
        public static Document visDocument;

        /// <summary>
        /// Represents the list of visio documents.
        /// </summary>
        public static List<Document> visDocumentList;

        /// <summary>
        /// Represents the visio ribbon list.
        /// </summary>
        public static Dictionary<Document, SharepointNetworkTopologyRibbon> visDocRibbonCollection;
    }
}
