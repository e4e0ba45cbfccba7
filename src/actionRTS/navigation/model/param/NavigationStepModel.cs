using com.elroria.actionRTS.navigation.enums;
using System.Collections.Generic;

namespace com.elroria.actionRTS.navigation.model.param
{
    /// <summary>
    /// One queued unit of actions; it finishes as a whole and is then tracked and reported to its
    /// source.
    /// </summary>
    public class NavigationStepModel
    {

        public NavigationStepModel(NavigationActionSource source)
        {
            this.Source = source;
            // Starts with an empty list, so adding actions never needs a null check.
            this.ActionsToPerform = new List<NavigationActionModel>();
        }

        /// <summary>
        /// Each tutorial step should have an ID
        /// </summary>
        public int ID { get; set; }

        public NavigationActionSource Source { get; set; }
        public List<NavigationActionModel> ActionsToPerform { get; set; }

        /// <summary>
        /// Reported when the step finishes, unless it was skipped and has a skipped name.
        /// </summary>
        public string TrackingName { get; set; }
        /// <summary>
        /// Used only when WasSkipped is true and this is not null.
        /// </summary>
        public string SkippedTrackingName { get; set; }
        //Determines if the step has been skipped
        public bool WasSkipped { get; set; }

        //string action that is performed before the actions in this step will be executed
        public string PreAction { get; set; }


    }
}
