using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui
{
    /// <summary>
    /// Opens the building selection dialog.
    /// </summary>
    public class OpenBuildingSelectionDialogSignal : Signal<int>
    {
        /// <summary>
        /// The int payload is a slot id, matching BuildingSelectionDialogPropertiesVO.SlotId.
        /// </summary>
        public OpenBuildingSelectionDialogSignal() : base() {}
    }
}
