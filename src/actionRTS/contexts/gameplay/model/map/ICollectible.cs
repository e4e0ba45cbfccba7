/*
 * Collectible map object contract: a drawable battle entity with a settable collected flag.
 */
using System;

namespace com.elroria.actionRTS.contexts.gameplay.model.map {
    public interface ICollectible : ICloneable, IBattleEntity, IVisualComponent {
        bool IsCollected { get; set; }
    }
}
