/*
 * Passes the reward list, earned points, event type id and rank-reward flag of each property
 * update straight into the reward dialog view. The register and remove hooks do nothing, and the
 * mediator has no injected dependencies.
 */
using com.elroria.actionRTS.contexts.main.pointevents.view.views;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators
{
    public class PointEventRewardDialogMediator : DialogMediator<PointEventRewardDialogView, PointEventRewardDialogPropertiesVO>
    {
        protected override void OnDialogRegister()
        {
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(PointEventRewardDialogPropertiesVO newScreenProperties)
        {
            View.Init(newScreenProperties.Rewards, newScreenProperties.EarnedMightPoints, newScreenProperties.EventTypeId, newScreenProperties.IsRankReward);
        }
    }
}
