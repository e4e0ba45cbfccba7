using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of starting a defense item upgrade.
    /// </summary>
    public class StartUpgradeItemConfirmSignal : Signal<StartUpgradeItemConfirmVO>
    {
    }
}
