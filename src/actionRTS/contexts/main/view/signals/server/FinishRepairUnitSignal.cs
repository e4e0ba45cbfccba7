using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to finish a unit repair; answered on FinishRepairUnitConfirmSignal.
    /// </summary>
    public class FinishRepairUnitSignal : Signal<FinishRepairUnitVO>
    {
    }
}
