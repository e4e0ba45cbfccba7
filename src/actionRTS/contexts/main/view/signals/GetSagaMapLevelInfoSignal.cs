using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.view.signals
{
    /// <summary>
    /// Asks for the details of one saga map level (by level id); answered on GetSagaMapLevelInfoConfirmSignal.
    /// </summary>
    public class GetSagaMapLevelInfoSignal : Signal<int>
    {
    }
}
