/*
 * Precondition that passes when at least one of the player base's building models carries the
 * given building id. It is the negation of PreConditionPlayerDontHaveBuilding.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using System.Collections.Generic;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionPlayerHaveBuilding : IPreConditionValidator
    {        
        private readonly int BuildingId;
        private readonly IPlayerBaseService PlayerBaseService;
        public PreConditionPlayerHaveBuilding(int buildingId, IPlayerBaseService playerBaseService)
        {
            BuildingId = buildingId;
            PlayerBaseService = playerBaseService;
            Target = null;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            List<contexts.main.model.playerBase.IPlayerBaseBuildingModel> buildingModels = PlayerBaseService.GetBuildingModels(); 
            for (int i = 0; i < buildingModels.Count; ++i)
			{
				if (buildingModels[i].BuildingId == BuildingId)
				{
					// Returns on the first match; with no building models the check fails.
					return true;
				}
			}

			return false;
        }
    }
}
