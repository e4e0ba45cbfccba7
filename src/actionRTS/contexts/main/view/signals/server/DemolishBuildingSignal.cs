using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to demolish the building on the given slot id; answered on DemolishBuildingConfirmSignal.
    /// </summary>
    public class DemolishBuildingSignal : Signal<int>
    {
    }
}
