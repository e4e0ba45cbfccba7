/*
 * Payload of SelectEnemyTargetConfirmSignal. It mirrors CreateTargetConfirmVO but also names the
 * IDestructible Target and adds two error cases. No property is initialised, so the lists, Target
 * and the dictionary start as null.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals.vo
{
	public class SelectEnemyTargetConfirmVO
	{
		public SelectEnemyTargetConfirmVO() 
		{}

		public List<WeaponShadowingVO> EnemiesAlongPath { get; set; }
		public ErrorType Error { get; set; }
		public List<model.map.utils.GridIndex> Path { get; set; }
		public CommandStatusEnum Status { get; set; }
		public IDestructible Target { get; set; }
		public bool WouldBeAttacked { get; set; }
		public Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> EnemyReactions { get; set; }

		/// <summary>
		/// None is the first member, so an Error that has not been set reads None.
		/// </summary>
		public enum ErrorType { None, NoValidPath, InvalidUnit, InvalidTarget, NoShotsLeft }
	}
}
