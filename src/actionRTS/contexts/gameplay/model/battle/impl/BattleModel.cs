/*
 * Holds the state of one battle as plain settable properties: resource amounts, the win, lose and
 * star condition lists, the player's units, map and level identifiers, difficulty and battle type.
 * It has no behavior beyond its constructor.
 */
using System;
using System.Collections.Generic;

using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.utils;

namespace com.elroria.actionRTS.contexts.gameplay.model.battle.impl
{
	public class BattleModel
	{
		#region constructors
		public BattleModel()
		{
			// The constructor gives every condition list and the unit list a new empty instance,
			// so callers can add to them at once. They stay non-null until a caller replaces them.
			WinConditions = new System.Collections.Generic.List<com.elroria.condition.ICondition>();
			LoseConditions = new System.Collections.Generic.List<com.elroria.condition.ICondition>();
			StarConditions = new System.Collections.Generic.List<com.elroria.condition.ICondition>();
			UnitsFromPlayer = new System.Collections.Generic.List<com.elroria.actionRTS.contexts.gameplay.model.map.IUnitModel>();
			// LastUpdatedEntities starts null rather than empty, so readers must check for null
			// before iterating it. Type starts as Pve.
			LastUpdatedEntities = null;
			Type = BattleType.Pve;
		}
		#endregion

		#region calculated properties
		public long PlayerFuelAmount { get; set; }

		public long PlayerHardCurrencyAmount { get; set; }

		public int AllowedUnitAmount { get; set; }

		public System.Collections.Generic.List<com.elroria.condition.ICondition> WinConditions { get; set; }

		public System.Collections.Generic.List<com.elroria.condition.ICondition> LoseConditions { get; set; }

		public System.Collections.Generic.List<com.elroria.condition.ICondition> StarConditions { get; set; }

		public System.Collections.Generic.List<com.elroria.actionRTS.contexts.gameplay.model.map.IUnitModel> UnitsFromPlayer { get; set; }

		public int SagaMapLevelId { get; set; }

		public BattleDifficulty Difficulty { get; set; }

		public int MapId { get; set; }
	  
		public long SupportToolPoints { get; set; }

		public List<IBattleEntity> LastUpdatedEntities { get; set; }

		public BattleType Type { get; set; }
		#endregion
	}
}
