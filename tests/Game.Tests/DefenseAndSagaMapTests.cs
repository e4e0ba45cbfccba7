/*
 * Drives the defense layout editor and the saga map through the game's signals, console clicks and
 * taps. Most steps go through `Answer`, which adds a temporary listener to a confirm signal, runs
 * the request, runs frames until the answer arrives, and removes the listener. The defense tests
 * first load the defense scene and take its context's injection binder into `defense`, so `Get<T>`
 * works only after `InDefenseWithAllStored`. They then store every item, so each defense test
 * starts from an empty layout with only the gate. Saga map tests that change earned stars write
 * the earlier values back in `finally` blocks, because the fixture and its player data are shared
 * by all tests in the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.startup;
using com.elroria.actionRTS.contexts.defense.view.signals.logic;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.sagamap.controller.signals;
using com.elroria.actionRTS.contexts.sagamap.enums;
using com.elroria.actionRTS.contexts.sagamap.startup;
using com.elroria.actionRTS.contexts.sagamap.view.views.sagamap;
using com.elroria.actionRTS.contexts.sagamap.view.views.ui;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using Core.Localization;
using UnityEngine.UI;
using com.elroria.actionRTS.tutorial.controller.services;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.defense.view.enums;
using com.elroria.actionRTS.contexts.defense.view.managers;
using com.elroria.actionRTS.contexts.defense.view.views;
using com.elroria.actionRTS.contexts.defense.view.views.ui;
using Object = UnityEngine.Object;
using Xunit;

namespace Game.Tests {
    /// <summary>The defense layout editor and the saga map's chapters and levels, driven through the game's signals.</summary>
    [Collection("game")]
    public class DefenseAndSagaMapTests {
        // The shipped data: as many towers as their limit (one, two from player level 2), two dark alloys (limit one),
        // layout 1's slots by map object id.
        private const int Tower = 105005001, DarkAlloy = 111000000;
        /// <summary>
        /// `Slot` looks these up by `ElementId` in the current layout. `GateSlot` holds the defense
        /// gate, so it counts as occupied for placement.
        /// </summary>
        private const int TowerSlotA = 1, TowerSlotB = 2, PreferredTowerSlot = 3, GateSlot = 4, AlloySlot = 5;
        /// <summary>
        /// The level ids of chapter 1 in map order. The saga map test asserts exactly this order.
        /// </summary>
        private const int Level1 = 115001001, Level2 = 115001002, Level3 = 115001003, Level4 = 115001004;
        private readonly GameFixture game;
        /// <summary>
        /// Injection binder of the defense scene's context. `InDefenseWithAllStored` sets it each
        /// time it loads the scene, and `Get&lt;T&gt;` reads it. It is null until that has run in
        /// this test instance.
        /// </summary>
        private IInjectionBinder defense;
        public DefenseAndSagaMapTests(GameFixture game) { this.game = game; }

        /// <summary>
        /// Fetched from the main injector on every use rather than cached.
        /// </summary>
        private IDefenseService Service { get { return game.Get<IDefenseService>(); } }

        /// <summary>
        /// Waits out any load in progress first, because a running load leaves `ActiveScene` stale.
        /// It returns early if the scene is already active, unless `again` asks for a fresh load.
        /// </summary>
        private void LoadScene(SceneEnum scene, bool again = false) {
            ISceneModel scenes = game.Get<ISceneModel>();
            Assert.True(Frames.Until(() => !scenes.IsLoading, 60));
            if (scenes.ActiveScene == scene && !again) return;
            game.Get<LoadSceneSignal>().Dispatch(scene, new Dictionary<string, object>(), false);
            // Both conditions are needed: `ActiveScene` can already equal the target while the
            // load is still running.
            Assert.True(Frames.Until(() => !scenes.IsLoading && scenes.ActiveScene == scene, 60), "scene " + scene + " not loaded");
        }

        /// <summary>The defense scene up (loaded as the main menu loads it) and every item back in storage.</summary>
        private void InDefenseWithAllStored() {
            LoadScene(SceneEnum.Defense);
            // The scene's entry point must exist before its context can be read.
            Assert.NotNull(DefenseContextEntryPoint.Instance);
            // The defense signals are fetched from this context's binder, so it is cast to
            // `MVCSContext` to reach `injectionBinder`.
            defense = ((MVCSContext)DefenseContextEntryPoint.Instance.context).injectionBinder;
            // Every test must start with nothing placed, so storing everything has to succeed
            // here.
            Assert.Equal(CommandStatusEnum.Success, Answer(Get<RemoveAllItemsConfirmSignal>(), () => Get<RemoveAllItemsSignal>().Dispatch()).Status);
        }

        private T Get<T>() { return defense.GetInstance<T>(); }

        /// <summary>Dispatches through the game and waits (running frames) for the answer on the confirm signal.</summary>
        private static T Answer<T>(Signal<T> confirm, Action dispatch) {
            // Stays at the default value if no answer arrives. In that case the assertion below
            // fails the test before the default is returned.
            T result = default(T);
            bool got = false;
            Action<T> listener = v => { result = v; got = true; };
            // The listener is added before the dispatch, so an answer sent during the dispatch
            // itself is still caught.
            confirm.AddListener(listener);
            try {
                dispatch();
                Assert.True(Frames.Until(() => got), "no " + confirm.GetType().Name);
            } finally { confirm.RemoveListener(listener); }
            return result;
        }

        /// <summary>
        /// The same as the one-argument form, for signals with two arguments. Only the second
        /// argument is returned; the first is ignored.
        /// </summary>
        private static U Answer<T, U>(Signal<T, U> confirm, Action dispatch) {
            U result = default(U);
            bool got = false;
            Action<T, U> listener = (t, u) => { result = u; got = true; };
            confirm.AddListener(listener);
            try {
                dispatch();
                Assert.True(Frames.Until(() => got), "no " + confirm.GetType().Name);
            } finally { confirm.RemoveListener(listener); }
            return result;
        }

        /// <summary>
        /// `Single` throws if no slot, or more than one slot, carries that map object id.
        /// </summary>
        private ITileModel Slot(int mapObjectId) { return Service.GetCurrentLayout().GetSlotTiles().Single(s => s.ModelUniqueId.ElementId == mapObjectId); }

        private PlaceItemConfirmVO Place(int balancingId, ServerEntityKey slot) {
            return Answer(Get<PlaceItemConfirmSignal>(), () => Get<PlaceItemSignal>().Dispatch(balancingId, slot));
        }

        private MoveItemConfirmVO Move(ServerEntityKey item, ServerEntityKey place) {
            return Answer(Get<MoveItemConfirmSignal>(), () => Get<MoveItemSignal>().Dispatch(new MoveItemVO { ItemToMove = item, PlaceToMove = place }));
        }

        /// <summary>
        /// The item on the slot's tile. The tests expect null when the slot is empty.
        /// </summary>
        private IVisualComponent At(int mapObjectId) { return Service.GetItemFromCurrentLayout(Slot(mapObjectId).Position); }

        /// <summary>
        /// How many items of that type are placed now, as counted against the layout's requirement.
        /// </summary>
        private int Requirement(DefenseStorageItemType type) { return Service.GetDefenseRequirementFor(type).CurrentAmount; }

        /// <summary>Places as many towers as the layout asks for, on the given slots in turn, and one dark alloy.</summary>
        private void PlaceRequired(params int[] towerSlots) {
            // Reads the required tower count, so `towerSlots` needs at least that many entries.
            // With a requirement of 2, `PlaceRequired(B, A)` puts towers on B and then A.
            int towers = Service.GetDefenseRequirementFor(DefenseStorageItemType.Tower).RequiredAmount;
            for (int i = 0; i < towers; i++) Assert.Equal(CommandStatusEnum.Success, Place(Tower, Slot(towerSlots[i]).ModelUniqueId).Status);
            Assert.Equal(CommandStatusEnum.Success, Place(DarkAlloy, Slot(AlloySlot).ModelUniqueId).Status);
        }

        private CommandStatusEnum Save() {
            return Answer(Get<SaveCurrentLayoutConfirmSignal>(), () => Get<SaveCurrentLayoutSignal>().Dispatch());
        }

        /// <summary>
        /// The listener is added with `AddOnce`, so it removes itself after the first answer and
        /// needs no `finally` like `Answer` does.
        /// </summary>
        private void ReloadFromServer() {
            bool got = false;
            Action done = () => got = true;
            game.Get<GetPlayerDefenseInfoConfirmSignal>().AddOnce(done);
            game.Get<GetPlayerDefenseInfoSignal>().Dispatch();
            Assert.True(Frames.Until(() => got), "no defense base info");
        }

        // ---- the defense jobs

        [Fact]
        public void PlacingAStoredTowerPutsItOnTheSlotAndCountsItAgainstTheLimit() {
            InDefenseWithAllStored();
            // Counted before the placement, so the test can check the storage dropped by exactly
            // one.
            int stored = Service.GetDefenseStorageItem(Tower).AvailableAmount;
            PlaceItemConfirmVO placed = Place(Tower, Slot(TowerSlotA).ModelUniqueId);
            Assert.Equal(CommandStatusEnum.Success, placed.Status);
            // The confirm carries the same instance that the layout now holds on that slot.
            Assert.Same(placed.DefenseItem, At(TowerSlotA));
            Assert.Equal(Tower, At(TowerSlotA).BalancingId);
            Assert.Equal(stored - 1, Service.GetDefenseStorageItem(Tower).AvailableAmount);
            Assert.Equal(1, Requirement(DefenseStorageItemType.Tower));
            // Any placement makes the current layout differ from the saved one.
            Assert.False(Service.CurrentLayoutIsSaved());
        }

        [Fact]
        public void MovingATowerToAnotherSlotFreesTheFirst() {
            InDefenseWithAllStored();
            IVisualComponent tower = Place(Tower, Slot(TowerSlotA).ModelUniqueId).DefenseItem;
            // The move is given by keys: the item's own key and the target slot's key.
            MoveItemConfirmVO moved = Move(tower.ModelUniqueId, Slot(TowerSlotB).ModelUniqueId);
            Assert.Equal(CommandStatusEnum.Success, moved.Status);
            Assert.Null(At(TowerSlotA));
            Assert.Same(tower, At(TowerSlotB));
            // Moving leaves the placed tower count unchanged.
            Assert.Equal(1, Requirement(DefenseStorageItemType.Tower));
        }

        [Fact]
        public void RemovingATowerReturnsItToStorage() {
            InDefenseWithAllStored();
            int stored = Service.GetDefenseStorageItem(Tower).AvailableAmount;
            IVisualComponent tower = Place(Tower, Slot(TowerSlotA).ModelUniqueId).DefenseItem;
            RemoveItemConfirmVO removed = Answer(Get<RemoveItemConfirmSignal>(), () => Get<RemoveItemSignal>().Dispatch(tower.ModelUniqueId));
            Assert.Equal(CommandStatusEnum.Success, removed.Status);
            Assert.Null(At(TowerSlotA));
            // Removing the tower gives storage back the count noted before the placement.
            Assert.Equal(stored, Service.GetDefenseStorageItem(Tower).AvailableAmount);
            Assert.Equal(0, Requirement(DefenseStorageItemType.Tower));
        }

        [Fact]
        public void StoringAllTakesEveryPlacedItemOffTheLayout() {
            InDefenseWithAllStored();
            Place(Tower, Slot(TowerSlotA).ModelUniqueId);
            Place(DarkAlloy, Slot(AlloySlot).ModelUniqueId);
            RemoveAllItemsConfirmVO stored = Answer(Get<RemoveAllItemsConfirmSignal>(), () => Get<RemoveAllItemsSignal>().Dispatch());
            Assert.Equal(CommandStatusEnum.Success, stored.Status);
            // Towers and rating objects, which include the dark alloy, are both cleared.
            Assert.Empty(Service.GetCurrentLayout().GetVisualComponents(VisualComponentType.Tower));
            Assert.Empty(Service.GetCurrentLayout().GetVisualComponents(VisualComponentType.RatingObject));
            // Every stored item is fully available again.
            Assert.All(Service.GetDefenseStorageItems(), s => Assert.Equal(s.TotalAmount, s.AvailableAmount));
            Assert.All(Service.GetDefenseRequirements(), r => Assert.Equal(0, r.CurrentAmount));
            // The gate is not a storable item, so it stays on the layout.
            Assert.NotNull(Service.GetCurrentLayout().GetDefenseGate());
        }

        [Fact]
        public void AutoLayoutFillsEveryRequirementOnThePreferredSlots() {
            InDefenseWithAllStored();
            PerformAutoLayoutConfirmVO auto = Answer(Get<PerformAutoLayoutConfirmSignal>(), () => Get<PerformAutoLayoutSignal>().Dispatch());
            Assert.Equal(CommandStatusEnum.Success, auto.Status);
            Assert.Equal(Tower, At(PreferredTowerSlot).BalancingId);   // the tower slot of the lowest priority number is filled first
            Assert.Equal(DarkAlloy, At(AlloySlot).BalancingId);
            // Auto layout meets every requirement, not just the tower requirement.
            Assert.All(Service.GetDefenseRequirements(), r => Assert.Equal(r.RequiredAmount, r.CurrentAmount));
        }

        [Fact]
        public void ASavedLayoutComesBackWithTheNextDefenseBaseInfo() {
            InDefenseWithAllStored();
            // Towers go on B and then A, so after the reload only B is certain to hold a tower,
            // and the preferred slot must be empty.
            PlaceRequired(TowerSlotB, TowerSlotA);
            Assert.Equal(CommandStatusEnum.Success, Save());
            Assert.True(Service.CurrentLayoutIsSaved());

            // The edit left unsaved is dropped: the server's layout replaces it.
            Answer(Get<RemoveAllItemsConfirmSignal>(), () => Get<RemoveAllItemsSignal>().Dispatch());
            // The server's saved layout replaces the emptied local one.
            ReloadFromServer();
            Assert.Equal(Tower, At(TowerSlotB).BalancingId);
            Assert.Equal(DarkAlloy, At(AlloySlot).BalancingId);
            Assert.Null(At(PreferredTowerSlot));
            Assert.All(Service.GetDefenseRequirements(), r => Assert.Equal(r.RequiredAmount, r.CurrentAmount));
            // No tower is left in storage, because the saved layout used every tower.
            Assert.Equal(0, Service.GetDefenseStorageItem(Tower).AvailableAmount);
        }

        [Fact]
        public void CancellingPutsTheSavedLayoutBack() {
            InDefenseWithAllStored();
            // The towers go on A and then the preferred slot, and the save makes this layout the
            // one to restore.
            PlaceRequired(TowerSlotA, PreferredTowerSlot);
            Assert.Equal(CommandStatusEnum.Success, Save());
            Answer(Get<RemoveAllItemsConfirmSignal>(), () => Get<RemoveAllItemsSignal>().Dispatch());
            // Restoring brings back the saved layout without a round trip to the server.
            RestoreSavedLayoutConfirmVO restored = Answer(Get<RestoreSavedLayoutConfirmSignal>(), () => Get<RestoreSavedLayoutSignal>().Dispatch());
            Assert.Equal(CommandStatusEnum.Success, restored.Status);
            Assert.Equal(Tower, At(TowerSlotA).BalancingId);
            Assert.Equal(DarkAlloy, At(AlloySlot).BalancingId);
            Assert.All(Service.GetDefenseRequirements(), r => Assert.Equal(r.RequiredAmount, r.CurrentAmount));
            // Two dark alloys are owned and one is placed, so 2 - 1 = 1 remains in storage.
            Assert.Equal(1, Service.GetDefenseStorageItem(DarkAlloy).AvailableAmount);
            Assert.True(Service.CurrentLayoutIsSaved());
        }

        // ---- the rules they rest on

        [Fact]
        public void PlacementIsRefusedOnTakenOrUnknownSlotsAndBeyondStockOrLimit() {
            InDefenseWithAllStored();
            int towers = Service.GetDefenseRequirementFor(DefenseStorageItemType.Tower).RequiredAmount;
            // Fills the tower requirement on A and then B. The inline array has two entries, so
            // this works only while the requirement is at most two.
            for (int i = 0; i < towers; i++) Assert.Equal(CommandStatusEnum.Success, Place(Tower, Slot(new[] { TowerSlotA, TowerSlotB }[i]).ModelUniqueId).Status);
            // Overlap: a slot holding a tower, and the gate's slot.
            Assert.Equal(PlaceItemConfirmVO.ErrorType.SlotOccupied, Place(DarkAlloy, Slot(TowerSlotA).ModelUniqueId).Error);
            // The gate's slot counts as occupied even though no stored item was placed there.
            Assert.Equal(PlaceItemConfirmVO.ErrorType.SlotOccupied, Place(DarkAlloy, Slot(GateSlot).ModelUniqueId).Error);
            // Off the map: no slot with that id.
            Assert.Equal(PlaceItemConfirmVO.ErrorType.InvalidSlotId, Place(DarkAlloy, new ServerEntityKey(-1, 99, -1)).Error);
            // Stock and limits: every tower is out; the second dark alloy is over the limit of one; a building id is no item.
            Assert.Equal(PlaceItemConfirmVO.ErrorType.AmountIsZero, Place(Tower, Slot(PreferredTowerSlot).ModelUniqueId).Error);
            // Each refusal is told apart by the VO's `Error`, not by its status alone.
            Assert.Equal(PlaceItemConfirmVO.ErrorType.InvalidItemId, Place(104005001, Slot(PreferredTowerSlot).ModelUniqueId).Error);
            // The first dark alloy fills its own slot. This brings the alloy count up to its limit
            // of one.
            Assert.Equal(CommandStatusEnum.Success, Place(DarkAlloy, Slot(AlloySlot).ModelUniqueId).Status);
            // The second alloy goes on a free slot, so the refusal can only come from the limit.
            PlaceItemConfirmVO overLimit = Place(DarkAlloy, Slot(PreferredTowerSlot).ModelUniqueId);
            Assert.Equal(CommandStatusEnum.Failed, overLimit.Status);
            Assert.Equal(PlaceItemConfirmVO.ErrorType.MaximumAmountReached, overLimit.Error);
            Assert.Equal(1, Requirement(DefenseStorageItemType.RatingObject));
            // A refused placement changes neither the count nor the slot.
            Assert.Null(At(PreferredTowerSlot));
        }

        [Fact]
        public void StorageOffersOnlyFreeSlotsThatTakeTheItem() {
            InDefenseWithAllStored();
            Place(Tower, Slot(TowerSlotA).ModelUniqueId);
            GetAvailableSlotsForStorageConfirmVO towerSlots = Answer(Get<GetAvailableSlotsForStorageConfirmSignal>(), () => Get<GetAvailableSlotsForStorageSignal>().Dispatch(Tower));
            // Tower slot A is taken, and the gate and alloy slots do not take towers. That leaves
            // B and the preferred slot. Both lists are sorted first, so the order the VO returns
            // them in does not matter.
            Assert.Equal(new[] { TowerSlotB, PreferredTowerSlot }.OrderBy(x => x), towerSlots.AvailableTiles.Select(k => k.ElementId).OrderBy(x => x));
            GetAvailableSlotsForStorageConfirmVO alloySlots = Answer(Get<GetAvailableSlotsForStorageConfirmSignal>(), () => Get<GetAvailableSlotsForStorageSignal>().Dispatch(DarkAlloy));
            // The dark alloy is offered only its own slot.
            Assert.Equal(new[] { AlloySlot }, alloySlots.AvailableTiles.Select(k => k.ElementId));
        }

        [Fact]
        public void MovesOntoSlotsThatDoNotTakeTheItemOrOffTheMapAreRefused() {
            InDefenseWithAllStored();
            IVisualComponent tower = Place(Tower, Slot(TowerSlotA).ModelUniqueId).DefenseItem;
            // A slot that does not take the item and a key that is on no map give the same error.
            Assert.Equal(MoveItemConfirmVO.ErrorType.InvalidPlaceId, Move(tower.ModelUniqueId, Slot(AlloySlot).ModelUniqueId).Error);
            Assert.Equal(MoveItemConfirmVO.ErrorType.InvalidPlaceId, Move(tower.ModelUniqueId, new ServerEntityKey(-1, 99, -1)).Error);
            // An item key that matches no placed item is refused separately, as `InvalidItemId`.
            Assert.Equal(MoveItemConfirmVO.ErrorType.InvalidItemId, Move(new ServerEntityKey(-1, 99, -1), Slot(TowerSlotB).ModelUniqueId).Error);
            // After the refusals, the tower is still on its first slot.
            Assert.Same(tower, At(TowerSlotA));
            Assert.Null(At(AlloySlot));
        }

        [Fact]
        public void AutoLayoutKeepsThePlayersPlacementsAndStopsWhenAllIsPlaced() {
            InDefenseWithAllStored();
            IVisualComponent tower = Place(Tower, Slot(TowerSlotA).ModelUniqueId).DefenseItem;
            PerformAutoLayoutConfirmVO auto = Answer(Get<PerformAutoLayoutConfirmSignal>(), () => Get<PerformAutoLayoutSignal>().Dispatch());
            Assert.Equal(CommandStatusEnum.Success, auto.Status);
            // Auto layout keeps the player's own tower where it was.
            Assert.Same(tower, At(TowerSlotA));
            // Every placed item stands alone on a slot that takes it, and the result is one the server accepts.
            List<IVisualComponent> placed = Service.GetCurrentLayout().GetVisualComponents(VisualComponentType.Tower)
                .Concat(Service.GetCurrentLayout().GetVisualComponents(VisualComponentType.RatingObject)).ToList();
            // Exactly as many items are placed as all the requirements add up to, with no extras.
            Assert.Equal(Service.GetDefenseRequirements().Sum(r => r.RequiredAmount), placed.Count);
            Assert.All(placed, item => Assert.True(Service.SlotAllowsItem(Service.GetSlotFromCurrentLayout(item.Position), item.BalancingId)));
            // Distinct positions equal to the item count means no two items share a slot.
            Assert.Equal(placed.Count, placed.Select(i => i.Position).Distinct().Count());
            // A successful save means the server accepted the auto layout's result.
            Assert.Equal(CommandStatusEnum.Success, Save());

            PerformAutoLayoutConfirmVO again = Answer(Get<PerformAutoLayoutConfirmSignal>(), () => Get<PerformAutoLayoutSignal>().Dispatch());
            // A second run finds nothing left to place and changes nothing, so the layout stays
            // saved.
            Assert.Equal(PerformAutoLayoutConfirmVO.ErrorType.AlreadyFulfilled, again.Error);
            Assert.True(Service.CurrentLayoutIsSaved());
        }

        [Fact]
        public void ALayoutShortOfTheRequirementsIsNotSaved() {
            InDefenseWithAllStored();
            PlaceRequired(PreferredTowerSlot, TowerSlotB);
            Assert.Equal(CommandStatusEnum.Success, Save());
            // Taking the dark alloy off leaves the layout short of its requirement.
            Answer(Get<RemoveItemConfirmSignal>(), () => Get<RemoveItemSignal>().Dispatch(At(AlloySlot).ModelUniqueId));
            Assert.NotEqual(CommandStatusEnum.Success, Save());
            Assert.False(Service.CurrentLayoutIsSaved());
            ReloadFromServer();
            // The refused save left the server's copy unchanged, so the reload brings the dark
            // alloy back.
            Assert.Equal(DarkAlloy, At(AlloySlot).BalancingId);
        }

        // ---- the defense scene as a player taps it

        /// <summary>As a player reaches it past the tutorial (whose steps hold the input), the defense scene (its teaching
        /// seen) with every item stored.</summary>
        private void InDefenseToTap() {
            // The tutorial's steps hold the input, so a game still inside the tutorial is
            // restarted past it first.
            Assert.True(game.WaitPlaying());
            if (!game.Get<ITutorialService>().TutorialFinished()) {
                game.Restart("tutSkip");
                Assert.True(game.WaitPlaying());
            }
            Host.Program.Run("console teachSkip 18");
            // `again` reloads the defense scene even when it is already active, so the scene
            // starts after the console command.
            LoadScene(SceneEnum.Defense, true);
            InDefenseWithAllStored();
        }

        /// <summary>
        /// A button counts as live when it is active and enabled, and either its object name or the
        /// text of any child `Text` equals `name`. Callers can therefore use either one.
        /// </summary>
        private static bool Live(string name) {
            return Object.FindObjectsOfType<Button>().Any(b => b.isActiveAndEnabled && (b.name == name || b.GetComponentsInChildren<Text>().Any(t => t.text == name)));
        }

        /// <summary>
        /// Waits for the button to become live before clicking it by name through the host.
        /// </summary>
        private static void Click(string name) {
            Assert.True(Frames.Until(() => Live(name)), "no button " + name);
            Host.Program.Run("click " + name);
        }

        /// <summary>The storage row of the item clicked, then a tap on the slot's tile.</summary>
        private void PlaceByTap(int balancingId, int mapObjectId) {
            // `Single` requires exactly one storage row for the item. Its button is invoked
            // directly rather than through the host's click.
            Object.FindObjectsOfType<DefenseStorageItemButtonView>().Single(r => r.Item.BalancingId == balancingId).GetComponentInChildren<Button>().onClick.Invoke();
            // The tap only places an item once the state manager is in `Placing`, so the test
            // waits for that state.
            Assert.True(Frames.Until(() => MonoSingleton<DefenseStateManager>.Instance.CurrentState == DefenseState.Placing));
            // The tap is given as the slot tile's row and column.
            Host.Program.Run("tap " + Slot(mapObjectId).Position.Row + " " + Slot(mapObjectId).Position.Column);
        }

        [Fact]
        public void ATowerPlacedByTapIsSavedAndTheServerKeepsIt() {
            InDefenseToTap();
            PlaceByTap(Tower, TowerSlotA);
            // Waits for both the model's item and its view object, so the scene has caught up
            // before saving.
            Assert.True(Frames.Until(() => At(TowerSlotA) != null && DefenseView.Instance.GetItemById(At(TowerSlotA).ModelUniqueId) != null));
            Assert.Equal(Tower, At(TowerSlotA).BalancingId);
            // Short of the dark alloy: saving offers the auto layout, whose Save fills the rest and sends the layout.
            Assert.Equal(CommandStatusEnum.Success, Answer(Get<SaveCurrentLayoutConfirmSignal>(), () => { Click("ButtonSave"); Click("Save"); }));
            ReloadFromServer();
            Assert.Equal(Tower, At(TowerSlotA).BalancingId);
            Assert.Equal(DarkAlloy, At(AlloySlot).BalancingId);
        }

        [Fact]
        public void ATapOnAPlacedItemWhilePlacingIsRefused() {
            InDefenseToTap();
            PlaceByTap(Tower, TowerSlotA);
            Assert.True(Frames.Until(() => At(TowerSlotA) != null));
            // A second placement tapped onto the tower's slot is answered with a text alert, which
            // `Answer` catches.
            ShowTextAlertVO alert = Answer(Get<ShowTextAlertSignal>(), () => PlaceByTap(DarkAlloy, TowerSlotA));
            Assert.Equal("alert_placement_invalidDefensePosition", alert.Text.TextId);
            Assert.Equal(Tower, At(TowerSlotA).BalancingId);
            Assert.Equal(0, Requirement(DefenseStorageItemType.RatingObject));
            // The refusal keeps the editor in placing mode.
            Assert.Equal(DefenseState.Placing, MonoSingleton<DefenseStateManager>.Instance.CurrentState);
        }

        [Fact]
        public void LeavingWithAnUnsavedChangeAsksFirst() {
            InDefenseToTap();   // storing all is a change
            Click("ButtonExit");
            // "No" cancels leaving: the scene stays and the layout stays dirty.
            Click("No");
            Assert.True(Frames.Until(() => !Live("No")));
            Assert.Equal(SceneEnum.Defense, game.Get<ISceneModel>().ActiveScene);
            Assert.True(MonoSingleton<DefenseStateManager>.Instance.IsCurrentLayoutDirty);
            Click("ButtonExit");
            // "Yes" leaves without saving, so the test goes on to the base scene.
            Click("Yes");
            LoadScene(SceneEnum.BaseManagement);
            Assert.True(Service.CurrentLayoutIsSaved());   // the saved layout is back
        }

        // ---- the saga map

        [Fact]
        public void TheSagaMapSceneGetsTheChaptersAndLevelsInOrder() {
            // The saga map is reloaded inside `Answer`, so the info request that the scene sends
            // on load is caught.
            SagaMapInfoVO info = Answer(game.Get<GetSagaMapInfoConfirmSignal>(), () => LoadScene(SceneEnum.SagaMap, true));
            Assert.NotNull(SagaMapContextEntryPoint.Instance);
            SagaMapChapterInfoVO chapter = Assert.Single(info.SagaMapChapters);
            Assert.Equal(114000001, chapter.ID);
            Assert.Equal("Chapter1", chapter.PrefabName);
            Assert.Equal(new[] { Level1, Level2, Level3, Level4 }, chapter.SagaMapLevels.Select(l => l.ID));
            Assert.Equal(new[] { SagaMapLevelType.Normal, SagaMapLevelType.Boss, SagaMapLevelType.Normal, SagaMapLevelType.Normal }, chapter.SagaMapLevels.Select(l => l.LevelType));
            Assert.Equal(new object[] { 1, 2, 3, 4 }, chapter.SagaMapLevels.Select(l => l.Name.Replacements["{SAGAMAPLEVEL}"]));
            Assert.True(chapter.SagaMapLevels[0].IsUnlocked);
            // Level 1 on hard uses map id 2.
            Assert.Equal(2, chapter.SagaMapLevels[0].MapID[BattleDifficulty.HARD]);
        }

        [Fact]
        public void AStageTappedOnTheMapOpensItsDialogAndStartsItsBattle() {
            game.PastChapterOne();
            TapStage("Stage1");
            // Start battle is confirmed on the saga map context's own signal, which `Saga<T>`
            // reaches.
            Assert.Equal(StartBattleResult.OK, Answer(Saga<StartBattleConfirmSignal>(), () => Host.Program.Run("click OkButton")));
            Assert.True(Frames.Until(() => !game.Get<ISceneModel>().IsLoading && game.Get<ISceneModel>().ActiveScene == SceneEnum.Gameplay, 60), "no battle");
            // The battle log records which saga level the battle started from.
            Assert.Equal(Level1, game.Get<IBattleLogService>().GetCurrentBattleLogLocalData().SagaMapLevelId);
        }

        [Fact]
        public void ALockedStageShowsWhyAndCannotBeStarted() {
            game.PastChapterOne();
            // Level 4 opens once level 3 is won, which no test does.
            SagaMapStageDialogView dialog = TapStage("Stage4");
            Button start = dialog.GetComponentsInChildren<Button>().Single(b => b.name == "OkButton");
            // A locked stage shows its start button as not interactable.
            Assert.False(start.IsInteractable());
            Assert.Contains(dialog.GetComponentsInChildren<Text>(), t => t.text == Localize.Text("stageDialog_stageLocked_info"));
            Host.Program.Run("click OkButton");
            // The wait's result is ignored on purpose: no load should start. It waits briefly
            // before the scene check below.
            Frames.Until(() => game.Get<ISceneModel>().IsLoading, 1);
            Assert.Equal(SceneEnum.SagaMap, game.Get<ISceneModel>().ActiveScene);
            // Closes the dialog so later tests do not find it open.
            Host.Program.Run("click SagaMapStageDialogView.CloseButton");
        }

        /// <summary>A stage shows its earned stars by lighting that many of its star objects, on the map and in its dialog.</summary>
        [Fact]
        public void AStageLightsItsEarnedStarsOnTheMapAndInItsDialog() {
            WithLevel3Stars(saga => {
                // Sets 2 normal stars and 0 hard stars. Both the map button and the dialog must
                // then show 2 lit, and the map must show 0 lit hard stars.
                saga.UpdateEarnedStars(Level3, 2, 0);
                SagaMapStageDialogView dialog = TapStage("Stage3");
                Assert.Equal((2, 0), (Lit(SagaMapView.Instance.GetStageButton(Level3), "NormalStars"), Lit(SagaMapView.Instance.GetStageButton(Level3), "HardStars")));
                Assert.Equal(2, Lit(dialog, "Stars"));
                Host.Program.Run("click SagaMapStageDialogView.CloseButton");
            });
        }

        /// <summary>The stage dialog's difficulty toggles show the difficulty it opens on: normal, hard once all normal stars are earned.</summary>
        [Fact]
        public void TheStageDialogsTogglesShowTheDifficultyItOpensOn() {
            WithLevel3Stars(saga => {
                // With 2 normal stars the dialog opens on normal. With 3 stars it opens on hard,
                // as the summary's "all normal stars" rule says.
                foreach ((int stars, string on) in new[] { (2, "NormalToggle"), (3, "HardToggle") }) {
                    saga.UpdateEarnedStars(Level3, stars, 0);
                    Assert.Equal(on, TapStage("Stage3").GetComponentsInChildren<Toggle>().Single(t => t.isOn).name);
                    Host.Program.Run("click SagaMapStageDialogView.CloseButton");
                }
            });
        }

        /// <summary>Past chapter one, runs the body on the saga map service and gives level 3 back its earned stars.</summary>
        private void WithLevel3Stars(Action<ISagaMapService> body) {
            game.PastChapterOne();
            ISagaMapService saga = game.Get<ISagaMapService>();
            SagaMapLevelInfoVO before = saga.GetSagaMapLevelInfoFromLevelId(Level3);
            try {
                body(saga);
            } finally {
                // Runs even when the body fails, so later tests see level 3's earlier stars.
                saga.UpdateEarnedStars(Level3, before.EarnedStars[BattleDifficulty.NORMAL], before.EarnedStars[BattleDifficulty.HARD]);
            }
        }

        private static int Lit(UnityEngine.Component view, string stars) {
            // Enumerating a transform yields only its direct children. Each child that starts with
            // the prefix and is itself active counts. For example, NormalStars1 to NormalStars3
            // with two active gives 2.
            return view.transform.Cast<UnityEngine.Transform>().Count(t => t.name.StartsWith(stars) && t.gameObject.activeSelf);
        }

        private const int LightTank = 102000001, Ammo = 119001001;

        [Fact]
        public void AmmoEquippedInTheStageDialogsUnitManagementComesOutOfTheStorageAndGoesBack() {
            float stored;
            OpenCombatSlotWithAmmo(out stored);
            IPlayerInventoryService storage = game.Get<IPlayerInventoryService>();
            EquipConsumableConfirmVO equipped = null;
            // The one-shot listener keeps the VO, while `Answer` below returns only the status
            // from the same dispatch.
            game.Get<EquipConsumableConfirmSignal>().AddOnce((vo, status) => equipped = vo);
            Assert.Equal(CommandStatusEnum.Success, Answer(game.Get<EquipConsumableConfirmSignal>(), () => Host.Program.Run("click EquipButton")));
            // Equipping carries at most 5 ammo. With 8 stored, 5 are carried and 3 stay. With 3
            // stored, all 3 go and none stay.
            int carried = (int)Math.Min(5, stored);   // one stack
            Assert.Equal(carried, equipped.UpdatedUnit.CombatConsumable.ConsumableAmount);
            Assert.Equal(stored - carried, storage.GetItemAmountFromInventory(Ammo));
            Assert.Equal(CommandStatusEnum.Success, Answer(game.Get<UnequipConsumableConfirmSignal>(), () => Host.Program.Run("click UnequipButton")));
            // Unequipping puts the whole carried amount back into storage.
            Assert.Equal(stored, storage.GetItemAmountFromInventory(Ammo));
            Host.Program.Run("click UnitManagementDialogView.CloseButton");
            Host.Program.Run("click SagaMapStageDialogView.CloseButton");
        }

        /// <summary>Back from a filled slot's inventory shows the unit overview at once, before the server answers the slot's
        /// save.</summary>
        [Fact]
        public void BackFromAFilledSlotShowsTheUnitOverviewAtOnce() {
            float stored;
            UnitManagementDialogView unitDialog = OpenCombatSlotWithAmmo(out stored);
            // Searches every child transform, inactive ones too, and reads whether the named
            // container itself is active.
            Func<string, bool> shown = container => unitDialog.GetComponentsInChildren<UnityEngine.Transform>(true).Single(t => t.name == container).gameObject.activeSelf;
            Assert.Equal(CommandStatusEnum.Success, Answer(game.Get<EquipConsumableConfirmSignal>(), () => Host.Program.Run("click EquipButton")));
            Assert.True(shown("InventoryContainer"));

            // The back click and its checks run inside the dispatch, before the equip confirm from
            // the slot's save arrives. This shows the overview switches at once, and `Answer` then
            // waits for that confirm.
            Assert.Equal(CommandStatusEnum.Success, Answer(game.Get<EquipConsumableConfirmSignal>(), () => {
                Host.Program.Run("click UnitManagementDialogView.BackButton");
                Assert.True(shown("UnitOverviewContainer"));
                Assert.False(shown("InventoryContainer"));
            }));
            // The ammo is unequipped so storage ends where it started.
            Assert.Equal(CommandStatusEnum.Success, Answer(game.Get<UnequipConsumableConfirmSignal>(), () => Host.Program.Run("click UnequipButton")));
            Host.Program.Run("click UnitManagementDialogView.CloseButton");
            Host.Program.Run("click SagaMapStageDialogView.CloseButton");
        }

        /// <summary>Past chapter one, 3 ammo added to the storage (what it then holds is given out), stage 1's dialog and its
        /// unit's management opened and the combat slot selected: the storage's ammo is listed.</summary>
        private UnitManagementDialogView OpenCombatSlotWithAmmo(out float stored) {
            game.PastChapterOne();
            IPlayerInventoryService storage = game.Get<IPlayerInventoryService>();
            // `stored` and the local copy both hold the amount expected after the reward. The
            // lambda below reads the local copy, because it cannot capture an `out` parameter.
            float expected = stored = storage.GetItemAmountFromInventory(Ammo) + 3;
            Host.Program.Run("console AddRewardPackage " + Ammo + " 3");
            // Waits until the reward has actually been added to the inventory.
            Assert.True(Frames.Until(() => storage.GetItemAmountFromInventory(Ammo) == expected, 15));
            SagaMapStageDialogView dialog = TapStage("Stage1");
            // The unit buttons are clones sharing one object name, so the first one is clicked by
            // its label text, which `click` also matches.
            Host.Program.Run("click " + dialog.GetComponentsInChildren<Button>().First(b => b.name == "template(Clone)").GetComponentInChildren<Text>().text);
            UnitManagementDialogView unitDialog = null;
            Assert.True(Frames.Until(() => (unitDialog = Object.FindObjectOfType<UnitManagementDialogView>()) != null), "no unit management");
            // Selects the unit's combat slot, which lists the stored ammo.
            Host.Program.Run("click SlotButton");
            return unitDialog;
        }

        [Fact]
        public void EquippingMoreAmmoThanStoredIsRefused() {
            game.PastChapterOne();
            float stored = game.Get<IPlayerInventoryService>().GetItemAmountFromInventory(Ammo);
            // Asks for 100 more than the storage holds.
            EquipConsumableVO tooMany = new EquipConsumableVO { UnitEntityId = LightTank, ConsumableLevelId = Ammo, Amount = (int)stored + 100 };
            Assert.Equal(CommandStatusEnum.Failed, Answer(game.Get<EquipConsumableConfirmSignal>(), () => game.Get<EquipConsumableSignal>().Dispatch(tooMany)));
            // The refused equip leaves the storage untouched.
            Assert.Equal(stored, game.Get<IPlayerInventoryService>().GetItemAmountFromInventory(Ammo));
        }

        /// <summary>The saga map loaded, its chapter's stages laid out, and the stage dialog a tap on the stage opened.</summary>
        private SagaMapStageDialogView TapStage(string stage) {
            // The saga map is reloaded on every call, so each tap starts from a freshly laid-out
            // map.
            LoadScene(SceneEnum.SagaMap, true);
            // Level 4 is the chapter's last level, so its button existing shows the stages are
            // laid out.
            Assert.True(Frames.Until(() => SagaMapView.Instance != null && SagaMapView.Instance.GetStageButton(Level4) != null), "no stages");
            // Past chapter one the tutorial's advisor step, still running from the base, holds the input; a player past it
            // taps freely.
            game.Get<IInputManager>().State = InputManagerState.PlayerDefault;
            // The stage is tapped by name through the host.
            Host.Program.Run("tap " + stage);
            Assert.True(Frames.Until(() => SagaMapStageDialogView.Instance != null && SagaMapStageDialogView.Instance.isActiveAndEnabled), "no stage dialog");
            return SagaMapStageDialogView.Instance;
        }

        /// <summary>
        /// Valid only while the saga map scene is loaded, because its entry point supplies the
        /// context.
        /// </summary>
        private T Saga<T>() { return ((MVCSContext)SagaMapContextEntryPoint.Instance.context).injectionBinder.GetInstance<T>(); }

        [Fact]
        public void LevelInfoGivesTheRewardsOfEachDifficulty() {
            SagaMapLevelInfoVO level = Answer(game.Get<GetSagaMapLevelInfoConfirmSignal>(), () => game.Get<GetSagaMapLevelInfoSignal>().Dispatch(Level1));
            Assert.Equal(Level1, level.ID);
            // Level 1's two rewards are 100 and 10 on normal, and 200 and 20 on hard.
            Assert.Equal(new[] { 100.0, 10.0 }, level.Rewards[BattleDifficulty.NORMAL].Select(r => r.Amount));
            Assert.Equal(new[] { 200.0, 20.0 }, level.Rewards[BattleDifficulty.HARD].Select(r => r.Amount));
            // Level 1 allows three units in the battle.
            Assert.Equal(3, level.AllowedUnitAmount);
        }

        [Fact]
        public void ALevelUnlocksWithANormalStarOnTheLevelBeforeAndStarsAddUp() {
            ISagaMapService saga = game.Get<ISagaMapService>();
            SagaMapLevelInfoVO before1 = saga.GetSagaMapLevelInfoFromLevelId(Level1), before2 = saga.GetSagaMapLevelInfoFromLevelId(Level2);
            try {
                // As the server's saga map info gives them.
                saga.UpdateEarnedStars(Level1, 0, 2);
                saga.UpdateEarnedStars(Level2, 0, 0);
                SagaMapInfoVO hardOnly = Answer(game.Get<GetSagaMapInfoConfirmSignal>(), () => game.Get<GetSagaMapInfoSignal>().Dispatch());
                Assert.False(hardOnly.SagaMapChapters[0].SagaMapLevels[1].IsUnlocked);
                Assert.Equal(Level1, hardOnly.CurrentSagaMapLevelID);

                // One normal star on level 1 unlocks level 2. Level 2's three normal stars make
                // level 3 the current level.
                saga.UpdateEarnedStars(Level1, 1, 2);
                saga.UpdateEarnedStars(Level2, 3, 0);
                SagaMapInfoVO normal = Answer(game.Get<GetSagaMapInfoConfirmSignal>(), () => game.Get<GetSagaMapInfoSignal>().Dispatch());
                Assert.True(normal.SagaMapChapters[0].SagaMapLevels[1].IsUnlocked);
                Assert.Equal(Level3, normal.CurrentSagaMapLevelID);

                SagaMapStarsInfoVO stars = Answer(game.Get<GetSagaMapStarsInfoConfirmSignal>(), () => game.Get<GetSagaMapStarsInfoSignal>().Dispatch());
                // Current normal stars are 1 + 3 = 4 and current hard stars are 2. The maximum is
                // 12 for each difficulty across the chapter's four levels.
                Assert.Equal((4, 12, 2, 12), (stars.CurrentNormalStars, stars.MaxNormalStars, stars.CurrentHardStars, stars.MaxHardStars));
            } finally {
                // Puts both levels' earlier stars back, even if an assertion above failed.
                saga.UpdateEarnedStars(Level1, before1.EarnedStars[BattleDifficulty.NORMAL], before1.EarnedStars[BattleDifficulty.HARD]);
                saga.UpdateEarnedStars(Level2, before2.EarnedStars[BattleDifficulty.NORMAL], before2.EarnedStars[BattleDifficulty.HARD]);
            }
        }
    }
}
