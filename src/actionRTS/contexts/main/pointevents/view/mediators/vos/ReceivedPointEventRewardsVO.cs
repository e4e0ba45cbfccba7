/*
 * Rewards waiting to be shown, stored by PointEventService until it is cleared.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos
{
    public class ReceivedPointEventRewardsVO
    {
        public bool IsRankReward;
        /// <summary>
        /// Both ids default to -1, which marks a value that has not been set.
        /// </summary>
        public int RelatedMightPointValue = -1;
        public int RelatedPointEventTypeId = -1;
        public List<PointEventRewardVO> Rewards;
    }
}
