// Stand-in for the SDR UI engine: not the engine itself, but a plain one that reads a UI config, opens
// a mask as a panel of labels and prints the actions executed on its repositories.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.MC.Drives.Acx.Common.Dlc;
using Siemens.MC.Drives.Acx.UI.Common.Interfaces;
using Siemens.MC.Drives.Acx.UI.Common.Utils;
using Siemens.MC.Drives.Acx.UI.Engine.Interfaces;

namespace Siemens.MC.Drives.Acx.UI.Engine.Interfaces
{
    /// <summary>
    /// The categories of UI elements.
    /// </summary>
    public enum ElementTypeCategory
    {
        Mask
    }

    /// <summary>
    /// Names a UI meta file; the stand-in opens masks only.
    /// </summary>
    public class MetaFileInfo
    {
        public MetaFileInfo(string name, ElementTypeCategory category)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Creates UI engines.
    /// </summary>
    public interface IUIEngineFactory
    {
        IUIEngine CreateUIEngine(string elementFactoryName, UIContext context);
    }

    /// <summary>
    /// A UI engine.
    /// </summary>
    public interface IUIEngine : IServiceProvider, IDisposable
    {
        IUIEnvironment UIEnvironment { get; }

        IMainRepository MainRepository { get; }
    }

    /// <summary>
    /// The environment of a UI engine.
    /// </summary>
    public interface IUIEnvironment
    {
        Control ContainerView { get; set; }

        string EditorBasedDoName { get; set; }

        string EditorBasedCommonDoName { get; set; }

        IEditorFrame EditorFrame { get; set; }

        ICoreObject DriveCoreObject { get; set; }
    }

    /// <summary>
    /// The services of a UI engine.
    /// </summary>
    public interface IUIEngineServices
    {
        void OpenMask(MetaFileInfo metaFileInfo, object parameter);
    }

    /// <summary>
    /// The main repository of a UI engine.
    /// </summary>
    public interface IMainRepository
    {
        IUIConfigRepository UIConfigRepository { get; }

        IEnumerable<IRepository> Repositories { get; }
    }

    /// <summary>
    /// The repository of a UI config.
    /// </summary>
    public interface IUIConfigRepository
    {
        IElement GetElementByID(string id);
    }

    /// <summary>
    /// The repository of an opened mask.
    /// </summary>
    public interface IRepository
    {
        string Id { get; }

        void ExecuteAction(string actionId, bool executeSynchronously);
    }

    /// <summary>
    /// An element of a UI config.
    /// </summary>
    public interface IElement
    {
        IElement GetSubElementByType(string type);

        T GetPropertyValue<T>(string name);
    }
}

namespace Siemens.MC.Drives.Acx.UI.Engine.Factories
{
    /// <summary>
    /// The DLC that creates SDR UI engines.
    /// </summary>
    public class SdrUIEngineFactory : Dlc, IUIEngineFactory
    {
        public IUIEngine CreateUIEngine(string elementFactoryName, UIContext context)
        {
            return new SdrUIEngine();
        }

        private class SdrUIEngine : IUIEngine, IUIEnvironment, IMainRepository, IUIConfigRepository, IUIEngineServices
        {
            private readonly List<IRepository> m_Repositories = new List<IRepository>();

            public IUIEnvironment UIEnvironment => this;

            public IMainRepository MainRepository => this;

            public Control ContainerView { get; set; }

            public string EditorBasedDoName { get; set; }

            public string EditorBasedCommonDoName { get; set; }

            public IEditorFrame EditorFrame { get; set; }

            public ICoreObject DriveCoreObject { get; set; }

            public IUIConfigRepository UIConfigRepository => this;

            public IEnumerable<IRepository> Repositories => m_Repositories;

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IUIEngineServices) ? this : null;
            }

            public IElement GetElementByID(string id)
            {
                string path = FindMetaFile(EditorBasedDoName) ?? FindMetaFile(EditorBasedCommonDoName);
                return path == null ? null : Element.Of(XDocument.Load(path).Descendants()
                    .FirstOrDefault(element => (string)element.Attribute("ID") == id));
            }

            public void OpenMask(MetaFileInfo metaFileInfo, object parameter)
            {
                string path = FindMetaFile(metaFileInfo.Name);
                if (path == null)
                {
                    return;
                }

                var freePositionControl = new Control { Name = "FreePositionControl", Dock = DockStyle.Fill };
                foreach (XElement element in XDocument.Load(path).Root.Elements())
                {
                    freePositionControl.Controls.Add(new Label
                    {
                        Text = (string)element.Attribute("Text"),
                        Top = 25 * freePositionControl.Controls.Count,
                        AutoSize = true
                    });
                }

                var layoutManager = new Control { Name = "LayoutManager", Dock = DockStyle.Fill };
                layoutManager.Controls.Add(freePositionControl);
                ContainerView.Controls.Add(layoutManager);
                m_Repositories.Add(new Repository(metaFileInfo.Name));
            }

            public void Dispose()
            {
                m_Repositories.Clear();
            }

            private static string FindMetaFile(string name)
            {
                string path = MaskMetaFilePathHelper.Instance.MetaFilePathHelper.GetMetaFilePath(name);
                return File.Exists(path) ? path : null;
            }
        }

        private class Repository : IRepository
        {
            public Repository(string id)
            {
                Id = id;
            }

            public string Id { get; }

            public void ExecuteAction(string actionId, bool executeSynchronously)
            {
                Console.WriteLine(Id + ": " + actionId);
            }
        }

        private class Element : IElement
        {
            private readonly XElement m_Element;

            private Element(XElement element)
            {
                m_Element = element;
            }

            public static IElement Of(XElement element)
            {
                return element == null ? null : new Element(element);
            }

            public IElement GetSubElementByType(string type)
            {
                return Of(m_Element.Element(type));
            }

            public T GetPropertyValue<T>(string name)
            {
                XAttribute attribute = m_Element.Attribute(name);
                return attribute == null ? default(T) : (T)Convert.ChangeType(attribute.Value, typeof(T));
            }
        }
    }
}
