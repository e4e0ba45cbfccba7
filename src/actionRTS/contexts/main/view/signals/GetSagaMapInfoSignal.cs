using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals
{
    /// <summary>
    /// Asks for the saga map's chapters and levels; answered on GetSagaMapInfoConfirmSignal.
    /// </summary>
    public class GetSagaMapInfoSignal : Signal
    {
    }
}
