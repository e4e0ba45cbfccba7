/*
 * Precondition that passes when the player owns the unit with the given id and that unit is
 * neither repairing nor at zero health.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using System.Collections.Generic;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionUnitReadyToUse : IPreConditionValidator
    {
        private readonly int UnitID;
        private readonly IPlayerBaseService PlayerBaseService;
        public PreConditionUnitReadyToUse(int unitID, IPlayerBaseService playerBaseService)
        {
            PlayerBaseService = playerBaseService;
            UnitID = unitID;
            Target = null;
        }

		public object Target { get; private set; }

        public bool Validate()
        {
            List<contexts.main.model.IPlayerBaseUnitModel> unitModels = PlayerBaseService.GetUnitModels(); 
            for (int i = 0; i < unitModels.Count; ++i)
            {
                contexts.main.model.IPlayerBaseUnitModel current = unitModels[i];
                if (current.UnitId == UnitID)
                {
                    // Both conditions must hold: a repairing unit fails even with health left, and
                    // a unit at 0 health fails even when not repairing. Only the first matching
                    // model decides.
                    if (!current.IsRepairing && current.HealthPoints > 0)
                    {
                        return true;
                    } else 
                    {
                        return false;
                    }
                }
            }
			// No matching unit fails the check.
			return false;
        }
    }
}
