using System;

namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// Sides of a tile, combinable (e.g. the sides a blocker tile can be attacked from).
    /// </summary>
    [Flags]
    public enum TileDirection
    {
        None = 0,
        South = 1,
        East = 2,
        North = 4,
        West = 8
    }
}
