// Does Visio's part for the add-in, and no more: starts the stand-in Visio, loads the add-in as
// the Office tools runtime would, makes a drawing from the add-in's template, a blank drawing and
// opens the add-in's stencil, loads each ribbon the add-in registered, then closes the drawings.
// The ribbon's buttons open WPF dialogs, which do not run here, so none is pressed.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Visio;
using SPNetworkTopology;

namespace VisioHost
{
    static class Program
    {
        class RibbonUI : IRibbonUI
        {
        }

        static void Main()
        {
            Application application = new Application();
            new ThisAddIn(application).Load();

            string templates = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Visio Templates");
            Document drawing = application.Documents.Add(Path.Combine(templates, "SharePoint Topology.vtx"));
            Document blank = application.Documents.Add("");
            application.Documents.OpenEx(Path.Combine(templates, "SharePoint Topology.vss"), (short)VisOpenSaveArgs.visOpenDocked);

            foreach (Document document in application.Documents)
            {
                if (document.RibbonX == null)
                {
                    Console.WriteLine("{0}: no ribbon", document.FullName);
                    continue;
                }

                // Visio asks for the ribbon XML, then calls its onLoad callback by name.
                XElement customUI = XElement.Parse(document.RibbonX.GetCustomUI("Microsoft.Visio.Drawing"));
                string onLoad = (string)customUI.Attribute("onLoad");
                document.RibbonX.GetType().GetMethod(onLoad).Invoke(document.RibbonX, new object[] { new RibbonUI() });
                Console.WriteLine("{0}: ribbon \"{1}\" loaded, buttons {2}", document.FullName, document.RibbonXName,
                    string.Join(", ", customUI.Descendants(customUI.Name.Namespace + "button").Select(button => (string)button.Attribute("id"))));
            }

            drawing.Close();
            blank.Close();
            Console.WriteLine("{0} closed: {1}", drawing.FullName, drawing.RibbonX == null ? "ribbon unregistered" : "ribbon still registered");
        }
    }
}
