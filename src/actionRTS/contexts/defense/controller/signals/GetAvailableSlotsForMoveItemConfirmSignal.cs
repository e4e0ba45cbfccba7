using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Carries the slots a placed item may be moved to.
    /// </summary>
    public class GetAvailableSlotsForMoveItemConfirmSignal : Signal<GetAvailableSlotsForMoveItemConfirmVO>
    {
    }
}
