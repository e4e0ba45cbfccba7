using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.view.signals
{
    /// <summary>Sent when a main menu button is pressed (open context menus close on it).</summary>
    public class MainMenuButtonPressedSignal : Signal
    {
    }
}
