/*
 * Precondition that passes while the teachings service reports the numeric flag given at
 * construction as set.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.teachings.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Checks a flag that got be set
    /// </summary>
    public class PreConditionFlag : IPreConditionValidator
    {
        private readonly ITeachingsService TeachingsService;
        private readonly int Flag;

        public PreConditionFlag(int flag, ITeachingsService teachingsService)
        {
            TeachingsService = teachingsService;
            Flag = flag;
            Target = null;
        }
        
        public object Target { get; private set; }
        /// <summary>
        /// Evaluated anew on each call, so the result follows the service's current flags.
        /// </summary>
        public bool Validate()
        {
            return TeachingsService.HasFlag(Flag);
        }
    }
}
