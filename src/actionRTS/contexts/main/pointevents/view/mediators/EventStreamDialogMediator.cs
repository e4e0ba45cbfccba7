/*
 * Mediates the event stream dialog. On register it hands the view its close and row-click
 * callbacks, and each property update rebuilds the rows through View.Init. Closing goes through
 * the base dialog's Close. A row click forwards the clicked event id through
 * OpenPointEventDialogSignal.
 */
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.pointevents.view.views;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.mediators
{
    public class EventStreamDialogMediator : DialogMediator<EventStreamDialogView, EventStreamDialogPropertiesVO>
    {
        [Inject]
        public OpenPointEventDialogSignal OpenPointEventDialogSignal { get; set; }

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnClose, OnEventClick);
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(EventStreamDialogPropertiesVO newScreenProperties)
        {
            // The view only appends rows, so a second property update adds rows next to the
            // existing ones.
            View.Init(newScreenProperties);
        }

        private void OnClose()
        {
            Close();
        }
    
        private void OnEventClick(int eventId)
        {
			// Only the id is passed on; whatever handles the signal has to resolve it to an event.
			OpenPointEventDialogSignal.Dispatch(eventId);
        }
    }
}
