using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Carries the item looked up in the current layout.
    /// </summary>
    public class GetItemFromLayoutConfirmSignal : Signal<GetItemFromLayoutConfirmVO>
    {
    }
}
