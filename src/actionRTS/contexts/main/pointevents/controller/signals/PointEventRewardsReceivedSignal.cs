/*
 * Signal carrying a ReceivedPointEventRewardsVO, the reward bundle of a point event.
 */
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.signals
{
    public class PointEventRewardsReceivedSignal : Signal<ReceivedPointEventRewardsVO>
    {
    }
}
