using com.elroria.actionRTS.contexts.main.model.network;

namespace com.elroria.actionRTS.contexts.gameplay.model
{
    /// <summary>
    /// The replay currently loaded for playback.
    /// </summary>
    public class ReplayModel
    {
        public ReplayData ReplayData { get; set; }
    }
}
