using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to upgrade a building; answered on StartBuildingUpgradeConfirmSignal.
    /// </summary>
    public class StartBuildingUpgradeSignal : Signal<StartBuildingUpgradeVO>
    {
    }
}
