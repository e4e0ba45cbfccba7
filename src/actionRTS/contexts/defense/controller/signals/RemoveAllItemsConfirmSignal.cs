using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of moving every removable item of the layout into storage.
    /// </summary>
    public class RemoveAllItemsConfirmSignal : Signal<RemoveAllItemsConfirmVO>
    {
    }
}
