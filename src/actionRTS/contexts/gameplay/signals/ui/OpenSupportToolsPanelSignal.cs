using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.signals.ui
{
    /// <summary>
    /// Opens the support tools panel of the battle HUD.
    /// </summary>
    public class OpenSupportToolsPanelSignal : Signal
    {
    }
}
