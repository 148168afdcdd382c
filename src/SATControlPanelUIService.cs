/*
 * DLC service with two entry points that use its inherited working context. One runs the SDR
 * editor startup steps through AcxEditorImitator without showing the editor; the other builds a
 * control panel UI for a DO and editor frame.
 */
using Siemens.Automation.Basics;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.MC.Drives.Acx.Common;
using Siemens.MC.Drives.Acx.Common.Dlc;
using Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.Interfaces;

namespace Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest
{
    /// <summary>
    /// See <see cref="ISATControlPanelUIService"/>.
    /// </summary>
    internal class SATControlPanelUIService : Dlc, ISATControlPanelUIService
    {
        /// <summary>
        /// Initializes SDR editor functionality.
        /// </summary>
        /// <param name="doCoreObject">The DO core object.</param>
        public void InitializeSdrEditorFunctionality(ICoreObject doCoreObject)
        {
          // Each call makes a new imitator, so the online help provider is loaded from the DLC
          // manager again every time.
          AcxEditorImitator acxEditorImitator = new AcxEditorImitator(doCoreObject, WorkingContext);
          acxEditorImitator.Initialize();
        }

        /// <summary>
        /// See <see cref="ISATControlPanelUIService.CreateControlPanelUI"/>.
        /// </summary>
        public ISATControlPanelUI CreateControlPanelUI(ICoreObject doCoreObject, IEditorFrame editorFrame)
        {
            // Each call opens a new mask; disposing the returned object releases its engine and
            // control.
            return new SATControlPanelUI(doCoreObject, WorkingContext, editorFrame);
        }
    }
}
