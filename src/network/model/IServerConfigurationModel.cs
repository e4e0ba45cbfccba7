using System.Collections.Generic;
using com.elroria.network.worldassignment.vos;

namespace com.elroria.network.model
{
    /// <summary>
    /// The game servers the client knows and the one it is connected to.
    /// </summary>
    public interface IServerConfigurationModel
    {
        /// <summary>
        /// Servers to choose from when world assignment is not used.
        /// </summary>
        List<ServerInstanceVO> Configs { get; set; }

        /// <summary>
        /// Index in Configs of the default server.
        /// </summary>
        int CurrentServerConfig { get; set; }

        /// <summary>
        /// The server chosen for this session.
        /// </summary>
        ServerInstanceVO CurrentServerInstance { get; set; }

        /// <summary>
        /// Makes development builds ask the world assignment service as release builds do.
        /// </summary>
        bool DebugWorldAssignment { get; set; }

        /// <summary>
        /// The names of Configs, in the same order.
        /// </summary>
        string[] GetAvailableOptions();
    }
}
