using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals
{
    /// <summary>
    /// Asks for the player's base slots and buildings; answered on GetPlayerBaseInfoConfirmSignal.
    /// </summary>
    public class GetPlayerBaseInfoSignal : Signal
    {
    }
}
