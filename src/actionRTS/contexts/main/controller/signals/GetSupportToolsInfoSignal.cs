using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    /// <summary>
    /// Asks for the support tool info; the answer comes on GetSupportToolsInfoConfirmSignal.
    /// </summary>
    public class GetSupportToolsInfoSignal : Signal
    {
    }
}
