/*
 * Precondition that passes when none of the player base's building models carries the given
 * building id.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using System.Collections.Generic;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Checks if player doesn't have a certain building.
    /// </summary>
    public class PreConditionPlayerDontHaveBuilding : IPreConditionValidator
    {
        private readonly int BuildingId;
        private readonly IPlayerBaseService PlayerBaseService;

        public PreConditionPlayerDontHaveBuilding(int buildingId, IPlayerBaseService playerBaseService)
        {
            BuildingId = buildingId;
            PlayerBaseService = playerBaseService;
            Target = null;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            // Fetched on every call, so the answer follows buildings added since construction.
            List<contexts.main.model.playerBase.IPlayerBaseBuildingModel> buildingModels = PlayerBaseService.GetBuildingModels(); 
            for (int i = 0; i < buildingModels.Count; ++i)
			{
                if (buildingModels[i].BuildingId == BuildingId)
				{
					// Any single match fails the check; an empty list passes.
					return false;
				}
			}

			return true;
        }
    }
}
