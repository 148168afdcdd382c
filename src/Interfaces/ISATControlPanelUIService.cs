using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;

namespace Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.Interfaces
{
    /// <summary>
    /// The service through which the framework reaches the safety acceptance test control panel.
    /// </summary>
    public interface ISATControlPanelUIService
    {
        /// <summary>
        /// Initializes SDR editor functionality.
        /// </summary>
        /// <param name="doCoreObject">The DO core object.</param>
        void InitializeSdrEditorFunctionality(ICoreObject doCoreObject);

        /// <summary>
        /// Creates the control panel UI for a DO.
        /// </summary>
        /// <param name="doCoreObject">The DO core object.</param>
        /// <param name="editorFrame">The editor frame that shows the control panel.</param>
        /// <returns>The control panel UI, which the caller must dispose.</returns>
        ISATControlPanelUI CreateControlPanelUI(ICoreObject doCoreObject, IEditorFrame editorFrame);
    }
}
