/*
 * Two signals: one carries a raw show request from a trigger, the other carries the prepared
 * popover for the panel.
 */
using com.elroria.actionRTS.contexts.main.popovers.controller.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.popovers.controller.signals
{
    public class PopoverTriggeredSignal : Signal<PopoverVO>
    {
    }

    public class ShowPopoverSignal : Signal<ShowPopoverVO>
    {
    }
}
