/*
 * StrangeIoC signal that delivers one QuestsUpdatedEventVO, which bundles the added, removed and
 * log quest lists.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class QuestsUpdatedEventSignal : Signal<QuestsUpdatedEventVO>
    {
    }
}
