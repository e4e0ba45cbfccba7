/*
 * Opens the inbox dialog in the foreground with both the received and the sent message lists, read
 * from the inbox service when the command executes.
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
    public class OpenInboxDialogCommand : Command
    {
        public OpenInboxDialogCommand() : base()
        { }

        [Inject]
        public IInboxService InboxService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        public override void Execute()
        {
            // The two lists are fetched by separate calls, received first, and put into a new
            // properties object on every execution.
            InboxDialogPropertiesVO properties = new InboxDialogPropertiesVO()
            {
                InboxMessages = InboxService.GetInboxMessages(),
                SentMessages = InboxService.GetSentMessages()
            };

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("InboxDialog", "Default"), properties), DialogPriority.ForceForeground);
        }
    }
}
