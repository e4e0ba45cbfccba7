using com.elroria.gameEntity.model;
using strange.extensions.signal.impl;

namespace com.elroria.gameEntity.signals
{
    /// <summary>
    /// Moves an entity under the entity of the given token (GameEntityChangeParentEntityCommand).
    /// </summary>
    public class GameEntityChangeParentEntitySignal : Signal<AGameEntity, IGameEntityToken> { }
}
