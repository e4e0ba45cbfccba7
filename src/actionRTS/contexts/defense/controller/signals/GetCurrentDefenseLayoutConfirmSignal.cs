using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Carries the layout being edited, answering GetCurrentDefenseLayoutSignal.
    /// </summary>
    public class GetCurrentDefenseLayoutConfirmSignal : Signal<CurrentDefenseLayoutVO>
    {
    }
}
