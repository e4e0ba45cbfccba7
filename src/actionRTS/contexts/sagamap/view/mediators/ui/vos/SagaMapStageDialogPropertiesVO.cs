/*
 * Carries what the stage dialog shows for one saga map level: its ID and localized name, level
 * type, unlocked and offline flags, stars, rewards and loot boxes per BattleDifficulty, the unit
 * info list with the allowed unit amount, and the selected difficulty.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.sagamap.view.mediators.ui.vos
{
    public class SagaMapStageDialogPropertiesVO : IScreenPropertiesVO
    {
        public int ID { get; set; }

        public TextLocalizeVO LevelName { get; set; }

        /// <summary>
        /// Keyed by difficulty, so each difficulty holds its own star count.
        /// </summary>
        public Dictionary<BattleDifficulty, int> EarnedStars { get; set; }

        public SagaMapLevelType LevelType { get; set; }

        public bool IsUnlocked { get; set; }

        public Dictionary<BattleDifficulty, List<RewardVO>> Rewards { get; set; }

        public Dictionary<BattleDifficulty, List<RewardVO>> LootBoxes { get; set; }

        public bool IsOffline { get; set; }

        public List<com.elroria.actionRTS.commons.ui.vos.UnitInfoVO> UnitInfoList { get; set; }

        public BattleDifficulty SelectedDifficulty { get; set; }

        public int AllowedUnitAmount { get; set; }
    }
}
