/*
 * Payload of CreateTargetConfirmSignal, holding a planned path and what enemies would do along it.
 * The constructor sets nothing, so Error reads None, and the lists and the dictionary are null
 * until filled.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals.vo
{
	public class CreateTargetConfirmVO
	{
		public CreateTargetConfirmVO() 
		{}

		public ErrorType Error { get; set; }
		public List<GridIndex> Path { get; set; }
		public CommandStatusEnum Status { get; set; }
		public List<WeaponShadowingVO> EnemiesAlongPath { get; set; }
		public bool WouldBeAttacked { get; set; }
		/// <summary>
		/// Maps each enemy's ServerEntityKey to the list of reactions recorded for that enemy.
		/// </summary>
		public Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> EnemyReactions { get; set; }

		public enum ErrorType { None, NoValidPath, InvalidUnit }
	}
}
