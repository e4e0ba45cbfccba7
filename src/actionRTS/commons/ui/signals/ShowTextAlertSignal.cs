/*
 * Strange signal carrying a ShowTextAlertVO, which holds an alert type plus localized text.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class ShowTextAlertSignal : Signal<ShowTextAlertVO>
    {
    }
}
