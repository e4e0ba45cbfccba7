/*
 * Mutable payload shared by BattleSyncConfirmSignal and OpenBattleDetailDialogSignal. Its
 * auto-properties start unset, so the Rewards, LootBoxes and Units lists stay null until a sender
 * assigns them.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals.vo
{
	public class BattleSyncConfirmVo
	{
		public BattleSyncConfirmVo()
		{}

		public BattleState BattleState { get; set; }

		public bool IsLoggedIn { get; set; }

		public List<RewardVO> Rewards { get; set; }

		public List<RewardVO> LootBoxes { get; set; }

		public List<UnitInfoGainedXpVO> Units { get; set; }
	}
}
