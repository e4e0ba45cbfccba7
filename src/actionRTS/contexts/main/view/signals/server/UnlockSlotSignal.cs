using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to unlock a base slot: slot id and whether hard currency pays; answered on UnlockSlotConfirmSignal.
    /// </summary>
    public class UnlockSlotSignal : Signal<int, bool>
    {
    }
}
