/*
 * Hides the grid, guides, connection points, page breaks and rulers of the active Visio window and
 * shows its ribbon anchor bar. Then it goes through each page of each open document, deleting
 * pages that hold no shapes. Every other page gets fixed width, height and scale values, is laid
 * out and centred, and is then resized to fit its contents.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Visio;
using Microsoft.Office.Tools.Ribbon;

namespace SPNetworkTopology
{
    class AlterVisioEnvironment
    {
        public AlterVisioEnvironment()
        {
            Window currentWindow = VisioObjects.visApplication.ActiveWindow;
            currentWindow.ShowGrid = 0;
            currentWindow.ShowGuides = 0;
            currentWindow.ShowConnectPoints = 0;
            currentWindow.ShowPageBreaks = 0;
            currentWindow.ShowRulers = 0;
            // The ribbon anchor bar is found by its window type, converted to a short ID, and made
            // visible.
            currentWindow.Windows.get_ItemFromID(Convert.ToInt16(VisWinTypes.visAnchorBarRibbon)).Visible = true;
            
            foreach (Document document in VisioObjects.visApplication.Documents)
            {
                foreach (Page page in document.Pages.Cast<Page>().ToList())
                {
                    if (page.Shapes.Count.Equals(0))
                    {
                        // Empty pages are removed. The pages are copied before the loop, so a
                        // deletion does not shift the pages still to come.
                        page.Delete(0);
                    }
                    else
                    {
                        // Width, height and scale are set in internal units before Layout runs,
                        // but ResizeToFitContents and AutoSize come later, so they decide the
                        // page's final size.
                        page.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageWidth).ResultIU = 1.0D;
                        page.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageHeight).ResultIU = 17.000D;
                        page.PageSheet.get_CellsSRC((short)VisSectionIndices.visSectionObject, (short)VisRowIndices.visRowPage, (short)VisCellIndices.visPageScale).ResultIU = 2.0D;
                        page.Layout();
                        page.CenterDrawing();
                        page.ResizeToFitContents();
                        page.AutoSize = true;
                    }
                }
            }
        }
    }
}
