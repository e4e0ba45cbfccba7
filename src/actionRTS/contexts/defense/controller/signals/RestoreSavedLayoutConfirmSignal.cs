using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Result of dropping unsaved layout edits.
    /// </summary>
    public class RestoreSavedLayoutConfirmSignal : Signal<RestoreSavedLayoutConfirmVO>
    {
    }
}
