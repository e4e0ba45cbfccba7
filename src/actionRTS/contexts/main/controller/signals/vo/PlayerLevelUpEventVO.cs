/*
 * Plain data for one player level-up entry. It has public fields and no constructor, so Rewards,
 * Unlocks and PlayerBaseSlots stay null until they are assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.model.playerBase;

namespace com.elroria.actionRTS.contexts.main.controller.signals.vo
{
    public class PlayerLevelUpEventVO
    {
        public int PlayerLevel;
        public List<RewardVO> Rewards;
        public List<PlayerLevelUnlockVO> Unlocks;
        public List<IPlayerBaseSlotModel> PlayerBaseSlots;
        public bool DefenseManagementAllowed;
    }
}
