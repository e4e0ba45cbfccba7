using Gen.Com.Elroria.Rts.Entities;

namespace GameEntity
{
    /// <summary>
    /// The kinds of game entity; the values are the server's entity type numbers, the Type of a
    /// token.
    /// </summary>
    public enum EntityType
    {
        Player = (int)DataEntityTypeNetwork.DataEntityTypeType.PLAYER,
        Unit = (int)DataEntityTypeNetwork.DataEntityTypeType.UNIT,
        PlayerBase = (int)DataEntityTypeNetwork.DataEntityTypeType.PLAYER_BASE,
        ItemStorage = (int)DataEntityTypeNetwork.DataEntityTypeType.ITEM_STORAGE,
        Alliance = (int)DataEntityTypeNetwork.DataEntityTypeType.ALLIANCE
    }
}
