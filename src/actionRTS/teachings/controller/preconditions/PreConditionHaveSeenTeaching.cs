/*
 * Precondition that asks the teachings service, on each call, whether the hardcoded teaching id
 * passed at construction is recorded as seen.
 */
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.teachings.controller.utils;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Checks if a teaching has already been seen once.
    /// </summary>
    public class PreConditionHaveSeenTeaching : IPreConditionValidator
    {
        private readonly HardCodedTeachingIDs TeachingID;
        private readonly ITeachingsService TeachingsService;

        public PreConditionHaveSeenTeaching(HardCodedTeachingIDs teachingID, ITeachingsService teachingsService)
        {
            Target = null;
            TeachingID = teachingID;
            TeachingsService = teachingsService;
        }
        
        public object Target { get; private set; }
        
        public bool Validate()
        {
            // The enum value is passed as its underlying int, matching how the service takes
            // teaching ids; Target stays null.
            return TeachingsService.HaveSeenTeaching((int) TeachingID);
        }
    }
}
