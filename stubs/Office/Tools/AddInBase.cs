// Stand-in for the VSTO runtime (Microsoft.Office.Tools): the add-in base class that Word loads.
using System;

namespace Microsoft.Office.Tools
{
    public class AddInBase
    {
        public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();

        public event EventHandler Startup;

        protected virtual Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        /// <summary>What the VSTO runtime does when Word loads the add-in.</summary>
        public void Start()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>What Word asks the add-in for when it builds its ribbon.</summary>
        public Core.IRibbonExtensibility RequestRibbon()
        {
            return CreateRibbonExtensibilityObject();
        }
    }
}
