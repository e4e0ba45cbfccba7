using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to repair all damaged units for hard currency; answered on RepairAllUnitsConfirmSignal.
    /// </summary>
    public class RepairAllUnitsSignal : Signal
    {
    }
}
