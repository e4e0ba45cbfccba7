using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.startup;
using com.elroria.actionRTS.contexts.gameplay;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.startup;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.commons;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.contexts.main.healthbars.view.views;
using com.elroria.actionRTS.contexts.main.cheats.view.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.inbox.impl;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.sagamap.controller.signals;
using com.elroria.actionRTS.contexts.sagamap.enums;
using com.elroria.actionRTS.contexts.sagamap.startup;
using com.elroria.actionRTS.contexts.sagamap.view.signals;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using Gen.Com.Elroria.Rts.Highscores;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using Xunit;
using GameState = com.elroria.actionRTS.contexts.gameplay.view.managers.GameStateManager.GameState;

namespace Game.Tests {
    /// <summary>Battles: a saga map (PvE) battle and a PvP attack played through the game's signals and synced
    /// with the server stand-in, the replay of the PvP battle, and the battle rules they rest on. The scene's 3D map view
    /// is not filled (see host/SceneViews.cs), so each action is followed the way that view's mediator follows it: the
    /// player action starts, and its end commits the turn.</summary>
    [Collection("game")]
    public class BattleTests {
        private const int Level1 = 115001001;
        private const int Tower = 104005001, HeavyTower = 104005003, Headquarters = 104001001, Fuel = 101000002, PlayerXp = 101003001, Rock = 106000001;
        private readonly GameFixture game;
        public BattleTests(GameFixture game) { this.game = game; }

        // ---- the jobs

        [Fact]
        public void SagaBattleIsPlayedWonAndSyncedWithTheServer() {
            StartSagaBattle(Level1);
            Assert.Equal(GameState.PlayerTurn, GameStateManager.Instance.CurrentGameState);
            Assert.Equal((int)BattleType.Pve, Log.BattleType);
            Assert.Equal(Level1, Log.SagaMapLevelId);

            IUnitModel unit = Battle.UnitsFromPlayer[0];
            long fuel = Battle.PlayerFuelAmount;
            SpawnUnitConfirmVO spawned = Spawn(unit, Map.GetTilesOfSelectedSpawnZone()[3]);
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, spawned.SpawnStatus);
            Assert.Equal(fuel - unit.SpawnCostFuel, Battle.PlayerFuelAmount);

            PlayerEntity player = game.Get<IGameEntityService>().GetOwnPlayer();
            long xp = player.GetExpPoints();
            int mails = Inbox.GetAllMessages().Count;
            int battleId = Log.BattleId;
            BattleSyncConfirmVo synced = null;
            CommandStatusEnum status = CommandStatusEnum.Failed;
            Get<BattleSyncConfirmSignal>().AddOnce((vo, s) => { synced = vo; status = s; });

            // Up under both towers' guns, closer than either's minimum range, and at each until it falls; then at the
            // headquarters, whose fall wins.
            CommitState state = CommitState.InProgress;
            List<BattleActionType> turns = new List<BattleActionType> { BattleActionType.Spawn };
            GridIndex under = new GridIndex(10, 3);
            foreach (ITowerModel tower in Map.Towers) Assert.True(GridIndex.Distance(under, tower.Position) < tower.MinShootingRange);
            Assert.Equal(CommitState.InProgress, Act(() => Get<MoveUnitSignal>().Dispatch(unit.ModelUniqueId, under)));
            Assert.Equal(under, unit.Position);
            turns.Add(BattleActionType.Move);
            Assert.Empty(FiringAt(unit));
            long health = unit.HealthPoints;
            IDestructible headquarters = Map.Buildings.Cast<IDestructible>().Single(b => Level(b) == Headquarters);
            foreach (IDestructible target in Map.Towers.Cast<IDestructible>().Concat(new[] { headquarters }).ToList()) {
                if (!Get<IMapService>().IsDestructibleOnRange(target, unit)) {
                    List<GridIndex> path = Get<IPathFindingService>().FindPathToNearestPositionInRange(Unit(unit), target);
                    Assert.Equal(CommitState.InProgress, Act(() => Get<MoveUnitSignal>().Dispatch(unit.ModelUniqueId, path.Last())));
                    turns.Add(BattleActionType.Move);
                }
                for (int turn = 0; turn < 40 && state == CommitState.InProgress && target.HealthPoints > 0; turn++) {
                    state = Act(() => Attack(unit, target));
                    turns.Add(BattleActionType.Attack);
                }
                Assert.Equal(0, target.HealthPoints);
            }
            Assert.Equal(health, unit.HealthPoints);
            Assert.Equal(CommitState.Ended, state);
            Assert.Equal(BattleState.PlayerWon, Get<IBattleService>().GetBattleState());
            // Every turn is in the battle log, up to the winning attack.
            Assert.Equal(turns, Log.Actions.Select(a => (BattleActionType)a.ActionType));
            Assert.True(Frames.Until(() => synced != null && Inbox.GetAllMessages().Count > mails, 20), "no battle sync");

            // The server judged the log it got (a win with one spawn: three stars), paid the level's rewards into the
            // player's entities and reported the battle in the mailbox.
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.Equal(BattleState.PlayerWon, synced.BattleState);
            Assert.Equal(3, game.Get<ISagaMapService>().GetSagaMapLevel(Level1).EarnedStars[BattleDifficulty.NORMAL]);
            RewardVO xpReward = synced.Rewards.Single(r => r.RewardId == PlayerXp);
            Assert.True(xpReward.Amount > 0);
            Assert.True(Frames.Until(() => player.GetExpPoints() == xp + (long)xpReward.Amount), "no XP reward");
            Assert.Equal(InboxMessageType.PveBattleLog, Inbox.GetAllMessages().OrderBy(m => m.Id).Last().Type);
            Assert.Null(game.Get<IBattleLogDAO>().GetBattle(battleId));
        }

        [Fact]
        public void PvpOpponentIsFoundFoughtAndTheBattleIsReplayedFromItsLog() {
            StartPvpBattle();
            Assert.True(Get<IBattleService>().IsPvpBattle);
            Assert.True(Map.IsPVP);

            IUnitModel unit = Battle.UnitsFromPlayer[0];
            GridIndex spawn = Map.GetTilesOfSelectedSpawnZone()[3];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, spawn).SpawnStatus);
            GridIndex forward = new GridIndex(spawn.Row + 3, spawn.Column);   // toward the defenses
            Assert.Equal(CommitState.InProgress, Act(() => Get<MoveUnitSignal>().Dispatch(unit.ModelUniqueId, forward)));
            Assert.Equal(forward, unit.Position);

            int mails = Inbox.GetAllMessages().Count;
            BattleSyncConfirmVo synced = null;
            Get<BattleSyncConfirmSignal>().AddOnce((vo, s) => synced = vo);
            Get<RetreatFromBattleSignal>().Dispatch();
            Assert.True(Frames.Until(() => synced != null && Inbox.GetAllMessages().Count > mails, 20), "no battle sync");
            Assert.Equal(BattleState.PlayerLost, synced.BattleState);

            // The report's battle carries the replay the client built from its battle log and sent.
            var report = Inbox.GetAllMessages().OrderBy(m => m.Id).Last();
            Assert.Equal(InboxMessageType.PvpBattleLog, report.Type);
            int serverBattleId = ReplayOf(report.Id);
            Assert.True(serverBattleId > 0, "no replay stored");

            GameplayContext before = Context;
            game.Get<StartBattleReplaySignal>().Dispatch(new StartBattleReplayVO { ServerBattleId = serverBattleId, MessageId = report.Id });
            Assert.True(Frames.Until(() => Context != null && Context != before && Ready, 60), "no replay");
            Assert.True(Get<IBattleService>().IsReplayBattle);

            // The replay plays the logged actions, one per turn, then reports the logged result.
            List<string> replayed = new List<string>();
            Get<SpawnUnitConfirmSignal>().AddListener(vo => { replayed.Add("spawn " + vo.SpawnedUnit.Position); GameStateManager.Instance.StartPlayerAction(0); });
            Get<MoveUnitConfirmSignal>().AddListener(actions => { replayed.Add("move"); GameStateManager.Instance.StartPlayerAction(0); });
            BattleSyncConfirmVo result = null;
            Get<BattleSyncConfirmSignal>().AddOnce((vo, s) => result = vo);
            Assert.True(Frames.Until(() => result != null, 30), "replay did not end: " + string.Join(", ", replayed));
            Assert.Equal(new[] { "spawn " + spawn, "move" }, replayed);
            Assert.Equal(forward, Battle.UnitsFromPlayer.Single(u => u.ModelUniqueId.ElementId == unit.ModelUniqueId.ElementId).Position);
            Assert.Equal(ReplayBattleStatus.RETREAT, Get<IReplayService>().BattleResult);
        }

        /// <summary>A report offers the replay of the battle it reports only: after a campaign battle and a PvP battle
        /// whose replay the server holds, the PvP report offers it and no campaign report offers one.</summary>
        [Fact]
        public void OnlyAPvpReportOffersAReplay() {
            StartSagaBattle(Level1);
            Retreat();
            StartPvpBattle();
            Retreat();
            Assert.True(ReplayOf(Inbox.GetAllMessages().OrderBy(m => m.Id).Last().Id) > 0, "no replay offered");
            Assert.All(Inbox.GetAllMessages().Where(m => m.Type == InboxMessageType.PveBattleLog), m => Assert.Equal(-1, ReplayOf(m.Id)));
        }

        // ---- the rules the battles rest on

        /// <summary>A path runs tile by tile from the unit to the goal around rocks, buildings, towers and units; a goal
        /// on an occupied tile or off the map has none.</summary>
        [Fact]
        public void PathsStepToNeighbouringFreeTilesAndNeverOntoOccupiedOnes() {
            StartSagaBattle(Level1);
            IUnitModel unit = Battle.UnitsFromPlayer[0];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, Map.GetTilesOfSelectedSpawnZone()[0]).SpawnStatus);
            IPathFindingService paths = Get<IPathFindingService>();
            HashSet<GridIndex> occupied = new HashSet<GridIndex>(Map.Blockers.SelectMany(b => b.UsedTileIndexes)
                .Concat(Map.Buildings.SelectMany(b => b.UsedTileIndexes)).Concat(Map.Towers.SelectMany(t => t.GetUsedTileIndexes())));

            foreach (GridIndex goal in new[] { new GridIndex(2, 3), new GridIndex(4, 9), new GridIndex(10, 17), new GridIndex(0, 0) }) {
                List<GridIndex> path = paths.FindPath(Unit(unit), goal);
                Assert.Equal(unit.Position, path.First());
                Assert.Equal(goal, path.Last());
                for (int i = 1; i < path.Count; i++) {
                    Assert.Equal(1, Math.Abs(path[i].Row - path[i - 1].Row) + Math.Abs(path[i].Column - path[i - 1].Column));
                    Assert.DoesNotContain(path[i], occupied);
                }
            }
            Assert.Empty(paths.FindPath(Unit(unit), Map.Blockers[0].Position));
            Assert.Empty(paths.FindPath(Unit(unit), Map.Towers[0].Position));
            Assert.Empty(paths.FindPath(Unit(unit), new GridIndex(Map.Size.Rows, 0)));
            Assert.Empty(paths.FindPath(Unit(unit), unit.Position));
        }

        /// <summary>A copy of a blocker (as the static data hands out its default, or a map is copied) keeps its balancing id.</summary>
        [Fact]
        public void ACopiedBlockerKeepsItsBalancingId() {
            Assert.True(game.WaitPlaying());
            BlockerModel rock = game.Get<IStaticDataService>().GetBlockerById(Rock, new ServerEntityKey(0, 1, 0));
            rock.BalancingId = Rock;
            Assert.Equal(Rock, ((BlockerModel)rock.Clone()).BalancingId);
        }

        /// <summary>A unit can hit a tower only from within its range, and a tower fires at what lies within the tower's:
        /// moving up to a tower puts the unit under its fire before the tower is in the unit's own reach.</summary>
        [Fact]
        public void RangesDecideWhatAUnitCanHitAndWhatFiresAtIt() {
            StartSagaBattle(Level1);
            IUnitModel unit = Battle.UnitsFromPlayer[0];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, Map.GetTilesOfSelectedSpawnZone()[3]).SpawnStatus);
            IMapService map = Get<IMapService>();
            ITowerModel tower = Map.Towers.OrderBy(t => t.Position.Column).First();
            Assert.False(map.IsDestructibleOnRange((IDestructible)tower, unit));
            Assert.Empty(FiringAt(unit));

            // The path to the nearest firing tile ends where the unit first has the tower in reach: not a step earlier.
            IDestructible target = (IDestructible)tower;
            List<GridIndex> path = Get<IPathFindingService>().FindPathToNearestPositionInRange(Unit(unit), target);
            for (int i = 1; i < path.Count; i++) {
                Act(() => Get<MoveUnitSignal>().Dispatch(unit.ModelUniqueId, path[i]));
                Assert.Equal(path[i], unit.Position);
                Assert.Equal(i == path.Count - 1, map.IsDestructibleOnRange(target, unit) && map.CanUnitShootDestructible(unit, target));
                // The tower reaches further than the unit: it fires already on the tile before.
                if (i == path.Count - 2) Assert.Contains(tower.ModelUniqueId, FiringAt(unit));
            }
            Assert.Contains(tower.ModelUniqueId, FiringAt(unit));
            // The tower answers the attack: the unit loses the tower's damage.
            long health = unit.HealthPoints;
            Act(() => Attack(unit, target));
            Assert.True(unit.HealthPoints < health);
            Assert.True(target.HealthPoints < target.MaxHealthPoints);
        }

        /// <summary>A unit at full health (the server keeps a unit's health at most its maximum) enters the battle at the
        /// maximum its level gives it there.</summary>
        [Fact]
        public void AUnitAtFullHealthEntersTheBattleAtItsMaximum() {
            game.PastChapterOne();
            Host.Program.Run("console SetUnitHealth 100000");
            Assert.True(Frames.Until(() => game.Get<IPlayerBaseService>().GetUnitModels().All(u => u.HealthPoints == u.MaxHealthPoints), 15));
            StartSagaBattle(Level1);
            Assert.All(Battle.UnitsFromPlayer, u => Assert.Equal(u.MaxHealthPoints, u.HealthPoints));
            Retreat();
        }

        /// <summary>Level 1 is won by destroying its headquarters: a fallen tower does not win it. A battle whose every unit
        /// is destroyed is lost (the towers answer every attack).</summary>
        [Fact]
        public void ATowerDoesNotWinAndLosingTheLastUnitLosesTheBattle() {
            StartSagaBattle(Level1);
            IUnitModel unit = Battle.UnitsFromPlayer[0];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, Map.GetTilesOfSelectedSpawnZone()[3]).SpawnStatus);
            List<IDestructible> towers = Map.Towers.Cast<IDestructible>().OrderBy(t => t.Position.Row).ToList();
            Assert.Equal(new[] { Tower, HeavyTower }, towers.Select(Level));

            CommitState state = CommitState.InProgress;
            foreach (IDestructible tower in towers) {
                // The first tower from the nearest tile in reach; the heavy tower from the unit's full reach straight before
                // it, past its minimum range (the fallen tower's tile).
                GridIndex from = tower == towers[0] ? Get<IPathFindingService>().FindPathToNearestPositionInRange(Unit(unit), tower).Last()
                    : new GridIndex(tower.Position.Row - 3, tower.Position.Column);
                if (from != unit.Position) state = Act(() => Get<MoveUnitSignal>().Dispatch(unit.ModelUniqueId, from));
                Assert.Equal(from, unit.Position);
                for (int turn = 0; turn < 40 && state == CommitState.InProgress && tower.HealthPoints > 0; turn++)
                    state = Act(() => Attack(unit, tower));
                if (state != CommitState.InProgress) break;
                Assert.Equal(0, tower.HealthPoints);
                Assert.Equal(BattleState.InProgress, Get<IBattleService>().GetBattleState());
            }
            Assert.Equal(CommitState.Ended, state);
            Assert.Equal(0, unit.HealthPoints);
            Assert.True(towers[0].HealthPoints == 0 && towers[1].HealthPoints > 0);
            Assert.Equal(BattleState.PlayerLost, Get<IBattleService>().GetBattleState());
        }

        /// <summary>Each tower's health bar follows the tower where the map placed it (the anchor of its view, a copy of the
        /// bundle's prefab), so it shows while the camera sees the tower.</summary>
        [Fact]
        public void ATowersHealthBarFollowsTheTowerOnTheMap() {
            StartSagaBattle(Level1);
            HealthBarPanelView bars = UnityEngine.Object.FindObjectOfType<HealthBarPanelView>();
            foreach (IDestructible tower in Map.Towers.Cast<IDestructible>())
                Assert.Equal(MapManager.Instance.GetMapObjectByModelId<DestructibleView>(tower.ModelUniqueId).transform.position,
                    bars.GetHealthBarView(tower.ModelUniqueId).TargetWorldPosition);
            Retreat();
        }

        /// <summary>A battle's end is reported to a logged-in player in the battle detail dialog, with the rewards shown.</summary>
        [Fact]
        public void TheBattleDetailDialogShowsALoggedInPlayerTheRewards() {
            StartSagaBattle(Level1);
            Retreat();
            BattleDetailDialogView dialog = null;
            Assert.True(Frames.Until(() => (dialog = BattleDetailDialogView.Instance) != null, 20), "no battle detail dialog");
            Assert.True(dialog.transform.Find("LootContainer").gameObject.activeSelf);
        }

        /// <summary>An air strike aimed by a tap on a tile is launched at that tile by a second tap anywhere in the area it
        /// marks, not aimed again there.</summary>
        [Fact]
        public void AnAimedAirStrikeIsLaunchedByATapAnywhereInItsArea() {
            const int AirStrike = 108000001;
            StartSagaBattle(Level1);
            Assert.True(Frames.Until(() => GameStateManager.Instance.CurrentGameState == GameState.PlayerTurn));
            Get<SupportToolSelectedSignal>().Dispatch(AirStrike);
            Assert.True(Frames.Until(() => MapManager.Instance.IsSupportToolSelected, 5), "no air strike selected");
            CreateSupportToolTargetConfirmVO aimed = null;
            Get<CreateSupportToolTargetConfirmSignal>().AddOnce(vo => aimed = vo);
            Host.Program.Run("tap 2 4");
            Assert.True(Frames.Until(() => aimed != null, 5), "not aimed");
            Assert.Contains(new GridIndex(3, 5), aimed.AffectedTiles);

            UseSupportToolVO launched = null;
            Get<UseSupportToolSignal>().AddOnce(vo => launched = vo);
            Host.Program.Run("tap 3 5");
            Assert.True(Frames.Until(() => launched != null, 5), "not launched");
            Assert.Equal(new GridIndex(2, 4), launched.GridIndex);
            Retreat();
        }

        /// <summary>A spawn is refused off the spawn zone, without the fuel for it and for a unit already on the map; a
        /// refused spawn costs nothing and leaves nothing in the log.</summary>
        [Fact]
        public void SpawnsAreRefusedOffTheZoneTwiceForAUnitAndWithoutFuel() {
            StartSagaBattle(Level1);
            IUnitModel unit = Battle.UnitsFromPlayer[0];
            List<GridIndex> zone = Map.GetTilesOfSelectedSpawnZone();
            long fuel = Battle.PlayerFuelAmount;
            Assert.Equal(SpawnUnitStatus.ErrorInvalidSpawnPoint, Spawn(unit, new GridIndex(2, 2)).SpawnStatus);
            Assert.Equal(fuel, Battle.PlayerFuelAmount);

            // The console's battle fuel cheat sets the player's fuel on the server too: it is set back, and awaited.
            PlayerEntity player = game.Get<IGameEntityService>().GetOwnPlayer();
            long stored = player.PlayerBase.GetLongValue(Fuel);
            Host.Program.Run("console SetBattleFuel " + (unit.SpawnCostFuel - 1));
            Assert.True(Frames.Until(() => player.PlayerBase.GetLongValue(Fuel) == unit.SpawnCostFuel - 1));
            Assert.Equal(SpawnUnitStatus.NotEnoughFuel, Spawn(unit, zone[0]).SpawnStatus);
            Host.Program.Run("console SetBattleFuel " + stored);
            Assert.True(Frames.Until(() => player.PlayerBase.GetLongValue(Fuel) == stored));
            Assert.Empty(Log.Actions);

            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, zone[0]).SpawnStatus);
            Assert.Equal(SpawnUnitStatus.ErrorInvalidUnit, Spawn(unit, zone[1]).SpawnStatus);
            Assert.Single(Log.Actions);
        }

        /// <summary>A battle's actions are stored in full while an earlier battle is still stored (left unfinished, or
        /// finished offline and not yet synced): each battle numbers its actions from 1.</summary>
        [Fact]
        public void ABattleIsLoggedInFullWhileAnEarlierOneIsStillStored() {
            StartSagaBattle(Level1);
            IUnitModel unit = Battle.UnitsFromPlayer[0];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, Map.GetTilesOfSelectedSpawnZone()[2]).SpawnStatus);
            int earlier = Log.BattleId;

            StartSagaBattle(Level1);
            Assert.NotNull(game.Get<IBattleLogDAO>().GetBattle(earlier));
            unit = Battle.UnitsFromPlayer[0];
            GridIndex spawn = Map.GetTilesOfSelectedSpawnZone()[2];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, spawn).SpawnStatus);
            Act(() => Get<MoveUnitSignal>().Dispatch(unit.ModelUniqueId, new GridIndex(spawn.Row + 2, spawn.Column)));
            Assert.Equal(new[] { BattleActionType.Spawn, BattleActionType.Move },
                game.Get<IBattleLogDAO>().GetBattle(Log.BattleId).Actions.Select(a => (BattleActionType)a.ActionType));
            Assert.Single(game.Get<IBattleLogDAO>().GetBattle(earlier).Actions);
        }

        /// <summary>The log keeps each object of a battle once, in its latest state, however often a turn changes it: a
        /// battle continued from the log rebuilds each once, where it was left.</summary>
        [Fact]
        public void TheBattleLogKeepsEachObjectOnceInItsLatestState() {
            StartSagaBattle(Level1);
            IUnitModel unit = Battle.UnitsFromPlayer[0];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, Map.GetTilesOfSelectedSpawnZone()[3]).SpawnStatus);
            List<IBattleEntity> logged = game.Get<IBattleLogDAO>().GetAllBattleEntities(Log.BattleId);
            Assert.Equal(logged.Count, logged.Select(e => e.ModelUniqueId).Distinct().Count());
            Assert.Equal(Map.GetTilesOfSelectedSpawnZone()[3], ((IUnitModel)logged.Single(e => e.ModelUniqueId == unit.ModelUniqueId)).Position);
        }

        /// <summary>A PvP battle left unfinished is kept at the next start and continued, its unit where it stood.</summary>
        [Fact]
        public void AnUnfinishedPvpBattleIsContinuedAtTheNextStart() {
            StartPvpBattle();
            GridIndex spawn = Map.GetTilesOfSelectedSpawnZone()[3];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(Battle.UnitsFromPlayer[0], spawn).SpawnStatus);
            int battleId = Log.BattleId;
            GameplayContext before = Context;
            game.Restart("tutSkip");
            Assert.True(game.WaitPlaying() && Frames.Until(() => Context != null && Context != before && Ready, 60), "not continued");
            Assert.Equal(battleId, Log.BattleId);
            Assert.True(Get<IBattleService>().IsPvpBattle);
            Assert.Equal(spawn, Battle.UnitsFromPlayer.Single(u => u.IsSpawned).Position);
            Retreat();
        }

        /// <summary>A battle left unfinished reopens at the next start, rebuilt from the device's log: a unit
        /// spawned then is selected once its view is made (its asset loads late), and a logged unit is rebuilt with the map.</summary>
        [Fact]
        public void AnUnfinishedBattleIsResumedAtTheNextStart() {
            game.InTheBase();   // past the tutorial, whose chapter a start would open instead
            StartSagaBattle(Level1);
            int battleId = Log.BattleId;
            ResumeAfterRestart();
            Assert.Equal(battleId, Log.BattleId);
            IUnitModel unit = Battle.UnitsFromPlayer[0];
            Assert.Equal(SpawnUnitStatus.SpawnSuccess, Spawn(unit, Map.GetTilesOfSelectedSpawnZone()[3]).SpawnStatus);
            Assert.True(Frames.Until(() => MapManager.Instance.CurrentSelectedUnit?.ModelUniqueId == unit.ModelUniqueId), "spawned unit not selected");

            ResumeAfterRestart();
            Assert.True(Frames.Until(() => MapManager.Instance.GetMapObjectByModelId<IUnitView>(unit.ModelUniqueId) != null), "logged unit not rebuilt");
            Retreat();
        }

        // ---- helpers

        private enum CommitState { InProgress, Ended }

        private static GameplayContext Context { get { return GameplayContextEntryPoint.Instance == null ? null : GameplayContextEntryPoint.Instance.context as GameplayContext; } }
        private static T Get<T>() { return Context.injectionBinder.GetInstance<T>(); }
        private static com.elroria.actionRTS.contexts.gameplay.model.battle.impl.BattleModel Battle { get { return Get<IBattleService>().BattleModel; } }
        private static MapModel Map { get { return Get<IMapService>().GetMap(); } }
        /// <summary>The enemy weapons that fire at the unit where it stands (range and line of sight).</summary>
        private static List<ServerEntityKey> FiringAt(IUnitModel unit) {
            return Get<IMapService>().GetEnemiesOnPathWithRangeShadowing(Unit(unit), new List<GridIndex> { unit.Position }).Select(w => w.Weapon.ModelUniqueId).ToList();
        }
        private static UnitModel Unit(IUnitModel unit) { return Get<IMapService>().GetUnitById(unit.ModelUniqueId); }
        private static BattleLogLocalData Log { get { return Get<IBattleLogService>().GetCurrentBattleLogLocalData(); } }
        private IInboxService Inbox { get { return game.Get<IInboxService>(); } }
        private bool Ready { get { ISceneModel scenes = game.Get<ISceneModel>(); return !scenes.IsLoading && scenes.ActiveScene == SceneEnum.Gameplay; } }
        private static int Level(IDestructible building) { return Context.injectionBinder.GetInstance<IStaticDataService>().GetBuildingLevel(building.BalancingId).BuildingId; }

        /// <summary>A new battle of the saga level, started from the saga map as the player starts it.</summary>
        private void StartSagaBattle(int level) {
            game.PastChapterOne();
            LoadScene(SceneEnum.SagaMap);
            IInjectionBinder saga = ((MVCSContext)SagaMapContextEntryPoint.Instance.context).injectionBinder;
            StartBattleResult result = StartBattleResult.InternalError;
            saga.GetInstance<StartBattleConfirmSignal>().AddOnce(r => result = r);
            GameplayContext before = Context;
            saga.GetInstance<StartBattleSignal>().Dispatch(level, BattleDifficulty.NORMAL);
            Assert.Equal(StartBattleResult.OK, result);
            Assert.True(Frames.Until(() => Context != null && Context != before && Ready, 60), "no battle");
        }

        /// <summary>The app restarted (the debug console's restart), which reopens the unfinished battle.</summary>
        private void ResumeAfterRestart() {
            game.Restart("RestartApp");
            Assert.True(Frames.Until(() => Context != null && Ready && GameStateManager.Instance.CurrentGameState == GameState.PlayerTurn, 60), "no resumed battle");
        }

        /// <summary>A PvP battle, started from the matchmaking dialog as the player starts it.</summary>
        private void StartPvpBattle() {
            game.PastChapterOne();
            LoadScene(SceneEnum.BaseManagement);
            if (game.Servers.Game.PlayerCount == 1)   // no one to attack yet: the console's highscore filler adds players
                game.Get<FillHighscoreCheatSignal>().Dispatch(DataHighscoresNetwork.DataHighscoresType.PvpPoints);
            Assert.True(Frames.Until(() => game.Servers.Game.PlayerCount > 1));

            GameplayContext before = Context;
            // The matchmaking dialog, as the main menu's matchmaking button opens it once PvP is unlocked (player level 3;
            // the shared test player is kept below it), then find an enemy and start the battle.
            ((MVCSContext)BaseManagementContextEntryPoint.Instance.context).injectionBinder.GetInstance<OpenMatchmakingDialogSignal>().Dispatch();
            Assert.True(Frames.Until(() => Clicked("FindEnemyButton")), "no matchmaking dialog");
            Assert.True(Frames.Until(() => Clicked("StartBattleButton"), 10), "no enemy found");
            Assert.True(Frames.Until(() => Context != null && Context != before && Ready, 60), "no PvP battle");
        }

        /// <summary>The battle left by retreat, and its report in the inbox.</summary>
        private void Retreat() {
            int mails = Inbox.GetAllMessages().Count;
            Get<RetreatFromBattleSignal>().Dispatch();
            Assert.True(Frames.Until(() => Inbox.GetAllMessages().Count > mails, 20), "no battle report");
        }

        /// <summary>The battle whose replay a report offers, as its dialog reads it once fetched (-1: none).</summary>
        private int ReplayOf(int messageId) {
            game.Get<GetBattleLogMessageInfoSignal>().Dispatch(new GetBattleLogMessageInfoVO { MessageId = messageId });
            Assert.True(Frames.Until(() => Inbox.GetMessage(messageId).IsFetched));
            return ((BattleLogMessageParams)Inbox.GetMessage(messageId).Params).ServerBattleId;
        }

        /// <summary>Spawns as the spawn zone's tap does; a spawn made is then played and committed as a turn, as the map
        /// view does on its confirmation (a refused one only shows an alert).</summary>
        private static SpawnUnitConfirmVO Spawn(IUnitModel unit, GridIndex tile) {
            SpawnUnitConfirmVO confirm = null;
            bool ended = false;
            Act(() => {
                Get<SpawnUnitConfirmSignal>().AddOnce(vo => confirm = vo);
                Get<SpawnUnitSignal>().Dispatch(unit.ModelUniqueId, tile, false);
                return confirm.SpawnStatus == SpawnUnitStatus.SpawnSuccess;
            }, ref ended);
            return confirm;
        }

        private static void Attack(IUnitModel unit, IDestructible target) {
            Get<AttackEnemyTargetSignal>().Dispatch(new AttackEnemyTargetVO { UnitUniqueId = unit.ModelUniqueId, EnemyUniqueId = target.ModelUniqueId });
        }

        /// <summary>One turn: the action, then the player action the map view starts after it, whose end commits the
        /// turn (GameStateManager, GameplayMediator, CommitBattleActionCommand); control comes back to the player while
        /// the battle goes on. Returns whether the battle goes on.</summary>
        private static CommitState Act(Action action) {
            bool ended = false;
            Act(() => { action(); return true; }, ref ended);
            return ended ? CommitState.Ended : CommitState.InProgress;
        }

        /// <summary>An action that reports whether it was made: only one made is committed.</summary>
        private static void Act(Func<bool> action, ref bool ended) {
            bool committed = false, synced = false;
            Action<CommitBattleActionConfirmVO> onCommit = vo => committed = true;
            Action<BattleSyncConfirmVo, CommandStatusEnum> onSync = (vo, s) => synced = true;
            Get<CommitBattleActionConfirmSignal>().AddListener(onCommit);
            Get<BattleSyncConfirmSignal>().AddListener(onSync);
            try {
                if (!action()) return;
                GameStateManager.Instance.StartPlayerAction(0);
                Assert.True(Frames.Until(() => committed || synced, 20), "turn not committed");
            } finally {
                Get<CommitBattleActionConfirmSignal>().RemoveListener(onCommit);
                Get<BattleSyncConfirmSignal>().RemoveListener(onSync);
            }
            ended = synced;
            if (!ended) GameStateManager.Instance.StartPlayerTurn();
        }

        private void LoadScene(SceneEnum scene) {
            ISceneModel scenes = game.Get<ISceneModel>();
            Assert.True(Frames.Until(() => !scenes.IsLoading, 60));
            if (scenes.ActiveScene == scene) return;
            game.Get<LoadSceneSignal>().Dispatch(scene, new Dictionary<string, object>(), false);
            Assert.True(Frames.Until(() => !scenes.IsLoading && scenes.ActiveScene == scene, 60), "scene " + scene + " not loaded");
        }

        private static void Click(string button) { Host.Program.Run("click " + button); }

        /// <summary>Clicks the button once it is shown.</summary>
        private static bool Clicked(string button) {
            bool live = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().Any(b => b.enabled && b.gameObject.name == button);
            if (live) Click(button);
            return live;
        }
    }
}
