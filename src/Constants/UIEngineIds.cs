namespace Siemens.MC.Drives.Acx.UI.SafetyAcceptanceTest.Constants
{
    /// <summary>
    /// UI engine ids constants.
    /// </summary>
    internal static class UIEngineIds
    {
        /// <summary>
        /// The control panel mask ID.
        /// </summary>
        public const string ControlPanelMaskId = "Steuertafel";

        /// <summary>
        /// The silent deactivation action ID for the control panel.
        /// </summary>
        public const string ControlPanelSilentDeactivateAction =
            "ControlPanelCommonActions:SilentDeactivateControlPanelAction";

        /// <summary>
        /// This is the action id run on the control panel repository during Dispose, before the
        /// engine itself is released.
        /// </summary>
        public const string ControlPanelUninitialize =
            "ControlPanelCommonActions:ControlPanelUninitialize";

        /// <summary>
        /// The control ID of the layout manager control.
        /// </summary>
        public const string LayoutManagerControl = "LayoutManager";

        /// <summary>
        /// The control ID of the free position control.
        /// </summary>
        public const string FreePositionControl = "FreePositionControl";
    }
}
