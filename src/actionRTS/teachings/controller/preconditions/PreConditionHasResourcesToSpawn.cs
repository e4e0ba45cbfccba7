/*
 * Precondition that sums the fuel spawn cost of a list of unit ids and passes when the own
 * player's fuel covers the total. Each id is first matched to the player's base unit model. That
 * model's level id and entity key then select the static unit definition carrying the cost.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using System.Collections.Generic;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionHasResourcesToSpawn : IPreConditionValidator
    {

        /// <summary>
        /// Unit ids to be spawned together; an id listed twice is costed twice.
        /// </summary>
        int[] units;
        IStaticDataService staticData;
        IGameEntityService gameEntity;
        IPlayerBaseService playerBase;

        public PreConditionHasResourcesToSpawn(int[] unitIds, IStaticDataService staticDataService, IGameEntityService gameEntityService, IPlayerBaseService playerBaseService)
        {
            units = unitIds;
            staticData = staticDataService;
            gameEntity = gameEntityService;
            playerBase = playerBaseService;
            Target = null;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            // Running total over all listed units.
            long costs = 0;
            long fuel = gameEntity.GetOwnPlayer().GetFuel();

            for (int i = 0; i < units.Length; i++)
            {
                IPlayerBaseUnitModel unitModel = FindUnitModel(units[i]);
                if (unitModel == null)
                {
                    // Any id the player does not own fails the whole check at once.
                    return false;
                }
                UnitModel staticUnitModel = staticData.GetUnitById(unitModel.UnitLevelId, unitModel.EntityKey);
                costs += staticUnitModel.SpawnCostFuel;
            }

            // An empty id list costs 0 and so passes whenever fuel is at least 0.
            return fuel >= costs;
        }

        /// <summary>
        /// Linear search returning the first base unit model with a matching UnitId, or null when
        /// none matches.
        /// </summary>
        private IPlayerBaseUnitModel FindUnitModel(int UnitID)
        {
            List<IPlayerBaseUnitModel> unitModels = playerBase.GetUnitModels();

            for (int i = 0; i < unitModels.Count; i++)
            {
                IPlayerBaseUnitModel current = unitModels [i];
                if (current.UnitId == UnitID)
                {
                    return current;
                }
            }
            return null;
        }

    }
}
