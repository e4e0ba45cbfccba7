/*
 * Precondition that passes while the teachings service does not yet report the given hardcoded
 * teaching as seen. It is the negation of PreConditionHaveSeenTeaching.
 */
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.teachings.controller.utils;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionHaveNotSeenTeaching : IPreConditionValidator
    {
        private readonly HardCodedTeachingIDs teachingId;
        private readonly ITeachingsService teachingsService;

        public PreConditionHaveNotSeenTeaching(HardCodedTeachingIDs teachingId, ITeachingsService teachingsService)
        {
            this.teachingId = teachingId;
            this.teachingsService = teachingsService;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            // The enum is cast to its int value because the service looks teachings up by integer
            // id.
            return !teachingsService.HaveSeenTeaching((int) teachingId);
        }
    }
}
