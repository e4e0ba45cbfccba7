using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of turning a placed item.
    /// </summary>
    public class RotateItemConfirmSignal : Signal<RotateItemConfirmVO>
    {
    }
}
