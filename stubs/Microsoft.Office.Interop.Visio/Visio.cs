// Stand-in for Microsoft.Office.Interop.Visio: a plain in-memory Visio, the host program, which is
// not served here. It holds documents, pages, shapes, cells and windows, and draws nothing; only the
// members that the add-in, its tests and the example call are here. Documents.Add reads the
// document-sheet user cells and the pages of a template in the Visio XML drawing format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Visio
{
    public enum VisDocumentTypes { visTypeDrawing = 1, visTypeStencil = 2 }
    public enum VisRibbonXModes { visRXModeDrawing = 1 }
    public enum VisOpenSaveArgs { visOpenDocked = 4 }
    public enum VisWinTypes { visAnchorBarRibbon = 1 }
    public enum VisSectionIndices { visSectionObject = 1, visSectionUser = 242, visSectionProp = 243 }
    public enum VisRowIndices { visRowPage = 10 }
    public enum VisCellIndices { visPageWidth = 0, visPageHeight = 1, visPageScale = 3 }
    public enum VisRowTags { visTagDefault = 0 }
    public enum VisAutoConnectDir { visAutoConnectDirNone = 0 }
    public enum VisConnectedShapesFlags { visConnectedShapesAllNodes = 0 }

    public delegate void EApplication_DocumentCreatedEventHandler(Document doc);
    public delegate void EApplication_DocumentOpenedEventHandler(Document doc);
    public delegate void EApplication_BeforeDocumentCloseEventHandler(Document doc);

    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
            ActiveWindow = new Window();
        }

        public event EApplication_DocumentCreatedEventHandler DocumentCreated;
        public event EApplication_DocumentOpenedEventHandler DocumentOpened;
        public event EApplication_BeforeDocumentCloseEventHandler BeforeDocumentClose;

        public Documents Documents { get; private set; }
        public Window ActiveWindow { get; private set; }

        /// <summary>The first page of the drawing added or opened last.</summary>
        public Page ActivePage { get; private set; }

        /// <summary>There is no real window here.</summary>
        public int WindowHandle32 { get { return 0; } }

        /// <summary>Keeps the ribbon for its document; like Visio, this marks the document as changed.</summary>
        public void RegisterRibbonX(IRibbonExtensibility pRibbon, Document TargetDocument, VisRibbonXModes Flags, string FriendlyName)
        {
            TargetDocument.RibbonX = pRibbon;
            TargetDocument.RibbonXName = FriendlyName;
            TargetDocument.Saved = false;
        }

        public void UnregisterRibbonX(IRibbonExtensibility pRibbon, Document TargetDocument)
        {
            TargetDocument.RibbonX = null;
            TargetDocument.RibbonXName = null;
        }

        internal void Opened(Document document, bool created)
        {
            if (document.Pages.Count > 0)
                ActivePage = document.Pages.Cast<Page>().First();
            if (created && DocumentCreated != null)
                DocumentCreated(document);
            if (!created && DocumentOpened != null)
                DocumentOpened(document);
        }

        internal void Closing(Document document)
        {
            if (BeforeDocumentClose != null)
                BeforeDocumentClose(document);
        }
    }

    public class Documents : IEnumerable
    {
        private readonly Application application;
        private readonly List<Document> items = new List<Document>();
        private int drawingCount;

        internal Documents(Application application)
        {
            this.application = application;
        }

        /// <summary>Makes a new drawing from a template, or a blank one when the name is empty.</summary>
        public Document Add(string FileName)
        {
            Document document = new Document(application, "Drawing" + ++drawingCount, VisDocumentTypes.visTypeDrawing);
            if (FileName.Length == 0)
                document.Pages.Add(new Page(document));
            else
                document.Read(FileName);
            return Open(document, true);
        }

        /// <summary>Opens a file; a stencil (.vss, .vsx) has no pages.</summary>
        public Document OpenEx(string FileName, short Flags)
        {
            if (!File.Exists(FileName))
                throw new COMException("File not found: " + FileName);
            string extension = Path.GetExtension(FileName).ToLowerInvariant();
            // Only .vss and .vsx count as stencils here, so a .vssx would be read as a drawing,
            // unlike Visio, which opens it as a stencil.
            bool stencil = extension == ".vss" || extension == ".vsx";
            Document document = new Document(application, FileName, stencil ? VisDocumentTypes.visTypeStencil : VisDocumentTypes.visTypeDrawing);
            if (!stencil)
                document.Read(FileName);
            return Open(document, false);
        }

        private Document Open(Document document, bool created)
        {
            items.Add(document);
            application.Opened(document, created);
            return document;
        }

        internal void Close(Document document)
        {
            application.Closing(document);
            items.Remove(document);
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }

    public class Document
    {
        internal Document(Application application, string fullName, VisDocumentTypes type)
        {
            Application = application;
            FullName = fullName;
            Type = type;
            Saved = true;
            DocumentSheet = new Shape(null);
            Pages = new Pages();
            Masters = new Masters();
        }

        public Application Application { get; private set; }
        public string FullName { get; private set; }
        public VisDocumentTypes Type { get; private set; }
        public bool Saved { get; set; }
        public Shape DocumentSheet { get; private set; }
        public Pages Pages { get; private set; }
        public Masters Masters { get; private set; }

        /// <summary>The ribbon registered for this document, and its name (stand-in only).</summary>
        public IRibbonExtensibility RibbonX { get; internal set; }
        public string RibbonXName { get; internal set; }

        public void Close()
        {
            Application.Documents.Close(this);
        }

        /// <summary>Reads the document-sheet user cells and the pages of a Visio XML file.</summary>
        internal void Read(string fileName)
        {
            XElement root = XDocument.Parse(File.ReadAllText(fileName)).Root;
            XNamespace ns = root.Name.Namespace;
            foreach (XElement user in root.Elements(ns + "DocumentSheet").Elements(ns + "User"))
                DocumentSheet.get_CellsU("User." + (string)user.Attribute("NameU")).FormulaU = (string)user.Element(ns + "Value");
            foreach (XElement page in root.Elements(ns + "Pages").Elements(ns + "Page"))
                Pages.Add(new Page(this));
        }
    }

    public class Pages : IEnumerable
    {
        private readonly List<Page> items = new List<Page>();

        public int Count { get { return items.Count; } }

        internal void Add(Page page) { items.Add(page); }

        internal void Remove(Page page) { items.Remove(page); }

        /// <summary>Enumerates by index, as Visio does: deleting a page shifts the pages that follow.</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < items.Count; i++)
                yield return items[i];
        }
    }

    public class Page
    {
        internal Page(Document document)
        {
            Document = document;
            Shapes = new Shapes();
            PageSheet = new Shape(this);
        }

        public Document Document { get; private set; }
        public Shapes Shapes { get; private set; }
        public Shape PageSheet { get; private set; }
        public bool AutoSize { get; set; }

        public Shape Drop(object ObjectToDrop, double xPos, double yPos)
        {
            Shape shape = new Shape(this) { ID = Shapes.Count + 1, Master = ObjectToDrop as Master };
            shape.get_CellsU("PinX").ResultIU = xPos;
            shape.get_CellsU("PinY").ResultIU = yPos;
            Shapes.Add(shape);
            return shape;
        }

        public void Delete(short fRenumberPages)
        {
            // fRenumberPages is ignored here; Visio uses it to renumber the default names of the
            // pages that are left.
            Document.Pages.Remove(this);
        }

        // Nothing is drawn here, so there is nothing to lay out, center or fit.
        public void Layout() { }
        public void CenterDrawing() { }
        public void ResizeToFitContents() { }
    }

    public class Shapes : List<Shape>
    {
    }

    public class Shape
    {
        private readonly Page page;
        private readonly Dictionary<string, Cell> cells = new Dictionary<string, Cell>();
        private readonly List<Shape> connected = new List<Shape>();

        internal Shape(Page page)
        {
            this.page = page;
        }

        public int ID { get; internal set; }
        public string Text { get; set; }
        public Master Master { get; internal set; }

        public short get_CellExistsU(string localeIndependentCellName, short fExistsLocally)
        {
            // fExistsLocally is ignored, and a cell exists only after get_CellsU has touched it,
            // unlike Visio, where built-in cells such as PinX always exist.
            return (short)(cells.ContainsKey(localeIndependentCellName) ? -1 : 0);
        }

        public Cell get_CellsU(string localeIndependentCellName)
        {
            Cell cell;
            // Any name makes a new empty cell here, where Visio raises an error for a cell that
            // does not exist.
            if (!cells.TryGetValue(localeIndependentCellName, out cell))
                cells[localeIndependentCellName] = cell = new Cell();
            return cell;
        }

        public Cell get_CellsSRC(short Section, short Row, short Column)
        {
            // Section, row and column form their own name here, so this never reaches a cell set
            // by name, such as PinX, unlike Visio.
            return get_CellsU(Section + "," + Row + "," + Column);
        }

        public void AddNamedRow(short Section, string RowName, short RowTag)
        {
            get_CellsU((Section == (short)VisSectionIndices.visSectionProp ? "Prop." : "User.") + RowName);
        }

        /// <summary>Joins this shape to another by a dynamic connector dropped on the page.</summary>
        public void AutoConnect(Shape ToShape, VisAutoConnectDir PlacementDir, object Connector = null)
        {
            // The Connector argument is ignored; a Dynamic connector master is always dropped, at
            // 0,0, and glued to nothing, unlike Visio.
            page.Drop(page.Document.Masters.get_ItemU("Dynamic connector"), 0, 0);
            connected.Add(ToShape);
            ToShape.connected.Add(this);
        }

        /// <summary>The IDs of the shapes joined to this one by connectors.</summary>
        public int[] ConnectedShapes(VisConnectedShapesFlags Flags, string CategoryFilter)
        {
            return connected.Select(shape => shape.ID).ToArray();
        }
    }

    public class Cell
    {
        /// <summary>
        /// FormulaU and ResultIU are kept apart here, so setting a formula does not change the
        /// result, unlike Visio, which evaluates it.
        /// </summary>
        public string FormulaU { get; set; }
        public double ResultIU { get; set; }
    }

    public class Masters
    {
        private readonly Dictionary<string, Master> items = new Dictionary<string, Master>();

        /// <summary>The master of that name; the stand-in has no art, so each name asked gets a plain master.</summary>
        public Master get_ItemU(string NameUIndex)
        {
            Master master;
            // Visio raises an error for a master name its document lacks.
            if (!items.TryGetValue(NameUIndex, out master))
                items[NameUIndex] = master = new Master { NameU = NameUIndex };
            return master;
        }
    }

    public class Master
    {
        public string NameU { get; internal set; }
    }

    public class Window
    {
        internal Window()
        {
            ShowGrid = ShowGuides = ShowConnectPoints = ShowPageBreaks = ShowRulers = 1;
            Windows = new Windows();
        }

        public short ShowGrid { get; set; }
        public short ShowGuides { get; set; }
        public short ShowConnectPoints { get; set; }
        public short ShowPageBreaks { get; set; }
        public short ShowRulers { get; set; }
        public bool Visible { get; set; }
        public Windows Windows { get; private set; }
    }

    public class Windows
    {
        private readonly Dictionary<short, Window> items = new Dictionary<short, Window>();

        public Window get_ItemFromID(short nID)
        {
            Window window;
            // Any ID makes a new window here; Visio raises an error for an ID with no window.
            if (!items.TryGetValue(nID, out window))
                items[nID] = window = new Window();
            return window;
        }
    }
}
