/*
 * Builds the safety acceptance test control panel by loading a UI engine through the DLC manager,
 * opening the control panel mask into a new container, and exposing the nested free position
 * control. All setup runs in the constructor; if the working context or DO is null, or the engine
 * factory or config name builder fails to load, nothing is opened and GetControl returns null. The
 * mask name read from the engine's UI config repository is kept so Deactivate and Dispose can find
 * the matching repository and run actions on it. Dispose runs the uninitialize action before
 * releasing the engine, then disposes the control.
 */
using System.Linq;
using Siemens.Automation.Basics;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using System;
using System.Windows.Forms;
using Siemens.MC.Drives.Acx.UI.Common.Interfaces;
using Siemens.MC.Drives.Acx.UI.Common.Utils;
using Siemens.MC.Drives.Acx.UI.Engine.Interfaces;

namespace Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest
{
    /// <summary>
    /// See <see cref="Interfaces.ISATControlPanelUI"/>.
    /// </summary>
    internal class SATControlPanelUI : Interfaces.ISATControlPanelUI
    {
        /// <summary>
        /// See <see cref="Interfaces.ISATControlPanelUI.GetControl"/>.
        /// </summary>
        private Control m_Control;

        /// <summary>
        /// Set only when the engine factory loads and creates an engine; Dispose sets it back to
        /// null.
        /// </summary>
        private IUIEngine m_UIEngine;

        /// <summary>
        /// The DO core object.
        /// </summary>
        private ICoreObject DOCoreObject { get; }

        /// <summary>
        /// The working context.
        /// </summary>
        private IWorkingContext WorkingContext { get; }

        /// <summary>
        /// Also serves as the repository id that Deactivate and Dispose search for; stays null if
        /// any step of the lookup finds nothing.
        /// </summary>
        private string m_ControlPanelMaskName;

        public SATControlPanelUI(ICoreObject doCoreObject, IWorkingContext workingContext,
            IEditorFrame editorFrame)
        {
            DOCoreObject = doCoreObject;
            WorkingContext = workingContext;

            // Opening here means the control is either ready or null as soon as the constructor
            // returns.
            OpenControlPanelMask(editorFrame);
        }

        private void OpenControlPanelMask(IEditorFrame editorFrame)
        {
            // With either missing, engine and control stay null, so Dispose does nothing and
            // GetControl returns null.
            if (WorkingContext == null || DOCoreObject == null)
            {
                return;
            }
            var uiEngineFactory = WorkingContext.DlcManager.Load("Siemens.MC.Drives.Acx.UI.Engine.Factories.SdrUIEngineFactory")
                as IUIEngineFactory;
            var uiConfigBuilder = WorkingContext.DlcManager.Load("Siemens.MC.Drives.Acx.UI.Common.Utils.UIConfigNameBuilder")
                as IUIConfigNameBuilder;
            // If the factory did not load, the engine stays null and the setup block below is
            // skipped.
            m_UIEngine = uiEngineFactory?.CreateUIEngine("Siemens.MC.Drives.Acx.UI.Engine.SdrElementFactory",
                UIContext.Editor);

            if (m_UIEngine != null && uiConfigBuilder != null)
            {
                IUIEnvironment sdrEditorEnv = m_UIEngine.UIEnvironment;
                // The mask opens into this container, and the control is searched for inside it
                // afterwards.
                var container = new Siemens.Automation.UI.Controls.UserControl();
                sdrEditorEnv.ContainerView = container;

                // The DO-based name and the DO-class-based name below use the same editor
                // identifier.
                sdrEditorEnv.EditorBasedDoName =
                    uiConfigBuilder.GetUIConfigNameBasedDO(DOCoreObject,
                        "Siemens.MC.Drives.Acx.UI.Sdr.Editor.Open.CommisioningEditor");

                sdrEditorEnv.EditorBasedCommonDoName =
                    uiConfigBuilder.GetUIConfigNamesBasedDOClass(DOCoreObject,
                        "Siemens.MC.Drives.Acx.UI.Sdr.Editor.Open.CommisioningEditor");

                sdrEditorEnv.EditorFrame = editorFrame;
                sdrEditorEnv.DriveCoreObject = DOCoreObject;

                // Runs once the engine exists, because the lookup goes through the engine's main
                // repository.
                FindControlPanelMaskName();

                var controlPanelMeta = new MetaFileInfo(m_ControlPanelMaskName, ElementTypeCategory.Mask);

                // If the engine offers no such service, OpenMask is skipped.
                var engineService = m_UIEngine.GetService(typeof(IUIEngineServices)) as IUIEngineServices;
                engineService?.OpenMask(controlPanelMeta, null);

                // An indexer returns null for a missing key, so a missing LayoutManager leaves the
                // control null, and Dispose still releases the engine.
                m_Control = container.Controls[Constants.UIEngineIds.LayoutManagerControl]
                    ?.Controls[Constants.UIEngineIds.FreePositionControl];
            }
        }

        private void FindControlPanelMaskName()
        {
            // Chain: mask id element, its Properties sub-element, then Target, then the
            // DataSourceRef value; any missing link gives null.
            var controlPanelElement =
                m_UIEngine?.MainRepository?.UIConfigRepository?.GetElementByID(Constants.UIEngineIds.ControlPanelMaskId);
            IElement controlPanelProperties = controlPanelElement?.GetSubElementByType("Properties");
            IElement controlPanelTarget = controlPanelProperties?.GetSubElementByType("Target");

            m_ControlPanelMaskName = controlPanelTarget?.GetPropertyValue<string>("DataSourceRef");
        }

        #region ISATControlPanelUI Members

        /// <summary>
        /// See <see cref="IDisposable"/>.
        /// </summary>
        public void Dispose()
        {
            if (m_UIEngine != null)
            {
                // The uninitialize action runs while the engine still exists, since the repository
                // is reached through it.
                m_UIEngine.MainRepository.Repositories.FirstOrDefault(x=> x.Id == m_ControlPanelMaskName)
                    ?.ExecuteAction(Constants.UIEngineIds.ControlPanelUninitialize, true);
                m_UIEngine.Dispose();
                m_UIEngine = null;
            }

            if (m_Control != null)
            {
                // Disposed after the engine, and only if the mask produced the control.
                m_Control.Dispose();
                m_Control = null;
            }
        }

        /// <summary>
        /// See <see cref="Interfaces.ISATControlPanelUI.GetControl"/>.
        /// </summary>
        public Control GetControl()
        {
            // Null when the mask could not be opened.
            return m_Control;
        }

        /// <summary>
        /// See <see cref="Interfaces.ISATControlPanelUI.Deactivate"/>.
        /// </summary>
        public void Deactivate()
        {
            // If no repository has the mask name as its id, no action runs.
            m_UIEngine.MainRepository.Repositories.FirstOrDefault(x=> x.Id == m_ControlPanelMaskName)
                ?.ExecuteAction(Constants.UIEngineIds.ControlPanelSilentDeactivateAction, true);
        }

        #endregion
    }
}
