/*
 * Blocker contract: a destructible, drawable battle entity that adds only a blocker type to its
 * base interfaces.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using System;

namespace com.elroria.actionRTS.contexts.gameplay.model.map {
    public interface IBlockerModel : ICloneable, IBattleEntity, IDestructible, IVisualComponent {
        BlockerType Type { get; }
    }
}
