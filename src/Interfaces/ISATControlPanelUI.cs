using System;
using System.Windows.Forms;

namespace Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.Interfaces
{
    /// <summary>
    /// The control panel UI of the safety acceptance test.
    /// </summary>
    public interface ISATControlPanelUI : IDisposable
    {
        /// <summary>
        /// Gets the control that shows the control panel.
        /// </summary>
        /// <returns>The control, or null if no control panel was opened.</returns>
        Control GetControl();

        /// <summary>
        /// Deactivates the control panel silently.
        /// </summary>
        void Deactivate();
    }
}
