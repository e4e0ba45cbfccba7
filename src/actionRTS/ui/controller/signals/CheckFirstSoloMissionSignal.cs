using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.ui.controller.signals
{
    /// <summary>
    /// Asks the teachings whether the first solo mission hint is due (stage dialog shown).
    /// </summary>
    public class CheckFirstSoloMissionSignal : Signal
    {
    }
}
