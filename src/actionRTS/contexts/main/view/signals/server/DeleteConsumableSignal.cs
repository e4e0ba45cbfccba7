using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals.server
{
    /// <summary>
    /// Request to delete inventory items; answered on DeleteConsumableConfirmSignal.
    /// </summary>
    public class DeleteConsumableSignal : Signal<DeleteConsumableVO>
    {
    }
}
