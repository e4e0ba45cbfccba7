using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model;
using com.elroria.actionRTS.navigation.model.param;
using System.Collections.Generic;

namespace com.elroria.actionRTS.navigation.controller.services
{
    /// <summary>
    /// Manages the queue of pending navigation steps; index 0 is always the current step.
    /// </summary>
    public class NavigationHandlerService : INavigationHandlerService
    {
        [Inject]
        public NavigationModel NavigationModel { get; set; }

        /// <summary>
        /// Returns the front step without removing it, or null when the queue is empty.
        /// </summary>
        public NavigationStepModel CurrentStep
        {
            get
            {
                if (NavigationModel.StepsToPerform.Count > 0)
                {
                    return NavigationModel.StepsToPerform[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Removes the current navigation step.
        /// </summary>
        /// <returns> Returns the navigation step. Returns null when there are no steps.</returns>
        public NavigationStepModel RemoveCurrentStep()
        {
            if (NavigationModel.StepsToPerform.Count > 0)
            {
                NavigationStepModel step = NavigationModel.StepsToPerform[0];

                NavigationModel.StepsToPerform.RemoveAt(0);

                return step;
            }

            return null;
        }

        /// <summary>
        /// Adds a navigation step.
        /// </summary>
        public void AddStep(NavigationActionSource source, List<NavigationActionModel> actionsToPerform, bool onTop = false, int stepID = 0)
        {
            // Every step split from this action list shares the same source and ID.
            NavigationStepModel step = new NavigationStepModel(source);
            step.ID = stepID;

            // Counts steps already inserted at the top so later parts go after them and keep their
            // order.
            int insertedSteps = 0;

            for (int i = 0; i < actionsToPerform.Count; i++)
            {
                step.ActionsToPerform.Add(actionsToPerform[i]);

                // a character dialog that is not the last action closes the step,
                // so the next action is used for a new step
                if (actionsToPerform[i].Type == NavigationActionType.ShowCharacterDialog && i < actionsToPerform.Count - 1)
                {
                    //Steps list contains next action, add it as next navigation step
                    AddStep(step, onTop, insertedSteps);

                    // Appended steps need no offset; top inserts shift by one each time to stay in
                    // order.
                    if (onTop)
                    {
                        insertedSteps++;
                    }

                    // new step created
                    step = new NavigationStepModel(source);
                    step.ID = stepID;
                }
            }

            // Always adds the last step, so an empty action list still queues one step with no
            // actions.
            AddStep(step, onTop, insertedSteps);
        }

        /// <summary>
        /// Add a navigation step.
        /// </summary>
        public void AddStep(NavigationStepModel step, bool onTop = false, int index = 0)
        {
            // With onTop the step is inserted at the given index; a value outside 0..Count throws
            // from List.Insert.
            if (onTop)
            {
                NavigationModel.StepsToPerform.Insert(index, step);
            }
            else
            {
                NavigationModel.StepsToPerform.Add(step);
            }
        }

        /// <summary>
        /// Removes the unfinished teachings.
        /// </summary>
        public void RemoveUnfinishedTeachings()
        {
            // Iterates backwards so RemoveAt does not shift indices still to be visited.
            for (int i = NavigationModel.StepsToPerform.Count - 1; i >= 0; i--)
            {
                if (NavigationModel.StepsToPerform[i].Source == NavigationActionSource.Teaching)
                {
                    NavigationModel.StepsToPerform.RemoveAt(i);
                }
            }
        }
    }
}
