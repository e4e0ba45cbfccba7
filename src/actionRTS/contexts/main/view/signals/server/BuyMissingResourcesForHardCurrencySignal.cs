using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to buy missing resources for hard currency; answered on
    /// BuyMissingResourcesForHardCurrencyConfirmSignal.
    /// </summary>
    public class BuyMissingResourcesForHardCurrencySignal : Signal<BuyMissingResourcesForHardCurrencyVO>
    {
    }
}
