/*
 * Opens a foreground dialog for a single inbox message, looked up through the inbox service by the
 * injected MessageId.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenInboxMessageDialogCommand : Command
    {
        public OpenInboxMessageDialogCommand() : base()
        { }

        [Inject]
        public int MessageId { get; set; }

        [Inject]
        public IInboxService InboxService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        public override void Execute()
        {
            // Whatever GetMessage returns for the id is handed to the dialog without a check, and
            // every message uses the same "Default" instance id.
            InboxMessageDialogPropertiesVO properties = new InboxMessageDialogPropertiesVO()
            {
                MessageModel = InboxService.GetMessage(MessageId)
            };

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("InboxMessageDialog", "Default"), properties), DialogPriority.ForceForeground);
        }
    }
}
