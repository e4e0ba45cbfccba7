using com.elroria.gameEntity.model;

namespace com.elroria.gameEntity.model.vos
{
    /// <summary>
    /// What is needed to create an entity: its token, optionally its parent's token, and whether it
    /// belongs to the own player (only own entities get intervals, buffable items and buffs; true
    /// unless the caller says otherwise, as for other players).
    /// </summary>
    public class GameEntityCreationVO
    {
        public GameEntityCreationVO() { IsOwnEntity = true; }

        public IGameEntityToken Token { get; set; }
        public IGameEntityToken ParentToken { get; set; }
        public bool IsOwnEntity { get; set; }
    }
}
