/*
 * Strange signal whose listeners each receive a single ChatMessageVO when it is dispatched.
 */
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals
{
    public class ChatMessageAddedSignal : Signal<ChatMessageVO>
    {
    }
}
