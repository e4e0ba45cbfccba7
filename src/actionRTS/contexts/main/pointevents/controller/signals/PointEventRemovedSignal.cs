/*
 * Signal carrying a point-event model that has been removed; the icon mediator dispatches it and
 * also refreshes its count when it fires.
 */
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using strange.extensions.signal.impl;


namespace com.elroria.actionRTS.contexts.main.pointevents.controller.signals
{
    public class PointEventRemovedSignal : Signal<IPointEventModel>
    {
    }
}
