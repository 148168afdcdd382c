// Stand-in for the framework (Siemens.Automation.*) and the product's DLC base class: the working
// context with its DLC manager, the drive object model, the editor frame and the UI controls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.Basics
{
    using Siemens.MC.Drives.Acx.Common.Dlc;

    /// <summary>
    /// The context that a DLC works in.
    /// </summary>
    public interface IWorkingContext
    {
        IDlcManager DlcManager { get; }
    }

    /// <summary>
    /// Loads DLCs by class name.
    /// </summary>
    public interface IDlcManager
    {
        object Load(string name);
    }

    /// <summary>
    /// A working context that is its own DLC manager: it creates the class of a full name from the
    /// loaded assemblies, hands a DLC this context, and returns null where no class has that name.
    /// </summary>
    public class WorkingContext : IWorkingContext, IDlcManager
    {
        public IDlcManager DlcManager => this;

        public object Load(string name)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(name)).FirstOrDefault(found => found != null);
            if (type == null)
            {
                return null;
            }

            object instance = Activator.CreateInstance(type, true);
            if (instance is Dlc dlc)
            {
                dlc.WorkingContext = this;
            }

            return instance;
        }
    }

    /// <summary>
    /// Checks of values, which throw for a wrong one.
    /// </summary>
    public static class Result
    {
        public static void VerifyNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}

namespace Siemens.MC.Drives.Acx.Common.Dlc
{
    using Siemens.Automation.Basics;

    /// <summary>
    /// The base class of a DLC.
    /// </summary>
    public class Dlc
    {
        public IWorkingContext WorkingContext { get; internal set; }
    }
}

namespace Siemens.Automation.ObjectFrame
{
    /// <summary>
    /// An object of the object model, such as a drive object.
    /// </summary>
    public interface ICoreObject
    {
        string GetAttributeValue(string name);
    }

    /// <summary>
    /// An object whose attributes are set by name.
    /// </summary>
    public class CoreObject : ICoreObject
    {
        private readonly Dictionary<string, string> m_Attributes = new Dictionary<string, string>();

        public string this[string name]
        {
            set { m_Attributes[name] = value; }
        }

        public string GetAttributeValue(string name)
        {
            return m_Attributes.TryGetValue(name, out string value) ? value : null;
        }
    }
}

namespace Siemens.Automation.FrameApplication
{
    /// <summary>
    /// The frame that an editor is shown in.
    /// </summary>
    public interface IEditorFrame
    {
    }
}

namespace Siemens.Automation.UI.Controls
{
    /// <summary>
    /// The framework's user control.
    /// </summary>
    public class UserControl : System.Windows.Forms.UserControl
    {
    }
}
