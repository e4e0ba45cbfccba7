/*
 * Carries the data for the battle result dialog: the outcome, the battle kind and difficulty,
 * rewards, stars, loot boxes, the units with the experience they gained, and login status. The
 * constructor sets BattleState to None and gives all three lists empty instances, so readers can
 * iterate them without null checks; the other values start at their defaults.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.ui.vos;
    using com.elroria.actionRTS.contexts.gameplay.enums;
    using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
    using com.elroria.actionRTS.commons.ui.vos;

    public class BattleDetailDialogPropertiesVO : IScreenPropertiesVO
    {
        public BattleDetailDialogPropertiesVO()
        {
            BattleState = BattleState.None;
            Rewards = new List<RewardVO>();
            LootBoxes = new List<RewardVO>();
            Units = new List<UnitInfoGainedXpVO>();
        }

        public BattleState BattleState { get; set; }
        public BattleType BattleType { get; set; }
        public BattleDifficulty Difficulty { get; set; }
        public List<RewardVO> Rewards { get; set; }
        public int StarsCollected { get; set; }
        public List<RewardVO> LootBoxes { get; set; }
        public List<UnitInfoGainedXpVO> Units { get; set; }
        public bool IsLoggedIn { get; set; }
    }
}
