/*
 * Terrain contract: a battle entity that names its prefab and gives a grid offset.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using System;

namespace com.elroria.actionRTS.contexts.gameplay.model.map {
    public interface ITerrainModel: ICloneable, IBattleEntity {
        string PrefabName { get; }
        GridIndex Offset { get; }
    }
}
