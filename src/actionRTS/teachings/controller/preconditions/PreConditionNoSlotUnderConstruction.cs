/*
 * Precondition that passes when the player base service returns no slot under construction.
 */
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Checks if players doesn't have building slot under construction. 
    /// </summary>
    public class PreConditionNoSlotUnderConstruction : IPreConditionValidator
    {
        private readonly IPlayerBaseService playerBaseService;

        public PreConditionNoSlotUnderConstruction(IPlayerBaseService playerBaseService)
        {
            this.playerBaseService = playerBaseService;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            // Any non-null slot makes the check fail; it is queried on each call rather than
            // cached.
            return playerBaseService.GetSlotUnderConstruction() == null;
        }
    }
}
