/*
 * Objective data for the view; HasShowMe marks whether a show-me action exists for it.
 */
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos
{
    public class PointEventObjectiveVO
    {
        public ConditionType ConditionType { get; set; }
        public bool HasShowMe { get; set; }
        public int RewardedPoints { get; set; }
        public int TargetId { get; set; }
    }
}
