using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals
{
    /// <summary>
    /// Asks for the stars earned on the saga map; answered on GetSagaMapStarsInfoConfirmSignal.
    /// </summary>
    public class GetSagaMapStarsInfoSignal : Signal
    {
    }
}
