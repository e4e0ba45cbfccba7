using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.signals
{
    /// <summary>
    /// Tells the open dialogs with this identifier that their properties were replaced.
    /// </summary>
    public class UpdateDialogSignal : Signal<ScreenIdentifier>
    {
    }
}
