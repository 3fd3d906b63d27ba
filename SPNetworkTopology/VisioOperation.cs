/*
 * Shows WPF dialogs modally over the Visio main window and starts diagram creation by handing off
 * to GenerateDiagram.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Office.Interop.Visio;
using Window = System.Windows.Window;

namespace SPNetworkTopology
{
    class VisioOperation
    {
        public void LaunchDialog(Window dialog)
        {
            WindowInteropHelper helper = new WindowInteropHelper(dialog);
            // The owner is set from Visio's window handle before ShowDialog so the dialog stays
            // above the Visio window.
            helper.Owner = new IntPtr(Globals.ThisAddIn.Application.WindowHandle32);
            dialog.ShowDialog();
        }

        public void GenerateDiagram()
        {
            GenerateDiagram generateDiagram = new GenerateDiagram();
            generateDiagram.CreateDiagram();
        }
    }
}
