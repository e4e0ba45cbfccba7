using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request side of the message deletion; the answer comes on DeleteMessagesConfirmSignal.
    /// </summary>
    public class DeleteMessagesSignal : Signal<DeleteMessagesVO>
    {
    }
}
