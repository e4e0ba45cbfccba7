using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to take a consumable out of a unit's slot; answered on UnequipConsumableConfirmSignal.
    /// </summary>
    public class UnequipConsumableSignal : Signal<UnequipConsumableVO>
    {
    }
}
