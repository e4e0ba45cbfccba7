/*
 * One reward, tied to a required point total or a required rank.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos
{
    public class PointEventRewardVO
    {
        public long RequiredPoints { get; set; }
        public int RequiredRank { get; set; }
        public RewardVO Reward { get; set; }
    }
}
