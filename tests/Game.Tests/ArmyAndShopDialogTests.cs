/*
 * Drives the base scene's army dialog, the inventory and the item and hard-currency shops the way
 * a player would: it opens dialogs through their signals, invokes button click handlers, and polls
 * the player's state with Frames.Until until the expected change appears or the wait runs out. The
 * constructor moves the shared game fixture past chapter one and into the base management scene,
 * so every test starts there. Console, Tap and Shown are the common steps: a debug console command
 * that waits for its effect, a tap on the shallowest live button with a given name, and a wait for
 * a view to appear. Each test ends with CloseDialogs so the next test finds no dialog open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.startup;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// <summary>The army dialog, the inventory and both shops, played through their dialogs' buttons.</summary>
    [Collection("game")]
    public class ArmyAndShopDialogTests {
        /// <summary>
        /// LightTank is compared with unit ids, and Ammo is used both as a reward package id and as
        /// a consumable level id.
        /// </summary>
        private const int LightTank = 102000001, Ammo = 119001001;
        private readonly GameFixture game;
        public ArmyAndShopDialogTests(GameFixture game) {
            this.game = game;
            game.PastChapterOne();
            ISceneModel scenes = game.Get<ISceneModel>();
            // A scene load left over from the fixture or an earlier test has to finish before the
            // active scene can be read.
            Assert.True(Frames.Until(() => !scenes.IsLoading, 60));
            // The load is requested only when the scene is elsewhere, and the next wait accepts
            // the base only once loading has also stopped.
            if (scenes.ActiveScene != SceneEnum.BaseManagement) game.Get<LoadSceneSignal>().Dispatch(SceneEnum.BaseManagement, new Dictionary<string, object>(), false);
            Assert.True(Frames.Until(() => !scenes.IsLoading && scenes.ActiveScene == SceneEnum.BaseManagement, 60), "no base");
        }

        /// <summary>What the base scene's context binds (the dialogs' signals).</summary>
        private static T Ui<T>() { return ((MVCSContext)BaseManagementContextEntryPoint.Instance.context).injectionBinder.GetInstance<T>(); }

        /// <summary>
        /// Looked up on every access, so each read sees the current model rather than a copy taken
        /// at construction.
        /// </summary>
        private PlayerEntity Player { get { return game.Get<IGameEntityService>().GetOwnPlayer(); } }
        /// <summary>
        /// First throws if the player has no light tank, which makes a test fail early instead of
        /// going on to act on another unit.
        /// </summary>
        private IPlayerBaseUnitModel Tank { get { return game.Get<IPlayerBaseService>().GetUnitModels().First(u => u.UnitId == LightTank); } }

        /// <summary>
        /// Runs the line as a debug console command, then waits a bounded time for done; a done
        /// that is always true turns this into fire-and-forget.
        /// </summary>
        private static void Console(string line, Func<bool> done) {
            Host.Program.Run("console " + line);
            Assert.True(Frames.Until(done, 15), "console " + line + " did not take effect");
        }

        /// <summary>Taps the live button of that name nearest under the object, as a player does.</summary>
        private static void Tap(Component under, string name) {
            // The number of Transforms from a button up to the root is its depth, so ordering by
            // it picks the matching button closest to the top of the hierarchy; First throws when
            // no live button has that name.
            under.GetComponentsInChildren<Button>().Where(b => b.name == name && b.IsInteractable())
                .OrderBy(b => b.GetComponentsInParent<Transform>().Length).First().onClick.Invoke();
        }

        /// <summary>
        /// Waits for an object of type T to exist and returns the one found by the last successful
        /// poll.
        /// </summary>
        private static T Shown<T>() where T : Component {
            T view = null;
            // The assignment inside the predicate captures the view, so no second search is needed
            // after the wait.
            Assert.True(Frames.Until(() => (view = UnityEngine.Object.FindObjectOfType<T>()) != null, 15), typeof(T).Name + " not shown");
            return view;
        }

        private UnitRepairInfoView OpenArmyAtHalfHealth() {
            // The condition also requires no repair to be running, so the row is read only after
            // the console has put the tank at 50 and idle.
            Console("SetUnitHealth 50", () => Tank.HealthPoints == 50 && !Tank.IsRepairing);
            Ui<OpenArmyManagementDialogSignal>().Dispatch();
            // Single fails if the dialog lists the light tank more or less than once.
            UnitRepairInfoView row = Shown<ArmyManagementDialogView>().UnitRepairInfoViewsList.Single(r => r.UnitId == LightTank);
            // The true argument lets the slider be found even when it is inactive.
            Assert.Equal(50, row.GetComponentInChildren<Slider>(true).value);
            return row;
        }

        private void CloseDialogs() {
            Ui<CloseAllDialogsSignal>().Dispatch();
            // The predicate is never true, so this is a fixed pause that gives the close time to
            // take effect; the result is ignored on purpose.
            Frames.Until(() => false, 0.2);
        }

        [Fact]
        public void TheArmyDialogRepairsAUnitAndFinishesItWithHardCurrency() {
            // Setting steel to a known 1000 lets the later assertion see that the repair took some
            // of it.
            Console("SteelSet 1000", () => Player.GetSteel() == 1000);
            UnitRepairInfoView row = OpenArmyAtHalfHealth();
            Tap(row, "ButtonRepair");
            Assert.True(Frames.Until(() => Tank.IsRepairing, 15));
            Assert.True(Player.GetSteel() < 1000);
            // Finishing instantly is what brings health to the maximum without waiting for the
            // repair timer.
            Tap(row, "InstantFinishButton");
            Assert.True(Frames.Until(() => !Tank.IsRepairing && Tank.HealthPoints == Tank.MaxHealthPoints, 15));
            CloseDialogs();
        }

        [Fact]
        public void RepairAllRepairsEveryHurtUnit() {
            // The expected balance is taken before the add, so the wait looks for exactly the old
            // balance plus 100.
            long hardCurrency = Player.GetHardCurrency() + 100;
            Console("HcAdd 100", () => Player.GetHardCurrency() == hardCurrency);
            OpenArmyAtHalfHealth();
            Tap(Shown<ArmyManagementDialogView>(), "RepairAllButton");
            Assert.True(Frames.Until(() => game.Get<IPlayerBaseService>().GetUnitModels().All(u => u.HealthPoints == u.MaxHealthPoints), 15));
            CloseDialogs();
        }

        [Fact]
        public void TheMoreMenusInventoryButtonListsTheItemsInTheirCategories() {
            // The condition is always true because a reward package shows no single value to wait
            // on; the one-off pause after it lets the package arrive.
            Console("AddRewardPackage " + Ammo + " 3", () => true);
            Frames.Until(() => false, 1);
            Tap(UnityEngine.Object.FindObjectOfType<MainMenuPanelView>(), "MoreButton");
            Tap(Shown<MoreMenuPanelView>(), "InventoryButton");
            ItemCategoryView category = Shown<ItemCategoryView>();
            // At least 3 rather than exactly 3, because earlier runs on the same player may have
            // added the item already.
            Assert.Contains(category.GetComponentsInChildren<ConsumableItemView>(), i => i.ConsumableItemVo.ConsumableLevelId == Ammo && i.ConsumableItemVo.ConsumableAmount >= 3);
            CloseDialogs();
        }

        [Fact]
        public void BuyingInTheItemShopPaysHardCurrencyForTheItem() {
            long hardCurrency = Player.GetHardCurrency() + 100;
            Console("HcAdd 100", () => Player.GetHardCurrency() == hardCurrency);
            Ui<OpenShopDialogSignal>().Dispatch(0, ShopTypeEnum.ItemShop);
            // The first BuyButton is on the shop panel, and the second one confirms inside the
            // item's info dialog that it opens.
            Tap(Shown<ItemShopPanelView>(), "BuyButton");
            Tap(Shown<ConsumableInfoDialogView>(), "BuyButton");
            // For example, 130 held after the add should fall to 110 once the first item's price
            // of 20 is paid.
            Assert.True(Frames.Until(() => Player.GetHardCurrency() == hardCurrency - 20, 15));
            CloseDialogs();
        }

        [Fact]
        public void TheUnpaidStoreRefusesAHardCurrencyPackageAndTheTabsSwitchPages() {
            List<string> alerts = new List<string>();
            // Only the alert's text id is recorded, which is enough to recognise the
            // purchase-failed message.
            Action<ShowTextAlertVO> onAlert = a => alerts.Add(a.Text.TextId);
            Ui<ShowTextAlertSignal>().AddListener(onAlert);
            try {
                long hardCurrency = Player.GetHardCurrency();
                Ui<OpenShopDialogSignal>().Dispatch(0, ShopTypeEnum.HardCurrencyShop);
                HardCurrencyPackageItemView package = Shown<HardCurrencyPackageItemView>();
                package.BuyButton.onClick.Invoke();
                Assert.True(Frames.Until(() => alerts.Contains("paymentShop_info_purchaseFailed"), 15));
                // The balance taken before the attempt has to be unchanged after the refusal.
                Assert.Equal(hardCurrency, Player.GetHardCurrency());

                ShopDialogView shop = Shown<ShopDialogView>();
                shop.TabsList.Single(t => t.TabId == ShopDialogView.TAB_ID_ITEM).Tab.onClick.Invoke();
                // Both conditions are needed: the item page has to appear and the package page has
                // to be gone.
                Assert.True(Frames.Until(() => shop.GetComponentInChildren<ItemCategoryView>() != null && shop.GetComponentInChildren<HardCurrencyPackageItemView>() == null, 15));
            } finally {
                // Removing the listener in finally keeps it off the shared signal even when an
                // assertion above fails.
                Ui<ShowTextAlertSignal>().RemoveListener(onAlert);
                CloseDialogs();
            }
        }

        [Fact]
        public void RepairingWithoutSteelOrBuyingWithoutHardCurrencyOpensTheMissingDialogAndSendsNothing() {
            List<IScreenPropertiesVO> opened = new List<IScreenPropertiesVO>();
            // Records the properties of every dialog the game opens, so the missing-resource
            // dialogs can be recognised by their property types.
            Action<OpenDialogVO, com.elroria.actionRTS.ui.enums.DialogPriority> onOpen = (vo, p) => opened.Add(vo.Properties);
            game.Get<OpenDialogSignal>().AddListener(onOpen);
            try {
                Console("SteelSet 2", () => Player.GetSteel() == 2);
                Tap(OpenArmyAtHalfHealth(), "ButtonRepair");
                Assert.True(Frames.Until(() => opened.OfType<MissingResourcesDialogPropertiesVO>().Any(), 15));
                Assert.False(Tank.IsRepairing);
                // Steel is still 2, so nothing was paid and no repair request was sent.
                Assert.Equal(2, Player.GetSteel());
                CloseDialogs();

                long hardCurrency = Player.GetHardCurrency();
                // The add is 5 minus the current balance, so the balance ends at exactly 5; for
                // example, a balance of 30 gives HcAdd -25.
                Console("HcAdd " + (5 - hardCurrency), () => Player.GetHardCurrency() == 5);
                Ui<OpenShopDialogSignal>().Dispatch(0, ShopTypeEnum.ItemShop);
                Tap(Shown<ItemShopPanelView>(), "BuyButton");
                Tap(Shown<ConsumableInfoDialogView>(), "BuyButton");
                // With 5 held and an item price of 20, the dialog should report 15 missing.
                Assert.True(Frames.Until(() => opened.OfType<MissingHCDialogPropertiesVO>().Any(d => d.MissingHardCurrency == 15), 15));
                Assert.Equal(5, Player.GetHardCurrency());
            } finally {
                game.Get<OpenDialogSignal>().RemoveListener(onOpen);
                // Adds 100 on top of the 5 set earlier, leaving later tests some hard currency.
                Console("HcAdd 100", () => Player.GetHardCurrency() == 105);
                CloseDialogs();
            }
        }

        [Fact]
        public void TappingRepairAgainWithoutSteelKeepsTheMissingDialogsPrice() {
            Console("SteelSet 2", () => Player.GetSteel() == 2);
            UnitRepairInfoView row = OpenArmyAtHalfHealth();
            Tap(row, "ButtonRepair");
            // Keeps a reference to the dialog's hard-currency button and its cost from the first
            // refusal.
            ButtonWithCostView buy = Shown<MissingResourcesDialogView>().HardCurrencyButton;
            long price = buy.Cost;
            Assert.True(price > 0);

            // The same dialog, shown already, takes the repeated request's properties.
            Tap(row, "ButtonRepair");
            Frames.Until(() => false, 0.2);
            // Same checks that the button is the same instance, so the dialog was reused and not
            // rebuilt.
            Assert.Same(buy, Shown<MissingResourcesDialogView>().HardCurrencyButton);
            Assert.Equal(price, buy.Cost);
            CloseDialogs();
        }
    }
}
