/*
 * Signal carrying the added point-event model; the icon mediator listens to it and starts a
 * countdown for that event.
 */
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using strange.extensions.signal.impl;


namespace com.elroria.actionRTS.contexts.main.pointevents.controller.signals
{
    public class PointEventAddedSignal : Signal<IPointEventModel>
    {
    }
}
