using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame;
using System.IO;
using System.Windows.Forms;
using Siemens.MC.Drives.Acx.Common;
using Siemens.MC.Drives.Acx.Common.Interfaces.OnlineHelpParser;
using Siemens.MC.Drives.Acx.Common.Interfaces.Utils;
using Siemens.MC.Drives.Acx.Common.Utils;
using Siemens.MC.Drives.Acx.UI.Common.Factories;
using Siemens.MC.Drives.Acx.UI.Common.Interfaces;
using Siemens.MC.Drives.Acx.UI.Common.Utils;
using Siemens.MC.Drives.Acx.Utilities;
using Siemens.MC.Drives.Acx.Utilities.SdrJob;

namespace Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest
{
    /// <summary>
    /// This class tries to execute the SDR editor startup functionality instead of raising
    /// the editor.
    /// </summary>
    internal class AcxEditorImitator
    {
        /// <summary>
        /// Access for the parsed online help data
        /// </summary>
        private IOnlineHelpProvider m_OnlineHelpProvider;

        /// <summary>
        /// Reads the DO object
        /// </summary>
        /// <value>The DO core object.</value>
        private ICoreObject DOCoreObject { get; }

        /// <summary>
        /// Reads the working context.
        /// </summary>
        /// <value>The working context.</value>
        private IWorkingContext WorkingContext { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcxEditorImitator"/> class.
        /// </summary>
        /// <param name="doCoreObject">The train DO core object.</param>
        /// <param name="workingContext">The working context.</param>
        public AcxEditorImitator(ICoreObject doCoreObject, IWorkingContext workingContext)
        {
            DOCoreObject = doCoreObject;
            WorkingContext = workingContext;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // The help provider must be loaded and its data read before the mask path helper is
            // set up, because both steps are meant to leave the same state an opened editor would
            // have.
            StartParseOnlineHelpData();
            IMetaFilePathFactory metaFilePathFactory = new MetaFilePathFactory(WorkingContext);
            // This writes to a shared singleton, so every later mask lookup in the process uses
            // the editor path helper built from this working context.
            MaskMetaFilePathHelper.Instance.MetaFilePathHelper = metaFilePathFactory.CreateMetaFilePathHelper(UIContext.Editor);
        }

        /// <summary>
        /// Starts the online help parsing according to the current data.
        /// </summary>
        private void StartParseOnlineHelpData()
        {
            // The reference file name is the last part of the path built in
            // ParseOnlineHelpAllocationData, below the firmware version folder.
            string doRefFileName = HelpReferenceFileNameProvider.GetHelpReferenceDataFileName(DOCoreObject, "OHP");

            // This has to run before the job starts, because the job calls m_OnlineHelpProvider
            // and would fail if it were still null.
            GetOnlineHelpProvider();

            string fwVersion = GetFwVersion();

            // Executes parse online help data job
            ExecuteParseOnlineHelpDataJob(doRefFileName, fwVersion);
        }

        /// <summary>
        /// Gets the fw version.
        /// </summary>
        /// <returns>The internal version of the DO.</returns>
        private string GetFwVersion()
        {
            ICoreObjectAssistant coreObjectAssistant = new CoreObjectAssistant();
            return coreObjectAssistant.GetFirmwareVersion(DOCoreObject);
        }

        private void ExecuteParseOnlineHelpDataJob(string doRefFileName, string fwVersion)
        {
            // The lambda always returns true, so a non-null job result shows that the parse
            // finished without throwing on the STA thread.
            var job = new SyncJob<object>(
                    () => { ParseOnlineHelpAllocationData(doRefFileName, fwVersion);
                            return true; },
                    "ParseOnlineHelpData",
                    ThreadContext.NewThreadSTAApartmentState);
            // The result is checked right after Start, so this relies on the job having finished
            // by then.
            job.Start(false);

            Result.VerifyNotNull(job.Result, "jobResult");
        }

        private void ParseOnlineHelpAllocationData(string allocationData, string fwVersion)
        {
            // For example, firmware version "4.7" and file "x.xml" give OHREFDirectory\4.7\x.xml,
            // relative to the application start-up folder.
            string doFullAllocationDataPath = Acx.Common.Constants.OHREFDirectory + @"\" + fwVersion +
                                              @"\" + allocationData;
            string allocationDataPath = Path.GetFullPath(
                                        $@"{Application.StartupPath}\{doFullAllocationDataPath}");
            m_OnlineHelpProvider.ReadOnlineHelpData(fwVersion, allocationData, allocationDataPath);
        }

        /// <summary>
        /// check whether online help parser dlc is loaded. If not load it.
        /// </summary>
        private void GetOnlineHelpProvider()
        {
            if (m_OnlineHelpProvider != null)
            {
                return;
            }

            // The cast yields null if the loaded object is not an IOnlineHelpProvider, and the
            // parse job would then fail.
            m_OnlineHelpProvider =
                WorkingContext.DlcManager.Load("Siemens.MC.Drives.Acx.Common.OnlineHelpParser.OnlineHelpProvider") as IOnlineHelpProvider;
        }
    }
}
