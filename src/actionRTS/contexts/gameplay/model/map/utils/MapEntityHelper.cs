using System.Threading;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.utils
{
    /// <summary>
    /// Hands out the keys battle objects are known by. Objects placed by the map designer keep a
    /// key made from their map object id, so the same object gets the same key every time the map
    /// is built (conditions and saved battles refer to it); everything else gets a fresh key from
    /// a counter far above the designer ids.
    /// </summary>
    public static class MapEntityHelper
    {
        private const int FirstGeneratedId = 1000000000;

        private static int lastGeneratedId = FirstGeneratedId;

        public static ServerEntityKey GetNewUniqueBattleKey()
        {
            return new ServerEntityKey(Interlocked.Increment(ref lastGeneratedId), -1, -1);
        }

        public static ServerEntityKey GetNewUniqueBattleKey(int mapObjectId)
        {
            return new ServerEntityKey(mapObjectId, -1, -1);
        }

        /// <summary>
        /// Starts the counter over, e.g. when a new battle map is built.
        /// </summary>
        public static void Reset()
        {
            Interlocked.Exchange(ref lastGeneratedId, FirstGeneratedId);
        }
    }
}
