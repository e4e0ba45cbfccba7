/*
 * Map view contract in the StrangeIoC mediation style. It exposes grid geometry (tile size, tile
 * offset, grid size, view area) and drives on-map feedback: grid visibility, tile, unit and target
 * highlights, path and shooting lines, spawn zone highlights and effects, tutorial markers and
 * support tool areas.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using strange.extensions.mediation.api;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map {
    public interface IMapView : IView
    {
        float TileSize { get; }
        Vector3 TileOffset { get; }
        GridSize GridSize { get; }
        Rect ViewArea { get; }
        SplineTrailRenderer PathLine { get; }
        List<GameObject> SpawnTiles { get; }
        /// <summary>
        /// The spawn focus point has a setter, while the other geometry properties are read-only.
        /// </summary>
        Vector3 SpawnFocusPoint { get; set; }
        Color EnemyColorCode { get; }

        /// <summary>
        /// Returns the highlight object for one grid cell.
        /// </summary>
        GameObject GetHighlightTile(GridIndex gridIndex);
        void Init(GridSize size, BattleType battleType);
        void ShowGrid();
        void HideGrid();
        void ToggleGrid();
        void HighlightTiles(IEnumerable<GridIndex> tiles);
        void UnhighlightTiles();
        void CreateContoursForHighlightedTiles();
        /// <summary>
        /// Takes the movement path, a separate list of shot tiles and whether an enemy is selected.
        /// </summary>
        void ShowPath(List<GridIndex> path, List<GridIndex> shots, bool hasEnemySelected);
        void HidePath();
        void ShowShootingLine(Vector3 from, Vector3 to);
        void HideShootingLine();
        void HighlightUnit(IUnitView unit);
        void UnhighlightUnit();
        void HighlightTarget(IDestructibleView target);
        void UnhighlightTarget();
        void HighlightSpawnZoneTiles(List<GridIndex> spawnTileIndices);
        void ShowBlueTutorialMark(GridIndex tile);
        void ShowRedTutorialMark(GridIndex tile);
        void HideTutorialMarkers();
        void HighlightSupportToolArea(List<GridIndex> tiles);
        void UnhighlightSupportToolArea();
        void StopSpawnZoneAnimation();
        void ShowUnitSpawnEffect(Vector3 position);
        GridIndex GetCurrentMoveTargetPosition();
    }
}
