namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    /// <summary>
    /// Surface of a map tile.
    /// </summary>
    public enum TileType
    {
        Ground
    }
}
