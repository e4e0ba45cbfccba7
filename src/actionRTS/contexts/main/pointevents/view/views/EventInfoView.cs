/*
 * One row of the event stream list. Init starts its remaining-duration timer and stores the event
 * id, and SetCallback wires the button to report that id. The timer's expiry handler is attached
 * on enable and detached on disable, and on expiry the row deactivates itself.
 */
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.views
{
    public class EventInfoView : MonoBehaviour
    {
        [SerializeField] protected RemainingDurationView RemainingDuration;
        [SerializeField] protected Button Button;
        
        private int EventId;

        public void Init(EventInfoVO eventInfoVo)
        {
            // Remaining seconds are the int finish time minus the current realtime clock, so a
            // past finish time gives a negative duration.
            RemainingDuration.SetRemainingDuration(eventInfoVo.FinishTime - Time.realtimeSinceStartup);
            EventId = eventInfoVo.EventId;
        }

        private void OnDisable()
        {
            RemainingDuration.TimerExpired -= OnTimerExpired;
        }

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the handler attached only
            // while the row is active, and avoids double subscription on re-enable.
            RemainingDuration.TimerExpired += OnTimerExpired;
        }

        public void SetCallback(UnityAction<int> onEventClick)
        {
            // Every call adds another listener. The lambda reads EventId when clicked, so it
            // reports the id from the latest Init; a null callback throws only when the button is
            // clicked.
            Button.onClick.AddListener(() =>
            {
               onEventClick(EventId);
            });
        }

        private void OnTimerExpired()
        {
            gameObject.SetActive(false);
        }
    }
}
