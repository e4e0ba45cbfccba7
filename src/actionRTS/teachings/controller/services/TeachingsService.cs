/*
 * Tracks which teachings are still unseen and runs at most one teaching at a time. Init fills the
 * model's unseen list from the loader, given the seen IDs from the DAO. GameEventTriggered finds a
 * candidate and StartTeaching makes it current. StepFinished, on the last step, marks the teaching
 * seen, removes it from the list, clears the current state and dispatches the save signal.
 */
using System.Linq;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.teachings.controller.utils;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.model;
using com.elroria.actionRTS.contexts.main.controller.signals;

namespace com.elroria.actionRTS.teachings.controller.services
{
    public class TeachingsService : ITeachingsService
    {
        [Inject]
        public ITeachingsLoader Loader { get; set; }
        [Inject]
        public ITeachingStepsBuilder Builder { get; set; }
        [Inject]
        public TeachingsModel Model { get; set; }
        [Inject]
        public ITeachingsDAO DAO { get; set; }
        [Inject]
        public GoogleGameServiceSaveGameSignal SaveGameSignal { get; set; }

        private TeachingModel currentTeaching;
        private System.Collections.Generic.List<NavigationStepModel> currentSteps;
        private int Flags = 0;

        public void Init()
        {
            // GameEventTriggered, HaveSeenTeaching and StepFinished all read this list, so Init
            // must run before them.
            Model.UnseenTeachings = Loader.LoadTeachings(DAO.GetSeenIds());
        }

        public TeachingModel GameEventTriggered(TeachingGameEvent evt)
        {
            // No teaching is offered while one is current. Otherwise the first valid match in list
            // order is returned, but not started.
            if (currentTeaching != null)
                return null;
            for (int i = 0; i < Model.UnseenTeachings.Count; i++)
            {
                var teaching = Model.UnseenTeachings[i];

                if (teaching.Triggers.Contains(evt) && teaching.IsValid())
                    return teaching;
            }
            return null;
        }

        public bool HaveSeenTeaching(int teachingID)
        {
            for (int i = 0; i < Model.UnseenTeachings.Count; i++)
            {
                var teaching = Model.UnseenTeachings[i];
                // A teaching counts as seen when its ID is absent from the unseen list, so an
                // unknown ID also returns true.
                if (teaching.ID == teachingID)
                    return false;
            }
            return true;
        }

        public System.Collections.Generic.List<NavigationStepModel> StartTeaching(TeachingModel teachingModel)
        {
            var steps = Builder.CreateStepsFor(teachingModel);

            // A null or empty step list is returned as is and does not make the teaching current.
            if (steps != null && steps.Count > 0)
            {
                currentTeaching = teachingModel;
                currentSteps = steps;
            }

            return steps;
        }

        public void StepFinished(NavigationStepModel step)
        {
            if (currentTeaching == null)
                return;

            // Steps are compared by reference with the last built step. Earlier steps change
            // nothing.
            if (step == currentSteps[currentSteps.Count - 1])
            {
                DAO.SaveTeachingWasSeen(currentTeaching.ID, true);
                Model.UnseenTeachings.Remove(currentTeaching);
                currentTeaching = null;
                currentSteps = null;
                SaveGameSignal.Dispatch();
            }
        }

        public int GetCurrentTeachingId()
        {
            if (currentTeaching != null)
                return currentTeaching.ID; 
            else
                return 0;
        }

        public void ClearCurrentTeaching()
        {
            currentTeaching = null;
        }
			
        public void SetFlags(int flags)
        {
            // Bits are only added here. For example, SetFlags(1) then SetFlags(4) leaves 5.
            Flags |= flags;
        }

        public bool HasFlag(int flag)
        {
            // This is true if any bit of flag is set. With Flags at 5, HasFlag(6) is true because
            // 5 & 6 is 4.
            return (Flags & flag) != 0;
        }

        public bool HasActiveBlockerTeaching()
        {
            if (HasActiveTeaching())
            {
                // An active teaching with ID 1 does not count as blocking. Any other active
                // teaching does.
                if (currentTeaching.ID == 1)
                    return false;
                else
                    return true;
            }
            return false;
        }

        public bool HasActiveTeaching()
        {
            return currentTeaching != null;
        }
    }
}
