using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Carries the free slots a storage item may be placed on.
    /// </summary>
    public class GetAvailableSlotsForStorageConfirmSignal : Signal<GetAvailableSlotsForStorageConfirmVO>
    {
    }
}
