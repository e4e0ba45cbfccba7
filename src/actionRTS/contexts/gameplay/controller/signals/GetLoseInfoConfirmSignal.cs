/*
 * Signal carrying a LoseInfoVO, dispatched by GetLoseInfoCommand as its reply.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
    public class GetLoseInfoConfirmSignal : Signal<LoseInfoVO>
    {
    }
}
