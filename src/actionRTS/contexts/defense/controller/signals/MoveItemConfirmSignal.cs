using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of moving (or swapping) placed items.
    /// </summary>
    public class MoveItemConfirmSignal : Signal<MoveItemConfirmVO>
    {
    }
}
