/*
 * Holds the data describing a unit's move: the path, the tile the unit is on, collectibles, enemy
 * weapons, a per-entity dictionary of enemy reaction lists, and an int damage total. The
 * constructor only assigns, so the caller's lists and dictionary are kept themselves, not copied,
 * and later changes on either side are seen by both.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo {
  public class MoveUnitVO {
    public MoveUnitVO(int totalDamageByWeapons, 
                      GridIndex currentTileOfUnit, 
                      List<GridIndex> actualPath, 
                      List<ICollectible> collectibles, 
                      List<IEnemyWeapon> enemyWeapons, 
                      Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> enemyReactionDict) {
      // No argument is checked, so null lists or a null dictionary are stored as-is and reach
      // every reader.
      ActualPath = actualPath;
      Collectibles = collectibles;
      EnemyWeapons = enemyWeapons;
      EnemyReactionDict = enemyReactionDict;
      CurrentTileOfUnit = currentTileOfUnit;
      TotalDamageByWeapons = totalDamageByWeapons;
    }

    public int TotalDamageByWeapons { get; set; }
    public GridIndex CurrentTileOfUnit { get; set; }
    public List<GridIndex> ActualPath { get; set; }
    public List<ICollectible> Collectibles { get; set; }
    public List<IEnemyWeapon> EnemyWeapons { get; set; }
    public Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> EnemyReactionDict { get; set; }
  }
}
