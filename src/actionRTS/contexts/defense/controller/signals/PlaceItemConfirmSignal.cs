using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of placing a storage item on a layout slot.
    /// </summary>
    public class PlaceItemConfirmSignal : Signal<PlaceItemConfirmVO>
    {
    }
}
