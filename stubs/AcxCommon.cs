// Stand-in for the product's common libraries: the constants, the core object assistant, the online
// help provider, the help reference file names and the SDR job that runs work on an STA thread.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;
using Siemens.Automation.ObjectFrame;

namespace Siemens.MC.Drives.Acx.Common
{
    /// <summary>
    /// Common constants.
    /// </summary>
    public static class Constants
    {
        public const string OHREFDirectory = "OHREF";
    }
}

namespace Siemens.MC.Drives.Acx.Common.Interfaces.Utils
{
    /// <summary>
    /// Reads data of core objects.
    /// </summary>
    public interface ICoreObjectAssistant
    {
        string GetFirmwareVersion(ICoreObject coreObject);
    }
}

namespace Siemens.MC.Drives.Acx.Common.Utils
{
    using Siemens.MC.Drives.Acx.Common.Interfaces.Utils;

    /// <summary>
    /// See <see cref="ICoreObjectAssistant"/>.
    /// </summary>
    public class CoreObjectAssistant : ICoreObjectAssistant
    {
        public string GetFirmwareVersion(ICoreObject coreObject)
        {
            return coreObject.GetAttributeValue("FirmwareVersion");
        }
    }
}

namespace Siemens.MC.Drives.Acx.Common.Interfaces.OnlineHelpParser
{
    /// <summary>
    /// Access for the parsed online help data.
    /// </summary>
    public interface IOnlineHelpProvider
    {
        void ReadOnlineHelpData(string fwVersion, string allocationData, string allocationDataPath);
    }
}

namespace Siemens.MC.Drives.Acx.Common.OnlineHelpParser
{
    using Siemens.MC.Drives.Acx.Common.Interfaces.OnlineHelpParser;

    /// <summary>
    /// The DLC that loads online help data files as XML, throwing for a missing or broken file, and
    /// keeps them per firmware version and file name.
    /// </summary>
    public class OnlineHelpProvider : Dlc.Dlc, IOnlineHelpProvider
    {
        private readonly Dictionary<string, XDocument> m_OnlineHelpData = new Dictionary<string, XDocument>();

        public void ReadOnlineHelpData(string fwVersion, string allocationData, string allocationDataPath)
        {
            m_OnlineHelpData[fwVersion + "/" + allocationData] = XDocument.Load(allocationDataPath);
        }
    }
}

namespace Siemens.MC.Drives.Acx.Utilities
{
    /// <summary>
    /// Names help reference data files &lt;prefix&gt;_&lt;DOType&gt;.xml.
    /// </summary>
    public static class HelpReferenceFileNameProvider
    {
        public static string GetHelpReferenceDataFileName(ICoreObject coreObject, string prefix)
        {
            return prefix + "_" + coreObject.GetAttributeValue("DOType") + ".xml";
        }
    }
}

namespace Siemens.MC.Drives.Acx.Utilities.SdrJob
{
    /// <summary>
    /// The thread that a job runs on.
    /// </summary>
    public enum ThreadContext
    {
        NewThreadSTAApartmentState
    }

    /// <summary>
    /// A job that runs its work on a new STA thread and waits for it. What the work throws is written
    /// to the error output and leaves the result default. The stand-in shows no progress.
    /// </summary>
    public class SyncJob<T>
    {
        private readonly Func<T> m_Work;

        private readonly string m_Name;

        public SyncJob(Func<T> work, string name, ThreadContext threadContext)
        {
            m_Work = work;
            m_Name = name;
        }

        public T Result { get; private set; }

        public void Start(bool showProgress)
        {
            var thread = new Thread(Run) { Name = m_Name };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }

        private void Run()
        {
            try
            {
                Result = m_Work();
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(m_Name + ": " + exception.Message);
            }
        }
    }
}
