/*
 * Screen properties for a player level-up dialog: the new level plus lists of rewards and unlocks,
 * which stay null until assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.view.views.vos
{
    public class PlayerLevelUpDialogPropertiesVO : IScreenPropertiesVO
    {
        public int Level { get; set; }

        public List<RewardVO> Rewards { get; set; }

        public List<PlayerLevelUnlockVO> Unlocks { get; set; }
    }
}
