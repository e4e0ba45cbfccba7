/*
 * Holds the data a battle detail screen is opened with; a new instance starts as an invalid battle
 * with empty lists.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos
{
	public class BattleDetailPanelPropertiesVO : IScreenPropertiesVO
	{
		/// <summary>
		/// Lists start empty rather than null, so a default instance can be iterated; IsLoggedIn is
		/// left false.
		/// </summary>
		public BattleDetailPanelPropertiesVO ()
		{
			BattleState = BattleState.InvalidBattle;
			Rewards = new List<RewardVO> ();
			LootBoxes = new List<RewardVO> ();
			Units = new List<UnitInfoVO> ();

		}

		public BattleState BattleState { get; set; }

		public List<RewardVO> Rewards { get; set; }

		public List<RewardVO> LootBoxes { get; set; }

		public List<UnitInfoVO> Units { get; set; }

		public bool IsLoggedIn { get; set; }

	}
}
