/*
 * Runs base management jobs through the running game: each helper dispatches the game's request
 * signal and waits for the matching confirm signal, then the tests check the player entity and the
 * base service. The server cheat command (Cheat, SetBase) and moving the game server's clock set
 * up preconditions such as resource amounts, health, experience and elapsed time. All tests share
 * one player, so helpers like FinishRunningConstruction, EmptyFreeSlot and SteelMillOnFreeSlot
 * first check the current state and act only when it differs. The last group works the base scene
 * itself, using Host.Program.Run taps and clicks after InTheBase has cleared tutorials and
 * teachings.
 */
using System;
using System.Globalization;
using System.Linq;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.gameEntity.model;
using com.elroria.network.enums;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests {
    /// <summary>
    /// Base management through the running game: unlocking slots, building, upgrading, demolishing,
    /// collecting and repairing units, each sent as the base UI sends it (request signal, server
    /// command, confirm signal), then the rules these rest on.
    /// </summary>
    [Collection("game")]
    public class BaseJobsTests {
        /// <summary>
        /// Element and property ids that go into cheats and are compared with resource ids; they
        /// are used only as the names give them.
        /// </summary>
        private const int HardCurrency = 101000001, Fuel = 101000002, Steel = 101000003, PlayerXp = 101003001;
        private const int FuelProduction = 101001001, SteelProduction = 101001002, Health = 101003016, MaxHealth = 101003006, LightTank = 102000001;
        /// <summary>
        /// Slot ids passed to the slot requests and to GetSlotByID.
        /// </summary>
        private const int HeadquarterSlot = 120000003, StorageSlot = 120000008, PumpSlot = 120000001;
        private const int LevelTwoSlot = 120000005, FreeSlot = 120000006, LevelThreeSlot = 120000007, FactorySlot = 120000004;
        /// <summary>
        /// Building level ids that the construction request takes as BuildingLevelID.
        /// </summary>
        private const int SteelMill = 105006001, FuelPump = 105003001;
        private readonly GameFixture game;

        public BaseJobsTests(GameFixture game) {
            this.game = game;
            Assert.True(game.Started);
            // Every test starts with a server time request, because an earlier test may have moved
            // the server clock.
            SyncServerTime();
        }

        /// <summary>Asks for the server time as the game does, so timers read right even after another test moved the server clock.</summary>
        private void SyncServerTime() {
            // The ServerTimeConfirmSignal answer carries the status second, so this goes through
            // the CommandStatusEnum overload of Ask.
            Assert.Equal(CommandStatusEnum.Success, Ask(game.Get<ServerTimeConfirmSignal>(), () => game.Get<ServerTimeNetworkSignal>().Dispatch()).status);
        }

        private void AdvanceTime(int seconds) {
            // Moving the game server's clock and then syncing is what lets a finish or collect
            // request see the time as elapsed.
            game.Servers.Game.AdvanceTime(seconds);
            SyncServerTime();
        }

        private PlayerEntity Player { get { return game.Get<IGameEntityService>().GetOwnPlayer(); } }
        private IPlayerBaseService Base { get { return game.Get<IPlayerBaseService>(); } }
        private IPlayerBaseSlotModel Slot(int id) { return Base.GetSlotByID(id); }
        /// <summary>
        /// Read from the player's units on each access; First throws if there is no light tank.
        /// </summary>
        private UnitEntity Tank { get { return Player.Units.First(u => u.GameEntityToken.ElementId == LightTank); } }

        // ---- the game's requests, each waiting for its confirm signal

        private static (T vo, CommandStatusEnum status) Ask<T>(Signal<T, CommandStatusEnum> confirm, Action dispatch) {
            T vo = default(T);
            CommandStatusEnum? status = null;
            confirm.AddOnce((v, s) => { vo = v; status = s; });
            dispatch();
            Assert.True(Frames.Until(() => status != null, 15), "no answer on " + confirm.GetType().Name);
            return (vo, status.Value);
        }

        /// <summary>
        /// The same wait for confirm signals that carry a ServerCommandStatus first and the vo
        /// second; the returned tuple keeps that order.
        /// </summary>
        private static (ServerCommandStatus status, T vo) Ask<T>(Signal<ServerCommandStatus, T> confirm, Action dispatch) {
            T vo = default(T);
            ServerCommandStatus? status = null;
            confirm.AddOnce((s, v) => { vo = v; status = s; });
            dispatch();
            Assert.True(Frames.Until(() => status != null, 15), "no answer on " + confirm.GetType().Name);
            return (status.Value, vo);
        }

        private (ServerCommandStatus, UnlockSlotConfirmVO) Unlock(int slot) {
            return Ask(game.Get<UnlockSlotConfirmSignal>(), () => game.Get<UnlockSlotSignal>().Dispatch(slot, false));
        }

        private (StartBuildingConstructionConfirmVO vo, CommandStatusEnum status) Build(int slot, int level) {
            return Ask(game.Get<StartBuildingConstructionConfirmSignal>(), () => game.Get<StartBuildingConstructionSignal>()
                .Dispatch(new StartBuildingConstructionVO { SlotID = slot, BuildingLevelID = level, IsInstant = false }));
        }

        /// <summary>
        /// The building is named by the model unique id of the slot's current building, so the slot
        /// must hold a building when this is called.
        /// </summary>
        private (ServerCommandStatus, FinishBuildingConstructionConfirmVO) Finish(int slot, bool instant = false) {
            return Ask(game.Get<FinishBuildingConstructionConfirmSignal>(), () => game.Get<FinishBuildingConstructionSignal>()
                .Dispatch(new FinishBuildingConstructionVO { ItemId = Slot(slot).Building.ModelUniqueId, IsInstant = instant }));
        }

        private (StartBuildingUpgradeConfirmVO vo, CommandStatusEnum status) Upgrade(int slot) {
            // The request names the slot's building by its model id and does not give a target
            // level.
            return Ask(game.Get<StartBuildingUpgradeConfirmSignal>(), () => game.Get<StartBuildingUpgradeSignal>()
                .Dispatch(new StartBuildingUpgradeVO { ItemId = Slot(slot).Building.ModelUniqueId, IsInstant = false }));
        }

        private CommandStatusEnum Demolish(int slot) {
            return Ask(game.Get<DemolishBuildingConfirmSignal>(), () => game.Get<DemolishBuildingSignal>().Dispatch(slot)).status;
        }

        /// <summary>
        /// The collect confirm carries only a vo, with the status inside it, so it cannot go
        /// through Ask.
        /// </summary>
        private CollectResourceConfirmVO Collect(int slot) {
            CollectResourceConfirmVO vo = null;
            game.Get<CollectResourcesConfirmSignal>().AddOnce(v => vo = v);
            game.Get<CollectResourcesSignal>().Dispatch(slot);
            Assert.True(Frames.Until(() => vo != null, 15), "no answer on CollectResourcesConfirmSignal");
            return vo;
        }

        private (ServerCommandStatus, StartRepairUnitConfirmVO) StartRepair() {
            // The unit is addressed by the EntityKey of the light tank's base unit model, not by
            // the unit entity.
            return Ask(game.Get<StartRepairUnitConfirmSignal>(), () => game.Get<StartRepairUnitSignal>()
                .Dispatch(new StartRepairUnitVO { ModelUniqueId = Base.GetUnitModels().First(u => u.UnitId == LightTank).EntityKey }));
        }

        private (ServerCommandStatus, FinishRepairUnitConfirmVO) FinishRepair(bool instant) {
            return Ask(game.Get<FinishRepairUnitConfirmSignal>(), () => game.Get<FinishRepairUnitSignal>()
                .Dispatch(new FinishRepairUnitVO { UnitEntityKey = Base.GetUnitModels().First(u => u.UnitId == LightTank).EntityKey, IsInstant = instant }));
        }

        private (ServerCommandStatus, RepairAllUnitsConfirmVO) RepairAll() {
            return Ask(game.Get<RepairAllUnitsConfirmSignal>(), () => game.Get<RepairAllUnitsSignal>().Dispatch());
        }

        /// <summary>Sets a property on the server with the game's cheat command (as the debug console does).</summary>
        private void Cheat(IGameEntityToken entity, int property, long value) {
            ServerCommandStatus? status = null;
            game.Get<SendServerCheatConfirmSignal>().AddOnce(s => status = s);
            game.Get<SendServerCheatSignal>().Dispatch(new ServerCheatVO {
                GameEntityToken = entity, CheatType = "set", CheatProperty = property.ToString(), CheatValue = value.ToString(CultureInfo.InvariantCulture)
            });
            Assert.True(Frames.Until(() => status != null, 15));
            Assert.Equal(ServerCommandStatus.OK, status.Value);
        }

        /// <summary>
        /// Fuel, steel and the production values live on the player base entity, so they are set
        /// through its token.
        /// </summary>
        private void SetBase(int property, long value) { Cheat(Player.PlayerBase.GameEntityToken, property, value); }

        // ---- preconditions, reached through the same requests

        private void ReachLevelTwo() {
            // The cheat is sent only below level 2 and sets player experience to 100, which the
            // tests rely on to reach level two.
            if (Player.GetCurrentLevel() < 2) Cheat(Player.GameEntityToken, PlayerXp, 100);
        }

        private void FinishRunningConstruction() {
            // Only one slot is looked at, because the game allows one construction at a time (see
            // HasOngoingConstruction in the rules tests).
            IPlayerBaseSlotModel busy = Base.GetSlotUnderConstruction();
            if (busy == null) return;
            // 50 hard currency is enough for the instant finish that follows.
            Cheat(Player.GameEntityToken, HardCurrency, 50);
            Assert.Equal(ServerCommandStatus.OK, Finish(busy.SlotID, true).Item1);
        }

        private void SteelMillOnFreeSlot() {
            // Returns as soon as the slot holds any building, without checking which building it
            // is.
            if (Slot(FreeSlot).Building != null) return;
            FinishRunningConstruction();
            ReachLevelTwo();
            SetBase(Fuel, 1000);
            Assert.Equal(CommandStatusEnum.Success, Build(FreeSlot, SteelMill).status);
            // The new mill is finished instantly, so the slot is left idle with a working
            // producer.
            FinishRunningConstruction();
        }

        private void EmptyFreeSlot() {
            // Leaves the slot empty; demolishing has to succeed, or the setup fails here.
            if (Slot(FreeSlot).Building != null) Assert.Equal(CommandStatusEnum.Success, Demolish(FreeSlot));
        }

        /// <summary>The tank at half health and not in repair.</summary>
        private void DamageTank() {
            // A repair still running is finished first, so the damage below applies to an idle
            // tank.
            if (Tank.IsRepairing) Assert.Equal(ServerCommandStatus.OK, FinishRepair(true).Item1);
            // Health is set to half of the maximum by integer division, so a maximum of 101 gives
            // 50.
            Cheat(Tank.GameEntityToken, Health, Tank.GetIntValue(MaxHealth) / 2);
            Assert.True(Tank.GetIntValue(Health) < Tank.GetIntValue(MaxHealth));
        }

        // ---- jobs

        [Fact]
        public void UnlockingASlotPaysItsCostAndOpensIt() {
            ReachLevelTwo();
            // With fuel fixed at 500, the unlock's cost can be read off the balance afterwards.
            SetBase(Fuel, 500);
            Assert.False(Slot(LevelTwoSlot).Unlocked);
            (ServerCommandStatus status, UnlockSlotConfirmVO vo) = Unlock(LevelTwoSlot);
            Assert.Equal(ServerCommandStatus.OK, status);
            Assert.Equal(CommandStatusEnum.Success, vo.Status);
            Assert.True(Slot(LevelTwoSlot).Unlocked);
            Assert.Contains(LevelTwoSlot, Player.PlayerBase.UnlockedSlotIds);
            // Paying 100 from 500 leaves 400; the upper bound allows for up to 5 fuel arriving in
            // the meantime.
            Assert.InRange(Player.GetFuel(), 400, 405);
        }

        [Fact]
        public void ABuildingIsConstructedThenFinished() {
            EmptyFreeSlot();
            FinishRunningConstruction();
            ReachLevelTwo();
            SetBase(Fuel, 1000);
            (StartBuildingConstructionConfirmVO started, CommandStatusEnum status) = Build(FreeSlot, SteelMill);
            Assert.Equal(CommandStatusEnum.Success, status);
            // The new building exists at once but carries a construction in state NewBuilding
            // until it is finished.
            Assert.Equal(PlayerBaseConstructionState.NewBuilding, Slot(FreeSlot).Building.Construction.State);
            Assert.Same(Slot(FreeSlot), Base.GetSlotUnderConstruction());
            // The mill costs 200 fuel, so 1000 becomes 800, give or take a little production.
            Assert.InRange(Player.GetFuel(), 800, 805);

            Cheat(Player.GameEntityToken, HardCurrency, 50);
            (ServerCommandStatus finished, FinishBuildingConstructionConfirmVO vo) = Finish(FreeSlot, true);
            Assert.Equal(ServerCommandStatus.OK, finished);
            Assert.Equal(CommandStatusEnum.Success, vo.Status);
            // After the finish the construction is gone and the base reports nothing under
            // construction.
            Assert.Null(Slot(FreeSlot).Building.Construction);
            Assert.Null(Base.GetSlotUnderConstruction());
            // The base's steel production becomes 360 once the finished mill counts.
            Assert.Equal(360, Player.PlayerBase.GetIntValue(SteelProduction));
        }

        [Fact]
        public void UpgradingTheHeadquarterRaisesItsLevel() {
            FinishRunningConstruction();
            ReachLevelTwo();
            SetBase(Steel, 1000);
            Assert.Equal(1, Slot(HeadquarterSlot).Building.Level);
            long xp = Player.GetExpPoints();
            (StartBuildingUpgradeConfirmVO started, CommandStatusEnum status) = Upgrade(HeadquarterSlot);
            Assert.Equal(CommandStatusEnum.Success, status);
            Assert.Equal(PlayerBaseConstructionState.Upgrading, Slot(HeadquarterSlot).Building.Construction.State);
            // The upgrade costs 300 steel from the 1000 set above.
            Assert.InRange(Player.GetSteel(), 700, 705);

            // Sixty seconds on the server clock lets a normal, not instant, finish succeed.
            AdvanceTime(60);
            Assert.Equal(ServerCommandStatus.OK, Finish(HeadquarterSlot).Item1);
            Assert.Equal(2, Slot(HeadquarterSlot).Building.Level);
            Assert.Null(Slot(HeadquarterSlot).Building.Construction);
            // Finishing the upgrade gives exactly 20 experience.
            Assert.Equal(xp + 20, Player.GetExpPoints());
        }

        [Fact]
        public void DemolishingABuildingEmptiesItsSlot() {
            SteelMillOnFreeSlot();
            Assert.Equal(CommandStatusEnum.Success, Demolish(FreeSlot));
            Assert.Null(Slot(FreeSlot).Building);
            Assert.DoesNotContain(Player.PlayerBase.Buildings, b => b.SlotId == FreeSlot);
            // Steel production drops to 0, so the demolished mill was the only steel producer.
            Assert.Equal(0, Player.PlayerBase.GetIntValue(SteelProduction));
        }

        [Fact]
        public void CollectingResourcesBringsInWhatWasProduced() {
            // Setting fuel to 0 and collecting once empties what the pump had stored before the
            // measured hour.
            SetBase(Fuel, 0);
            Collect(PumpSlot);
            // 1000 leaves room in storage, so the hour's output is not cut off by the capacity.
            SetBase(Fuel, 1000);
            AdvanceTime(3600);
            CollectResourceConfirmVO vo = Collect(PumpSlot);
            Assert.Equal(ServerCommandStatus.OK, vo.CommandStatus);
            Assert.Same(Slot(PumpSlot), vo.SlotModel);
            // An hour on the clock yields about 360 fuel; the range allows a few seconds either
            // way.
            Assert.InRange(vo.CollectedFuel, 355, 365);
            // The confirm reports the player's new total, which matches the entity after the
            // collect.
            Assert.Equal(Player.GetFuel(), vo.PlayerFuelAmount);
        }

        [Fact]
        public void AProducerHoldsWhatItMadeSinceItsConstructionAtItsLevelsRateUpToTheBaseStorage() {
            EmptyFreeSlot();
            SteelMillOnFreeSlot();
            IPlayerBaseBuildingModel mill = Slot(FreeSlot).Building, pump = Slot(PumpSlot).Building;
            // A freshly finished mill holds nothing yet.
            Assert.Equal(0, mill.ResourceAmount);
            Assert.Equal(360, mill.ResourceProductionRate);
            // A producer's limit is the player's storage capacity for its resource, not a separate
            // building limit.
            Assert.Equal(Player.GetSteelStorageCapicity(), mill.ResourceLimit);
            Assert.Equal(Player.PlayerBase.GetIntValue(FuelProduction), pump.ResourceProductionRate);
            Assert.Equal(Player.GetFuelStorageCapacity(), pump.ResourceLimit);
        }

        [Fact]
        public void AProducerGivesWhatItMadeOnlyByACollectUpToTheStorageAndTheCheatSetsItsRate() {
            EmptyFreeSlot();
            SteelMillOnFreeSlot();
            // The cheat targets the mill's own entity token, which sets this building's rate to
            // 3600.
            Cheat(Slot(FreeSlot).Building.ModelUniqueId.EntityToken, SteelProduction, 3600);
            // Leaves exactly 50 of free steel storage, so the collect is cut short by the
            // capacity.
            SetBase(Steel, Player.GetSteelStorageCapicity() - 50);
            AdvanceTime(80);
            SetBase(Fuel, 100);
            // Steel produced during the 80 seconds stays in the mill until it is collected.
            Assert.Equal(Player.GetSteelStorageCapicity() - 50, Player.GetSteel());
            Assert.Equal(50, Collect(FreeSlot).CollectedSteel);
            // At 3600 the mill makes one unit a second: 80 made, 50 taken, about 30 left, plus a
            // few seconds more.
            Assert.InRange(Slot(FreeSlot).Building.ResourceAmount, 30, 33);
        }

        [Fact]
        public void AUnitIsRepairedThenFinished() {
            DamageTank();
            SetBase(Steel, 1000);
            (ServerCommandStatus started, StartRepairUnitConfirmVO vo) = StartRepair();
            Assert.Equal(ServerCommandStatus.OK, started);
            Assert.Equal(CommandStatusEnum.Success, vo.Status);
            Assert.True(Tank.IsRepairing);
            // The repair costs about 5 steel from the 1000 set above.
            Assert.InRange(Player.GetSteel(), 994, 996);

            long hardCurrency = Player.GetHardCurrency();
            (ServerCommandStatus finished, FinishRepairUnitConfirmVO done) = FinishRepair(true);
            Assert.Equal(ServerCommandStatus.OK, finished);
            Assert.Equal(CommandStatusEnum.Success, done.Status);
            Assert.False(Tank.IsRepairing);
            Assert.Equal(Tank.GetIntValue(MaxHealth), Tank.GetIntValue(Health));
            // The instant finish leaves hard currency unchanged.
            Assert.Equal(hardCurrency, Player.GetHardCurrency());
        }

        [Fact]
        public void RepairingAllUnitsPaysInHardCurrency() {
            DamageTank();
            Cheat(Player.GameEntityToken, HardCurrency, 50);
            (ServerCommandStatus status, RepairAllUnitsConfirmVO vo) = RepairAll();
            Assert.Equal(ServerCommandStatus.OK, status);
            Assert.Equal(CommandStatusEnum.Success, vo.Status);
            Assert.Contains(vo.Units, u => u.UnitId == LightTank);
            Assert.Equal(Tank.GetIntValue(MaxHealth), Tank.GetIntValue(Health));
            Assert.False(Tank.IsRepairing);
            // Half the repair's 10 steel, at 0.1 hard currency per steel, rounded up.
            Assert.Equal(49, Player.GetHardCurrency());
        }

        // ---- rules

        [Fact]
        public void SlotsUnlockOnlyWhenLockedPaidForAndAllowedByLevel() {
            // The free slot is already unlocked, so the client rejects the unlock as invalid
            // parameters.
            Assert.Equal(CommandStatusEnum.InvalidParameters, Unlock(FreeSlot).Item2.Status);

            SetBase(Fuel, 40);
            (ServerCommandStatus status, UnlockSlotConfirmVO vo) = Unlock(LevelThreeSlot);
            Assert.Equal(ServerCommandStatus.ValidationError, status);
            Assert.Equal(CommandStatusEnum.NotEnoughResources, vo.Status);
            // Only 40 fuel against the level-three slot's cost of 100 leaves 60 missing.
            Assert.Equal(60, vo.Costs.Single(c => c.ResourceId == Fuel).MissingAmount);

            // The client leaves the level to the server, which refuses it.
            Assert.True(Player.GetCurrentLevel() < 3);
            SetBase(Fuel, 500);
            (status, vo) = Unlock(LevelThreeSlot);
            Assert.Equal(ServerCommandStatus.ValidationError, status);
            Assert.Equal(CommandStatusEnum.Failed, vo.Status);
            Assert.False(Slot(LevelThreeSlot).Unlocked);
            // The refusal costs nothing: fuel stays at 500, with room for a little production.
            Assert.InRange(Player.GetFuel(), 500, 505);
        }

        [Fact]
        public void ConstructionsAreRefusedBeforeSendingWhenTheyCannotStart() {
            FinishRunningConstruction();
            EmptyFreeSlot();
            ReachLevelTwo();
            SetBase(Fuel, 150);
            (StartBuildingConstructionConfirmVO vo, CommandStatusEnum status) = Build(FreeSlot, SteelMill);
            Assert.Equal(CommandStatusEnum.NotEnoughResources, status);
            // 150 fuel against the mill's 200 leaves 50 missing, and nothing is built.
            Assert.Equal(50, vo.Costs.Single(c => c.ResourceId == Fuel).MissingAmount);
            Assert.Null(Slot(FreeSlot).Building);

            SetBase(Fuel, 1000);
            Assert.Equal(CommandStatusEnum.Success, Build(FreeSlot, SteelMill).status);
            // With one mill already under way, a second one is refused for its building count
            // before anything else is checked.
            Assert.Equal(CommandStatusEnum.MaxBuildingCountReached, Build(LevelTwoSlot, SteelMill).status);
            // A different building is refused because a construction is still running.
            Assert.Equal(CommandStatusEnum.HasOngoingConstruction, Build(LevelTwoSlot, FuelPump).status);
            FinishRunningConstruction();

            // The client sends an upgrade of a building at its last level (it offers the same level as
            // the next); the server refuses it.
            Assert.Equal(CommandStatusEnum.Failed, Upgrade(StorageSlot).status);
            Assert.Equal(1, Slot(StorageSlot).Building.Level);
            Assert.Null(Slot(StorageSlot).Building.Construction);
        }

        [Fact]
        public void TheHeadquarterAndTheLastProductionBuildingStay() {
            EmptyFreeSlot();
            // The headquarters can never be demolished.
            Assert.Equal(CommandStatusEnum.Failed, Demolish(HeadquarterSlot));
            Assert.NotNull(Slot(HeadquarterSlot).Building);
            // With the free slot emptied, the pump is the last production building, so it is
            // refused with its own status.
            Assert.Equal(CommandStatusEnum.NoResourceProductionBuildingsLeft, Demolish(PumpSlot));
            Assert.NotNull(Slot(PumpSlot).Building);
        }

        [Fact]
        public void CollectingStopsAtTheStorageCapacity() {
            long capacity = Player.GetFuelStorageCapacity();
            // Ten below capacity, so an hour of production overflows the storage.
            SetBase(Fuel, capacity - 10);
            AdvanceTime(3600);
            CollectResourceConfirmVO vo = Collect(PumpSlot);
            Assert.Equal(ServerCommandStatus.OK, vo.CommandStatus);
            // The collect stops at the capacity and sets the storage-full flag.
            Assert.Equal(capacity, vo.PlayerFuelAmount);
            Assert.True(vo.IsFuelStorageFull);
            Assert.Equal(capacity, Player.GetFuel());
        }

        [Fact]
        public void RepairsAreRefusedBeforeSendingWhenTheyCannotBeDoneOrPaid() {
            DamageTank();
            // With health back at its maximum there is nothing to repair, so the request is
            // invalid.
            Cheat(Tank.GameEntityToken, Health, Tank.GetIntValue(MaxHealth));
            Assert.Equal(CommandStatusEnum.InvalidParameters, StartRepair().Item2.Status);

            DamageTank();
            SetBase(Steel, 2);
            (ServerCommandStatus status, StartRepairUnitConfirmVO vo) = StartRepair();
            Assert.Equal(CommandStatusEnum.NotEnoughResources, vo.Status);
            // 2 steel against a repair cost of 5 leaves 3 missing.
            Assert.Equal(3, vo.Costs.Single(c => c.ResourceId == Steel).MissingAmount);
            Assert.False(Tank.IsRepairing);

            Cheat(Player.GameEntityToken, HardCurrency, 0);
            (ServerCommandStatus allStatus, RepairAllUnitsConfirmVO all) = RepairAll();
            Assert.Equal(CommandStatusEnum.NotEnoughHardCurrency, all.Status);
            // With no hard currency, the repair-all cost of 1 is all missing.
            Assert.Equal(1, all.MissingHardCurrency);
            // Restores the hard currency that later tests pay from.
            Cheat(Player.GameEntityToken, HardCurrency, 50);

            SetBase(Steel, 1000);
            Assert.Equal(CommandStatusEnum.Success, StartRepair().Item2.Status);
            // A normal finish right after the start is refused because the repair time has not
            // passed, so the tank stays in repair; DamageTank ends that repair the next time it
            // runs.
            Assert.Equal(CommandStatusEnum.InvalidParameters, FinishRepair(false).Item2.Status);
            Assert.True(Tank.IsRepairing);
        }

        // ---- the base scene as a player works it: taps on slots, the dialogs they open

        /// <summary>The base scene past the whole tutorial, with no tutorial step running (they hold the taps).</summary>
        private void InTheBase() {
            Assert.True(game.WaitPlaying());
            // A fixture whose third chapter is unfinished is restarted with the tutSkip option,
            // and the test waits until play resumes.
            if (!game.Get<ITutorialService>().IsChapterFinished(3)) { game.Restart("tutSkip"); Assert.True(game.WaitPlaying()); }
            ISceneModel scenes = game.Get<ISceneModel>();
            INavigationHandlerService navigation = game.Get<INavigationHandlerService>();
            Host.Program.Run("console teachSkip");   // no teaching starts; a running one ends with its scene
            // A teaching step still running when teachings are skipped is ended by leaving for the
            // saga map.
            if (navigation.CurrentStep != null && navigation.CurrentStep.Source == NavigationActionSource.Teaching) {
                Host.Program.Run("console GoToSagaMap");
                Assert.True(Frames.Until(() => !scenes.IsLoading && scenes.ActiveScene == SceneEnum.SagaMap, 60));
            }
            Assert.True(Frames.Until(() => {   // an unfinished battle resumes first; a step left running waits for its tap
                if (scenes.IsLoading) return false;
                // GoToBase is sent again on every poll until the base is the active scene.
                if (scenes.ActiveScene != SceneEnum.BaseManagement) Host.Program.Run("console GoToBase");
                else if (navigation.CurrentStep != null && navigation.CurrentStep.Source == NavigationActionSource.Tutorial)
                    foreach (Button b in Object.FindObjectsOfType<Button>().Where(b => b.name == "ButtonOk" || b.name == "InteractionButton")) b.onClick.Invoke();
                // Finished only when the base is active, its slot views exist, and no navigation
                // step is running.
                return scenes.ActiveScene == SceneEnum.BaseManagement && Object.FindObjectsOfType<BuildingSlotView>().Any()
                    && navigation.CurrentStep == null;
            }, 60));
            // A level-up dialog would cover the slots, so its reward is collected.
            if (PlayerLevelUpDialogView.Instance != null) Host.Program.Run("click PlayerLevelUpDialogView.CollectButton");
        }

        /// <summary>Taps the slot, picks the building in the selection dialog and confirms; the construction's answer.</summary>
        private CommandStatusEnum TapSlotAndBuild(int slot, string building) {
            CommandStatusEnum? status = null;
            // The listener is added before the tap, so the construction answer is caught whatever
            // step triggers it.
            game.Get<StartBuildingConstructionConfirmSignal>().AddOnce((vo, s) => status = s);
            Host.Program.Run("tap slot " + slot);
            // Waits until the selection dialog has building entries before clicking one by name.
            Assert.True(Frames.Until(() => BuildingSelectionDialogView.Instance != null && BuildingSelectionDialogView.Instance.buildingInfoViews.Count > 0), "no selection");
            Host.Program.Run("click " + building);
            Assert.True(Frames.Until(() => ConstructionConfirmationDialogView.Instance != null), "no confirmation");
            Host.Program.Run("click ConstructionConfirmationDialogView.BuildButton");
            Assert.True(Frames.Until(() => status != null, 15), "no answer");
            return status.Value;
        }

        [Fact]
        public void TappingAFreeSlotBuildsTheChosenBuilding() {
            InTheBase();
            FinishRunningConstruction();
            EmptyFreeSlot();
            ReachLevelTwo();
            SetBase(Fuel, 1000);
            // The building is picked by the name it shows in the selection dialog.
            Assert.Equal(CommandStatusEnum.Success, TapSlotAndBuild(FreeSlot, "building_name_steelmill1"));
            Assert.Equal(PlayerBaseConstructionState.NewBuilding, Slot(FreeSlot).Building.Construction.State);
        }

        [Fact]
        public void TheProcessesPanelHidesAFinishedConstructionsLine() {
            InTheBase();
            FinishRunningConstruction();
            EmptyFreeSlot();
            ReachLevelTwo();
            SetBase(Fuel, 1000);
            Assert.Equal(CommandStatusEnum.Success, Build(FreeSlot, SteelMill).status);
            CurrentProcessesPanelView panel = Object.FindObjectOfType<CurrentProcessesPanelView>();
            // The panel shows a line for the construction while it is running.
            Assert.True(Frames.Until(() => panel.CurrentProcessName.gameObject.activeInHierarchy), "no line");
            Assert.Equal(ServerCommandStatus.OK, Finish(FreeSlot).Item1);   // within the free skip
            // Once the construction has finished, the panel's line must be hidden again.
            Assert.True(Frames.Until(() => !panel.CurrentProcessName.gameObject.activeInHierarchy), "the finished line stays");
        }

        [Fact]
        public void TooFewResourcesOpenTheMissingResourcesDialogAndSendNothing() {
            InTheBase();
            FinishRunningConstruction();
            EmptyFreeSlot();
            ReachLevelTwo();
            SetBase(Fuel, 100);
            // 100 fuel is below the mill's cost of 200, so the confirm reports NotEnoughResources.
            Assert.Equal(CommandStatusEnum.NotEnoughResources, TapSlotAndBuild(FreeSlot, "building_name_steelmill1"));
            MissingResourcesDialogView dialog = null;
            Assert.True(Frames.Until(() => (dialog = Object.FindObjectOfType<MissingResourcesDialogView>()) != null));
            // Only the resource that is actually short may show an amount in the dialog.
            Assert.False(dialog.TxtTitaniumAmount.gameObject.activeInHierarchy, "an amount of titanium, which isn't missing, shows");
            Assert.Null(Slot(FreeSlot).Building);
            Host.Program.Run("click MissingResourcesDialogView.BtnBack");
            // Closes the missing-resources dialog and then the confirmation under it, so the next
            // test starts with no dialog open.
            Host.Program.Run("click ConstructionConfirmationDialogView.CancelButton");
        }

        [Fact]
        public void ASlotAboveThePlayersLevelOffersNoUnlockForResources() {
            InTheBase();
            Assert.True(Player.GetCurrentLevel() < 3);   // the shared player stays below PvP's level 3
            bool answered = false;
            // The flag records any unlock answer, which must not come.
            game.Get<UnlockSlotConfirmSignal>().AddOnce((s, vo) => answered = true);
            Host.Program.Run("tap slot " + LevelThreeSlot);
            Assert.True(Frames.Until(() => Object.FindObjectsOfType<UnlockSlotDialogView>().Any()), "no unlock dialog");
            Button resources = Object.FindObjectsOfType<Button>().Single(b => b.name == "ResourcesUnlockButton");
            // The resources button is shown but cannot be used below the slot's level.
            Assert.False(resources.IsInteractable());
            Host.Program.Run("click UnlockSlotDialogView.ResourcesUnlockButton");
            // Clicking it anyway gets no answer within the short wait, so no request was sent.
            Assert.False(Frames.Until(() => answered, 1));
            Assert.False(Slot(LevelThreeSlot).Unlocked);
            Host.Program.Run("click UnlockSlotDialogView.BackButton");
        }

        /// <summary>Teaching 2: the light tank at the level its tank factory allows, the base leads to the factory's Upgrade
        /// (the marked area, then the advisor's OK); the confirmed upgrade, once finished, raises the tank's level cap.</summary>
        [Fact]
        public void UnitLevelCapTeachingLeadsToTheTankFactorysUpgrade() {
            InTheBase();
            FinishRunningConstruction();
            // 1000 steel covers the factory upgrade that the teaching leads to.
            SetBase(Steel, 1000);
            Assert.True(Base.HasReachedLevelCap(Tank));
            // Marking teaching 2 unseen and reinitialising the teachings service lets it start on
            // the next entry into the base.
            game.Get<ITeachingsDAO>().SaveTeachingWasSeen(2, false);   // of the teachings only this one unseen
            game.Get<ITeachingsService>().Init();
            Host.Program.Run("console GoToBase");
            INavigationHandlerService navigation = game.Get<INavigationHandlerService>();
            // Waits for the teaching's tap step and for a live InteractionButton to click.
            Assert.True(Frames.Until(() => navigation.CurrentStep?.TrackingName == "020_010_teaching_upgrade_tapped"
                && Object.FindObjectsOfType<Button>().Any(b => b.isActiveAndEnabled && b.name == "InteractionButton"), 60));
            Host.Program.Run("click InteractionButton");
            // The advisor's OK can only be pressed once its footer buttons are interactable and
            // the confirmation dialog is open at step 2.
            Assert.True(Frames.Until(() => ConstructionConfirmationDialogView.Instance != null && navigation.CurrentStep?.ID == 2
                && Object.FindObjectsOfType<TutorialCharacterDialog>().Any(d => d.gameObject.activeInHierarchy && d.FooterButtons.interactable)));
            Host.Program.Run("click ButtonOk");
            Assert.True(Frames.Until(() => game.Get<ITeachingsService>().HaveSeenTeaching(2)));
            // The upgrade is confirmed through the dialog's build button and must succeed.
            Assert.Equal(CommandStatusEnum.Success, Ask(game.Get<StartBuildingUpgradeConfirmSignal>(),
                () => Host.Program.Run("click ConstructionConfirmationDialogView.BuildButton")).status);
            Assert.Equal(ServerCommandStatus.OK, Finish(FactorySlot).Item1);   // within the free skip
            Assert.Equal(2, Slot(FactorySlot).Building.Level);
            // After the factory reaches level two, the tank is no longer at its level cap.
            Assert.False(Base.HasReachedLevelCap(Tank));
        }
    }
}
