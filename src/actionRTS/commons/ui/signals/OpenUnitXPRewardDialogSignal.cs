/*
 * Strange signal type carrying one int value to each listener.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenUnitXPRewardDialogSignal : Signal<int>
    {
    }
}
