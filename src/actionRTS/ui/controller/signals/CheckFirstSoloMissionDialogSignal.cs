using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.controller.signals
{
    /// <summary>
    /// Asks the teachings whether the first solo mission hint is due (quest dialog shown).
    /// </summary>
    public class CheckFirstSoloMissionDialogSignal : Signal
    {
    }
}
