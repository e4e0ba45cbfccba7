/*
 * Clears the chat service's unseen messages and then tells listeners that the unread counter is
 * now zero.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.logic;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.logic
{
    public class ResetUnreadMessagesCounterCommand : Command
    {
        public ResetUnreadMessagesCounterCommand()
        {

        }

        [Inject]
        public IAllianceChatService AllianceChatService { get; set; }

        [Inject]
        public UnreadMessagesCounterChangedSignal UnreadMessagesCounterChangedSignal { get; set; }

        public override void Execute()
        {
            AllianceChatService.CleanUpUnseenMessages();
            // Zero is sent directly instead of being read back from the service, so listeners can
            // update without another query.
            UnreadMessagesCounterChangedSignal.Dispatch(0);
        }
    }
}
