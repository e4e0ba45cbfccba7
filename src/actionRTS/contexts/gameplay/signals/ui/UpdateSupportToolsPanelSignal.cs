using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.signals.ui
{
    /// <summary>
    /// Recomputes costs and affordability shown in the support tools panel.
    /// </summary>
    public class UpdateSupportToolsPanelSignal : Signal
    {
    }
}
