using strange.extensions.signal.impl;

namespace com.elroria.gameEntity.signals
{
    /// <summary>
    /// Dispatched once a second; drives intervals and timed buffs.
    /// </summary>
    public class GameEntityUpdateIntervalBuffsSignal : Signal { }
}
