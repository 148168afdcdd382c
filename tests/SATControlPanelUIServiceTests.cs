/*
 * Exercises the safety acceptance test service through its interface, loading it by class name
 * through a new working context just as Program does. Before each test the constructor copies the
 * OHREF and UI data folders from the test output folder to the start-up folder, where meta files
 * and help are looked up. It also clears the static mask path helper and captures console output,
 * where the UI engine's repositories print every action they execute. The tests then check help
 * reading, the opened mask's labels and the actions printed on deactivate and dispose; Dispose
 * restores the console and deletes the copies.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame;
using Siemens.MC.Drives.Acx.UI.Common.Utils;
using Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.Interfaces;
using Xunit;

namespace Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.Tests
{
    /// <summary>
    /// Tests of the service, loaded by name as the framework loads it. The shipped data files are put
    /// below the start-up folder, where the component looks, and removed after each test.
    /// </summary>
    public class SATControlPanelUIServiceTests : IDisposable
    {
        private static readonly string[] s_DataFolders = { "OHREF", "UI" };

        private static readonly string s_BinFolder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Copying is needed only when the start-up folder differs from the output folder, as under
        /// a test host; trailing '/' is trimmed so "a/" and "a" compare equal.
        /// </summary>
        private static readonly bool s_CopyData =
            Path.GetFullPath(Application.StartupPath).TrimEnd('/') != s_BinFolder.TrimEnd('/');

        private readonly TextWriter m_StandardOutput = Console.Out;

        private readonly StringWriter m_Output = new StringWriter();

        private readonly ISATControlPanelUIService m_Service;

        public SATControlPanelUIServiceTests()
        {
            foreach (string folder in s_CopyData ? s_DataFolders : new string[0])
            {
                string source = Path.Combine(s_BinFolder, folder);
                foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    // The relative part of the path is kept, e.g. source ".../bin/UI" and file
                    // ".../bin/UI/Editor/SATControlPanel.xml" give
                    // "<start-up>/UI/Editor/SATControlPanel.xml".
                    string target = Path.Combine(Application.StartupPath, folder) + file.Substring(source.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
            }

            // The helper is a static singleton shared by all tests, so it is reset here; otherwise
            // a value left by an earlier test would hide whether initialization set it.
            MaskMetaFilePathHelper.Instance.MetaFilePathHelper = null;
            m_Service = new WorkingContext().DlcManager.Load(
                "Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.SATControlPanelUIService") as ISATControlPanelUIService;
            // Redirected last, so that only output from the test body is captured.
            Console.SetOut(m_Output);
        }

        public void Dispose()
        {
            Console.SetOut(m_StandardOutput);
            // Deleting only when the folders were copied keeps the output folder's own data
            // intact.
            foreach (string folder in s_CopyData ? s_DataFolders : new string[0])
            {
                Directory.Delete(Path.Combine(Application.StartupPath, folder), true);
            }
        }

        [Fact]
        public void InitializeSdrEditorFunctionality_ParsesHelpAndInstallsPathHelper()
        {
            m_Service.InitializeSdrEditorFunctionality(Drive("5.2"));

            Assert.NotNull(MaskMetaFilePathHelper.Instance.MetaFilePathHelper);
        }

        [Fact]
        public void InitializeSdrEditorFunctionality_WithoutHelpFile_ThrowsForJobResult()
        {
            // No help data exists for firmware 9.9, so the load must fail as a null job result,
            // and no path helper may be installed afterwards.
            var exception = Assert.Throws<ArgumentNullException>(() => m_Service.InitializeSdrEditorFunctionality(Drive("9.9")));

            Assert.Equal("jobResult", exception.ParamName);
            Assert.Null(MaskMetaFilePathHelper.Instance.MetaFilePathHelper);
        }

        [Fact]
        public void CreateControlPanelUI_ShowsControlPanelMask()
        {
            // The expected texts come from the output-folder copy of SATControlPanel.xml, one
            // label per child of its root, in document order.
            using (ISATControlPanelUI controlPanel = CreateControlPanelUI())
            {
                Control control = controlPanel.GetControl();

                Assert.Equal("FreePositionControl", control.Name);
                Assert.Equal(
                    XDocument.Load(Path.Combine(s_BinFolder, "UI", "Editor", "SATControlPanel.xml")).Root.Elements()
                        .Select(element => (string)element.Attribute("Text")),
                    control.Controls.Cast<Label>().Select(label => label.Text));
            }
        }

        [Fact]
        public void Deactivate_ExecutesSilentDeactivateAction()
        {
            ISATControlPanelUI controlPanel = CreateControlPanelUI();

            controlPanel.Deactivate();

            Assert.Equal("SATControlPanel: ControlPanelCommonActions:SilentDeactivateControlPanelAction",
                m_Output.ToString().Trim());
        }

        [Fact]
        public void Dispose_UninitializesOnceAndDisposesControl()
        {
            ISATControlPanelUI controlPanel = CreateControlPanelUI();
            Control control = controlPanel.GetControl();

            controlPanel.Dispose();
            // A second Dispose must do nothing: the output still holds a single uninitialize line.
            controlPanel.Dispose();

            Assert.Equal("SATControlPanel: ControlPanelCommonActions:ControlPanelUninitialize", m_Output.ToString().Trim());
            Assert.True(control.IsDisposed);
        }

        [Fact]
        public void CreateControlPanelUI_WithoutDriveObjectOrMask_HasNoControl()
        {
            // With DO class Axis no mask is expected, and a null drive object gives a panel
            // without a control; disposing either one must execute no action, so the output stays
            // empty.
            ISATControlPanelUI withoutMask = CreateControlPanelUI("Axis");
            ISATControlPanelUI controlPanel = m_Service.CreateControlPanelUI(null, null);

            Assert.Null(withoutMask.GetControl());
            Assert.Null(controlPanel.GetControl());
            withoutMask.Dispose();
            controlPanel.Dispose();
            Assert.Empty(m_Output.ToString());
        }

        /// <summary>
        /// The DO type is always SERVO; only the firmware version and DO class vary.
        /// </summary>
        private static ICoreObject Drive(string firmwareVersion, string doClass = "Drive")
        {
            return new CoreObject { ["FirmwareVersion"] = firmwareVersion, ["DOType"] = "SERVO", ["DOClass"] = doClass };
        }

        private ISATControlPanelUI CreateControlPanelUI(string doClass = "Drive")
        {
            // Initialization must come first, because masks are found through the path helper it
            // installs; the drive object passed here is separate from, but equal to, the one used
            // for creation.
            m_Service.InitializeSdrEditorFunctionality(Drive("5.2", doClass));
            return m_Service.CreateControlPanelUI(Drive("5.2", doClass), null);
        }
    }
}
