using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of taking one item off the layout into storage.
    /// </summary>
    public class RemoveItemConfirmSignal : Signal<RemoveItemConfirmVO>
    {
    }
}
