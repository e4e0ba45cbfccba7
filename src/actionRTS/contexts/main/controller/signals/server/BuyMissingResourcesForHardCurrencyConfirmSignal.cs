/*
 * StrangeIoC signal that passes a CommandStatusEnum first and a long second to its listeners.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class BuyMissingResourcesForHardCurrencyConfirmSignal : Signal<CommandStatusEnum, long>
    {
    }
}
