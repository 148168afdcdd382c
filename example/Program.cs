using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.Interfaces;

namespace Example
{
    /// <summary>
    /// Does the framework's part: loads the control panel service and shows its control panel for a
    /// drive object made of the arguments firmware version, DO type and DO class.
    /// </summary>
    internal class Program : Form, IEditorFrame
    {
        private static void Main(string[] args)
        {
            var service = new WorkingContext().DlcManager.Load(
                "Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.SATControlPanelUIService") as ISATControlPanelUIService;
            var doCoreObject = new CoreObject { ["FirmwareVersion"] = args[0], ["DOType"] = args[1], ["DOClass"] = args[2] };
            service.InitializeSdrEditorFunctionality(doCoreObject);

            using (var form = new Program { Text = "Safety acceptance test", Width = 400, Height = 200 })
            {
                ISATControlPanelUI controlPanel = service.CreateControlPanelUI(doCoreObject, form);
                form.Controls.Add(controlPanel.GetControl());
                form.FormClosed += (sender, e) => controlPanel.Deactivate();
                Application.Run(form);
                controlPanel.Dispose();
            }
        }
    }
}
