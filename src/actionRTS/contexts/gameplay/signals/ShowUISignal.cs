using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.signals
{
    /// <summary>
    /// Opens the battle HUD panels; the VO says which battle buttons to hide.
    /// </summary>
    public class ShowUISignal : Signal<GameplayUIVO>
    {
    }
}
