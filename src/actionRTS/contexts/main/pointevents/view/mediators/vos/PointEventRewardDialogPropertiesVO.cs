/*
 * Properties for the reward dialog, passed unchanged by its mediator into View.Init.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos
{
    public class PointEventRewardDialogPropertiesVO : IScreenPropertiesVO
    {
        public int EarnedMightPoints { get; set; }
        public List<PointEventRewardVO> Rewards { get; set; }
        public int EventTypeId { get; set; }
        public bool IsRankReward { get; set; }
    }
}
