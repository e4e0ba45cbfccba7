/*
 * StrangeIoC signal passing a single support tools info value object to its listeners.
 */
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class GetSupportToolsInfoConfirmSignal : Signal<SupportToolsInfoVO>
    {
    }
}
