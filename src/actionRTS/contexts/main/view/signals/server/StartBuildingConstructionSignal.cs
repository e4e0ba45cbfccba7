using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to start a construction; answered on StartBuildingConstructionConfirmSignal.
    /// </summary>
    public class StartBuildingConstructionSignal : Signal<StartBuildingConstructionVO>
    {
    }
}
