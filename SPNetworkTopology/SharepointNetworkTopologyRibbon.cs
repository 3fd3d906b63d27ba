/*
 * Ribbon extensibility object for the add-in. Office calls GetCustomUI to get the ribbon XML from
 * an embedded resource, then calls Ribbon_Load, which keeps the ribbon interface and creates the
 * VisioOperation that every button handler uses. OnAction switches on the clicked control's Id. It
 * opens the data linking wizard, the service selection view or the About window through
 * VisioOperation.LaunchDialog, or it generates the diagram.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Office.Core;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SPNetworkTopology
{
    /// <summary>
    /// Add-in ribbon class
    /// </summary>
    [ComVisible(true)]
    public class SharepointNetworkTopologyRibbon : IRibbonExtensibility
    {
        /// <summary>
        /// Add-in ribbon object
        /// </summary>
        private IRibbonUI ribbon;
        /// <summary>
        /// Created in Ribbon_Load; the button callbacks rely on that having run first.
        /// </summary>
        private VisioOperation visioOperation;

        public SharepointNetworkTopologyRibbon()
        {
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// The ribbonID is not used, so the same XML is returned for any ribbon Office asks for.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            return GetResourceText("SPNetworkTopology.Visio.Ribbon.xml");
        }

        #endregion

        #region Ribbon Callbacks

        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            ribbon = ribbonUI;
            visioOperation = new VisioOperation();
        }

        public void OnAction(IRibbonControl control)
        {
            // Any control Id not listed here does nothing.
            switch (control.Id)
            {
                case ("btnLinkData"):
                    DataLinkingDialog dialog = new DataLinkingDialog();
                    visioOperation.LaunchDialog(dialog);
                    break;
                case ("btnConfigure"):
                    ExternalWindows.View.ServiceSelectionView serviceSelectionView = new ExternalWindows.View.ServiceSelectionView();
                    visioOperation.LaunchDialog(serviceSelectionView);
                    break;
                case ("btnDiagramGeneration"):
                    visioOperation.GenerateDiagram();
                    break;
                case ("btnAbout"):
                    ExternalWindows.View.FrmAbout about = new ExternalWindows.View.FrmAbout();
                    visioOperation.LaunchDialog(about);
                    break;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Compares the name, ignoring case, against each embedded resource name and returns the
        /// full text of the first match. It returns null when no resource matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
