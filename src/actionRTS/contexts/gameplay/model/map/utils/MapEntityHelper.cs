using System.Threading;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.utils
{
    /// <summary>
    /// Hands out the keys battle objects are known by. Objects placed by the map designer keep a
    /// key made from their map object id, so the same object gets the same key every time the map
    /// is built (conditions and saved battles refer to it); everything else gets a fresh key from
    /// a counter far above the designer ids. The id is the key's ElementId, which is what the
    /// battle log and the server know an object by.
    /// </summary>
    public static class MapEntityHelper
    {
        private const int FirstGeneratedId = 1000000000;

        private static int lastGeneratedId = FirstGeneratedId;

        public static ServerEntityKey GetNewUniqueBattleKey()
        {
            return new ServerEntityKey(-1, Interlocked.Increment(ref lastGeneratedId), -1);
        }

        public static ServerEntityKey GetNewUniqueBattleKey(int mapObjectId)
        {
            return new ServerEntityKey(-1, mapObjectId, -1);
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
