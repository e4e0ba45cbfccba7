/*
 * Precondition that passes when the own player's base holds at least a required amount of one
 * resource, read by resource id.
 */
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionHasEnoughResources : IPreConditionValidator
    {
        private readonly int ResourceId;
        private readonly IGameEntityService GameEntityService;
        private readonly int RequiredValue;

        public PreConditionHasEnoughResources(int resourceId, IGameEntityService gameEntityService, int requiredValue)
        {
            ResourceId = resourceId;
            GameEntityService = gameEntityService;
            Target = null;
            RequiredValue = requiredValue;
        }
        
        public object Target { get; private set; }
        
        public bool Validate()
        {
            // Without a player base the check fails; the own player itself is fetched twice and
            // must exist.
            if (GameEntityService.GetOwnPlayer().PlayerBase != null)
            {
                // The comparison is inclusive: a required value of 50 passes with exactly 50 in
                // stock.
                return RequiredValue <= GameEntityService.GetOwnPlayer().PlayerBase.GetIntValue(ResourceId);
            }
            else
            {
                return false;
            }
        }
    }
}
