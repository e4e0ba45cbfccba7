/*
 * Condition that holds when every unit in the player's list counts as destroyed, meaning IsDead is
 * set and health is at or below zero.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.condition;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    public class AllUnitsDestroyedCondition : ICondition
    {        
        public AllUnitsDestroyedCondition(IBattleService battleService)
        {
            BattleService = battleService;
        }

        public IBattleService BattleService { get; set; }
				
		public bool IsSatisfied()
		{
		    var totalFriends = BattleService.BattleModel.UnitsFromPlayer.Count;
		    var gameUnitsDead = 0;
            for (var i = 0; i < totalFriends; i++)
            {
                if (BattleService.BattleModel.UnitsFromPlayer[i].IsDead &&
                    BattleService.BattleModel.UnitsFromPlayer[i].HealthPoints <= 0)
                {
                    gameUnitsDead++;
                }                   
            }

            // An empty list gives 0 >= 0, so the condition is true. Example: three units with two
            // destroyed gives false.
            return gameUnitsDead >= totalFriends;
		}
    }
}
