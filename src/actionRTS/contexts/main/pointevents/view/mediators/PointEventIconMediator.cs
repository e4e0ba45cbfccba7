/*
 * Drives the point-event icon: it shows the number of active events and runs one countdown
 * coroutine for each event. On register it starts countdowns for every event already in the
 * service, then listens for added and removed events. When a countdown reaches zero, the coroutine
 * removes its event from the service and dispatches the removed signal, which in turn updates the
 * count shown here. Clicking the icon dispatches the signal that opens the event stream dialog.
 * All coroutines are stopped on register and on remove.
 */
using System.Collections;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.pointevents.models.api;
using com.elroria.actionRTS.contexts.main.pointevents.view.views;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators
{
    public class PointEventIconMediator : Mediator
    {
        [Inject]
        public PointEventAddedSignal PointEventAddedSignal { get; set; }

        [Inject]
        public PointEventRemovedSignal PointEventRemovedSignal { get; set; }

        [Inject]
        public IPointEventService PointEventService { get; set; }

        [Inject]
        public PointEventIconView View { get; set; }

        [Inject]
        public OpenEventStreamDialogSignal OpenEventStreamDialogSignal { get; set; }

        public override void OnRegister()
        {
            // Clears countdowns left from an earlier registration so events are not counted down
            // twice.
            StopAllCoroutines();

            var eventModels = PointEventService.GetPointEvents();
            for (int i = 0; i < eventModels.Count; i++)
            {
                var eventModel = eventModels[i];
                // Remaining time is computed once at start; the coroutine then counts it down
                // locally instead of reading the clock again.
                StartCoroutine(UpdateCountdown(eventModel, GetTimeRemaining(eventModel.FinishTime), 1f));
            }

            PointEventAddedSignal.AddListener(OnPointEventAdded);
            PointEventRemovedSignal.AddListener(OnPointEventRemoved);
            View.Clicked += OnClicked;

            UpdateIcon();
        }

        public override void OnRemove()
        {
            PointEventAddedSignal.RemoveListener(OnPointEventAdded);
            PointEventRemovedSignal.RemoveListener(OnPointEventRemoved);
            View.Clicked -= OnClicked;

            StopAllCoroutines();
        }

        private void OnClicked()
        {
            OpenEventStreamDialogSignal.Dispatch();
        }

        private void UpdateIcon()
        {
            View.Init(PointEventService.GetPointEventsCount());
        }

        private void OnPointEventAdded(IPointEventModel pointEvent)
        {
            // An event added under an existing type replaces the old model in the service, but the
            // old coroutine keeps running; the reference check at its end stops it from removing
            // the new model.
            StartCoroutine(UpdateCountdown(pointEvent, GetTimeRemaining(pointEvent.FinishTime), 1f));
            UpdateIcon();
        }

        private void OnPointEventRemoved(IPointEventModel pointEvent)
        {
            // No coroutine is stopped here; a countdown for an event removed by other means just
            // finds nothing to remove when it ends.
            UpdateIcon();
        }

        /// <summary>
        /// The long FinishTime reaches this method as a float. For example, a finish time of 100
        /// with realtimeSinceStartup at 37.6 gives 62.4, which is cut to 62; a past finish time
        /// gives 0.
        /// </summary>
        private int GetTimeRemaining(float finishTime)
        {
            float timeLeft;
            timeLeft = finishTime - Time.realtimeSinceStartup;
            if (timeLeft < 0)
            {
                timeLeft = 0;
            }
            return (int)timeLeft;
        }

        /// <summary>
        /// Subtracts 1 per wait no matter what the interval is, so the countdown matches seconds
        /// only while the interval is 1, which every caller here passes.
        /// </summary>
        private IEnumerator UpdateCountdown(IPointEventModel eventModel, float timeLeft, float interval)
        {
            while (timeLeft > 0)
            {
                timeLeft -= 1;
                yield return new WaitForSeconds(interval);
            }

            IPointEventModel pointEvent = PointEventService.GetPointEventByType(eventModel.TypeId);

            // Removes only when the stored model is this exact instance, so a newer event of the
            // same type that took its place is kept.
            if(pointEvent != null && ReferenceEquals(pointEvent, eventModel))
            {
                PointEventService.RemovePointEvent(pointEvent);
                PointEventRemovedSignal.Dispatch(pointEvent);
            }  
        }
    }
}
