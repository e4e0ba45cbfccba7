using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of the automatic layout: the items it placed or moved.
    /// </summary>
    public class PerformAutoLayoutConfirmSignal : Signal<PerformAutoLayoutConfirmVO>
    {
    }
}
