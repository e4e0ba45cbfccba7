/*
 * Turns level condition descriptions into runtime ICondition objects for win, lose and star
 * checks. Each public builder wraps a list from CreateConditionList in an AndCondition.
 * CreateConditionList sends each node through CreateConcreteCondition, which selects one factory
 * helper by the node's Name string. The map, static data and battle services and the optional
 * saved entity list are passed unchanged down to the condition constructors that take them.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.condition.game;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.condition;
using com.elroria.condition.logic;

namespace com.elroria.actionRTS.contexts.gameplay.controller.utils
{
	public static class ConditionBuilder
	{
		/// <summary>
		/// Builds one AndCondition over all win nodes; an empty list gives an AndCondition with no
		/// children.
		/// </summary>
		public static ILogicalCondition CreateWinConditions(List<IConditionNodeVO> wins, IMapService mapService, IStaticDataService staticDataService, IBattleService battleService, List<IBattleEntity> savedEntities)
		{
			ILogicalCondition condition = new AndCondition();
			condition.Conditions = CreateConditionList(wins, mapService, staticDataService, battleService, savedEntities);
			return condition;
		}

		/// <summary>
		/// Built exactly like the win conditions; only the source list differs.
		/// </summary>
		public static ILogicalCondition CreateLoseConditions(List<IConditionNodeVO> lose, IMapService mapService, IStaticDataService staticDataService, IBattleService battleService, List<IBattleEntity> savedEntities)
		{
			ILogicalCondition condition = new AndCondition();
			condition.Conditions = CreateConditionList(lose, mapService, staticDataService, battleService, savedEntities);
			return condition;
		}

		/// <summary>
		/// Produces one AndCondition per star, in star order, so element i of the result belongs to
		/// stars[i]. An empty star list yields an empty result.
		/// </summary>
		public static List<ICondition> CreateStarConditions(List<IStarNodeVO> stars, IMapService mapService, IStaticDataService staticDataService, IBattleService battleService, List<IBattleEntity> savedEntities)
		{
			List<ICondition> conditions = new List<ICondition>();
			for (int i = 0; i < stars.Count; i++)
			{
				ILogicalCondition condition = new AndCondition();
				condition.Conditions = CreateConditionList(stars[i].Conditions, mapService, staticDataService, battleService, savedEntities);
				conditions.Add(condition);
			}

			return conditions;
		}

		/// <summary>
		/// The output has the same order and length as conditionVos, with one condition per node.
		/// </summary>
		public static List<ICondition> CreateConditionList(List<IConditionNodeVO> conditionVos, IMapService mapService, IStaticDataService staticDataService, IBattleService battleService, List<IBattleEntity> savedEntities)
		{
			List<ICondition> conditions = new List<ICondition>();
			for (int i = 0; i < conditionVos.Count; i++)
			{
				// Each element must be a ConditionNodeVO: the as cast gives null for any other
				// type, and CreateConcreteCondition then reads Name from that value.
				ConditionNodeVO node = conditionVos[i] as ConditionNodeVO;
				ICondition condition = CreateConcreteCondition(node, mapService, staticDataService, battleService, savedEntities);

				conditions.Add(condition);
			}

			return conditions;
		}

		private static ICondition CreateConcreteCondition(ConditionNodeVO conditionVo, IMapService mapService, IStaticDataService staticDataService, IBattleService battleService, List<IBattleEntity> savedEntities)
		{
			ICondition tmpCondition = null;

			// Matching is exact and case-sensitive on the name string. Any other name, including a
			// differently cased one, becomes an UnknownCondition rather than raising an error.
			switch (conditionVo.Name)
			{
				case "collectModel":
					tmpCondition = CreateCollectModelCondition(conditionVo, mapService, savedEntities);
					break;
				case "collectObject":
					tmpCondition = CreateCollectObjectCondition(conditionVo, mapService);
					break;
				case "destroyModel":
					tmpCondition = CreateDestroyModelCondition(conditionVo, mapService, savedEntities);
					break;
				case "destroyObject":
					tmpCondition = CreateDestroyObjectCondition(conditionVo, mapService);
					break;
				case "allUnitsDestroyed":
					// This case needs only the battle service and reads none of the node's ids or
					// counts.
					tmpCondition = new NoUsableUnitLeftCondition(battleService);
					break;
				case "destroyBuilding":
					tmpCondition = CreateDestroyBuildingCondition(conditionVo, mapService, staticDataService, savedEntities);
					break;
				default:
					tmpCondition = new UnknownCondition(conditionVo);
					break;
			}

			return tmpCondition;
		}

		private static ICondition CreateDestroyObjectCondition(ConditionNodeVO node, IMapService mapService)
		{
			// Object conditions are keyed on MapObjectId, while model and building conditions use
			// XmlId.
			int xmlId = node.MapObjectId;
			var condition = new DestroyObjectCondition(xmlId, mapService);
			return condition;
		}

		private static ICondition CreateDestroyModelCondition(ConditionNodeVO node, IMapService mapService, List<IBattleEntity> savedEntities)
		{
			// A Count of 0 means one: Count 0 gives an amount of 1 and Count 3 gives 3. Negative
			// counts pass through unchanged.
			int amount = node.Count == 0 ? 1 : node.Count;
			int uniqueId = node.XmlId;

			// When saved entities exist, the constructor also receives that list; otherwise the
			// overload without it is used.
			if (savedEntities != null)
			{
				return new DestroyModelCondition(uniqueId, mapService, savedEntities, amount);
			}
			else
			{
				return new DestroyModelCondition(uniqueId, mapService, amount);
			}
		}

		private static ICondition CreateDestroyBuildingCondition(ConditionNodeVO node, IMapService mapService, IStaticDataService staticDataService, List<IBattleEntity> savedEntities)
		{
			int amount = node.Count == 0 ? 1 : node.Count;
			int uniqueId = node.XmlId;

			// Only the overload that takes saved entities also receives the static data service.
			if (savedEntities != null)
			{
				return new DestroyBuildingCondition(uniqueId, mapService, staticDataService, savedEntities, amount);
			}
			else
			{
				return new DestroyBuildingCondition(uniqueId, mapService, amount);
			}
		}

		private static ICondition CreateCollectModelCondition(ConditionNodeVO node, IMapService mapService, List<IBattleEntity> savedEntities)
		{
			// Uses the same zero-to-one count rule as the destroy conditions.
			int amount = node.Count == 0 ? 1 : node.Count;
			int uniqueId = node.XmlId;

			if (savedEntities != null)
			{
				return new CollectModelCondition(uniqueId, mapService, savedEntities, amount);
			}
			else
			{
				return new CollectModelCondition(uniqueId, mapService, amount);
			}
		}

		private static ICondition CreateCollectObjectCondition(ConditionNodeVO node, IMapService mapService)
		{
			// Like destroyObject, this is keyed on MapObjectId and takes no count.
			int xmlId = node.MapObjectId;
			return new CollectObjectCondition(xmlId, mapService);
		}
	}
}
