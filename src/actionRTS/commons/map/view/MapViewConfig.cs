/*
 * Serializable settings read by PopulateMap: rock and wall piece lists, plus an optional parent
 * transform for the terrain.
 */
using System.Collections.Generic;
using UnityEngine;
using com.elroria.actionRTS.contexts.gameplay.view.utils;

namespace com.elroria.actionRTS.commons.map.view
{
    [System.Serializable]
    public class MapViewConfig
    {
        public List<RockPieceConfig> RockPieces;
        public Transform TerrainContainer;
        public List<RockPieceConfig> WallPieces;
    }
}
