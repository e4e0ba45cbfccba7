using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of finishing a defense item upgrade, with the request status.
    /// </summary>
    public class FinishItemUpgradeConfirmSignal : Signal<FinishItemUpgradeConfirmVO, CommandStatusEnum>
    {
    }
}
