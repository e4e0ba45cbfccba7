using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of saving the current layout on the server; only the status matters.
    /// </summary>
    public class SaveCurrentLayoutConfirmSignal : Signal<EmptyConfirmVo, CommandStatusEnum>
    {
    }
}
