using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.signals
{
    /// <summary>
    /// The map and battle model of the scene are built; views may now ask for them.
    /// </summary>
    public class ModelInfoReadySignal : Signal
    {
    }
}
