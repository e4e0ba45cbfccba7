using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to start a unit repair; answered on StartRepairUnitConfirmSignal.
    /// </summary>
    public class StartRepairUnitSignal : Signal<StartRepairUnitVO>
    {
    }
}
