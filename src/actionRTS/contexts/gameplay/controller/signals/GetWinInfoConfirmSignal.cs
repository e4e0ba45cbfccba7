/*
 * Signal carrying a WinInfoVO, dispatched by GetWinInfoCommand with stars and difficulty.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
    public class GetWinInfoConfirmSignal : Signal<WinInfoVO>
    {
    }
}
