// Stand-in for the live server landscape: starts the game server and world assignment stand-ins
// together on free ports of 127.0.0.1 and points this process's client at them through the
// settings ServerAddressSettings reads (GAME_SERVER, GAME_WORLD_ASSIGNMENT_URL).
using System;

namespace Stubs.GameServer
{
    public sealed class LocalGameServers : IDisposable
    {
        private readonly string previousServer;
        private readonly string previousUrl;
        private readonly bool setEnvironment;

        public GameServer Game { get; private set; }
        public WorldAssignmentServer WorldAssignment { get; private set; }

        private LocalGameServers(bool setEnvironment)
        {
            this.setEnvironment = setEnvironment;
            previousServer = Environment.GetEnvironmentVariable("GAME_SERVER");
            previousUrl = Environment.GetEnvironmentVariable("GAME_WORLD_ASSIGNMENT_URL");
        }

        /// <param name="settings">Game server settings (data file, balancing folder, packages).</param>
        /// <param name="gamePort">0 for any free port.</param>
        /// <param name="worldAssignmentPort">0 for any free port.</param>
        /// <param name="setEnvironment">Set GAME_SERVER and GAME_WORLD_ASSIGNMENT_URL for this process (restored on Dispose).</param>
        public static LocalGameServers Start(GameServer.Settings settings = null, int gamePort = 0, int worldAssignmentPort = 0, bool setEnvironment = true)
        {
            LocalGameServers servers = new LocalGameServers(setEnvironment);
            servers.Game = new GameServer(settings);
            servers.Game.Start(gamePort);
            servers.WorldAssignment = new WorldAssignmentServer(servers.Game.Port);
            servers.WorldAssignment.Start(worldAssignmentPort);
            if (setEnvironment)
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", servers.Game.Host + ":" + servers.Game.Port);
                Environment.SetEnvironmentVariable("GAME_WORLD_ASSIGNMENT_URL", servers.WorldAssignment.BaseUrl);
            }
            return servers;
        }

        public void Dispose()
        {
            WorldAssignment.Stop();
            Game.Stop();
            if (setEnvironment)
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", previousServer);
                Environment.SetEnvironmentVariable("GAME_WORLD_ASSIGNMENT_URL", previousUrl);
            }
        }
    }
}
