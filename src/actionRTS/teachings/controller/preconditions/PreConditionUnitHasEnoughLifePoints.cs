/*
 * Precondition that passes when the player base unit with the given unit id has at least the given
 * health points.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using System.Collections.Generic;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionUnitHasEnoughLifePoints : IPreConditionValidator
    {
        private readonly int UnitID;
        private readonly int LifePoints;
        private readonly IPlayerBaseService PlayerBaseService;
        public PreConditionUnitHasEnoughLifePoints(int unitID, int lifePoints, IPlayerBaseService playerBaseService)
        {
            PlayerBaseService = playerBaseService;
            UnitID = unitID;
            LifePoints = lifePoints;
            Target = null;
        }

        public object Target { get; private set; }


        public bool Validate()
        {
            // Only the first model with a matching id is checked.
            List<contexts.main.model.IPlayerBaseUnitModel> unitModels = PlayerBaseService.GetUnitModels(); 
            for (int i = 0; i < unitModels.Count; ++i)
            {
                contexts.main.model.IPlayerBaseUnitModel current = unitModels[i];
                if (current.UnitId == UnitID)
                {
                    // Inclusive: a unit with 30 health passes a requirement of 30.
                    return current.HealthPoints >= LifePoints;
                }
            }
            // A unit the player does not own fails the check.
            return false;
        }
    }
}
