using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.controller.signals
{
    /// <summary>
    /// Sent once the quest dialog is shown.
    /// </summary>
    public class OpenQuestDialogConfirmSignal : Signal
    {
    }
}
