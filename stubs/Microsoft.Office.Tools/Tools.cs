// Stand-in for the Office tools runtime (Microsoft.Office.Tools), which is not served here: the
// add-in base class, which the runtime starts once the host has loaded the add-in, and the ribbon
// collection base that the generated Globals class derives from.
using System;

namespace Microsoft.Office.Tools
{
    /// <summary>Base class of an add-in loaded by the Office tools runtime.</summary>
    public abstract class AddInBase
    {
        /// <summary>Raised when the host has loaded the add-in.</summary>
        public event EventHandler Startup;

        /// <summary>What the runtime does once the host has loaded the add-in: the add-in initializes itself, then Startup is raised.</summary>
        public void Load()
        {
            Initialize();
            if (Startup != null)
                Startup(this, EventArgs.Empty);
        }

        protected abstract void Initialize();
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>Base of the generated collection of the add-in's designer ribbons.</summary>
    public class RibbonReadOnlyCollection
    {
    }
}
