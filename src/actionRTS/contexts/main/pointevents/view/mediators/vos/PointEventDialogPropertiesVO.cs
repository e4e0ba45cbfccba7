/*
 * Data for the point-event dialog. It holds one PointEventTypeVO per event type, with finish time,
 * earned points and the point-based and rank-based reward lists, plus the description, alliance
 * membership, objective and the type id of the selected tab. The mediator maps
 * SelectedPointEventTypeId to a ranking type.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos
{
    public class PointEventTypeVO
    {
        public int PointEventTypeId { get; set; }
        public long FinishTime { get; set; }
        public long EarnedMightPoints { get; set; }
        public List<PointEventRewardVO> PointRewards { get; set; }
        public List<PointEventRewardVO> RankRewards { get; set; }
    }

    public class PointEventDialogPropertiesVO : IScreenPropertiesVO
    {
        public TextLocalizeVO Description { get; set; }
        public bool IsInAlliance { get; set; }
        public PointEventObjectiveVO Objective { get; set; }
        public int SelectedPointEventTypeId { get; set; }
        public Dictionary<int, PointEventTypeVO> Events { get; set; }
    }
}
