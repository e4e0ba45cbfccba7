/*
 * Precondition over the shared navigation model's queue of steps still to perform.
 */
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Checks if all steps to initially perform have been performed 
    /// </summary>
    public class PreConditionTutorialFinished : IPreConditionValidator
    {
        private readonly NavigationModel navigationModel;

        public PreConditionTutorialFinished(NavigationModel navigationModel)
        {
            this.navigationModel = navigationModel;
        }

        /// <summary>
        /// Public setter, but never assigned here.
        /// </summary>
        public object Target { get; set; }

        public bool Validate()
        {
            // Fails while any queued step is tagged with the Teaching source, as
            // TeachingGameEventCommand tags every step it adds. Steps from other sources are
            // ignored, and an empty queue passes.
            for (int i = 0; i < navigationModel.StepsToPerform.Count; i++)
            {
                if (navigationModel.StepsToPerform[i].Source == NavigationActionSource.Teaching)
                    return false;
            }
            return true;
        }
    }
}
