using System;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui
{
    /// <summary>
    /// <para>Signal that is triggered to open a individual unlock slot modal window, which has to be implemented in Unity.</para>
    /// <para>VO -> ui/vos/UnlockSlotDialogPropertiesVO (Which is the properties View Object/ ViewModel.)</para>
    /// <para>View -> ui/views/UnlockSlotDialogView (Which the Mediator with the called name which is the "View" component.)</para>
    /// </summary>
    public class OpenUnlockSlotDialogSignal : Signal<int>
    {
        /// <summary>
        /// The int payload is the slot id to unlock.
        /// </summary>
        public OpenUnlockSlotDialogSignal() : base() {}
    }
}
