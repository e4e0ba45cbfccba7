using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui
{
    /** 
     * An UI-signal which is used to open an info dialog from a building.
     */
    public class OpenBuildingInfoDialogSignal: Signal<OpenBuildingInfoDialogSignalVo>
    {
        /// <summary>
        /// Payload holds slot, level and item key for the info dialog.
        /// </summary>
        public OpenBuildingInfoDialogSignal() : base() {}
    }
}
