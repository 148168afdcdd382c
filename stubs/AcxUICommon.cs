// Stand-in for the product's common UI library: the UI contexts, the meta file path helpers and the
// UI config name builder.
using System.IO;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame;
using Siemens.MC.Drives.Acx.UI.Common.Interfaces;

namespace Siemens.MC.Drives.Acx.UI.Common.Interfaces
{
    /// <summary>
    /// The context that UI meta files belong to.
    /// </summary>
    public enum UIContext
    {
        Editor
    }

    /// <summary>
    /// Creates meta file path helpers.
    /// </summary>
    public interface IMetaFilePathFactory
    {
        IMetaFilePathHelper CreateMetaFilePathHelper(UIContext context);
    }

    /// <summary>
    /// Finds UI meta files.
    /// </summary>
    public interface IMetaFilePathHelper
    {
        string GetMetaFilePath(string name);
    }

    /// <summary>
    /// Builds the names of UI configs.
    /// </summary>
    public interface IUIConfigNameBuilder
    {
        string GetUIConfigNameBasedDO(ICoreObject doCoreObject, string editorName);

        string GetUIConfigNamesBasedDOClass(ICoreObject doCoreObject, string editorName);
    }
}

namespace Siemens.MC.Drives.Acx.UI.Common.Factories
{
    /// <summary>
    /// Creates helpers that find meta files at UI/&lt;context&gt;/&lt;name&gt;.xml below the start-up folder.
    /// </summary>
    public class MetaFilePathFactory : IMetaFilePathFactory
    {
        public MetaFilePathFactory(IWorkingContext workingContext)
        {
        }

        public IMetaFilePathHelper CreateMetaFilePathHelper(UIContext context)
        {
            return new MetaFilePathHelper(Path.Combine(Application.StartupPath, "UI", context.ToString()));
        }

        private class MetaFilePathHelper : IMetaFilePathHelper
        {
            private readonly string m_Folder;

            public MetaFilePathHelper(string folder)
            {
                m_Folder = folder;
            }

            public string GetMetaFilePath(string name)
            {
                return Path.Combine(m_Folder, name + ".xml");
            }
        }
    }
}

namespace Siemens.MC.Drives.Acx.UI.Common.Utils
{
    using Siemens.MC.Drives.Acx.Common.Dlc;

    /// <summary>
    /// Holds the path helper through which masks are found.
    /// </summary>
    public class MaskMetaFilePathHelper
    {
        public static MaskMetaFilePathHelper Instance { get; } = new MaskMetaFilePathHelper();

        public IMetaFilePathHelper MetaFilePathHelper { get; set; }
    }

    /// <summary>
    /// The DLC that names UI configs &lt;editor name&gt;.&lt;DOType&gt; and &lt;editor name&gt;.&lt;DOClass&gt;.
    /// </summary>
    public class UIConfigNameBuilder : Dlc, IUIConfigNameBuilder
    {
        public string GetUIConfigNameBasedDO(ICoreObject doCoreObject, string editorName)
        {
            return editorName + "." + doCoreObject.GetAttributeValue("DOType");
        }

        public string GetUIConfigNamesBasedDOClass(ICoreObject doCoreObject, string editorName)
        {
            return editorName + "." + doCoreObject.GetAttributeValue("DOClass");
        }
    }
}
