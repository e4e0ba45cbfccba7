using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to finish a construction or upgrade; answered on FinishBuildingConstructionConfirmSignal.
    /// </summary>
    public class FinishBuildingConstructionSignal : Signal<FinishBuildingConstructionVO>
    {
    }
}
