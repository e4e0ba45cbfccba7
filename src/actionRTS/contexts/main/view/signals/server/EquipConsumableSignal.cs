using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to put a consumable into a unit's slot; answered on EquipConsumableConfirmSignal.
    /// </summary>
    public class EquipConsumableSignal : Signal<EquipConsumableVO>
    {
    }
}
