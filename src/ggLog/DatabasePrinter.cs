/*
 * Builds plain-text debug dumps of locally stored game data: a player summary, the assigned world
 * server, and every stored battle. GetBattleAsString renders one battle from its log record and
 * its list of battle entities. It writes four sections: general info, per-entity unit and tower
 * stats, a replay of the logged actions with inferred deaths, and an ASCII grid of the map. One
 * entity list feeds every section, and LogActions depends on GetEntityNameDict for names and
 * GetEntityDeathDict for death action indexes. The map is sized from entity positions by
 * EstimateMapDimensions, framed by CreateMapArray, filled by DrawMapEntity and printed from north
 * to south.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.utils.helpers;

namespace com.elroria.ggLog
{
    /// <summary>
    /// All members are static, and each method builds and returns a fresh string, so calls can be
    /// made in any order and nothing carries over between them.
    /// </summary>
    public static class DatabasePrinter
    {
        #region constants

        /// <summary>
        /// Grid symbols shared by DrawMapEntity, CreateMapArray and GetTerrainLegend; the blocker
        /// symbol also forms the one-cell frame around the map, so changing it changes the frame,
        /// the blockers and the legend together.
        /// </summary>
        private const char BlockerMapChar  = '#';
        private const char SmallBlockerMapChar  = '+';
        private const char SpawnZoneMapChar = '.';
        private const char TankMapChar = 't';
        private const char HeliMapChar = 'h';
        private const char LandTowerMapChar = 'L';
        private const char AirTowerMapChar = 'A';
        private const char ComboTowerMapChar = 'C';
        private const char TankBarrierMapChar = 'B';
        private const char HeadquarterMapChar = 'Q';
        private const char CollectibleMapChar = '*';
        private const char EmptySpaceMapChar = ' ';
        #endregion

        /// <summary>
        /// Returns the player information as a string.
        /// </summary>
        /// <param name="playerEntity"> The player entity.</param>
        /// <param name="playerDao"> Reference to the player DAO.</param>
        public static string GetPlayerInfoAsString(PlayerEntity playerEntity, IPlayerDAO playerDao)
        {
            var builder = new StringBuilder("----- Player -----");
            
            // The ID comes from the DAO's stored login info, while every other value is read from
            // the entity.
            var playerInfo = playerDao.GetPlayerLoginInfo();
            builder.Append("\nID: ").Append(playerInfo.PlayerId);
            builder.Append("\nName: ").Append(playerEntity.Name);
            
            builder.Append("\n\nLevel: ").Append(playerEntity.GetCurrentLevel());
            builder.Append("\nExperience: ").Append(playerEntity.GetExpPoints());
            
            // Fuel and steel are printed as current / capacity, for example "Fuel: 120 / 500".
            builder.Append("\n\nFuel: ").Append(playerEntity.GetFuel()).Append(" / ").Append(playerEntity.GetFuelStorageCapacity());
            builder.Append("\nSteel: ").Append(playerEntity.GetSteel()).Append(" / ").Append(playerEntity.GetSteelStorageCapicity());
            builder.Append("\nPvP Points: ").Append(playerEntity.GetPvpPoints());
            
            builder.Append("\n\nHard Currency: ").Append(playerEntity.GetHardCurrency());

            return builder.ToString();
        }

        /// <summary>
        /// Returns the world (server) assignment information as a string.
        /// </summary>
        /// <param name="worldAssignmentDao"> Reference to the world assignment DAO.</param>
        public static string GetWorldInfoAsString(IWorldAssignmentDAO worldAssignmentDao)
        {
            var builder = new StringBuilder("----- World Assignment -----");
            
            // Every line comes from the single assignment record the DAO returns, appended as it
            // is.
            var worldInfo = worldAssignmentDao.GetWorldAssignment();
            builder.Append("\nName: ").Append(worldInfo.ServerName);
            builder.Append("\nID: ").Append(worldInfo.Id);
            builder.Append("\nInstance: ").Append(worldInfo.ServerInstance);
            
            builder.Append("\n\nAddress: ").Append(worldInfo.ServerAddress);
            builder.Append("\nPort: ").Append(worldInfo.ServerPort);
            
            builder.Append("\n\nZone Name: ").Append(worldInfo.ServerZone);
            builder.Append("\nZone ID: ").Append(worldInfo.ServerZoneId);

            return builder.ToString();
        }
        
        /// <summary>
        /// Returns all stored battles as a string.
        /// </summary>
        /// <param name="battleDao"> Reference to the battle DAO.</param>
        public static string GetAllBattlesAsString(IBattleLogDAO battleDao)
        {
            // Get all battles.
            var battles = battleDao.GetAllBattles(true);
            var builder = new StringBuilder();
            
            // Log all battles.
            for (var i = 0; i < battles.Count; i++)
            {
                // The DAO is queried once for the battle list and once more per battle for its
                // entities by BattleId; battles appear in the order returned, each ended by a
                // newline.
                builder.Append(GetBattleAsString(battles[i], battleDao.GetAllBattleEntities(battles[i].BattleId)));
                builder.Append("\n");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns the battle information as a string.
        /// </summary>
        /// <param name="battle"> The battle to log.</param>
        /// <param name="battleEntities"> The entities of the battle.</param>
        public static string GetBattleAsString(BattleLogLocalData battle, List<IBattleEntity> battleEntities)
        {
            // The same entity list goes to the units, actions and map sections, so an entity left
            // out of it is absent from all three.
            var builder = new StringBuilder();
             
            // Log the battle information.
            builder.Append(LogBattleInfo(battle)).Append("\n\n");

            // Log all the units and towers the player had in the fight.
            builder.Append(LogUnitsAndTowers(battleEntities)).Append("\n");

            // Log all player actions the player performed during the battle.
            builder.Append(LogActions(battle.Actions, battleEntities)).Append("\n\n");

            // Log the map.
            builder.Append(GetMapAsString(battle, battleEntities));

            return builder.ToString();
        }

        /// <summary>
        /// Makes two passes over the entities, each from last to first. The first pass prints every
        /// IUnitModel; the second prints every ITowerModel and, failing that, every BuildingModel,
        /// and skips other kinds. Each record is the bracketed name from GetEntityName followed by
        /// indented flag, damage, position and health lines.
        /// </summary>
        private static string LogUnitsAndTowers(List<IBattleEntity> entities)
        {
            var builder = new StringBuilder("----- Units -----");

            // Log units.
            var i = entities.Count;
            while (i-- != 0)
            {
                var unit = entities[i] as IUnitModel;
                if (unit == null)
                {
                    continue;
                }
                builder.Append("\n").Append(GetEntityName(unit, unit.Level));
                // A unit gets either the NOT SPAWNED flag here or a position line below, never
                // both.
                if (!unit.IsSpawned)
                {
                    builder.Append("\n  NOT SPAWNED");
                }
                if (unit.IsDead)
                {
                    builder.Append("\n  DEAD");
                }
                builder.Append("\n  dmg: (").Append(unit.DamagePower).Append(")");
                if (unit.IsSpawned)
                {
                    builder.Append("\n  pos: (").Append(unit.Position.Column).Append(", ").Append(unit.Position.Row).Append(")");
                }
                builder.Append("\n  health: (").Append(unit.HealthPoints).Append(" / ").Append(unit.MaxHealthPoints).Append(")");
                builder.Append("\n");
            }

            builder.Append("\n----- Towers -----");

            // Log towers.
            i = entities.Count;
            while (i-- != 0)
            {
                // The tower test comes first, so an entity that is both a tower and a building is
                // printed once, with the tower's damage line.
                var tower = entities[i] as ITowerModel;
                if (tower != null)
                {
                    builder.Append("\n").Append(GetEntityName(tower, tower.Level));
                    // Towers and buildings count as dead when HealthPoints is zero or below,
                    // rather than by a flag as units do.
                    if (tower.HealthPoints <= 0)
                    {
                        builder.Append("\n  DEAD");
                    }
                    if (tower.IsHidden)
                    {
                        builder.Append("\n  HIDDEN");
                    }
                    builder.Append("\n  dmg: (").Append(tower.DamagePower).Append(")");
                    builder.Append("\n  pos: (").Append(tower.Position.Column).Append(", ").Append(tower.Position.Row).Append(")");
                    builder.Append("\n  health: (").Append(tower.HealthPoints).Append(" / ").Append(tower.MaxHealthPoints).Append(")");
                    builder.Append("\n");
                }
                else
                {
                    // Buildings are printed like towers but with no damage line.
                    var building = entities[i] as BuildingModel;
                    if (building == null)
                    {
                        continue;
                    }
                    builder.Append("\n").Append(GetEntityName(building, building.Level));
                    if (building.HealthPoints <= 0)
                    {
                        builder.Append("\n  DEAD");
                    }
                    if (building.IsHidden)
                    {
                        builder.Append("\n  HIDDEN");
                    }
                    builder.Append("\n  pos: (").Append(building.Position.Column).Append(", ").Append(building.Position.Row).Append(")");
                    builder.Append("\n  health: (").Append(building.HealthPoints).Append(" / ").Append(building.MaxHealthPoints).Append(")");
                    builder.Append("\n");
                }
            }

            return builder.ToString();
        }
        
        /// <summary>
        /// Writes one line per logged action in list order: the action type name, then details for
        /// that type. After each action it lists the entities whose death was placed at that action
        /// index. An empty action list returns just the header and " none", before any lookup table
        /// is built.
        /// </summary>
        private static string LogActions(List<BattleActionLogLocalData> actions, List<IBattleEntity> battleEntities)
        {
            var builder = new StringBuilder("----- Actions -----");
            
            // Check if there are any actions to log.
            if (actions.Count == 0)
            {
                builder.Append("\n none");
                return builder.ToString();
            }

            // We need to log where entities died, so let's prepare some data for that.
            var namesById = GetEntityNameDict(battleEntities);
            // Maps an entity id to the index of the action at which it is taken to have died; an
            // entity with no entry is never reported as dying.
            var deathTimes = GetEntityDeathDict(actions, battleEntities);

            // Go trough all the actions.
            for (var i = 0; i < actions.Count; i++)
            {
                var action = actions[i];
                // ActionType is stored as a number and cast to BattleActionType; the enum name is
                // printed first, and a type with no case below gets no details.
                var actionType = (BattleActionType) action.ActionType;
                builder.Append("\n").Append(actionType).Append(" ");

                // Log action.
                int deathIndex;
                switch (actionType)
                {
                    case BattleActionType.Move:
                        // The destination is the last path tile, then every tile is joined with ")
                        // > (": a path (1, 2), (1, 3), (2, 3) prints "Move [Name] to (2, 3) via
                        // path: (1, 2) > (1, 3) > (2, 3)".
                        var path = action.Path;
                        builder.Append(namesById[action.UnitId]);
                        builder.Append(" to (").Append(path[path.Count - 1].Column);
                        builder.Append(", ").Append(path[path.Count - 1].Row).Append(") via path: (");
                        
                        for (var k = 0; k < path.Count; k++)
                        {
                            builder.Append(path[k].Column).Append(", ").Append(path[k].Row);
                            if (k < path.Count - 1)
                            {
                                builder.Append(") > (");
                            }
                        }
                        builder.Append(")");
                        break;
                    
                    case BattleActionType.Attack:
                        // Attack names both the attacker and the target through namesById, then
                        // gives the target tile.
                        builder.Append("with ").Append(namesById[action.UnitId]).Append(" to ").Append(namesById[action.TargetId]);
                        builder.Append(" at (").Append(action.TargetPosition.Column);
                        builder.Append(", ").Append(action.TargetPosition.Row).Append(")");
                        break;
                    
                    case BattleActionType.Spawn:
                        builder.Append(namesById[action.UnitId]).Append(" at (").Append(action.TargetPosition.Column);
                        builder.Append(", ").Append(action.TargetPosition.Row).Append(")");
                        break;
                    
                    // Support tool actions name no unit, only the target tile.
                    case BattleActionType.SupportTool:
                        builder.Append("at (").Append(action.TargetPosition.Column);
                        builder.Append(", ").Append(action.TargetPosition.Row).Append(")");
                        break;
                }

                // Now log entity deaths.
                var j = battleEntities.Count;
                // Every entity is checked against the current index i, so each death line follows
                // the action it is attributed to; a stored index of -1 never matches.
                while (j-- != 0)
                {
                    var id = battleEntities[j].ModelUniqueId.EntityToken.ElementId;
                    if (!deathTimes.TryGetValue(id, out deathIndex) || deathIndex != i)
                    {
                        continue;
                    }

                    // The printed tile comes from the entity's own Position, not from any action
                    // data.
                    var destructible = battleEntities[j] as IDestructible;
                    if (destructible == null)
                    {
                        continue;
                    }

                    builder.Append("\n ").Append(namesById[id]).Append(" died at (");
                    builder.Append(destructible.Position.Column);
                    builder.Append(", ").Append(destructible.Position.Row).Append(")");
                }
            }
            
            return builder.ToString();
        }

        /// <summary>
        /// BattleType 0 is printed as PVE with stage and difficulty; any other value is cast to
        /// BattleType and shown with the PvP layout id. Setting, finish flag, versions and start
        /// time follow for both kinds.
        /// </summary>
        private static string LogBattleInfo(BattleLogLocalData battle)
        {
            var builder = new StringBuilder("----- Battle Info -----");
            
            // Log general information.
            if (battle.BattleType == 0)
            {
                var difficulty = (BattleDifficulty)battle.Difficulty;
                // The actmap suffix is the last four characters of the level id, with 50 added on
                // HARD: an id of 10012 on HARD gives "10062" and the suffix "0062", while the
                // Stage line still shows 10012.
                var stageNumber = difficulty == BattleDifficulty.HARD ? (battle.SagaMapLevelId + 50).ToString() : battle.SagaMapLevelId.ToString();
                var playableMapId = stageNumber.Substring(stageNumber.Length - 4);
                
                builder.Append("\nType: PVE");
                builder.Append("\nStage: " + battle.SagaMapLevelId).Append(" (actmap").Append(playableMapId).Append(")");
                builder.Append("\nDifficulty: " + difficulty);
            }
            else
            {
                builder.Append("\nType: " + (BattleType) battle.BattleType);
                builder.Append("\nLayout: " + battle.PvpMapLayoutId);
            }
            builder.Append("\nSetting: " + battle.SettingName);
            builder.Append("\nFinished: " + battle.Finished);
            
            // Log Version info.
            builder.Append("\n\nMap Version: " + battle.MapVersion);
            builder.Append("\nBalancing Version: " + battle.BalancingVersion);
            
            // Log date.
            builder.Append("\n\nStart Time: " + DateTimeHelper.ConvertFromMiliseconds(battle.StartTime));
            
            return builder.ToString();
        }

        /// <summary>
        /// Returns the battle's environment, such as blockers and spawn zones, as a string.
        /// <list type="bullet">
        /// <listheader> Terrain legend: </listheader>
        ///     <item> # - Blocker </item>
        ///     <item> + - Small Blocker </item>
        ///     <item> . - Spawn Zone </item>
        ///     <item> * - Rating Object </item>
        /// <listheader> Unit legend: </listheader>
        ///     <item> t - Tank </item>
        ///     <item> h - Helicopter </item>
        /// <listheader> Tower legend: </listheader>
        ///     <item> L - Land Tower (only targets ground) </item>
        ///     <item> A - Air Tower (only targets air) </item>
        ///     <item> C - Combo Tower (targets both ground and air) </item>
        ///     <item> Q - Headquarter </item>
        /// <listheader> Building legend: </listheader>
        ///     <item> B - Tank Barrier </item>
        /// </list>
        /// </summary>
        public static string GetMapAsString(BattleLogLocalData battle, List<IBattleEntity> battleEntities)
        {
            // The grid size is inferred from the highest row and column any entity occupies.
            var size = EstimateMapDimensions(battleEntities);
            var columns = (int) size.x;
            var rows = (int) size.y;
            // The array has rows + 2 lines of columns + 2 cells. Index 0 and rows + 1 are the
            // south and north frame lines, and the tile at column c, row r sits at map[r + 1][c +
            // 1].
            var map = CreateMapArray(rows, columns);
            var builder = new StringBuilder("----- Terrain -----\n");
            
            // Set entities to map.
            var i = battleEntities.Count;
            // Entities are drawn from last to first, so where two share a tile the one earlier in
            // the list is drawn last and its symbol wins.
            while (i-- != 0)
            {
                DrawMapEntity(battleEntities[i], map);
            }

            // Draw North edge.
            builder.Append("   ").Append(new string(map[rows + 1])).Append("\n");
            
            // Draw map from North to South.
            for (var r = rows; r-- != 0;)
            {
                // Pads single-digit row indexes so the grid starts at the same column for rows 0
                // to 99; rows are printed from rows - 1 down to 0, so higher rows sit at the top.
                if (r < 10)
                {
                    builder.Append(" ");
                }
                builder.Append(r).Append(" ").Append(new string(map[r + 1])).Append("\n");
            }
            
            // Draw South edge.
            builder.Append("   ").Append(new string(map[0])).Append("\n");
            
            // Draw column indexes on the bottom of the map.
            builder.Append("    ");
            // Under each cell, column j prints j % 10; with more than 10 columns a second line
            // adds the tens digit for columns 10 onward.
            for (var j = 0; j < columns; j++)
            {
                builder.Append(j % 10);
            }
            if (columns > 10)
            { 
                builder.Append("\n             ");
                for (var j = 10; j < columns; j++)
                {
                    builder.Append((j / 10).ToString());
                }
            }
            builder.Append("\n\n").Append(GetTerrainLegend());
            
            return builder.ToString();
        }
        
        /// <summary>
        /// Returns (columns, rows) as one more than the largest column and row index seen. Towers
        /// count every tile in UsedTileIndexes, spawn zones every tile in TilesInZone, and other
        /// IVisualComponent entities only their Position. A lone blocker at column 7, row 4 gives
        /// (8, 5), and an empty list gives (0, 0), which yields a grid that is only the frame.
        /// </summary>
        private static UnityEngine.Vector2 EstimateMapDimensions(List<IBattleEntity> battleEntities)
        {
            int rows = 0, columns = 0;
            var i = battleEntities.Count;
            while (i-- != 0)
            {
                var entity = battleEntities[i] as IVisualComponent;
                var zone = battleEntities[i] as SpawnZoneModel;
                var tower = battleEntities[i] as ITowerModel;
                // Towers are tested before spawn zones and visual components, so a multi-tile
                // tower counts all its tiles, not just its Position.
                if (tower != null)
                {
                    var indexes = tower.UsedTileIndexes;
                    var j = indexes.Count;
                    while (j-- != 0)
                    {
                        rows = UnityEngine.Mathf.Max(rows, indexes[j].Row + 1);
                        columns = UnityEngine.Mathf.Max(columns, indexes[j].Column + 1);
                    }
                }
                else if (zone != null)
                {
                    var indexes = zone.TilesInZone;
                    var j = indexes.Count;
                    while (j-- != 0)
                    {
                        rows = UnityEngine.Mathf.Max(rows, indexes[j].Row + 1);
                        columns = UnityEngine.Mathf.Max(columns, indexes[j].Column + 1);
                    }
                }
                else if (entity != null)
                {
                    rows = UnityEngine.Mathf.Max(rows, entity.Position.Row + 1);
                    columns = UnityEngine.Mathf.Max(columns, entity.Position.Column + 1);
                }
            }

            return new UnityEngine.Vector2(columns, rows);
        }

        /// <summary>
        /// Writes one entity's symbol into the grid at its tile, shifted by one for the frame.
        /// Spawn zone tiles are filled first. Then any IVisualComponent is drawn by type, and a
        /// blocker shows '#' when BlocksShots is true and '+' otherwise.
        /// </summary>
        private static void DrawMapEntity(IBattleEntity entity, char[][] mapArray)
        {
            int x, y;
            
            // Set spawn zones to map.
            var zone = entity as SpawnZoneModel;
            if (zone != null)
            {
                var indexes = zone.TilesInZone;
                var i = indexes.Count;
                while (i-- != 0)
                {
                    x = indexes[i].Column + 1;
                    y = indexes[i].Row + 1;
                    mapArray[y][x] = SpawnZoneMapChar;
                }
            }

            // Set entity to map based on entity type.
            var visualComponent = entity as IVisualComponent;
            if (visualComponent == null)
            {
                return;
            }
            x = visualComponent.Position.Column + 1;
            y = visualComponent.Position.Row + 1;

            if (entity is BlockerModel)
            {
                var blocker = (BlockerModel) entity;
                mapArray[y][x] = blocker.BlocksShots ? BlockerMapChar : SmallBlockerMapChar;
            }
            else if (entity is IUnitModel)
            {
                var unit = (IUnitModel) entity;
                // Dead or unspawned units leave their tile unchanged; land units become 't' and
                // any other unit type becomes 'h'.
                if (!unit.IsDead && unit.IsSpawned)
                {
                    mapArray[y][x] = unit.Type == UnitType.Land ? TankMapChar : HeliMapChar;
                }
            }
            else if (entity is BuildingModel)
            {
                mapArray[y][x] = TankBarrierMapChar;
            }
            else if (entity is ITowerModel)
            {
                var tower = (ITowerModel) entity;
                // The tests run in the order Land, Air, headquarters prefab, Both. A headquarters
                // fills every tile in UsedTileIndexes with 'Q' only when its TargetType is neither
                // Land nor Air. A tower matching none of the four leaves its tile unchanged.
                if (tower.TargetType == UnitType.Land)
                {
                    mapArray[y][x] = LandTowerMapChar;
                }
                else if (tower.TargetType == UnitType.Air)
                {
                    mapArray[y][x] = AirTowerMapChar;
                }
                else if (tower.PrefabName.Contains("Headqua"))
                {
                    var indexes = tower.UsedTileIndexes;
                    var i = indexes.Count;
                    while (i-- != 0)
                    {
                        x = indexes[i].Column + 1;
                        y = indexes[i].Row + 1;
                        mapArray[y][x] = HeadquarterMapChar;
                    }
                }
                else if (tower.TargetType == UnitType.Both)
                {
                    mapArray[y][x] = ComboTowerMapChar;
                }
            }
            else if (entity is ICollectible)
            {
                // Collected items are left off the grid.
                if (!((ICollectible) entity).IsCollected)
                {
                    mapArray[y][x] = CollectibleMapChar;
                }
            }
        }

        private static char[][] CreateMapArray(int rows, int columns)
        {
            // Create map array.
            var mapArray = new char[rows + 2][];

            // Order of loops is important!
            int i;
            // Starting from rows + 1, the condition j-- != 1 visits j = rows down to 1 and leaves
            // indexes 0 and rows + 1 for the frame lines; with zero rows the body never runs.
            for (var j = rows + 1; j-- != 1;)
            {
                mapArray[j] = new char[columns + 2];
                for (i = columns + 2; i-- != 0;)
                {
                    mapArray[j][i] = EmptySpaceMapChar;
                }
                mapArray[j][0] = BlockerMapChar;
                mapArray[j][columns + 1] = BlockerMapChar;
            }
            
            // i is reset to the row width here because the inner loop above leaves it at -1.
            i = columns + 2;
            var northBorderRow = rows + 1;
            mapArray[0] = new char[i];
            mapArray[northBorderRow] = new char[i];
            while (i-- != 0)
            {
                mapArray[0][i] = BlockerMapChar;
                mapArray[northBorderRow][i] = BlockerMapChar;
            }
            
            return mapArray;
        }

        /// <summary>
        /// Lists every symbol DrawMapEntity or the frame can produce, except the empty space,
        /// grouped as terrain, units, towers and buildings, and collectibles.
        /// </summary>
        private static string GetTerrainLegend()
        {
            var builder = new StringBuilder("Legend:");
            builder.Append("\n ").Append(BlockerMapChar).Append("\tBlocker");
            builder.Append("\n ").Append(SmallBlockerMapChar).Append("\tSmall Blocker");
            builder.Append("\n ").Append(SpawnZoneMapChar).Append("\tSpawn Zone");
            builder.Append("\n\n ").Append(TankMapChar).Append("\tPlayer Tank");
            builder.Append("\n ").Append(HeliMapChar).Append("\tPlayer Helicopter");
            builder.Append("\n\n ").Append(LandTowerMapChar).Append("\tLand Tower");
            builder.Append("\n ").Append(AirTowerMapChar).Append("\tAir Tower");
            builder.Append("\n ").Append(ComboTowerMapChar).Append("\tCombo Tower");
            builder.Append("\n ").Append(TankBarrierMapChar).Append("\tTank Barrier");
            builder.Append("\n ").Append(HeadquarterMapChar).Append("\tHeadquarter");
            builder.Append("\n\n ").Append(CollectibleMapChar).Append("\tRating Object");
            
            return builder.ToString();
        }

        /// <summary>
        /// Keys display names by EntityToken.ElementId for units, towers and buildings only, so
        /// other kinds get no entry. Because the list is walked backwards, an id shared by two
        /// entities keeps the name of the earlier one.
        /// </summary>
        private static Dictionary<long, string> GetEntityNameDict(List<IBattleEntity> entities)
        {
            var namesById = new Dictionary<long, string>();
            var i = entities.Count;
            while (i-- != 0)
            {
                var unit = entities[i] as IUnitModel;
                if (unit != null)
                {
                    namesById[unit.ModelUniqueId.EntityToken.ElementId] = GetEntityName(unit, unit.Level);
                    continue;
                }
                var tower = entities[i] as ITowerModel;
                if (tower != null)
                {
                    namesById[tower.ModelUniqueId.EntityToken.ElementId] = GetEntityName(tower, tower.Level);
                    continue;
                }
                var building = entities[i] as BuildingModel;
                if (building != null)
                {
                    namesById[building.ModelUniqueId.EntityToken.ElementId] = GetEntityName(building, building.Level);
                }
            }

            return namesById;
        }

        /// <summary>
        /// Takes the prefab name up to its first underscore and wraps it in brackets, adding the
        /// level when it is positive: prefab "Abc_Def_2" at level 3 gives "[Abc 3]", and at level 0
        /// gives "[Abc]".
        /// </summary>
        private static string GetEntityName(IVisualComponent entity, int level = 0)
        {
            var builder = new StringBuilder();
            
            var separatorIndex = entity.PrefabName.IndexOf("_", StringComparison.Ordinal);
            var name = separatorIndex == -1 ? entity.PrefabName : entity.PrefabName.Substring(0, separatorIndex);

            builder.Append("[").Append(name);
            if (level > 0)
            {
                builder.Append(" ").Append(level);
            }
            builder.Append("]");

            return builder.ToString();
        }

        /// <summary>
        /// Attributes each destroyed entity to the index of the action at which it died. A dead,
        /// spawned unit gets the last action naming it as UnitId, or -1 when none does. Any other
        /// IDestructible at zero health with a positive maximum is replayed from MaxHealthPoints.
        /// Each Attack on its id subtracts the attacker's DamagePower and each nearby SupportTool
        /// subtracts 100, and the first action bringing health to zero or below is recorded.
        /// </summary>
        private static Dictionary<long, int> GetEntityDeathDict(List<BattleActionLogLocalData> actions, List<IBattleEntity> entities)
        {
            var deathTimes = new Dictionary<long, int>();
            var i = entities.Count;
            while (i-- != 0)
            {
                // Units
                var unit = entities[i] as IUnitModel;
                if (unit != null && unit.HealthPoints <= 0 && unit.IsSpawned)
                {
                    var key = unit.ModelUniqueId;
                    var id = key.EntityToken.ElementId;
                    
                    int j;
                    // The loop has an empty body and scans backwards, so j ends at the matching
                    // action or at -1.
                    for (j = actions.Count - 1; j >= 0 && actions[j].UnitId != id; j--) {}
                    
                    deathTimes[id] = j;
                    continue;
                }

                // Towers
                var tower = entities[i] as IDestructible;
                // Entities still alive, or with no positive maximum health, are skipped.
                if (tower == null || tower.HealthPoints > 0 || tower.MaxHealthPoints <= 0)
                {
                    continue;
                }

                var towerKey = tower.ModelUniqueId;
                var towerId = towerKey.EntityToken.ElementId;

                var position = tower.Position;
                var positionV = new UnityEngine.Vector2(position.Column, position.Row);
                var health = tower.MaxHealthPoints;
                // Example: a maximum of 300 and an attacker with DamagePower 120 hitting at
                // actions 2, 5 and 7 gives 180, 60 and -60, so the death index is 7. If the replay
                // never reaches zero, the entity gets no entry.
                for (var j = 0; j < actions.Count; j++)
                {
                    var action = actions[j];
                    var type = (BattleActionType)action.ActionType;
                    if (type == BattleActionType.Attack && action.TargetId == towerId)
                    {
                        // The attacker is found in the same entity list by ElementId, so its
                        // current DamagePower is used for every hit.
                        var attacker = entities.Find(u => u.ModelUniqueId.EntityToken.ElementId == action.UnitId) as IUnitModel;
                        health -= attacker.DamagePower;
                    }
                    else if (type == BattleActionType.SupportTool)
                    {
                        var targetPosition = new UnityEngine.Vector2(action.TargetPosition.Column, action.TargetPosition.Row);
                        // Euclidean distance in tile units, so only the target tile and its four
                        // orthogonal neighbours count; a diagonal neighbour is about 1.41 away.
                        if (UnityEngine.Vector2.Distance(targetPosition, positionV) <= 1)
                        {
                            health -= 100;
                        }
                    }
                    if (health > 0)
                    {
                        continue;
                    }
                    deathTimes[towerId] = j;
                    break;
                }
            }

            return deathTimes;
        }
    }
}
