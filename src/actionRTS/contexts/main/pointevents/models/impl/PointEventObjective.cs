/*
 * Objective data built by PointEventService.CreateObjective from a balancing condition node;
 * RewardedPoints is always set to 1 there.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.contexts.main.pointevents.models.impl
{
    public class PointEventObjective
    {
        public ConditionType ConditionType { get; set; }
        /// <summary>
        /// Localized text produced by the condition service from the objective key, condition type,
        /// name, target and amount per point.
        /// </summary>
        public TextLocalizeVO Description { get; set; }
        public int RewardedPoints { get; set; }
        public int TargetId { get; set; }
    }
}
