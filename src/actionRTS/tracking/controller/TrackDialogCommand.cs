/*
 * Tracking command for dialog events that copies the dialog name and trigger name from an injected
 * DialogTrackingVO into the event's payload fields.
 */
using ElroRia.Alpha_assault.Tracking;
using com.elroria.Tracking.controller.commands;
using com.elroria.actionRTS.contexts.main.utils.vos;

namespace com.elroria.actionRTS.tracking.controller
{
    public class TrackDialogCommand : ATrackingCommand<DialogTracking>
	{
        [Inject]
        public DialogTrackingVO DialogTrackingVo { get; set; }

        protected override void AddPayloadValues(DialogTracking trackingEvent)
        {
            trackingEvent.Dialog_content_name = DialogTrackingVo.DialogName;
            trackingEvent.Dialog_trigger_name = DialogTrackingVo.DialogTriggerName;
        }
	}
}
